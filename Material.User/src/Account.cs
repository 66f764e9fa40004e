/*
 * Provides the user service over HTTP. SignIn formats the sign-in template, fetches the reply and
 * builds a UserInfo from the JSON uid and session_id when code is 1; DownloadFace saves avatar
 * bytes under the cache folder. MonitorSessionLease starts a one-shot timer whose callback signs
 * in again with the stored name and password, writes the new UID and session ID into the same
 * UserInfo and rearms itself. A failed renewal stops the timer and raises SessionLeaseLost.
 * _sessionLeaseLock guards the timer field between the caller's thread and the timer's thread.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;

using Material.Data;
using Material.Common;
using Material.UserHead;

namespace Material.User
{
    //用户模块：登录、头像、会话续期；接口在Material.UserHead里
    public class Account : IUser
    {
        /// <summary>
        /// SignIn template: {0} user name, {1} password, both as hex of their UTF-8 bytes (Utils.ToHex).
        /// UserFace template: {0} uid, {1} session ID.
        /// </summary>
        private string _toolVersion;
        private string _signInUrlTemplate;
        private string _userFaceUrlTemplate;
        /// <summary>
        /// Null while no lease is monitored; it is replaced or cleared only under
        /// _sessionLeaseLock.
        /// </summary>
        private Timer _sessionLeaseTimer;
        /// <summary>
        /// Kept so that each successful renewal rearms the timer with the same delay.
        /// </summary>
        private int _sessionLeaseInterval;
        private readonly object _sessionLeaseLock = new object();

        public event EventHandler SessionLeaseLost;

        public Account() { }

        /// <summary>登录</summary>
        public UserInfo SignIn(string userName, string password)
        {
            string url = string.Format(_signInUrlTemplate, Utils.ToHex(userName), Utils.ToHex(password));
            string content;
            int ret;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                }
                // Any status other than 200 is logged and returned as null, so callers only check
                // for null.
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调用登录接口报错", 1, url, ret.ToString(), "", 1);
                    }
                    return null;
                }
            }
            catch (System.Net.WebException httpex)
            {
                // Only WebException is caught here; the numeric WebExceptionStatus is logged in
                // place of an HTTP status.
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("调用登录接口出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return null;
            }

            // {"code":1,"data":{"uid":…,"session_id":…}}; any other code is a refused sign-in.
            Hashtable keyValueTable = JsonHelper.GetKeyValueTable(content);
            if ((int)JsonHelper.GetJsonObject(keyValueTable["code"], typeof(int)) != 1)
            {
                return null;
            }
            // The data object is parsed a second time from its string form to reach uid and
            // session_id.
            Hashtable data = JsonHelper.GetKeyValueTable(keyValueTable["data"].ToString());

            UserInfo userInfo = new UserInfo();
            userInfo.UserName = userName;
            // The password is kept on the UserInfo because RenewSessionLease signs in again with
            // it.
            userInfo.Password = password;
            userInfo.UID = Convert.ToString(JsonHelper.GetJsonObject(data["uid"], typeof(string)));
            userInfo.SessionID = Convert.ToString(JsonHelper.GetJsonObject(data["session_id"], typeof(string)));
            userInfo.FaceFullPath = string.Empty;
            return userInfo;
        }

        /// <summary>下载头像</summary>
        public string DownloadFace(string uid, string sessionID)
        {
            string url = string.Format(_userFaceUrlTemplate, uid, sessionID);
            byte[] buffer;
            int ret;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    buffer = http.GetHttpBytes(url, out ret);
                }
                // An empty body counts as a failure, just like a non-200 status.
                if (ret != 200 || buffer.Length == 0)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "下载头像发生错误！", 1, url, ret.ToString(), uid, 1);
                    }
                    return string.Empty;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("下载头像出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), uid, 1);
                }
                return string.Empty;
            }

            // The file name depends only on uid, so repeated downloads for the same user target
            // the same path.
            string faceFullPath = Path.Combine(SysCache.GetSavePath(), "face_" + uid);
            return Utils.SaveBytesToFile(faceFullPath, buffer) ? faceFullPath : string.Empty;
        }

        /// <summary>会话监测：定时重新登录以续期</summary>
        public void MonitorSessionLease(UserInfo userInfo, int interval)
        {
            lock (_sessionLeaseLock)
            {
                // The lock is re-entrant on the same thread, so this nested call is allowed; it
                // drops any earlier timer so that only one lease runs.
                ReleaseSessionLease();
                _sessionLeaseInterval = interval;
                // One renewal at a time: the next one is scheduled when this one has succeeded.
                _sessionLeaseTimer = new Timer(RenewSessionLease, userInfo, interval, Timeout.Infinite);
            }
        }

        /// <summary>释放会话监测</summary>
        public void ReleaseSessionLease()
        {
            lock (_sessionLeaseLock)
            {
                if (_sessionLeaseTimer != null)
                {
                    // Disposing stops further callbacks from being queued, but a callback that is
                    // already running still finishes.
                    _sessionLeaseTimer.Dispose();
                    _sessionLeaseTimer = null;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so SessionLeaseLost is raised there and not on the UI
        /// thread.
        /// </summary>
        private void RenewSessionLease(object state)
        {
            UserInfo userInfo = (UserInfo)state;
            // The sign-in runs outside the lock, so a slow request does not block calls to
            // ReleaseSessionLease or MonitorSessionLease.
            UserInfo renewed = SignIn(userInfo.UserName, userInfo.Password);
            if (renewed == null)
            {
                ReleaseSessionLease();
                SessionLeaseLost?.Invoke(this, EventArgs.Empty);
                return;
            }
            // Updates the caller's UserInfo in place, so every holder of that object sees the new
            // session ID.
            userInfo.UID = renewed.UID;
            userInfo.SessionID = renewed.SessionID;
            lock (_sessionLeaseLock)
            {
                // Null here means ReleaseSessionLease ran during the sign-in, so no further
                // renewal is scheduled. Otherwise, with an interval of 600000, the next renewal
                // fires ten minutes after this success.
                if (_sessionLeaseTimer != null)
                {
                    _sessionLeaseTimer.Change(_sessionLeaseInterval, Timeout.Infinite);
                }
            }
        }

        #region 用户模块属性
        /// <summary>
        /// Set these before calling SignIn or DownloadFace, since both build their URL from a
        /// template and log with the version.
        /// </summary>
        public string ToolVersion
        { get { return _toolVersion; } set { _toolVersion = value; } }
        public string SignInUrlTemplate
        { get { return _signInUrlTemplate; } set { _signInUrlTemplate = value; } }
        public string UserFaceUrlTemplate
        { get { return _userFaceUrlTemplate; } set { _userFaceUrlTemplate = value; } }
        #endregion
    }
}
