/*
 * Shows a photo in a PictureBox or plays a video in a Windows Media Player control centred in a
 * panel, and plays music on a second player, with all state held in public and private flags.
 * PlayPhotoVideo or GetPhotoVideoInfo picks photo or video from the last four characters of the
 * file name and loads it; ReSizeMedia then sizes the control through ObjectFitting, and the
 * caller's code centres it in the panel. For a video, sizing waits for the PlayStateChange
 * handler, which uses the player and panel saved in VideoPlayer2 and Panel2, so PlayPhotoVideo
 * must run before video_Ended, VideoMuteAudio or VideoUnmuteAudio. PlayMusic saves its player in
 * audio, and a handler sets fAudioEnded at the end of the track for audio_Ended to report. The
 * load and play methods report an exception through RC set to 3 and ErrMsg, and append the message
 * to a log file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AxWMPLib;


//
// * Photo & Video play with Music
// * Music Play with Photo & Video
//
public class cAudioPhotoVideo
{
    /// <summary>
    /// Last file name passed to PlayPhotoVideo, kept even when the extension is not recognised.
    /// </summary>
    public string pFileName = "";
    /// <summary>
    /// vWidth and vHeight hold the source size of the current media as read by ReSizeMedia.
    /// vFrameGap is subtracted from both panel sides before fitting; it starts at 0, so there is no
    /// margin unless a caller sets it.
    /// </summary>
    public int vWidth, vHeight, vFrameGap;
    public AxWindowsMediaPlayer video;
    /// <summary>
    /// Raw play state number from the last video PlayStateChange event, matching the VideoStatus
    /// values.
    /// </summary>
    public int vVideoStatus;
    public AxWindowsMediaPlayer audio;

    /// <summary>
    /// fMediaLoaded is shared by the photo, video and audio paths, and both ReSizeMedia overloads
    /// do nothing while it is false.
    /// </summary>
    public bool fVisible = true, fMediaLoaded = false, fVideoOn = false, fAudioOn = false, fPhotoOn = false;
    /// <summary>
    /// fFitImage selects ObjectFitting_Orig, which keeps the proportion, or ObjectFitting_Lost,
    /// which fills the area. The ended flags are set only by the event handlers.
    /// </summary>
    public bool fFitImage = false; private bool fVideoEnded = false, fAudioEnded = false;

    // WMPlayState Enumeration.
    private enum VideoStatus
    {
        /// <summary>
        /// Numbered from 0, so Playing is 3 and MediaEnded is 8, the ints compared with e.newState.
        /// </summary>
        Undefined = 0,
        Stopped,
        Paused,
        Playing,
        ScanForward,
        ScanReverse,
        Buffering,
        Waiting,
        MediaEnded,
        Transitioning,
        Ready,
        Reconnecting,
        Last,
        Unknown
    }

    /// <summary>
    /// Set only on the video path of PlayPhotoVideo, and null until then.
    /// </summary>
    private AxWindowsMediaPlayer VideoPlayer2;
    private Panel Panel2;
    /// <summary>
    /// Last message written to the log, so an identical message that follows it is skipped.
    /// </summary>
    private string saveMsg = "";
    /// <summary>
    /// With an empty FileName no type check is done, and the flags left by the previous call choose
    /// the path, reusing whatever media is already loaded.
    /// </summary>
    public void PlayPhotoVideo(bool FitImage, Panel Panel1, PictureBox Picture1, AxWindowsMediaPlayer VideoPlayer, string FileName, ref int RC, ref string ErrMsg)
    {
        string pExt = "";

        RC = 0;
        pFileName = FileName;
        fFitImage = FitImage;
        try
        {
            Picture1.Visible = false;
            VideoPlayer.Visible = false;
            if (FileName != "")
            {
                // For example, "trip.mp4" gives ".MP4". An unknown extension returns with both
                // controls hidden and RC still 0.
                pExt = Right2(FileName, 4).ToUpper().Trim();
                fVideoOn = false;
                fVideoEnded = false;

                fVideoOn = false;
                fPhotoOn = false;
                if (pExt == ".JPG" || pExt == ".BMP" || pExt == ".ICO" || pExt == ".GIF" || pExt == ".PNG" || pExt == ".TIF" || pExt == "JPEG")
                    fPhotoOn = true;
                else if (pExt == ".MOV" || pExt == ".WMV" || pExt == ".AVI" ||
                    pExt == ".MPG" || pExt == ".MP4" || pExt == ".3GP" || pExt == ".VOB")
                    fVideoOn = true;
                else
                    return;
            }

            if (fVideoOn)
            {
                Picture1.Visible = false;
                VideoPlayer.uiMode = "none";
                if (FileName != "")
                {
                    VideoPlayer.URL = FileName;
                }
                fMediaLoaded = true;
                // Saved because the event handler receives only the event and not these controls.
                VideoPlayer2 = VideoPlayer;
                Panel2 = Panel1;
                // The player stays hidden until the handler sees Playing, when the media's source
                // size can be read for sizing.
                VideoPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(VideoPlayer_PlayStateChange);

                VideoPlayer.Ctlcontrols.play();

            }
            else
            {
                VideoPlayer.Visible = false;
                Picture1.SizeMode = PictureBoxSizeMode.Zoom;
                if (FileName != "")
                {
                    Picture1.Image = null;
                    Picture1.Load(FileName);
                }
                fMediaLoaded = true;
                // ReSizeMedia reads Picture1.Image, so with an empty FileName an image must
                // already be loaded.
                ReSizeMedia(Panel1, Picture1);
                if (FileName != "")
                {
                    // Centred in the panel's parent coordinates: a panel at Top 50 and 600 high
                    // with a 400-high picture gives 50 + 100 = 150.
                    Picture1.Top = Panel1.Top + (Panel1.Height - Picture1.Height) / 2;
                    Picture1.Left = Panel1.Left + (Panel1.Width - Picture1.Width) / 2;
                }
                Picture1.Visible = true;
            }
        }
        catch (Exception ex)
        {
            RC = 3;
            ErrMsg = "Unexpected Error : PlayPhotoVideo - " + FileName + ". " + ex.Message;
            WriteErrorLog(ErrMsg);
        }
    }

    void VideoPlayer_PlayStateChange(object sender, _WMPOCXEvents_PlayStateChangeEvent e)
    {
        vVideoStatus = e.newState;
        if (e.newState == (int)VideoStatus.MediaEnded)
        {
            fVideoEnded = true;
        }
        // Once MediaEnded has been seen, later Playing states leave size and visibility alone
        // until a new file name resets fVideoEnded.
        if (e.newState == (int)VideoStatus.Playing && !fVideoEnded)
        {
            ReSizeMedia(Panel2, VideoPlayer2);
            VideoPlayer2.Top = Panel2.Top + (Panel2.Height - VideoPlayer2.Height) / 2;
            VideoPlayer2.Left = Panel2.Left + (Panel2.Width - VideoPlayer2.Width) / 2;
            VideoPlayer2.Visible = true;
        }
    }

    /// <summary>
    /// Loads the file only to read its size and place it, without playing; fFitImage is forced
    /// true, so the fitting keeps the aspect ratio.
    /// </summary>
    public void GetPhotoVideoInfo(Panel Panel1, PictureBox Picture1, AxWindowsMediaPlayer VideoPlayer, string FileName, ref int RC, ref string ErrMsg)
    {
        string pExt = Right2(FileName, 4).ToUpper().Trim();

        fVisible = false;
        fFitImage = true;
        RC = 0;
        VideoPlayer.Visible = false;
        Picture1.Visible = false;

        //
        // * Check Photo/Video file
        //
        try
        {
            fVideoEnded = false;
            fVideoOn = false;
            fPhotoOn = false;
            VideoPlayer.Visible = false;
            // As in PlayPhotoVideo, "a.jpeg" gives "JPEG" without the dot.
            if (pExt == ".JPG" || pExt == ".BMP" || pExt == ".ICO" || pExt == ".GIF" || pExt == ".PNG" || pExt == ".TIF" || pExt == "JPEG")
                fPhotoOn = true;
            else if (pExt == ".MOV" || pExt == ".WMV" || pExt == ".AVI" ||
                pExt == ".MPG" || pExt == ".MP4" || pExt == ".3GP" || pExt == ".VOB")
                fVideoOn = true;
            else
                return;

            if (fVideoOn)
            {
                VideoPlayer.URL = FileName;
                // ReSizeMedia sizes only loaded media.
                fMediaLoaded = true;

                // These control sizes are replaced right away, because ReSizeMedia reads the media
                // source size into vWidth and vHeight.
                vHeight = VideoPlayer.Size.Height;
                vWidth = VideoPlayer.Size.Width;
                ReSizeMedia(Panel1, VideoPlayer);

                VideoPlayer.Top = Panel1.Top + (Panel1.Height - VideoPlayer.Height) / 2;
                VideoPlayer.Left = Panel1.Left + (Panel1.Width - VideoPlayer.Width) / 2;
            }
            else
            {
                Picture1.Image = null;
                Picture1.SizeMode = PictureBoxSizeMode.Zoom;
                Picture1.Load(FileName);
                fMediaLoaded = true;
                vHeight = Picture1.Image.Height;
                vWidth = Picture1.Image.Width;
                ReSizeMedia(Panel1, Picture1);

                Picture1.Top = Panel1.Top + (Panel1.Height - Picture1.Height) / 2;
                Picture1.Left = Panel1.Left + (Panel1.Width - Picture1.Width) / 2;
            }

            fMediaLoaded = true;
        }
        //
        // * Catch Exception
        //
        catch (Exception ex)
        {
            RC = 3;
            ErrMsg = "Unexpected Error : GetPhotoVideoInfo - " + FileName + ". " + ex.Message;
            WriteErrorLog(ErrMsg);
        }
    }

    // * Mute Audio
    public void VideoMuteAudio()
    {
        VideoPlayer2.settings.mute = true;
    }
    // * Unmute Audio
    public void VideoUnmuteAudio()
    {
        VideoPlayer2.settings.mute = false;
    }

    /// <summary>
    /// Setting fAudioOn makes Duration and CurrentPosition read this player ahead of any video.
    /// </summary>
    public void PlayMusic(AxWMPLib.AxWindowsMediaPlayer MP1, string FileName, ref int RC, ref string ErrMsg)
    {
        try
        {
            RC = 0;
            audio = MP1;
            fAudioEnded = false;
            fAudioOn = true;
            audio.URL = FileName;
            // Removed first, so the player keeps one subscription however many songs play.
            audio.PlayStateChange -= new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(audio_Ending);
            audio.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(audio_Ending);
            fMediaLoaded = true;
            audio.Ctlcontrols.play();
        }
        catch (Exception ex)
        {
            RC = 3;
            ErrMsg = "Unexpected Error : PlayMusic - " + FileName + ". " + ex.Message;
            WriteErrorLog(ErrMsg);
        }
    }

    //
    // * Video Ending check for stop
    //
    public bool video_Ended()
    {
        try
        {
            if (!fVideoOn) return false;
            // A video counts as ended within one second of its duration: with a 30.0 s duration a
            // position of 29.2 is past 29. The end flag or stop being unavailable also counts; any
            // exception here returns false.
            if (VideoPlayer2.Ctlcontrols.currentPosition > VideoPlayer2.currentMedia.duration - 1 || fVideoEnded
                || !VideoPlayer2.Ctlcontrols.isAvailable["stop"])
            {
                VideoPlayer2.Ctlcontrols.pause();
                // With the handler removed, later state changes no longer resize or show the
                // player.
                VideoPlayer2.PlayStateChange -= new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(VideoPlayer_PlayStateChange);
                fVideoEnded = true;
                return true;
            }
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    //
    // * Video Disposed
    //
    public void Video_Disposed(ref int RC, ref string ErrMsg)
    {
        // Only clears the flag for a loaded video and then forces a garbage collection; RC stays 0
        // even when an exception is logged.
        RC = 0;
        try
        {
            if (fMediaLoaded && fVideoOn)
            {
                fMediaLoaded = false;
            }
            GC.Collect();
        }
        catch (Exception ex)
        {
            ErrMsg = "Unexpected Error : Dispose item - " + ex.Message;
            WriteErrorLog(ErrMsg);
        }
    }

    //
    // * Audio Ended check for stop
    //
    void audio_Ending(object sender, _WMPOCXEvents_PlayStateChangeEvent e)
    {
        if (e.newState == (int)VideoStatus.MediaEnded)
        {
            fAudioEnded = true;
        }
    }
    public bool audio_Ended()
    {
        // Reset only by the next PlayMusic call.
        if (fAudioEnded)
            return true;
        else
            return false;
    }
    public void audio_Pause()
    {
        if (audio.Ctlcontrols.isAvailable["pause"])
        {
            audio.Ctlcontrols.pause();
        }
    }
    public void audio_Resume()
    {
        // Calls play only when the control reports pause as unavailable, so a player that can
        // still pause is left as it is.
        if (!audio.Ctlcontrols.isAvailable["pause"])
        {
            audio.Ctlcontrols.play();
        }
    }
    //
    // * Audio Disposed
    //
    public void Audio_Disposed()
    {
        // Gated on fAudioOn: fMediaLoaded is shared with the video path, which may have cleared it.
        if (fAudioOn)
        {
            // Disposes the control the caller passed to PlayMusic, so the caller cannot use that
            // control afterwards.
            audio.Dispose();
            fMediaLoaded = false;
        }
    }

    public void ReSizeMedia(Panel Panel1, PictureBox VPic)
    {
        float retW, retH;

        retW = 0;
        retH = 0;

        // Read before the flag check, so Image must be non-null even when nothing is loaded.
        vHeight = VPic.Image.Height;
        vWidth = VPic.Image.Width;
        if (fMediaLoaded)
        {
            // A Normal size mode is kept; any other mode becomes Zoom or StretchImage to match the
            // fitting mode.
            if (VPic.SizeMode != PictureBoxSizeMode.Normal)
            {
                if (fFitImage)
                    VPic.SizeMode = PictureBoxSizeMode.Zoom;
                else
                    VPic.SizeMode = PictureBoxSizeMode.StretchImage;
            }
            // For example, an 800x600 panel with no gap and a 1600x900 image gives 800x450 under
            // ObjectFitting_Orig.
            ObjectFitting(true, ref retW, ref retH, Panel1.Width - vFrameGap, Panel1.Height - vFrameGap, vWidth, vHeight);
            VPic.Width = (int)retW;
            VPic.Height = (int)retH;
        }
    }

    //
    // * ReSize Video
    //
    public void ReSizeMedia(Panel Panel1, AxWindowsMediaPlayer VPic)
    {
        float retW, retH;

        retW = 0;
        retH = 0;
        if (fMediaLoaded)
        {
            // The video is stretched to the control, and the control itself is given the fitted
            // size, so the picture keeps the proportion chosen by ObjectFitting.
            VPic.stretchToFit = true;

            vWidth = VPic.currentMedia.imageSourceWidth;
            vHeight = VPic.currentMedia.imageSourceHeight;

            ObjectFitting(true, ref retW, ref retH
                , Panel1.Width - vFrameGap, Panel1.Height - vFrameGap
                , vWidth, vHeight);

            VPic.Width = (int)retW;
            VPic.Height = (int)retH;
        }
    }

    //
    // * Current Media file Duration time
    //
    public double Duration()
    {
        // Audio takes precedence over video, and 0 is returned when neither is on. The video path
        // reads the public video field rather than VideoPlayer2.
        if(fAudioOn)
        {
            return audio.currentMedia.duration;
        }
        else if (!fVideoOn) return 0;

        return video.currentMedia.duration;
    }

    //
    // * Current Media file current position time
    //
    public double CurrentPosition()
    {
        if (fAudioOn)
        {
            return audio.Ctlcontrols.currentPosition;
        }
        else if (!fVideoOn) return 0;

        return video.Ctlcontrols.currentPosition;
    }

    //
    // * Current Media file seek current position
    //
    public double SeekCurrentPosition(double time)
    {
        if (!fVideoOn) return 0;

        // Returns the position read back after setting it, and 0 when no video is on.
        video.Ctlcontrols.currentPosition = time;
        return video.Ctlcontrols.currentPosition;
    }

    //
    // * Current Media file play state check
    //
    public bool IsStop()
    {
        // Reports stopped when no video is on, when either control is unavailable, or when the
        // position has reached the duration.
        if (!fVideoOn) return true;

        if (!video.Ctlcontrols.isAvailable["stopping"] || !video.Ctlcontrols.isAvailable["playing"] || video.Ctlcontrols.currentPosition >= video.currentMedia.duration)
            return true;
        return false;
    }

    //
    // * Current Media file play state check
    //
    public bool IsPlaying()
    {
        if (!fVideoOn) return false;

        return !video.Ctlcontrols.isAvailable["playing"];
    }

    //
    // * Resume after pause
    //
    public void Resume()
    {
        if (!fVideoOn) return;
        video.Ctlcontrols.play();
    }

    //
    // * STOP command
    //
    public void Stop()
    {
        if (!fVideoOn) return;
        video.Ctlcontrols.stop();
    }

    //
    // * PAUSE command
    //
    public void Pause()
    {
        if (!fVideoOn) return;
        video.Ctlcontrols.pause();
    }

    //--------------------------------------------------------------
    // * CleanUp 
    //--------------------------------------------------------------
    public void CleanUp()
    {
        Stop();
    }

    //
    // * Write error to log file
    //
    private void WriteErrorLog(string Msg)
    {
        // A relative name, so the log is appended in the process's current directory.
        string FILE_NAME = "Error_Found.log";

        // Only a repeat of the immediately previous message is dropped: A, B, A writes all three.
        if (Msg == saveMsg) return;

        StreamWriter objStreamWriter = File.AppendText(FILE_NAME);
        objStreamWriter.WriteLine(Msg);

        saveMsg = Msg;
        objStreamWriter.Close();
    }

    public void ObjectFitting(bool fFitWholePanel
                , ref float retW , ref float retH
                , float targetW , float targetH
                , float objW , float objH)
    {
        // Both ReSizeMedia overloads call this with fFitWholePanel true.
        if (fFitImage)
            ObjectFitting_Orig(fFitWholePanel, ref retW, ref retH, targetW, targetH, objW, objH);
        else
            ObjectFitting_Lost(fFitWholePanel, ref retW, ref retH, targetW, targetH, objW, objH);
    }
    public string Right2(string S, int N)
    {
        string pRight;

        // Returns the whole string when it is shorter than N, e.g. "a.b" for N 4; a null S throws.
        if (S.Length < N)
            pRight = S;
        else
            pRight = S.Substring(S.Length - N);
        return pRight;
    }
    //
    // * Photo & Video file fitting according to screen resolution. Original proportion maintained
    //
    public void ObjectFitting_Orig(bool fFitWholePanel
                , ref float retW , ref float retH
                , float targetW , float targetH 
                , float objW , float objH)
    {
        //
        // Current width/height fit target width / height if it is initial set
        //
        retW = targetW;
        // Starts from the whole target area, which is the result only if no branch below changes
        // it.
        retH = targetH;

        //
        // if the picture height size or width size is smaller than target height, width, just show top left corner
        //
        if (fFitWholePanel || (objH > 0 && (objH > targetH || objW > targetW)))
        {
            // Height over width, e.g. 900 / 1600 = 0.5625; a zero width gives an infinite or NaN
            // float, not an exception.
            float ratio = objH / objW;
            // A 1600x900 object in 800x600 takes this branch (1600 > 600): height 600 gives width
            // 1066.67, which is at least 800, so the result becomes 800 by 450.
            if (objW > targetH)
            {
                //
                // if the picture height size is larger than target picture size, set the target picture height to fit whole
                //
                retH = targetH;
                retW = (float)Math.Round(targetH / ratio, 2);
                //
                // The picture width is larger than window, set window to fit whole
                // and then resize height proportionally.
                //
                if (retW >= targetW)
                {
                    retW = targetW;
                    retH = (float)Math.Round(targetW * ratio, 2);
                    if (retH > targetH)
                    {
                        retH = targetH;
                        retW = (float)Math.Round(targetH / ratio, 2);
                    }
                }
            }
            else
            {
                //
                // if the picture width size is larger than target picture size, set the target picture width to fit whole
                //
                retW = targetW;
                // A 500x1000 object in 800x600 comes here: ratio 2 gives 800 by 1600, too tall, so
                // the height is clamped to 600 and the width becomes 300.
                retH = (float)Math.Round(targetW * ratio, 2);
                //
                // if the picture width size is larger than target picture size, set the target picture width to fit whole picture
                //
                if (retH > targetH)
                {
                    retH = targetH;
                    retW = (float)Math.Round(targetH / ratio, 2);
                    if (retW > targetW)
                    {
                        retW = targetW;
                        retH = (float)Math.Round(targetW * ratio, 2);
                    }
                }
            }
        }
        else
        {
            // Keeps the natural size when fitting is not forced and the object already fits;
            // ReSizeMedia always forces fitting, so only a direct call with false reaches this.
            retW = objW;
            retH = objH;
        }
    }

    public void ObjectFitting_Lost(bool fFitWholePanel
                , ref float retW , ref float retH
                , float targetW , float targetH
                , float objW , float objH)
    {
        // Always the full target size whatever the object size, so the proportion is lost;
        // ReSizeMedia pairs this with StretchImage for pictures.
        retW = targetW;
        retH = targetH;
    }
}
