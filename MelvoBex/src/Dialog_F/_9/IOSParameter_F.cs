/*
 * Collects iOS packaging settings from a dialog, turns the chosen icons and preview pictures into
 * fixed-size images, writes the options to an XML file and uploads all of these files
 * asynchronously. The dialog calls init to prepare the icon size table and refill the controls
 * from Root.TempVar.ios. ClickOk then runs validation, icon resizing, preview resizing, XML
 * writing and uploading in that order, because each step fills the paths the next one reads.
 * Upload callbacks count successes and drive the progress bar, and once every expected file has
 * arrived the settings are remembered and the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;

namespace MelvoBex.Dialog_F._9
{
    public class IOSParameter_F
    {
        /// <summary>
        /// The dialog whose controls this class reads and writes.
        /// </summary>
        private Dialog._9.IOSParameter main;
        /// <summary>
        /// Full local path of the 512 icon written by clipIcon, uploaded by upLoad.
        /// </summary>
        private string bigIconName;
        private List<string> smallIconNames;
        private List<string> bigPreviewName;
        private List<string> smallPreviewNames;
        private string saveXmlPath;
        /// <summary>
        /// Source bitmaps from selectIcon, or loaded lazily in clipIcon; check only tests their
        /// size when they are non-null.
        /// </summary>
        private Bitmap bigBit;
        private Bitmap smallBit;
        public clipItemEx imgBig;
        public clipItemEx imgBigTemp;
        public clipItemEx smallTemp;
        public List<clipItemEx> imgSmallList;
        /// <summary>
        /// Built once per instance from the project path current at construction.
        /// </summary>
        private string BasePath = Root.TempVar.Pdata.Project_path + "\\Pack\\P_IOS\\";
        /// <summary>
        /// Start as bare file names and are turned into full paths under Icons by clipIcon;
        /// saveISOInfo records them as the remembered icons.
        /// </summary>
        private string bigIconNameTemp = "big-Icon-512.png";
        private string smallIconNameTemp = "small-Icon-152.png";
        /// <summary>
        /// Expected upload count and completed count; setBar finishes the run when they match.
        /// </summary>
        private int total = 0;
        private int successCount = 0;
        // The local files of this run that failed once and were sent again.
        private List<string> resent = new List<string>();

        private delegate void Flush(int value, string msg);

        public IOSParameter_F(Dialog._9.IOSParameter ios)
        {
            main = ios;
        }

        public void init()
        {
            imgInfoInit();
            loadInfo();
        }

        public void loadInfo()
        {
            // Nothing remembered from an earlier run leaves the controls as they are.
            if (Root.TempVar.ios == null)
                return;
            if (File.Exists(Root.TempVar.ios.BigIcon))
                main.txtIconBig.Text = Root.TempVar.ios.BigIcon;
            if (File.Exists(Root.TempVar.ios.SmallIcon))
                main.txtIconSmall.Text = Root.TempVar.ios.SmallIcon;
            // Icon regeneration is forced on when either remembered icon file is missing.
            main.chbChangeIcon.Checked = main.txtIconBig.Text == "" || main.txtIconSmall.Text == "";
            main.txtDirecte.Text = Root.TempVar.ios.GameMsg;
            // Black marks real text; enter, leave and check treat DarkGray as the placeholder.
            main.txtDirecte.ForeColor = Color.Black;
            main.rdoUser.Checked = !Root.TempVar.ios.IsSystemFont;
            main.rdoYesFast.Checked = Root.TempVar.ios.IsFastShow;
            main.rdoYesClip.Checked = Root.TempVar.ios.IsClip;
            // A stored rate other than these five leaves every frame button untouched.
            switch (Root.TempVar.ios.GameFrame)
            {
                case 12:
                    main.rdo12.Checked = true;
                    break;
                case 24:
                    main.rdo24.Checked = true;
                    break;
                case 30:
                    main.rdo30.Checked = true;
                    break;
                case 40:
                    main.rdo40.Checked = true;
                    break;
                case 60:
                    main.rdo60.Checked = true;
                    break;
            }
            // Remembered preview files that no longer exist are skipped.
            foreach (string preview in Root.TempVar.ios.BigPriviewImg)
            {
                if (File.Exists(preview))
                    main.previewPic1.AddItem(preview);
            }
            updateBtnText();
        }

        private void updateBtnText()
        {
            // Shows the count against the limit of 9 that addPrePic enforces.
            main.btnAddPic.Text = "添加预览图片(" + main.previewPic1.Items.Count + "/9)";
        }

        public void selectIcon(bool isBig = true)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "PNG图像(*.png)|*.png";
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            if (isBig)
            {
                main.txtIconBig.Text = dialog.FileName;
                // Keeping the bitmap lets check test its size and lets clipIcon resize it without
                // reloading.
                bigBit = (Bitmap)Root.ImageClass.loadImage(dialog.FileName);
                main.picBig.Image = bigBit;
            }
            else
            {
                main.txtIconSmall.Text = dialog.FileName;
                smallBit = (Bitmap)Root.ImageClass.loadImage(dialog.FileName);
                main.picSmall.Image = smallBit;
            }
        }

        public void refreshBigIcon()
        {
            // Null when the typed path is missing, unreadable or not a PNG, which clears the
            // picture box.
            main.picBig.Image = loadImagePNG(main.txtIconBig.Text);
            if (main.picBig.Image == null)
            {
                MessageBox.Show("请选择正确格式的PNG图片。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                main.btnIconBig.Focus();
            }
        }

        public void refreshSmallIcon()
        {
            main.picSmall.Image = loadImagePNG(main.txtIconSmall.Text);
            if (main.picSmall.Image == null)
            {
                MessageBox.Show("请选择正确格式的PNG图片。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                main.btnIconSmall.Focus();
            }
        }

        public void enter()
        {
            // Only the DarkGray placeholder is cleared on focus, so typed text is kept.
            if (main.txtDirecte.ForeColor == Color.DarkGray)
            {
                main.txtDirecte.Text = "";
                main.txtDirecte.ForeColor = Color.Black;
            }
        }

        public void leave()
        {
            // An empty box gets the placeholder text and the DarkGray marker back.
            if (main.txtDirecte.Text == "")
            {
                main.txtDirecte.Text = "请简单介绍下自己的游戏吧。";
                main.txtDirecte.ForeColor = Color.DarkGray;
            }
        }

        public void addPrePic()
        {
            // Refuses outright at exactly 9; a multi-selection is cut off inside the loop instead.
            if (main.previewPic1.Items.Count == 9)
            {
                MessageBox.Show("预览图最多为9张~", "提示");
                return;
            }
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "图像文件(*.jpg,*.png)|*.jpg;*.png";
            dialog.Multiselect = true;
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            foreach (string fileName in dialog.FileNames)
            {
                // Files past the ninth in one selection are silently dropped.
                if (main.previewPic1.Items.Count >= 9)
                    break;
                main.previewPic1.AddItem(fileName);
            }
            updateBtnText();
        }

        public void delPrePic()
        {
            main.previewPic1.DelItem(main.previewPic1.SelectedIndex);
            updateBtnText();
        }

        public void ClickOk()
        {
            string msg = "";
            // A failed check stops before any file is written or uploaded.
            if (!check(ref msg))
            {
                MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            main.lblMsg.Text = "正在截图……";
            main.panel2.Visible = true;
            // Order matters: clipIcon and clipPreviewImg fill the path lists and ToXMLFile sets
            // saveXmlPath, all of which upLoad reads.
            clipIcon();
            clipPreviewImg();
            ToXMLFile();
            upLoad();
            // Set before the uploads finish; a failed upload clears it, and setBar sets it again
            // and closes the dialog once every upload succeeds.
            main.isOk = true;
        }

        private bool check(ref string msg)
        {
            // Only the text boxes are tested; a path typed by hand without a bitmap skips the size
            // checks below.
            if (main.txtIconBig.Text == "" || main.txtIconSmall.Text == "")
            {
                msg = "请设置游戏图标。";
                return false;
            }
            // Sources smaller than the largest target would be upscaled, e.g. a 300×300 big icon
            // fails here.
            if (bigBit != null && (bigBit.Width < 512 || bigBit.Height < 512))
            {
                msg = "大图标原图尺寸小于指定尺寸，裁剪后的图标会模糊，\n建议按指定尺寸（512*512）设置。";
                return false;
            }
            if (smallBit != null && (smallBit.Width < 152 || smallBit.Height < 152))
            {
                msg = "小图标原图尺寸小于指定尺寸，裁剪后的图标会模糊，\n建议按指定尺寸（152*152）设置。";
                return false;
            }
            // The placeholder colour means the description was never filled in.
            if (main.txtDirecte.ForeColor == Color.DarkGray)
            {
                msg = "请填写游戏说明介绍。";
                return false;
            }
            return true;
        }

        public void imgInfoInit()
        {
            // Ten small icon sizes, 29 up to 152, all resized from the one small source; the big
            // 512 entry is kept apart.
            imgSmallList = new List<clipItemEx>();
            imgSmallList.Add(new clipItemEx(29, 29, "single-Icon-Small.png"));
            imgSmallList.Add(new clipItemEx(50, 50, "single-Icon-Small-50.png"));
            imgSmallList.Add(new clipItemEx(57, 57, "single-Icon.png"));
            imgSmallList.Add(new clipItemEx(58, 58, "single-Icon-Small@2x.png"));
            imgSmallList.Add(new clipItemEx(72, 72, "single-Icon-72.png"));
            imgSmallList.Add(new clipItemEx(76, 76, "single-76.png"));
            imgSmallList.Add(new clipItemEx(80, 80, "single-Icon-80.png"));
            imgSmallList.Add(new clipItemEx(114, 114, "single-Icon@2x.png"));
            imgSmallList.Add(new clipItemEx(120, 120, "single-Icon-120.png"));
            imgSmallList.Add(new clipItemEx(152, 152, "single-152.png"));
            imgBig = new clipItemEx(512, 512, "iTunesArtwork");
        }

        public void clipIcon()
        {
            smallIconNames = new List<string>();
            string iconDir = BasePath + "Icons";
            // Reassigns the field from its file name, so a second 确定 after a failed upload keeps
            // the same path.
            smallIconNameTemp = iconDir + "\\" + Root.FileClass.getFileName(smallIconNameTemp);
            // An icon restored by loadInfo has no bitmap yet, so it is loaded here.
            if (main.chbChangeIcon.Checked && smallBit == null)
                smallBit = (Bitmap)Root.ImageClass.loadImage(main.txtIconSmall.Text);
            // Paths are recorded even when the checkbox is off and nothing is written; upLoad then
            // ignores them.
            foreach (clipItemEx item in imgSmallList)
            {
                string path = iconDir + "\\" + item.name;
                if (main.chbChangeIcon.Checked)
                {
                    Bitmap zoomed = Root.ImageClass.ZoomBitmap(smallBit, item.width, item.height);
                    Root.ImageClass.SaveImagePng(zoomed, path);
                    // The 152 image is also saved as the remembered small icon.
                    if (path.IndexOf("152") != -1)
                        Root.ImageClass.SaveImagePng(zoomed, smallIconNameTemp);
                    zoomed.Dispose();
                }
                smallIconNames.Add(path);
            }
            // The big icon keeps imgBig's name, which has no extension.
            bigIconName = iconDir + "\\" + imgBig.name;
            bigIconNameTemp = iconDir + "\\" + Root.FileClass.getFileName(bigIconNameTemp);
            if (main.chbChangeIcon.Checked && bigBit == null)
                bigBit = (Bitmap)Root.ImageClass.loadImage(main.txtIconBig.Text);
            if (main.chbChangeIcon.Checked)
            {
                Bitmap zoomed = Root.ImageClass.ZoomBitmap(bigBit, imgBig.width, imgBig.height);
                Root.ImageClass.SaveImagePng(zoomed, bigIconName);
                Root.ImageClass.SaveImagePng(zoomed, bigIconNameTemp);
                zoomed.Dispose();
            }
        }

        public void clipPreviewImg()
        {
            bigPreviewName = new List<string>();
            smallPreviewNames = new List<string>();
            string previewDir = BasePath + "Preview";
            Bitmap source;
            // With no previews chosen, the project's web.jpg yields one 640/320 pair.
            if (main.previewPic1.Items.Count == 0)
            {
                source = (Bitmap)Root.ImageClass.loadImage(Root.TempVar.Pdata.Project_path + "\\Graphics\\System\\web.jpg");
                getPreview(source, previewDir + "\\web_640.jpg", previewDir + "\\web_320.jpg");
                return;
            }
            for (int i = 0; i < main.previewPic1.Items.Count; i++)
            {
                // Each list item's Tag is an Image whose own Tag holds the source file path.
                string file = ((Image)((DataStructure.itemEx)main.previewPic1.Items[i]).Tag).Tag as string;
                string baseName = Root.FileClass.getFileNameEx(file);
                string extension = Root.FileClass.getEndFile(file);
                // E.g. shot.png becomes shot_640.png and shot_320.png in Preview.
                string bigName = previewDir + "\\" + baseName + "_640." + extension;
                string smallName = previewDir + "\\" + baseName + "_320." + extension;
                source = (Bitmap)Root.ImageClass.loadImage(file);
                getPreview(source, bigName, smallName);
            }
        }

        /// <summary>
        /// Adds one entry to each list per call, so index i in both lists is the same picture,
        /// which upLoad relies on when pairing remote names.
        /// </summary>
        private void getPreview(Bitmap bit, string name1, string name2)
        {
            // Fixed 640×360 and 320×180 outputs; each resized bitmap is disposed after saving.
            Bitmap big = Root.ImageClass.ZoomBitmap(bit, 640, 360);
            Root.ImageClass.SaveImage(big, name1);
            big.Dispose();
            bigPreviewName.Add(name1);
            Bitmap small = Root.ImageClass.ZoomBitmap(bit, 320, 180);
            Root.ImageClass.SaveImage(small, name2);
            small.Dispose();
            smallPreviewNames.Add(name2);
        }

        public void ToXMLFile()
        {
            saveXmlPath = BasePath + "ios.xml";
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            // Root element oipa gets five option children, appended in a fixed order.
            doc.AppendChild(doc.CreateElement("", "oipa", ""));
            XmlNode root = doc.SelectSingleNode("oipa");

            XmlElement msgNode = doc.CreateElement("", "project_msg", "");
            // The description is stored hex-encoded through Root.WebClass.StrToHex.
            msgNode.InnerText = Root.WebClass.StrToHex(main.txtDirecte.Text);
            XmlElement fontNode = doc.CreateElement("", "systemFont", "");
            fontNode.InnerText = main.rdoSys.Checked ? "1" : "0";
            XmlElement fastNode = doc.CreateElement("", "fastShow", "");
            fastNode.InnerText = main.rdoYesFast.Checked ? "1" : "0";
            XmlElement clipNode = doc.CreateElement("", "clip", "");
            clipNode.InnerText = main.rdoYesClip.Checked ? "1" : "0";
            XmlElement frameNode = doc.CreateElement("", "frame", "");
            // Falls through to 60 when none of the other frame buttons is checked.
            frameNode.InnerText = main.rdo12.Checked ? "12" : main.rdo24.Checked ? "24" : main.rdo30.Checked ? "30" : main.rdo40.Checked ? "40" : "60";

            root.AppendChild(msgNode);
            root.AppendChild(fontNode);
            root.AppendChild(fastNode);
            root.AppendChild(clipNode);
            root.AppendChild(frameNode);

            // The document is saved to memory, read back as UTF-8 text and written with
            // Root.FileClass.StringToFile.
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            byte[] buffer = new byte[stream.Length];
            stream.Seek(0L, SeekOrigin.Begin);
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();
            string content = Encoding.UTF8.GetString(buffer);
            Root.FileClass.StringToFile(saveXmlPath, content);
        }

        public Image loadImagePNG(string path)
        {
            // Null on a missing file, an unreadable image, or any format other than PNG.
            if (!File.Exists(path))
                return null;
            Image image;
            try
            {
                image = Image.FromFile(path);
            }
            catch (OutOfMemoryException)
            {
                return null;
            }
            if (image.RawFormat.Equals(ImageFormat.Png))
                return image;
            // A readable non-PNG image is released before returning null.
            image.Dispose();
            return null;
        }

        public void upLoad()
        {
            // Controls stay disabled until all uploads succeed or a file fails twice.
            main.panel1.Enabled = main.btnOk.Enabled = false;
            // E.g. icons on with 3 previews: (10 + 1) + 3 + 3 + 1 XML = 18; icons off with no
            // previews: 0 + 1 + 1 + 1 = 3.
            total = (main.chbChangeIcon.Checked ? smallIconNames.Count + 1 : 0) + bigPreviewName.Count + smallPreviewNames.Count + 1;
            successCount = 0;
            resent.Clear();
            // All remote paths sit under the project ID's ipa folder.
            string projectId = Root.TempVar.Pdata.ProjectHard.ID + "/ipa/";
            if (main.chbChangeIcon.Checked)
            {
                foreach (string icon in smallIconNames)
                {
                    AsyncUploadTask iconTask = new AsyncUploadTask();
                    iconTask.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
                    iconTask.eventError += new TaskEventHandler(aut_task_eventError);
                    string iconRemote = projectId + Root.FileClass.getSubFileName(icon);
                    // The Tag pairs local path (Name) with remote path (Tag); both handlers read
                    // it back for messages and retries.
                    iconTask.Tag = new DataStructure.itemEx(icon, iconRemote);
                    iconTask.upload(Root.TempVar.uInfo.SessionId, icon, iconRemote, false);
                }
                AsyncUploadTask bigTask = new AsyncUploadTask();
                bigTask.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
                bigTask.eventError += new TaskEventHandler(aut_task_eventError);
                string bigRemote = projectId + Root.FileClass.getSubFileName(bigIconName);
                bigTask.Tag = new DataStructure.itemEx(bigIconName, bigRemote);
                bigTask.upload(Root.TempVar.uInfo.SessionId, bigIconName, bigRemote, false);
            }

            AsyncUploadTask xmlTask = new AsyncUploadTask();
            xmlTask.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
            xmlTask.eventError += new TaskEventHandler(aut_task_eventError);
            // The local ios.xml is stored remotely as cfg.xml.
            string xmlRemote = projectId + "cfg.xml";
            xmlTask.Tag = new DataStructure.itemEx(saveXmlPath, xmlRemote);
            xmlTask.upload(Root.TempVar.uInfo.SessionId, saveXmlPath, xmlRemote, false);

            for (int i = 0; i < bigPreviewName.Count; i++)
            {
                AsyncUploadTask bigPreviewTask = new AsyncUploadTask();
                bigPreviewTask.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
                bigPreviewTask.eventError += new TaskEventHandler(aut_task_eventError);
                // Remote preview names are 1-based numbers, e.g. the third picture goes to
                // 640/3.jpg and 320/3.jpg.
                string bigPreviewRemote = projectId + "640/" + (i + 1) + ".jpg";
                bigPreviewTask.Tag = new DataStructure.itemEx(bigPreviewName[i], bigPreviewRemote);
                bigPreviewTask.upload(Root.TempVar.uInfo.SessionId, bigPreviewName[i], bigPreviewRemote, false);

                if (i < smallPreviewNames.Count)
                {
                    AsyncUploadTask smallPreviewTask = new AsyncUploadTask();
                    smallPreviewTask.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
                    smallPreviewTask.eventError += new TaskEventHandler(aut_task_eventError);
                    string smallPreviewRemote = projectId + "320/" + (i + 1) + ".jpg";
                    smallPreviewTask.Tag = new DataStructure.itemEx(smallPreviewNames[i], smallPreviewRemote);
                    smallPreviewTask.upload(Root.TempVar.uInfo.SessionId, smallPreviewNames[i], smallPreviewRemote, false);
                }
            }
        }

        private void aut_task_eventSuccess(TaskEvent t)
        {
            // Callbacks may run on other threads, so the count is incremented atomically and
            // setBar marshals to the UI thread.
            int count = Interlocked.Increment(ref successCount);
            setBar(count, Root.FileClass.getSubFileName(((DataStructure.itemEx)t.Task.Tag).Name));
        }

        private void aut_task_eventError(TaskEvent t)
        {
            DataStructure.itemEx item = (DataStructure.itemEx)t.Task.Tag;
            // A failed file is uploaded once more. When it fails again the run ends: its first
            // such failure (isOk still set by ClickOk) is reported and the controls are enabled
            // again, so 确定 starts the uploads anew.
            if (!resent.Contains(item.Name))
            {
                resent.Add(item.Name);
                AsyncUploadTask retry = new AsyncUploadTask();
                retry.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
                retry.eventError += new TaskEventHandler(aut_task_eventError);
                // The retry carries the same local and remote paths, so a success from it counts
                // toward total like any other.
                retry.Tag = new DataStructure.itemEx(item.Name, item.Tag.ToString());
                retry.upload(Root.TempVar.uInfo.SessionId, item.Name, item.Tag.ToString(), false);
                return;
            }
            // After the first final failure has cleared isOk, later failures stay silent.
            if (!main.isOk)
                return;
            main.panel1.Enabled = main.btnOk.Enabled = true;
            main.isOk = false;
            MessageBox.Show("上传失败：" + ((TaskEventError)t).ErrMsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void setBar(int value, string msg)
        {
            // Calls from upload threads are re-posted to the control's thread through the Flush
            // delegate.
            if (main.progressBar1.InvokeRequired)
            {
                main.progressBar1.Invoke(new Flush(setBar), new object[] { value, msg });
                return;
            }
            try
            {
                // E.g. 9 of 18 gives 50; if assigning the value throws, the bar is set to 100.
                main.progressBar1.Value = (int)((double)value / total * 100d);
            }
            catch
            {
                main.progressBar1.Value = 100;
            }
            main.lblMsg.Text = "正在上传：" + msg;
            main.lblValue.Text = value + "/" + total;
            // Only the callback that brings the count to total saves the settings and closes the
            // dialog.
            if (value == total)
            {
                saveISOInfo();
                main.panel1.Enabled = main.btnOk.Enabled = true;
                main.isOk = true;
                main.Close();
            }
        }

        private void saveISOInfo()
        {
            // Same frame mapping as ToXMLFile, defaulting to 60.
            int frame = main.rdo12.Checked ? 12 : main.rdo24.Checked ? 24 : main.rdo30.Checked ? 30 : main.rdo40.Checked ? 40 : 60;
            // Stores the generated 640 preview paths, so the next loadInfo lists those files as
            // previews.
            Root.TempVar.ios = new DataStructure.IOSPackRember(bigIconNameTemp, smallIconNameTemp, main.txtDirecte.Text, bigPreviewName, main.rdoSys.Checked, main.rdoYesFast.Checked, main.rdoYesClip.Checked, frame);
        }
    }
}
