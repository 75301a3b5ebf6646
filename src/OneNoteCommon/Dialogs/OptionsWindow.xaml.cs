/*
 * Edits how pictures are inserted and which default section to use. On load it copies
 * OneNoteSettings into the radio buttons, the check box and the text box. On OK it validates the
 * input, writes the mode through the Select methods and saves the settings file. The section id
 * lives in _sectionId because the text box shows only the name. The select button fills both
 * values from a SelectorDialog that only reports a section.
 */
using System;
using System.Windows;
using OneNoteCommon.OneNoteAPI;

namespace OneNoteCommon.Dialogs
{
    /// <summary>
    /// Interaction logic for OptionsWindow.xaml
    /// </summary>
    public partial class OptionsWindow : Window
    {
        /// <summary>
        /// Id that belongs to the name in AlwaysInTextBox. It is updated only on load and when a
        /// section is picked in the selector.
        /// </summary>
        private string _sectionId;

        public OptionsWindow()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The checks run in order, so the cursor mode wins if several flags are true.
            // InsertInUnfiled has no radio button, so in that mode all three stay unchecked.
            if (OneNoteSettings.InsertAtCursor)
            {
                CursorRadioButton.IsChecked = true;
            }
            else if (OneNoteSettings.PromptForPage)
            {
                ExistingPageRadioButton.IsChecked = true;
            }
            else if (OneNoteSettings.InsertInNewPage)
            {
                NewPageRadioButton.IsChecked = true;
            }

            AlwaysInCheckBox.IsChecked = OneNoteSettings.AlwaysInSection;
            AlwaysInTextBox.Text = OneNoteSettings.SectionName;
            _sectionId = OneNoteSettings.SectionId;
        }

        private void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            // When no section is chosen the method returns before any setting changes and leaves
            // the window open.
            if (AlwaysInCheckBox.IsChecked == true)
            {
                if (string.IsNullOrEmpty(AlwaysInTextBox.Text))
                {
                    MessageBox.Show(ResourceWrapper.GetResource("ErrorSectionNotSelectedBody"),
                        ResourceWrapper.GetResource("ErrorSectionNotSelectedHeader"));
                    return;
                }
                OneNoteSettings.AlwaysInSection = true;
            }
            else
            {
                OneNoteSettings.AlwaysInSection = false;
            }

            // If no radio button is checked, the stored mode is left unchanged.
            if (ExistingPageRadioButton.IsChecked == true)
            {
                OneNoteSettings.SelectPromptForPage();
            }
            else if (CursorRadioButton.IsChecked == true)
            {
                OneNoteSettings.SelectInsertAtCursor();
            }
            else if (NewPageRadioButton.IsChecked == true)
            {
                OneNoteSettings.SelectInsertInNewPage();
            }

            // The name and id are saved even when AlwaysInSection is off, so the chosen section is
            // remembered.
            OneNoteSettings.SectionName = AlwaysInTextBox.Text;
            OneNoteSettings.SectionId = _sectionId;
            OneNoteSettings.WriteXmlSettings();

            Close();
        }

        private void OnSelectSectionButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Building API reads the whole OneNote hierarchy through COM. Any exception while
                // building or showing the selector is reported with the not-installed message.
                API oneNoteApi = new API();
                // An empty picture path, page selection off and returnSectionName true make the
                // selector only return a section's name and id, without inserting anything.
                SelectorDialog selectorDialog = new SelectorDialog(oneNoteApi.Notebooks, "", false, true) {Owner = this};
                bool? dialogResult = selectorDialog.ShowDialog();
                if (dialogResult == true)
                {
                    AlwaysInTextBox.Text = selectorDialog.SectionName;
                    _sectionId = selectorDialog.SectionId;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(ResourceWrapper.GetResource("ErrorNotInstalledBody"),
                    ResourceWrapper.GetResource("ErrorNotInstalledHeader"));
            }
        }
    }
}
