/*
 * Draws a skinned media-player control bar and turns mouse input on it into player events. Callers
 * fill the public image and rectangle fields and pass the background through setBackground.
 * OnPaint then lays out every element for the current control width, anchoring each one to the
 * centre, the right edge or the left edge of the skin, and stores the resulting bar geometry in
 * fields. The mouse handlers hit-test against those same stored values, so they match whatever was
 * last painted. Each button has one ButtonState that updateStates, ControlPanel_MouseDown and
 * mouseUp move along while raising events, and a timer slides the bar out of view and back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyroLia
{
    public partial class ControlPanel : UserControl
    {
        /// <summary>
        /// Visual state of one skin button, which picks the image and rectangle set that OnPaint
        /// draws. The three ACTIVE states are the toggled-on variants of the first three, and they
        /// are used by play, playlist, info and settings.
        /// </summary>
        internal enum ButtonState
        {
            /// <summary>
            /// Resting look; OnPaint uses the plain image and rectangle, for example playImage with
            /// playRect.
            /// </summary>
            STANDARD,
            /// <summary>
            /// Mouse is over the button; set by updateStates and cleared by resetStandard.
            /// </summary>
            HOVER,
            /// <summary>
            /// Mouse button went down on it; mouseUp normally reads this to decide which event to
            /// raise.
            /// </summary>
            PRESSED,
            /// <summary>
            /// Toggled on, for example play after PlayEvent or playlist after ShowPlaylist.
            /// </summary>
            ACTIVE,
            /// <summary>
            /// Hovered while toggled on; resetStandard returns play, info and playlist from here to
            /// ACTIVE.
            /// </summary>
            ACTIVEHOVER,
            /// <summary>
            /// Pressed while toggled on; releasing it raises the matching hide or pause event.
            /// </summary>
            ACTIVEPRESSED
        }

        internal bool isPlaying;

        #region Images and positions
        #region Images
        /// <summary>
        /// Every image starts as a 1x1 bitmap, so OnPaint always has something to draw before a
        /// skin replaces it. The background is stretched over the whole control in OnPaint and is
        /// set only through setBackground.
        /// </summary>
        private Image backImage = new Bitmap(1, 1);
        /// <summary>
        /// The images come in families per button: plain, H (hover), P (pressed) and, for four
        /// buttons, A/AH/AP (active variants). Each family is paired with a rectangle of the same
        /// letters.
        /// </summary>
        public Image skipBImage = new Bitmap(1, 1);
        public Image skipFImage = new Bitmap(1, 1);
        public Image stopImage = new Bitmap(1, 1);
        public Image playImage = new Bitmap(1, 1);
        public Image ejectImage = new Bitmap(1, 1);
        public Image rewindImage = new Bitmap(1, 1);
        public Image fastforwardImage = new Bitmap(1, 1);
        public Image playlistImage = new Bitmap(1, 1);
        public Image infoImage = new Bitmap(1, 1);
        public Image settingsImage = new Bitmap(1, 1);
        public Image volumeImage = new Bitmap(1, 1);
        public Image skipBHImage = new Bitmap(1, 1);
        public Image skipFHImage = new Bitmap(1, 1);
        public Image stopHImage = new Bitmap(1, 1);
        public Image playHImage = new Bitmap(1, 1);
        public Image ejectHImage = new Bitmap(1, 1);
        public Image rewindHImage = new Bitmap(1, 1);
        public Image fastforwardHImage = new Bitmap(1, 1);
        public Image playlistHImage = new Bitmap(1, 1);
        public Image infoHImage = new Bitmap(1, 1);
        public Image settingsHImage = new Bitmap(1, 1);
        public Image skipBPImage = new Bitmap(1, 1);
        public Image skipFPImage = new Bitmap(1, 1);
        public Image stopPImage = new Bitmap(1, 1);
        public Image playPImage = new Bitmap(1, 1);
        public Image ejectPImage = new Bitmap(1, 1);
        public Image rewindPImage = new Bitmap(1, 1);
        public Image fastforwardPImage = new Bitmap(1, 1);
        public Image playlistPImage = new Bitmap(1, 1);
        public Image infoPImage = new Bitmap(1, 1);
        public Image settingsPImage = new Bitmap(1, 1);
        public Image settingsAImage = new Bitmap(1, 1);
        public Image settingsAHImage = new Bitmap(1, 1);
        public Image settingsAPImage = new Bitmap(1, 1);
        public Image playAImage = new Bitmap(1, 1);
        public Image playAHImage = new Bitmap(1, 1);
        public Image playAPImage = new Bitmap(1, 1);
        public Image infoAImage = new Bitmap(1, 1);
        public Image infoAHImage = new Bitmap(1, 1);
        public Image infoAPImage = new Bitmap(1, 1);
        public Image playlistAImage = new Bitmap(1, 1);
        public Image playlistAHImage = new Bitmap(1, 1);
        public Image playlistAPImage = new Bitmap(1, 1);
        /// <summary>
        /// Volume bar pieces: the two end caps (voltback, volbback) and the middle section
        /// (volback) that is stretched between them, plus the handle and the two-part fill.
        /// </summary>
        internal Image volback = new Bitmap(1, 1);
        internal Image voltback = new Bitmap(1, 1);
        internal Image volbback = new Bitmap(1, 1);
        internal Image volhandle = new Bitmap(1, 1);
        internal Image volprogress = new Bitmap(1, 1);
        internal Image volleftprog = new Bitmap(1, 1);
        /// <summary>
        /// Seek bar pieces, built the same way as the volume bar: a left cap, a right cap, a
        /// stretched middle, a handle and a two-part fill.
        /// </summary>
        internal Image seekBack = new Bitmap(1, 1);
        internal Image seekLBack = new Bitmap(1, 1);
        internal Image seekRBack = new Bitmap(1, 1);
        internal Image seekHandle = new Bitmap(1, 1);
        internal Image seekprogress = new Bitmap(1, 1);
        internal Image seekleftprog = new Bitmap(1, 1);
        /// <summary>
        /// The screen area behind the texts is drawn as one image when there is room, or as left,
        /// stretched middle and right pieces when it has to be cut short in front of the skip-back
        /// button.
        /// </summary>
        internal Image screenBackImage = new Bitmap(1, 1);
        internal Image screenBackLeft = new Bitmap(1, 1);
        internal Image screenBackRight = new Bitmap(1, 1);
        internal Image screenBackMiddle = new Bitmap(1, 1);
        internal Image dragImage = new Bitmap(1, 1);
        internal Image deco1Image = new Bitmap(1, 1);
        internal Image deco2Image = new Bitmap(1, 1);
        internal Image sSplitterImage = new Bitmap(1, 1);
        #endregion 
        #region Positions
        #region Background position
        /// <summary>
        /// Background rectangle in skin coordinates. Its X and Width give the reference points for
        /// centring and right-anchoring, and its Y is animated by timerAnimate_Tick. Every element
        /// is drawn at its skin Y minus backRect.Y.
        /// </summary>
        private Rectangle backRect;
        /// <summary>
        /// Copy of the rectangle as passed to setBackground. The animation offsets backRect.Y from
        /// oldBackRect.Y, and setFullscreen(false) restores it from here.
        /// </summary>
        private Rectangle oldBackRect;
        #endregion 
        #region Normal Rectangles
        /// <summary>
        /// Skin positions of buttons in their resting state. Hit-testing in updateStates and
        /// MouseDown uses only these, even when another state's rectangle is drawn.
        /// </summary>
        public Rectangle skipBRect;
        public Rectangle skipFRect;
        public Rectangle stopRect;
        public Rectangle playRect;
        public Rectangle ejectRect;
        public Rectangle rewindRect;
        public Rectangle fastforwardRect;
        public Rectangle playlistRect;
        public Rectangle infoRect;
        public Rectangle settingsRect;
        #endregion 
        #region Hover Images
        /// <summary>
        /// Draw positions for the hover images. They may differ from the plain rectangles, but they
        /// are never used for hit-testing.
        /// </summary>
        public Rectangle skipBHRect;
        public Rectangle skipFHRect;
        public Rectangle stopHRect;
        public Rectangle playHRect;
        public Rectangle ejectHRect;
        public Rectangle rewindHRect;
        public Rectangle fastforwardHRect;
        public Rectangle playlistHRect;
        public Rectangle infoHRect;
        public Rectangle settingsHRect;
        #endregion 
        #region Pressed Images
        /// <summary>
        /// Draw positions for the pressed images.
        /// </summary>
        public Rectangle skipBPRect;
        public Rectangle skipFPRect;
        public Rectangle stopPRect;
        public Rectangle playPRect;
        public Rectangle ejectPRect;
        public Rectangle rewindPRect;
        public Rectangle fastforwardPRect;
        public Rectangle playlistPRect;
        public Rectangle infoPRect;
        public Rectangle settingsPRect;
        #endregion 
        #region Volume rects
        /// <summary>
        /// Position of the volume icon, which is drawn only when the volume bar has enough spare
        /// room around it.
        /// </summary>
        public Rectangle volumeRect;
        #endregion 
        #region Screen background position
        /// <summary>
        /// Skin position of the volume track. Its Width is the preferred bar length, and its X and
        /// Y place the bar when there is room.
        /// </summary>
        public Rectangle volBackRect;
        public Rectangle seekBackRect;
        public Rectangle screenBackRect;
        /// <summary>
        /// Its offset from seekBackRect.X becomes progDiff, the inset of the fill from the seek
        /// track's ends.
        /// </summary>
        public Rectangle seekprogressRect;
        /// <summary>
        /// Its offset from volBackRect.X becomes vpDiff, the inset of the volume fill from the
        /// track's ends.
        /// </summary>
        public Rectangle volumeProgressRect;
        public Rectangle volumeHandleRect;
        public Rectangle seekHandleRect;
        #endregion 
        #region Drag rects
        public Rectangle dragRect;
        #endregion 
        #region Active rects
        /// <summary>
        /// Draw positions for the toggled-on variants of playlist, settings, info and play.
        /// </summary>
        public Rectangle playlistARect;
        public Rectangle playlistAHRect;
        public Rectangle playlistAPRect;
        public Rectangle settingsARect;
        public Rectangle settingsAHRect;
        public Rectangle settingsAPRect;
        public Rectangle infoARect;
        public Rectangle infoAHRect;
        public Rectangle infoAPRect;
        public Rectangle playARect;
        public Rectangle playAHRect;
        public Rectangle playAPRect;
        #endregion 
        #endregion 
        #region ButtonStates
        /// <summary>
        /// One state per button; all start at STANDARD, the enum's first value.
        /// </summary>
        internal ButtonState skipBState;
        internal ButtonState skipFState;
        internal ButtonState stopState;
        internal ButtonState playlistState;
        internal ButtonState ejectState;
        internal ButtonState rewindState;
        internal ButtonState fastforwardState;
        internal ButtonState playState;
        internal ButtonState infoState;
        internal ButtonState settingsState;
        #endregion 
        #region Texts and rects
        /// <summary>
        /// Remaining-time, played-time and title strings shown on the screen area. The three are
        /// drawn only while timePText is non-empty.
        /// </summary>
        internal string timeRText = "";
        internal string timePText = "";
        internal string titleText = "";
        /// <summary>
        /// Configured in the constructor to trim the title with an ellipsis and align it to the
        /// near side.
        /// </summary>
        StringFormat titleFormat = new StringFormat();
        internal Font timePFont;
        internal Font timeRFont;
        internal Font titleFont;
        /// <summary>
        /// Nearly transparent glow brush (alpha 16). It is drawn nine times around each text, so
        /// the overlapping passes build up a soft halo.
        /// </summary>
        SolidBrush brBack = new SolidBrush (Color.FromArgb(16, 248, 177, 0));
        /// <summary>
        /// Opaque brush for the text itself, drawn once over the glow.
        /// </summary>
        SolidBrush brFore = new SolidBrush(Color.FromArgb(253, 232, 117));
        internal Rectangle timeRRect;
        internal Rectangle timePRect;
        internal Rectangle titleRect;
        /// <summary>
        /// Half-width of the glow grid. With 2, the loops in OnPaint run x and y over 0..2, which
        /// gives nine passes offset from -1 to +1 px.
        /// </summary>
        int blurAmount = 2;
        internal Rectangle deco1Rect;
        internal Rectangle deco2Rect;
        internal Rectangle sSplitterRect;
        #endregion 
        #endregion 
        /// <summary>
        /// Volume as a fraction from 0 to 1. OnPaint, volumeChange and the mouse handlers keep it
        /// in that range, and getVolume reports it as a percentage.
        /// </summary>
        double volumeProcentage = 0.5;

        #region Events
        /// <summary>
        /// Each event is raised with the control as sender and empty EventArgs. Listeners read the
        /// new seek position or volume back through getProgress or getVolume.
        /// </summary>
        public event OpenEventDelegate OpenEvent;
        public event SeekChangeDelegate SeekChange;
        public event VolumeChangeDelegate VolumeChange;
        public event ShowPlaylistDelegate ShowPlaylist;
        public event HidePlaylistDelegate HidePlaylist;
        public event PlayEventDelegate PlayEvent;
        public event PauseEventDelegate PauseEvent;
        public event StopEventDelegate StopEvent;
        public event SkipForwardDelegate SkipForward;
        public event SkipBackwardDelegate SkipBackward;
        public event ShowInfoEventDelegate ShowInfoEvent;
        public event HideInfoEventDelegate HideInfoEvent;
        public event ShowSettingsEventDelegate ShowSettingsEvent;
        public event HideSettingsEventDelegate HideSettingsEvent;
        public event fastForwardDelegate fastForward;
        public event rewindDelegate rewind;
        #endregion 

        /// <summary>
        /// Extra text drawn on the time row starting at the title's X. Unlike the other texts, it
        /// is painted even when timePText is empty.
        /// </summary>
        internal string bufferText = "";
        /// <summary>
        /// Animation frame counter for timerAnimate_Tick. Frames 0 to 20 slide the bar in and
        /// frames 20 to 40 slide it out; the starting value decides which part plays next.
        /// </summary>
        int frame = 21;

        public ControlPanel()
        {
            InitializeComponent();
            // Opaque turns off background erasing, so OnPaint must cover the whole control, which
            // it does by stretching backImage first. Double buffering keeps the frequent
            // Invalidate calls from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            titleFormat.Trimming = StringTrimming.EllipsisCharacter;
            titleFormat.Alignment = StringAlignment.Near;
        }

        // Methods and functions
        #region Internal methods

        /// <summary>
        /// Sets the background image and its position
        /// </summary>
        /// <param name="bitmap">Background bitmap</param>
        internal void setBackground(Bitmap bitmap, Rectangle rectangle)
        {
            // backRect and oldBackRect start out equal, so the background is drawn at vertical
            // offset 0 until the animation moves backRect.Y.
            backImage = bitmap;
            this.backRect = rectangle;
            this.oldBackRect = rectangle;
        }

        /// <summary>
        /// The main drawing function, draws everything used in the ControlPanel
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Nearest-neighbour keeps stretched skin pieces, such as the bar middles, sharp
            // instead of blurred at their edges.
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            // Centre-anchored elements move by the difference between the skin's centre and the
            // control's centre. Example: backRect.X 0 and Width 400 give orgCenter 200; a control
            // 600 wide gives curCenter 300, so centerdiff is 100 and those buttons shift 100 px
            // right.
            orgCenter = backRect.X + (backRect.Width / 2);
            curCenter = Width / 2;
            centerdiff = curCenter - orgCenter;


            // Paint order matters: the background goes first, and each later element is drawn over
            // what came before. The background's Y moves with the animation because backRect.Y is
            // subtracted here.
            e.Graphics.DrawImage(backImage, 0, oldBackRect.Y - backRect.Y, Width + 1, Height);
            e.Graphics.DrawImage(deco1Image, deco1Rect.X + centerdiff, deco1Rect.Y - backRect.Y, deco1Rect.Width, deco1Rect.Height);
            // Centre group: both skip buttons, eject, stop, play and deco1 are placed at their
            // skin X plus centerdiff.
            if (skipBState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(skipBImage, skipBRect.X + centerdiff, skipBRect.Y - backRect.Y, skipBRect.Width, skipBRect.Height);
            }
            else if (skipBState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(skipBHImage, skipBHRect.X + centerdiff, skipBHRect.Y - backRect.Y, skipBHRect.Width, skipBHRect.Height);
            }
            else if (skipBState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(skipBPImage, skipBPRect.X + centerdiff, skipBPRect.Y - backRect.Y, skipBPRect.Width, skipBPRect.Height);
            }
            // A state with no branch for this button draws nothing, so the button disappears for
            // that paint.
            if (skipFState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(skipFImage, skipFRect.X + centerdiff, skipFRect.Y - backRect.Y, skipFRect.Width, skipFRect.Height);
            }
            else if (skipFState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(skipFHImage, skipFHRect.X + centerdiff, skipFHRect.Y - backRect.Y, skipFHRect.Width, skipFHRect.Height);
            }
            else if (skipFState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(skipFPImage, skipFPRect.X + centerdiff, skipFPRect.Y - backRect.Y, skipFPRect.Width, skipFPRect.Height);
            }

            if (ejectState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(ejectImage, ejectRect.X + centerdiff, ejectRect.Y - backRect.Y, ejectRect.Width, ejectRect.Height);
            }
            else if (ejectState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(ejectHImage, ejectHRect.X + centerdiff, ejectHRect.Y - backRect.Y, ejectHRect.Width, ejectHRect.Height);
            }
            else if (ejectState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(ejectPImage, ejectPRect.X + centerdiff, ejectPRect.Y - backRect.Y, ejectPRect.Width, ejectPRect.Height);
            }

            if (stopState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(stopImage, stopRect.X + centerdiff, stopRect.Y - backRect.Y, stopRect.Width, stopRect.Height);
            }
            else if (stopState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(stopHImage, stopHRect.X + centerdiff, stopHRect.Y - backRect.Y, stopHRect.Width, stopHRect.Height);
            }
            else if (stopState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(stopPImage, stopPRect.X + centerdiff, stopPRect.Y - backRect.Y, stopPRect.Width, stopPRect.Height);
            }

            // Play has all six states because it toggles between playing (ACTIVE) and paused
            // (STANDARD) in mouseUp.
            if (playState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(playImage, playRect.X + centerdiff, playRect.Y - backRect.Y, playRect.Width, playRect.Height);
            }
            else if (playState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(playHImage, playHRect.X + centerdiff, playHRect.Y - backRect.Y, playHRect.Width, playHRect.Height);
            }
            else if (playState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(playPImage, playPRect.X + centerdiff, playPRect.Y - backRect.Y, playPRect.Width, playPRect.Height);
            }
            else if (playState == ButtonState.ACTIVE)
            {
                e.Graphics.DrawImage(playAImage, playARect.X + centerdiff, playARect.Y - backRect.Y, playARect.Width, playARect.Height);
            }
            else if (playState == ButtonState.ACTIVEHOVER)
            {
                e.Graphics.DrawImage(playAHImage, playAHRect.X + centerdiff, playAHRect.Y - backRect.Y, playAHRect.Width, playAHRect.Height);
            }
            else if (playState == ButtonState.ACTIVEPRESSED)
            {
                e.Graphics.DrawImage(playAPImage, playAPRect.X + centerdiff, playAPRect.Y - backRect.Y, playAPRect.Width, playAPRect.Height);
            }
            // Right-anchored elements keep their distance from the control's right edge. Example:
            // backRect spanning 0 to 400 gives rightEdge 400; at width 600 they are drawn at skin
            // X + 200.
            rightEdge = this.backRect.X + this.backRect.Width;
            e.Graphics.DrawImage(deco2Image, this.Width - rightEdge + deco2Rect.X, deco2Rect.Y - backRect.Y, deco2Rect.Width, deco2Rect.Height);
            if (playlistState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(playlistImage, this.Width - rightEdge + playlistRect.X, playlistRect.Y - backRect.Y, playlistRect.Width, playlistRect.Height);
            }
            else if (playlistState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(playlistHImage, this.Width - rightEdge + playlistHRect.X, playlistHRect.Y - backRect.Y, playlistHRect.Width, playlistHRect.Height);
            }
            else if (playlistState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(playlistPImage, this.Width - rightEdge + playlistPRect.X, playlistPRect.Y - backRect.Y, playlistPRect.Width, playlistPRect.Height);
            }
            else if (playlistState == ButtonState.ACTIVE)
            {
                e.Graphics.DrawImage(playlistAImage, this.Width - rightEdge + playlistARect.X, playlistARect.Y - backRect.Y, playlistARect.Width, playlistARect.Height);
            }
            else if (playlistState == ButtonState.ACTIVEHOVER)
            {
                e.Graphics.DrawImage(playlistAHImage, this.Width - rightEdge + playlistAHRect.X, playlistAHRect.Y - backRect.Y, playlistAHRect.Width, playlistAHRect.Height);
            }
            else if (playlistState == ButtonState.ACTIVEPRESSED)
            {
                e.Graphics.DrawImage(playlistAPImage, this.Width - rightEdge + playlistAPRect.X, playlistAPRect.Y - backRect.Y, playlistAPRect.Width, playlistAPRect.Height);
            }
            if (infoState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(infoImage, this.Width - rightEdge + infoRect.X, infoRect.Y - backRect.Y, infoRect.Width, infoRect.Height);
            }
            else if (infoState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(infoHImage, this.Width - rightEdge + infoHRect.X, infoHRect.Y - backRect.Y, infoHRect.Width, infoHRect.Height);
            }
            else if (infoState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(infoPImage, this.Width - rightEdge + infoPRect.X, infoPRect.Y - backRect.Y, infoPRect.Width, infoPRect.Height);
            }
            else if (infoState == ButtonState.ACTIVE)
            {
                e.Graphics.DrawImage(infoAImage, this.Width - rightEdge + infoARect.X, infoARect.Y - backRect.Y, infoARect.Width, infoARect.Height);
            }
            else if (infoState == ButtonState.ACTIVEHOVER)
            {
                e.Graphics.DrawImage(infoAHImage, this.Width - rightEdge + infoAHRect.X, infoAHRect.Y - backRect.Y, infoAHRect.Width, infoAHRect.Height);
            }
            else if (infoState == ButtonState.ACTIVEPRESSED)
            {
                e.Graphics.DrawImage(infoAPImage, this.Width - rightEdge + infoAPRect.X, infoAPRect.Y - backRect.Y, infoAPRect.Width, infoAPRect.Height);
            }
            if (settingsState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(settingsImage, this.Width - rightEdge + settingsRect.X, settingsRect.Y - backRect.Y, settingsRect.Width, settingsRect.Height);
            }
            else if (settingsState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(settingsHImage, this.Width - rightEdge + settingsHRect.X, settingsHRect.Y - backRect.Y, settingsHRect.Width, settingsHRect.Height);
            }
            else if (settingsState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(settingsPImage, this.Width - rightEdge + settingsPRect.X, settingsPRect.Y - backRect.Y, settingsPRect.Width, settingsPRect.Height);
            }
            else if (settingsState == ButtonState.ACTIVE)
            {
                e.Graphics.DrawImage(settingsAImage, this.Width - rightEdge + settingsARect.X, settingsARect.Y - backRect.Y, settingsARect.Width, settingsARect.Height);
            }
            else if (settingsState == ButtonState.ACTIVEHOVER)
            {
                e.Graphics.DrawImage(settingsAHImage, this.Width - rightEdge + settingsAHRect.X, settingsAHRect.Y - backRect.Y, settingsAHRect.Width, settingsAHRect.Height);
            }
            else if (settingsState == ButtonState.ACTIVEPRESSED)
            {
                e.Graphics.DrawImage(settingsAPImage, this.Width - rightEdge + settingsAPRect.X, settingsAPRect.Y - backRect.Y, settingsAPRect.Width, settingsAPRect.Height);
            }
            if (fastforwardState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(fastforwardImage, this.Width - rightEdge + fastforwardRect.X, fastforwardRect.Y - backRect.Y, fastforwardRect.Width, fastforwardRect.Height);
            }
            else if (fastforwardState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(fastforwardHImage, this.Width - rightEdge + fastforwardHRect.X, fastforwardHRect.Y - backRect.Y, fastforwardHRect.Width, fastforwardHRect.Height);
            }
            else if (fastforwardState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(fastforwardPImage, this.Width - rightEdge + fastforwardPRect.X, fastforwardPRect.Y - backRect.Y, fastforwardPRect.Width, fastforwardPRect.Height);
            }
            // Rewind is left-anchored, so it stays at its skin position relative to the
            // background's left edge whatever the width.
            if (rewindState == ButtonState.STANDARD)
            {
                e.Graphics.DrawImage(rewindImage, rewindRect.X - backRect.X, rewindRect.Y - backRect.Y, rewindRect.Width, rewindRect.Height);
            }
            else if (rewindState == ButtonState.HOVER)
            {
                e.Graphics.DrawImage(rewindHImage, rewindHRect.X - backRect.X, rewindHRect.Y - backRect.Y, rewindHRect.Width, rewindHRect.Height);
            }
            else if (rewindState == ButtonState.PRESSED)
            {
                e.Graphics.DrawImage(rewindPImage, rewindPRect.X - backRect.X, rewindPRect.Y - backRect.Y, rewindPRect.Width, rewindPRect.Height);
            }
            // Free width for the volume bar between the centred skip-forward button and the
            // right-anchored settings button, with an 8 px gap on each side. volumeEnd -
            // volumeBegin equals volumeSpace before the adjustments below.
            volumeSpace = this.Width - rightEdge + settingsRect.X - skipFRect.Width - (skipFRect.X + centerdiff) - 16;
            volumeBegin = skipFRect.Width + skipFRect.X + centerdiff + 8;
            volumeEnd = this.Width - rightEdge + settingsRect.X - 8;
            // With no surplus, the bar fills the whole gap. With a surplus of over 18 px per side,
            // it moves to its skin position and the volume icon is shown. Example:
            // volBackRect.Width 100 and volumeSpace 120 give margin 10, so each end moves in 10 px
            // and the bar is exactly 100 long; a volumeSpace of 140 gives margin 20 and the skin
            // layout.
            if (volumeSpace > volBackRect.Width)
            {
                int margin = (volumeSpace - volBackRect.Width) / 2;
                if (margin > 18)
                {
                    volumeBegin = this.Width - rightEdge + volBackRect.X;
                    volumeEnd = this.Width - rightEdge + volBackRect.X + volBackRect.Width;
                    e.Graphics.DrawImage(volumeImage, this.Width - rightEdge + volumeRect.X, volumeRect.Y - backRect.Y, volumeRect.Width, volumeRect.Height);
                }
                else
                {
                    volumeBegin = skipFRect.Width + skipFRect.X + centerdiff + 8 + margin;
                    volumeEnd = this.Width - rightEdge + settingsRect.X - 8 - margin;
                }
            }
            // Three-piece track: the caps are drawn unscaled at each end, and the middle is
            // stretched from begin+20 over end-begin-40 px, so the caps are taken to be 20 px
            // wide.
            e.Graphics.DrawImage(voltback, volumeBegin, volBackRect.Y - backRect.Y);
            e.Graphics.DrawImage(volback, volumeBegin + 20, volBackRect.Y - backRect.Y, volumeEnd - volumeBegin - 40, volBackRect.Height);
            e.Graphics.DrawImage(volbback, volumeEnd - 20, volBackRect.Y - backRect.Y);
            // Inset of the fill inside the track, taken from the skin. It is reused by the mouse
            // handlers for hit-testing the bar.
            vpDiff = volumeProgressRect.X - volBackRect.X;
            // Clamped here too, whatever set volumeProcentage; the mouse handlers already keep it
            // at 1 or below before they report it.
            if (volumeProcentage > 1)
            {
                volumeProcentage = 1;
            }
            else if (volumeProcentage < 0)
            {
                volumeProcentage = 0;
            }
            // Fill length over the inset track. Example: volumeBegin 100, volumeEnd 200, vpDiff 3
            // and volume 0.5 give (100 - 6) * 0.5 = 47 px.
            vpLength = (int)((volumeEnd - volumeBegin - vpDiff * 2) * volumeProcentage);
            // The handle travels over 12 px less than the fill. In the same example, h = (100 - 12
            // - 6) * 0.5 = 41, and the handle is drawn at 100 + 3 + 41 - 4 = 140.
            int h = (int)((volumeEnd - volumeBegin - 12 - vpDiff * 2) * volumeProcentage);
            // The fill is a fixed left piece plus a middle stretched from 5 px in, so the
            // stretched part is vpLength - 5 wide.
            e.Graphics.DrawImage(volleftprog, volumeBegin + vpDiff, volumeProgressRect.Y - backRect.Y);
            e.Graphics.DrawImage(volprogress, volumeBegin + vpDiff + 5, volumeProgressRect.Y - backRect.Y, vpLength - 5, volumeProgressRect.Height);
            e.Graphics.DrawImage(volhandle, volumeBegin + vpDiff + h - 4, volumeHandleRect.Y - backRect.Y);
            // Right edge of the screen area in control coordinates, compared with where the
            // centred skip-back button starts. It also limits the width of every text drawn below.
            int screenBackEnd = screenBackRect.X + screenBackRect.Width - backRect.X;
            int screenBreak = centerdiff + skipBRect.X;
            // If the screen would come within 5 px of the skip-back button, it is rebuilt from
            // pieces. The right cap is placed so that it ends 5 px before the button, assuming 20
            // px wide caps, and the middle (width screenBreak - left - 45) fills the space between
            // the caps.
            if (screenBreak - screenBackEnd < 5)
            {
                screenBackEnd = screenBreak - 5;
                e.Graphics.DrawImage(screenBackLeft, screenBackRect.X - backRect.X, screenBackRect.Y - backRect.Y);
                e.Graphics.DrawImage(screenBackMiddle, screenBackRect.X - backRect.X + 20, screenBackRect.Y - backRect.Y, screenBreak - screenBackRect.X + backRect.X - 45, screenBackRect.Height);
                e.Graphics.DrawImage(screenBackRight, screenBreak - 25, screenBackRect.Y - backRect.Y);
            }
            else
            {
                e.Graphics.DrawImage(screenBackImage, screenBackRect.X - backRect.X, screenBackRect.Y - backRect.Y);
            }

            // The seek bar starts at its left-anchored skin X and ends right-anchored, so it
            // stretches with the control width. Its middle section is 39 px shorter than the span.
            seekBarBegin = seekBackRect.X - backRect.X;
            seekBarEnd = this.Width - rightEdge + seekBackRect.X + seekBackRect.Width;
            e.Graphics.DrawImage(seekLBack, seekBarBegin, seekBackRect.Y - backRect.Y);
            e.Graphics.DrawImage(seekBack, seekBarBegin + 20, seekBackRect.Y - backRect.Y, seekBarEnd - seekBarBegin - 39, seekBackRect.Height);
            e.Graphics.DrawImage(seekRBack, seekBarEnd - 20, seekBackRect.Y - backRect.Y);
            progDiff = seekprogressRect.X - seekBackRect.X;
            // NaN and negative progress both paint as 0 and values above 1 as 1. The value is
            // written back, so getProgress afterwards returns the clamped value.
            if (Double.IsNaN(seekProcentage) || seekProcentage < 0)
            {
                seekProcentage = 0;
            }
            else if (seekProcentage > 1)
            {
                seekProcentage = 1;
            }
            // Fill length over the inset track. Example: seekBarBegin 10, seekBarEnd 510, progDiff
            // 4 and progress 0.25 give (500 - 8) * 0.25 = 123 px.
            int l = (int)((seekBarEnd - seekBarBegin - progDiff * 2) * seekProcentage);
            // The handle travels over the track less its own width plus 8, so at progress 1 it
            // stays near the right end instead of running past it.
            int handleOffset = (int)((seekBarEnd - seekBarBegin - seekHandleRect.Width + 8 - progDiff * 2) * seekProcentage);
            e.Graphics.DrawImage(seekleftprog, seekBarBegin + progDiff, seekprogressRect.Y - backRect.Y);
            e.Graphics.DrawImage(seekprogress, seekBarBegin + progDiff + 5, seekprogressRect.Y - backRect.Y, l - 5, seekprogressRect.Height);
            e.Graphics.DrawImage(seekHandle, seekBarBegin + progDiff + handleOffset - 3, seekHandleRect.Y - backRect.Y);
            e.Graphics.DrawImage(dragImage, this.Width - rightEdge + dragRect.X, dragRect.Y - backRect.Y);
            // The splitter and the three texts appear only while played-time text is set. Each
            // text gets nine faint glow passes over a 3x3 grid of 1 px offsets, then one solid
            // pass on top.
            if (timePText.Length > 0)
            {
                e.Graphics.DrawImage(this.sSplitterImage, sSplitterRect.X - backRect.X, sSplitterRect.Y - backRect.Y);
                for (int x = 0; x <= blurAmount; x++)
                {
                    for (int y = 0; y <= blurAmount; y++)
                    {
                        // Each text box is as wide as the space from the text's X to
                        // screenBackEnd, so the title's ellipsis trimming takes effect before the
                        // screen's right edge.
                        textRect = new Rectangle(titleRect.X - backRect.X + x - blurAmount / 2, titleRect.Y - backRect.Y + y - 2 - blurAmount / 2, screenBackEnd - titleRect.X, titleRect.Height + 3);
                        e.Graphics.DrawString(titleText, titleFont, brBack, textRect, titleFormat);
                    }
                }
                textRect = new Rectangle(titleRect.X - backRect.X + blurAmount / 2, titleRect.Y - backRect.Y - 2, screenBackEnd - titleRect.X, titleRect.Height+3);
                e.Graphics.DrawString(titleText, titleFont, brFore, textRect, titleFormat);

                for (int x = 0; x <= blurAmount; x++)
                {
                    for (int y = 0; y <= blurAmount; y++)
                    {
                        textRect = new Rectangle(timePRect.X - backRect.X + x - blurAmount / 2, timePRect.Y - backRect.Y + y-2-blurAmount/2, screenBackEnd - timePRect.X, timePRect.Height + 6);
                        e.Graphics.DrawString(timePText, timePFont, brBack, textRect);
                    }
                }
                textRect = new Rectangle(timePRect.X - backRect.X + blurAmount / 2, timePRect.Y - backRect.Y-2, screenBackEnd - timePRect.X, timePRect.Height + 5);
                e.Graphics.DrawString(timePText, timePFont, brFore, textRect);

                for (int x = 0; x <= blurAmount; x++)
                {
                    for (int y = 0; y <= blurAmount; y++)
                    {
                        textRect = new Rectangle(timeRRect.X - backRect.X + x - blurAmount / 2, timeRRect.Y - backRect.Y + y-2-blurAmount/2, screenBackEnd - timeRRect.X, timeRRect.Height + 4);
                        e.Graphics.DrawString(timeRText, timeRFont, brBack, textRect);
                    }
                }
                textRect = new Rectangle(timeRRect.X - backRect.X + blurAmount / 2, timeRRect.Y - backRect.Y-2, screenBackEnd - timeRRect.X, timeRRect.Height + 3);
                e.Graphics.DrawString(timeRText, timeRFont, brFore, textRect);
                textRect = new Rectangle(timePRect.X - backRect.X + blurAmount/2, timePRect.Y - backRect.Y-2, screenBackEnd - timePRect.X, timePRect.Height + 5);
                e.Graphics.DrawString(timePText, timePFont, brFore, textRect);
            }
            // The buffer text uses the title's X and the remaining-time row and font, with the
            // same glow-then-solid drawing.
            for (int x = 0; x <= blurAmount; x++)
            {
                for (int y = 0; y <= blurAmount; y++)
                {
                    textRect = new Rectangle(titleRect.X - backRect.X + x - blurAmount / 2, timeRRect.Y - backRect.Y + y - 2 - blurAmount / 2, screenBackEnd - timeRRect.X, timeRRect.Height + 4);
                    e.Graphics.DrawString(bufferText, timeRFont, brBack, textRect);
                }
            }
            textRect = new Rectangle(titleRect.X - backRect.X + blurAmount / 2, timeRRect.Y - backRect.Y - 2, screenBackEnd - timeRRect.X, timeRRect.Height + 3);
            e.Graphics.DrawString(bufferText, timeRFont, brFore, textRect);
        }
        #endregion 

        private void ControlPanel_Resize(object sender, EventArgs e)
        {
            // Everything is positioned from the current Width at paint time, so a resize only
            // needs a repaint.
            this.Invalidate();
        }
        #region Internal functions

        /// <summary>
        /// Drops any hover look: HOVER goes to STANDARD for all ten buttons, and ACTIVEHOVER goes
        /// back to ACTIVE for play, info and playlist. Pressed states are left as they are, so a
        /// press still counts after the pointer moves off and back.
        /// </summary>
        private void resetStandard()
        {
            if (playState == ButtonState.HOVER)
            { 
                playState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (stopState == ButtonState.HOVER)
            {
                stopState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (ejectState == ButtonState.HOVER)
            {
                ejectState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (skipBState == ButtonState.HOVER)
            {
                skipBState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (skipFState == ButtonState.HOVER)
            {
                skipFState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (playlistState == ButtonState.HOVER)
            {
                playlistState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (settingsState == ButtonState.HOVER)
            {
                settingsState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (infoState == ButtonState.HOVER)
            {
                infoState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (fastforwardState == ButtonState.HOVER)
            {
                fastforwardState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (rewindState == ButtonState.HOVER)
            {
                rewindState = ButtonState.STANDARD;
                this.Invalidate();
            }
            if (playState == ButtonState.ACTIVEHOVER)
            {
                playState = ButtonState.ACTIVE;
                this.Invalidate();
            }
            if (infoState == ButtonState.ACTIVEHOVER)
            {
                infoState = ButtonState.ACTIVE;
                this.Invalidate();
            }
            if (playlistState == ButtonState.ACTIVEHOVER)
            {
                playlistState = ButtonState.ACTIVE;
                this.Invalidate();
            }
        }
        #endregion 

        #region ButtonPresses
        private void ControlPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // The resize cursor appears only when no left-drag is in progress, the pointer is
            // within 5 px of the bottom edge and the bar is not in fullscreen mode.
            if (e.Button != MouseButtons.Left)
            {
                if (this.Height - e.Y < 5 && !fullScreen)
                {
                    this.Cursor = Cursors.SizeNS;
                }
                else
                    if (this.Cursor != Cursors.Default)
                {
                    this.Cursor = Cursors.Default;
                }
            }
            // While a bar drag started in MouseDown is active, moves update that bar instead of
            // button hover states. Only a left-button move strictly inside the bar's span changes
            // the value.
            if (seekBarDown)
            {
                if (seekBarBegin + progDiff < e.X && seekBarEnd - progDiff > e.X && e.Button == MouseButtons.Left)
                {
                    // Same mapping as in MouseDown. Example: seekBarBegin 10, progDiff 4 and
                    // usable length 492 give e.X 137 -> offset 123 -> progress 0.25.
                    double offset = e.X - seekBarBegin - progDiff;
                    seekProcentage = offset / (seekBarEnd - seekBarBegin - progDiff * 2);
                    this.Invalidate();
                    if (SeekChange != null)
                    {
                        SeekChange(this, new EventArgs());
                    }
                }
            }
            else if (volumeBarDown)
            {
                if (volumeBegin + vpDiff < e.X && volumeEnd + vpDiff > e.X && e.Button == MouseButtons.Left)
                {
                    double offset = e.X - volumeBegin - vpDiff;
                    // Capped at 1 because the accepted X range reaches vpDiff past volumeEnd,
                    // while the length it is divided by is inset by vpDiff at both ends.
                    volumeProcentage = Math.Min(1, offset / (volumeEnd - volumeBegin - vpDiff * 2));
                    this.Invalidate();
                    if (VolumeChange != null)
                    {
                        VolumeChange(this, new EventArgs());
                    }
                }
            }
            else
            {
                updateStates(new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Recomputes hover looks for a point in control coordinates. All hovers are cleared first,
        /// then the first button in this else-if chain whose resting rectangle strictly contains
        /// the point is highlighted, so at most one button hovers. Positions use the centerdiff and
        /// rightEdge from the last paint.
        /// </summary>
        internal void updateStates(Point e)
        {
            resetStandard(); 
            this.Invalidate();
            if (skipBRect.X + centerdiff < e.X && skipBRect.X + centerdiff + skipBRect.Width > e.X && skipBRect.Y - backRect.Y < e.Y && skipBRect.Y - backRect.Y + skipBRect.Height > e.Y)
            {
                // A pressed button keeps its pressed look when hovered, so the release in mouseUp
                // still finds it PRESSED.
                if (skipBState != ButtonState.PRESSED)
                {
                    
                    skipBState = ButtonState.HOVER;
                    
                }
            }
            else if (skipFRect.X + centerdiff < e.X && skipFRect.X + centerdiff + skipFRect.Width > e.X && skipFRect.Y - backRect.Y < e.Y && skipFRect.Y - backRect.Y + skipFRect.Height > e.Y)
            {
                if (skipFState != ButtonState.PRESSED)
                {
                    
                    skipFState = ButtonState.HOVER;
                    
                }
                this.Invalidate();
            }
            else if (playRect.X + centerdiff < e.X && playRect.X + centerdiff + playRect.Width > e.X && playRect.Y - backRect.Y < e.Y && playRect.Y - backRect.Y + playRect.Height > e.Y)
            {
                
                // Toggle buttons stay in their own family: STANDARD becomes HOVER and ACTIVE
                // becomes ACTIVEHOVER. Pressed states are left alone.
                if (playState == ButtonState.STANDARD)
                {
                    playState = ButtonState.HOVER;
                    
                }
                else if (playState == ButtonState.ACTIVE)
                {
                    playState = ButtonState.ACTIVEHOVER;
                    
                }
                this.Invalidate();
            }
            else if (stopRect.X + centerdiff < e.X && stopRect.X + centerdiff + stopRect.Width > e.X && stopRect.Y - backRect.Y < e.Y && stopRect.Y - backRect.Y + stopRect.Height > e.Y)
            {
                if (stopState != ButtonState.PRESSED)
                {
                    
                    stopState = ButtonState.HOVER;
                    
                }
                this.Invalidate();
            }
            else if (ejectRect.X + centerdiff < e.X && ejectRect.X + centerdiff + ejectRect.Width > e.X && ejectRect.Y - backRect.Y < e.Y && ejectRect.Y - backRect.Y + ejectRect.Height > e.Y)
            {
                if (ejectState != ButtonState.PRESSED)
                {
                    ejectState = ButtonState.HOVER;
                    
                }
                this.Invalidate();
            }
            else if ((this.Width - rightEdge + playlistRect.X) < e.X && (this.Width - rightEdge + playlistRect.X + playlistRect.Width) > e.X && playlistRect.Y - backRect.Y < e.Y && playlistRect.Y - backRect.Y + playlistRect.Height > e.Y)
            {
                if (playlistState == ButtonState.STANDARD)
                {
                    playlistState = ButtonState.HOVER;
                    
                }
                else if (playlistState == ButtonState.ACTIVE)
                {
                    playlistState = ButtonState.ACTIVEHOVER;
                    
                }
                this.Invalidate();
            }
            else if ((this.Width - rightEdge + infoRect.X) < e.X && (this.Width - rightEdge + infoRect.X + infoRect.Width) > e.X && infoRect.Y - backRect.Y < e.Y && infoRect.Y - backRect.Y + infoRect.Height > e.Y)
            {
                if (infoState == ButtonState.STANDARD)
                {
                    infoState = ButtonState.HOVER;
                    
                }
                else if (infoState == ButtonState.ACTIVE)
                {
                    infoState = ButtonState.ACTIVEHOVER;
                    
                }
                this.Invalidate();
            }
            else if ((this.Width - rightEdge + settingsRect.X) < e.X && (this.Width - rightEdge + settingsRect.X + settingsRect.Width) > e.X && settingsRect.Y - backRect.Y < e.Y && settingsRect.Y - backRect.Y + settingsRect.Height > e.Y)
            {
                // Settings only takes the plain hover here; an ACTIVE settings state gets no hover
                // variant.
                if (settingsState == ButtonState.STANDARD)
                {
                    settingsState = ButtonState.HOVER;
                    
                }
                this.Invalidate();
            }
            else if ((this.Width - rightEdge + fastforwardRect.X) < e.X && (this.Width - rightEdge + fastforwardRect.X + fastforwardRect.Width) > e.X && fastforwardRect.Y - backRect.Y < e.Y && fastforwardRect.Y - backRect.Y + fastforwardRect.Height > e.Y)
            {
                if (fastforwardState != ButtonState.PRESSED)
                {
                    
                    fastforwardState = ButtonState.HOVER;
                    
                }
                this.Invalidate();
            }
            else if ((rewindRect.X - backRect.X) < e.X && (rewindRect.X - backRect.X + rewindRect.Width) > e.X && rewindRect.Y - backRect.Y < e.Y && rewindRect.Y - backRect.Y + rewindRect.Height > e.Y)
            {
                if (rewindState != ButtonState.PRESSED)
                {
                    
                    rewindState = ButtonState.HOVER;
                    
                }
                this.Invalidate();
            }
        }
        
        /// <summary>
        /// Starts a press: the first element in this chain under the pointer takes it. Most buttons
        /// only change state here and raise their event on release in mouseUp. Settings,
        /// fast-forward and rewind raise their events right away. A hit on the seek or volume bar
        /// (with 5 px of extra height) also starts a drag.
        /// </summary>
        private void ControlPanel_MouseDown(object sender, MouseEventArgs e)
        {
            this.Invalidate();
            if (skipBRect.X + centerdiff < e.X && skipBRect.X + centerdiff + skipBRect.Width > e.X && skipBRect.Y - backRect.Y < e.Y && skipBRect.Y - backRect.Y + skipBRect.Height > e.Y)
            {
                skipBState = ButtonState.PRESSED;
                
                this.Invalidate();
            }
            else if (skipFRect.X + centerdiff < e.X && skipFRect.X + centerdiff + skipFRect.Width > e.X && skipFRect.Y - backRect.Y < e.Y && skipFRect.Y - backRect.Y + skipFRect.Height > e.Y)
            {
                skipFState = ButtonState.PRESSED;
                
                this.Invalidate();
            }
            else if (playRect.X + centerdiff < e.X && playRect.X + centerdiff + playRect.Width > e.X && playRect.Y - backRect.Y < e.Y && playRect.Y - backRect.Y + playRect.Height > e.Y)
            {
                
                // The toggle family decides the pressed variant, and mouseUp later reads it as
                // play (PRESSED) or pause (ACTIVEPRESSED).
                if (playState == ButtonState.STANDARD || playState == ButtonState.HOVER)
                {
                    playState = ButtonState.PRESSED;
                    
                }
                else if (playState == ButtonState.ACTIVE || playState == ButtonState.ACTIVEHOVER)
                {
                    playState = ButtonState.ACTIVEPRESSED;
                    
                }
                
            }
            else if (stopRect.X + centerdiff < e.X && stopRect.X + centerdiff + stopRect.Width > e.X && stopRect.Y - backRect.Y < e.Y && stopRect.Y-backRect.Y + stopRect.Height > e.Y)
            {
                stopState = ButtonState.PRESSED;
                
                this.Invalidate();
            }
            else if (ejectRect.X + centerdiff < e.X && ejectRect.X + centerdiff + ejectRect.Width > e.X && ejectRect.Y - backRect.Y < e.Y && ejectRect.Y - backRect.Y + ejectRect.Height > e.Y)
            {
                ejectState = ButtonState.PRESSED;
                
                this.Invalidate();
            }
            else if ((this.Width - rightEdge + playlistRect.X) < e.X && (this.Width - rightEdge + playlistRect.X + playlistRect.Width) > e.X && playlistRect.Y - backRect.Y < e.Y && playlistRect.Y - backRect.Y + playlistRect.Height > e.Y)
            {
                if (playlistState == ButtonState.STANDARD || playlistState == ButtonState.HOVER)
                {
                    playlistState = ButtonState.PRESSED;
                    
                }
                else if (playlistState == ButtonState.ACTIVE || playlistState == ButtonState.ACTIVEHOVER)
                {
                    playlistState = ButtonState.ACTIVEPRESSED;
                    
                }
                this.Invalidate();
            }
            else if ((this.Width - rightEdge + infoRect.X) < e.X && (this.Width - rightEdge + infoRect.X + infoRect.Width) > e.X && infoRect.Y - backRect.Y < e.Y && infoRect.Y - backRect.Y + infoRect.Height > e.Y)
            {
                if (infoState == ButtonState.STANDARD || infoState == ButtonState.HOVER)
                {
                    infoState = ButtonState.PRESSED;
                    
                }
                else if (infoState == ButtonState.ACTIVE || infoState == ButtonState.ACTIVEHOVER)
                {
                    infoState = ButtonState.ACTIVEPRESSED;
                    
                }
                this.Invalidate();
            }
            else if ((this.Width - rightEdge + settingsRect.X) < e.X && (this.Width - rightEdge + settingsRect.X + settingsRect.Width) > e.X && settingsRect.Y - backRect.Y < e.Y && settingsRect.Y - backRect.Y + settingsRect.Height > e.Y)
            {
                // Settings raises show or hide on the press itself, chosen by whether it was in
                // the plain or the active family.
                if (settingsState == ButtonState.STANDARD || settingsState == ButtonState.HOVER)
                {
                    settingsState = ButtonState.PRESSED;
                    if (ShowSettingsEvent != null)
                    {
                        ShowSettingsEvent(this, new EventArgs());
                    }
                }
                else if (settingsState == ButtonState.ACTIVE || settingsState == ButtonState.ACTIVEHOVER)
                {
                    settingsState = ButtonState.ACTIVEPRESSED;
                    if (HideSettingsEvent != null)
                    {
                        HideSettingsEvent(this, new EventArgs());
                    }
                }
                this.Invalidate();
            }
            else if ((this.Width - rightEdge + fastforwardRect.X) < e.X && (this.Width - rightEdge + fastforwardRect.X + fastforwardRect.Width) > e.X && fastforwardRect.Y - backRect.Y < e.Y && fastforwardRect.Y - backRect.Y + fastforwardRect.Height > e.Y)
            {
                fastforwardState = ButtonState.PRESSED;
                if (fastForward != null)
                {
                    fastForward(this, new EventArgs());
                }
                this.Invalidate();
            }
            else if ((rewindRect.X - backRect.X) < e.X && (rewindRect.X - backRect.X + rewindRect.Width) > e.X && rewindRect.Y - backRect.Y < e.Y && rewindRect.Y - backRect.Y + rewindRect.Height > e.Y)
            {
                rewindState = ButtonState.PRESSED;
                if (rewind != null)
                {
                    rewind(this, new EventArgs());
                }
                this.Invalidate();
            }
            else if (seekBarBegin + progDiff < e.X && seekBarEnd - progDiff > e.X && seekprogressRect.Y - 5 - backRect.Y < e.Y && seekprogressRect.Y + 5 - backRect.Y + seekprogressRect.Height > e.Y)
            {
                double offset = e.X - seekBarBegin - progDiff;
                seekProcentage = offset / (seekBarEnd - seekBarBegin - progDiff * 2);
                seekBarDown = true;
                this.Invalidate();
                if (SeekChange != null)
                {
                    SeekChange(this, new EventArgs());
                }
            }
            else if (volumeBegin + vpDiff < e.X && volumeEnd + vpDiff > e.X && volumeProgressRect.Y - 5 - backRect.Y < e.Y && volumeProgressRect.Y + 5 - backRect.Y + volumeProgressRect.Height > e.Y)
            {
                // Example: volumeBegin 100, vpDiff 3 and span 100 give a usable length of 94, so a
                // click at X 150 gives offset 47 and volume 0.5.
                double offset = e.X - volumeBegin - vpDiff;
                volumeProcentage = Math.Min(1, offset / (volumeEnd - volumeBegin - vpDiff * 2));
                volumeBarDown = true;
                this.Invalidate();
                if (VolumeChange != null)
                {
                    VolumeChange(this, new EventArgs());
                }
            }

        }
        
        private void ControlPanel_MouseUp(object sender, MouseEventArgs e)
        {
            mouseUp();
            
            this.Invalidate();
        }
        /// <summary>
        /// Ends any bar drag and completes at most one pending press: the first pressed button in
        /// this else-if order raises its event and moves to its next state. Play and playlist
        /// toggle between STANDARD and ACTIVE; eject, stop and both skips return to STANDARD. A
        /// release anywhere counts, because the position is not checked again.
        /// </summary>
        private void mouseUp()
        {
            volumeBarDown = false;
            seekBarDown = false;
            // Play toggles: a press from the plain family plays and becomes ACTIVE, and a press
            // from the active family pauses and returns to STANDARD.
            if (playState == ButtonState.PRESSED)
            {
                if (PlayEvent != null)
                {
                    PlayEvent(this, new EventArgs());
                }
                playState = ButtonState.ACTIVE;
            }
            else if (playState == ButtonState.ACTIVEPRESSED)
            {
                if (PauseEvent != null)
                {
                    PauseEvent(this, new EventArgs());
                }
                playState = ButtonState.STANDARD;
            }

            else if (playlistState == ButtonState.PRESSED)
            {
                if (ShowPlaylist != null)
                {
                    ShowPlaylist(this, new EventArgs());
                }
                playlistState = ButtonState.ACTIVE;
            }
            else if (playlistState == ButtonState.ACTIVEPRESSED)
            {
                if (HidePlaylist != null)
                {
                    HidePlaylist(this, new EventArgs());
                }
                playlistState = ButtonState.STANDARD;
            }

            else if (infoState == ButtonState.PRESSED)
            {
                if (ShowInfoEvent != null)
                {
                    ShowInfoEvent(this, new EventArgs());
                }
            }
            else if (infoState == ButtonState.ACTIVEPRESSED)
            {
                if (HideInfoEvent != null)
                {
                    HideInfoEvent(this, new EventArgs());
                }

            }

            else if (ejectState == ButtonState.PRESSED)
            {
                if (OpenEvent != null)
                {
                    OpenEvent(this, new EventArgs());
                }
                ejectState = ButtonState.STANDARD;
            }
            else if (stopState == ButtonState.PRESSED)
            {
                if (StopEvent != null)
                {
                    StopEvent(this, new EventArgs());
                }
                stopState = ButtonState.STANDARD;
            }
            else if (skipBState == ButtonState.PRESSED)
            {
                if (SkipBackward != null)
                {
                    SkipBackward(this, new EventArgs());
                }
                skipBState = ButtonState.STANDARD;
            }
            else if (skipFState == ButtonState.PRESSED)
            {
                if (SkipForward != null)
                {
                    SkipForward(this, new EventArgs());
                }
                skipFState = ButtonState.STANDARD;
            }
        }
        #endregion 

        private void ControlPanel_MouseLeave(object sender, EventArgs e)
        {
            // Clears hover looks through resetStandard without touching pressed or plain states.
            resetStandard();
        }
        #region Publics
        /// <summary>
        /// Takes a playback ratio, expected between 0 and 1, and repaints. Out-of-range or NaN
        /// values are clamped when OnPaint draws.
        /// </summary>
        internal void setProgress(double progRatio)
        {
            seekProcentage = progRatio;
            this.Invalidate();
        }
        internal double getProgress()
        {
            return seekProcentage;
        }
        /// <summary>
        /// Volume as a whole percentage, truncated: 0.576 reports 57.
        /// </summary>
        internal int getVolume()
        {
            return (int)(volumeProcentage * 100);
        }
        #endregion 
        #region animation 
        /// <summary>
        /// Leaving fullscreen stops any slide and snaps the bar back to its skin position. Entering
        /// fullscreen starts the timer at frame 20, which plays the slide-out half of the animation
        /// and then hides the control.
        /// </summary>
        internal void setFullscreen(bool fullScreen)
        {
            this.fullScreen = fullScreen;
            if (!fullScreen)
            {
                timerAnimate.Stop();
                this.Visible = true;
                this.backRect.Y = oldBackRect.Y;
                this.Invalidate();
            }
            else
            {
                this.frame = 20;
                timerAnimate.Start();
            }
        }
        private void timerAnimate_Tick(object sender, EventArgs e)
        {
            // The offset follows a parabola: 400 - (40f - f²) is 400 at frame 0, 0 at frame 20 and
            // 400 again at frame 40. Scaled by Height/400, the bar is fully out at the ends and in
            // place at the middle. Example: Height 40 and frame 10 give 0.1 * (400 - 300) = 10 px
            // down.
            double pixelsPerUnit = (double)oldBackRect.Height / 400;
            // Lowering backRect.Y raises every drawn Y, because OnPaint subtracts it, so a larger
            // offset moves the bar further down out of view.
            this.backRect.Y = oldBackRect.Y - (int)(pixelsPerUnit * (400 - (40 * frame - frame * frame)));
            frame++;
            this.Invalidate(); 
            // The frame is checked after the increment. Reaching 40 ends the slide-out, resets to
            // frame 0 for the next slide-in and hides the control. Reaching 20 ends a slide-in
            // with the last painted frame being 19.
            if (frame == 40)
            {
                this.frame = 0;
                timerAnimate.Stop();
                this.Visible = false;
                
            }
            else if (frame == 20)
            {
                timerAnimate.Stop();
            }
        }
        /// <summary>
        /// Shows the control and resumes the animation from the current frame. After a slide-out
        /// this is frame 0, so the bar slides back in and stops at frame 20.
        /// </summary>
        internal void animate()
        {
            this.Visible = true;
            timerAnimate.Start();
        }
        #endregion

        /// <summary>
        /// Steps the volume by p percent, for example 0.5 with p = 10 gives 0.6, then clamps to
        /// 0..1. VolumeChange is raised even when the clamp leaves the value unchanged.
        /// </summary>
        internal void volumeChange(int p)
        {
            volumeProcentage = volumeProcentage + p / 100.0;
            if (volumeProcentage < 0)
            {
                volumeProcentage = 0;
            }
            else if (volumeProcentage > 1)
            {
                volumeProcentage = 1;
            }
            this.Invalidate();
            if (VolumeChange != null)
            {
                VolumeChange(this, new EventArgs());
            }
        }

        /// <summary>
        /// Layout values computed in OnPaint and read later by the mouse handlers, so hit-testing
        /// follows the most recent paint. Before the first paint they are all zero.
        /// </summary>
        int volumeSpace;
        int orgCenter;
        int curCenter;
        int centerdiff;
        Rectangle textRect;
        int rightEdge;
        int seekBarBegin;
        int seekBarEnd;
        int progDiff;
        /// <summary>
        /// Seek position as a fraction; OnPaint clamps it to 0..1 and replaces NaN with 0.
        /// </summary>
        double seekProcentage = 0;
        int volumeBegin;
        int volumeEnd;
        int vpDiff;
        int vpLength; 
        /// <summary>
        /// Drag flags set by a press on a bar in MouseDown and cleared in mouseUp. While one is
        /// set, MouseMove updates that bar instead of hover states.
        /// </summary>
        bool seekBarDown = false;
        bool volumeBarDown = false;
        /// <summary>
        /// Set through setFullscreen; while true, the bottom-edge resize cursor is not shown.
        /// </summary>
        bool fullScreen = false;

        #region Delegates
        /// <summary>
        /// All sixteen delegates share the standard (sender, EventArgs) shape; they differ only in
        /// name, one per event above.
        /// </summary>
        public delegate void OpenEventDelegate(object sender, EventArgs e);
        public delegate void SeekChangeDelegate(object sender, EventArgs e);
        public delegate void VolumeChangeDelegate(object sender, EventArgs e);
        public delegate void ShowPlaylistDelegate(object sender, EventArgs e);
        public delegate void HidePlaylistDelegate(object sender, EventArgs e);
        public delegate void PlayEventDelegate(object sender, EventArgs e);
        public delegate void PauseEventDelegate(object sender, EventArgs e);
        public delegate void StopEventDelegate(object sender, EventArgs e);
        public delegate void SkipForwardDelegate(object sender, EventArgs e);
        public delegate void SkipBackwardDelegate(object sender, EventArgs e);
        public delegate void ShowInfoEventDelegate(object sender, EventArgs e);
        public delegate void HideInfoEventDelegate(object sender, EventArgs e);
        public delegate void ShowSettingsEventDelegate(object sender, EventArgs e);
        public delegate void HideSettingsEventDelegate(object sender, EventArgs e);
        public delegate void fastForwardDelegate(object sender, EventArgs e);
        public delegate void rewindDelegate(object sender, EventArgs e);
        #endregion 

        private void ControlPanel_MouseLeave_1(object sender, EventArgs e)
        {

        }
    }
}
