/*
 * Opens the given file with the system's default handler when it exists on disk, and otherwise
 * shows a localized warning box instead of starting anything.
 */
using System.IO;
using System.Windows.Forms;
using OpenNETCF.Diagnostics;
namespace Calc
{
    /// <summary>
    /// Starts external programs.
    /// </summary>
    class CustomProcess
    {
        public static void StartProcess(string filename)
        {
            // Open process
            FileInfo fis = new FileInfo(filename);
            if (fis.Exists)
            {
                Process.Start(filename);
            }
            else
            {
                MessageBox.Show(Languages.GetMessage("C-07"), Languages.GetMessage("C-04"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
