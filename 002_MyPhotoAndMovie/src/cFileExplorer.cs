using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Builds a lazily filled tree. Every folder node gets a blank child so it shows an expand arrow,
/// and EnumerateDirectory replaces that child with the real contents.
/// </summary>
class cFileExplorer
{
    public TreeNode pNode;
    public TreeView tv;

    cGlobal G;
    public cFileExplorer (cGlobal pG) 
    {
        G = pG;
    }

    //
    // * Create Folder & Drive Tree
    //
    public bool CreateTree(TreeView treeView)
    {
        bool fRet = false;
        tv = treeView;

        try
        {
            TreeNode dirs = new TreeNode();
            TreeNode mypcs = new TreeNode();
            TreeNode pics = new TreeNode();

            dirs.Text = "Desktop";
            // Tag holds the special folder name until the first expansion, when EnumerateDirectory
            // replaces it with the real path.
            dirs.Tag = "Desktop";
            dirs.Nodes.Add("");
            treeView.Nodes.Add(dirs);

            mypcs.Text = "Documents";
            mypcs.Tag = "Documents";
            mypcs.Nodes.Add("");
            treeView.Nodes.Add(mypcs);

            pics.Text = "MyPictures";
            pics.Tag = "MyPictures";
            pics.Nodes.Add("");
            treeView.Nodes.Add(pics);

            //
            // * Drive case
            //
            foreach (var drive in DriveInfo.GetDrives())
            {
                TreeNode treeNode = new TreeNode();
                if (drive.DriveType == DriveType.CDRom)
                {
                    // ... For a CD-ROM found on the computer.
                }
                else if (drive.DriveType == DriveType.Fixed)
                {
                    // ... An internal drive.
                }

                treeNode.Text = drive.Name;
                // A DirectoryInfo, which EnumerateDirectory reads through ToString.
                treeNode.Tag = drive.RootDirectory;
                treeNode.Nodes.Add("");
                treeView.Nodes.Add(treeNode);
                //
                // * Set real directory with node name
                //
                // The start directory is PhotoStartupDir, or PhotoDir2 when it is empty, as in
                // EnumerateDirectory.
                if ((G.PhotoStartupDir != "" ? G.PhotoStartupDir : G.PhotoDir2).ToUpper().IndexOf(drive.Name.ToUpper()) >= 0)
                    treeNode.Expand();
                // True once any drive is added. No drives or an exception leaves false.
                fRet = true;
            }
        }
        catch (Exception)
        {
            fRet = false;
        }
        return fRet;
    }

    private void PrintRecursive(TreeNode treeNode)
    {
        // Walk each node recursively.
        foreach (TreeNode tn in treeNode.Nodes)
        {
            PrintRecursive(tn);
        }
    }

    private void CallRecursive(TreeView treeView)
    {
        // Walk each node recursively.
        TreeNodeCollection nodes = treeView.Nodes;
        foreach (TreeNode n in nodes)
        {
            PrintRecursive(n);
        }
    }

