/*
 * Edits the project title and an event sign-up code. The title box writes straight into
 * SystemWin.projectName and marks the project changed. The checkbox enables the code box and its
 * check button. check sends the code to the server and shows in label17 whether it is valid.
 * noCheck reads that label, and typing clears it, so any edit counts as unchecked again.
 */
using System.Collections;
using System.Windows.Forms;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._2;
using MelvoBex.Root;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// The project tab of SystemWin: the work's title and the event sign-up code, checked with the
    /// server the same way as the publish dialog does. SystemWin reads the result when it saves.
    /// </summary>
    public class Main : UserControl
    {
        public TextBox txtTitle, signEncodeText;
        public CheckBox signEncodeCheckbox;
        public System.Windows.Forms.Button checkButton;
        public Label label17;

        /// <summary>
        /// True when a sign-up code other than the stored one was typed and not checked yet.
        /// </summary>
        public bool noCheck
        {
            get { return signEncodeCheckbox.Checked && signEncodeText.Text != "" && signEncodeText.Text != TempVar.Pdata.Sign_encode && label17.Text == ""; }
        }

        public Main()
        {
            Size = new System.Drawing.Size(740, 430);
            GroupBox g = Group(this, "作品", 3, 3, 400, 60);
            Label(g, "作品标题", 8, 22);
            txtTitle = new TextBox { Location = new System.Drawing.Point(80, 22), Width = 300 };
            txtTitle.TextChanged += (s, e) =>
            {
                // When update copies projectName into the box, the text is already equal, so the
                // project is not marked changed.
                if (SystemWin.projectName == txtTitle.Text) return;
                SystemWin.projectName = txtTitle.Text;
                SystemWin.setApp(true);
            };
            g.Controls.Add(txtTitle);

            g = Group(this, "活动报名码", 3, 70, 400, 90);
            signEncodeCheckbox = Check(g, "参加活动", 8, 22, (s, e) =>
            {
                signEncodeText.Enabled = checkButton.Enabled = signEncodeCheckbox.Checked;
                SystemWin.setApp(true);
            });
            signEncodeText = new TextBox { Location = new System.Drawing.Point(100, 22), Width = 180 };
            signEncodeText.TextChanged += (s, e) => label17.Text = "";
            g.Controls.Add(signEncodeText);
            checkButton = Btn(g, "检查", 290, 20, (s, e) => check());
            label17 = Label(g, "", 100, 55);
        }

        public void update()
        {
            txtTitle.Text = SystemWin.projectName;
        }

        private void check()
        {
            string sign = signEncodeText.Text;
            if (sign == "")
            {
                label17.Text = "没有填写报名码呀！";
                return;
            }
            try
            {
                string url = "action=check_sign_encode&uid=&sign_encode=" + sign;
                // The sign parameter is an MD5 of the action and code alone, without the empty uid
                // field, and it is appended to the query.
                Hashtable result = WebClass.jsonToHash(WebClass.requestURL(TempVar.baseurl + url + "&sign=" + MakePack_New.makeMd5("action=check_sign_encode&sign_encode=" + sign)));
                // Only a status of "1" counts as valid, and any other value reads as invalid. A
                // missing status or a failed request throws and ends in the catch below.
                label17.Text = result["status"].ToString() == "1" ? "报名码有效呢！" : "报名码无效哦！";
                SystemWin.setApp(true);
            }
            catch
            {
                MessageBox.Show("验证失败，请检查您的网络或登录状态→_→");
            }
        }
    }
}
