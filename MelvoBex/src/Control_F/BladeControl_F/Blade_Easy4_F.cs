/*
 * Links the easy-mode event buttons of a Blade_Easy4 panel to the selected row of the main form's
 * eventListEasy2. init reads that row's event array and puts a leading "√" on each button whose
 * event exists. The dialog handlers open an editor seeded with the row's current event, then add
 * or delete that event, repaint the list and update the button's mark. AddFavour and AddAtt first
 * make sure a custom UI entry of the needed type exists in the project's CUIList, then toggle a
 * 高级好感显示 event that points at the entry's index. Most handlers also write a click log whose text
 * begins with logName.
 */
using System;
using System.Collections.Generic;
using MelvoBex.Root;
using MelvoBex.Control.BladeControl;
using System.Windows.Forms;
using MelvoBex.Dialog._4;
using MelvoBex.Dialog._3;
using MelvoBex.Dialog._6;
using static DataStructure.EventCommand;
using static DataStructure.CustomUIData;
using MelvoBex.Control;
using static MelvoBex.Root.LogClass;
using DataStructure;

namespace MelvoBex.Control_F.BladeControl_F
{
    public class Blade_Easy4_F
    {
        /// <summary>
        /// Panel whose buttons are read and relabelled here, supplied by the constructor.
        /// </summary>
        Blade_Easy4 main;
        public Blade_Easy4_F(Blade_Easy4 easy) { main = easy; }

        /// <summary>
        /// Row that init last loaded marks for, or -1 for none, so that init can skip a repeat call
        /// for the same row.
        /// </summary>
        public int beforeSelectIndex = -1;

        /// <summary>
        /// Prefix of every log description written by the handlers.
        /// </summary>
        string logName = "简单模式-事件操作-";

        //界面加载回调
        public void init()
        {
            EventListEasy2 easyList = TempVar.MainForm.eventPanel.eventListEasy2;
            // With no selection, the six single-event buttons lose their marks; btnFavour and
            // btnAtt keep their current text in this branch.
            if (easyList.SelectedItems.Count == 0)
            {
                beforeSelectIndex = -1;
                setText(main.btnVar, false);
                setText(main.btnVarEX, false);
                setText(main.btnJump, false);
                setText(main.btnBackTitle, false);
                setText(main.btnCG, false);
                setText(main.btnBGM, false);
            }
            else
            {
                // The same row is already shown, so the marks are left untouched.
                if (beforeSelectIndex == easyList.SelectedIndex) return;

                beforeSelectIndex = easyList.SelectedIndex;
                // events can be null. Every lookup below checks for that first, and a null slot at
                // the position from getArrayIndex counts as "event absent".
                EventCommand[] events = easyList.function.getList(easyList.SelectedIndex);

                EventCommand get;

                //寻找是否存在数值操作
                get = (events == null) ? null : events[easyList.function.getArrayIndex(EventID.数值操作, 0)];
                setText(main.btnVar, get != null);

                //寻找是否存在二周目数值操作
                get = (events == null) ? null : events[easyList.function.getArrayIndex(EventID.二周目变量, 0)];
                setText(main.btnVarEX, get != null);

                //寻找是否存在跳转剧情
                get = (events == null) ? null : events[easyList.function.getArrayIndex(EventID.跳转剧情, 0)];
                setText(main.btnJump, get != null);

                //寻找是否存在返回标题画面
                get = (events == null) ? null : events[easyList.function.getArrayIndex(EventID.返回标题画面, 0)];
                setText(main.btnBackTitle, get != null);

                //寻找是否存在CG数值操作
                get = (events == null) ? null : events[easyList.function.getArrayIndex(EventID.CG, 0)];
                setText(main.btnCG, get != null);

                //寻找是否存在BGM
                get = (events == null) ? null : events[easyList.function.getArrayIndex(EventID.BGM, 0)];
                setText(main.btnBGM, get != null);

                // The loop walks CUIList and uses each entry's position i as the sub-index of
                // 高级好感显示. For example, with CUIList = [属性, 好感], btnAtt checks sub-index 0 and
                // btnFavour checks sub-index 1. If several entries share a type, the last one
                // decides the mark. The flags clear a button whose UI type is missing.
                bool b_favour = false;
                bool b_att = false;
                for (int i = 0; i < TempVar.Pdata.System.CUIList.Count; i++)
                {
                    if (TempVar.Pdata.System.CUIList[i].Type == customUIType.好感)
                    {
                        get = (events == null) ? null : events[easyList.function.getArrayIndex(EventID.高级好感显示, i)];
                        setText(main.btnFavour, get != null);
                        b_favour = true;
                    }
                    if (TempVar.Pdata.System.CUIList[i].Type == customUIType.属性)
                    {
                        get = (events == null) ? null : events[easyList.function.getArrayIndex(EventID.高级好感显示, i)];
                        setText(main.btnAtt, get != null);
                        b_att = true;
                    }
                }
                if (!b_favour) setText(main.btnFavour, false);
                if (!b_att) setText(main.btnAtt, false);
            }
        }

