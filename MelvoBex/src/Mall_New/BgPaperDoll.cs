/*
 * Routes every user action on the background-picker form to a BgPaperDoll_F_New helper, which
 * holds the data and does the work, while the form itself only builds its controls and forwards
 * events. The constructor lays out the controls, pre-checks a size box from the stored screen
 * size, then creates the helper with a reference to this form; Inite hands it the item and
 * resource lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Init;
using MelvoBex.Properties;
using MelvoBex.Operate;
using MelvoBex.Sort;
using MelvoBex.Method.MethodFunction;
using MelvoBex.Pictures.Bg;
using MelvoBex.Root;
using MelvoBex.Mall;

namespace MelvoBex.Mall_New
{
    public partial class BgPaperDoll : Form
    {
        //数据处理 和 方法
        BgPaperDoll_F_New function;

        public BgPaperDoll()
        {
            InitializeComponent();
            // Only an exact 960x540 or 1280x720 screen pre-checks a box; any other size leaves
            // both unchecked.
            if (TempVar.Pdata.Screen_hash.Width == 960 && TempVar.Pdata.Screen_hash.Height == 540) chb540.Checked = true;
            if (TempVar.Pdata.Screen_hash.Width == 1280 && TempVar.Pdata.Screen_hash.Height == 720) chb720.Checked = true;
            // Created last, so the helper receives a form whose controls already exist and whose
            // size boxes are already set.
            function = new BgPaperDoll_F_New(this);
        }

        public void Inite(List<Mall.CGoods_F_New.ResItem> g, List<MallClassNew.Resources> res, int gd)
        {
            // If either list is null, nothing is forwarded; gd is passed through unchecked.
            if (g == null || res == null) return;
            function.Inite(g,res,gd);
        }


        private void picBoxBg_Paint(object sender, PaintEventArgs e)
        {
            // ClipRectangle is only the area needing repaint, not necessarily the whole picture
            // box.
            Rectangle rect = e.ClipRectangle;
            function.DrawBackground(e.Graphics, rect);
        }

        private void combInfor_SelectedIndexChange(object sender, EventArgs e)
        {
            function.combInforChange();
        }

        private void picBoxBg_MouseMove(object sender, MouseEventArgs e)
        {
            function.picBoxBgMouseMove(e);
        }

        private void picBoxBg_MouseLeave(object sender, EventArgs e)
        {
            function.picBoxBgMouseLeave(e);
        }

        private void picBoxBg_Click(object sender, EventArgs e)
        {
            function.picBoxBgClick();
        }

        private void btnRand_MouseMove(object sender, MouseEventArgs e)
        {
            function.btnRandMouseMove();
        }

        private void btnRand_MouseLeave(object sender, EventArgs e)
        {
            function.btnRandMouseLeave();
        }

        private void btnDown_MouseMove(object sender, MouseEventArgs e)
        {
            function.btnDownMouseMove();
        }

        private void btnDown_MouseLeave(object sender, EventArgs e)
        {
            function.btnDownMouseLeave();
        }

        private void btnRand_Click(object sender, EventArgs e)
        {
            function.randGeneration();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            function.downImage();
        }

    }
}
