using System;
using System.Windows.Forms;

namespace MyPhotoAndMovie
{
    static class Program
    {
        /// <summary>
        /// The slideshow form reads its own arguments through Environment.GetCommandLineArgs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMyPhotoMovie(new cGlobal()));
        }
    }
}
