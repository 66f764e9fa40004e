/*
 * Sends the quick-login and account-binding requests for third-party sign-ins and returns each
 * reply body as UTF-8 text. It returns null when WebClass.PutUrl returns no data.
 */
using System.Web;
using MelvoBex.Root.Login;
namespace MelvoBex.Root.OtherLogin
{
    class UserFunction
    {
        public static string GetOtherLoginBackString(string openid,string faceName,int otherLoginType)
        {
            // The URL must be built before the content, because building it stores the timestamp
            // that GetFinalContent reads when wrapping the body.
            string interFaceUrl = WebString.GetOtherLoginInterFace();
            string content = WebString.GetOtherLoginContent(openid, faceName, otherLoginType);
            byte[] data = WebClass.PutUrl(interFaceUrl, System.Text.Encoding.UTF8.GetBytes(content));
            if (data != null)
            {
                return System.Text.Encoding.UTF8.GetString(data);
            }
            return null;
        }
        public static string GetOtherLoginBindingBackString(string username, string password, string toolVersion, string nickname, string openid, string facename, int stype, int btype)
        {
            string interFaceUrl = WebString.GetOtherLoginBindingInterFace();
            // The same order applies here: the interface call above has already set the timestamp
            // this content uses.
            string content = WebString.GetOtherLoginBindingContent(username, password, toolVersion, nickname, openid, facename, stype, btype);
            byte[] data = WebClass.PutUrl(interFaceUrl, System.Text.Encoding.UTF8.GetBytes(content));
            if (data != null)
            {
                return System.Text.Encoding.UTF8.GetString(data);
            }
            return null;
        }

    }
}
