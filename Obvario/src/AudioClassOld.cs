/*
 * Plays one audio file at a time by sending Windows MCI command strings through
 * APIClassOld.mciSendString, always addressing the open device by the alias "media". Setting
 * FileName closes any open device and records the path in mc. Play then opens that path, applies
 * the volume and starts playback, and PlayByPosition adds a seek. The mc struct holds the file
 * name and a locally tracked state, which GetState refreshes only by comparing AllLength with
 * CurrentPosition. Status queries reuse the shared durLength buffer and turn its text reply into
 * whole seconds, returning 0 on any failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Obvario.Root
{
    class AudioClassOld
    {
        /// <summary>
        /// Shared reply buffer for PlayByPosition, Duration, AllLength and CurrentPosition; each
        /// caller re-pads it to 128 spaces first, so its Length can be passed as the buffer size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        string durLength = "";
        /// <summary>
        /// 播放状态(播放，暂停，停止)
        /// </summary>
        public enum State
        {
            /// <summary>
            /// 播放
            /// </summary>
            mPlaying = 1,
            /// <summary>
            /// 暂停
            /// </summary>
            mPuase,
            /// <summary>
            /// 停止
            /// </summary>
            mStop
        }
        /// <summary>
        /// 播放、音频信息结构
        /// </summary>
        public struct structMCI
        {
            /// <summary>
            /// 播放位置
            /// </summary>
            public int iPos;
            /// <summary>
            /// 文件名
            /// </summary>
            public string iName;
            /// <summary>
            /// 播放状态
            /// </summary>
            public State state;
        }
        //每次播放都要执行的
        [MarshalAs(UnmanagedType.LPTStr)]
        string TemStr = "";
        //记录播放信息
        public structMCI mc;



        /// <summary>
        /// 播放文件名或者路径
        /// </summary>
        public string FileName
        {
            set
            {
                // Any exception here is swallowed; if Stop throws, the name and state below are
                // left unchanged.
                try
                {
                    // Closing first releases the "media" alias, so the next Play can open the new
                    // file under the same alias.
                    Stop();
                    TemStr = "";
                    mc.iName = value;
                    mc.state = State.mStop;
                }
                catch//音乐文件解码不匹配的异常
                {
                }
            }
            get
            {
                return mc.iName;
            }
        }
        /// <summary>
        /// 设置音量
        /// </summary>
        /// <param name="Valume">值(0-1000，音量增加10倍)</param>
        /// <returns></returns>
        public bool SetVolume(int Valume)
        {
            // The input is multiplied by ten before it is sent, e.g. 50 becomes 500.
            Valume *= 10;
            bool isVolume = false;
            // Success is reported only when the command returns 0.
            if (APIClassOld.mciSendString(string.Format("setaudio media volume to {0}", Valume), null, 0, 0) == 0)
            {
                isVolume = true;
            }
            return isVolume;
        }
        /// <summary>
        /// 播放媒体
        /// </summary>
        /// <param name="volume">音量</param>
        public void Play(int volume)
        {
            TemStr = "";
            // Padding to 128 spaces gives the reply buffer a length to pass as its size.
            TemStr = TemStr.PadLeft(128, ' ');//给播放方法腾出来一个空间（打印数组）
            //打开
            APIClassOld.mciSendString("open " + Convert.ToChar(34) + mc.iName + Convert.ToChar(34) + " alias media", TemStr, TemStr.Length, 0);
            //设置音量
            SetVolume(volume);
            //播放
            APIClassOld.mciSendString("play media", TemStr, TemStr.Length, 0);
            // GetState relies on this stored value to decide whether to check for the end of
            // playback.
            mc.state = State.mPlaying;
        }
        /// <summary>
        /// 按播放位置开始放音乐
        /// </summary>
        /// <param name="position">播放的位置</param>
        /// <param name="volume">音量</param>
        public void PlayByPosition(int position, int volume)
        {
            // Play opens the file and starts it from the beginning; the seek then moves the
            // position, and a second play command continues from there.
            Play(volume);
            durLength = "";
            durLength = durLength.PadLeft(128, Convert.ToChar(" "));
            APIClassOld.mciSendString(String.Format("seek media to " + position), durLength, durLength.Length, 0);
            APIClassOld.mciSendString("play media", TemStr, TemStr.Length, 0);

        }
        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // Closing the alias ends playback; the empty buffer with size 0 means no reply is
            // read.
            APIClassOld.mciSendString("close media", "", 0, 0);
            mc.state = State.mStop;
        }
        /// <summary>
        /// 暂停
        /// </summary>
        public void Puase()
        {
            // Only the local state changes to paused, and GetState returns it unchanged until
            // another call sets it.
            APIClassOld.mciSendString("pause media", "", 0, 0);
            mc.state = State.mPuase;
        }
        /// <summary>
        /// 获取当前文件的路径
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetCurrPath(string name)
        {
            //去掉两侧的空格和最后一个字符
            if (name.Length < 1) return "";
            name = name.Trim();
            // Trims, then drops the final character, e.g. " abc/ " becomes "abc".
            name = name.Substring(0, name.Length - 1);
            return name;
        }
        /// <summary>
        /// 返回当前的播放状态
        /// </summary>
        /// <returns></returns>
        public State GetState()
        {
            // Only a playing state is checked against the device; a finished track is stored as
            // stopped, so later calls skip the status queries.
            if (mc.state == State.mPlaying)//如果播放方法被调用进入getstate方法
            {
                if (IsPlayEnd())//切换播放文件检测
                {
                    mc.state = State.mStop;
                    return State.mStop;
                }
                else
                {
                    return State.mPlaying;
                }
            }
            else
            {
                return mc.state;
            }
        }
        /// <summary>
        /// 缩略获取播放时长
        /// </summary>
        public int Duration
        {
            get
            {
                //获取媒体播放时间
                try
                {
                    durLength = "";
                    durLength = durLength.PadLeft(128, Convert.ToChar(" "));
                    APIClassOld.mciSendString("status media length", durLength, durLength.Length, 0);

                    durLength = durLength.Trim();
                    //正则表达式遍历出字符串封装成字符串 提取字符串中的数字和点
                    MatchCollection matches = Regex.Matches(durLength, "[(\\d+).]");
                    string result = "";
                    foreach (Match item in matches)
                    {
                        // The pattern is a single-character class, so each match is one digit or
                        // one of '(', '+', ')' and '.'; joining the matches removes every other
                        // character.
                        result += item.ToString();
                    }
                    //如果解码出来是空，就return 0
                    if (result == "")
                        return 0;
                    // The reply is read as milliseconds, so "215400" becomes 215.4 and truncates
                    // to 215 seconds; unparsable text throws, and the catch returns 0.
                    return (int)(Convert.ToDouble(result) / 1000);

                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// 判断是否已经放完，播放一遍
        /// </summary>
        /// <returns></returns>
        private bool IsPlayEnd()
        {
            // Both values are whole seconds, so playback counts as ended once the position reaches
            // the same second as the length; if both queries fail, both return 0 and this also
            // reports the end.
            if (AllLength == CurrentPosition)
            {
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// 获取播放总时间
        /// </summary>
        public int AllLength
        {
            get
            {
                //返回当前播放媒体总时间
                try
                {
                    durLength = "";
                    durLength = durLength.PadLeft(128, Convert.ToChar(" "));
                    APIClassOld.mciSendString("status media length", durLength, durLength.Length, 0);

                    System.TimeSpan ts = new System.TimeSpan(0, 0, 0, 0, (int)Convert.ToDouble(durLength.Trim()));
                    return (int)ts.TotalSeconds;
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// 获取当前播放的位置(秒)
        /// </summary>
        public int CurrentPosition
        {
            get
            {

                try
                {
                    durLength = "";
                    durLength = durLength.PadLeft(128, Convert.ToChar(" "));
                    APIClassOld.mciSendString("status media position", durLength, durLength.Length, 0);

                    // This uses the same conversion as AllLength, so both sides of the IsPlayEnd
                    // comparison are truncated the same way.
                    System.TimeSpan ts = new System.TimeSpan(0, 0, 0, 0, (int)Convert.ToDouble(durLength.Trim()));
                    return (int)ts.TotalSeconds;
                }
                catch
                {
                    return 0;
                }
            }
        }

        public void testPlayError(int code)
        {
            TemStr = "";
            TemStr = TemStr.PadLeft(128, ' ');
            // Asks MCI for the text of the given error code using the padded buffer, then shows
            // that buffer in a message box.
            APIClassOld.mciGetErrorString(code, TemStr, TemStr.Length);
            MessageBox.Show(TemStr);
        }
    }
}
