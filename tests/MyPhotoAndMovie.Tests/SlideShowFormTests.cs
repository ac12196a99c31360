/*
 * Drives frmMyPhotoMovie's non-public SetSize and SetSpeed through reflection, then checks the
 * grid values stored in the cGlobal it was given, the speed combo box and timer2. One more test
 * shows the form without a Subject and closes every open frmOpenFolder every 500 ms, expecting the
 * form to end up disposed with no thread exception.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyPhotoAndMovie;
using Xunit;

/// <summary>
/// frmMyPhotoMovie's size and speed keys, on the form as Main creates it.
/// </summary>
public class SlideShowFormTests
{
    /// <summary>
    /// Finds a non-public instance method by name and calls it with one argument; a wrong name
    /// makes GetMethod return null and the test fail with a NullReferenceException.
    /// </summary>
    static void Call(object form, string name, object argument)
    {
        form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new[] { argument });
    }

    /// <summary>
    /// Reads a non-public instance field by name and casts it to T.
    /// </summary>
    static T Member<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    [Fact]
    public void SizeKeysSetTheGridAndTheSizeItem()
    {
        var G = new cGlobal();
        using (var form = new frmMyPhotoMovie(G))
        {
            // Each size key sets rows, columns and the saved item index together: "1" gives 1x1 at
            // index 0 and turns FitOptionFill off, "6" gives 2x3 at 3, "20" gives 4x5 at 7.
            Call(form, "SetSize", "1");
            Assert.Equal(new[] { 1, 1, 0 }, new[] { G.RowCnt, G.ColCnt, G.savedSizeIdx });
            Assert.False(G.FitOptionFill);
            Call(form, "SetSize", "6");
            Assert.Equal(new[] { 2, 3, 3 }, new[] { G.RowCnt, G.ColCnt, G.savedSizeIdx });
            Call(form, "SetSize", "20");
            Assert.Equal(new[] { 4, 5, 7 }, new[] { G.RowCnt, G.ColCnt, G.savedSizeIdx });
            // A size with no item, such as "7", leaves all three values as they were.
            Call(form, "SetSize", "7");
            Assert.Equal(new[] { 4, 5, 7 }, new[] { G.RowCnt, G.ColCnt, G.savedSizeIdx });
            Call(form, "SetSize", "2x");
            var screen = Screen.PrimaryScreen.Bounds;
            // For "2x" the grid counts whole cells of the primary screen, for example 1080 / 182 =
            // 5 rows and 1920 / 222 = 8 columns on a 1920x1080 screen.
            Assert.Equal(new[] { screen.Height / 182, screen.Width / 222, 8 }, new[] { G.RowCnt, G.ColCnt, G.savedSizeIdx });
        }
    }

    /// <summary>
    /// The test host's command line names no Subject, so the show has nothing and asks for an album.
    /// </summary>
    [Fact]
    public void ClosingTheChangeAlbumDialogWithNothingToShowEndsTheShow()
    {
        Exception error = null;
        // Records exceptions routed to Application.ThreadException so the test can assert there
        // were none.
        System.Threading.ThreadExceptionEventHandler record = (s, e) => error = e.Exception;
        Application.ThreadException += record;
        var closer = new Timer { Interval = 500 };
        closer.Tick += (s, e) => Application.OpenForms.OfType<frmOpenFolder>().ToList().ForEach(f => f.Close());
        closer.Start();
        try
        {
            var form = new frmMyPhotoMovie(new cGlobal());
            form.Show();
            Album.Pump(2500);
            Assert.Null(error);
            Assert.True(form.IsDisposed);
        }
        finally
        {
            // Removes the timer and the handler even when an assertion fails, so neither acts
            // during later tests.
            closer.Dispose();
            Application.ThreadException -= record;
        }
    }

    [Fact]
    public void SpeedsPickTheItemOfTheSameDurationAndSetThePageTimer()
    {
        using (var form = new frmMyPhotoMovie(new cGlobal()))
        {
            var speed = Member<ComboBox>(form, "cobSpeed");
            var timer2 = Member<Timer>(form, "timer2");
            Call(form, "SetSpeed", 3000);
            Assert.Equal("3 Sec", speed.Text);
            Assert.Equal(3000, timer2.Interval);
            // 50 ms selects item 0 and sets timer2 to 100 ms, not 50; 1234 ms, which no item
            // shows, also selects item 0.
            Call(form, "SetSpeed", 50);
            Assert.Equal(0, speed.SelectedIndex);
            Assert.Equal(100, timer2.Interval);
            Call(form, "SetSpeed", 1234);
            Assert.Equal(0, speed.SelectedIndex);
        }
    }
}
