/*
 * Edits a remove-picture command, stored under the fade-out code. The list is filled from
 * EventClass.getShowHash(picList), and selecting an entry copies its Tag into the number spinner.
 * The spinner can also be set by hand. OK writes the number and an empty second entry, sets ok and
 * closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Root;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 消除图片: takes a shown picture away: Parameter[0] its number, [1] "" (the layout the simple
    /// list writes). The list holds the pictures shown before the insert point; the number can also
    /// be typed.
    /// </summary>
    public class P_PictureClose : Form
    {
        public EventCommand main_event;
        public bool ok = false;
        private DataList dataList1;
        private NumericUpDown nudID;

        public P_PictureClose(EventCommand eCmd, int deep, Hashtable picList)
        {
            // The default command removes picture 1.
            main_event = eCmd != null && eCmd.Code == EventCommand.EventID.dc淡出图片 ? eCmd
                : new EventCommand(EventCommand.EventID.dc淡出图片, deep, new string[] { "1", "" }, 0, 0);
            dataList1 = new DataList(new Container()) { DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 18, Location = new Point(12, 12), Size = new Size(220, 200) };
            dataList1.InitList(EventClass.getShowHash(picList));
            int id;
            // A non-integer stored number shows as 1.
            nudID = DialogLayout.Num(80, 222, 1, 999, int.TryParse(main_event.Parameter[0], out id) ? id : 1);
            dataList1.SelectedIndexChanged += delegate
            {
                // Tag goes through Convert.ToInt32 and is clamped to 1–999, so a tag of 0 sets 1
                // and 1500 sets 999. A null tag converts to 0 and so becomes 1.
                if (dataList1.SelectedItem != null) nudID.Value = Math.Max(1, Math.Min(999, Convert.ToInt32(((itemEx)dataList1.SelectedItem).Tag)));
            };
            DialogLayout.Finish(this, "消除图片", 244, 290, DialogLayout.Button("确定", 0, 0, btnOk_Click), dataList1, DialogLayout.Label("图片编号：", 12, 222), nudID);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the spinner's value is written, whether it came from the list or was typed.
            main_event.Parameter = new string[] { ((int)nudID.Value).ToString(), "" };
            ok = true;
            Close();
        }
    }
}
