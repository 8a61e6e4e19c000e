using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace Torvomex.Library
{
    /* ---------   CLASS: Environ   ---------
    * 
    * Improve on the previous System.Configuration.AppSettings as it
    * supports the use on Type
    * 
    * 1.0   09-Jun-07: Created
    * 
    */

    public class Environ
    {
        /// <summary>
        /// Settings file name is the entry assembly name plus this extension, e.g. assembly "Foo"
        /// gives "Foo.dat" in the startup folder.
        /// </summary>
        private const string cfgext = ".dat";                       // Extension used
        /// <summary>
        /// Every key is prefixed with this path, so "ScreenAdapt" is looked up as
        /// "//Environ/ScreenAdapt".
        /// </summary>
        private const string CfgGroup = "//Environ/";               // The XML search group

        static string m_progRoot;       // The configuration root
        static string m_EnvironName;	// Environment filename
        static string m_ConfigPath;
        static bool m_UseParentAsRoot;

        // The actual device that retains the configuration information
        // We don't need to keep it open or get any notification of changes
        static XmlCfgFile CFG;

        // No need for pr-startup method
        static Environ()
        {
            SetupEnviron();
            // Must be false before SetConfigRoot runs, so the first computed root is the startup
            // folder itself.
            m_UseParentAsRoot = false;
            SetConfigRoot();
        }

        static void SetupEnviron()
        {
            // GetEntryAssembly can return null when hosted from unmanaged code, which would fail
            // the static constructor and make the whole class unusable.
            string EnvName = Assembly.GetEntryAssembly().GetName().Name + cfgext;
            m_progRoot = Application.StartupPath;
            m_EnvironName = Path.Combine(m_progRoot, EnvName);
            CFG = new XmlCfgFile(m_EnvironName);
        }

        // Calculate the defuault configuration path
        static void SetConfigRoot()
        {
            string PathString = m_progRoot;		// Starting point
            if (m_UseParentAsRoot)
            {
                PathString = Path.Combine(PathString, "..");
            }
            // DirectoryInfo resolves the ".." so the stored path is absolute, e.g. "C:\App\bin\.."
            // becomes "C:\App".
            DirectoryInfo DI = new DirectoryInfo(PathString);
            m_ConfigPath = DI.FullName;
        }

        // __________________________ PROPERTIES __________________________

        // File name used to store the environment
        // This is currently always in the code area, NOT the data area
        // Any Error here is picked up on the constructor
        public static string Filename
        {
            get { return m_EnvironName; }
        }

        public static bool UseParentAsRoot
        {
            get
            {
                return m_UseParentAsRoot;
            }
            set
            {
                m_UseParentAsRoot = value;
                // The root is recomputed at once, so ConfigRoot reflects the new setting on its
                // next read.
                SetConfigRoot();
            }
        }

        // The root we use for all configuration and data
        public static string ConfigRoot
        {
            get
            {
                // A "ConfigRoot" entry in the file overrides the computed path; the computed path
                // is only the default.
                return Load("ConfigRoot", m_ConfigPath);
            }
        }

        // Used to check if we are adapting to screen area
        public static bool ScreenAdapt
        {
            get
            {
                return Load<bool>("ScreenAdapt", false);
            }
        }

        // _______________________ STATIC METHODS _________________________

        // Get a value. If it doesn't exist, write the default
        public static T Load<T>(string Id, T Default)
        {
            return CFG.GetValue<T>(CfgGroup + Id, Default);
        }

        // Write/replace a value - Type ANY SIMPLE TYPE
        // Removed ": this" so we can Store when entry has NOT been loaded
        public static void Store<T>(string Id, T Value)
        {
            // The value is stored as text via ToString, so it must round-trip through GetValue's
            // conversion when loaded; a null Value throws here.
            CFG.SetValue(CfgGroup + Id, Value.ToString());
            // Every Store rewrites the file, so many stores in a row mean many disk writes.
            CFG.Commit();        // Write to disk immediatly
        }

        // Special version for strings
        public static void Store(string Id, string Value)
        {
            CFG.SetValue(CfgGroup + Id, Value);
            CFG.Commit();        // Write to disk immediatly
        }

    }
}
