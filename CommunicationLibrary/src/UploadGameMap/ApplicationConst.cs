/*
 * Collects the server address, result codes, JSON key names, event codes and file-name parts used
 * when uploading game maps. Only the host comes from configuration. It is read once, when the
 * class is first used, which is why it is static readonly and not const, and later edits to the
 * config are not seen.
 */
using System.Configuration;

namespace CommunicationLibrary.UploadGameMap
{
    /// <summary>
    /// 地图上传常量：键名对应编辑器以 Newtonsoft 写出的 StoryTree / MapInfo / EventCommand 的属性名，
    /// 事件代码为 EventID 的数值
    /// </summary>
    public static class ApplicationConst
    {
        /// <summary>
        /// 服务器地址：程序配置 appSettings 的 THE_LOGIN_HOST，默认本机
        /// </summary>
        public static readonly string THE_LOGIN_HOST = ConfigurationManager.AppSettings["THE_LOGIN_HOST"] ?? "http://127.0.0.1:8765/";
        /// <summary>
        /// Relative path with no leading slash; the default host already ends with one.
        /// </summary>
        public const string THE_POST_URL = "game_map/upload";

        public const string DATA_DENGROUS = "1001";
        public const string DATA_STRUCE_VALUE = "1.0";
        public const string RESULT_CODE_GFFAIL = "2001";
        public const string RESULT_CODE_DELFAIL = "2002";
        public const string RESULT_CODE_GSDEFAULT = "0";

        /// <summary>
        /// Renaming a property in StoryTree, MapInfo or EventCommand means changing the matching
        /// key in this group too, or lookups by these strings find nothing.
        /// </summary>
        public const string INITPARAM_REPRESENT_FUNCTION = "List";
        public const string TITLE_REPRESENT_GAME = "ProjectName";
        public const string TABLE_PLOTNAME = "Id";
        public const string PLOT_STORY_NAME = "Name";
        public const string TFUNCTION_REPRESENT_TYPE = "Code";
        public const string INITPARAM_STRING_CODE = "Parameter";

        public const string FUNCODE_TJUMPTOSTORY = "206";
        public const string FUNCODE_TSHOWCHOICE = "101";
        public const string FUNCODE_TCHOOSECASE = "204";
        public const string FUNCODE_JUMPROLLBACKINDEX = "0";
        public const string FUNCODE_TEND = "0";

        public const string DATA_SPRIT = "_";
        public const string DATA_DIVIDE_SIGN = "|";
        public const string DEFAULT_FILE_LAST_FIX = ".map";
        public const string INITPARAM_LOGIN_VERIFY = "OK";
        public const string LOG_FILE_NAME = "UploadMap_";
        public const string LOG_FILE_FIX = ".log";
    }
}
