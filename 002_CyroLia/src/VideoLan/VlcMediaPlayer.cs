using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VideoLan
{
    /// <summary>
    /// DVD menu navigation keys, numbered as libvlc_navigate_mode_t.
    /// </summary>
    public enum VlcNavigation
    {
        Activate = 0,
        Up,
        Down,
        Left,
        Right,
        Popup
    }

    /// <summary>
    /// A libVLC media player. Its events come from libVLC's threads and are raised on the thread
    /// that created the player (which must run a message loop).
    /// </summary>
    public class VlcMediaPlayer : IDisposable
    {
        // libvlc_event_e numbers of the media player events.
        const int MediaPlayerNothingSpecial = 0x101, MediaPlayerOpening = 0x102, MediaPlayerPlaying = 0x104,
            MediaPlayerPaused = 0x105, MediaPlayerStopped = 0x106, MediaPlayerEndReached = 0x109,
            MediaPlayerEncounteredError = 0x10a, MediaPlayerTimeChanged = 0x10b, MediaPlayerPositionChanged = 0x10c,
            MediaPlayerSeekableChanged = 0x10d, MediaPlayerPausableChanged = 0x10e, MediaListPlayerPlayed = 0x400;
        static readonly int[] EventTypes = { MediaPlayerNothingSpecial, MediaPlayerOpening, MediaPlayerPlaying,
            MediaPlayerPaused, MediaPlayerStopped, MediaPlayerEndReached, MediaPlayerEncounteredError,
            MediaPlayerTimeChanged, MediaPlayerPositionChanged, MediaPlayerSeekableChanged, MediaPlayerPausableChanged };

        internal libvlc_exception_t p_exception;
        internal IntPtr p_media_player;
        internal VideoLanClient _Vlc;

        private IntPtr p_event_manager;
        private IntPtr p_list_event_manager;
        private IntPtr p_equalizer;
        // Kept in a field so the collector never frees the delegate libVLC calls.
        private InteropMethods.VlcEventCallback _Callback;
        // Created on the creating thread; its BeginInvoke brings libVLC's events back there.
        private Control _Marshal;
        private bool _Disposed;

        public delegate void TimeChangedDelegate(object sender, TimeChangedEventArgs e);
        public event TimeChangedDelegate TimeChanged;

        public delegate void PositionChangedDelegate(object sender, PositionChangedEventArgs e);
        public event PositionChangedDelegate PositionChanged;

        public delegate void SeekableChangedDelegate(object sender, SeekableChangedEventArgs e);
        public event SeekableChangedDelegate SeekableChanged;

        public delegate void PausableChangedDelegate(object sender, PausableChangedEventArgs e);
        public event PausableChangedDelegate PausableChanged;

        /// <summary>
        /// A list player has played its list to the end, the media VLC found inside its items
        /// (an archive's or a folder's files) included. Its own Ended comes before it goes on.
        /// </summary>
        public delegate void PlayedDelegate(object sender, EventArgs e);
        public event PlayedDelegate Played;

        /// <summary>
        /// Opening, Playing, Paused, Stopped, Ended (end reached) and Error.
        /// </summary>
        public delegate void StateChangedDelegate(object sender, StateChangedEventArgs e);
        public event StateChangedDelegate StateChanged;

        internal VlcMediaPlayer(VideoLanClient Vlc, IntPtr p_media_player)
        {
            _Vlc = Vlc;
            this.p_media_player = p_media_player;
            p_exception.Initialize();
            _Marshal = new Control();
            _Marshal.CreateControl();
        }

        public void Dispose()
        {
            if (_Disposed)
                return;
            _Disposed = true;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            _Disposed = true;
            if (p_event_manager != IntPtr.Zero)
            {
                foreach (int type in EventTypes)
                    InteropMethods.libvlc_event_detach(p_event_manager, type, _Callback, IntPtr.Zero);
                p_event_manager = IntPtr.Zero;
            }
            if (p_list_event_manager != IntPtr.Zero)
                InteropMethods.libvlc_event_detach(p_list_event_manager, MediaListPlayerPlayed, _Callback, IntPtr.Zero);
            p_list_event_manager = IntPtr.Zero;
            if (p_media_player != IntPtr.Zero)
                InteropMethods.libvlc_media_player_release(p_media_player);
            p_media_player = IntPtr.Zero;
            if (p_equalizer != IntPtr.Zero)
                InteropMethods.libvlc_audio_equalizer_release(p_equalizer);
            p_equalizer = IntPtr.Zero;
            InteropMethods.libvlc_exception_clear(ref p_exception);
            if (disposing)
                _Marshal.Dispose();
        }

        #region events

        /// <summary>
        /// Attaches the callbacks to libVLC's event manager the first time the player is driven.
        /// </summary>
        internal void SyncEvents()
        {
            if (p_event_manager != IntPtr.Zero || p_media_player == IntPtr.Zero)
                return;
            _Callback = new InteropMethods.VlcEventCallback(OnVlcEvent);
            p_event_manager = InteropMethods.libvlc_media_player_event_manager(p_media_player);
            foreach (int type in EventTypes)
                InteropMethods.libvlc_event_attach(p_event_manager, type, _Callback, IntPtr.Zero);
            VlcMediaListPlayer list = this as VlcMediaListPlayer;
            if (list != null)
            {
                p_list_event_manager = InteropMethods.libvlc_media_list_player_event_manager(list.p_ml_player);
                InteropMethods.libvlc_event_attach(p_list_event_manager, MediaListPlayerPlayed, _Callback, IntPtr.Zero);
            }
        }

        // Runs on a libVLC thread: copies the event and posts it; libVLC must not be called here.
        private void OnVlcEvent(IntPtr p_event, IntPtr p_data)
        {
            VlcCallbackArgs args = (VlcCallbackArgs)Marshal.PtrToStructure(p_event, typeof(VlcCallbackArgs));
            try
            {
                if (!_Disposed)
                    _Marshal.BeginInvoke(new Action<VlcCallbackArgs, IntPtr>(RaiseEvent), args, p_data);
            }
            catch (InvalidOperationException)
            {
                // The marshalling control went away with the player.
            }
        }

        private void RaiseEvent(VlcCallbackArgs args, IntPtr p_data)
        {
            if (_Disposed)
                return;
            switch (args.type)
            {
                case MediaPlayerTimeChanged:
                    if (TimeChanged != null) TimeChanged(this, new TimeChangedEventArgs(args, p_data));
                    return;
                case MediaPlayerPositionChanged:
                    if (PositionChanged != null) PositionChanged(this, new PositionChangedEventArgs(args, p_data));
                    return;
                case MediaPlayerSeekableChanged:
                    if (SeekableChanged != null) SeekableChanged(this, new SeekableChangedEventArgs(args, p_data));
                    return;
                case MediaPlayerPausableChanged:
                    if (PausableChanged != null) PausableChanged(this, new PausableChangedEventArgs(args, p_data));
                    return;
                case MediaListPlayerPlayed:
                    if (Played != null) Played(this, EventArgs.Empty);
                    return;
            }
            bool failed = p_exception.b_raised == 1 && p_exception.i_code == InteropMethods.InputError;
            VlcState state;
            switch (args.type)
            {
                case MediaPlayerOpening:
                    if (failed)
                        InteropMethods.libvlc_exception_clear(ref p_exception);
                    state = VlcState.Opening;
                    break;
                case MediaPlayerPlaying: state = VlcState.Playing; break;
                case MediaPlayerPaused: state = VlcState.Paused; break;
                case MediaPlayerStopped:
                    // libVLC 3 follows an input error with Stopped: the player stays in Error.
                    if (failed)
                        return;
                    state = VlcState.Stopped;
                    break;
                case MediaPlayerEndReached: state = VlcState.Ended; break;
                case MediaPlayerEncounteredError:
                    // libVLC 3 reports a failed input only by this event: the message names the media.
                    using (VlcMedia media = Media)
                        InteropMethods.Raise(ref p_exception, InteropMethods.InputError, "VLC could not play " + (media == null ? "the media" : media.Mrl));
                    state = VlcState.Error;
                    break;
                default: state = VlcState.NothingSpecial; break;
            }
            if (StateChanged != null)
                StateChanged(this, new StateChangedEventArgs(args, p_data, state));
        }

        #endregion

        #region playback

        public virtual VlcState State
        {
            get { return InteropMethods.State(InteropMethods.libvlc_media_player_get_state(p_media_player), ref p_exception); }
        }

        public virtual void Play()
        {
            SyncEvents();
            if (InteropMethods.libvlc_media_player_play(p_media_player) != 0)
                InteropMethods.Raise(ref p_exception, -1, "Playback could not start");
        }

        /// <summary>
        /// Pauses, or resumes when paused.
        /// </summary>
        public virtual void Pause()
        {
            SyncEvents();
            InteropMethods.libvlc_media_player_pause(p_media_player);
        }

        public virtual void Stop()
        {
            SyncEvents();
            InteropMethods.libvlc_media_player_stop(p_media_player);
        }

        public virtual void Load(VlcMedia Media)
        {
            SyncEvents();
            InteropMethods.libvlc_media_player_set_media(p_media_player, Media.p_media);
        }

        /// <summary>
        /// The media now playing (with its meta data), or null.
        /// </summary>
        public VlcMedia Media
        {
            get
            {
                IntPtr p_media = InteropMethods.libvlc_media_player_get_media(p_media_player);
                return p_media == IntPtr.Zero ? null : new VlcMedia(p_media);
            }
        }

        /// <summary>
        /// Draws the video into the X window of Handle (a Panel's Handle). The window keeps its
        /// mouse and keys, so double-clicks and hotkeys reach the program.
        /// </summary>
        public void SetDrawable(IntPtr Handle)
        {
            InteropMethods.libvlc_video_set_mouse_input(p_media_player, 0);
            InteropMethods.libvlc_video_set_key_input(p_media_player, 0);
            InteropMethods.libvlc_media_player_set_xwindow(p_media_player, (uint)Handle.ToInt64());
        }

        /// <summary>
        /// Milliseconds played.
        /// </summary>
        public long Time
        {
            get { return InteropMethods.libvlc_media_player_get_time(p_media_player); }
            set { InteropMethods.libvlc_media_player_set_time(p_media_player, value); }
        }

        /// <summary>
        /// Length in milliseconds, 0 or -1 while unknown.
        /// </summary>
        public long Length
        {
            get { return InteropMethods.libvlc_media_player_get_length(p_media_player); }
        }

        /// <summary>
        /// Position from 0.0 to 1.0.
        /// </summary>
        public float Position
        {
            get { return InteropMethods.libvlc_media_player_get_position(p_media_player); }
            set { InteropMethods.libvlc_media_player_set_position(p_media_player, value); }
        }

        /// <summary>
        /// Playback speed, 1.0 normal.
        /// </summary>
        public float Rate
        {
            get { return InteropMethods.libvlc_media_player_get_rate(p_media_player); }
            set { InteropMethods.libvlc_media_player_set_rate(p_media_player, value); }
        }

        public void Navigate(VlcNavigation Key)
        {
            InteropMethods.libvlc_media_player_navigate(p_media_player, (uint)Key);
        }

        #endregion

        #region audio

        /// <summary>
        /// Volume in percent (100 = 0 dB); -1 while there is no audio output.
        /// </summary>
        public int Volume
        {
            get { return InteropMethods.libvlc_audio_get_volume(p_media_player); }
            set { InteropMethods.libvlc_audio_set_volume(p_media_player, value); }
        }

        public bool Mute
        {
            get { return InteropMethods.libvlc_audio_get_mute(p_media_player) == 1; }
            set { InteropMethods.libvlc_audio_set_mute(p_media_player, value ? 1 : 0); }
        }

        /// <summary>
        /// Audio tracks as (id, name); the id is what AudioTrack takes.
        /// </summary>
        public KeyValuePair<int, string>[] AudioTracks
        {
            get { return TrackList(InteropMethods.libvlc_audio_get_track_description(p_media_player)); }
        }

        public int AudioTrack
        {
            get { return InteropMethods.libvlc_audio_get_track(p_media_player); }
            set { InteropMethods.libvlc_audio_set_track(p_media_player, value); }
        }

        /// <summary>
        /// Audio delay in microseconds.
        /// </summary>
        public long AudioDelay
        {
            get { return InteropMethods.libvlc_audio_get_delay(p_media_player); }
            set { InteropMethods.libvlc_audio_set_delay(p_media_player, value); }
        }

        public int EqualizerBandCount
        {
            get { return (int)InteropMethods.libvlc_audio_equalizer_get_band_count(); }
        }

        /// <summary>
        /// Centre frequency of a band in Hz.
        /// </summary>
        public float EqualizerBandFrequency(int Band)
        {
            return InteropMethods.libvlc_audio_equalizer_get_band_frequency((uint)Band);
        }

        /// <summary>
        /// Sets a band's amplification (-20 to 20 dB) and applies the equalizer.
        /// </summary>
        public void SetEqualizerAmp(int Band, float Amp)
        {
            InteropMethods.libvlc_audio_equalizer_set_amp_at_index(Equalizer(), Amp, (uint)Band);
            InteropMethods.libvlc_media_player_set_equalizer(p_media_player, p_equalizer);
        }

        /// <summary>
        /// Sets the pre-amplification (-20 to 20 dB) and applies the equalizer.
        /// </summary>
        public void SetEqualizerPreamp(float Preamp)
        {
            InteropMethods.libvlc_audio_equalizer_set_preamp(Equalizer(), Preamp);
            InteropMethods.libvlc_media_player_set_equalizer(p_media_player, p_equalizer);
        }

        /// <summary>
        /// The pre-amplification in dB; before any change it is that of libVLC's flat sound.
        /// </summary>
        public float EqualizerPreamp
        {
            get { return InteropMethods.libvlc_audio_equalizer_get_preamp(Equalizer()); }
        }

        /// <summary>
        /// The equalizer starts as libVLC's "Flat" preset (preset 0), whose preamp keeps the sound
        /// as loud as with no equalizer.
        /// </summary>
        private IntPtr Equalizer()
        {
            if (p_equalizer == IntPtr.Zero)
                p_equalizer = InteropMethods.libvlc_audio_equalizer_new_from_preset(0);
            return p_equalizer;
        }

        #endregion

        #region video

        /// <summary>
        /// Zoom factor; 0 scales the video to fit the window.
        /// </summary>
        public float Scale
        {
            get { return InteropMethods.libvlc_video_get_scale(p_media_player); }
            set { InteropMethods.libvlc_video_set_scale(p_media_player, value); }
        }

        /// <summary>
        /// Aspect ratio such as "16:9"; null for the media's own.
        /// </summary>
        public string AspectRatio
        {
            get { return InteropMethods.ToString(InteropMethods.libvlc_video_get_aspect_ratio(p_media_player), true); }
            set { InteropMethods.libvlc_video_set_aspect_ratio(p_media_player, value); }
        }

        /// <summary>
        /// Crop geometry such as "16:9" or "120x80+10+10"; null for none.
        /// </summary>
        public string CropGeometry
        {
            get { return InteropMethods.ToString(InteropMethods.libvlc_video_get_crop_geometry(p_media_player), true); }
            set { InteropMethods.libvlc_video_set_crop_geometry(p_media_player, value); }
        }

        // libvlc_video_adjust_option_t: Enable 0, Contrast 1, Brightness 2, Hue 3, Saturation 4.
        /// <summary>
        /// 0.0 to 2.0, 1.0 normal.
        /// </summary>
        public float Contrast
        {
            get { return InteropMethods.libvlc_video_get_adjust_float(p_media_player, 1); }
            set { Adjust(1, value); }
        }

        /// <summary>
        /// 0.0 to 2.0, 1.0 normal.
        /// </summary>
        public float Brightness
        {
            get { return InteropMethods.libvlc_video_get_adjust_float(p_media_player, 2); }
            set { Adjust(2, value); }
        }

        /// <summary>
        /// -180 to 180 degrees, 0 normal.
        /// </summary>
        public float Hue
        {
            get { return InteropMethods.libvlc_video_get_adjust_float(p_media_player, 3); }
            set { Adjust(3, value); }
        }

        /// <summary>
        /// 0.0 to 3.0, 1.0 normal.
        /// </summary>
        public float Saturation
        {
            get { return InteropMethods.libvlc_video_get_adjust_float(p_media_player, 4); }
            set { Adjust(4, value); }
        }

        private void Adjust(uint Option, float Value)
        {
            InteropMethods.libvlc_video_set_adjust_int(p_media_player, 0, 1);
            InteropMethods.libvlc_video_set_adjust_float(p_media_player, Option, Value);
        }

        public int ChapterCount
        {
            get { return InteropMethods.libvlc_media_player_get_chapter_count(p_media_player); }
        }

        public int Chapter
        {
            get { return InteropMethods.libvlc_media_player_get_chapter(p_media_player); }
            set { InteropMethods.libvlc_media_player_set_chapter(p_media_player, value); }
        }

        /// <summary>
        /// Names of the current title's chapters (null where the media names none).
        /// </summary>
        public string[] ChapterNames
        {
            get
            {
                IntPtr pp_chapters;
                int count = InteropMethods.libvlc_media_player_get_full_chapter_descriptions(p_media_player, -1, out pp_chapters);
                string[] names = new string[Math.Max(count, 0)];
                for (int i = 0; i < names.Length; i++)
                {
                    // libvlc_chapter_description_t: i_time_offset, i_duration, psz_name.
                    IntPtr p_chapter = Marshal.ReadIntPtr(pp_chapters, i * IntPtr.Size);
                    string name = InteropMethods.ToString(Marshal.ReadIntPtr(p_chapter, 16), false);
                    // VLC's Matroska reader indents a chapter's name by its depth.
                    names[i] = name == null ? null : name.Trim();
                }
                if (count > 0)
                    InteropMethods.libvlc_chapter_descriptions_release(pp_chapters, (uint)count);
                return names;
            }
        }

        #endregion

        #region subtitles

        /// <summary>
        /// Subtitle tracks as (id, name), "Disable" (-1) first; the id is what SubtitleTrack takes.
        /// </summary>
        public KeyValuePair<int, string>[] SubtitleTracks
        {
            get { return TrackList(InteropMethods.libvlc_video_get_spu_description(p_media_player)); }
        }

        /// <summary>
        /// The shown subtitle track's id; -1 hides the subtitles.
        /// </summary>
        public int SubtitleTrack
        {
            get { return InteropMethods.libvlc_video_get_spu(p_media_player); }
            set { InteropMethods.libvlc_video_set_spu(p_media_player, value); }
        }

        /// <summary>
        /// Subtitle delay in microseconds.
        /// </summary>
        public long SubtitleDelay
        {
            get { return InteropMethods.libvlc_video_get_spu_delay(p_media_player); }
            set { InteropMethods.libvlc_video_set_spu_delay(p_media_player, value); }
        }

        /// <summary>
        /// Adds a subtitle file to the playing media and shows it.
        /// </summary>
        public void LoadSubtitles(string Path)
        {
            if (InteropMethods.libvlc_media_player_add_slave(p_media_player, 0, new Uri(System.IO.Path.GetFullPath(Path)).AbsoluteUri, true) != 0)
                InteropMethods.Raise(ref p_exception, -1, "Subtitles could not be added: " + Path);
        }

        // Reads and frees a libvlc_track_description_t list (i_id, psz_name, p_next).
        private static KeyValuePair<int, string>[] TrackList(IntPtr p_list)
        {
            List<KeyValuePair<int, string>> tracks = new List<KeyValuePair<int, string>>();
            for (IntPtr p = p_list; p != IntPtr.Zero; p = Marshal.ReadIntPtr(p, 2 * IntPtr.Size))
                tracks.Add(new KeyValuePair<int, string>(Marshal.ReadInt32(p), InteropMethods.ToString(Marshal.ReadIntPtr(p, IntPtr.Size), false)));
            if (p_list != IntPtr.Zero)
                InteropMethods.libvlc_track_description_list_release(p_list);
            return tracks.ToArray();
        }

        #endregion
    }
}
