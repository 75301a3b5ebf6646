/*
 * Drives the plug-in through a Store and then reads the notebooks file back with XPath to see
 * where the image went. Store.Run clicks a menu item by its index and then outputs the image.
 * Index 0 is the cursor item, going by the menu order asserted here. Most tests start from
 * CaretInText. Others edit that body by string Replace or write a settings file first. The last
 * tests call the settings, notebook API and upload-name helpers directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using OneNote2010.Properties;
using OneNoteCommon;
using OneNoteCommon.OneNoteAPI;
using OutputUtils;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using Xunit;

namespace OneNote2010.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// A title plus an outline at x 600, y 86, sized 50 by 10. Its paragraph "Agenda" is fully
        /// selected, with partial selection up the chain, and "Later" is not selected. Tests
        /// rewrite the literal substrings "600", "86", " selected=\"all\"" and "&lt;one:OE
        /// selected", so changing them breaks those edits.
        /// </summary>
        private const string CaretInText =
            "<one:Title><one:OE><one:T>Today</one:T></one:OE></one:Title>" +
            "<one:Outline selected=\"partial\"><one:Position x=\"600\" y=\"86\" /><one:Size width=\"50\" height=\"10\" />" +
            "<one:OEChildren selected=\"partial\"><one:OE selected=\"partial\"><one:T selected=\"all\">Agenda</one:T></one:OE>" +
            "<one:OE><one:T>Later</one:T></one:OE></one:OEChildren></one:Outline>";

        [Fact]
        public void RegistersOneOutputWithItsMenu()
        {
            var store = new Store(CaretInText);
            var plugin = store.Plugin();
            Assert.Equal(Resources.OutputName, plugin.Name);
            Assert.False(string.IsNullOrEmpty(plugin.Description));

            var menu = store.Output().GetMenu();
            // The separator has no Text because it is not a ButtonOutputMenuItem, hence the null
            // in the fourth place.
            Assert.Equal(new[] { Resources.MenuSendToCursor, Resources.MenuSendToCurPage, Resources.MenuSendToNewPage, null, Resources.MenuOptions },
                menu.Select(item => (item as ButtonOutputMenuItem)?.Text));
            Assert.IsType<SeparatorOutputMenuItem>(menu[3]);
        }

        [Fact]
        public void InsertsAtTheCursorInTextAndOpensThePage()
        {
            var store = new Store(CaretInText);
            var result = store.Run(0);

            Assert.Equal(OutputResult.Success, result.Result);
            Assert.Equal(Resources.OutputSuccess, result.Message);
            var children = store.Select("//one:Page[@ID='{P1}']/one:Outline/one:OEChildren/one:OE");
            // The image paragraph lands at index 1, right after the selected paragraph. An empty
            // paragraph follows it, and "Later" keeps its place.
            Assert.Equal(new[] { "Agenda", "", "", "Later" }, children.Cast<System.Xml.XmlNode>().Select(oe => oe.InnerText));
            Assert.Equal(store.Image, children[1].SelectSingleNode("*/*").Attributes["path"].Value);
            // The outline is small, so it is sized to the image, cut at x = 640: 40 wide, 80 high.
            var size = store.Select("//one:Outline/one:Size")[0];
            Assert.Equal("40", size.Attributes["width"].Value);
            Assert.Equal("80", size.Attributes["height"].Value);

            // Stripping every isCurrentlyViewed attribute means the next check can only pass if
            // the open action marks the page again.
            File.WriteAllText(store.File, File.ReadAllText(store.File).Replace("isCurrentlyViewed=\"true\"", ""));
            result.OpenOutputDestinationAction();
            Assert.Equal(1, store.Select("//one:Page[@ID='{P1}' and @isCurrentlyViewed]").Count);

            // An image in the outline has a Size and no Position; the outline below and to the left
            // still trims the new image to a 50 high gap, and its width follows the ratio: 75.
            store = new Store(CaretInText.Replace("600", "100").Replace("86", "100")
                .Replace("<one:OE selected", "<one:OE><one:Image><one:Size width=\"20\" height=\"20\" /></one:Image></one:OE><one:OE selected") +
                "<one:Outline><one:Position x=\"50\" y=\"150\" /><one:Size width=\"300\" height=\"200\" /></one:Outline>");
            // The second outline starts at y 150 and this one at y 100, a 50-high gap; at the
            // image's 120 by 80 ratio, 50 × 120 / 80 gives a width of 75.
            Assert.Equal(OutputResult.Success, store.Run(0).Result);
            size = store.Select("//one:Outline/one:Size")[0];
            Assert.Equal(new[] { "75", "50" }, new[] { size.Attributes["width"].Value, size.Attributes["height"].Value });
        }

        [Theory]
        // Caret in the title: the image goes to the end of the page.
        [InlineData("<one:Title><one:OE><one:T selected=\"all\">Today</one:T></one:OE></one:Title>",
            "*[last()][self::one:Image and @objectID]/one:File")]
        // A selected object with a position: the image is placed there.
        [InlineData("<one:Image selected=\"all\" objectID=\"{I0}\"><one:Position x=\"12.5\" y=\"30\" /><one:File path=\"old.png\" /></one:Image>",
            "one:Image[2][@objectID]/one:Position[@x='12.5' and @y='30']")]
        // A selected paragraph in an outline: the image is added as its last paragraph.
        [InlineData("<one:Outline><one:OEChildren><one:OE selected=\"all\"><one:T>Agenda</one:T></one:OE></one:OEChildren></one:Outline>",
            "one:Outline/one:OEChildren/one:OE[2]/one:Image/one:File")]
        public void InsertsAtTheCursorBeside(string page, string imageXPath)
        {
            var store = new Store(page);
            var result = store.Run(0);

            Assert.Equal(OutputResult.Success, result.Result);
            // Each XPath is taken relative to page {P1} and must match exactly once.
            Assert.Equal(1, store.Select("//one:Page[@ID='{P1}']/" + imageXPath).Count);
        }

        [Fact]
        public void ReportsWhereNothingCouldBeInsertedAtTheCursor()
        {
            // The outline is selected but has no paragraphs to insert beside.
            var store = new Store("<one:Outline selected=\"all\"><one:Size width=\"9\" height=\"9\" /></one:Outline>");
            Assert.Equal(Resources.ErrorDuringOutput, store.Run(0).Message);
            // A current page with nothing selected.
            Assert.Equal(Resources.ErrorDuringOutput, new Store(CaretInText.Replace(" selected=\"all\"", "")).Run(0).Message);

            // Passing "" puts isCurrentlyViewed on nothing, so there is no current page. That is
            // reported as a cursor failure with no action to open a destination.
            var unselected = new Store(CaretInText, "");
            var result = unselected.Run(0);
            Assert.Equal(OutputResult.Failed, result.Result);
            Assert.Equal(Resources.ErrorDuringCursorOutput, result.Message);
            Assert.Null(result.OpenOutputDestinationAction);
        }

        [Fact]
        public void MapsTheApplicationsErrorCodeToItsMessage()
        {
            // A selected page without an ID: the application refuses to navigate to it.
            var store = new Store(CaretInText);
            // Only the page loses its ID; the notebook and sections keep theirs.
            File.WriteAllText(store.File, File.ReadAllText(store.File).Replace("ID=\"{P1}\"", ""));

            var result = store.Run(0);
            Assert.Equal(OutputResult.Failed, result.Result);
            // The application's error code is appended to the report message in hexadecimal.
            Assert.Equal(Resources.ErrorCodeReport + " (Error #0x80042014)", result.Message);
        }

        [Fact]
        public void FailsWithNoModeSet()
        {
            var store = new Store(CaretInText);
            Directory.CreateDirectory(store.SettingsDirectory);
            // Both flags are false and no other placement is named, so no mode is chosen.
            File.WriteAllText(Path.Combine(store.SettingsDirectory, "Settings.XML"),
                "<Preferences><InsertAtCursor>false</InsertAtCursor><InsertInNewPage>false</InsertInNewPage></Preferences>");

            // RunOutput is called directly, with no menu action first, so only the settings file
            // decides the placement.
            var result = store.Output().RunOutput(new[] { new FileMetadata(store.Image) }, null, CancellationToken.None).Single();
            Assert.Equal(OutputResult.Failed, result.Result);
            Assert.Equal(Resources.ErrorCodeReport, result.Message);
        }

        [Fact]
        public void WritesSettingsAndReadsThemBack()
        {
            var store = new Store(CaretInText);
            // No settings file exists yet in this folder, so the defaults apply and new page is
            // on.
            OneNoteSettings.SetPreferencesDir(store.SettingsDirectory);
            Assert.True(OneNoteSettings.InsertInNewPage);
            OneNoteSettings.SelectInsertAtCursor();
            // The later Select call wins: the reload below finds only InsertInUnfiled true.
            OneNoteSettings.SelectInsertInUnfiled();
            OneNoteSettings.SectionName = "Deep";
            OneNoteSettings.WriteXmlSettings();

            // Setting the folder again rereads the file that was just written.
            OneNoteSettings.SetPreferencesDir(store.SettingsDirectory);
            Assert.Equal(new[] { false, false, true, false },
                new[] { OneNoteSettings.InsertAtCursor, OneNoteSettings.PromptForPage, OneNoteSettings.InsertInUnfiled, OneNoteSettings.InsertInNewPage });
            Assert.Equal("Deep", OneNoteSettings.SectionName);

            var unreadable = Path.Combine(store.SettingsDirectory, "Settings.XML");
            File.WriteAllText(unreadable, "<Preferences>");
            // A truncated file does not throw; the defaults come back, with new page on.
            Assert.True(new PreferencesManager<Preferences>(unreadable).Preferences.InsertInNewPage);
        }

        [Fact]
        public void AddsAPageInAChosenSectionAndAPictureOnAChosenPage()
        {
            var store = new Store(CaretInText);
            store.Output();
            // API reads the notebooks file named by the environment variable that the Store set.
            var api = new API();
            var section = new Section();
            Assert.False(api.Notebooks.GetSection(ref section, "{nowhere}"));
            // A section inside a section group is found by its ID.
            Assert.True(api.Notebooks.GetSection(ref section, "{S2}"));
            Assert.Equal("Deep", section.Name);

            // The new page is added after "Old" as the section's second page, named "Shots". Its
            // second child holds the image, and it becomes the current page.
            Assert.True(section.AddImageOnNewPage("Shots", store.Image));
            var page = store.Select("//one:Section[@ID='{S2}']/one:Page[2]")[0];
            Assert.Equal("Shots", page.Attributes["name"].Value);
            Assert.Equal(store.Image, page.SelectSingleNode("*[2]/*").Attributes["path"].Value);
            Assert.NotNull(page.Attributes["isCurrentlyViewed"]);

            // Pages[0] is {P2}; the image is appended as its last child and that page is marked
            // current.
            Assert.True(section.Pages[0].AddPictureAtEnd(store.Image));
            Assert.Equal(1, store.Select("//one:Page[@ID='{P2}' and @isCurrentlyViewed]/*[last()][self::one:Image]").Count);

            // With the IDs renamed in the file, both calls return false rather than throwing.
            File.WriteAllText(store.File, File.ReadAllText(store.File).Replace("{S2}", "{gone}").Replace("{P2}", "{gone}"));
            Assert.False(section.AddImageOnNewPage("Shots", store.Image));
            Assert.False(section.Pages[0].AddPictureAtEnd(store.Image));
        }

        [Fact]
        public void NamesUploadsAfterTheFileUnlessItIsAGuid()
        {
            // A plain name gives the file name without its folder or extension.
            Assert.Equal("capture", UtilityMethods.GetUploadFileName("/home/me/capture.png"));

            var guidFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            // The file must exist because its creation time supplies the name.
            File.WriteAllText(guidFile, "");
            var expected = new FileInfo(guidFile).CreationTime.ToString("yyyy-MM-dd_HH-mm-ss");
            Assert.Equal(expected, UtilityMethods.GetUploadFileName(guidFile));
        }
    }
}