    //
    // * Folder List다. 
    //
    public TreeNode EnumerateDirectory(TreeNode parentNode)
    {
        bool fMedia = false;

        try
        {
            DirectoryInfo dirs;
            char[] splitter = { Path.DirectorySeparatorChar };
            // FullPath uses the tree's PathSeparator, which the dialog sets to the same separator.
            string[] parent = parentNode.FullPath.Split(splitter);

            string foldname = "";
            string folder = "";

            folder = parentNode.Tag.ToString();
            //
            // * Set folder name correctly with using true folder node name
            //
            if (parent.GetValue(0).ToString() == folder)
            {
                // Only a special-folder root still has its name in Tag. "Documents" is not a
                // SpecialFolder name, so it maps to Personal, while Desktop and MyPictures match
                // enum names directly.
                if (folder == "Documents") folder = "Personal";
                foreach (Environment.SpecialFolder foldername1 in Enum.GetValues(typeof(Environment.SpecialFolder)))
                {
                    // Personal and MyDocuments share a value, and Mono names it MyDocuments, so
                    // the name is parsed rather than compared.
                    if (foldername1 == (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), folder))
                    {
                        foldname = Environment.GetFolderPath(foldername1);
                        break;
                    }
                }
                for (int i = 1; i < parent.Length; i++)
                {
                    foldname = foldname + parent[i] + Path.DirectorySeparatorChar;
                }
                parentNode.Tag = foldname;
                dirs = new DirectoryInfo(foldname);
            }
            else
            {
                dirs = new DirectoryInfo(parentNode.Tag.ToString());
            }

            //
            // * Remove waiting node
            //
            parentNode.Nodes[0].Remove();

            //
            // * Folder 를 Tree에 추가한다. 숨김 폴더는 제외
            //
            foreach (var dirInfo in dirs.GetDirectories())
            {
                //
                // * 정상적인 폴더가 아니면 추가하지 않는다.
                //
                if ((dirInfo.Attributes.ToString().IndexOf("Hidden") >= 0 // Hidden folder
                        || dirInfo.Attributes.ToString().IndexOf("ReadOnly") >= 0
                        || dirInfo.Attributes.ToString().IndexOf("System") >= 0
                        || dirInfo.FullName == "C:\\Windows")
                        && dirInfo.FullName.IndexOf("C:\\Users") < 0
                        && dirInfo.FullName.IndexOf("C:\\Documents and Settings") < 0)
                    continue;

                //
                // * Media file 만 표시
                //
                // A folder that cannot be read, such as a hidden profile junction, is left out
                // and the listing goes on.
                string[] subDirs;
                try
                {
                    subDirs = Directory.GetDirectories(dirInfo.FullName);
                }
                catch (Exception)
                {
                    continue;
                }
                if (subDirs.Count() == 0)
                {
                    // A folder with no subfolders is listed only if it holds a media file. Folders
                    // with subfolders are always listed.
                    fMedia = false;
                    foreach (FileInfo fileInfo1 in dirInfo.GetFiles())
                    {
                        foreach (string fil in G.Mediafilters)
                        {
                            // The match must start after the first character, so "*.jpg" matches
                            // ".jpg" at index 1. A file with no extension gives an empty string,
                            // which IndexOf finds at 0, so it never counts.
                            if (fil.IndexOf(fileInfo1.Extension.ToLower()) > 0)
                            {
                                fMedia = true;
                                break;
                            }
                        }
                    }
                    if (!fMedia)
                        continue;
                }
                TreeNode directoryNode = new TreeNode();
                directoryNode.Text = dirInfo.Name;
                directoryNode.Tag = dirInfo.FullName;
                directoryNode.Nodes.Add("");
                parentNode.Nodes.Add(directoryNode);
                //
                // *Expand Node if it is real  directory
                //
                string pStart = G.PhotoStartupDir;
                // PhotoStartupDir takes precedence, and PhotoDir2 is used when it is empty.
                if (pStart == "") pStart = G.PhotoDir2;
                // Every folder on the path to the start directory is expanded, and pNode ends at
                // the deepest one. The separator keeps a sibling whose name is a prefix, such as
                // Trip for Trip2, out. Only an exact match is selected.
                if (pStart.ToUpper().IndexOf(dirInfo.FullName.ToUpper() + Path.DirectorySeparatorChar) >= 0)
                {
                    directoryNode.Expand();
                    pNode = directoryNode;
                    if(pStart.ToUpper() == dirInfo.FullName.ToUpper() + Path.DirectorySeparatorChar)
                        tv.SelectedNode = directoryNode;
                }
            }
            //
            // * file 를 Tree에 추가한다.
            //
            foreach (var fileInfo in dirs.GetFiles())
            {
                //
                // * media file만 추가한다.
                //
                fMedia = false;
                foreach (string fil in G.Mediafilters)
                {
                    if (fil.IndexOf(fileInfo.Extension.ToLower()) > 0)
                    {
                        fMedia = true;
                        break;
                    }
                }
                if (fMedia)
                {
                    TreeNode fileNode = new TreeNode();
                    // The "file" tag marks a leaf that has no placeholder child.
                    fileNode.Tag = "file";
                    fileNode.Text = fileInfo.Name;
                    fileNode.ImageIndex = 2;
                    fileNode.SelectedImageIndex = 2;
                    parentNode.Nodes.Add(fileNode);
                }
            }
        }
        catch (Exception)
        {
        }

        // An exception, such as access denied to this folder itself, ends the listing silently. The
        // node keeps whatever was already added.
        return parentNode;
    }

}
