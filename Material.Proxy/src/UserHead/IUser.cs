using System;
using Material.Data;

namespace Material.UserHead
{
    /// <summary>
    /// 用户服务模块（登录、头像、会话保持）的接口；由 Material.User.Account 实现，ExecEnter 加载。
    /// </summary>
    public interface IUser
    {
        /// <summary>登录；成功返回带 UID、SessionID 的用户信息，失败返回 null。</summary>
        UserInfo SignIn(string userName, string password);

        /// <summary>下载头像并保存到本地，返回文件路径；失败返回空串。</summary>
        string DownloadFace(string uid, string sessionID);

        /// <summary>每隔 interval 毫秒重新登录以续期会话（更新 userInfo.SessionID）；续期失败时停止并引发 SessionLeaseLost。</summary>
        void MonitorSessionLease(UserInfo userInfo, int interval);

        /// <summary>停止会话续期。</summary>
        void ReleaseSessionLease();

        event EventHandler SessionLeaseLost;

        string ToolVersion { get; set; }
        string SignInUrlTemplate { get; set; }
        string UserFaceUrlTemplate { get; set; }
    }
}
