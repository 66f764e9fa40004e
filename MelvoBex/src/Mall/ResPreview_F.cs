/*
 * Runs a resource preview window. init stores the type, item, goods id and two image tables, then
 * sets which controls are visible for that type. load, called from the form's Load event, picks a
 * resource from the item's Tag table and starts an asynchronous cache fetch, whose success handler
 * enables downloading. For "oui" items, a small image already held in s_images is shown directly
 * without a fetch. Otherwise the fetched image is decoded, stored in b_images under the item name
 * and shown, with the form resized around it. GetScreenStr, GetMain and GetName turn the screen
 * width and underscore-separated file names into the keys and labels used here.
 */
using System;
using System.Collections;
using System.Drawing;

using RENVALOR.AsyncTask;

using MelvoBex.Root;

namespace MelvoBex.Mall
{
    public class ResPreview_F
    {
        private ResPreview main;
        private string type;
        private DataStructure.itemEx resItem;
        private int GID;
        private Hashtable s_images;
        private Hashtable b_images;

        public ResPreview_F(ResPreview rp)
        {
            main = rp;
        }

        public void init(string type, DataStructure.itemEx resItem, int gid, Hashtable s_images, Hashtable b_images)
        {
            this.type = type;
            this.resItem = resItem;
            GID = gid;
            this.s_images = s_images;
            this.b_images = b_images;
            main.Tag = resItem;
            controlsInit();
        }

        private void controlsInit()
        {
            bool isBG = (type == "background" || type == "half");
            bool isOUI = (type == "oui");
            bool isBGMSE = (type == "bgm" || type == "se");

            // All action buttons start disabled; acb_eventSuccess or setOUIForm turns them on once
            // content is available.
            main.btnListen.Enabled = main.btnDownUse.Enabled = main.btnUse.Enabled = false;
            main.btnDownUse.Text = isOUI ? "下载" : "下载并使用";
            main.picboxPre.Visible = isBG || isOUI;
            main.picInfo.Visible = isBG;
            main.btnListen.Visible = isBGMSE;
            main.lblMsg.Visible = false;
            main.txtDownName.Visible = isBGMSE;
            main.lblOuiName.Visible = isOUI;
            main.btnDownUse.Visible = isBGMSE || isOUI;
            main.btnUse.Visible = isOUI;
        }

        public void load()
        {
            LogClass.AddLog(LogClass.操作类型.鼠标按下, "素材预览", "预览内容-" + type + "-" + resItem.Name);
            AsyncCacheTask resTask = new AsyncCacheTask();
            resTask.Tag = resItem.Name;
            resTask.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(acb_eventSuccess);

            MallClass.Resources res = null;
            // resItem.Tag must be a Hashtable of MallClass.Resources keyed by "f_big", "f_small",
            // "f" or a screen key such as "720".
            Hashtable hash = (Hashtable)resItem.Tag;

            // Backgrounds preview the "f_big" entry, and bgm and se use the "f" entry that
            // GetScreenStr returns for them.
            if (type == "background" || type == "half")
                res = (MallClass.Resources)hash["f_big"];
            else if (type == "bgm" || type == "se")
                res = (MallClass.Resources)hash[GetScreenStr()];
            else if (type == "oui")
            {
                res = (MallClass.Resources)hash["f_small"];
                // When a small entry exists, the preview comes from s_images with no network call.
                // Its key joins the screen resource's main name and the small resource's name with
                // "_".
                if (res != null)
                {
                    string imageKey = GetMain(((MallClass.Resources)hash[GetScreenStr()]).Extra) + "_" + GetName(res.Extra);
                    setOUIForm(ImageClass.ZoomBitmapEX((Image)s_images[imageKey], 640, 360));
                    return;
                }
                // With no small entry, the first '|' part of the good's Base_url is fetched with
                // tag "s".
                MallClass.Good good = TempVar.Mall.GetGoodById(GID);
                resTask.load(TempVar.uInfo.SessionId, good.Base_url.Split('|')[0], (uint)GID, "s", true);
                return;
            }

            // res must exist here, so background and half items need "f_big", and bgm and se items
            // need "f".
            string temp = res.Resmd5;
            resTask.load(TempVar.uInfo.SessionId, temp, (uint)GID, "" + res.Id, true);
        }

