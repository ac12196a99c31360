/*
 * Starts the real program through ProgramRun with command-line settings, then judges what it shows
 * by counting colours on screen with Album.OnScreen and by reading saved settings after Escape.
 * Each picture is made in its own colour, so a count above Seen means that picture is on the page
 * and a count of 0 means it is absent. The tests cover choosing the folder, resuming, album mode,
 * ordering, page keys, pausing, unreadable files and video pages.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>
/// The program as a user starts it: its own process, its own command line.
/// </summary>
public class ProgramTests
{
    /// <summary>
    /// Frame is the colour looked for around a single picture, and VideoFace the colour counted
    /// inside the slideshow window while a video plays.
    /// </summary>
    static readonly Color Red = Color.FromArgb(255, 0, 0), Green = Color.FromArgb(0, 200, 0),
        Blue = Color.FromArgb(0, 0, 255), Yellow = Color.FromArgb(255, 255, 0),
        Purple = Color.FromArgb(128, 0, 128), Gray = Color.FromArgb(90, 90, 90),
        Frame = Color.FromArgb(255, 189, 157), VideoFace = Color.FromArgb(0, 0, 0);
    /// <summary>
    /// The count a colour must exceed before a picture is taken as shown.
    /// </summary>
    const int Seen = 3000;

    /// <summary>
    /// Appends the directory separator, so Subject names the folder with a trailing separator.
    /// </summary>
    static string Subject(string dir)
    {
        return "Subject=" + dir + Path.DirectorySeparatorChar;
    }

    [Fact]
    public void FirstPageShowsThePicturesOfTheFolder()
    {
        string dir = Album.NewFolder();
        Album.Picture(dir, "a.jpg", Red);
        Album.Picture(dir, "b.png", Green);
        using (var run = new ProgramRun())
        {
            // Size=2 puts a.jpg and b.png on one page, so b.png is the last file displayed when
            // Escape is pressed.
            run.Start(dir, "AlbumOrSubject=S", Subject(dir), "Size=2", "Speed=12000", "DisplayMode=Fit", "MusicPath=None");
            Assert.True(Album.WaitFor(() => Album.OnScreen(Red) > Seen && Album.OnScreen(Green) > Seen));
            Assert.True(run.Escape());
            Assert.Equal(Path.Combine(dir, "b.png"), run.Setting("SlideShow", "LastDisplayFullName"));
        }
    }

    [Fact]
    public void WithoutArgumentsTheShowStartsOnPhotosAndResumesWhereEscStoppedIt()
    {
        string dir = Album.NewFolder();
        string photos = Path.Combine(dir, "Photos");
        Album.Picture(photos, "a.jpg", Red);
        Album.Picture(photos, "b.jpg", Green);
        Album.Picture(photos, "c.jpg", Blue);
        Album.Picture(photos, "d.jpg", Yellow);
        using (var run = new ProgramRun())
        {
            // With only the folder given, the show is expected to take its Photos subfolder
            // without opening frmOpenFolder.
            run.Start(dir);
            Assert.True(Album.WaitFor(() => Album.OnScreen(Red) > Seen && Album.OnScreen(Green) > Seen));
            Assert.True(run.Window("frmOpenFolder").IsEmpty);
            run.Key("Right");
            Assert.True(Album.WaitFor(() => Album.OnScreen(Blue) > Seen && Album.OnScreen(Yellow) > Seen));
            Assert.True(run.Escape());
            Assert.Equal(Path.Combine(photos, "d.jpg"), run.Setting("SlideShow", "LastDisplayFullName"));

            // The restart resumes at the saved d.jpg and wraps to a.jpg for the second slot, so
            // blue c.jpg must not appear.
            run.Start(dir);
            Assert.True(Album.WaitFor(() => Album.OnScreen(Yellow) > Seen && Album.OnScreen(Red) > Seen));
            Assert.Equal(0, Album.OnScreen(Blue));
        }
    }

    [Fact]
    public void WithoutArgumentsOrPhotosTheChangeAlbumDialogOpensFirstAndAfterChooseTheShowTakesKeys()
    {
        using (var run = new ProgramRun())
        {
            // No Photos folder exists here, so the only picture lies under run.Home's Pictures and
            // the dialog has to open to reach it.
            string pictures = Path.Combine(run.Home, "Pictures");
            Album.Picture(pictures, "a.jpg", Red);
            run.Start(Album.NewFolder());
            Assert.True(Album.WaitFor(() => !run.Window("frmOpenFolder").IsEmpty));
            // Choose is disabled again one second after the dialog opens.
            Thread.Sleep(1500);
            // MyPictures, expanded, its file selected, then Choose.
            run.Key("Down Down Right Down Tab space");
            Assert.True(Album.WaitFor(() => run.Window("frmOpenFolder").IsEmpty && Album.OnScreen(Red) > Seen));
            Assert.True(run.Escape());
            Assert.Equal(Path.Combine(pictures, "a.jpg"), run.Setting("SlideShow", "LastDisplayFullName"));
        }
    }

    [Fact]
    public void AlbumModeStartsAtTheItemOfTheSubjectFolder()
    {
        string album = Album.NewFolder();
        string trip = Path.Combine(album, "Trip");
        Album.Picture(Path.Combine(album, "Other"), "x.jpg", Purple);
        Album.Picture(trip, "a.jpg", Red);
        Album.Picture(trip, "b.jpg", Green);
        Album.Picture(trip, "c.jpg", Blue);
        using (var run = new ProgramRun())
        {
            // Every "/" in the path, including the added trailing one, is written as "!!" on the
            // command line.
            run.Start(album, "AlbumOrSubject=A", "Subject=" + (trip + "/").Replace("/", "!!"), "Item=b.jpg", "Size=2", "Speed=12000");
            // Item=b.jpg starts the page at b.jpg, so b and c show and a.jpg stays off screen.
            Assert.True(Album.WaitFor(() => Album.OnScreen(Green) > Seen && Album.OnScreen(Blue) > Seen));
            Assert.Equal(0, Album.OnScreen(Red));
            Assert.True(run.Escape());
            Assert.Equal(Path.Combine(trip, "c.jpg"), run.Setting("SlideShow", "LastDisplayFullName"));
        }
    }

    [Fact]
    public void OrderOneSortsByTimeAndSizeOneShowsOneFramedPicture()
    {
        string dir = Album.NewFolder();
        // a.jpg is dated 2020 and b.jpg 2019, so under Order=1 b.jpg comes first and the
        // one-picture page shows green, not red.
        File.SetLastWriteTime(Album.Picture(dir, "a.jpg", Red), new System.DateTime(2020, 5, 1));
        File.SetLastWriteTime(Album.Picture(dir, "b.jpg", Green), new System.DateTime(2019, 5, 1));
        using (var run = new ProgramRun())
        {
            run.Start(dir, "AlbumOrSubject=S", Subject(dir), "Order=1", "Size=1", "DisplayMode=Fit", "Speed=12000", "MusicPath=None");
            // Frame only has to pass 100, a far smaller count than a picture needs.
            Assert.True(Album.WaitFor(() => Album.OnScreen(Green) > Seen && Album.OnScreen(Frame) > 100));
            Assert.Equal(0, Album.OnScreen(Red));
        }
    }

    /// <summary>
    /// Six pictures in six colours make three pages of two: a b, c d, e f.
    /// </summary>
    static string SixPictures()
    {
        string dir = Album.NewFolder();
        Album.Picture(dir, "a.jpg", Red);
        Album.Picture(dir, "b.jpg", Green);
        Album.Picture(dir, "c.jpg", Blue);
        Album.Picture(dir, "d.jpg", Yellow);
        Album.Picture(dir, "e.jpg", Purple);
        Album.Picture(dir, "f.jpg", Gray);
        return dir;
    }

    [Fact]
    public void RightAndEnterTurnThePageAndLeftStepsBack()
    {
        string dir = SixPictures();
        using (var run = new ProgramRun())
        {
            run.Start(dir, "AlbumOrSubject=S", Subject(dir), "Size=2", "DisplayMode=Actual", "Speed=12000", "MusicPath=None");
            Assert.True(Album.WaitFor(() => Album.OnScreen(Red) > Seen));
            // Right and Return each move one page forward, from a b to e f; Left then goes back to
            // c d, so d.jpg is saved as last displayed.
            run.Key("Right");
            run.Key("Return");
            Assert.True(Album.WaitFor(() => Album.OnScreen(Purple) > Seen && Album.OnScreen(Gray) > Seen));
            run.Key("Left");
            Assert.True(Album.WaitFor(() => Album.OnScreen(Blue) > Seen && Album.OnScreen(Yellow) > Seen));
            Assert.True(run.Escape());
            Assert.Equal(Path.Combine(dir, "d.jpg"), run.Setting("SlideShow", "LastDisplayFullName"));
        }
    }

    [Fact]
    public void SStopsTheShowAndStartsItAgain()
    {
        string dir = SixPictures();
        using (var run = new ProgramRun())
        {
            // S stops the show both while timer3 checks for videos and while timer2 waits for the next page.
            run.Start(dir, "AlbumOrSubject=S", Subject(dir), "Size=2", "DisplayMode=Actual", "Speed=3000", "MusicPath=None");
            Assert.True(Album.WaitFor(() => Album.OnScreen(Red) > Seen));
            // Pressing s 600 ms in and then waiting 4000 ms, longer than the 3000 ms page time,
            // shows whether the page stayed put.
            Thread.Sleep(600);
            run.Key("s");
            int[] shown = { Album.OnScreen(Red), Album.OnScreen(Blue), Album.OnScreen(Purple) };
            Thread.Sleep(4000);
            Assert.Equal(shown, new[] { Album.OnScreen(Red), Album.OnScreen(Blue), Album.OnScreen(Purple) });
            run.Key("s");
            // After the second s, a change in either colour count shows the show moved on within 5
            // s.
            Assert.True(Album.WaitFor(() => Album.OnScreen(Red) != shown[0] || Album.OnScreen(Blue) != shown[1], 5000));
        }
    }

    [Fact]
    public void AnUnreadableFirstFileIsLoggedOnceAndSkipped()
    {
        string dir = Album.NewFolder();
        // a_broken.jpg sorts first, so the first page starts with the file that cannot be read.
        Album.File(dir, "a_broken.jpg", 10);
        Album.Picture(dir, "b.jpg", Red);
        Album.Picture(dir, "c.jpg", Green);
        using (var run = new ProgramRun())
        {
            // Fit+Fill would read each file of the first page twice, to measure it and to show it.
            run.Start(dir, "AlbumOrSubject=S", Subject(dir), "Size=2", "DisplayMode=Actual", "Speed=12000", "MusicPath=None");
            Assert.True(Album.WaitFor(() => Album.OnScreen(Red) > Seen && Album.OnScreen(Green) > Seen));
            // The program must still be running, with exactly one line naming the broken file in
            // the folder's Error_Found.log.
            Assert.False(run.HasExited);
            Assert.Single(File.ReadAllLines(Path.Combine(dir, "Error_Found.log")), l => l.Contains("a_broken.jpg"));
        }
    }

    [Fact]
    public void AVideoShowsInFrontOfItsFrameAndThePageTurnsWhenItEnds()
    {
        string dir = Album.NewFolder();
        Album.File(dir, "a_clip.mp4", 2000);
        Album.Picture(dir, "b.jpg", Red);
        Album.Picture(dir, "c.jpg", Green);
        Album.Picture(dir, "d.jpg", Blue);
        using (var run = new ProgramRun())
        {
            // Speed=1000 keeps the page time short, so the next page is expected soon after the
            // clip ends.
            run.Start(dir, "AlbumOrSubject=S", Subject(dir), "Size=2", "DisplayMode=Actual", "Speed=1000", "MusicPath=None");
            // VideoFace is counted only inside frmSlideShow and must pass 20000, showing the
            // player in front of its frame beside b.jpg.
            Assert.True(Album.WaitFor(() => Album.OnScreen(VideoFace, run.Window("frmSlideShow")) > 20000 && Album.OnScreen(Red) > Seen));
            Assert.True(Album.WaitFor(() => Album.OnScreen(Green) > Seen && Album.OnScreen(Blue) > Seen));
        }
    }
}
