using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CyroLia.Properties;

namespace CyroLia
{
    /// <summary>
    /// The window chrome: moving and resizing through the edges, the tab bar and the control
    /// panel's bottom edge, the tab bar's buttons and tabs, fullscreen, and the bounds kept in
    /// settings.
    /// </summary>
    public partial class Norvavio : Form
    {
        #region move and resize

        /// <summary>
        /// Remembers where the pointer and the window were when a drag started. The timers then
        /// follow the pointer from there every 50 ms.
        /// </summary>
        private bool beginDrag(System.Windows.Forms.Timer timer)
        {
            if (fullScreen || WindowState != FormWindowState.Normal)
                return false;
            dragStart = Cursor.Position;
            oldLocation = this.Location;
            oldWidth = this.Width;
            oldHeight = this.Height;
            timer.Start();
            return true;
        }

        private void endDrag()
        {
            timerRight.Stop();
            timerLeft.Stop();
            timerUp.Stop();
            timerDown.Stop();
            timerMove.Stop();
        }

        /// <summary>
        /// The edges' outer 6 pixels are corners (formEdge shows the diagonal cursor there), so a
        /// press there also resizes the top or the bottom.
        /// </summary>
        private void edgeCorner(formEdge edge, MouseEventArgs e)
        {
            if (e.Y < 6)
                beginDrag(timerUp);
            else if (edge.Height - e.Y < 6)
                beginDrag(timerDown);
        }

        private void rightEdge_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            beginDrag(timerRight);
            edgeCorner(rightEdge, e);
        }

        private void rightEdge_MouseUp(object sender, MouseEventArgs e)
        {
            endDrag();
        }

