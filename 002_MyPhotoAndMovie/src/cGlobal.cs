using Microsoft.VisualBasic;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Shared state for the album: the file and folder lists, the current position in them, display
/// options, songs, the error log and registry settings.
/// </summary>
public class cGlobal
{
	public MyPhotoAndMovie.frmMyPhotoMovie frmPhotoMovie;

	public string pVersion = "8.5";
	public string[] PhotoFiles = null;
	public string[] PhotoDirs = null;
	public string SongDir;  //startup folder

	// Current Program Directory location
	public string CurrentDir;

	/// <summary>
	/// Taken from the working directory when the object is built, so a later change of directory
	/// does not move it.
	/// </summary>
	public string PhotoDir2 = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "Photos" + Path.DirectorySeparatorChar;
	string RegeditName = "BrinoLio Photo Movie Album V8.5";
	public string PhotoStartupDir = "";  //파일이 20만개 넘으니 Runtime Error가 발생됨.
	public string PhotoFirstDir = "";	// 2019-01-22 "10 Year photos merged" program에서 이 폴더를 사용중 임. 프로그램 왔다갔다 사용할 때는 이 폴더를 유지해 준다.
	public string LastDisplayFullName = "";

	public bool MyMusicOnly = false;
	public ArrayList SongFiles = new ArrayList();
	/// <summary>
	/// -1 until a list has been built; afterwards an index into PhotoFiles.
	/// </summary>
	public int PhotoCnt = -1;
	public int TotalPhotoCnt = 0;
	public int TotalPhotoCnt2 = 0;
	public int TotalDirCnt = 0;
	public int DirCnt = 0;
	public bool fRestart = false;
	public bool fPlaySong = false;
	public bool fSearchEnd = false;    //한번이라도 FiltterFiles searching을 끝까지 수행했었는지?

	public int savedSizeIdx = 0;
	public int RowCnt = 1;
	public int ColCnt = 2;

	/// <summary>
	/// FitOption starts at 10, which matches this value.
	/// </summary>
	public int VAL_IMAGE_FIT_ORIG = 10;
	public int VAL_IMAGE_FIT_LOST = 11;

	public int FitOption = 10;   //selected radio button
	public bool FitOptionFill = true;
	public bool fAllSubFolders = true;

	public bool fRandomize = false;
	public bool fChooseFolder = false;

	public string MusicDir = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "MP3" + Path.DirectorySeparatorChar; // default folder

	public string strOrderBy = "CreateDate";
	public string OrigOrderBy = "CreateDate";

	public bool fTreeLoading = true;

	public byte bRed;
	public byte bGreen;
	public byte bBlue;

	public byte fRed;
	public byte fGreen;
	public byte fBlue;

	public int FrameGap = 6;

	public string[] Mediafilters = { "*.jpg", "*.bmp", "*.gif", "*.png", "*.tif", "*.mov", "*.wmv", "*.avi", "*.mpg", "*.mp4", "*.vob", "*.jpeg" };
	string[] Audiofilters = new string[] { "*.mp3", "*.wav", "*.m4a", "*.wma", "*.mid", "*.aac", "*.aiff", "*.flac" };

	// 동일한 에러 메시지에 대하여 반복 저장을 피하기 위해
	string saveMsg = "";

	public cGlobal()
	{
	}

	//--------------------------------------------------------------
	// 지정한 경로에서 Song file들을 are collected in the songArray as a filename list
	//--------------------------------------------------------------
	public void LoadSongs()
	{
		string[] foundMediafiles;

		// Searched in this order, so all mp3 files come before wma, then mid.
		string[] filters = { "*.mp3", "*.wma", "*.mid" };

		// Cleared first, so a missing SongDir leaves an empty list rather than the old one.
		SongFiles.Clear();
		// Check whether that directory exit.
		if (Directory.Exists(SongDir) == true)
		{
			foreach (var f in filters)
			{
				foundMediafiles = Directory.GetFiles(SongDir, f);
				SongFiles.AddRange(foundMediafiles);
			}
		}
	}
	public bool MediaFileExist(string tPath)
	{
		var fileCnt = new ArrayList();

		if (Directory.Exists(tPath) == true)
		{
			// Returns as soon as one pattern matches anything in the whole subtree; later patterns
			// are not searched.
			foreach (var f in Mediafilters)
			{
				fileCnt.AddRange(Directory.GetFiles(tPath, f, SearchOption.AllDirectories));
				// if found 1, no need to search further ..
				if (fileCnt.Count > 0) return true;
			}
		}

		return false;
	}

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


