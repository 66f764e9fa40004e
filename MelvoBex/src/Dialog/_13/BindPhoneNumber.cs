using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._13
{
    /// <summary>
    /// 绑定手机: publishing needs an account with a phone bound; the phone is bound on the account's
    /// page, and 已绑定 asks the sign-in server again (check_user_bind: status "1" = none).
    /// </summary>
    public class BindPhoneNumber : Form
    {
        public bool isBindPhoneNumber = false;

        public BindPhoneNumber()
        {
            DialogLayout.Finish(this, "绑定手机", 320, 100, DialogLayout.Button("已绑定", 0, 0, btnOk_Click),
                DialogLayout.Label("发布作品需要账号绑定手机号，请先在账号中心绑定。", 12, 16));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                object[] url = WebClass.GetPutUrl("/interapi/sso/v1/user/check_user_bind?");
                Hashtable ht = new Hashtable();
                ht["uid"] = TempVar.uInfo.UID;
                Hashtable result = WebClass.jsonToHash(Encoding.Default.GetString(RENVALOR.Utils.PutUrl(url[1].ToString(), Encoding.UTF8.GetBytes(WebClass.GetPutAction(ht, url[0].ToString())))));
                isBindPhoneNumber = result["ret"] != null && result["ret"].ToString() == "1" && WebClass.jsonToHash(result["data"].ToString())["status"].ToString() != "1";
            }
            catch
            {
                isBindPhoneNumber = false;
            }
            if (isBindPhoneNumber) Close();
            else MessageBox.Show("还没有绑定手机号哦~", "提示");
        }
    }
}
