/*
 * Drives a picture-move command dialog by copying or creating an 11-slot parameter array on
 * main_event and pushing it into the dialog controls. It then builds layered ViewportBitmaps: a
 * tint over the screen area, a dark frame around it, the picture or a numbered text image, and an
 * anchor marker. getBitmap composites these layers into a fixed canvas and drawAll scales that
 * canvas into picPre. Mouse and control handlers move or rescale imageView and write the position
 * back into z_x/z_y, and makeEvent reads the controls back into the parameters. isInit and
 * isChangeXY stop handlers from repositioning while code sets values, and isCanRefresh limits
 * repaints to one per 100 ms.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DataStructure;
using MelvoBex.Root;

namespace MelvoBex.Dialog_F._4
{
    public class E_PictureMove_F
    {
		private MelvoBex.Dialog._4.P_PictureMove main;
		private ViewportBitmap imageView;
		private ViewportBitmap strView;
		private ViewportBitmap anchor;
		private ViewportBitmap bgView;
		private ViewportBitmap otherView;
		/// <summary>
		/// Scale from canvas pixels to picPre pixels, recomputed in init as picPre height over
		/// canvas height.
		/// </summary>
		private float zoom = 0.5f;
		public bool isInit = false;
		private Image currentImage;
		/// <summary>
		/// Off-screen canvas that getBitmap clears and redraws on every paint; its orientation
		/// follows the project screen.
		/// </summary>
		private Bitmap bitmap;
		/// <summary>
		/// Offsets of the scaled canvas inside picPre, set by drawAll and passed to setXY and mouse
		/// calls to map control coordinates back to the canvas.
		/// </summary>
		int d_x = 0, d_y = 0;

		/// <summary>
		/// Snapshot taken by getBeforeXYWH: before_y stores imageView.x and before_x stores
		/// imageView.y, and setPicZoom reads them in that same crossed order.
		/// </summary>
		private int before_x = 0;
		private int before_y = 0;
		private int before_width = 0;
		private int before_height = 0;

		/// <summary>
		/// Set while code writes z_x/z_y itself, so that setPicPos returns early instead of
		/// repositioning imageView.
		/// </summary>
		private bool isChangeXY = false;
		/// <summary>
		/// Anchor offset from imageView's top-left, captured during an anchor drag and used by the
		/// custom anchor mode.
		/// </summary>
		private int beforeX = 0;
		private int beforeY = 0;

		/// <summary>
		/// True when adding a new command; picChange then loads the selected list item's stored
		/// preset parameters.
		/// </summary>
		private bool isAdd = false;
		public bool canFresh = true;
		public bool moveIng = false;

		/// <summary>
		/// Time of the last allowed repaint; it starts at DateTime.MinValue, so the first check
		/// passes.
		/// </summary>
		DateTime before_dt;

		public E_PictureMove_F(MelvoBex.Dialog._4.P_PictureMove move)
        {
            this.main = move;
        }

		/// <summary>
		/// Must run before the other methods, because it sets main_event, the canvas, zoom and the
		/// views.
		/// </summary>
		public void init(EventCommand eventC, int deep, bool isadd)
		{
			// isInit makes setPicPos, setPicZoom and picChange return early while the controls are
			// filled below.
			isInit = true;
			isAdd = isadd;
			main.Text = "移动图片" + (isAdd ? "" : " - 编辑");
			main.hash.Add(100, "自定义移动编号");
			// An entry was just added, so Count is at least one here and the list is built through
			// EventClass.getShowHash.
			if (main.hash.Count <= 0) main.dataList1.InitList(main.hash);
			else main.dataList1.InitList(EventClass.getShowHash(main.hash));
			if (eventC != null && eventC.Code == EventCommand.EventID.MovePicture)
			{
				main.main_event = eventC;
				// The parameter array is replaced by a copy, but main_event is still the same
				// object as eventC.
				string[] array = new string[eventC.Parameter.Length];
				System.Array.Copy(eventC.Parameter, array, eventC.Parameter.Length);
				main.main_event.Parameter = array;
			}
			else
			{
				// Defaults by slot: 0 id ('-1' selects the first list item), 2 '0' for fixed
				// coordinates, 3–4 x and y, 5–6 zoom at 100%, 7 opacity 255, 8 mirror off, 9 time
				// 20, 10 summary text.
				main.main_event = new EventCommand(EventCommand.EventID.MovePicture, deep, new string[] { "-1", "0", "0", "0", "0", "100", "100", "255", "0", "20", "" }, 0, 0);
			}
			// The canvas is 1280x720 when the project screen is wider than tall, otherwise
			// 720x1280.
			if (TempVar.Pdata.Screen_hash.Width > TempVar.Pdata.Screen_hash.Height)
			{
				bitmap = new Bitmap(1280, 720);
			}
			else
			{
				bitmap = new Bitmap(720, 1280);
			}
			// For example, a picPre 360 pixels high over a 720-high canvas gives a zoom of 0.5.
			zoom = (float)main.picPre.Height / (float)bitmap.Height;
			cInit();
			main.btnOk.Enabled = !main.noData;
			main.dataList1.SelectedIndex = getSelectIndex();
			imageInit();
			main.opactiy.Value = Convert.ToInt32(main.main_event.Parameter[7]);
			main.mirror.Checked = Convert.ToInt32(main.main_event.Parameter[8]) == 1;
			main.picPre.Refresh();
			getBeforeXYWH();
			isInit = false;
			// This runs after isInit is cleared, so picChange can load the selected item's preset.
			if (isAdd) picChange();
		}

		/// <summary>
		/// Mode '0' loads parameters 3 and 4 into z_x/z_y; any other mode treats them as variable
		/// indexes and shows each with a 1-based, three-digit label, so index 4 appears as 005.
		/// </summary>
		public void cInit()
		{
			int x = Convert.ToInt32(main.main_event.Parameter[3]);
			int y = Convert.ToInt32(main.main_event.Parameter[4]);
			if (main.main_event.Parameter[2] == "0")
			{
				main.z_x.Value = x;
				main.z_y.Value = y;
			}
			else
			{
				main.rdoUseVar.Checked = true;
				main.n_x.setText(string.Format("{0:D3}", x + 1) + ":" + TempVar.Pdata.GameVar.Data[x].Name, false, -1);
				main.n_x.returns = new string[2] { x.ToString(), "" };
				main.n_y.setText(string.Format("{0:D3}", y + 1) + ":" + TempVar.Pdata.GameVar.Data[y].Name, false, -1);
				main.n_y.returns = new string[2] { y.ToString(), "" };
			}
			main.zoom_x.Value = Convert.ToInt32(main.main_event.Parameter[5]);
			main.zoom_y.Value = Convert.ToInt32(main.main_event.Parameter[6]);
			// A non-numeric time falls back to 20 in both the control and the parameter.
			try
			{
				main.time.Value = Convert.ToDecimal(main.main_event.Parameter[9]);
			}
			catch
			{
				main.time.Value = 20.0M;
				main.main_event.Parameter[9] = "20";
			}
			try
			{
				// An ID of '-1' is shown as 1, and a parse failure also resets the ID to 1.
				main.pic_ID.Value = Convert.ToDecimal(main.main_event.Parameter[0] == "-1" ? "1" : main.main_event.Parameter[0]);
			}
			catch
			{
				main.pic_ID.Value = 1.0M;
				main.main_event.Parameter[0] = "1";
			}
		}

		/// <summary>
		/// Order matters: getOtherView reads bgView's position, and setAnchorPos needs both
		/// imageView and anchor.
		/// </summary>
		private void imageInit()
		{
			getBGView();
			getOtherView();
			if (imageView == null) getImage();
			anchor = new ViewportBitmap(Properties.Resources.anchor, 0, 0);
			setAnchorPos();
			main.picPre.Refresh();
		}

		/// <summary>
		/// Makes a faint tint the size of the project screen and centres it on the canvas; a
		/// 960x540 screen on the 1280x720 canvas lands at (160, 90).
		/// </summary>
		private void getBGView()
		{
			Bitmap bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			graphics.FillRectangle(new SolidBrush(Color.FromArgb(10, 255, 250, 160)), new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			graphics.Dispose();
			bgView = new ViewportBitmap(bitmap, 0, 0);
			bgView.setXY((this.bitmap.Width - bgView.width) / 2, (this.bitmap.Height - bgView.height) / 2,1f,0,0);
		}

		/// <summary>
		/// Darkens the canvas outside bgView with four rectangles: a full-width band above it, then
		/// left, right and bottom strips.
		/// </summary>
		private void getOtherView()
		{
			if (this.bitmap == null || this.bitmap.Width == 0 || this.bitmap.Height == 0) return;
			Bitmap bitmap = new Bitmap(this.bitmap.Width, this.bitmap.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			if (bgView == null) getBGView();
			Color color = Color.FromArgb(150, 10, 10, 10);
			graphics.FillRectangle(new SolidBrush(color), new Rectangle(0, 0, bitmap.Width, bgView.y));
			graphics.FillRectangle(new SolidBrush(color), new Rectangle(0, bgView.y, bgView.x, bitmap.Height - bgView.y));
			graphics.FillRectangle(new SolidBrush(color), new Rectangle(bgView.x + bgView.width, bgView.y, bitmap.Width - bgView.x - bgView.width, bitmap.Height - bgView.y));
			graphics.FillRectangle(new SolidBrush(color), new Rectangle(bgView.x, bgView.y + bgView.height, bgView.width, bitmap.Height - bgView.y - bgView.height));
			graphics.Dispose();
			otherView = new ViewportBitmap(bitmap, 0, 0);
		}

		/// <summary>
		/// Matches parameter 0 against each item's Tag text; with no match, '-1' picks index 0 and
		/// any other ID picks the last item, which other methods treat as the custom-ID entry.
		/// </summary>
		public int getSelectIndex()
		{
			for (int i = 0; i < main.dataList1.Items.Count; i++)
			{
				if (((itemEx)main.dataList1.Items[i]).Tag.ToString() == main.main_event.Parameter[0])
				{
					return i;
				}
			}
			return (main.main_event.Parameter[0] == "-1") ? 0 : main.dataList1.Items.Count - 1;
		}

		/// <summary>
		/// When the image cannot be loaded, the file's sub-name is parsed as a number, one is
		/// added, and that number is rendered as a text image at z_x/z_y; a non-numeric name leaves
		/// strView null.
		/// </summary>
		public void getImage()
		{
			int key = (int)((itemEx)main.dataList1.SelectedItem).Tag;
			string fileName = FileClass.getSubFileName(main.hash[key].ToString());
			currentImage = ImageClass.SpeedLoadImageEx(main.hash[key].ToString());
			if (bgView == null) getBGView();
			if (currentImage == null)
			{
				imageView = null;
				int index = 0;
				try
				{
					index = Convert.ToInt32(fileName) + 1;
					strView = new ViewportBitmap(ImageClass.MakeStringImage(index), 0, 0);
					if(strView != null && bgView != null) strView.setXY((int)main.z_x.Value + bgView.x, (int)main.z_y.Value + bgView.y,1f,0,0);
					if (main.panelAnchor.Enabled) main.panelAnchor.Enabled = false;
				}
				catch
				{
					strView = null;
				}
			}
			else imageView = new ViewportBitmap(new Bitmap(currentImage), (int)main.z_x.Value + bgView.x, (int)main.z_y.Value + bgView.y);
			// Displayed size is the source size times the zoom percentages; a 400x300 image at
			// 150% and 50% becomes 600x150.
			if (imageView != null && bgView != null)
			{
				imageView.width = (int)((decimal)currentImage.Width * (main.zoom_x.Value / 100));
				imageView.height = (int)((decimal)currentImage.Height * (main.zoom_y.Value / 100));
				imageView.openMove = true;
			}
		}

		/// <summary>
		/// isChecked selects fixed values; switching to variables with nothing picked defaults both
		/// pickers to variable index 0.
		/// </summary>
		public void radioChange(bool isChecked)
		{
			main.z_x.Enabled = isChecked;
			main.z_y.Enabled = isChecked;
			main.n_x.Enabled = !isChecked;
			main.n_y.Enabled = !isChecked;
			if (!isChecked)
			{
				if (main.n_x.returns == null)
				{
					main.n_x.setText(string.Format("{0:D3}", 1) + ":" + TempVar.Pdata.GameVar.Data[0].Name, false, -1);
					main.n_x.returns = new string[2] { "0", "" };
				}
				if (main.n_y.returns == null)
				{
					main.n_y.setText(string.Format("{0:D3}", 1) + ":" + TempVar.Pdata.GameVar.Data[0].Name, false, -1);
					main.n_y.returns = new string[2] { "0", "" };
				}
			}
			// Preview and anchor panel are enabled only in fixed-value mode and only for an item
			// other than the last.
			main.picPre.Enabled = (main.panelAnchor.Enabled = (main.dataList1.SelectedIndex >= main.dataList1.Items.Count - 1) ? false : isChecked);
			setPicZoom();
		}

		public void clickOk()
		{
			makeEvent();
			main.ok = true;
			main.Close();
		}

		/// <summary>
		/// The last list item takes its ID from pic_ID, and every other item takes it from its Tag.
		/// </summary>
		public void makeEvent()
		{
			int id = 0;
			if (main.dataList1.SelectedIndex < main.dataList1.Items.Count - 1)
			{
				id = (int)((itemEx)main.dataList1.SelectedItem).Tag;
			}
			else
			{
				id = (int)main.pic_ID.Value;
			}
			main.main_event.Parameter[0] = id.ToString();
			main.main_event.Parameter[1] = (main.hash[id] == null) ? "" : main.hash[id].ToString();
			main.main_event.Parameter[2] = (main.rdoUseValue.Checked ? "0" : "1");
			if (main.rdoUseValue.Checked)
			{
				main.main_event.Parameter[3] = ((int)main.z_x.Value).ToString();
				main.main_event.Parameter[4] = ((int)main.z_y.Value).ToString();
			}
			else
			{
				main.main_event.Parameter[3] = main.n_x.returns[0];
				main.main_event.Parameter[4] = main.n_y.returns[0];
			}
			main.main_event.Parameter[5] = ((int)main.zoom_x.Value).ToString();
			main.main_event.Parameter[6] = ((int)main.zoom_y.Value).ToString();
			main.main_event.Parameter[7] = ((int)main.opactiy.Value).ToString();
			main.main_event.Parameter[8] = (main.mirror.Checked ? "1" : "0");
			main.main_event.Parameter[9] = ((int)main.time.Value).ToString();
			// Builds the display summary, for example '3,name,@20,100,50,100% ,100% ,255' for id,
			// name, time, x, y, both zooms and opacity.
			main.main_event.Parameter[10] = main.main_event.Parameter[0] + "," + main.main_event.Parameter[1] + ",@" + main.main_event.Parameter[9] + "," + main.main_event.Parameter[3] + "," + main.main_event.Parameter[4] + "," + main.main_event.Parameter[5] + "% ," + main.main_event.Parameter[6] + "% ," + main.main_event.Parameter[7];
		}

		/// <summary>
		/// Bottom-aligns the picture with its centre at a quarter of the screen width; a 1280-wide
		/// screen and a 200-wide image give x = 320 − 100 = 220.
		/// </summary>
		public void getLeft()
		{
			if(imageView == null) return;
			main.rdoUseValue.Checked = true;
			main.z_x.Value = TempVar.Pdata.Screen_hash.Width / 4 - imageView.width / 2;
			main.z_y.Value = TempVar.Pdata.Screen_hash.Height - imageView.height;
			getBeforeXYWH();
		}

		/// <summary>
		/// Centres the picture horizontally and aligns it to the bottom of the screen.
		/// </summary>
		public void getCenter()
		{
			if(imageView == null) return;
			main.rdoUseValue.Checked = true;
			main.z_x.Value = (TempVar.Pdata.Screen_hash.Width - imageView.width) / 2;
			main.z_y.Value = (TempVar.Pdata.Screen_hash.Height - imageView.height);
			getBeforeXYWH();
		}

		/// <summary>
		/// Bottom-aligns the picture with its centre at three quarters of the width; 1280 and 200
		/// give x = 960 − 100 = 860.
		/// </summary>
		public void getRight()
		{
			if(imageView == null) return;
			main.rdoUseValue.Checked = true;
			main.z_x.Value = TempVar.Pdata.Screen_hash.Width / 4 * 3 - imageView.width / 2;
			main.z_y.Value = TempVar.Pdata.Screen_hash.Height - imageView.height;
			getBeforeXYWH();
		}

		/// <summary>
		/// Centre mode puts the marker's middle on the image centre, top-left mode puts it on the
		/// image corner, and custom mode keeps the beforeX/beforeY offset.
		/// </summary>
		public void setAnchorPos()
		{
			if (imageView != null && anchor != null)
			{
				if (main.rdoCenter.Checked) anchor.setXY(imageView.x + (imageView.width - anchor.width) / 2, imageView.y + (imageView.height - anchor.height) / 2, zoom, d_x, d_y);
				else if (main.rdoLeftUp.Checked) anchor.setXY(imageView.x - anchor.width / 2, imageView.y - anchor.height / 2, zoom, d_x, d_y);
				else anchor.setXY(imageView.x + beforeX, imageView.y + beforeY, zoom, d_x, d_y);
			}
			getBeforeXYWH();
		}

		/// <summary>
		/// The anchor is placed from the image's current position before the image moves to z_x/z_y
		/// plus bgView's canvas offset.
		/// </summary>
		public void setPicPos()
		{
			setAnchorPos();
			if(isInit || isChangeXY) return;
			if (imageView != null)
			{
				imageView.setXY((int)main.z_x.Value + bgView.x, (int)main.z_y.Value + bgView.y, zoom, d_x, d_y);
				getBeforeXYWH();
			}
			else if (strView != null) strView.setXY((int)main.z_x.Value + bgView.x, (int)main.z_y.Value + bgView.y, zoom, d_x, d_y);
			canFresh = isCanRefresh();
			if(canFresh) main.picPre.Refresh();
		}

		public void setPicZoom()
		{
			if (isInit || currentImage == null) return;
			isChangeXY = true;
			// The anchor centre, in canvas coordinates, is the point held fixed during the
			// rescale.
			int imageCenterX = anchor.x + anchor.width / 2;
			int imageCenterY = anchor.y + anchor.height / 2;
			imageView.width = (int)((decimal)currentImage.Width * (main.zoom_x.Value / 100));
			imageView.height = (int)((decimal)currentImage.Height * (main.zoom_y.Value / 100));
			if (main.rdoUseValue.Checked)
			{
				int chaX,chaY;
				if (main.rdoCenter.Checked)
				{
					// For example, an anchor centre x of 640 and a new width of 300 give a left
					// edge of 490.
					chaX = imageView != null ? imageCenterX - imageView.width / 2 : 0;
					chaY = imageView != null ? imageCenterY - imageView.height / 2 : 0;
					main.z_x.Value = chaX - bgView.x;
					main.z_y.Value = chaY - bgView.y;
					imageView.setXY(chaX, chaY, zoom, d_x, d_y);
				}
				else if (main.rdoCustom.Checked)
				{
					// Keeps the anchor at the same fraction of the image: old x 500, anchor x 560,
					// old width 200 and new width 400 give 560 − 400·60/200 = 440; a zero stored
					// size falls back to the source width.
					chaX = imageView != null ? imageCenterX - imageView.width * (imageCenterX - before_y) / (before_width = before_width != 0 ? before_width : currentImage.Width) : 0;
					chaY = imageView != null ? imageCenterY - imageView.height * (imageCenterY - before_x) / (before_height = before_height != 0 ? before_height : currentImage.Width) : 0;
					main.z_x.Value = chaX - bgView.x;
					main.z_y.Value = chaY - bgView.y;
					imageView.setXY(chaX, chaY, zoom, d_x, d_y);
				}
			}
			isChangeXY = false;
			canFresh = isCanRefresh();
			if (canFresh) main.picPre.Refresh();
		}

		/// <summary>
		/// Reloads the preview for the current selection; setting isInit blocks re-entry and the
		/// position and zoom handlers while the controls change.
		/// </summary>
		public void picChange()
		{
			if (isInit) return;
			isInit = true;
			if (isAdd && main.dataList1.SelectedIndex < main.dataList1.Items.Count - 1)
			{
				int key = Convert.ToInt32(((itemEx)main.dataList1.SelectedItem).Tag.ToString());
				// When adding, main_event takes a deep copy of the preset stored in that hash
				// entry's Tag.
				main.main_event.Parameter = (string[])ProjectClass.DeepCopy(((itemEx)main.hash[key]).Tag);
			}
			if (main.dataList1.SelectedIndex >= main.dataList1.Items.Count - 1)
			{
				main.pic_ID.Enabled = true;
				main.panelAnchor.Enabled = false;
				main.picPre.Enabled = false;
			}
			else
			{
				main.pic_ID.Enabled = false;
				int x = Convert.ToInt32(main.main_event.Parameter[3]);
				int y = Convert.ToInt32(main.main_event.Parameter[4]);
				if (isAdd)
				{
					if (main.main_event.Parameter[2] == "0")
					{
						main.rdoUseValue.Checked = true;
						main.z_x.Value = x;
						main.z_y.Value = y;
					}
					else
					{
						main.rdoUseVar.Checked = true;
						main.z_x.Value = main.z_y.Value = 0;
						main.n_x.setText(string.Format("{0:D3}", x + 1) + ":" + TempVar.Pdata.GameVar.Data[x].Name, false, -1);
						main.n_x.returns = new string[2] { x.ToString(), "" };
						main.n_y.setText(string.Format("{0:D3}", y + 1) + ":" + TempVar.Pdata.GameVar.Data[y].Name, false, -1);
						main.n_y.returns = new string[2] { y.ToString(), "" };
					}
				}
				else
				{
					// When editing, only fixed-value mode copies the coordinates back and
					// re-enables the preview.
					if (main.rdoUseValue.Checked)
					{
						main.z_x.Value = x;
						main.z_y.Value = y;
						main.panelAnchor.Enabled = true;
						main.picPre.Enabled = true;
					}
				}
			}
			main.zoom_x.Value = Convert.ToInt32(main.main_event.Parameter[5]);
			main.zoom_y.Value = Convert.ToInt32(main.main_event.Parameter[6]);
			getImage();
			if (isAdd)
			{
				main.opactiy.Value = Convert.ToInt32(main.main_event.Parameter[7]);
				main.mirror.Checked = main.main_event.Parameter[8] == "1";
			}
			mirror();
			// Opacity is applied only when it is below 255.
			if ((int)main.opactiy.Value < 255) changeOpacity((int)main.opactiy.Value);
			setAnchorPos();
			isInit = false;
			main.picPre.Refresh();
		}

		/// <summary>
		/// Redraws the canvas and draws it scaled and centred; for example, an 800-wide picPre with
		/// a 1280 canvas at zoom 0.5 gives d_x = (800 − 640) / 2 = 80.
		/// </summary>
		public void drawAll(Graphics g)
		{
			getBitmap();
			if (bitmap != null)
			{
				float width = (float)bitmap.Width * zoom;
				float height = (float)bitmap.Height * zoom;
				d_x = (main.picPre.Width - (int)width) / 2;
				d_y = (main.picPre.Height - (int)height) / 2;
				g.DrawImage(bitmap, d_x, d_y, width, height);
				// Tints the margin left of the canvas and the strip to its right.
				g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, d_x, main.picPre.Height));
				g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(d_x + (int)((float)bitmap.Width * zoom), d_y, d_x, main.picPre.Height - d_y));
			}
		}

		/// <summary>
		/// Returns true at most once per 100 ms and restarts the interval each time it does;
		/// callers skip Refresh when it returns false.
		/// </summary>
		private bool isCanRefresh()
        {
			DateTime now = DateTime.Now;
			TimeSpan dif = now - before_dt;
			if (dif.TotalMilliseconds < 100) return false;
			else
            {
				before_dt = now;
				return true;
			}
		}

		/// <summary>
		/// Layers are drawn in order: screen tint, picture or text image, anchor (only while the
		/// preview is enabled), dark frame, then a status message for the custom item or variable
		/// mode.
		/// </summary>
		private void getBitmap()
		{
			if (bitmap == null) return;
			Graphics graphics = Graphics.FromImage(bitmap);
			graphics.Clear(Color.Transparent);
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			if (bgView != null)
			{
				bgView.draw(graphics, 0, 0, 0, 0);
			}
			if (imageView != null)
			{
				imageView.draw(graphics, 0, 0, bgView != null ? bgView.x : 0, bgView != null ? bgView.y : 0);
			}
			else if (strView != null)
			{
				strView.draw(graphics, 0, 0, 0, 0);
			}
			if (main.picPre.Enabled && imageView != null) anchor.draw(graphics, 0, 0, imageView != null ? imageView.x :0, imageView != null ? imageView.y : 0);
			if (otherView != null) otherView.draw(graphics, 0, 0, 0, 0);
			if (main.dataList1.SelectedIndex >= main.dataList1.Items.Count - 1)
            {
				this.drawMsg(graphics, "身为自定义图片是不提供预览的");
            } else if (main.rdoUseVar.Checked)
            {
				this.drawMsg(graphics, "我的坐标被数值封印，预览状态位置保持不变");
            }
			graphics.Dispose();
		}

        /// <summary>
        /// Centres the message inside the screen area using the measured text size.
        /// </summary>
        private void drawMsg(Graphics g, string msg)
        {
			Font font = new Font("宋体", 30f);
			Size textSize = ImageClass.getTextSize(g, msg, font);
			g.DrawString(msg, font, new SolidBrush(Color.Gray), new PointF(bgView.x+(bgView.width - textSize.Width) / 2, bgView.y+(bgView.height - textSize.Height) / 2));

		}

        public void changeOpacity(int o)
		{
			if (imageView == null) return;
			imageView.Opacity = o;
			canFresh = isCanRefresh();
			if (canFresh) main.picPre.Refresh();
		}

		/// <summary>
		/// Repaints at once, without the 100 ms throttle.
		/// </summary>
		public void mirror()
		{
			if (imageView == null) return;
			imageView.Mirror = main.mirror.Checked;
			main.picPre.Refresh();
		}

		/// <summary>
		/// Hit-tests the anchor first, so it wins over the image where they overlap; only an image
		/// hit sets moveIng.
		/// </summary>
		public void mouseDown(MouseEventArgs e)
		{
			if (anchor != null) anchor.IsSelect = false;
			if (imageView != null) imageView.IsSelect = false;
			if (anchor != null && anchor.MouseClick(main.picPre, e, zoom, false, anchor.x, anchor.y, true, d_x, d_y))
			{
			}
			else if (imageView != null && imageView.MouseClick(main.picPre, e, zoom, false, imageView.x, imageView.y, true, d_x, d_y))
			{
				moveIng = true;
			}
			else main.picPre.Refresh();
		}

		/// <summary>
		/// An anchor drag switches to custom mode and records its offset from the image; an image
		/// drag copies the new position minus bgView's offset into z_x/z_y, with isChangeXY set so
		/// setPicPos leaves the image in place.
		/// </summary>
		public void mouseMove(object sender, MouseEventArgs e)
		{
			if (anchor != null)
			{
				if (anchor.MouseMoveIng(main.picPre, e, zoom, d_x, d_y))
				{
					main.rdoCustom.Checked = true;
					main.rdoCenter.Checked = false;
					main.rdoLeftUp.Checked = false;
					if (imageView == null) return;
					beforeX = anchor.x - imageView.x;
					beforeY = anchor.y - imageView.y;
					return;
				}
			}
			if (imageView != null)
			{
				if (imageView.MouseMoveIng(main.picPre, e, zoom, d_x, d_y))
				{
					isChangeXY = true;
					if (main.rdoCenter.Checked || main.rdoLeftUp.Checked)
					{
						setAnchorPos();
					}
					main.z_x.Value = imageView.x - bgView.x;
					main.z_y.Value = imageView.y - bgView.y;
					isChangeXY = false;
				}
			}
		}

		/// <summary>
		/// Ends both drags, repaints and snapshots the final bounds for the next custom-mode
		/// rescale.
		/// </summary>
		public void mouseUp()
		{
			if (anchor != null)
			{
				anchor.MouseUp(main.picPre);
			}
			if (imageView != null)
			{
				imageView.MouseUp(main.picPre);
			}
			main.picPre.Refresh();
			getBeforeXYWH();
			moveIng = false;
		}

        public void getBeforeXYWH()
        {
			if (imageView == null) return;
			before_y = imageView.x;
			before_x = imageView.y;
			before_width = imageView.width;
			before_height = imageView.height;
		}
    }
}
