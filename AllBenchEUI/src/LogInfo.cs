using System;

using Torvomex.Library;
using System.IO;

namespace AllBenchEUI
{
    /// <summary>
    /// Wrapper for the WriteaddToLog function that is used by all EUI
    /// </summary>
    public class LogInfo
    {
        /// <summary>
        /// Stays null when logging is disabled or the file could not be created, and all writes are
        /// then skipped.
        /// </summary>
        private TextLog m_Log = null;
        private bool m_logEnabled = false;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="FileName">Name (not including path) to put the log in</param>
        public LogInfo(string FileName)
        {
            // A null name leaves logging off without reading the setting.
            if (FileName != null)
            {
                //get from settings file if we should log or not
                m_logEnabled = Environ.Load<bool>("LoggingEnabled", false);
                if (m_logEnabled)
                {
                    // If we are still enabled then setup the logging
                    StartLogging(FileName);
                }
            }
        }

        /// <summary>
        /// Called to tell the logging to start using the filename prointed to
        /// </summary>
        /// <param name="FileName">Name of the file to log into</param>
        private void StartLogging(string FileName)
        {
            if (m_logEnabled)
            {
                // Each instance that starts logging adds its own exit handler, which closes its
                // file when the application exits.
                System.Windows.Forms.Application.ApplicationExit += new EventHandler(SaveOnApplicationExit);
                CreateLogFile(ProgEnviron.LogFilesPath + "\\" + FileName);
            }
        }
        /// <summary>
        /// create logging file
        /// </summary> 
        /// <param name="fullPath">log file name to create</param> 
        /// <returns>true - log file creatred OK</returns> 
        private bool CreateLogFile(string fullPath)
        {
            bool rValue = false;    /*True log file created OK*/

            try
            {
                // Nothing is created for an empty path or a path ending in a separator. Both give
                // an empty file name.
                if ((m_logEnabled == true) && (fullPath != "") && (Path.GetFileName(fullPath) != ""))
                {
                    //Check logging directory is made
                    Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
                    
                    //Create log file will take the path and filename into account
                    m_Log = new TextLog(fullPath);

                    // IsOpen decides the result; exceptions also give false.
                    rValue = m_Log.IsOpen;
                }
            }
            catch (Exception)
            {
                //if something goes wrong then just report the log as not created
            }
            return rValue;
        }

        /// <summary>
        /// Write the message to a file after appending the current time to it
        /// </summary>
        /// <param name="toLogFile">Message to log</param>
        public void WriteToLogFile(string toLogFile)
        {
            try
            {   //log if log enabled, the log file is not null (exists)
                // Writing never throws, so logging cannot interrupt the caller.
                if (m_logEnabled == true && m_Log != null)
                {
                    string timeStamp = CreateTimeStamp();
                    m_Log.Write(timeStamp + ":  " + toLogFile);
                }
            }
            catch (Exception)
            {
                //if something goes wrong then just skip the output as it could lock up the trigger event
            }
        }

        /// <summary>
        /// Close the log file on application exit
        /// </summary>
        private void CloseLogFile()
        {
            try
            {
                if (m_logEnabled == true && m_Log != null)
                {
                    if (m_Log.IsOpen)
                    {
                        m_Log.Close();
                    }
                }
            }
            catch (Exception)
            {
                //if something goes wrong then just stop doing the output as it could lock up the trigger event
            }
        }

        /// <summary>
        /// Create a timestamp for the log file
        /// </summary>
        /// <returns>the timestamp string</returns>
        private string CreateTimeStamp()
        {
            DateTime currentTime = System.DateTime.Now;
            // Example: 14:05:09.123 on 3 February 2024 gives "140509.123-03022024". Time comes
            // first, then the date as day, month, year.
            string date = string.Format("{0:ddMMyyyy}", currentTime);
            string time = string.Format("{0:HHmmss.fff}", currentTime);

            return time + "-" + date;
        }

        /// <summary>
        /// the event that is called when the user has selected an application exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveOnApplicationExit(object sender, EventArgs e)
        {
            try
            {
                if (m_logEnabled == true)
                {
                    //close log file on app exit
                    CloseLogFile();
                }
            }
            catch
            {
                //if something goes wrong then just stop doing the output to prevent a crash
            }
        }
    }   //end class LogInfo
} //end namespace AllBench
