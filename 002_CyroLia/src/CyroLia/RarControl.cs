/*
 * Opens a RAR archive, finds its sibling volumes on disk, and then either reports a volume list
 * without extracting or shows a RarDialog that extracts into a chosen folder. OpenRarFile must run
 * first, because it creates the dialog and the Unrar reader that extract and the progress handler
 * then share. Extraction runs on the UI thread, and the progress handler pumps messages while it
 * runs. Closing the dialog sets the dialog field to null, which ends the read loop and closes the
 * reader. Results leave through NoExtractionEvent, ExtractionCompleteEvent, ErrorEvent and the
 * public compressedFile string.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
namespace CyroLia
{
    class RarControl
    {
        /// <summary>
        /// Created anew by each OpenRarFile; the progress handler and extract both use this same
        /// reader.
        /// </summary>
        Unrar unrar;
        /// <summary>
        /// 0-100 percentile
        /// </summary>
        double percentComplete=0;
        bool isready=false;
        public event NoExtractionEventDelegate NoExtractionEvent=null;
        public event ExtractionCompleteEventDelegate ExtractionCompleteEvent = null;
        public event ExtractErrorEventDelegate ErrorEvent = null;
        /// <summary>
        /// Volume that extract opens; for a multi-part set, OpenRarFile replaces it with the
        /// .part1, .part01 or .part001 volume found in the folder.
        /// </summary>
        private string fileName="";
        /// <summary>
        /// Becomes null once the user closes the form; extract and the progress handler read that
        /// as cancel.
        /// </summary>
        RarDialog dialog;
        /// <summary>
        /// After an open that skips extraction it holds the volume list built in OpenRarFile; after
        /// extract it holds the destination folder instead.
        /// </summary>
        public string compressedFile="";
        public RarControl()
        {

        }
        public void OpenRarFile(string fileName)
        {
            percentComplete = 0;
            isready = false;
            dialog = new RarDialog();
            dialog.extract.Click+=new EventHandler(extract_Click);
            dialog.FormClosed += new FormClosedEventHandler(dialog_FormClosed);
            this.fileName = fileName;
            FileInfo[] infos;
            long totalRarSize = 0;
            if (fileName.ToLower().Contains(".part"))
            //multi-part rar file
            {
                DirectoryInfo dir = new DirectoryInfo(fileName.Substring(0, fileName.LastIndexOf("\\")));
                // Keeps the name up to and including the dot before "part": for
                // C:\d\movie.part2.rar the filter is movie.*rar, which matches every numbered
                // part.
                string filter = fileName.Substring(fileName.LastIndexOf("\\") + 1, fileName.ToLower().LastIndexOf(".part") - fileName.LastIndexOf("\\")) + "*rar";
                infos = dir.GetFiles(filter);
                
                for (int i = 0; i < infos.Length; i++)
                {
                    if (infos[i].Name.ToLower().EndsWith("rar"))
                    {
                        totalRarSize+=infos[i].Length;
                        if (infos[i].Name.ToLower().Contains(".part1.") ||
                            infos[i].Name.ToLower().Contains(".part01.") ||
                            infos[i].Name.ToLower().Contains(".part001."))
                        {
                            this.fileName = infos[i].FullName;
                        }
                    }
                }
            }
            else
            {
                DirectoryInfo dir = new DirectoryInfo(fileName.Substring(0, fileName.LastIndexOf("\\")));
                // Drops the last three characters and appends *: C:\d\movie.rar gives movie.r*,
                // which matches movie.rar together with movie.r00, movie.r01 and so on.
                string filter = fileName.Substring(fileName.LastIndexOf("\\") + 1, fileName.Length - 3 - fileName.LastIndexOf("\\")) + "*";
                infos = dir.GetFiles(filter);
                for (int i = 0; i < infos.Length; i++)
                {
                    totalRarSize+=infos[i].Length;
                }
            }
            // The volumes in name order, whatever order the file system lists them in.
            Array.Sort(infos, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            unrar = new Unrar();
            unrar.ExtractionProgress +=new ExtractionProgressHandler(unrar_ExtractionProgress);
            unrar.Open(fileName, Unrar.OpenMode.Extract);
            unrar.ReadHeader();
            // Only the first header of the passed-in file decides the path. Method 0x30 builds the
            // volume list and raises NoExtractionEvent without showing the dialog; any other
            // method shows the dialog.
            if (unrar.CurrentFile.Method == 0x30)
            {
                if (fileName.ToLower().Contains(".part"))
                {
                    unrar.Open(infos[0].FullName, Unrar.OpenMode.Extract);
                    uint[] properties = unrar.ReadHeaderProperties();
                    properties[0] += 20;
                    unrar.Close();
                    // Each volume adds its path, its first property plus 20, and its length minus
                    // both values: length 1000 with properties 50 and 7 gives 70 and 923. The 20
                    // is added before the subtraction, so it is taken off the length too.
                    compressedFile = infos[0].FullName + " :file-rar=" + properties[0] + " , " + (infos[0].Length - properties[1] - properties[0]);
                    for (int i = 1; i < infos.Length; i++)
                    {
                        unrar.Open(infos[i].FullName, Unrar.OpenMode.Extract);
                        properties = unrar.ReadHeaderProperties();
                        properties[0] += 20;                        
                        unrar.Close();
                        compressedFile = compressedFile + "," + infos[i].FullName + "," + properties[0] + "," + (infos[i].Length - properties[1] - properties[0]);
                    }
                }
                else
                {   
                    // After the ordinal sort, .rar comes after .r00 and .r01, so the last entry is
                    // the .rar volume; it leads the list, followed by the others in name order.
                    unrar.Open(infos[infos.Length - 1].FullName, Unrar.OpenMode.Extract);
                    uint[] properties = unrar.ReadHeaderProperties();
                    properties[0] += 20;
                    
                    unrar.Close();
                    compressedFile = infos[infos.Length - 1].FullName + " :file-rar=" + properties[0] + "," + (infos[infos.Length - 1].Length - properties[1] - properties[0]);
                    for (int i = 0; i < infos.Length - 1; i++)
                    {
                        unrar.Open(infos[i].FullName, Unrar.OpenMode.Extract);
                        properties = unrar.ReadHeaderProperties();
                        properties[0] += 20;
                        unrar.Close();
                        compressedFile = compressedFile + "," + infos[i].FullName + "," + properties[0] + "," + (infos[i].Length - properties[1] - properties[0]);
                    }

                }
                if (NoExtractionEvent != null)
                {
                    this.NoExtractionEvent(this, new EventArgs());
                    
                }
            }
            else
            {
                // The default destination is the archive's own folder.
                dialog.textBox1.Text = fileName.Substring(0, fileName.LastIndexOf("\\"));
                dialog.Show();
            }

        }

        private void extract_Click(object sender, EventArgs e)
        {
            this.extract();
        }
        private void dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            dialog = null;
        }
        private void unrar_ExtractionProgress(object sender, ExtractionProgressEventArgs e)
        {
            // The user closed the dialog, and closing the reader here stops the running
            // extraction.
            if (dialog == null)
            {
                unrar.Close();
                return;
            }
            dialog.progressBar1.Value = (int)unrar.CurrentFile.PercentComplete;
            // Extraction blocks the UI thread, so this lets the dialog repaint and receive the
            // close click.
            Application.DoEvents();
        }
        private void unrar_MissingVolume(object sender, MissingVolumeEventArgs e)
        {
            if (ErrorEvent != null)
                this.ErrorEvent(this, new EventArgs());
           
        }
        private void extract()
        {
            dialog.groupBox2.Enabled = false;
            dialog.extract.Enabled = false;
            dialog.progressBar1.Value = 0;
           
            // The target folder is named after the volume, taken between the last backslash and
            // the last dot: C:\d\movie.part1.rar into C:\out gives C:\out\movie.part1.
            unrar.DestinationPath = dialog.textBox1.Text + "\\" + fileName.Substring(fileName.LastIndexOf("\\") + 1, fileName.LastIndexOf(".") - fileName.LastIndexOf("\\") - 1);
            compressedFile = unrar.DestinationPath;
            DirectoryInfo dir = new DirectoryInfo(compressedFile);
            if(!dir.Exists)
                dir.Create();
            // Cancellation also ends in the catch: once the user closes the dialog the field is
            // null, and the first use of it after the loop throws.
            try
            {
                unrar.Open(fileName, Unrar.OpenMode.Extract);
                while (unrar.ReadHeader()&&dialog!=null)
                {
                    // Entries that would resolve outside the destination, such as ..\x, are
                    // skipped.
                    if (!IsInsideDestination(unrar.DestinationPath, unrar.CurrentFile.FileName))
                        continue;
                    FileInfo info = new FileInfo(unrar.DestinationPath + "\\" + unrar.CurrentFile.FileName);
                    // An existing file is overwritten only when checkBox1 is unchecked.
                    if (!info.Exists || !dialog.checkBox1.Checked)
                    {
                        unrar.Extract();
                    }
                }
                unrar.Close();
                // The dialog is closed here, not by the user, so the field keeps it for the lines below.
                dialog.FormClosed -= new FormClosedEventHandler(dialog_FormClosed);
                dialog.Close();
                if (dialog.checkBox2.Checked)
                {
                    ProcessStartInfo info = new ProcessStartInfo("explorer.exe");
                    info.Arguments = "\"" + compressedFile + "\"";
                    Process.Start(info);
                }

                if (ExtractionCompleteEvent != null)
                    this.ExtractionCompleteEvent(this, new EventArgs());
            }
            catch (Exception)
            {
                unrar.Close();
                // A dialog closed by the user has cancelled the extraction. Otherwise it failed: the
                // dialog can be used again and ErrorEvent tells.
                if (dialog == null)
                    return;
                dialog.groupBox2.Enabled = true;
                dialog.extract.Enabled = true;
                if (ErrorEvent != null)
                    this.ErrorEvent(this, new EventArgs());
                return;
            }
            
            
            
        }
        private static bool IsInsideDestination(string destination, string entryName)
        {
            try
            {
                // A trailing separator keeps a sibling such as C:\out\movie2 from passing as
                // inside C:\out\movie. Rooted names and names that climb with .. resolve elsewhere
                // and fail, and paths that GetFullPath rejects count as outside.
                string root = Path.GetFullPath(destination);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                string target = Path.GetFullPath(Path.Combine(root, entryName));
                return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        internal void clear()
        {
            try
            {

                // Removes the extracted folder under the application directory with all its
                // contents. Any failure, including one from closing the reader, is swallowed and
                // leaves the remaining steps undone.
                string tmpDir = Application.StartupPath + "\\extracted\\";
                if (unrar != null)
                {
                    unrar.Close();
                    unrar.Dispose();
                }
                DirectoryInfo dir = new DirectoryInfo(tmpDir);
                if (dir.Exists)
                {
                    dir.Delete(true);
                }
            }
            catch (Exception)
            {
                return;
            }
        }
        internal int getProgress()
        {            
            // The progress handler writes to the dialog's bar, not to percentComplete, which this
            // class only sets to 0.
            return (int)percentComplete;
        }
        internal bool isReady()
        {
            // Read-and-reset: a true flag is reported once, then cleared.
            bool ready = isready;
            isready = false;
            return ready;
        }
        public delegate void ExtractionCompleteEventDelegate(object sender, EventArgs e);

        public delegate void NoExtractionEventDelegate(object sender, EventArgs e);

        public delegate void ExtractErrorEventDelegate(object sender, EventArgs e);

    }
}
