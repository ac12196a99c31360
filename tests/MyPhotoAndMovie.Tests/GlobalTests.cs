/*
 * Tests of cGlobal's file and folder lists, name and colour helpers, error log and settings, each
 * on fresh temp folders from Album. Tree builds one layout, a root with two pictures, an empty jpg
 * and a text file, plus a subfolder with a video and a picture. That single layout checks media
 * filtering, grouping by folder and each sort order. Global points PhotoDir2 at a folder ending in
 * a separator. Tests that touch the error log run inside their own working directory, and the
 * settings test reads the files Mono writes for the registry under the home folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// cGlobal's file lists, small rules and settings.
/// </summary>
public class GlobalTests
{
    static string Tree(out string sub)
    {
        // Expected media are b.jpg and a.png in root and a.jpeg and c.mp4 in sub; empty.jpg (0
        // bytes) and notes.txt must never be listed.
        string root = Album.NewFolder();
        sub = Path.Combine(root, "sub");
        Album.Picture(root, "b.jpg", Color.Red);
        Album.Picture(root, "a.png", Color.Red);
        Album.File(root, "empty.jpg", 0);
        Album.File(root, "notes.txt", 5);
        Album.File(sub, "c.mp4", 5);
        Album.Picture(sub, "a.jpeg", Color.Red);
        return root;
    }

    static cGlobal Global(string root)
    {
        // PhotoDir2 carries a trailing separator, the form the dialog tests expect after Choose.
        return new cGlobal { PhotoDir2 = root + Path.DirectorySeparatorChar };
    }

    [Fact]
    public void SortedFilesAreGroupedByFolderThenNameAndHoldOnlyMediaThatIsNotEmpty()
    {
        string sub;
        string root = Tree(out sub);
        cGlobal G = Global(root);
        G.strOrderBy = "FileName";
        // true includes subfolders: root's files come before sub's, each group sorted by name.
        G.get_SortedFiles(true);
        // Only the first TotalPhotoCnt entries are compared, the part the count declares filled.
        Assert.Equal(new[] { Path.Combine(root, "a.png"), Path.Combine(root, "b.jpg"), Path.Combine(sub, "a.jpeg"), Path.Combine(sub, "c.mp4") },
            G.PhotoFiles.Take(G.TotalPhotoCnt));
        Assert.Equal(3, G.TotalPhotoCnt2);
        Assert.Equal(0, G.PhotoCnt);

        // false reads the root folder alone, so sub's two files drop out.
        G.get_SortedFiles(false);
        Assert.Equal(new[] { Path.Combine(root, "a.png"), Path.Combine(root, "b.jpg") }, G.PhotoFiles.Take(G.TotalPhotoCnt));

        // A folder that cannot be read leaves no list, counted empty, and a log line.
        Album.Unreadable(Path.Combine(sub, "locked"));
        Album.InFolder(Album.NewFolder(), () =>
        {
            Album.AsUser(() => G.get_SortedFiles(true));
            Assert.Null(G.PhotoFiles);
            Assert.Equal(new[] { 0, 0, 0 }, new[] { G.TotalPhotoCnt, G.TotalPhotoCnt2, G.PhotoCnt });
            // The log line begins with the method name and the album folder, e.g. "Unexpected
            // Error : get_SortedFiles - /tmp/mpm-…/".
            Assert.StartsWith("Unexpected Error : get_SortedFiles - " + G.PhotoDir2, File.ReadAllText("Error_Found.log"));
        });
    }

    [Fact]
    public void CreateTimeTheDefaultCreateDateAndRandomSortByWriteTimeInsideEachFolder()
    {
        string sub;
        string root = Tree(out sub);
        // Write times order files only inside a folder: b.jpg (2020) comes before a.png (2021),
        // and sub's files still follow root's although c.mp4 (2019) is older than both.
        File.SetLastWriteTime(Path.Combine(root, "a.png"), new DateTime(2021, 1, 1));
        File.SetLastWriteTime(Path.Combine(root, "b.jpg"), new DateTime(2020, 1, 1));
        File.SetLastWriteTime(Path.Combine(sub, "c.mp4"), new DateTime(2019, 1, 1));
        cGlobal G = Global(root);
        // CreateTime, CreateDate and Random all give this same order here.
        foreach (string order in new[] { "CreateTime", "CreateDate", "Random" })
        {
            G.strOrderBy = order;
            G.get_SortedFiles(true);
            Assert.Equal(new[] { "b.jpg", "a.png", "c.mp4", "a.jpeg" }, G.PhotoFiles.Take(G.TotalPhotoCnt).Select(Path.GetFileName));
        }
    }

    [Fact]
    public void TheStartFolderPicksTheFirstFileAndTheBookmarkWinsOverIt()
    {
        string sub;
        cGlobal G = Global(Tree(out sub));
        G.strOrderBy = "FileName";
        // Sorted by name, index 2 is sub's first file a.jpeg, so the start folder puts PhotoCnt at
        // 2.
        G.PhotoStartupDir = sub + Path.DirectorySeparatorChar;
        G.get_SortedFiles(true);
        Assert.Equal(2, G.PhotoCnt);

        // LastDisplayFullName holds only a file name; it matches root's b.jpg at index 1 and takes
        // precedence over the start folder.
        G.LastDisplayFullName = "b.jpg";
        G.get_SortedFiles(true);
        Assert.Equal(1, G.PhotoCnt);
    }

    [Fact]
    public void SortedFiles2OrdersAllFoldersByWriteTime()
    {
        string sub;
        string root = Tree(out sub);
        // Unlike get_SortedFiles, folders are mixed: b.jpg (2019), a.jpeg (2020), a.png (2021),
        // c.mp4 (2022).
        File.SetLastWriteTime(Path.Combine(root, "a.png"), new DateTime(2021, 1, 1));
        File.SetLastWriteTime(Path.Combine(root, "b.jpg"), new DateTime(2019, 1, 1));
        File.SetLastWriteTime(Path.Combine(sub, "a.jpeg"), new DateTime(2020, 1, 1));
        File.SetLastWriteTime(Path.Combine(sub, "c.mp4"), new DateTime(2022, 1, 1));
        cGlobal G = Global(root);
        G.get_SortedFiles2(true);
        Assert.Equal(new[] { "b.jpg", "a.jpeg", "a.png", "c.mp4" }, G.PhotoFiles.Take(G.TotalPhotoCnt).Select(Path.GetFileName));
    }

    [Fact]
    public void FilesListReadsOneFolderByCreateDateOrNameAndAnyOtherOrderLeavesTheList()
    {
        string sub;
        string root = Tree(out sub);
        cGlobal G = Global(root);
        // With strOrderBy left at its default, only which files are listed is checked, compared
        // sorted, and that PhotoCnt lands on the bookmark b.jpg.
        G.LastDisplayFullName = "b.jpg";
        G.Get_FilesList(root);
        Assert.Equal(new[] { "a.png", "b.jpg" }, G.PhotoFiles.Take(G.TotalPhotoCnt).Select(Path.GetFileName).OrderBy(n => n));
        Assert.EndsWith("b.jpg", G.PhotoFiles[G.PhotoCnt]);

        G.strOrderBy = "FileName";
        G.LastDisplayFullName = "";
        // FileName gives a.png then b.jpg; with the bookmark cleared, PhotoCnt stays 0.
        G.Get_FilesList(root);
        Assert.Equal(new[] { "a.png", "b.jpg" }, G.PhotoFiles.Take(G.TotalPhotoCnt).Select(Path.GetFileName));
        Assert.Equal(0, G.PhotoCnt);

        // Under Random, Get_FilesList leaves the very same array object, not merely an equal one,
        // so sub is never read.
        string[] before = G.PhotoFiles;
        G.strOrderBy = "Random";
        G.Get_FilesList(sub);
        Assert.Same(before, G.PhotoFiles);
    }

    [Fact]
    public void FoldersStartWithTheRootAndPointAtTheStartFolder()
    {
        string root = Album.NewFolder();
        Directory.CreateDirectory(Path.Combine(root, "x"));
        Directory.CreateDirectory(Path.Combine(root, "y"));
        cGlobal G = Global(root);
        G.PhotoStartupDir = Path.Combine(root, "y") + Path.DirectorySeparatorChar;
        // PhotoDirs lists the root first and then its subfolders: 3 entries for root, x and y.
        G.Get_Folders(G.PhotoDir2);
        Assert.Equal(3, G.TotalDirCnt);
        Assert.Equal(G.PhotoDir2, G.PhotoDirs[0]);
        // Subfolder entries have no trailing separator, while entry 0 keeps PhotoDir2's.
        Assert.Equal(Path.Combine(root, "y"), G.PhotoDirs[G.DirCnt]);

        // Without subfolders only the root is listed, and DirCnt falls back to 0.
        G.fAllSubFolders = false;
        G.Get_Folders(G.PhotoDir2);
        Assert.Equal(1, G.TotalDirCnt);
        Assert.Equal(0, G.DirCnt);
    }

    [Fact]
    public void MediaAndAudioAreFoundAnywhereBelowAFolder()
    {
        string root = Album.NewFolder();
        // The search must reach two levels down to find clip.vob; song.flac counts as audio but
        // not as media.
        Album.File(Path.Combine(root, "deep", "er"), "clip.vob", 1);
        Album.File(Path.Combine(root, "music"), "song.flac", 1);
        Album.File(Path.Combine(root, "other"), "notes.txt", 1);
        var G = new cGlobal();
        Assert.True(G.MediaFileExist(root));
        Assert.False(G.MediaFileExist(Path.Combine(root, "music")));
        Assert.True(G.AudioFileExist(root));
        Assert.False(G.AudioFileExist(Path.Combine(root, "other")));
        // A missing folder gives false rather than an exception.
        Assert.False(G.AudioFileExist(Path.Combine(root, "missing")));
    }

    [Fact]
    public void SongsAreTheMp3ThenWmaThenMidFilesOfTheSongFolder()
    {
        string dir = Album.NewFolder();
        // d.wav is left out; the list takes the kinds in turn: both mp3 files, then wma, then mid.
        foreach (string name in new[] { "a.mid", "b.wma", "c.mp3", "d.wav", "e.mp3" })
            Album.File(dir, name, 1);
        var G = new cGlobal { SongDir = dir };
        G.LoadSongs();
        Assert.Equal(new[] { "a.mid", "b.wma", "c.mp3", "e.mp3" }, G.SongFiles.Cast<string>().Select(Path.GetFileName).OrderBy(n => n));
        Assert.Equal(new[] { ".mp3", ".mp3", ".wma", ".mid" }, G.SongFiles.Cast<string>().Select(Path.GetExtension));

        // A missing song folder leaves an empty list rather than null, since Assert.Empty rejects
        // null.
        G.SongDir = Path.Combine(dir, "missing");
        G.LoadSongs();
        Assert.Empty(G.SongFiles);
    }

    [Fact]
    public void NameRulesTakeExtensionsAndEndings()
    {
        var G = new cGlobal();
        // retFileExt returns the upper-cased text after the last dot, and "" when there is no dot.
        Assert.Equal("JPG", G.retFileExt("a.b.jpg"));
        Assert.Equal("", G.retFileExt("noext"));
        // Right2 returns the last n characters, or the whole string when n exceeds its length.
        Assert.Equal(".jpg", G.Right2("photo.jpg", 4));
        Assert.Equal("a.gif", G.Right2("a.gif", 9));
        Assert.True(G.PicFormat("x.JPEG"));
        Assert.True(G.PicFormat("x.tif"));
        Assert.False(G.PicFormat("x.mp4"));
        Assert.True(G.VideoFormat("x.Mp4"));
        // Mp4 matches regardless of case, while 3gp does not count as video.
        Assert.False(G.VideoFormat("x.3gp"));
    }

    [Fact]
    public void LongToRgbTakesRedFromTheLowByte()
    {
        byte r = 0, g = 0, b = 0;
        // 197121 = 3×65536 + 2×256 + 1, so r=1, g=2 and b=3.
        new cGlobal().LongToRGB(197121, ref r, ref g, ref b);
        Assert.Equal(new byte[] { 1, 2, 3 }, new[] { r, g, b });
    }

    [Fact]
    public void TheErrorLogSkipsOnlyARepeatOfTheLastMessage()
    {
        Album.InFolder(Album.NewFolder(), () =>
        {
            var G = new cGlobal();
            // The second A repeats the line before it and is dropped; the last A follows B and is
            // written.
            foreach (string msg in new[] { "A", "A", "B", "A" })
                G.WriteErrorLog(msg);
            Assert.Equal(new[] { "A", "B", "A" }, File.ReadAllLines("Error_Found.log"));
        });
    }

    [Fact]
    public void SettingsAreWrittenOutAtOnceAndReadBack()
    {
        var G = new cGlobal();
        string key = "Test" + Guid.NewGuid().ToString("N");
        string value = "";
        // A name that was never saved yields "" here.
        G.GetRegistry(key, "Missing", ref value);
        Assert.Equal("", value);

        // The two save methods write under two different software keys of Mono's file registry.
        G.SaveToRegistry(key, "Speed", "3000");
        G.SaveToRegistry2(key, "StartupName", "a.jpg");
        // Mono keeps CurrentUser values as values.xml files in lower-case key folders under
        // .mono/registry in the home folder; reading them right after saving shows the write is
        // not deferred.
        string registry = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono/registry/CurrentUser/software");
        Assert.Contains("3000", File.ReadAllText(Path.Combine(registry, "brinolio photo movie album v8.5", key.ToLower(), "values.xml")));
        Assert.Contains("a.jpg", File.ReadAllText(Path.Combine(registry, "vb and vba program settings/brinolio photo movie album v8.5", key.ToLower(), "values.xml")));

        G.GetRegistry(key, "Speed", ref value);
        Assert.Equal("3000", value);
        G.GetRegistry2(key, "StartupName", ref value);
        Assert.Equal("a.jpg", value);
    }
}
