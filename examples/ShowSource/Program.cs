using System;
using System.IO;
using System.Windows.Forms;

namespace ASXDownloader
{
    /// <summary>
    /// Shows the saved HTML page named on the command line in the Page Source window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            frmSource form = new frmSource();
            form.pageSource = File.ReadAllText(args[0]);
            Application.Run(form);
        }
    }
}
