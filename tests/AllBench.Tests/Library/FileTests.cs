/*
 * Checks the text log writers and the XML settings and data file classes against files in
 * temporary folders. TextLog is shown to append to whatever the file already held and to refuse a
 * null line. OptionalLog can be closed and reopened on another file. XmlFileTests write with
 * XmlDatFile or XmlCfgFile, then open fresh instances, so every value read back comes from disk.
 * They also check the exceptions and messages given for missing values, broken files and
 * unreadable settings.
 */
using System;
using System.IO;
using System.Xml;
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Library
{
    /// <summary>Job 18: text logs over TxtFile.</summary>
    public class TextFileTests
    {
        [Fact]
        public void TextLog_AppendsLinesAfterWhatTheFileHeld()
        {
            using (TempDir dir = new TempDir())
            {
                string file = dir.File("bench.log");
                // The existing line ends with a newline, so the appended lines start on lines of
                // their own.
                File.WriteAllText(file, "earlier" + Environment.NewLine);

                TextLog log = new TextLog(file);
                log.Write("first");
                // An empty string is accepted and becomes an empty line, unlike null.
                log.Write("");
                // The log is closed before File.ReadAllLines opens the file.
                log.Close();

                Assert.Equal(new[] { "earlier", "first", "" }, File.ReadAllLines(file));
            }
        }

        [Fact]
        public void TextLog_RefusesANullLine()
        {
            using (TempDir dir = new TempDir())
            {
                TextLog log = new TextLog(dir.File("bench.log"));
                try
                {
                    // The finally block closes the log even when the assert fails, so the file is
                    // released before the folder is disposed.
                    Assert.Throws<InvalidDataException>(() => log.Write(null));
                }
                finally
                {
                    log.Close();
                }
            }
        }

        [Fact]
        public void OptionalLog_WritesAtOnceWhileOpen_AndSkipsNullLinesAndWritesWhenClosed()
        {
            using (TempDir dir = new TempDir())
            {
                string first = dir.File("first.log"), second = dir.File("second.log");
                OptionalLog log = new OptionalLog(first);

                log.Write("kept");
                log.Write(null);
                // The file is read while the log is still open, so "kept" is written out at once.
                // The null line before it is skipped without an exception.
                Assert.Equal(new[] { "kept" }, ReadShared(first));
                log.Close();
                // A write after Close is dropped silently, and Open then points the same object at
                // a new file. The second Close below does not throw.
                log.Write("dropped");
                log.Open(second);
                log.Write("next");
                log.Close();
                log.Close();

                Assert.Equal(new[] { "kept" }, File.ReadAllLines(first));
                Assert.Equal(new[] { "next" }, File.ReadAllLines(second));
            }
        }

        static string[] ReadShared(string file)
        {
            // FileShare.ReadWrite is needed because the log still has the file open for writing.
            // Empty entries are removed, so the trailing newline adds no empty last element.
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fs))
            {
                return reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }

    /// <summary>Job 19: XML settings and data files.</summary>
    [UseCulture("en-GB")]
    public class XmlFileTests
    {
        /// <summary>
        /// Each prefix selects a TestStep element by its TestStep attribute and is followed by a
        /// relative path.
        /// </summary>
        const string Step1 = "/TestStep[@TestStep='1']/";
        const string Step2 = "/TestStep[@TestStep='2']/";

        /// <summary>Records made and read back as the program's data files do it.</summary>
        [Fact]
        public void XmlDatFile_RecordsWrittenToANewFileAreReadBack()
        {
            using (TempDir dir = new TempDir())
            {
                string file = dir.File("plan.xml");
                XmlDatFile plan = new XmlDatFile(file);
                // FileExists is false because nothing has been written to plan.xml yet.
                Assert.False(plan.FileExists);
                plan.AutoSave = true;
                plan.CreateNewDocument("Testplans");
                plan.AddProcessInstruction("xml-stylesheet", "type='text/xsl' href='TestPlan.xsl'");
                plan.SetValue(Step1 + "StepName/Value", "Warm up");
                // The speed is stored as text with its unit tag id and 3 decimal places, then read
                // back below as a Speed.
                plan.SetValue(Step1 + "DriveSpeedDMD/Value", new Speed(1500, Speed.Units.rpm).ToStringTagId(3));
                // Step 2 does not exist yet, so the element is created by this SetValue.
                plan.SetValue(Step2 + "StepNum/Value", "2");
                plan.Commit();

                XmlDatFile read = new XmlDatFile(file);
                Assert.Equal("Warm up", read.GetValue<string>(Step1 + "StepName/Value"));
                // == compares the quantities' values, so the speed read back matches a new 1500
                // rpm.
                Assert.True(read.GetValue<Speed>(Step1 + "DriveSpeedDMD/Value") == new Speed(1500, Speed.Units.rpm));
                Assert.Equal(2, read.GetValue<int>(Step2 + "StepNum/Value"));
                Assert.Contains("<?xml-stylesheet", File.ReadAllText(file));
            }
        }

        [Fact]
        public void XmlDatFile_ReportsAMissingValueAndABrokenFile()
        {
            using (TempDir dir = new TempDir())
            {
                string good = dir.File("good.xml"), broken = dir.File("broken.xml");
                File.WriteAllText(good, "<Testplans><TestStep TestStep='1'/></Testplans>");
                File.WriteAllText(broken, "<Testplans><TestStep>");

                // The message gives the path from the document root.
                NullReferenceException missing = Assert.Throws<NullReferenceException>(
                    () => new XmlDatFile(good).GetValue<string>(Step1 + "StepName/Value"));
                Assert.StartsWith("Missing value at: //Testplans/TestStep", missing.Message);
                // Assert.Throws needs exactly Exception, not a subclass; the parser's XmlException
                // is carried as the inner exception.
                Exception structure = Assert.Throws<Exception>(() => new XmlDatFile(broken));
                Assert.IsType<XmlException>(structure.InnerException);
            }
        }

        [Fact]
        public void XmlCfgFile_NewFileIsWrittenOnFirstSettingWithRootFromItsName()
        {
            using (TempDir dir = new TempDir())
            {
                string file = dir.File("machine.xml");
                XmlCfgFile cfg = new XmlCfgFile(file);

                // The file does not exist, so the default comes back. Each SetValue below writes
                // the file.
                Assert.Equal(5000, cfg.GetValue("Network/Port", 5000));
                cfg.SetValue("Network/Port", "5021");
                cfg.SetValue("Thermal/Limit", new Pressure(2.5, Pressure.Units.bar).ToStringTagId());
                cfg.SetValue("Thermal/Filter", new Capacitance(4700, Capacitance.Units.picoFarad).ToStringTagId());

                XmlCfgFile read = new XmlCfgFile(file);
                // The new root element is named after the file, without its extension.
                Assert.Equal("machine", read.RootName);
                Assert.Equal(5021, read.GetValue("Network/Port", 0));
                // The default's type decides how the stored text is parsed: a Pressure default
                // reads "2.5 bar" back as a Pressure.
                Assert.True(read.GetValue("Thermal/Limit", new Pressure()) == new Pressure(2.5, Pressure.Units.bar));
                Assert.Equal(4700, read.GetValue("Thermal/Filter", new Capacitance()).GetValueAs(Capacitance.Units.picoFarad));
            }
        }

        /// <summary>
        /// An attribute set on an existing element is a change to commit, a new leaf goes under its
        /// existing parent, and a path may end in an attribute step.
        /// </summary>
        [Fact]
        public void XmlDatFile_SetValueCountsAnAttributeAsAChange_AndAddsOnlyTheMissingStepsOfAPath()
        {
            using (TempDir dir = new TempDir())
            {
                string file = dir.File("machine.xml");
                File.WriteAllText(file, "<machine><Network><Port>5021</Port></Network></machine>");
                XmlDatFile data = new XmlDatFile(file);

                // Setting an attribute on an existing element counts as a change.
                data.SetValue("Network", "Checked", "True");
                Assert.True(data.Changed);
                // Only Host is missing, so it is appended under the existing Network, after Port.
                data.SetValue("Network/Host", "bench");
                // A path that ends in an @ step sets an attribute on Port instead of adding an
                // element.
                data.SetValue("Network/Port/@Units", "tcp");
                data.Commit();

                XmlDocument saved = new XmlDocument();
                saved.Load(file);
                Assert.Equal("<machine><Network Checked=\"True\"><Port Units=\"tcp\">5021</Port><Host>bench</Host></Network></machine>",
                             saved.OuterXml);
            }
        }

        [Fact]
        public void XmlCfgFile_UnreadableSettingGivesTheDefaultUnlessParseExceptionIsSet()
        {
            using (TempDir dir = new TempDir())
            {
                string file = dir.File("machine.xml");
                File.WriteAllText(file, "<machine><Network><Port>fifty</Port></Network></machine>");
                XmlCfgFile cfg = new XmlCfgFile(file);

                // "fifty" is not an int, so the default is returned, just as it is for the missing
                // element below.
                Assert.Equal(7, cfg.GetValue("Network/Port", 7));
                Assert.Equal(8, cfg.GetValue("Network/Missing", 8));
                cfg.ParseException = true;
                // With ParseException set, the same read throws, and the message gives the path
                // from the root.
                Exception error = Assert.Throws<Exception>(() => cfg.GetValue("Network/Port", 7));
                Assert.StartsWith("Syntax error for: //machine/Network/Port", error.Message);
            }
        }
    }
}
