using System;
using System.Collections.Generic;
using VideoLan;

namespace VideoLan
{
    public class VlcMediaListPlayer : VlcMediaPlayer
    {
        /// <summary>
        /// Native list player handle owned by this class; the media player handle belongs to the
        /// base class.
        /// </summary>
        internal IntPtr p_ml_player;

        private VlcMediaList _PlayList;
        public VlcMediaList PlayList
        {
            get { return _PlayList; }
        }

        /// <summary>
        /// Overridden to get state from media list player state.
        /// </summary>
        public override VlcState State
        {
            get
            {
                // The state comes from the list player rather than the base media player, so it
                // covers playback across the whole list.
                VlcState state = InteropMethods.libvlc_media_list_player_get_state(p_ml_player, ref p_exception);
                p_exception.CheckException();
                return state;
            }
        }

        internal VlcMediaListPlayer(VideoLanClient Vlc, VlcMediaList List, IntPtr p_ml_player, IntPtr p_media_player)
            : base(Vlc, p_media_player)
        {
            // Assigned first because attaching the media player and loading the list both pass
            // this handle.
            this.p_ml_player = p_ml_player;

            // The list player plays through the media player handle given to the base constructor.
            InteropMethods.libvlc_media_list_player_set_media_player(p_ml_player, p_media_player, ref p_exception);
            p_exception.CheckException();

            // List must not be null, since Load reads List.p_mlist; it becomes PlayList.
            Load(List);
        }

        /// <summary>
        /// Finalizer path passes false, so only unmanaged handles are meant to be released.
        /// </summary>
        ~VlcMediaListPlayer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Kills VLC instance and frees unmanaged resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // A zero handle means no native list player exists to release.
            if (p_ml_player != IntPtr.Zero)
            {
                InteropMethods.libvlc_media_list_player_release(p_ml_player);
            }


            //instance is now invalid
            p_ml_player = IntPtr.Zero;
        }
        #region wrapper

        /// <summary>
        /// Start the media list playback.
        /// Preconditions: Media list must be set first.
        /// Failure if not.
        /// </summary>
        public override void Play()
        {
            // Each wrapper calls SyncEvents before the native call and CheckException after it, so
            // a libVLC error is checked before returning.
            SyncEvents();
            InteropMethods.libvlc_media_list_player_play(p_ml_player, ref p_exception);
            p_exception.CheckException();
        }

        /// <summary>
        /// Start playback if media list length is longer than Index.
        /// </summary>
        public void Play(int Index)
        {
            SyncEvents();
            // Index is not range-checked here; bounds are left to libVLC.
            InteropMethods.libvlc_media_list_player_play_item_at_index(p_ml_player, Index, ref p_exception);
            p_exception.CheckException();
        }

        /// <summary>
        /// Play selected mrl.
        /// If mrl isn't part of media list, loads it, 
        /// parses it and plays it.
        /// </summary>
        public void Play(VlcMedia Media)
        {
            SyncEvents();
            // Media must not be null, since its p_media is read.
            InteropMethods.libvlc_media_list_player_play_item(p_ml_player, Media.p_media, ref p_exception);
            p_exception.CheckException();
        }

        /// <summary>
        /// Play next mrl if there is one.
        /// Precondition: Media list needs to have been set.
        /// Failure if not.
        /// </summary>
        public void Next()
        {
            SyncEvents();
            InteropMethods.libvlc_media_list_player_next(p_ml_player, ref p_exception);
            p_exception.CheckException();
        }

        /// <summary>
        /// Pause or resume playback if playing or paused.
        /// </summary>
        public override void Pause()
        {
            SyncEvents();
            InteropMethods.libvlc_media_list_player_pause(p_ml_player, ref p_exception);
            p_exception.CheckException();
        }

        /// <summary>
        /// Stop playback if playing or paused.
        /// </summary>
        public override void Stop()
        {
            SyncEvents();
            InteropMethods.libvlc_media_list_player_stop(p_ml_player, ref p_exception);
            p_exception.CheckException();
        }

