/*
 * Edits one custom screen on a deep copy of the project's entry, so nothing in the project changes
 * until the caller reads mainData after isOk is set. The constructor fills the component list from
 * that copy and then builds one preview layer per component. Each add, edit or selection in the
 * list rebuilds or re-marks the layers. A click on the preview selects the topmost layer under the
 * cursor and the matching list entry. Dragging a layer writes its new position straight into its
 * component.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Game;
using MelvoBex.Properties;
using MelvoBex.Root;

namespace MelvoBex.CustomUI
{
    /// <summary>
    /// The editor of one custom screen, opened from MainForm on a copy of
    /// TempVar.Pdata.System.CUIList[index]; with OK, isOk is set and mainData holds the edited
    /// screen. The component list (controlList1) and the screen preview (picUI) select together,
    /// and a component is moved by dragging it on the preview.
    /// </summary>
    public class EditForm : Form
    {
        public bool isOk = false;
        public CustomUIData mainData;

        /// <summary>
        /// Scale and centring offsets from the screen size to picUI, worked out in ImageInit and
        /// shared by painting and mouse hit-testing.
        /// </summary>
        private float zoom = 1;
        private int d_x = 0;
        private int d_y = 0;
        /// <summary>
        /// Set only during picUI_MouseDown, so the list's selection callback knows the preview
        /// started it.
        /// </summary>
        private bool isMouseMove = false;
        private Bitmap bitmap;
        private ViewportBitmap[] vBitmap = new ViewportBitmap[0];

        public ControlList controlList1;
        public PictureBox picUI;
        public CheckBox chbKeyExit;
        public CheckBox chbMouseExit;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnLoadEvent;
        private System.Windows.Forms.Button btnAfterEvent;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Label label1;
        private IContainer components = null;

        public EditForm(int index)
        {
            InitializeComponent();
            // The cast copy is what every editor below changes; closing without OK discards it.
            mainData = (CustomUIData)ProjectClass.DeepCopy(TempVar.Pdata.System.CUIList[index]);
            Text = "编辑自制界面--" + mainData.Name;
            chbKeyExit.Checked = mainData.IsKeyExit;
            chbMouseExit.Checked = mainData.IsMouseExit;
            bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            // ImageInit reads controlList1.SelectIndex, so the list must be initialised before the
            // layers are built.
            controlList1.init(mainData);
            // Adding and editing both rebuild every layer from mainData, since either can change
            // the count, image or position of components.
            controlList1.OnAdd += controlList1_OnEdit;
            controlList1.OnEdit += controlList1_OnEdit;
            controlList1.OnSelected += controlList1_OnSelected;
            ImageInit();
        }

        /// <summary>
        /// One layer per component, in list order, so later components lie on top. Components
        /// placed by variables are drawn at 0,0 and cannot be dragged.
        /// </summary>
        public void ImageInit()
        {
            // The array is rebuilt from scratch on each call, so layer i always matches
            // ControlList[i].
            vBitmap = new ViewportBitmap[mainData.ControlList.Count];
            for (int i = 0; i < mainData.ControlList.Count; i++)
            {
                CustomUIItem item = mainData.ControlList[i];
                vBitmap[i] = new ViewportBitmap(itemBitmap(item), item.IsUserVar ? 0 : item.X, item.IsUserVar ? 0 : item.Y);
                vBitmap[i].Tag = item;
                vBitmap[i].openSize = false;
                vBitmap[i].openMove = !item.IsUserVar;
                // Each new layer gets its own handler hookup; the old array is simply replaced.
                vBitmap[i].OnMove += new MouseEventHandler(vBitmap_OnMove);
            }
            if (controlList1.SelectIndex < vBitmap.Length) vBitmap[controlList1.SelectIndex].IsSelect = true;
            // The screen is fitted into the preview and centred; for example a 1280x720 screen in
            // a 640x400 box gives zoom 0.5 and d_y 20.
            zoom = Math.Min((float)picUI.Width / bitmap.Width, (float)picUI.Height / bitmap.Height);
            // Max(0, …) keeps the offset from going negative if the scaled screen rounds wider
            // than the box.
            d_x = Math.Max(0, (picUI.Width - (int)(bitmap.Width * zoom)) / 2);
            d_y = Math.Max(0, (picUI.Height - (int)(bitmap.Height * zoom)) / 2);
            updateBitmap();
            picUI.Refresh();
        }

        /// <summary>
        /// What a component looks like on the preview, as MainForm's preview (Root.CUIToBitmap)
        /// draws it; strings and numbers show their number, "[T005:text]" or "[V003]".
        /// </summary>
        private Bitmap itemBitmap(CustomUIItem item)
        {
            switch (item.Type)
            {
                case CustomUIItem.controlType.按钮:
                    if (item.IsUserIndex) return Resources.var_pic;
                    // An out-of-range button index falls back to button 0; for example index 7
                    // with three buttons draws button 0's idle image.
                    int index = item.Index < TempVar.Pdata.System.Buttons.Count ? item.Index : 0;
                    return (Bitmap)ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[index].NoneImage.name);
                case CustomUIItem.controlType.字符串:
                    // The label uses the component's own number while the text falls back to entry
                    // 0; Index 4 gives "T005" through the D3 padding.
                    int str = item.Index < TempVar.Pdata.GameStr.Data.Count ? item.Index : 0;
                    return StringToBitmap("[T" + string.Format("{0:D3}", item.Index + 1) + ":" + TempVar.Pdata.GameStr.Data[str] + "]", Game_Message.StringToColor(item.Color));
                case CustomUIItem.controlType.变量:
                    return StringToBitmap("[V" + string.Format("{0:D3}", item.Index + 1) + "]", Game_Message.StringToColor(item.Color));
                case CustomUIItem.controlType.图片:
                    // A picture whose path comes from a string shows a placeholder instead of a
                    // file.
                    return item.IsUserString ? Resources.string_pic : (Bitmap)ImageClass.SpeedLoadImage("Other", item.ImagePath1);
                default:
                    return (Bitmap)ImageClass.SpeedLoadImage("Other", item.ImagePath1);
            }
        }

        private Bitmap StringToBitmap(string str, Color c)
        {
            Size size;
            // A Graphics is needed to measure text before the real size is known, so a 1x1 scratch
            // bitmap is measured on first.
            using (Bitmap t = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(t))
                size = ImageClass.getTextSize(g, str, ProjectClass.getCorrectFont(false));
            // Five pixels of margin keep the antialiased glyph edges inside the bitmap.
            Bitmap b = new Bitmap(size.Width + 5, size.Height + 5);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                Game_Message.drawTextFont(g, str, ProjectClass.getCorrectFont(false), c, new PointF(0, 0), -1);
            }
            return b;
        }

        public void updateBitmap()
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Clearing to transparent lets picUI's background image show behind the
                // components.
                g.Clear(Color.Transparent);
                // Layers are drawn in list order, so later components cover earlier ones.
                foreach (ViewportBitmap vb in vBitmap)
                    vb.draw(g, 0, 0, 0, 0);
            }
        }

        private void controlList1_OnEdit(object sender, EventArgs e)
        {
            ImageInit();
        }

        private void controlList1_OnSelected(object sender, EventArgs e)
        {
            // The list was selected from the preview; its selection is already shown there.
            if (isMouseMove) return;
            // CanMove is reset along with the selection so no layer stays draggable after the
            // selection moves elsewhere.
            foreach (ViewportBitmap vb in vBitmap)
            {
                vb.IsSelect = false;
                vb.CanMove = false;
            }
            if (controlList1.SelectIndex < vBitmap.Length) vBitmap[controlList1.SelectIndex].IsSelect = true;
            updateBitmap();
            picUI.Refresh();
        }

        private void vBitmap_OnMove(object sender, MouseEventArgs e)
        {
            CustomUIItem item = (CustomUIItem)((ViewportBitmap)sender).Tag;
            // The position the layer reports goes straight into the component, so mainData changes
            // while the drag is still going on.
            item.X = e.X;
            item.Y = e.Y;
            updateBitmap();
            picUI.Refresh();
            // Keeps the list's display of the selected component in step with its new position.
            controlList1.UpdateFocus();
        }

        private void picUI_Paint(object sender, PaintEventArgs e)
        {
            // The same zoom and offsets used for hit-testing place the image, so clicks line up
            // with what is drawn.
            e.Graphics.DrawImage(bitmap, d_x, d_y, bitmap.Width * zoom, bitmap.Height * zoom);
        }

        /// <summary>
        /// Hit-tests from the top layer down, so the component drawn last wins.
        /// </summary>
        private void picUI_MouseDown(object sender, MouseEventArgs e)
        {
            // Raised before SelectItem so the OnSelected handler returns early instead of clearing
            // the layer chosen here.
            isMouseMove = true;
            foreach (ViewportBitmap vb in vBitmap)
            {
                vb.IsSelect = false;
                vb.CanMove = false;
            }
            for (int i = vBitmap.Length - 1; i >= 0; i--)
            {
                // The loop stops at the first hit, so at most one layer ends up selected.
                if (vBitmap[i].MouseClick(picUI, e, zoom, false, 0, 0, true, d_x, d_y))
                {
                    controlList1.SelectItem((CustomUIItem)vBitmap[i].Tag);
                    vBitmap[i].IsSelect = true;
                    break;
                }
            }
            isMouseMove = false;
            updateBitmap();
            picUI.Refresh();
        }

        private void picUI_MouseMove(object sender, MouseEventArgs e)
        {
            // Every layer receives the move; the flags reset on mouse down decide which one
            // follows it.
            foreach (ViewportBitmap vb in vBitmap)
                vb.MouseMoveIng(picUI, e, zoom, d_x, d_y);
        }

        private void picUI_MouseUp(object sender, MouseEventArgs e)
        {
            foreach (ViewportBitmap vb in vBitmap)
                vb.MouseUp(picUI);
            picUI.Refresh();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Only the list is handed over; any addition comes back through OnAdd, which rebuilds
            // the preview.
            ControlSelect cs = new ControlSelect(controlList1);
            cs.ShowDialog();
        }

        private void btnLoadEvent_Click(object sender, EventArgs e)
        {
            // WEvent is given the copy's event list, so these edits are also dropped on Cancel.
            WEvent we = new WEvent(mainData.LoadEvent);
            we.Text = "事件编辑--打开界面时";
            we.ShowDialog();
        }

        private void btnAfterEvent_Click(object sender, EventArgs e)
        {
            WEvent we = new WEvent(mainData.AfterEvent);
            we.Text = "事件编辑--关闭界面时";
            we.ShowDialog();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            UIPreview up = new UIPreview(mainData);
            up.ShowDialog();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The check boxes are read only here, so their state is lost unless OK is pressed.
            mainData.IsKeyExit = chbKeyExit.Checked;
            mainData.IsMouseExit = chbMouseExit.Checked;
            isOk = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every action button is 100 by 25 and wired to its handler at creation.
        /// </summary>
        private System.Windows.Forms.Button newButton(string text, int x, int y, EventHandler click)
        {
            System.Windows.Forms.Button b = new System.Windows.Forms.Button();
            b.Location = new Point(x, y);
            b.Size = new Size(100, 25);
            b.Text = text;
            b.UseVisualStyleBackColor = true;
            b.Click += click;
            return b;
        }

        /// <summary>
        /// The buttons are created before layout is suspended; their positions are fixed because
        /// the form cannot be resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.controlList1 = new ControlList();
            this.picUI = new PictureBox();
            this.chbKeyExit = new CheckBox();
            this.chbMouseExit = new CheckBox();
            this.btnAdd = newButton("添加组件", 12, 432, this.btnAdd_Click);
            this.btnLoadEvent = newButton("打开时事件…", 231, 432, this.btnLoadEvent_Click);
            this.btnAfterEvent = newButton("关闭时事件…", 337, 432, this.btnAfterEvent_Click);
            this.btnPreview = newButton("预览", 443, 432, this.btnPreview_Click);
            this.btnOk = newButton("确定", 691, 470, this.btnOk_Click);
            this.btnCancel = newButton("取消", 797, 470, this.btnCancel_Click);
            ((ISupportInitialize)(this.picUI)).BeginInit();
            this.SuspendLayout();
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Text = "界面组件（右键菜单编辑）：";
            // controlList1
            this.controlList1.Location = new Point(12, 26);
            this.controlList1.Name = "controlList1";
            this.controlList1.Size = new Size(210, 400);
            // picUI
            this.picUI.BackgroundImage = Resources.back_open;
            this.picUI.BorderStyle = BorderStyle.FixedSingle;
            this.picUI.Location = new Point(231, 26);
            this.picUI.Name = "picUI";
            this.picUI.Size = new Size(666, 400);
            this.picUI.TabStop = false;
            this.picUI.Paint += new PaintEventHandler(this.picUI_Paint);
            this.picUI.MouseDown += new MouseEventHandler(this.picUI_MouseDown);
            this.picUI.MouseMove += new MouseEventHandler(this.picUI_MouseMove);
            this.picUI.MouseUp += new MouseEventHandler(this.picUI_MouseUp);
            // chbKeyExit
            this.chbKeyExit.AutoSize = true;
            this.chbKeyExit.Location = new Point(12, 474);
            this.chbKeyExit.Text = "按键返回（ESC）";
            // chbMouseExit
            this.chbMouseExit.AutoSize = true;
            this.chbMouseExit.Location = new Point(180, 474);
            this.chbMouseExit.Text = "鼠标右键返回";
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            // EditForm
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(909, 507);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.controlList1, this.picUI, this.btnAdd, this.btnLoadEvent, this.btnAfterEvent, this.btnPreview, this.chbKeyExit, this.chbMouseExit, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "编辑自制界面";
            ((ISupportInitialize)(this.picUI)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
