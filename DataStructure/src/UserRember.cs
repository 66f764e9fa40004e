using System;
using System.Collections.Generic;

namespace DataStructure
{
    /// <summary>
    /// What the editor remembers inside one project (ProjectMain.UserRm): the last indexes picked,
    /// the recent choice backgrounds, the speaker names and the compressed-file records.
    /// </summary>
    [Serializable]
    public class UserUseRember
    {
        public int BeforeVarIndex;
        public int BeforeVarExIndex;
        public int BeforeStrIndex;
        public int LineNum;
        public bool Height;
        /// <summary>
        /// The speed of new dialogues (M_TextInput), 2 = normal.
        /// </summary>
        public int Speed = 2;
        public bool faceIsLeft = true;
        public List<string> BottomPicList = new List<string>();
        public List<FileName> nameList = new List<FileName>();
        public CompressFile compressfile = new CompressFile();
        public CompressFile compressAfterFile = new CompressFile();
    }

    [Serializable]
    public class CompressFile
    {
        public List<CompressFileData> Data = new List<CompressFileData>();
    }

    /// <summary>
    /// A project file by path and the MD5 of its content.
    /// </summary>
    [Serializable]
    public class CompressFileData
    {
        public string MD5;
        public string path;

        public CompressFileData(string MD5, string path)
        {
            this.MD5 = MD5;
            this.path = path;
        }
    }

    /// <summary>
    /// The editor's own settings (Tool.000 in the cache folder).
    /// </summary>
    [Serializable]
    public class UseToolRember
    {
        public bool OpenGirl = true;
        public bool AutoUpdate = true;
        public bool IsOpenCloudDisk;
        public bool CompressRate;
        public bool ShowCoordinate;
        public bool IsShowAd = true;
        public int AdVersion;
        public string AdImageMd5 = "";
        public int StudyStep;
    }

    /// <summary>
    /// The signed-in user.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public string UserName;
        public string PassWord;
        public int UID;
        public string SessionId;
        public string Face;
        public string NickName;
        public bool RemberPassword;
        public bool AutoSignIn;
        public uint UserSignLv;
        public ulong CloudDiskMax;

        public UserInfo()
        {
        }

        public UserInfo(string user, string password, int uid, string session, string face = null, bool remember = false, bool auto = false)
        {
            UserName = user;
            PassWord = password;
            UID = uid;
            SessionId = session;
            Face = face;
            RemberPassword = remember;
            AutoSignIn = auto;
        }
    }

    /// <summary>
    /// The iOS packing options last used for a project (Pack\P_IOS\ios.0000).
    /// </summary>
    [Serializable]
    public class IOSPackRember
    {
        public string BigIcon;
        public string SmallIcon;
        public string GameMsg;
        public List<string> BigPriviewImg;
        public bool IsSystemFont;
        public bool IsFastShow;
        public bool IsClip;
        public int GameFrame;

        public IOSPackRember(string bigIcon, string smallIcon, string msg, List<string> bigPreview, bool sysFont, bool fast, bool clip, int frame)
        {
            BigIcon = bigIcon;
            SmallIcon = smallIcon;
            GameMsg = msg;
            BigPriviewImg = bigPreview;
            IsSystemFont = sysFont;
            IsFastShow = fast;
            IsClip = clip;
            GameFrame = frame;
        }
    }

    /// <summary>
    /// The Android packing options last used for a project (Pack\P_Android\android.0000).
    /// </summary>
    [Serializable]
    public class AndroidPackRember
    {
        public string GmaeName;
        public string GameIcon;
        public bool IsSystemFont;
        public string GameMsg;
        public List<string> PreviewImg;

        public AndroidPackRember(string name, string icon, bool sysFont, string msg, List<string> preview)
        {
            GmaeName = name;
            GameIcon = icon;
            IsSystemFont = sysFont;
            GameMsg = msg;
            PreviewImg = preview;
        }
    }
}
