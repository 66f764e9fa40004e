/*
 * Carries the logic behind the Button control: it shares the AvgButton list and the control, fills
 * dataList from the list, copies the selected entry into the name box and image previews, and
 * builds an ImageButton preview shown in pictureBox3. Images are loaded from the project's
 * Graphics\Button folder by stored file name. ListChanged and updateButton both feed setButton,
 * which scales the image pair to fit the preview, and pictureBox3's paint and mouse-move events
 * then call DrawButton and moveTheButton to draw it and track whether the mouse is over it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataStructure;
using System.Drawing;
using MelvoBex.Root;
using System.Windows.Forms;
using System.Windows;

namespace MelvoBex.Control.SystemData {
    public class Button_F {

        private Button main = null;
        /// <summary>
        /// The list object passed in by the control, so every add, remove or replace here changes
        /// that list directly.
        /// </summary>
        public List<AvgButton> data = null;
        /// <summary>
        /// Preview built by setButton; null when the entry has no idle image, in which case drawing
        /// clears the box and mouse handling is skipped.
        /// </summary>
        private ImageButton thisButton = null;

        public Button_F(Button button, List<AvgButton> data) {
            this.data = data;
            this.main = button;
        }
        /// <summary>
        /// 设置控件初始化
        /// </summary>
        public void init() {
            main.dataList.InitList(data);
            // Starts on entry 2 when there are more than two entries, otherwise on entry 0; with
            // exactly two entries, 0 is chosen.
            if (main.dataList.Items.Count > 0) main.dataList.SelectedIndex = main.dataList.Items.Count > 2 ? 2 : 0;
        }
        /// <summary>
        /// 列表索引改变时
        /// </summary>
        public void ListChanged(int index) {
            // -1 means nothing is selected.
            if (index < 0) return;
            // Entry 0 is not editable here: its name box and image group are disabled, and below
            // its image names are forced empty.
            main.textBox1.Enabled = main.gbPic.Enabled = index > 0;
            AvgButton b = data[index];
            if (b == null) return;
            if (index == 0) {
                if (b.NoneImage.name != "") b.NoneImage.name = "";
                if (b.MoveImage.name != "") b.MoveImage.name = "";
            }

            main.textBox1.Text = b.Name;

            main.textButton1.setText(@"Button\" + b.NoneImage.name,false,-1);
            main.textButton2.setText(@"Button\" + b.MoveImage.name, false, -1);

            Image[] imgs=new Image[]{
                ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + b.NoneImage.name),
                ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + b.MoveImage.name)
            };
            // setButton may replace the array elements with scaled copies, so the two previews set
            // after it receive the scaled images when scaling happened.
            setButton(imgs);
            setPictrues(imgs[0], main.pictureBox1);
            setPictrues(imgs[1], main.pictureBox2);
        }
        /// <summary>
        /// 故意的 因为 缩放 会产生  误差
        /// </summary>
        /// <param name="images"></param>
        public void setButton(Image[] images) {
            // Without an idle image the preview is cleared; a triggered image alone is not shown.
            if (images == null || images[0] == null) { thisButton = null; main.pictureBox3.Refresh(); return; }
            // Width is fitted first, keeping the idle image's aspect ratio, and the triggered
            // image is scaled to the same size; e.g. 614x100 in a 307x107 box gives H =
            // 307*100/614 = 50, so both become 307x50.
            if (images[0].Width > main.pictureBox3.Width) {
                int H = (main.pictureBox3.Width * images[0].Height) / images[0].Width;

                images[0] = ImageClass.ZoomBitmap(images[0], main.pictureBox3.Width, H);
                images[1] = ImageClass.ZoomBitmap(images[1], main.pictureBox3.Width, H);
            }
            // Height is then checked on the possibly already scaled image; the integer division
            // truncates.
            if (images[0].Height > main.pictureBox3.Height) {
                int W = (main.pictureBox3.Height * images[0].Width) / images[0].Height;

                images[0] = ImageClass.ZoomBitmap(images[0], W, main.pictureBox3.Height);
                images[1] = ImageClass.ZoomBitmap(images[1], W, main.pictureBox3.Height);
            }
            thisButton = new ImageButton(images, 0, 0, true, false);
            // Centres the preview; for 307x50 in 307x107, x = 0 and y = (107-50)/2 = 28.
            thisButton.setXY((main.pictureBox3.Width - images[0].Width) / 2, (main.pictureBox3.Height - images[0].Height) / 2);
        }
        /// <summary>
        /// 设置计算
        /// </summary>
        public void setPictrues(Image image, PictureBox box) {
            if (image == null) {
                box.Image = null;
                return;
            }
            // Larger images are zoomed to fit the box; smaller ones are shown at actual size,
            // centred.
            if (image.Width > box.Width ||
                image.Height > box.Height) box.SizeMode = PictureBoxSizeMode.Zoom;
            else {
                box.SizeMode = PictureBoxSizeMode.CenterImage;
            }
            box.Image = image;
            main.pictureBox3.Refresh();
        }

        /// <summary>
        /// 画按钮
        /// </summary>
        /// <param name="g"></param>
        public void DrawButton(System.Drawing.Graphics g) {
            if (thisButton == null) {
                // Clears through a separate Graphics because there is no button to draw.
                main.pictureBox3.CreateGraphics().Clear(Color.Transparent);
                return;
            }
            thisButton.drawButton(g, 0, 0);
        }




        //鼠标移到按钮上  具备功能型
        private bool mouseIn = false;
        public void moveTheButton(MouseEventArgs e) {
            if (thisButton == null) return;
            // Only changes the cursor and repaints when the inside/outside state flips, so moves
            // that stay inside or outside cost no redraw.
            if (mouseIn != thisButton.moveIn(e, 1, 0, 0)) {
                mouseIn = thisButton.moveIn(e, 1, 0, 0);
                if (mouseIn) { main.pictureBox3.Cursor = Cursors.Hand; } else { main.pictureBox3.Cursor = Cursors.Default; }
                main.pictureBox3.Refresh();
            }
        }


        /// <summary>
        /// 更新按钮
        /// </summary>
        public void updateButton() {
            // Rebuilds only the pictureBox3 preview; pictureBox1 and pictureBox2 are left to the
            // caller.
            if (main.dataList.SelectedIndex < 0) return;
            AvgButton b = data[main.dataList.SelectedIndex];

            Image[] imgs = new Image[]{
                ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + b.NoneImage.name),
                ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + b.MoveImage.name)
            };
            setButton(imgs);
            main.pictureBox3.Refresh();
        }
        /// <summary>
        /// 设置按钮最大值
        /// </summary>
        /// <param name="max"></param>
        public void setMaxNum(int max) {
            // Growing appends blank entries of the same form used for delete.
            if (max > data.Count) {
                int missing = max - data.Count;
                for (int i = 0; i < missing; i++) {
                    data.Add(new AvgButton(new FileName[] { new FileName(FileName.typeF.UIC, ""), new FileName(FileName.typeF.UIC, "") }, "", 0, 0));
                }
            }
            else {
                // Same count: returns without re-initialising the list, keeping the current
                // selection.
                if (max == data.Count) { return; }
                else {
                    int l = data.Count;
                    // Each removal at max shifts the next item into that index; e.g. 5 entries
                    // with max 3 removes at index 3 twice, leaving entries 0 to 2.
                    for (int i = max; i < l; i++) {
                        data.RemoveAt(max);
                    }
                }
            }
            main.dataList.InitList(data);
            // After a resize the selection moves to entry 0 whenever the list isn't empty.
            if (main.dataList.Items.Count > 0) main.dataList.SelectedIndex = 0;

        }

        public void Click(MouseEventArgs e) {
            // Forwards the click with the same extra arguments moveIn gets, then repaints the
            // preview.
            thisButton.Click(e, 1, 0, 0);
            main.pictureBox3.Refresh();
        }
    }
}
