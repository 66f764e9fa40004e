/*
 * Builds the dialog for choosing which event command to insert into an EventListHard editor. Most
 * buttons either build an EventCommand directly or open a sub-dialog for one, give it the selected
 * row's indent from GetDeep, and insert it at main.SelectedIndex through main.function. The window
 * closes only after an insertion is confirmed, so cancelling a sub-dialog leaves it open. The loop
 * button inserts a ForBegin, an option item and a ForEnd together, and the break-loop button uses
 * getLoopCount to count the loops that enclose the selection. WEvent_F lets the user edit a deep
 * copy of a command list, copies it back on fixOk, and asks before closing when the two lists'
 * parameters differ.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DataStructure;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._3;
using MelvoBex.Dialog._4;
using MelvoBex.Dialog._6;
using MelvoBex.Dialog._11;
using MelvoBex.Root;
using MelvoBex.Control;

namespace MelvoBex.CustomUI
{
    //事件选择窗口
    public class WEventSelect : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the Indent of the EventCommand stored in the selected item's Tag, or 0 when
        /// nothing is selected, so a new command sits at the same nesting level as the selected
        /// row.
        /// </summary>
        public int GetDeep()
        {
            if (main.SelectedIndex < 0)
                return 0;
            return ((EventCommand)((itemEx)main.Items[main.SelectedIndex]).Tag).Indent;
        }
        
        private void button1_Click(object sender, EventArgs e)
        {
            // Passing null opens the dialog for a new command rather than an existing one.
            Dialog._4.L_SetVarWin d = new Dialog._4.L_SetVarWin(null, GetDeep());
            d.ShowDialog();
            if (d.isOk)
            {

                // The dialog's command is inserted at the current selection, and only a confirmed
                // dialog closes this window.
                main.function.addEvent(d.returnEvent, main.SelectedIndex);

                Close();
            }
        }       

        private void button24_Click(object sender, EventArgs e) //二周目变量操作
        {
            // Opens the same variable dialog as button1_Click but with three extra flags.
            Dialog._4.L_SetVarWin d = new Dialog._4.L_SetVarWin(null, GetDeep(), false, true, false);
            d.ShowDialog();
            if (d.isOk)
            {
                // Unlike button1_Click, a confirmed dialog with a null returnEvent inserts
                // nothing, but this window still closes.
                if (d.returnEvent != null)
                {
                    main.function.addEvent(d.returnEvent, main.SelectedIndex);
                }
                Close();
            }
        }        

        private void button2_Click(object sender, EventArgs e)
        {
            Dialog._3.L_DiffCondition d = new Dialog._3.L_DiffCondition((EventCommand)null, GetDeep(), false, true, false);
            d.ShowDialog();
            if (d.isOk)
            {

                // addDiffCondi is given no index, unlike the addEvent calls elsewhere here.
                main.function.addDiffCondi(d.returnEvent);

                Close();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Redrawing is suspended while three rows are inserted, and it resumes at EndUpdate.
            main.BeginUpdate();

            // The selection is saved before any insert so it can be restored relative to the
            // starting row.
            int nowSel = main.SelectedIndex;

            // SelectedIndex and GetDeep are read again for each of the three inserts, so each one
            // uses whatever row is selected after the previous insert.
            main.function.addEvent( new EventCommand( EventCommand.EventID.ForBegin,GetDeep(),new string[] {"" },0,0 )
                , main.SelectedIndex );
            // The option item goes one level deeper than the row selected at this point, which
            // makes it the loop body.
            main.function.addOptionItem(GetDeep() + 1, main.SelectedIndex );

            main.function.addEvent(new EventCommand(EventCommand.EventID.ForEnd, GetDeep(), new string[] { "" }, 0, 0)
                , main.SelectedIndex);

            main.SelectedItem = null;
            // Selection is cleared and then set to the row after the starting one. If nothing was
            // selected, nowSel is -1 and the first row is selected.
            main.SelectedIndex = nowSel + 1;

            main.EndUpdate();

            Close();
        }
        
        private void button4_Click(object sender, EventArgs e)
        {
            // The dialog gets the number of loops enclosing the selection, as computed by
            // getLoopCount.
            L_BreakLoop d = new L_BreakLoop(null, GetDeep(), getLoopCount());
            d.ShowDialog();
            if (d.isOk)
            {

                main.function.addEvent(d.returnEvent, main.SelectedIndex);

                Close();
            }
        }

        /// <summary>
        /// Walks main's command list backwards from the selected command, adding one for each
        /// ForBegin and subtracting one for each ForEnd. It stops at a ForBegin with indent 0. For
        /// [ForBegin(0), ForBegin(1), X(2), ForEnd(1), ForEnd(0)] with X selected, it counts 1 at
        /// index 1 and then 2 at index 0, where the indent-0 break returns 2.
        /// </summary>
        public int getLoopCount()
        {
            // A selection on the last row gives 0. This includes an empty list with no selection,
            // where -1 equals Count - 1.
            if (main.SelectedIndex == main.Items.Count - 1)
            {
                return 0;
            }
            // The command list is read from main.Tag, so the cast needs Tag to hold a
            // List<EventCommand>.
            List<EventCommand> temp_list = (List<EventCommand>)main.Tag;
            if (temp_list.Count == 0)
                return 0;
            // getTagIndexNew maps the list-box selection to a position in temp_list.
            int index = main.function.getTagIndexNew();
            int count = 0;
            // An index one past the end is pulled back to the last command so temp_list[i] stays
            // in range.
            if (index > temp_list.Count - 1)
                index--;
            for (int i = index; i >= 0; i--)
            {
                // Only a ForEnd at the starting row is skipped, so selecting a loop's end still
                // counts that loop as enclosing.
                if (i == index && temp_list[i].Code == EventCommand.EventID.ForEnd)
                {//当前行是循环终点跳过
                    continue;
                }
                else
                {
                    if (temp_list[i].Code == EventCommand.EventID.ForBegin)
                    {//找到循环起点，计数+1
                        count += 1;
                        // A ForBegin at indent 0 is outermost, so no further loop can enclose the
                        // selection.
                        if (temp_list[i].Indent == 0)
                        {//位于0层，无法回溯更多，退出
                            break;
                        }
                    }
                    // A ForEnd met on the way back cancels its own ForBegin. For [ForBegin(0),
                    // ForEnd(0), X(0)] with X selected, the count goes -1 and then 0.
                    if (temp_list[i].Code == EventCommand.EventID.ForEnd)
                    {//遇到标志为循环终点的，计数-1
                        count -= 1;
                    }
                }
            }
            return count;
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // This dialog reports confirmation through ok and its command through mainEvent, not
            // isOk and returnEvent.
            Dialog._4.L_SetStrWin d = new Dialog._4.L_SetStrWin(null, GetDeep());
            d.ShowDialog();
            if (d.ok)
            {

                main.function.addEvent(d.mainEvent, main.SelectedIndex);

                Close();
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // A RefreshUi command needs no settings, so it is built with one empty parameter and
            // inserted directly.
            EventCommand ec = new EventCommand(EventCommand.EventID.RefreshUi, GetDeep(),
            new string[]{""},0,0);

            main.function.addEvent(ec, main.SelectedIndex);

            Close();
        }

        private void button13_Click(object sender, EventArgs e)
        {
            // L_Wait signals confirmation through the lower-case isok field.
            L_Wait d = new L_Wait(null, GetDeep());
            d.ShowDialog();
            if (d.isok)
            {

                main.function.addEvent(d.returnEvent, main.SelectedIndex);

                Close();
            }
        }

        

        //强制读档/存档
        private void saveReadButton_Click(object sender, EventArgs e)
        {
            // Unlike the other dialogs, this command is inserted through AddEvent, so it is added
            // only in hard mode. The window closes on confirmation either way.
            L_SaveLoad d = new L_SaveLoad(null, GetDeep());
            d.ShowDialog();
            if (d.isOk)
            {

                AddEvent(d.returnEvent);
                Close();
            }
        }

        /// <summary>
        /// Inserts cmd at the selection only when TempVar.Pdata.HardMode is true, passing true,
        /// update and isMakeBack on to addEvent; otherwise it does nothing.
        /// </summary>
        public void AddEvent(EventCommand cmd, bool update = true, bool isFade = true,
            int eIndex = -1, bool isMakeBack = true)
        {
            var tag_index = main.SelectedIndex;
            if (TempVar.Pdata.HardMode)
            {
                main.function.addEvent(cmd, tag_index, true, update, isMakeBack);
            }
        }
        

        private void button7_Click(object sender, EventArgs e)
        {
            // Note command, built by M_Note and inserted on confirmation.
            M_Note dialog = new M_Note(null, GetDeep());
            dialog.ShowDialog();
            if (dialog.isok)
            {
                main.function.addEvent(dialog.returnEvent, main.SelectedIndex);
                Close();
            }
        }

        private void button8_Click(object sender, EventArgs e)
        {
            // The cast on null picks which constructor overload is called. The button that
            // triggers this is hidden in InitializeComponent.
            M_OpenUrl dialog = new M_OpenUrl((EventCommand)null, GetDeep());
            dialog.ShowDialog();
            if (dialog.OK)
            {

                main.function.addEvent(dialog.mainEC, main.SelectedIndex);

                Close();
            }
        }

        private void button9_Click(object sender, EventArgs e)
        {
            L_CallUI d = new L_CallUI(null, GetDeep());
            d.ShowDialog();
            if (d.isOk)
            {

                main.function.addEvent(d.returnEvent, main.SelectedIndex);

                Close();
            }
        }

        private void button18_Click(object sender, EventArgs e)
        {
            // UnCallUi is inserted directly with one empty parameter, with no dialog.
            main.function.addEvent(new EventCommand(EventCommand.EventID.UnCallUi, GetDeep(),
            new string[]{""},0,0),main.SelectedIndex);

            Close();
        }

        private void button19_Click(object sender, EventArgs e)
        {
            // Back-to-title dialog, opened with its extra flag set to false.
            L_BackTitle d = new L_BackTitle(null, GetDeep(), false);
            d.ShowDialog();
            if (d.isOk)
            {
                main.function.addEvent(d.returnEvent, main.SelectedIndex);
                Close();
            }
        }

        //播放BGM
        private void button14_Click(object sender, EventArgs e)
        {
            // The first argument becomes the resource folder prefix of the stored path.
            AddMusic("BGM",DataStructure.EventCommand.EventID.PlayBGM);
        }

        private void button15_Click(object sender, EventArgs e)
        {
            AddMusic("SE",DataStructure.EventCommand.EventID.PlaySound);
        }

        private void button17_Click(object sender, EventArgs e)
        {
            AddMusic("BGS",DataStructure.EventCommand.EventID.playBGS);
        }

        private void button16_Click(object sender, EventArgs e)
        {
            AddMusic("Voice", DataStructure.EventCommand.EventID.PlayVoice);
        }

        private void button12_Click(object sender, EventArgs e)
        {
            // Adds a BGM-gallery entry built by E_AddToBGM.
            E_AddToBGM app = new E_AddToBGM(null, GetDeep());
            app.ShowDialog();
            if(app.isOk)
            {

                main.function.addEvent(app.returnEvent, main.SelectedIndex);

                Close();
            }
        }

        private void button11_Click(object sender, EventArgs e)
        {
            // Adds a CG-gallery entry built by E_AddToCG.
            E_AddToCG d = new E_AddToCG(null, GetDeep());
            d.ShowDialog();
            if (d.isOk)
            {

                main.function.addEvent(d.returnEvent, main.SelectedIndex);

                Close();
            }
        }
        
        //播放音频
        public void AddMusic(string type, DataStructure.EventCommand.EventID code)
        {
            // Sets the dialog's starting volume from the code: 70 for BGM, 90 for BGS and sound
            // effects, and 80 for anything else, such as voice. The stored value is whatever
            // d.volume holds after the dialog.
            int volume = 80;
            if (code == DataStructure.EventCommand.EventID.PlayBGM)
            {
                volume = 70;
            }
            else if (code == DataStructure.EventCommand.EventID.playBGS ||
                    code == DataStructure.EventCommand.EventID.PlaySound)
            {
                volume = 90;
            }

            MusicDialog d = new MusicDialog(type, "",volume);
            d.ShowDialog();
            string path = "";
            if (d.ok)
            {
                // An empty selection keeps the path empty. Otherwise the path is the type folder,
                // a backslash and getSubFileName of the chosen file, so "SE" gives "SE\" followed
                // by that name.
                path = (d.selectNamePath == "") ? "" :
                        type + "\\" + FileClass.getSubFileName(d.selectNamePath);
                // The parameters are, in order: the path, the volume as text, getSubFileName of
                // the path, and getResourceFrom of the path.
                EventCommand e = new EventCommand(
                    code,
                    GetDeep(),
                    new string[] { path, d.volume.ToString(), FileClass.getSubFileName(path), EventClass.getResourceFrom(path) },
                    0, 0
                );
                
                main.function.addEvent(e, main.SelectedIndex);

                Close();
            }
        }

        //输出音频

        public void OutMusic(EventCommand.EventID type)
        {
            //输出背景音乐
            U_OutMusic um = new U_OutMusic(type, null, GetDeep());
            // U_OutMusic builds the fade-out command for the given type, which is inserted only
            // when ok is set.
            um.ShowDialog();
            if (um.ok)
            {
                main.function.addEvent(um.eventCmd, main.SelectedIndex);
                Close();
            }
        }

        //添加停止音乐指定
        public void AddStopMusic(DataStructure.EventCommand.EventID code)
        {
            
            // Stop commands carry two empty parameters and are inserted without a dialog.
            EventCommand e = new EventCommand(
                    code,
                    GetDeep(),
                    new string[] { "",""},
                    0, 0
                );

            main.function.addEvent(e, main.SelectedIndex);
            Close();
        }

        //取消
        private void button10_Click(object sender, EventArgs e)
        {
            Close();
        }

        //淡出背景
        private void button20_Click(object sender, EventArgs e)
        {
            OutMusic(EventCommand.EventID.OutPlayBGM);
        }

        //停止音效
        private void button21_Click(object sender, EventArgs e)
        {
            AddStopMusic(EventCommand.EventID.StopBGM);
        }

        //淡出循环音效
        private void button22_Click(object sender, EventArgs e)
        {            
            OutMusic(EventCommand.EventID.OutPlaySound);
        }

        //停止语音
        private void button23_Click(object sender, EventArgs e)
        {
            AddStopMusic(EventCommand.EventID.StopSound);
        }

        //创建方法
        public WEventSelect(EventListHard main)
        {
            // main must be set before any button handler runs, because every insertion goes
            // through it.
            InitializeComponent();
            this.main = main;
        }
        //释放方法
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // Disposes the designer component container, if there is one, before the base form
                // is released.
                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }

        //界面初始化
        private void InitializeComponent()
        {
            panel1 = new Panel();
            panel4 = new Panel();
            button23 = new System.Windows.Forms.Button();
            button22 = new System.Windows.Forms.Button();
            button21 = new System.Windows.Forms.Button();
            button20 = new System.Windows.Forms.Button();
            button16 = new System.Windows.Forms.Button();
            button17 = new System.Windows.Forms.Button();
            button15 = new System.Windows.Forms.Button();
            button14 = new System.Windows.Forms.Button();
            button11 = new System.Windows.Forms.Button();
            button12 = new System.Windows.Forms.Button();
            label3 = new Label();
            panel2 = new Panel();
            saveReadButton = new System.Windows.Forms.Button();
            button24 = new System.Windows.Forms.Button();
            button19 = new System.Windows.Forms.Button();
            button18 = new System.Windows.Forms.Button();
            button9 = new System.Windows.Forms.Button();
            button13 = new System.Windows.Forms.Button();
            button6 = new System.Windows.Forms.Button();
            button5 = new System.Windows.Forms.Button();
            button4 = new System.Windows.Forms.Button();
            button3 = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            label1 = new Label();
            button1 = new System.Windows.Forms.Button();
            panel3 = new Panel();
            button8 = new System.Windows.Forms.Button();
            button7 = new System.Windows.Forms.Button();
            label2 = new Label();
            button10 = new System.Windows.Forms.Button();
            panel1.SuspendLayout();
            panel4.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            SuspendLayout();
            //panel1
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(panel4);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(panel3);
            panel1.Location = new Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new Size(349, 454);
            panel1.TabIndex = 0;
            //panel4
            panel4.BackColor = Color.FromArgb(230, 240, 240);
            panel4.BorderStyle = BorderStyle.Fixed3D;
            panel4.Controls.Add(button23);
            panel4.Controls.Add(button22);
            panel4.Controls.Add(button21);
            panel4.Controls.Add(button20);
            panel4.Controls.Add(button16);
            panel4.Controls.Add(button17);
            panel4.Controls.Add(button15);
            panel4.Controls.Add(button14);
            panel4.Controls.Add(button11);
            panel4.Controls.Add(button12);
            panel4.Controls.Add(label3);
            panel4.Location = new Point(174, 12);
            panel4.Name = "panel4";
            panel4.Size = new Size(165, 377);
            panel4.TabIndex = 11;
            //button23
            button23.Location = new Point(8, 229);
            button23.Name = "button23";
            button23.Size = new Size(146, 23);
            button23.TabIndex = 17;
            button23.Text = "停止语音";
            button23.UseVisualStyleBackColor = true;
            button23.Click += new EventHandler(button23_Click);
            //button22
            button22.Location = new Point(8, 171);
            button22.Name = "button22";
            button22.Size = new Size(146, 23);
            button22.TabIndex = 16;
            button22.Text = "淡出循环音效";
            button22.UseVisualStyleBackColor = true;
            button22.Click += new EventHandler(button22_Click);
            //button21
            button21.Location = new Point(8, 113);
            button21.Name = "button21";
            button21.Size = new Size(146, 23);
            button21.TabIndex = 15;
            button21.Text = "停止音效";
            button21.UseVisualStyleBackColor = true;
            button21.Click += new EventHandler(button21_Click);
            //button20
            button20.Location = new Point(8, 55);
            button20.Name = "button20";
            button20.Size = new Size(146, 23);
            button20.TabIndex = 14;
            button20.Text = "淡出背景音乐";
            button20.UseVisualStyleBackColor = true;
            button20.Click += new EventHandler(button20_Click);
            //button16
            button16.Location = new Point(8, 200);
            button16.Name = "button16";
            button16.Size = new Size(146, 23);
            button16.TabIndex = 13;
            button16.Text = "播放语音";
            button16.UseVisualStyleBackColor = true;
            button16.Click += new EventHandler(button16_Click);
            //button17
            button17.Location = new Point(8, 142);
            button17.Name = "button17";
            button17.Size = new Size(146, 23);
            button17.TabIndex = 12;
            button17.Text = "播放循环音效";
            button17.UseVisualStyleBackColor = true;
            button17.Click += new EventHandler(button17_Click);
            //button15
            button15.Location = new Point(8, 84);
            button15.Name = "button15";
            button15.Size = new Size(146, 23);
            button15.TabIndex = 11;
            button15.Text = "播放音效";
            button15.UseVisualStyleBackColor = true;
            button15.Click += new EventHandler(button15_Click);
            //button14
            button14.Location = new Point(8, 26);
            button14.Name = "button14";
            button14.Size = new Size(146, 23);
            button14.TabIndex = 10;
            button14.Text = "播放背景音乐";
            button14.UseVisualStyleBackColor = true;
            button14.Click += new EventHandler(button14_Click);
            //button11
            button11.Location = new Point(8, 287);
            button11.Name = "button11";
            button11.Size = new Size(146, 23);
            button11.TabIndex = 9;
            button11.Text = "插入至CG鉴赏";
            button11.UseVisualStyleBackColor = true;
            button11.Click += new EventHandler(button11_Click);
            //button12
            button12.Location = new Point(8, 258);
            button12.Name = "button12";
            button12.Size = new Size(146, 23);
            button12.TabIndex = 8;
            button12.Text = "插入至BGM鉴赏";
            button12.UseVisualStyleBackColor = true;
            button12.Click += new EventHandler(button12_Click);
            //label3
            label3.AutoSize = true;
            label3.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            label3.Location = new Point(11, 5);
            label3.Name = "label3";
            label3.Size = new Size(44, 12);
            label3.TabIndex = 7;
            label3.Text = "多媒体";
            //panel2
            panel2.BackColor = Color.FromArgb(230, 240, 240);
            panel2.BorderStyle = BorderStyle.Fixed3D;
            panel2.Controls.Add(saveReadButton);
            panel2.Controls.Add(button24);
            panel2.Controls.Add(button19);
            panel2.Controls.Add(button18);
            panel2.Controls.Add(button9);
            panel2.Controls.Add(button13);
            panel2.Controls.Add(button6);
            panel2.Controls.Add(button5);
            panel2.Controls.Add(button4);
            panel2.Controls.Add(button3);
            panel2.Controls.Add(button2);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(button1);
            panel2.Location = new Point(8, 12);
            panel2.Name = "panel2";
            panel2.Size = new Size(160, 377);
            panel2.TabIndex = 0;
            //saveReadButton
            saveReadButton.Location = new Point(3, 345);
            saveReadButton.Name = "saveReadButton";
            saveReadButton.Size = new Size(148, 23);
            saveReadButton.TabIndex = 14;
            saveReadButton.Text = "强制存档/读档";
            saveReadButton.UseVisualStyleBackColor = true;
            saveReadButton.Click += new EventHandler(saveReadButton_Click);
            //button24
            button24.Location = new Point(3, 55);
            button24.Name = "button24";
            button24.Size = new Size(148, 23);
            button24.TabIndex = 13;
            button24.Text = "二周目变量操作";
            button24.UseVisualStyleBackColor = true;
            button24.Click += new EventHandler(button24_Click);
            //button19
            button19.Location = new Point(3, 316);
            button19.Name = "button19";
            button19.Size = new Size(148, 23);
            button19.TabIndex = 12;
            button19.Text = "返回标题界面";
            button19.UseVisualStyleBackColor = true;
            button19.Click += new EventHandler(button19_Click);
            //button18
            button18.Location = new Point(3, 287);
            button18.Name = "button18";
            button18.Size = new Size(148, 23);
            button18.TabIndex = 11;
            button18.Text = "返回界面";
            button18.UseVisualStyleBackColor = true;
            button18.Click += new EventHandler(button18_Click);
            //button9
            button9.Location = new Point(3, 258);
            button9.Name = "button9";
            button9.Size = new Size(148, 23);
            button9.TabIndex = 10;
            button9.Text = "呼叫界面";
            button9.UseVisualStyleBackColor = true;
            button9.Click += new EventHandler(button9_Click);
            //button13
            button13.Location = new Point(3, 229);
            button13.Name = "button13";
            button13.Size = new Size(148, 23);
            button13.TabIndex = 7;
            button13.Text = "等待";
            button13.UseVisualStyleBackColor = true;
            button13.Click += new EventHandler(button13_Click);
            //button6
            button6.Location = new Point(3, 200);
            button6.Name = "button6";
            button6.Size = new Size(148, 23);
            button6.TabIndex = 6;
            button6.Text = "刷新UI画面";
            button6.UseVisualStyleBackColor = true;
            button6.Click += new EventHandler(button6_Click);
            //button5
            button5.Location = new Point(3, 171);
            button5.Name = "button5";
            button5.Size = new Size(148, 23);
            button5.TabIndex = 5;
            button5.Text = "字符串";
            button5.UseVisualStyleBackColor = true;
            button5.Click += new EventHandler(button5_Click);
            //button4
            button4.Location = new Point(3, 142);
            button4.Name = "button4";
            button4.Size = new Size(148, 23);
            button4.TabIndex = 4;
            button4.Text = "中断循环";
            button4.UseVisualStyleBackColor = true;
            button4.Click += new EventHandler(button4_Click);
            //button3
            button3.Location = new Point(3, 113);
            button3.Name = "button3";
            button3.Size = new Size(148, 23);
            button3.TabIndex = 3;
            button3.Text = "循环";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(button3_Click);
            //button2
            button2.Location = new Point(3, 84);
            button2.Name = "button2";
            button2.Size = new Size(148, 23);
            button2.TabIndex = 2;
            button2.Text = "条件分歧";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            //label1
            label1.AutoSize = true;
            label1.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            label1.Location = new Point(7, 5);
            label1.Name = "label1";
            label1.Size = new Size(31, 12);
            label1.TabIndex = 1;
            label1.Text = "逻辑";
            //button1
            button1.Location = new Point(3, 26);
            button1.Name = "button1";
            button1.Size = new Size(148, 23);
            button1.TabIndex = 0;
            button1.Text = "数值操作";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            //panel3
            panel3.BackColor = Color.FromArgb(230, 240, 240);
            panel3.BorderStyle = BorderStyle.Fixed3D;
            panel3.Controls.Add(button8);
            panel3.Controls.Add(button7);
            panel3.Controls.Add(label2);
            panel3.Location = new Point(8, 395);
            panel3.Name = "panel3";
            panel3.Size = new Size(331, 53);
            panel3.TabIndex = 1;
            //button8
            button8.Location = new Point(169, 20);
            button8.Name = "button8";
            button8.Size = new Size(146, 23);
            button8.TabIndex = 9;
            button8.Text = "打开指定网页";
            button8.UseVisualStyleBackColor = true;
            button8.Visible = false;
            button8.Click += new EventHandler(button8_Click);
            //button7
            button7.Location = new Point(5, 20);
            button7.Name = "button7";
            button7.Size = new Size(146, 23);
            button7.TabIndex = 8;
            button7.Text = "注释";
            button7.UseVisualStyleBackColor = true;
            button7.Click += new EventHandler(button7_Click);
            //label2
            label2.AutoSize = true;
            label2.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            label2.Location = new Point(3, 5);
            label2.Name = "label2";
            label2.Size = new Size(31, 12);
            label2.TabIndex = 7;
            label2.Text = "消息";
            //button10
            button10.DialogResult = DialogResult.Cancel;
            button10.Location = new Point(286, 491);
            button10.Name = "button10";
            button10.Size = new Size(75, 23);
            button10.TabIndex = 1;
            button10.Text = "取消";
            button10.UseVisualStyleBackColor = true;
            button10.Click += new EventHandler(button10_Click);
            //WEventSelect
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = button10;
            ClientSize = new Size(372, 526);
            Controls.Add(button10);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WEventSelect";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "事件选择";
            panel1.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ResumeLayout(false);
        }

        //资源
        private IContainer components = null;

        //主要变量
        private MelvoBex.Control.EventListHard main;
        //界面元素
        private Panel panel1;
        private Panel panel2;
        private Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.Button button16;
        private System.Windows.Forms.Button button17;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.Button button18;
        private System.Windows.Forms.Button button23;
        private System.Windows.Forms.Button button22;
        private System.Windows.Forms.Button button21;
        private System.Windows.Forms.Button button20;
        private System.Windows.Forms.Button button24;
        private System.Windows.Forms.Button saveReadButton;
    }

    //事件编辑（含翻译用存储类）
    public class WEvent_F
    {
        //主要变量
        WEvent main;
        //list_event
        List<EventCommand> temp_list;
        //list_ref
        List<EventCommand> main_list;
        //创建方法
        public WEvent_F(WEvent we,List<EventCommand> list)
        {
            main = we; main_list = list;
            // Edits go to a deep copy, so main_list stays unchanged until fixOk copies the copy
            // back.
            this.temp_list = (List<EventCommand>)ProjectClass.DeepCopy(this.main_list);
            // Each of these three handlers only enables main.button3, so that button becomes
            // usable after an edit, paste or delete.
            this.main.eventListHard1.OnSetEvent += eventListHard1_OnSetEvent;            
            this.main.eventListHard1.OnPast += eventListHard1_OnPast;            
            this.main.eventListHard1.OnDel += eventListHard1_OnDel;
            // The editor list is bound to the copy, not to main_list.
            this.main.eventListHard1.SetTag(this.temp_list);
            // Sets a fixed editor window size.
            this.main.Width = 689; this.main.Height = 437;
        }

        //删除后触发
        private void eventListHard1_OnDel(object sender, EventArgs e)
        {
            main.button3.Enabled = true;
        }

        //粘贴事件后发生
        private void eventListHard1_OnPast(object sender, EventArgs e)
        {
            main.button3.Enabled = true;
        }

        //编辑事件后触发
        private void eventListHard1_OnSetEvent(object sender, EventArgs e)
        {
            main.button3.Enabled = true;           
        }

        //确定 使用现有列表覆盖原有列表
        public void fixOk()
        {
            // Replaces main_list's contents in place rather than the reference, so any holder of
            // main_list sees the edited commands.
            this.main_list.Clear();
            this.main_list.AddRange(this.temp_list);
        }
        //关闭前判断
        public void wantToClose(System.Windows.Forms.FormClosingEventArgs e)
        {
            // Asks for confirmation only when Judge finds a difference. Choosing Cancel sets
            // e.Cancel and keeps the form open.
            if (Judge())
            {
                DialogResult r = MessageBox.Show("确定退出事件编辑？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (r == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }

        }
        //是否需要判断关闭
        public bool Judge()
        {
            // Reports a change when the counts differ, or when any pair at the same position has
            // parameter arrays of different length or any unequal entry. Only Parameter is
            // compared, not Code or Indent. Two lists of three commands with identical parameters
            // give false.
            if (temp_list.Count != main_list.Count)
                return true;
            else
            {
                for (int i = 0; i < temp_list.Count; i++)
                {
                    if (temp_list[i].Parameter.Length != main_list[i].Parameter.Length)
                    {
                        return true;
                    }
                    else
                    {
                        for (int j = 0; j < temp_list[i].Parameter.Length; j++)
                        {
                            if (temp_list[i].Parameter[j] != main_list[i].Parameter[j])
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }
        
    }
}
