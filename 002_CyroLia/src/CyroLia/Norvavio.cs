/*
 * Builds the main player window: a borderless form with a tab strip on top, a control panel along
 * the bottom, thin edge strips at both sides, and a split area holding the library panes and a
 * playlist. The constructor runs in a fixed order. It signals the splash window, builds the child
 * controls, restores the saved bounds and window state, loads skin, configuration, visualization
 * and key map, sets the file dialog filters, and then marks loading complete. The designer code
 * only routes child control events to handlers on this form. Key presses are also routed to
 * handleKeys from ProcessCmdKey, whichever child control has focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using Microsoft.VisualBasic;
using Un4seen.Bass;
using CyroLia.Properties;
using Microsoft.VisualBasic.ApplicationServices;

namespace CyroLia
{
    public partial class Norvavio : Form
    {
        /// <summary>
        /// Custom message id sent to the splash window, which is found by its class name; the
        /// constructor sends it once before building controls and once after setup.
        /// </summary>
        private const int WM_SPLASH = 0x8100;
        private const int CS_DROPSHADOW = 0x20000;
        private const int WS_CLIPCHILDREN = 0x2000000;
        private const int WS_MINIMIZEBOX = 0x20000;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_SYSMENU = 0x80000;
        private const int CS_DBLCLKS = 0x8;

        /// <summary>
        /// Win32 lookup by window class and title; passing null for the title matches any title,
        /// and IntPtr.Zero comes back when no such window exists.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string strClassName, string strWindowName);

        /// <summary>
        /// Win32 SendMessage is synchronous: the call returns only after the target window's
        /// procedure has handled the message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Holds the timers created in InitializeComponent, so disposing it releases all of them
        /// together.
        /// </summary>
        private IContainer components;
        private formEdge leftEdge;
        private formEdge rightEdge;
        private TabsControl tabsControl;
        private ControlPanel controlPanel;
        private System.Windows.Forms.Timer timerRight;
        private System.Windows.Forms.Timer timerLeft;
        private System.Windows.Forms.Timer timerDown;
        private System.Windows.Forms.Timer timerUp;
        private System.Windows.Forms.Timer timerMove;
        private playlistcontrol playlistcontrol1;
        private OpenFileDialog openFileDialog;
        private CustomSplitContainer splitContainer;
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.Timer mouseCheck;
        private FolderBrowserDialog folderBrowserDialog1;
        private BackgroundWorker dirSearch;
        private AppleTrailers appleTrailers1;
        private VideoLibrary videoLibrary1;
        private LastFMain lastFMain1;
        private OpenFileDialog openSubDialog;
        private System.Windows.Forms.Timer timerMusicInfo;
        private System.Windows.Forms.Timer timerVideoInfo;
        private System.Windows.Forms.Timer timerLoad;
        private BackgroundWorker bufferWorker;

        private DateTime startTime;
        private int bufferBytes;
        private bool loadOnes;
        private string showSubtitles;
        private string hideSubtitles;
        private string[] lines;
        private ContextMenuStrip contextMenuStrip;
        private ContextMenuStrip videoContextMenuStrip;
        private ContextMenuStrip audioContextMenuStrip;
        private ContextMenuStrip playContextMenuStrip;
        private ContextMenuStrip controlsContextMenuStrip;
        private ContextMenuStrip menuvContextMenuStrip;
        private ContextMenuStrip menuAContextMenuStrip;
        private ContextMenuStrip subtitlesContextMenuStrip;
        private ContextMenuStrip helpContextMenuStrip;
        private ToolStripMenuItem playbackToolStripMenuItem;
        private ToolStripMenuItem loadFileToolStripMenuItem;
        private ToolStripMenuItem dVDToolStripMenuItem;
        private ToolStripMenuItem audioCDToolStripMenuItem;
        private ToolStripMenuItem fullscreenToolStripMenuItem;
        private ToolStripMenuItem internetStreamToolStripMenuItem;
        private ToolStripMenuItem folderToolStripMenuItem;
        private ToolStripMenuItem SettingsStripMenuItem;
        private ToolStripMenuItem audioplaybackToolStripMenuItem;
        private ToolStripMenuItem audioloadFileToolStripMenuItem;
        private ToolStripMenuItem audiodVDToolStripMenuItem;
        private ToolStripMenuItem audioaudioCDToolStripMenuItem;
        private ToolStripMenuItem audiofullscreenToolStripMenuItem;
        private ToolStripMenuItem audiointernetStreamToolStripMenuItem;
        private ToolStripMenuItem audiofolderToolStripMenuItem;
        private ToolStripMenuItem audioSettingsStripMenuItem;
        private ToolStripMenuItem videoplaybackToolStripMenuItem;
        private ToolStripMenuItem videoloadFileToolStripMenuItem;
        private ToolStripMenuItem videodVDToolStripMenuItem;
        private ToolStripMenuItem videoaudioCDToolStripMenuItem;
        private ToolStripMenuItem videofullscreenToolStripMenuItem;
        private ToolStripMenuItem videointernetStreamToolStripMenuItem;
        private ToolStripMenuItem videofolderToolStripMenuItem;
        private ToolStripMenuItem videoSettingsStripMenuItem;
        private ToolStripMenuItem menuplaybackToolStripMenuItem;
        private ToolStripMenuItem menuloadFileToolStripMenuItem;
        private ToolStripMenuItem menudVDToolStripMenuItem;
        private ToolStripMenuItem menuaudioCDToolStripMenuItem;
        private ToolStripMenuItem menufullscreenToolStripMenuItem;
        private ToolStripMenuItem menuinternetStreamToolStripMenuItem;
        private ToolStripMenuItem menufolderToolStripMenuItem;
        private ToolStripMenuItem menuSettingsStripMenuItem;
        private ToolStripMenuItem videoToolStripMenuItem;
        private ToolStripMenuItem subtitlesToolStripMenuItem;
        private ToolStripMenuItem subFromFileToolStripMenuItem;
        private ToolStripMenuItem toggleSubsToolStripMenuItem;
        private ToolStripMenuItem embeddedSubtitlesToolStripMenuItem;
        private ToolStripMenuItem videoPropertiesToolStripMenuItem;
        private ToolStripMenuItem sizeToolStripMenuItem;
        private ToolStripMenuItem scaleToFitToolStripMenuItem;
        private ToolStripMenuItem origSizeToolStripMenuItem;
        private ToolStripMenuItem halfSizeToolStripMenuItem;
        private ToolStripMenuItem doubleSizeToolStripMenuItem;
        private ToolStripMenuItem aspectRatioToolStripMenuItem;
        private ToolStripMenuItem cropModesToolStripMenuItem;
        private ToolStripMenuItem chaptersToolStripMenuItem;
        private ToolStripMenuItem syncSubtitlesToolStripMenuItem;
        private ToolStripMenuItem audioPropertiesToolStripMenuItem;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripMenuItem syncAudioToolStripMenuItem;
        private ToolStripMenuItem onlineSubtitlesToolStripMenuItem;
        private ToolStripMenuItem videoAdjustToolStripMenuItem;
        private ToolStripMenuItem menuvideoToolStripMenuItem;
        private ToolStripMenuItem menusubtitlesToolStripMenuItem;
        private ToolStripMenuItem menusubFromFileToolStripMenuItem;
        private ToolStripMenuItem menutoggleSubsToolStripMenuItem;
        private ToolStripMenuItem menuembeddedSubtitlesToolStripMenuItem;
        private ToolStripMenuItem menuvideoPropertiesToolStripMenuItem;
        private ToolStripMenuItem menusizeToolStripMenuItem;
        private ToolStripMenuItem menuscaleToFitToolStripMenuItem;
        private ToolStripMenuItem menuorigSizeToolStripMenuItem;
        private ToolStripMenuItem menuhalfSizeToolStripMenuItem;
        private ToolStripMenuItem menudoubleSizeToolStripMenuItem;
        private ToolStripMenuItem menuaspectRatioToolStripMenuItem;
        private ToolStripMenuItem menucropModesToolStripMenuItem;
        private ToolStripMenuItem menuchaptersToolStripMenuItem;
        private ToolStripMenuItem menusyncSubtitlesToolStripMenuItem;
        private ToolStripMenuItem menuaudioPropertiesToolStripMenuItem;
        private ToolStripMenuItem menulanguageToolStripMenuItem;
        private ToolStripMenuItem menusyncAudioToolStripMenuItem;
        private ToolStripMenuItem menuonlineSubtitlesToolStripMenuItem;
        private ToolStripMenuItem menuvideoAdjustToolStripMenuItem;
        private ToolStripMenuItem playPauseToolStripMenuItem;
        private ToolStripMenuItem stopToolStripMenuItem;
        private ToolStripMenuItem nextToolStripMenuItem;
        private ToolStripMenuItem previousToolStripMenuItem;
        private ToolStripMenuItem jumpAheadToolStripMenuItem;
        private ToolStripMenuItem jumpBackToolStripMenuItem;
        private ToolStripMenuItem volumeUpToolStripMenuItem;
        private ToolStripMenuItem volumeDownToolStripMenuItem;
        private ToolStripMenuItem volumeMuteToolStripMenuItem;
        private ToolStripMenuItem visitToolStripMenuItem;
        private ToolStripMenuItem updatesToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private Cursor myCursor;
        private bool bufferStop;
        private int aspIndex;
        private int cropIndex;
        private int subIndex;
        private int audioIndex;
        private int bufferCounter;
        private bool vinfoConfig;
        /// <summary>
        /// Startup arguments kept for later use; they are stored only near the end of the
        /// constructor, so nothing run during construction can read them here.
        /// </summary>
        private StartupEventArgs args;
        /// <summary>
        /// Stays false through the whole constructor and is set true as its last step, so code can
        /// tell whether setup has finished.
        /// </summary>
        private bool loadComplete;
        private int oldChapterCount;
        private string playString;
        private string cancelString;
        private string buffString;
        private string videoFile;
        private bool fullScreen;
        private Point oldLocation;
        private int oldWidth;
        private int oldHeight;
        private int mcounter;
        private Point oldmousePosition;
        private bool keyDownSet;
        private string visConfig;
        private string[] keymap;
        private Point dragStart;

        /// <summary>
        /// Both strings start empty rather than null, so string methods can be called on them
        /// before anything is assigned.
        /// </summary>
        private string currBuffer = "", waitingFile = "";
        private bool showMouse = true;
        private ContextMenuStrip chaptersContextMenuStrip = new ContextMenuStrip();
        private ContextMenuStrip visualizationContextMenuStrip = new ContextMenuStrip();
        private PrivateFontCollection pfc = new PrivateFontCollection();
        private ToolStripMenuItem visualizationToolStripMenuItem = new ToolStripMenuItem("Visualizations");
        private ToolStripMenuItem equalizerToolStripMenuItem = new ToolStripMenuItem("Equalizer");
        /// <summary>
        /// These three display flags default to true until loadConfig runs in the constructor.
        /// </summary>
        private bool ainfoConfig = true, acoverConfig = true, vcoverConfig = true;
        private string dirPath = "", disableString = "Disable", streamString = "";
        private bool listenToKeys = true;
        private string optionsLang = "";
        private bool subConfig = true, cache = true;

        /// <summary>
        /// Created at field initialization and added to the split container in the constructor,
        /// after InitializeComponent has added the designer panes; it docks to fill Panel1
        /// alongside them.
        /// </summary>
        private OutputWindow outputWindow = new OutputWindow();

        protected override void Dispose(bool disposing)
        {
            // Disposing only when called from Dispose(), not from a finalizer, so other managed
            // objects are not touched during finalization; child controls are released through
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every child control, sets its layout and wires its events, with layout suspended
        /// so nothing is arranged until all controls exist. Docking runs in reverse of the order
        /// controls are added: leftEdge, rightEdge, tabsControl and controlPanel claim their sides
        /// first, and splitContainer, added first, fills what remains. The four direction timers,
        /// timerMove and timerLoad tick every 50 ms, timerUpdate every 500 ms, and the two info
        /// timers every 10 s. mouseCheck keeps the timer default interval. Only bufferWorker
        /// enables progress reporting and cancellation. MenuSettingsEvent from the tab strip shares
        /// controlPanel_ShowSettingsEvent, so settings open through one handler from either place.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.timerRight = new System.Windows.Forms.Timer(this.components);
            this.timerLeft = new System.Windows.Forms.Timer(this.components);
            this.timerDown = new System.Windows.Forms.Timer(this.components);
            this.timerUp = new System.Windows.Forms.Timer(this.components);
            this.timerMove = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new OpenFileDialog();
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.mouseCheck = new System.Windows.Forms.Timer(this.components);
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.dirSearch = new BackgroundWorker();
            this.openSubDialog = new OpenFileDialog();
            this.timerMusicInfo = new System.Windows.Forms.Timer(this.components);
            this.timerVideoInfo = new System.Windows.Forms.Timer(this.components);
            this.timerLoad = new System.Windows.Forms.Timer(this.components);
            this.bufferWorker = new BackgroundWorker();
            this.splitContainer = new CustomSplitContainer();
            this.lastFMain1 = new LastFMain();
            this.videoLibrary1 = new VideoLibrary();
            this.appleTrailers1 = new AppleTrailers();
            this.playlistcontrol1 = new playlistcontrol();
            this.controlPanel = new ControlPanel();
            this.tabsControl = new TabsControl();
            this.rightEdge = new formEdge();
            this.leftEdge = new formEdge();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerRight
            // 
            this.timerRight.Interval = 50;
            this.timerRight.Tick += new EventHandler(this.timerRight_Tick);
            // 
            // timerLeft
            // 
            this.timerLeft.Interval = 50;
            this.timerLeft.Tick += new EventHandler(this.timerLeft_Tick);
            // 
            // timerDown
            // 
            this.timerDown.Interval = 50;
            this.timerDown.Tick += new EventHandler(this.timerDown_Tick);
            // 
            // timerUp
            // 
            this.timerUp.Interval = 50;
            this.timerUp.Tick += new EventHandler(this.timerUp_Tick);
            // 
            // timerMove
            // 
            this.timerMove.Interval = 50;
            this.timerMove.Tick += new EventHandler(this.timerMove_Tick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Multiselect = true;
            // 
            // timerUpdate
            // 
            this.timerUpdate.Interval = 500;
            this.timerUpdate.Tick += new EventHandler(this.timerUpdate_Tick);
            // 
            // mouseCheck
            // 
            this.mouseCheck.Tick += new EventHandler(this.mouseCheck_Tick);
            // 
            // dirSearch
            // 
            this.dirSearch.DoWork += new DoWorkEventHandler(this.dirSearch_DoWork);
            this.dirSearch.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.dirSearch_RunWorkerCompleted);
            this.dirSearch.ProgressChanged += new ProgressChangedEventHandler(this.dirSearch_ProgressChanged);
            // 
            // openSubDialog
            // 
            this.openSubDialog.Multiselect = true;
            // 
            // timerMusicInfo
            // 
            this.timerMusicInfo.Interval = 10000;
            this.timerMusicInfo.Tick += new EventHandler(this.timerMusicInfo_Tick);
            // 
            // timerVideoInfo
            // 
            this.timerVideoInfo.Interval = 10000;
            this.timerVideoInfo.Tick += new EventHandler(this.timerVideoInfo_Tick);
            // 
            // timerLoad
            // 
            this.timerLoad.Interval = 50;
            this.timerLoad.Tick += new EventHandler(this.timerLoad_Tick);
            // 
            // bufferWorker
            // 
            this.bufferWorker.WorkerReportsProgress = true;
            this.bufferWorker.WorkerSupportsCancellation = true;
            this.bufferWorker.DoWork += new DoWorkEventHandler(this.bufferWorker_DoWork);
            this.bufferWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bufferWorker_RunWorkerCompleted);
            this.bufferWorker.ProgressChanged += new ProgressChangedEventHandler(this.bufferWorker_ProgressChanged);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(8, 41);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.lastFMain1);
            this.splitContainer.Panel1.Controls.Add(this.videoLibrary1);
            this.splitContainer.Panel1.Controls.Add(this.appleTrailers1);
            this.splitContainer.Panel1MinSize = 0;
            this.splitContainer.Panel2.Controls.Add(this.playlistcontrol1);
            this.splitContainer.Panel2MinSize = 0;
            this.splitContainer.Size = new Size(699, 419);
            this.splitContainer.SplitterDistance = 450;
            this.splitContainer.TabIndex = 4;
            // 
            // lastFMain1
            // 
            this.lastFMain1.Dock = DockStyle.Fill;
            this.lastFMain1.Location = new Point(0, 0);
            this.lastFMain1.Name = "lastFMain1";
            this.lastFMain1.Size = new Size(450, 419);
            this.lastFMain1.TabIndex = 2;
            this.lastFMain1.Visible = false;
            this.lastFMain1.UpdateListEvent += new LastFMain.UpdateListEventDelegate(this.lastFMain1_UpdateListEvent);
            // 
            // videoLibrary1
            // 
            this.videoLibrary1.Dock = DockStyle.Fill;
            this.videoLibrary1.Location = new Point(0, 0);
            this.videoLibrary1.Name = "videoLibrary1";
            this.videoLibrary1.Size = new Size(450, 419);
            this.videoLibrary1.TabIndex = 1;
            this.videoLibrary1.Visible = false;
            this.videoLibrary1.TrailerEvent += new VideoLibrary.TrailerEventDelegate(this.videoLibrary1_TrailerEvent);
            // 
            // appleTrailers1
            // 
            this.appleTrailers1.Dock = DockStyle.Fill;
            this.appleTrailers1.Location = new Point(0, 0);
            this.appleTrailers1.Name = "appleTrailers1";
            this.appleTrailers1.Size = new Size(450, 419);
            this.appleTrailers1.TabIndex = 0;
            this.appleTrailers1.Visible = false;
            this.appleTrailers1.TrailerEvent += new AppleTrailers.TrailerEventDelegate(this.appleTrailers1_TrailerEvent);
            // 
            // playlistcontrol1
            // 
            this.playlistcontrol1.BackColor = Color.Black;
            this.playlistcontrol1.BackgroundImageLayout = ImageLayout.Stretch;
            this.playlistcontrol1.Cursor = Cursors.Default;
            this.playlistcontrol1.Dock = DockStyle.Fill;
            this.playlistcontrol1.Location = new Point(0, 0);
            this.playlistcontrol1.Name = "playlistcontrol1";
            this.playlistcontrol1.Size = new Size(245, 419);
            this.playlistcontrol1.TabIndex = 0;
            this.playlistcontrol1.LastFMEvent += new playlistcontrol.LastFMEventDelegate(this.playlistcontrol1_LastFMEvent);
            this.playlistcontrol1.PlayEvent += new playlistcontrol.PlayEventDelegate(this.playlistcontrol1_PlayEvent);
            // 
            // controlPanel
            // 
            this.controlPanel.BackColor = Color.Black;
            this.controlPanel.Dock = DockStyle.Bottom;
            this.controlPanel.Location = new Point(8, 460);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new Size(699, 76);
            this.controlPanel.TabIndex = 3;
            this.controlPanel.PlayEvent += new ControlPanel.PlayEventDelegate(this.controlPanel_PlayEvent);
            this.controlPanel.VolumeChange += new ControlPanel.VolumeChangeDelegate(this.controlPanel_VolumeChange);
            this.controlPanel.ShowInfoEvent += new ControlPanel.ShowInfoEventDelegate(this.controlPanel_ShowInfoEvent);
            this.controlPanel.rewind += new ControlPanel.rewindDelegate(this.controlPanel_rewind);
            this.controlPanel.VisibleChanged += new EventHandler(this.controlPanel_VisibleChanged);
            this.controlPanel.OpenEvent += new ControlPanel.OpenEventDelegate(this.controlPanel_OpenEvent);
            this.controlPanel.PauseEvent += new ControlPanel.PauseEventDelegate(this.controlPanel_PauseEvent);
            this.controlPanel.MouseUp += new MouseEventHandler(this.controlPanel_MouseUp);
            this.controlPanel.SkipBackward += new ControlPanel.SkipBackwardDelegate(this.controlPanel_SkipBackward);
            this.controlPanel.HideInfoEvent += new ControlPanel.HideInfoEventDelegate(this.controlPanel_HideInfoEvent);
            this.controlPanel.MouseDown += new MouseEventHandler(this.controlPanel_MouseDown);
            this.controlPanel.StopEvent += new ControlPanel.StopEventDelegate(this.controlPanel_StopEvent);
            this.controlPanel.ShowPlaylist += new ControlPanel.ShowPlaylistDelegate(this.controlPanel_ShowPlaylist);
            this.controlPanel.ShowSettingsEvent += new ControlPanel.ShowSettingsEventDelegate(this.controlPanel_ShowSettingsEvent);
            this.controlPanel.fastForward += new ControlPanel.fastForwardDelegate(this.controlPanel_fastForward);
            this.controlPanel.HidePlaylist += new ControlPanel.HidePlaylistDelegate(this.controlPanel_HidePlaylist);
            this.controlPanel.SeekChange += new ControlPanel.SeekChangeDelegate(this.controlPanel_SeekChange);
            this.controlPanel.SkipForward += new ControlPanel.SkipForwardDelegate(this.controlPanel_SkipForward);
            // 
            // tabsControl
            // 
            this.tabsControl.BackColor = Color.Black;
            this.tabsControl.Dock = DockStyle.Top;
            this.tabsControl.Location = new Point(8, 0);
            this.tabsControl.Name = "tabsControl";
            this.tabsControl.Size = new Size(699, 41);
            this.tabsControl.TabIndex = 2;
            this.tabsControl.CloseEvent += new TabsControl.CloseEventDelegate(this.tabsControl_CloseEvent);
            this.tabsControl.MenuChaptersEvent += new TabsControl.MenuChaptersEventDelegate(this.tabsControl_MenuChaptersEvent);
            this.tabsControl.MenuAudioEvent += new TabsControl.MenuAudioEventDelegate(this.tabsControl_MenuAudioEvent);
            this.tabsControl.MenuControlsEvent += new TabsControl.MenuControlsEventDelegate(this.tabsControl_MenuControlsEvent);
            this.tabsControl.MenuEqualizerEvent += new TabsControl.MenuEqualizerEventDelegate(this.tabsControl_MenuEqualizerEvent);
            this.tabsControl.MaximizedEvent += new TabsControl.MaximizedEventDelegate(this.tabsControl_MaximizedEvent);
            this.tabsControl.MouseUp += new MouseEventHandler(this.tabsControl_MouseUp);
            this.tabsControl.MenuHelpEvent += new TabsControl.MenuHelpEventDelegate(this.tabsControl_MenuHelpEvent);
            this.tabsControl.MenuSubtitlesEvent += new TabsControl.MenuSubtitlesEventDelegate(this.tabsControl_MenuSubtitlesEvent);
            this.tabsControl.MenuVideoEvent += new TabsControl.MenuVideoEventDelegate(this.tabsControl_MenuVideoEvent);
            this.tabsControl.Tab4Event += new TabsControl.Tab4EventDelegate(this.tabsControl_Tab4Event);
            this.tabsControl.MenuVisualizationEvent += new TabsControl.MenuVisualizationEventDelegate(this.tabsControl_MenuVisualizationEvent);
            this.tabsControl.Tab2Event += new TabsControl.Tab2EventDelegate(this.tabsControl_Tab2Event);
            this.tabsControl.Tab3Event += new TabsControl.Tab3EventDelegate(this.tabsControl_Tab3Event);
            this.tabsControl.MenuPlayEvent += new TabsControl.MenuPlayEventDelegate(this.tabsControl_MenuPlayEvent);
            this.tabsControl.MenuSettingsEvent += new TabsControl.MenuSettingsEventDelegate(this.controlPanel_ShowSettingsEvent);
            this.tabsControl.MinimizedEvent += new TabsControl.MinimizedEventDelegate(this.tabsControl_MinimizedEvent);
            this.tabsControl.TopEvent += new TabsControl.TopEventDelegate(this.tabsControl_TopEvent);
            this.tabsControl.Tab1Event += new TabsControl.Tab1EventDelegate(this.tabsControl_Tab1Event);
            this.tabsControl.FullscreenEvent += new TabsControl.FullscreenEventDelegate(this.tabsControl_FullscreenEvent);
            // 
            // rightEdge
            // 
            this.rightEdge.BackColor = Color.Black;
            this.rightEdge.Dock = DockStyle.Right;
            this.rightEdge.Location = new Point(707, 0);
            this.rightEdge.Name = "rightEdge";
            this.rightEdge.Size = new Size(13, 536);
            this.rightEdge.TabIndex = 1;
            this.rightEdge.MouseDown += new MouseEventHandler(this.rightEdge_MouseDown);
            this.rightEdge.MouseUp += new MouseEventHandler(this.rightEdge_MouseUp);
            // 
            // leftEdge
            // 
            this.leftEdge.BackColor = SystemColors.ControlText;
            this.leftEdge.Dock = DockStyle.Left;
            this.leftEdge.Location = new Point(0, 0);
            this.leftEdge.Name = "leftEdge";
            this.leftEdge.Size = new Size(8, 536);
            this.leftEdge.TabIndex = 0;
            this.leftEdge.MouseDown += new MouseEventHandler(this.leftEdge_MouseDown);
            this.leftEdge.MouseUp += new MouseEventHandler(this.leftEdge_MouseUp);
            // 
            // Norvavio
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(720, 536);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.tabsControl);
            this.Controls.Add(this.rightEdge);
            this.Controls.Add(this.leftEdge);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.MinimumSize = new Size(570, 300);
            this.Name = "Norvavio";
            this.Text = "Norvavio 0.5.6";
            this.Shown += new EventHandler(this.Norvavio_Shown);
            this.DragDrop += new DragEventHandler(this.Norvavio_DragDrop);
            this.DragEnter += new DragEventHandler(this.Norvavio_DragEnter);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
     
        /// <summary>
        /// The start position must be Manual, or WinForms ignores the Location restored from
        /// settings below.
        /// </summary>
        public Norvavio(StartupEventArgs args)
        {
            this.StartPosition = FormStartPosition.Manual;
            // If no splash window exists, SplashHandle is IntPtr.Zero and both sends go to that
            // handle.
            System.IntPtr SplashHandle = FindWindow("NorvavioSplash", null);
            SendMessage(SplashHandle, WM_SPLASH, IntPtr.Zero, IntPtr.Zero);
            
            // Must run before anything below touches splitContainer, outputWindow's parent or the
            // edge and tab controls, since they are created here.
            InitializeComponent();
            this.splitContainer.Panel1.Controls.Add(this.outputWindow);
            this.outputWindow.Dock = DockStyle.Fill;
            this.outputWindow.RAREvent += new OutputWindow.RAREventDelegate(this.outputWindow_RAREvent);
            this.outputWindow.PlayEvent += new OutputWindow.PlayEventDelegate(outputWindow_PlayEvent);
            // The double-click handler is attached to the inner backPanel, not to outputWindow
            // itself, because that panel is what receives the clicks.
            this.outputWindow.backPanel.DoubleClick += new EventHandler(outputWindow_DoubleClick);
            this.equalizerToolStripMenuItem.Click += new EventHandler(equalizerToolStripMenuItem_Click);
            setupContextMenu(); 
            this.rightEdge.setRightEdge();
            // The playlist pane starts hidden; only Panel1 with the library views and outputWindow
            // shows at first.
            this.splitContainer.Panel2Collapsed = true;
            this.Icon = CyroLia.Properties.Resources.norvavio;
            // WRect supplies both position and size, so the window reopens where it was last
            // saved.
            Rectangle bounds = Settings.Default.WRect;
            this.Location = bounds.Location;
            this.Size = bounds.Size;

            // A saved maximized state takes precedence: WFull is checked only when the window is
            // not maximized, so both are never applied together.
            if(Settings.Default.WState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Maximized;
                tabsControl.maxState = TabsControl.ButtonState.ACTIVE;
            }
            else if(Settings.Default.WFull)
                fullscreen();
            // Set here rather than in the designer, where it is 0. The splitter distance then
            // leaves 250 px of width for the playlist side. For example, a form 720 wide gives a
            // distance of 720 - 250 = 470.
            this.splitContainer.Panel2MinSize = 200;
            this.splitContainer.SplitterDistance = this.Width - 250;
            // These four loaders run after sizing and before the dialogs are set up; their own
            // order is kept as written.
            loadSkin();
            loadConfig();
            loadVisualization();
            loadKeyMap();
            // Each filter is a description and pattern pair separated by '|', with patterns inside
            // a pair joined by ';'. Media files is the first pair, so it is what the dialog shows
            // by default.
            openFileDialog.Filter = "Media files | *.asf;*.avi;*.a52;*.aac;*.ac3;*.dts;*.divx;*.dv;*.flac;*.flv;*.gxf;*.m1*;*.m2*;*.m4*;*.mkv;*.mov;*.mp*;*.mts;*.mxf;*.og*;*.ps;*.rm;*.rmvb;*.ts;*.vob;*.wmv;*.mka;*.mod;*.oma;*.spx;*.wav;*.wma;*.xm;*.mid;*.midi;*.m3u;*.pls;*.asx" +
                                    "| Video files | *.asf;*.avi;*.divx;*.dv;*.flv;*.gxf;*.m1v;*.m2v;*.m2ts;*.m4v;*.mkv;*.mov;*.mp2;*.mp4;*.mpeg;*.mpeg1;*.mpeg2;*.mpeg4;*.mpg;*.mts;*.mxf;*.ogg;*.ogm;*.ogv;*.ogx;*.ps;*.rm;*.rmvb;*.ts;*.vob;*.wmv" +
                                    "| Audio files | *.a52;*.aac;*.ac3;*.dts;*.flac;*.m4a;*.m4p;*.mka;*.mod;*.mp1;*.mp2;*.mp3;*.oga;*.ogg;*.oma;*.spx;*.wav;*.wma;*.xm;*.mid;*.midi;*.m3u;*.pls;*.asx" +
                                    "| RAR files | *.rar" +
                                    "| DVD images (.iso) | *.iso" +
                                    "| All files | *.*";
            openSubDialog.Filter = "Subtitle files | *.cdg;*.idx;*.srt;*.sub;*.utf;*.ass;*.ssa;*.aqt;*.jss;*.psb;*.rt;*.smi" +
                                   "| All files | *.*";
            // The mouse-wheel handler is subscribed in code, not in InitializeComponent, and is
            // attached to the form itself.
            this.MouseWheel += new MouseEventHandler(Norvavio_MouseWheel);
            this.args = args;
            // The second send to the same splash handle follows all loading, so the splash side
            // sees one message before setup and one after it.
            SendMessage(SplashHandle, WM_SPLASH, IntPtr.Zero, IntPtr.Zero);
            loadComplete = true;
        }

        /// <summary>
        /// Double-clicking the video area calls fullscreen(), the same call the constructor makes
        /// when WFull was saved.
        /// </summary>
        void outputWindow_DoubleClick(object sender, EventArgs e)
        {
            fullscreen();
        }

        void outputWindow_RAREvent(object sender, DragEventArgs e)
        {
            // Drops the last playlist entry before searching the archive, so the entry for the RAR
            // file that was just added is not kept alongside its contents. The sender must be a
            // RarControl, or the cast on the next line throws InvalidCastException.
            this.playlistcontrol1.remove(this.playlistcontrol1.count - 1);
            searchFolder(((RarControl)sender).compressedFile);
            // A new timer is created on each call. After 10 ms it clears TopMost again, so the
            // window is raised without staying on top, and is released.
            System.Windows.Forms.Timer tim = new System.Windows.Forms.Timer();
            tim.Interval = 10;
            tim.Tick += new EventHandler(top_Tick);
            this.TopMost = true;
            tim.Start();
        }

        void top_Tick(object sender, EventArgs e)
        {
            // This stops and releases the timer that fired, so each TopMost pulse clears only once.
            this.TopMost = false;
            ((System.Windows.Forms.Timer)sender).Stop();
            ((System.Windows.Forms.Timer)sender).Dispose();
        }

        // Handle hotkeys globally
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only these two key-down message codes reach handleKeys; other messages, such as
            // key-up, pass through untouched. keyData carries the modifier flags, so handleKeys
            // sees combinations such as Ctrl plus a key.
            if (msg.Msg == 256 || msg.Msg == 260)
            {
                this.handleKeys(new KeyEventArgs(keyData));
            }
            // Returning false means the form does not claim the key, so base processing and the
            // focused control still receive it after handleKeys has run.
            return false;
        }
    }
}
