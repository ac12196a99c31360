/*
 * Exercises cAudioPhotoVideo directly: the fitting arithmetic of ObjectFitting, PlayPhotoVideo
 * showing a picture or a video in a panel, and GetPhotoVideoInfo sizing the controls of a later
 * page while leaving them hidden. Each test hands the panel, picture box and player to the method
 * under test, then checks RC, the on flags, visibility and the resulting bounds. Files that cannot
 * be read are checked through the Error_Found.log lines the two methods are expected to write.
 */
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// cAudioPhotoVideo: fitting, and showing a picture or a video in a cell.
/// </summary>
public class MediaTests
{
    /// <summary>
    /// The panel sits at (10, 20) with size 400x300, so expected rectangles below carry that
    /// offset; xUnit builds a new instance for each test, so these controls are fresh every time.
    /// </summary>
    readonly Panel panel = new Panel { Left = 10, Top = 20, Width = 400, Height = 300 };
    readonly PictureBox picture = new PictureBox();
    readonly AxWMPLib.AxWindowsMediaPlayer player = new AxWMPLib.AxWindowsMediaPlayer();
    int RC;
    string ErrMsg = "";

    public MediaTests()
    {
        // As in the program, the player's events come through the Windows Forms message loop.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
    }

    [Fact]
    public void FittingKeepsTheProportionsOrFillsTheTarget()
    {
        var V = new cAudioPhotoVideo { fFitImage = true };
        float w = 0, h = 0;
        // The expected results match scaling by the smaller ratio: min(800/1600, 600/900) = 0.5
        // turns 1600x900 into 800x450, and min(800/300, 600/600) = 1 keeps 300x600.
        V.ObjectFitting(true, ref w, ref h, 800, 600, 1600, 900);
        Assert.Equal(new[] { 800f, 450f }, new[] { w, h });
        V.ObjectFitting(true, ref w, ref h, 800, 600, 300, 600);
        Assert.Equal(new[] { 300f, 600f }, new[] { w, h });

        // With fFitImage off the source size no longer matters and the target size 800x600 comes
        // back.
        V.fFitImage = false;
        V.ObjectFitting(true, ref w, ref h, 800, 600, 300, 600);
        Assert.Equal(new[] { 800f, 600f }, new[] { w, h });
    }

    [Fact]
    public void APictureIsFittedAndCentredInItsPanel()
    {
        string file = Album.Picture(Album.NewFolder(), "a.jpg", Color.Red, 200, 100);
        var V = new cAudioPhotoVideo();
        V.PlayPhotoVideo(true, panel, picture, player, file, ref RC, ref ErrMsg);
        Assert.Equal(0, RC);
        Assert.True(V.fPhotoOn && picture.Visible && !player.Visible);
        // A 200x100 picture scales by min(400/200, 300/100) = 2 to 400x200, and centring it
        // vertically adds (300 - 200) / 2 = 50 to the panel's top of 20, giving 70.
        Assert.Equal(new Rectangle(10, 70, 400, 200), picture.Bounds);

        // The program measures the next page with the staging slots' objects, new ones too.
        var picture2 = new PictureBox();
        string jpeg = Album.Picture(Album.NewFolder(), "a.jpeg", Color.Red, 200, 100);
        // GetPhotoVideoInfo is expected to place the picture box exactly as showing does, but to
        // leave it hidden.
        new cAudioPhotoVideo().GetPhotoVideoInfo(panel, picture2, player, jpeg, ref RC, ref ErrMsg);
        Assert.Equal(new Rectangle(10, 70, 400, 200), picture2.Bounds);
        Assert.False(picture2.Visible);
    }

    [Fact]
    public void AVideoPlaysInItsPanelUntilItEnds()
    {
        string file = Album.File(Album.NewFolder(), "clip.mp4", 10);
        var V = new cAudioPhotoVideo();
        V.PlayPhotoVideo(true, panel, picture, player, file, ref RC, ref ErrMsg);
        Assert.Equal(0, RC);
        Assert.True(V.fVideoOn && player.Visible && !picture.Visible);
        Assert.Equal(file, player.URL);
        Assert.Equal(new Rectangle(10, 20, 400, 300), player.Bounds);
        // Lets queued player events run before video_Ended is asked.
        Application.DoEvents();
        Assert.True(V.video_Ended());

        var player2 = new AxWMPLib.AxWindowsMediaPlayer();
        V.GetPhotoVideoInfo(new Panel { Width = 200, Height = 300 }, picture, player2, file, ref RC, ref ErrMsg);
        Assert.True(V.fVideoOn && !player2.Visible);
        // The second panel has no offset, and the video is expected at 200x150, centred in the
        // 300-high panel at (300 - 150) / 2 = 75.
        Assert.Equal(new Rectangle(0, 75, 200, 150), player2.Bounds);
    }

    [Fact]
    public void AnUnknownFileIsNeitherShownNorAnError()
    {
        var V = new cAudioPhotoVideo();
        V.PlayPhotoVideo(true, panel, picture, player, "notes.txt", ref RC, ref ErrMsg);
        Assert.Equal(0, RC);
        Assert.False(V.fPhotoOn || V.fVideoOn || picture.Visible || player.Visible);
    }

    [Fact]
    public void AnUnreadablePictureGivesCode3AndALogLine()
    {
        string dir = Album.NewFolder();
        // broken.jpg is made with Album.File rather than Album.Picture, so it is expected to fail
        // to load as an image.
        string file = Album.File(dir, "broken.jpg", 10);
        Album.InFolder(dir, () =>
        {
            new cAudioPhotoVideo().PlayPhotoVideo(true, panel, picture, player, file, ref RC, ref ErrMsg);
            Assert.Equal(3, RC);
            new cAudioPhotoVideo().GetPhotoVideoInfo(panel, picture, player, file, ref RC, ref ErrMsg);
            Assert.Equal(3, RC);
            // The log is read by a relative path, so it must be in the current directory while the
            // action runs; each of the two failing calls is expected to add one line naming its
            // method and the file.
            string[] log = File.ReadAllLines("Error_Found.log");
            Assert.Equal(2, log.Length);
            Assert.StartsWith("Unexpected Error : PlayPhotoVideo - " + file, log[0]);
            Assert.StartsWith("Unexpected Error : GetPhotoVideoInfo - " + file, log[1]);
        });
    }
}
