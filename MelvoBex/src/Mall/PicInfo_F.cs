/*
 * Drives a PicInfo panel that offers four picture sizes as check boxes: three screen sizes from a
 * fixed table plus the original image. init labels the boxes, stores each box's size key in its
 * Tag, and enables only the sizes present in the supplied table. downScr and isEmptySelect
 * therefore read meaningful Tags only after init has run. autoSize spreads the boxes across the
 * panel width and shrinks the panel by 25 px, once. The constructor unchecks the first box when
 * the stored screen size is 540 by 960.
 */
using System.Collections.Generic;
using MelvoBex.Properties;
using System.Drawing;
using MelvoBex.Root;
using MelvoBex.Mall_New;

namespace MelvoBex.Mall
{
    public class PicInfo_F
    {
        private PicInfo main;
        private System.Collections.Hashtable typeHash;
        private bool isHalf;
        private bool isChanging = false;
        public PicInfo_F(PicInfo pi)
        {
            main = pi;
            if (TempVar.Pdata.Screen_hash.Width == 540 && TempVar.Pdata.Screen_hash.Height == 960)
                main.chbSize1.Checked = false;
        }
        public void init(string type, string[] names, System.Collections.Hashtable hash, string first)
        {
            hashInit();
            // names needs at least two entries: [0] is shown in the text box and [1] is kept in
            // its Tag.
            main.txtPicName.Text = names[0].ToString();
            main.txtPicName.Tag = names[1].ToString();
            isHalf = (type == "half");
            bool isChange = false;
            // The box matching first gets that size, and the other two keys fill boxes 2 and 3 in
            // Hashtable enumeration order, which is not insertion order. With first = "600", box 1
            // reads "800*600", while "540" and "720" go to boxes 2 and 3 in either order.
            foreach (string s in typeHash.Keys)
            {
                if (s == first)
                {
                    main.chbSize1.Text = typeHash[s].ToString();
                    main.chbSize1.Tag = s;
                }
                else if (!isChange)
                {
                    main.chbSize2.Text = typeHash[s].ToString();
                    main.chbSize2.Tag = s;
                    isChange = true;
                }
                else
                {
                    main.chbSize3.Text = typeHash[s].ToString();
                    main.chbSize3.Tag = s;
                }
            }
            main.chbSize4.Text = "原图";
            main.chbSize4.Tag = "l2";
            if (hash != null)
            {
                // A size is enabled only when hash has a non-null entry under its key; with a null
                // hash the boxes keep their state and only the download button is disabled.
                main.chbSize1.Enabled = (hash[main.chbSize1.Tag.ToString()] != null);
                main.chbSize2.Enabled = (hash[main.chbSize2.Tag.ToString()] != null);
                main.chbSize3.Enabled = (hash[main.chbSize3.Tag.ToString()] != null);
                main.chbSize4.Enabled = (hash[main.chbSize4.Tag.ToString()] != null);
            }
            else
            {
                main.btnDown.Enabled = false;
            }

        }
        private void hashInit()
        {
            typeHash = new System.Collections.Hashtable();
            typeHash.Add("540", "960*540");
            typeHash.Add("600", "800*600");
            typeHash.Add("720", "1280*720");
        }
        /// <summary>
        /// 请把本函数调用再resize方法中，会根据宽度自动调整空间比例
        /// </summary>
        public void autoSize()
        {
            // isChanging latches after the first call, so the layout and the 25 px shrink happen
            // once and later resizes return here.
            if (isChanging) return;
            main.txtPicName.Width = main.Width - 90;
            main.btnDown.Location = new System.Drawing.Point(main.Width - main.btnDown.Width - 12, main.btnDown.Location.Y);
            int preX = (main.chbSize1.Location.X + main.chbSize1.Width);
            // The width left after box 1's right edge and the other three boxes is split into four
            // gaps. For example, with a panel width of 339, box 1 at x 10 and all boxes 60 wide:
            // 339 - 10 - 240 = 89, so each gap is 22.
            int cWidth = (main.Width - main.chbSize1.Location.X - main.chbSize1.Width - main.chbSize2.Width - main.chbSize3.Width - main.chbSize4.Width);
            int gap = cWidth / 4;
            main.chbSize2.Location = new System.Drawing.Point(gap + preX, main.chbSize1.Location.Y);
            preX = main.chbSize2.Location.X + main.chbSize2.Width;
            main.chbSize3.Location = new System.Drawing.Point(gap + preX, main.chbSize1.Location.Y);
            preX = main.chbSize3.Location.X + main.chbSize3.Width;
            main.chbSize4.Location = new System.Drawing.Point(gap + preX, main.chbSize1.Location.Y);

            main.btnDown.Location = new Point(main.btnDown.Location.X, main.btnDown.Location.Y - 25);
            isChanging = true;
            main.groupBox1.Height -= 25;
            main.Height -= 25;
        }
        public bool isEmptySelect()
        {
            if (main.chbSize1.Checked) return false;
            if (main.chbSize2.Checked) return false;
            if (main.chbSize3.Checked) return false;
            if (main.chbSize4.Checked) return false;
            return true;
        }
        /// <summary>
        /// Keys come back in box order, 1 to 4, with "l2" last when the original is chosen.
        /// </summary>
        public List<string> downScr()
        {
            List<string> result = new List<string>();
            if (main.chbSize1.Checked) result.Add(main.chbSize1.Tag.ToString());
            if (main.chbSize2.Checked) result.Add(main.chbSize2.Tag.ToString());
            if (main.chbSize3.Checked) result.Add(main.chbSize3.Tag.ToString());
            if (main.chbSize4.Checked) result.Add(main.chbSize4.Tag.ToString());
            return result;
        }
    }
}
