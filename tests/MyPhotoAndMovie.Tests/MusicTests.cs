/*
 * Runs frmMyMusic over a folder of two small mp3 files made by Album.File and watches its title,
 * sampled once a second, to tell which song is playing. Both the saved MusicPlay value, written
 * through SaveToRegistry, and the MusicOn property decide whether the title moves on, and the
 * tests flip them while the window stays open.
 */
using System.Threading;
using System.Windows.Forms;
using MyPhotoAndMovie;
using Xunit;

/// <summary>
/// The music window, created and shown as the slideshow does.
/// </summary>
public class MusicTests
{
    readonly cGlobal G = new cGlobal();

    /// <summary>
    /// Each test gets a new folder holding a.mp3 and b.mp3, and MusicDir points at it before any
    /// window is created.
    /// </summary>
    public MusicTests()
    {
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        string mp3 = Album.NewFolder();
        Album.File(mp3, "a.mp3", 5);
        Album.File(mp3, "b.mp3", 5);
        G.MusicDir = mp3;
    }

    /// <summary>
    /// The names of the songs the window plays over a while, one a second.
    /// </summary>
    static string Playing(Form music, int seconds)
    {
        // Messages are pumped for a second before each sample, so a title that never changes comes
        // back as the same word repeated.
        string seen = "";
        for (int i = 0; i < seconds; i++)
        {
            Album.Pump(1000);
            seen += music.Text + " ";
        }
        return seen.Trim();
    }

    [Fact]
    public void SongsFollowOneAnotherAndPauseWhileMusicPlayIsN()
    {
        G.SaveToRegistry("SaveFolder", "MusicPlay", "Y");
        using (var music = new frmMyMusic(G))
        {
            Assert.True(music.MusicOn);
            music.Show();
            Assert.Contains("a.mp3 b.mp3", Playing(music, 4));

            G.SaveToRegistry("SaveFolder", "MusicPlay", "N");
            // Gives the window time to act on the new value before the paused title is taken.
            Album.Pump(1200);
            string paused = music.Text;
            Assert.Equal(paused + " " + paused, Playing(music, 2));

            G.SaveToRegistry("SaveFolder", "MusicPlay", "Y");
            Assert.NotEqual(paused + " " + paused, Playing(music, 2));
        }
    }

    [Fact]
    public void ClosingHidesTheWindowAndStopsTheMusicUntilTheButtonShowsItAgain()
    {
        G.SaveToRegistry("SaveFolder", "MusicPlay", "N");
        using (var music = new frmMyMusic(G))
        {
            Assert.False(music.MusicOn);
            music.Show();
            G.SaveToRegistry("SaveFolder", "MusicPlay", "Y");
            // MusicOn was false from construction, so setting MusicPlay to Y alone does not start
            // a song and the title stays the form's own name.
            Assert.Equal("frmMyMusic frmMyMusic", Playing(music, 2));

            // btnMusic_Click
            music.MusicOn = true;
            music.Show();
            Album.Pump(1500);
            // Close is expected to hide the window rather than dispose it, and to clear MusicOn,
            // so the same object can be shown again.
            music.Close();
            Assert.False(music.Visible || music.IsDisposed || music.MusicOn);
            string stopped = music.Text;
            Assert.Equal(stopped + " " + stopped, Playing(music, 2));

            music.MusicOn = true;
            music.WindowState = FormWindowState.Normal;
            music.Show();
            Assert.True(music.Visible);
            Assert.NotEqual(stopped + " " + stopped, Playing(music, 2));
        }
    }
}
