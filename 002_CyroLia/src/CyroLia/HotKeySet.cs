using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyroLia
{
    /// <summary>
    /// One row of the hotkey settings: the action's label and a box that takes the keys pressed in it.
    /// Keys are kept as KeyEventArgs.KeyData prints them ("P, Control"), the form keymap.ini holds.
    /// </summary>
    public class HotKeySet : UserControl
    {
        private IContainer components;
        private Label label1;
        private TextBox textBox1;

        public HotKeySet()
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

        public void setLabel(string text)
        {
            this.label1.Text = text;
        }

        /// <summary>
        /// Takes a whole keymap.ini line, "Label = keys", and shows the part after the first '='.
        /// </summary>
        public void setKeys(string line)
        {
            this.textBox1.Text = line.Substring(line.IndexOf("=") + 1).Trim();
        }

        public string getKeys()
        {
            return this.textBox1.Text;
        }

        private void textBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Tab and the arrows are keys to set too, not moves between controls.
            e.IsInputKey = true;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            this.textBox1.Text = e.KeyData.ToString();
            e.SuppressKeyPress = true;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 13);
            this.label1.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.textBox1.Location = new Point(72, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.ShortcutsEnabled = false;
            this.textBox1.Size = new Size(150, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            // 
            // HotKeySet
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Name = "HotKeySet";
            this.Size = new Size(225, 32);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
