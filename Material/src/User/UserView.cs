using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Material.Data;
using Material.Proxy;
using Material.UserHead;

namespace Material.UI.User
{
    /// <summary>
    /// 用户栏：头像和用户名。Holds the start state of GlobalInfo (standalone or started by the editor), signs in
    /// through the user module, keeps the session and saves the category selection and the download history.
    /// </summary>
    public class UserView : UserControl
    {
        /// <summary>
        /// 会话续期间隔（毫秒）
        /// </summary>
        private const int SESSION_LEASE_INTERVAL = 10 * 60 * 1000;

        private static readonly string HistoryFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SE.materialGirl.goodsrecord";

        // 点击用户名（允许登录时）：重新登录
        public event MouseEventHandler ReSignin;

        private PictureBox picFace;
        private Label labUserName;
        private IUser _sessionUser;

        public UserView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 独立运行（需在此登录）；由编辑器启动时为 false
        /// </summary>
        public bool IsExecProcess { get; private set; }

        public bool IsUserExsits { get; private set; }

        public bool IsRemember { get; private set; }

        public bool IsAuto { get; private set; }

        public bool IsAllowSignIn { get; set; }

        public bool IsFirstLoading
        {
            get { return GlobalInfo.IsFirstLoading; }
            set { GlobalInfo.IsFirstLoading = value; }
        }

        /// <summary>
        /// 读取启动时的用户状态
        /// </summary>
        public void Loading()
        {
            IsExecProcess = GlobalInfo.IsIndependent;
            IsUserExsits = GlobalInfo.IsUserExist;
            IsRemember = GlobalInfo.CurrentUserInfo.IsRemember;
            IsAuto = GlobalInfo.CurrentUserInfo.IsAuto;
        }

        /// <summary>
        /// 用记住的用户自动登录
        /// </summary>
        public Task<bool> SignInOfAuto()
        {
            UserInfo userInfo = GlobalInfo.CurrentUserInfo;
            return Task.Run(() => SignIn(userInfo.UserName, userInfo.Password, userInfo.IsRemember, userInfo.IsAuto));
        }

        /// <summary>
        /// Signs in through the user module; the user then becomes GlobalInfo's current user with the face
        /// downloaded, and the standalone browser saves it in its settings.
        /// </summary>
        public static bool SignIn(string userName, string password, bool isRemember, bool isAuto)
        {
            IUser user = GetUserModule();
            UserInfo userInfo = user.SignIn(userName, password);
            if (userInfo == null)
            {
                return false;
            }

            userInfo.IsRemember = isRemember;
            userInfo.IsAuto = isAuto;
            userInfo.FaceFullPath = user.DownloadFace(userInfo.UID, userInfo.SessionID);
            GlobalInfo.CurrentUserInfo = userInfo;
            GlobalInfo.IsUserExist = true;
            if (GlobalInfo.IsIndependent)
            {
                GlobalInfo.Save();
            }
            return true;
        }

        /// <summary>
        /// 显示当前用户；isShowFace 时显示头像
        /// </summary>
        public void SetCurrentUserInfo(bool isShowFace)
        {
            UserInfo userInfo = GlobalInfo.CurrentUserInfo;
            labUserName.Text = string.IsNullOrEmpty(userInfo.UserName) ? "登录" : userInfo.UserName;
            picFace.Image = isShowFace ? UiFunctions.GetImage(userInfo.FaceFullPath) : null;
        }

        /// <summary>
        /// Keeps the session of the user signed in here; with no user there is none to keep.
        /// </summary>
        public void MonitorSessionLease()
        {
            if (!GlobalInfo.IsUserExist)
            {
                return;
            }

            ReleaseSessionLease();
            _sessionUser = GetUserModule();
            _sessionUser.SessionLeaseLost += sessionUser_SessionLeaseLost;
            _sessionUser.MonitorSessionLease(GlobalInfo.CurrentUserInfo, SESSION_LEASE_INTERVAL);
        }

        public void ReleaseSessionLease()
        {
            if (_sessionUser != null)
            {
                _sessionUser.SessionLeaseLost -= sessionUser_SessionLeaseLost;
                _sessionUser.ReleaseSessionLease();
                _sessionUser = null;
            }
        }

        public int[] LoadCategoryLastSelectStatus()
        {
            return UiFunctions.LoadCategorySelectStatus();
        }

        public void SaveCategoryLastSelectStatus(int firstIndex, int secondIndex, int thirdIndex)
        {
            UiFunctions.SaveCategorySelectStatus(firstIndex, secondIndex, thirdIndex);
        }

        /// <summary>
        /// 保存下载记录（GlobalInfo.Load 读取的文件）
        /// </summary>
        public void SavedHistoryGoodsGid()
        {
            // A new home folder has no application-data folder (~/.config under Mono) yet.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            UiFunctions.SaveHashtableToFile(HistoryFile, GlobalInfo.HistoryGoodsGidsTable);
        }

        private static IUser GetUserModule()
        {
            IUser user = ExecEnter.Create().UserFuncHandle;
            user.ToolVersion = GlobalInfo.Version;
            user.SignInUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.SignIn;
            user.UserFaceUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.UserFace;
            return user;
        }

        /// <summary>
        /// The renewal failed (on a pool thread): the user is signed out and can sign in again from the bar.
        /// </summary>
        private void sessionUser_SessionLeaseLost(object sender, EventArgs e)
        {
            BeginInvoke(new Action(() =>
            {
                GlobalInfo.IsUserExist = false;
                GlobalInfo.CurrentUserInfo.SessionID = string.Empty;
                labUserName.Text = "登录";
            }));
        }

        private void labUserName_MouseClick(object sender, MouseEventArgs e)
        {
            if (IsAllowSignIn && ReSignin != null)
            {
                ReSignin(this, e);
            }
        }

        private void InitializeComponent()
        {
            picFace = new PictureBox();
            labUserName = new Label();
            SuspendLayout();
            // 
            // picFace
            // 
            picFace.BackColor = Color.FromArgb(49, 59, 69);
            picFace.Location = new Point(12, 10);
            picFace.Name = "picFace";
            picFace.Size = new Size(45, 45);
            picFace.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // labUserName
            // 
            labUserName.AutoEllipsis = true;
            labUserName.Cursor = Cursors.Hand;
            labUserName.ForeColor = Color.White;
            labUserName.Location = new Point(65, 10);
            labUserName.Name = "labUserName";
            labUserName.Size = new Size(125, 45);
            labUserName.TextAlign = ContentAlignment.MiddleLeft;
            labUserName.MouseClick += labUserName_MouseClick;
            // 
            // UserView
            // 
            Controls.Add(labUserName);
            Controls.Add(picFace);
            Name = "UserView";
            Size = new Size(195, 65);
            ResumeLayout(false);
        }
    }
}
