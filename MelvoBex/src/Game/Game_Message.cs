/*
 * Draws a dialogue message window with GDI+: the window background, a name plate, a face picture,
 * optional button images and the message text, placed from the project's talk-window settings. The
 * static helpers rewrite backslash escapes in message text, either into single marker characters
 * followed by bracketed arguments (textAnalysis) or by stripping them out. An instance is built
 * from a TalkData and loads its bitmaps, then SetPost sets m_x/m_y and updatePoint moves every
 * viewport relative to that corner; SetMessage supplies name, text and face, and DrawMain paints
 * it all. drawText, GetTextDrawWidth and GetTextDrawHeight repeat one layout walk over the
 * marked-up text, so a change to one must be made to the others or measuring and drawing drift
 * apart. getTalkTextView sizes the text area from those measurements, and DrawMain shows that view
 * only as an overflow warning.
 */
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MelvoBex.Game
{
    /// <summary>
    /// Instance state belongs to one TalkData; Update or UpdateBackPic rebuilds the font, bitmaps
    /// and positions when that data changes.
    /// </summary>
    public class Game_Message
    {
        #region 语句转换
        /// <summary>
        /// 转义语句
        /// </summary>
        public static void textAnalysis(ref string text)
        {
            // The literal two-character escape \n becomes marker 200, which drawText treats as a
            // line break; the passes below map \W[n], \C[r,g,b] and \S[n] to markers 201 to 203
            // followed by their bracketed argument, and \|, \., \>, \= to the bare markers 204 to
            // 207.
            text = Regex.Replace(text, @"\\n", intToCharToASCII(200));
            // Variable and text references have no value at this point, so they are replaced with
            // fixed text, "0" for \V and \X and a fixed phrase for \T, giving layout some
            // characters to measure there.
            text = Regex.Replace(text, @"\\[Vv]\[[0-9]+]", "0");
            text = Regex.Replace(text, @"\\[Xx]\[[0-9]+]", "0");
            text = Regex.Replace(text, @"\\[Tt]\[[0-9]+]", "【字符串内容】");
            // The named group keeps the number so the marker is followed by "[n]"; e.g. \w[30]
            // becomes marker 201 plus "[30]", which textTotemp later cuts off the front of the
            // text.
            text = Regex.Replace(text, @"\\[Ww]\[(?<1>([0-9]+))]", intToCharToASCII(201) + "[${1}]");
            text = Regex.Replace(text, @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", intToCharToASCII(202) + "[${1}]");
            text = Regex.Replace(text, @"\\[Ss]\[(?<1>([0-9]+))]", intToCharToASCII(203) + "[${1}]");
            // These four escapes carry no argument, so each collapses to a single marker that
            // drawText consumes without drawing anything.
            text = Regex.Replace(text, @"\\\|", intToCharToASCII(204));
            text = Regex.Replace(text, @"\\\.", intToCharToASCII(205));
            text = Regex.Replace(text, @"\\\>", intToCharToASCII(206));
            text = Regex.Replace(text, @"\\\=", intToCharToASCII(207));
        }
        /// <summary>
        /// Same rewriting as textAnalysis, except that the four argument-less escapes \|, \., \&gt;
        /// and \= stay in the text as they are.
        /// </summary>
        public static void textAnalysisEX(ref string text)
        {
            text = Regex.Replace(text, @"\\n", intToCharToASCII(200));
            text = Regex.Replace(text, @"\\[Vv]\[[0-9]+]", "0");
            text = Regex.Replace(text, @"\\[Xx]\[[0-9]+]", "0");
            text = Regex.Replace(text, @"\\[Tt]\[[0-9]+]", "【字符串内容】");
            text = Regex.Replace(text, @"\\[Ww]\[(?<1>([0-9]+))]", intToCharToASCII(201) + "[${1}]");
            text = Regex.Replace(text, @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", intToCharToASCII(202) + "[${1}]");
            text = Regex.Replace(text, @"\\[Ss]\[(?<1>([0-9]+))]", intToCharToASCII(203) + "[${1}]");
        }
        /// <summary>
        /// Removes line breaks, colour codes and the four argument-less escapes outright, leaving
        /// \V, \X, \T, \W and \S in place; e.g. "a\c[255,0,0]b\|" becomes "ab".
        /// </summary>
        public static void textToNull(ref string text)
        {
            text = Regex.Replace(text, @"\\n", "");
            text = Regex.Replace(text, @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", "");
            text = Regex.Replace(text, @"\\\|", "");
            text = Regex.Replace(text, @"\\\.", "");
            text = Regex.Replace(text, @"\\\>", "");
            text = Regex.Replace(text, @"\\\=", "");
        }
        /// <summary>
        /// Strips only \C[r,g,b] colour codes; every other escape is kept.
        /// </summary>
        public static string removeColors(string text)
        {
            return Regex.Replace(text, @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", "");
        }
        /// <summary>
        /// Returns the result instead of rewriting the argument; the passes are the same as in the
        /// ref overload of the same name.
        /// </summary>
        public static string textToNull(string text)
        {
            string s = Regex.Replace(text, @"\\n", "");
            s = Regex.Replace(s, @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", "");
            s = Regex.Replace(s, @"\\\|", "");
            s = Regex.Replace(s, @"\\\.", "");
            s = Regex.Replace(s, @"\\\>", "");
            s = Regex.Replace(s, @"\\\=", "");
            return s;
        }
        /// <summary>
        /// Removes colour codes, the four argument-less escapes and every bracketed \V, \X, \T, \W
        /// and \S escape, but unlike textToNull it keeps \n line breaks.
        /// </summary>
        public static void textAToNull(ref string text)
        {
            text = Regex.Replace(text, @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", "");
            text = Regex.Replace(text, @"\\\|", "");
            text = Regex.Replace(text, @"\\\.", "");
            text = Regex.Replace(text, @"\\\>", "");
            text = Regex.Replace(text, @"\\\=", "");
            text = Regex.Replace(text, @"\\[Vv]\[[0-9]+]", "");
            text = Regex.Replace(text, @"\\[Xx]\[[0-9]+]", "");
            text = Regex.Replace(text, @"\\[Tt]\[[0-9]+]", "");
            text = Regex.Replace(text, @"\\[Ww]\[[0-9]+]", "");
            text = Regex.Replace(text, @"\\[Ss]\[[0-9]+]", "");
        }
        /// <summary>
        /// Removes only line breaks and colour codes.
        /// </summary>
        public static void MsgToNull(ref string text)
        {
            text = Regex.Replace(text, @"\\n", "");
            text = Regex.Replace(text, @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", "");
        }
        /// <summary>
        /// The text with an empty line after it, for a text export with a blank line between texts.
        /// </summary>
        public static string oppositeString(ref string text)
        {
            // The ref argument is only read; the caller's string is not changed.
            return text + Environment.NewLine;
        }
        /// <summary>
        /// Applies the same value replacements as textAnalysis for \V, \X and \T, leaving all other
        /// escapes untouched.
        /// </summary>
        public static string MsgVarToShow(string text)
        {
            string s = text;
            s = Regex.Replace(s, @"\\[Vv]\[[0-9]+]", "0");
            s = Regex.Replace(s, @"\\[Xx]\[[0-9]+]", "0");
            s = Regex.Replace(s, @"\\[Tt]\[[0-9]+]", "【字符串内容】");
            return s;
        }
        public static void MsgClearColor(ref string text)
        {
            text = Regex.Replace(text, @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", "");
        }
        /// <summary>
        /// Builds a one-character string whose UTF-16 code unit is num; every marker comparison in
        /// this class goes through it, so the markers written by textAnalysis and the ones tested
        /// in drawText stay identical.
        /// </summary>
        public static string intToCharToASCII(int num)
        {
            return ((char)num) + "";
        }
        /// <summary>
        /// Cuts a bracketed argument off the front of text and returns its captured group.
        /// Substring takes IndexOf(last) + 1 as a length, so the slice is exact only when text
        /// begins with start; e.g. "[30]abc" yields "[30]", leaves "abc" in text and returns "30".
        /// If start or last is absent, IndexOf gives -1 and Substring throws.
        /// </summary>
        public static string textTotemp(ref string text, string start, string last, string rex)
        {
            string re = text.Substring(text.IndexOf(start), text.IndexOf(last) + 1);
            text = text.Remove(0, re.Length);
            return Regex.Replace(re, rex, "${1}");
        }

        #endregion

        #region 变量
        /// <summary>
        /// Window, name-plate and face settings that every layout and draw step reads.
        /// </summary>
        public DataStructure.TalkData message;
        /// <summary>
        /// Top-left corner of the talk window, set by SetPost and read by updatePoint; the
        /// double_up case in SetPost reads the previous m_y.
        /// </summary>
        public int m_y, m_x;
        /// <summary>
        /// Viewports for the window background, name plate, face frame and face picture; face is
        /// created empty in Init and filled by SetMessage.
        /// </summary>
        public ViewportBitmap talkWin, nameWin, faceWin, face;

        /// <summary>
        /// Raw message text with its escapes still in it; drawText and isExceed work on copies of
        /// it.
        /// </summary>
        private string msg = "";
        /// <summary>
        /// Text area viewport; getTalkTextView fills it with a warning bitmap, and DrawMain shows
        /// it only when the message overflows.
        /// </summary>
        public ViewportBitmap talkTextView;
        /// <summary>
        /// Speaker name; an empty name hides the name plate in DrawMain.
        /// </summary>
        private string name = "";
        public bool FaceLeft
        {
            get { return faceLeft; }
            set { this.faceLeft = value; }
        }
        /// <summary>
        /// Chooses the left or right window edge for the face in updatePoint, and whether the text
        /// start shifts right by the face width.
        /// </summary>
        private bool faceLeft = true;
        /// <summary>
        /// Button layout from the talk-window settings; BImage holds one image per entry at the
        /// same index.
        /// </summary>
        public DataStructure.AvgButtonIndex[] buttons;
        private Image[] BImage;

        /// <summary>
        /// Font for both name and message; reloaded by Init, Update and UpdateBackPic.
        /// </summary>
        private Font font;
        /// <summary>
        /// Colour of the speaker name only; the message colour starts from the project's
        /// FontColor_MSG.
        /// </summary>
        private Color NColor;
        public bool ShowWin
        {
            set { this.showWin = value; }
            get { return this.showWin; }
        }
        /// <summary>
        /// When false, DrawMain skips the window, warning overlay, buttons and name plate, but
        /// still draws the face, the name text and the message text.
        /// </summary>
        private bool showWin = true;
        /// <summary>
        /// Event command loaded in Init; SetMessage reads its parameters when it has at least 16.
        /// </summary>
        private DataStructure.EventCommand seniorEventCommand;
        /// <summary>
        /// Working copy of msg that drawText consumes one character at a time, so textTotemp can
        /// cut arguments from its front.
        /// </summary>
        private string text;
        #endregion

        #region 构造和初始化
        /// <summary>
        /// Init does all the loading, so a null td leaves every viewport null.
        /// </summary>
        public Game_Message(DataStructure.TalkData td)
        {
            message = td;
            Init();
        }
        /// <summary>
        /// Loads the font, the three window bitmaps and the button images from the TalkData, then
        /// places the window at the bottom of the screen. Order matters: face must exist and
        /// talkWin must be loaded before getTalkTextView measures text against them, and every
        /// viewport must exist before SetPost moves them. Any exception is swallowed, so fields set
        /// before the failure keep their values and later ones stay null.
        /// </summary>
        public void Init()
        {
            try
            {
                if (message != null)
                {
                    font = ProjectClass.getCorrectFont();
                    seniorEventCommand = EventClass.getEasyStoryEvent();
                    NColor = Color.White;
                    // 应用消息框
                    //   消息框本身
                    buttons = message.TalkWin.ButtonsEx;
                    if (buttons != null)
                        BImage = new Image[buttons.Length];
                    // talkWin must be loaded before getTalkTextView, which reads its position and
                    // width for the fallback text-area size.
                    talkWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", message.TalkWin.BackPic.name) as Bitmap);
                    //   消息框名字框
                    nameWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", message.NameWinS.BackPic.name) as Bitmap);
                    //   消息框脸图框
                    faceWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", message.TalkWin.FacePic.name) as Bitmap);
                    //   消息框脸图
                    face = new ViewportBitmap((Bitmap)null);
                    //   消息框文本域
                    talkTextView = getTalkTextView();

                    // Point 2 places the window at the bottom of the screen, raised by
                    // message.TalkWin.Y.
                    SetPost(2, false, false, 0, 0);
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        // A button index past the end of the project's button list falls back to
                        // button 0; e.g. index 7 with five buttons loads button 0's image.
                        BImage[i] = ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[buttons[i].Index >= TempVar.Pdata.System.Buttons.Count ? 0 : buttons[i].Index].NoneImage.name);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns the text-area viewport and computes its size once for the whole project. While
        /// the project's P_viewW or P_viewH is unset, it measures every enabled message command in
        /// the story tree, keeps the largest draw width and height, and writes them to both the
        /// project and this TalkData so later calls skip the scan.
        /// </summary>
        private ViewportBitmap getTalkTextView()
        {
            // 计算文本范围
            if (TempVar.Pdata.System.Talk.TalkWin.P_viewW <= 0 || TempVar.Pdata.System.Talk.TalkWin.P_viewH <= 0)
            {
                // h_int starts at 90, so a measured height is never below 90 pixels.
                int w_int = 0;
                int h_int = 90;
                int I = 0;
                int J = 0;
                bool hasB = false;
                if (TempVar.Pdata != null && TempVar.Pdata.Story_tree != null)
                {
                    // Only measurement is done on this surface, so its size does not affect the
                    // results.
                    Graphics g = Graphics.FromImage(new Bitmap(1024, 768));
                    for (int m = 0; m < TempVar.Pdata.Story_tree.List.Count; m++)
                    {
                        DataStructure.MapInfo mi = TempVar.Pdata.Story_tree.List[m];
                        for (int n = 0; n < mi.List.Count; n++)
                        {
                            DataStructure.EventCommand ec = mi.List[n];
                            // Non-message commands are skipped; message commands whose parameter 7
                            // is "0" are left out too, and parameter 2 is the text that gets
                            // measured.
                            if (ec != null && ec.Code != EventCommand.EventID.Message) continue;
                            if (ec.Parameter[7] == "0") continue;
                            string s = ec.Parameter[2];
                            int w = GetTextDrawWidth(g, s);
                            int h = GetTextDrawHeight(g, s);
                            if (w > w_int) w_int = w;
                            else if (w == w_int) I++;
                            if (h > h_int) h_int = h;
                            else if (h == h_int) J++;
                            if (I >= 3 || J >= 3)
                            {
                                hasB = true;
                                break;
                            }
                        }
                        if (hasB)
                        {
                            break;
                        }
                    }
                }
                // Fallback when no message had a measurable width: the window width minus twice
                // its x plus the text inset, e.g. x 0, P_x1 20 and width 640 give 600 wide and 100
                // high.
                if (w_int <= 0 || h_int <= 0)
                {
                    int a = (talkWin.x + message.TalkWin.P_x1) * 2;
                    if (talkWin != null && talkWin.width - a > 0)
                    {
                        w_int = talkWin.width - a;
                        h_int = 100;
                    }
                }
                // Both sizes are kept 20 pixels inside the screen; a measured width of 850 on an
                // 800-wide screen becomes 780.
                if (TempVar.Pdata != null && w_int >= TempVar.Pdata.Screen_hash.Width)
                    w_int = TempVar.Pdata.Screen_hash.Width - 20;
                if (TempVar.Pdata != null && h_int >= TempVar.Pdata.Screen_hash.Height)
                    h_int = TempVar.Pdata.Screen_hash.Height - 20;
                // Written to both places: the project value stops later scans, and the TalkData
                // value is what the bitmap below is sized from.
                TempVar.Pdata.System.Talk.TalkWin.P_viewW = message.TalkWin.P_viewW = w_int;
                TempVar.Pdata.System.Talk.TalkWin.P_viewH = message.TalkWin.P_viewH = h_int;
            }
            // If the project size was set earlier but this TalkData's own size is not, a 1×1 view
            // is returned.
            if (message.TalkWin.P_viewW <= 0 || message.TalkWin.P_viewH <= 0)
                return new ViewportBitmap(new Bitmap(1, 1), 0, 0);
            // An existing view of the right size is reused, so repeated Update calls keep the same
            // bitmap.
            if (talkTextView == null || talkTextView.width != message.TalkWin.P_viewW || talkTextView.height != message.TalkWin.P_viewH)
            {
                Bitmap bt = new Bitmap(message.TalkWin.P_viewW, message.TalkWin.P_viewH);
                Graphics G = Graphics.FromImage(bt);
                // Translucent yellow fill with a red notice 25 pixels above the bottom; DrawMain
                // draws this bitmap only when isExceed reports the text as too large, so it serves
                // as the overflow warning.
                G.FillRectangle(new SolidBrush(Color.FromArgb(200, 255, 250, 160)), new Rectangle(0, 0, bt.Width, bt.Height));
                G.DrawString("您的文本已经超出范围，在手机端无法完整显示", new Font("宋体", 16.0f), new SolidBrush(Color.Red), new Point(0, message.TalkWin.P_viewH - 25));
                G.Dispose();
                talkTextView = new ViewportBitmap(bt);
            }
            return talkTextView;
        }
        #endregion

        #region 公共函数
        /// <summary>
        /// 为消息实例拼接指定的字符串
        /// </summary>
        /// <param name="baseString">基准字符串</param>
        /// <param name="args">要拼接的字符串数组</param>
        public static string stringConnector(string baseString, string[] args)
        {
            // Appends each element in order; a null args throws in foreach, while null elements
            // append nothing.
            StringBuilder sb = new StringBuilder(baseString);
            foreach (var item in args)
            {
                sb.Append(item);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 移除行首的 符合正则表达式的重复的用户自定义语句
        /// </summary>
        public static void leftTrimDuplicate(ref string target, string regularExpression)
        {
            // Keeps only the last match and discards the rest of target; with no match, Count is 0
            // and indexing at -1 throws.
            MatchCollection mc = Regex.Matches(target, regularExpression);
            target = mc[mc.Count - 1].Value;
        }

        /// <summary>
        /// 移除行尾的 符合正则表达式的重复的用户自定义语句
        /// </summary>
        public static void rightTrimDuplicate(ref string target, string regularExpression)
        {
            // Keeps only the first match; with no match Value is empty, so target becomes an empty
            // string.
            Match m = Regex.Match(target, regularExpression);
            target = m.Value;
        }

        /// <summary>
        /// 得到消息汇总数据
        /// </summary>
        /// <returns></returns>
        public string getMsg() { return msg; }
        /// <summary>
        /// 得到消息名称数据
        /// </summary>
        /// <returns></returns>
        public string getName() { return name; }
        /// <summary>
        /// 更新内置MessageData数据（关联工程后需对Game_Message实例进行数据更新）
        /// </summary>
        /// <param name="td"></param>
        public void Update(TalkData td)
        {
            // A null td is ignored and the current data kept. Unlike Init, face and
            // seniorEventCommand are not recreated and nothing is caught, so a load failure
            // reaches the caller.
            if (td == null) return;
            message = td;
            NColor = Color.White;
            font = ProjectClass.getCorrectFont();
            buttons = message.TalkWin.ButtonsEx;
            BImage = new Image[buttons.Length];
            talkWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", message.TalkWin.BackPic.name) as Bitmap);
            nameWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", message.NameWinS.BackPic.name) as Bitmap);
            faceWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", message.TalkWin.FacePic.name) as Bitmap);
            // The text view is rebuilt before SetPost so that updatePoint moves the current view;
            // a view of unchanged size is reused.
            talkTextView = getTalkTextView();
            for (int i = 0; i < buttons.Length; i++)
            {
                // Unlike Init, negative indexes also fall back to button 0.
                BImage[i] = ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[buttons[i].Index < 0 || buttons[i].Index >= TempVar.Pdata.System.Buttons.Count ? 0 : buttons[i].Index].NoneImage.name);
            }
            //转入默认显示点
            SetPost(2, false, false, 0, 0);
        }
        /// <summary>
        /// 更新内置背景数据
        /// </summary>
        /// <param name="td"></param>
        public void UpdateBackPic(TalkData td, bool backpic_c, string name)
        {
            // Same rebuild as Update, except the background can come from the UI image named by
            // name when backpic_c is set. The name parameter hides the speaker-name field, which
            // stays untouched, and td is not checked for null and NColor is not reset.
            message = td;
            font = ProjectClass.getCorrectFont();
            buttons = message.TalkWin.ButtonsEx;
            BImage = new Image[buttons.Length];
            if (backpic_c && name != null)
                talkWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", name) as Bitmap);
            else
                talkWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", message.TalkWin.BackPic.name) as Bitmap);
            nameWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", message.NameWinS.BackPic.name) as Bitmap);
            faceWin = new ViewportBitmap(ImageClass.SpeedLoadImage("UI", message.TalkWin.FacePic.name) as Bitmap);
            talkTextView = getTalkTextView();
            for (int i = 0; i < buttons.Length; i++)
            {
                BImage[i] = ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[buttons[i].Index < 0 || buttons[i].Index >= TempVar.Pdata.System.Buttons.Count ? 0 : buttons[i].Index].NoneImage.name);
            }
            //转入默认显示点
            SetPost(2, false, false, 0, 0);
        }

        /// <summary>
        /// 为游戏消息窗装配显示的消息
        /// </summary>
        /// <param name="name">对白名</param>
        /// <param name="text">文本</param>
        /// <param name="face">脸图文件名</param>
        public void SetMessage(string name, Color nColor, string text, string face, bool change_XY, bool double_up, int X, int Y, bool fL = true, int point = 2)
        {
            // Stores the speaker, colour and raw text; msg keeps its escapes and is parsed again
            // on every draw.
            this.name = name;
            this.NColor = nColor;
            this.msg = text;
            // The face is loaded from the "Face" category; in face style 1 it is then scaled to
            // the frame size so both line up in updatePoint.
            this.face.setBitmap(ImageClass.SpeedLoadImage("Face", face) as Bitmap);
            FaceLeft = fL;
            if (message.FaceStyle == 1)
                this.face.setBitmap(ImageClass.ZoomBitmapEX(this.face.getBitmap(), faceWin.width, faceWin.height));

            SetHorizontalPost(seniorEventCommand != null && seniorEventCommand.Parameter.Length >= 16 ? Convert.ToInt32(seniorEventCommand.Parameter[9]) : 0);
            // point and the X/Y override go through the same placement rules as Init's default.
            SetPost(point, change_XY, double_up, X, Y);
        }
        /// <summary>
        /// 指定显示的点
        /// 0、对话框上方为显示点
        /// 1、对话框居中为显示点
        /// 2、对话框下方为显示点
        /// </summary>
        /// <param name="point"></param>
        public void SetPost(int point, bool change_XY, bool double_up, int X, int Y)
        {
            // An explicit position wins whatever double_up is; both change_XY branches assign the
            // same values.
            if (change_XY && !double_up)
            {
                m_x = X;
                m_y = Y;
            }
            else if (change_XY && double_up)
            {
                m_x = X;
                m_y = Y;
            }
            else if (!change_XY && double_up)
            {
                // double_up without explicit coordinates mirrors the current window top about the
                // screen's vertical centre: height 600, m_y 400 and window height 150 give 50, and
                // a second call returns it to 400.
                m_x = TempVar.Pdata.System.Talk.TalkWin.X;
                m_y = TempVar.Pdata.Screen_hash.Height - m_y - (talkWin).height;
            }
            else
            {
                // The horizontal position comes from the project's talk-window X, while the
                // vertical margin comes from this TalkData's Y.
                m_x = TempVar.Pdata.System.Talk.TalkWin.X;
                if (point == 0)
                    m_y = message.TalkWin.Y;
                else if (point == 1)
                {
                    if (talkWin != null)
                        m_y = (TempVar.Pdata.Screen_hash.Height - talkWin.height) / 2;
                    else
                        m_y = TempVar.Pdata.Screen_hash.Height / 2;
                }
                else
                {
                    // Bottom placement treats Y as a margin above the bottom edge: screen height
                    // 600, window height 150 and Y 10 give 440.
                    if (talkWin != null)
                        m_y = TempVar.Pdata.Screen_hash.Height - talkWin.height - message.TalkWin.Y;
                    else
                        m_y = TempVar.Pdata.Screen_hash.Height / 2;
                }
            }
            // updatePoint moves every viewport relative to the new window corner, so callers never
            // place them one by one.
            updatePoint();
        }
        public void SetHorizontalPost(int point)
        {
        }
        private void updatePoint()
        {
            // The text area and name plate follow the window by fixed offsets from the TalkData.
            talkWin.setXY(m_x, m_y, 1.0f, 0, 0);
            talkTextView.setXY(talkWin.x + message.TalkWin.P_x1, talkWin.y + message.TalkWin.P_y1, 1.0f, 0, 0);
            nameWin.setXY(talkWin.x + message.NameWinS.X, talkWin.y + message.NameWinS.Y, 1.0f, 0, 0);
            if (face != null && talkWin != null)
            {
                // Face placement by style: 0 keeps the face inside the window on its bottom edge,
                // 1 puts it in the frame inset by F_x/F_y and mirrored on the right, 2 stands it
                // on top of the window. Any other style leaves the face where it was.
                switch (message.FaceStyle)
                {
                    case 0:
                        // E.g. window x 20, width 600 and face width 120 put a right-hand face at
                        // x 500.
                        face.x = FaceLeft ? talkWin.x : talkWin.x + talkWin.width - face.width;
                        face.y = talkWin.y + talkWin.height - face.height;
                        break;
                    case 1:
                        faceWin.x = FaceLeft ? talkWin.x + message.TalkWin.F_x : talkWin.x + talkWin.width - faceWin.width - message.TalkWin.F_x;
                        faceWin.y = talkWin.y + message.TalkWin.F_y;
                        face.x = faceWin.x;
                        face.y = faceWin.y;
                        break;
                    case 2:
                        face.x = FaceLeft ? talkWin.x : talkWin.x + talkWin.width - face.width;
                        face.y = talkWin.y - face.height;
                        break;
                }
            }
        }

        /// <summary>
        /// 绘制游戏消息窗
        /// </summary>
        /// <param name="g"></param>
        public void DrawMain(Graphics g, bool btns_d)
        {
            // Drawing order sets the layering: window, overflow warning, buttons, name plate,
            // face, face frame, then name and message text on top.
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.TextRenderingHint = TextRenderingHint.SystemDefault;
            if (showWin)
            {
                //游戏消息窗
                talkWin.draw(g);
                //消息
                if (talkTextView != null && isExceed(g, msg))
                {
                    int x = 0;
                    // When the face sits inside the window on the left, the face width is passed
                    // to the overlay's draw, the same shift drawText applies to the text start.
                    if (face.getBitmap() != null)
                    {
                        if (message.FaceStyle == 0)
                            x = FaceLeft ? x + face.width : x;
                    }
                    talkTextView.draw(g, x);
                }
                //按钮
                if (!btns_d)
                {
                    // btns_d true suppresses the buttons; entries without a loaded image are
                    // skipped.
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        if (BImage[i] == null) continue;
                        g.DrawImage(BImage[i], talkWin.x + buttons[i].X, talkWin.y + buttons[i].Y, BImage[i].Width, BImage[i].Height);
                    }
                }
            }
            //姓名框
            if (showWin && name != "")
                nameWin.draw(g);
            //脸图
            face.draw(g);
            // In style 1 the frame is drawn after the face so it covers the face's edges.
            if (face.getBitmap() != null && message.FaceStyle == 1)
                faceWin.draw(g);
            //姓名
            drawName(g);
            //消息
            drawText(g);
        }
        private void drawText(Graphics g)
        {
            if (TempVar.Pdata == null) return;

            // Works on a copy so msg keeps its escapes for the next frame; textAnalysis turns them
            // into marker characters.
            text = (string)msg.Clone();
            textAnalysis(ref text);
            Color fC = StringToColor(TempVar.Pdata.System.FontColor_MSG);
            //绘制坐标赋值
            int x = talkWin.x + message.TalkWin.P_x1;
            // In face style 0 with the face on the left, text starts after the face width.
            if (face.getBitmap() != null)
            {
                if (message.FaceStyle == 0)
                    x = FaceLeft ? x + face.width : x;
            }
            int x_backup = x;
            int y = talkWin.y + message.TalkWin.P_y1;
            char[] cs = text.ToCharArray();
            //第一个“七”字是用来作为自动换行的基准值
            Size MT = TextRenderer.MeasureText(g, "七", font, new Size(0, 0), TextFormatFlags.NoPadding);
            SizeF MS = g.MeasureString("七", font);
            for (int i = 0; i < cs.Length; i++)
            {
                //当运算一个字符，将该字符在字符串当中擦除
                text = text.Remove(0, 1);
                //如果该字符和当前结果集当中所含有的字符所占的像素不相等，则需要重新运算
                string c = cs[i].ToString();
                if (MS.Width != g.MeasureString(c, font).Width)
                {
                    MT = TextRenderer.MeasureText(g, c, font, new Size(0, 0), TextFormatFlags.NoPadding);
                    MS = g.MeasureString(c, font);
                }
                if (c == intToCharToASCII(200))
                {//换行
                    // Line spacing is 1.5 times the measured height, e.g. 20 pixels high gives a
                    // 30-pixel step, and x returns to the line start.
                    y += MT.Height + MT.Height / 2;
                    x = x_backup;
                }
                else if (c == intToCharToASCII(201))
                {//定时等待
                    string code = textTotemp(ref text, "[", "]", @"\[(?<1>([0-9]+))]");
                    // Skips the brackets and argument already cut from text: for [30], code is
                    // "30" and i advances 4, landing on the closing bracket so the loop's i++
                    // moves past it.
                    i += code.Length + 2;
                }
                else if (c == intToCharToASCII(202))
                {//改变文字颜色
                    string code = textTotemp(ref text, "[", "]", @"\[(?<1>([0-9]+,[0-9]+,[0-9]+))]");
                    // The new colour applies to every following character until the next colour
                    // marker.
                    fC = StringToColor(code);
                    i += code.Length + 2;
                }
                else if (c == intToCharToASCII(203))
                {//等待任意键按下
                    string code = textTotemp(ref text, "[", "]", @"\[(?<1>([0-9]+))]");
                    i += code.Length + 2;
                }
                else if (c == intToCharToASCII(204))
                {//等待玩家点击或者快捷键
                }
                else if (c == intToCharToASCII(205))
                {//等待玩家点击或者快捷键
                }
                else if (c == intToCharToASCII(206))
                {//等待玩家点击或者快捷键
                }
                else if (c == intToCharToASCII(207))
                {//等待玩家点击或者快捷键
                }
                else
                {
                    // The shadow or outline style comes from the project's FontStyle.
                    drawTextFont(g, c, font, fC, new PointF(x, y));
                    x += MT.Width;
                }
            }
        }

        /// <summary>
        /// Draws text with optional outlines from an event command's parameters: 12 is the outer
        /// outline width, drawn around a point offset by angle 13 and distance 14 in colour 15 at
        /// alpha 160, and 10 is the inner outline width in opaque colour 11. The fill is drawn
        /// last, on top. Any exception, such as a short parameter array or a non-numeric value, is
        /// swallowed and drawing stops there.
        /// </summary>
        public static void drawSeniorTextFont(Graphics g, string s, Font f, Color c, PointF pf, EventCommand ec)
        {
            try
            {
                // Parameter 9 only decides between this plain path and the outlined one.
                if (ec.Parameter[9] == "0" && ec.Parameter[10] == "0" && ec.Parameter[12] == "0")
                {//默认绘制方式
                    g.DrawString(s, f, new SolidBrush(c), pf);
                }
                else
                {
                    PointF pf_uc = pf;

                    //字符串绘制路径
                    if (ec.Parameter[12] != "0")
                    {
                        // This sets the smoothing mode on the caller's Graphics, and it stays set
                        // after return.
                        g.SmoothingMode = SmoothingMode.HighQuality;

                        GraphicsPath path_fs = new GraphicsPath();
                        StringFormat spf = StringFormat.GenericDefault;
                        //字符串旋转-外镶边
                        float fr_fs = Convert.ToInt32(Convert.ToInt32(ec.Parameter[12]));
                        int rotate_fs = Convert.ToInt32(Convert.ToInt32(ec.Parameter[13]));//旋转角度
                        int distance_fs = Convert.ToInt32(Convert.ToInt32(ec.Parameter[14]));//旋转中心距离
                        string[] rc = ec.Parameter[15].Split(new char[] { ',' });
                        // Colour parameters are "r,g,b" strings; alpha 160 makes the outer outline
                        // translucent.
                        Color bc = Color.FromArgb(160, Convert.ToInt32(rc[0]), Convert.ToInt32(rc[1]), Convert.ToInt32(rc[2]));

                        double[] center = MathClass.TraceAngelCa(rotate_fs, distance_fs);
                        //绘制外镶边
                        path_fs.AddString(s, f.FontFamily, 1, f.Size, new PointF(pf_uc.X + (float)center[0], pf_uc.Y + (float)center[1]), spf);
                        g.DrawPath(new Pen(bc, fr_fs), path_fs);
                    }

                    //字符串绘制路径
                    if (ec.Parameter[10] != "0")
                    {
                        g.SmoothingMode = SmoothingMode.HighQuality;

                        GraphicsPath path_fs = new GraphicsPath();
                        StringFormat spf = StringFormat.GenericDefault;
                        //字符串位移偏移-内镶边
                        float fr_fs = Convert.ToInt32(Convert.ToInt32(ec.Parameter[10]));
                        string[] rc = ec.Parameter[11].Split(new char[] { ',' });
                        Color bc = Color.FromArgb(Convert.ToInt32(rc[0]), Convert.ToInt32(rc[1]), Convert.ToInt32(rc[2]));

                        //绘制内镶边
                        path_fs.AddString(s, f.FontFamily, 1, f.Size, pf_uc, spf);
                        g.DrawPath(new Pen(bc, fr_fs), path_fs);
                    }

                    //真实文本字体
                    g.DrawString(s, f, new SolidBrush(c), pf_uc);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// fontstyle -1 means use the project's FontStyle. Styles 1 to 3 draw a one-pixel shadow
        /// down and right in black, gray or white; 4 to 6 draw the text at all eight one-pixel
        /// neighbour positions in those colours to form an outline; any other value draws plain
        /// text. The fill in colour c always comes last so it stays on top, and exceptions are
        /// swallowed.
        /// </summary>
        public static void drawTextFont(Graphics g, string s, Font f, Color c, PointF pf, int fontstyle = -1)
        {
            int fontstyle_temp = fontstyle == -1 ? TempVar.Pdata.System.FontStyle : fontstyle;
            try
            {
                if (fontstyle_temp == 1)
                {
                    g.DrawString(s, f, new SolidBrush(Color.Black), new PointF(pf.X + 1, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(c), pf);
                }
                else
                if (fontstyle_temp == 2)
                {
                    g.DrawString(s, f, new SolidBrush(Color.Gray), new PointF(pf.X + 1, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(c), pf);
                }
                else
                if (fontstyle_temp == 3)
                {
                    g.DrawString(s, f, new SolidBrush(Color.White), new PointF(pf.X + 1, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(c), pf);
                }
                else
                if (fontstyle_temp == 4)
                {
                    Color extendFontColor = Color.Black;
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X + 1, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X + 1, pf.Y));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X + 1, pf.Y - 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X, pf.Y - 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X - 1, pf.Y - 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X - 1, pf.Y));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X - 1, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(c), pf);
                }
                else
                if (fontstyle_temp == 5)
                {
                    Color extendFontColor = Color.Gray;
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X + 1, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X + 1, pf.Y));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X + 1, pf.Y - 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X, pf.Y - 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X - 1, pf.Y - 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X - 1, pf.Y));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X - 1, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(c), pf);
                }
                else
                if (fontstyle_temp == 6)
                {
                    Color extendFontColor = Color.White;
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X + 1, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X + 1, pf.Y));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X + 1, pf.Y - 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X, pf.Y - 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X - 1, pf.Y - 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X - 1, pf.Y));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X - 1, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(extendFontColor), new PointF(pf.X, pf.Y + 1));
                    g.DrawString(s, f, new SolidBrush(c), pf);
                }
                else
                {
                    g.DrawString(s, f, new SolidBrush(c), pf);
                }
            }
            catch
            {
            }
        }
        private void drawName(Graphics g)
        {
            if (nameWin != null)
            {
                // Centring example: a plate 200 wide and text 80 wide put the text 60 pixels in
                // from the plate's left edge; the vertical position is centred the same way.
                if (message.NameWinS.IsCenter)
                {
                    Size s = ImageClass.getTextSize(g, name, font);
                    int x = nameWin.x + (nameWin.width - s.Width) / 2;
                    int y = nameWin.y + (nameWin.height - s.Height) / 2;
                    drawTextFont(g, name, font, NColor, new PointF(x, y));
                }
                else
                {
                    // Otherwise the text sits at the fixed P_x/P_y offset inside the plate.
                    drawTextFont(g, name, font, NColor, new PointF(nameWin.x + message.NameWinS.P_x, nameWin.y + message.NameWinS.P_y));
                }
            }
            else
            {
                drawTextFont(g, name, font, NColor, new PointF(nameWin.x + message.NameWinS.P_x, nameWin.y + message.NameWinS.P_y));
            }
        }

        /// <summary>
        /// 按照当前语句得到将要输出的文本范围的水平最大宽度
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public int GetTextWidth(Graphics g, string text)
        {
            // Measures the raw text in one call with its escapes included, unlike
            // GetTextDrawWidth.
            Size MT = ImageClass.getTextSize(g, text, font);
            return MT.Width;
        }
        /// <summary>
        /// 按照当前语句得到将要输出的文本范围的水平最大宽度
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public int GetTextDrawWidth(Graphics g, string text)
        {
            // Replays drawText's layout without drawing and returns the largest x reached,
            // starting at 0 plus the face width when style 0 puts the face on the left, so that
            // width counts toward the result; e.g. a 96-wide face and ten 16-pixel glyphs give
            // 256. Markers and their arguments are consumed exactly as in drawText, so both must
            // change together.
            int w = 0;
            string s = (string)text.Clone();
            textAnalysis(ref s);
            Color fC = StringToColor(TempVar.Pdata.System.FontColor_MSG);
            //绘制坐标赋值
            int x = 0;
            int x_ = 0;
            if (face.getBitmap() != null)
            {
                if (message.FaceStyle == 0)
                {
                    int r = FaceLeft ? x_ + face.width : x_;
                    x = r;
                    x_ = r;
                }
            }
            int y = talkWin.y + message.TalkWin.P_y1;
            char[] cs = s.ToCharArray();
            //第一个“七”字是用来作为自动换行的基准值
            Size MT = TextRenderer.MeasureText(g, "七", font, new Size(0, 0), TextFormatFlags.NoPadding);
            SizeF MS = g.MeasureString("七", font);
            for (int i = 0; i < cs.Length; i++)
            {
                //当运算一个字符，将该字符在字符串当中擦除
                s = s.Remove(0, 1);
                //如果该字符和当前结果集当中所含有的字符所占的像素不相等，则需要重新运算
                string c = cs[i].ToString();
                if (MS.Width != g.MeasureString(c, font).Width)
                {
                    MT = TextRenderer.MeasureText(g, c, font, new Size(0, 0), TextFormatFlags.NoPadding);
                    MS = g.MeasureString(c, font);
                }
                if (c == intToCharToASCII(200))
                {//换行
                    y += MT.Height + MT.Height / 2;
                    x = x_;
                }
                else if (c == intToCharToASCII(201))
                {//定时等待
                    string code = textTotemp(ref s, "[", "]", @"\[(?<1>([0-9]+))]");
                    i += code.Length + 2;
                }
                else if (c == intToCharToASCII(202))
                {//改变文字颜色
                    string code = textTotemp(ref s, "[", "]", @"\[(?<1>([0-9]+,[0-9]+,[0-9]+))]");
                    fC = StringToColor(code);
                    i += code.Length + 2;
                }
                else if (c == intToCharToASCII(203))
                {//等待任意键按下
                    string code = textTotemp(ref s, "[", "]", @"\[(?<1>([0-9]+))]");
                    i += code.Length + 2;
                }
                else if (c == intToCharToASCII(204))
                {//等待玩家点击或者快捷键
                }
                else if (c == intToCharToASCII(205))
                {//等待玩家点击或者快捷键
                }
                else if (c == intToCharToASCII(206))
                {//等待玩家点击或者快捷键
                }
                else if (c == intToCharToASCII(207))
                {//等待玩家点击或者快捷键
                }
                else
                {
                    x += MT.Width;
                    if (x > w)
                        w = x;
                }
            }
            return w;
        }
        /// <summary>
        /// 按照当前语句得到将要输出的文本范围的垂直最大高度
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public int GetTextDrawHeight(Graphics g, string text)
        {
            // Returns the height of all lines: one line is 1.5 times the measured glyph height,
            // and after each break the result becomes the break's y plus one glyph height; with a
            // 20-pixel glyph, no break gives 30, one break 50 and two breaks 80.
            string s = (string)text.Clone();
            textAnalysis(ref s);
            Color fC = StringToColor(TempVar.Pdata.System.FontColor_MSG);
            int x = 0;
            if (face.getBitmap() != null)
            {
                if (message.FaceStyle == 0)
                    x = FaceLeft ? x + face.width : x;
            }
            int y = 0;
            char[] cs = s.ToCharArray();
            //第一个“七”字是用来作为自动换行的基准值
            Size MT = TextRenderer.MeasureText(g, "七", font, new Size(0, 0), TextFormatFlags.NoPadding);
            int line_height = MT.Height + MT.Height / 2;
            SizeF MS = g.MeasureString("七", font);
            for (int i = 0; i < cs.Length; i++)
            {
                //当运算一个字符，将该字符在字符串当中擦除
                s = s.Remove(0, 1);
                //如果该字符和当前结果集当中所含有的字符所占的像素不相等，则需要重新运算
                string c = cs[i].ToString();
                if (MS.Width != g.MeasureString(c, font).Width)
                {
                    MT = TextRenderer.MeasureText(g, c, font, new Size(0, 0), TextFormatFlags.NoPadding);
                    MS = g.MeasureString(c, font);
                }
                if (c == intToCharToASCII(200))
                {//换行
                    // The cache is refreshed on the marker character too, so the step at a break
                    // uses whichever glyph was measured last, possibly the marker itself.
                    y += MT.Height + MT.Height / 2;
                    if (y + MT.Height > line_height)
                        line_height = y + MT.Height;
                    x = 0;
                }
                else if (c == intToCharToASCII(201))
                {//定时等待
                    string code = textTotemp(ref s, "[", "]", @"\[(?<1>([0-9]+))]");
                    i += code.Length + 2;
                }
                else if (c == intToCharToASCII(202))
                {//改变文字颜色
                    string code = textTotemp(ref s, "[", "]", @"\[(?<1>([0-9]+,[0-9]+,[0-9]+))]");
                    fC = StringToColor(code);
                    i += code.Length + 2;
                }
                else if (c == intToCharToASCII(203))
                {//等待任意键按下
                    string code = textTotemp(ref s, "[", "]", @"\[(?<1>([0-9]+))]");
                    i += code.Length + 2;
                }
                else if (c == intToCharToASCII(204))
                {//等待玩家点击或者快捷键
                }
                else if (c == intToCharToASCII(205))
                {//等待玩家点击或者快捷键
                }
                else if (c == intToCharToASCII(206))
                {//等待玩家点击或者快捷键
                }
                else if (c == intToCharToASCII(207))
                {//等待玩家点击或者快捷键
                }
                else
                {
                    x += MT.Width;
                }
            }
            return line_height;
        }

        /// <summary>
        /// 判定文本是否超出范围
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool isExceed(Graphics g, string text)
        {
            // Without a text view, nothing counts as overflowing. Either dimension over the view
            // size counts, e.g. a 620-wide message in a 600-wide view.
            if (talkTextView == null)
                return false;
            return GetTextDrawWidth(g, text) > talkTextView.width || GetTextDrawHeight(g, text) > talkTextView.height;
        }

        /// <summary>
        /// 按照颜色字符串得到的颜色类型
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Color StringToColor(string color)
        {
            // Null or fewer than three comma-separated parts give white; extra parts are ignored
            // and each channel is clamped, so "300,-5,10" becomes (255,0,10). A non-numeric part
            // makes Convert.ToInt32 throw FormatException.
            if (color == null)
                return Color.White;
            string[] c = color.Split(new char[] { ',' });
            if (c.Length < 3)
            {
                return Color.White;
            }
            int r = Convert.ToInt32(c[0]);
            int g = Convert.ToInt32(c[1]);
            int b = Convert.ToInt32(c[2]);
            r = r < 0 ? 0 : (r > 255 ? 255 : r);
            g = g < 0 ? 0 : (g > 255 ? 255 : g);
            b = b < 0 ? 0 : (b > 255 ? 255 : b);
            return Color.FromArgb(r, g, b);
        }
        /// <summary>
        /// With c true this returns "r,g,b", the form StringToColor reads; otherwise it wraps that
        /// in a \c[r,g,b] escape that textAnalysis turns into a colour marker. Alpha is dropped
        /// either way.
        /// </summary>
        public static string ColorToString(Color color, bool c = false)
        {
            if (c)
            {
                return color.R + "," + color.G + "," + color.B;
            }
            else
            {
                return @"\c[" + color.R + "," + color.G + "," + color.B + "]";
            }
        }

        /// <summary>
        /// Scales the window rectangle by zoom, then adds the offset: x 20, zoom 0.5 and d_x 10
        /// give 20.
        /// </summary>
        public Rectangle GetRect(float zoom = 1.0f, int d_x = 0, int d_y = 0)
        {
            return new Rectangle(d_x + (int)(talkWin.x * zoom), d_y + (int)(talkWin.y * zoom), (int)(talkWin.width * zoom), (int)(talkWin.height * zoom));
        }
        #endregion

        /// <summary>
        /// The escape patterns handled by the rewriting methods above: \n, \X, \V, \T, \C, \S and
        /// the four argument-less escapes; \W is not in the list.
        /// </summary>
        public static string[] resxArray = new string[] 
        {
            @"\\n", @"\\[Xx]\[[0-9]+]", @"\\[Vv]\[[0-9]+]", @"\\[Tt]\[[0-9]+]", @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", @"\\[Ss]\[(?<1>([0-9]+))]",
            @"\\\|",@"\\\.",@"\\\>",@"\\\="
        };
        /// <summary>
        /// 获得不包含语句的消息
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string getShowText(string text)
        {
            // Strips line breaks, colour codes and argument-less escapes via textToNull, then
            // trims surrounding whitespace; \V, \X, \T, \W and \S remain.
            string s = (string)text.Clone();
            textToNull(ref s);
            return s.Trim();
        }

        /// <summary>
        /// Releases the button images and all five viewports, skipping null ones; BImage itself
        /// must be allocated, since foreach over null throws.
        /// </summary>
        public void dispose()
        {
            foreach (Image image in BImage)
            {
                if (image == null) continue;
                image.Dispose();
            }
            if (talkWin != null)
                talkWin.dispose();
            if (talkTextView != null)
                talkTextView.dispose();
            if (nameWin != null)
                nameWin.dispose();
            if (face != null)
                face.dispose();
            if (faceWin != null)
                faceWin.dispose();
        }
    }
}
