using System;
using System.IO;
using System.Xml;

namespace Torvomex.Library
{
    /// <summary>
    /// Class to read and write data files saved in XML format
    /// </summary>
    public class XmlDatFile : XmlFile
    {
        /// <summary>
        /// Finalizer for XmlDatFile object - save file if changed
        /// </summary>
        ~XmlDatFile()
        {
            // A finalizer runs on the finalizer thread at an unpredictable time, where an exception
            // would end the process, so a failed save is dropped here; call Commit explicitly
            // instead of relying on this.
            if (m_HasChanged)
            {
                try
                {
                    this.Commit();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Create an XmlDatFile object.
        /// </summary>
        /// <remarks>If the file does not exist, then a new document is created. If the file does exist, the file is loaded and parsed.</remarks>
        /// <param name="FileSpec">Specification for the file to be opened</param>
        public XmlDatFile(string FileSpec)
        {
            try
            {
                // Data files are not saved automatically; changes stay in memory until Commit.
                m_AutoSave = false;
                m_FileName = FileSpec;
                m_RootName = string.Empty;
                xDoc = new XmlDocument();
                // A missing file is not an error: the document stays empty and the root name empty
                // until the first write creates it.
                m_FileExists = new FileInfo(m_FileName).Exists;
                if (m_FileExists)
                {
                    xDoc.Load(m_FileName);
                    // The root name comes from the loaded file, so later paths are prefixed with
                    // it.
                    m_RootName = xDoc.DocumentElement.Name;
                }
            }
            catch (XmlException ex)
            {
                throw (new Exception("Structure error in: " + FileSpec + ": " + ex.Message,ex));
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to load " + FileSpec + ": " + ex.Message, ex));
            }
            finally
            {
                // Runs even when loading fails, so a new object never starts as changed.
                m_HasChanged = false;
            }
        }

        /// <summary>
        /// Retrieve the value an element in the xml file
        /// </summary>
        /// <typeparam name="T">Type of value to be retrieved</typeparam>
        /// <param name="rId">Relative path to the element</param>
        /// <returns>Value retrieved from the element</returns>
        public T GetValue<T>(string rId)
        {
            T returnVal = default(T);
            string NodeVal;
            String Id = this.PrefixRoot(rId);

            try
            {
                XmlNode xNode = xDoc.SelectSingleNode(Id);

                // A missing node makes xNode null; the resulting NullReferenceException is
                // rethrown below as "Missing value", so data-file reads never fall back to a
                // default.
                NodeVal = xNode.InnerText;

                returnVal = ParseType<T>(NodeVal, returnVal);
            }
            catch (XmlException ex)
            {
                throw (new XmlException("Structure error in: " + m_FileName + " at: " + Id,ex));
            }
            catch (NullReferenceException ex)
            {
                throw (new NullReferenceException("Missing value at: " + Id,ex));
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to read: " + Id + ": " + ex.Message, ex));
            }
            return (returnVal);
        }

        /// <summary>
        /// Get value of the named attribute stored in the specified element
        /// </summary>
        /// <typeparam name="T">Type to be returned</typeparam>
        /// <param name="rId">Partial path to within the XML file ()</param>
        /// <param name="AttribName">Name of the attribute to be read</param>
        /// <returns>Value of attribute in required type</returns>
        public T GetValue<T>(string rId, string AttribName)
        {
            T returnVal = default(T);
            XmlNode n;
            XmlNode a;
            String Id = this.PrefixRoot(rId);

            try
            {
                n = xDoc.SelectSingleNode(Id);
                XmlAttributeCollection oAttr = n.Attributes;
                a = oAttr.GetNamedItem(AttribName);
                // Both a missing element and a missing attribute surface as NullReferenceException
                // and are reported as a missing value.
                returnVal = this.ParseType<T>(a.InnerText,returnVal);
            }
            catch (XmlException ex)
            {
                throw (new XmlException("Structure error in: " + m_FileName + " at: " + Id + " (" + AttribName + ")", ex));
            }
            catch (NullReferenceException ex)
            {
                throw (new NullReferenceException("Missing  (" + AttribName + ") at: " + Id, ex));
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to read: " + Id + " (" + AttribName + "): ", ex));
            }
            return (returnVal);
        }


    }
}
