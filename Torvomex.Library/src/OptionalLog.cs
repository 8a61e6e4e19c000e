using System;

namespace Torvomex.Library
{
    /// <summary>
    /// Writes are silently skipped while closed or when the line is null.
    /// </summary>
    public class OptionalLog : TxtFile
    {
        public OptionalLog(string fullfilename)
        {
            m_FullPathName = fullfilename;
            DoOpenAction();
        }

        ~OptionalLog()
        {
            this.Close();
        }

        /// <summary>
        /// Open the Optional Log file
        /// </summary>
        /// <param name="fullfilename">Filename with full path</param>
        public override void Open(string fullfilename)
        {
            // Close clears the path, so the new name must be assigned after it.
            this.Close();
            m_FullPathName = fullfilename;
            DoOpenAction();
        }

        /// <summary>
        /// NOT Supported!
        /// </summary>
        public override string Read()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes a Textline to the Optional Log file if Log is Open and textline
        /// is NOT null.
        /// </summary>
        /// <param name="textline">Textline to output to file.</param>
        public override void Write(string textline)
        {
            if (m_IsOpen && (textline != null))
            {
                m_SW.WriteLine(textline);
                // Flushing each line puts it in the file at once instead of at Close.
                m_SW.Flush();
            }
        }
    }
}
