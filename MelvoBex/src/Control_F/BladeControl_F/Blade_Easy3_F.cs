/*
 * Opens the easy-mode dialogs for showing text, plot branches and button branches. showText edits
 * the current text command and adds the result on confirm. Each branch method shows a creation
 * dialog only when no branch of that kind exists; otherwise it hands the existing command to the
 * event list's editor. Outcomes are logged.
 */
using MelvoBex.Control.BladeControl;
using MelvoBex.Dialog._3;
using MelvoBex.Dialog._4;
using MelvoBex.Game;
using MelvoBex.Root;
using DataStructure;

namespace MelvoBex.Control_F.BladeControl_F
{
    public class Blade_Easy3_F
    {
        private Blade_Easy3 main;
        private string logName = "简单模式-事件操作-";

        public Blade_Easy3_F(Blade_Easy3 easy)
        {
            main = easy;
        }

        public void showText()
        {
            M_TextInput m = new M_TextInput(EventClass.getEventByCode(EventCommand.EventID.弹出菜单_显示文章), EventClass.getDeep());
            m.ShowDialog();
            if (m.ok) EventClass.addEvent(m.mainEvent);
            // The scene is flagged and redrawn even when the dialog was cancelled.
            TempVar.MainForm.gameScene1.function.IsUpdate = true;
            TempVar.MainForm.gameScene1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示文章", logName + (m.ok ? "事件设置" : "取消"));
        }

        public void setPlotDiff()
        {
            EventCommand e = EventClass.getEventByCode(EventCommand.EventID.弹出菜单_分支_剧情);
            // A null result means no plot branch exists yet, so the dialog starts from null and a
            // confirmed result is added as a new branch.
            if (e == null)
            {
                M_PlotDiff m = new M_PlotDiff(null, EventClass.getDeep());
                m.ShowDialog();
                if (m.isok) EventClass.addPlotDiff(m.returnEvent);
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "剧情分歧", logName + (m.isok ? "增加事件" : "取消"));
            }
            else
            {
                TempVar.MainForm.eventPanel.eventListEasy2.function.editDiffPlotForm(e);
            }
        }

        public void setBtnDiff()
        {
            EventCommand e = EventClass.getEventByCode(EventCommand.EventID.弹出菜单_分支_按钮);
            if (e == null)
            {
                L_DiffButton m = new L_DiffButton(null, EventClass.getDeep());
                m.ShowDialog();
                if (m.isok) EventClass.addButtonDiff(m.returnEvent);
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "按钮分歧", logName + (m.isok ? "增加事件" : "取消"));
            }
            else
            {
                TempVar.MainForm.eventPanel.eventListEasy2.function.editDiffBtnForm(e);
            }
        }
    }
}
