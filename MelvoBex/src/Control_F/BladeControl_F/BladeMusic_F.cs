/*
 * Turns the music buttons of the advanced event editor into event commands. Starting BGM, BGS, SE
 * or voice all go through AddMusic, which opens MusicDialog and stores the chosen path and volume.
 * Fading out BGM or BGS goes through OutMusic and its U_OutMusic dialog, while stopping SE or
 * voice goes straight to AddStopMusic with no dialog. Commands reach EventClass.addEvent, and
 * every call writes a log entry whose action text is the event code's enum name.
 */
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._4;
using MelvoBex.Control;

namespace MelvoBex.Control_F.BladeControl_F
{
    public class BladeMusic_F
    {
        private Control.BladeControl.BladeMusic main;
        /// <summary>
        /// Last command built by AddMusic or AddStopMusic; a cancelled AddMusic leaves the previous
        /// value in place.
        /// </summary>
        private EventCommand cmd = null;
        private string logName = "高级模式-事件操作-音乐-";
        public BladeMusic_F(Control.BladeControl.BladeMusic music)
        {
            main = music;
        }
        /// <summary>
        /// 播放BGM
        /// </summary>
        public void startBGM()
        {
            AddMusic("BGM", EventCommand.EventID.BGM_start);
        }
        /// <summary>
        /// 播放BGS
        /// </summary>
        public void startBGS()
        {
            AddMusic("BGS", EventCommand.EventID.BGS_start);
        }
        /// <summary>
        /// 播放SE
        /// </summary>
        public void startSE()
        {
            AddMusic("SE", EventCommand.EventID.SE_start);
        }
        /// <summary>
        /// 播放语音
        /// </summary>
        public void startVoice()
        {
            AddMusic("Voice", EventCommand.EventID.Voice_start);
        }
        /// <summary>
        /// 停止BGM
        /// </summary>
        public void outBGM()
        {
            // Fade-outs pass the current depth explicitly as the indent for the dialog.
            OutMusic(EventCommand.EventID.BGM_out, EventClass.getDeep());
        }
        /// <summary>
        /// 停止BGS
        /// </summary>
        public void outBGS()
        {
            OutMusic(EventCommand.EventID.BGS_out, EventClass.getDeep());
        }
        /// <summary>
        /// 停止SE
        /// </summary>
        public void stopSE()
        {
            AddStopMusic(EventCommand.EventID.SE_stop);
        }
        /// <summary>
        /// 停止语音
        /// </summary>
        public void stopVioce()
        {
            AddStopMusic(EventCommand.EventID.Voice_stop);
        }
        /// <summary>
        /// 添加停止音乐
        /// </summary>
        /// <param name="code"></param>
        public void AddStopMusic(EventCommand.EventID code)
        {
            // Stop commands get two empty parameters and are built by AddEventByCode instead of
            // the EventCommand constructor.
            cmd = EventClass.AddEventByCode(code, new string[] { "", "" });
            EventClass.addEvent(cmd, true, true);
            // code + "" turns the enum into its name for the log action; the detail is left empty
            // here, without logName.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, code + "", "");
        }
        /// <summary>
        /// 添加音乐
        /// </summary>
        /// <param name="type"></param>
        /// <param name="code"></param>
        public void AddMusic(string type, EventCommand.EventID code)
        {
            // Value handed to MusicDialog as its third argument: 80 by default (voice), 70 for
            // BGM, 90 for BGS and SE.
            int limit = 80;
            if (code == EventCommand.EventID.BGM_start) limit = 70;//BGM
            else if (code == EventCommand.EventID.BGS_start || code == EventCommand.EventID.SE_start) limit = 90;//BGS or SE
            MusicDialog dia = new MusicDialog(type, "", limit);//音乐分配
            dia.ShowDialog();
            string returnData = "";
            if (dia.ok)
            {
                // An empty selection stays an empty path; otherwise the path is the type folder
                // plus the sub-name, so type "SE" with a sub-name "hit.wav" gives "SE\hit.wav".
                returnData = dia.selectNamePath == "" ? "" : type + "\\" + FileClass.getSubFileName(dia.selectNamePath);
                // Parameters in order: the stored path, the dialog volume, the file name of that
                // path, and the resource origin EventClass derives from the path.
                cmd = new EventCommand(code, EventClass.getDeep(),
                    new string[] { returnData, dia.volume.ToString(), FileClass.getFileName(returnData), EventClass.getResourceFrom(returnData) }, 0, 0);
                EventClass.addEvent(cmd, true, true);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, code + "", logName + (dia.ok ? "增加事件-音乐：" + returnData + " 音量：" + dia.volume : "取消"));
        }
        /// <summary>
        /// 淡出音乐
        /// </summary>
        /// <param name="type"></param>
        /// <param name="indent"></param>
        public void OutMusic(EventCommand.EventID type, int indent)
        {
            // The dialog gets the fade code, whatever getEventByCode finds for that code, and the
            // indent; Parameter[0] of its result is logged as the fade time.
            Dialog._4.U_OutMusic dia = new Dialog._4.U_OutMusic(type, EventClass.getEventByCode(type, 0, -1), indent);
            dia.ShowDialog();
            if (dia.ok)
                EventClass.addEvent(dia.eventCmd, true, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, type + "", logName + (dia.ok ? "增加事件：淡出时间-" + dia.eventCmd.Parameter[0] : "取消"));
        }
    }
}
