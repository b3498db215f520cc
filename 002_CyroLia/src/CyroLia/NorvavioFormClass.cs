/*
 * Gives a borderless form a hand-drawn frame made of the panels and picture boxes built in
 * InitializeComponent, and lets the user move and resize it by dragging them. Every edge, corner
 * and title-bar handler shares mSizing and mMousePos: MouseDown records whether the left button
 * went down and where, MouseMove changes Size and/or Location by how far the pointer has moved
 * since then, and MouseUp ends the drag. The caption buttons swap images on press, hover and
 * leave, and act on mouse up. The title text is drawn into a bitmap shown in pic, and CreateParams
 * replaces the window and class styles.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace CyroLia
{
public partial class NorvavioForm : Form
{
    #region Attributes
    private const int CS_DROPSHADOW = 131072;       //   From Winuser.h

    /// <summary>
    /// These values are OR-ed together in the CreateParams override to build the window style.
    /// </summary>
    private const int WS_CLIPCHILDREN = 33554432;   //   From Winuser.h
    private const int WS_MINIMIZEBOX = 131072;      //   From Winuser.h
    private const int WS_MAXIMIZEBOX = 65536;       //   From Winuser.h
    private const int WS_SYSMENU = 524288;          //   From Winuser.h

    private const int CS_DBLCLKS = 8; //  Winuser.h
    private const int WMTaskbarRClick = 787;
    private System.ComponentModel.IContainer components;

    private Panel topLeft;
    private Panel topRight;
    private Panel topMiddle;

    private Panel left;
    private Panel right;
    private Panel rightMiddle;
    private Panel rightTop;
    private Panel rightBottom;

    private Panel bottom;
    private Panel leftMiddle;
    private Panel leftBottom;
    private Panel leftTop;
    private Panel bottomLeft;
    private Panel bottomRight;

    private PictureBox minButton;
    private PictureBox closeButton;
    private PictureBox maxButton;

    private PictureBox pic;

    private PictureBox pictureBox1;
    private PictureBox topTop;
    private PictureBox pictureBox4;
    private PictureBox veryTopLeft;
    private PictureBox veryTopRight;

    private ContextMenuStrip contMenu;
    private ToolStripMenuItem closeToolStripMenuItem;
    private ToolStripMenuItem restoreToolStripMenuItem;
    private ToolStripMenuItem minimizeToolStripMenuItem;
    private ToolStripMenuItem maximizeToolStripMenuItem;


    /// <summary>
    /// Holds whatever the CreateParams getter last returned; each read overwrites it.
    /// </summary>
    private CreateParams cp;
    private CreateParams cp2;
    public bool dropON;


    #endregion
    bool first = true;
    /// <summary>
    /// InitializeComponent assigns Text and ClientSize before it attaches the TextChanged and
    /// Resize handlers, so neither handler runs during construction.
    /// </summary>
    public NorvavioForm()
    {
        this.InitializeComponent();
    }
    #region Size And Move
    // size and move
    private bool mSizing;
    // position of mouse
    private Point mMousePos;

    private void right_MouseDown(object sender, MouseEventArgs e)
    {
        mSizing = e.Button == MouseButtons.Left;
        mMousePos = e.Location;
    }

    /// <summary>
    /// The right panel is docked right, so after the form widens by dx it sits under the pointer
    /// again. Example: grab at X=3, move to X=8: the form grows by 5 and mMousePos.X stays 3,
    /// because e.Location minus add gives back the original X.
    /// </summary>
    private void right_MouseMove(object sender, MouseEventArgs e)
    {
        if (mSizing)
        {
            Size add = new Size(e.Location.X - mMousePos.X, 0);
            this.Size += add;
            mMousePos = e.Location - add;
        }
    }
    private void right_MouseUp(object sender, MouseEventArgs e)
    {
        mSizing = false;
    }
    private void left_MouseDown(object sender, MouseEventArgs e)
    {
        mSizing = e.Button == MouseButtons.Left;
        mMousePos = e.Location;
    }
    /// <summary>
    /// The left panel moves with the form, so the grab point stays fixed in its coordinates.
    /// Example: dragging 4 px to the left gives a delta of -4, so the width grows by 4 and
    /// Location.X drops by 4, keeping the right edge in place.
    /// </summary>
    private void left_MouseMove(object sender, MouseEventArgs e)
    {
        if (mSizing)
        {
            Size sub = new Size(e.Location.X - mMousePos.X, 0);
            this.Size -= sub;
            Point move = new Point(Location.X + e.Location.X - mMousePos.X, Location.Y);
            this.Location = move;

        }
    }
    private void left_MouseUp(object sender, MouseEventArgs e)
    {
        mSizing = false;
    }
    private void top_MouseDown(object sender, MouseEventArgs e)
    {
        mSizing = e.Button == MouseButtons.Left;
        mMousePos = e.Location;
    }
    /// <summary>
    /// Dragging any title-bar panel moves the whole form by the pointer delta; the size is
    /// unchanged.
    /// </summary>
    private void top_MouseMove(object sender, MouseEventArgs e)
    {
        if (mSizing)
        {
            Point move = new Point(Location.X + e.Location.X - mMousePos.X, Location.Y + e.Location.Y - mMousePos.Y);
            this.Location = move;
        }
    }
    private void top_MouseUp(object sender, MouseEventArgs e)
    {
        mSizing = false;
    }
    private void bottomRight_MouseDown(object sender, MouseEventArgs e)
    {
        mSizing = e.Button == MouseButtons.Left;
        mMousePos = e.Location;
    }

    /// <summary>
    /// Grows the width and height by the pointer delta; mMousePos is reset to the original grab
    /// point, because the corner moves with the new size.
    /// </summary>
    private void bottomRight_MouseMove(object sender, MouseEventArgs e)
    {
        if (mSizing)
        {
            Size add = new Size(e.Location.X - mMousePos.X, e.Location.Y - mMousePos.Y);
            this.Size += add;
            mMousePos = e.Location - add;
        }
    }
    private void bottomRight_MouseUp(object sender, MouseEventArgs e)
    {
        mSizing = false;
    }
    private void bottomLeft_MouseDown(object sender, MouseEventArgs e)
    {
        mSizing = e.Button == MouseButtons.Left;
        mMousePos = e.Location;
    }
    /// <summary>
    /// The Y part is negated before the subtraction, so dragging down by dy adds dy to the height,
    /// while the X part shrinks the width and moves the left edge by the same amount.
    /// </summary>
    private void bottomLeft_MouseMove(object sender, MouseEventArgs e)
    {
        if (mSizing)
        {
            Size sub = new Size(e.Location.X - mMousePos.X, 0 - e.Location.Y + mMousePos.Y);
            this.Size -= sub;
            Point move = new Point(Location.X + e.Location.X - mMousePos.X, Location.Y);
            this.Location = move;
        }
    }
    private void bottomLeft_MouseUp(object sender, MouseEventArgs e)
    {
        mSizing = false;
    }
    private void veryTopLeft_MouseDown(object sender, MouseEventArgs e)
    {
        mSizing = e.Button == MouseButtons.Left;
        mMousePos = e.Location;
    }
    /// <summary>
    /// Moving the top-left corner by (dx, dy) shrinks the size by that amount and shifts Location
    /// by the same amount, so the bottom-right corner stays put.
    /// </summary>
    private void veryTopLeft_MouseMove(object sender, MouseEventArgs e)
    {
        if (mSizing)
        {
            Size sub = new Size(e.Location.X - mMousePos.X, e.Location.Y - mMousePos.Y);
            this.Size -= sub;
            Point move = new Point(Location.X + e.Location.X - mMousePos.X, Location.Y + e.Location.Y - mMousePos.Y);
            this.Location = move;
        }
    }
    private void veryTopLeft_MouseUp(object sender, MouseEventArgs e)
    {
        mSizing = false;
    }
    private void topTop_MouseDown(object sender, MouseEventArgs e)
    {
        mSizing = e.Button == MouseButtons.Left;
        mMousePos = e.Location;
    }

    /// <summary>
    /// Dragging the top strip up by 5 (dy = -5) adds 5 to the height and moves the form up by 5, so
    /// the bottom edge stays in place.
    /// </summary>
    private void topTop_MouseMove(object sender, MouseEventArgs e)
    {
        if (mSizing)
        {
            Size sub = new Size(0, e.Location.Y - mMousePos.Y);
            this.Size -= sub;
            Point move = new Point(Location.X, Location.Y + e.Location.Y - mMousePos.Y);
            this.Location = move;
        }
    }

    private void veryTopRight_MouseDown(object sender, MouseEventArgs e)
    {
        mSizing = e.Button == MouseButtons.Left;
        mMousePos = e.Location;
    }

    /// <summary>
    /// The X part is negated, so dragging right widens the form without moving it, while the Y part
    /// works as on the top strip.
    /// </summary>
    private void veryTopRight_MouseMove(object sender, MouseEventArgs e)
    {
        if (mSizing)
        {
            Size sub = new Size(0 - e.Location.X + mMousePos.X, e.Location.Y - mMousePos.Y);
            this.Size -= sub;
            Point move = new Point(Location.X, Location.Y + e.Location.Y - mMousePos.Y);
            this.Location = move;
        }
    }
    private void veryTopRight_MouseUp(object sender, MouseEventArgs e)
    {
        mSizing = false;
    }
    private void topTop_MouseUp(object sender, MouseEventArgs e)
    {
        mSizing = false;
    }
    private void bottom_MouseDown(object sender, MouseEventArgs e)
    {
        mSizing = e.Button == MouseButtons.Left;
        mMousePos = e.Location;
    }

    /// <summary>
    /// Only the height changes; dragging down by dy adds dy to it, and Location stays fixed.
    /// </summary>
    private void bottom_MouseMove(object sender, MouseEventArgs e)
    {
        if (mSizing)
        {
            Size sub = new Size(0, 0 - e.Location.Y + mMousePos.Y);
            this.Size -= sub;
        }
    }
    private void bottom_MouseUp(object sender, MouseEventArgs e)
    {
        mSizing = false;

    }
    /// <summary>
    /// Each caption button uses three images: pressed on MouseDown, hover on MouseHover and the
    /// normal one on MouseLeave.
    /// </summary>
    private void closeButton_MouseDown(object sender, MouseEventArgs e)
    {
        closeButton.Image = Properties.Resources.close_pressed;

    }

    private void closeButton_MouseHover(object sender, EventArgs e)
    {
        closeButton.Image = Properties.Resources.close_hover;
    }

    private void closeButton_MouseLeave(object sender, EventArgs e)
    {
        closeButton.Image = Properties.Resources.close1;
    }

    private void maxButton_MouseDown(object sender, MouseEventArgs e)
    {
        maxButton.Image = Properties.Resources.max_pressed;
    }

    private void maxButton_MouseHover(object sender, EventArgs e)
    {
        maxButton.Image = Properties.Resources.max_hover;
    }

    private void maxButton_MouseLeave(object sender, EventArgs e)
    {
        maxButton.Image = Properties.Resources.max;
    }

    private void minButton_MouseDown(object sender, MouseEventArgs e)
    {
        minButton.Image = Properties.Resources.min_pressed;
    }

    private void minButton_MouseHover(object sender, EventArgs e)
    {
        minButton.Image = Properties.Resources.min_hover;
    }

    private void minButton_MouseLeave(object sender, EventArgs e)
    {
        minButton.Image = Properties.Resources.min;
    }
    /// <summary>
    /// Resets the normal image after minimizing, since the pressed image set on MouseDown would
    /// otherwise remain.
    /// </summary>
    private void minButton_MouseUp(object sender, MouseEventArgs e)
    {
        WindowState = FormWindowState.Minimized;
        minButton.Image = Properties.Resources.min;
    }
    /// <summary>
    /// Toggles between Maximized and Normal; a minimized state cannot reach here through the
    /// button.
    /// </summary>
    private void maxButton_MouseUp(object sender, MouseEventArgs e)
    {
        if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
        {
            WindowState = FormWindowState.Normal;
        }
        else
        {
            // Sets MaximizedBounds to SystemInformation.WorkingArea, the primary screen's working
            // area, so that with no border the maximized form stays inside that area.
            this.MaximizedBounds = System.Windows.Forms.SystemInformation.WorkingArea;
            WindowState = FormWindowState.Maximized;
        }
        maxButton.Image = Properties.Resources.max;
    }
    private void closeButton_MouseUp(object sender, MouseEventArgs e)
    {
        Close();
    }
    #endregion
    /// <summary>
    /// Redraws the title only for non-empty text and a positive pic width; for empty text the
    /// previous bitmap stays. Any exception is swallowed, leaving whatever image pic already had.
    /// </summary>
    private void NorvavioForm_TextChanged(object sender, EventArgs e)
    {
        string text = Text;
        if (!string.IsNullOrEmpty(text))
        {
            if (pic.Width > 0)
            {
                try
            {
                using (StringFormat sf = new StringFormat())
                {
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                    sf.LineAlignment = StringAlignment.Center;
                    Rectangle r = new Rectangle(2, 3, pic.Width, 16);
                    // The bitmap is as wide as pic at the time of drawing; a later resize does not
                    // redraw it until Text changes again.
                    Bitmap bmp = new Bitmap(pic.Width, 16);
                    // The old image is disposed only after pic has been given the new one, so pic
                    // never holds a disposed image.
                    Image previous = pic.Image;
                    pic.Image = bmp;
                    if (previous != null)
                        previous.Dispose();
                    Graphics g = Graphics.FromImage(pic.Image);
                    Font font = new Font("Arial Black", 8);
                    // The black copy is drawn one pixel right and down, and the light gray copy is
                    // drawn over it, giving a shadowed title.
                    Rectangle r2 = r;
                    r2.Offset(1, 1);

                    using (Brush drawBrush = new SolidBrush(Color.Black))
                    {
                        g.DrawString(text, font, drawBrush, r2, sf);
                    }
                    using (Brush drawBrush = new SolidBrush(Color.LightGray))
                    {
                        g.DrawString(text, font, drawBrush, r, sf);
                    }
                    g.Dispose();
                    font.Dispose();
                }
                }
                catch
                {
                }
            }
        }
    }
    /// <summary>
    /// The window style is replaced rather than OR-ed with the base style, so only WS_SYSMENU,
    /// WS_MINIMIZEBOX and WS_CLIPCHILDREN remain. The class style is reduced to CS_DBLCLKS, which
    /// lets the window receive double-click messages.
    /// </summary>
    protected override System.Windows.Forms.CreateParams CreateParams
    {
        get
        {
            cp = base.CreateParams;
            cp.Style = WS_SYSMENU | WS_MINIMIZEBOX | WS_CLIPCHILDREN;
            cp.ClassStyle = CS_DBLCLKS;
            first = false;
            return cp;

        }
    }

    /// <summary>
    /// Returns True if the drop-shadow fetaure is supported by the operating system (Windows XP or above).
    /// </summary>
    public static bool DropShadowSupported
    {
        get { return IsWindowsXPOrAbove; }
    }


    /// <summary>
    /// Returns True if the operating system is Windows XP or above.
    /// </summary>
    public static bool IsWindowsXPOrAbove
    {
        get
        {
            OperatingSystem os = Environment.OSVersion;
            // Version.CompareTo compares major and then minor numbers, so 5.0 gives false while
            // 5.1 and 6.1 give true; any platform other than Win32NT gives false.
            bool WindowsXPOrAbove = (os.Platform == PlatformID.Win32NT) && (os.Version.CompareTo(new Version(5, 1, 0, 0)) >= 0);
            return WindowsXPOrAbove;
        }
    }

    #region Top Middle
    /// <summary>
    /// Only the Normal state maximizes; Maximized or Minimized both return to Normal. The same
    /// panel also starts a move on MouseDown, so the first click of a double-click begins a drag.
    /// </summary>
    private void topMiddle_DoubleClick(object sender, EventArgs e)
    {
        if (WindowState == System.Windows.Forms.FormWindowState.Normal)
        {
            this.MaximizedBounds = System.Windows.Forms.SystemInformation.WorkingArea;
            WindowState = FormWindowState.Maximized;
        }
        else
        {
            WindowState = FormWindowState.Normal;
        }
    }
    #endregion

    /// <summary>
    /// These menu handlers perform the same state changes as the caption buttons, without any image
    /// swapping.
    /// </summary>
    private void minimizeToolStripMenuItem_Click(object sender, EventArgs e)
    {
        WindowState = FormWindowState.Minimized;
    }

    private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
    {
        WindowState = FormWindowState.Normal;
    }

    private void maximizeToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.MaximizedBounds = System.Windows.Forms.SystemInformation.WorkingArea;
        WindowState = FormWindowState.Maximized;
    }

    private void closeToolStripMenuItem_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Sets pic's width to the x position where topRight starts; at the designer width of 800 that
    /// is 625 (800 − 175).
    /// </summary>
    private void NorvavioForm_Resize(object sender, EventArgs e)
    {
        this.pic.Width = topRight.Left; ;
    }
}
}
