/*
 * Lets the user choose where captures go in OneNote and, for new pages, a fixed section. On Load,
 * the choices come from OneNoteSettings. The new-page button turns the section controls on and
 * off. The Select button opens a SelectorForm over the notebooks that OneNote reports, and it
 * fills in the section name and id. OK passes the chosen mode and section to OneNoteSettings and
 * saves them. Cancel closes the dialog through its DialogResult and runs no code of its own.
 */
using System;
using System.Windows.Forms;
using CommonUtilAssembly;
using OneNoteAPI = OneNoteCommon.OneNoteAPI;

namespace OneNote2010Output.FormObjects
{
    /// <summary>
    /// Options dialog for where captures go. The choices are read from the settings file when the
    /// dialog loads and written back only when OK succeeds.
    /// </summary>
    public class DialogOptions : Form
    {
        private string _packageDirectory;
        /// <summary>
        /// Handle of the host window that owns the dialog. ShowOptionsDialog wraps it as an
        /// IWin32Window so a raw handle can serve as the owner.
        /// </summary>
        private IntPtr _owner;
        /// <summary>
        /// Section id that goes with the name in txt_AlwaysIn; OK keeps the stored one when none is
        /// picked.
        /// </summary>
        private string _sectionId;
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private RadioButton rdb_InsertAtCursor;
        private RadioButton rdb_InsertInUnfiled;
        private RadioButton rdb_Prompt;
        private RadioButton rdb_NewPage;
        private CheckBox cb_AlwaysIn;
        private TextBox txt_AlwaysIn;
        private Button btn_pickSection;
        private Button btn_Ok;
        private Button btn_Cancel;

        /// <summary>
        /// PackageDirectory must hold the icons the section picker loads.
        /// </summary>
        public DialogOptions(string PackageDirectory, IntPtr Owner)
        {
            _packageDirectory = PackageDirectory;
            _owner = Owner;
            this.InitializeComponent();
        }

        public DialogResult ShowOptionsDialog()
        {
            return this.ShowDialog(new Win32HWndWrapper(_owner));
        }

