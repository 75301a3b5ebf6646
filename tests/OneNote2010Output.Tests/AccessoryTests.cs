/*
 * Tests the COneNote2010Output accessory with this class acting as its ISnagIt host. As host it
 * reports window 0, and when asked to save the capture it records the file name and copies the
 * Store's image there. The static constructor puts a "programs" folder beside the test binaries at
 * the front of PATH once per process. Each test builds a Store with the title text selected and
 * initializes the accessory against this host. It points the accessory's preferences at the
 * Store's settings folder, then triggers output or a menu item and reads the notebooks XML.
 */
using System;
using System.IO;
using OneNote2010.Tests;
using OneNote2010Output;
using OneNoteCommon.OneNoteAPI;
using SNAGITLib;
using Xunit;

namespace OneNote2010Output.Tests
{
    /// <summary>
    /// The accessory as its host drives it. A successful insert starts the stand-in programs and shows
    /// the notice for three seconds. Needs MONO_IOMAP=all for its backslashed paths.
    /// </summary>
    public class AccessoryTests : ISnagIt
    {
        private readonly Store _store;
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets a fresh accessory.
        /// </summary>
        private readonly COneNote2010Output _accessory = new COneNote2010Output();
        private string _captured;

        static AccessoryTests()
        {
            // BaseDirectory is the folder the test binaries run from.
            var programs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "programs");
            Environment.SetEnvironmentVariable("PATH", programs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        public AccessoryTests()
        {
            _store = new Store("<one:Title><one:OE><one:T selected=\"all\">Today</one:T></one:OE></one:Title>");
            _accessory.InitializeComponent(this, null, default(componentInitializeType));
            _accessory.SetComponentCategoryPreferences(new SnagItOutputPreferences
            {
                PackageDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Package"),
                PreferencesDir = _store.SettingsDirectory
            });
        }

        public int TopLevelHWnd
        {
            get { return 0; }
        }

        public void SaveCaptureToFile(string fileName)
        {
            // Recorded so tests can find the capture's path in the page and check that the file is
            // gone afterwards.
            _captured = fileName;
            File.Copy(_store.Image, fileName);
        }

        private string Settings
        {
            get { return Path.Combine(_store.SettingsDirectory, "Settings.XML"); }
        }

        /// <summary>
        /// Writes the settings file one element a line, as the accessory writes it.
        /// </summary>
        private void Save(params string[] placements)
        {
            Directory.CreateDirectory(_store.SettingsDirectory);
            // Elements are joined by newlines, one to a line, inside an output_config root.
            File.WriteAllText(Settings, "<output_config>\n" + string.Join("\n", placements) + "\n</output_config>");
        }

        [Fact]
        public void MenuItem0InsertsAtTheCursor()
        {
            _accessory.SelectOutputMenuItem("0");

            Assert.Equal(_captured, _store.Select("//one:Page[@ID='{P1}']/*[last()][self::one:Image]/one:File")[0].Attributes["path"].Value);
            // After a successful insert the capture file has been deleted.
            Assert.False(File.Exists(_captured));
        }

        [Fact]
        public void OutputFollowsTheSavedPlacementIntoUnfiledNotes()
        {
            // Exactly one placement is True here: unfiled.
            Save("<InsertAtCursor>False</InsertAtCursor>", "<InsertInUnfiled>True</InsertInUnfiled>");

            _accessory.Output();
            var page = _store.Select("//one:UnfiledNotes/one:Section/one:Page")[0];
            // The new unfiled page has an empty name, its last child holds the image, and {P1}
            // gets nothing.
            Assert.Equal("", page.Attributes["name"].Value);
            Assert.Equal(_captured, page.SelectSingleNode("*[last()]/*").Attributes["path"].Value);
            Assert.Equal(0, _store.Select("//one:Page[@ID='{P1}']/one:Image").Count);
        }

        [Fact]
        public void SettingsWithoutExactlyOnePlacementGoBackToTheCursor()
        {
            // Two placements are True. The accessory falls back to the cursor and rewrites the
            // file.
            Save("<InsertInUnfiled>True</InsertInUnfiled>", "<InsertInNewPage>True</InsertInNewPage>");
            _accessory.Output();
            Assert.Equal(1, _store.Select("//one:Page[@ID='{P1}']/one:Image").Count);
            var rewritten = File.ReadAllText(Settings);
            Assert.Contains("<InsertAtCursor>True</InsertAtCursor>", rewritten);
            // Splitting on ">True<" gives 2 pieces, so exactly one value in the rewritten file is
            // True.
            Assert.Equal(2, rewritten.Split(new[] { ">True<" }, StringSplitOptions.None).Length);

            // A missing settings file also means the cursor, and the file is written again.
            File.Delete(Settings);
            _accessory.Output();
            Assert.Contains("<InsertAtCursor>True</InsertAtCursor>", File.ReadAllText(Settings));
            Assert.Equal(2, _store.Select("//one:Page[@ID='{P1}']/one:Image").Count);
        }

        [Fact]
        public void UnfiledNotesNeedTheirSection()
        {
            // Removing the Unfiled Notes section element is enough to make the insert return
            // false.
            File.WriteAllText(_store.File, File.ReadAllText(_store.File).Replace("<one:Section name=\"Unfiled Notes\" ID=\"{U1}\" />", ""));

            Assert.False(new API().addImageInUnfNotes(_store.Image));
        }
    }
}
