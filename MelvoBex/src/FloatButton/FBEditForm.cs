/*
 * Edits the project's list of floating buttons, showing them as FBControlItem rows in a side list
 * and as a scaled preview of the game screen. Init loads every saved button into FBCItem and keeps
 * deep copies in FBCBefore. ImageInt then renders each element of each button into ListVBitmap,
 * and updateBitmap composes those into one screen-sized bitmap that panelShow_Paint scales onto
 * the panel. Adding, removing or moving a button changes FBCItem and reruns the rebuild or redraw
 * steps. OK and Apply write the items' data back to TempVar.Pdata.System.FBtnList, while Cancel
 * puts back the last snapshot.
 */
using MelvoBex.Game;
using MelvoBex.Properties;
using MelvoBex.Root;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.FloatButton
{
    public class FBEditForm : Form
    {
        /// <summary>
        /// Scale from screen pixels to preview pixels, set by ImageInt and used when painting.
        /// </summary>
        private float zoom = 1;
        /// <summary>
        /// Left offset of the scaled screen inside panelShow, also used as the width of each tinted
        /// side margin.
        /// </summary>
        private int d_x = 0;
        /// <summary>
        /// Top offset of the scaled screen, clamped to 0 in the same way as d_x.
        /// </summary>
        private int d_y = 0;

        /// <summary>
        /// Editable rows in list order; each item's Index and its ListVBitmap slot both follow its
        /// position here.
        /// </summary>
        public List<FBControlItem> FBCItem = new List<FBControlItem>();

        /// <summary>
        /// Deep copies of the buttons as of load or the last Apply, which Cancel restores.
        /// </summary>
        public List<FloatButtonData> FBCBefore = new List<FloatButtonData>();

        public FBEditForm()
        {
            // InitializeComponent has to run first, since Init reads panelShow and the numeric
            // controls it creates.
            this.InitializeComponent();
            this.Init();
            // Add and delete requests from the list panel reuse the button handlers.
            this.panelEvent.AddControl += AddControl;
            this.panelEvent.DeleteControl += DeleteControl;

            // Double buffering cuts flicker while the preview is repainted on every position
            // change.
            SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer, true);      
        }

        private void Init()
        {
            FBCItem = new List<FBControlItem>();
            FBCItem.Clear();
            FBCBefore.Clear();
            // A null project list leaves the editor with no rows rather than failing.
            if (TempVar.Pdata.System.FBtnList != null)
            {
                for (int i = 0; i < TempVar.Pdata.System.FBtnList.Count; i++)
                {
                    FBControlItem old = new FBControlItem(TempVar.Pdata.System.FBtnList[i], FBCItem, this);
                    old.Index = i;
                    // Position, event list and name are copied from the saved button onto the row.
                    old.X = TempVar.Pdata.System.FBtnList[i].X;
                    old.Y = TempVar.Pdata.System.FBtnList[i].Y;
                    old.EventCommandList = TempVar.Pdata.System.FBtnList[i].EventList;
                    old.cName = TempVar.Pdata.System.FBtnList[i].Name;
                    FBCItem.Add(old);
                    // Deep copies keep a snapshot of each button as loaded, taken before any edit
                    // and refreshed on Apply.
                    FBCBefore.Add((FloatButtonData)ProjectClass.DeepCopy(old.data));
                }
            }

            // The composition bitmap stays at full screen resolution, and scaling happens only at
            // paint time. It must exist before ImageInt runs, because ImageInt draws into it.
            this.bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);

            this.ImageInt();

            // The designer caps both controls at 999, so this raises the cap to the screen size
            // when the screen is larger, for example to 1280 for a 1280-wide screen. The minimum
            // stays at -999.
            this.numericUpDownX.Maximum = Math.Max(this.numericUpDownX.Maximum, TempVar.Pdata.Screen_hash.Width);
            this.numericUpDownY.Maximum = Math.Max(this.numericUpDownY.Maximum, TempVar.Pdata.Screen_hash.Height);
            if (FBCItem.Count > 0)
            {
                // The first row is marked selected so the numeric controls edit it from the start.
                this.FBCItem[0].IsSelect = true;
                // Setting Value raises ValueChanged, which writes the same position back to the
                // selected item. Positions outside the controls' range make this assignment throw.
                this.numericUpDownX.Value = this.FBCItem[0].X;
                this.numericUpDownY.Value = this.FBCItem[0].Y;
            }
            this.RefreshItems();
            // Must stay after the numeric values are set above, because their ValueChanged
            // handlers enable Apply.
            this.btnApply.Enabled = false;

            this.panelShow.Refresh();
        }

        public void AddControl(object sender, EventArgs e)
{
            this.btnAdd_Click(sender, e);
        }

        public void DeleteControl(object sender, EventArgs e)
        {
            this.btnRemove_Click(sender, e);
        }

        /// <summary>
        /// Rebuilds the list panel from scratch, so it has to be called after any change to
        /// FBCItem's order or count.
        /// </summary>
        public void RefreshItems()
        {
            this.panelEvent.Controls.Clear();
            for (int i = 0; i < FBCItem.Count; i++)
            {
                this.panelEvent.Controls.Add(FBCItem[i]);
                // Index is rewritten so it matches list position after an add or remove, and items
                // are stacked by their height.
                FBCItem[i].Index = i;
                FBCItem[i].Top = FBCItem[i].Height * i;
                FBCItem[i].Left = 0;
                FBCItem[i].Refresh();
            }
        }

		

        /// <summary>
        /// One slot array per button, kept parallel to FBCItem.
        /// </summary>
        public List<ViewportBitmap[]> ListVBitmap;

        /// <summary>
        /// Builds one bitmap per element of each button, placed at the button position plus the
        /// element offset, then composes and centers the preview. It must rerun whenever FBCItem
        /// changes length, because updateBitmap indexes ListVBitmap by the same positions.
        /// </summary>
        public void ImageInt()
        {
			// Fits the screen height to the preview height. For example, a 405 px panel and a 720
			// px screen give zoom 0.5625, so a 1280 px width scales to 720.
			this.zoom = (float)this.panelShow.Height / TempVar.Pdata.Screen_hash.Height;
            this.ListVBitmap = new List<ViewportBitmap[]>();
            for (int i = 0; i < this.FBCItem.Count; i++)
            {
                // Slot j matches ElementList[j], so a button is assumed to hold at most 255
                // elements. The list is rebuilt whenever buttons are added or removed because
                // slots follow list positions.
                this.ListVBitmap.Add(new ViewportBitmap[255]);
                FBControlItem f = this.FBCItem[i];
                if (f != null)
                {
                    for (int j = 0; j < f.data.ElementList.Count; j++)
                    {
                        // Slots past ElementList.Count stay null from array creation, and
                        // updateBitmap never reads them because it stops at ElementList.Count.
                        this.ListVBitmap[i][j] = null;
                        FloatButtonElementData fe = f.data.ElementList[j];
                        // A null element keeps a null slot, which updateBitmap skips; elements of
                        // types not handled below are treated the same way.
                        if (fe == null)
                        {
                        }
                        else
                        {
                            if (fe.Type == FloatButtonElementData.controlType.Image)
                            {
                                // When IsStrImage is set, the bundled string_pic resource is shown
                                // instead of loading fe.Image.
                                ListVBitmap[i][j] = new ViewportBitmap((fe.IsStrImage) ? MelvoBex.Properties.Resources.string_pic : (Bitmap)ImageClass.SpeedLoadImage("Other", fe.Image),
                                    f.X + fe.X, f.Y + fe.Y);
                            }
                            else if (fe.Type == FloatButtonElementData.controlType.String)
                            {
                                // StrIndex is zero-based but shown one-based in three digits. For
                                // example, StrIndex 4 shows "[T005:" followed by the text and "]".
                                ListVBitmap[i][j] = new ViewportBitmap(StringToBitamp(
                                    "[T" + string.Format("{0:D3}", (Convert.ToInt32(fe.StrIndex) + 1)) + ":" + TempVar.Pdata.GameStr.Data[Convert.ToInt32(fe.StrIndex)] + "]"
                                    ,Game_Message.StringToColor(fe.FontColor)),
                                    f.X + fe.X, f.Y + fe.Y);
                            }
                            else if (fe.Type == FloatButtonElementData.controlType.Var)
                            {
                                // VarIndex 11 shows as "[V012]".
                                ListVBitmap[i][j] = new ViewportBitmap(StringToBitamp(
                                    "[V" + string.Format("{0:D3}", (Convert.ToInt32(fe.VarIndex) + 1)) + "]",
                                    Game_Message.StringToColor(fe.FontColor)),
                                    f.X + fe.X, f.Y + fe.Y);
                            }
                            else if (fe.Type == FloatButtonElementData.controlType.IconImage)
                            {
                                // Icon images use the same loader as images, without the
                                // placeholder case.
                                ListVBitmap[i][j] = new ViewportBitmap((Bitmap)ImageClass.SpeedLoadImage("Other", fe.Image), f.X + fe.X, f.Y + fe.Y);
                            }
                        }

                    }
                }
            }
			updateBitmap();
			// Centers the scaled screen horizontally, clamped to 0 when it is wider than the
			// panel. d_y is normally 0 because zoom already fits the height.
			d_x = (int)((panelShow.Width - bitmap.Width * zoom) / 2);
			// For an 800 by 600 screen, zoom is 405/600 = 0.675, the scaled width is 540, and d_x
			// = (720 - 540) / 2 = 90.
			d_x = d_x < 0 ? 0 : d_x;
			d_y = (int)((panelShow.Height - bitmap.Height * zoom) / 2);
			d_y = d_y < 0 ? 0 : d_y;
			this.panelShow.Refresh();
        }

		/// <summary>
		/// Paints the composed screen at the offset and scale computed by ImageInt, over
		/// panelShow's background image. It then tints the left margin with a translucent colour to
		/// mark the area outside the screen.
		/// </summary>
		private void panelShow_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawImage(bitmap,d_x,d_y,bitmap.Width*zoom,bitmap.Height*zoom);
			e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, d_x, panelShow.Height));
			// Tints the right margin. It reuses d_x as the width because centering leaves equal
			// margins on both sides.
			e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(d_x+(int)(bitmap.Width*zoom), 0, d_x, panelShow.Height));

		}

		/// <summary>
		/// Requires ListVBitmap to have an entry for every row in FBCItem, so it must only run
		/// after ImageInt has built it for the current list.
		/// </summary>
		public void updateBitmap()
		{
			Graphics g = Graphics.FromImage(bitmap);
			// Cleared to transparent so old positions vanish and the panel's background image
			// shows through.
			g.Clear(Color.Transparent);
			for (int i = 0; i < this.FBCItem.Count; i++)
			{
				for (int j = 0; j < FBCItem[i].data.ElementList.Count; j++)
				{
					
					if (!(this.ListVBitmap[i][j] == null))
					{
						
						
						// Positions are recomputed on every redraw, so moving a button only needs
						// this method, not a rebuild in ImageInt.
						this.ListVBitmap[i][j].x = FBCItem[i].X + FBCItem[i].data.ElementList[j].X;
						this.ListVBitmap[i][j].y = FBCItem[i].Y + FBCItem[i].data.ElementList[j].Y;
						this.ListVBitmap[i][j].draw(g, 0, 0, 0, 0);
						
					}
				}
			}
			g.Dispose();
		}

		/// <summary>
		/// Renders text into a new bitmap just large enough to hold it, using the font from
		/// ProjectClass.getCorrectFont. The caller owns the returned bitmap.
		/// </summary>
		private Bitmap StringToBitamp(string str,Color c)
        {
            // This 1x1 bitmap exists only to obtain a Graphics for measuring the text.
            Bitmap bmp = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(bmp);
            Size size = ImageClass.getTextSize(g, str, ProjectClass.getCorrectFont(false));

            bmp.Dispose();
            g.Dispose();
            // Adds 5 px of padding to the measured size.
            Bitmap b = new Bitmap(size.Width + 5, size.Height + 5);
            g = Graphics.FromImage(b);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Game_Message.drawTextFont(g, str, ProjectClass.getCorrectFont(false), c, new PointF(0f, 0f), -1);
            g.Dispose();
            return b;
        }

        /// <summary>
        /// Replaces the project list with the current rows and closes the form; a null list is
        /// created first.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (TempVar.Pdata.System.FBtnList == null) TempVar.Pdata.System.FBtnList = new List<FloatButtonData>();
            TempVar.Pdata.System.FBtnList.Clear();
            for (int i = 0; i < FBCItem.Count; i++)
            {
                // Stores the items' data objects themselves and replaces the whole project list.
                TempVar.Pdata.System.FBtnList.Add(FBCItem[i].data);
            }
            this.Close();
        }

        /// <summary>
        /// This button is also the form's CancelButton, so Escape runs the same restore.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Restores the last applied state, so changes already applied stay in the project.
            if (TempVar.Pdata.System.FBtnList != null)
            {
                TempVar.Pdata.System.FBtnList.Clear();
                // The list receives the snapshot objects themselves, not new copies.
                TempVar.Pdata.System.FBtnList.AddRange(FBCBefore);
            }
            this.Close();
        }

        /// <summary>
        /// Commits the rows like OK but keeps the form open. It also takes fresh deep copies, so a
        /// later Cancel returns to this point rather than to the loaded state.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (TempVar.Pdata.System.FBtnList == null) TempVar.Pdata.System.FBtnList = new List<FloatButtonData>();
            TempVar.Pdata.System.FBtnList.Clear();
            FBCBefore.Clear();
            for (int i = 0; i < FBCItem.Count; i++)
            {
                TempVar.Pdata.System.FBtnList.Add(FBCItem[i].data);
                FBCBefore.Add((FloatButtonData)ProjectClass.DeepCopy(FBCItem[i].data));
            }
            this.btnApply.Enabled = false;
        }

        private void lblTeach_Click(object sender, EventArgs e)
        {
            // Passes a fixed page number and this form's window handle to WebClass.
            MelvoBex.Root.WebClass.JumpTo6RWeb(65, this.Handle, "");
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // MaxItem limits only additions made here; Init loads every saved button whatever the
            // count.
            if (FBCItem.Count < MaxItem)
            {
                // The new row is built against FBCItem and this form before the user confirms it.
                FBControlItem item = new FBControlItem(FBCItem, this);
                FBItemEditForm FBIedit = new FBItemEditForm(item);
                FBIedit.ShowDialog();
                // Adds the new item only when its edit dialog is confirmed. The preview is rebuilt
                // either way.
                if (FBIedit.isOk) FBCItem.Add(item);

                this.ImageInt();
                this.RefreshItems();
                this.panelShow.Refresh();
                // Apply is enabled even when the dialog was dismissed without confirming.
                this.btnApply.Enabled = true;
            }
            else
            {
                MessageBox.Show("太多了啦，最多只能添加15个呢QAQ");
            }

            // The action is logged whether the item was added, refused by the limit or cancelled.
            LogClass.AddLog(LogClass.操作类型.鼠标按下, "操作悬浮组件", "添加组件");
        }

        /// <summary>
        /// Upper bound on rows. It is checked with &lt;, so adding can bring the count to 15 but
        /// not to 16.
        /// </summary>
        public static int MaxItem = 15;

        /// <summary>
        /// If no row is selected, nothing is removed, but the preview is still rebuilt and Apply is
        /// enabled. ImageInt reruns because the bitmap slots of later rows shift down one position.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removes only the first selected item.
            for (int i = 0; i < FBCItem.Count; i++)
            {
                if (FBCItem[i].IsSelect)
                {
                    this.FBCItem.Remove(FBCItem[i]);
                    break;
                }
            }
            // Setting these raises ValueChanged, which moves any item still selected to 0.
            this.numericUpDownX.Value = 0;
            this.numericUpDownY.Value = 0;

            this.ImageInt();
            this.RefreshItems();
            this.panelShow.Refresh();
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// Moves the first selected row horizontally to the control's value, then redraws the
        /// composition without rebuilding the element bitmaps. With no row selected, only the
        /// redraw and the Apply enabling happen.
        /// </summary>
        private void numericUpDownX_ValueChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < this.FBCItem.Count; i++)
            {
                if (this.FBCItem[i].IsSelect)
                {
                    // Both copies are needed: updateBitmap reads the item's X, while OK and Apply
                    // save data.
                    this.FBCItem[i].data.X = Convert.ToInt32(this.numericUpDownX.Value);
                    this.FBCItem[i].X = Convert.ToInt32(this.numericUpDownX.Value);
                    break;
                }
            }
			this.updateBitmap();
            this.RefreshItems();
            this.panelShow.Refresh();
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// Mirrors the X handler for the vertical position, writing both data.Y and the row's Y.
        /// </summary>
        private void numericUpDownY_ValueChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < this.FBCItem.Count; i++)
            {
                if (this.FBCItem[i].IsSelect)
                {
                    this.FBCItem[i].data.Y = Convert.ToInt32(this.numericUpDownY.Value);
                    this.FBCItem[i].Y = Convert.ToInt32(this.numericUpDownY.Value);
                    break;
                }
            }
			this.updateBitmap();
			this.RefreshItems();
            this.panelShow.Refresh();
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// Disposes the designer's component container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. panelShow is 720 by 405, the panel whose height ImageInt fits the
        /// screen into, and both numeric controls span -999 to 999 until Init widens the maximum.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericUpDownY = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownX = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTeach = new System.Windows.Forms.Label();
            this.panelShow = new System.Windows.Forms.PictureBox();
            this.panelEvent = new MelvoBex.FloatButton.FBControlList();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelShow)).BeginInit();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(836, 423);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(71, 23);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "应用";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(758, 423);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(681, 423);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(71, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::MelvoBex.Properties.Resources.add;
            this.btnAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdd.Location = new System.Drawing.Point(98, 423);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(82, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = " 添加";
            this.btnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Image = global::MelvoBex.Properties.Resources.reduce;
            this.btnRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRemove.Location = new System.Drawing.Point(13, 423);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(82, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = " 移除";
            this.btnRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numericUpDownY);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numericUpDownX);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(13, 361);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(168, 56);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "所选组件";
            // 
            // numericUpDownY
            // 
            this.numericUpDownY.Location = new System.Drawing.Point(110, 23);
            this.numericUpDownY.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownY.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.numericUpDownY.Name = "numericUpDownY";
            this.numericUpDownY.Size = new System.Drawing.Size(43, 21);
            this.numericUpDownY.TabIndex = 3;
            this.numericUpDownY.ValueChanged += new System.EventHandler(this.numericUpDownY_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(89, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Y：";
            // 
            // numericUpDownX
            // 
            this.numericUpDownX.Location = new System.Drawing.Point(32, 23);
            this.numericUpDownX.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownX.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.numericUpDownX.Name = "numericUpDownX";
            this.numericUpDownX.Size = new System.Drawing.Size(43, 21);
            this.numericUpDownX.TabIndex = 1;
            this.numericUpDownX.ValueChanged += new System.EventHandler(this.numericUpDownX_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "X：";
            // 
            // lblTeach
            // 
            this.lblTeach.AutoSize = true;
            this.lblTeach.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTeach.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTeach.ForeColor = System.Drawing.Color.Blue;
            this.lblTeach.Location = new System.Drawing.Point(591, 428);
            this.lblTeach.Name = "lblTeach";
            this.lblTeach.Size = new System.Drawing.Size(77, 12);
            this.lblTeach.TabIndex = 10;
            this.lblTeach.Text = "悬浮组件教程";
            this.lblTeach.Click += new System.EventHandler(this.lblTeach_Click);
            // 
            // panelShow
            // 
            this.panelShow.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.panelShow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelShow.ErrorImage = null;
            this.panelShow.Location = new System.Drawing.Point(187, 12);
            this.panelShow.Name = "panelShow";
            this.panelShow.Size = new System.Drawing.Size(720, 405);
            this.panelShow.TabIndex = 0;
            this.panelShow.TabStop = false;
            this.panelShow.Paint += new System.Windows.Forms.PaintEventHandler(this.panelShow_Paint);
            // 
            // panelEvent
            // 
            this.panelEvent.AutoScroll = true;
            this.panelEvent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEvent.Location = new System.Drawing.Point(13, 12);
            this.panelEvent.Name = "panelEvent";
            this.panelEvent.Size = new System.Drawing.Size(168, 343);
            this.panelEvent.TabIndex = 8;
            // 
            // FBEditForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(915, 457);
            this.Controls.Add(this.lblTeach);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panelEvent);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.panelShow);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FBEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "悬浮组件设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelShow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public Button btnApply;
        private Button btnCancel;
        private Button btnOk;
        private Button btnAdd;
        private Button btnRemove;
        /// <summary>
        /// List panel hosting the rows; it raises AddControl and DeleteControl, which the
        /// constructor wires to the add and remove handlers.
        /// </summary>
        public FBControlList panelEvent;
        private GroupBox groupBox1;
        public NumericUpDown numericUpDownY;
        private Label label2;
        public NumericUpDown numericUpDownX;
        private Label label1;
        private Label lblTeach;
        /// <summary>
        /// Preview surface whose background image shows through the transparent parts of bitmap.
        /// </summary>
        public PictureBox panelShow;

        /// <summary>
        /// Screen-sized composition target, cleared and redrawn by updateBitmap and scaled by
        /// panelShow_Paint.
        /// </summary>
        private Bitmap bitmap;
        private IContainer components = null;


    }


    class FBEditForm_F
    {
    }
}
