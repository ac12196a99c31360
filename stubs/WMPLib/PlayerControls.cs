// Stand-in for the Windows Media Player library (WMPLib): the settings, the medium and the play
// controls of the AxWMPLib.AxWindowsMediaPlayer stand-in. Nothing is decoded or played.
using System.Threading;

namespace WMPLib
{
    public class PlayerSettings
    {
        public bool mute { get; set; }
    }

    public class PlayerMedia
    {
        public double duration { get { return 0; } }
        public int imageSourceWidth { get { return 640; } }
        public int imageSourceHeight { get { return 480; } }
    }

    public class PlayerControls
    {
        internal const int Stopped = 1, Paused = 2, Playing = 3, MediaEnded = 8;
        private readonly AxWMPLib.AxWindowsMediaPlayer player;

        public PlayerControls(AxWMPLib.AxWindowsMediaPlayer player)
        {
            this.player = player;
            isAvailable = new PlayerAvailability(player);
        }

        public double currentPosition { get; set; }
        public PlayerAvailability isAvailable { get; private set; }

        /// <summary>
        /// The medium has no length, so it ends once the current message has been handled.
        /// </summary>
        public void play()
        {
            player.ChangeState(Playing);
            SynchronizationContext.Current.Post(delegate
            {
                if (player.playState == Playing)
                    player.ChangeState(MediaEnded);
            }, null);
        }

        public void pause()
        {
            player.ChangeState(Paused);
        }

        public void stop()
        {
            currentPosition = 0;
            player.ChangeState(Stopped);
        }
    }

    public class PlayerAvailability
    {
        private readonly AxWMPLib.AxWindowsMediaPlayer player;

        public PlayerAvailability(AxWMPLib.AxWindowsMediaPlayer player)
        {
            this.player = player;
        }

        /// <summary>
        /// "pause" and "stop" while playing, "play" while not.
        /// </summary>
        public bool this[string name]
        {
            get
            {
                bool playing = player.playState == PlayerControls.Playing;
                if (name == "play") return !playing;
                return (name == "pause" || name == "stop") && playing;
            }
        }
    }
}
