/*
 * Options dialog for how a capture is inserted. Load copies the insertion mode, the "always in
 * section" flag and the saved section from OneNoteSettings into the controls. OK validates the
 * section, copies the controls back and persists the settings. The section picker opens
 * SelectorForm in return-section mode and keeps the returned id in _sectionId, because the
 * read-only text box shows only the name. The picker button and the "always in" checkbox are
 * enabled only while the new-page option is selected, both in Load and in
 * rdb_NewPage_CheckedChanged.
 */
namespace OneNote2010.FormObjects
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using OneNote2010.Properties;

    using OneNoteCommon;

    public class DialogOptions : Form
    {
        /// <summary>
        /// Host window handle, kept only to serve as the owner in ShowOptionsDialog; the form never
        /// creates or destroys that window.
        /// </summary>
        private readonly IntPtr _hwndSnagIt;

        /// <summary>
        /// Id of the chosen section, which the text box cannot hold: loaded from the settings,
        /// replaced by the picker and written back on OK.
        /// </summary>
        private string _sectionId;

        private IContainer components;

        public DialogOptions(IntPtr snagHwnd)
        {
            _hwndSnagIt = snagHwnd;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DialogOptions));
            btn_Ok = new Button();
            btn_Cancel = new Button();
            groupBox1 = new GroupBox();
            btn_pickSection = new Button();
            rdb_InsertAtCursor = new RadioButton();
            rdb_InsertInUnfiled = new RadioButton();
            rdb_Prompt = new RadioButton();
            txt_AlwaysIn = new TextBox();
            cb_AlwaysIn = new CheckBox();
            rdb_NewPage = new RadioButton();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // btn_Ok
            // 
            resources.ApplyResources(btn_Ok, "btn_Ok");
            btn_Ok.Name = "btn_Ok";
            btn_Ok.UseVisualStyleBackColor = true;
            btn_Ok.Click += btn_Ok_Click;
            // 
            // btn_Cancel
            // 
            resources.ApplyResources(btn_Cancel, "btn_Cancel");
            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.Click += btn_Cancel_Click;
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(btn_pickSection);
            groupBox1.Controls.Add(rdb_InsertAtCursor);
            groupBox1.Controls.Add(rdb_InsertInUnfiled);
            groupBox1.Controls.Add(rdb_Prompt);
            groupBox1.Controls.Add(txt_AlwaysIn);
            groupBox1.Controls.Add(cb_AlwaysIn);
            groupBox1.Controls.Add(rdb_NewPage);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // btn_pickSection
            // 
            resources.ApplyResources(btn_pickSection, "btn_pickSection");
            btn_pickSection.Name = "btn_pickSection";
            btn_pickSection.UseVisualStyleBackColor = true;
            btn_pickSection.Click += btn_pickSection_Click;
            // 
            // rdb_InsertAtCursor
            // 
            resources.ApplyResources(rdb_InsertAtCursor, "rdb_InsertAtCursor");
            rdb_InsertAtCursor.Name = "rdb_InsertAtCursor";
            rdb_InsertAtCursor.TabStop = true;
            rdb_InsertAtCursor.UseVisualStyleBackColor = true;
            // 
            // rdb_InsertInUnfiled
            // 
            resources.ApplyResources(rdb_InsertInUnfiled, "rdb_InsertInUnfiled");
            rdb_InsertInUnfiled.Name = "rdb_InsertInUnfiled";
            rdb_InsertInUnfiled.TabStop = true;
            rdb_InsertInUnfiled.UseVisualStyleBackColor = true;
            // 
            // rdb_Prompt
            // 
            resources.ApplyResources(rdb_Prompt, "rdb_Prompt");
            rdb_Prompt.Name = "rdb_Prompt";
            rdb_Prompt.TabStop = true;
            rdb_Prompt.UseVisualStyleBackColor = true;
            // 
            // txt_AlwaysIn
            // 
            resources.ApplyResources(txt_AlwaysIn, "txt_AlwaysIn");
            txt_AlwaysIn.Name = "txt_AlwaysIn";
            txt_AlwaysIn.ReadOnly = true;
            // 
            // cb_AlwaysIn
            // 
            resources.ApplyResources(cb_AlwaysIn, "cb_AlwaysIn");
            cb_AlwaysIn.Name = "cb_AlwaysIn";
            cb_AlwaysIn.UseVisualStyleBackColor = true;
            // 
            // rdb_NewPage
            // 
            resources.ApplyResources(rdb_NewPage, "rdb_NewPage");
            rdb_NewPage.Name = "rdb_NewPage";
            rdb_NewPage.TabStop = true;
            rdb_NewPage.UseVisualStyleBackColor = true;
            rdb_NewPage.CheckedChanged += rdb_NewPage_CheckedChanged;
            // 
            // DialogOptions
            // 
            AcceptButton = btn_Ok;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btn_Cancel;
            Controls.Add(btn_Cancel);
            Controls.Add(btn_Ok);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogOptions";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += DialogOptions_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }

        #region Form Controls

        private Button btn_Ok;

        private Button btn_Cancel;

        private GroupBox groupBox1;

        private RadioButton rdb_NewPage;

        private TextBox txt_AlwaysIn;

        private CheckBox cb_AlwaysIn;

        private RadioButton rdb_InsertAtCursor;

        private RadioButton rdb_InsertInUnfiled;

        private RadioButton rdb_Prompt;

        private Button btn_pickSection;

        #endregion

        /// <summary>
        /// ShowDialog needs an IWin32Window, so the host's handle is wrapped in a NativeWindow to
        /// make the dialog modal over the host, and released again once the dialog closes.
        /// </summary>
        public DialogResult ShowOptionsDialog()
        {
            var myWindow = new NativeWindow();
            myWindow.AssignHandle(_hwndSnagIt);
            var result = ShowDialog(myWindow);
            myWindow.ReleaseHandle();
            return result;
        }

        #region Form Events

        private void DialogOptions_Load(object sender, EventArgs e)
        {
            // Both start disabled and are enabled only when the saved mode is new page; checking
            // rdb_NewPage also raises rdb_NewPage_CheckedChanged, which enables them as well.
            cb_AlwaysIn.Enabled = false;
            btn_pickSection.Enabled = false;

            // The first true flag wins, in the order cursor, prompt, unfiled, new page. With all
            // four false no radio button is checked, and OK then calls none of the Select methods.
            if (OneNoteSettings.InsertAtCursor) rdb_InsertAtCursor.Checked = true;
            else if (OneNoteSettings.PromptForPage) rdb_Prompt.Checked = true;
            else if (OneNoteSettings.InsertInUnfiled) rdb_InsertInUnfiled.Checked = true;
            else if (OneNoteSettings.InsertInNewPage)
            {
                rdb_NewPage.Checked = true;
                cb_AlwaysIn.Enabled = true;
                btn_pickSection.Enabled = true;
            }
            // Section state loads whatever the mode, so it still shows, greyed out, when another
            // mode is chosen.
            cb_AlwaysIn.Checked = OneNoteSettings.AlwaysInSection;
            txt_AlwaysIn.Text = OneNoteSettings.SectionName;
            _sectionId = OneNoteSettings.SectionId;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            if (cb_AlwaysIn.Checked)
            {
                // With "always in" checked, an empty section name keeps the dialog open and
                // changes no setting, in memory or on disk.
                if (txt_AlwaysIn.Text == "")
                {
                    MessageBox.Show(Resources.ErrorSectionNotSelectedBody, Resources.ErrorSectionNotSelectedHeader);
                    return;
                }
                OneNoteSettings.AlwaysInSection = true;
            }
            else OneNoteSettings.AlwaysInSection = false;

            if (rdb_InsertInUnfiled.Checked) OneNoteSettings.SelectInsertInUnfiled();
            else if (rdb_Prompt.Checked) OneNoteSettings.SelectPromptForPage();
            else if (rdb_InsertAtCursor.Checked) OneNoteSettings.SelectInsertAtCursor();
            else if (rdb_NewPage.Checked) OneNoteSettings.SelectInsertInNewPage();
            // Name and id are written whether or not the checkbox is checked or new page is the
            // mode, so a picked section survives a switch to another mode.
            OneNoteSettings.SectionName = txt_AlwaysIn.Text;
            OneNoteSettings.SectionId = _sectionId;
            OneNoteSettings.WriteXmlSettings();
            Close();
        }

        /// <summary>
        /// Opens the chooser with pages off and section return on, so it only reports a name and id
        /// without adding anything. A cancelled chooser changes nothing, and any exception,
        /// including one from creating the API, shows the not-installed message and leaves the
        /// current section as it was.
        /// </summary>
        private void btn_pickSection_Click(object sender, EventArgs e)
        {
            try
            {
                var myAPI = new OneNoteCommon.OneNoteAPI.API();
                var selectorForm = new SelectorForm(
                    myAPI.Notebooks, 
                    "", 
                    false, 
                    true);
                if (selectorForm.ShowDialog() == DialogResult.OK)
                {
                    txt_AlwaysIn.Text = selectorForm.SectionName;
                    _sectionId = selectorForm.SectionId;
                }
                selectorForm.Dispose();
            }
            catch (Exception) 
            {
                MessageBox.Show(Resources.ErrorNotInstalledBody, Resources.ErrorNotInstalledHeader);
            }
        }

        /// <summary>
        /// Closes without touching any setting, in memory or on disk.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void rdb_NewPage_CheckedChanged(object sender, EventArgs e)
        {
            if (rdb_NewPage.Checked)
            {
                btn_pickSection.Enabled = true;
                cb_AlwaysIn.Enabled = true;
            }
            else
            {
                btn_pickSection.Enabled = false;
                cb_AlwaysIn.Enabled = false;
            }
        }

        #endregion

    }
}
