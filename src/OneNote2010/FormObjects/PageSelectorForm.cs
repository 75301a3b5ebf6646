/*
 * Tree chooser built from a NoteBooks collection, with notebooks, nested section groups and
 * sections, plus pages in page mode. The constructor flags select one of three modes. Page mode
 * adds the picture at the end of the chosen page. Section mode asks for a title through PageTitle,
 * can save the section as the default, and adds the picture on a new page. Return-section mode
 * only fills SectionName and SectionId. Callers read DialogResult (OK, No or Cancel) and then the
 * output properties, and exceptions from the add calls are turned into messages by the ending of
 * their text.
 */
namespace OneNote2010.FormObjects
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using OneNote2010.Properties;

    using OneNoteCommon.OneNoteAPI;

    public class SelectorForm : Form
    {
        private readonly NoteBooks _notebooks;

        /// <summary>
        /// Image file handed to the add methods; the section picker in DialogOptions passes an
        /// empty string, which return-section mode never uses.
        /// </summary>
        private readonly string _picturePath;

        /// <summary>
        /// True: pages are listed and a page must be chosen. False: a section must be chosen.
        /// </summary>
        private readonly bool _selectPage;

        /// <summary>
        /// Matters only when _selectPage is false: the click then just reports the section instead
        /// of adding an image.
        /// </summary>
        private readonly bool _returnSection;

        private IContainer components;

        public SelectorForm(NoteBooks notebooks, string pictureLocation, bool selectPage, bool returnSectionName)
        {
            _picturePath = pictureLocation;
            _notebooks = notebooks;
            _selectPage = selectPage;
            _returnSection = returnSectionName;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SelectorForm));
            treeView1 = new TreeView();
            btn_ok = new Button();
            btn_Cancel = new Button();
            cb_AlwaysHere = new CheckBox();
            SuspendLayout();
            // 
            // treeView1
            // 
            resources.ApplyResources(treeView1, "treeView1");
            treeView1.HideSelection = false;
            treeView1.ItemHeight = 18;
            treeView1.Name = "treeView1";
            // 
            // btn_ok
            // 
            resources.ApplyResources(btn_ok, "btn_ok");
            btn_ok.Name = "btn_ok";
            btn_ok.UseVisualStyleBackColor = true;
            btn_ok.Click += btn_ok_Click;
            // 
            // btn_Cancel
            // 
            resources.ApplyResources(btn_Cancel, "btn_Cancel");
            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.Click += btn_Cancel_Click;
            // 
            // cb_AlwaysHere
            // 
            resources.ApplyResources(cb_AlwaysHere, "cb_AlwaysHere");
            cb_AlwaysHere.Name = "cb_AlwaysHere";
            cb_AlwaysHere.UseVisualStyleBackColor = true;
            // 
            // SelectorForm
            // 
            AcceptButton = btn_ok;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btn_Cancel;
            Controls.Add(cb_AlwaysHere);
            Controls.Add(btn_Cancel);
            Controls.Add(btn_ok);
            Controls.Add(treeView1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += PageSelectorForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #region Form Controls

        private TreeView treeView1;

        private Button btn_ok;

        private Button btn_Cancel;

        private CheckBox cb_AlwaysHere;

        #endregion

        #region Properties

        /// <summary>
        /// Outputs set only on the success paths of btn_ok_Click: SectionName and SectionId in both
        /// section modes, PageName in both adding modes, PageID only in page mode; otherwise they
        /// stay null.
        /// </summary>
        public string SectionName { get; set; }

        public string SectionId { get; set; }

        public string PageName { get; set; }

        public string PageID { get; set; }

        #endregion

        #region Form Events

        private void PageSelectorForm_Load(object sender, EventArgs e)
        {
            // The checkbox is shown only in plain section mode, and _returnSection overrides the
            // first test; in page mode its visibility is whatever the designer resources give.
            if (!_selectPage) cb_AlwaysHere.Visible = true;
            if (_returnSection) cb_AlwaysHere.Visible = false;
            // Images take indexes 0 to 4 in the order added, so reordering these lines changes the
            // picture each index refers to.
            var myImages = new ImageList();
            myImages.Images.Add(Resources.OpenNoteBook);
            myImages.Images.Add(Resources.NoteBook);
            myImages.Images.Add(Resources.SectionGroup);
            myImages.Images.Add(Resources.Section);
            myImages.Images.Add(Resources.Page);
            treeView1.ImageList = myImages;
            // Under each notebook, sections are added before section groups, so they are listed
            // first.
            foreach (NoteBook notebook in _notebooks.Notebooks)
            {
                var nbook = new TreeObject(notebook.NickName, "notebook", 1, 0);
                AddSectionNodes(nbook, notebook.Sections.ToArray());
                AddSectionGroupNodes(nbook, notebook.SectionGroups.ToArray());
                treeView1.Nodes.Add(nbook);
            }
            // Only the first notebook with at least one child is expanded and collapsed again;
            // empty notebooks are skipped, and the loop stops after that one.
            foreach (TreeNode item in treeView1.Nodes)
            {
                if (item.GetNodeCount(false) > 0)
                {
                    item.Expand();
                    item.Collapse();
                    break;
                }
            }
        }

        /// <summary>
        /// Each section node keeps its Section object as the item that btn_ok_Click casts back.
        /// Page children exist only in page mode, so in the section modes a section is a leaf.
        /// </summary>
        private void AddSectionNodes(TreeNode parentNode, Section[] sections)
        {
            foreach (Section section in sections)
            {
                var newSection = new TreeObject(section.Name, "section", 3, 3, section);
                if (_selectPage)
                {
                    foreach (Page page in section.Pages)
                    {
                        newSection.Nodes.Add(
                            new TreeObject(page.Name, "page", 4, 4, page));
                    }
                }
                parentNode.Nodes.Add(newSection);
            }
        }

        /// <summary>
        /// Recurses to any nesting depth, filling each group with its sections and then its own
        /// groups before attaching it to the parent. Group nodes carry no item and fail the type
        /// checks in btn_ok_Click, so they can never be chosen.
        /// </summary>
        private void AddSectionGroupNodes(TreeNode parentNode, SectionGroup[] sectionGroups)
        {
            foreach (SectionGroup sectionGroup in sectionGroups)
            {
                var newSectionGroup = new TreeObject(sectionGroup.Name, "sectiongroup", 2, 2);
                AddSectionNodes(
                    newSectionGroup,
                    sectionGroup.Sections.ToArray());
                AddSectionGroupNodes(
                    newSectionGroup, 
                    sectionGroup.SectionGroups.ToArray());
                parentNode.Nodes.Add(newSectionGroup);
            }
        }

        /// <summary>
        /// The form closes only after a success, a failed add or an exception; a wrong or empty
        /// selection shows a message and leaves the dialog open for another try.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                if (_selectPage)
                {
                    // Every node is a TreeObject, and ObjectType must match the strings given when
                    // the nodes were built. With no node selected the user is asked for a page.
                    if (((TreeObject)treeView1.SelectedNode)?.ObjectType == "page")
                    {
                        // Example: if AddPictureAtEnd returns false, DialogResult becomes No, the
                        // page-not-found message shows and the form still closes, with PageName
                        // and PageID already set.
                        PageName = ((Page)((TreeObject)treeView1.SelectedNode).Item).Name;
                        PageID = ((Page)((TreeObject)treeView1.SelectedNode).Item).Id;
                        DialogResult = ((Page)((TreeObject)treeView1.SelectedNode).Item).AddPictureAtEnd(_picturePath) 
                                           ? DialogResult.OK 
                                           : DialogResult.No;
                        if (DialogResult == DialogResult.No)
                            MessageBox.Show(
                                Resources.SelectorForm_Please_select_a_new_page,
                                Resources.SelectorForm_Page_not_found);
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(
                            Resources.SelectorForm_Please_select_a_page_,
                            Resources.SelectorForm_Page_Not_Selected);
                    }
                }
                else
                {
                    if (((TreeObject)treeView1.SelectedNode)?.ObjectType == "section")
                    {
                        SectionName = ((TreeObject)treeView1.SelectedNode).NodeText;
                        SectionId = ((Section)((TreeObject)treeView1.SelectedNode).Item).Id;
                        if (!_returnSection)
                        {
                            // The default section is saved and written to disk before the title
                            // prompt, so it stays saved even if the title is cancelled or the add
                            // fails.
                            if (cb_AlwaysHere.Checked)
                            {
                                OneNoteCommon.OneNoteSettings.AlwaysInSection = true;
                                OneNoteCommon.OneNoteSettings.SectionName = ((TreeObject)treeView1.SelectedNode).NodeText;
                                OneNoteCommon.OneNoteSettings.SectionId = ((Section)((TreeObject)treeView1.SelectedNode).Item).Id;
                                OneNoteCommon.OneNoteSettings.WriteXmlSettings();
                            }
                            // The title dialog is disposed on every path, an exception included.
                            using (var getPageName = new PageTitle())
                            {
                                // A cancelled title prompt leaves this form open with nothing
                                // added; an empty title is passed on unchanged.
                                if (getPageName.ShowDialog() == DialogResult.OK)
                                {
                                    PageName = getPageName.PageName;
                                    DialogResult = ((Section)((TreeObject)treeView1.SelectedNode).Item).AddImageOnNewPage(getPageName.PageName, _picturePath) 
                                                       ? DialogResult.OK 
                                                       : DialogResult.No;
                                    if (DialogResult == DialogResult.No) 
                                        MessageBox.Show(
                                            Resources.SelectorForm_Please_select_a_new_section, 
                                            Resources.SelectorForm_Section_not_found);
                                    Close();
                                }
                            }
                        }
                        else
                        {
                            // Return-section mode closes with OK at once and uses neither the
                            // image path nor the checkbox.
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show(
                            Resources.SelectorForm_Please_select_a_section_, 
                            Resources.SelectorForm_Section_Not_Selected);
                    }
                }
            }
            catch (Exception ex)
            {
                // The last eight characters of the message, lowercased, choose the text. Example:
                // a message ending in 0x8004200B gives 8004200b and the read-only section text;
                // any other ending falls through to the generic text.
                switch (ex.Message.Substring(ex.Message.Length - 8).ToLower())
                {
                    case "80042002": 
                        MessageBox.Show(
                            Resources.ErrorCreatingSectionBody, 
                            Resources.ErrorCreatingSectionHeader);
                        break;

                    case "80042003": 
                        MessageBox.Show(
                            Resources.ErrorOpeningSectionBody, 
                            Resources.ErrorOpeningSectionHeader);
                        break;

                    case "80042004": 
                        MessageBox.Show(
                            Resources.ErrorSectionDoesNotExistBody, 
                            Resources.ErrorSectionDoesNotExistHeader);
                        break;

                    case "80042005": 
                        MessageBox.Show(
                            Resources.ErrorPageDoesNotExistBody, 
                            Resources.ErrorPageDoesNotExistHeader);
                        break;

                    case "80042006": 
                        MessageBox.Show(
                            Resources.ErrorFileDoesNotExistBody, 
                            Resources.ErrorFileDoesNotExistHeader);
                        break;

                    case "80042007": 
                        MessageBox.Show(
                            Resources.ErrorInsertingImageBody, 
                            Resources.ErrorInsertingImageHeader);
                        break;

                    // 80042005 and 8004200a show the same text, as do 80042011 and 80042018.
                    case "8004200a": 
                        MessageBox.Show(
                            Resources.ErrorPageDoesNotExistBody, 
                            Resources.ErrorPageDoesNotExistHeader);
                        break;

                    case "8004200b": 
                        MessageBox.Show(
                            Resources.ErrorSectionReadOnlyBody, 
                            Resources.ErrorSectionReadOnlyHeader);
                        break;

                    case "8004200c": 
                        MessageBox.Show(
                            Resources.ErrorPageReadOnlyBody, 
                            Resources.ErrorPageReadOnlyHeader);
                        break;

                    case "8004200d": 
                        MessageBox.Show(
                            Resources.ErrorInsertingOutlineBody, 
                            Resources.ErrorInsertingOutlineHeader);
                        break;

                    // This case and 8004201c have no body text of their own; the code is appended
                    // to the report text instead.
                    case "8004200e": 
                        MessageBox.Show(
                            Resources.ErrorCodeReport + " (Error #0x8004200e)", 
                            Resources.ErrorPageObjectDoesNotExist);
                        break;

                    case "80042011": 
                        MessageBox.Show(
                            Resources.ErrorSectionGroupDoesNotExistBody, 
                            Resources.ErrorSectionGroupDoesNotExistHeader);
                        break;

                    case "80042012": 
                        MessageBox.Show(
                            Resources.ErrorPageSectionGroupDoesNotExistBody, 
                            Resources.ErrorPageSectionGroupDoesNotExistHeader);
                        break;

                    case "80042013": 
                        MessageBox.Show(
                            Resources.ErrorNoActiveSelectionBody, 
                            Resources.ErrorNoActiveSelectionHeader);
                        break;

                    case "80042014": 
                        MessageBox.Show(
                            Resources.SelectorForm_Please_select_a_new_page, 
                            Resources.SelectorForm_Page_not_found);
                        break;

                    case "80042015": 
                        MessageBox.Show(
                            Resources.ErrorNotebookDoesNotExistBody, 
                            Resources.ErrorNotebookDoesNotExistHeader);
                        break;

                    case "80042016": 
                        MessageBox.Show(
                            Resources.ErrorInsertingFileBody, 
                            Resources.ErrorInsertingFileHeader);
                        break;

                    case "80042017": 
                        MessageBox.Show(
                            Resources.ErrorInvalidNameBody, 
                            Resources.ErrorInvalidNameHeader);
                        break;

                    case "80042018": 
                        MessageBox.Show(
                            Resources.ErrorSectionGroupDoesNotExistBody, 
                            Resources.ErrorSectionGroupDoesNotExistHeader);
                        break;

                    case "8004201b": 
                        MessageBox.Show(
                            Resources.ErrorSectionUnreachableBody, 
                            Resources.ErrorSectionUnreachableHeader);
                        break;

                    case "8004201c": 
                        MessageBox.Show(
                            Resources.ErrorCodeReport + " (Error #0x8004201c)", 
                            Resources.ErrorActionDisabled);
                        break;

                    default: 
                        MessageBox.Show(
                            Resources.ErrorGenericBody, 
                            Resources.ErrorGenericHeader);
                        break;
                }
                // Every caught exception, whichever text was shown, ends the dialog with No.
                DialogResult = DialogResult.No;
                Close();
            }
        }

        /// <summary>
        /// Also reached through Esc, since btn_Cancel is the form's CancelButton.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion
    }
}
