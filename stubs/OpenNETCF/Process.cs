// Stand-in for OpenNETCF.Diagnostics.Process (the OpenNETCF library for the Compact Framework has
// no desktop build). Start hands the file to System.Diagnostics.Process, which runs a program or
// opens a document with the desktop's handler (xdg-open). Started on the calling program's own
// exe, it brings that program's window to the front, as Windows CE does for a running program,
// instead of starting a second copy.
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace OpenNETCF.Diagnostics
{
    public class Process
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Start(string fileName)
        {
            string path = Path.GetFullPath(fileName.Replace('\\', Path.DirectorySeparatorChar));
            if (path == Assembly.GetCallingAssembly().Location)
            {
                foreach (Form form in Application.OpenForms)
                {
                    form.Activate();
                    form.BringToFront();
                }
                return;
            }
            if (Path.GetExtension(path).ToLowerInvariant() == ".exe")
                System.Diagnostics.Process.Start(path);
            else
                System.Diagnostics.Process.Start("xdg-open", "\"" + path + "\"");
        }
    }
}
