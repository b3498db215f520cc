namespace CyroLia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class NorvavioForm : System.Windows.Forms.Form
    {
        #region Designer stuff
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NorvavioForm));
            this.topLeft = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.veryTopLeft = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.topMiddle = new System.Windows.Forms.Panel();
            this.pic = new System.Windows.Forms.PictureBox();
            this.topTop = new System.Windows.Forms.PictureBox();
            this.topRight = new System.Windows.Forms.Panel();
            this.veryTopRight = new System.Windows.Forms.PictureBox();
            this.closeButton = new System.Windows.Forms.PictureBox();
            this.maxButton = new System.Windows.Forms.PictureBox();
            this.minButton = new System.Windows.Forms.PictureBox();
            this.left = new System.Windows.Forms.Panel();
            this.leftBottom = new System.Windows.Forms.Panel();
            this.leftMiddle = new System.Windows.Forms.Panel();
            this.leftTop = new System.Windows.Forms.Panel();
            this.right = new System.Windows.Forms.Panel();
            this.rightTop = new System.Windows.Forms.Panel();
            this.rightBottom = new System.Windows.Forms.Panel();
            this.rightMiddle = new System.Windows.Forms.Panel();
            this.bottom = new System.Windows.Forms.Panel();
            this.bottomLeft = new System.Windows.Forms.Panel();
            this.bottomRight = new System.Windows.Forms.Panel();
            this.contMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minimizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maximizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.veryTopLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.topMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topTop)).BeginInit();
            this.topRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.veryTopRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minButton)).BeginInit();
            this.left.SuspendLayout();
            this.leftMiddle.SuspendLayout();
            this.right.SuspendLayout();
            this.bottom.SuspendLayout();
            this.contMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // topLeft
            // 
            this.topLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("topLeft.BackgroundImage")));
            this.topLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.topLeft.Controls.Add(this.pictureBox4);
            this.topLeft.Controls.Add(this.veryTopLeft);
            this.topLeft.Controls.Add(this.pictureBox1);
            this.topLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.topLeft.Location = new System.Drawing.Point(0, 0);
            this.topLeft.Name = "topLeft";
            this.topLeft.Size = new System.Drawing.Size(83, 21);
            this.topLeft.TabIndex = 0;
            this.topLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.top_MouseDown);
            this.topLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.top_MouseMove);
            this.topLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.top_MouseUp);
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.pictureBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox4.Location = new System.Drawing.Point(10, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(73, 2);
            this.pictureBox4.TabIndex = 5;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.topTop_MouseDown);
            this.pictureBox4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.topTop_MouseMove);
            this.pictureBox4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.topTop_MouseUp);
            // 
            // veryTopLeft
            // 
            this.veryTopLeft.BackColor = System.Drawing.Color.Transparent;
            this.veryTopLeft.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.veryTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.veryTopLeft.Location = new System.Drawing.Point(0, 0);
            this.veryTopLeft.Name = "veryTopLeft";
            this.veryTopLeft.Size = new System.Drawing.Size(10, 21);
            this.veryTopLeft.TabIndex = 5;
            this.veryTopLeft.TabStop = false;
            this.veryTopLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.veryTopLeft_MouseDown);
            this.veryTopLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.veryTopLeft_MouseMove);
            this.veryTopLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.veryTopLeft_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 17);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // topMiddle
            // 
            this.topMiddle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("topMiddle.BackgroundImage")));
            this.topMiddle.Controls.Add(this.pic);
            this.topMiddle.Controls.Add(this.topTop);
            this.topMiddle.Controls.Add(this.topRight);
            this.topMiddle.Controls.Add(this.topLeft);
            this.topMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.topMiddle.Location = new System.Drawing.Point(0, 0);
            this.topMiddle.Name = "topMiddle";
            this.topMiddle.Size = new System.Drawing.Size(800, 21);
            this.topMiddle.TabIndex = 1;
            this.topMiddle.DoubleClick += new System.EventHandler(this.topMiddle_DoubleClick);
            this.topMiddle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.top_MouseDown);
            this.topMiddle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.top_MouseMove);
            this.topMiddle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.top_MouseUp);
            // 
            // pic
            // 
            this.pic.BackColor = System.Drawing.Color.Transparent;
            this.pic.Enabled = false;
            this.pic.Location = new System.Drawing.Point(34, 3);
            this.pic.Name = "pic";
            this.pic.Size = new System.Drawing.Size(480, 19);
            this.pic.TabIndex = 3;
            this.pic.TabStop = false;
            // 
            // topTop
            // 
            this.topTop.BackColor = System.Drawing.Color.Transparent;
            this.topTop.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.topTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.topTop.Location = new System.Drawing.Point(83, 0);
            this.topTop.Name = "topTop";
            this.topTop.Size = new System.Drawing.Size(542, 4);
            this.topTop.TabIndex = 4;
            this.topTop.TabStop = false;
            this.topTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.topTop_MouseDown);
            this.topTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.topTop_MouseMove);
            this.topTop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.topTop_MouseUp);
            // 
            // topRight
            // 
            this.topRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("topRight.BackgroundImage")));
            this.topRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.topRight.Controls.Add(this.veryTopRight);
            this.topRight.Controls.Add(this.closeButton);
            this.topRight.Controls.Add(this.maxButton);
            this.topRight.Controls.Add(this.minButton);
            this.topRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.topRight.Location = new System.Drawing.Point(625, 0);
            this.topRight.Name = "topRight";
            this.topRight.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.topRight.Size = new System.Drawing.Size(175, 21);
            this.topRight.TabIndex = 2;
            this.topRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.top_MouseDown);
            this.topRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.top_MouseMove);
            this.topRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.top_MouseUp);
            // 
            // veryTopRight
            // 
            this.veryTopRight.BackColor = System.Drawing.Color.Transparent;
            this.veryTopRight.Cursor = System.Windows.Forms.Cursors.SizeNESW;
            this.veryTopRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.veryTopRight.Location = new System.Drawing.Point(165, 0);
            this.veryTopRight.Name = "veryTopRight";
            this.veryTopRight.Size = new System.Drawing.Size(10, 21);
            this.veryTopRight.TabIndex = 7;
            this.veryTopRight.TabStop = false;
            this.veryTopRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.veryTopRight_MouseDown);
            this.veryTopRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.veryTopRight_MouseMove);
            this.veryTopRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.veryTopRight_MouseUp);
            // 
            // closeButton
            // 
            this.closeButton.Image = ((System.Drawing.Image)(resources.GetObject("closeButton.Image")));
            this.closeButton.Location = new System.Drawing.Point(117, 0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(28, 15);
            this.closeButton.TabIndex = 6;
            this.closeButton.TabStop = false;
            this.closeButton.MouseLeave += new System.EventHandler(this.closeButton_MouseLeave);
            this.closeButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeButton_MouseDown);
            this.closeButton.MouseHover += new System.EventHandler(this.closeButton_MouseHover);
            this.closeButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.closeButton_MouseUp);
            // 
            // maxButton
            // 
            this.maxButton.Image = ((System.Drawing.Image)(resources.GetObject("maxButton.Image")));
            this.maxButton.Location = new System.Drawing.Point(86, 0);
            this.maxButton.Name = "maxButton";
            this.maxButton.Size = new System.Drawing.Size(31, 15);
            this.maxButton.TabIndex = 6;
            this.maxButton.TabStop = false;
            this.maxButton.MouseLeave += new System.EventHandler(this.maxButton_MouseLeave);
            this.maxButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.maxButton_MouseDown);
            this.maxButton.MouseHover += new System.EventHandler(this.maxButton_MouseHover);
            this.maxButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.maxButton_MouseUp);
            // 
            // minButton
            // 
            this.minButton.Image = ((System.Drawing.Image)(resources.GetObject("minButton.Image")));
            this.minButton.Location = new System.Drawing.Point(54, 0);
            this.minButton.Name = "minButton";
            this.minButton.Size = new System.Drawing.Size(32, 15);
            this.minButton.TabIndex = 0;
            this.minButton.TabStop = false;
            this.minButton.MouseLeave += new System.EventHandler(this.minButton_MouseLeave);
            this.minButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.minButton_MouseDown);
            this.minButton.MouseHover += new System.EventHandler(this.minButton_MouseHover);
            this.minButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.minButton_MouseUp);
            // 
            // left
            // 
            this.left.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("left.BackgroundImage")));
            this.left.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.left.Controls.Add(this.leftBottom);
            this.left.Controls.Add(this.leftMiddle);
            this.left.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.left.Dock = System.Windows.Forms.DockStyle.Left;
            this.left.Location = new System.Drawing.Point(0, 21);
            this.left.Name = "left";
            this.left.Size = new System.Drawing.Size(6, 445);
            this.left.TabIndex = 0;
            this.left.MouseDown += new System.Windows.Forms.MouseEventHandler(this.left_MouseDown);
            this.left.MouseMove += new System.Windows.Forms.MouseEventHandler(this.left_MouseMove);
            this.left.MouseUp += new System.Windows.Forms.MouseEventHandler(this.left_MouseUp);
            // 
            // leftBottom
            // 
            this.leftBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("leftBottom.BackgroundImage")));
            this.leftBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.leftBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.leftBottom.Enabled = false;
            this.leftBottom.Location = new System.Drawing.Point(0, 339);
            this.leftBottom.Name = "leftBottom";
            this.leftBottom.Size = new System.Drawing.Size(6, 106);
            this.leftBottom.TabIndex = 6;
            // 
            // leftMiddle
            // 
            this.leftMiddle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("leftMiddle.BackgroundImage")));
            this.leftMiddle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.leftMiddle.Controls.Add(this.leftTop);
            this.leftMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftMiddle.Enabled = false;
            this.leftMiddle.Location = new System.Drawing.Point(0, 0);
            this.leftMiddle.Name = "leftMiddle";
            this.leftMiddle.Size = new System.Drawing.Size(6, 445);
            this.leftMiddle.TabIndex = 0;
            // 
            // leftTop
            // 
            this.leftTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("leftTop.BackgroundImage")));
            this.leftTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.leftTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.leftTop.Enabled = false;
            this.leftTop.Location = new System.Drawing.Point(0, 0);
            this.leftTop.Name = "leftTop";
            this.leftTop.Size = new System.Drawing.Size(6, 38);
            this.leftTop.TabIndex = 6;
            // 
            // right
            // 
            this.right.Controls.Add(this.rightTop);
            this.right.Controls.Add(this.rightBottom);
            this.right.Controls.Add(this.rightMiddle);
            this.right.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.right.Dock = System.Windows.Forms.DockStyle.Right;
            this.right.Location = new System.Drawing.Point(794, 21);
            this.right.Name = "right";
            this.right.Size = new System.Drawing.Size(6, 445);
            this.right.TabIndex = 4;
            this.right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.right_MouseDown);
            this.right.MouseMove += new System.Windows.Forms.MouseEventHandler(this.right_MouseMove);
            this.right.MouseUp += new System.Windows.Forms.MouseEventHandler(this.right_MouseUp);
            // 
            // rightTop
            // 
            this.rightTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rightTop.BackgroundImage")));
            this.rightTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rightTop.Enabled = false;
            this.rightTop.Location = new System.Drawing.Point(0, 0);
            this.rightTop.Name = "rightTop";
            this.rightTop.Size = new System.Drawing.Size(6, 38);
            this.rightTop.TabIndex = 0;
            // 
            // rightBottom
            // 
            this.rightBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rightBottom.BackgroundImage")));
            this.rightBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rightBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rightBottom.Enabled = false;
            this.rightBottom.Location = new System.Drawing.Point(0, 339);
            this.rightBottom.Name = "rightBottom";
            this.rightBottom.Size = new System.Drawing.Size(6, 106);
            this.rightBottom.TabIndex = 5;
            // 
            // rightMiddle
            // 
            this.rightMiddle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rightMiddle.BackgroundImage")));
            this.rightMiddle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.rightMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightMiddle.Enabled = false;
            this.rightMiddle.Location = new System.Drawing.Point(0, 0);
            this.rightMiddle.Name = "rightMiddle";
            this.rightMiddle.Size = new System.Drawing.Size(6, 445);
            this.rightMiddle.TabIndex = 1;
            // 
            // bottom
            // 
            this.bottom.BackColor = System.Drawing.Color.Transparent;
            this.bottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bottom.BackgroundImage")));
            this.bottom.Controls.Add(this.bottomLeft);
            this.bottom.Controls.Add(this.bottomRight);
            this.bottom.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bottom.Location = new System.Drawing.Point(0, 466);
            this.bottom.Name = "bottom";
            this.bottom.Size = new System.Drawing.Size(800, 4);
            this.bottom.TabIndex = 5;
            this.bottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bottom_MouseDown);
            this.bottom.MouseMove += new System.Windows.Forms.MouseEventHandler(this.bottom_MouseMove);
            this.bottom.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bottom_MouseUp);
            // 
            // bottomLeft
            // 
            this.bottomLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bottomLeft.BackgroundImage")));
            this.bottomLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bottomLeft.Cursor = System.Windows.Forms.Cursors.SizeNESW;
            this.bottomLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.bottomLeft.Location = new System.Drawing.Point(0, 0);
            this.bottomLeft.Name = "bottomLeft";
            this.bottomLeft.Size = new System.Drawing.Size(10, 4);
            this.bottomLeft.TabIndex = 1;
            this.bottomLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bottomLeft_MouseDown);
            this.bottomLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.bottomLeft_MouseMove);
            this.bottomLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bottomLeft_MouseUp);
            // 
            // bottomRight
            // 
            this.bottomRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bottomRight.BackgroundImage")));
            this.bottomRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bottomRight.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.bottomRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.bottomRight.Location = new System.Drawing.Point(787, 0);
            this.bottomRight.Name = "bottomRight";
            this.bottomRight.Size = new System.Drawing.Size(13, 4);
            this.bottomRight.TabIndex = 0;
            this.bottomRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bottomRight_MouseDown);
            this.bottomRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.bottomRight_MouseMove);
            this.bottomRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bottomRight_MouseUp);
            // 
            // contMenu
            // 
            this.contMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreToolStripMenuItem,
            this.minimizeToolStripMenuItem,
            this.maximizeToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.contMenu.Name = "contMenu";
            this.contMenu.Size = new System.Drawing.Size(129, 92);
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("restoreToolStripMenuItem.Image")));
            this.restoreToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.restoreToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.restoreToolStripMenuItem.Text = "Restore";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // minimizeToolStripMenuItem
            // 
            this.minimizeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("minimizeToolStripMenuItem.Image")));
            this.minimizeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.minimizeToolStripMenuItem.Name = "minimizeToolStripMenuItem";
            this.minimizeToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.minimizeToolStripMenuItem.Text = "Minimize";
            this.minimizeToolStripMenuItem.Click += new System.EventHandler(this.minimizeToolStripMenuItem_Click);
            // 
            // maximizeToolStripMenuItem
            // 
            this.maximizeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("maximizeToolStripMenuItem.Image")));
            this.maximizeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.maximizeToolStripMenuItem.Name = "maximizeToolStripMenuItem";
            this.maximizeToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.maximizeToolStripMenuItem.Text = "Maximize";
            this.maximizeToolStripMenuItem.Click += new System.EventHandler(this.maximizeToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("closeToolStripMenuItem.Image")));
            this.closeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // NorvavioForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.ClientSize = new System.Drawing.Size(800, 470);
            this.Controls.Add(this.left);
            this.Controls.Add(this.right);
            this.Controls.Add(this.topMiddle);
            this.Controls.Add(this.bottom);
            this.DoubleBuffered = false;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Silver;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NorvavioForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Norvavio";
            this.Resize += new System.EventHandler(this.NorvavioForm_Resize);
            this.TextChanged += new System.EventHandler(this.NorvavioForm_TextChanged);
            this.topLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.veryTopLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.topMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topTop)).EndInit();
            this.topRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.veryTopRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minButton)).EndInit();
            this.left.ResumeLayout(false);
            this.leftMiddle.ResumeLayout(false);
            this.right.ResumeLayout(false);
            this.bottom.ResumeLayout(false);
            this.contMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
