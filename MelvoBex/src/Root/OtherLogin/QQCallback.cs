/*
 * Receives the client_id and openid fields that GetQQOpenID cuts out of the QQ identity reply;
 * only openid is read there.
 */
namespace MelvoBex.Root.OtherLogin
{
    class QQCallBack
    {
        private string cid;
        private string oid;

        public string client_id
        {
            get { return cid; }
            set { cid = value; }
        }
        public string openid
        {
            get { return oid; }
            set { oid = value; }
        }

    }
}
