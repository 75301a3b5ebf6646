/*
 * Shows the given notebooks as a tree of section groups, sections and, in page mode, pages, and on
 * Ok puts a picture into OneNote. In page mode the picture is appended to the chosen page. In
 * section mode a PageTitle dialog asks for a title and the picture goes on a new page, unless
 * ReturnSectionName asks only for the section's name and id. The Load handler builds the tree from
 * the stored flags, and btn_ok_Click reads each node's type string and wrapped object. Results
 * stay in SectionName, SectionId, PageName and DialogResult, where No means the insert call
 * returned false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OneNote2010.FormObjects;
using OneNoteAPI = OneNoteCommon.OneNoteAPI;

namespace OneNote2010Output.FormObjects
{
    public class SelectorForm : Form
    {
        /// <summary>
        /// Tree source, read only in the Load handler.
        /// </summary>
        private OneNoteAPI.NoteBooks _notebooks;
        /// <summary>
        /// Image file path handed to the OneNote insert call on either path.
        /// </summary>
        private string _picturePath;
        /// <summary>
        /// Directory expected to hold the five .ico files loaded when the form opens; a missing
        /// file makes Image.FromFile throw during Load.
        /// </summary>
        private string _packagePath;
        /// <summary>
        /// When true, the tree goes down to pages and Ok needs a page. When false, the tree stops
        /// at sections and Ok needs a section.
        /// </summary>
        private bool _selectPage;
        /// <summary>
        /// Checked only in section mode, where it makes Ok record the section and close without
        /// inserting anything or touching settings.
        /// </summary>
        private bool _returnSection;
        private string _sectionName;
        private string _sectionId;
        /// <summary>
        /// Set on both paths once a name is known, even if the later insert fails.
        /// </summary>
        private string _pageName;
        private System.ComponentModel.IContainer components = null;
        private TreeView treeView1;
        private Button btn_ok;
        private Button btn_Cancel;
        private CheckBox cb_AlwaysHere;
        public string SectionName { get { return (_sectionName); } }
        /// <summary>
        /// Taken from the Section object carried by the node, not from its label.
        /// </summary>
        public string SectionId { get { return (_sectionId); } }
        public string PageName { get { return (_pageName); } }

        /// <summary>
        /// Only stores the arguments. The tree is built later, in the Load handler, so the flags
        /// must be final before the form is shown.
        /// </summary>
        public SelectorForm(OneNoteAPI.NoteBooks Notebooks, string PictureLocation, string PackageDirectory, bool SelectPage, bool ReturnSectionName)
        {
            _picturePath = PictureLocation;
            _packagePath = PackageDirectory;
            _notebooks = Notebooks;
            _selectPage = SelectPage;
            _returnSection = ReturnSectionName;
            this.InitializeComponent();
        }

        private void PageSelectorForm_Load(object sender, EventArgs e)
        {
            // The second check runs last, so ReturnSectionName hides the checkbox even in section
            // mode. In page mode the checkbox keeps the designer's hidden state.
            if (!_selectPage)
            {
                cb_AlwaysHere.Visible = true;
            }
            if (_returnSection)
            {
                cb_AlwaysHere.Visible = false;
            }
            TreeObject newNotebookObject;
            // Images take indices 0 to 4 in the order added, so reordering these lines changes
            // which picture any index refers to.
            ImageList icons = new ImageList();
            icons.Images.Add(Image.FromFile(_packagePath + "\\OpenNoteBook.ico"));
            icons.Images.Add(Image.FromFile(_packagePath + "\\NoteBook.ico"));
            icons.Images.Add(Image.FromFile(_packagePath + "\\SectionGroup.ico"));
            icons.Images.Add(Image.FromFile(_packagePath + "\\Section.ico"));
            icons.Images.Add(Image.FromFile(_packagePath + "\\Page.ico"));

            this.treeView1.ImageList = icons;
            foreach (OneNoteAPI.NoteBook nb in _notebooks.Notebooks)
            {
                newNotebookObject = new TreeObject(nb.NickName, "notebook", 1, 0);
                // Direct sections are added before section groups, so under each notebook they
                // appear above the groups.
                AddSectionNodes(newNotebookObject, nb.Sections.ToArray());
                AddSectionGroupNodes(newNotebookObject, nb.SectionGroups.ToArray());
                this.treeView1.Nodes.Add(newNotebookObject);
            }
            // Expands and at once collapses the first notebook that has child nodes, then stops;
            // notebooks with no children are passed over.
            foreach (TreeNode tn in this.treeView1.Nodes)
            {
                if (tn.GetNodeCount(false) > 0)
                {
                    tn.Expand();
                    tn.Collapse();
                    break;
                }
            }
        }

        /// <summary>
        /// Each section node carries its Section object as Item, which btn_ok_Click casts back.
        /// Page children, each carrying its Page, are added only in page mode.
        /// </summary>
        private void AddSectionNodes(TreeNode parentNode, OneNoteAPI.Section[] sections)
        {
            TreeObject newSectionObject = null;
            foreach (OneNoteAPI.Section s in sections)
            {
                newSectionObject = new TreeObject(s.Name, "section", 3, 3, s);
                if (_selectPage)
                {
                    foreach (OneNoteAPI.Page p in s.Pages)
                    {
                        newSectionObject.Nodes.Add(new TreeObject(p.Name, "page", 4, 4, p));
                    }
                }
                parentNode.Nodes.Add(newSectionObject);
            }
        }

        /// <summary>
        /// Recurses so the tree follows any depth of nesting: a notebook with group A holding group
        /// B holding section S gives notebook, then A, then B, then S.
        /// </summary>
        private void AddSectionGroupNodes(TreeNode parentNode, OneNoteAPI.SectionGroup[] sectionGroups)
        {
            TreeObject newSectionGroupObject = null;
            foreach (OneNoteAPI.SectionGroup sg in sectionGroups)
            {
                newSectionGroupObject = new TreeObject(sg.Name, "sectiongroup", 2, 2);
                AddSectionNodes(newSectionGroupObject, sg.Sections.ToArray());
                AddSectionGroupNodes(newSectionGroupObject, sg.SectionGroups.ToArray());
                parentNode.Nodes.Add(newSectionGroupObject);
            }
        }

        /// <summary>
        /// Acts on the selected node's ObjectType. A page in page mode gets the picture appended. A
        /// section in section mode is either returned as is or gets a new page. Any other node, or
        /// no selection, shows a prompt and keeps the form open.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                if (_selectPage)
                {
                    // These type strings must match the ones given when the nodes were built.
                    // With no node selected the user is asked for a page.
                    if (((TreeObject)this.treeView1.SelectedNode)?.ObjectType == "page")
                    {
                        // _pageName is set before the insert, so it holds the name even when
                        // AddPictureAtEnd returns false.
                        _pageName = ((OneNoteAPI.Page)(((TreeObject)this.treeView1.SelectedNode).Item)).Name;
                        if (!((OneNoteAPI.Page)(((TreeObject)this.treeView1.SelectedNode).Item)).AddPictureAtEnd(_picturePath))
                        {
                            // Setting DialogResult on a modal form closes it, so No ends the
                            // dialog without an explicit Close.
                            this.DialogResult = DialogResult.No;
                        }
                        else
                        {
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                    }
                    else
                    {
                        // The form stays open so the user can pick again.
                        MessageBox.Show("Please select a page.", "Page Not Selected");
                    }
                }
                else
                {
                    // Notebook and section group nodes fail this test, as does having no
                    // selection.
                    if (((TreeObject)this.treeView1.SelectedNode)?.ObjectType == "section")
                    {
                        _sectionName = ((TreeObject)this.treeView1.SelectedNode).NodeText;
                        _sectionId = ((OneNoteAPI.Section)(((TreeObject)this.treeView1.SelectedNode).Item)).Id;
                        if (!_returnSection)
                        {
                            if (cb_AlwaysHere.Checked)
                            {
                                // Current settings are loaded before the three section values
                                // change and are written back. This happens before the title
                                // dialog, so the choice stays saved even if that dialog is
                                // cancelled.
                                OneNoteSettings.ReadXmlSettings();
                                OneNoteSettings.AlwaysInSection = true;
                                OneNoteSettings.SectionName = ((TreeObject)this.treeView1.SelectedNode).NodeText;
                                OneNoteSettings.SectionId = ((OneNoteAPI.Section)(((TreeObject)this.treeView1.SelectedNode).Item)).Id;
                                OneNoteSettings.WriteXmlSettings();
                            }
                            // A form shown with ShowDialog is not disposed when it closes, so it
                            // is released here on every path, an exception included.
                            using (PageTitle pageTitle = new PageTitle())
                            {
                                // Cancelling the title dialog inserts nothing and leaves this form
                                // open with its selection.
                                if (pageTitle.ShowDialog() == DialogResult.OK)
                                {
                                    _pageName = pageTitle.PageName;
                                    if (!((OneNoteAPI.Section)(((TreeObject)this.treeView1.SelectedNode).Item)).AddImageOnNewPage(pageTitle.PageName, _picturePath))
                                    {
                                        this.DialogResult = DialogResult.No;
                                    }
                                    else
                                    {
                                        this.DialogResult = DialogResult.OK;
                                    }
                                    // Closes whether the insert succeeded or not; DialogResult
                                    // tells the caller which.
                                    this.Close();
                                }
                            }
                        }
                        else
                        {
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select a section.", "Section Not Selected");
                    }
                }
            }
            catch (Exception ex)
            {
                // Takes the last eight characters of the message as a lower-case hex code. For
                // example, a message ending in 0x8004200A yields 8004200a, which matches a case
                // below.
                string errorCode = ex.Message.Substring(ex.Message.Length - 8).ToLower();
                // Codes not listed, and messages not ending in one, fall to the default text. No
                // case sets DialogResult or closes the form.
                switch (errorCode)
                {
                    case "80042002":
                        MessageBox.Show("The OneNote 2010 accessory was unable to create a new section.", "Error Creating a Section");
                        break;
                    case "80042003":
                        MessageBox.Show("The OneNote 2010 accessory was unable to open the section.", "Error Opening a Section");
                        break;
                    case "80042004":
                        MessageBox.Show("The OneNote 2010 accessory could not find the selected section.\nPlease choose a different section.", "Section Does Not Exist");
                        break;
                    case "80042005":
                        MessageBox.Show("The OneNote 2010 accessory could not find the selected page.\nPlease choose a different page.", "Page Does Not Exist");
                        break;
                    case "80042006":
                        MessageBox.Show("The OneNote 2010 accessory could not find the selected file.\nPlease choose a different file.", "File Does Not Exist");
                        break;
                    case "80042007":
                        MessageBox.Show("The OneNote 2010 accessory could not insert the selected image.\nPlease verify that the image is not damaged.", "Error Inserting an Image");
                        break;
                    case "8004200a":
                        MessageBox.Show("The OneNote 2010 accessory could not find the selected page.\nPlease choose a different page.", "Page Does Not Exist");
                        break;
                    case "8004200b":
                        MessageBox.Show("The OneNote 2010 accessory could not update the section because it is read-only.", "Section is Read-Only");
                        break;
                    case "8004200c":
                        MessageBox.Show("The OneNote 2010 accessory could not update the page because it is read-only.", "Page is Read-Only");
                        break;
                    case "8004200d":
                        MessageBox.Show("The OneNote 2010 accessory could not insert outline text.", "Error Inserting Outline Text");
                        break;
                    case "8004200e":
                        MessageBox.Show("The OneNote 2010 accessory could not continue because of an error.\nPlease try again. If this error continues please consult support. (Error #0x8004200e)", "Page Object Does Not Exist");
                        break;
                    case "80042011":
                        MessageBox.Show("The OneNote 2010 accessory could not find the selected section group.\nPlease choose a different section group.", "Section Group Does Not Exist");
                        break;
                    case "80042012":
                        MessageBox.Show("The OneNote 2010 accessory could not find the selected page in the section group.\nPlease choose a different page.", "Page Does Not Exist in Section Group");
                        break;
                    case "80042013":
                        MessageBox.Show("The OneNote 2010 accessory could not find the active selection.", "No Active Selection");
                        break;
                    case "80042014":
                        MessageBox.Show("The OneNote 2010 accessory could not continue because of an error.\nPlease try again. If this error continues please consult support. (Error #0x80042014)", "Object Does Not Exist");
                        break;
                    case "80042015":
                        MessageBox.Show("The OneNote 2010 accessory could not find the notebook.\nPlease choose a different notebook.", "Notebook Does Not Exist");
                        break;
                    case "80042016":
                        MessageBox.Show("The OneNote 2010 accessory could not insert the selected file.\nPlease verify that the file is not damaged.", "Error Inserting File");
                        break;
                    case "80042017":
                        MessageBox.Show("OneNote 2010 does not allow names with these symbols:\n\n? \"  /  \\ < > * :\n\nPlease choose a name that doesn't include any of these symbols.", "Name is Invalid");
                        break;
                    case "80042018":
                        MessageBox.Show("The OneNote 2010 accessory could not find the selected section group.\nPlease choose a different section group.", "Section Group Does Not Exist");
                        break;
                    case "8004201b":
                        MessageBox.Show("The OneNote 2010 accessory could not access the section.\nPlease make sure the section is not locked or choose a different section.", "Section is Encrypted and Locked");
                        break;
                    case "8004201c":
                        MessageBox.Show("The OneNote 2010 accessory could not continue because of an error.\nPlease try again. If this error continues please consult support. (Error #0x8004201c)", "Action Disabled By Policy");
                        break;
                    default:
                        MessageBox.Show("The OneNote 2010 accessory could not continue because of an error.\nPlease try again. If this error continues please consult support.", "An Error Has Occurred");
                        break;
                }
            }
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel, so Cancel is the result either
        /// way; Esc reaches it through CancelButton.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// cb_AlwaysHere starts hidden and only the Load handler shows it. HideSelection false
        /// keeps the chosen node highlighted while focus is on the buttons. Enter runs btn_ok_Click
        /// through AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.cb_AlwaysHere = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.HideSelection = false;
            this.treeView1.ItemHeight = 18;
            this.treeView1.Location = new System.Drawing.Point(0, -2);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(287, 226);
            this.treeView1.TabIndex = 0;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(124, 257);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 2;
            this.btn_ok.Text = "Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(203, 257);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // cb_AlwaysHere
            // 
            this.cb_AlwaysHere.AutoSize = true;
            this.cb_AlwaysHere.Location = new System.Drawing.Point(11, 234);
            this.cb_AlwaysHere.Name = "cb_AlwaysHere";
            this.cb_AlwaysHere.Size = new System.Drawing.Size(198, 17);
            this.cb_AlwaysHere.TabIndex = 1;
            this.cb_AlwaysHere.Text = "Always insert captures in this section";
            this.cb_AlwaysHere.UseVisualStyleBackColor = true;
            this.cb_AlwaysHere.Visible = false;
            // 
            // SelectorForm
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(287, 287);
            this.Controls.Add(this.cb_AlwaysHere);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.treeView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OneNote 2010 Selection";
            this.Load += new System.EventHandler(this.PageSelectorForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
