/*
 * Edits the music room track list in SystemWin.systemData.BGM.BGMs. The list selects a track, and
 * the two file pickers replace its music file or picture. Every edit goes through set, which
 * changes the selected BGMdata, rewrites that list row, refreshes the pickers and marks the
 * project changed with SystemWin.setApp(true). update must run before editing, because it fills
 * the list from the data.
 */
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog._2;
using MelvoBex.Root;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// The BGM appreciation half of SystemWin's CG/BGM tab: the tracks of the music room, each
    /// a music file and the picture shown for it.
    /// </summary>
    public class BGM : UserControl
    {
        public DataList dataList1;
        public TextButton txtBtnMusic, txtBtnPic;
        private bool isInit = false;

        public BGM()
        {
            Size = new System.Drawing.Size(680, 430);
            dataList1 = new DataList { Location = new System.Drawing.Point(3, 3), Size = new System.Drawing.Size(200, 380) };
            dataList1.SelectedIndexChanged += (s, e) => show();
            Controls.Add(dataList1);
            GroupBox g = Group(this, "曲目", 210, 3, 260, 80);
            Label(g, "音乐", 8, 20); txtBtnMusic = TextBtn(g, 80, 20, 2, "BGM", (s, e) => set(b => b.BgmPath = new FileName(EventClass.getUIFrom(txtBtnMusic.returns[0]), FileClass.getSubFileName(txtBtnMusic.returns[0]))));
            Label(g, "图片", 8, 48); txtBtnPic = TextBtn(g, 80, 48, 1, "System", (s, e) => set(b => b.BitmapPath = new FileName(EventClass.getUIFrom(txtBtnPic.returns[0]), FileClass.getSubFileName(txtBtnPic.returns[0]))));
            Btn(this, "增加曲目", 3, 390, (s, e) =>
            {
                // A new track starts with empty music and picture names of the default type and
                // becomes the selected row.
                SystemWin.systemData.BGM.BGMs.Add(new BGMdata(new FileName(FileName.DEF_TYPE, ""), new FileName(FileName.DEF_TYPE, "")));
                update();
                dataList1.SelectedIndex = dataList1.Items.Count - 1;
                SystemWin.setApp(true);
            });
            Btn(this, "删除曲目", 83, 390, (s, e) =>
            {
                if (dataList1.SelectedIndex < 0) return;
                SystemWin.systemData.BGM.BGMs.RemoveAt(dataList1.SelectedIndex);
                update();
                SystemWin.setApp(true);
            });
        }

        public void update()
        {
            // isInit keeps show from running on selection changes that InitList may raise while it
            // refills the list. show then runs once, through the selection of row 0, or directly
            // when the list is empty.
            isInit = true;
            dataList1.InitList(SystemWin.systemData.BGM.BGMs);
            isInit = false;
            if (dataList1.Items.Count > 0) dataList1.SelectedIndex = 0;
            else show();
        }

        private void show()
        {
            if (isInit) return;
            int i = dataList1.SelectedIndex;
            bool has = i >= 0 && i < SystemWin.systemData.BGM.BGMs.Count;
            txtBtnMusic.Enabled = txtBtnPic.Enabled = has;
            // The pickers show the folder prefix plus the stored name. With no track selected,
            // both pickers are cleared and disabled.
            txtBtnMusic.setText(has ? "BGM\\" + SystemWin.systemData.BGM.BGMs[i].BgmPath.name : "", true);
            txtBtnPic.setText(has ? "System\\" + SystemWin.systemData.BGM.BGMs[i].BitmapPath.name : "", true);
        }

        private void set(System.Action<BGMdata> change)
        {
            int i = dataList1.SelectedIndex;
            if (i < 0) return;
            change(SystemWin.systemData.BGM.BGMs[i]);
            dataList1.setListMsg(i, SystemWin.systemData.BGM.BGMs[i].ToString());
            show();
            SystemWin.setApp(true);
        }
    }
}