	// Sort all records
	public void get_SortedFiles(bool fAllDirectories)
	{
		int i = 0;
		int k = 0;      // pictures
		int j = -1;     // Pointing the startup( previous shown) picture in this folder
		int t = -1;     // Pointing the last displayed item ( bookmark )
		string tExt = "";

		IOrderedEnumerable<FileInfo> sd = null;

		// 파일이 20만개 넘으면 Runtime Error가 나네...
		if (Directory.Exists(PhotoDir2) == false) return;

		// In case of re_sorting, previous arry have to been cleared first.
		if (PhotoFiles != null)
			if (PhotoFiles.Count() > 0)
			{
				PhotoFiles.Initialize();
				PhotoFiles = null;
			}
		try
		{
			//Dot Means Current Directory
			if (fAllDirectories)
			{
				// OrderBy is stable, so the second OrderBy makes DirectoryName the main key and
				// keeps LastWriteTime or Name as the order inside each folder. The default
				// "CreateDate" is the time order too, as in Get_FilesList.
				if (strOrderBy == "CreateTime" || strOrderBy == "CreateDate" || strOrderBy == "Random")
					sd = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.AllDirectories).Select(fn => new FileInfo(fn)).OrderBy(f => f.LastWriteTime).OrderBy(f => f.DirectoryName);
				else
					sd = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.AllDirectories).Select(fn => new FileInfo(fn)).OrderBy(f => f.Name).OrderBy(f => f.DirectoryName);
			}
			else
			{
				if (strOrderBy == "CreateTime" || strOrderBy == "CreateDate" || strOrderBy == "Random")
					sd = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.TopDirectoryOnly).Select(fn => new FileInfo(fn)).OrderBy(f => f.LastWriteTime);
				else
					sd = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.TopDirectoryOnly).Select(fn => new FileInfo(fn)).OrderBy(f => f.Name);
			}

			// Sized for every file found, but only the first TotalPhotoCnt entries are filled;
			// filtered-out files leave null slots at the end.
			PhotoFiles = new string[sd.Count()];

			foreach (var fi in sd)
			{
				if (fi.FullName == null) continue;

				tExt = fi.Extension.ToUpper();
				if (fi.Length > 0)
				{
					//Pass Only Picture and Movie Formats
					if (tExt == ".JPG" || tExt == ".BMP" || tExt == ".GIF" || tExt == ".PNG" || tExt == ".TIF" || tExt == ".JPEG" || tExt == ".MOV" || tExt == ".WMV" || tExt == ".AVI" || tExt == ".MPG" || tExt == ".MP4" || tExt == ".3GP" || tExt == ".VOB")
					{
						PhotoFiles[i] = fi.FullName;
						if (fAllDirectories && j == -1)
						{
							// Substring match: the first path containing PhotoStartupDir becomes
							// the start.
							if (fi.FullName.IndexOf(PhotoStartupDir) >= 0) j = i;
						}
						if (t == -1 && LastDisplayFullName != "")
						{
							if (fi.FullName.IndexOf(LastDisplayFullName) >= 0) t = i;
						}
						i = i + 1;
						// k counts pictures only, so 3GP, VOB and movie files raise TotalPhotoCnt
						// but not TotalPhotoCnt2.
						if (PicFormat(fi.FullName)) k++;
					}
				}
			}

			TotalPhotoCnt = i;
			TotalPhotoCnt2 = k;
			PhotoCnt = (j == -1) ? 0 : j;
			// A found bookmark wins over the startup folder.
			if (t >= 0) PhotoCnt = t;

		}
		catch (Exception e)
		{
			// On any failure the list is null and counted empty, and the error is logged.
			PhotoFiles = null;
			TotalPhotoCnt = TotalPhotoCnt2 = PhotoCnt = 0;
			WriteErrorLog("Unexpected Error : get_SortedFiles - " + PhotoDir2 + ". " + e.Message);
		}

	}

	public void get_SortedFiles2(bool fAllDirectories)
	{
		int i = 0;
		int j = -1;     // Pointing the startup( previous shown) picture in this folder
		int t = -1;     // Pointing the last displayed item ( bookmark )
		string tExt = "";

		IOrderedEnumerable<FileInfo> sd = null;

		// 파일이 20만개 넘으면 Runtime Error가 나네...
		if (Directory.Exists(PhotoDir2) == false) return;

		// In case of re_sorting, previous arry have to been cleared first.
		if (PhotoFiles != null)
			if (PhotoFiles.Count() > 0)
			{
				PhotoFiles.Initialize();
				PhotoFiles = null;
			}
		try
		{
			if (fAllDirectories)
				sd = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.AllDirectories).Select(fn => new FileInfo(fn)).OrderBy(f => f.DirectoryName).OrderBy(f => f.LastWriteTime);
			else
				sd = Directory.GetFiles(PhotoDir2, "*.*", SearchOption.TopDirectoryOnly).Select(fn => new FileInfo(fn)).OrderBy(f => f.LastWriteTime);

			PhotoFiles = new string[sd.Count()];

			foreach (var fi in sd)
			{
				if (fi.FullName == null) continue;

				tExt = fi.Extension.ToUpper();
				if (fi.Length > 0)
				{
					//Pass Only Picture and Movie Formats
					if (tExt == ".JPG" || tExt == ".BMP" || tExt == ".GIF" || tExt == ".PNG" || tExt == ".TIF" || tExt == ".JPEG" || tExt == ".MOV" || tExt == ".WMV" || tExt == ".AVI" || tExt == ".MPG" || tExt == ".MP4" || tExt == ".3GP" || tExt == ".VOB")
					{
						PhotoFiles[i] = fi.FullName;
						if (fAllDirectories && j == -1)
						{
							if (fi.FullName.IndexOf(PhotoStartupDir) >= 0) j = i;
						}
						if (t == -1 && LastDisplayFullName != "")
						{
							if (fi.FullName.IndexOf(LastDisplayFullName) >= 0) t = i;
						}
						i = i + 1;
					}
				}
			}

			TotalPhotoCnt = i;
			PhotoCnt = (j == -1) ? 0 : j;
			if (t >= 0) PhotoCnt = t;

		}
		catch (Exception e)
		{
			PhotoFiles = null;
			TotalPhotoCnt = PhotoCnt = 0;
			WriteErrorLog("Unexpected Error : get_SortedFiles2 - " + PhotoDir2 + ". " + e.Message);
		}

	}

	// Find folders
	public void Get_Folders(string sDir)
	{
		DirectoryInfo[] TF = null;

		string s;
		int st = -1;

		if (Directory.Exists(PhotoDir2) == false) return;

		// In case of re_sorting, previous arry have to been cleared first.
		if (PhotoDirs != null)
			if (PhotoDirs.Count() > 0)
			{
				PhotoDirs.Initialize();
				PhotoDirs = null;
			}

		DirCnt = 0;
		TotalDirCnt = 0;

		try
		{
			if (fAllSubFolders)
			{
				TF = new DirectoryInfo(PhotoDir2).GetDirectories("*.*", SearchOption.AllDirectories);
				// One extra slot for the root folder itself.
				PhotoDirs = new string[TF.Count() + 1];
			}
			else
				PhotoDirs = new string[2];

			if (sDir == PhotoDir2)
			{
				PhotoDirs[TotalDirCnt++] = sDir;
				// DirCnt is still 0 here, so a matching root is index 0.
				if (sDir == PhotoStartupDir) st = DirCnt;
			}

			if (fAllSubFolders)
			{
				foreach (var DI in TF)
				{
					if (st == -1)
					{
						// DirectoryInfo.FullName has no trailing separator while PhotoStartupDir
						// is compared with one.
						s = DI.FullName + Path.DirectorySeparatorChar;
						if (s == PhotoStartupDir) st = TotalDirCnt;
					}
					// Stored without the trailing separator.
					PhotoDirs[TotalDirCnt++] = DI.FullName;
				}
			}
			DirCnt = (st == -1) ? 0 : st;
		}
		catch (Exception e)
		{
			DirCnt = 0;
			WriteErrorLog("Unexpected Error : Get_Folders - " + PhotoDir2 + ". " + e.Message);
		}
	}


	// Get List of Media Files
	public void Get_FilesList(string tPath)
	{
		// Any other strOrderBy value leaves PhotoFiles unchanged.
		if (strOrderBy == "CreateDate")
			get_FilesList_ByCreateDate(tPath);

		if (strOrderBy == "FileName")
			get_FilesList_ByFileName(tPath);
	}
	private void get_FilesList_ByCreateDate(string tPath)
	{
		DirectoryInfo di = new DirectoryInfo(tPath);
		// Top folder only; subfolders are not read.
		FileInfo[] files = di.GetFiles()
							  .OrderBy(p => p.CreationTime).ToArray();

		StoreFiles(files);
	}
	private void get_FilesList_ByFileName(string tPath)
	{
		DirectoryInfo di = new DirectoryInfo(tPath);
		FileInfo[] files = di.GetFiles()
							  .OrderBy(p => p.Name).ToArray();

		StoreFiles(files);
	}
	private void StoreFiles(FileInfo[] files)
	{
		int i = 0;
		int t = -1;     // Pointing the last displayed item ( bookmark )
		string tExt = "";

		PhotoFiles = new string[files.Count() + 1];
		foreach (var fi in files)
		{
			if (fi.Name == null) continue;

			tExt = fi.Extension.ToUpper();
			if (fi.Length > 0)
			{
				//Pass Only Picture and Movie Formats
				if (tExt == ".JPG" || tExt == ".BMP" || tExt == ".GIF" || tExt == ".PNG" || tExt == ".TIF" || tExt == ".JPEG" || tExt == ".MOV" || tExt == ".WMV" || tExt == ".AVI" || tExt == ".MPG" || tExt == ".MP4" || tExt == ".3GP" || tExt == ".VOB")
				{
					PhotoFiles[i] = fi.FullName;
					if (t == -1 && LastDisplayFullName != "")
					{
						if (fi.FullName.IndexOf(LastDisplayFullName) >= 0) t = i;
					}
					i++;
				}
			}
		}

		TotalPhotoCnt = i;
		// Position resets to the first item unless the bookmark is found.
		PhotoCnt = 0;
		if (t >= 0) PhotoCnt = t;
	}

	// Support to UTF-8 Korean File Name
	public string retFileExt(string tFile)
	{
		// Scans back to the last dot: "a.b.jpg" gives "JPG" (no dot); no dot at all gives "".
		int i = tFile.Length;

		for (int ik = i; ik > 0; ik--)
		{
			if (tFile.Substring(ik - 1, 1) == ".")
			{
				return (tFile.Substring(ik).ToUpper());

			}
		}

		return "";
	}
	public string Right2(string S, int N)
	{
		string r;
		// A string shorter than N is returned whole: Right2("a.gif", 5) is "a.gif".
		if (S.Length < N)
		{
			r = S;
		}
		else
		{
			r = S.Substring(S.Length - N);
		}

		return r;
	}

	public void WriteErrorLog(string Msg)
	{
		string fName = "Error_Found.log";

		// Only a message equal to the one just written is skipped; alternating messages are all
		// logged.
		if (Msg == saveMsg) return;

		// Relative name, so the log lands in the current working directory.
		StreamWriter tWr = File.AppendText(fName);
		tWr.WriteLine(Msg);
		saveMsg = Msg;

		tWr.Close();
	}

	public bool PicFormat(string FileName)
	{
		//// Regardless of CASE Sensitive
		string TF = Right2(FileName, 4).ToUpper().Trim();
		// ".jpeg" has five characters, so it needs its own check.
		string TF2 = Right2(FileName, 5).ToUpper().Trim(); //jpeg
		if (TF == ".JPG" || TF == ".BMP" || TF == ".GIF" || TF == ".PNG" || TF == ".TIF" || TF2 == ".JPEG") return true;
		else return false;

	}

	public bool VideoFormat(string FileName)
	{
		//// Regardless of CASE Sensitive
		string TF = Right2(FileName, 4).ToUpper().Trim();
		// Only these five endings count as video.
		if (TF == ".MOV" || TF == ".WMV" || TF == ".AVI" || TF == ".MPG" || TF == ".MP4") return true;
		else return false;

	}

	// From API PictureBox Fill color value
	public void LongToRGB(long colorValue, ref byte R, ref byte G, ref byte B)
	{
		// Red is the low byte, then green, then blue: 197121 = 3*65536 + 2*256 + 1 gives R=1, G=2,
		// B=3.
		long t1 = colorValue / 65536;
		long t2 = (colorValue - (t1 * 65536)) / 256;
		long t3 = colorValue - (t1 * 65536) - (t2 * 256);

		R = (byte)t3; G = (byte)t2; B = (byte)t1;

	}

	public void GetRegistry(string Key, string SubKey, ref string StrValue)
	{
		RegistryKey rk = Registry.CurrentUser;
		// CreateSubKey also creates the key when it is missing, so reading writes an empty key; a
		// missing value reads as "".
		rk = rk.CreateSubKey(@"Software\" + RegeditName + @"\" + Key);
		StrValue = rk.GetValue(SubKey, "").ToString();
		rk.Close();
	}
	public void SaveToRegistry(string Key, string SubKey, string StrValue)
	{
		RegistryKey rk = Registry.CurrentUser;
		rk = rk.CreateSubKey(@"Software\" + RegeditName + @"\" + Key);
		rk.SetValue(SubKey, StrValue);
		// Close writes the value out at once; Mono keeps it in memory for a while otherwise.
		rk.Close();
	}

	public void GetRegistry2(string Key, string SubKey, ref string StrValue)
	{
		RegistryKey rk = Registry.CurrentUser;
		// This is the path Visual Basic's GetSetting and SaveSetting use, so values are shared
		// with them under the name RegeditName.
		rk = rk.CreateSubKey(@"Software\VB and VBA Program Settings\" + RegeditName + @"\" + Key);
		StrValue = rk.GetValue(SubKey, "").ToString();
		rk.Close();
	}
	public void SaveToRegistry2(string Key, string SubKey, string StrValue)
	{
		RegistryKey rk = Registry.CurrentUser;
		rk = rk.CreateSubKey(@"Software\VB and VBA Program Settings\" + RegeditName + @"\" + Key);
		rk.SetValue(SubKey, StrValue);
		// Close writes the value out at once; Mono keeps it in memory for a while otherwise.
		rk.Close();
	}

}
