/*
 * Shows movie posters as a scrolling 3D wall drawn with Direct3D inside a WinForms control, with a
 * selector strip and a slide-in info panel for one chosen poster. init creates the device through
 * Common3D, builds the fixed quads and starts a background worker. That worker downloads an XML
 * feed, caches each poster on disk and hands it to drawCover, which builds the cover geometry on
 * first use and stores one texture per poster. Mouse drags, the wheel and a half-second timer set
 * motion and selection state on c3d. A short left click starts a second worker that renders the
 * panel text and cover for the poster under the pointer. render, called from OnPaint, draws every
 * quad in a fixed order and ends the frame.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace CyroLia
{
    /// <summary>
    /// FinishedEvent is raised once the loading worker ends, and TrailerEvent when a click that
    /// closes the info panel lands inside the play quad.
    /// </summary>
    public class DXcovers : UserControl
    {
        public delegate void LoaderEventDelegate(object sender, EventArgs e);
        public delegate void FinishedEventDelegate(object sender, EventArgs e);
        public delegate void TrailerEventDelegate(object sender, EventArgs e);
        public delegate void DXEventDelegate(int index, Bitmap cover);

        /// <summary>
        /// Holds the device, camera and selection state; every draw, texture load and hit test goes
        /// through it, so it must be set by init before any other member runs.
        /// </summary>
        Common3D c3d;

        /// <summary>
        /// Both arrays are indexed by the poster's position in the feed; an index whose poster was
        /// skipped or failed keeps null here.
        /// </summary>
        private String[] texturePath;
        private String[] movieName;

        /// <summary>
        /// Set on MouseDown in screen coordinates and compared on MouseUp to tell a click from a
        /// drag.
        /// </summary>
        DateTime start;
        Point startPos = new Point();

        /// <summary>
        /// Base image that writeText copies and draws the title onto; init sets it to the selector
        /// bitmap.
        /// </summary>
        Image pic;

        private Timer selectTimer = new Timer();

        /// <summary>
        /// Last client-area pointer position; MouseMove uses it for drag deltas and the select
        /// timer uses it for its hit test.
        /// </summary>
        private int previousX;
        private int previousY;
        private int previousIndex;

        private Point selectPoint = new Point(1, 1);
        
        private Texture selecter;
        private Texture background;
        private Texture infoPanel;
        private Texture infoText;
        private Texture infoCover;
        private Texture playTexture;
        private Texture[] scenerytextures;

        private XmlNodeList infoList;
        private XmlNodeList genreList;
        private XmlNodeList previewList;

        /// <summary>
        /// Set at the end of init; from then on render draws even while the control is not visible.
        /// </summary>
        bool loadFinish = false;

        Image[] smallImages;
        /// <summary>
        /// Preview address of the most recently opened movie, read through getStreamURL.
        /// </summary>
        string trailerURL;

        /// <summary>
        /// Counts the panel slide in render: each frame below 50 lowers the panel quads by 0.1 and
        /// adds one. Starting at 65 means no slide; 0 gives a 50-frame slide when the panel opens
        /// and -100 gives a 150-frame slide when it closes.
        /// </summary>
        int infoY = 65;

        int initW;
        int initH;

        /// <summary>
        /// Six vertices per cover (two triangles); cover k uses entries 6k to 6k+5 and
        /// scenerytextures[k].
        /// </summary>
        CustomVertex.PositionNormalTextured[] verticesarray;
        CustomVertex.PositionNormalTextured[] selecterarray;
        CustomVertex.PositionNormalTextured[] backgroundarray;
        CustomVertex.PositionNormalTextured[] infoPanelarray;
        CustomVertex.PositionNormalTextured[] infoTextarray;
        CustomVertex.PositionNormalTextured[] infoCoverarray;
        CustomVertex.PositionNormalTextured[] playarray;

        ArrayList verticeslist = new ArrayList();
        ArrayList selecterlist = new ArrayList();
        ArrayList infoPanellist = new ArrayList();
        ArrayList infoTextlist = new ArrayList();
        ArrayList infoCoverlist = new ArrayList();
        ArrayList playlist = new ArrayList();
        ArrayList backgroundlist = new ArrayList();

        Bitmap selecterBitmap = Properties.Resources.selecter2;
        Bitmap info = Properties.Resources.infox;
        Bitmap playButton = Properties.Resources.trailer_play;

        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;

        /// <summary>
        /// clicked is true while a poster is chosen and the camera is stopping for it; infoShow is
        /// true once the panel has been placed for that choice, so it opens only once.
        /// </summary>
        bool clicked = false;
        bool infoShow = false;

        public event LoaderEventDelegate LoaderEvent;
        public event FinishedEventDelegate FinishedEvent;
        public event TrailerEventDelegate TrailerEvent;

        /// <summary>
        /// With Opaque, UserPaint and AllPaintingInWmPaint set, the background is not erased and
        /// all drawing happens in OnPaint through render.
        /// </summary>
        public DXcovers()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque | ControlStyles.UserPaint, true);
            backgroundWorker1.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Must run after the control has a handle and its final size, since the device is created
        /// from Handle, Width and Height. Textures are loaded only after the device exists.
        /// </summary>
        public void init()
        {
            c3d = new Common3D();
            c3d.initH = this.Height;
            c3d.initW = this.Width;
            c3d.height = this.Height;
            c3d.width = this.Width;
            c3d.InitializeDevice(this.Handle, this.Width, this.Height);
           
                pic = selecterBitmap;

                // Selector quad as two triangles (0-1-2 and 3-4-5) sharing two corners, 1.2 wide
                // and 0.35 high, just in front of the covers at z 0.01. U runs from 1 at the left
                // edge to 0 at the right; selectAnimation later moves it to the selected cover.
                selecterlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-0.15f, 1.1f, 0.01f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
                selecterlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(1.05f, 1.1f, 0.01f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 1.0f));
                selecterlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(1.05f, 1.45f, 0.01f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                selecterlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(1.05f, 1.45f, 0.01f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                selecterlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-0.15f, 1.45f, 0.01f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 0.0f));
                selecterlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-0.15f, 1.1f, 0.01f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
                selecterarray = (CustomVertex.PositionNormalTextured[])selecterlist.ToArray(typeof(CustomVertex.PositionNormalTextured));

                backgroundlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-200.0f, -3.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
                backgroundlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(200.0f, -3.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 1.0f));
                backgroundlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(200.0f, 10.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                backgroundlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(200.0f, 10.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                backgroundlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-200.0f, 10.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 0.0f));
                backgroundlist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-200.0f, -3.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
                backgroundarray = (CustomVertex.PositionNormalTextured[])backgroundlist.ToArray(typeof(CustomVertex.PositionNormalTextured));

                // Info panel quad at x -110 to -100, off to the side of the cover rows, until
                // changeInfoSize supplies new positions.
                infoPanellist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-100.0f, -1.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
                infoPanellist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-110.0f, -1.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 1.0f));
                infoPanellist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-110.0f, 1.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                infoPanellist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-110.0f, 1.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                infoPanellist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-100.0f, 1.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 0.0f));
                infoPanellist.Add(new CustomVertex.PositionNormalTextured(new Vector3(-100.0f, -1.0f, -0.1f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
                infoPanelarray = (CustomVertex.PositionNormalTextured[])infoPanellist.ToArray(typeof(CustomVertex.PositionNormalTextured));

                // All three fields refer to the panel's array, so until changeInfoSize assigns new
                // arrays through its out parameters, a change to one is seen by all four.
                infoTextarray = infoPanelarray;
                infoCoverarray = infoPanelarray;
                playarray = infoPanelarray;

                selecter = c3d.LoadTexture(selecterBitmap);
                playTexture = c3d.LoadTexture(playButton);
                infoPanel = c3d.LoadTexture(info);

                this.Resize += new EventHandler(WinForm_Resize);
                backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                // Poster loading runs on a thread-pool thread; FinishedEvent follows through the
                // completed handler.
                backgroundWorker1.RunWorkerAsync();
                this.MouseWheel += new MouseEventHandler(WinForm_MouseWheel);
                this.MouseDown += new MouseEventHandler(DXcovers_MouseDown);
                this.MouseUp += new MouseEventHandler(DXcovers_MouseUp);
                this.MouseMove += new MouseEventHandler(DXcovers_MouseMove);

                // Hover selection is re-evaluated every 500 ms from the last known pointer
                // position instead of on every move.
                selectTimer.Interval = 500;
                selectTimer.Tick += new EventHandler(selectTimer_Tick);
                selectTimer.Start();

                Cursor.Current = Cursors.Default;

                loadFinish = true;
        }

        /// <summary>
        /// Works only while nothing is clicked. The selection and selector title change only when
        /// the pointer is over a different cover; a miss (-1) keeps the last choice. Example:
        /// moving from cover 3 to empty space leaves 3 selected.
        /// </summary>
        private void selectTimer_Tick(object sender, EventArgs e)
        {
            if (!clicked)
            {
                int p = c3d.pointingAt(previousX, previousY, verticesarray);
                if (p != previousIndex && p != -1)
                {
                    c3d.selectIndex = p;
                    writeText(movieName[p]);
                    previousIndex = p;
                }
            }
        }

        /// <summary>
        /// A first short click over a cover starts the info worker for it; a first click over empty
        /// space reverts to unclicked. The next short click closes the panel and, when it hits the
        /// play quad, raises TrailerEvent.
        /// </summary>
        private void DXcovers_MouseUp(object sender, MouseEventArgs e)
        {
            DateTime end = DateTime.Now;
            Point endPos = MousePosition;

            // The test below passes for moves of under 10 pixels either way.
            int s = Math.Abs(endPos.X - startPos.X);
            int t = Math.Abs(endPos.Y - startPos.Y);

            // A press and release counts as a click when they are under 400 ms apart, the pointer
            // stays within that small window and the left button is used. Anything else is treated
            // as a drag.
            if (((end - start).TotalMilliseconds < 400) && s < 10 && t < 10 && (e.Button == MouseButtons.Left))
            {
                // Each qualifying click flips between choosing a poster and closing the panel.
                clicked = !clicked;
                if (clicked)
                {
                    // Hit test uses client coordinates, unlike the screen coordinates used for the
                    // click window.
                    int index = c3d.pointingAt(e.X, e.Y, verticesarray);
                    if (index != -1)
                    {
                        backgroundWorker2.RunWorkerAsync(index);
                    }
                    else
                    {
                        clicked = false;
                    }
                }
                else
                {
                    Vector3 p = c3d.calculateWorldPoint(e.X, e.Y);
                    // Treats vertex 0 as the lower-left and vertex 3 as the upper-right corner of
                    // the play quad, so it relies on the layout written by changeInfoSize.
                    if ((playarray[0].X < p.X) && (playarray[0].Y < p.Y) && (playarray[3].X > p.X) && (playarray[3].Y > p.Y))
                    {
                        if (TrailerEvent != null)
                            TrailerEvent(this, new EventArgs());
                    }
                    
                    // Starts the 150-frame slide away and allows the panel to open again on the
                    // next selection; with clicked now false, the camera follows the pointer
                    // again.
                    infoY = -100;
                    infoShow = false;
                }
            }
        }

        /// <summary>
        /// Screen coordinates from MousePosition, matching what MouseUp reads.
        /// </summary>
        private void DXcovers_MouseDown(object sender, MouseEventArgs e)
        {
            start = DateTime.Now;
            startPos = MousePosition;
        }

        private void DXcovers_MouseMove(object sender, MouseEventArgs e)
        {
            // Clicks is 0 for ordinary moves. While the left or right button is held, the change
            // since the last move event becomes the horizontal target (goingTo) and the zoom.
            // Example: x from 200 to 212 gives goingTo 12. A Left|Right combination equals neither
            // test and moves nothing.
            if (e.Clicks == 0)
            {
                if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                {
                    c3d.goingTo = (float)(e.X - previousX);
                    c3d.zoom = (float)(e.Y - previousY);
                }
            }
            // Updated on every move so the next delta and the timer's hit test use the latest
            // position.
            previousX = e.X;
            previousY = e.Y;
        }

        /// <summary>
        /// Runs after the loader finishes whether or not any poster loaded, since its DoWork
        /// catches every exception itself.
        /// </summary>
        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (FinishedEvent != null)
                FinishedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Updates the projection and the size c3d uses for later pointer-to-world conversions.
        /// </summary>
        private void WinForm_Resize(object sender, System.EventArgs e)
        {
            c3d.transformView(this.Width, this.Height);
            c3d.width = this.Width;
            c3d.height = this.Height;
        }

        private void WinForm_MouseWheel(object sender, MouseEventArgs e)
        {
            // The raw wheel delta (120 per notch on a standard wheel) becomes the depth target.
            c3d.zGoingTo = e.Delta;
        }

        /// <summary>
        /// Base OnPaint is not called, so handlers attached to the Paint event are not raised.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
          render();
        }

        /// <summary>
        /// Frame order: camera setup, pointer-follow or one-time panel opening, covers, selector,
        /// panel slide, the four panel quads, then endPaint. Any exception ends the frame silently
        /// and skips endPaint for it.
        /// </summary>
        public void render()
        {
            try
            {
                  if(this.Visible || loadFinish)
                {
                    c3d.SetUpCamera();

                    if (!clicked)
                    {
                        c3d.cameraMove(MousePosition.X);
                    }
                    else if (c3d.stopCamera() && !infoShow)
                    {
                        // Happens once per selection, after the camera has stopped: the slide
                        // counter restarts and the four panel quads get fresh positions.
                        infoY = 0;
                        infoShow = true;
                        c3d.changeInfoSize(out infoPanelarray, out infoTextarray, out playarray, out infoCoverarray);
                        
                    }

                    int o = 0;
                    // The count comes from verticeslist, so nothing is drawn before the first
                    // cover builds the geometry; a poster not yet loaded passes a null texture
                    // slot.
                    for (int k = 0; k < (verticeslist.Count / 6); k++)
                    {
                        CustomVertex.PositionNormalTextured[] t = new CustomVertex.PositionNormalTextured[] { 
                            verticesarray[0 + o], verticesarray[1 + o], verticesarray[2 + o],
                            verticesarray[3 + o], verticesarray[4 + o], verticesarray[5 + o] };
                        o = o + 6;
                        c3d.setAndDraw(t, scenerytextures[k]);
                    }

                    // The returned array places the selector relative to the selected cover and is
                    // also what the next frame starts from.
                    selecterarray = c3d.selectAnimation(verticesarray, selecterarray);
                    c3d.setAndDraw(selecterarray, selecter);

                    if (infoY < 50)
                    {
                        infoPanelarray[0].Y -= 0.1f;
                        infoPanelarray[1].Y -= 0.1f;
                        infoPanelarray[2].Y -= 0.1f;
                        infoPanelarray[3].Y -= 0.1f;
                        infoPanelarray[4].Y -= 0.1f;
                        infoPanelarray[5].Y -= 0.1f;
                        infoTextarray[0].Y -= 0.1f;
                        infoTextarray[1].Y -= 0.1f;
                        infoTextarray[2].Y -= 0.1f;
                        infoTextarray[3].Y -= 0.1f;
                        infoTextarray[4].Y -= 0.1f;
                        infoTextarray[5].Y -= 0.1f;
                        infoCoverarray[0].Y -= 0.1f;
                        infoCoverarray[1].Y -= 0.1f;
                        infoCoverarray[2].Y -= 0.1f;
                        infoCoverarray[3].Y -= 0.1f;
                        infoCoverarray[4].Y -= 0.1f;
                        infoCoverarray[5].Y -= 0.1f;
                        playarray[0].Y -= 0.1f;
                        playarray[1].Y -= 0.1f;
                        playarray[2].Y -= 0.1f;
                        playarray[3].Y -= 0.1f;
                        playarray[4].Y -= 0.1f;
                        playarray[5].Y -= 0.1f;
                        infoY++;
                    }

                    // infoText and infoCover stay null until the info worker has run once.
                    c3d.setAndDraw(infoPanelarray, infoPanel);
                    c3d.setAndDraw(infoTextarray, infoText);
                    c3d.setAndDraw(infoCoverarray, infoCover);
                    c3d.setAndDraw(playarray,playTexture);

                    c3d.endPaint();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Lays the covers out column by column going left, top row then bottom row, so an even
        /// index is on top and an odd one below. Column i spans x 0.9i to 0.9i+0.9, so neighbours
        /// touch. Row 0 spans y 0 to 1.25, row -1 spans -1.875 to 0. Example with 5 covers: columns
        /// 0 and -1 give four quads, and the fifth sits at x -1.8 to -0.9 in the top row.
        /// </summary>
        private void VertexDeclaration()
        {
            int i = 0;
            // Relies on setNbrOfCovers having run; i is kept outside the loop because the extra
            // odd cover uses the column after the last one.
            for (i = 0; i > -(c3d.nbrOfCovers / 2); i--)
            {
                for (int j = 0; j > -2; j--)
                {
                    verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i - (i * 0.1f), j + (0.625f * j) + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
                    verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i + 0.9f - (i * 0.1f), j + (0.625f * j) + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 1.0f));
                    verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i + 0.9f - (i * 0.1f), j + 1.25f + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                    verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i + 0.9f - (i * 0.1f), j + 1.25f + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                    verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i - (i * 0.1f), j + 1.25f + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 0.0f));
                    verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i - (i * 0.1f), j + (0.625f * j) + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
                }
            }

            // An odd count adds one top-row quad, so the total is always nbrOfCovers quads (2 ×
            // (n/2) + n % 2).
            if (c3d.nbrOfCovers % 2 == 1)
            {
                int j = 0;
                verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i - (i * 0.1f), j + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
                verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i + 0.9f - (i * 0.1f), j + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 1.0f));
                verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i + 0.9f - (i * 0.1f), j + 1.25f + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i + 0.9f - (i * 0.1f), j + 1.25f + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 0.0f, 0.0f));
                verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i - (i * 0.1f), j + 1.25f + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 0.0f));
                verticeslist.Add(new CustomVertex.PositionNormalTextured(new Vector3(i - (i * 0.1f), j + (j * 0.25f), 0.0f), new Vector3(0.0f, 0.0f, 1.0f), 1.0f, 1.0f));
            }

            verticesarray = (CustomVertex.PositionNormalTextured[])verticeslist.ToArray(typeof(CustomVertex.PositionNormalTextured));
            // One texture slot per cover, filled by drawCover as posters arrive.
            scenerytextures = new Texture[c3d.nbrOfCovers];
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork_1);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            // 
            // DXcovers
            // 
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Name = "DXcovers";
            this.Size = new System.Drawing.Size(558, 308);
            this.ResumeLayout(false);
        }

        private void WinForm_MouseUp(object sender, MouseEventArgs e)
        {
            c3d.goingTo = 0.0f;
        }

        /// <summary>
        /// Draws the title in white, one line with an ellipsis, into the 20-pixel band at (4, 6) of
        /// a copy of pic, and replaces the selector texture with it. It is called from the timer
        /// and also from the loading worker for the first poster.
        /// </summary>
        public void writeText(String title)
        {
                using (StringFormat stf = new StringFormat())
                {
                    stf.Trimming = StringTrimming.EllipsisCharacter;
                    stf.FormatFlags = StringFormatFlags.NoWrap;
                    stf.LineAlignment = StringAlignment.Center;
                    Bitmap trickBitmap = new Bitmap(pic);

                    Rectangle textTopLeftRect =
                        new Rectangle(4, 6,
                            trickBitmap.Width - 8, 20);

                    Graphics trickGraphics = Graphics.FromImage(trickBitmap);

                    Font font = new Font("Arial Black", 14);

                    using (Brush brush = new SolidBrush(Color.White))
                    {
                        trickGraphics.DrawString(title, font, brush, textTopLeftRect, stf);

                    }

                    trickGraphics.DrawImage(trickBitmap, trickBitmap.Width, trickBitmap.Height);

                    Bitmap trickBitmapTexture = new Bitmap(trickBitmap);
                    selecter = c3d.LoadTexture(trickBitmapTexture);

                    trickGraphics.Dispose();
                    font.Dispose();
                    trickBitmap.Dispose();
                    trickBitmapTexture.Dispose();
                }
        }
        /// <summary>
        /// Lays out the info text on a 700 × 700 transparent bitmap in fixed bands starting at x
        /// 37, scales it to 350 × 350 and stores it as the panel text texture. With LineLimit, only
        /// whole lines that fit a band are drawn, and text beyond that is trimmed with an ellipsis.
        /// </summary>
        public void writeInfo(String title, String prod, String date, String text, String genre, String rating, String director)
        {
                using (StringFormat stf = new StringFormat())
                {
                    stf.Trimming = StringTrimming.EllipsisCharacter;
                    stf.FormatFlags = StringFormatFlags.LineLimit;
                    stf.LineAlignment = StringAlignment.Center;
                    Bitmap trickBitmap = new Bitmap(700, 700);

                    Rectangle textTopLeftRect =
                        new Rectangle(37, 24,
                            trickBitmap.Width - 37, 58);
                    Rectangle textLeft2Rect =
                        new Rectangle(37, 85,
                            trickBitmap.Width - 37, 24);
                    Rectangle textRightRect =
                        new Rectangle(37, 108,
                            trickBitmap.Width - 37, 350);
                    Rectangle dateRect =
                        new Rectangle(37, 488,
                            trickBitmap.Width - 37, 30);
                    Rectangle genreRect =
                        new Rectangle(37, 519,
                            trickBitmap.Width - 37, 26);
                    Rectangle ratingRect =
                        new Rectangle(37, 545,
                            trickBitmap.Width - 37, 26);
                    Rectangle directorRect =
                        new Rectangle(37, 571,
                            trickBitmap.Width - 37, 26);

                    Graphics trickGraphics = Graphics.FromImage(trickBitmap);

                    Font fontBig = new Font("Arial", 36, FontStyle.Bold);

                    Font fontMedium = new Font("Arial", 16);

                    Font fontDate = new Font("Arial", 18, FontStyle.Bold);

                    using (Brush brush = new SolidBrush(Color.White))
                    {
                        trickGraphics.DrawString(title, fontBig, brush, textTopLeftRect, stf);
                        trickGraphics.DrawString(date, fontDate, brush, dateRect, stf);
                    }

                    using (Brush brush1 = new SolidBrush(Color.WhiteSmoke))
                    {
                        trickGraphics.DrawString(text, fontMedium, brush1, textRightRect, stf);
                    }

                    using (Brush brush2 = new SolidBrush(Color.FromArgb(224, 224, 224)))
                    {
                        trickGraphics.DrawString(prod, fontMedium, brush2, textLeft2Rect, stf);
                        trickGraphics.DrawString(genre, fontMedium, brush2, genreRect, stf);
                        trickGraphics.DrawString(rating, fontMedium, brush2, ratingRect, stf);
                        trickGraphics.DrawString(director, fontMedium, brush2, directorRect, stf);
                    }

                    trickGraphics.DrawImage(trickBitmap, trickBitmap.Width, trickBitmap.Height);

                    // The scaled copy replaces the local reference before the upload, so the
                    // texture is built from the 350 × 350 image.
                    trickBitmap = (Bitmap)ScaleByPercent(trickBitmap, 50);

                    infoText = c3d.LoadTexture(trickBitmap);

                    trickGraphics.Dispose();
                    fontBig.Dispose();
                    fontMedium.Dispose();
                    fontDate.Dispose();
                }
            
        }

        /// <summary>
        /// Scales both sides by Percent with truncation: 50 on 700 × 700 gives 350 × 350, 33 on 700
        /// gives 231. The result is 32-bit ARGB, keeping transparency, with the source DPI and
        /// bicubic filtering. A percent that yields a zero side makes the Bitmap constructor throw.
        /// </summary>
        private static Image ScaleByPercent(Image imgPhoto, int Percent)
        {
            float nPercent = ((float)Percent / 100);

            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap bmPhoto = new Bitmap(destWidth, destHeight,
                          System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution,
                             imgPhoto.VerticalResolution);

            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(imgPhoto,
                new Rectangle(destX, destY, destWidth, destHeight),
                new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
                GraphicsUnit.Pixel);

            grPhoto.Dispose();
            return bmPhoto;
        }

        /// <summary>
        /// Halves the box's image with integer division, e.g. 301 × 445 becomes 150 × 222; any
        /// error, such as a missing image, leaves the box unchanged.
        /// </summary>
        public void ResizeBitmap(PictureBox b)
        {
                try
                {
                    Image bmp1 = new Bitmap(b.Image.Width / 2, b.Image.Height / 2);
                    using (Graphics g = Graphics.FromImage(bmp1))
                        g.DrawImage(b.Image, 0, 0, (b.Image.Width / 2), (b.Image.Height / 2));
                    b.Image = bmp1;
                }
                catch (Exception) { }
        }

        /// <summary>
        /// Releases the loading worker and the 3D resources held by c3d.
        /// </summary>
        public void close()
        {
            backgroundWorker1.Dispose();
            c3d.close();
        }

        /// <summary>
        /// Null until an info panel has been loaded.
        /// </summary>
        internal string getStreamURL()
        {
            return trailerURL;
        }

        /// <summary>
        /// Downloads the feed in one blocking call, then loads each poster. Feed elements are
        /// matched by position: poster i pairs with info, genre and preview entry i. Each poster is
        /// cached twice, the full-size image as "F" plus its name and a half-size copy under the
        /// plain name, which is what becomes the cover texture.
        /// </summary>
        private void backgroundWorker1_DoWork_1(object sender, DoWorkEventArgs e)
        {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    WebClient client = new WebClient();
                    XmlDocument m_xmld = new XmlDocument();

                    byte[] feedData = client.DownloadData(@"http://www.apple.com/trailers/home/xml/current.xml");
                    String xmlContent = Encoding.UTF8.GetString(feedData);
                    // XML defines no &nbsp; entity, so it is replaced here. Otherwise LoadXml
                    // would throw on it.
                    xmlContent = xmlContent.Replace("&nbsp;", " ");
                    m_xmld.LoadXml(xmlContent);

                    // Kept in fields so the info worker can index them by poster position later.
                    infoList = m_xmld.GetElementsByTagName("info");
                    genreList = m_xmld.GetElementsByTagName("genre");
                    previewList = m_xmld.GetElementsByTagName("preview");

                    XmlNodeList postersList = m_xmld.GetElementsByTagName("poster");

                    // Set before any drawCover call so VertexDeclaration builds geometry and
                    // texture slots for this exact count.
                    c3d.setNbrOfCovers(postersList.Count);
                    this.texturePath = new string[postersList.Count];
                    this.movieName = new string[postersList.Count];

                    Image pImage;
                    PictureBox posterBox = new PictureBox();
                    // The cache folder is not created here. If Save fails, the exception is
                    // swallowed for that poster only, and the loop continues with the next one.
                    // GDI+ saves and loads by the literal name, which MONO_IOMAP does not map.
                    string CoverFolder = Path.Combine(Application.StartupPath, "cache") + Path.DirectorySeparatorChar;

                    for (int i = 0; i < postersList.Count; i++)
                    {
                        try
                        {

                            // The poster URL is the text of the poster's first child. The file
                            // name is the part after the last '/', e.g. "a/b/x.jpg" gives "x.jpg";
                            // empty and dot names skip the poster.
                            string posterUrl = postersList.Item(i).FirstChild.InnerText;
                            string posterFileName = Path.GetFileName(posterUrl.Substring(posterUrl.LastIndexOf("/") + 1));
                            if (posterFileName.Length == 0 || posterFileName == "." || posterFileName == "..")
                                continue;

                            XmlNodeList childNodesList = infoList.Item(i).ChildNodes;
                            this.movieName[i] = childNodesList.Item(0).InnerText;

                            // A cache hit loads the half-size copy and points texturePath at the
                            // "F" file, which exists only if an earlier run saved it.
                            if (File.Exists(CoverFolder + posterFileName))
                            {
                                pImage = new Bitmap(CoverFolder + posterFileName);
                                this.texturePath[i] = CoverFolder + "F" + posterFileName;
                            }
                            else
                            {
                                // Order matters: the full-size image is saved before ResizeBitmap
                                // halves the box's image, and the halved one is saved next and
                                // used as the texture.
                                posterBox.Load(posterUrl);
                                posterBox.Image.Save(CoverFolder + "F" + posterFileName);
                                this.texturePath[i] = CoverFolder + "F" + posterFileName;
                                this.ResizeBitmap(posterBox);
                                posterBox.Image.Save(CoverFolder + posterFileName);
                                pImage = posterBox.Image;
                            }

                            // Odd indices land in the bottom row (see VertexDeclaration) and are
                            // flipped by FlipImage first. Example: i = 3 is column 1, bottom.
                            if ((i % 2) != 0)
                            {
                                pImage = c3d.FlipImage(pImage);
                            }

                            drawCover(i, (Bitmap)pImage);

                            // Puts the first poster's title on the selector without waiting for
                            // the timer.
                            if (i == 0)
                                this.writeText(movieName[0]);

                        }
                        catch (Exception) { }
                    }
                }
                catch (Exception) { }
                
            // Runs after the loop, even when the download or parsing failed.
            c3d.FlushMemory();
        }

        private void drawCover(int index, Bitmap cover)
        {
            // The first cover that loads builds the geometry and the texture array, whichever
            // index it has. Both must exist before any cover texture is stored.
            if (scenerytextures == null)
                VertexDeclaration();

            // Index is always below the slot count, since both come from the same poster count.
            scenerytextures[index] = c3d.LoadTexture(cover);
        }

        /// <summary>
        /// arrowMovement is 0 to stop, -1 for right and 1 for left.
        /// </summary>
        internal void stopMovement()
        {
            c3d.arrowMovement = 0.0f;
        }

        internal void moveRight()
        {
            c3d.arrowMovement = -1.0f;
        }

        internal void moveLeft()
        {
            c3d.arrowMovement = 1.0f;
        }

        /// <summary>
        /// Runs once per first click with the poster index from MouseUp, gathers the movie's fields
        /// by child position and renders them with writeInfo. It also sets trailerURL and loads the
        /// full-size cached cover as the panel cover texture.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            int indexMovie = (int)e.Argument;
            
                // genreNodes defaults to the info children and is replaced by the genre children
                // only when a genre entry exists for this index.
                XmlNodeList infoNodes = this.infoList.Item(indexMovie).ChildNodes;
                XmlNodeList genreNodes = this.infoList.Item(indexMovie).ChildNodes;

                // When no genre entry exists, Item returns null and the access throws; the catch
                // keeps the info children, so the genre line then lists all the info texts.
                try { genreNodes = this.genreList.Item(indexMovie).ChildNodes; }
                catch (Exception) { }

                // This lookup has no catch, so a missing preview entry ends the work before the
                // panel text changes.
                XmlNodeList previewNodes = this.previewList.Item(indexMovie).ChildNodes;

                // The first child is Title
                String title = infoNodes.Item(0).InnerText;
                // The seventh child is Cast
                String cast = infoNodes.Item(6).InnerText;
                // The ninth child is Overview
                String overview = infoNodes.Item(8).InnerText;
                // The sixth child is In Theatres
                String inTheatres = "In Theatres: " + infoNodes.Item(5).InnerText;
                // The third child is MPAA Rating
                String mpaaRating = "Rating: " + infoNodes.Item(2).InnerText;
                // The eight child is Director
                String director = "Director: " + infoNodes.Item(7).InnerText;

                // First preview child, later returned by getStreamURL.
                trailerURL = previewNodes.Item(0).InnerText;

                String genre = "Genre: ";

                int counter;
                // Joins every child's text with a trailing space, e.g. "Genre: Drama Comedy ".
                for (counter = 0; counter < genreNodes.Count; counter++)
                {
                    genre = genre + genreNodes.Item(counter).InnerText + " ";
                }

                // The cast string fills the prod slot, the band right under the title.
                this.writeInfo(title, cast, inTheatres, overview, genre, mpaaRating, director);

                // Uses the full-size "F" file; if it is missing the constructor throws and the
                // cover texture is left as it was.
                Bitmap coverInfo = new Bitmap(this.texturePath[indexMovie]);

                infoCover = c3d.LoadTexture(coverInfo);
                coverInfo.Dispose();
        }
    }
}