        private void leftEdge_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            beginDrag(timerLeft);
            edgeCorner(leftEdge, e);
        }

        private void leftEdge_MouseUp(object sender, MouseEventArgs e)
        {
            endDrag();
        }

        /// <summary>
        /// The control panel's bottom 6 pixels resize the height; its bottom right corner, where
        /// the skin draws the drag dots, resizes both.
        /// </summary>
        private void controlPanel_MouseDown(object sender, MouseEventArgs e)
        {
            bool corner = controlPanel.Height - e.Y < 14 && controlPanel.Width - e.X < 14;
            if (e.Button == MouseButtons.Left && (corner || controlPanel.Height - e.Y < 6) && beginDrag(timerDown) && corner)
                timerRight.Start();
        }

        private void controlPanel_MouseUp(object sender, MouseEventArgs e)
        {
            endDrag();
        }

        private void tabsControl_TopEvent(object sender, EventArgs e)
        {
            beginDrag(timerMove);
        }

        private void tabsControl_MouseUp(object sender, MouseEventArgs e)
        {
            endDrag();
        }

        private void timerRight_Tick(object sender, EventArgs e)
        {
            this.Width = Math.Max(oldWidth + Cursor.Position.X - dragStart.X, MinimumSize.Width);
        }

        /// <summary>
        /// The right edge stays where it is, so the window grows to the left; the minimum size
        /// stops it.
        /// </summary>
        private void timerLeft_Tick(object sender, EventArgs e)
        {
            int width = Math.Max(oldWidth - (Cursor.Position.X - dragStart.X), MinimumSize.Width);
            this.SetBounds(oldLocation.X + oldWidth - width, this.Top, width, this.Height);
        }

        private void timerDown_Tick(object sender, EventArgs e)
        {
            this.Height = Math.Max(oldHeight + Cursor.Position.Y - dragStart.Y, MinimumSize.Height);
        }

        private void timerUp_Tick(object sender, EventArgs e)
        {
            int height = Math.Max(oldHeight - (Cursor.Position.Y - dragStart.Y), MinimumSize.Height);
            this.SetBounds(this.Left, oldLocation.Y + oldHeight - height, this.Width, height);
        }

        private void timerMove_Tick(object sender, EventArgs e)
        {
            this.Location = new Point(oldLocation.X + Cursor.Position.X - dragStart.X, oldLocation.Y + Cursor.Position.Y - dragStart.Y);
        }

        #endregion

        #region tab bar

        private void tabsControl_MinimizedEvent(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// The tab bar has already turned maxState to the state asked for.
        /// </summary>
        private void tabsControl_MaximizedEvent(object sender, EventArgs e)
        {
            if (fullScreen)
                fullscreen();
            if (tabsControl.maxState == TabsControl.ButtonState.ACTIVE)
                this.WindowState = FormWindowState.Maximized;
            else
                this.WindowState = FormWindowState.Normal;
        }

        private void tabsControl_FullscreenEvent(object sender, EventArgs e)
        {
            fullscreen();
        }

        private void tabsControl_CloseEvent(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tabsControl_Tab1Event(object sender, EventArgs e)
        {
            showTab(1);
        }

        private void tabsControl_Tab2Event(object sender, EventArgs e)
        {
            showTab(2);
        }

        private void tabsControl_Tab3Event(object sender, EventArgs e)
        {
            showTab(3);
        }

        private void tabsControl_Tab4Event(object sender, EventArgs e)
        {
            showTab(4);
        }

        /// <summary>
        /// Tab 1 is the player, 2 the trailers, 3 the video library and 4 Last.fm radio; they
        /// share the split container's left panel.
        /// </summary>
        private void showTab(int tab)
        {
            tabsControl.setActiveTab(tab);
            outputWindow.Visible = tab == 1;
            appleTrailers1.Visible = tab == 2;
            videoLibrary1.Visible = tab == 3;
            lastFMain1.Visible = tab == 4;
        }

        private void tabsControl_MenuPlayEvent(object sender, EventArgs e)
        {
            playContextMenuStrip.Show(tabsControl, tabsControl.menuLocation);
        }

        private void tabsControl_MenuControlsEvent(object sender, EventArgs e)
        {
            controlsContextMenuStrip.Show(tabsControl, tabsControl.menuLocation);
        }

        private void tabsControl_MenuVideoEvent(object sender, EventArgs e)
        {
            menuvContextMenuStrip.Show(tabsControl, tabsControl.menuLocation);
        }

        private void tabsControl_MenuAudioEvent(object sender, EventArgs e)
        {
            menuAContextMenuStrip.Show(tabsControl, tabsControl.menuLocation);
        }

        private void tabsControl_MenuSubtitlesEvent(object sender, EventArgs e)
        {
            subtitlesContextMenuStrip.Show(tabsControl, tabsControl.menuLocation);
        }

        private void tabsControl_MenuChaptersEvent(object sender, EventArgs e)
        {
            chaptersContextMenuStrip.Show(tabsControl, tabsControl.menuLocation);
        }

        private void tabsControl_MenuVisualizationEvent(object sender, EventArgs e)
        {
            visualizationContextMenuStrip.Show(tabsControl, tabsControl.menuLocation);
        }

        private void tabsControl_MenuEqualizerEvent(object sender, EventArgs e)
        {
            equalizerToolStripMenuItem_Click(sender, e);
        }

        private void tabsControl_MenuHelpEvent(object sender, EventArgs e)
        {
            helpContextMenuStrip.Show(tabsControl, tabsControl.menuLocation);
        }

        #endregion

        #region fullscreen

        /// <summary>
        /// Switches between fullscreen and the window as it was: its normal bounds are kept, and
        /// a maximized window (the tab bar's maxState) is maximized again. In fullscreen the edges
        /// and the tab bar go, the control panel slides away and mouseCheck brings it back when
        /// the pointer moves.
        /// </summary>
        private void fullscreen()
        {
            fullScreen = !fullScreen;
            if (fullScreen)
            {
                Rectangle normal = WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds;
                oldLocation = normal.Location;
                oldWidth = normal.Width;
                oldHeight = normal.Height;
                this.WindowState = FormWindowState.Normal;
                this.Bounds = Screen.FromControl(this).Bounds;
                mcounter = 0;
                mouseCheck.Start();
            }
            else
            {
                mouseCheck.Stop();
                this.Bounds = new Rectangle(oldLocation.X, oldLocation.Y, oldWidth, oldHeight);
                if (tabsControl.maxState == TabsControl.ButtonState.ACTIVE)
                    this.WindowState = FormWindowState.Maximized;
            }
            tabsControl.Visible = leftEdge.Visible = rightEdge.Visible = !fullScreen;
            controlPanel.setFullscreen(fullScreen);
            showPointer(true);
        }

        private void fullscreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fullscreen();
        }

        /// <summary>
        /// In fullscreen a moved pointer brings the control panel back; after 3 s without a move
        /// it slides away again and the pointer hides.
        /// </summary>
        private void mouseCheck_Tick(object sender, EventArgs e)
        {
            if (Cursor.Position != oldmousePosition)
            {
                oldmousePosition = Cursor.Position;
                mcounter = 0;
                showPointer(true);
                if (!controlPanel.Visible)
                    controlPanel.animate();
            }
            else if (++mcounter == 30)
            {
                showPointer(false);
                if (controlPanel.Visible)
                    controlPanel.setFullscreen(true);
            }
        }

        /// <summary>
        /// Cursor.Hide does nothing under Mono on X11, so a hidden pointer is the blank myCursor
        /// over the form.
        /// </summary>
        private void showPointer(bool show)
        {
            if (show != showMouse)
            {
                showMouse = show;
                if (myCursor == null)
                    myCursor = blankCursor();
                this.Cursor = show ? Cursors.Default : myCursor;
            }
        }

        /// <summary>
        /// A 32x32 1-bit .cur whose mask leaves every pixel transparent: the file's header and
        /// its one entry (22 bytes), a BITMAPINFOHEADER (40), two colours (8), the colour rows
        /// (128, all 0) and the mask rows (128, all 1).
        /// </summary>
        private static Cursor blankCursor()
        {
            byte[] cur = new byte[326];
            cur[2] = 2;
            cur[4] = 1;
            cur[6] = cur[7] = 32;
            cur[8] = 2;
            cur[14] = 304 & 0xFF;
            cur[15] = 304 >> 8;
            cur[18] = 22;
            cur[22] = 40;
            cur[26] = 32;
            cur[30] = 64;
            cur[34] = 1;
            cur[36] = 1;
            for (int i = 198; i < cur.Length; i++)
                cur[i] = 0xFF;
            return new Cursor(new MemoryStream(cur));
        }

        /// <summary>
        /// The panel that slid away takes the pointer with it.
        /// </summary>
        private void controlPanel_VisibleChanged(object sender, EventArgs e)
        {
            if (fullScreen && !controlPanel.Visible)
                showPointer(false);
        }

        #endregion

        /// <summary>
        /// Keeps the window's bounds, state and fullscreen flag for the next start.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
                return;
            Settings.Default.WFull = fullScreen;
            Settings.Default.WState = WindowState == FormWindowState.Maximized ? FormWindowState.Maximized : FormWindowState.Normal;
            if (fullScreen)
                Settings.Default.WRect = new Rectangle(oldLocation.X, oldLocation.Y, oldWidth, oldHeight);
            else if (WindowState == FormWindowState.Normal)
                Settings.Default.WRect = this.Bounds;
            else
                Settings.Default.WRect = this.RestoreBounds;
            Settings.Default.Save();
            if (player != null)
            {
                // VLC goes with the window. Left to the finalizer when the program ends, the
                // player would detach its events from libVLC there, which aborts the process.
                timerUpdate.Stop();
                player.Stop();
                player.Dispose();
                vlc.Dispose();
                player = null;
            }
        }

        #region drag and drop

        private void Norvavio_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Norvavio_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                openFiles((string[])e.Data.GetData(DataFormats.FileDrop));
        }

        #endregion

        /// <summary>
        /// The wheel scrolls the playlist under the pointer and changes the volume elsewhere.
        /// </summary>
        private void Norvavio_MouseWheel(object sender, MouseEventArgs e)
        {
            Control list = playlistcontrol1.norvavioList1;
            if (!splitContainer.Panel2Collapsed && list.ClientRectangle.Contains(list.PointToClient(Cursor.Position)))
                playlistcontrol1.norvavioList1.mouseWheel(e.Delta);
            else
                controlPanel.volumeChange(e.Delta > 0 ? 5 : -5);
        }
    }
}
