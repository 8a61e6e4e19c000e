/*
 * Shared base for the XML config and data file classes: a subclass constructor loads or creates
 * the XmlDocument and sets the file name and root name, and this class reads and writes it.
 * Relative paths are turned into absolute XPath by PrefixRoot before any lookup. SetValue writes
 * element text or an attribute, building any missing elements through CreateXMLElement or, for
 * paths with predicates or indexes, through WriteValue. Each write sets the changed flag and, when
 * AutoSave is on, saves at once through Commit. ParseType turns stored text into primitive values
 * or unit types for the subclasses' GetValue methods.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;

namespace Torvomex.Library
{
    /// <summary>
    /// base class to read or write Torvomex XML files
    /// </summary>
    public class XmlFile
    {

        /// <summary>
        /// Path that Commit saves to; set only by the subclass constructors.
        /// </summary>
        protected string m_FileName;
        /// <summary>
        /// Created by the subclass constructors; every read and write in this class goes through
        /// it.
        /// </summary>
        protected XmlDocument xDoc;
        /// <summary>
        /// Set by each SetValue and cleared only by a successful Commit; the subclass finalizers
        /// save when it is still true.
        /// </summary>
        protected bool m_HasChanged;
        /// <summary>
        /// When true, each SetValue and CreateNewDocument saves the whole file at once; XmlCfgFile
        /// starts with it on, XmlDatFile with it off.
        /// </summary>
        protected bool m_AutoSave;
        /// <summary>
        /// Set by the subclass constructors and set to true after any successful Commit, since the
        /// file then exists.
        /// </summary>
        protected bool m_FileExists;
        /// <summary>
        /// Name PrefixRoot puts in front of relative paths; an empty name leaves paths unchanged.
        /// </summary>
        protected string m_RootName;
        /// <summary>
        /// Index 0 is the XPath descendant prefix and index 1 the step separator; CreateXMLElement
        /// splits on both.
        /// </summary>
        protected string[] xDelim = { "//", "/" };

        /// <summary>
        /// Get full file specification for the XML file
        /// </summary>
        public string Filename
        {
            get
            {
                return (m_FileName);
            }
        }

        /// <summary>
        /// Has the infomation hanged since last commit to file?
        /// </summary>
        public bool Changed
        {
            get
            {
                return (m_HasChanged);
            }
        }

        /// <summary>
        /// Does the file acutally exist?
        /// </summary>
        public bool FileExists
        {
            get
            {
                return (m_FileExists);
            }
        }

        /// <summary>
        /// Get the Root element name for the file
        /// </summary>
        public string RootName
        {
            get
            {
                return (m_RootName);
            }
        }

        /// <summary>
        /// Do we atomatically save changes made
        /// </summary>
        public bool AutoSave
        {
            get
            {
                return (m_AutoSave);
            }

            // Changing this does not save pending changes; only later writes see the new setting.
            set
            {
                m_AutoSave = value;
            }
        }

        /// <summary>
        /// should never explicitly create an XmlFile object
        /// </summary>
        public XmlFile()
        {
        }

        /// <summary>
        /// should never explicitly create an XmlFile object
        /// </summary>
        public XmlFile(string FileSpec)
        {
            // Subclass constructors call the parameterless base constructor, so only direct
            // construction with a file name reaches this throw.
            throw (new Exception("Do not instantiate XmlFile directly."));
        }

        /// <summary>
        /// Set a value in the XML
        /// </summary>
        /// <param name="rId">Path through hierarchy to find element to be set</param>
        /// <param name="NewValue">Value to be written into the element specified</param>
        public void SetValue(string rId, string NewValue)
        {
            XmlNode e;
            // With root "Config", "Motor/Speed" becomes "//Config/Motor/Speed".
            string Id = this.PrefixRoot(rId);


            try
            {
                e = xDoc.SelectSingleNode(Id);
                if (e == null)
                {
                    // Paths holding attribute predicates or indexes need WriteValue, which can
                    // build them; a plain chain of names is built by CreateXMLElement. PrefixRoot
                    // adds none of these characters, so testing rId gives the same answer as
                    // testing Id.
                    if (rId.IndexOfAny("@[]".ToCharArray()) >= 0)
                    {
                        WriteValue(Id, NewValue);
                    }
                    else
                    {
                        CreateXMLElement(Id, NewValue);
                    }
                    m_HasChanged = true;
                }
                else
                {
                    e.InnerText = NewValue;
                    m_HasChanged = true;
                }
                // Every write with AutoSave on rewrites the whole file, so many writes in a row
                // each save separately.
                if (m_AutoSave)
                {
                    this.Commit();
                }
            }
            catch (Exception ex)
            {
                // A failed Commit is also wrapped here; the change is then still in memory and
                // Changed stays true.
                throw (new Exception("Failed to write element: " + Id, ex));
            }
        }

        /// <summary>
        /// Set an attribute of an element in the XML
        /// </summary>
        /// <param name="rId">Path through hierarchy to find element</param>
        /// <param name="AttribName">Attribute that is to be set</param>
        /// <param name="NewValue">Value to be written to the attribute</param>
        public void SetValue(string rId, string AttribName, string NewValue)
        {
            XmlNode w;
            XmlNode a;
            string Id = this.PrefixRoot( rId);

            try
            {
                w = xDoc.SelectSingleNode(Id);
                if (w == null)
                {
                    // CreateXMLElement returns nothing, so the new element is found again by
                    // selecting the same path.
                    this.CreateXMLElement(Id, string.Empty);
                    m_HasChanged = true;
                    w = xDoc.SelectSingleNode(Id);
                }

                XmlAttributeCollection attribute = w.Attributes;
                a = attribute.GetNamedItem(AttribName);

                // A missing attribute is created empty and added, then fetched back by name so the
                // one assignment below covers both cases.
                if (a == null)
                {
                    XmlAttribute att = xDoc.CreateAttribute(AttribName);
                    attribute.Append(att);
                    a = attribute.GetNamedItem(AttribName);
                }
                a.InnerText = NewValue;
                // Marked changed even when the new value equals the old one.
                m_HasChanged = true;
                if (m_AutoSave)
                {
                    this.Commit();
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Cannot write element: " + Id + " or attribute (" + AttribName + ")", ex));
            }
        }

        /// <summary>
        /// Write the changes made to the .XML file to the file store
        /// </summary>
        public void Commit()
        {
            try
            {
                // Save writes the whole document; the flags below are updated only when it
                // succeeds, so a failed save leaves Changed true.
                xDoc.Save(m_FileName);
                m_FileExists = true;
                m_HasChanged = false;
            }
            catch (Exception objException)
            {
                throw (new Exception("Failed to write: " + m_FileName + ", " + objException.Message, objException));
            }
        }

        /// <summary>
        /// Create a new, empty, document using the text given as the Root element name.
        /// </summary>
        /// <param name="RootId">Label to use as the Root element</param>
        public void CreateNewDocument(string RootId)
        {
            // Replaces the whole document, dropping any loaded content; RootId goes in as raw
            // text, so it must be a valid XML name.
            xDoc.LoadXml("<?xml version='1.0' encoding='utf-8'?><" + RootId + "></" + RootId + ">");
            m_RootName = RootId;
            // Changed is not set here, so with AutoSave off the new document is saved only by
            // Commit or after a later SetValue.
            if (m_AutoSave)
            {
                this.Commit();
            }
        }

        /// <summary>
        /// Parse the string and return a value of a known type
        /// </summary>
        /// <typeparam name="T">Type to be returned from the parsing</typeparam>
        /// <param name="DataText">String to be converted</param>
        /// <param name="Default">Value to be returned if parsing fails</param>
        /// <returns>Converted value</returns>
        protected T ParseType<T>(string DataText, T Default)
        {
            // Default comes back only for types with no branch below; a text that fails to parse
            // throws at the end instead. XmlCfgFile's GetValue catches that and returns its own
            // Default unless ParseException is set.
            T returnVal = Default;

            try
            {
                // Exact type match, so a nullable or derived type does not take these branches.
                if (typeof(T) == typeof(System.Int32))
                {
                    returnVal = (T)(Object)int.Parse(DataText);
                }
                else if (typeof(T) == typeof(System.Int64))
                {
                    returnVal = (T)(Object)Int64.Parse(DataText);
                }
                else if (typeof(T) == typeof(System.Double))
                {
                    // int.Parse, Int64.Parse and double.Parse use the current culture, so for
                    // example the decimal separator depends on the machine's settings.
                    returnVal = (T)(Object)double.Parse(DataText);
                }
                else if (typeof(T) == typeof(System.Char))
                {
                    // Throws unless the text is exactly one character.
                    returnVal = (T)(Object)char.Parse(DataText);
                }
                else if (typeof(T) == typeof(System.String))
                {
                    returnVal = (T)(Object)DataText;
                }
                else if (typeof(T) == typeof(System.Boolean))
                {
                    // Accepts only "true" or "false" in any case, with surrounding whitespace; "1"
                    // throws.
                    returnVal = (T)(Object)Boolean.Parse(DataText);
                }
                else
                {
                    // Every type not handled above goes through SIparts first, even one that ends
                    // in the Default branch, so text SIparts cannot handle throws for those types
                    // too.
                    SIparts siVal = new SIparts(DataText.Trim());

                    if (typeof(T) == typeof(Advance))
                    {
                        Advance advance = new Advance(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)advance;
                    }
                    else if (typeof(T) == typeof(Angle))
                    {
                        Angle angle = new Angle(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)angle;
                    }
                    else if (typeof(T) == typeof(Delivery))
                    {
                        // Delivery, Flow and RotationalDelta take an extra 0.0 between the number
                        // and the unit name.
                        Delivery delivery = new Delivery(siVal.Number, 0.0, siVal.UnitName);
                        returnVal = (T)(Object)delivery;
                    }
                    else if (typeof(T) == typeof(Distance))
                    {
                        Distance distance = new Distance(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)distance;
                    }
                    else if (typeof(T) == typeof(Flow))
                    {
                        Flow flow = new Flow(siVal.Number, 0.0, siVal.UnitName);
                        returnVal = (T)(Object)flow;
                    }

                    else if (typeof(T) == typeof(Frequency))
                    {
                        Frequency frequency = new Frequency(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)frequency;
                    }
                    else if (typeof(T) == typeof(Pressure))
                    {
                        Pressure pressure = new Pressure(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)pressure;
                    }
                    else if (typeof(T) == typeof(Ramp))
                    {
                        Ramp ramp = new Ramp(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)ramp;
                    }
                    else if (typeof(T) == typeof(Speed))
                    {
                        Speed speed = new Speed(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)speed;
                    }
                    else if (typeof(T) == typeof(Temperature))
                    {
                        Temperature temperature = new Temperature(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)temperature;
                    }
                    else if (typeof(T) == typeof(Time))
                    {
                        Time time = new Time(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)time;
                    }
                    else if (typeof(T) == typeof(Voltage))
                    {
                        Voltage voltage = new Voltage(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)voltage;
                    }
                    else if (typeof(T) == typeof(Resistance))
                    {
                        Resistance resistance = new Resistance(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)resistance;
                    }
                    else if (typeof(T) == typeof(Current))
                    {
                        Current current = new Current(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)current;
                    }
                    else if (typeof(T) == typeof(EventRate))
                    {
                        EventRate temp = new EventRate(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)temp;
                    }
                    else if (typeof(T) == typeof(Fraction))
                    {
                        Fraction temp = new Fraction(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)temp;
                    }
                    else if (typeof(T) == typeof(RotationalDelta))
                    {
                        RotationalDelta temp = new RotationalDelta(siVal.Number, 0.0, siVal.UnitName);
                        returnVal = (T)(Object)temp;
                    }
                    else if (typeof(T) == typeof(Natural))
                    {
                        Natural temp = new Natural(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)temp;
                    }
                    else if (typeof(T) == typeof(Power))
                    {
                        Power temp = new Power(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)temp;
                    }
                    else if (typeof(T) == typeof(Inductance))
                    {
                        Inductance temp = new Inductance(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)temp;
                    }
                    else if (typeof(T) == typeof(Volume))
                    {
                        Volume temp = new Volume(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)temp;
                    }
                    else if (typeof(T) == typeof(Capacitance))
                    {
                        Capacitance temp = new Capacitance(siVal.Number, siVal.UnitName);
                        returnVal = (T)(Object)temp;
                    }
                    else
                    {
                        // Unlisted types give Default without an error.
                        returnVal = Default;
                    }
                }
            }
            catch (Exception ex)
            {
                // The raw text is included in the message so a bad stored value can be found in
                // the file.
                throw (new Exception("Value fault: " + DataText, ex));
            }

            return (returnVal);

        }

        /// <summary>
        /// Create an element at the location in the hierarchy specified by rID, inserting missing elements as needed, then return the new element
        /// </summary>
        /// <param name="Id">Full path to the element to be entered</param>
        /// <param name="NewValue">Value to be entered as text into the actual element speicified</param>
        protected void CreateXMLElement(string Id, string NewValue)
        {
            int StartElement = 0;

            if (Id.StartsWith(xDelim[0]) && m_RootName.Length > 0)
            {
                Id.Replace(xDelim[0], xDelim[0] + m_RootName + xDelim[1]);
            }

            // "//Config/Motor/Speed" splits into Config, Motor and Speed; RemoveEmptyEntries drops
            // the empty pieces left by the leading slashes.
            string[] sType = Id.Split(xDelim, StringSplitOptions.RemoveEmptyEntries);

            // A new element is made for every segment; only those below the deepest existing one
            // are later attached, and the rest are discarded.
            XmlElement[] xElement = new XmlElement[sType.Length];

            for (int i = 0; i < sType.Length; i++)
            {
                xElement[i] = xDoc.CreateElement(sType[i]);
            }

            // Only the leaf gets the value; intermediate elements stay without text.
            xElement[sType.Length - 1].InnerText = NewValue;

            // An empty document takes the first segment as its root, and CreateNewDocument may
            // save at once if AutoSave is on.
            if (xDoc.DocumentElement == null)
            {
                CreateNewDocument(xElement[0].Name);
                StartElement = 1;
            }
            else if (xElement[0].Name.CompareTo(xDoc.DocumentElement.Name) == 0)
            {
                // A first segment naming the root is skipped; otherwise StartElement stays 0 and
                // the whole chain is hung under the current root.
                StartElement = 1;
            }

            // Intermediate elements that already exist are reused, so only the missing rest of the
            // chain is appended, under the deepest of them.
            XmlNode parent = xDoc.DocumentElement;
            // The indexer returns the first child element with that name. With Config/Motor
            // present and the path Config/Motor/Speed, the walk stops with parent Motor and
            // StartElement 2.
            while (StartElement < sType.Length - 1 && parent[sType[StartElement]] != null)
            {
                parent = parent[sType[StartElement++]];
            }

            // Links the new elements into one chain from StartElement down to the leaf.
            for (int i = StartElement; i < sType.Length - 1; i++)
            {
                xElement[i].AppendChild(xElement[i + 1]);
            }
            // Attaches the top of the new chain; SetValue calls this only when the full path was
            // not found.
            parent.AppendChild(xElement[StartElement]);

        }

        /// <summary>
        /// Add in the root node at the front of the rId string, and delmiters if missing
        /// </summary>
        /// <param name="rId">String to be validated</param>
        /// <returns>Prefix string with Root and delimiters if missing</returns>
        protected string PrefixRoot(string rId)
        {
            string Id = rId;

            // Paths starting with "//" pass through unchanged, as do all paths when there is no
            // root name.
            if (m_RootName.Length > 0 && !Id.StartsWith(xDelim[0]))
            {
                if (Id.StartsWith(xDelim[1]))
                {
                    // "/Motor" becomes "//Config/Motor", so no extra separator is added.
                    Id = xDelim[0] + m_RootName + Id;
                }
                else
                {
                    Id = xDelim[0] + m_RootName + xDelim[1] + Id;
                }

            }

            return (Id);
        }

        /// <summary>
        /// Walks an XPath step by step, creating each missing element, the attributes named in its
        /// predicates, and a final attribute step, then writes the value to the last node reached.
        /// </summary>
        public  void WriteValue(string xpath, string NodeValue)
        {
            // Matches either an element step, with slashes, a name, an optional [n] index and any
            // number of [@name='value'] predicates, or an attribute step /@name. Group 1 is the
            // element name, 3 the index, 6 and 7 the last predicate, 8 the attribute step.
            Regex patternNodes = new Regex(@"/+([\w]+)(\[([\d]+)\])?((\[@([\w]+)='([^']*)'\])\s*)*|/@([\w]+)");
            // Applied to one step to find each predicate and an optional /@name in turn; it can
            // also match empty text.
            Regex patternMatches = new Regex(@"((\[@([\w]+)='([^']*)'\])\s*)?(?:/@([\w]+))?");
            Match matchNode = patternNodes.Match(xpath);
            // Each step moves curNode to the node found or created for it.
            XmlNode curNode = xDoc.FirstChild;
            StringBuilder prepath = new StringBuilder();

            while (matchNode.Success)
            {
                string step = matchNode.Groups[0].Value;
                string ElementName = matchNode.Groups[1].Value;
                string ElementNum = matchNode.Groups[3].Value;
                string AttributeName = matchNode.Groups[6].Value;
                string AttributeValue = matchNode.Groups[7].Value;
                string SetAttribute = matchNode.Groups[8].Value;
                // The path so far is tested after each step: for "//Config/Motor[@id='2']/Speed"
                // it tests "//Config", then "//Config/Motor[@id='2']", then the full path.
                prepath.Append(step);
                string testLocation = prepath.ToString();
                XmlNode nextNode = xDoc.SelectSingleNode(testLocation);

                // Existing steps are reused as they are; only a missing step is built.
                if (nextNode == null)
                {
                    // Because ElementName is cleared once the element is made, a step creates at
                    // most one element, and each later match only adds a predicate attribute to
                    // it.
                    for (Match matchMatch = patternMatches.Match(step); matchMatch.Success; matchMatch = matchMatch.NextMatch())
                    {
                        AttributeName = matchMatch.Groups[3].Value;
                        AttributeValue = matchMatch.Groups[4].Value;
                        SetAttribute = matchMatch.Groups[5].Value;
                        // An attribute step adds the attribute empty to the current element, then
                        // selects it so it becomes the node that receives the value.
                        if (!string.IsNullOrEmpty(SetAttribute))
                        {
                            ((XmlElement)curNode).SetAttribute(SetAttribute, "");
                            nextNode = xDoc.SelectSingleNode(testLocation);
                        }
                        else if (!string.IsNullOrEmpty(ElementName))
                        {
                            XmlElement tempElement = xDoc.CreateElement(ElementName);
                            curNode.AppendChild(tempElement);
                            nextNode = tempElement;
                            ElementName = "";
                        }

                        if (!string.IsNullOrEmpty(AttributeName))
                        {
                            ((XmlElement)nextNode).SetAttribute(AttributeName, AttributeValue);
                        }
                    }
                }

                curNode = nextNode;
                matchNode = matchNode.NextMatch();
            }

            // The value is written only if the whole path now resolves and the value is not empty;
            // an empty string leaves existing text as it is. For an attribute step curNode is the
            // attribute, so its value is set.
            if (xDoc.SelectSingleNode(xpath) != null)
            {
                if (NodeValue != "")
                {
                    curNode.InnerText = NodeValue;
                }
            }
        }

        /// <summary>
        /// Placed before the root element; it neither marks the document changed nor saves it.
        /// </summary>
        public void AddProcessInstruction(string ProcessInst, string ProcessInstText)
        {
            XmlProcessingInstruction procInst = xDoc.CreateProcessingInstruction(ProcessInst, ProcessInstText);
            xDoc.InsertBefore(procInst, xDoc.DocumentElement);
        }







    }
}