        /// <summary>
        /// Load a media into a new media list and set it as play-list.
        /// </summary>
        public override void Load(VlcMedia Media)
        {
            // A fresh one-item list replaces the current PlayList instead of appending to it.
            VlcMediaList List = _Vlc.NewMediaList();
            List.Add(Media);
            Load(List);
        }

        /// <summary>
        /// Set Mediplay-list from media list.
        /// </summary>
        public void Load(VlcMediaList List)
        {
            SyncEvents();
            InteropMethods.libvlc_media_list_player_set_media_list(p_ml_player, List.p_mlist, ref p_exception);
            p_exception.CheckException();
            // Set only after the native call is checked, so PlayList names the list handed to the
            // player.
            _PlayList = List;
        }

        #endregion
    }

    /// <summary>
    /// Event class for generic VLC events.
    /// </summary>
    public class VlcEventArgs : EventArgs
    {
        private IntPtr _UserData;
        private VlcCallbackArgs _Args;

        internal VlcEventArgs(VlcCallbackArgs Args, IntPtr UserData)
            : base()
        {
            _Args = Args;
            // UserData is stored unchanged and handed back to handlers.
            _UserData = UserData;
        }

        public IntPtr UserData
        {
            get { return _UserData; }
        }

        /// <summary>
        /// Internal, so outside code reads event data only through the typed subclasses.
        /// </summary>
        internal VlcCallbackArgs Args
        {
            get { return _Args; }
        }
    }

    /// <summary>
    /// Event class for when time changes.
    /// </summary>
    public class TimeChangedEventArgs : VlcEventArgs
    {
        internal TimeChangedEventArgs(VlcCallbackArgs Args, IntPtr UserData)
            : base(Args, UserData)
        { }

        public long Time
        {
            get { return Args.media_player_time_changed.new_time; }
        }
    }

    /// <summary>
    /// Event class for when position changes.
    /// </summary>
    public class PositionChangedEventArgs : VlcEventArgs
    {
        internal PositionChangedEventArgs(VlcCallbackArgs Args, IntPtr UserData)
            : base(Args, UserData)
        { }

        public float Position
        {
            // libVLC reports position as a fraction of the media length, from 0.0 to 1.0.
            get { return Args.media_player_position_changed.new_position; }
        }
    }

    /// <summary>
    /// Event class for when seekable status changes.
    /// </summary>
    public class SeekableChangedEventArgs : VlcEventArgs
    {
        internal SeekableChangedEventArgs(VlcCallbackArgs Args, IntPtr UserData)
            : base(Args, UserData)
        { }

        public Boolean IsSeekable
        {
            get
            {
                // Any nonzero native flag reads as true.
                return Convert.ToBoolean(Args.media_player_seekable_changed.new_seekable);
            }
        }
    }

    /// <summary>
    /// Event class for when pause status changes.
    /// </summary>
    public class PausableChangedEventArgs : VlcEventArgs
    {
        internal PausableChangedEventArgs(VlcCallbackArgs Args, IntPtr UserData)
            : base(Args, UserData)
        { }

        public Boolean IsPausable
        {
            get
            {
                // Reads the pausable flag; any nonzero value reads as true.
                return Convert.ToBoolean(Args.media_player_pausable_changed.new_pausable);
            }
        }
    }

    /// <summary>
    /// Event class for when player state changes.
    /// </summary>
    public class StateChangedEventArgs : VlcEventArgs
    {
        private VlcState _NewState;

        internal StateChangedEventArgs(VlcCallbackArgs Args, IntPtr UserData)
            : base(Args, UserData)
        {
            _NewState = Args.media_state_changed.new_state;
        }

        /// <summary>
        /// Lets the caller supply the state instead of reading it from media_state_changed.
        /// </summary>
        internal StateChangedEventArgs(VlcCallbackArgs Args, IntPtr UserData, VlcState NewState)
            : base(Args, UserData)
        {
            _NewState = NewState;
        }

        public VlcState NewState
        {
            get { return _NewState; }
        }
    }
}
