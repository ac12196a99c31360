using System;
using System.IO;
using System.Windows.Forms;

namespace MyPhotoAndMovie
{
    /// <summary>
    /// Music window: plays the songs of G.SongDir one after another while MusicOn is true, and
    /// pauses while the slideshow stores SaveFolder/MusicPlay as "N".
    /// </summary>
    public class frmMyMusic : Form
    {
        /// <summary>
        /// Starts true when SaveFolder/MusicPlay reads "Y"; the music button sets it again.
        /// </summary>
        public bool MusicOn = false;
        /// <summary>
        /// Index of the song playing in G.SongFiles; -1 before the first one.
        /// </summary>
        private int SongIdx = -1;

        private cGlobal G;
        private cAudioPhotoVideo A = new cAudioPhotoVideo();

        private System.Windows.Forms.Timer timer1;
        private AxWMPLib.AxWindowsMediaPlayer MP1;
        private System.ComponentModel.IContainer components = null;

        public frmMyMusic(cGlobal pG)
        {
            string MusicPlay = "";
            this.G = pG;
            InitializeComponent();
            if (G.SongDir == null || G.SongDir == "")
                G.SongDir = G.MusicDir;
            G.LoadSongs();
            G.GetRegistry("SaveFolder", "MusicPlay", ref MusicPlay);
            MusicOn = (MusicPlay == "Y");
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            string MusicPlay = "";
            if (!MusicOn || G.SongFiles.Count == 0)
                return;
            G.GetRegistry("SaveFolder", "MusicPlay", ref MusicPlay);
            // The slideshow stores "N" while a video plays.
            if (MusicPlay == "N")
            {
                if (SongIdx >= 0)
                    A.audio_Pause();
            }
            else if (SongIdx == -1 || A.audio_Ended())
                PlayNextSong();
            else
                A.audio_Resume();
        }

        /// <summary>
        /// After the last song the first one plays again.
        /// </summary>
        private void PlayNextSong()
        {
            int ErrCode = 0;
            string xErrMsg = "";
            SongIdx = (SongIdx + 1) % G.SongFiles.Count;
            string FileName = G.SongFiles[SongIdx].ToString();
            this.Text = Path.GetFileName(FileName);
            A.PlayMusic(MP1, FileName, ref ErrCode, ref xErrMsg);
        }

        /// <summary>
        /// Closing only hides the window and stops the music, so the music button can show it again.
        /// </summary>
        private void frmMyMusic_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            MusicOn = false;
            if (SongIdx >= 0)
                A.audio_Pause();
            Hide();
        }

        /// <summary>
        /// The music button calls Focus(), which on Windows also brings the window up over the
        /// full-screen slideshow; Mono on X11 only moves the keyboard focus, so it is raised here.
        /// </summary>
        public new bool Focus()
        {
            BringToFront();
            return base.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.MP1 = new AxWMPLib.AxWindowsMediaPlayer();
            ((System.ComponentModel.ISupportInitialize)(this.MP1)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MP1
            // 
            this.MP1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MP1.Name = "MP1";
            this.MP1.TabIndex = 0;
            // 
            // frmMyMusic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 120);
            this.Controls.Add(this.MP1);
            this.Name = "frmMyMusic";
            this.Text = "frmMyMusic";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMyMusic_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.MP1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