        /// <summary>
        /// Sets or clears the "√" mark without doubling it: "BGM" with true becomes "√BGM", and a
        /// second call with true leaves it as it is. The test searches the whole text but removal
        /// drops character 0, so the mark is expected at the start.
        /// </summary>
        public void setText(Button btn, bool isHas)
        {
            if (btn.Text.IndexOf("√") < 0)
            {
                if (isHas) btn.Text = "√" + btn.Text;
            }
            else
            {
                if (!isHas) btn.Text = btn.Text.Remove(0, 1);
            }
        }

        //设置数值操作
        public void setVar()
        {
            // The dialog receives the row's existing 数值操作 event at sub-index 0 and the current
            // depth from EventClass.getDeep.
            L_SetVarWin win = new L_SetVarWin(EventClass.getEventByCode(EventID.数值操作, 0), EventClass.getDeep());
            win.ShowDialog();
            // On OK, a returned event is added, and a null result deletes the existing one. Cancel
            // only writes a log entry.
            if (win.isOk)
            {
                if (win.returnEvent != null)
                {
                    EventClass.addEvent(win.returnEvent);
                }
                else
                {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.DelSingleEvent(EventID.数值操作, 0);
                }

                // The list is repainted before the mark is updated so that the new event shows at
                // once.
                easyListGetFocus();
                setText(main.btnVar, win.returnEvent != null);
                LogClass.AddLog(操作类型.鼠标单击, main.btnVar.Text, logName + "数值操作-" + (win.returnEvent != null ? "事件设置" : "事件删除"));
            }
            else
            {
                LogClass.AddLog(操作类型.鼠标单击, main.btnVar.Text, logName + "数值操作-取消");
            }
        }
        //设置二周目数值操作
        public void setVarEX()
        {
            // Same flow as setVar, for 二周目变量. The two extra true arguments are passed to the
            // dialog as they are.
            L_SetVarWin win = new L_SetVarWin(EventClass.getEventByCode(EventID.二周目变量, 0), EventClass.getDeep(), true, true);
            win.ShowDialog();
            if (win.isOk)
            {
                if (win.returnEvent != null)
                {
                    EventClass.addEvent(win.returnEvent);
                }
                else
                {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.DelSingleEvent(EventID.二周目变量, 0);
                }

                easyListGetFocus();
                setText(main.btnVarEX, win.returnEvent != null);
                // The log reads the label of btnVar, not btnVarEX.
                LogClass.AddLog(操作类型.鼠标单击, main.btnVar.Text, logName + "二周目变量-" + (win.returnEvent != null ? "事件设置" : "事件删除"));
            }
            else
            {
                LogClass.AddLog(操作类型.鼠标单击, main.btnVar.Text, logName + "二周目变量-取消");
            }
        }
        //条件分歧
        public void diffCondition()
        {
            // With no 条件分歧 event in the row, a new one is built in a dialog and stored through
            // addConditionDiff. An existing one is handed to the list's own editor. No button mark
            // is changed here.
            EventCommand e = EventClass.getEventByCode(EventID.条件分歧, 0);
            if (e == null)
            {
                L_DiffCondition win = new L_DiffCondition(null, EventClass.getDeep());
                win.ShowDialog();
                if (win.isOk) EventClass.addConditionDiff(win.returnEvent);
                LogClass.AddLog(操作类型.鼠标单击, main.btnDiff.Text, logName + "条件分歧-" + (win.isOk ? "增加事件" : "取消"));
            }
            else
            {
                TempVar.MainForm.eventPanel.eventListEasy2.function.editDiffConForm(e);
            }
        }
        //跳转剧情
        public void jump()
        {
            // Same dialog, add-or-delete and log flow as setVar, for 跳转剧情.
            L_Jump win = new L_Jump(EventClass.getEventByCode(EventID.跳转剧情, 0), EventClass.getDeep());
            win.ShowDialog();
            if (win.isOk)
            {
                if (win.returnEvent != null)
                {
                    EventClass.addEvent(win.returnEvent);
                }
                else
                {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.DelSingleEvent(EventID.跳转剧情, 0);
                }

                easyListGetFocus();
                setText(main.btnJump, win.returnEvent != null);
                LogClass.AddLog(操作类型.鼠标单击, main.btnJump.Text, logName + "跳转剧情-" + (win.returnEvent != null ? "事件设置" : "事件删除"));
            }
            else
            {
                LogClass.AddLog(操作类型.鼠标单击, main.btnJump.Text, logName + "跳转剧情-取消");
            }
        }
        //返回标题画面
        public void backTitle()
        {
            // Same flow for 返回标题画面. The trailing true is passed to the dialog as it is.
            L_BackTitle win = new L_BackTitle(EventClass.getEventByCode(EventID.返回标题画面, 0), EventClass.getDeep(), true);
            win.ShowDialog();
            if (win.isOk)
            {
                if (win.returnEvent != null)
                {
                    EventClass.addEvent(win.returnEvent);
                }
                else
                {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.DelSingleEvent(EventID.返回标题画面, 0);
                }

                easyListGetFocus();
                setText(main.btnBackTitle, win.returnEvent != null);
                LogClass.AddLog(操作类型.鼠标单击, main.btnBackTitle.Text, logName + "返回标题画面-" + (win.returnEvent != null ? "事件设置" : "删除"));
            }
            else
            {
                LogClass.AddLog(操作类型.鼠标单击, main.btnBackTitle.Text, logName + "返回标题画面-取消");
            }
        }
        //加载好感数值
        public void AddFavour( Button btnFavour)
        {
            // When getCUITypeIndex returns -1, the favour UI is missing. A new entry is appended
            // first, so that index points at it while its file is chosen and loaded.
            int index;
            EventCommand e;
            CustomUIData cui;
            UIExClass temp;
            string file = "";
            //先找到UI
            index = UIComExClass.getCUITypeIndex(customUIType.好感);
            if (index == -1)
            {
                cui = new CustomUIData(customUIType.好感);
                cui.Name = "人物好感界面";
                TempVar.Pdata.System.CUIList.Add(cui);
                index = TempVar.Pdata.System.CUIList.Count - 1;
                file = UIComExClass.SelectFavourFile();
                // "none" means no favour content is set up. The provisional entry is removed and
                // the user is told where to set it up.
                if (file == "none")
                {
                    TempVar.Pdata.System.CUIList.RemoveAt(index);
                    MessageBox.Show("当前没有人物好感内容！\r\n请到 [游戏设置] -> [好感界面] 中设置！", "提示");
                    return;
                }
                // A null or empty file name removes the provisional entry without a message.
                if (string.IsNullOrEmpty(file))
                {
                    TempVar.Pdata.System.CUIList.RemoveAt(index);
                    return;
                }
                temp = new UIExClass();
                // index is passed by ref, so the event below uses whatever value LoadUI leaves in
                // it. On failure the method returns before any event is touched.
                if (!temp.LoadUI(file, ref index, true))
                {
                    MessageBox.Show("人物好感数据初始化失败！", "提示");
                    return;
                }
            }

            // The event's only parameter is the CUI index. has records whether the button is
            // marked now and goes to addEvent as its last argument, ahead of the flip below.
            e = new EventCommand(EventID.高级好感显示, 0, new string[] { index.ToString() });
            bool has = btnFavour.Text.StartsWith("√");
            EventClass.addEvent(e, true, true, -1, true, has);
            // This flips the mark: "√好感" (has = true) becomes "好感" because Replace strips every
            // "√", and "好感" becomes "√好感".
            btnFavour.Text = btnFavour.Text = has ? btnFavour.Text.Replace("√", string.Empty) : ("√" + btnFavour.Text);
        }
        //加载属性数值
        public void AddAtt(Button btnAtt)
        {
            // Same steps as AddFavour, for the 属性 UI type. It still builds a 高级好感显示 event, here
            // carrying the attribute entry's index.
            int index;
            EventCommand e;
            CustomUIData cui;
            UIExClass temp;
            string file = "";
            index = UIComExClass.getCUITypeIndex(customUIType.属性);
            if (index == -1)
            {
                cui = new CustomUIData(customUIType.属性);
                cui.Name = "人物属性界面";
                TempVar.Pdata.System.CUIList.Add(cui);
                index = TempVar.Pdata.System.CUIList.Count - 1;
                file = UIComExClass.SelectAttributesFile();
                if (file == "none")
                {
                    TempVar.Pdata.System.CUIList.RemoveAt(index);
                    MessageBox.Show("当前没有人物属性内容！\r\n请到 [游戏设置] -> [属性界面] 中设置！", "提示");
                    return;
                }
                if (string.IsNullOrEmpty(file))
                {
                    TempVar.Pdata.System.CUIList.RemoveAt(index);
                    return;
                }
                temp = new UIExClass();
                if (!temp.LoadUI(file, ref index, true))
                {
                    MessageBox.Show("人物属性数据初始化失败！", "提示");
                    return;
                }
            }

            // Using the same event ID and sub-index 0 as AddFavour, with only the index parameter
            // telling them apart.
            e = new EventCommand(EventID.高级好感显示, 0, new string[] { index.ToString() });
            bool has = btnAtt.Text.StartsWith("√");
            EventClass.addEvent(e, true, true, -1, true, has);
            btnAtt.Text = btnAtt.Text = has ? btnAtt.Text.Replace("√", string.Empty) : ("√" + btnAtt.Text);
        }
        //CG插入
        public void insertCG()
        {
            // Same add-or-delete flow as setVar, for the CG event. The trailing true is passed to
            // the dialog as it is.
            E_AddToCG win = new E_AddToCG(EventClass.getEventByCode(EventID.CG, 0), EventClass.getDeep(), true);
            win.ShowDialog();
            if (win.isOk)
            {
                if (win.returnEvent != null)
                {
                    EventClass.addEvent(win.returnEvent);
                }
                else
                {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.DelSingleEvent(EventID.CG, 0);
                }

                easyListGetFocus();
                setText(main.btnCG, win.returnEvent != null);
                LogClass.AddLog(操作类型.鼠标单击, main.btnCG.Text, logName + "插入至CG-" + (win.returnEvent != null ? "事件设置" : "删除"));
            }
            else
            {
                LogClass.AddLog(操作类型.鼠标单击, main.btnCG.Text, logName + "插入至CG-取消");
            }
        }
        //BGM操作
        public void insertBGM()
        {
            // Same add-or-delete flow as setVar, for the BGM event.
            E_AddToBGM win = new E_AddToBGM(EventClass.getEventByCode(EventID.BGM, 0), EventClass.getDeep());
            win.ShowDialog();
            if (win.isOk)
            {
                if (win.returnEvent != null)
                {
                    EventClass.addEvent(win.returnEvent);
                }
                else
                {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.DelSingleEvent(EventID.BGM, 0);
                }

                easyListGetFocus();
                setText(main.btnBGM, win.returnEvent != null);
                LogClass.AddLog(操作类型.鼠标单击, main.btnBGM.Text, logName + "插入至BGM-" + (win.returnEvent != null ? "事件设置" : "删除"));
            }
            else
            {
                LogClass.AddLog(操作类型.鼠标单击, main.btnBGM.Text, logName + "插入至BGM-取消");
            }
        }

        /// <summary>
        /// Repaints eventListEasy2 through Control.Refresh. The list's selection and the focus stay
        /// as they were.
        /// </summary>
        void easyListGetFocus()
        {
            TempVar.MainForm.eventPanel.eventListEasy2.Refresh();
        }
    }
}
