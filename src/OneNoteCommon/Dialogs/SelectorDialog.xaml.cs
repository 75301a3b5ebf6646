/*
 * Shows OneNote notebooks as a tree and lets the user confirm a node, depending on the constructor
 * flags. In page mode a picture is appended to the chosen page. In section mode the picture goes
 * on a new page with a title the user enters, or only the section's name and id are returned.
 * OnLoaded builds TreeObject nodes from the NoteBooks data, recursing through section groups.
 * OnOkClick checks the selected node's type, does the OneNote insert, fills the result properties
 * and closes with a true result.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using OneNoteCommon.OneNoteAPI;


namespace OneNoteCommon.Dialogs
{
    /// <summary>
    /// Interaction logic for SelectorDialog.xaml
    /// </summary>
    public partial class SelectorDialog : Window
    {
        private readonly NoteBooks _notebooks;
        private readonly string _picturePath;
        /// <summary>
        /// Page mode: decides the window title, whether page nodes are added and which branch
        /// OnOkClick takes.
        /// </summary>
        private readonly bool _selectPage;
        /// <summary>
        /// Read only in section mode. When true, the section is returned without asking for a page
        /// title or inserting a picture.
        /// </summary>
        private readonly bool _returnSection;

        public string SectionName { get; set; }
        public string SectionId { get; set; }
        public string PageName { get; set; }
        public string PageId { get; set; }

        public SelectorDialog(NoteBooks notebooks, string pictureLocation, bool selectPage, bool returnSectionName)
        {
            _picturePath = pictureLocation;
            _notebooks = notebooks;
            _selectPage = selectPage;
            _returnSection = returnSectionName;
            Title = ResourceWrapper.GetResource(_selectPage
                ? "SelectorForm_Please_select_a_page_"
                : "SelectorForm_Please_select_a_section_");

            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Top-level nodes show the notebook's NickName. Notebook and group nodes carry no
            // Item, and OnOkClick rejects them.
            foreach (NoteBook notebook in _notebooks.Notebooks)
            {
                TreeObject notebookNode = new TreeObject(notebook.NickName, "notebook");
                AddSectionNodes(notebookNode, notebook.Sections.ToArray());
                AddSectionGroupNodes(notebookNode, notebook.SectionGroups.ToArray());
                TreeViewControl.Items.Add(notebookNode);
            }
        }

        private void AddSectionNodes(TreeObject parentNode, Section[] sections)
        {
            foreach (Section section in sections)
            {
                TreeObject sectionNode = new TreeObject(section.Name, "section", section);

                // Pages are added only in page mode, so in section mode section nodes have no
                // children.
                if (_selectPage)
                {
                    foreach (Page page in section.Pages)
                    {
                        sectionNode.Children.Add(new TreeObject(page.Name, "page", page));
                    }
                }

                parentNode.Children.Add(sectionNode);
            }
        }

        /// <summary>
        /// Recurses through nested groups. Each group lists its own sections before its subgroups.
        /// </summary>
        private void AddSectionGroupNodes(TreeObject parentNode, SectionGroup[] sectionGroups)
        {
            foreach (SectionGroup sectGroup in sectionGroups)
            {
                TreeObject groupNode = new TreeObject(sectGroup.Name, "sectiongroup");
                AddSectionNodes(groupNode, sectGroup.Sections.ToArray());
                AddSectionGroupNodes(groupNode, sectGroup.SectionGroups.ToArray());
                parentNode.Children.Add(groupNode);
            }
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is null when nothing is selected. The ObjectType checks below ensure that
                // the Item casts match.
                TreeObject SelectedItem = (TreeObject) TreeViewControl.SelectedItem;
                if (_selectPage)
                {
                    if (SelectedItem != null && SelectedItem.ObjectType == "page")
                    {
                        // PageName and PageId are set before the insert, so they keep the chosen
                        // page even if the insert fails.
                        PageName = ((Page) SelectedItem.Item).Name;
                       
                        PageId = ((Page) SelectedItem.Item).Id;
                        // On failure the method returns without calling Close, so another page can
                        // be chosen.
                        if (!((Page) SelectedItem.Item).AddPictureAtEnd(_picturePath))
                        {
                            DialogResult = null;
                            MessageBox.Show(ResourceWrapper.GetResource("SelectorForm_Please_select_a_new_page"),
                                ResourceWrapper.GetResource("SelectorForm_Page_not_found"));
                            return;
                        }

                        DialogResult = true;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(ResourceWrapper.GetResource("SelectorForm_Please_select_a_page_"),
                            ResourceWrapper.GetResource("SelectorForm_Page_Not_Selected"));
                    }
                }
                else
                {
                    if (SelectedItem != null && SelectedItem.ObjectType == "section")
                    {
                        // SectionName and SectionId are set before the title prompt, so they stay
                        // set even if that prompt is cancelled.
                        SectionName = SelectedItem.DisplayText;
                        SectionId = ((Section) SelectedItem.Item).Id;
                        if (!_returnSection)
                        {
                            NewPageDialog newPageDialog = new NewPageDialog {Owner = this};
                            bool? result = newPageDialog.ShowDialog();
                            // Cancelling the title prompt leaves the selector open with no
                            // message.
                            if (result == true)
                            {
                                PageName = newPageDialog.PageName;
                                // The entered title is passed through as typed, including an empty
                                // one.
                                if (
                                    !((Section) SelectedItem.Item).AddImageOnNewPage(newPageDialog.PageName,
                                        _picturePath))
                                {
                                    DialogResult = null;
                                    MessageBox.Show(ResourceWrapper.GetResource("SelectorForm_Please_select_a_new_section"),
                                        ResourceWrapper.GetResource("SelectorForm_Section_not_found"));
                                    return;
                                }

                                DialogResult = true;
                                Close();
                            }
                        }
                        else
                        {
                            DialogResult = true;
                            Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show(ResourceWrapper.GetResource("SelectorForm_Please_select_a_section_"),
                            ResourceWrapper.GetResource("SelectorForm_Section_Not_Selected"));
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, such as a COM failure during the insert, closes the dialog
                // without a true result. Callers that compare with true treat this as no choice.
                MessageBox.Show(ResourceWrapper.GetResource("ErrorGenericBody"),
                    ResourceWrapper.GetResource("ErrorGenericHeader"));
                DialogResult = null;
                Close();
            }
        }
    }

    /// <summary>
    /// Tree node. SelectorDialog sets ObjectType to "notebook", "sectiongroup", "section" or
    /// "page". Item holds the Section or Page for the last two and is null otherwise.
    /// </summary>
    public class TreeObject
    {
        public ObservableCollection<TreeObject> Children { get; } = new ObservableCollection<TreeObject>();
        public string Name { get; set; }
        public string DisplayText { get; set; }
        public string ObjectType { get; set; }
        public object Item { get; set; }

        public TreeObject(string name, string objectType)
        {
            Name = name;
            // DisplayText starts equal to the name, and OnOkClick returns it as the section name.
            DisplayText = name;
            ObjectType = objectType;
        }

        public TreeObject(string name, string objectType, object item)
            : this(name, objectType)
        {
            Item = item;
        }
    }
}
