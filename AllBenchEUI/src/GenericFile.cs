using System.Collections.Generic;

using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// this class handles saving and reading of the settings data 
    /// </summary>
    public class GenericFile
    {
        /// <summary>Data held in the test file</summary> 
        protected List<TestDataTypes.Entity> _TestSet;
        /// <summary>Underlying data file</summary> 
        protected XmlDatFile DF;
        /// <summary>Name of root xml node</summary> 
        protected string m_RootName;
        /// <summary>
        /// Set only when the file did not exist and a new document was created with AutoSave on.
        /// </summary>
        protected bool bNewFile = false;

        /// <summary>
        /// Initialise a new instance of the class.
        /// </summary> 
        /// <param name="fileName">Path of the data file</param> 
        /// <param name="RootName">Name of the root DataSet node</param> 
        public GenericFile(string fileName, string RootName)
        {
            m_RootName = RootName;
            _TestSet = new List<TestDataTypes.Entity>();
            // create a new XmlDatFile
            DF = new XmlDatFile(fileName);
            // A missing file is created at construction, so reading a new file finds only an empty
            // root.
            if (!DF.FileExists)
            {
                // Create a new document
                DF.AutoSave = true;
                DF.CreateNewDocument(m_RootName);
                bNewFile = true;
            }
        }

        /// <summary>
        /// Add a new data item.
        /// </summary> 
        /// <param name="t">Data item to add.</param> 
        public void Add(TestDataTypes.Entity t)
        {
            _TestSet.Add(t);
        }

        /// <summary>
        /// Remove a data item
        /// </summary> 
        /// <param name="t">Data item to remove</param> 
        public void Remove(TestDataTypes.Entity t)
        {
            _TestSet.Remove(t);
        }

        /// <summary>
        /// Remove all the items in the data set.
        /// </summary> 
        public void Flush()
        {
            _TestSet.Clear();
        }

        /// <summary> 
        /// Save the data to file.
        /// </summary> 
        public void Save()
        {
            // Every entity is bound to this file before writing, so entities need no file of their
            // own.
            foreach (TestDataTypes.Entity _child in _TestSet)
            {
                _child.XDoc = DF;
                _child.Write();
            }

            // Save to file
            DF.Commit();
        }

        /// <summary> 
        /// Read the data set from file.
        /// </summary> 
        public void Read()
        {
            // Entities are filled in the order they were added. Read does not commit, so nothing
            // is written.
            foreach (TestDataTypes.Entity _child in _TestSet)
            {
                _child.XDoc = DF;
                _child.Read();
            }
        }
    }

    /// <summary>
    /// Derived class that stores bench owner data
    /// </summary> 
    public class OwnerFile : GenericFile
    {
        /// <summary>
        /// The object constructor
        /// </summary> 
        public OwnerFile(string fileName)
            : base(fileName, "OwnerInfo")
        {
        }
    }

    /// <summary>
    /// Derived class that stores the machine settings
    /// </summary> 
    public class SettingsFile : GenericFile
    {
        /// <summary>
        /// The object constructor
        /// </summary> 
        public SettingsFile(string fileName)
            : base(fileName, "Settings")
        {
        }
    }
}
