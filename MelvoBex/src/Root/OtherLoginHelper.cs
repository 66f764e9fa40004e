/*
 * Runs the client side of WeChat, QQ and Weibo OAuth sign-in. It pulls the authorization code or
 * access token out of lists of addresses, exchanges it with the provider and reads the user
 * profile. For WeChat the order is GetWeChatCodeUser, GetWeChatToken, GetWeChatUserInfo; for QQ it
 * is GetQQAccessToken, GetQQOpenID, GetQQUserInfo; for Weibo it is GetAuthorizationCode,
 * PostAccessToken, GetWBtoken, GetWeiboUserInfo. The instance keeps no state, so each step takes
 * the previous step's output.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Web;
using MelvoBex.Root.OtherLogin;
using System.Collections;
namespace MelvoBex.Root
{
    class OtherLoginHelper
    {
        public static string GetJson(string url)
        {
            WebClient wc = new WebClient();
            wc.Credentials = System.Net.CredentialCache.DefaultCredentials;
            wc.Encoding = Encoding.UTF8;
            // Throws WebException on failure; replies containing errcode are passed back unchanged
            // for the caller to parse.
            string retString = wc.DownloadString(url);
            if (retString.Contains("errcode"))
            {
            
            }
            return retString;
        }

        public WeChatOAuthToken GetWeChatToken(string Code)
        {
            // The code is appended without URL encoding, so it must already be valid inside a
            // query string.
            string res = GetJson("https://api.weixin.qq.com/sns/oauth2/access_token?appid=" + JsonHelper.WeChatAppid + "&secret=" + JsonHelper.WeChatAppSecret + "&code=" + Code + "&grant_type=authorization_code");
            WeChatOAuthToken tmp = JsonHelper.ParseFromJson<WeChatOAuthToken>(res);
            return  tmp;
        }

        public WeChatOAuthUser GetWeChatUserInfo(string accessToken,string openId)
        {
            string res = GetJson(string.Format("https://api.weixin.qq.com/sns/userinfo?access_token={0}&openid={1}&lang=zh_CN", accessToken, openId));
            WeChatOAuthUser tmp = JsonHelper.ParseFromJson<WeChatOAuthUser>(res);
            return tmp;
        }

        public string GetWeChatCodeUser(  ArrayList addressList)
        {
            // Only the second address in the list is examined; fewer than two entries, or an empty
            // second entry, gives null.
            if (addressList.Count < 2) return null;
            string address = addressList[1].ToString();
            if (string.IsNullOrEmpty(address)) return null;
            string code = "";
            if (address.Contains("code"))
            {


                int firstPos;
                int secondPos;
                // Trace for "cb?code=ABC&state=1": the first '=' is at 7 and the '&' at 11, so the
                // length becomes 4 and Substring(8, 3) yields "ABC". Without an '&', the length
                // runs to the end, giving the same result for "cb?code=ABC". The first '=' in the
                // address must be the one after code, and an address containing code but no '='
                // makes IndexOf throw.
                firstPos = address.IndexOf("=");
                secondPos = address.IndexOf('&', firstPos);
                if (secondPos < 0)
                {
                    secondPos = address.Length - firstPos;
                }
                else
                {
                    secondPos = secondPos - firstPos;
                }
                code = address.Substring(firstPos + 1, secondPos - 1);
                return code;
            }
            return null;
        }

        public string GetQQAccessToken(ArrayList addressList)
        {
            string accessTokenAddress = "";
            // Items must be strings; the first address containing access_token is used.
            foreach (string url in addressList)
            {
                if (url.Contains("access_token"))
                {
                    accessTokenAddress = url;
                    break;
                }
            }
            if (string.IsNullOrEmpty(accessTokenAddress)) return null;

            string accessToken = "";
            int firstPos;
            int secondPos;
            int thirdPos;
            // The token lies between the first '=' and the last '&': for
            // "cb#access_token=T1&expires_in=60" this yields "T1". With no '&' after the '=' the
            // result is an empty string, and an address with further '&'-separated values would
            // include them in the token.
            firstPos = accessTokenAddress.IndexOf("=");
            secondPos = accessTokenAddress.LastIndexOf('&');
            
            if (firstPos < secondPos)
            {
                thirdPos = secondPos - firstPos - 1;
                accessToken = accessTokenAddress.Substring(firstPos + 1, thirdPos);
            }
            return accessToken;
        }

        public string GetQQOpenID(string Access_token)
        {
            string res = JsonHelper.GetJson("https://graph.qq.com/oauth2.0/me?access_token=" + Access_token);
            // The reply wraps a JSON object in other text, so the code keeps the span from the
            // first '{' through the first '}', such as {"client_id":"1","openid":"O"}, and parses
            // it as QQCallBack. A reply without braces makes Substring throw.
            int firstPos = res.IndexOf("{");
            int secondPos = res.IndexOf("}");
            int thirdPos = 0;
            if (firstPos < secondPos)
            {
                thirdPos = secondPos - firstPos;
            }

            string str = res.Substring(firstPos, thirdPos + 1);

            QQCallBack tmp = JsonHelper.ParseFromJson<QQCallBack>(str);
            return tmp.openid;

        }

        public QQUser GetQQUserInfo(string Access_token, string openId)
        {
            string res = JsonHelper.GetJson("https://graph.qq.com/user/get_user_info?access_token=" + Access_token + "&oauth_consumer_key=" + JsonHelper.QQAppid + "&openid=" + openId);
            QQUser tmp = JsonHelper.ParseFromJson<QQUser>(res);
            return tmp;
        }

        public string GetAuthorizationCode(ArrayList addressList)
        {
            string code = "";
            foreach (string uri in addressList)
            {
                if (uri.Contains("?code"))
                {
                    code = uri;
                    break;
                }
            }
            if (string.IsNullOrEmpty(code)) return null;

            var re = "";
            int firstPos;
            int secondPos;
            int thirdPos;
            // Everything after the first '=' is returned, so "cb?code=XYZ" gives "XYZ" but
            // "cb?code=XYZ&state=1" gives "XYZ&state=1".
            firstPos = code.IndexOf("=");
            secondPos = code.Length;
            if (firstPos < secondPos)
            {
                thirdPos = secondPos - firstPos - 1;
                re = code.Substring(firstPos + 1, thirdPos);
            }
            return re;
        }


        public string PostAccessToken(string code, string redirectUrl)
        {
            HttpWebRequest wreq = (HttpWebRequest)HttpWebRequest.Create("https://api.weibo.com/oauth2/access_token");
            wreq.Method = "POST";
            wreq.ContentType = "application/x-www-form-urlencoded;";

            // Form values are concatenated without URL encoding, so the code and redirectUrl are
            // sent exactly as given.
            string postString = "client_id=" + JsonHelper.WBAppid;
            postString += ("&client_secret=" + JsonHelper.WBAppSecret);
            postString += ("&grant_type=authorization_code");

            postString += ("&redirect_uri=" + redirectUrl);

            postString += ("&code=");
            postString += (code);

            byte[] buffer = Encoding.UTF8.GetBytes(postString);
            // ContentLength comes from the UTF-8 byte count, not the string length, and it is set
            // before the request stream is opened.
            wreq.ContentLength = buffer.Length;
            Stream stream = wreq.GetRequestStream();
            stream.Write(buffer, 0, buffer.Length);
            stream.Close();

            // GetResponse throws WebException on an error status; the raw body returned here is
            // what GetWBtoken parses.
            HttpWebResponse wResp = (HttpWebResponse)wreq.GetResponse();
            Stream ss = wResp.GetResponseStream();
            StreamReader sr = new StreamReader(ss);
            string str = sr.ReadToEnd();
            sr.Close();
            ss.Close();
            wResp.Close();

            return str;
        }

        public WeiboAccessToken GetWBtoken(string strAccessToken)
        {
            WeiboAccessToken tmp = JsonHelper.ParseFromJson<WeiboAccessToken>(strAccessToken);
            return tmp;
        }

        public WeiboUser GetWeiboUserInfo(string Access_token, string uid)
        {
            string url = "https://api.weibo.com/2/users/show.json?access_token=" + Access_token + "&uid=" + uid;
            string res = JsonHelper.GetJson(url);
            WeiboUser tmp = JsonHelper.ParseFromJson<WeiboUser>(res);
            return tmp;
        }
    }
}
