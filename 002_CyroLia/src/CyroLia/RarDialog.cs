/*
 * A fixed-size, centred dialog with a destination box and browse button, two option check boxes, a
 * progress bar and the extract button. Only the browse button is wired here: extract gets no Click
 * handler in this class, and as the AcceptButton it also fires on Enter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyroLia
{
    /// <summary>
    /// Asks where a compressed archive goes. RarControl fills textBox1 with the archive's folder, handles the
    /// extract button, disables groupBox2 while it works, moves progressBar1 and closes the dialog at the end.
    /// </summary>
    public class RarDialog : Form
    {
        private IContainer components;
        internal Button extract;
        internal TextBox textBox1;
        internal ProgressBar progressBar1;
        internal GroupBox groupBox2;
        /// <summary>
        /// Files already in the destination are kept.
        /// </summary>
        internal CheckBox checkBox1;
        /// <summary>
        /// The destination folder is opened when the extraction ends.
        /// </summary>
        internal CheckBox checkBox2;
        private Button browse;

        public RarDialog()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Opens the folder picker at the typed path and writes the choice back only on OK, so a
        /// cancelled pick leaves the text box as it was.
        /// </summary>
        private void browse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                folderDialog.SelectedPath = this.textBox1.Text;
                if (folderDialog.ShowDialog(this) == DialogResult.OK)
                    this.textBox1.Text = folderDialog.SelectedPath;
            }
        }

        private void InitializeComponent()
        {
            this.groupBox2 = new GroupBox();
            this.textBox1 = new TextBox();
            this.browse = new Button();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.progressBar1 = new ProgressBar();
            this.extract = new Button();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.browse);
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Controls.Add(this.checkBox2);
            this.groupBox2.Location = new Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(360, 100);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Extract to";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(9, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(300, 20);
            this.textBox1.TabIndex = 0;
            // 
            // browse
            // 
            this.browse.Location = new Point(315, 18);
            this.browse.Name = "browse";
            this.browse.Size = new Size(36, 23);
            this.browse.TabIndex = 1;
            this.browse.Text = "...";
            this.browse.Click += new EventHandler(this.browse_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(9, 48);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(114, 17);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Text = "Keep existing files";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new Point(9, 72);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Size(165, 17);
            this.checkBox2.TabIndex = 3;
            this.checkBox2.Text = "Open the folder when finished";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(12, 122);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(279, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // extract
            // 
            this.extract.Location = new Point(297, 122);
            this.extract.Name = "extract";
            this.extract.Size = new Size(75, 23);
            this.extract.TabIndex = 2;
            this.extract.Text = "Extract";
            // 
            // RarDialog
            // 
            this.AcceptButton = this.extract;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 157);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.extract);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RarDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Extract";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
