/*
 * Downloads a setup executable into the temp folder, one timer tick at a time, and reports the
 * outcome through DialogResult. The Load handler opens the HTTP response and the target file, then
 * starts two one-second timers. The download timer copies one buffer per tick into the file and
 * updates the progress bar and percent label. The style timer animates dots in the caption. A
 * complete copy puts the file path in Tag and returns OK, a failed read returns Cancel, and
 * closing stops both timers and closes both streams.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using MelvoBex.Properties;
using MelvoBex.Root;
using Timer = System.Windows.Forms.Timer;

namespace MelvoBex.Mall_New.NetGuide
{
    /// <summary>
    /// 下载窗口
    /// </summary>
    public class NetDownloadDialog : Form
    {
        private WebRequest _dlRequest;
        private WebResponse _dlResponse;
        private Stream _connectStream;
        private Stream _setupStream;
        private Byte[] _buffer;
        /// <summary>
        /// Buffer size in kilobytes: 100 gives a 102400-byte read per tick, so with the one-second
        /// interval at most about 100 KB is copied each second.
        /// </summary>
        private Int32 _kbValue;
        private Int32 _readCount;
        private Int64 _totalLength;
        /// <summary>
        /// Bytes written so far, also used as the file offset for the next write and compared with
        /// _totalLength to detect completion.
        /// </summary>
        private Int64 _currentLength;
        private Timer _downloadWork;
        private Timer _styleWork;
        private String _url;
        private String _fileName;
        private String _downloadPath;
        private String _title;
        /// <summary>
        /// Dots currently on the caption; starting at 9 makes the first tick show the plain title.
        /// </summary>
        private Int32 _count;
        private ProgressBar pbProcess;
        private Label lblValue;
        private IContainer components = null;

        public NetDownloadDialog()
        {
            InitializeComponent();
            InitializeOfCustom();
        }

        private void InitializeOfCustom()
        {
            _title = "正在为您下载";
            _count = 9;
            _url = WebClass.CLOUD_BASE_URL + "/spec/pak/dotNetFx45_Full_setup.exe?v=20161020";
            _fileName = "\\dotNetFx45_Full_setup.exe";
            _downloadPath = Path.GetTempPath();
            _totalLength = 0;
            _currentLength = 0;
            _kbValue = 100;
            _readCount = 0;

            _downloadWork = new Timer();
            _downloadWork.Interval = 1000;
            _downloadWork.Tick += downloadWork_Tick;

            _styleWork = new Timer();
            _styleWork.Interval = 1000;
            _styleWork.Tick += styleWork_Tick;


            this.FormClosed += NetDownloadDialog_FormClosed;
            this.Icon = Resources.TOOL_ICO;
        }

        /// <summary>
        /// A tick with _count at 9 restores the plain title and resets the count, and every other
        /// tick appends a dot, so the caption grows from zero to nine dots over ten ticks and then
        /// starts again.
        /// </summary>
        private void styleWork_Tick(Object sender, EventArgs e)
        {
            if (_count == 9)
            {
                this.Text = _title;
                _count = 0;
            }
            else
            {
                this.Text += ".";
                _count++;
            }
        }

        /// <summary>
        /// Both streams must exist before the timers start, because every download tick reads from
        /// the response and writes to the file.
        /// </summary>
        private void NetDownloadDialog_Load(Object sender, EventArgs e)
        {
            _dlRequest = WebRequest.Create(_url);
            _dlRequest.Method = "GET";
            _dlRequest.Credentials = CredentialCache.DefaultCredentials;
            _dlResponse = _dlRequest.GetResponse();
            _totalLength = _dlResponse.ContentLength;
            _connectStream = _dlResponse.GetResponseStream();
            pbProcess.Maximum = (Int32)_totalLength;
            pbProcess.Minimum = 0;
            // A file left at this path by an earlier run is removed, so the download starts from
            // an empty file.
            if (File.Exists(_downloadPath + _fileName))
            {
                File.Delete(_downloadPath + _fileName);
            }
            _setupStream = File.Create(_downloadPath + _fileName);
            _styleWork.Start();
            _downloadWork.Start();
        }

        /// <summary>
        /// Runs on every close, including one caused by a tick setting DialogResult; the timers are
        /// stopped before the streams are closed, and any exception here makes the result Cancel.
        /// </summary>
        private void NetDownloadDialog_FormClosed(Object sender, FormClosedEventArgs e)
        {
            try
            {
                if (_downloadWork.Enabled)
                {
                    _downloadWork.Stop();
                }
                if (_styleWork.Enabled)
                {
                    _styleWork.Stop();
                }
                Thread.Sleep(500);
                _setupStream.Close();
                _setupStream.Dispose();
                _connectStream.Close();
                _connectStream.Dispose();
                // A user close that did not follow a finished download is reported as Cancel.
                if (e.CloseReason == CloseReason.UserClosing && DialogResult != DialogResult.OK)
                {
                    DialogResult = DialogResult.Cancel;
                }
            }
            catch
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void downloadWork_Tick(Object sender, EventArgs e)
        {
            if (_currentLength == _totalLength)
            {
                Thread.Sleep(1000);
                _downloadWork.Stop();
                _styleWork.Stop();
                _connectStream.Close();
                _connectStream.Dispose();
                _setupStream.Close();
                _setupStream.Dispose();
                // The caller reads the downloaded file's full path from Tag once the dialog
                // returns OK.
                this.Tag = _downloadPath + _fileName;
                DialogResult = DialogResult.OK;
            }
            else
            {
                _buffer = new Byte[(_kbValue * 1024)];
                try
                {
                    _readCount = _connectStream.Read(_buffer, 0, _buffer.Length);
                }
                catch (IOException)
                {
                    _readCount = 0;
                }
                // Zero bytes read, or an IOException, before _totalLength is reached ends the
                // download as Cancel.
                if (_readCount == 0)
                {
                    _downloadWork.Stop();
                    _styleWork.Stop();
                    DialogResult = DialogResult.Cancel;
                    return;
                }
                _setupStream.Seek(_currentLength, SeekOrigin.Begin);
                _setupStream.Write(_buffer, 0, _readCount);
                _currentLength += _readCount;
                pbProcess.Step = _readCount % (Int32)_totalLength;
                pbProcess.PerformStep();
                // The ratio is rounded to two decimals and then scaled, so 51200 of 102400 bytes
                // gives 0.5 and shows "50%".
                lblValue.Text = (Math.Round((Double)_currentLength / (Double)_totalLength, 2) * 100).ToString() + "%";
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pbProcess = new System.Windows.Forms.ProgressBar();
            this.lblValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbProcess
            // 
            this.pbProcess.Location = new System.Drawing.Point(12, 28);
            this.pbProcess.Name = "pbProcess";
            this.pbProcess.Size = new System.Drawing.Size(280, 25);
            this.pbProcess.TabIndex = 0;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblValue.Location = new System.Drawing.Point(301, 33);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(21, 14);
            this.lblValue.TabIndex = 1;
            this.lblValue.Text = "0%";
            // 
            // NetDownloadDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 81);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.pbProcess);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetDownloadDialog";
            this.Load += new System.EventHandler(this.NetDownloadDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
