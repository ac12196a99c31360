/*
 * Holds the shared state of a photo and video viewer that also lists audio files: the current
 * photo list and position, the folder list, the song list, display options and the sort order.
 * get_SortedFiles, get_SortedFiles2, Get_Folders and Get_FilesList read PhotoDir2 or a given
 * folder and keep non-empty files with a listed picture or video extension. They write PhotoFiles,
 * TotalPhotoCnt and PhotoCnt, or PhotoDirs, TotalDirCnt and DirCnt, so PhotoDir2, PhotoStartupDir,
 * LastDisplayFullName and strOrderBy should be set before they are called. LoadSongs fills
 * SongFiles from SongDir. Failures are appended to a log file, and string settings are read from
 * and saved to the current user's registry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Microsoft.Win32;

public class cGlobal
{
    /// <summary>
    /// Full paths of accepted media files in display order; only the first TotalPhotoCnt slots are
    /// filled, because the array is sized before files are filtered and the remaining slots stay
    /// null.
    /// </summary>
    public string[] PhotoFiles;
    /// <summary>
    /// Folder paths built by Get_Folders; only the first TotalDirCnt entries are set.
    /// </summary>
    public string[] PhotoDirs;
    public string SongDir;
    public string CurrentDir;
    public string PhotoDir2 = "";
    public string PhotoStartupDir = "";
    public string PhotoFirstDir = "";
    public string LastDisplayFullName = "";

    /// <summary>
    /// Evaluated once when the object is created, so a later change of working directory does not
    /// move it.
    /// </summary>
    public string MusicDir = Directory.GetCurrentDirectory() + "\\Music\\";
    private string RegeditName = "BrinoLio Photo Movie Album V8.5";

    public ArrayList SongFiles = new ArrayList();
    /// <summary>
    /// Index into PhotoFiles of the current item; -1 until a listing method sets it.
    /// </summary>
    public int PhotoCnt = -1;
    public int TotalPhotoCnt = 0;
    public int TotalDirCnt = 0;
    public int DirCnt = 0;
    public bool fRestart = false;
    public bool fPlaySong = false;
    public bool fSearchEnd = false;
    public int savedSizeIdx = 0;
    public int RowCnt = 1;
    public int ColCnt = 2;

    public int VAL_IMAGE_FIT_ORIG = 10;
    public int VAL_IMAGE_FIT_LOST = 11;

    public int FitOption = 10;
    public bool FitOptionFill = true;
    public bool fAllSubFolders = true;
    public bool fRandomize = false;
    public bool fChooseFolder = false;
    /// <summary>
    /// Read by the listing methods; Get_FilesList acts only on "CreateDate" and "FileName" and does
    /// nothing for any other value.
    /// </summary>
    public string strOrderBy = "CreateDate";
    public string OrigOrderBy = "CreateDate";

    public bool fTreeLoading = true;

    /// <summary>
    /// The last message WriteErrorLog wrote, used to skip an immediate repeat.
    /// </summary>
    private string saveMsg = "";

    string[] Audiofilters = new string[] { "*.mp3", "*.wav", "*.m4a", "*.wma", "*.mid", "*.aac", "*.aiff", "*.flac" };

    /// <summary>
    /// Searches only the top level of SongDir, one pattern at a time, so results are grouped by
    /// pattern in array order (all .mp3 files before any .wav). The list is cleared first, so a
    /// missing folder leaves it empty rather than stale.
    /// </summary>
    public void LoadSongs()
    {
        SongFiles.Clear();

        if (Directory.Exists(SongDir))
        {
            foreach (var filter in Audiofilters)
            {
                SongFiles.AddRange(Directory.GetFiles(SongDir, filter));
            }
        }
    }

    /// <summary>
    /// Searches the whole tree below tPath for each pattern in turn and returns true as soon as one
    /// pattern finds a file, so later patterns are not scanned; a missing folder gives false.
    /// </summary>
    public bool MediaFileExist(string tPath) {

      ArrayList SongFiles2 = new ArrayList();
      string[] filters2 = new string[] { "*.jpg", "*.bmp", "*.gif", "*.png", "*.tif",
                                        "*.mov", "*.wmv", "*.avi", "*.mpg", "*.mp4",
                                        "*.3gp", "*.vob"
      };
      if (Directory.Exists(tPath))
      {
          foreach (var filter in filters2)
          {
              SongFiles2.AddRange(Directory.GetFiles(tPath, filter, SearchOption.AllDirectories));
              if (SongFiles2.Count > 0)  return true ;
          }
      }
      return false;

    }

    /// <summary>
    /// Same early-exit search as MediaFileExist, using the audio patterns.
    /// </summary>
    public bool AudioFileExist(string tPath)
    {

        ArrayList SongFiles2 = new ArrayList();
        if (Directory.Exists(tPath))
        {
            foreach (var filter in Audiofilters)
            {
                SongFiles2.AddRange(Directory.GetFiles(tPath, filter, SearchOption.AllDirectories));
                if (SongFiles2.Count > 0) return true;
            }
        }
        return false;

    }


    /// <summary>
    /// Rebuilds PhotoFiles from PhotoDir2, including the subtree when fAllDirectories is true, then
    /// places PhotoCnt on the last displayed file or the startup folder.
    /// </summary>
    public void get_SortedFiles(bool fAllDirectories)
    {
        int OutputLength = 0;
        int DefaultIDx = -1;
        int LastIdx = -1;
        string FileExt = "";
        IOrderedEnumerable<FileInfo> sorted=null;

        // A missing folder returns at once and leaves the earlier list and counters as they were.
        if (!Directory.Exists(PhotoDir2)) return;

        if (PhotoFiles != null)
            if (PhotoFiles.Count() > 0)
            {
                PhotoFiles.Initialize();  // clear all data
                PhotoFiles = null;
            }
        try
        {
            if (fAllDirectories)
            {
                // The second OrderBy becomes the primary key, and because LINQ sorting is stable
                // the first key breaks ties, so files are grouped by folder and ordered by
                // creation time or name inside each folder. "CreateTime", the default "CreateDate"
                // (as in Get_FilesList) and "Random" sort by time; any other value sorts by name.
                if (strOrderBy == "CreateTime" || strOrderBy == "CreateDate" || strOrderBy == "Random") 
                    sorted =  Directory.GetFiles(PhotoDir2, "*.*", SearchOption.AllDirectories)
                        .Select(fn => new FileInfo(fn)).OrderBy(f => f.CreationTime).OrderBy(f => f.DirectoryName);
                else    // FileName case

                    sorted = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.AllDirectories)
                    .Select(fn => new FileInfo(fn)).OrderBy(f => f.Name).OrderBy(f => f.DirectoryName);
            }
            else
            {

                if (strOrderBy == "CreateTime" || strOrderBy == "CreateDate" || strOrderBy == "Random") 
                    sorted = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.TopDirectoryOnly).Select(fn => new FileInfo(fn)).OrderBy(f => f.CreationTime);
                else    // FileName
                    sorted = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.TopDirectoryOnly).Select(fn => new FileInfo(fn)).OrderBy(f => f.Name);

            }

            // Sized to every file found, including those the filter below rejects.
            PhotoFiles = new string[sorted.Count()];

            foreach (FileInfo fi in sorted)
            {
                if (fi.FullName != null)
                {
                    FileExt = fi.Extension.ToUpper();
                    // Zero-length files are skipped, and upper-casing the extension makes the
                    // match case-insensitive.
                    if (fi.Length > 0)
                    {
                        if (FileExt == ".JPG" || FileExt == ".BMP" || FileExt == ".GIF" || FileExt == ".PNG" || FileExt == ".TIF" ||
                            FileExt == ".MOV" || FileExt == ".WMV" || FileExt == ".AVI" || FileExt == ".MPG" || FileExt == ".MP4" ||
                            FileExt == ".3GP" || FileExt == ".VOB")
                        {
                            PhotoFiles[OutputLength] = fi.FullName;
                            // Only in the subtree case, the first kept file whose path contains
                            // PhotoStartupDir marks the start position.
                            if (fAllDirectories && DefaultIDx == -1)
                                if (fi.FullName.IndexOf(PhotoStartupDir) >= 0)
                                    DefaultIDx = OutputLength;

                            // The first kept file whose path contains LastDisplayFullName is
                            // remembered; an empty name disables this.
                            if (LastIdx == -1 && LastDisplayFullName != "")
                                if (fi.FullName.IndexOf(LastDisplayFullName) >= 0) LastIdx = OutputLength;

                            OutputLength++;
                        }
                    }
                }

            }
            TotalPhotoCnt = OutputLength;

            // A remembered last file wins over the startup folder: startup at 3 and last file at 7
            // gives PhotoCnt 7; with neither found PhotoCnt is 0.
            PhotoCnt = (DefaultIDx == -1) ? 0 : DefaultIDx;
            if (LastIdx >= 0) PhotoCnt = LastIdx;
        }
        // A failure leaves no list, counted empty, and is logged.
        catch (System.Exception e) { PhotoFiles = null; TotalPhotoCnt = PhotoCnt = 0; WriteErrorLog("Unexpected Error : get_SortedFiles - " + PhotoDir2 + ". " + e.Message); }
    }

    /// <summary>
    /// Works like get_SortedFiles but always orders by last write time and ignores strOrderBy.
    /// </summary>
    public void get_SortedFiles2 (bool fAllDirectories)
    {
        int OutputLength = 0;
        int DefaultIDx = -1;
        int LastIdx = -1;
        string FileExt = "";
        IOrderedEnumerable<FileInfo> sorted = null;

        if (!Directory.Exists(PhotoDir2)) return;

        if (PhotoFiles != null)
            if (PhotoFiles.Count() > 0)
            {
                PhotoFiles.Initialize();  // clear all data
                PhotoFiles = null;
            }
        try
        {
            // The last OrderBy is the primary key, so files are ordered by last write time across
            // all folders; the stable sort keeps folder-name order only among files with equal
            // times.
            if (fAllDirectories) sorted = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.AllDirectories)
                .Select(fn => new FileInfo(fn)).OrderBy(f => f.DirectoryName).OrderBy(f => f.LastWriteTime);
            else sorted = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.TopDirectoryOnly).Select(fn => new FileInfo(fn)).OrderBy(f => f.LastWriteTime);


            PhotoFiles = new string[sorted.Count()];

            foreach (FileInfo fi in sorted)
            {
                if (fi.FullName != null)
                {
                    FileExt = fi.Extension.ToUpper();
                    if (fi.Length > 0)
                    {
                        if (FileExt == ".JPG" || FileExt == ".BMP" || FileExt == ".GIF" || FileExt == ".PNG" || FileExt == ".TIF" ||
                            FileExt == ".MOV" || FileExt == ".WMV" || FileExt == ".AVI" || FileExt == ".MPG" || FileExt == ".MP4" ||
                            FileExt == ".3GP" || FileExt == ".VOB")
                        {
                            PhotoFiles[OutputLength] = fi.FullName;
                            if (fAllDirectories && DefaultIDx == -1)
                                if (fi.FullName.IndexOf(PhotoStartupDir) >= 0)
                                    DefaultIDx = OutputLength;

                            if (LastIdx == -1 && LastDisplayFullName != "")
                                if (fi.FullName.IndexOf(LastDisplayFullName) >= 0) LastIdx = OutputLength;

                            OutputLength++;
                        }
                    }
                }

            }
            TotalPhotoCnt = OutputLength;

            PhotoCnt = (DefaultIDx == -1) ? 0 : DefaultIDx;
            if (LastIdx >= 0) PhotoCnt = LastIdx;
        }
        catch (System.Exception e) { PhotoFiles = null; TotalPhotoCnt = PhotoCnt = 0; WriteErrorLog("Unexpected Error : get_SortedFiles2 - " + PhotoDir2 + ". " + e.Message); }
    }

    /// <summary>
    /// Fills PhotoDirs with PhotoDir2 (when sDir equals it) and, if fAllSubFolders, every folder
    /// below it, and sets DirCnt to the index of PhotoStartupDir or 0.
    /// </summary>
    public  void Get_Folders(string sDir)
    {
        DirectoryInfo[] folders = null;
        string tFolder = "";
        int DefaultIDx = -1;

        if (!Directory.Exists(PhotoDir2)) return;

        if (PhotoDirs != null)
            if (PhotoDirs.Count() > 0)
            {
                PhotoDirs.Initialize();  // clear all data
                PhotoDirs = null;
            }

        DirCnt = 0;
        TotalDirCnt = 0;

        try
        {
            if (fAllSubFolders)
            {
                folders = new DirectoryInfo(PhotoDir2)
                     .GetDirectories("*.*", SearchOption.AllDirectories);

                // One slot for each subfolder plus one for the root.
                PhotoDirs = new string[folders.Count() + 1];
            }
            else PhotoDirs = new string[2];

            // The root is added only when sDir equals PhotoDir2 exactly; otherwise the list holds
            // only subfolders and its last slot stays null.
            if (sDir == PhotoDir2)
            {
                PhotoDirs[TotalDirCnt++] = sDir;
                if (sDir == PhotoStartupDir) DefaultIDx = DirCnt;
            }

            if (fAllSubFolders)
            {
                foreach (DirectoryInfo fi in folders)
                {
                    if (DefaultIDx == -1)
                    {
                        // Subfolder names from DirectoryInfo have no trailing separator, so one is
                        // appended before comparing with PhotoStartupDir; the root is compared as
                        // given.
                        tFolder = fi.FullName + "\\";
                        // TotalDirCnt has not yet been incremented, so this is the slot the folder
                        // is about to take: with the root at 0, the first subfolder is 1.
                        if (tFolder == PhotoStartupDir) DefaultIDx = TotalDirCnt;
                    } 

                    PhotoDirs[TotalDirCnt++] = fi.FullName;
                }
            }

            DirCnt = (DefaultIDx == -1) ? 0 : DefaultIDx;

        }
        catch (System.Exception e) 
        { 
            // On failure DirCnt falls back to 0 and the message is logged; TotalDirCnt keeps the
            // count written before the failure.
            String Def_Msg = e.Message;
            DirCnt = 0; 
            WriteErrorLog("Unexpected Error : Get_Folders - " + PhotoDir2 + ". " + Def_Msg);
        }
    
    }

    /// <summary>
    /// Lists only the top level of tPath through StoreFiles.
    /// </summary>
    public void Get_FilesList (string tPath)
    {
        if (strOrderBy == "CreateDate") get_FilesList_ByCreateDate(tPath);
        if (strOrderBy == "FileName") get_FilesList_ByFileName(tPath);

    }

    private void get_FilesList_ByCreateDate(string tPath)
    {
        DirectoryInfo tdi = new DirectoryInfo(tPath);
        var array = tdi.GetFiles().OrderBy(p => p.CreationTime).ToArray();
        StoreFiles(array);
    }

    private void get_FilesList_ByFileName(string tPath)
    {
        DirectoryInfo tdi = new DirectoryInfo(tPath);
        var array = tdi.GetFiles().OrderBy(p => p.Name).ToArray();
        StoreFiles(array);
    }
    /// <summary>
    /// Array is sized one above the file count; PhotoCnt becomes 0 unless a file matches
    /// LastDisplayFullName, and no startup-folder position is applied here.
    /// </summary>
    private void StoreFiles(FileInfo [] files)
    {
        int OutputLength = 0;
        int LastIdx = -1;
        String FileExt = "";
        PhotoFiles = new string[files.Count() + 1];

        foreach (FileInfo file in files)
        {
            {
                FileExt = file.Extension.ToUpper();
                if (file.Name != null)
                {
                    if (file.Length > 0)
                    {
                        if (FileExt == ".JPG" || FileExt == ".BMP" || FileExt == ".GIF" || FileExt == ".PNG" || FileExt == ".TIF" ||
                            FileExt == ".MOV" || FileExt == ".WMV" || FileExt == ".AVI" || FileExt == ".MPG" || FileExt == ".MP4" ||
                            FileExt == ".3GP" || FileExt == ".VOB")
                        {

                            PhotoFiles[OutputLength] = file.FullName;

                            if (LastIdx == -1 && LastDisplayFullName != "")
                                if (file.FullName.IndexOf(LastDisplayFullName) >= 0) LastIdx = OutputLength;

                            OutputLength++;
                        }
                    }
                }
            }
        }
        TotalPhotoCnt = OutputLength;
        PhotoCnt = 0;
        if (LastIdx >= 0) PhotoCnt = LastIdx;

    }

    /// <summary>
    /// Scans backwards for the last dot and returns the text after it in upper case, without the
    /// dot: "a.b.jpg" gives "JPG"; a name with no dot gives "".
    /// </summary>
    public string retFileExt(string tFile)
    {
        int i;
        int tLoc = tFile.Length;

        for (i = tLoc; i > 0; i--)
        {
            if (tFile.Substring(i - 1, 1) == ".")
            {
                return tFile.Substring(i - 1 + 1).ToUpper();
            }
        }
        return "";
    }

    /// <summary>
    /// Returns the last N characters, or the whole string when it is shorter: Right2("x.png", 4)
    /// gives ".png", Right2("ab", 4) gives "ab".
    /// </summary>
    public string Right2(string S, int N)
    {
        string R2;
        if (S.Length < N)
        {
            R2 = S;
        }
        else
        {
            R2 = S.Substring((S.Length - N));
        }
        return R2;
    }

    /// <summary>
    /// Appends to Error_Found.log in the current directory, creating it if needed; a message equal
    /// to the one just written is skipped, while alternating messages are all written.
    /// </summary>
    public void  WriteErrorLog (string Msg)
    {
        string LogFile = "Error_Found.log";

        if (Msg == saveMsg) return;
        StreamWriter oSW = File.AppendText(LogFile);
        oSW.WriteLine(Msg);
        saveMsg = Msg;
        oSW.Close();
    }

    /// <summary>
    /// Checks the last four characters, so "photo.jpg" gives ".JPG" and matches.
    /// </summary>
    public bool PicFormat(string FileName)
    {
        string tExt = Right2(FileName, 4).ToUpper().Trim();
        if (tExt == ".JPG" || tExt == ".BMP" || tExt == ".GIF" || tExt == ".PNG" || tExt == ".TIF") return true;
        else return false;
    }

    /// <summary>
    /// Accepts five video extensions; .3GP and .VOB, which the listing methods keep, are not among
    /// them.
    /// </summary>
    public bool VideoFormat(string FileName)
    {
        string tExt = Right2(FileName, 4).ToUpper().Trim();
        if (tExt == ".MOV" || tExt == ".WMV" || tExt == ".AVI" || tExt == ".MPG" || tExt == ".MP4") return true;
        else return false;
    }

    /// <summary>
    /// CreateSubKey opens the key under HKEY_CURRENT_USER\Software\RegeditName\Key, creating it if
    /// absent, so even a read leaves the key in place; a missing value yields "".
    /// </summary>
    public void GetRegistry(string Key, string SubKey, ref string StrValue)
    {
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
        rk = rk.CreateSubKey("Software\\" + RegeditName + "\\" + Key);
        StrValue = rk.GetValue(SubKey, "").ToString();
        rk.Close();
    }

    /// <summary>
    /// Writes the value as a string under the same key GetRegistry reads.
    /// </summary>
    public void SaveToRegistry(string Key, string SubKey, string StrValue)
    {
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
        rk = rk.CreateSubKey("Software\\" + RegeditName + "\\" + Key);
        rk.SetValue(SubKey, StrValue);
        rk.Close();
    }

    /// <summary>
    /// Uses the "VB and VBA Program Settings" branch, where Visual Basic's GetSetting and
    /// SaveSetting keep values, so settings stored there can be shared with that code.
    /// </summary>
    public void GetRegistry2(string Key, string SubKey, ref string StrValue)
    {
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
        rk = rk.CreateSubKey("Software\\VB and VBA Program Settings\\" + RegeditName + "\\" + Key);
        StrValue = rk.GetValue(SubKey, "").ToString();
        rk.Close();
    }

    public void SaveToRegistry2(string Key, string SubKey, string StrValue)
    {
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
        rk = rk.CreateSubKey("Software\\VB and VBA Program Settings\\" + RegeditName + "\\" + Key);
        rk.SetValue(SubKey, StrValue);
        rk.Close();
    }

}
