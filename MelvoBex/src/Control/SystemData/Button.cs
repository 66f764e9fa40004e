/*
 * Hosts the editor for the project's AvgButton list taken from SystemWin.systemData.Buttons:
 * dataList picks an entry, textBox1 edits its name, two TextButtons choose its idle and triggered
 * images, and pictureBox3 previews it. The work is delegated to the Button_F in function, which
 * update() must create before any list, paint, mouse or edit handler runs, since they all
 * dereference it. Handlers index function.data by dataList.SelectedIndex, so the list and the data
 * must stay the same length. Edits call SystemWin.setApp(true) and most also write a LogClass
 * entry.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Dialog._2;

namespace MelvoBex.Control.SystemData {
    public partial class Button : UserControl {
        public Button_F function;

        /// <summary>
        /// Holds a deep copy made by copy or cut; it stays null until one of them runs, and while
        /// null, paste does nothing.
        /// </summary>
        private AvgButton tempButton = null;   //缓存button
        /// <summary>
        /// Name text captured when textBox1 gains focus, compared on leave so one summary log entry
        /// covers the whole edit.
        /// </summary>
        private String beforeText = "";
        public Button() {
            InitializeComponent();
            if (SystemWin.systemData == null) return;
        }

        /// <summary>
        /// Order matters: function is assigned before init(), because init sets
        /// dataList.SelectedIndex, which raises dataList_SelectedIndexChanged and that handler
        /// reads function.
        /// </summary>
        public void update() {
            function = new Button_F(this, SystemWin.systemData.Buttons);
            function.init();
        }


        private void dataList_SelectedIndexChanged(object sender, EventArgs e) {
            function.ListChanged(dataList.SelectedIndex);
        }

        private void pictureBox3_MouseMove(object sender, MouseEventArgs e) {
            function.moveTheButton(e);
        }

        private void pictureBox3_Paint(object sender, PaintEventArgs e) {
            if (SystemWin.systemData == null) return;
            function.DrawButton(e.Graphics);
        }

        private void Button_Load(object sender, EventArgs e) {
            if (SystemWin.systemData == null) return;

        }

        private void textButton1_TextSetOver(object sender, EventArgs e) {
            // returns[0] is the path chosen in textButton1; pictureBox1 is set from that file
            // right away, while the pictureBox3 preview is rebuilt afterwards by updateButton from
            // the stored name.
            function.setPictrues(ImageClass.loadImage(textButton1.returns[0]), this.pictureBox1);
            String name = FileClass.getSubFileName(textButton1.returns[0]);
            // Logged before the assignment below so the old NoneImage name is still there for the
            // "old=>new" text.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, function.data[dataList.SelectedIndex].Name + "按钮未触发图片设置", function.data[dataList.SelectedIndex].NoneImage.name + "=>" + name);
            function.data[dataList.SelectedIndex].NoneImage = new FileName(EventClass.getUIFrom(textButton1.returns[0]), name);

            function.updateButton();
            SystemWin.setApp(true);
        }

        /// <summary>
        /// Same flow as textButton1_TextSetOver, but for MoveImage and pictureBox2.
        /// </summary>
        private void textButton2_TextSetOver(object sender, EventArgs e) {
            function.setPictrues(ImageClass.loadImage(textButton2.returns[0]), this.pictureBox2);
            String name = FileClass.getSubFileName(textButton2.returns[0]);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, function.data[dataList.SelectedIndex].Name + "按钮已触发图片设置", function.data[dataList.SelectedIndex].MoveImage.name + "=>" + name);
            function.data[dataList.SelectedIndex].MoveImage = new FileName(EventClass.getUIFrom(textButton2.returns[0]), name);
            function.updateButton();
            SystemWin.setApp(true);
        }

        private void textBox1_TextChanged(object sender, EventArgs e) {
            // ListChanged writes the stored name into textBox1, which raises this event; the
            // equality check stops that programmatic update from rewriting the data and list text
            // and from logging.
            if (textBox1.Text == function.data[dataList.SelectedIndex].Name) return;
            function.data[dataList.SelectedIndex].Name = textBox1.Text;
            dataList.setListMsg(dataList.SelectedIndex, textBox1.Text);
            SystemWin.setApp(true);
            LogClass.AddLog(LogClass.操作类型.键盘输入, " 更改按钮Index:" + dataList.SelectedIndex, "数据库-图形选项-更改按钮名称为：" + textBox1.Text);
        }

        private void chageMax_Click(object sender, EventArgs e) {
            // The dialog starts from the current entry count; the log line below is written
            // whether or not it was confirmed, with 取消 when cancelled.
            NumberDialog n = new NumberDialog(function.data.Count);
            n.ShowDialog();
            if (n.ok) {
                function.setMaxNum(n.num);
                SystemWin.setApp(true);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, chageMax.Text, "数据库-图形选项-更改按钮最大数量：" + (n.ok ? n.num + "" : "取消"));
        }

        private void dataList_delEvent(object sender, EventArgs e) {
            // Deleting resets the slot to a blank AvgButton with two empty UIC file names, so the
            // list length and other entries' indexes stay unchanged.
            function.data[dataList.SelectedIndex] = new AvgButton(new FileName[] { new FileName(FileName.typeF.UIC, ""), new FileName(FileName.typeF.UIC, "") }, "", 0, 0);
            function.ListChanged(dataList.SelectedIndex);
            SystemWin.setApp(true);
        }

        private void dataList_copyEvent(object sender, EventArgs e) {
            tempButton = (AvgButton)ProjectClass.DeepCopy(function.data[dataList.SelectedIndex]);
        }

        private void dataList_cutEvent(object sender, EventArgs e) {
            // Copies first, then blanks the slot the same way delete does.
            tempButton = (AvgButton)ProjectClass.DeepCopy(function.data[dataList.SelectedIndex]);
            function.data[dataList.SelectedIndex] = new AvgButton(new FileName[] { new FileName(FileName.typeF.UIC, ""), new FileName(FileName.typeF.UIC, "") }, "", 0, 0);
            function.ListChanged(dataList.SelectedIndex);
            SystemWin.setApp(true);
        }

        private void dataList_pasteEvent(object sender, EventArgs e) {
            if (tempButton == null) return;
            // Deep-copied again so each paste gets its own object and later edits to one slot
            // don't change the cache or other pasted slots.
            function.data[dataList.SelectedIndex] = (AvgButton)ProjectClass.DeepCopy(tempButton);
            function.ListChanged(dataList.SelectedIndex);
            SystemWin.setApp(true);
        }

        private void textBox1_Enter(object sender, EventArgs e) {
            beforeText = textBox1.Text;
        }

        private void textBox1_Leave(object sender, EventArgs e) {
            // Only logs when the text differs from what it was on Enter.
            if (beforeText != textBox1.Text) {
                LogClass.AddLog(LogClass.操作类型.键盘输入,
                    beforeText + "按钮名称修改",
                    beforeText + "=>" + textBox1.Text);
            }
        }
    }
}
