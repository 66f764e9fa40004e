/*
 * Turns the message-category buttons of the advanced event editor into event commands. Almost
 * every handler opens a modal dialog seeded with the current depth from EventClass.getDeep() and
 * waits for it to close. Only when the dialog reports success does it hand the resulting command
 * to EventClass through addEvent, addPlotDiff, addButtonDiff or addConditionDiff. visibleFalseShow
 * is the exception: it needs no dialog and adds its command directly. Each handler then writes one
 * log entry whose detail starts with logName, whether or not anything was added.
 */
using System;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Dialog._4;
using MelvoBex.Control;

namespace MelvoBex.Control_F.BladeControl_F
{
    public class BladeMsg_F
    {
        private Control.BladeControl.BladeMsg main;
        /// <summary>
        /// Prefix of the detail text of every log entry written here; the outcome of the specific
        /// action is appended after it.
        /// </summary>
        private string logName = "高级模式-事件操作-消息-";
        public BladeMsg_F(Control.BladeControl.BladeMsg msg)
        {
            main = msg;
        }
        /// <summary>
        /// 增加显示对话框
        /// </summary>
        public void showMsg()
        {
            // Null is passed where several other dialogs here receive the event from
            // getEventByCode, and getDeep() supplies the depth for the new command.
            M_TextInput addDia = new M_TextInput(null, EventClass.getDeep());
            // ShowDialog blocks until the dialog closes, so the ok flag read below already
            // reflects the user's choice.
            addDia.ShowDialog();
            if (addDia.ok) EventClass.addEvent(addDia.mainEvent, true, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示文章", logName + (addDia.ok ? "增加事件" : "取消"));
        }
        /// <summary>
        /// 增加剧情分歧
        /// </summary>
        public void setPlotDiff()
        {
            M_PlotDiff diffDia = new M_PlotDiff(null, EventClass.getDeep());
            diffDia.ShowDialog();
            // Plot branches go through addPlotDiff rather than addEvent, with no extra flags.
            if (diffDia.isok) EventClass.addPlotDiff(diffDia.returnEvent);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "剧情分歧", logName + (diffDia.isok ? "增加事件" : "取消"));
        }
        /// <summary>
        /// 增加按钮分歧
        /// </summary>
        public void setButtonDiff()
        {
            EventListHard eventList2 = TempVar.MainForm.eventPanel.eventListHard;
            // The selected row is captured before the dialog opens so it can be restored after the
            // list changes.
            int index = eventList2.SelectedIndex;
            Dialog._3.L_DiffButton diffDia = new Dialog._3.L_DiffButton(null, EventClass.getDeep());
            diffDia.ShowDialog();
            if (diffDia.isok)
            {
                EventClass.addButtonDiff(diffDia.returnEvent);
                // isSelectIng is raised only around clearing the selection, so code that watches
                // the flag can tell this transient empty selection apart from a user's choice.
                eventList2.function.isSelectIng = true;
                eventList2.SelectedItem = null;
                eventList2.function.isSelectIng = false;
                // Clearing first makes this assignment a real change even when index equals the
                // current value, so the saved row is selected again after addButtonDiff; for
                // example, index 3 goes 3, then none, then 3.
                eventList2.SelectedIndex = index;
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "按钮分歧", logName + (diffDia.isok ? "增加事件" : "取消"));
        }
        /// <summary>
        /// 悬浮式效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SetEjectEffectBtn_Click(object sender, EventArgs e)
        {
            Dialog._12.LifeLineParam dialog = new Dialog._12.LifeLineParam();
            // Unlike the other handlers, acceptance is read from the DialogResult rather than from
            // a flag on the dialog.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Six parameters in fixed order: the switch as "1" or "0", the same switch as "ON"
                // or "OFF", the interval in frames, and the area as "x,y,width,height" (StartX 10,
                // StartY 20, width 300 and height 100 give "10,20,300,100"). After those come the
                // talk window path and the edges as "top,down,left,right".
                EventClass.addEvent(new EventCommand(EventCommand.EventID.ejectText, EventClass.getDeep(),
                    new string[] 
                    { 
                        dialog.SwitchOn ? "1" : "0",
                        dialog.SwitchOn ? "ON" : "OFF",
                        dialog.IntervalFrame.ToString(),
                        dialog.StartX.ToString() + "," + dialog.StartY.ToString() + "," + dialog._Width.ToString() + "," + dialog._Height.ToString(),
                        dialog.TalkWinPath,
                        dialog.topEdge + "," + dialog.downEdge + "," + dialog.leftEdge + "," + dialog.rightEdge,
                    }, 0, 0), true, true);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "气泡式效果", logName + "增加事件");
        }
        /// <summary>
        /// 增加条件分歧
        /// </summary>
        public void setConditionDiff()
        {
            Dialog._3.L_DiffCondition diffDia = new Dialog._3.L_DiffCondition(null, EventClass.getDeep(), false, false, false);
            diffDia.ShowDialog();
            if (diffDia.isOk) EventClass.addConditionDiff(diffDia.returnEvent);
            // Parameter[5] is read only on the accepted branch of the ternary, so a cancelled
            // dialog never touches returnEvent.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "条件分歧", logName + (diffDia.isOk ? "增加事件-" + diffDia.returnEvent.Parameter[5] : "取消"));
        }
        /// <summary>
        /// 自动播放
        /// </summary>
        public void setAuto()
        {
            // Whatever getEventByCode returns for autoPlay is handed to the dialog together with
            // the depth; the log appends Parameter[1] of the accepted event.
            Dialog._3.M_AutoPlay autoDia = new Dialog._3.M_AutoPlay(EventClass.getEventByCode(EventCommand.EventID.autoPlay, 0, -1), EventClass.getDeep());
            autoDia.ShowDialog();
            if (autoDia.isok) EventClass.addEvent(autoDia.returnEvent, true, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "自动播放", logName + (autoDia.isok ? "增加事件" + autoDia.returnEvent.Parameter[1] : "取消"));
        }
        /// <summary>
        /// 快进
        /// </summary>
        public void setFast()
        {
            // Same flow as setAuto, keyed on fripSkipArticle and logging Parameter[1].
            Dialog._3.M_Fast autoDia = new Dialog._3.M_Fast(EventClass.getEventByCode(EventCommand.EventID.fripSkipArticle, 0, -1), EventClass.getDeep());
            autoDia.ShowDialog();
            if (autoDia.isok) EventClass.addEvent(autoDia.returnEvent, true, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "设置快进", logName + (autoDia.isok ? "增加事件" + autoDia.returnEvent.Parameter[1] : "取消"));
        }
        /// <summary>
        /// 数值输入
        /// </summary>
        public void setVarInput()
        {
            // This looks up a value-input event to prefill M_VarInput, and the log below reads
            // Parameter[2] of the result.
            Dialog._4.M_VarInput autoDia = new Dialog._4.M_VarInput(EventClass.getEventByCode(EventCommand.EventID.sz数值输入, 0, -1), EventClass.getDeep());
            autoDia.ShowDialog();
            if (autoDia.isok) EventClass.addEvent(autoDia.returnEvent, true, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "数值输入", logName + (autoDia.isok ? "增加事件" + autoDia.returnEvent.Parameter[2] : "取消"));
        }
        /// <summary>
        /// 注释
        /// </summary>
        public void setNote()
        {
            // Same flow as setAuto, keyed on the note code; the log appends Parameter[0].
            Dialog._3.M_Note autoDia = new Dialog._3.M_Note(EventClass.getEventByCode(EventCommand.EventID.note, 0, -1), EventClass.getDeep());
            autoDia.ShowDialog();
            if (autoDia.isok) EventClass.addEvent(autoDia.returnEvent, true, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "注释", logName + (autoDia.isok ? "增加事件" + autoDia.returnEvent.Parameter[0] : "取消"));
        }
        /// <summary>
        /// 无显示对话框
        /// </summary>
        public void visibleFalseShow()
        {
            // Built directly with a single empty-string parameter, so no dialog is shown and the
            // event is added on every call.
            EventCommand e = new EventCommand(EventCommand.EventID.visibleFalseShow, EventClass.getDeep(), new string[] { "" }, 0, 0);
            EventClass.addEvent(e, true, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "消失对话框", logName + "增加事件");
        }
        /// <summary>
        /// 打开指定网页
        /// </summary>
        public void openUrl()
        {
            Dialog._6.M_OpenUrl openUrlDia = new Dialog._6.M_OpenUrl(EventClass.getDeep());
            openUrlDia.ShowDialog();
            // This dialog exposes OK and mainEC instead of isok and returnEvent.
            if (openUrlDia.OK) EventClass.addEvent(openUrlDia.mainEC, true, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开指定网页", logName + "增加事件");
        }
        /// <summary>
        /// Same dialog-then-add flow as openUrl, using SwitchFloatButton and its OK and mainEC
        /// members.
        /// </summary>
        public void switchFloatButton()
        {
            Dialog._11.SwitchFloatButton dia = new Dialog._11.SwitchFloatButton(EventClass.getDeep());
            dia.ShowDialog();
            if (dia.OK) EventClass.addEvent(dia.mainEC, true, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "操作悬浮组件", logName + "增加事件");
        }
    }
}