        private void acb_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            main.btnDownUse.Enabled = true;
            if (type == "oui")
            {
                // Only "oui" results are read as raw content; for other types success only enables
                // the download button.
                byte[] b = ((RENVALOR.AsyncTaskEvent.TaskEventFetchurlRaw)t).content;
                Image img = ImageClass.BytesToBitmap(b);
                // The task Tag was set to resItem.Name before loading, so the image is stored
                // under the item name.
                b_images[(string)t.Task.Tag] = img;
                setOUIForm(img);
            }
        }

        private void setOUIForm(Image image)
        {
            // A null image leaves the buttons disabled.
            if (image == null) return;

            main.btnUse.Enabled = main.btnDownUse.Enabled = true;
            main.picboxPre.Image = image;
            main.picboxPre.Size = main.picboxPre.Image.Size;
            // The form wraps the image: 7 px wider, and 60 px taller for the button row. A 640x360
            // image gives a 647x420 form, which is over 350 wide, so the form also moves 180 px
            // left.
            main.Width = main.picboxPre.Size.Width + 7;
            main.Height = main.picboxPre.Size.Height + 60;
            if (main.Width > 350)
                main.Location = new Point(main.Location.X - 180, main.Location.Y);

            main.lblOuiName.Location = new Point(20, main.Height - main.lblOuiName.Height - 40);
            main.btnDownUse.Location = new Point(main.Width - main.btnDownUse.Width - 18, main.picboxPre.Height + 3);
            main.btnUse.Location = new Point(main.Width - main.btnUse.Width - 100, main.picboxPre.Height + 3);

            string screen = GetScreenStr();
            MallClass.Resources res = (MallClass.Resources)((Hashtable)resItem.Tag)[screen];
            main.lblOuiName.Text = GetMain(res.Extra);
            // When a cached file named by the resource's md5 already exists, the download button
            // reads "关闭" instead.
            if (TempVar.Cache.Cache_Exits(res.Resmd5))
                main.btnDownUse.Text = "关闭";
        }

        public void downRes()
        {
        }

        public void ouiUse()
        {
        }

        /// <summary>
        /// Returns "f" for audio, otherwise a key from the screen width: 960 gives "540", 800 gives
        /// "600" and 1280 gives "720". Other widths, or an exception, give "".
        /// </summary>
        private string GetScreenStr()
        {
            string result = "";
            try
            {
                if (type == "se" || type == "bgm")
                {
                    result = "f";
                }
                else if (TempVar.Pdata.Screen_hash.Width == 960)
                {
                    result = "540";
                }
                else if (TempVar.Pdata.Screen_hash.Width == 800)
                {
                    result = "600";
                }
                else if (TempVar.Pdata.Screen_hash.Width == 1280)
                {
                    result = "720";
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Picks the display part of an underscore-separated file name. For "oui", names starting
        /// with "f" return "f", and names with four or more parts use part 3 through
        /// FileClass.getFileNameEx. For other types, background "bg_720_sea" gives "sea", "bg_sea"
        /// gives "sea" and "f_x_sea" gives "sea"; a name without "_" comes back whole.
        /// </summary>
        private string GetMain(string filename)
        {
            string[] ts = filename.Split('_');

            if (type == "oui")
            {
                if (ts[0] == "f")
                    return ts[0];
                else if (ts.Length > 3)
                    return FileClass.getFileNameEx(ts[3]);
                else
                {
                    try
                    {
                        return FileClass.getFileNameEx(ts[1]);
                    }
                    catch { return ""; }
                }
            }
            else if (ts[0] == "f")
            {
                if (ts.Length > 2)
                    return ts[2];
                else
                    return ts[1];
            }
            else
            {
                if (ts.Length > 1)
                {
                    if ((type == "background" || type == "half") && ts[1] == "720")
                    {
                        return ts[2];
                    }
                    else
                        return ts[1];
                }
                else
                {
                    return ts[0];
                }
            }
        }

        /// <summary>
        /// Examples: "f_a_b_c" gives "c"; for "oui", "f_a_b" gives "b"; for half, "h_540_sky" gives
        /// "sky". Other types with two or more parts give part 1.
        /// </summary>
        private string GetName(string fileName)
        {
            string[] ts = fileName.Split('_');

            if (ts[0] == "f")
            {
                if (ts.Length > 3) return ts[3];
                if (type == "oui") return ts[2];
                else return ts[1];
            }
            else
            {
                if (ts.Length > 1)
                {
                    if (type == "half")
                    {
                        return ts[2];
                    }
                    else
                        return ts[1];
                }
                else
                {
                    return ts[0];
                }
            }
        }
    }
}
