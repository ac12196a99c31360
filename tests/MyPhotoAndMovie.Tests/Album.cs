using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

// The program's settings, its error log (in the working directory) and the screen are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Folders of solid-colour pictures for the tests, and what the screen shows.
/// </summary>
static class Album
{
    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "mpm-" + Guid.NewGuid().ToString("N").Substring(0, 10));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// PNG bytes whatever the name, so the colours stay exact; the program reads the content.
    /// </summary>
    public static string Picture(string dir, string name, Color color, int width = 64, int height = 48)
    {
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, name);
        using (var bmp = new Bitmap(width, height))
        {
            using (var g = Graphics.FromImage(bmp))
                g.Clear(color);
            bmp.Save(path, ImageFormat.Png);
        }
        return path;
    }

    public static string File(string dir, string name, int bytes)
    {
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, name);
        System.IO.File.WriteAllBytes(path, new byte[bytes]);
        return path;
    }

    /// <summary>
    /// The number of screen pixels of exactly this colour, on the whole screen or in an area of it.
    /// </summary>
    public static int OnScreen(Color color, Rectangle area = default(Rectangle))
    {
        Rectangle bounds = area.IsEmpty ? Screen.PrimaryScreen.Bounds : area;
        using (var bmp = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format32bppArgb))
        {
            using (var g = Graphics.FromImage(bmp))
                g.CopyFromScreen(bounds.X, bounds.Y, 0, 0, bounds.Size);
            BitmapData data = bmp.LockBits(new Rectangle(Point.Empty, bounds.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var pixels = new int[bounds.Width * bounds.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            bmp.UnlockBits(data);
            int rgb = color.ToArgb() & 0xFFFFFF;
            return pixels.Count(p => (p & 0xFFFFFF) == rgb);
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    struct CapHeader { public uint version; public int pid; }
    [StructLayout(LayoutKind.Sequential)]
    struct CapData { public uint effective, permitted, inheritable; }
    [DllImport("libc")] static extern int capget(ref CapHeader header, [In, Out] CapData[] data);
    [DllImport("libc")] static extern int capset(ref CapHeader header, CapData[] data);
    [DllImport("libc")] static extern int chmod(string path, uint mode);

    /// <summary>
    /// A folder that only root can read.
    /// </summary>
    public static string Unreadable(string dir)
    {
        Directory.CreateDirectory(dir);
        chmod(dir, 0);
        return dir;
    }

    /// <summary>
    /// Runs an action on this thread without root's right to read every folder, as a user's
    /// program meets an unreadable one; Linux keeps these rights for each thread.
    /// </summary>
    public static void AsUser(Action action)
    {
        var header = new CapHeader { version = 0x20080522 };
        var saved = new CapData[2];
        capget(ref header, saved);
        var user = (CapData[])saved.Clone();
        user[0].effective &= ~6u;   // CAP_DAC_OVERRIDE and CAP_DAC_READ_SEARCH
        capset(ref header, user);
        try
        {
            action();
        }
        finally
        {
            capset(ref header, saved);
        }
    }

    /// <summary>
    /// Runs an action with this folder as the working directory, where the error log goes.
    /// </summary>
    public static void InFolder(string dir, Action action)
    {
        string before = Environment.CurrentDirectory;
        Environment.CurrentDirectory = dir;
        try
        {
            action();
        }
        finally
        {
            Environment.CurrentDirectory = before;
        }
    }

    public static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
    {
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < milliseconds)
        {
            if (condition()) return true;
            Thread.Sleep(200);
        }
        return condition();
    }

    /// <summary>
    /// Runs the message loop of this thread for a while, as the program's own loop would.
    /// </summary>
    public static void Pump(int milliseconds)
    {
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }
}

/// <summary>
/// The built program started as a user starts it, in its own process with a home of its own (Mono
/// keeps the program's registry there), on the tests' display; keys come through xdotool.
/// </summary>
sealed class ProgramRun : IDisposable
{
    public readonly string Home = Album.NewFolder();
    private Process process;

    public void Start(string workDir, params string[] args)
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MyPhotoAndMovie.exe");
        var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
        {
            UseShellExecute = false,
            WorkingDirectory = workDir,
        };
        psi.EnvironmentVariables["HOME"] = Home;
        process = Process.Start(psi);
    }

    public void Key(string key)
    {
        using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", "key " + key) { UseShellExecute = false }))
            xdotool.WaitForExit();
        Thread.Sleep(1000);
    }

    /// <summary>
    /// Esc ends the program after it has saved where it stopped.
    /// </summary>
    public bool Escape()
    {
        Key("Escape");
        return process.WaitForExit(10000);
    }

    public bool HasExited { get { return process.HasExited; } }

    /// <summary>
    /// Where the largest shown window of this title is on the screen.
    /// </summary>
    public Rectangle Window(string title)
    {
        var psi = new ProcessStartInfo("xdotool", "search --onlyvisible --name " + title + " getwindowgeometry --shell %@") { UseShellExecute = false, RedirectStandardOutput = true };
        var found = new Rectangle();
        using (var xdotool = Process.Start(psi))
        {
            var v = new System.Collections.Generic.Dictionary<string, int>();
            foreach (string line in xdotool.StandardOutput.ReadToEnd().Split('\n').Where(l => l.Contains("=")))
            {
                string[] pair = line.Split('=');
                v[pair[0]] = int.Parse(pair[1]);
                if (pair[0] == "SCREEN" && v["WIDTH"] * v["HEIGHT"] > found.Width * found.Height)
                    found = new Rectangle(v["X"], v["Y"], v["WIDTH"], v["HEIGHT"]);
            }
            xdotool.WaitForExit();
        }
        return found;
    }

    /// <summary>
    /// A value the program saved with SaveToRegistry, read from Mono's registry files.
    /// </summary>
    public string Setting(string key, string name)
    {
        string file = Path.Combine(Home, ".mono/registry/CurrentUser/software/brinolio photo movie album v8.5", key.ToLower(), "values.xml");
        if (!System.IO.File.Exists(file)) return null;
        return XDocument.Load(file).Root.Elements("value").Where(v => (string)v.Attribute("name") == name).Select(v => v.Value).FirstOrDefault();
    }

    public void Dispose()
    {
        if (process != null && !process.HasExited)
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
