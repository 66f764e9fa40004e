/*
 * Holds the app identifiers and secrets for the three third-party sign-ins, plus small Json.NET
 * helpers that fetch text over HTTP and map JSON onto classes. OtherLoginHelper reads the
 * credentials and calls GetJson and ParseFromJson for each service reply.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace MelvoBex.Root.OtherLogin
{
    class JsonHelper
    {
        public static string WeChatAppid = "WECHAT_APP_ID";
        public static string WeChatAppSecret = "WECHAT_APP_SECRET";

        public static string WBAppid = "WEIBO_APP_ID";
        public static string WBAppSecret = "WEIBO_APP_SECRET";

        public static string QQAppid = "QQ_APP_ID";
        public static string QQAppKey = "QQ_APP_KEY";

        public static string GetJson(string url)
        {
            WebClient wc = new WebClient();
            wc.Credentials = System.Net.CredentialCache.DefaultCredentials;
            wc.Encoding = System.Text.Encoding.UTF8;

            // DownloadString throws WebException on a network or HTTP failure; a body containing
            // errcode is returned unchanged.
            string retString = wc.DownloadString(url);
            if (retString.Contains("errcode"))
            {

            }

            return retString;
        }

        public static T ParseFromJson<T>(string szJson)
        {
            // The throwaway instance supplies the runtime type for Deserialize, so T needs a
            // public parameterless constructor.
            T t = Activator.CreateInstance<T>();
            JsonSerializer serializer = new JsonSerializer();
            StringReader sr = new StringReader(szJson);
            object o = serializer.Deserialize(new JsonTextReader(sr), t.GetType());
            t = (T)o;
            return t;
        }

        public static List<T> JSONStringToList<T>(string JsonStr)
        {
            JsonSerializer serializer = new JsonSerializer();
            StringReader sr = new StringReader(JsonStr);
            object o = serializer.Deserialize(new JsonTextReader(sr), typeof(List<T>));
            // Null when the JSON text is a null value.
            List<T> list = o as List<T>;
            return list;
        }
   

   
        public static T Deserialize<T>(String json)
        {
           
            // Without a target type, Json.NET yields its own untyped result (a JObject for an
            // object), so the cast only succeeds when T matches that result.
            T tmp = (T) JsonConvert.DeserializeObject(json);
            return tmp;
        }


      
    }
}
