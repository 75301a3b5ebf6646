/*
 * Opens the options dialog and the notebook selector without a modal loop, sets their controls,
 * clicks their buttons, then checks the settings file or notebooks XML that the Store folder
 * holds. Each test builds a Store and calls Output first, which makes the plug-in as its host
 * would, before any form is created. Two helpers reach into the forms. Control finds a named
 * control anywhere in a form. Node searches a tree view's nodes by text.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OneNote2010.FormObjects;
using OneNoteCommon.OneNoteAPI;
using Xunit;

namespace OneNote2010.Tests
{
    /// <summary>
    /// The WinForms screens, shown without a modal loop and driven through their own controls.
    /// </summary>
    public class FormTests
    {
        /// <summary>
        /// Find with searchAllChildren true also looks inside nested containers. Single throws when
        /// the name is missing or matches twice, and the cast throws on another control type, so a
        /// renamed control fails at lookup.
        /// </summary>
        private static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        private static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            // Depth-first, pre-order: a node that matches wins over its own descendants, and
            // Select is lazy, so siblings after the first hit are never searched. With duplicate
            // texts the earliest in that order is returned. Returns null when nothing matches,
            // including for an empty collection.
            return nodes.Cast<TreeNode>().Select(node => node.Text == text ? node : Node(node.Nodes, text)).FirstOrDefault(node => node != null);
        }

        [Fact]
        public void OptionsOkSavesThePlacement()
        {
            var store = new Store("");
            store.Output();
            using (var options = new DialogOptions(IntPtr.Zero))
            {
                // Show rather than ShowDialog keeps control in the test; the using disposes the
                // form afterwards.
                options.Show();
                // With no settings file yet, the new-page option starts checked.
                Assert.True(Control<RadioButton>(options, "rdb_NewPage").Checked);
                Control<RadioButton>(options, "rdb_InsertInUnfiled").Checked = true;
                // The settings file is read only after this click and the dispose, so the OK click
                // is what must write it.
                Control<Button>(options, "btn_Ok").PerformClick();
            }

            var settings = File.ReadAllText(Path.Combine(store.SettingsDirectory, "Settings.XML"));
            Assert.Contains("<InsertInUnfiled>true</InsertInUnfiled>", settings);
            // Checking the unfiled button clears the new-page one, and both values are saved.
            Assert.Contains("<InsertInNewPage>false</InsertInNewPage>", settings);
        }

        [Fact]
        public void SelectorAppendsToAPageOrReturnsASection()
        {
            var store = new Store("<one:Title><one:OE><one:T>Today</one:T></one:OE></one:Title>");
            store.Output();
            using (var pages = new SelectorForm(new API().Notebooks, store.Image, true, false))
            {
                pages.Show();
                var tree = Control<TreeView>(pages, "treeView1");
                // "Today" is the name of page {P1}.
                tree.SelectedNode = Node(tree.Nodes, "Today");
                Control<Button>(pages, "btn_ok").PerformClick();
                Assert.Equal(DialogResult.OK, pages.DialogResult);
                Assert.Equal("{P1}", pages.PageID);
            }
            // The page's last child must be an Image whose File path equals the image path, so the
            // ampersand in the file name survives the write.
            Assert.Equal(store.Image, store.Select("//one:Page[@ID='{P1}']/*[last()][self::one:Image]/one:File")[0].Attributes["path"].Value);

            using (var sections = new SelectorForm(new API().Notebooks, "", false, true))
            {
                sections.Show();
                var tree = Control<TreeView>(sections, "treeView1");
                // "Old" is the only page in section Deep, so this form's tree holds no page nodes.
                Assert.Null(Node(tree.Nodes, "Old"));
                Assert.False(Control<CheckBox>(sections, "cb_AlwaysHere").Visible);
                tree.SelectedNode = Node(tree.Nodes, "Deep");
                Control<Button>(sections, "btn_ok").PerformClick();
                Assert.Equal(DialogResult.OK, sections.DialogResult);
                // Both the section's name and its ID come back after OK.
                Assert.Equal(new[] { "Deep", "{S2}" }, new[] { sections.SectionName, sections.SectionId });
            }
        }
    }
}
