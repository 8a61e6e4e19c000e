using System.Reflection;

namespace Torvomex.Library
{
    /// <summary>
    /// The running program's version, as shown in the header.
    /// </summary>
    public class ProgVersion
    {
        readonly System.Version m_Version = Assembly.GetEntryAssembly().GetName().Version;

        /// <summary>
        /// "v" with major, minor and build, e.g. "v1.2.0".
        /// </summary>
        public override string ToString()
        {
            return "v" + m_Version.ToString(3);
        }
    }
}
