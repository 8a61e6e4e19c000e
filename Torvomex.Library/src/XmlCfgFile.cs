using System;
using System.IO;
using System.Xml;

namespace Torvomex.Library
{
    /// <summary>
    /// Read and write configuration files in XML format, where the file may not exist or be valid
    /// </summary>
    public class XmlCfgFile : XmlFile
    {
        private bool m_ParseException;
        /// <summary>
        /// Get or set the flag to determine whether parsing exception are rethrown, rather than returning Default.
        /// </summary>
        public bool ParseException
        {
            get { return m_ParseException; }
            set { m_ParseException = value; }
        }

        /// <summary>
        /// Finalizer for the XmlCfgFile object - save file if changed
        /// </summary>
        ~XmlCfgFile()
        {
            // Runs unpredictably on the finalizer thread, where an exception would end the
            // process, so a failed save is dropped here.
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
        /// Instantiator for the XmlCfgFile object
        /// </summary>
        /// <param name="FileSpec">FUll file specification for the Config file desired</param>
        public XmlCfgFile(string FileSpec)
        {

            try
            {
                m_ParseException = false;
                // Config files save on every SetValue by default.
                m_AutoSave = true;
                m_FileName = FileSpec;
                xDoc = new XmlDocument();
                xDoc.Load(m_FileName);
                m_FileExists = true;
                m_RootName = xDoc.DocumentElement.Name;
            }
            catch (FileNotFoundException)
            {
                m_FileExists = false;
                // For a new config file the root name is taken from the file name, so "app.xml"
                // gets the root "app" on the first write.
                m_RootName = Path.GetFileNameWithoutExtension(FileSpec);
            }
            catch (XmlException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                m_HasChanged = false;
            }
        }

        /// <summary>
        /// Retrieve the value of an element enveloped by, e.g.: 
        /// 
        /// SomeCategory
        ///     SomeElement  somevalue  &lt;- SomeCategory/SomeElement
        /// </summary>
        /// <typeparam name="T">Type of values to be returned</typeparam>
        /// <param name="rId">Relative path to the element</param>
        /// <param name="Default">Value to be returned if value read cannot be converted to the required type</param>
        /// <returns>Value of element</returns>
        public T GetValue<T>(string rId, T Default)
        {
            T returnVal = Default;
            String NodeVal;
            String Id = this.PrefixRoot(rId);

            try
            {
                XmlNode xNode = xDoc.SelectSingleNode(Id);
                // A missing element is not an error here and returns Default.
                if (xNode != null)
                {
                    NodeVal = xNode.InnerText;
                    if (NodeVal != null)
                    {
                        returnVal = this.ParseType<T>(NodeVal, Default);
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse failures return Default unless ParseException is set, in which case they
                // are rethrown with the path.
                if (m_ParseException)
                    throw (new Exception("Syntax error for: " + Id + ": " + ex.Message, ex));
            }
            return (returnVal);
        }

        /// <summary>
        /// Retrieve the contents of an attribute stored within an element
        /// </summary>
        /// <typeparam name="T">Type of the returned value in the attribute</typeparam>
        /// <param name="rId">Relative path to the element</param>
        /// <param name="AttribName">Name of the attribute in the element</param>
        /// <param name="Default">Value to be returned if syntax error occurred in reading the attribute value</param>
        /// <returns>Vaue of the attribute or Default if value could not be parsed inot required type or attribute does not exist</returns>
        public T GetValue<T>(string rId, string AttribName, T Default)
        {
            T returnVal = Default;
            XmlNode n;
            XmlNode a;
            String Id = this.PrefixRoot(rId);

            try
            {
                n = xDoc.SelectSingleNode(Id);
                // A missing element or attribute returns Default regardless of the ParseException
                // flag; only failures inside the try are affected by it.
                if (n != null)
                {
                    XmlAttributeCollection oAttr = n.Attributes;
                    a = oAttr.GetNamedItem(AttribName);
                    if (a != null)
                    {
                        returnVal = this.ParseType<T>(a.InnerText, Default);
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_ParseException)
                    throw (new Exception( Id + " (" + AttribName + "): " + ex.Message, ex));
            }
            return (returnVal);
        }

    }
}
