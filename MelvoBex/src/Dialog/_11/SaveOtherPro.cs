/*
 * Copies a list of files, each given as a path relative to the current project folder, into a new
 * folder on a background thread while a borderless progress bar fills, then points the current
 * project at that folder and saves it there. The caller passes type 1 and an object[] holding a
 * List<string> of relative paths and the destination folder. copyFile counts files into fileCount
 * and successCount and calls setBar after each copy. setBar moves itself onto the window's thread,
 * draws the percentage and, at completion, writes the registry value, switches the project paths,
 * saves and closes. A copy error ends the loop and is shown from the window's thread before
 * closing.
 */
using MelvoBex.Root;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace MelvoBex.Dialog._11
{
    public class SaveOtherPro : Form
    {
        /// <summary>
        /// Compared in setBar's catch to tell the copy thread from the window's thread.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Only 1 starts a copy; any other value shows the window with nothing running.
        /// </summary>
        private int type;
        private object objs;
        private ProgressBar progressBar1;
        private System.ComponentModel.IContainer components = null;

        public SaveOtherPro()
        {
            InitializeComponent();
        }

        /// <summary>
        /// objs must be an object[] with a List&lt;string&gt; of relative paths at index 0 and the
        /// destination folder at index 1.
        /// </summary>
        public SaveOtherPro(int type, object objs)
        {
            InitializeComponent();
            this.type = type;
            this.objs = objs;
        }

        /// <summary>
        /// Written by the copy thread and read by setBar on the window's thread.
        /// </summary>
        private int fileCount, successCount;

        private void SaveOtherPro_Load(object sender, EventArgs e)
        {
            if (type == 1)
            {
                thread = new Thread(new ParameterizedThreadStart(copyFile));
                thread.IsBackground = true;
                thread.Start(objs);
            }
        }

        private void copyFile(object objs)
        {
            try
            {
                object[] objArrayss = (object[])objs;
                List<string> path = (List<string>)objArrayss[0];

                fileCount = path.Count;
                successCount = 0;

                string savePath = objArrayss[1].ToString();
                // With an empty list the loop never runs, so this call alone completes the job:
                // setBar sees fileCount 0, shows 100 and saves.
                if (fileCount == 0) setBar(savePath);

                foreach (string item in path)
                {
                    // The destination keeps the item's relative layout, e.g. destination "Out" and
                    // item "img\a.png" give "Out\img\a.png".
                    string s = savePath + "\\" + item;
                    string p = FileClass.getFilePath(s);
                    // The target folder is created and any existing file removed first, because
                    // File.Copy without overwrite throws if the file exists.
                    FileClass.BulidDir(p);
                    FileClass.DelFile(s);
                    // The source still resolves under the old project path, which setBar replaces
                    // only after the last copy.
                    File.Copy(TempVar.Pdata.Project_path + "\\" + item, s);
                    successCount++;
                    setBar(savePath);
                }
            }
            catch (Exception ex)
            {
                // The form can't be touched from this thread, so the message and Close are queued
                // to the window's thread; files after the failing one are not copied.
                this.BeginInvoke(new MethodInvoker(delegate
                {
                    MessageBox.Show(this, ex.Message, this.Text);
                    this.Close();
                }));
            }
        }

        delegate void Flush(String path);

        private void setBar(string path)
        {
            try
            {
                if (this.progressBar1.InvokeRequired)
                {
                    this.progressBar1.Invoke(
                        new Flush(setBar),
                        new object[] { path });
                }
                else
                {
                    // Truncates, e.g. 2 of 3 copied gives 66.
                    int c = this.fileCount == 0 ? 100 : (int)((double)this.successCount / (double)this.fileCount * 100.0);//进度比
                    if (c > 100) return;
                    this.progressBar1.Value = c;
                    // The paths are switched before saveProject so the project is written into the
                    // new folder.
                    if (this.successCount >= this.fileCount)
                    {
                        RegistryUser regUser = new RegistryUser();
                        regUser.writeREG("nextOpenPorject", path + "\\avgEditor.pelrazoO");
                        TempVar.Pdata.Project_path = TempVar.ProjectPath = path;
                        if (!ProjectClass.saveProject()) MessageBox.Show(this, "保存失败！", this.Text);
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only a failure on the window's thread is shown; an Invoke from the copy thread
                // fails only once the window is gone.
                if (Thread.CurrentThread == thread) return;
                MessageBox.Show(this, ex.Message, this.Text);
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(5, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(373, 11);
            this.progressBar1.TabIndex = 0;
            // 
            // SaveOtherPro
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(387, 36);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveOtherPro";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "另存为";
            this.TopMost = true;
            this.Load += new EventHandler(this.SaveOtherPro_Load);
            this.ResumeLayout(false);
        }
    }
}
