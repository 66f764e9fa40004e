/*
 * Keeps the picture-effect controls of the easy-mode panel (weather, scene tint, flashing, wait,
 * shake, transition) in step with the event list. init reads the commands of the selected entry
 * into the checkboxes and value fields. The set/make methods turn user edits back into commands
 * that EventClass adds to or removes from the selected entries. isInit is raised while controls
 * are filled by code, so handlers fired by those changes return early instead of writing events.
 * eEasy is assigned only in init, so the handlers that read it rely on init having run first. Each
 * edit is logged, and edits made with more than one entry selected also raise a batch-edit
 * achievement counter.
 */
using MelvoBex.Control;
using MelvoBex.Control.BladeControl;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._2;
using MelvoBex.Game;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control_F.BladeControl_F
{

    public class Blade_Easy2_F
    {
        private Blade_Easy2 main;
        private EventListEasy2 eEasy;

        /// <summary>
        /// Index of the entry last loaded by init, or -1 when nothing was selected. If init sees
        /// the same index again, it only restores the weather choice and leaves the other controls
        /// as they are.
        /// </summary>
        public int beforeSelectIndex = -1;
        /// <summary>
        /// True while code is filling controls; the checkbox handlers test it and return, so
        /// refilling a control never adds or deletes events.
        /// </summary>
        public bool isInit;
        private string logName = "简单模式-事件操作-";

        public Blade_Easy2_F(Blade_Easy2 easy)
        {
            main = easy;
            isInit = false;
        }

        public void init()
        {
            // DataBind sets and clears isInit itself, so the flag is raised again on the next line
            // before any control is touched.
            DataBind();
            isInit = true;
            eEasy = TempVar.MainForm.eventPanel.eventListEasy2;
            // With no selection, every effect checkbox is cleared and both swatches go back to
            // white. Resetting beforeSelectIndex to -1 forces a full reload at the next selection.
            if (eEasy.SelectedItems.Count == 0)
            {
                beforeSelectIndex = -1;
                main.chbWeather.Checked = false;
                main.cbhPicColor.Checked = false;
                main.picColor.BackColor = Color.White;
                main.cbhTwikling.Checked = false;
                main.picTwikling.BackColor = Color.White;
                main.chbWait.Checked = false;
                main.chbShake.Checked = false;
                main.chbTrans.Checked = false;
                isInit = false;
                return;
            }
            else
            {
                //这里我是做了个约定。每个画面方面的事件参数都不会重复
                EventCommand[] arrayE = eEasy.function.getList(eEasy.SelectedIndex);
                // Same entry as last time: DataBind has just rebound the weather list and reset
                // its selection, so only the weather index is restored from the stored command.
                if (beforeSelectIndex == eEasy.SelectedIndex)
                {
                    if (arrayE != null)
                    {
                        // getArrayIndex maps an event ID to a slot in the array from getList; a
                        // null slot is treated as the entry having no such command.
                        EventCommand e = arrayE[eEasy.function.getArrayIndex(EventCommand.EventID.弹出菜单_天气, 0)];
                        if (e != null) main.cboWeather.SelectedIndex = Convert.ToInt32(e.Parameter[0]);
                    }
                    isInit = false;
                    return;
                }
                beforeSelectIndex = eEasy.SelectedIndex;

                //天气效果设置
                EventCommand tempEvent = arrayE == null ? null : arrayE[eEasy.function.getArrayIndex(EventCommand.EventID.弹出菜单_天气, 0)];
                // The checkbox and its editor are both enabled exactly when the command exists.
                main.chbWeather.Checked = main.cboWeather.Enabled = tempEvent == null ? false : true;
                if (tempEvent != null) main.cboWeather.SelectedIndex = Convert.ToInt32(tempEvent.Parameter[0]);

                //场景色调设置
                tempEvent = arrayE == null ? null : arrayE[eEasy.function.getArrayIndex(EventCommand.EventID.弹出菜单_场景色调, 0)];
                main.cbhPicColor.Checked = main.picColor.Enabled = tempEvent == null ? false : true;
                if (tempEvent != null)
                {
                    // The tint parameter is read as "R,G,B", the form makePicColorE writes; for
                    // example "255,128,0" becomes Color.FromArgb(255,128,0).
                    string[] s = tempEvent.Parameter[0].Split(',');
                    main.picColor.BackColor = Color.FromArgb(Convert.ToInt32(s[0]), Convert.ToInt32(s[1]), Convert.ToInt32(s[2]));
                }
                else
                    main.picColor.BackColor = Color.White;

                //画面闪烁设置
                tempEvent = arrayE == null ? null : arrayE[eEasy.function.getArrayIndex(EventCommand.EventID.弹出菜单_画面闪烁, 0)];
                main.cbhTwikling.Checked = main.picTwikling.Enabled = tempEvent == null ? false : true;
                if (tempEvent != null)
                {
                    string[] s2 = tempEvent.Parameter[0].Split(',');
                    main.picTwikling.BackColor = Color.FromArgb(Convert.ToInt32(s2[0]), Convert.ToInt32(s2[1]), Convert.ToInt32(s2[2]));
                }
                else
                    main.picTwikling.BackColor = Color.White;

                //延迟等待设置
                tempEvent = arrayE == null ? null : arrayE[eEasy.function.getArrayIndex(EventCommand.EventID.弹出菜单_等待, 0)];
                main.chbWait.Checked = main.nudWait.Enabled = tempEvent == null ? false : true;
                // Without a wait command the field shows 60; with one, the first parameter is
                // parsed, so "120" shows 120.
                main.nudWait.Value = tempEvent == null ? 60 : Convert.ToInt32(tempEvent.Parameter[0]);

                //画面震动设置
                tempEvent = arrayE == null ? null : arrayE[eEasy.function.getArrayIndex(EventCommand.EventID.弹出菜单_震动, 0)];
                main.chbShake.Checked = main.nudShake.Enabled = tempEvent == null ? false : true;
                // Shake falls back to 5 when the entry has no shake command.
                main.nudShake.Value = tempEvent == null ? 5 : Convert.ToInt32(tempEvent.Parameter[0]);

                //场景转场设置
                tempEvent = arrayE == null ? null : arrayE[eEasy.function.getArrayIndex(EventCommand.EventID.元素_背景转场, 0)];
                main.chbTrans.Checked = main.txtBtnTrans.Enabled = tempEvent == null ? false : true;
                if (tempEvent != null)
                {
                    // returns holds the chosen transition as a single-element array, and makeTrans
                    // and addTrans read returns[0].
                    main.txtBtnTrans.returns = new string[] { tempEvent.Parameter[0] };
                    main.txtBtnTrans.setText(tempEvent.Parameter[0], false);
                }
                else
                {
                    main.txtBtnTrans.returns = null;
                    main.txtBtnTrans.setText("", false);
                }
                isInit = false;
            }
        }

        /// <summary>
        /// Weather checkbox handler. When checked, it enables the combo and adds a weather command
        /// from its current choice; when unchecked, it removes weather commands starting at the
        /// selected index. It does nothing during init or when no entry is selected.
        /// </summary>
        public void setWeather(bool isHas)
        {
            if (isInit) return;
            int i = eEasy.SelectedIndex;
            if (i < 0) return;
            main.cboWeather.Enabled = isHas;
            if (isHas)
                setWeatherPar();
            else
                EventClass.delMoreEvent(i, EventCommand.EventID.弹出菜单_天气);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, main.chbWeather.Text, logName + (eEasy.SelectedItems.Count > 1 ? "批量" : "") + (isHas ? "增加事件" : "删除事件"));
        }

        public void setWeatherPar()
        {
            // The first parameter is the combo index, which init reads back with Convert.ToInt32;
            // the second is the display text.
            EventClass.addMoreEvent(new EventCommand(EventCommand.EventID.弹出菜单_天气,
                 EventClass.getDeep(),
                 new string[] { main.cboWeather.SelectedIndex.ToString(), main.cboWeather.Text }));
            if (TempVar.MainForm.eventPanel.eventListEasy2.SelectedItems.Count > 1) UserClass.AddAchievementValue(UserClass.a成就变量.pl批量修改画面效果);
        }

        /// <summary>
        /// 列表框数据绑定
        /// </summary>
        public void DataBind()
        {
            // Binding a new DataSource changes the combo's selection, and the raised flag makes
            // handlers guarded by isInit ignore that change.
            isInit = true;
            List<itemEx> u = new List<itemEx>();
            // Tags 0 to 3 equal the combo positions, so the index stored by setWeatherPar restores
            // the same item.
            u.Add(new itemEx("无天气效果", 0));
            u.Add(new itemEx("刮风", 1));
            u.Add(new itemEx("下雨", 2));
            u.Add(new itemEx("下雪", 3));
            main.cboWeather.DisplayMember = "Name";
            main.cboWeather.ValueMember = "Tag";
            main.cboWeather.DataSource = u;
            isInit = false;
        }

        /// <summary>
        /// For now the tint checkbox unchecks itself under isInit, so the re-entered handler
        /// returns at once, and shows a notice instead of adding an event.
        /// </summary>
        public void setPicColor(bool isHas)
        {
            if (isInit) return;
            isInit = true;
            main.cbhPicColor.Checked = false;
            isInit = false;
            MessageBoxEx m = new MessageBoxEx("提示", "柳丁提示您", "此功能正在施工中哦~:)");
            m.ShowDialog();
        }

        /// <summary>
        /// Opens the colour picker seeded with the current swatch. On confirm it updates the swatch
        /// and adds a tint command. The log records either the chosen colour or the cancel.
        /// </summary>
        public void setPicColorPar()
        {
            ColorDialogEX c = new ColorDialogEX(main.picColor.BackColor);
            c.ShowDialog();
            if (c.ok)
            {
                main.picColor.BackColor = c.returnColor;
                main.picColor.Refresh();
                makePicColorE();
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, (eEasy.SelectedItems.Count > 1 ? "批量" : "") + "修改场景色调参数", logName + (c.ok ? Game_Message.ColorToString(main.picColor.BackColor, false) : "取消"));
        }

        private void makePicColorE()
        {
            // Alpha is dropped; white becomes "255,255,255".
            string color = main.picColor.BackColor.R + "," + main.picColor.BackColor.G + "," + main.picColor.BackColor.B;
            EventClass.addMoreEvent(new EventCommand(EventCommand.EventID.弹出菜单_场景色调,
                 EventClass.getDeep(),
                 new string[] { color, "0", "60", color }));
            if (TempVar.MainForm.eventPanel.eventListEasy2.SelectedItems.Count > 1) UserClass.AddAchievementValue(UserClass.a成就变量.pl批量修改画面效果);
        }

        /// <summary>
        /// Flashing checkbox handler, following the same pattern as setWeather but enabling the
        /// flash swatch.
        /// </summary>
        public void setTrwikling(bool isHas)
        {
            if (isInit) return;
            int i = eEasy.SelectedIndex;
            if (i < 0) return;
            main.picTwikling.Enabled = isHas;
            if (isHas)
                makeTrwikling();
            else
                EventClass.delMoreEvent(i, EventCommand.EventID.弹出菜单_画面闪烁);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, main.cbhTwikling.Text, logName + (eEasy.SelectedItems.Count > 1 ? "批量" : "") + (isHas ? "增加事件" : "删除事件"));
        }

        /// <summary>
        /// On confirm, updates the flash swatch and adds a flash command from it; a cancelled
        /// picker changes nothing but is still logged.
        /// </summary>
        public void setTrwPar()
        {
            ColorDialogEX c = new ColorDialogEX(main.picTwikling.BackColor);
            c.ShowDialog();
            if (c.ok)
            {
                main.picTwikling.BackColor = c.returnColor;
                main.picTwikling.Refresh();
                makeTrwikling();
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, (eEasy.SelectedItems.Count > 1 ? "批量" : "") + "修改画面闪烁参数", logName + (c.ok ? Game_Message.ColorToString(main.picTwikling.BackColor, false) : "取消"));
        }

        private void makeTrwikling()
        {
            string color = main.picTwikling.BackColor.R + "," + main.picTwikling.BackColor.G + "," + main.picTwikling.BackColor.B;
            EventClass.addMoreEvent(new EventCommand(EventCommand.EventID.弹出菜单_画面闪烁,
                 EventClass.getDeep(),
                 new string[] { color, "60", color }));
            if (TempVar.MainForm.eventPanel.eventListEasy2.SelectedItems.Count > 1) UserClass.AddAchievementValue(UserClass.a成就变量.pl批量修改画面效果);
        }

        /// <summary>
        /// Wait checkbox handler, following the same pattern as setWeather for the wait field.
        /// </summary>
        public void setWait(bool isHas)
        {
            if (isInit) return;
            int i = eEasy.SelectedIndex;
            if (i < 0) return;
            main.nudWait.Enabled = isHas;
            if (isHas)
                makeWait();
            else
                EventClass.delMoreEvent(i, EventCommand.EventID.弹出菜单_等待);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, main.chbWait.Text, logName + (eEasy.SelectedItems.Count > 1 ? "批量" : "") + (isHas ? "增加事件" : "删除事件"));
        }

        public void makeWait()
        {
            EventClass.addMoreEvent(new EventCommand(EventCommand.EventID.弹出菜单_等待,
                 EventClass.getDeep(),
                 new string[] { main.nudWait.Value.ToString() }));
            if (TempVar.MainForm.eventPanel.eventListEasy2.SelectedItems.Count > 1) UserClass.AddAchievementValue(UserClass.a成就变量.pl批量修改画面效果);
        }

        public void setShake(bool isHas)
        {
            if (isInit) return;
            int i = eEasy.SelectedIndex;
            if (i < 0) return;
            main.nudShake.Enabled = isHas;
            if (isHas)
                makeShake();
            else
                EventClass.delMoreEvent(i, EventCommand.EventID.弹出菜单_震动);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, main.chbShake.Text, logName + (eEasy.SelectedItems.Count > 1 ? "批量" : "") + (isHas ? "增加事件" : "删除事件"));
        }

        public void makeShake()
        {
            EventClass.addMoreEvent(new EventCommand(EventCommand.EventID.弹出菜单_震动,
                 EventClass.getDeep(),
                 new string[] { main.nudShake.Value.ToString(), main.nudShake.Value.ToString(), "0", "20", main.nudShake.Value + "" }));
            if (TempVar.MainForm.eventPanel.eventListEasy2.SelectedItems.Count > 1) UserClass.AddAchievementValue(UserClass.a成就变量.pl批量修改画面效果);
        }

        /// <summary>
        /// The transition checkbox behaves like setPicColor: it unchecks itself without writing
        /// events and shows a notice.
        /// </summary>
        public void setTrans()
        {
            if (isInit) return;
            isInit = true;
            main.chbTrans.Checked = false;
            isInit = false;
            MessageBoxEx m = new MessageBoxEx("提示", "柳丁提示您", "此功能正在施工中哦~:)");
            m.ShowDialog();
        }

        /// <summary>
        /// Applies the transition held in txtBtnTrans. An empty first return clears the
        /// custom-transition and background-transition commands of the selected entry; otherwise
        /// both are added. It reads returns[0], so returns must already be set.
        /// </summary>
        public void makeTrans()
        {
            if (isInit) return;
            //如果不需要换、那么就清掉以前的事件
            if (main.txtBtnTrans.returns[0] == "")
            {
                EventClass.delMoreEvent(eEasy.SelectedIndex, EventCommand.EventID.元素_背景转场_自定义, 0, EventCommand.EventID.元素_背景转场);
            }
            else
                addTrans();
        }

        private void addTrans()
        {
            // The stored path goes through FileClass.getFileNameEx, and its result becomes the
            // background-transition parameter.
            string path = FileClass.getFileNameEx(main.txtBtnTrans.returns[0]);
            // Two commands go in together: a custom-transition marker with an empty parameter,
            // then the background transition with the path. makeTrans removes the same pair.
            EventClass.addMoreEvent(new EventCommand(EventCommand.EventID.元素_背景转场_自定义,
                EventClass.getDeep(),
                new string[]{""}),
                new EventCommand(EventCommand.EventID.元素_背景转场,
                     EventClass.getDeep(),
                     new string[]{path}));
            if (TempVar.MainForm.eventPanel.eventListEasy2.SelectedItems.Count > 1) UserClass.AddAchievementValue(UserClass.a成就变量.pl批量修改画面效果);
        }
    }
}
