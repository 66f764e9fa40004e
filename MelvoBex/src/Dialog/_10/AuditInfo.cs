/*
 * Both combo boxes start with 无, receive the tag-API names after it, and are set to index 0, so 无
 * stays chosen until the user picks something else. Tags are TagTextbox controls held in tags and
 * shown in panelTags in list order, with the + button last; RefreshTags rebuilds the panel from
 * the list. Any tag still switched on is switched off before a new one is added and before
 * confirming. Only 确定 sets Filled, while 跳过 closes the form without it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control;
using MelvoBex.Dialog._11;
using MelvoBex.Root;

namespace MelvoBex.Dialog._10
{
    /// <summary>
    /// 作品信息 (old publish, web): the work's world, the activity it takes part in, finished or
    /// not, and up to four own tags; the packing panel reads them when the dialog closes (Filled
    /// when confirmed). The world and activity lists come from the tag API (get_new_tags: status 10
    /// worlds, status 9 activities), signed the way MakePack_New signs it.
    /// </summary>
    public class AuditInfo : Form
    {
        public bool Filled = false;
        public List<TagTextbox> tags = new List<TagTextbox>();
        public ComboBox cboWorlds;
        public ComboBox cboActivity;
        public RadioButton rabYes;
        public RadioButton rabNo;
        public Button btnAdd;
        public Button btnOk;
        private FlowLayoutPanel panelTags;
        private Button btnCancel;
        /// <summary>
        /// The game's address from the last packing.
        /// </summary>
        private string gameUrl;

        public AuditInfo(string url)
        {
            gameUrl = url;
            InitializeComponent();
            MelvoBex.Dialog.DialogLayout.FitRadios(this);
            cboWorlds.Items.Add("无");
            cboActivity.Items.Add("无");
            loadTags();
            cboWorlds.SelectedIndex = cboActivity.SelectedIndex = 0;
        }

        private void loadTags()
        {
            try
            {
                // The sign is built from both parameters sorted by SortComparer and joined as
                // key=value pairs with &. For uid 42 that gives action=get_new_tags and uid=42 in
                // sorted order, and the sign is the MD5 of that string.
                List<MakePack_New.SortObject> plist = new List<MakePack_New.SortObject>();
                plist.Add(new MakePack_New.SortObject("action", "get_new_tags"));
                plist.Add(new MakePack_New.SortObject("uid", TempVar.uInfo.UID.ToString()));
                plist.Sort(new MakePack_New.SortComparer());
                string sign = "";
                // The empty-string test puts & only between pairs, never before the first.
                foreach (MakePack_New.SortObject o in plist) sign += (sign == "" ? "" : "&") + o.Key + "=" + o.Value;
                // Any exception from the request, the JSON parsing or a missing data key lands in
                // the catch.
                string post = WebClass.requestURL(TempVar.baseurl + "action=get_new_tags&uid=" + TempVar.uInfo.UID + "&sign=" + MakePack_New.makeMd5(sign));
                foreach (Hashtable item in WebClass.jsonItemToHash(WebClass.jsonToHash(post)["data"].ToString(), true))
                {
                    // Status 10 goes to the world list, except 基本, and status 9 goes to the
                    // activity list; any other status is skipped. An item missing status or tname
                    // throws and ends the loop, but names already added are kept.
                    if (item["status"].ToString() == "10" && item["tname"].ToString() != "基本") cboWorlds.Items.Add(item["tname"].ToString());
                    else if (item["status"].ToString() == "9") cboActivity.Items.Add(item["tname"].ToString());
                }
            }
            catch
            {
                // The failure note is added after 无, so index 0 still selects 无.
                cboActivity.Items.Add("网络连接失败");
            }
        }

        /// <summary>
        /// Lays the tags out again after one was removed; at most four.
        /// </summary>
        public void RefreshTags()
        {
            panelTags.Controls.Clear();
            foreach (TagTextbox tag in tags) panelTags.Controls.Add(tag);
            panelTags.Controls.Add(btnAdd);
            // Four tags disable +, and btnAdd_Click also returns early at four.
            btnAdd.Enabled = tags.Count < 4;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The loop runs over a copy, so it is not disturbed if switchOff changes the list.
            foreach (TagTextbox t in tags.ToArray()) if (t.Switch) t.switchOff();
            if (tags.Count >= 4) return;
            TagTextbox tag = new TagTextbox(this);
            tags.Add(tag);
            RefreshTags();
            tag.txtInput.Focus();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            foreach (TagTextbox t in tags.ToArray()) if (t.Switch) t.switchOff();
            Filled = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private Label newLabel(string text, int x, int y)
        {
            return new Label() { AutoSize = true, Location = new Point(x, y), Text = text };
        }

        private void InitializeComponent()
        {
            this.cboWorlds = new ComboBox();
            this.cboActivity = new ComboBox();
            this.rabYes = new RadioButton();
            this.rabNo = new RadioButton();
            this.panelTags = new FlowLayoutPanel();
            this.btnAdd = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.cboWorlds.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboWorlds.Location = new Point(90, 12);
            this.cboWorlds.Size = new Size(160, 20);
            this.cboActivity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboActivity.Location = new Point(90, 42);
            this.cboActivity.Size = new Size(160, 20);
            this.rabNo.AutoSize = true;
            this.rabNo.Checked = true;
            this.rabNo.Location = new Point(90, 72);
            this.rabNo.Text = "连载中";
            this.rabYes.AutoSize = true;
            this.rabYes.Location = new Point(170, 72);
            this.rabYes.Text = "已完结";
            this.btnAdd.Size = new Size(40, 27);
            this.btnAdd.Text = "+";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.panelTags.Controls.Add(this.btnAdd);
            this.panelTags.Location = new Point(90, 100);
            this.panelTags.Size = new Size(380, 150);
            this.btnOk.Location = new Point(314, 262);
            this.btnOk.Size = new Size(75, 25);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(395, 262);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "跳过";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(484, 298);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { newLabel("所属大类：", 12, 15), this.cboWorlds, newLabel("参与活动：", 12, 45), this.cboActivity,
                newLabel("连载状态：", 12, 74), this.rabNo, this.rabYes, newLabel("作品标签：", 12, 106), this.panelTags, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "作品信息";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
