/*
 * Base for append-only text files: a derived class sets m_FullPathName and calls DoOpenAction,
 * which opens the file for appending and wraps it in a StreamWriter that derived Write methods
 * use. Close releases both streams and clears the state, and the finalizer calls it too.
 */
using System.IO;


namespace Torvomex.Library
{
    public abstract class TxtFile
    {
        protected string m_FullPathName;
        protected FileStream m_FS;
        protected StreamWriter m_SW;
        protected bool m_IsOpen;

        public abstract void Open(string filename);
        public abstract string Read();
        public abstract void Write(string textline);

        public TxtFile()
        {
            // Clear down all variables
            m_FullPathName = string.Empty;
            m_FS = null;
            m_SW = null;
            m_IsOpen = false;
        }

        ~TxtFile()
        {
            Close();
        }

        protected void DoOpenAction()
        {
            // FileMode.Append creates a missing file and places writes at its end.
            m_FS = new FileStream(m_FullPathName, System.IO.FileMode.Append);

            // Create File StreamWriter
            m_SW = new StreamWriter(m_FS);
            m_IsOpen = ((m_FS != null) && (m_SW != null));
        }

        public void Close()
        {
            // Close may run more than once; the null checks make later calls do nothing.
            m_IsOpen = false;
            // After Close, FileName returns an empty string.
            m_FullPathName = "";

            if (m_SW != null)
            {
                // Close and destroy File Stream
                m_SW.Close();
                m_SW.Dispose();
                m_SW = null;
            }

            if (m_FS != null)
            {
                m_FS.Close();
                m_FS.Dispose();
                m_FS = null;
            }
        }

        //     PROPERTYS

        public bool IsOpen
        {
            get { return m_IsOpen; }
        }

        public string FileName
        {
            get { return m_FullPathName; }
        }
    }
}
