/*
 * Receives the JSON reply of the Weibo code exchange in GetWBtoken. expires_in is numeric while
 * remind_in is text, and uid plus access_token feed GetWeiboUserInfo.
 */
namespace MelvoBex.Root.OtherLogin
{
    class WeiboAccessToken
    {
        private string _access_token;
        private string _remind_in;
        private int _expires_in;
        private string _uid;

        public string access_token
        {
            get { return _access_token; }
            set { _access_token = value; }
        }
        public string remind_in
        {
            get { return _remind_in; }
            set { _remind_in = value; }
        }

        public int expires_in
        {
            get { return _expires_in; }
            set { _expires_in = value; }
        }

        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
    }
}
