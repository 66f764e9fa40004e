/*
 * Holds one script command as a numeric code, an indent and an array of string parameters, and
 * converts it to and from the binary form. The reader constructor reads fields in the same order
 * writeData writes them: code, indent, parameter count, then each string. writeData ends by
 * recording how many bytes it has written, passing position argument 0. MapInfo reads one int and
 * hands it to ReadObj before building each command, so every command is stored as a
 * length-prefixed block. The nested EventID enum gives names to the codes, and many of those names
 * share a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataStructure
{
    [Serializable]
    public class EventCommand
    {
        private EventID code;
        private int indent;
        private string[] parameter;
        /// <summary>
        /// Fold state is kept only in memory. writeData never writes isFold or foldIndent, and the
        /// reader constructor never sets them, so a loaded command has 0 in both.
        /// </summary>
        private int isFold;
        private int foldIndent;
        public EventID Code
        {
            get { return code; }
            set { code = value; }
        }
        public int Indent
        {
            get { return indent; }
            set { indent = value; }
        }
        /// <summary>
        /// The getter returns the stored array itself, so changing an element through it changes
        /// the command and what writeData later writes.
        /// </summary>
        public string[] Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }
        public int IsFold
        {
            get { return isFold; }
            set { isFold = value; }
        }
        public int FoldIndent
        {
            get { return foldIndent; }
            set { foldIndent = value; }
        }
        public EventCommand(ReadData read)
        {
            // An enum cast does not check the value, so an int that matches no EventID name still
            // loads and is written back unchanged by writeData.
            code = (EventID)read.ReadInt();
            indent = read.ReadInt();
            // The count read here sizes the array exactly. A count of 0 gives an empty array,
            // which writeData writes back as a zero count followed by no strings.
            int count = read.ReadInt();
            parameter = new string[count];
            for (int i = 0; i < count; i++)
                parameter[i] = read.ReadString();
        }
        /// <summary>
        /// isfold and foldIndent default to 0, the same state a loaded command has. par is stored
        /// as given rather than copied, so the caller and the command share one array.
        /// </summary>
        public EventCommand(EventID code, int indent, string[] par, int isfold = 0 , int foldIndent = 0)
        {
            this.code = code;
            this.indent = indent;
            parameter = par;
            this.isFold = isfold;
            this.foldIndent = foldIndent;
        }
        /// <summary>
        /// Writes fields in the order the reader constructor reads them. parameter must not be null
        /// here, because its Length is read.
        /// </summary>
        public byte[] writeData()
        {
            List<byte> listbytes = new List<byte>();
            WriteData.writeInt(listbytes, (int)code, -1);
            WriteData.writeInt(listbytes, indent, -1);
            WriteData.writeInt(listbytes, parameter.Length, -1);
            for (int i = 0; i < parameter.Length; i++)
                WriteData.writeString(listbytes, parameter[i], -1);
            // Unlike the field writes, this call passes 0 as the last argument and records
            // listbytes.Count, the size of everything written above. MapInfo reads an int before
            // calling ReadObj for each command, and that int matches this value.
            WriteData.writeInt(listbytes, listbytes.Count, 0);
            return WriteData.listToByte(listbytes);
        }
        /// <summary>
        /// Values are stored as plain ints, so renumbering a member breaks every saved scene that
        /// uses it. The line under a member lists the other names the editor's forms give the
        /// same command.
        /// </summary>
        public enum EventID
        {
            /// <summary>
            /// Negative values sit below the 0 slot. Every number in this enum is given explicitly,
            /// so moving or reordering lines changes no value.
            /// </summary>
            zs注释单独使用 = -2,
            bn不能选 = -1,
            tj添加项 = 0,
            xs显示文章 = 100,
            /// <summary>
            /// Every alias on a line like this has the value of the member above it, so the names
            /// compare equal and a switch on either one reaches the same case. A switch cannot list
            /// two aliases of one value as separate cases, and Enum.ToString on such a value may
            /// return any of its names.
            /// </summary>
            Message = xs显示文章, ShowText = xs显示文章, CTextPrint = xs显示文章, TEXTSHOW = xs显示文章, 对话__16 = xs显示文章, 对话事件 = xs显示文章, 对话开始 = xs显示文章, Dialog = xs显示文章, 弹出菜单_显示文章 = xs显示文章, ShowTextEx = xs显示文章, People = xs显示文章,
            jq剧情分歧 = 101,
            Choice = jq剧情分歧, FILLADD_OPTION = jq剧情分歧, 选项__101 = jq剧情分歧, 弹出菜单_分支_剧情 = jq剧情分歧, ShowTextDialog = jq剧情分歧, 显示文字 = jq剧情分歧, CTextDif = jq剧情分歧,
            /// <summary>
            /// 1010 and 1011 are separate codes, not aliases of 101, so a check for 101 does not
            /// match them.
            /// </summary>
            jq剧情分歧EX = 1010,
            TextOption = jq剧情分歧EX, FILLADD_HARD_OPTION = jq剧情分歧EX, 选项__101_2018 = jq剧情分歧EX, ShowTextDialogPro = jq剧情分歧EX, PlotVar = jq剧情分歧EX,
            jq剧情分歧EX2 = 1011,
            TextOptionWithCover = jq剧情分歧EX2, FILLADD_HARD_OPTION_SETITEM = jq剧情分歧EX2, 选项优化_101_2020 = jq剧情分歧EX2, ShowExtractTextDialog = jq剧情分歧EX2, UnknowTextDif = jq剧情分歧EX2,
            jq剧情分歧结束 = 102,
            EndDialog = jq剧情分歧结束,
            zd自动播放剧情 = 103,
            autoPlay = zd自动播放剧情, 自动播放__39 = zd自动播放剧情, 文章イベント = zd自动播放剧情,
            kj快进剧情 = 104,
            fripSkipArticle = kj快进剧情,
            sz数值输入 = 105,
            stickLayer = sz数值输入,
            ts提示消息框 = 106,
            zs注释 = 107,
            note = zs注释, 插入注释__85 = zs注释, task_Process = zs注释,
            fz分支选项内容 = 108,
            DialogOption = fz分支选项内容, 脚本__49 = fz分支选项内容,
            xs消失对话框 = 109,
            visibleFalseShow = xs消失对话框,
            dk打开指定网页 = 110,
            jy禁用开启菜单功能 = 111,
            xf悬浮组件开关 = 112,
            set_floatbutton_visible = xf悬浮组件开关,
            sx刷新UI画面 = 150,
            RefreshUi = sx刷新UI画面,
            fh返回游戏界面 = 151,
            eventID151_backToNormalUI = fh返回游戏界面, UnCallUi = fh返回游戏界面, UI_CLOSE = fh返回游戏界面,
            tj条件分歧 = 200,
            Condition = tj条件分歧, 条件分歧 = tj条件分歧, FILLADD_CONDITION_DIFFPOS = tj条件分歧, if2 = tj条件分歧, set = tj条件分歧, 系统_Ex系统数据赋值类 = tj条件分歧,
            tj条件分歧结束 = 201,
            IF语句结束 = tj条件分歧结束, goto_ui = tj条件分歧结束,
            xh循环 = 202,
            Round = xh循环, ForBegin = xh循环, 进入循环 = xh循环,
            ys以上反复 = 203,
            ForEnd = ys以上反复, 重复循环 = ys以上反复,
            an按钮分歧 = 204,
            ImageChoice = an按钮分歧, ButtonDif = an按钮分歧, ShowButtonDialog = an按钮分歧, Showoplist = an按钮分歧, 弹出菜单_分支_按钮 = an按钮分歧,
            an按钮分歧结束 = 205,
            tz跳转剧情 = 206,
            Jump = tz跳转剧情, JumpMapIndex = tz跳转剧情, 跳转剧情 = tz跳转剧情, 转到剧情 = tz跳转剧情, QIEHUANQUJIAN = tz跳转剧情,
            sz数值操作 = 207,
            数值操作 = sz数值操作, 全局变量操作 = sz数值操作, eventID207_changeVarValue = sz数值操作, loadUI = sz数值操作, k_jump = sz数值操作, 系统_随时间换UI按键 = sz数值操作,
            fh返回标题画面 = 208,
            JumpTitle = fh返回标题画面, 返回标题画面 = fh返回标题画面,
            zd中断循环 = 209,
            BreakLoop = zd中断循环, 中断循环 = zd中断循环,
            dd等待 = 210,
            等待 = dd等待, 延迟操作 = dd等待, 弹出菜单_等待 = dd等待, DENGDAI = dd等待,
            cc除此之外的场合 = 211,
            Else = cc除此之外的场合, IF语句开始 = cc除此之外的场合, change_image = cc除此之外的场合,
            an按钮分歧内容 = 212,
            ButtonStart = an按钮分歧内容,
            ez二周目变量 = 213,
            二周目变量 = ez二周目变量, 变量操作 = ez二周目变量, plus = ez二周目变量, exdata = ez二周目变量, 系统_随时间数字数组_更新_寒必胜 = ez二周目变量,
            hj呼叫游戏界面 = 214,
            LoadUIEvent = hj呼叫游戏界面, EventUI = hj呼叫游戏界面, 高级好感显示 = hj呼叫游戏界面, 切换界面 = hj呼叫游戏界面, 页面跳转 = hj呼叫游戏界面, 系统_UI我来调你 = hj呼叫游戏界面, 系统_随时间延迟跳转UI = hj呼叫游戏界面, createcui = hj呼叫游戏界面,
            zf字符串 = 215,
            eventID215_changeStrV = zf字符串, SET_STRING = zf字符串, 字符串操作 = zf字符串, 字符串操作_操作 = zf字符串, readFlag = zf字符串, showString = zf字符串, 系统_商城切换显示 = zf字符串,
            gj高级数值操作 = 216,
            minus = gj高级数值操作, subt = gj高级数值操作, 系统_商城注销数字 = gj高级数值操作,
            gj高级条件分歧 = 217,
            条件分歧_进阶 = gj高级条件分歧, ChoiceWindow = gj高级条件分歧, DiffConditionEx = gj高级条件分歧, ifFormat = gj高级条件分歧,
            qz强制存档读档 = 218,
            Save = qz强制存档读档,
            sm气泡式效果 = 219,
            ejectText = sm气泡式效果, 创建界面图片元素 = sm气泡式效果,
            hj呼叫子剧情 = 251,
            Continue = hj呼叫子剧情, LookMap = hj呼叫子剧情, 显示子剧情调用 = hj呼叫子剧情,
            tq天气 = 301,
            弹出菜单_天气 = tq天气, 效果_天气设置 = tq天气,
            zd震动 = 302,
            弹出菜单_震动 = zd震动, 效果_画面震动 = zd震动,
            hm画面闪烁 = 303,
            弹出菜单_画面闪烁 = hm画面闪烁, 效果_画面闪烁 = hm画面闪烁,
            zb准备转场 = 304,
            元素_背景转场_自定义 = zb准备转场, 效果_准备转场 = zb准备转场,
            ks开始转场 = 305,
            元素_背景转场 = ks开始转场, 效果_转场 = ks开始转场, 显示动画 = ks开始转场,
            gg更改场景色调 = 306,
            弹出菜单_场景色调 = gg更改场景色调, 图像操作_图像色调加法 = gg更改场景色调,
            cr插入BGM鉴赏 = 307,
            BGM = cr插入BGM鉴赏,
            cr插入CG鉴赏 = 308,
            CG = cr插入CG鉴赏,
            xs显示图片 = 400,
            ShowPicture = xs显示图片, ShowImage = xs显示图片, HalfPrint = xs显示图片, EventOpen = xs显示图片, 显示立绘 = xs显示图片, TUPIANBAIFANG = xs显示图片, 放出新图片 = xs显示图片, 背景图片__18 = xs显示图片, 立绘图片__20 = xs显示图片,
            dc淡出图片 = 401,
            RemovePicture = dc淡出图片, HalfClear = dc淡出图片, EventClear = dc淡出图片,
            yd移动图片 = 402,
            ResizePicture = yd移动图片, MovePicture = yd移动图片, EventMoveS = yd移动图片,
            xs显示心情 = 403,
            showMood = xs显示心情, 心情图片__42 = xs显示心情, HalfDif = xs显示心情, 打开菜单 = xs显示心情,
            xz旋转图片 = 404,
            PICTURE_ROTATE = xz旋转图片,
            zy资源预加载 = 405,
            RESOURCES = zy资源预加载,
            xs显示动态图片 = 406,
            ShowORGAnimation = xs显示动态图片, HalfPaint = xs显示动态图片, 指定动画图片 = xs显示动态图片, 循环播放图片 = xs显示动态图片, 动态图片__54 = xs显示动态图片, ShowBgGraph = xs显示动态图片, 开始说书模式 = xs显示动态图片,
            bf播放背景音乐 = 501,
            BGM_start = bf播放背景音乐, PlayBGM = bf播放背景音乐, BGM__01 = bf播放背景音乐, 声音播放 = bf播放背景音乐, HECHENG = bf播放背景音乐,
            bf播放音效 = 502,
            SE_start = bf播放音效, PlaySound = bf播放音效, PlaySE = bf播放音效, 音效__02 = bf播放音效, Ogg播放 = bf播放音效,
            bf播放语音 = 503,
            Voice_start = bf播放语音, PlayVoice = bf播放语音, 语音__03 = bf播放语音, 声音淡入 = bf播放语音, 语音播放 = bf播放语音, v_Sound_Control = bf播放语音,
            bf播放背景音效 = 504,
            BGS_start = bf播放背景音效, playBGS = bf播放背景音效, PlayBGS = bf播放背景音效, BGS__04 = bf播放背景音效, 音效循环淡入播放 = bf播放背景音效,
            dc淡出背景音乐 = 505,
            BGM_out = dc淡出背景音乐, OutPlayBGM = dc淡出背景音乐, 停止BGM__05 = dc淡出背景音乐,
            tz停止音效 = 506,
            SE_stop = tz停止音效, StopBGM = tz停止音效,
            tz停止语音 = 507,
            Voice_stop = tz停止语音, StopSound = tz停止语音,
            dc淡出背景音效 = 508,
            BGS_out = dc淡出背景音效, OutPlaySound = dc淡出背景音效,
            bf播放视频 = 600,
            videoEvent = bf播放视频, 播放视频 = bf播放视频, MovieEvent = bf播放视频,
            cz操作视频 = 601,
            VideoOperate = cz操作视频, 操作视频 = cz操作视频,
            /// <summary>
            /// This member is listed last but has the value 220, between 219 and 251. Because
            /// values are explicit, its position has no effect. Any new member given 220 would
            /// become an alias of this one rather than a new code.
            /// </summary>
            退出游戏 = 220
        }

    }
}
