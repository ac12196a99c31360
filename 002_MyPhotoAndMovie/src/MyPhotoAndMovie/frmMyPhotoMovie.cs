/*
 * Runs a full-screen slideshow of photos and videos from the sorted list G.PhotoFiles, showing
 * them page by page in a grid of framed cells. Load takes its settings either from "Key=Value"
 * command-line arguments or from stored values read through G, then sets the grid shape and speed.
 * timer1 builds the cell controls, timer2 fills a page, timer3 polls playing videos and re-arms
 * timer2 once all have ended, and timer4 hides the command bar. The field x and G.PhotoCnt walk
 * the file list from page to page, while savX keeps the last file placed. In Fit+Fill mode for
 * 1x2, 2x2, 3x3 and 2x4 grids, the next page is preloaded so the leftover screen space can take
 * extra fill cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WMPLib;

namespace MyPhotoAndMovie
{
    /// <summary>
    /// Cell controls are created at run time in the parallel arrays xPanel, xPic, xMP and V, which
    /// share one index per cell; the designer controls form the command bar along the bottom edge.
    /// </summary>
    public class frmMyPhotoMovie : Form
    {

        /// <summary>
        /// Pixel spacing used for the cell grid, for packing pictures in fill layouts and for the
        /// thumbnail grid size in SetSize.
        /// </summary>
        private int VERTICAL_GAP = 2;     // gap between controls
        private int HORIZONTAL_GAP = 2;   // gap between controls
        /// <summary>
        /// Cells on one page, G.RowCnt * G.ColCnt, set in LoadPhotoVideo. Cells 0 to PicCnt-1 are
        /// the visible page.
        /// </summary>
        private int PicCnt = 0;
        /// <summary>
        /// Extra fill cells after the page: 4 for 1x2 and 2x4, 3 for 2x2 and 3x3 in Fit+Fill mode,
        /// else 0. The preloaded next page starts at index PicCnt + PicCntPlus.
        /// </summary>
        private int PicCntPlus = 0;
        /// <summary>
        /// Values parsed from the command line in Load; they are used only when the form is started
        /// with arguments.
        /// </summary>
        private string xAlbumOrSubject = "";
        private string xAlbum = "";
        private string xSubject = "";
        private string xDisplayMode = "";
        private string xMusicDir = "";
        private string xSize = "";
        private string xPath = "";
        private string xItem = "";
        private string xOrder = "";
        /// <summary>
        /// Speed from the command line in milliseconds, mapped to a cobSpeed index by SetSpeed.
        /// </summary>
        private int iSpeed = 1;
        private int saveSpeedIdx = 0;
        /// <summary>
        /// Running index into G.PhotoFiles. Get_Next_ItemIdx writes it as well as returning it, and
        /// timer2Tick stores it back into G.PhotoCnt after each page.
        /// </summary>
        private int x = 0;
        /// <summary>
        /// Number of files the last page covered (PicCnt plus the fill cells actually shown), which
        /// PrevScreen subtracts to step back.
        /// </summary>
        private int TotalItemLastScreen = 0;
        /// <summary>
        /// Index of the last file placed in a cell, used by Exit_Form to store where the show
        /// stopped.
        /// </summary>
        private int savX = 0;
        /// <summary>
        /// One generator for random mode: new ones made in a tight loop can share a time seed and
        /// give the same index.
        /// </summary>
        private System.Random random = new System.Random();
        /// <summary>
        /// True while timer1_Tick sets cobSize.SelectedIndex by code, so
        /// cobSize_SelectedIndexChanged returns at once instead of rebuilding the page inside the
        /// build.
        /// </summary>
        private bool fFirstTime = true;
        private bool fFitImage = true;
        /// <summary>
        /// False after the command bar hides, so the next page moves the mouse cursor by txtCmd and
        /// gives it focus once.
        /// </summary>
        private bool fFocusTxtCmd = false;
        /// <summary>
        /// True only until the first timer1_Tick, which lays out the command bar along the bottom
        /// edge a single time.
        /// </summary>
        private bool fFirstLoad = true;
        private bool fMusicOn = true;
        /// <summary>
        /// Set when the form is started with command-line arguments. In that case frmMusic is never
        /// created, so the calls to it are guarded by this flag or by the hidden music button.
        /// </summary>
        private bool fFromAlbum = false;
        /// <summary>
        /// True for the first page after a build or after a page with video; fill cells are then
        /// not shown, because no earlier page has preloaded the next one.
        /// </summary>
        private bool f1stPage = true;
        /// <summary>
        /// Set when a file in the preloaded page or in the look-ahead is a video, which turns the
        /// fill for the next page off.
        /// </summary>
        private bool fVideoFound = false;
        private String MusicPlayStatus = "Y";
        /// <summary>
        /// Default colour values as integers, turned into RGB parts by G.LongToRGB. Empty stored
        /// values fall back to these.
        /// </summary>
        private String frmBColor = "16776960";
        private String frameColor = "10337791";

        private cGlobal G;
        private frmMyMusic frmMusic;
        /// <summary>
        /// One cAudioPhotoVideo per cell, matched by index to xPanel, xPic and xMP; they load and
        /// play the file for their cell.
        /// </summary>
        private cAudioPhotoVideo[] V;
        private Panel[] xPanel;
        private PictureBox[] xPic;
        private AxWMPLib.AxWindowsMediaPlayer[] xMP;
        /// <summary>
        /// Set only in album mode, where its parent folder becomes G.PhotoDir2.
        /// </summary>
        private DirectoryInfo rootDir;

        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Timer timer3;
        private System.Windows.Forms.ComboBox btnDisplayMode;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ComboBox cobSpeed;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.ComboBox cobSize;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox txtCmd;
        private System.Windows.Forms.Timer timer4;
        private System.Windows.Forms.PictureBox btnMusic;
        private AxWMPLib.AxWindowsMediaPlayer MP1;
        private System.Windows.Forms.Button btnStartStop;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Starts minimized with a wait cursor; Load then switches to a borderless maximized window
        /// before the first page is built.
        /// </summary>
        public frmMyPhotoMovie(cGlobal pG)
        {
            this.G = pG;
            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            MouseMove += new MouseEventHandler(MyMouseMove);
            btnExit.MouseEnter += new System.EventHandler(this.OnMouseEnterBtnExit);
            btnExit.MouseLeave += new System.EventHandler(this.OnMouseLeaveBtnExit);

            this.WindowState = FormWindowState.Minimized;
            this.HideCmdBar();
        }

        /// <summary>
        /// Reads settings along one of two paths, then sets colours, loads the sorted file list,
        /// sets the grid and starts timer1. Setting btnDisplayMode.SelectedIndex here raises its
        /// handler, which sets fFitImage, G.FitOptionFill and xDisplayMode and calls ChangeMode;
        /// cobSize_SelectedIndexChanged then returns early because fFirstTime is still true.
        /// </summary>
        private void frmMyPhotoMovie_Load(object sender, EventArgs e)
        {
            string xTempPath = "";
            string xHStartupFName = "";
            string StartDir = "";
            string deleteFName = "";
            string xminus2 = "";


            this.Visible = false;
            WindowState = FormWindowState.Minimized;
            // KeyPreview lets OnKeyPress see Esc before the focused control does.
            KeyPreview = true;
            pictureBox1.Visible = false;
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            this.BackColor = System.Drawing.Color.LightBlue;
            // txtCmd is kept one pixel wide; it receives the keys that Key_Down handles.
            txtCmd.Width = 1;

            // Arguments are matched by prefix at position 0 and the value is what follows it, e.g.
            // "Speed=2000" gives Substring(6) = "2000". "AlbumOrSubject=A" does not match
            // "Album=", because its sixth character is 'O' and not '='.
            string[] cmdLineArgs = System.Environment.GetCommandLineArgs();
            string s = "";
            if (cmdLineArgs.Length > 1)
            {
                // S for called from Main
                foreach (var temp in cmdLineArgs)
                {
                    s = temp;
                    if (temp.IndexOf("AlbumOrSubject=") == 0)
                        xAlbumOrSubject = temp.Substring(15);
                    if (temp.IndexOf("Album=") == 0)
                        xAlbum = temp.Substring(6);
                    if (temp.IndexOf("Subject=") == 0)
                        xSubject = temp.Substring(8);
                    if (temp.IndexOf("Size=") == 0)
                        xSize = temp.Substring(5);
                    if (temp.IndexOf("Speed=") == 0)
                        iSpeed = System.Convert.ToInt32(temp.Substring(6));
                    if (temp.IndexOf("DisplayMode=") == 0)
                        xDisplayMode = temp.Substring(12);
                    if (temp.IndexOf("MusicPath=") == 0)
                        xMusicDir = temp.Substring(10);
                    // Checked on every argument, so "MusicPath=None" turns music off wherever it
                    // appears in the list.
                    if (xMusicDir == "None")
                        fMusicOn = false;
                    if (temp.IndexOf("Item=") == 0)
                        xItem = temp.Substring(5);
                    if (temp.IndexOf("Order=") == 0)
                        xOrder = temp.Substring(6);
                }
                // "!!" in Subject stands for a path separator.
                xSubject = xSubject.Replace("!!", Path.DirectorySeparatorChar.ToString());
                // Album mode: Subject names the album folder, G.PhotoDir2 becomes its parent with
                // a trailing separator, and subfolders are included. Subject and Item are joined
                // as they are, with no separator added.
                if (xAlbumOrSubject == "A")
                {
                    rootDir = new DirectoryInfo(xSubject);
                    G.PhotoDir2 = rootDir.Parent.FullName + Path.DirectorySeparatorChar;
                    G.PhotoStartupDir = xSubject;
                    G.LastDisplayFullName = xSubject + xItem;
                    G.fAllSubFolders = true;
                }
                else
                {
                    G.fAllSubFolders = false;
                    G.PhotoStartupDir = "";
                    G.PhotoDir2 = xSubject;
                    G.LastDisplayFullName = xSubject + xItem;
                }
                // Order(0=SubjectDateOrAlbumDate= sort by name, 1= Date Ascending Asc)
                if (xOrder == "0" || xOrder == "1")
                    G.strOrderBy = "FileName";
                if (xOrder == "1")
                    G.strOrderBy = "CreateTime";
                G.fRandomize = false;
                fFromAlbum = true;
                // One picture per screen always uses the Actual mode, whatever DisplayMode says.
                if (xSize == "1")
                {
                    xDisplayMode = "Actual";
                }
                // "Stretch" selects index 2, whose handler sets fFitImage false and xDisplayMode
                // to "Actual".
                if (xDisplayMode == "Fit")
                    btnDisplayMode.SelectedIndex = 0;
                if (xDisplayMode == "Actual")
                    btnDisplayMode.SelectedIndex = 1;
                if (xDisplayMode == "Stretch")
                    btnDisplayMode.SelectedIndex = 2;
                // SetSpeed sets cobSpeed.SelectedIndex, which raises cobSpeed_SelectedIndexChanged
                // and so stores the speed and sets timer2.Interval.
                SetSpeed(iSpeed);
                G.SaveToRegistry2("SlideShow", "Status", "Start");
                G.GetRegistry2("StartUp", "BColor", ref frmBColor);
                G.GetRegistry2("StartUp", "FrameColor", ref frameColor);
                if (frmBColor == "")
                    frmBColor = "16776960";
                if (frameColor == "")
                    frameColor = "10337791";
                this.Focus();

            }
            else
            {
                // M for call from Menu -----------------------------
                frmMusic = new frmMyMusic(G);
                // Menu path: the default grid is the one already on G. Each nonempty stored value
                // read below replaces its default.
                xSize = (G.ColCnt * G.RowCnt).ToString();
                fFitImage = true;
                G.FitOptionFill = true;
                G.PhotoStartupDir = "";
                G.LastDisplayFullName = "";
                G.fAllSubFolders = false;
                G.fRandomize = false;
                G.GetRegistry("SlideShow", "Path", ref StartDir);
                if (Directory.Exists(StartDir) || StartDir != "")
                    G.PhotoDir2 = StartDir;
                G.GetRegistry("SlideShow", "StartupPath", ref StartDir);
                if (Directory.Exists(StartDir) || StartDir != "")
                    G.PhotoStartupDir = StartDir;
                G.GetRegistry("SlideShow", "LastDisplayFullName", ref StartDir);
                if (Directory.Exists(StartDir) || StartDir != "")
                    G.LastDisplayFullName = StartDir;
                G.GetRegistry("SlideShow", "FileOrderBy", ref G.strOrderBy);
                if (G.strOrderBy == "")
                    G.strOrderBy = G.OrigOrderBy;
                // deleteFName is reused as a scratch string; only the exact text "True" turns the
                // flag on.
                G.GetRegistry("SlideShow", "fAllSubFolders", ref deleteFName);
                if (deleteFName == "True")
                    G.fAllSubFolders = true;
                G.GetRegistry("SlideShow", "fRandomize", ref deleteFName);
                if (deleteFName == "True")
                    G.fRandomize = true;
                G.GetRegistry("SlideShow", "Size", ref xTempPath);
                if (xTempPath != "")
                    xSize = xTempPath;
                // The speed is stored in milliseconds by cobSpeed_SelectedIndexChanged, so
                // SetSpeed can map it back. With no stored value, index 3 gives "2 Sec".
                G.GetRegistry("SlideShow", "Speed", ref xHStartupFName);
                if (xHStartupFName != "")
                    SetSpeed(System.Convert.ToInt32(xHStartupFName));
                else
                    cobSpeed.SelectedIndex = 3;  // 2 sec
                G.GetRegistry("SlideShow", "DisplayMode", ref xminus2);
                // A single picture per screen ignores the stored display mode, so index 0 is used,
                // and the frame gap grows by 6.
                if (xSize == "1")
                {
                    xminus2 = "";
                    G.FrameGap = G.FrameGap + 6;
                }

                if (xminus2 == "")
                    btnDisplayMode.SelectedIndex = 0;
                else
                    btnDisplayMode.SelectedIndex = System.Convert.ToInt32(xminus2);
                // Index 0 (Fit+Fill) gives "Fit"; both other indices give "Actual".
                if (btnDisplayMode.SelectedIndex == 0)
                    xDisplayMode = "Fit"; 
                else
                    xDisplayMode = "Actual";
            }   // END for call from Menu -----------------------------
            // In the menu path frmBColor keeps its field default, because only the command-line
            // path reads a stored colour.
            G.LongToRGB(int.Parse(frmBColor), ref G.bRed, ref G.bGreen, ref G.bBlue);
            this.BackColor = Color.FromArgb((int)G.bRed, (int)G.bGreen, (int)G.bBlue);
            G.get_SortedFiles(G.fAllSubFolders);
            SetSize(xSize);
            // Stored on the form but not read again in this form.
            saveSpeedIdx = cobSpeed.SelectedIndex;
            G.frmPhotoMovie = this;
            MP1.uiMode = "none";
            // The first page is built from timer1_Tick after Load returns, not here.
            timer1.Enabled = true;
        } // END Form Load

        /// <summary>
        /// Maps the item count to a grid and to savedSizeIdx, the position in the cobSize list.
        /// cobSize_SelectedIndexChanged passes the first two characters trimmed, e.g. "1 per
        /// screen" gives "1" and "16 per screen" gives "16". A string not listed leaves all values
        /// unchanged.
        /// </summary>
        private void SetSize(string xSize)
        {
            if (xSize == "1")
            {
                G.ColCnt = 1;
                G.RowCnt = 1;
                G.savedSizeIdx = 0;
                // Only the single-picture grid turns the fill option off.
                G.FitOptionFill = false;
            }
            if (xSize == "2")
            {
                G.ColCnt = 2;
                G.RowCnt = 1;
                G.savedSizeIdx = 1;
            }
            if (xSize == "4")
            {
                G.ColCnt = 2;
                G.RowCnt = 2;
                G.savedSizeIdx = 2;
            }
            if (xSize == "6")
            {
                G.ColCnt = 3;
                G.RowCnt = 2;
                G.savedSizeIdx = 3;
            }
            if (xSize == "8")
            {
                G.ColCnt = 4;
                G.RowCnt = 2;
                G.savedSizeIdx = 4;
            }
            if (xSize == "9")
            {
                G.ColCnt = 3;
                G.RowCnt = 3;
                G.savedSizeIdx = 5;
            }
            if (xSize == "16")
            {
                G.RowCnt = 4;
                G.ColCnt = 4;
                G.savedSizeIdx = 6;
            }
            if (xSize == "20")
            {
                G.RowCnt = 4;
                G.ColCnt = 5;
                G.savedSizeIdx = 7;
            }
            // "2x thumbnail" yields "2x". Cells are then 220 by 180 pixels plus gaps; on a 1920 by
            // 1080 screen that is 1080/182 = 5 rows and 1920/222 = 8 columns, using integer
            // division.
            if (xSize.Equals("2T") || xSize.Equals("2x") || xSize.Equals("1T") || xSize.Equals("Th"))
            {
                G.savedSizeIdx = 8;
                G.RowCnt = Screen.PrimaryScreen.Bounds.Height / (180 + VERTICAL_GAP);
                G.ColCnt = Screen.PrimaryScreen.Bounds.Width / (220 + HORIZONTAL_GAP);
            }
        }

        /// <summary>
        /// Any value up to 100 picks "0.1 Sec", and only the exact listed values pick another item;
        /// other values leave the selection as it was. The list order in InitializeComponent must
        /// match these indices, e.g. 2000 gives index 3, "2 Sec".
        /// </summary>
        private void SetSpeed(int iSpeed)
        {
            if (iSpeed <= 100)
                cobSpeed.SelectedIndex = 0;
            if (iSpeed == 500)
                cobSpeed.SelectedIndex = 1;
            if (iSpeed == 1000)
                cobSpeed.SelectedIndex = 2;
            if (iSpeed == 2000)
                cobSpeed.SelectedIndex = 3;
            if (iSpeed == 3000)
                cobSpeed.SelectedIndex = 4;
            if (iSpeed == 4000)
                cobSpeed.SelectedIndex = 5;
            if (iSpeed == 5000)
                cobSpeed.SelectedIndex = 6;
            if (iSpeed == 6000)
                cobSpeed.SelectedIndex = 7;
            if (iSpeed == 8000)
                cobSpeed.SelectedIndex = 8;
            if (iSpeed == 10000)
                cobSpeed.SelectedIndex = 9;
            if (iSpeed == 12000)
                cobSpeed.SelectedIndex = 10;
        }

        /// <summary>
        /// Builds or rebuilds a page from scratch; cobSize_SelectedIndexChanged also calls it after
        /// a size, mode or album change. All timers are stopped first so no tick runs while the
        /// controls are replaced.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            timer2.Enabled = false;
            timer3.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            if (fFirstLoad)
            {
                // Relocate Controls
                txtCmd.Top = this.Height - txtCmd.Height;
                txtCmd.Left = this.Width;
                btnExit.Top = this.Height - btnExit.Height;
                btnExit.Left = this.Width - btnExit.Width;
                btnStartStop.Top = this.Height - btnStartStop.Height;
                btnStartStop.Left = this.Width - btnExit.Width - btnStartStop.Width;
                cobSize.Top = btnExit.Top;
                cobSize.Left = this.Width - btnExit.Width - btnStartStop.Width - cobSize.Width;
                btnDisplayMode.Top = btnExit.Top;
                btnDisplayMode.Left = this.Width - btnExit.Width - btnStartStop.Width - cobSize.Width - btnDisplayMode.Width;
                cobSpeed.Top = btnExit.Top;
                cobSpeed.Left = this.Width - btnExit.Width - btnStartStop.Width - cobSize.Width - btnDisplayMode.Width - cobSpeed.Width;
                btnNext.Top = btnExit.Top;
                btnNext.Left = this.Width - btnExit.Width - btnStartStop.Width - cobSize.Width - btnDisplayMode.Width - cobSpeed.Width - btnNext.Width;
                btnPrev.Top = btnExit.Top;
                btnPrev.Left = this.Width - btnExit.Width - btnStartStop.Width - cobSize.Width - btnDisplayMode.Width - cobSpeed.Width - btnNext.Width - btnPrev.Width;
                btnBrowse.Top = btnExit.Top;
                btnBrowse.Left = this.Width - btnExit.Width - btnStartStop.Width - cobSize.Width - btnDisplayMode.Width - cobSpeed.Width - btnNext.Width - btnPrev.Width - btnBrowse.Width;
                btnMusic.Top = btnExit.Top;
                btnMusic.Left = this.Width - btnExit.Width - btnStartStop.Width - cobSize.Width - btnDisplayMode.Width - cobSpeed.Width - btnNext.Width - btnPrev.Width - btnBrowse.Width - btnMusic.Width;
                // The music form exists only in the menu path.
                if (fMusicOn && !fFromAlbum)
                    frmMusic.Show();
            }
            fFirstTime = true;
            fFirstLoad = false;
            
            // Raises cobSize_SelectedIndexChanged, which returns at once because fFirstTime was
            // set true just above.
            cobSize.SelectedIndex = G.savedSizeIdx;
            // In Fit mode frames have no gap and take the background colour; other modes use a
            // 6-pixel frame, or 12 for a single picture, in frameColor.
            if (xDisplayMode == "Fit")
            {
                G.FrameGap = 0;
                G.LongToRGB(int.Parse(frmBColor), ref G.fRed, ref G.fGreen, ref G.fBlue);
            }
            else
            {
                G.FrameGap = 6;
                if (xSize == "1")
                    G.FrameGap = 12;
                G.LongToRGB(int.Parse(frameColor), ref G.fRed, ref G.fGreen, ref G.fBlue);
                
            }
            
            // With no files or a missing folder the folder dialog opens first.
            if (G.TotalPhotoCnt == 0 || !Directory.Exists(G.PhotoDir2))
                btnBrowse_Click(sender, e);
            // The dialog closed without an album leaves nothing to show, and the program ends.
            if (G.TotalPhotoCnt == 0 || G.PhotoFiles == null)
            {
                Close();
                return;
            }
            LoadPhotoVideo(sender, e);
            fFirstTime = false;
            txtCmd.Focus();
            ShowCmdBar();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Creates the cell controls for the grid, starts timer2 and shows the first page at once.
        /// Arrays hold PicCnt * 2 + PicCntPlus entries: for 2x2 Fit+Fill that is 4 * 2 + 3 = 11,
        /// with cells 0 to 3 the page, 4 to 6 the fill column and 7 to 10 the preloaded next page.
        /// </summary>
        private void LoadPhotoVideo(Object sender, EventArgs e)
        {
            int cellHeight, cellWidth, i, j, idx, cellLeft, cellTop;
            int fillRows = 0;
            int fillCols = 0;
            Boolean fFillLayout;


            // The fill layout applies only to these four grid shapes and only when G.FitOptionFill
            // is set.
            if (G.FitOptionFill)
                if (G.RowCnt == 1 && G.ColCnt == 2 ||
                    G.RowCnt == 2 && G.ColCnt == 2 ||
                    G.RowCnt == 3 && G.ColCnt == 3 ||
                    G.RowCnt == 2 && G.ColCnt == 4)
                    fFillLayout = true;
                else
                    fFillLayout = false;
            else
                fFillLayout = false;
            if (fFillLayout)
            {
                PicCntPlus = 3;
                // 1x2 and 2x4 get a strip of four cells along the bottom; 2x2 and 3x3 get a column
                // of three on the right.
                if (G.RowCnt == 1 && G.ColCnt == 2 ||
                    G.ColCnt == 4)
                    PicCntPlus = 4;
                fillRows = G.RowCnt;
                fillCols = G.ColCnt;
            }
            else
                PicCntPlus = 0;
            PicCnt = G.RowCnt * G.ColCnt;
            xPic = new PictureBox[PicCnt * 2 + PicCntPlus];
            xPanel = new Panel[PicCnt * 2 + PicCntPlus];
            xMP = new AxWMPLib.AxWindowsMediaPlayer[PicCnt * 2 + PicCntPlus];
            V = new cAudioPhotoVideo[PicCnt * 2 + PicCntPlus];
            // The cell size leaves room for one gap between cells and two at each edge, rounded to
            // whole pixels. On a 1080-pixel-high form with 2 rows: (1080 - 2 * 4) / 2 = 536, with
            // tops at 4 and 542.
            cellHeight = (int)Math.Round((decimal)(this.Height - VERTICAL_GAP * (G.RowCnt + 2)) / G.RowCnt, 0);
            cellWidth = (int)Math.Round((decimal)(this.Width - HORIZONTAL_GAP * (G.ColCnt + 2)) / G.ColCnt, 0);
            for (i = 0; i < G.RowCnt; i++)
            {
                for (j = 0; j < G.ColCnt; j++)
                {
                    idx = i * G.ColCnt + j;
                    V[idx] = new cAudioPhotoVideo();
                    V[idx].vFrameGap = G.FrameGap;
                    xPic[idx] = new PictureBox();
                    xMP[idx] = new AxWMPLib.AxWindowsMediaPlayer();
                    xPanel[idx] = new Panel();
                    xPanel[idx].Visible = false;
                    xPic[idx].Visible = false;
                    xMP[idx].Visible = false;
                    // Each cell has a panel as its frame, with a picture box and a media player
                    // placed over it; only one of the two is shown per file.
                    this.Controls.Add(xPic[idx]);
                    this.Controls.Add(xPanel[idx]);
                    ((System.ComponentModel.ISupportInitialize)(xMP[idx])).BeginInit();
                    this.Controls.Add(xMP[idx]);
                    ((System.ComponentModel.ISupportInitialize)(xMP[idx])).EndInit();
                    // Adding the panel again sends it to the back on .NET; Mono ignores a second
                    // add, so the frame is sent back here.
                    xPanel[idx].SendToBack();
                    // Only the panel is sized and placed here; the picture and player positions
                    // are set per file by V[idx].
                    xPanel[idx].Width = cellWidth;
                    xPanel[idx].Height = cellHeight;
                    xPanel[idx].BackColor = Color.FromArgb((int)G.fRed, (int)G.fGreen, (int)G.fBlue);
                    cellLeft = j * (cellWidth + HORIZONTAL_GAP) + HORIZONTAL_GAP * 2;
                    cellTop = i * (cellHeight + VERTICAL_GAP) + VERTICAL_GAP * 2;
                    xPanel[idx].Location = new Point(cellLeft, cellTop);
                }
            }
            if (G.FitOptionFill)
            {
                // fillRows and fillCols are nonzero only in fill layouts, so the extra controls
                // for fill cells and for the preloaded page exist only then; elsewhere those array
                // entries stay null.
                if (G.RowCnt == fillRows && G.ColCnt == fillCols)
                {
                    for (i = fillRows * fillCols; i <= fillRows * fillCols * 2 + PicCntPlus - 1; i++)
                    {
                        V[i] = new cAudioPhotoVideo();
                        V[i].vFrameGap = G.FrameGap;
                        xPic[i] = new PictureBox();
                        xMP[i] = new AxWMPLib.AxWindowsMediaPlayer();
                        xPanel[i] = new Panel();
                        xPanel[i].BackColor = Color.FromArgb((int)G.fRed, (int)G.fGreen, (int)G.fBlue);
                        this.Controls.Add(xPic[i]);
                        this.Controls.Add(xMP[i]);
                        this.Controls.Add(xPanel[i]);
                        xMP[i].uiMode = "none";
                    }
                }
            }
            // The interval comes from the item text, e.g. "0.5 Sec" becomes 0.5 * 1000 = 500 ms.
            // The invariant culture reads the decimal point the same way on any locale.
            timer2.Interval = (int)(System.Convert.ToDecimal(cobSpeed.Text.Replace("Sec", "").Trim(), System.Globalization.CultureInfo.InvariantCulture) * 1000);
            f1stPage = true;
            timer2.Enabled = true;
            // The first page is shown now; later pages follow from timer3, key presses or the
            // buttons.
            timer2_Tick(sender, e);
            txtCmd.Focus();
            G.GetRegistry("SaveFolder", "MusicPlay", ref MusicPlayStatus);
        } // END LoadPhotoVideo()

        /// <summary>
        /// The picture box is hidden from the start; clicking it stops the page timers and disposes
        /// the form.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {

            timer2.Enabled = false;
            timer3.Enabled = false;
            this.Dispose();
            System.GC.WaitForFullGCComplete();

        }

        /// <summary>
        /// timer2 is a one-shot: it is turned off before the page is built and turned on again by
        /// timer3 once no video is playing.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            this.Focus();
            timer2.Enabled = false;
            // Lets pending paint and input messages run before the page is rebuilt.
            Application.DoEvents();
            timer2Tick();
        }

        /// <summary>
        /// Shows the next page. In fill layouts it first preloads the following page into the upper
        /// slots, measures the loaded pictures and, when enough room is left and no video is
        /// involved, packs the pictures together and adds fill cells in the freed space. Otherwise
        /// it loads each cell directly from the file list. It then records how far the list
        /// advanced and starts timer3.
        /// </summary>
        public void timer2Tick()
        {
            string xErrMsg = "";
            int ErrCode = 0;
            int tabCnt = 0;
            int i, j;
            int videoCnt = 0;
            int colWidth1 = 0, colWidth2 = 0, colWidth3 = 0;
            int spareWidth;
            int rowHeight1 = 0, rowHeight2 = 0;
            int spareHeight;
            int fillRows = 0, fillCols = 0;
            int fillCnt;
            Boolean fVideoFound2 = false;
            Boolean fVideoFound3 = false;
            Random rnd = null;

            Application.DoEvents();
            this.Visible = true;
            timer2.Enabled = false;
            timer3.Enabled = false;
            // timer4 hides the command bar 3 seconds later unless the bar is shown again.
            timer4.Enabled = true;
            this.BringToFront();
            if (!fFocusTxtCmd)
            {
                // Done once after the bar hides, so keys go to txtCmd and the cursor sits by it.
                Cursor.Position = new System.Drawing.Point(txtCmd.Left - 5, txtCmd.Top - 5);
                txtCmd.Focus();
                fFocusTxtCmd = true;
            }
            if (G.fRandomize)
                rnd = new System.Random();
            fVideoFound2 = false;
            fVideoFound = false;
            videoCnt = 0;   // count how many videos are played
            if (G.FitOptionFill)
                if (G.RowCnt == 1 && G.ColCnt == 2 ||
                    G.RowCnt == 2 && G.ColCnt == 2 ||
                    G.RowCnt == 3 && G.ColCnt == 3 ||
                    G.RowCnt == 2 && G.ColCnt == 4)
                {
                    // Preloads the next page into slots PicCnt + PicCntPlus onward, giving each
                    // the frame geometry of the cell it will replace. A file that fails leaves
                    // ErrCode set, and the same slot is tried again with the next file.
                    x = G.PhotoCnt;
                    fVideoFound3 = true;
                    for (i = PicCnt + PicCntPlus; i < PicCnt * 2 + PicCntPlus; i++)
                    {
                        x = Get_Next_ItemIdx(x);
                        xPanel[i].Width = xPanel[i - PicCnt - PicCntPlus].Width;
                        xPanel[i].Height = xPanel[i - PicCnt - PicCntPlus].Height;
                        xPanel[i].Top = xPanel[i - PicCnt - PicCntPlus].Top;
                        xPanel[i].Left = xPanel[i - PicCnt - PicCntPlus].Left;
                        V[i].GetPhotoVideoInfo(xPanel[i], xPic[i], xMP[i], G.PhotoFiles[x], ref ErrCode, ref xErrMsg);
                        if (G.VideoFormat(G.PhotoFiles[x]))
                            fVideoFound = true;
                        savX = x;
                        x++;
                        if (ErrCode != 0)
                            i--;
                    }
                    i = PicCnt + PicCntPlus;
                    // 1x2: if the space under the taller picture is at least half its height, both
                    // pictures move to the top so the strip fits below. E.g. Height 1080 and a
                    // 600-pixel picture leaves 1080 - 600 - 4 = 476, which is at least 300, so the
                    // fill is used.
                    if (G.RowCnt == 1 && G.ColCnt == 2)
                    {
                        // Rectify Left5
                        rowHeight1 = xPic[i].Height;
                        if (xPic[i + 1].Height > rowHeight1) rowHeight1 = xPic[i + 1].Height;
                        spareHeight = this.Height - rowHeight1 - HORIZONTAL_GAP * 2;
                        if ((spareHeight >= rowHeight1 * 0.5) && !f1stPage && !fVideoFound)
                        {
                            fVideoFound2 = true;
                            xPic[i].Top = HORIZONTAL_GAP;
                            xPic[i + 1].Top = HORIZONTAL_GAP;
                            xMP[i].Top = HORIZONTAL_GAP;
                            xMP[i + 1].Top = HORIZONTAL_GAP;
                        }
                        else
                        {
                            // No fill this time, so the four strip cells 2 to 5 are hidden.
                            xPic[2].Visible = false;
                            xPic[3].Visible = false;
                            xPic[4].Visible = false;
                            xPic[5].Visible = false;
                            xMP[2].Visible = false;
                            xMP[3].Visible = false;
                            xMP[4].Visible = false;
                            xMP[5].Visible = false;
                        }
                    }
                    // 2x2: takes the widest picture in each column; if the width left over is at
                    // least half of each column, the pictures pack to the left and a fill column
                    // follows on the right. Otherwise fill cells 4 to 6 are hidden.
                    if (G.RowCnt == 2 && G.ColCnt == 2)
                    {
                        // Rectify Left2
                        colWidth1 = xPic[i].Width;
                        colWidth2 = xPic[i + 1].Width;
                        if (xPic[i + 2].Width > colWidth1) colWidth1 = xPic[i + 2].Width;
                        if (xPic[i + 3].Width > colWidth2) colWidth2 = xPic[i + 3].Width;
                        spareWidth = this.Width - colWidth1 - colWidth2 - VERTICAL_GAP * 3;
                        if ((spareWidth >= colWidth1 * 0.5 && spareWidth >= colWidth2 * 0.5) && !f1stPage && !fVideoFound)
                        {
                            fVideoFound2 = true;
                            xPic[i].Left = VERTICAL_GAP;
                            xPic[i + 1].Left = colWidth1 + VERTICAL_GAP * 2;
                            xPic[i + 2].Left = VERTICAL_GAP;
                            xPic[i + 3].Left = colWidth1 + VERTICAL_GAP * 2;
                            xMP[i].Left = xPic[i].Left;
                            xMP[i + 2].Left = xPic[i + 2].Left;
                        }
                        else
                        {
                            xPic[4].Visible = false;
                            xPic[5].Visible = false;
                            xPic[6].Visible = false;
                            xMP[4].Visible = false;
                            xMP[5].Visible = false;
                            xMP[6].Visible = false;
                        }
                    }
                    // 2x4: the same test on row heights with a 0.6 share; the fill strip goes
                    // below the second row, and cells 8 to 11 are hidden when it does not fit.
                    if (G.RowCnt == 2 && G.ColCnt == 4)
                    {
                        // Rectify 2x4
                        rowHeight1 = xPic[i].Height;
                        rowHeight2 = xPic[i + 4].Height;
                        if (xPic[i + 1].Height > rowHeight1) rowHeight1 = xPic[i + 1].Height;
                        if (xPic[i + 2].Height > rowHeight1) rowHeight1 = xPic[i + 2].Height;
                        if (xPic[i + 3].Height > rowHeight1) rowHeight1 = xPic[i + 3].Height;
                        if (xPic[i + 5].Height > rowHeight2) rowHeight2 = xPic[i + 5].Height;
                        if (xPic[i + 6].Height > rowHeight2) rowHeight2 = xPic[i + 6].Height;
                        if (xPic[i + 7].Height > rowHeight2) rowHeight2 = xPic[i + 7].Height;
                        spareHeight = this.Height - rowHeight1 - rowHeight2 - HORIZONTAL_GAP * 3;
                        if ((spareHeight >= rowHeight1 * 0.6 && spareHeight >= rowHeight2 * 0.6) && !f1stPage && !fVideoFound)
                        {
                            fVideoFound2 = true;
                            xPic[i + 0].Top = HORIZONTAL_GAP;
                            xPic[i + 4].Top = rowHeight1 + HORIZONTAL_GAP * 2;
                            xPic[i + 1].Top = HORIZONTAL_GAP;
                            xPic[i + 5].Top = rowHeight1 + HORIZONTAL_GAP * 2;
                            xPic[i + 2].Top = HORIZONTAL_GAP;
                            xPic[i + 6].Top = rowHeight1 + HORIZONTAL_GAP * 2;
                            xPic[i + 3].Top = HORIZONTAL_GAP;
                            xPic[i + 7].Top = rowHeight1 + HORIZONTAL_GAP * 2;
                            xMP[i + 0].Top = HORIZONTAL_GAP;
                            xMP[i + 4].Top = rowHeight1 + HORIZONTAL_GAP * 2;
                            xMP[i + 1].Top = HORIZONTAL_GAP;
                            xMP[i + 5].Top = rowHeight1 + HORIZONTAL_GAP * 2;
                            xMP[i + 2].Top = HORIZONTAL_GAP;
                            xMP[i + 6].Top = rowHeight1 + HORIZONTAL_GAP * 2;
                            xMP[i + 3].Top = HORIZONTAL_GAP;
                            xMP[i + 7].Top = rowHeight1 + HORIZONTAL_GAP * 2;
                        }
                        else
                        {
                            xPic[8].Visible = false;
                            xPic[9].Visible = false;
                            xPic[10].Visible = false;
                            xPic[11].Visible = false;
                            xMP[8].Visible = false;
                            xMP[9].Visible = false;
                            xMP[10].Visible = false;
                            xMP[11].Visible = false;
                        }
                    }
                    // 3x3: the same test on three column widths with a 0.4 share; cells 9 to 11
                    // are hidden when the fill column does not fit.
                    if (G.RowCnt == 3 && G.ColCnt == 3)
                    {
                        // Rectify 3x3
                        colWidth1 = xPic[i + 0].Width;
                        colWidth2 = xPic[i + 1].Width;
                        colWidth3 = xPic[i + 2].Width;
                        if (xPic[i + 3].Width > colWidth1) colWidth1 = xPic[i + 3].Width;
                        if (xPic[i + 6].Width > colWidth1) colWidth1 = xPic[i + 6].Width;
                        if (xPic[i + 4].Width > colWidth2) colWidth2 = xPic[i + 4].Width;
                        if (xPic[i + 7].Width > colWidth2) colWidth2 = xPic[i + 7].Width;
                        if (xPic[i + 5].Width > colWidth3) colWidth3 = xPic[i + 5].Width;
                        if (xPic[i + 8].Width > colWidth3) colWidth3 = xPic[i + 8].Width;
                        spareWidth = this.Width - colWidth1 - colWidth2 - colWidth3 - VERTICAL_GAP * 4;
                        if ((spareWidth >= colWidth1 * 0.4 && spareWidth >= colWidth2 * 0.4 && spareWidth >= colWidth3 * 0.4) && !f1stPage && !fVideoFound)
                        {
                            fVideoFound2 = true;
                            xPic[i + 0].Left = VERTICAL_GAP;
                            xPic[i + 1].Left = colWidth1 + VERTICAL_GAP * 2;
                            xPic[i + 2].Left = colWidth1 + colWidth2 + VERTICAL_GAP * 3;
                            xPic[i + 3].Left = VERTICAL_GAP;
                            xPic[i + 4].Left = colWidth1 + VERTICAL_GAP * 2;
                            xPic[i + 5].Left = colWidth1 + colWidth2 + VERTICAL_GAP * 3;
                            xPic[i + 6].Left = VERTICAL_GAP;
                            xPic[i + 7].Left = colWidth1 + VERTICAL_GAP * 2;
                            xPic[i + 8].Left = colWidth1 + colWidth2 + VERTICAL_GAP * 3;
                            xMP[i + 0].Left = VERTICAL_GAP;
                            xPic[i + 1].Left = colWidth1 + VERTICAL_GAP * 2;
                            xMP[i + 2].Left = colWidth1 + colWidth2 + VERTICAL_GAP * 3;
                            xMP[i + 3].Left = VERTICAL_GAP;
                            xPic[i + 4].Left = colWidth1 + VERTICAL_GAP * 2;
                            xMP[i + 5].Left = colWidth1 + colWidth2 + VERTICAL_GAP * 3;
                            xMP[i + 6].Left = VERTICAL_GAP;
                            xPic[i + 7].Left = colWidth1 + VERTICAL_GAP * 2;
                            xMP[i + 8].Left = colWidth1 + colWidth2 + VERTICAL_GAP * 3;
                        }
                        else
                        {
                            xPic[9].Visible = false;
                            xPic[10].Visible = false;
                            xPic[11].Visible = false;
                            xMP[9].Visible = false;
                            xMP[10].Visible = false;
                            xMP[11].Visible = false;
                        }
                    }
                }

            // Special rule for every page
            if (!f1stPage && !fVideoFound)
            {
                // savX keeps the last file placed; the look-ahead starts again from xAhead.
                int xAhead = x;
                for (i = PicCnt; i < PicCnt + PicCntPlus; i++)
                {
                    x = Get_Next_ItemIdx(x);
                    if (G.VideoFormat(G.PhotoFiles[x]))
                        fVideoFound = true;
                    x++;
                }
                x = xAhead;
            }

            // A first page or a page with video shows no fill, and its cells load directly instead
            // of from the preload.
            if (f1stPage || fVideoFound)
            {
                fVideoFound3 = false;
                f1stPage = true;
                if (G.FitOptionFill)
                {
                    for (j = PicCnt; j < PicCnt + PicCntPlus; j++)
                        xPic[j].Visible = false;
                }
            }

            // Without a preload, loading starts at G.PhotoCnt; in random mode the start is
            // irrelevant.
            if (!fVideoFound3 && !G.fRandomize)
                x = G.PhotoCnt;

            for (i = 0; i < PicCnt; i++)
            {

                try
                {
                    // Any video left in the cell is released before new content goes in.
                    V[i].Video_Disposed(ref ErrCode, ref xErrMsg);
                    if (!fVideoFound3)
                    {
                        x = Get_Next_ItemIdx(x);
                        if (xDisplayMode != "Fit")
                            xPanel[i].Visible = true;
                        V[i].PlayPhotoVideo(fFitImage, xPanel[i], xPic[i], xMP[i], G.PhotoFiles[x], ref ErrCode, ref xErrMsg);
                        savX = x;
                        x++;
                        // The file that failed is skipped: the same cell takes the next one.
                        if (ErrCode != 0)
                        {
                            // The cell index is stepped back so the loop fills this cell again
                            // with the next file.
                            i--;
                            continue;
                        }
                        if (V[i].fVideoOn)
                            ErrCode = 0;
                    }
                    else
                    {
                        // Takes over the preloaded slot: a video passes its player by reference, a
                        // photo moves its image and position, and the slot's image is cleared.
                        // PlayPhotoVideo is then called with an empty name so it shows what is
                        // already loaded.
                        V[i].fVideoOn = V[PicCnt + PicCntPlus + i].fVideoOn;
                        if (V[PicCnt + PicCntPlus + i].fVideoOn)
                        {
                            xMP[i] = xMP[PicCnt + PicCntPlus + i];
                            V[PicCnt + PicCntPlus + i].fMediaLoaded = false;
                        }
                        else
                        {
                            xPic[i].Image = xPic[PicCnt + PicCntPlus + i].Image;
                            xPic[PicCnt + PicCntPlus + i].Image = null;
                            xPic[i].Top = xPic[PicCnt + PicCntPlus + i].Top;
                            xPic[i].Left = xPic[PicCnt + PicCntPlus + i].Left;
                        }
                        V[i].PlayPhotoVideo(fFitImage, xPanel[i], xPic[i], xMP[i], "", ref ErrCode, ref xErrMsg);
                    }
                    txtCmd.Focus();
                }
                catch (Exception ex)
                {
                    // On an exception the file is logged and skipped, G.PhotoCnt and x both
                    // advance, and the same cell is tried again.
                    savX = x;
                    G.PhotoCnt++;
                    i--; 
                    x++;
                    G.WriteErrorLog("Unexpected Error at timer2_Tick 1 for " + G.PhotoFiles[savX] + " -> " + ex.Message);
                    continue;
                }
                // The mute test comes before the count is raised, so the first two videos on a
                // page keep sound and any after them start muted.
                if (V[i].fVideoOn)  // video and photo finalize here
                {
                    xMP[i].settings.mute = false;
                    if (videoCnt > 1)
                        xMP[i].settings.mute = true;
                    videoCnt++;
                    
                    AutoClosingMessageBox msgbox = new AutoClosingMessageBox();
                    tabCnt = 900;
                    msgbox.Show(this, "", tabCnt); // special message box with no button that closes by itself
                }
            }
            // In order mode the next page starts after the last file used; random mode does not
            // track position.
            if (!G.fRandomize)
                G.PhotoCnt = x;
            // The number of items the page covers, used by PrevScreen. The fill cells shown,
            // fillCnt, are added at the end of the method.
            TotalItemLastScreen = PicCnt;
            fillCnt = PicCntPlus;
            if (G.RowCnt == 1 && G.ColCnt == 2 ||
                G.RowCnt == 2 && G.ColCnt == 2 ||
                G.RowCnt == 3 && G.ColCnt == 3 ||
                G.RowCnt == 2 && G.ColCnt == 4 )
            {
                fillRows = G.RowCnt;
                fillCols = G.ColCnt;
            }

            // Fill cells are placed only when packing succeeded above (fVideoFound2) on a page
            // that is not a first page.
            if (!f1stPage & fVideoFound2 && G.FitOptionFill)
            {
                if (G.RowCnt == fillRows && G.ColCnt == fillCols)
                {
                    for (i = fillRows * fillCols; i <= fillRows * fillCols + fillCnt - 1; i++)
                    {
                        if (G.RowCnt == 2 && G.ColCnt == 2)
                        {
                            // Rectify 2x2
                            xPic[0].Left = VERTICAL_GAP;
                            xPic[1].Left = colWidth1 + VERTICAL_GAP * 2;
                            xPic[2].Left = VERTICAL_GAP;
                            xPic[3].Left = colWidth1 + VERTICAL_GAP * 2;
                            // The fill column starts right of the second column. If it is wider
                            // than 80% of that column, fillCnt drops by one, which also shortens
                            // this loop, so two half-height cells are shown instead of three
                            // third-height ones.
                            xPanel[i].Left = xPic[1].Left + colWidth2 + VERTICAL_GAP;
                            xPanel[i].Width = this.Width - xPic[1].Left - colWidth2 - VERTICAL_GAP * 2;
                            if (xPanel[i].Width > colWidth2 * 0.8)
                            {
                                fillCnt = PicCntPlus - 1;
                                xPanel[i].Height = (this.Height - 4 * HORIZONTAL_GAP) / 2;
                            }
                            else
                                xPanel[i].Height = (this.Height - 4 * HORIZONTAL_GAP) / 3;
                        }
                        if (G.RowCnt == 3 && G.ColCnt == 3)
                        {
                            // Rectify 3x3
                            xPanel[i].Left = xPic[2].Left + colWidth3 + VERTICAL_GAP;
                            xPanel[i].Width = this.Width - xPic[2].Left - colWidth3 - VERTICAL_GAP * 2;
                            xPanel[i].Height = (this.Height - 4 * HORIZONTAL_GAP) / 3;
                        }
                        // In 1x2 and 2x4 the strip sits under the last row, split into quarters of
                        // the screen width.
                        if (G.RowCnt == 1 && G.ColCnt == 2)
                        {
                            // Rectify 1x2
                            xPanel[i].Top = xPic[0].Top + rowHeight1 + HORIZONTAL_GAP;
                            xPanel[i].Height = this.Height - rowHeight1 - HORIZONTAL_GAP * 2;
                            xPanel[i].Width = (this.Width - 3 * VERTICAL_GAP) / 4;
                        }
                        if (G.RowCnt == 2 && G.ColCnt == 4)
                        {
                            // Rectify 2x4
                            xPanel[i].Top = xPic[4].Top + rowHeight2 + HORIZONTAL_GAP;
                            xPanel[i].Height = this.Height - xPic[4].Top - rowHeight2 - HORIZONTAL_GAP * 2;
                            xPanel[i].Width = (this.Width - 4 * VERTICAL_GAP) / 4;
                        }
                        // Strip cells chain left to right and column cells chain top to bottom,
                        // each one gap after the previous cell.
                        if (G.ColCnt == 4 || (G.RowCnt == 1 && G.ColCnt == 2))
                        {
                            if (i == fillRows * fillCols)
                                xPanel[i].Left = VERTICAL_GAP;
                            else
                                xPanel[i].Left = xPanel[i - 1].Left + xPanel[i - 1].Width + VERTICAL_GAP;
                        }
                        else
                        {
                            if (i == fillRows * fillCols)
                                xPanel[i].Top = HORIZONTAL_GAP;
                            else
                                xPanel[i].Top = xPanel[i - 1].Top + xPanel[i - 1].Height + HORIZONTAL_GAP;
                        }

                        // Both branches do the same thing: G.PhotoCnt goes back to 0 once it
                        // reaches the end of the list.
                        if (G.PhotoFiles.Count() > PicCnt)
                        {
                            if (G.PhotoCnt >= G.PhotoFiles.Count())
                            {
                                G.PhotoCnt = 0;
                            }
                        }
                        else
                        {
                            if (G.PhotoCnt >= G.PhotoFiles.Count()) G.PhotoCnt = 0;
                        }
                        V[i].Video_Disposed(ref ErrCode, ref xErrMsg);
                        ErrCode = 0;
                        if (ErrCode == 0)
                        {
                            x = Get_Next_ItemIdx(x);
                            // Fill cells always use the fit setting, whatever fFitImage says.
                            V[i].PlayPhotoVideo(true, xPanel[i], xPic[i], xMP[i], G.PhotoFiles[x], ref ErrCode, ref xErrMsg);
                            savX = x;
                            x++;
                            if (ErrCode == 0 && V[i].fVideoOn)
                            {
                                xMP[i].settings.mute = false;
                                if (videoCnt > 1)
                                    xMP[i].settings.mute = true;
                                videoCnt++;
                                AutoClosingMessageBox msgbox = new AutoClosingMessageBox();
                                tabCnt = 800;
                                msgbox.Show(this, "", tabCnt); // special message box with no button that closes by itself
                            }
                            if (ErrCode != 0)  // if there is Err msg for last picture, skip it
                                i--;
                        } 
                    }
                } 
                // x is now past the fill files too, so the next page continues after them.
                if (!G.fRandomize)
                    G.PhotoCnt = x;     // x is set from last loop        
            }
            else
                fillCnt = 0;    // no fill strip on this page

            // Reset here, so the next call treats its page as a following page unless a video
            // turns up.
            fVideoFound = false;
            f1stPage = false;

            if (videoCnt > 0)
            {
                AutoClosingMessageBox msgbox = new AutoClosingMessageBox();
                // The wait passed to the box grows with the number of videos, e.g. three videos
                // give 1000 + 2 * 400 = 1800.
                tabCnt = 1000 + (videoCnt - 1) * 400;
                msgbox.Show(this, "", tabCnt);
            }

            // TotalItemLastScreen becomes PicCnt plus the fill cells shown; PrevScreen reads it.
            TotalItemLastScreen = TotalItemLastScreen + fillCnt;
            Cursor.Current = Cursors.Default;
            // timer3 decides when the page ends: timer2 is turned on again only after no video is
            // playing.
            timer3.Enabled = true;
            if (MusicPlayStatus == "Y" || (fFromAlbum && fMusicOn))
                G.SaveToRegistry("SaveFolder", "MusicPlay", "Y");
        } // END timer2Tick()

        /// <summary>
        /// Returns the first index at or after PhotoCnt whose entry is not null, wrapping an index
        /// out of range to 0; e.g. a PrevScreen result of -4 becomes 0. In random mode the argument
        /// is ignored and a new random index is drawn on each pass. As side effects it sets the
        /// field x, xPath, and the browse button's tooltip to the file's folder.
        /// </summary>
        private int Get_Next_ItemIdx(int PhotoCnt)
        {
            System.Random rnd = null;
            String xDisplayFullName = "";

            if (G.fRandomize)
                rnd = random;

            x = PhotoCnt;
            while (true)
            {
                if (G.fRandomize)
                    x = rnd.Next(0, G.PhotoFiles.Count());   // the upper bound is exclusive
                if (x >= G.TotalPhotoCnt || x < 0)
                    x = 0;
                if (G.PhotoFiles[x] != null)
                {
                    xPath = new FileInfo(G.PhotoFiles[x]).Directory.FullName;
                    xDisplayFullName = G.PhotoFiles[x];
                    toolTip1.SetToolTip(btnBrowse, xPath);
                    break;
                }
                else
                {
                    if (!G.fRandomize)
                        x++;
                }
            }
            return x;
        } // END 

        /// <summary>
        /// Runs every 500 ms while a page has videos. When a video ends its player is muted. While
        /// any video still plays, timer3 re-arms and "MusicPlay" is set to "N". Once none plays,
        /// the value goes back to "Y" and timer2 starts, so the next page comes one speed interval
        /// later.
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            int i, j;
            Boolean fPlayingAudio = false;
            timer3.Enabled = false;

            // close picture and audio after sometime
            for (i = 0; i < PicCnt + PicCntPlus; i++)
            {
                if (V[i].fVideoOn)
                {
                    if (V[i].video_Ended())
                    {
                        if (!fFirstLoad)
                        {
                            xMP[i].settings.mute = true;
                            for (j = 0; j < PicCnt + PicCntPlus; j++)
                            {
                                if (V[j].fVideoOn)
                                {
                                    if (!V[j].video_Ended())
                                    {
                                        if (j + 1 < PicCnt + PicCntPlus)
                                        {
                                            xMP[j + 1].settings.mute = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                        fPlayingAudio = true;
                }
            }
            if (fPlayingAudio)
            {
                timer3.Enabled = true;
                if ((MusicPlayStatus == "Y"))
                    G.SaveToRegistry("SaveFolder", "MusicPlay", "N");
            }
            else
            {
                if (MusicPlayStatus == "Y")
                    G.SaveToRegistry("SaveFolder", "MusicPlay", "Y");
                timer2.Enabled = true;
            }
        }

        /// <summary>
        /// The button reads "Menu" while the bar is hidden and "Exit" while it is shown, so the
        /// first click only opens the bar.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {

            if (btnExit.Text == "Menu")
            {
                ShowCmdBar();
            }
            else
            {
                G.fRestart = false;
                Exit_Form();
            }
        }

        /// <summary>
        /// Stores where the show stopped (the full name of file savX, its folder with a trailing
        /// separator, and its name) along with the "Stop" status. It then frees the cell media and
        /// ends the process at once, so no later handler runs.
        /// </summary>
        private void Exit_Form()
        {
            string xDisplayFullName = "";
            timer1.Enabled = false;
            timer2.Enabled = false;
            timer3.Enabled = false;
            timer4.Enabled = false;

            if (!fFromAlbum)
                frmMusic.Dispose();
            x = savX;
            G.SaveToRegistry("SlideShow", "LastDisplayFullName", G.PhotoFiles[x]);
            xPath = new FileInfo(G.PhotoFiles[x]).Directory.FullName + Path.DirectorySeparatorChar;
            xDisplayFullName = new FileInfo(G.PhotoFiles[x]).Name;
            G.SaveToRegistry("SlideShow", "StartupPath", xPath);
            G.SaveToRegistry2("SlideShow", "StartupPath", xPath);
            G.SaveToRegistry2("SlideShow", "StartupName", xDisplayFullName);
            G.SaveToRegistry2("SlideShow", "Status", "Stop");
            if (MusicPlayStatus == "Y") 
                G.SaveToRegistry("SaveFolder", "MusicPlay", "Y");
            this.Visible = false;
            Delete_Midia_Items();
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Frees the page and fill cells only: the player for video cells, the picture box for all
        /// others. The arrays are then dropped, so timer3_Tick and the page builders must not run
        /// again until LoadPhotoVideo makes new ones.
        /// </summary>
        private void Delete_Midia_Items()
        {
            string xErrMsg = "";
            int ErrCode = 0;
            int i;

            for (i = 0; i < PicCnt + PicCntPlus; i++)
            {
                if (V[i].fVideoOn)
                {
                    V[i].Video_Disposed(ref ErrCode, ref xErrMsg);
                    xMP[i].Dispose();

                }
                else
                    xPic[i].Dispose();

            }
            xPanel = null;
            xPic = null;
            xMP = null;
            V = null;
        }
        /// <summary>
        /// Tears down every cell, including the preloaded slots, and rebuilds through timer1_Tick
        /// for the new size; btnBrowse_Click and ChangeMode reach it as well. Errors while
        /// disposing are caught, and only their message is kept.
        /// </summary>
        private void cobSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;
            int ErrCode = 0;
            string strCode = "";
            if (fFirstTime)
                return;
            timer2.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                for (i = 0; i <= PicCnt * 2 + PicCntPlus - 1; i++)
                {
                    xPanel[i].Dispose();
                    xPic[i].Dispose();
                    xMP[i].Dispose();
                    if (V[i].fVideoOn)
                        V[i].Video_Disposed(ref ErrCode, ref strCode);
                }
            }
            catch (Exception exc)
            {
                strCode = exc.Message;
            }

            // The first two characters give the size key used by SetSize, e.g. "2x thumbnail"
            // gives "2x".
            String xSize = cobSize.Text.Substring(0, 2).Trim();
            G.SaveToRegistry("SlideShow", "Size", xSize);
            SetSize(xSize);
            if (!fFirstTime)
                Delete_Midia_Items();
            timer1_Tick(sender, e);
        }
        private void btnNext_Click(object sender, EventArgs e)
        {
            NextScreen();
        }

        /// <summary>
        /// Stops the timers and any videos, then builds the next page at once; G.PhotoCnt already
        /// points past the page shown.
        /// </summary>
        private void NextScreen()
        {
            int i;
            int ErrCode = 0;
            string xErrMsg = "";
            timer3.Enabled = false;
            timer2.Enabled = false;
            timer4.Enabled = false;
            for (i = 0; i <= PicCnt + PicCntPlus - 1; i++)
            {
                if (V[i].fVideoOn)
                {
                    V[i].Video_Disposed(ref ErrCode, ref xErrMsg);
                    xMP[i].Ctlcontrols.stop();
                }
            }
            timer2Tick();
        }
        private void btnPrev_Click(object sender, EventArgs e)
        {
            PrevScreen();
        }

        private void btnStartStop_Click(object sender, EventArgs e)
        {
            // While a video plays timer3 polls and timer2 waits, so either means the show runs.
            if (timer2.Enabled || timer3.Enabled)
            {
                timer2.Enabled = false;
                timer3.Enabled = false;
                btnStartStop.Text = "Start";
                timer4.Enabled = false;
            }
            else
            {
                btnStartStop.Text = "Stop";
                HideCmdBar();
                timer2_Tick(sender, e);
            }
        }

        /// <summary>
        /// Steps back over the page just shown and one page more. E.g. 2x2 with 3 fill cells:
        /// G.PhotoCnt 15 minus 7 minus 4 gives 4. A negative result wraps to the start through
        /// Get_Next_ItemIdx.
        /// </summary>
        private void PrevScreen()
        {
            int i;
            int ErrCode = 0;
            string xErrMsg = "";
            timer3.Enabled = false;
            timer2.Enabled = false;
            timer4.Enabled = false;
            for (i = 0; i <= PicCnt + PicCntPlus - 1; i++)
            {
                if (V[i].fVideoOn)
                {
                    V[i].Video_Disposed(ref ErrCode, ref xErrMsg);
                    xMP[i].Ctlcontrols.stop();
                }
            }

            G.PhotoCnt = G.PhotoCnt - TotalItemLastScreen - PicCnt;
            timer2Tick();
        }
        /// <summary>
        /// Stored in milliseconds, e.g. "12 Sec" gives 12000, the form SetSpeed reads back in Load.
        /// The new interval applies from the next time timer2 is enabled.
        /// </summary>
        private void cobSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            int y;
            y = (int)(Convert.ToDecimal(cobSpeed.Text.Replace("Sec", "").Trim(), System.Globalization.CultureInfo.InvariantCulture) * 1000);
            G.SaveToRegistry("SlideShow", "Speed", y.ToString());
            timer2.Interval = y;
        }

        private void cobSpeed_DropDown(object sender, EventArgs e)
        {

        }

        private void btnBrowse_KeyDown(object sender, KeyEventArgs e)
        {
            Key_Down(sender, e);
        }

        private void btnStartStop_KeyDown(object sender, KeyEventArgs e)
        {
            Key_Down(sender, e);
        }

        private void btnDisplayMode_KeyDown(object sender, KeyEventArgs e)
        {
            Key_Down(sender, e);
        }

        private void cobSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            Key_Down(sender, e);
        }

        private void txtCmd_KeyDown(object sender, KeyEventArgs e)
        {
            Key_Down(sender, e);
        }

        /// <summary>
        /// S shows the bar and toggles start and stop; Right or Enter moves forward, Left moves
        /// back, Esc exits, and any other key shows the bar. txtCmd is cleared so typed characters
        /// do not pile up in it.
        /// </summary>
        private void Key_Down(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.S)
            {
                ShowCmdBar();
                btnStartStop_Click(sender, e);
            }
            else
            {
                if (e.KeyData == Keys.Right || e.KeyData == Keys.Return)
                    NextScreen();
                else if (e.KeyData == Keys.Left)
                    PrevScreen();
                else if (e.KeyData == Keys.Escape)
                    Exit_Form();
                else
                    ShowCmdBar();
                txtCmd.Text = "";
            }
        }

        /// <summary>
        /// Pauses the page timers and opens the folder dialog; its outcome is read from
        /// G.fChooseFolder. On cancel the show resumes. On a choice the folder settings are stored
        /// and the page is rebuilt through cobSize_SelectedIndexChanged.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            string xCurrentdir = "";
            bool xAllSubFolder = false;
            bool xRandomize = false;
            G.fTreeLoading = true;
            xCurrentdir = G.PhotoDir2;
            xAllSubFolder = G.fAllSubFolders;
            xRandomize = G.fRandomize;
            timer2.Enabled = false;
            timer3.Enabled = false;

            G.CurrentDir = G.PhotoDir2;
            frmOpenFolder frmOpenFolder = new frmOpenFolder(G);
            frmOpenFolder.ShowDialog();
            if (!G.fChooseFolder)
            {
                timer2.Enabled = true;
                txtCmd.Focus();
            }
            else
            {
                G.CurrentDir = G.PhotoDir2;
                toolTip1.SetToolTip(btnBrowse, G.PhotoDir2);
                G.SaveToRegistry("SlideShow", "Path", G.PhotoDir2);
                G.SaveToRegistry("SlideShow", "StartupPath", G.PhotoStartupDir);
                G.SaveToRegistry("SlideShow", "fAllSubFolders", G.fAllSubFolders.ToString());
                G.SaveToRegistry("SlideShow", "fRandomize", G.fRandomize.ToString());
                G.SaveToRegistry("SlideShow", "FileOrderBy", G.strOrderBy);
                cobSize_SelectedIndexChanged(sender, e);
                Cursor.Current = Cursors.Default;
                G.fTreeLoading = false;
                txtCmd.Focus();
            }
        }

        /// <summary>
        /// The list reads Fit+Fill, Fit, Stretch. Index 0 fits with fill cells, index 1 fits
        /// without them, and index 2 turns fitting off; both 1 and 2 set xDisplayMode to "Actual".
        /// The index is stored and read back by Load in the menu path.
        /// </summary>
        private void btnDisplayMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            timer2.Enabled = false;

            if (btnDisplayMode.SelectedIndex == 0)
            {
                fFitImage = true;
                G.FitOptionFill = true;
                xDisplayMode = "Fit";
            }
            if (btnDisplayMode.SelectedIndex == 1)   // Actual
            {
                fFitImage = true;
                G.FitOptionFill = false;
                xDisplayMode = "Actual";
            }
            if (btnDisplayMode.SelectedIndex == 2)  //Stretch
            {
                fFitImage = false;
                G.FitOptionFill = false;
                xDisplayMode = "Actual";
            }
            G.SaveToRegistry("SlideShow", "DisplayMode", btnDisplayMode.SelectedIndex.ToString());
            ChangeMode(sender, e);
        }

        /// <summary>
        /// All timers stop before the rebuild so no tick runs on controls that are being disposed.
        /// </summary>
        private void ChangeMode(Object sender, EventArgs e)
        {
            timer1.Enabled = false;
            timer2.Enabled = false;
            timer3.Enabled = false;
            timer4.Enabled = false;
            cobSize_SelectedIndexChanged(sender, e);
            Cursor.Current = Cursors.Default;
            G.fTreeLoading = false;
            txtCmd.Focus();
        }
        private void MyMouseMove(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Hovering the Menu button shows the bar and stretches timer2 and timer4 to 8 seconds, so
        /// the page and the bar stay while a choice is made.
        /// </summary>
        private void OnMouseEnterBtnExit(object sender, EventArgs e)
        {
            if (btnExit.Text == "Menu")
            {
                timer2.Interval = 8000;
                timer4.Interval = 8000;
                ShowCmdBar();
                btnExit.BackColor = System.Drawing.Color.Yellow;
            }

        }
        private void OnMouseLeaveBtnExit(object sender, EventArgs e)
        {
            btnExit.BackColor = System.Drawing.SystemColors.ButtonFace;
        }

        /// <summary>
        /// Acts only while the bar is shown, so repeated calls do nothing. It restores the 3-second
        /// hide delay and the speed interval. btnExit stays visible and reads "Menu", to reopen the
        /// bar.
        /// </summary>
        protected void HideCmdBar()
        {
            if (btnBrowse.Visible)
            {
                // Undoes the 8 s intervals set while hovering.
                timer4.Interval = 3000;
                timer2.Interval = (int)(System.Convert.ToDecimal(cobSpeed.Text.Replace("Sec", "").Trim(), System.Globalization.CultureInfo.InvariantCulture) * 1000);
                btnMusic.Visible = false;
                btnBrowse.Visible = false;
                btnNext.Visible = false;
                btnPrev.Visible = false;
                cobSize.Visible = false;
                cobSpeed.Visible = false;
                btnDisplayMode.Visible = false;
                fFocusTxtCmd = false;
                btnStartStop.Visible = false;
                btnExit.Text = "Menu";
            }
        }
        /// <summary>
        /// timer4 restarts on every call, so the bar hides one full interval after it was last
        /// shown. The music button appears only in the menu path, where frmMusic exists.
        /// </summary>
        protected void ShowCmdBar()
        {
            timer4.Enabled = false;
            if (!btnBrowse.Visible)
            {
                if (!fFromAlbum)
                    btnMusic.Visible = true;
                btnBrowse.Visible = true;
                btnExit.Visible = true;
                btnNext.Visible = true;
                btnPrev.Visible = true;
                cobSize.Visible = true;
                cobSpeed.Visible = true;
                btnDisplayMode.Visible = true;
                btnStartStop.Visible = true;
                btnExit.Text = "Exit";
            }
            timer4.Enabled = true;
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            
            // Esc (character 27) closes the show even when Key_Down is not attached to the focused
            // control.
            const Char Esc = (char)27;
            if (e.KeyChar == Esc)
                Exit_Form();
        }

        /// <summary>
        /// One-shot: ShowCmdBar turns it on again each time.
        /// </summary>
        private void timer4_Tick(object sender, EventArgs e)
        {
            timer4.Enabled = false;
            HideCmdBar();
        }

        /// <summary>
        /// Stops the page timers, so the show stays paused until Start or a key restarts it; the
        /// music form exists only in the menu path, the only path that shows this button.
        /// </summary>
        private void btnMusic_Click(object sender, EventArgs e)
        {
            timer3.Enabled = false;
            timer2.Enabled = false;
            fFocusTxtCmd = false;
            frmMusic.MusicOn = true;
            frmMusic.WindowState = FormWindowState.Normal;
            G.SaveToRegistry("SaveFolder", "MusicPlay", "Y");
            frmMusic.Show();
            frmMusic.Focus();

        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        private void MP1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// components holds the timers and the tooltip; the cell controls live in the form's
        /// Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The item order in cobSpeed, cobSize and btnDisplayMode must stay as it is, because
        /// SetSpeed, SetSize and the display-mode handler map to these indices by position.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMyPhotoMovie));
            this.btnExit = new System.Windows.Forms.Button();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.btnDisplayMode = new System.Windows.Forms.ComboBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.cobSpeed = new System.Windows.Forms.ComboBox();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.cobSize = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.txtCmd = new System.Windows.Forms.TextBox();
            this.timer4 = new System.Windows.Forms.Timer(this.components);
            this.btnMusic = new System.Windows.Forms.PictureBox();
            this.MP1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.btnStartStop = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMusic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MP1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.SystemColors.Window;
            this.btnExit.Font = new System.Drawing.Font("Arial Narrow", 7.8F);
            this.btnExit.Location = new System.Drawing.Point(722, 358);
            this.btnExit.Margin = new System.Windows.Forms.Padding(4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(50, 26);
            this.btnExit.TabIndex = 15;
            this.btnExit.Text = "Exit";
            this.toolTip1.SetToolTip(this.btnExit, "Press ESC key to exit");
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Visible = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timer2
            // 
            this.timer2.Interval = 600;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(111, 291);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(52, 42);
            this.panel1.TabIndex = 14;
            this.panel1.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(111, 55);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(391, 229);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // timer3
            // 
            this.timer3.Interval = 500;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // btnDisplayMode
            // 
            this.btnDisplayMode.FormattingEnabled = true;
            this.btnDisplayMode.Items.AddRange(new object[] {
            "Fit+Fill",
            "Fit",
            "Stretch"});
            this.btnDisplayMode.Location = new System.Drawing.Point(453, 361);
            this.btnDisplayMode.Margin = new System.Windows.Forms.Padding(4);
            this.btnDisplayMode.Name = "btnDisplayMode";
            this.btnDisplayMode.Size = new System.Drawing.Size(80, 24);
            this.btnDisplayMode.TabIndex = 21;
            this.btnDisplayMode.Text = "Fit+Fill";
            this.btnDisplayMode.Visible = false;
            this.btnDisplayMode.SelectedIndexChanged += new System.EventHandler(this.btnDisplayMode_SelectedIndexChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.LightGreen;
            this.btnBrowse.Location = new System.Drawing.Point(142, 358);
            this.btnBrowse.Margin = new System.Windows.Forms.Padding(4);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(120, 26);
            this.btnBrowse.TabIndex = 20;
            this.btnBrowse.Text = "Change Album";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Visible = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // cobSpeed
            // 
            this.cobSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cobSpeed.FormattingEnabled = true;
            this.cobSpeed.ItemHeight = 17;
            this.cobSpeed.Items.AddRange(new object[] {
            "0.1 Sec",
            "0.5 Sec",
            "1 Sec",
            "2 Sec",
            "3 Sec",
            "4 Sec",
            "5 Sec",
            "6 Sec",
            "8 Sec",
            "10 Sec",
            "12 Sec"});
            this.cobSpeed.Location = new System.Drawing.Point(370, 359);
            this.cobSpeed.Margin = new System.Windows.Forms.Padding(0);
            this.cobSpeed.Name = "cobSpeed";
            this.cobSpeed.Size = new System.Drawing.Size(79, 25);
            this.cobSpeed.TabIndex = 19;
            this.cobSpeed.Text = "4 Sec";
            this.cobSpeed.Visible = false;
            this.cobSpeed.SelectedIndexChanged += new System.EventHandler(this.cobSpeed_SelectedIndexChanged);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(270, 359);
            this.btnPrev.Margin = new System.Windows.Forms.Padding(4);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(40, 26);
            this.btnPrev.TabIndex = 18;
            this.btnPrev.Text = "<--";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Visible = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(322, 359);
            this.btnNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(40, 26);
            this.btnNext.TabIndex = 17;
            this.btnNext.Text = "-->";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Visible = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // cobSize
            // 
            this.cobSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cobSize.FormattingEnabled = true;
            this.cobSize.ItemHeight = 17;
            this.cobSize.Items.AddRange(new object[] {
            "1 per screen",
            "2 per screen",
            "4 per screen",
            "6 per screen",
            "8 per screen",
            "9 per screen",
            "16 per screen",
            "20 per screen",
            "2x thumbnail"});
            this.cobSize.Location = new System.Drawing.Point(538, 359);
            this.cobSize.Margin = new System.Windows.Forms.Padding(0);
            this.cobSize.Name = "cobSize";
            this.cobSize.Size = new System.Drawing.Size(112, 25);
            this.cobSize.TabIndex = 16;
            this.cobSize.Text = "2 per screen";
            this.cobSize.Visible = false;
            this.cobSize.SelectedIndexChanged += new System.EventHandler(this.cobSize_SelectedIndexChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // txtCmd
            // 
            this.txtCmd.Location = new System.Drawing.Point(90, 274);
            this.txtCmd.Margin = new System.Windows.Forms.Padding(4);
            this.txtCmd.Multiline = true;
            this.txtCmd.Name = "txtCmd";
            this.txtCmd.Size = new System.Drawing.Size(12, 122);
            this.txtCmd.TabIndex = 22;
            this.txtCmd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCmd_KeyDown);
            // 
            // timer4
            // 
            this.timer4.Interval = 3000;
            this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
            // 
            // btnMusic
            // 
            this.btnMusic.Image = ((System.Drawing.Image)(resources.GetObject("btnMusic.Image")));
            this.btnMusic.Location = new System.Drawing.Point(98, 359);
            this.btnMusic.Margin = new System.Windows.Forms.Padding(4);
            this.btnMusic.Name = "btnMusic";
            this.btnMusic.Size = new System.Drawing.Size(36, 26);
            this.btnMusic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnMusic.TabIndex = 23;
            this.btnMusic.TabStop = false;
            this.btnMusic.Visible = false;
            this.btnMusic.Click += new System.EventHandler(this.btnMusic_Click);
            // 
            // MP1
            // 
            this.MP1.Enabled = true;
            this.MP1.Location = new System.Drawing.Point(514, 55);
            this.MP1.Name = "MP1";
            this.MP1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("MP1.OcxState")));
            this.MP1.Size = new System.Drawing.Size(204, 170);
            this.MP1.TabIndex = 24;
            this.MP1.Visible = false;
            this.MP1.Enter += new System.EventHandler(this.MP1_Enter);
            // 
            // btnStartStop
            // 
            this.btnStartStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.btnStartStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnStartStop.Location = new System.Drawing.Point(654, 358);
            this.btnStartStop.Margin = new System.Windows.Forms.Padding(4);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.Size = new System.Drawing.Size(60, 26);
            this.btnStartStop.TabIndex = 25;
            this.btnStartStop.Text = "Stop";
            this.toolTip1.SetToolTip(this.btnStartStop, "Press ESC key to exit");
            this.btnStartStop.UseVisualStyleBackColor = false;
            this.btnStartStop.Visible = false;
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            // 
            // frmMyPhotoMovie
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 409);
            this.Controls.Add(this.btnStartStop);
            this.Controls.Add(this.MP1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnDisplayMode);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.cobSpeed);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.cobSize);
            this.Controls.Add(this.txtCmd);
            this.Controls.Add(this.btnMusic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMyPhotoMovie";
            this.Text = "frmSlideShow";
            this.Load += new System.EventHandler(this.frmMyPhotoMovie_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMusic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MP1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }
}
