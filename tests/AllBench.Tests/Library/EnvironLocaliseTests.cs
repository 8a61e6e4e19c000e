/*
 * Checks the program's settings store and its language tables. EnvironTests write keys into the
 * settings file that the whole run shares, then read them back through Environ and straight from
 * the file with XmlCfgFile. The Environ collection keeps them from running in parallel with other
 * classes in that collection. LanguageFolder is a class fixture: it writes EN and FR string tables
 * into a temporary folder and snapshots every static, non-constant field of Localise by
 * reflection. It restores those fields and removes the folder on Dispose. Each LocaliseTests check
 * calls Initialise first, because the loaded language is global.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Library
{
    /// <summary>Job 20: the program's settings file, shared by the run: only keys of these tests.</summary>
    [Collection("Environ")]
    [UseCulture("en-GB")]
    public class EnvironTests
    {
        [Fact]
        public void Store_PutsTheValueInTheProgramsSettingsFile()
        {
            // Keys are prefixed LibraryTest so that they do not touch the program's own settings
            // in the shared file.
            Environ.Store("LibraryTestPort", 5021);

            Assert.Equal(5021, Environ.Load("LibraryTestPort", 0));
            // The path is rebuilt here from the startup folder and the entry assembly's name with
            // a .dat extension, so the file is read without going through Environ.
            string file = Path.Combine(Application.StartupPath, Assembly.GetEntryAssembly().GetName().Name + ".dat");
            // The XPath shows that stored keys sit under an Environ element, and that the text is
            // read back as an int.
            Assert.Equal(5021, new XmlCfgFile(file).GetValue("//Environ/LibraryTestPort", 0));
        }

        [Fact]
        public void Load_GivesTheDefaultForAMissingKey_AndConvertsStoredText()
        {
            Environ.Store("LibraryTestFlag", true);
            Environ.Store("LibraryTestName", "bench two");

            // The type of the default decides the result: the missing key gives 2.5 back, and the
            // stored texts are parsed as a bool and returned as a string.
            Assert.Equal(2.5, Environ.Load("LibraryTestMissing", 2.5));
            Assert.True(Environ.Load("LibraryTestFlag", false));
            Assert.Equal("bench two", Environ.Load("LibraryTestName", ""));
        }

        [Fact]
        public void ConfigRoot_IsTheStartupFolder_OrItsParentWhenAsked()
        {
            string root = Environ.ConfigRoot;
            // DirectoryInfo.FullName gives the startup folder in the same normalised form that
            // ConfigRoot returns.
            Assert.Equal(new DirectoryInfo(Application.StartupPath).FullName, root);
            try
            {
                // UseParentAsRoot is static, so the finally block turns it off again before the
                // default is checked once more below.
                Environ.UseParentAsRoot = true;
                Assert.Equal(Directory.GetParent(root).FullName, Environ.ConfigRoot);
            }
            finally
            {
                Environ.UseParentAsRoot = false;
            }
            Assert.Equal(root, Environ.ConfigRoot);
        }
    }

    /// <summary>
    /// English and French language files in a folder of their own. Localise is global, so its
    /// state from before these tests is put back after them.
    /// </summary>
    public sealed class LanguageFolder : IDisposable
    {
        public readonly TempDir Dir = new TempDir();
        /// <summary>
        /// Captured when the fixture is built, before any test in the class calls Initialise.
        /// Constants (IsLiteral) are skipped because reflection cannot set them.
        /// </summary>
        readonly Dictionary<FieldInfo, object> m_Saved = typeof(Localise)
            .GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => !f.IsLiteral)
            .ToDictionary(f => f, f => f.GetValue(null));

        public LanguageFolder()
        {
            // EN has @OnlyEnglish and FR does not, which the fallback test relies on. @Secs
            // differs between the files ("secs" and "s").
            Write("EN", "Language='English' EnglishName='English' Culture='en-GB'",
                  "@Save=Save", "@Title=Settings", "@OnlyEnglish=Only in English", "@Secs=secs");
            Write("FR", "Language='Français' EnglishName='French' Culture='fr-FR'",
                  "@Save=Enregistrer", "@Title=Réglages", "@Secs=s");
        }

        /// <summary>Laid out one element a line, as the program's files are; one comment each.</summary>
        void Write(string id, string names, params string[] strings)
        {
            // The names text becomes the root's attributes, and every string goes into the
            // __Main__ section.
            string xml = "<StringTable " + names + ">\n <section name='__Main__'>\n";
            foreach (string s in strings)
            {
                // The entry is split on '=', so the ids and texts given here must not contain one.
                string[] pair = s.Split('=');
                // Only entries equal to the first one get a comment element, so readers meet
                // string elements both with and without it.
                xml += "  <string id='" + pair[0] + "'>\n   <text>" + pair[1] + "</text>\n" +
                       (s == strings[0] ? "   <comment>caption</comment>\n" : "") + "  </string>\n";
            }
            // Written as UTF-8 so that "Français" and "Réglages" keep their accents.
            File.WriteAllText(Dir.File(id + ".xml"), xml + " </section>\n</StringTable>\n", Encoding.UTF8);
        }

        public void Dispose()
        {
            // Each static field of Localise gets back the value it held before the fixture was
            // made.
            foreach (KeyValuePair<FieldInfo, object> field in m_Saved)
            {
                field.Key.SetValue(null, field.Value);
            }
            Dir.Dispose();
        }
    }

    /// <summary>Job 21: Localise, and quantities shown with translated unit names.</summary>
    [Collection("Localise")]
    [UseCulture("en-GB")]
    public class LocaliseTests : IClassFixture<LanguageFolder>
    {
        readonly string m_Path;

        /// <summary>
        /// xUnit builds the fixture once and shares it across every test in this class.
        /// </summary>
        public LocaliseTests(LanguageFolder folder) { m_Path = folder.Dir.Path; }

        [Fact]
        public void Localise_TranslatesAFormAgainInAnotherLanguage_AndRestoresIt()
        {
            // The language id names the file, so "FR" loads FR.xml. The root's attributes become
            // LanguageName, LanguageEnglishName and CultureID.
            Localise.Initialise(m_Path, "FR");
            Assert.Equal(new[] { "Français", "French", "fr-FR" },
                         new[] { Localise.LanguageName, Localise.LanguageEnglishName, Localise.CultureID });
            // Only texts that start with "@" are ids. "Plain" is left alone.
            using (Form form = new Form { Text = "@Title" })
            {
                Button save = new Button { Text = "@Save" };
                Label plain = new Label { Text = "Plain" };
                form.Controls.Add(save);
                form.Controls.Add(plain);

                Localise.Translate(form);
                Assert.Equal(new[] { "Réglages", "Enregistrer", "Plain" }, new[] { form.Text, save.Text, plain.Text });
                // The button already shows French text, yet translating under EN gives "Save", so
                // Translate must work from the original id. Restore then puts "@Save" back.
                Localise.Initialise(m_Path, "EN");
                Localise.Translate(form);
                Assert.Equal("Save", save.Text);
                Localise.Restore(form);
                Assert.Equal("@Save", save.Text);
            }
            // The names are sorted because the order of LanguageList is not part of what is
            // checked.
            Assert.Equal(new[] { "English", "Français" }, Localise.LanguageList().OrderBy(name => name));
            Assert.Equal("FR", Localise.IDforLanguage("Français"));
        }

        [Theory]
        [InlineData("@Save", "Enregistrer")]
        [InlineData("@OnlyEnglish", "Only in English")]
        [InlineData("@Nowhere", "@Nowhere")]
        [InlineData("Save", "Save")]
        public void Translate_FallsBackToEnglishThenToTheIdItself(string id, string expected)
        {
            // @Save is found in FR. @OnlyEnglish falls back to EN. An unknown id, or text without
            // "@", comes back unchanged.
            Localise.Initialise(m_Path, "FR");

            Assert.Equal(expected, Localise.Translate(id));
        }

        [Theory]
        [InlineData("<StringTable><section name='__Main__'>", typeof(ApplicationException))]
        [InlineData(null, typeof(IOException))]
        public void Initialise_ReportsABrokenOrMissingLanguageFile(string content, Type error)
        {
            using (TempDir dir = new TempDir())
            {
                // A null content means no file is written, which gives the IOException case.
                if (content != null)
                {
                    File.WriteAllText(dir.File("DE.xml"), content);
                }

                // Unclosed elements give ApplicationException rather than an XML parser error.
                Assert.Throws(error, () => Localise.Initialise(dir.Path, "DE"));
            }
        }

        /// <summary>Every string and section is read when the elements follow with no break between.</summary>
        [Fact]
        public void Initialise_ReadsAFileWrittenWithoutLineBreaks()
        {
            using (TempDir dir = new TempDir())
            {
                // A Units section comes before __Main__, only one string has a comment, and @Open
                // is in neither fixture file.
                File.WriteAllText(dir.File("EN.xml"), "<StringTable><section name='Units'><string id='@Secs'><text>secs</text>" +
                    "</string></section><section name='__Main__'><string id='@Save'><text>Save</text><comment>caption</comment>" +
                    "</string><string id='@Title'><text>Settings</text></string><string id='@Open'><text>Open</text></string>" +
                    "</section></StringTable>");
                Localise.Initialise(dir.Path, "EN");

                Assert.Equal(new[] { "Save", "Settings", "Open" },
                             new[] { Localise.Translate("@Save"), Localise.Translate("@Title"), Localise.Translate("@Open") });
            }
        }

        [Fact]
        public void Quantity_IsShownWithTheTranslatedUnitName()
        {
            Localise.Initialise(m_Path, "FR");

            // ToString(1) gives one decimal place, with the French unit name "s" and the en-GB
            // decimal point.
            Assert.Equal("2.5 s", new Time(2.5, Time.Units.Seconds).ToString(1));
            // UnitNames is indexed by the enum value cast to int, and holds the loaded language's
            // names.
            Assert.Equal("s", Time.UnitNames[(int)Time.Units.Seconds]);
        }

        /// <summary>
        /// The current language's name, the English one, the "@" id and the enum name all name
        /// the same unit.
        /// </summary>
        [Theory]
        [InlineData("s")]
        [InlineData("secs")]
        [InlineData("@Secs")]
        [InlineData("Seconds")]
        public void UnitFor_KnowsAUnitByAnyOfItsNames(string name)
        {
            Localise.Initialise(m_Path, "FR");

            Assert.Equal(Time.Units.Seconds, Time.UnitFor(name));
        }
    }
}
