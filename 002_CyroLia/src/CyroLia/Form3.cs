/*
 * Builds a window with ten HotKeySet controls stacked in one column and seven text-less auto-sized
 * labels to their left, with no logic beyond creating and placing them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyroLia
{
    public class Form3 : Form
    {
        private IContainer components;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label9;
        private Label label10;
        private HotKeySet hotKeySet10;
        private HotKeySet hotKeySet9;
        private HotKeySet hotKeySet8;
        private HotKeySet hotKeySet7;
        private HotKeySet hotKeySet6;
        private HotKeySet hotKeySet5;
        private HotKeySet hotKeySet4;
        private HotKeySet hotKeySet3;
        private HotKeySet hotKeySet2;
        private HotKeySet hotKeySet1;

        public Form3()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal, and base.Dispose disposes the
            // child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// HotKeySet rows sit 38 pixels apart (y = 26, 64, …, 368) and are 32 tall, leaving 6-pixel
        /// gaps.
        /// </summary>
        private void InitializeComponent()
        {
            this.label15 = new Label();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label12 = new Label();
            this.label11 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.hotKeySet10 = new CyroLia.HotKeySet();
            this.hotKeySet9 = new CyroLia.HotKeySet();
            this.hotKeySet8 = new CyroLia.HotKeySet();
            this.hotKeySet7 = new CyroLia.HotKeySet();
            this.hotKeySet6 = new CyroLia.HotKeySet();
            this.hotKeySet5 = new CyroLia.HotKeySet();
            this.hotKeySet4 = new CyroLia.HotKeySet();
            this.hotKeySet3 = new CyroLia.HotKeySet();
            this.hotKeySet2 = new CyroLia.HotKeySet();
            this.hotKeySet1 = new CyroLia.HotKeySet();
            this.SuspendLayout();
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(258, 111);
            this.label15.Name = "label15";
            this.label15.Size = new Size(0, 13);
            this.label15.TabIndex = 34;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(258, 264);
            this.label14.Name = "label14";
            this.label14.Size = new Size(0, 13);
            this.label14.TabIndex = 33;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(258, 227);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0, 13);
            this.label13.TabIndex = 32;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(258, 189);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0, 13);
            this.label12.TabIndex = 31;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(258, 150);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0, 13);
            this.label11.TabIndex = 30;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(258, 73);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0, 13);
            this.label9.TabIndex = 29;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(258, 36);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0, 13);
            this.label10.TabIndex = 28;
            // 
            // hotKeySet10
            // 
            this.hotKeySet10.Location = new Point(368, 368);
            this.hotKeySet10.Name = "hotKeySet10";
            this.hotKeySet10.Size = new Size(225, 32);
            this.hotKeySet10.TabIndex = 27;
            // 
            // hotKeySet9
            // 
            this.hotKeySet9.Location = new Point(368, 330);
            this.hotKeySet9.Name = "hotKeySet9";
            this.hotKeySet9.Size = new Size(225, 32);
            this.hotKeySet9.TabIndex = 26;
            // 
            // hotKeySet8
            // 
            this.hotKeySet8.Location = new Point(368, 292);
            this.hotKeySet8.Name = "hotKeySet8";
            this.hotKeySet8.Size = new Size(225, 32);
            this.hotKeySet8.TabIndex = 25;
            // 
            // hotKeySet7
            // 
            this.hotKeySet7.Location = new Point(368, 254);
            this.hotKeySet7.Name = "hotKeySet7";
            this.hotKeySet7.Size = new Size(225, 32);
            this.hotKeySet7.TabIndex = 24;
            // 
            // hotKeySet6
            // 
            this.hotKeySet6.Location = new Point(368, 216);
            this.hotKeySet6.Name = "hotKeySet6";
            this.hotKeySet6.Size = new Size(225, 32);
            this.hotKeySet6.TabIndex = 23;
            // 
            // hotKeySet5
            // 
            this.hotKeySet5.Location = new Point(368, 178);
            this.hotKeySet5.Name = "hotKeySet5";
            this.hotKeySet5.Size = new Size(225, 32);
            this.hotKeySet5.TabIndex = 22;
            // 
            // hotKeySet4
            // 
            this.hotKeySet4.Location = new Point(368, 140);
            this.hotKeySet4.Name = "hotKeySet4";
            this.hotKeySet4.Size = new Size(225, 32);
            this.hotKeySet4.TabIndex = 21;
            // 
            // hotKeySet3
            // 
            this.hotKeySet3.Location = new Point(368, 102);
            this.hotKeySet3.Name = "hotKeySet3";
            this.hotKeySet3.Size = new Size(225, 32);
            this.hotKeySet3.TabIndex = 20;
            // 
            // hotKeySet2
            // 
            this.hotKeySet2.Location = new Point(368, 64);
            this.hotKeySet2.Name = "hotKeySet2";
            this.hotKeySet2.Size = new Size(225, 32);
            this.hotKeySet2.TabIndex = 19;
            // 
            // hotKeySet1
            // 
            this.hotKeySet1.Location = new Point(368, 26);
            this.hotKeySet1.Name = "hotKeySet1";
            this.hotKeySet1.Size = new Size(225, 32);
            this.hotKeySet1.TabIndex = 18;
            // 
            // Form3
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(762, 467);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.hotKeySet10);
            this.Controls.Add(this.hotKeySet9);
            this.Controls.Add(this.hotKeySet8);
            this.Controls.Add(this.hotKeySet7);
            this.Controls.Add(this.hotKeySet6);
            this.Controls.Add(this.hotKeySet5);
            this.Controls.Add(this.hotKeySet4);
            this.Controls.Add(this.hotKeySet3);
            this.Controls.Add(this.hotKeySet2);
            this.Controls.Add(this.hotKeySet1);
            this.Name = "Form3";
            this.Text = "Form3";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
