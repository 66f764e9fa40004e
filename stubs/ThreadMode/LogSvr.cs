// Stand-in for the error-report service behind ThreadMode.LogSvr (RENVALOR): the report server is an
// outside host that this library doesn't name, so each report is appended as one line to ErrorLog.txt in the
// tasks' cache folder (ResCache.getSavePath) instead of being sent.
using System;
using System.Collections.Generic;
using System.IO;

namespace ThreadMode
{
    public static class LogSvr
    {
        private static object _lock = new object();

        public static void SendErrorLog(string toolVersion, string message, int errorType, string url, IDictionary<string, string> param,
            string code, string uid, int level, bool show)
        {
            List<string> pairs = new List<string>();
            if (param != null)
                foreach (KeyValuePair<string, string> p in param)
                    pairs.Add(p.Key + "=" + p.Value);
            string line = string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), toolVersion, errorType, code, uid, level, url,
                string.Join("&", pairs), (message ?? "").Replace("\r", "").Replace("\n", " | "));
            lock (_lock)
            {
                try
                {
                    File.AppendAllText(ResCache.getSavePath() + "ErrorLog.txt", line + Environment.NewLine);
                }
                catch
                {
                }
            }
        }
    }
}
