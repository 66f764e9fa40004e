/*
 * Builds the signed URLs and encoded bodies for the quick-login and quick-binding endpoints.
 * GetFinalInterface stamps the query with the current Unix time, signs it with an MD5 over the
 * sorted query plus Key, and stores the timestamp in a static field. GetFinalContent later reads
 * that field when wrapping the body, so the URL for a request has to be built before its content.
 */
using System;
using System.Web;
using RENVALOR;
namespace MelvoBex.Root.OtherLogin
{
    class WebString
    {
        private static readonly string Key = "API_SIGN_KEY";

        /// <summary>
        /// Empty until the first URL is built.
        /// </summary>
        private static string TimeStamp = string.Empty;

        private static string GetFinalContent(string content, string timeStamp)
        {

            string str = RENVALOR.Utils.InterfaceStringToJson(content, TimeStamp);
            return "auth=" + Utils.SetStringToBase64(str);
        }

        public static string GetFinalInterface(string baseInterface)
        {
           
            string device=HttpUtility.UrlEncode( System.Environment.OSVersion.ToString());
            string otherStr = "device_code=" +device+
                              "&nt=get&skey=0&source=0&sv=&token=&ts=" + GetTimeStamp() + "&tool_cur_ver=" +
                              ProjectClass.ToolVersion;

            // The signature covers the sorted query string with Key appended. The URL then carries
            // that digest right after sign=, followed by the unsorted query.
            string temp = Utils.GetSortString(otherStr) + Key;
            string tempMd5 = Utils.MD5FromString(temp);
            return baseInterface + tempMd5 + "&" + otherStr;
        }

        private static string GetTimeStamp()
        {            
            // Whole seconds since the Unix epoch in UTC. Convert.ToInt64 rounds to the nearest
            // value, so 90.6 elapsed seconds gives "91".
            TimeStamp =
              Convert.ToInt64(
            (DateTime.UtcNow - new DateTime(1970,1,1,0,0,0,0) ).TotalSeconds)
              .ToString();
            return TimeStamp;
        }

        public static string GetOtherLoginInterFace()
        {
           
            string baseInterFace = WebClass.BASE_CG + "interapi/sso/v2/user/user_quick_login?sign=";
            return GetFinalInterface(baseInterFace);
        }

        public static string GetOtherLoginBindingInterFace()
        {

            string baseInterFace = WebClass.BASE_CG + "interapi/sso/v2/user/user_quick_binding?sign=";
            return GetFinalInterface(baseInterFace);
        }

        public static string GetOtherLoginContent(string openid, string faceName, int otherLoginType)
        {
            string final =
                "openid="+RENVALOR.Utils.HexEncode(openid)+"&facename="+RENVALOR.Utils.HexEncode(faceName)+"&stype=" + otherLoginType + "&source=0";
            return GetFinalContent(final, TimeStamp);

        }

        public static string GetOtherLoginBindingContent(string username, string password, string toolVersion, string nickname, string openid, string facename, int stype, int btype)
        {
            string final;
            
            // Only username and password go through HexEncode; the other values are placed into
            // the query text unchanged.
            final = string.Format("username={0}&password={1}&cv={2}&nickname={3}&openid={4}&facename={5}&stype={6}&btype={7}&source=0", 
                RENVALOR.Utils.HexEncode(username),RENVALOR.Utils.HexEncode(password),toolVersion,nickname,openid,facename,stype,btype);
            return GetFinalContent(final, TimeStamp);

        }
    }
}
