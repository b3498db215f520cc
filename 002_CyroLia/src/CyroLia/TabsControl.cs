using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyroLia
{
    /// <summary>
    /// The skinned title bar: four tabs, the minimize, maximize, fullscreen and close buttons, the
    /// window title and a menu strip. Skin rects are in skin coordinates; tabs, tab texts and the
    /// menu strip keep their distance from the background's left edge, the title and the window
    /// buttons from its right edge, and the menu strip takes up any width added or removed.
    /// </summary>
    public partial class TabsControl : UserControl
    {
        /// <summary>
        /// ACTIVE is the selected tab and, in maxState, the maximized window. Both are drawn with
        /// the pressed image. STANDARD, HOVER and PRESSED are also the image index of each button.
        /// </summary>
        public enum ButtonState
        {
            STANDARD,
            HOVER,
            PRESSED,
            ACTIVE
        }

        // Button indexes: 0-3 the tabs, then these. Menu entries are hit as 8 + their index.
        private const int MINIMIZE = 4;
        private const int MAXIMIZE = 5;
        private const int BUTTONS = 8;
        private static readonly string[] menuEntries = { "Play", "Controls", "Video", "Audio", "Subtitles", "Chapters", "Visualization", "Equalizer", "Settings", "Help" };

        #region Images and positions
        private Image backImage = new Bitmap(1, 1);
        private Rectangle backRect;
        private Image[,] images = new Image[BUTTONS, 3];
        private Rectangle[,] rects = new Rectangle[BUTTONS, 3];
        private TextureBrush textBrush;
        public Rectangle tabTextRect1;
        public Rectangle tabTextRect2;
        public Rectangle tabTextRect3;
        public Rectangle tabTextRect4;
        public Rectangle menuStripRect;
        public Rectangle titleBarRect;
        #endregion

        /// <summary>
        /// States of the four tabs, minimize, maximize, fullscreen and close, in that order.
        /// </summary>
        public ButtonState[] states = new ButtonState[BUTTONS];
        private string[] tabTexts = { "", "", "", "" };
        private string titleText = "";
        private StringFormat centered = new StringFormat();
        private StringFormat titleFormat = new StringFormat();
        private int pressed = -1;
        private ButtonState pressedFrom;
        private int menuHover = -1;
        private Point menuPoint;

        #region Events
        public event Tab1EventDelegate Tab1Event;
        public event Tab2EventDelegate Tab2Event;
        public event Tab3EventDelegate Tab3Event;
        public event Tab4EventDelegate Tab4Event;
        public event MinimizedEventDelegate MinimizedEvent;
        public event MaximizedEventDelegate MaximizedEvent;
        public event FullscreenEventDelegate FullscreenEvent;
        public event CloseEventDelegate CloseEvent;
        public event MenuPlayEventDelegate MenuPlayEvent;
        public event MenuControlsEventDelegate MenuControlsEvent;
        public event MenuVideoEventDelegate MenuVideoEvent;
        public event MenuAudioEventDelegate MenuAudioEvent;
        public event MenuSubtitlesEventDelegate MenuSubtitlesEvent;
        public event MenuChaptersEventDelegate MenuChaptersEvent;
        public event MenuVisualizationEventDelegate MenuVisualizationEvent;
        public event MenuEqualizerEventDelegate MenuEqualizerEvent;
        public event MenuSettingsEventDelegate MenuSettingsEvent;
        public event MenuHelpEventDelegate MenuHelpEvent;
        public event TopEventDelegate TopEvent;
        #endregion

        public TabsControl()
        {
            InitializeComponent();
            // Opaque with user paint: OnPaint covers the whole client area with the back image.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            centered.Alignment = StringAlignment.Center;
            centered.LineAlignment = StringAlignment.Center;
            titleFormat.Trimming = StringTrimming.EllipsisCharacter;
            titleFormat.FormatFlags = StringFormatFlags.NoWrap;
            titleFormat.LineAlignment = StringAlignment.Center;
            // The player's tab is shown at start.
            setActiveTab(1);
        }

        #region Skin
        public void setBackground(Bitmap bitmap, Rectangle rectangle)
        {
            backImage = bitmap;
            backRect = rectangle;
        }
        private void setButton(int button, ButtonState state, Bitmap bitmap, Rectangle rectangle)
        {
            images[button, (int)state] = bitmap;
            rects[button, (int)state] = rectangle;
        }
        public void setTab1Standard(Bitmap bitmap, Rectangle rectangle) { setButton(0, ButtonState.STANDARD, bitmap, rectangle); }
        public void setTab2Standard(Bitmap bitmap, Rectangle rectangle) { setButton(1, ButtonState.STANDARD, bitmap, rectangle); }
        public void setTab3Standard(Bitmap bitmap, Rectangle rectangle) { setButton(2, ButtonState.STANDARD, bitmap, rectangle); }
        public void setTab4Standard(Bitmap bitmap, Rectangle rectangle) { setButton(3, ButtonState.STANDARD, bitmap, rectangle); }
        public void setMinimizeStandard(Bitmap bitmap, Rectangle rectangle) { setButton(MINIMIZE, ButtonState.STANDARD, bitmap, rectangle); }
        public void setMaximizeStandard(Bitmap bitmap, Rectangle rectangle) { setButton(MAXIMIZE, ButtonState.STANDARD, bitmap, rectangle); }
        public void setFullscreenStandard(Bitmap bitmap, Rectangle rectangle) { setButton(6, ButtonState.STANDARD, bitmap, rectangle); }
        public void setCloseStandard(Bitmap bitmap, Rectangle rectangle) { setButton(7, ButtonState.STANDARD, bitmap, rectangle); }
        public void setTab1Hover(Bitmap bitmap, Rectangle rectangle) { setButton(0, ButtonState.HOVER, bitmap, rectangle); }
        public void setTab2Hover(Bitmap bitmap, Rectangle rectangle) { setButton(1, ButtonState.HOVER, bitmap, rectangle); }
        public void setTab3Hover(Bitmap bitmap, Rectangle rectangle) { setButton(2, ButtonState.HOVER, bitmap, rectangle); }
        public void setTab4Hover(Bitmap bitmap, Rectangle rectangle) { setButton(3, ButtonState.HOVER, bitmap, rectangle); }
        public void setMinimizeHover(Bitmap bitmap, Rectangle rectangle) { setButton(MINIMIZE, ButtonState.HOVER, bitmap, rectangle); }
        public void setMaximizeHover(Bitmap bitmap, Rectangle rectangle) { setButton(MAXIMIZE, ButtonState.HOVER, bitmap, rectangle); }
        public void setFullscreenHover(Bitmap bitmap, Rectangle rectangle) { setButton(6, ButtonState.HOVER, bitmap, rectangle); }
        public void setCloseHover(Bitmap bitmap, Rectangle rectangle) { setButton(7, ButtonState.HOVER, bitmap, rectangle); }
        public void setTab1Pressed(Bitmap bitmap, Rectangle rectangle) { setButton(0, ButtonState.PRESSED, bitmap, rectangle); }
        public void setTab2Pressed(Bitmap bitmap, Rectangle rectangle) { setButton(1, ButtonState.PRESSED, bitmap, rectangle); }
        public void setTab3Pressed(Bitmap bitmap, Rectangle rectangle) { setButton(2, ButtonState.PRESSED, bitmap, rectangle); }
        public void setTab4Pressed(Bitmap bitmap, Rectangle rectangle) { setButton(3, ButtonState.PRESSED, bitmap, rectangle); }
        public void setMinimizePressed(Bitmap bitmap, Rectangle rectangle) { setButton(MINIMIZE, ButtonState.PRESSED, bitmap, rectangle); }
        public void setMaximizePressed(Bitmap bitmap, Rectangle rectangle) { setButton(MAXIMIZE, ButtonState.PRESSED, bitmap, rectangle); }
        public void setFullscreenPressed(Bitmap bitmap, Rectangle rectangle) { setButton(6, ButtonState.PRESSED, bitmap, rectangle); }
        public void setClosePressed(Bitmap bitmap, Rectangle rectangle) { setButton(7, ButtonState.PRESSED, bitmap, rectangle); }

        /// <summary>
        /// The picture that fills the tab texts, laid from each text rect's corner.
        /// </summary>
        public void setBrushes(Bitmap bitmap)
        {
            textBrush = new TextureBrush(bitmap);
        }
        #endregion

        #region Publics
        /// <summary>
        /// The window title drawn in titleBarRect.
        /// </summary>
        public string titleBarText
        {
            get { return titleText; }
            set { titleText = value; this.Invalidate(); }
        }

        /// <summary>
        /// The texts of tabs 1 to 4, from the form.
        /// </summary>
        public void setTabTexts(string tab1, string tab2, string tab3, string tab4)
        {
            tabTexts = new string[] { tab1, tab2, tab3, tab4 };
            this.Invalidate();
        }

        /// <summary>
        /// Shows tab (1 to 4) as the selected one and the others as not selected.
        /// </summary>
        public void setActiveTab(int tab)
        {
            for (int i = 0; i < 4; i++)
            {
                states[i] = i == tab - 1 ? ButtonState.ACTIVE : ButtonState.STANDARD;
            }
            this.Invalidate();
        }

        /// <summary>
        /// ACTIVE while the window is maximized. A click on maximize flips it before MaximizedEvent.
        /// </summary>
        public ButtonState maxState
        {
            get { return states[MAXIMIZE]; }
            set { states[MAXIMIZE] = value; this.Invalidate(); }
        }

        /// <summary>
        /// The bottom left corner of the last clicked menu entry, in this control's coordinates:
        /// where the form shows that entry's context menu.
        /// </summary>
        public Point menuLocation
        {
            get { return menuPoint; }
        }
        #endregion

        #region Layout
        private Rectangle place(Rectangle r, bool rightAnchored)
        {
            int x = rightAnchored ? this.Width - (backRect.X + backRect.Width) + r.X : r.X - backRect.X;
            return new Rectangle(x, r.Y - backRect.Y, r.Width, r.Height);
        }
        private Rectangle stretch(Rectangle r)
        {
            Rectangle p = place(r, false);
            p.Width = Math.Max(0, p.Width + this.Width - backRect.Width);
            return p;
        }
        private Rectangle buttonRect(int button, int state)
        {
            return place(rects[button, state], button >= MINIMIZE);
        }
        /// <summary>
        /// How much the menu texts shrink so that all entries fit in the strip: 1 when they fit.
        /// </summary>
        private float menuScale()
        {
            int total = 0;
            foreach (string entry in menuEntries)
            {
                total += TextRenderer.MeasureText(entry, this.Font).Width;
            }
            return Math.Min(1f, (float)stretch(menuStripRect).Width / total);
        }
        /// <summary>
        /// The menu entries side by side from the strip's left end, each as wide as its text.
        /// </summary>
        private Rectangle[] menuRects()
        {
            Rectangle[] result = new Rectangle[menuEntries.Length];
            Rectangle r = stretch(menuStripRect);
            float scale = menuScale();
            for (int i = 0; i < menuEntries.Length; i++)
            {
                r.Width = (int)(TextRenderer.MeasureText(menuEntries[i], this.Font).Width * scale);
                result[i] = r;
                r.X += r.Width;
            }
            return result;
        }
        /// <summary>
        /// The button under p, BUTTONS + the index of the menu entry under it, or -1 for the bare
        /// bar.
        /// </summary>
        private int hitTest(Point p)
        {
            for (int i = 0; i < BUTTONS; i++)
            {
                if (buttonRect(i, 0).Contains(p))
                {
                    return i;
                }
            }
            Rectangle[] entries = menuRects();
            for (int i = 0; i < entries.Length; i++)
            {
                if (entries[i].Contains(p))
                {
                    return BUTTONS + i;
                }
            }
            return -1;
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.DrawImage(backImage, 0, 0, this.Width + 1, this.Height);
            for (int i = 0; i < BUTTONS; i++)
            {
                int s = states[i] == ButtonState.ACTIVE ? (int)ButtonState.PRESSED : (int)states[i];
                if (images[i, s] != null)
                {
                    g.DrawImage(images[i, s], buttonRect(i, s));
                }
            }
            Rectangle[] textRects = { tabTextRect1, tabTextRect2, tabTextRect3, tabTextRect4 };
            for (int i = 0; i < 4; i++)
            {
                Rectangle r = place(textRects[i], false);
                Brush brush = Brushes.White;
                if (textBrush != null)
                {
                    textBrush.ResetTransform();
                    textBrush.TranslateTransform(r.X, r.Y);
                    brush = textBrush;
                }
                g.DrawString(tabTexts[i], this.Font, brush, r, centered);
            }
            g.DrawString(titleText, this.Font, Brushes.LightGray, place(titleBarRect, true), titleFormat);
            Rectangle[] entries = menuRects();
            using (Font menuFont = new Font(this.Font.FontFamily, Math.Max(1f, this.Font.Size * menuScale())))
            {
                for (int i = 0; i < entries.Length; i++)
                {
                    g.DrawString(menuEntries[i], menuFont, i == menuHover ? Brushes.White : Brushes.Silver, entries[i], centered);
                }
            }
        }

        #region Mouse
        /// <summary>
        /// Hover looks follow the pointer. PRESSED and ACTIVE stay as they are.
        /// </summary>
        private void updateStates(Point p)
        {
            int hit = hitTest(p);
            for (int i = 0; i < BUTTONS; i++)
            {
                if (states[i] == ButtonState.HOVER && i != hit)
                {
                    states[i] = ButtonState.STANDARD;
                }
                else if (states[i] == ButtonState.STANDARD && i == hit)
                {
                    states[i] = ButtonState.HOVER;
                }
            }
            menuHover = hit >= BUTTONS ? hit - BUTTONS : -1;
            this.Invalidate();
        }

        private void TabsControl_MouseMove(object sender, MouseEventArgs e)
        {
            updateStates(e.Location);
        }

        private void TabsControl_MouseLeave(object sender, EventArgs e)
        {
            updateStates(new Point(-1, -1));
        }

        /// <summary>
        /// A left press on a button or menu entry only marks it; the bare bar raises TopEvent at
        /// once so the form can start moving the window.
        /// </summary>
        private void TabsControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            pressed = hitTest(e.Location);
            if (pressed >= 0 && pressed < BUTTONS)
            {
                pressedFrom = states[pressed];
                states[pressed] = ButtonState.PRESSED;
                this.Invalidate();
            }
            else if (pressed < 0 && TopEvent != null)
            {
                TopEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// The pressed button or entry fires only when released over it. A pressed button gets
        /// back its look from before the press; a clicked tab becomes the active one and a
        /// clicked maximize flips maxState.
        /// </summary>
        private void TabsControl_MouseUp(object sender, MouseEventArgs e)
        {
            int button = pressed;
            pressed = -1;
            if (button < 0)
            {
                return;
            }
            bool click = hitTest(e.Location) == button;
            if (button < BUTTONS)
            {
                states[button] = pressedFrom == ButtonState.ACTIVE ? ButtonState.ACTIVE : ButtonState.STANDARD;
                if (click && button < MINIMIZE)
                {
                    setActiveTab(button + 1);
                }
                else if (click && button == MAXIMIZE)
                {
                    maxState = pressedFrom == ButtonState.ACTIVE ? ButtonState.STANDARD : ButtonState.ACTIVE;
                }
                updateStates(e.Location);
            }
            else if (click)
            {
                Rectangle entry = menuRects()[button - BUTTONS];
                menuPoint = new Point(entry.X, entry.Bottom);
            }
            if (click)
            {
                raise(button);
            }
        }

        private void raise(int button)
        {
            EventArgs e = new EventArgs();
            switch (button)
            {
                case 0: if (Tab1Event != null) Tab1Event(this, e); break;
                case 1: if (Tab2Event != null) Tab2Event(this, e); break;
                case 2: if (Tab3Event != null) Tab3Event(this, e); break;
                case 3: if (Tab4Event != null) Tab4Event(this, e); break;
                case MINIMIZE: if (MinimizedEvent != null) MinimizedEvent(this, e); break;
                case MAXIMIZE: if (MaximizedEvent != null) MaximizedEvent(this, e); break;
                case 6: if (FullscreenEvent != null) FullscreenEvent(this, e); break;
                case 7: if (CloseEvent != null) CloseEvent(this, e); break;
                case 8: if (MenuPlayEvent != null) MenuPlayEvent(this, e); break;
                case 9: if (MenuControlsEvent != null) MenuControlsEvent(this, e); break;
                case 10: if (MenuVideoEvent != null) MenuVideoEvent(this, e); break;
                case 11: if (MenuAudioEvent != null) MenuAudioEvent(this, e); break;
                case 12: if (MenuSubtitlesEvent != null) MenuSubtitlesEvent(this, e); break;
                case 13: if (MenuChaptersEvent != null) MenuChaptersEvent(this, e); break;
                case 14: if (MenuVisualizationEvent != null) MenuVisualizationEvent(this, e); break;
                case 15: if (MenuEqualizerEvent != null) MenuEqualizerEvent(this, e); break;
                case 16: if (MenuSettingsEvent != null) MenuSettingsEvent(this, e); break;
                case 17: if (MenuHelpEvent != null) MenuHelpEvent(this, e); break;
            }
        }
        #endregion

        private void TabsControl_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        #region Delegates
        public delegate void Tab1EventDelegate(object sender, EventArgs e);
        public delegate void Tab2EventDelegate(object sender, EventArgs e);
        public delegate void Tab3EventDelegate(object sender, EventArgs e);
        public delegate void Tab4EventDelegate(object sender, EventArgs e);
        public delegate void MinimizedEventDelegate(object sender, EventArgs e);
        public delegate void MaximizedEventDelegate(object sender, EventArgs e);
        public delegate void FullscreenEventDelegate(object sender, EventArgs e);
        public delegate void CloseEventDelegate(object sender, EventArgs e);
        public delegate void MenuPlayEventDelegate(object sender, EventArgs e);
        public delegate void MenuControlsEventDelegate(object sender, EventArgs e);
        public delegate void MenuVideoEventDelegate(object sender, EventArgs e);
        public delegate void MenuAudioEventDelegate(object sender, EventArgs e);
        public delegate void MenuSubtitlesEventDelegate(object sender, EventArgs e);
        public delegate void MenuChaptersEventDelegate(object sender, EventArgs e);
        public delegate void MenuVisualizationEventDelegate(object sender, EventArgs e);
        public delegate void MenuEqualizerEventDelegate(object sender, EventArgs e);
        public delegate void MenuSettingsEventDelegate(object sender, EventArgs e);
        public delegate void MenuHelpEventDelegate(object sender, EventArgs e);
        public delegate void TopEventDelegate(object sender, EventArgs e);
        #endregion
    }
}
