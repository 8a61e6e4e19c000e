using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit.Sdk;

namespace AllBench.Tests.Library
{
    /// <summary>
    /// Runs a test in the named culture and puts the previous one back afterwards, so number
    /// texts such as "12.5" read and print the same whatever the machine's culture.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class UseCultureAttribute : BeforeAfterTestAttribute
    {
        readonly string m_Name;
        CultureInfo m_Previous;

        public UseCultureAttribute(string name) { m_Name = name; }

        public override void Before(MethodInfo methodUnderTest)
        {
            m_Previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(m_Name);
        }

        public override void After(MethodInfo methodUnderTest)
        {
            Thread.CurrentThread.CurrentCulture = m_Previous;
        }
    }

    /// <summary>
    /// A folder of the test's own under the temp folder, deleted with everything in it.
    /// </summary>
    public sealed class TempDir : IDisposable
    {
        public readonly string Path;

        public TempDir()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TorvomexLibTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string File(string name) { return System.IO.Path.Combine(Path, name); }

        public void Dispose() { Directory.Delete(Path, true); }
    }
}
