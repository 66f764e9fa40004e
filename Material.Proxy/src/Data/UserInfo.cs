/*
 * Holds the material side's current user. UID and SessionID are strings, and the class is
 * Serializable so BinaryFormatter can save it.
 */
using System;

namespace Material.Data
{
    /// <summary>
    /// 当前用户
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string UID { get; set; }

        public string SessionID { get; set; }

        public string FaceFullPath { get; set; }

        public bool IsRemember { get; set; }

        public bool IsAuto { get; set; }
    }
}
