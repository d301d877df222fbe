/*
 * Copies update files from a source folder into a destination folder once a running application
 * has closed, then either asks the user to relaunch it or starts a given program. The constructor
 * stores up to four positional arguments, and Form1_Shown does the work with them. Form1_Shown
 * waits, ends any matching processes, checks both folders and builds the file list. It then copies
 * each file with overwrite, moving the progress bar and collecting errors, and reports the result.
 * Each path out of the handler disposes the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace AppAutoUpdater
{
    public partial class Form1 : Form
    {
        public Form1(string[] args)
        {
            InitializeComponent();
            // Arguments are positional (source, destination, program to launch, process name), and
            // any that are missing leave their field as an empty string.
            if (args.GetLength(0) > 0) _sourceDir = args[0];
            if (args.GetLength(0) > 1) _destDir = args[1];
            if (args.GetLength(0) > 2) _autoLaunch = args[2];
            // The process name is upper-cased here so the match against running processes ignores
            // case.
            if (args.GetLength(0) > 3) _processName = args[3].ToUpper();

            // Only the source is checked here, and the form still opens after the message.
            if (_sourceDir.Length == 0)
            {
                MessageBox.Show("Pass argument of source folder, destination folder and optional exe to relaunch.  Expects 'autoupdate.txt' in source folder for file list to update, if not all files are copied.", "Missing Argument", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private string _sourceDir = "";
        private string _destDir = "";
        private string _autoLaunch = "";
        private string _processName = "";

        private void Form1_Shown(object sender, EventArgs e)
        {
            // With neither folder given, the form closes at once, skipping the wait.
            if (_sourceDir.Length == 0 && _destDir.Length == 0)
            {
                this.Dispose();
                return;
            }

            // The handler runs on the UI thread, so DoEvents lets the waiting label paint before
            // Sleep blocks it.
            Application.DoEvents();
            // wait for application to exit
            Thread.Sleep(1500);

            // if there is a process name given then kill it
            if (_processName.Length > 0)
            {
                // Process.ProcessName carries no ".exe" extension, so the fourth argument must be
                // given without it to match.
                var processlist = from pr in Process.GetProcesses() where pr.ProcessName.ToUpper() == _processName select pr;
                foreach (var process in processlist)
                {
                    // A process of another user, or one that has already exited, is left as it is.
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception) { }
                }
                // The pause after the kills gives the ended processes time to release their files
                // before copying begins.
                Thread.Sleep(2000);
            }
            // switch from waiting label to progress bar
            lblPause.Visible = false;
            progBarMain.Visible = true;
            Application.DoEvents();

            if (_sourceDir.Length == 0)
            {
                MessageBox.Show("Argument for source directory is blank.");
                this.Dispose();
                return;
            }

            // A trailing backslash is added so later concatenation builds valid paths, e.g.
            // "C:\App" becomes "C:\App\" and then "C:\App\autoupdate.txt".
            if (_sourceDir.Length > 0 && _sourceDir.Substring(_sourceDir.Length-1, 1) !="\\")_sourceDir += "\\";
            if (_destDir.Length > 0 && _destDir.Substring(_destDir.Length-1, 1) !="\\") _destDir += "\\";

            if (!System.IO.Directory.Exists(_sourceDir) || !System.IO.Directory.Exists(_destDir))
            {
                if (!System.IO.Directory.Exists(_sourceDir)) MessageBox.Show(String.Format("Source {0} does not exist.", _sourceDir));
                if (!System.IO.Directory.Exists(_destDir)) MessageBox.Show(String.Format("Destination {0} does not exist.", _destDir));
                this.Dispose();
                return;
            }

            string errMsg = "";
            string autoUpdateFileDir = "";
            int count = 0;

            // get the file list to update from 'autoupdate.txt' in the source folder
            string[] fileList;
            if (!File.Exists(String.Format("{0}autoupdate.txt", _sourceDir)))
            {
                // GetFiles returns full paths, so autoUpdateFileDir stays empty and adds no
                // prefix.
                fileList = Directory.GetFiles(_sourceDir, "*.*");
            } else
            {
                // Each line is treated as a name relative to the source folder, which
                // autoUpdateFileDir prefixes.
                fileList = File.ReadAllLines(String.Format("{0}autoupdate.txt", _sourceDir));
                autoUpdateFileDir = _sourceDir;
            }

            // process through the list
            foreach (var line in fileList)
            {
                if (line.Length == 0) continue;
                
                count += 1;
                // Blank lines are skipped but still counted in the total, e.g. four lines with one
                // blank reach only 75 percent.
                double dValue = (double)count / fileList.GetLength(0) * 100;
                progBarMain.Value = (int)dValue;

                // Only fi.Name is used for the target, so a listed "bin\a.dll" lands directly in
                // the destination as "a.dll".
                var fi = new FileInfo(String.Format("{0}{1}", autoUpdateFileDir, line));
                try
                {
                    // overwrite it
                    File.Copy(fi.FullName, String.Format("{0}{1}", _destDir, fi.Name), true); // with overwrite
                }
                catch (Exception ex)
                {
                    // A failed copy adds one line to errMsg, and the loop goes on with the
                    // remaining files.
                    errMsg = String.Format("{0}{1} ({2}){3}", errMsg, fi.FullName, ex.Message, Environment.NewLine);
                }
            }

            // A single failed copy means nothing is relaunched.
            if (errMsg.Length == 0)
            {
                // complete
                if (_autoLaunch.Length == 0)
                {
                    MessageBox.Show("Update complete please relaunch program.", "Update Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                } else
                {
                    // relaunch programme
                    var exeproc = new Process();
                    exeproc.StartInfo.FileName = _autoLaunch;
                    try
                    {
                        exeproc.Start();
                        this.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // After this warning, control falls through to the Dispose below.
                        MessageBox.Show(String.Format("Problem re-launching program!{0}{1} {2}", Environment.NewLine, _autoLaunch, ex.Message), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                this.Dispose();
                return;
            }

            // an error otherwise
            MessageBox.Show(errMsg, "Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.Dispose();
        }
    }
}
