// Stand-in for the Windows Media Player ActiveX control (AxWMPLib), which does not exist on these
// machines. It decodes nothing: its face is black with the file name of its URL painted on it, and
// every medium has a 640x480 frame and no length, so it ends as soon as it plays.
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AxWMPLib
{
    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        /// <summary>
        /// 1 Stopped, 2 Paused, 3 Playing, 8 MediaEnded, as cAudioPhotoVideo's VideoStatus lists.
        /// </summary>
        public int newState;

        public _WMPOCXEvents_PlayStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private string url = "";

        public AxWindowsMediaPlayer()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            settings = new WMPLib.PlayerSettings();
            currentMedia = new WMPLib.PlayerMedia();
            Ctlcontrols = new WMPLib.PlayerControls(this);
        }

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

        public string URL
        {
            get { return url; }
            set { url = value; Invalidate(); }
        }

        public string uiMode { get; set; }
        public bool stretchToFit { get; set; }
        public AxHost.State OcxState { get; set; }
        public WMPLib.PlayerSettings settings { get; private set; }
        public WMPLib.PlayerMedia currentMedia { get; private set; }
        public WMPLib.PlayerControls Ctlcontrols { get; private set; }
        internal int playState { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }

        internal void ChangeState(int newState)
        {
            playState = newState;
            if (PlayStateChange != null)
                PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent(newState));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Path.GetFileName(url), Font, ClientRectangle, ForeColor);
        }
    }
}
