using System;
using System.Collections.Generic;
using System.Drawing;
using CommunicationLibrary.SocketCommunication;
using DataStructure;
using RENVALOR.AsyncTask;

namespace MelvoBex.Root
{
    /// <summary>
    /// The editor's shared state. Members read before anything assigns them start with a value.
    /// </summary>
    public class TempVar
    {
        /// <summary>
        /// The open project, null while none is open.
        /// </summary>
        public static ProjectMain Pdata;
        /// <summary>
        /// The project's folder (no trailing backslash).
        /// </summary>
        public static string ProjectPath;
        /// <summary>
        /// True from projectInit to projectClose.
        /// </summary>
        public static bool Opening = false;
        public static MainWindow MainForm;
        /// <summary>
        /// The signed-in user, null when signed out.
        /// </summary>
        public static UserInfo uInfo;
        /// <summary>
        /// The cloud disk's queues; signing in makes a new one.
        /// </summary>
        public static UserFileManager Files = new UserFileManager();
        /// <summary>
        /// Settings saved in Tool.000 (MelvoBex_F.ToolUserRemberInit).
        /// </summary>
        public static UseToolRember UserTR;
        public static Mall.ResCache Cache = new Mall.ResCache();
        public static Mall_New.MallClassNew MallNew = new Mall_New.MallClassNew();
        public static Mall.MallClass Mall = new Mall.MallClass();
        public static Mall.MallMain_New NewMallForm;
        public static Mall.Main_F_New.OldGoodsItem oldGoodItem;
        public static List<Dialog._9.ProjectItem> ProjectList = new List<Dialog._9.ProjectItem>();
        public static int projectCount;
        public static CommunicationLibrary.SocketCommunication.SocketClientHelper BuryingPointSocketClient = new SocketClientHelper();

        public static string cgUrl, base66Url, baseurl;
        public static IOSPackRember ios;
        public static AndroidPackRember android;
        public static bool IsSigIning, isMallSign, isOpenBackupSign, IsFirstUse;
        public static AsyncTimerTask att_session, att_scanusedfile;
        public static itemEx loginPic;
        /// <summary>
        /// Original size (scrollable) when true, fit to the window when false.
        /// </summary>
        public static bool showStyle;
        public static Dialog._11.SaveProBar savebar;
        public static Dialog._1.BrowsePic Browsepic;
        public static bool ResourcesLock, isNeedMakeBitmapFont, CompressLock, DownUpdateFileEnd, EventButtonIsEnable, beforeSerachHigh;
        public static int IsInUIIndex;
        public static string beforeSerachText;
        public static Bitmap DargImage;
        /// <summary>
        /// Arguments for Update2.exe.
        /// </summary>
        public static string updateVersions = "";
        /// <summary>
        /// The member's flower multiplier (WebClass.GetVip).
        /// </summary>
        public static double rate = 1;
        /// <summary>
        /// When the editor started: WebClass.userTime counts the seconds since.
        /// </summary>
        public static DateTime DateTime = DateTime.Now;
    }
}
