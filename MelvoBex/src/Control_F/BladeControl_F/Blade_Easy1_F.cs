/*
 * Drives the simple-mode event panel, where each row of eventListEasy2 holds a slot array of
 * events. init and setText keep a leading check mark on each picture, mood and sound button,
 * showing whether the selected row already has that kind of event. beforeSelectIndex stops init
 * from redrawing when the same row is selected again. Picture handling is delegated to
 * EventClass.setPic; the mood and music handlers open their dialog, then add through
 * EventClass.addMoreEvent or remove through delMoreEvent or clearMusic. Accepted actions update
 * the button's mark, and most logs carry a batch flag when several rows are selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Root;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._3;
using MelvoBex.Dialog._4;
using MelvoBex.Dialog._6;

namespace MelvoBex.Control_F.BladeControl_F
{
    public class Blade_Easy1_F
    {
        private Control.BladeControl.Blade_Easy1 main;
        /// <summary>
        /// Row index that init last refreshed the buttons for; -1 means no row was selected.
        /// </summary>
        public int beforeSelectIndex = -1;
        private string logName = "简单模式-事件操作-";
        public Blade_Easy1_F(Control.BladeControl.Blade_Easy1 easy)
        {
            main = easy;
        }
        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="isChange">是否强制修改</param>
        public void init(bool isChange = false)
        {
            EventListEasy2 eventList = TempVar.MainForm.eventPanel.eventListEasy2;
            // With no selection all eleven buttons lose their check mark and the cache resets, so
            // the next selection always refreshes.
            if (eventList.SelectedItems.Count == 0)//无选中项
            {
                beforeSelectIndex = -1;
                bool value = false;
                setText(main.btnLeft, value);
                setText(main.btnRight, value);
                setText(main.btnCenter, value);
                setText(main.btnFar, value);
                setText(main.btnBD, value);
                setText(main.btnFore, value);
                setText(main.btnMood, value);
                setText(main.btnBGM, value);
                setText(main.btnBGS, value);
                setText(main.btnSE, value);
                setText(main.btnVoice, value);
            }
            else
            {
                //选项与之前不同才改变
                if (beforeSelectIndex == eventList.SelectedIndex && !isChange) return;
                // Recorded before refreshing; isChange true forces a refresh even for an unchanged
                // index. Picture buttons are marked when the row has V_data and that slot's file
                // name is non-empty, and a row without V_data clears all six.
                beforeSelectIndex = eventList.SelectedIndex;
                //获取当前简易整合事件
                Control.EventList.EasyItem item = eventList.function.getEasy(eventList.SelectedIndex);
                //图片修改
                setText(main.btnLeft, item.V_data == null ? false : !(item.V_data.halfL.file_name == ""));
                setText(main.btnRight, item.V_data == null ? false : !(item.V_data.halfR.file_name == ""));
                setText(main.btnCenter, item.V_data == null ? false : !(item.V_data.halfM.file_name == ""));
                setText(main.btnFar, item.V_data == null ? false : !(item.V_data.backFar.file_name == ""));
                setText(main.btnBD, item.V_data == null ? false : !(item.V_data.backBack.file_name == ""));
                setText(main.btnFore, item.V_data == null ? false : !(item.V_data.backBefore.file_name == ""));
                // Mood and sound buttons are marked from the row's event slots; a sound counts if
                // either its start event or its matching stop or fade-out event is present.
                setText(main.btnMood, isHas(EventCommand.EventID.showMood));
                setText(main.btnBGM, (isHas(EventCommand.EventID.BGM_start) || isHas(EventCommand.EventID.BGM_out)));
                setText(main.btnBGS, (isHas(EventCommand.EventID.BGS_start) || isHas(EventCommand.EventID.BGS_out)));
                setText(main.btnSE, (isHas(EventCommand.EventID.SE_start) || isHas(EventCommand.EventID.SE_stop)));
                setText(main.btnVoice, (isHas(EventCommand.EventID.Voice_start) || isHas(EventCommand.EventID.Voice_stop)));
            }
        }
        /// <summary>
        /// Looks up the selected row's event array and reports whether the slot for code (from
        /// getArrayIndex with 0) is filled; a row with no array counts as having nothing.
        /// </summary>
        private bool isHas(EventCommand.EventID code)
        {
            EventListEasy2 eventList = TempVar.MainForm.eventPanel.eventListEasy2;
            EventCommand[] arr = eventList.function.getList(eventList.SelectedIndex);
            if (arr == null)
                return false;
            return arr[eventList.function.getArrayIndex(code, 0)] == null ? false : true;
        }
        #endregion

        #region 图片处理
        /// <summary>
        /// 一个图片
        /// </summary>
        /// <param name="style"></param>
        /// <param name="btn"></param>
        public void showPic(int style, Button btn)
        {
            // EventClass.setPic handles the picture dialog for style; only its isOk flag and
            // returnEvent are used here.
            Easy_ShowPic pic = EventClass.setPic(style);
            if (pic.isOk)
            {
                // An accepted dialog with a null returnEvent means an empty picture, so the mark
                // is removed and the log says "空图".
                setText(btn, pic.returnEvent != null);
                LogClass.AddLog(LogClass.操作类型.鼠标单击, btn.Text,
                    logName + ((TempVar.MainForm.eventPanel.eventListEasy2.SelectedItems.Count > 1) ? "批量" : "") +
                    ((pic.returnEvent != null) ? "设置图片：" + pic.returnEvent.Parameter[1] : "空图"));
            }
            else
                LogClass.AddLog(LogClass.操作类型.鼠标单击, btn.Text, logName + "取消");
        }
        /// <summary>
        /// 修改Button的文本
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="isHas"></param>
        public void setText(Button btn, bool isHas)
        {
            // The mark is only ever added at the front, so removing character 0 strips it: "BGM"
            // becomes "√BGM" on true and goes back to "BGM" on false, and repeated calls with the
            // same value change nothing.
            if (btn.Text.IndexOf("√") < 0)
            {
                if (isHas) btn.Text = "√" + btn.Text;
            }
            else
            {
                if (!isHas) btn.Text = btn.Text.Remove(0, 1);
            }
        }
        #endregion

        #region 心情&视频播放界面
        /// <summary>
        /// 心情设置界面
        /// </summary>
        public void showMood(Button btn)
        {
            // The dialog gets the showMood event from getEventByCode plus the current depth.
            P_Mood dia = new P_Mood(EventClass.getEventByCode(EventCommand.EventID.showMood), EventClass.getDeep());
            dia.ShowDialog();
            if (dia.isOk)
            {
                // An accepted dialog that returns no event means the mood is removed from the
                // selected row instead of being added.
                if (dia.returnEvent == null)
                    EventClass.delMoreEvent(TempVar.MainForm.eventPanel.eventListEasy2.SelectedIndex, EventCommand.EventID.showMood);
                else
                    EventClass.addMoreEvent(dia.returnEvent);
                setText(btn, dia.returnEvent != null);
                // Parameter[1] is read only when returnEvent is non-null, so a deletion logs "删除"
                // without touching it.
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示心情", dia.returnEvent == null ? "删除" : logName + ((TempVar.MainForm.eventPanel.eventListEasy2.SelectedItems.Count > 1) ? "批量" : "") + "设置图片：" + dia.returnEvent.Parameter[1]);
            }
        }
        #endregion

        #region 音乐播放
        /// <summary>
        /// 播放BGM
        /// </summary>
        public void playBGM(Button btn)
        {
            AddMusic("BGM", EventCommand.EventID.BGM_start, btn);
        }
        /// <summary>
        /// 播放BGS
        /// </summary>
        public void playBGS(Button btn)
        {
            AddMusic("BGS", EventCommand.EventID.BGS_start, btn);
        }
        /// <summary>
        /// 播放SE
        /// </summary>
        public void playSE(Button btn)
        {
            AddMusic("SE", EventCommand.EventID.SE_start, btn);
        }
        /// <summary>
        /// 播放语音
        /// </summary>
        public void playVoice(Button btn)
        {
            AddMusic("Voice", EventCommand.EventID.Voice_start, btn);
        }
        /// <summary>
        /// 添加音乐
        /// </summary>
        /// <param name="type"></param>
        /// <param name="code"></param>
        public void AddMusic(string type, EventCommand.EventID code, Button btn)
        {
            // The found event prefills the dialog only if its Code is this start code; anything
            // else leaves the default name and volume.
            EventCommand eventCmd = EventClass.getEventByCode(code, 0, -1);
            string fileName = "";
            // Default volume per type: 70 for BGM, 90 for SE and BGS, 80 for voice.
            int volume = 80;
            if (code == EventCommand.EventID.BGM_start) volume = 70;
            else if (code == EventCommand.EventID.SE_start || code == EventCommand.EventID.BGS_start) volume = 90;
            if (eventCmd != null && eventCmd.Code == code)
            {
                fileName = eventCmd.Parameter[0];
                // Parameter[1] must hold an integer string, since Convert.ToInt32 throws on
                // anything else.
                volume = Convert.ToInt32(eventCmd.Parameter[1]);
            }
            MusicDialog dia = new MusicDialog(type, fileName, volume);//音乐分配
            dia.ShowDialog();
            // Suffix added to the log action when more than one row is selected.
            string log = (TempVar.MainForm.eventPanel.eventListEasy2.SelectedItems.Count > 1) ? "-批量" : "";
            if (dia.ok)
            {
                // A chosen file adds a start command with path, volume, file name and resource
                // origin; an empty selection deletes the start event from the selected row
                // instead.
                if (dia.selectNamePath != "")
                {
                    string returnData = dia.selectNamePath == "" ? "" : type + "\\" + FileClass.getSubFileName(dia.selectNamePath);
                    string vol = dia.volume.ToString();
                    EventClass.addMoreEvent(new EventCommand(code, EventClass.getDeep(),
                    new string[] { returnData, vol, FileClass.getFileName(returnData), EventClass.getResourceFrom(returnData) }, 0, 0));
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "播放" + type + log, logName + "音乐：" + returnData + " 音量：" + vol);
                }
                else
                {
                    EventClass.delMoreEvent(TempVar.MainForm.eventPanel.eventListEasy2.SelectedIndex, code);
                    TempVar.MainForm.eventPanel.eventListEasy2.Focus();
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "停止播放" + type + log, "");
                }
                setText(btn, true);
            }
            else if (dia.isClear)
            {
                // Clearing, unlike the empty-path case, also removes the paired stop or fade-out
                // event and unmarks the button.
                clearMusic(code);
                setText(btn, false);
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "清除事件" + type + log, "");
            }
            else
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "播放" + type + log, "取消");
        }
        /// <summary>
        /// 清除音乐
        /// </summary>
        /// <param name="code"></param>
        private void clearMusic(EventCommand.EventID code)
        {
            EventListEasy2 eventList = TempVar.MainForm.eventPanel.eventListEasy2;
            // Every selected row is cleared, not only the focused one.
            List<int> eventIndexArr = eventList.function.getSelectIndex();
            for (int i = 0; i < eventIndexArr.Count; i++)
            {
                Control.EventList.EasyItem item = eventList.function.getEasy(eventIndexArr[i]);
                // Each start code is cleared together with its paired stop or fade-out slot; any
                // other code clears nothing, though the tabs are still rebuilt.
                if (code == EventCommand.EventID.BGM_start)
                {
                    item.EventList[eventList.function.getArrayIndex(EventCommand.EventID.BGM_start)] = null;
                    item.EventList[eventList.function.getArrayIndex(EventCommand.EventID.BGM_out)] = null;
                }
                else if (code == EventCommand.EventID.BGS_start)
                {
                    item.EventList[eventList.function.getArrayIndex(EventCommand.EventID.BGS_start)] = null;
                    item.EventList[eventList.function.getArrayIndex(EventCommand.EventID.BGS_out)] = null;
                }
                else if (code == EventCommand.EventID.SE_start)
                {
                    item.EventList[eventList.function.getArrayIndex(EventCommand.EventID.SE_start)] = null;
                    item.EventList[eventList.function.getArrayIndex(EventCommand.EventID.SE_stop)] = null;
                }
                else if (code == EventCommand.EventID.Voice_start)
                {
                    item.EventList[eventList.function.getArrayIndex(EventCommand.EventID.Voice_start)] = null;
                    item.EventList[eventList.function.getArrayIndex(EventCommand.EventID.Voice_stop)] = null;
                }
                // EventTabs is recomputed from the edited slot array so it is derived from the
                // slots as they now stand.
                item.EventTabs = eventList.function.getEventTabs(item.EventList);
            }
            eventList.Focus();
        }
        #endregion
    }
}
