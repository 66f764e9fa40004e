/*
 * Fills a form from the saved TempVar.android record, lets the user choose a PNG icon and up to
 * nine preview images, and checks the entries before publishing. On confirm it writes an XML file
 * with the name, description and font choice, then starts separate async uploads of that file, the
 * icon and each preview, all wired to the same success and error handlers. successCount counts
 * finished uploads against total, and setBar moves progress onto the UI thread. When every upload
 * has succeeded, the entered values are saved back into TempVar.android and the dialog closes with
 * isOk set.
 */
using MelvoBex.Dialog._9;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;

namespace MelvoBex.Dialog_F._9
{
    public class AndroidParameter_F
    {
        private AndroidParameter main;
        /// <summary>
        /// Built once, when the object is created, from the project path; clickOk writes
        /// android.xml into this folder.
        /// </summary>
        private String BasePath = TempVar.Pdata.Project_path + @"\Pack\P_Android\";
        /// <summary>
        /// Number of uploads expected in the current run, recomputed by clickOk: 3 previews plus an
        /// icon gives 2 + 3 = 5, and without an icon 4.
        /// </summary>
        private int total = 3;
        /// <summary>
        /// Raised with Interlocked because upload callbacks may arrive on threads other than the UI
        /// thread.
        /// </summary>
        private int successCount = 0;
        // The local files of this run that failed once and were sent again.
        private System.Collections.Generic.List<String> resent = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Same signature as setBar, so setBar can hand itself to Invoke.
        /// </summary>
        private delegate void Flush(int value, String msg);
        /// <summary>
        /// Set only by changeIco; null or empty means clickOk uploads no icon and lowers total by
        /// one.
        /// </summary>
        private String gameIco = null;
        /// <summary>
        /// Local preview paths in upload order, stored into TempVar.android once every upload has
        /// succeeded.
        /// </summary>
        private System.Collections.Generic.List<String> imgNameList = new System.Collections.Generic.List<string>();
        public AndroidParameter_F(AndroidParameter android)
        {
            main = android;
        }
        public void init()
        {
            main.txtName.Text = TempVar.Pdata.Story_tree.ProjectName;
            loadInfo();
        }
        public void loadInfo()
        {
            // With no saved record the form keeps what init set: the project name and default
            // controls.
            if (TempVar.android == null)
                return;
            main.txtName.Text = TempVar.android.GmaeName;
            main.txtDirecte.Text = TempVar.android.GameMsg;
            // Black marks the description as real text; enter, leave and check treat DarkGray as
            // the placeholder.
            main.txtDirecte.ForeColor = Color.Black;
            // A saved icon path is restored only if that file still exists, and missing preview
            // files are skipped below.
            if (File.Exists(TempVar.android.GameIcon))
                main.txtICoPath.Text = TempVar.android.GameIcon;
            // The record stores whether the system font is used, so the user-font button gets the
            // opposite value.
            main.rdoUser.Checked = !TempVar.android.IsSystemFont;
            for (int i = 0; i < TempVar.android.PreviewImg.Count; i++)
            {
                string img = TempVar.android.PreviewImg[i];
                if (!File.Exists(img))
                    continue;
                main.previewPic1.AddItem(img);
            }
        }
        public void selectIco()
        {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "PNG图像(*.png)|*.png";
            if (of.ShowDialog() == DialogResult.OK)
            {
                // Only the path text is set here; changeIco is what reads it and loads the image.
                main.txtICoPath.Text = of.FileName;
            }
        }
        public void changeIco()
        {
            gameIco = main.txtICoPath.Text;
            // A null result covers a missing file, an unreadable image and a non-PNG file alike.
            main.picICO.Image = loadImagePNG(gameIco);
            if (main.picICO.Image == null)
            {
                MessageBox.Show("请选择正确格式的PNG图片。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                main.btnSelectICO.Focus();
            }
        }
        public void addPrePic()
        {
            // The limit is nine previews; the loop below also stops at nine, so with 7 present and
            // 4 chosen only the first 2 are added.
            if (main.previewPic1.Items.Count == 9)
            {
                MessageBox.Show("预览图最多为9张~", "提示");
                return;
            }
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "图像文件(*.jpg,*.png)|*.jpg;*.png";
            of.Multiselect = true;
            if (of.ShowDialog() == DialogResult.OK)
            {
                String[] fileNames = of.FileNames;
                foreach (String item in fileNames)
                {
                    if (main.previewPic1.Items.Count >= 9)
                        break;
                    main.previewPic1.AddItem(item);
                }
                main.btnAddPic.Text = "添加预览图片(" + main.previewPic1.Items.Count + "/9)";
            }
        }
        public void delPrePic()
        {
            main.previewPic1.DelItem(main.previewPic1.SelectedIndex);
            main.btnAddPic.Text = "添加预览图片(" + main.previewPic1.Items.Count + "/9)";
        }
        public void enter()
        {
            // Together with leave, this shows a grey hint text while the description is empty.
            if (main.txtDirecte.ForeColor == Color.DarkGray)
            {
                main.txtDirecte.Text = "";
                main.txtDirecte.ForeColor = Color.Black;
            }
        }
        public void leave()
        {
            if (main.txtDirecte.Text == "")
            {
                main.txtDirecte.Text = "请简单介绍下自己的游戏吧。";
                main.txtDirecte.ForeColor = Color.DarkGray;
            }
        }
        public void clickOk()
        {
            // Per-run state is reset before validation, so a second press of OK starts from zero.
            successCount = 0;
            resent.Clear();
            String msg = "";
            if (!check(ref msg))
            {
                MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Without a login session the method returns silently after validation, before any
            // control is disabled.
            if (TempVar.uInfo == null)
                return;
            imgNameList = new System.Collections.Generic.List<string>();
            main.panel2.Enabled = main.btnOK.Enabled = false;
            main.panel1.Visible = true;
            // One upload each for the XML file, the icon and every preview; check has already
            // ensured at least one preview.
            total = 2 + main.previewPic1.Items.Count;
            /*生成XML文件*/
            String xmlPath = BasePath + "android.xml";
            // The XML file must exist before its upload task starts, since that task reads it from
            // disk.
            ToXMLFile(xmlPath);
            if (gameIco != null && gameIco != "")//上传图标文件
            {
                AsyncUploadTask aut_icon = new AsyncUploadTask();
                aut_icon.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
                aut_icon.eventError += new TaskEventHandler(aut_task_eventError);
                String _sid = TempVar.Pdata.ProjectHard.ID + "/apk/icon.png";
                aut_icon.Tag = new itemEx(gameIco, _sid);
                aut_icon.upload(TempVar.uInfo.SessionId, gameIco, _sid, false);
            }
            else
                total--;
            AsyncUploadTask aut_xml = new AsyncUploadTask();//上传XML文件
            aut_xml.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
            aut_xml.eventError += new TaskEventHandler(aut_task_eventError);
            String _sid_xml = TempVar.Pdata.ProjectHard.ID + "/apk/cfg.xml";
            aut_xml.Tag = new itemEx(xmlPath, _sid_xml);
            aut_xml.upload(TempVar.uInfo.SessionId, xmlPath, _sid_xml, false);

            for (int i = 0; i < main.previewPic1.Items.Count; i++)//上传预览图片
            {
                // If the session goes away mid-loop, no further previews are sent, while uploads
                // already started go on.
                if (TempVar.uInfo == null)
                    return;
                AsyncUploadTask aut_img = new AsyncUploadTask();
                aut_img.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
                aut_img.eventError += new TaskEventHandler(aut_task_eventError);
                // Remote names are numbered from 1 and always end in .jpg, whatever the local file
                // type.
                String _sid_img = TempVar.Pdata.ProjectHard.ID + "/apk/" + (i + 1) + ".jpg";
                // Each list item's Tag holds an Image whose own Tag holds the local file path.
                String slocalImgPath = ((Image)((itemEx)main.previewPic1.Items[i]).Tag).Tag as String;
                imgNameList.Add(slocalImgPath);
                aut_img.Tag = new itemEx(slocalImgPath, _sid_img);
                aut_img.upload(TempVar.uInfo.SessionId, slocalImgPath, _sid_img, false);
            }
        }
        private void aut_task_eventSuccess(TaskEvent t)
        {
            // Increment returns the new value, so each callback sees a distinct count and exactly
            // one sees the final one.
            int count = System.Threading.Interlocked.Increment(ref successCount);
            setBar(count, FileClass.getSubFileName(((itemEx)t.Task.Tag).Name));
        }
        /// <summary>
        /// A failed upload is reissued once with the same local path and remote name and the same
        /// handlers; the progress count only rises on success. When it fails again the run ends:
        /// the first such failure is reported and the controls are enabled again, so 确定 starts
        /// the uploads anew.
        /// </summary>
        private void aut_task_eventError(TaskEvent t)
        {
            if (TempVar.uInfo == null)
                return;
            //重试
            itemEx item = (itemEx)t.Task.Tag;
            if (!resent.Contains(item.Name))
            {
                resent.Add(item.Name);
                AsyncUploadTask a = new AsyncUploadTask();
                a.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
                a.eventError += new TaskEventHandler(aut_task_eventError);
                // The remote name given as the second itemEx argument comes back through Tag, so
                // the retry targets the same remote file.
                a.Tag = new itemEx(item.Name, item.Tag.ToString());
                a.upload(TempVar.uInfo.SessionId, item.Name, item.Tag.ToString(), false);
                return;
            }
            if (!main.panel1.Visible)
                return;
            main.panel1.Visible = false;
            main.panel2.Enabled = main.btnOK.Enabled = true;
            MessageBox.Show("上传失败：" + ((TaskEventError)t).ErrMsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        private void setBar(int value, String msg)
        {
            // Upload callbacks can arrive off the UI thread; Invoke reruns this method there with
            // the same arguments.
            if (main.progressBar1.InvokeRequired)//解决跨线程调用问题
            {
                main.progressBar1.Invoke(new Flush(setBar), value, msg);
                return;
            }
            try
            {
                // With value 2 and total 5 this gives 40; a value above total would give more than
                // 100, which the bar rejects, and the catch then shows 100.
                main.progressBar1.Value = (int)((double)value / total * 100);
            }
            catch (Exception)
            {
                main.progressBar1.Value = 100;
            }
            main.lblMsg.Text = "正在上传：" + msg;
            main.lblValue.Text = value + "/" + total;
            // Only the callback whose count equals total finishes the run.
            if (value == total)
            {
                // rdoSys.Checked is saved as the system-font flag, the counterpart of the
                // inversion in loadInfo.
                TempVar.android = new AndroidPackRember(main.txtName.Text, main.txtICoPath.Text, main.rdoSys.Checked, main.txtDirecte.Text, imgNameList);
                main.panel2.Enabled = main.btnOK.Enabled = true;
                main.isOk = true;
                main.Close();
            }
        }
        public Image loadImagePNG(String path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            Image img;
            try
            {
                // Image.FromFile throws OutOfMemoryException when the file is not a valid image
                // format, so that case yields null.
                img = Image.FromFile(path);
            }
            catch (OutOfMemoryException)
            {
                return null;
            }
            // RawFormat reflects the decoded content, so a file named .png that holds another
            // format is refused.
            if (img.RawFormat.Equals(ImageFormat.Png))
            {
                return img;
            }
            return null;
        }
        private bool check(ref String msg)
        {
            if (main.txtName.Text == "")
            {
                msg = "游戏名称不能为空。";
                return false;
            }
            if (Regex.IsMatch(main.txtName.Text, @"[@$\/:*?""<>|]"))//屏蔽掉 @$\/:*?"<>|
            {
                msg = "游戏名不能包含 @$\\/:*?\"<>|字符。";
                return false;
            }
            // A DarkGray description means only the placeholder text is present.
            if (main.txtDirecte.ForeColor == Color.DarkGray)
            {
                msg = "请填写游戏说明介绍。";
                return false;
            }
            if (main.previewPic1.Items.Count == 0)
            {
                msg = "至少要有一张游戏预览图。";
                return false;
            }
            return true;
        }
        public void ToXMLFile(String fileName)
        {
            String xml = "";
            XmlDocument xmlDoc = new XmlDocument();

            XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlDoc.AppendChild(dec);
            XmlElement root = xmlDoc.CreateElement("", "oapp", "");
            xmlDoc.AppendChild(root);
            // Finds the oapp element just appended, to which the three fields are added.
            XmlNode r = xmlDoc.SelectSingleNode("oapp");

            XmlElement name = xmlDoc.CreateElement("", "project_name", "");
            name.InnerText = main.txtName.Text;

            XmlElement msg = xmlDoc.CreateElement("", "project_msg", "");
            // Each CRLF pair becomes the two characters backslash and n, keeping the description
            // on one line; a lone LF is left as it is.
            msg.InnerText = main.txtDirecte.Text.Replace("\r\n", "\\n");

            XmlElement system = xmlDoc.CreateElement("", "system", "");
            // "1" when the system font is chosen, "0" otherwise.
            system.InnerText = main.rdoSys.Checked ? "1" : "0";

            r.AppendChild(name);
            r.AppendChild(msg);
            r.AppendChild(system);

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // The document is saved to memory with its UTF-8 declaration, then turned back into a
            // string for FileClass.StringToFile.
            xmlDoc.Save(ms);
            byte[] data = new byte[ms.Length];
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            ms.Read(data, 0, data.Length);
            ms.Close();

            xml = System.Text.Encoding.UTF8.GetString(data);
            FileClass.StringToFile(fileName, xml);
        }
    }
}
