using System.IO;

using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// The program's folders and files, all under Environ.ConfigRoot.
    /// </summary>
    public static class ProgEnviron
    {
        /// <summary>Folder of the language files (EN.xml, ...)</summary>
        public static string LangPath
        {
            get { return Path.Combine(Environ.ConfigRoot, "Languages"); }
        }

        /// <summary>Folder of the style sheets, with a sub-folder per language</summary>
        public static string StylesheetPath
        {
            get { return Path.Combine(Environ.ConfigRoot, "StyleSheets"); }
        }

        /// <summary>Folder of the log files</summary>
        public static string LogFilesPath
        {
            get { return Path.Combine(Environ.ConfigRoot, "Logs"); }
        }

        /// <summary>Folder of the saved results</summary>
        public static string ResultsPath
        {
            get { return Path.Combine(Environ.ConfigRoot, "Results"); }
        }

        /// <summary>Machine settings file</summary>
        public static string MachineFile
        {
            get { return Path.Combine(Environ.ConfigRoot, "Settings", "MachineInfo.xml"); }
        }

        /// <summary>Bench owner file</summary>
        public static string OwnerInfoFile
        {
            get { return Path.Combine(Environ.ConfigRoot, "Settings", "OwnerInfo.xml"); }
        }
    }
}
