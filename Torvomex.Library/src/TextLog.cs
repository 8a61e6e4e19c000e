using System;
using System.IO;

namespace Torvomex.Library
{
    /// <summary>
    /// Tied to the file given at construction, because Open always throws.
    /// </summary>
    public class TextLog : TxtFile
    {

        public TextLog(string fullfilename)
        {
            m_FullPathName = fullfilename;
            DoOpenAction();
        }

        /// <summary>
        /// NOT Supported!
        /// </summary>
        public override void Open(string filename)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// NOT Supported!
        /// </summary>
        public override string Read()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Write textline to the TextLog file.
        /// textline CANNOT be Null.
        /// </summary>
        /// <param name="textline">Textline to output to File</param>
        public override void Write(string textline)
        {
            // A null line throws InvalidDataException, but an empty string still writes a blank
            // line.
            if (textline != null)
            {
                m_SW.WriteLine(textline);
                m_SW.Flush();
            }
            else
                throw new InvalidDataException("No data supplied for output.");
        }
    }
}
