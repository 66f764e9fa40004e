/*
 * Adds logic-related event commands, such as branches, jumps, loops, variable and string
 * operations, and save or load, to the event list through EventClass. Most actions open a modal
 * dialog seeded with EventClass.getDeep(). Some also pass a template from
 * EventClass.getEventByCode, while others pass null instead. The result is stored only on
 * confirmation, and a log entry prefixed with logName is written afterwards. Branches go through
 * addConditionDiff or addButtonDiff and loops through addLoop instead of addEvent. The button
 * branch also restores the selection in the main form's hard event list. canBreak scans the
 * current event list up to the current index to decide whether that index sits inside an open
 * loop.
 */
using MelvoBex.Properties;
using MelvoBex.Control_F;
using MelvoBex.Root;
using System.Collections.Generic;
using AxShockwaveFlashObjects;
using System.Windows.Forms;
using MelvoBex.Dialog;

namespace MelvoBex.Control_F.BladeControl_F
{
    public class BladeLogic_F
    {
        private MelvoBex.Control.BladeControl.BladeLogic main;
        /// <summary>
        /// Prefix of each log message in this class; it ends with a dash, so the logged text
        /// follows directly.
        /// </summary>
        private string logName = "高级模式-事件操作-逻辑-";
        /// <summary>
        /// 逻辑
        /// </summary>
        public BladeLogic_F(MelvoBex.Control.BladeControl.BladeLogic logic)
        {
            //为蓝色条
            main = logic;
        }
        #region 设置项
        #region 分歧 条件分歧
        /// <summary>
        /// 条件分歧
        /// </summary>
        public void setConditionDiff()
        {
            
            // The dialog starts from null rather than from a template command.
            MelvoBex.Dialog._3.L_DiffCondition _diffCon = new MelvoBex.Dialog._3.L_DiffCondition(null, EventClass.getDeep());
            _diffCon.ShowDialog();
            if (_diffCon.isOk == true)//ok之后
            { EventClass.addConditionDiff(_diffCon.returnEvent); }

            //按分歧类型写日志
            if (_diffCon.returnEvent.Code == DataStructure.EventCommand.EventID.条件分歧)
            {
                // The log entry is chosen by returnEvent.Code: a plain condition branch logs
                // Parameter[5], an advanced one logs Parameter[2], and any other code writes no
                // log entry at all.
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "条件分歧", logName + (_diffCon.isOk == true ? "增加事件-" + _diffCon.returnEvent.Parameter[5] : "取消"));
            }
            else if (_diffCon.returnEvent.Code == DataStructure.EventCommand.EventID.条件分歧_进阶)
            {
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "高级条件分歧", logName + (_diffCon.isOk == true ? "增加事件-" + _diffCon.returnEvent.Parameter[2] : "取消"));
            }
           
        }
        #endregion

        #region 分歧 按钮
        /// <summary>
        /// 按钮分歧
        /// </summary>
        public void setButtonDiff()
        {
            //记录当前选择框
            MelvoBex.Control.EventListHard e = TempVar.MainForm.eventPanel.eventListHard;
            // The index is saved before the dialog opens, so it is the position from before the
            // new branch is inserted.
            int i = e.SelectedIndex;
            MelvoBex.Dialog._3.L_DiffButton _ThisDialog = new MelvoBex.Dialog._3.L_DiffButton(null, EventClass.getDeep());
            _ThisDialog.ShowDialog();
            if (_ThisDialog.isok == true)//ok之后
            {
                EventClass.addButtonDiff(_ThisDialog.returnEvent);
                //添加后再
                e.function.isSelectIng = true;
                // The selection is cleared while isSelectIng is held true. The flag is reset
                // before SelectedIndex is set back to the saved value, so that last assignment
                // runs with the flag false.
                e.SelectedItem = null;
                e.function.isSelectIng = false;
                e.SelectedIndex = i;
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "按钮分歧", logName + (_ThisDialog.isok == true ? "增加事件" : "取消"));
        }
        #endregion

        #region 跳转剧情
        /// <summary>
        /// 跳转剧情
        /// </summary>
        public void setJump()
        {
            DataStructure.EventCommand e = EventClass.getEventByCode(DataStructure.EventCommand.EventID.转到剧情, 0);
            MelvoBex.Dialog._3.L_Jump _Jump = new MelvoBex.Dialog._3.L_Jump(e, EventClass.getDeep());
            _Jump.ShowDialog();
            if (_Jump.isOk == true)//ok之后
            {
                EventClass.addEvent(_Jump.returnEvent);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "跳转剧情", logName + (_Jump.isOk == true ? "增加事件-" + _Jump.returnEvent.Parameter[2] : "取消"));
        }
        #endregion

        #region 循环
        /// <summary>
        /// 插入循环
        /// </summary>
        public void setLoop()
        {
            // No dialog here. addLoop receives the start and end event IDs and an empty string,
            // and the log always reports an addition.
            EventClass.addLoop(DataStructure.EventCommand.EventID.进入循环, DataStructure.EventCommand.EventID.重复循环, "");
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "循环", logName + "增加事件");
        }
        #endregion

        #region 数值操作
        /// <summary>
        /// 设置全局变量
        /// </summary>
        public void setVar(bool isEz = false)
        {
            // isEz chooses 变量操作 over 全局变量操作 as the template ID and is also passed to the dialog;
            // the other two flags are false.
            DataStructure.EventCommand evCmd = EventClass.getEventByCode(isEz ? DataStructure.EventCommand.EventID.变量操作 : DataStructure.EventCommand.EventID.全局变量操作, 0);
            MelvoBex.Dialog._4.L_SetVarWin s = new MelvoBex.Dialog._4.L_SetVarWin(evCmd, EventClass.getDeep(), false, isEz, false);
            s.ShowDialog();
            if (s.isOk == true) { EventClass.addEvent(s.returnEvent); }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "数值操作", logName + (s.isOk == true ? "增加事件-" + s.returnEvent.Parameter[4] : "取消"));
        }
        #endregion

        #region 返回标题画面
        /// <summary>
        /// 返回标题画面
        /// </summary>
        public void setBack()
        {

            DataStructure.EventCommand evCmd = EventClass.getEventByCode(DataStructure.EventCommand.EventID.返回标题画面, 0);
            MelvoBex.Dialog._6.L_BackTitle _info = new MelvoBex.Dialog._6.L_BackTitle(evCmd, EventClass.getDeep(), false);

            _info.ShowDialog();
            if (_info.isOk == true)//ok之后
            {
                EventClass.addEvent(_info.returnEvent);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "返回标题画面", logName + (_info.isOk == true ? "增加事件" : "取消"));
        }
        #endregion

        #region 中断循环
        /// <summary>
        /// 中断循环
        /// </summary>
        public void setBreak()
        {
            //逻辑对话框
            DataStructure.EventCommand evCmd = EventClass.getEventByCode(DataStructure.EventCommand.EventID.中断循环, 0);
            // The dialog also receives EventClass.getLoopCount(). Parameter[0] of the result is
            // logged as the number of levels to break out of.
            MelvoBex.Dialog._4.L_BreakLoop b = new MelvoBex.Dialog._4.L_BreakLoop(evCmd, EventClass.getDeep(), EventClass.getLoopCount());
            b.ShowDialog();
            if (b.isOk == true)//ok之后
            {
                EventClass.addEvent(b.returnEvent);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "中断循环", logName + (b.isOk == true ? "增加事件-跳出层数:" + b.returnEvent.Parameter[0] : "取消"));
        }
        /// <summary>
        /// 判断中断
        /// </summary>
        public bool canBreak()
        {
            // This is the net count of loops entered before the current index. Each 进入循环 adds one,
            // each 重复循环 removes one, and 中断循环 is not counted. E.g. [进入循环, 等待, 进入循环, 重复循环] with
            // index 4 gives 2 - 1 = 1, so true; index 0 or an empty list gives false. An index
            // above the list's Count throws.
            int nLoopIndex = 0;
            //当前层数
            int nNowIndex = EventClass.getTagIndex();
            //事件列表
            List<DataStructure.EventCommand> dataList = EventClass.getTagEventList();
            //排除中断已经结束的层
            for (int i = 0; i < nNowIndex; ++i)
            {
                if (dataList[i].Code == DataStructure.EventCommand.EventID.进入循环)
                {
                    nLoopIndex++;
                }

                // A command has only one Code, so each scanned entry changes the count by at most
                // one.
                if (dataList[i].Code == DataStructure.EventCommand.EventID.重复循环)
                {
                    //已经结束
                    nLoopIndex--;
                }
            }
            // A count of zero or below returns false, for example when the scan covers more 重复循环
            // than 进入循环 entries.
            if (nLoopIndex > 0)
                return true;
            else
                return false;
        }
        #endregion

        #region 子剧情

        public void ShowChildStoy()
        {

            // Confirmation is read from the dialog's OK property rather than isOk; on success
            // Parameter[0] is logged.
            DataStructure.EventCommand evCmd = EventClass.getEventByCode(DataStructure.EventCommand.EventID.显示子剧情调用, 0);
            MelvoBex.Dialog._6.L_ChildStory _info = new MelvoBex.Dialog._6.L_ChildStory(evCmd, EventClass.getDeep());

            _info.ShowDialog();
            if (_info.OK == true)//ok之后
            {
                EventClass.addEvent(_info.returnEvent);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "呼叫子剧情", logName + (_info.OK == true ? "增加事件：" + _info.returnEvent.Parameter[0] : "取消"));
        }
        #endregion

        #region 显示界面
        public void showUI()
        {
            // Starts from a null template, in the same way as the branch dialogs.
            MelvoBex.Dialog._6.L_CallUI _info = new MelvoBex.Dialog._6.L_CallUI(null, EventClass.getDeep());

            _info.ShowDialog();
            if (_info.isOk == true)//ok之后
            {
                EventClass.addEvent(_info.returnEvent);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "呼叫界面", logName + (_info.isOk == true ? "增加事件：" + _info.returnEvent.Parameter[0] : "取消"));
        }
        #endregion

        #region 字符串操作
        public void GameStr()
        {
           
            // This dialog reports through ok and mainEvent instead of isOk and returnEvent.
            // Parameter[0] is appended directly after "增加事件" with no separator.
            Dialog._4.L_SetStrWin _Win = new MelvoBex.Dialog._4.L_SetStrWin(null, EventClass.getDeep());
            _Win.ShowDialog();
            if (_Win.ok == true)//ok之后
            {
                EventClass.addEvent(_Win.mainEvent);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "字符串操作", logName + (_Win.ok == true ? "增加事件" + _Win.mainEvent.Parameter[0] : "取消"));
        }
        #endregion

        #region 存档读档
        public void setSaveLoad()
        {
            // Only the depth is passed, with a null template, and the log records an addition
            // without any parameter.
            Dialog._11.L_SaveLoad _Win = new MelvoBex.Dialog._11.L_SaveLoad(null, EventClass.getDeep());
            _Win.ShowDialog();
            if (_Win.isOk == true)//ok之后
            {
                EventClass.addEvent(_Win.returnEvent);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "强制存档读档", logName + (_Win.isOk == true ? "增加事件" : "取消"));
            
        }

        #endregion

        #endregion

    }
}
