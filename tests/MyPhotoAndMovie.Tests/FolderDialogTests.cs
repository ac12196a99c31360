/*
 * Tests of the Change Album dialog drive cFileExplorer and frmOpenFolder on the test thread,
 * reaching their private controls and click handlers by reflection instead of clicks. Member reads
 * a private field and Call invokes a private handler by name. OpenDialog shows a dialog and pumps
 * messages before its tree is read. Choose writes the folder path field and checks option buttons
 * before pressing Choose, while a timer closes any modal box. Each test builds picture folders
 * through Album; the tree tests also write into the home and pictures folders.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyPhotoAndMovie;
using Xunit;

/// <summary>
/// The Change Album dialog: cFileExplorer's tree and frmOpenFolder's Choose.
/// </summary>
public class FolderDialogTests : IDisposable
{
    /// <summary>
    /// The separator serves as the tree's PathSeparator and as the trailing separator expected on
    /// chosen folders, e.g. trip + "/" on Linux.
    /// </summary>
    static readonly char Sep = Path.DirectorySeparatorChar;

    /// <summary>
    /// A disposed dialog's window leaves the shared screen only when this thread's loop runs.
    /// </summary>
    public void Dispose()
    {
        // At 20 ms per step, 100 ms gives about five DoEvents passes.
        Album.Pump(100);
    }

    /// <summary>
    /// GetField returns null for an unknown name, so a renamed control fails here with a
    /// NullReferenceException rather than at an assertion.
    /// </summary>
    static object Member(object form, string name)
    {
        return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void Call(object form, string name)
    {
        // Handlers take (sender, e); a null sender is passed, so a handler that read its sender
        // would fail here.
        form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    static TreeNode Child(TreeNode node, string text)
    {
        // First throws InvalidOperationException when no child has this text, so a folder that was
        // not listed fails the test at the lookup.
        return node.Nodes.Cast<TreeNode>().First(n => n.Text == text);
    }

    [Fact]
    public void TheTreeHoldsTheSpecialFoldersAndTheDrivesEachReadyToExpand()
    {
        var tv = new TreeView();
        // CreateTree fills the given TreeView and returns whether it succeeded.
        Assert.True(new cFileExplorer(new cGlobal()).CreateTree(tv));
        var roots = tv.Nodes.Cast<TreeNode>().ToList();
        // The three special folders come first in this order; "/" must be among the drive nodes
        // that follow, tagged with a DirectoryInfo.
        Assert.Equal(new[] { "Desktop", "Documents", "MyPictures" }, roots.Take(3).Select(n => n.Text));
        Assert.Contains(roots, n => n.Text == "/" && n.Tag is DirectoryInfo);
        // Each root holds one placeholder child with empty text, so it shows an expand sign before
        // its folder has been read.
        Assert.All(roots, n => Assert.Equal("", n.Nodes[0].Text));
    }

    [Fact]
    public void AFolderListsSubfoldersThatHoldMediaAndItsMediaFilesAndOpensThePathToTheStart()
    {
        // with-media holds a picture, no-media only text, and parent holds media only one level
        // down; locked cannot be read, and the root itself has a text file and a video.
        string root = Album.NewFolder();
        Album.Picture(Path.Combine(root, "with-media"), "a.jpg", Color.Red);
        Album.File(Path.Combine(root, "no-media"), "notes.txt", 1);
        Album.Picture(Path.Combine(root, "parent", "child"), "b.png", Color.Red);
        Album.File(root, "x.txt", 1);
        Album.File(root, "y.mp4", 1);
        Album.Unreadable(Path.Combine(root, "locked"));
        // The start folder is two levels down, so the path toward it opens parent first and
        // selects child one listing later.
        var G = new cGlobal { PhotoStartupDir = Path.Combine(root, "parent", "child") + Sep };
        var tv = new TreeView { PathSeparator = Sep.ToString() };
        var fe = new cFileExplorer(G) { tv = tv };
        // A root node made by hand, tagged with its path and given the same empty placeholder
        // child that CreateTree's nodes have.
        var top = new TreeNode("top") { Tag = root };
        top.Nodes.Add("");
        tv.Nodes.Add(top);

        // Without root's read rights the locked folder really fails to open, and the listing has
        // to go on past it.
        Album.AsUser(() => fe.EnumerateDirectory(top));
        // Kept: subfolders holding media at any depth (parent through child) and media files;
        // no-media, locked, x.txt and the placeholder are gone.
        Assert.Equal(new[] { "parent", "with-media", "y.mp4" }, top.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
        Assert.Equal("file", Child(top, "y.mp4").Tag);
        TreeNode parent = Child(top, "parent");
        // parent lies on the way to the start folder, so it is expanded at once, but nothing is
        // selected until the start folder itself is listed.
        Assert.True(parent.IsExpanded);
        Assert.Null(tv.SelectedNode);

        // Listing parent reaches child, whose path equals the start folder without its trailing
        // separator, so child becomes the selection.
        fe.EnumerateDirectory(parent);
        Assert.Same(Child(parent, "child"), tv.SelectedNode);
        Assert.Equal(Path.Combine(root, "parent", "child"), tv.SelectedNode.Tag);
    }

    static frmOpenFolder OpenDialog(cGlobal G, out TreeView tv)
    {
        // Shown non-modally so the test keeps control; the pump lets the messages from showing be
        // handled before the tree is read.
        var dialog = new frmOpenFolder(G);
        dialog.Show();
        Album.Pump(300);
        tv = (TreeView)Member(dialog, "trwFileExplorer");
        return dialog;
    }

    [Fact]
    public void TheRootAndDocumentsNodesExpandToTheirFolders()
    {
        // On Mono, Personal is the home folder; a photo under Pictures gives Documents a media
        // subfolder to list.
        string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        Album.Picture(Path.Combine(home, "Pictures", "trip"), "r1.jpg", Color.Red);
        TreeView tv;
        using (OpenDialog(new cGlobal { PhotoDir2 = home + Sep }, out tv))
        {
            TreeNode drive = tv.Nodes.Cast<TreeNode>().First(n => n.Text == "/");
            // tmp qualifies as a media folder because Album's test folders under it hold pictures.
            drive.Expand();
            Assert.Contains(drive.Nodes.Cast<TreeNode>(), n => n.Text == "tmp");
            TreeNode documents = tv.Nodes.Cast<TreeNode>().First(n => n.Text == "Documents");
            documents.Expand();
            // The Documents node's tag is the home path without a trailing separator.
            Assert.Equal(home, documents.Tag);
            Assert.Contains(documents.Nodes.Cast<TreeNode>(), n => n.Text == "Pictures");
        }
    }

    [Fact]
    public void AFileUnderMyPicturesShowsInThePreviewAndChooseStartsAtIt()
    {
        // A GUID in the name keeps folders from earlier runs from matching Child.
        string trip = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "trip" + Guid.NewGuid().ToString("N"));
        Album.Picture(trip, "r1.jpg", Color.Red);
        Album.Picture(trip, "r2.jpg", Color.Green);
        var G = new cGlobal();
        TreeView tv;
        var dialog = OpenDialog(G, out tv);
        TreeNode pictures = tv.Nodes.Cast<TreeNode>().First(n => n.Text == "MyPictures");
        pictures.Expand();
        TreeNode folder = Child(pictures, Path.GetFileName(trip));
        folder.Expand();
        tv.SelectedNode = Child(folder, "r2.jpg");
        var preview = (PictureBox)Member(dialog, "pic1");
        Assert.True(preview.Visible);
        // Pixel (1,1) being green shows that r2.jpg, not r1.jpg, was loaded.
        Assert.Equal(Color.Green.ToArgb(), ((Bitmap)preview.Image).GetPixel(1, 1).ToArgb());

        // Choose makes the file's folder the album, puts PhotoCnt on the selected file and
        // disposes the dialog.
        Call(dialog, "btnChoose_Click");
        Assert.Equal(trip + Sep, G.PhotoDir2);
        Assert.Equal(Path.Combine(trip, "r2.jpg"), G.PhotoFiles[G.PhotoCnt]);
        Assert.True(dialog.IsDisposed);
    }

    /// <summary>
    /// Presses Choose for a folder with the given options checked; message boxes are closed.
    /// </summary>
    static void Choose(cGlobal G, string folder, params string[] options)
    {
        var dialog = new frmOpenFolder(G);
        // The dialog is never shown; tPath is written directly in place of a tree selection.
        dialog.GetType().GetField("tPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, folder);
        foreach (string option in options)
            ((RadioButton)Member(dialog, option)).Checked = true;
        // A modal message box from Choose would block this thread; the timer ticks inside that
        // box's loop and closes every modal form after 300 ms.
        var closer = new Timer { Interval = 300 };
        closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
        closer.Start();
        Call(dialog, "btnChoose_Click");
        // Disposing the timer stops it from closing forms in later tests.
        closer.Dispose();
        dialog.Dispose();
    }

    static cGlobal AlbumOn(string root, out string trip)
    {
        // The album starts on Other, whose only file is c.jpg, so a refused choice can be told
        // from an accepted one.
        trip = Path.Combine(root, "Trip");
        Album.Picture(trip, "a.jpg", Color.Red);
        Album.Picture(trip, "b.jpg", Color.Red);
        Album.Picture(Path.Combine(root, "Other"), "c.jpg", Color.Red);
        var G = new cGlobal { PhotoDir2 = Path.Combine(root, "Other") + Sep, fAllSubFolders = false };
        G.get_SortedFiles(false);
        return G;
    }

    [Fact]
    public void ChooseKeepsThePreviousAlbumForAFolderWithoutMediaOrWithoutFiles()
    {
        string root = Album.NewFolder(), trip;
        cGlobal G = AlbumOn(root, out trip);
        string before = G.PhotoDir2;
        // Notes holds no media; Empty holds only a zero-byte a.jpg, which the file lists drop as
        // empty.
        Album.File(Path.Combine(root, "Notes"), "notes.txt", 1);
        Album.File(Path.Combine(root, "Empty"), "a.jpg", 0);

        foreach (string folder in new[] { "Notes", "Empty" })
        {
            Choose(G, Path.Combine(root, folder));
            Assert.Equal(before, G.PhotoDir2);
            Assert.Equal(Path.Combine(before, "c.jpg"), G.PhotoFiles[0]);
        }
    }

    [Fact]
    public void ChooseSetsTheOrderAndOpensTheFolderOrItsParentFromIt()
    {
        string root = Album.NewFolder(), trip;
        cGlobal G = AlbumOn(root, out trip);
        // Each tuple gives the option button, the strOrderBy it should store and whether
        // fRandomize is set; only Random sets it.
        var orders = new[] { Tuple.Create("rdCreateTime", "CreateTime", false), Tuple.Create("rdFileName", "FileName", false), Tuple.Create("rdRandom", "Random", true) };
        foreach (var order in orders)
        {
            Choose(G, trip, order.Item1);
            Assert.Equal(order.Item2, G.strOrderBy);
            Assert.Equal(order.Item3, G.fRandomize);
            // Without rStartFromFolder the chosen folder is the album itself, with no start folder
            // and subfolders included.
            Assert.Equal(trip + Sep, G.PhotoDir2);
            Assert.Equal("", G.PhotoStartupDir);
            Assert.True(G.fAllSubFolders);
        }

        // With rStartFromFolder the album becomes Trip's parent and Trip the start folder, so
        // PhotoCnt lands on a.jpg, Trip's first file by name.
        Choose(G, trip, "rdFileName", "rStartFromFolder");
        Assert.Equal(root + Sep, G.PhotoDir2);
        Assert.Equal(trip + Sep, G.PhotoStartupDir);
        Assert.Equal(Path.Combine(trip, "a.jpg"), G.PhotoFiles[G.PhotoCnt]);
    }
}
