/*
 * Builds the form's right-click and pop-up menus in code. setupContextMenu creates every strip and
 * item, nests items into drop-downs, sets their captions, and wires Click and VisibleChanged
 * events to handler methods of the same form. Several menus offer the same commands (play sources,
 * settings, fullscreen, and audio, subtitle and video options) through separate item objects.
 * Every copy of a command is bound to one shared handler, so the behavior lives in the handlers
 * rather than in the items. Only the general strip is attached to a control here; every other
 * strip is only stored in its field.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Timers;

#endregion

namespace CyroLia
{
	public partial class Norvavio : Form
	{
        #region contextmenu
        /// <summary>
        /// Relies on splitContainer, chaptersContextMenuStrip, visualizationToolStripMenuItem and
        /// equalizerToolStripMenuItem already being set, because it uses them without creating
        /// them. A null chaptersContextMenuStrip throws NullReferenceException at its
        /// VisibleChanged subscription. Running this a second time would replace every strip and
        /// item field with new objects and would subscribe the chapters strip's VisibleChanged
        /// handler twice.
        /// </summary>
        void setupContextMenu()
        {
            //generate menu graphics
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            // Only the first three strips are given this.components, so they are added to the
            // form's component container and disposed with it. The strips created below without a
            // container are not.
            this.videoContextMenuStrip = new ContextMenuStrip(this.components);
            this.audioContextMenuStrip = new ContextMenuStrip(this.components);
            // These seven strips get no container, and this method assigns none of them to any
            // control's ContextMenuStrip property. They are reachable only through their fields.
            this.playContextMenuStrip = new ContextMenuStrip();
            this.controlsContextMenuStrip = new ContextMenuStrip();
            this.menuvContextMenuStrip = new ContextMenuStrip();
            this.menuAContextMenuStrip = new ContextMenuStrip();
            this.subtitlesContextMenuStrip = new ContextMenuStrip();
            this.visualizationContextMenuStrip = new ContextMenuStrip();
            this.helpContextMenuStrip = new ContextMenuStrip();
            // chaptersContextMenuStrip is subscribed to here but not constructed in this method,
            // so it has to be non-null already. visualizationContextMenuStrip, subscribed next,
            // was created just above.
            this.chaptersContextMenuStrip.VisibleChanged += new System.EventHandler(this.chaptersContextMenuStrip_VisibleChanged);
            this.visualizationContextMenuStrip.VisibleChanged += new System.EventHandler(this.visualizationContextMenuStrip_VisibleChanged);
            // Items come in parallel sets: plain names feed the general strip, the video and audio
            // prefixes feed those two strips, and the menu prefix feeds the stand-alone strips. A
            // ToolStripItem belongs to one ToolStrip at a time, and adding it to another
            // collection moves it. So every menu that shows a command needs its own item object.
            this.playbackToolStripMenuItem = new ToolStripMenuItem();
            this.loadFileToolStripMenuItem = new ToolStripMenuItem();
            this.folderToolStripMenuItem = new ToolStripMenuItem();
            this.dVDToolStripMenuItem = new ToolStripMenuItem();
            this.audioCDToolStripMenuItem = new ToolStripMenuItem();
            this.internetStreamToolStripMenuItem = new ToolStripMenuItem();
            this.SettingsStripMenuItem = new ToolStripMenuItem();
            this.fullscreenToolStripMenuItem = new ToolStripMenuItem();
            this.videoplaybackToolStripMenuItem = new ToolStripMenuItem();
            this.videoloadFileToolStripMenuItem = new ToolStripMenuItem();
            this.videofolderToolStripMenuItem = new ToolStripMenuItem();
            this.videodVDToolStripMenuItem = new ToolStripMenuItem();
            this.videoaudioCDToolStripMenuItem = new ToolStripMenuItem();
            this.videointernetStreamToolStripMenuItem = new ToolStripMenuItem();
            this.videoSettingsStripMenuItem = new ToolStripMenuItem();
            this.videofullscreenToolStripMenuItem = new ToolStripMenuItem();
            this.audioplaybackToolStripMenuItem = new ToolStripMenuItem();
            this.audioloadFileToolStripMenuItem = new ToolStripMenuItem();
            this.audiofolderToolStripMenuItem = new ToolStripMenuItem();
            this.audiodVDToolStripMenuItem = new ToolStripMenuItem();
            this.audioaudioCDToolStripMenuItem = new ToolStripMenuItem();
            this.audiointernetStreamToolStripMenuItem = new ToolStripMenuItem();
            this.audioSettingsStripMenuItem = new ToolStripMenuItem();
            this.audiofullscreenToolStripMenuItem = new ToolStripMenuItem();
            this.audioPropertiesToolStripMenuItem = new ToolStripMenuItem();
            this.languageToolStripMenuItem = new ToolStripMenuItem();
            this.syncAudioToolStripMenuItem = new ToolStripMenuItem();
            this.subtitlesToolStripMenuItem = new ToolStripMenuItem();
            this.subFromFileToolStripMenuItem = new ToolStripMenuItem();
            this.embeddedSubtitlesToolStripMenuItem = new ToolStripMenuItem();
            this.onlineSubtitlesToolStripMenuItem = new ToolStripMenuItem();
            this.syncSubtitlesToolStripMenuItem = new ToolStripMenuItem();
            this.toggleSubsToolStripMenuItem = new ToolStripMenuItem();
            this.videoPropertiesToolStripMenuItem = new ToolStripMenuItem();
            this.sizeToolStripMenuItem = new ToolStripMenuItem();
            this.scaleToFitToolStripMenuItem = new ToolStripMenuItem();
            this.origSizeToolStripMenuItem = new ToolStripMenuItem();
            this.halfSizeToolStripMenuItem = new ToolStripMenuItem();
            this.doubleSizeToolStripMenuItem = new ToolStripMenuItem();
            this.aspectRatioToolStripMenuItem = new ToolStripMenuItem();
            this.cropModesToolStripMenuItem = new ToolStripMenuItem();
            this.chaptersToolStripMenuItem = new ToolStripMenuItem();
            this.videoToolStripMenuItem = new ToolStripMenuItem();
            this.videoAdjustToolStripMenuItem = new ToolStripMenuItem();
            this.menuplaybackToolStripMenuItem = new ToolStripMenuItem();
            this.menuloadFileToolStripMenuItem = new ToolStripMenuItem();
            this.menufolderToolStripMenuItem = new ToolStripMenuItem();
            this.menudVDToolStripMenuItem = new ToolStripMenuItem();
            this.menuaudioCDToolStripMenuItem = new ToolStripMenuItem();
            this.menuinternetStreamToolStripMenuItem = new ToolStripMenuItem();
            this.menuSettingsStripMenuItem = new ToolStripMenuItem();
            this.menufullscreenToolStripMenuItem = new ToolStripMenuItem();
            this.menuaudioPropertiesToolStripMenuItem = new ToolStripMenuItem();
            this.menulanguageToolStripMenuItem = new ToolStripMenuItem();
            this.menusyncAudioToolStripMenuItem = new ToolStripMenuItem();
            this.menusubtitlesToolStripMenuItem = new ToolStripMenuItem();
            this.menusubFromFileToolStripMenuItem = new ToolStripMenuItem();
            this.menuembeddedSubtitlesToolStripMenuItem = new ToolStripMenuItem();
            this.menuonlineSubtitlesToolStripMenuItem = new ToolStripMenuItem();
            this.menusyncSubtitlesToolStripMenuItem = new ToolStripMenuItem();
            this.menutoggleSubsToolStripMenuItem = new ToolStripMenuItem();
            this.menuvideoPropertiesToolStripMenuItem = new ToolStripMenuItem();
            this.menusizeToolStripMenuItem = new ToolStripMenuItem();
            this.menuscaleToFitToolStripMenuItem = new ToolStripMenuItem();
            this.menuorigSizeToolStripMenuItem = new ToolStripMenuItem();
            this.menuhalfSizeToolStripMenuItem = new ToolStripMenuItem();
            this.menudoubleSizeToolStripMenuItem = new ToolStripMenuItem();
            this.menuaspectRatioToolStripMenuItem = new ToolStripMenuItem();
            this.menucropModesToolStripMenuItem = new ToolStripMenuItem();
            this.menuchaptersToolStripMenuItem = new ToolStripMenuItem();
            this.menuvideoToolStripMenuItem = new ToolStripMenuItem();
            this.menuvideoAdjustToolStripMenuItem = new ToolStripMenuItem();
            // Playback, seek and volume commands appear only in controlsContextMenuStrip, and the
            // help items only in helpContextMenuStrip, so each of these has a single object.
            this.playPauseToolStripMenuItem = new ToolStripMenuItem();
            this.stopToolStripMenuItem = new ToolStripMenuItem();
            this.nextToolStripMenuItem = new ToolStripMenuItem();
            this.previousToolStripMenuItem = new ToolStripMenuItem();
            this.jumpAheadToolStripMenuItem = new ToolStripMenuItem();
            this.jumpBackToolStripMenuItem = new ToolStripMenuItem();
            this.volumeUpToolStripMenuItem = new ToolStripMenuItem();
            this.volumeDownToolStripMenuItem = new ToolStripMenuItem();
            this.volumeMuteToolStripMenuItem = new ToolStripMenuItem();
            this.visitToolStripMenuItem = new ToolStripMenuItem();
            this.updatesToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();

            //context menu
            this.splitContainer.Panel1.ContextMenuStrip = this.contextMenuStrip;
            // Right-clicking splitContainer.Panel1 opens this general strip, assigned just above.
            // It holds only three entries: the Play sources submenu, Settings and Fullscreen.
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.playbackToolStripMenuItem,
                this.SettingsStripMenuItem,
                this.fullscreenToolStripMenuItem});
            // Professional rendering is set explicitly on the general, audio, video and play
            // strips only; the controls, audio-option, video-option, subtitle, visualization and
            // help strips keep their default RenderMode.
            this.contextMenuStrip.RenderMode = ToolStripRenderMode.Professional;

            //audio context menu
            this.audioContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.audioplaybackToolStripMenuItem,
                this.visualizationToolStripMenuItem,
                this.equalizerToolStripMenuItem,
                this.audioSettingsStripMenuItem,
                this.audiofullscreenToolStripMenuItem});
            // The audio strip's list above includes visualizationToolStripMenuItem and
            // equalizerToolStripMenuItem. This method never creates, captions or wires them, so
            // that setup must already be done when it runs.
            this.audioContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;
            //video context menu
            this.videoContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.videoplaybackToolStripMenuItem,
                this.audioPropertiesToolStripMenuItem,
                this.subtitlesToolStripMenuItem,
                this.videoPropertiesToolStripMenuItem,
                this.chaptersToolStripMenuItem,
                this.videoSettingsStripMenuItem,
                this.videofullscreenToolStripMenuItem});

            // The video strip adds Audio properties, Subtitles, Video properties and Chapters
            // between Play and Settings, none of which the audio strip carries. Full Screen stays
            // last in both.
            this.videoContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;

            //main context menu
            this.playbackToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.loadFileToolStripMenuItem,
                this.folderToolStripMenuItem,
                this.dVDToolStripMenuItem,
                this.audioCDToolStripMenuItem,
                this.internetStreamToolStripMenuItem});
            // Only this Play parent gets an explicit 122 by 22 size; its audio and video
            // counterparts keep their defaults.
            this.playbackToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            // Play is a pure parent with no Click handler; its five source items appear in its
            // drop-down.
            this.playbackToolStripMenuItem.Text = "Play";

            this.loadFileToolStripMenuItem.Text = "File";
            // The five source handlers attached in this group are reused by the audio, video and
            // play-strip copies below. File, Folder, DVD, Audio CD and URL therefore run the same
            // method whichever menu they are picked from, and a change to a source's behavior
            // belongs in its handler.
            this.loadFileToolStripMenuItem.Click += new EventHandler(loadFileToolStripMenuItem_Click);

            this.folderToolStripMenuItem.Text = "Folder";
            this.folderToolStripMenuItem.Click += new EventHandler(folderToolStripMenuItem_Click);

            this.dVDToolStripMenuItem.Text = "DVD";
            // DVD and Audio CD are always enabled here; nothing in this method checks for a disc
            // before offering them.
            this.dVDToolStripMenuItem.Click += new EventHandler(dVDToolStripMenuItem_Click);

            this.audioCDToolStripMenuItem.Text = "Audio CD";
            this.audioCDToolStripMenuItem.Click += new EventHandler(audioCDToolStripMenuItem_Click);

            this.internetStreamToolStripMenuItem.Text = "URL (Internet stream)";
            this.internetStreamToolStripMenuItem.Click += new EventHandler(internetStreamToolStripMenuItem_Click);

            this.SettingsStripMenuItem.Text = "Settings";
            // SettingsStripMenuItem_Click is shared by the general, audio and video strips'
            // Settings entries.
            this.SettingsStripMenuItem.Click += new EventHandler(SettingsStripMenuItem_Click);

            this.fullscreenToolStripMenuItem.Text = "Fullscreen";
            // fullscreenToolStripMenuItem_Click also serves the audio, video and controls-strip
            // copies. This copy is captioned Fullscreen while those read Full Screen, so a text
            // search for one spelling finds only part of them.
            this.fullscreenToolStripMenuItem.Click += new EventHandler(fullscreenToolStripMenuItem_Click);

            //audio context menu
            this.audioplaybackToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.audioloadFileToolStripMenuItem,
            this.audiofolderToolStripMenuItem,
            this.audiodVDToolStripMenuItem,
            this.audioaudioCDToolStripMenuItem,
            this.audiointernetStreamToolStripMenuItem});
            // The audio Play parent mirrors the general one item for item. It needs its own five
            // child objects because the general ones are already owned by
            // playbackToolStripMenuItem's drop-down.
            this.audioplaybackToolStripMenuItem.Text = "Play";

            this.audioloadFileToolStripMenuItem.Text = "File";
            this.audioloadFileToolStripMenuItem.Click += new EventHandler(loadFileToolStripMenuItem_Click);

            this.audiofolderToolStripMenuItem.Text = "Folder";
            this.audiofolderToolStripMenuItem.Click += new EventHandler(folderToolStripMenuItem_Click);

            this.audiodVDToolStripMenuItem.Text = "DVD";
            this.audiodVDToolStripMenuItem.Click += new EventHandler(dVDToolStripMenuItem_Click);

            this.audioaudioCDToolStripMenuItem.Text = "Audio CD";
            this.audioaudioCDToolStripMenuItem.Click += new EventHandler(audioCDToolStripMenuItem_Click);

            this.audiointernetStreamToolStripMenuItem.Text = "URL (Internet stream)";
            // The URL entry only starts internetStreamToolStripMenuItem_Click; no address is
            // captured by the menu item itself.
            this.audiointernetStreamToolStripMenuItem.Click += new EventHandler(internetStreamToolStripMenuItem_Click);

            this.audioSettingsStripMenuItem.Text = "Settings";
            this.audioSettingsStripMenuItem.Click += new EventHandler(SettingsStripMenuItem_Click);

            this.audiofullscreenToolStripMenuItem.Text = "Full Screen";
            this.audiofullscreenToolStripMenuItem.Click += new EventHandler(fullscreenToolStripMenuItem_Click);
            //video context menu
            this.videoplaybackToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.videoloadFileToolStripMenuItem,
            this.videofolderToolStripMenuItem,
            this.videodVDToolStripMenuItem,
            this.videoaudioCDToolStripMenuItem,
            this.videointernetStreamToolStripMenuItem});
            // This is the third copy of the Play submenu, for the video strip, built the same way
            // with its own objects.
            this.videoplaybackToolStripMenuItem.Text = "Play";

            this.videoloadFileToolStripMenuItem.Text = "File";
            this.videoloadFileToolStripMenuItem.Click += new EventHandler(loadFileToolStripMenuItem_Click);

            this.videofolderToolStripMenuItem.Text = "Folder";
            this.videofolderToolStripMenuItem.Click += new EventHandler(folderToolStripMenuItem_Click);

            this.videodVDToolStripMenuItem.Text = "DVD";
            this.videodVDToolStripMenuItem.Click += new EventHandler(dVDToolStripMenuItem_Click);

            this.videoaudioCDToolStripMenuItem.Text = "Audio CD";
            this.videoaudioCDToolStripMenuItem.Click += new EventHandler(audioCDToolStripMenuItem_Click);

            this.videointernetStreamToolStripMenuItem.Text = "URL (Internet stream)";
            this.videointernetStreamToolStripMenuItem.Click += new EventHandler(internetStreamToolStripMenuItem_Click);

            this.videoSettingsStripMenuItem.Text = "Settings";
            this.videoSettingsStripMenuItem.Click += new EventHandler(SettingsStripMenuItem_Click);

            this.videofullscreenToolStripMenuItem.Text = "Full Screen";
            // The video and audio strips end with the same Settings and Full Screen pair as the
            // general strip, wired to the same two handlers.
            this.videofullscreenToolStripMenuItem.Click += new EventHandler(fullscreenToolStripMenuItem_Click);

            //play context menu
            this.playContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.menuloadFileToolStripMenuItem,
            this.menufolderToolStripMenuItem,
            new ToolStripSeparator(),
            this.menudVDToolStripMenuItem,
            this.menuaudioCDToolStripMenuItem,
            new ToolStripSeparator(),
            this.menuinternetStreamToolStripMenuItem});
            // The play strip lists the sources flat rather than under a Play parent. Inline
            // separators split them into three groups: File and Folder, DVD and Audio CD, then
            // URL. The separators are created inline and are kept in no field.
            this.playContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;
            // Unlike the three strips above, this strip reports VisibleChanged to its own handler.
            // The controls, audio-option, video-option, subtitle and help strips below are wired
            // the same way.
            this.playContextMenuStrip.VisibleChanged += new EventHandler(this.playContextMenuStrip_VisibleChanged);

            //controls context menu
            this.controlsContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.playPauseToolStripMenuItem,
            this.stopToolStripMenuItem,
            new ToolStripSeparator(),
            this.nextToolStripMenuItem,
            this.previousToolStripMenuItem,
            new ToolStripSeparator(),
            this.jumpAheadToolStripMenuItem,
            this.jumpBackToolStripMenuItem,
            new ToolStripSeparator(),
            this.volumeUpToolStripMenuItem,
            this.volumeDownToolStripMenuItem,
            this.volumeMuteToolStripMenuItem,
            new ToolStripSeparator(),
            this.menufullscreenToolStripMenuItem
            });
            // The controls strip groups its ten commands with four separators: play/stop,
            // next/previous, the two jumps, the three volume items, then Full Screen. It is given
            // no explicit RenderMode.
            this.controlsContextMenuStrip.VisibleChanged += new EventHandler(controlsContextMenuStrip_VisibleChanged);

            this.menuAContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.menulanguageToolStripMenuItem,
            this.menusyncAudioToolStripMenuItem});
            // menuAContextMenuStrip carries the stand-alone audio options, language and sync,
            // using the menu-prefixed copies.
            this.menuAContextMenuStrip.VisibleChanged += new EventHandler(this.menuAContextMenuStrip_VisibleChanged);

            this.menuvContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.menusizeToolStripMenuItem,
            this.menuaspectRatioToolStripMenuItem,
            this.menucropModesToolStripMenuItem,
            this.menuvideoAdjustToolStripMenuItem});
            // menuvContextMenuStrip holds the size, aspect ratio, crop and adjustment entries. It
            // does not hold menuchaptersToolStripMenuItem, which is captioned later but added to
            // no strip in this method.
            this.menuvContextMenuStrip.VisibleChanged += new EventHandler(this.menuvContextMenuStrip_VisibleChanged);

            //subtitle context menu
            this.subtitlesContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.menusubFromFileToolStripMenuItem,
            this.menuembeddedSubtitlesToolStripMenuItem,
            this.menuonlineSubtitlesToolStripMenuItem,
            this.menusyncSubtitlesToolStripMenuItem,
            this.menutoggleSubsToolStripMenuItem});
            // The subtitle strip takes the five menu-prefixed subtitle items; their captions and
            // handlers are set further down, after the video strip's subtitle submenu is built.
            this.subtitlesContextMenuStrip.VisibleChanged += new EventHandler(this.subtitlesContextMenuStrip_VisibleChanged);

            //help context menu
            this.helpContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.visitToolStripMenuItem,
            this.updatesToolStripMenuItem,
            new ToolStripSeparator(),
            this.aboutToolStripMenuItem});
            // Visit and Check for updates sit above a separator, and About sits below it. All
            // three are captioned and wired right after.
            this.helpContextMenuStrip.VisibleChanged += new EventHandler(this.helpContextMenuStrip_VisibleChanged);
            //help
            this.visitToolStripMenuItem.Text = "Visit Norvavio.org";
            // Each help item has exactly one object and one handler, since no other strip shows
            // these commands.
            this.visitToolStripMenuItem.Click += new EventHandler(this.visitToolStripMenuItem_Click);

            this.updatesToolStripMenuItem.Text = "Check for updates";
            this.updatesToolStripMenuItem.Click += new EventHandler(this.updatesToolStripMenuItem_Click);

            // about
            this.aboutToolStripMenuItem.Text = "About Norvavio...";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);

            //playlist
            this.playPauseToolStripMenuItem.Text = "Play/Pause";
            // Play/Pause and the three volume items are left enabled from the start, because this
            // method never disables them.
            this.playPauseToolStripMenuItem.Click += new EventHandler(playPauseToolStripMenuItem_Click);

            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Click += new EventHandler(stopToolStripMenuItem_Click);
            // Stop, Next, Previous and the two jump items start disabled. They show greyed out and
            // ignore clicks until Enabled is set to true, though their handlers are already
            // attached.
            this.stopToolStripMenuItem.Enabled = false;

            this.nextToolStripMenuItem.Text = "Next";
            this.nextToolStripMenuItem.Click += new EventHandler(nextToolStripMenuItem_Click);
            this.nextToolStripMenuItem.Enabled = false;

            this.previousToolStripMenuItem.Text = "Previous";
            this.previousToolStripMenuItem.Click += new EventHandler(previousToolStripMenuItem_Click);
            this.previousToolStripMenuItem.Enabled = false;

            this.jumpAheadToolStripMenuItem.Text = "Jump Forward";
            this.jumpAheadToolStripMenuItem.Click += new EventHandler(jumpAheadToolStripMenuItem_Click);
            // The jump items carry no step size in the menu; how far they seek is decided entirely
            // in their handlers.
            this.jumpAheadToolStripMenuItem.Enabled = false;

            this.jumpBackToolStripMenuItem.Text = "Jump Backward";
            this.jumpBackToolStripMenuItem.Click += new EventHandler(jumpBackToolStripMenuItem_Click);
            this.jumpBackToolStripMenuItem.Enabled = false;

            this.volumeUpToolStripMenuItem.Text = "Volume Up";
            this.volumeUpToolStripMenuItem.Click += new EventHandler(volumeUpToolStripMenuItem_Click);

            this.volumeDownToolStripMenuItem.Text = "Volume Down";
            this.volumeDownToolStripMenuItem.Click += new EventHandler(volumeDownToolStripMenuItem_Click);

            this.volumeMuteToolStripMenuItem.Text = "Mute";
            // Mute has a plain caption and no checked state set here; whatever it toggles is kept
            // by volumeMuteToolStripMenuItem_Click.
            this.volumeMuteToolStripMenuItem.Click += new EventHandler(volumeMuteToolStripMenuItem_Click);
            //playContextMenu
            this.menuloadFileToolStripMenuItem.Text = "File";
            // These are the play-strip copies of the source commands, each bound to the same
            // handler as its twin in the general strip.
            this.menuloadFileToolStripMenuItem.Click += new EventHandler(loadFileToolStripMenuItem_Click);

            this.menufolderToolStripMenuItem.Text = "Folder";
            this.menufolderToolStripMenuItem.Click += new EventHandler(folderToolStripMenuItem_Click);

            this.menudVDToolStripMenuItem.Text = "DVD";
            this.menudVDToolStripMenuItem.Click += new EventHandler(dVDToolStripMenuItem_Click);

            this.menuaudioCDToolStripMenuItem.Text = "Audio CD";
            this.menuaudioCDToolStripMenuItem.Click += new EventHandler(audioCDToolStripMenuItem_Click);

            this.menuinternetStreamToolStripMenuItem.Text = "URL (Internet stream)";
            this.menuinternetStreamToolStripMenuItem.Click += new EventHandler(internetStreamToolStripMenuItem_Click);

            this.menufullscreenToolStripMenuItem.Text = "Full Screen";
            // menufullscreenToolStripMenuItem is set up in this group but is the last entry of the
            // controls strip, not of the play strip.
            this.menufullscreenToolStripMenuItem.Click += new EventHandler(fullscreenToolStripMenuItem_Click);

            // The stand-alone Audio language item gets a size and caption but no Click handler and
            // no children in this method, as does its video-strip twin below.
            this.menulanguageToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.menulanguageToolStripMenuItem.Text = "Audio language";

            this.menusyncAudioToolStripMenuItem.Text = "Sync audio";
            // Both sync audio items, this one and syncAudioToolStripMenuItem below, call
            // syncAudioToolStripMenuItem_Click.
            this.menusyncAudioToolStripMenuItem.Click += new EventHandler(syncAudioToolStripMenuItem_Click);

            //audio properties context menu
            this.audioPropertiesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.languageToolStripMenuItem,
            this.syncAudioToolStripMenuItem});
            // Audio properties is the video strip's parent for language and sync. It has no Click
            // handler of its own.
            this.audioPropertiesToolStripMenuItem.Text = "Audio properties";

            this.languageToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.languageToolStripMenuItem.Text = "Audio language";
            this.syncAudioToolStripMenuItem.Text = "Sync audio";
            this.syncAudioToolStripMenuItem.Click += new EventHandler(syncAudioToolStripMenuItem_Click);

            //subtitle context menu
            this.subtitlesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.subFromFileToolStripMenuItem,
            this.embeddedSubtitlesToolStripMenuItem,
            this.onlineSubtitlesToolStripMenuItem,
            this.syncSubtitlesToolStripMenuItem,
            this.toggleSubsToolStripMenuItem});
            // This is the Subtitles submenu for the video strip. Its five children mirror the
            // subtitle strip's items, which are configured first in the block below.
            this.subtitlesToolStripMenuItem.Text = "Subtitles";

            this.menusubFromFileToolStripMenuItem.Text = "Load from file";
            // Each subtitle command pairs a menu-prefixed item for subtitlesContextMenuStrip with
            // a plain one for the Subtitles submenu, and both call the same handler:
            // subFromFile_Click, onlineSubtitlesToolStripMenuItem_Click,
            // syncSubtitlesToolStripMenuItem_Click or toggleSubsToolStripMenuItem_Click.
            this.menusubFromFileToolStripMenuItem.Click += new EventHandler(this.subFromFile_Click);
            this.menuembeddedSubtitlesToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            // Embedded subtitles, in both copies, gets only a size and caption here, with no
            // handler or children.
            this.menuembeddedSubtitlesToolStripMenuItem.Text = "Embedded subtitles";
            this.menuonlineSubtitlesToolStripMenuItem.Text = "Online subtitles";
            this.menuonlineSubtitlesToolStripMenuItem.Click += new EventHandler(this.onlineSubtitlesToolStripMenuItem_Click);
            this.menusyncSubtitlesToolStripMenuItem.Text = "Sync subtitles";
            this.menusyncSubtitlesToolStripMenuItem.Click += new EventHandler(this.syncSubtitlesToolStripMenuItem_Click);
            this.menutoggleSubsToolStripMenuItem.Text = "Show subtitles";
            // The toggle starts with the caption Show subtitles. Nothing in this method changes
            // that caption or sets a checked state on either copy.
            this.menutoggleSubsToolStripMenuItem.Click += new EventHandler(this.toggleSubsToolStripMenuItem_Click);
            this.subFromFileToolStripMenuItem.Text = "Load from file";
            this.subFromFileToolStripMenuItem.Click += new EventHandler(this.subFromFile_Click);
            this.embeddedSubtitlesToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.embeddedSubtitlesToolStripMenuItem.Text = "Embedded subtitles";
            this.onlineSubtitlesToolStripMenuItem.Text = "Online subtitles";
            this.onlineSubtitlesToolStripMenuItem.Click += new EventHandler(this.onlineSubtitlesToolStripMenuItem_Click);
            this.syncSubtitlesToolStripMenuItem.Text = "Sync subtitles";
            this.syncSubtitlesToolStripMenuItem.Click += new EventHandler(this.syncSubtitlesToolStripMenuItem_Click);
            this.toggleSubsToolStripMenuItem.Text = "Show subtitles";
            this.toggleSubsToolStripMenuItem.Click += new EventHandler(this.toggleSubsToolStripMenuItem_Click);

            //video context menu
            this.videoPropertiesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.sizeToolStripMenuItem,
            this.aspectRatioToolStripMenuItem,
            this.cropModesToolStripMenuItem,
            this.videoAdjustToolStripMenuItem});
            // Video properties is the video strip's parent for Size, Aspect ratio, Crop modes and
            // Video Adjustments, with no handler of its own.
            this.videoPropertiesToolStripMenuItem.Text = "Video properties";
            //menu
            this.menusizeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuscaleToFitToolStripMenuItem,
            this.menuorigSizeToolStripMenuItem,
            this.menuhalfSizeToolStripMenuItem,
            this.menudoubleSizeToolStripMenuItem});
            // The stand-alone Size submenu takes the four menu-prefixed size items. Its children
            // call the same four handlers as the video strip's Size submenu.
            this.menusizeToolStripMenuItem.Text = "Size";
            this.menuvideoAdjustToolStripMenuItem.Text = "Video Adjustments";
            // Video Adjustments is a leaf with a Click handler, unlike Size, Aspect ratio and Crop
            // modes, which only open drop-downs.
            this.menuvideoAdjustToolStripMenuItem.Click += new EventHandler(this.videoAdjustToolStripMenuItem_Click);
            this.menuscaleToFitToolStripMenuItem.Text = "Scale to fit";
            this.menuscaleToFitToolStripMenuItem.Click += new EventHandler(this.scaleToFitToolStripMenuItem_Click);
            this.menuorigSizeToolStripMenuItem.Text = "Original size";
            this.menuorigSizeToolStripMenuItem.Click += new EventHandler(this.origSizeToolStripMenuItem_Click);
            this.menuhalfSizeToolStripMenuItem.Text = "Half size";
            this.menuhalfSizeToolStripMenuItem.Click += new EventHandler(this.halfSizeToolStripMenuItem_Click);
            this.menudoubleSizeToolStripMenuItem.Text = "Double size";
            this.menudoubleSizeToolStripMenuItem.Click += new EventHandler(this.doubleSizeToolStripMenuItem_Click);
            this.menuaspectRatioToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.menuaspectRatioToolStripMenuItem.Text = "Aspect ratio";
            // Aspect ratio entries are built inline with the (text, image, onClick) constructor
            // and kept in no field. All seven call aspectRatioClicked and differ only in caption,
            // so the sender item and its text are the only clue the handler gets to which entry,
            // say 16:9 rather than 16:10, was picked.
            this.menuaspectRatioToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            new ToolStripMenuItem("Standard", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("1:1", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("4:3", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("16:9", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("16:10", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("5:4", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("2.21:1", null, new EventHandler(aspectRatioClicked))});
            this.menucropModesToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.menucropModesToolStripMenuItem.Text = "Crop modes";
            // Crop modes lists the aspect entries in the same order and adds 1.85:1, 2.35:1 and
            // 2.39:1, ten items in all, each calling cropModesClicked. The two lists share
            // captions such as 4:3, so it is the separate handler, not the caption, that tells a
            // crop pick from an aspect pick.
            this.menucropModesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            new ToolStripMenuItem("Standard", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("1:1", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("4:3", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("16:9", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("16:10", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("5:4", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("1.85:1", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("2.21:1", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("2.35:1", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("2.39:1", null, new EventHandler(cropModesClicked))});
            // The Chapters items get only a size and caption. This method adds no drop-down items
            // and no Click handler to either copy.
            this.menuchaptersToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.menuchaptersToolStripMenuItem.Text = "Chapters";


            // From here the video strip's own items under Video properties are wired to the same
            // handlers as the menu-prefixed items above.
            this.videoAdjustToolStripMenuItem.Text = "Video Adjustments";
            this.videoAdjustToolStripMenuItem.Click += new EventHandler(this.videoAdjustToolStripMenuItem_Click);
            this.scaleToFitToolStripMenuItem.Text = "Scale to fit";
            this.scaleToFitToolStripMenuItem.Click += new EventHandler(this.scaleToFitToolStripMenuItem_Click);
            this.origSizeToolStripMenuItem.Text = "Original size";
            this.origSizeToolStripMenuItem.Click += new EventHandler(this.origSizeToolStripMenuItem_Click);
            this.halfSizeToolStripMenuItem.Text = "Half size";
            this.halfSizeToolStripMenuItem.Click += new EventHandler(this.halfSizeToolStripMenuItem_Click);
            this.doubleSizeToolStripMenuItem.Text = "Double size";
            this.doubleSizeToolStripMenuItem.Click += new EventHandler(this.doubleSizeToolStripMenuItem_Click);
            this.aspectRatioToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.aspectRatioToolStripMenuItem.Text = "Aspect ratio";
            // This is a second, separate set of seven aspect ratio items for the video strip's
            // submenu. New objects are needed because the inline items above already belong to
            // menuaspectRatioToolStripMenuItem.
            this.aspectRatioToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            new ToolStripMenuItem("Standard", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("1:1", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("4:3", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("16:9", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("16:10", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("5:4", null, new EventHandler(aspectRatioClicked)),
            new ToolStripMenuItem("2.21:1", null, new EventHandler(aspectRatioClicked))});
            this.cropModesToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.cropModesToolStripMenuItem.Text = "Crop modes";
            // The crop list is duplicated for the video strip's submenu, with the same ten
            // captions in the same order and the same cropModesClicked handler.
            this.cropModesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            new ToolStripMenuItem("Standard", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("1:1", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("4:3", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("16:9", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("16:10", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("5:4", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("1.85:1", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("2.21:1", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("2.35:1", null, new EventHandler(cropModesClicked)),
            new ToolStripMenuItem("2.39:1", null, new EventHandler(cropModesClicked))});
            // This Chapters item is the one placed in the video strip, between Video properties
            // and Settings.
            this.chaptersToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.chaptersToolStripMenuItem.Text = "Chapters";

            //size is more oftenly used, create submenu
            this.menusizeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuscaleToFitToolStripMenuItem,
            this.menuorigSizeToolStripMenuItem,
            this.menuhalfSizeToolStripMenuItem,
            this.menudoubleSizeToolStripMenuItem});
            this.menusizeToolStripMenuItem.Text = "Size";
            this.sizeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.scaleToFitToolStripMenuItem,
            this.origSizeToolStripMenuItem,
            this.halfSizeToolStripMenuItem,
            this.doubleSizeToolStripMenuItem});
            // sizeToolStripMenuItem is the video strip's Size parent, and this is the only place
            // its four children are attached.
            this.sizeToolStripMenuItem.Text = "Size";

            //video
            this.videoAdjustToolStripMenuItem.Text = "Video Adjustments";
            // These captions repeat values assigned earlier in the method, so the visible text
            // does not change.
            this.scaleToFitToolStripMenuItem.Text = "Scale to fit";
            this.origSizeToolStripMenuItem.Text = "Original size";
            this.halfSizeToolStripMenuItem.Text = "Half size";
            this.doubleSizeToolStripMenuItem.Text = "Double size";

            // The stand-alone aspect, crop and chapters captions are likewise set again to the
            // values they already hold.
            this.menuaspectRatioToolStripMenuItem.Text = "Aspect ratio";
            this.menucropModesToolStripMenuItem.Text = "Crop modes";
            this.menuchaptersToolStripMenuItem.Text = "Chapters";
        }
        #endregion
    }
}
