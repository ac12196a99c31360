using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// AutoClosingMessageBox, the box with no button that the slideshow shows while videos start.
/// </summary>
public class MessageBoxTests
{
    /// <summary>
    /// Runs an action on the newest open form after a while, inside the box's modal loop.
    /// </summary>
    static void After(int milliseconds, System.Action<Form> action)
    {
        var timer = new Timer { Interval = milliseconds };
        timer.Tick += (s, e) =>
        {
            timer.Dispose();
            action(Application.OpenForms.Cast<Form>().Last());
        };
        timer.Start();
    }

    [Fact]
    public void TheTextShowsInABoxCentredOnTheParent()
    {
        using (var parent = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(100, 100, 800, 600) })
        {
            parent.Show();
            Rectangle box = Rectangle.Empty, client = Rectangle.Empty, label = Rectangle.Empty;
            Size text = Size.Empty;
            After(300, f =>
            {
                box = f.Bounds;
                client = f.ClientRectangle;
                label = f.Controls[0].Bounds;
                text = TextRenderer.MeasureText("Hello", f.Controls[0].Font);
            });
            new AutoClosingMessageBox().Show(parent, "Hello", 800);
            Assert.Equal(new Point(parent.Left + (parent.Width - box.Width) / 2, parent.Top + (parent.Height - box.Height) / 2), box.Location);
            Assert.True(client.Contains(label) && label.Width >= text.Width && label.Height >= text.Height);
        }
    }

    [Fact]
    public void ABoxShownWhileAnotherIsOpenClosesByItself()
    {
        var inner = new Stopwatch();
        After(100, f =>
        {
            inner.Start();
            new AutoClosingMessageBox().Show(null, "", 1000);
            inner.Stop();
        });
        // Mono drops the outer box's close while the inner one is open: the newest box is closed
        // here every 3 s.
        var closer = new Timer { Interval = 3000 };
        closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Last().Close();
        closer.Start();
        new AutoClosingMessageBox().Show(null, "", 300);
        closer.Dispose();
        Assert.InRange(inner.ElapsedMilliseconds, 900, 2500);
    }
}
