/*
 * Builds the player's look from one layered Photoshop skin file and a font file, both read from a
 * skins folder beside the executable. The method walks the layers of the loaded PsdFile and
 * dispatches on each layer's exact name. Most branches decode the layer's pixels with
 * ImageDecoder.DecodeImage and store them, with the layer's rectangle, in fields of the window
 * edges, splitter, tab strip, control panel, playlist and output-window panels. Some layers give
 * only a rectangle, and some are sliced into end caps and a middle piece. The font has to be added
 * before the text layers are reached, and the scrollbar images go to both list controls only after
 * the loop has finished.
 */
using System.Drawing;
using System.Windows.Forms;
using PhotoshopFile;

namespace CyroLia
{
    public partial class Norvavio : Form
    {
        /// <summary>
        /// Returns nothing; its whole effect is the fields it assigns on child controls. A field
        /// that no layer in the file matches is not touched here and keeps whatever value it held
        /// before the call. So a skin that lacks a layer leaves that part of the interface as it
        /// was rather than clearing it.
        /// </summary>
        private void loadSkin()
        {
            // The path is built by plain string concatenation with a backslash separator, so the
            // skin is always looked up under the fixed name player.psd in a skins subfolder of the
            // startup directory. No other location is tried.
            string skinPath = Application.StartupPath + "\\skins\\player.psd";
            // Created empty and filled by Load below; Layers only holds the skin's content after
            // that call.
            PsdFile psdFile = new PsdFile();
            // Both scrollbar images start as 1x1 placeholder bitmaps, so the init calls after the
            // loop always receive a non-null image even when the skin has no ScrollbarBackground
            // or ScrollbarHandle layer. A matching layer replaces the placeholder in the loop.
            Image scrollImage = new Bitmap(1, 1);
            Image scrollHImage = new Bitmap(1, 1);

            // The font file is added before any layer is read because the TrackName, TimePast and
            // TimeRemaining branches build their fonts from pfc.Families[0]. Moving this line
            // below the loop would run those branches before this file's family is in pfc.
            pfc.AddFontFile(Application.StartupPath + "\\skins\\screenfont.ttf");

            // Load parses the whole file up front; everything the loop reads, names, rectangles
            // and pixels, comes from the layers this call produced.
            psdFile.Load(skinPath);
                        
            // Layers are visited in the file's stored order and tested against one else-if chain
            // of exact names, so a layer matches at most one branch and a layer with an unlisted
            // name is skipped without notice. string.Equals(string) compares ordinally and
            // case-sensitively, so topleft would not match topLeft. If two layers share a name,
            // both run the same branch, and for plain field assignments the one visited later
            // wins.
            foreach (Layer item in psdFile.Layers)
            {
                if (item.Name.Equals("topLeft"))
                {
                    // The left edge is built from three separate slices: top, middle and bottom,
                    // each from its own layer.
                    this.leftEdge.top = ImageDecoder.DecodeImage(item);
                }
                else if (item.Name.Equals("middleLeft"))
                {
                    // Only the middle slice sets the edge's width, so the edge is exactly as wide
                    // as its repeating middle piece whatever the corner slices measure. Example: a
                    // middleLeft layer 6 pixels wide gives leftEdge.Width 6 even if topLeft is 10
                    // wide.
                    this.leftEdge.middle = ImageDecoder.DecodeImage(item);
                    this.leftEdge.Width = this.leftEdge.middle.Width;
                }
                else if (item.Name.Equals("bottomLeft"))
                {
                    this.leftEdge.bottom = ImageDecoder.DecodeImage(item);
                }
                else if (item.Name.Equals("topRight"))
                {
                    // The right edge follows the same three-slice pattern as the left one.
                    this.rightEdge.top = ImageDecoder.DecodeImage(item);
                }
                else if (item.Name.Equals("middleRight"))
                {
                    // As on the left, the right edge's width follows middleRight alone.
                    this.rightEdge.middle = ImageDecoder.DecodeImage(item);
                    this.rightEdge.Width = this.rightEdge.middle.Width;
                }
                else if (item.Name.Equals("bottomRight"))
                {
                    this.rightEdge.bottom = ImageDecoder.DecodeImage(item);
                }
                else if (item.Name.Equals("Splitter"))
                {
                    // The splitter takes its width from the layer's rectangle in the PSD, not from
                    // the decoded bitmap. Example: a layer spanning x 300 to 304 gives a
                    // Rect.Width, and so a SplitterWidth, of 4.
                    this.splitContainer.image = ImageDecoder.DecodeImage(item);
                    this.splitContainer.SplitterWidth = item.Rect.Width;
                }
                else if (item.Name.Equals("ScrollbarBackground"))
                {
                    // Held in a local instead of a control field because two list controls share
                    // it; both receive it only after the loop ends.
                    scrollImage = ImageDecoder.DecodeImage(item);
                }
                else if (item.Name.Equals("ScrollbarHandle"))
                {
                    // The handle image follows the same route as the background: local first,
                    // handed out after the loop.
                    scrollHImage = ImageDecoder.DecodeImage(item);
                }
                else if (item.Name.Equals("topBackground"))
                {
                    // The rectangle passed with each tab-strip image is the layer's bounds in the
                    // PSD document, so where a layer sits in the file is what the strip receives
                    // as its position.
                    tabsControl.setBackground(ImageDecoder.DecodeImage(item), item.Rect);
                    // The strip's height comes from the decoded background image's height, not
                    // from item.Rect, so the top area is as tall as this layer's bitmap.
                    tabsControl.Height = ImageDecoder.DecodeImage(item).Height;
                }
                else if (item.Name.Equals("Tab1Standard"))
                {
                    // Tabs 1 to 4 and the minimize, maximize, fullscreen and close buttons each
                    // have Standard, Hover and Pressed layers, 24 in all, with one setter per
                    // layer. None of these branches fills a missing state from another one.
                    tabsControl.setTab1Standard(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab2Standard"))
                {
                    tabsControl.setTab2Standard(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab3Standard"))
                {
                    tabsControl.setTab3Standard(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab4Standard"))
                {
                    tabsControl.setTab4Standard(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("MinimizeStandard"))
                {
                    tabsControl.setMinimizeStandard(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("MaximizeStandard"))
                {
                    tabsControl.setMaximizeStandard(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("FullscreenStandard"))
                {
                    tabsControl.setFullscreenStandard(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("CloseStandard"))
                {
                    tabsControl.setCloseStandard(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab1Hover"))
                {
                    // The hover set mirrors the standard set, one setter per tab or window button,
                    // and each call passes its own layer rectangle, so a hover image need not sit
                    // at the same PSD position as its standard image.
                    tabsControl.setTab1Hover(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab2Hover"))
                {
                    tabsControl.setTab2Hover(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab3Hover"))
                {
                    tabsControl.setTab3Hover(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab4Hover"))
                {
                    tabsControl.setTab4Hover(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("MinimizeHover"))
                {
                    tabsControl.setMinimizeHover(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("MaximizeHover"))
                {
                    tabsControl.setMaximizeHover(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("FullscreenHover"))
                {
                    tabsControl.setFullscreenHover(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("CloseHover"))
                {
                    tabsControl.setCloseHover(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab1Pressed"))
                {
                    // The pressed set completes the three states; like the others, each carries
                    // its own rectangle from the PSD.
                    tabsControl.setTab1Pressed(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab2Pressed"))
                {
                    tabsControl.setTab2Pressed(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab3Pressed"))
                {
                    tabsControl.setTab3Pressed(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("Tab4Pressed"))
                {
                    tabsControl.setTab4Pressed(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("MinimizePressed"))
                {
                    tabsControl.setMinimizePressed(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("MaximizePressed"))
                {
                    tabsControl.setMaximizePressed(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("FullscreenPressed"))
                {
                    tabsControl.setFullscreenPressed(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("ClosePressed"))
                {
                    tabsControl.setClosePressed(ImageDecoder.DecodeImage(item), item.Rect);
                }
                else if (item.Name.Equals("TabTextFill"))
                {
                    // TabTextFill is the one tab-strip layer whose image goes to setBrushes with
                    // no rectangle at all.
                    tabsControl.setBrushes(ImageDecoder.DecodeImage(item));
                }
                else if (item.Name.Equals("TabText1"))
                {
                    // The four TabText layers give positions only; their pixels are never decoded
                    // here.
                    tabsControl.tabTextRect1 = item.Rect;
                }
                else if (item.Name.Equals("TabText2"))
                {
                    tabsControl.tabTextRect2 = item.Rect;
                }
                else if (item.Name.Equals("TabText3"))
                {
                    tabsControl.tabTextRect3 = item.Rect;
                }
                else if (item.Name.Equals("TabText4"))
                {
                    tabsControl.tabTextRect4 = item.Rect;
                }
                else if (item.Name.Equals("menuStrip"))
                {
                    // menuStrip likewise contributes only its rectangle to the tab strip.
                    tabsControl.menuStripRect = item.Rect;
                }
                else if (item.Name.Equals("TitleBar"))
                {
                    // The caption is read from the form at the moment this layer is visited.
                    // Strings are immutable, so a later change to this.Text does not show up in
                    // titleBarText until that field is assigned again.
                    tabsControl.titleBarRect = item.Rect;
                    tabsControl.titleBarText = this.Text;
                }
                else if (item.Name.Equals("bottomBackground"))
                {
                    // Like the top strip, the control panel gets its height from the decoded
                    // background image rather than from item.Rect, while the rectangle is still
                    // passed to setBackground.
                    controlPanel.setBackground(ImageDecoder.DecodeImage(item),item.Rect);
                    controlPanel.Height = ImageDecoder.DecodeImage(item).Height;
                }
                else if (item.Name.Equals("SkipBackwardStandard"))
                {
                    // Each control-panel button state stores an image and its PSD rectangle in a
                    // field pair. The suffixes map from the layer names as follows: no suffix for
                    // Standard, H for Hover, P for Pressed, A for Activated, and AH or AP for the
                    // activated hover and activated pressed layers.
                    controlPanel.skipBImage    = ImageDecoder.DecodeImage(item);
                    controlPanel.skipBRect = item.Rect;
                }
                else if (item.Name.Equals("SkipForwardStandard"))
                {
                    controlPanel.skipFImage = ImageDecoder.DecodeImage(item);
                    controlPanel.skipFRect = item.Rect;
                }
                else if (item.Name.Equals("StopStandard"))
                {
                    controlPanel.stopImage = ImageDecoder.DecodeImage(item);
                    controlPanel.stopRect = item.Rect;
                }
                else if (item.Name.Equals("PlayStandard"))
                {
                    controlPanel.playImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playRect = item.Rect;
                }
                else if (item.Name.Equals("OpenStandard"))
                {
                    // The Open layers fill the eject fields; the layer name and the field name
                    // differ, so a search for one name alone misses the other.
                    controlPanel.ejectImage = ImageDecoder.DecodeImage(item);
                    controlPanel.ejectRect = item.Rect;
                }
                else if (item.Name.Equals("SettingsButtonActivated"))
                {
                    // Settings, Info and Playlist buttons each have six layers here: Standard,
                    // Hover, Pressed, Activated, ActivatedHover and ActivatedPressed, each landing
                    // in its own field pair.
                    controlPanel.settingsAImage = ImageDecoder.DecodeImage(item);
                    controlPanel.settingsARect = item.Rect;
                }
                else if (item.Name.Equals("InfoButtonActivated"))
                {
                    controlPanel.infoAImage = ImageDecoder.DecodeImage(item);
                    controlPanel.infoARect = item.Rect;
                }
                else if (item.Name.Equals("BottomDeco1"))
                {
                    // The two bottom decorations are single images with no hover or pressed
                    // layers.
                    controlPanel.deco1Image = ImageDecoder.DecodeImage(item);
                    controlPanel.deco1Rect = item.Rect;
                }
                else if (item.Name.Equals("BottomDeco2"))
                {
                    controlPanel.deco2Image = ImageDecoder.DecodeImage(item);
                    controlPanel.deco2Rect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistButtonActivated"))
                {
                    controlPanel.playlistAImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playlistARect = item.Rect;
                }
                else if (item.Name.Equals("SettingsButtonStandard"))
                {
                    controlPanel.settingsImage = ImageDecoder.DecodeImage(item);
                    controlPanel.settingsRect = item.Rect;
                }
                else if (item.Name.Equals("InfoButtonStandard"))
                {
                    controlPanel.infoImage = ImageDecoder.DecodeImage(item);
                    controlPanel.infoRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistButtonStandard"))
                {
                    controlPanel.playlistImage  = ImageDecoder.DecodeImage(item);
                    controlPanel.playlistRect = item.Rect;
                }
                else if (item.Name.Equals("FastforwardStandard"))
                {
                    // Fast-forward and rewind have standard, hover and pressed layers but no
                    // activated ones, unlike settings, info and playlist.
                    controlPanel.fastforwardImage = ImageDecoder.DecodeImage(item);
                    controlPanel.fastforwardRect = item.Rect;
                }
                else if (item.Name.Equals("RewindStandard"))
                {
                    controlPanel.rewindImage = ImageDecoder.DecodeImage(item);
                    controlPanel.rewindRect = item.Rect;
                }
                else if (item.Name.Equals("SkipBackwardHover"))
                {
                    // Each hover field pair is separate from its standard pair. If a hover layer
                    // is missing, that pair keeps its earlier value instead of taking the standard
                    // image.
                    controlPanel.skipBHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.skipBHRect = item.Rect;
                }
                else if (item.Name.Equals("SkipForwardHover"))
                {
                    controlPanel.skipFHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.skipFHRect = item.Rect;
                }
                else if (item.Name.Equals("StopHover"))
                {
                    controlPanel.stopHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.stopHRect = item.Rect;
                }
                else if (item.Name.Equals("PlayHover"))
                {
                    controlPanel.playHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playHRect = item.Rect;
                }
                else if (item.Name.Equals("OpenHover"))
                {
                    controlPanel.ejectHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.ejectHRect = item.Rect;
                }
                else if (item.Name.Equals("SettingsButtonHover"))
                {
                    controlPanel.settingsHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.settingsHRect = item.Rect;
                }
                else if (item.Name.Equals("InfoButtonHover"))
                {
                    controlPanel.infoHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.infoHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistButtonHover"))
                {
                    controlPanel.playlistHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playlistHRect = item.Rect;
                }
                else if (item.Name.Equals("SettingsButtonActivatedHover"))
                {
                    controlPanel.settingsAHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.settingsAHRect = item.Rect;
                }
                else if (item.Name.Equals("InfoButtonActivatedHover"))
                {
                    controlPanel.infoAHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.infoAHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistButtonActivatedHover"))
                {
                    controlPanel.playlistAHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playlistAHRect = item.Rect;
                }
                else if (item.Name.Equals("FastforwardPressed"))
                {
                    // FastforwardPressed is tested before FastforwardHover. Because every name in
                    // the chain is distinct, the order of the branches has no effect on which one
                    // a layer reaches.
                    controlPanel.fastforwardPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.fastforwardPRect = item.Rect;
                }
                else if (item.Name.Equals("FastforwardHover"))
                {
                    controlPanel.fastforwardHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.fastforwardHRect = item.Rect;
                }
                else if (item.Name.Equals("RewindHover"))
                {
                    controlPanel.rewindHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.rewindHRect = item.Rect;
                }
                else if (item.Name.Equals("SkipBackwardPressed"))
                {
                    controlPanel.skipBPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.skipBPRect = item.Rect;
                }
                else if (item.Name.Equals("SkipForwardPressed"))
                {
                    controlPanel.skipFPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.skipFPRect = item.Rect;
                }
                else if (item.Name.Equals("StopPressed"))
                {
                    controlPanel.stopPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.stopPRect = item.Rect;
                }
                else if (item.Name.Equals("PlayPressed"))
                {
                    controlPanel.playPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playPRect = item.Rect;
                }
                else if (item.Name.Equals("OpenPressed"))
                {
                    controlPanel.ejectPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.ejectPRect = item.Rect;
                }
                else if (item.Name.Equals("SettingsButtonPressed"))
                {
                    controlPanel.settingsPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.settingsPRect = item.Rect;
                }
                else if (item.Name.Equals("InfoButtonPressed"))
                {
                    controlPanel.infoPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.infoPRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistButtonPressed"))
                {
                    controlPanel.playlistPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playlistPRect = item.Rect;
                }
                else if (item.Name.Equals("SettingsButtonActivatedPressed"))
                {
                    controlPanel.settingsAPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.settingsAPRect = item.Rect;
                }
                else if (item.Name.Equals("InfoButtonActivatedPressed"))
                {
                    controlPanel.infoAPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.infoAPRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistButtonActivatedPressed"))
                {
                    controlPanel.playlistAPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playlistAPRect = item.Rect;
                }
                else if (item.Name.Equals("RewindPressed"))
                {
                    controlPanel.rewindPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.rewindPRect = item.Rect;
                }
                else if (item.Name.Equals("PauseStandard"))
                {
                    // The Pause layers are stored in the play A, AH and AP fields, so on
                    // controlPanel the play button's activated slots hold the pause artwork in its
                    // three states.
                    controlPanel.playAImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playARect = item.Rect;
                }
                else if (item.Name.Equals("PauseHover"))
                {
                    controlPanel.playAHImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playAHRect = item.Rect;
                }
                else if (item.Name.Equals("PausePressed"))
                {
                    controlPanel.playAPImage = ImageDecoder.DecodeImage(item);
                    controlPanel.playAPRect = item.Rect;
                }
                else if (item.Name.Equals("VolumeIcon"))
                {
                    // The volume icon is one image and rectangle, with no hover or pressed layers.
                    controlPanel.volumeImage = ImageDecoder.DecodeImage(item);
                    controlPanel.volumeRect = item.Rect;
                }
                else if (item.Name.Equals("VolumeBackground"))
                {
                    controlPanel.volback = ImageDecoder.DecodeImage(item);
                    // Going by the arguments passed to crop (source, width, height, x, y), the
                    // volume background is split into a 20-pixel left strip, a 20-pixel right
                    // strip and everything between. Both end strips are cut from the full image
                    // before volback is overwritten with the middle slice. Moving the middle
                    // assignment up would make the two end cuts read the already-trimmed image.
                    // Example: a 150-pixel layer gives ends at x 0 and x 130 and a middle 110 wide
                    // starting at x 20.
                    controlPanel.voltback = crop(controlPanel.volback, 20, controlPanel.volback.Height, 0, 0);
                    controlPanel.volbback = crop(controlPanel.volback, 20, controlPanel.volback.Height, controlPanel.volback.Width - 20, 0);
                    // The middle width is Width - 40, so the split assumes the layer is wider than
                    // the two 20-pixel caps; at exactly 40 pixels the width passed is 0.
                    controlPanel.volback = crop(controlPanel.volback, controlPanel.volback.Width - 40, controlPanel.volback.Height, 20, 0);
                    controlPanel.volBackRect = item.Rect;
                }
                else if (item.Name.Equals("ScreenBackground"))
                {
                    // Unlike volback, screenBackImage keeps the full decoded image alongside the
                    // three slices, and the slices use the same 20-pixel left and right cap split.
                    controlPanel.screenBackImage = ImageDecoder.DecodeImage(item);
                    controlPanel.screenBackLeft = crop(controlPanel.screenBackImage, 20, controlPanel.screenBackImage.Height, 0, 0);
                    controlPanel.screenBackRight = crop(controlPanel.screenBackImage, 20, controlPanel.screenBackImage.Height, controlPanel.screenBackImage.Width - 20, 0);
                    controlPanel.screenBackMiddle = crop(controlPanel.screenBackImage, controlPanel.screenBackImage.Width - 40, controlPanel.screenBackImage.Height, 20, 0);
                    controlPanel.screenBackRect = item.Rect;
                }
                else if (item.Name.Equals("SeekbarBackground"))
                {
                    // Here the decoded image stays in a local, and only its three 20-pixel-cap
                    // slices reach the control panel. Example: a 300-pixel layer gives a middle
                    // 260 wide starting at x 20.
                    Image temp = ImageDecoder.DecodeImage(item);
                    controlPanel.seekLBack = crop(temp, 20, temp.Height, 0, 0);
                    controlPanel.seekRBack = crop(temp, 20, temp.Height, temp.Width - 20, 0);
                    controlPanel.seekBack = crop(temp, temp.Width - 40, temp.Height, 20, 0);
                    controlPanel.seekBackRect = item.Rect;
                }
                else if (item.Name.Equals("SeekbarProgress"))
                {
                    // Progress images get one 5-pixel left cap and a remaining piece from x 5 on,
                    // with no right cap. Example: a 60-pixel layer yields a 5-pixel cap and a
                    // 55-pixel piece starting at x 5.
                    Image temp = ImageDecoder.DecodeImage(item);
                    controlPanel.seekleftprog = crop(temp, 5, temp.Height, 0, 0);
                    controlPanel.seekprogress = crop(temp, temp.Width - 5, temp.Height, 5, 0);
                    controlPanel.seekprogressRect = item.Rect;
                }
                else if (item.Name.Equals("VolumeProgress"))
                {
                    // Same 5-pixel split as the seek progress, applied to the volume bar.
                    Image temp = ImageDecoder.DecodeImage(item);
                    controlPanel.volleftprog = crop(temp, 5, temp.Height, 0, 0);
                    controlPanel.volprogress = crop(temp, temp.Width - 5, temp.Height, 5, 0);
                    controlPanel.volumeProgressRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistBottomBackground"))
                {
                    // The playlist bottom bar sets its height from the layer rectangle, unlike the
                    // top and bottom backgrounds, which use the decoded image's height.
                    playlistcontrol1.plControl1.backImage =  ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.backRect = item.Rect;
                    playlistcontrol1.plControl1.Height = item.Rect.Height;
                }
                else if (item.Name.Equals("PlaylistDeco"))
                {
                    // The two playlist decorations are single images with their rectangles.
                    playlistcontrol1.plControl1.decoImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.decoRect = item.Rect; 
                }
                else if (item.Name.Equals("PlaylistDeco2"))
                {
                    playlistcontrol1.plControl1.deco2Image = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.deco2Rect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistSaveStandard"))
                {
                    // Playlist buttons use the same suffix scheme as the control panel. Save,
                    // load, add and remove have standard, hover and pressed layers, while repeat
                    // and shuffle also have activated, activated hover and activated pressed ones.
                    playlistcontrol1.plControl1.saveImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.saveRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistLoadStandard"))
                {
                    playlistcontrol1.plControl1.loadImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.loadRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistAddStandard"))
                {
                    playlistcontrol1.plControl1.addImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.addRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistRemoveStandard"))
                {
                    playlistcontrol1.plControl1.removeImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.removeRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistRepeatStandard"))
                {
                    playlistcontrol1.plControl1.repeatImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.repeatRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistShuffleStandard"))
                {
                    playlistcontrol1.plControl1.shuffleImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.shuffleRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistRepeatActivated"))
                {
                    // The activated variants exist only for repeat and shuffle.
                    playlistcontrol1.plControl1.repeatAImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.repeatARect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistShuffleActivated"))
                {
                    playlistcontrol1.plControl1.shuffleAImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.shuffleARect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistRepeatActivatedHover"))
                {
                    playlistcontrol1.plControl1.repeatAHImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.repeatAHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistShuffleActivatedHover"))
                {
                    playlistcontrol1.plControl1.shuffleAHImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.shuffleAHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistRepeatActivatedPressed"))
                {
                    playlistcontrol1.plControl1.repeatAPImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.repeatAPRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistShuffleActivatedPressed"))
                {
                    playlistcontrol1.plControl1.shuffleAPImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.shuffleAPRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistSaveHover"))
                {
                    playlistcontrol1.plControl1.saveHImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.saveHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistLoadHover"))
                {
                    playlistcontrol1.plControl1.loadHImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.loadHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistAddHover"))
                {
                    playlistcontrol1.plControl1.addHImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.addHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistRemoveHover"))
                {
                    playlistcontrol1.plControl1.removeHImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.removeHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistRepeatHover"))
                {
                    playlistcontrol1.plControl1.repeatHImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.repeatHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistShuffleHover"))
                {
                    playlistcontrol1.plControl1.shuffleHImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.shuffleHRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistSavePressed"))
                {
                    playlistcontrol1.plControl1.savePImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.savePRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistLoadPressed"))
                {
                    playlistcontrol1.plControl1.loadPImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.loadPRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistAddPressed"))
                {
                    playlistcontrol1.plControl1.addPImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.addPRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistRemovePressed"))
                {
                    playlistcontrol1.plControl1.removePImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.removePRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistRepeatPressed"))
                {
                    playlistcontrol1.plControl1.repeatPImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.repeatPRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistShufflePressed"))
                {
                    playlistcontrol1.plControl1.shufflePImage = ImageDecoder.DecodeImage(item);
                    playlistcontrol1.plControl1.shufflePRect = item.Rect;
                }
                else if (item.Name.Equals("dragDots"))
                {
                    // dragDots and ScreenSplitter sit after the playlist branches but still fill
                    // controlPanel fields; their place in the chain does not matter.
                    controlPanel.dragImage = ImageDecoder.DecodeImage(item);
                    controlPanel.dragRect = item.Rect;
                }
                else if (item.Name.Equals("ScreenSplitter"))
                {
                    controlPanel.sSplitterImage = ImageDecoder.DecodeImage(item);
                    controlPanel.sSplitterRect = item.Rect;
                }
                else if (item.Name.Equals("TrackName"))
                {
                    // These text layers give a rectangle and a font. The font is built from the
                    // first family in pfc, at 7 points bold here; the layer's own text styling in
                    // the PSD is not read.
                    controlPanel.titleFont = new Font(pfc.Families[0], 7, FontStyle.Bold);
                    controlPanel.titleRect = item.Rect;
                }
                else if (item.Name.Equals("TimePast"))
                {
                    // TimePast uses the same 7-point bold face as the track name.
                    controlPanel.timePFont = new Font(pfc.Families[0], 7, FontStyle.Bold);
                    controlPanel.timePRect = item.Rect;
                }
                else if (item.Name.Equals("TimeRemaining"))
                {
                    // TimeRemaining gets a smaller 5-point bold font from the same family.
                    controlPanel.timeRFont = new Font(pfc.Families[0], 5, FontStyle.Bold);
                    controlPanel.timeRRect = item.Rect;
                }
                else if (item.Name.Equals("dvdCase"))
                {
                    // dvdCase supplies artwork, while dvdCover and the text layers after it supply
                    // only rectangles, with no pixels decoded.
                    outputWindow.videoInfoPanel.dvdCaseImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoInfoPanel.dvdCaseRect = item.Rect;
                }
                else if (item.Name.Equals("dvdCover"))
                {
                    outputWindow.videoInfoPanel.dvdCoverRect = item.Rect;
                }
                else if (item.Name.Equals("VideoNowPlaying"))
                {
                    outputWindow.videoInfoPanel.nowPlayingRect = item.Rect;
                }
                else if (item.Name.Equals("VideoSummary"))
                {
                    outputWindow.videoInfoPanel.summaryRect = item.Rect;
                }
                else if (item.Name.Equals("VideoTitle"))
                {
                    outputWindow.videoInfoPanel.titleRect = item.Rect;
                }
                else if (item.Name.Equals("VideoStats"))
                {
                    outputWindow.videoInfoPanel.statsRect = item.Rect;
                }
                else if (item.Name.Equals("videoInfoBackground"))
                {
                    // One layer sets the video info panel's image, rectangle and height, the
                    // height taken from item.Rect.
                    outputWindow.videoInfoPanel.backImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoInfoPanel.backRect = item.Rect;
                    outputWindow.videoInfoPanel.Height = item.Rect.Height;
                }
                else if (item.Name.Equals("cdCase"))
                {
                    // The music panel mirrors the video panel: a case image plus rectangles for
                    // the cover and each text field.
                    outputWindow.musicInfoPanel.albumCaseImage = ImageDecoder.DecodeImage(item);
                    outputWindow.musicInfoPanel.albumCaseRect = item.Rect;
                }
                else if (item.Name.Equals("cdCover"))
                {
                    outputWindow.musicInfoPanel.albumCoverRect = item.Rect;
                }
                else if (item.Name.Equals("MusicNowPlaying"))
                {
                    outputWindow.musicInfoPanel.nowPlayingRect = item.Rect;
                }
                else if (item.Name.Equals("MusicArtist"))
                {
                    outputWindow.musicInfoPanel.artistRect = item.Rect;
                }
                else if (item.Name.Equals("MusicTitle"))
                {
                    outputWindow.musicInfoPanel.titleRect = item.Rect;
                }
                else if (item.Name.Equals("MusicStats"))
                {
                    outputWindow.musicInfoPanel.statsRect = item.Rect;
                }
                else if (item.Name.Equals("MusicAlbum"))
                {
                    outputWindow.musicInfoPanel.albumRect = item.Rect;
                }
                else if (item.Name.Equals("musicInfoBackground"))
                {
                    // As with the video panel, the music panel's height follows its background
                    // layer's rectangle.
                    outputWindow.musicInfoPanel.backImage = ImageDecoder.DecodeImage(item);
                    outputWindow.musicInfoPanel.backRect = item.Rect;
                    outputWindow.musicInfoPanel.Height = item.Rect.Height;
                }
                else if (item.Name.Equals("videoAdjBackground"))
                {
                    // One background layer is shared by videoProperties, equalizer and subsPanel,
                    // and each assignment makes its own DecodeImage call. Equalizer and subsPanel
                    // also get BackgroundImage set, videoProperties does not. All three take their
                    // Height from the same rectangle, so the three panels end up the same height.
                    outputWindow.videoProperties.backImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.backRect = item.Rect;
                    outputWindow.videoProperties.Height = item.Rect.Height;

                    outputWindow.equalizer.backImage = ImageDecoder.DecodeImage(item);
                    outputWindow.equalizer.BackgroundImage = ImageDecoder.DecodeImage(item);
                    outputWindow.equalizer.backRect = item.Rect;
                    outputWindow.equalizer.Height = item.Rect.Height;

                    outputWindow.subsPanel.backImage = ImageDecoder.DecodeImage(item);
                    outputWindow.subsPanel.BackgroundImage = ImageDecoder.DecodeImage(item);
                    outputWindow.subsPanel.backRect = item.Rect;
                    outputWindow.subsPanel.Height = item.Rect.Height;
                }
                else if (item.Name.Equals("saturationBar"))
                {
                    // Each of the four video properties gets an image and rectangle pair for its
                    // bar and another for its moving part, all on videoProperties.
                    outputWindow.videoProperties.saturationBarImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.saturationBarRect = item.Rect;
                }
                else if (item.Name.Equals("saturationHandle"))
                {
                    outputWindow.videoProperties.saturationHandleImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.saturationHandleRect = item.Rect;
                }
                else if (item.Name.Equals("hueBar"))
                {
                    outputWindow.videoProperties.hueBarImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.hueBarRect = item.Rect;
                }
                else if (item.Name.Equals("hueHandle"))
                {
                    outputWindow.videoProperties.hueHandleImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.hueHandleRect = item.Rect;
                }
                else if (item.Name.Equals("contrastBar"))
                {
                    outputWindow.videoProperties.contrastBarImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.contrastBarRect = item.Rect;
                }
                else if (item.Name.Equals("contrastProgress"))
                {
                    // The contrastProgress and brightnessProgress layers fill the Handle fields,
                    // while saturation and hue come from layers that are actually named Handle.
                    outputWindow.videoProperties.contrastHandleImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.contrastHandleRect = item.Rect;
                }
                else if (item.Name.Equals("brightnessBar"))
                {
                    outputWindow.videoProperties.brightnessBarImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.brightnessBarRect = item.Rect;
                }
                else if (item.Name.Equals("brightnessProgress"))
                {
                    outputWindow.videoProperties.brightnessHandleImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.brightnessHandleRect = item.Rect;
                }
                else if (item.Name.Equals("closeButtonStandard"))
                {
                    // The close button states are shared the same way. Videoproperties, equalizer
                    // and subsPanel each receive the standard, hover and pressed images and
                    // rectangles from one set of layers, so the button has the same PSD position
                    // in all three.
                    outputWindow.videoProperties.closeImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.closeRect = item.Rect;

                    outputWindow.equalizer.closeImage = ImageDecoder.DecodeImage(item);
                    outputWindow.equalizer.closeRect = item.Rect;

                    outputWindow.subsPanel.closeImage = ImageDecoder.DecodeImage(item);
                    outputWindow.subsPanel.closeRect = item.Rect;
                }
                else if (item.Name.Equals("closeButtonHover"))
                {
                    // The hover branch assigns the panels in a different order than the standard
                    // and pressed branches; this has no effect because each panel's fields are
                    // separate.
                    outputWindow.equalizer.closeHImage = ImageDecoder.DecodeImage(item);
                    outputWindow.equalizer.closeHRect = item.Rect;

                    outputWindow.videoProperties.closeHImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.closeHRect = item.Rect;

                    outputWindow.subsPanel.closeHImage = ImageDecoder.DecodeImage(item);
                    outputWindow.subsPanel.closeHRect = item.Rect;
                }
                else if (item.Name.Equals("closeButtonPressed"))
                {
                    outputWindow.videoProperties.closePImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.closePRect = item.Rect;

                    outputWindow.equalizer.closePImage = ImageDecoder.DecodeImage(item);
                    outputWindow.equalizer.closePRect = item.Rect;

                    outputWindow.subsPanel.closePImage = ImageDecoder.DecodeImage(item);
                    outputWindow.subsPanel.closePRect = item.Rect;
                }
                else if (item.Name.Equals("backButtonStandard"))
                {
                    // Back and forward buttons are assigned only on videoProperties, each with
                    // standard, hover and pressed pairs.
                    outputWindow.videoProperties.backButtonImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.backButtonRect = item.Rect;
                }
                else if (item.Name.Equals("backButtonHover"))
                {
                    outputWindow.videoProperties.backButtonHImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.backButtonHRect = item.Rect;
                }
                else if (item.Name.Equals("backButtonPressed"))
                {
                    outputWindow.videoProperties.backButtonPImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.backButtonPRect = item.Rect;
                }
                else if (item.Name.Equals("forwardButtonStandard"))
                {
                    outputWindow.videoProperties.forwardButtonImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.forwardButtonRect = item.Rect;
                }
                else if (item.Name.Equals("forwardButtonHover"))
                {
                    outputWindow.videoProperties.forwardButtonHImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.forwardButtonHRect = item.Rect;
                }
                else if (item.Name.Equals("forwardButtonPressed"))
                {
                    outputWindow.videoProperties.forwardButtonPImage = ImageDecoder.DecodeImage(item);
                    outputWindow.videoProperties.forwardButtonPRect = item.Rect;
                }
                else if (item.Name.Equals("VideoAdj"))
                {
                    // The VideoAdj layer gives the title text rectangle to all three shared
                    // panels.
                    outputWindow.videoProperties.titleTextRect = item.Rect;
                    outputWindow.equalizer.titleTextRect = item.Rect;
                    outputWindow.subsPanel.titleTextRect = item.Rect;
                }
                else if (item.Name.Equals("Contrast"))
                {
                    // The four property labels contribute only rectangles; their pixels are not
                    // decoded.
                    outputWindow.videoProperties.contrastTextRect = item.Rect;            
                }
                else if (item.Name.Equals("Brightness"))
                {
                    outputWindow.videoProperties.brightnessTextRect = item.Rect;
                }
                else if (item.Name.Equals("Hue"))
                {
                    outputWindow.videoProperties.hueTextRect = item.Rect;
                }
                else if (item.Name.Equals("Saturation"))
                {
                    outputWindow.videoProperties.saturationTextRect = item.Rect;
                }
                else if (item.Name.Equals("SeekbarHandle"))
                {
                    // Seek and volume handles are decoded whole, with none of the cap slicing used
                    // for their backgrounds and progress bars.
                    controlPanel.seekHandle = ImageDecoder.DecodeImage(item);
                    controlPanel.seekHandleRect = item.Rect;
                }
                else if (item.Name.Equals("VolumeHandle"))
                {
                    controlPanel.volhandle = ImageDecoder.DecodeImage(item);
                    controlPanel.volumeHandleRect = item.Rect;
                }
                else if (item.Name.Equals("PlaylistBackground"))
                {
                    // Only the playlist's list gets a background image here; the list inside
                    // subsPanel is not assigned one in this method.
                    playlistcontrol1.norvavioList1.BackgroundImage = ImageDecoder.DecodeImage(item);
                }
                else if (item.Name.Equals("PlayedListItem"))
                {
                    // Played and selected row images go to both list controls, the playlist's and
                    // the one inside subsPanel, so both lists get the same row artwork.
                    playlistcontrol1.norvavioList1.playlistGDI1.playImage = ImageDecoder.DecodeImage(item);
                    outputWindow.subsPanel.norvavioList1.playlistGDI1.playImage = ImageDecoder.DecodeImage(item);
                }
                else if (item.Name.Equals("SelectedListItem"))
                {
                    playlistcontrol1.norvavioList1.playlistGDI1.selectImage = ImageDecoder.DecodeImage(item);
                    outputWindow.subsPanel.norvavioList1.playlistGDI1.selectImage = ImageDecoder.DecodeImage(item);
                }
            }

            // Runs after the loop so each list control gets the final scrollbar images, whatever
            // order the layers have in the file. Called inside the loop, it could run before the
            // scrollbar layers were visited. If the skin has no such layers, both lists receive
            // the 1x1 placeholders.
            playlistcontrol1.norvavioList1.listControl1.init(scrollImage, scrollHImage);
            // The list inside subsPanel receives the same pair of scrollbar images.
            outputWindow.subsPanel.norvavioList1.listControl1.init(scrollImage, scrollHImage);
        }
    }
}
