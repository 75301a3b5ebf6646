/*
 * Modal prompt for a new page title. OK or Enter copies the text box into PageName and returns OK.
 * Cancel or Esc returns Cancel through the button's DialogResult and leaves PageName null.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace OneNote2010.FormObjects
{
    public class PageTitle : Form
    {

        #region Dispose

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Designer Code

        private TextBox tb_name;

        private Button btn_Ok;

        private Label label1;

        private Button btn_cancel;

        private void InitializeComponent()
        {
            tb_name = new TextBox();
            btn_Ok = new Button();
            label1 = new Label();
            btn_cancel = new Button();
            SuspendLayout();
            // 
            // tb_name
            // 
            tb_name.Location = new System.Drawing.Point(102, 15);
            tb_name.Name = "tb_name";
            tb_name.Size = new System.Drawing.Size(151, 20);
            tb_name.TabIndex = 0;
            // 
            // btn_Ok
            // 
            btn_Ok.Location = new System.Drawing.Point(100, 47);
            btn_Ok.Name = "btn_Ok";
            btn_Ok.Size = new System.Drawing.Size(75, 23);
            btn_Ok.TabIndex = 1;
            btn_Ok.Text = "OK";
            btn_Ok.UseVisualStyleBackColor = true;
            btn_Ok.Click += btn_Ok_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(9, 18);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(78, 13);
            label1.TabIndex = 2;
            label1.Text = "New page title:";
            // 
            // btn_cancel
            // 
            btn_cancel.DialogResult = DialogResult.Cancel;
            btn_cancel.Location = new System.Drawing.Point(179, 47);
            btn_cancel.Name = "btn_cancel";
            btn_cancel.Size = new System.Drawing.Size(75, 23);
            btn_cancel.TabIndex = 3;
            btn_cancel.Text = "Cancel";
            btn_cancel.UseVisualStyleBackColor = true;
            // 
            // PageTitle
            // 
            AcceptButton = btn_Ok;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btn_cancel;
            ClientSize = new System.Drawing.Size(265, 79);
            Controls.Add(btn_cancel);
            Controls.Add(label1);
            Controls.Add(btn_Ok);
            Controls.Add(tb_name);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PageTitle";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Page Title";
            Load += PageTitle_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public string PageName
        {
            get;
            set;
        }

        public PageTitle()
        {
            InitializeComponent();
        }

        private void btn_Ok_Click(object sender, System.EventArgs e)
        {
            // The only place PageName is set; an empty text box gives an empty string, not null.
            PageName = tb_name.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void PageTitle_Load(object sender, System.EventArgs e)
        {
        }

    }
}
