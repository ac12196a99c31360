/*
 * Shows a directory tree where the user picks a folder or a media file, previews a picked image or
 * video, and on Choose writes the album folder, start folder, order and subfolder flags into the
 * shared cGlobal, then reloads its sorted file list. Tree nodes are filled through cFileExplorer
 * only when first expanded. If the folder holds no matching media, or the reload yields no files,
 * the earlier album values are put back and the list is read again, so the previous album stays in
 * place. Option changes and preview clicks send focus back to the tree.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MyPhotoAndMovie
{
    public partial class frmOpenFolder : Form
    {
        cFileExplorer fe;
        /// <summary>
        /// Folder path of the current tree selection; it stays empty until AfterSelect runs, which
        /// is why Choose starts disabled.
        /// </summary>
        string tPath = "";
        cGlobal G;

        public frmOpenFolder(cGlobal pG)
        {
            G = pG;
            fe = new cFileExplorer(G);
            InitializeComponent();
        }

        private void frmOpenFolder_Load(object sender, EventArgs e)
        {
            // Centres the form on the primary screen: a 1920-pixel-wide screen and a
            // 1080-pixel-wide form give Left = (1920 - 1080) / 2 = 420.
            this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
            this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
            // Only these three stored values check a button; any other value leaves none checked,
            // and Choose then keeps the stored strOrderBy.
            if (G.strOrderBy == "CreateTime") rdCreateTime.Checked = true;
            if (G.strOrderBy == "FileName") rdFileName.Checked = true;
            if (G.strOrderBy == "Random") rdRandom.Checked = true;
            btnChoose.Enabled = false;
            G.fChooseFolder = false;

            fe.CreateTree(trwFileExplorer);
            // Arms a single tick after 1000 ms that switches Choose off again; the tick handler
            // also disables the timer, so it fires once.
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            btnChoose.Enabled = false;
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            // Snapshot of the shared settings, so that a rejected choice can restore the previous
            // album.
            string originalPhotoDir2 = G.PhotoDir2;
            string originalLastDisplayFullName = G.LastDisplayFullName;
            string originalPhotoStartupDir = G.PhotoStartupDir, originalOrderBy = G.strOrderBy;
            bool originalAllSubFolders = G.fAllSubFolders, originalRandomize = G.fRandomize;
            btnChoose.Enabled = false;
            G.fChooseFolder = true;

            // Only media files?
            bool anyMediaFile = false;
            // Only files directly in tPath are scanned, even when a subfolder mode is picked.
            string[] allFiles = System.IO.Directory.GetFiles(tPath);

            for (int i = 0; i < allFiles.Length; i++)
            {
                for (int j = 0; j < G.Mediafilters.Length; j++)
                {
                    // Drops the first character of each filter and looks for the rest past index 0
                    // of the lowercased path; with a filter such as "*.jpg", the path "c:\a\b.JPG"
                    // matches because ".jpg" is found at index 6.
                    if (allFiles[i].ToLower().IndexOf(G.Mediafilters[j].Substring(1).ToLower()) > 0)
                    {
                        anyMediaFile = true;
                        break;  // break j for-loop
                    }
                }
                if (anyMediaFile) break; // break i for-loop
            }

            // AfterSelect may have changed LastDisplayFullName, so both values are restored and
            // the list is re-read; the dialog stays open with Choose enabled.
            if (!anyMediaFile)
            {
                MessageBox.Show("There is no media files in the selected folder. Pleaase select another folder or sub-folder.");
                btnChoose.Enabled = true;
                G.PhotoDir2 = originalPhotoDir2;
                G.LastDisplayFullName = originalLastDisplayFullName;
                G.get_SortedFiles(G.fAllSubFolders);
                return; // no updates for G.PhotoDir2
            }

            G.PhotoDir2 = tPath + Path.DirectorySeparatorChar;
            G.PhotoStartupDir = ""; // it means: start anywhere
            G.fAllSubFolders = false;
            G.fRandomize = false;
            if (rdCreateTime.Checked) G.strOrderBy = "CreateTime";
            if (rdFileName.Checked) G.strOrderBy = "FileName";
            // Random mode needs both the order string and fRandomize; the other two orders leave
            // fRandomize false, as set just above.
            if (rdRandom.Checked)
            {
                G.strOrderBy = "Random";
                G.fRandomize = true;
            }
            if (rSelectedFolder.Checked) G.fAllSubFolders = true;   // Parent folder mode.
            if (rStartFromFolder.Checked)    // Start from Folder mode.
            {
                G.PhotoStartupDir = tPath + Path.DirectorySeparatorChar;                                               // Folder to Start
                // Example: tPath "C:\Pics\2020" gives a start folder of "C:\Pics\2020\";
                // FileInfo's Directory is "C:\Pics\2020", whose Parent is "C:\Pics", so the album
                // becomes "C:\Pics\" and reading begins at the chosen subfolder.
                G.PhotoDir2 = new System.IO.FileInfo(G.PhotoStartupDir).Directory.Parent.FullName + Path.DirectorySeparatorChar;  // Parent folder
                G.fAllSubFolders = true;
            }
            trwFileExplorer.Focus();
            Cursor.Current = Cursors.WaitCursor;                    // show Wait Cursor
            Cursor.Current = Cursors.WaitCursor;                    // show Wait Cursor
            // Results land in TotalPhotoCnt and PhotoFiles, which decide below whether the choice
            // is accepted.
            G.get_SortedFiles(G.fAllSubFolders);                    // Read Photo Files
            if (G.TotalPhotoCnt == 0 || G.PhotoFiles == null)
            {
                MessageBox.Show("The selected folder is empty or you cannot select 'All SubFolders' option. You may select another folder.");
                btnChoose.Enabled = true;
                G.PhotoDir2 = originalPhotoDir2;
                G.LastDisplayFullName = originalLastDisplayFullName;
                // The options set above are put back too, so the list is the previous album's.
                G.PhotoStartupDir = originalPhotoStartupDir;
                G.strOrderBy = originalOrderBy;
                G.fAllSubFolders = originalAllSubFolders;
                G.fRandomize = originalRandomize;
                G.get_SortedFiles(G.fAllSubFolders);
                return; // no updates for G.PhotoDir2
            }
            Close();    // not Dispose(): under Mono a disposed modal dialog keeps the keyboard focus
            Cursor.Current = Cursors.Default;    // back to Normal Cursor
        }

        private void trwFileExplorer_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // A first child with empty text marks a node whose subfolders have not been read yet,
            // so each node is enumerated only on its first expand; the returned node is not used.
            if (e.Node.Nodes[0].Text == "")
            {
                TreeNode top = fe.EnumerateDirectory(e.Node);
            }
        }

        private void trwFileExplorer_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string originalPhotoDir2 = G.PhotoDir2;
            string originalLastDisplayFullName = G.LastDisplayFullName;
            btnChoose.Enabled = true;
            G.fChooseFolder = true;

            // Folder nodes carry their path in Tag, while file nodes carry the marker string
            // "file".
            tPath = trwFileExplorer.SelectedNode.Tag.ToString();
            // Cleared for folder selections; only a file selection sets a file to start from.
            G.LastDisplayFullName = "";
            // Captions are reset on every selection so the suffixes appended below do not
            // accumulate.
            rSelectedFolder.Text = "The selected folder";
            rStartFromFolder.Text = "Starting from the selected folder";
            if (tPath == "file")
            {
                // The file's folder is the Tag that EnumerateDirectory gave its parent node;
                // FullPath starts with the root's text, which is no folder under Desktop,
                // Documents or MyPictures.
                tPath = trwFileExplorer.SelectedNode.Parent.Tag.ToString();
                G.LastDisplayFullName = trwFileExplorer.SelectedNode.Text;

                // picture preview
                pic1.Visible = false;
                MP1.Visible = false;
                // The preview controls are hidden first, so selecting a file in neither format
                // shows no preview.
                if (G.PicFormat(G.LastDisplayFullName))
                {
                    rSelectedFolder.Text += " (from this image)";
                    rStartFromFolder.Text += " (from this image)";
                    pic1.Image = Image.FromFile(Path.Combine(tPath, G.LastDisplayFullName));
                    pic1.Visible = true;
                }

                if (G.VideoFormat(G.LastDisplayFullName))
                {
                    rSelectedFolder.Text += " (from this video)";
                    rStartFromFolder.Text += " (from this video)";
                    MP1.URL = Path.Combine(tPath, G.LastDisplayFullName);
                    // The player takes the image preview's position and size, so a video preview
                    // appears in the same spot.
                    MP1.Location = pic1.Location;
                    MP1.Width = pic1.Width;
                    MP1.Height = pic1.Height;
                    MP1.Visible = true;
                }
            }
        }

        private void rdLastWriteDate_CheckedChanged(object sender, EventArgs e)
        {
            trwFileExplorer.Focus();
        }

        /// <summary>
        /// Each option and preview handler only returns focus to the tree, so keyboard browsing
        /// continues after clicking elsewhere.
        /// </summary>
        private void rdRandom_CheckedChanged(object sender, EventArgs e)
        {
            trwFileExplorer.Focus();
        }

        private void rdCreateTime_CheckedChanged(object sender, EventArgs e)
        {
            trwFileExplorer.Focus();
        }

        private void rdFileName_CheckedChanged(object sender, EventArgs e)
        {
            trwFileExplorer.Focus();
        }

        private void rSelectedFolder_CheckedChanged(object sender, EventArgs e)
        {
            trwFileExplorer.Focus();
        }

        private void rStartFromFolder_CheckedChanged(object sender, EventArgs e)
        {
            trwFileExplorer.Focus();
        }

        private void MP1_Enter(object sender, EventArgs e)
        {
            trwFileExplorer.Focus();
        }

        private void pic1_Click(object sender, EventArgs e)
        {
            trwFileExplorer.Focus();
        }
    }
}