        private void DialogOptions_Load(object sender, EventArgs e)
        {
            OneNoteSettings.ReadXmlSettings();
            // The flags are tested in this order, so the first one that is set decides the button.
            // When none is set, no button is checked.
            if (OneNoteSettings.InsertAtCursor)
                this.rdb_InsertAtCursor.Checked = true;
            else if (OneNoteSettings.InsertInUnfiled)
                this.rdb_InsertInUnfiled.Checked = true;
            else if (OneNoteSettings.PromptForPage)
                this.rdb_Prompt.Checked = true;
            else if (OneNoteSettings.InsertInNewPage)
                this.rdb_NewPage.Checked = true;
            // This call is needed because CheckedChanged fires only when Checked actually changes.
            // If new-page mode isn't the stored choice, the handler never runs, and the section
            // controls would stay enabled as the designer left them.
            rdb_NewPage_CheckedChanged(this, EventArgs.Empty);
            this.cb_AlwaysIn.Checked = OneNoteSettings.AlwaysInSection;
            this.txt_AlwaysIn.Text = OneNoteSettings.SectionName;
            _sectionId = OneNoteSettings.SectionId;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // Exactly one mode is chosen, tested in this order. If no button is checked, no Select
            // call is made and the stored mode is kept.
            if (this.rdb_InsertInUnfiled.Checked)
                OneNoteSettings.SelectInsertInUnfiled();
            else if (this.rdb_Prompt.Checked)
                OneNoteSettings.SelectPromptForPage();
            else if (this.rdb_InsertAtCursor.Checked)
                OneNoteSettings.SelectInsertAtCursor();
            else if (this.rdb_NewPage.Checked)
                OneNoteSettings.SelectInsertInNewPage();

            OneNoteSettings.AlwaysInSection = this.cb_AlwaysIn.Checked;
            // With "always in" ticked, an empty section keeps the dialog open and nothing is written.
            if (this.cb_AlwaysIn.Checked && this.txt_AlwaysIn.Text == "")
            {
                MessageBox.Show("Please select a section.", "Section Not Selected");
                return;
            }
            OneNoteSettings.SectionName = this.txt_AlwaysIn.Text;
            OneNoteSettings.SectionId = _sectionId;
            OneNoteSettings.WriteXmlSettings();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_pickSection_Click(object sender, EventArgs e)
        {
            try
            {
                OneNoteAPI.API oApi = new OneNoteAPI.API();
                // The picked section replaces the name and id only when the picker returns OK. Any
                // exception while opening OneNote or the picker ends in the message below.
                SelectorForm selector = new SelectorForm(oApi.Notebooks, "", _packageDirectory, false, true);
                if (selector.ShowDialog(this) == DialogResult.OK)
                {
                    this.txt_AlwaysIn.Text = selector.SectionName;
                    _sectionId = selector.SectionId;
                }
                selector.Dispose();
            }
            catch (Exception)
            {
                MessageBox.Show("Please verfiy that OneNote 2010 is installed and working properly.", "OneNote 2010 Not Found");
            }
        }

        /// <summary>
        /// The section picker and the "always in" box are usable only while new-page mode is selected.
        /// </summary>
        private void rdb_NewPage_CheckedChanged(object sender, EventArgs e)
        {
            this.cb_AlwaysIn.Enabled = this.rdb_NewPage.Checked;
            this.btn_pickSection.Enabled = this.rdb_NewPage.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdb_InsertAtCursor = new System.Windows.Forms.RadioButton();
            this.rdb_InsertInUnfiled = new System.Windows.Forms.RadioButton();
            this.rdb_Prompt = new System.Windows.Forms.RadioButton();
            this.rdb_NewPage = new System.Windows.Forms.RadioButton();
            this.cb_AlwaysIn = new System.Windows.Forms.CheckBox();
            this.txt_AlwaysIn = new System.Windows.Forms.TextBox();
            this.btn_pickSection = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdb_InsertAtCursor);
            this.groupBox1.Controls.Add(this.rdb_InsertInUnfiled);
            this.groupBox1.Controls.Add(this.rdb_Prompt);
            this.groupBox1.Controls.Add(this.rdb_NewPage);
            this.groupBox1.Controls.Add(this.cb_AlwaysIn);
            this.groupBox1.Controls.Add(this.txt_AlwaysIn);
            this.groupBox1.Controls.Add(this.btn_pickSection);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(306, 170);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Where to insert captures";
            // 
            // rdb_InsertAtCursor
            // 
            this.rdb_InsertAtCursor.Location = new System.Drawing.Point(15, 20);
            this.rdb_InsertAtCursor.Name = "rdb_InsertAtCursor";
            this.rdb_InsertAtCursor.Size = new System.Drawing.Size(270, 20);
            this.rdb_InsertAtCursor.TabIndex = 0;
            this.rdb_InsertAtCursor.Text = "Insert at Cursor";
            // 
            // rdb_InsertInUnfiled
            // 
            this.rdb_InsertInUnfiled.Location = new System.Drawing.Point(15, 43);
            this.rdb_InsertInUnfiled.Name = "rdb_InsertInUnfiled";
            this.rdb_InsertInUnfiled.Size = new System.Drawing.Size(270, 20);
            this.rdb_InsertInUnfiled.TabIndex = 1;
            this.rdb_InsertInUnfiled.Text = "Insert into Unfiled Notes";
            // 
            // rdb_Prompt
            // 
            this.rdb_Prompt.Location = new System.Drawing.Point(15, 66);
            this.rdb_Prompt.Name = "rdb_Prompt";
            this.rdb_Prompt.Size = new System.Drawing.Size(270, 20);
            this.rdb_Prompt.TabIndex = 2;
            this.rdb_Prompt.Text = "Insert into Existing Page";
            // 
            // rdb_NewPage
            // 
            this.rdb_NewPage.Location = new System.Drawing.Point(15, 89);
            this.rdb_NewPage.Name = "rdb_NewPage";
            this.rdb_NewPage.Size = new System.Drawing.Size(270, 20);
            this.rdb_NewPage.TabIndex = 3;
            this.rdb_NewPage.Text = "Insert into New Page";
            this.rdb_NewPage.CheckedChanged += new System.EventHandler(this.rdb_NewPage_CheckedChanged);
            // 
            // cb_AlwaysIn
            // 
            this.cb_AlwaysIn.Location = new System.Drawing.Point(33, 112);
            this.cb_AlwaysIn.Name = "cb_AlwaysIn";
            this.cb_AlwaysIn.Size = new System.Drawing.Size(200, 20);
            this.cb_AlwaysIn.TabIndex = 4;
            this.cb_AlwaysIn.Text = "Always insert in section:";
            // 
            // txt_AlwaysIn
            // 
            this.txt_AlwaysIn.Location = new System.Drawing.Point(33, 138);
            this.txt_AlwaysIn.Name = "txt_AlwaysIn";
            this.txt_AlwaysIn.ReadOnly = true;
            this.txt_AlwaysIn.Size = new System.Drawing.Size(170, 20);
            this.txt_AlwaysIn.TabIndex = 5;
            // 
            // btn_pickSection
            // 
            this.btn_pickSection.Location = new System.Drawing.Point(209, 136);
            this.btn_pickSection.Name = "btn_pickSection";
            this.btn_pickSection.Size = new System.Drawing.Size(80, 23);
            this.btn_pickSection.TabIndex = 6;
            this.btn_pickSection.Text = "Select...";
            this.btn_pickSection.Click += new System.EventHandler(this.btn_pickSection_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(162, 192);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "Ok";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(243, 192);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            // 
            // DialogOptions
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(330, 227);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OneNote 2010 Options";
            this.Load += new System.EventHandler(this.DialogOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
