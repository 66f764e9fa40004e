/*
 * Edits the elements of one floating button through two parallel views: row controls held in
 * main.FBIEList and shown in panelItemList, and data elements in data.ElementList, which a
 * screen-sized preview canvas is drawn from. Each add handler opens a per-type editor dialog
 * around a new row and data element, and keeps both only when the editor confirms. After that,
 * RefreshElements lays the rows out again and ImageInit rebuilds the vBitmap previews from
 * ElementList and redraws the canvas through updateBitmap. The mouse handlers hit-test and drag
 * those previews, writing positions back into the data elements and the X/Y spinners. btnOk_Click
 * rebuilds ElementList from the rows and copies the name, position and events back to main.Main.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using DataStructure;
using MelvoBex.Game;
using MelvoBex.Root;
using MelvoBex.Properties;

namespace MelvoBex.FloatButton
{
	public class FBItemEditForm_F
	{
		/// <summary>
		/// Set by Init, which the constructor calls, so it is already true when construction
		/// returns.
		/// </summary>
		public bool isInit = false;
		/// <summary>
		/// True only while mouseDown runs. controlList1_OnSelected returns early while it is set,
		/// so a selection made on the preview is not applied a second time from the list.
		/// </summary>
		bool isMouseMove = false;
		private FBItemEditForm main;
		/// <summary>
		/// The same FloatButtonData object as main.Main.data, captured at construction. ImageInit
		/// reads whatever ElementList this object holds at the time of the call.
		/// </summary>
		private FloatButtonData data;
		/// <summary>
		/// Preview scale plus the offsets that centre the canvas in EditControlpictureBox.
		/// ImageInit resets zoom to 1 and recomputes the offsets. The mouse handlers pass all three
		/// so that box coordinates map back to canvas coordinates.
		/// </summary>
		private float zoom = 1.0f;
		private int d_x = 0;
		private int d_y = 0;
		//图层
		private Bitmap bitmap;
		/// <summary>
		/// One preview per slot, indexed like data.ElementList and allocated with MaxItem slots by
		/// ImageInit. Null slots are skipped by drawing and by every mouse handler.
		/// </summary>
		public ViewportBitmap[] vBitmap;
		public FBItemEditForm_F(FBItemEditForm form)
		{
			this.main = form;
			this.data = main.Main.data;

			// Composite canvas the size of the project screen; updateBitmap redraws every preview
			// onto it.
			this.bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
			Init();
		}
		/// <summary>
		/// Builds one row per stored element. The stored image name becomes a full path under
		/// Graphics\Other, and display names are looked up in GameStr.Data and GameVar.Data by the
		/// element's indices, so those indices must lie within both lists.
		/// </summary>
		public void InitItemList()
		{
			for(int i=0;i<main.Main.data.ElementList.Count;i++)
			{
				FBItemElement tf = new FBItemElement(main.Main.data.ElementList[i],this.main,main.FBIEList);
				tf.Type = (int)main.Main.data.ElementList[i].Type;
				tf.Index = i;
				tf.X = main.Main.data.ElementList[i].X;
				tf.Y = main.Main.data.ElementList[i].Y;
				tf.Image = TempVar.ProjectPath + "\\Graphics\\Other\\" + main.Main.data.ElementList[i].Image;
				tf.isStrImage = main.Main.data.ElementList[i].IsStrImage;
				tf.IndexOfStr = main.Main.data.ElementList[i].IndexOfStr;
				tf.StrIndex = main.Main.data.ElementList[i].StrIndex.ToString();
				tf.StrName = TempVar.Pdata.GameStr.Data[Convert.ToInt32(tf.StrIndex)].ToString();
				tf.VarIndex = main.Main.data.ElementList[i].VarIndex.ToString();
				tf.VarName = TempVar.Pdata.GameVar.Data[Convert.ToInt32(tf.VarIndex)].ToString();
				tf.FontColor = main.Main.data.ElementList[i].FontColor;
				main.panelItemList.Controls.Add(tf);
				main.FBIEList.Add(tf);
			}
		}
		public void InitControl()
		{
			main.numericUpDownTotalX.Value = main.Main.X;
			main.numericUpDownTotalY.Value = main.Main.Y;
			main.textBox1.Text = main.Main.cName;
		}
		/// <summary>
		/// Re-adds the rows in FBIEList order, stacks them top to bottom and renumbers Index, so
		/// the numbering closes up after a removal; rows 46 pixels high land at tops 0, 46 and 92.
		/// When any row exists, the first one becomes the only selection and its ElementInfo
		/// coordinates load into the spinners.
		/// </summary>
		public void RefreshElements()
		{
			main.panelItemList.Controls.Clear();
			for(int i=0;i<main.FBIEList.Count;i++)
			{
				main.panelItemList.Controls.Add(main.FBIEList[i]);
				main.FBIEList[i].Left = 0;
				main.FBIEList[i].Width = main.panelItemList.Width;
				if(i==0)main.FBIEList[i].Top = 0;
				else main.FBIEList[i].Top = main.FBIEList[i-1].Top+main.FBIEList[i-1].Height;
				main.FBIEList[i].Index = i;
				main.FBIEList[i].Refresh();
			}
			if(main.panelItemList.Controls.Count != 0)
			{
				foreach(FBItemElement x in main.FBIEList)
				{
					x.IsSelect = false;
					x.Refresh();
				}
				main.FBIEList[0].IsSelect = true;
				main.numericUpDownX.Value = main.FBIEList[0].ElementInfo.X;
				main.numericUpDownY.Value = main.FBIEList[0].ElementInfo.Y;
				main.FBIEList[0].Refresh();
			}
			main.Refresh();
			GC.Collect();
		}
		public void Init()
		{
			isInit = true;
			ImageInit();
		}
			
		/// <summary>
		/// The row joins FBIEList, and its data element ElementList, only when the editor reports
		/// isOk. ImageInit draws the preview from ElementList.
		/// </summary>
		public void Btn_AddPic_Click(object sender, EventArgs e)
		{
			// Adding is refused once the row count reaches main.MaxItem, which is also the number
			// of preview slots.
			if(!(main.FBIEList.Count<main.MaxItem))
			{
				MessageBox.Show("最大上限只有这么多了的说，稍微删掉一点吧>_<~~");
			}
			else
			{
				// The row is built around a new data element. The editor dialog fills in the row,
				// and its confirmation decides whether both are kept.
				FloatButtonElementData fbed = new FloatButtonElementData(FloatButtonElementData.controlType.Pic);
				FBItemElement fbie = new FBItemElement(fbed, main,main.FBIEList);
				EPic ep = new EPic(fbie);
				ep.FormClosing += new FormClosingEventHandler(ElementEdit_Closing);
				ep.ShowDialog();
				if(ep.isOk)
				{
					main.FBIEList.Add(fbie);
					// The stored data keeps only the name relative to Graphics\Other, while the
					// row keeps the full path for painting.
					fbed.Image = fbie.Image.Replace(TempVar.ProjectPath + "\\Graphics\\Other\\","");
					main.Main.data.ElementList.Add(fbed);
				}
				// Both refreshes run even when the dialog was cancelled; in that case they rebuild
				// layout and preview from the unchanged lists.
				RefreshElements();
				ImageInit();
			}
		}
		public void Btn_AddStr_Click(object sender, EventArgs e)
		{
			if(!(main.FBIEList.Count<main.MaxItem))
			{
				MessageBox.Show("最大上限只有这么多了的说，稍微删掉一点吧>_<~~");
			}
			else
			{
				FloatButtonElementData fbed = new FloatButtonElementData(FloatButtonElementData.controlType.Str);
				FBItemElement fbie = new FBItemElement(fbed, main,main.FBIEList);
				EStr es = new EStr(fbie);
				es.FormClosing += new FormClosingEventHandler(ElementEdit_Closing);
				es.ShowDialog();
				if(es.isOk)
				{
					main.FBIEList.Add(fbie);
					main.Main.data.ElementList.Add(fbed);
				}
				RefreshElements();
				ImageInit();
			}
		}
		public void Btn_AddVar_Click(object sender, EventArgs e)
		{
			if(!(main.FBIEList.Count<main.MaxItem))
			{
				MessageBox.Show("最大上限只有这么多了的说，稍微删掉一点吧>_<~~");
			}
			else
			{
				FloatButtonElementData fbed = new FloatButtonElementData(FloatButtonElementData.controlType.Var);
				FBItemElement fbie = new FBItemElement(fbed, main,main.FBIEList);
				EVa ev = new EVa(fbie);
				ev.FormClosing += new FormClosingEventHandler(ElementEdit_Closing);
				ev.ShowDialog();
				if(ev.isOk)
				{
					main.FBIEList.Add(fbie);
					main.Main.data.ElementList.Add(fbed);
				}
				RefreshElements();
				ImageInit();
			}
		}
		public void Btn_AddBar_Click(object sender, EventArgs e)
		{
			if(!(main.FBIEList.Count<main.MaxItem))
			{
				MessageBox.Show("最大上限只有这么多了的说，稍微删掉一点吧>_<~~");
			}
			else
			{
				FloatButtonElementData fbed = new FloatButtonElementData(FloatButtonElementData.controlType.Bar);
				FBItemElement fbie = new FBItemElement(fbed, main,main.FBIEList);
				EBar eb = new EBar(fbie);
				eb.FormClosing += new FormClosingEventHandler(ElementEdit_Closing);
				// This handler tests the dialog result rather than isOk. It then copies every
				// field the editor set on the row into the data element, because the data element
				// is what ImageInit draws.
				if(eb.ShowDialog() == DialogResult.OK)
				{
					main.FBIEList.Add(fbie);
					fbed.Image = fbie.Image;
					fbed.FontColor = fbie.FontColor;
					fbed.StrIndex = Convert.ToInt32(fbie.StrIndex);
					fbed.VarIndex = Convert.ToInt32(fbie.VarIndex);
					fbed.X = fbie.X;
					fbed.Y = fbie.Y;
					main.Main.data.ElementList.Add(fbed);
				}
				RefreshElements();
				ImageInit();
			}
		}
		/// <summary>
		/// Removes only the first selected row, and its data element from ElementList, which the
		/// preview is drawn from; btnOk_Click rebuilds ElementList from FBIEList.
		/// </summary>
		public void btnRemove_Click(object sender, EventArgs e)
		{
			for(int i=0;i<main.FBIEList.Count;i++)
			{
				if(main.FBIEList[i].IsSelect)
				{
					// The data element is removed by reference first, while FBIEList[i] still
					// names the selected row.
					main.Main.data.ElementList.Remove(main.FBIEList[i].ElementInfo);
					main.FBIEList.Remove(main.FBIEList[i]);
					break;
				}
			}
			RefreshElements();
			ImageInit();
		}
		public void ElementEdit_Closing(object sender,FormClosingEventArgs e)
		{
			main.EditControlpictureBox.Refresh();
		}
		/// <summary>
		/// Renders text into a bitmap sized to fit it. The text is measured on a throwaway 1x1
		/// bitmap, and 5 pixels of padding are added to each dimension.
		/// </summary>
		private Bitmap StringToBitamp(string str, Color c)
		{
			Bitmap t1 = new Bitmap(1, 1);
			Size size;
			using (var g = Graphics.FromImage(t1))
			{
				size = ImageClass.getTextSize(g, str, ProjectClass.getCorrectFont(false));
			}
			t1.Dispose();
			Bitmap bitmap = new Bitmap(size.Width + 5, size.Height + 5);
			var gg = Graphics.FromImage(bitmap);
			gg.SmoothingMode = SmoothingMode.HighQuality;
			gg.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			Game_Message.drawTextFont(gg, str,
				ProjectClass.getCorrectFont(false), c, new PointF(0, 0), -1);
			gg.Dispose();
			return bitmap;
		}
		
		void controlList1_OnSelected(object sender, EventArgs e)
		{
			if (isMouseMove)
			{
				return;
			}
			// Preview slots share their indexes with list rows because both follow ElementList
			// order, so the list's SelectedIndex picks the matching preview.
			FBItemListControl itmeList = (FBItemListControl)sender;
			foreach (var bitmap in vBitmap)
			{
				if (bitmap != null)
				{
					bitmap.IsSelect = false;
					bitmap.CanMove = false;
				}
			}
			if (vBitmap[itmeList.SelectedIndex] != null)
			{
				vBitmap[itmeList.SelectedIndex].IsSelect = true;
			}
			updateBitmap();
			main.EditControlpictureBox.Refresh();
		}
		
		/// <summary>
		/// Type codes 0 to 3 follow FBItemElement.type (picture, string, variable, bar). Each row
		/// is drawn at its own X and Y onto the paint event's Graphics.
		/// </summary>
		public void EditControlPictureBox_OnPaint(object sender, PaintEventArgs e)
		{
			Image image = null;
			Graphics g = main.EditControlpictureBox.CreateGraphics();
			foreach(FBItemElement tf in main.FBIEList)
			{
				switch(tf.Type)
				{
					case 0:
						if(tf.isStrImage)
						{
							// A picture chosen by string has no fixed file, so the string_pic
							// resource is drawn in its place.
							e.Graphics.DrawImage(Resources.string_pic,new Point(tf.X,tf.Y));
						}
						else
						{
							image = ImageClass.loadImage(tf.Image);
							if(image != null)e.Graphics.DrawImage(image,new Point(tf.X,tf.Y));
						}
						break;
						
					case 1:
						
						// The label shows the one-based string number padded to three digits, then
						// the string's current value; StrIndex 0 gives [T001: followed by string
						// 0.
						e.Graphics.DrawString("[T"+string.Format("{0:D3}",Convert.ToInt32(tf.StrIndex)+1)+":"+TempVar.Pdata.GameStr.Data[Convert.ToInt32(tf.StrIndex)]+"]", 
						                      new Font(TempVar.Pdata.System.FontName, TempVar.Pdata.System.FontSize), new SolidBrush(Game_Message.StringToColor(tf.FontColor)), new Point(tf.X, tf.Y));
						break;
						
					case 2:
						e.Graphics.DrawString("[V"+string.Format("{0:D3}",Convert.ToInt32(tf.VarIndex)+1)+"]", new Font(TempVar.Pdata.System.FontName, TempVar.Pdata.System.FontSize), new SolidBrush(Game_Message.StringToColor(tf.FontColor)),new Point(tf.X, tf.Y));
						break;
						
					case 3:
						if (!string.IsNullOrEmpty(tf.Image))
						{
							// A leading backslash is stripped and saved back to the row, so the
							// folder and the name join with a single separator.
							if (tf.Image.StartsWith("\\"))
							{
								tf.Image = tf.Image.Substring(1, tf.Image.Length-1);
							}
							image = ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\Other\\" + tf.Image);
							if (image != null)
								e.Graphics.DrawImage(image, new Point(tf.X, tf.Y));
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// Applies the spinner value to every selected row and to its data element, which keeps the
		/// row's position and ElementInfo's position equal.
		/// </summary>
		public void numericUpDownY_ValueChanged(object sender, EventArgs e)
		{
			for(int i=0;i<main.FBIEList.Count;i++)
			{
				if(main.FBIEList[i].IsSelect)
				{
					main.FBIEList[i].Y = (int)main.numericUpDownY.Value;
					main.FBIEList[i].ElementInfo.Y = (int)main.numericUpDownY.Value;
					main.FBIEList[i].Refresh();
				}
			}
			main.EditControlpictureBox.Refresh();
		}
		public void numericUpDownX_ValueChanged(object sender, EventArgs e)
		{
			for(int i=0;i<main.FBIEList.Count;i++)
			{
				if(main.FBIEList[i].IsSelect)
				{
					main.FBIEList[i].X = (int)main.numericUpDownX.Value;
					main.FBIEList[i].ElementInfo.X = (int)main.numericUpDownX.Value;
					main.FBIEList[i].Refresh();
				}
			}
			main.EditControlpictureBox.Refresh();
		}
		public void btnOk_Click(object sender, EventArgs e)
		{
			// Changes are applied when there is at least one element, at least one event, or a
			// non-blank name. The form closes in either case.
			if(main.FBIEList.Count!=0 || main.temp_list.Count!=0 || main.textBox1.Text.Trim().ToString().Length!=0)
			{
				main.isOk = true;
				main.Main.cName = main.textBox1.Text.Trim();
				main.Main.X = (int)main.numericUpDownTotalX.Value;
				main.Main.Y = (int)main.numericUpDownTotalY.Value;
				// The stored event list is replaced by the form's working copy, temp_list.
				main.Main.data.EventList.Clear();
				main.Main.data.EventList.AddRange(main.temp_list);
				main.Main.data.X = main.Main.X;
				main.Main.data.Y = main.Main.Y;
				main.Main.data.Name = main.Main.cName;
				main.returnDataList = new List<FloatButtonElementData>();
				// ElementList is replaced by fresh data elements built from the rows, so its order
				// and content follow FBIEList. A blank StrIndex or VarIndex becomes 0.
				foreach(FBItemElement tf in main.FBIEList)
				{
					FloatButtonElementData fb = new FloatButtonElementData((FloatButtonElementData.controlType)tf.Type);
					fb.X = tf.X;
					fb.Y = tf.Y;
					fb.Image = tf.Image.Replace(TempVar.ProjectPath + "\\Graphics\\Other\\","");
					fb.IsStrImage = tf.isStrImage;
					fb.IndexOfStr = tf.IndexOfStr;
					fb.StrIndex = tf.StrIndex==""?0:Convert.ToInt32(tf.StrIndex);
					fb.VarIndex = tf.VarIndex==""?0:Convert.ToInt32(tf.VarIndex);
					fb.FontColor = tf.FontColor;
					main.returnDataList.Add(fb);
				}
				main.Main.data.ElementList = main.returnDataList;
				// The owning form then rebuilds its preview, refreshes its item list and panel,
				// and enables its apply button.
				main.Main.Form.ImageInt();
				main.Main.Form.RefreshItems();
				main.Main.Form.panelShow.Refresh();
				main.Main.Form.btnApply.Enabled = true;
			}
			else
			{
				MessageBox.Show("事件列表和元素列表都为空了呢QAQ\n柳丁无法应用修改了的样子","提示");
			}
			main.Close();
		}

		/// <summary>
		/// Rebuilds one preview per data element. Pictures come from the Other folder or the
		/// string_pic resource, strings and variables become text bitmaps, and bars use the image
		/// path as stored. String-image elements of the text kinds sit at x 0. Each preview is
		/// draggable only when it is not a string image.
		/// </summary>
		public void ImageInit()
		{
			vBitmap = new ViewportBitmap[main.MaxItem];
			zoom = 1f;
			for (var i = 0; i < data.ElementList.Count; ++i)
			{
				vBitmap[i] = null;
				FloatButtonElementData fbEle = data.ElementList[i];
				if (fbEle == null)
				{
					continue;
				}
				if (fbEle.Type == FloatButtonElementData.controlType.Pic)
				{
					vBitmap[i] = new ViewportBitmap(
						fbEle.IsStrImage ? Resources.string_pic : (Bitmap)ImageClass.SpeedLoadImage("Other", fbEle.Image),
						fbEle.X,
						fbEle.Y);
				}
				else if (fbEle.Type == FloatButtonElementData.controlType.Var)
				{
					// Variable numbers are one-based and zero-padded, so VarIndex 4 gives [V005].
					vBitmap[i] = new ViewportBitmap(StringToBitamp("[V" + string.Format("{0:D3}", fbEle.VarIndex + 1) + "]", Game_Message.StringToColor(Color.OrangeRed.ToString()))
					                                , fbEle.IsStrImage ? 0 : fbEle.X, fbEle.Y);
				}
				else if (fbEle.Type == FloatButtonElementData.controlType.Str)
				{
					// An out-of-range string index falls back to string 0 for the text, while the
					// label keeps the stored number. With StrIndex 12 and five strings, the label
					// shows [T013: followed by string 0.
					int index = fbEle.StrIndex < TempVar.Pdata.GameStr.Data.Count ? fbEle.StrIndex : 0;
					vBitmap[i] = new ViewportBitmap(StringToBitamp("[T" + string.Format("{0:D3}", fbEle.StrIndex + 1) + ":" + TempVar.Pdata.GameStr.Data[index] + "]", Game_Message.StringToColor(Color.OrangeRed.ToString())), 
					                                fbEle.IsStrImage?0:fbEle.X, fbEle.Y);
				}
				else if (fbEle.Type == FloatButtonElementData.controlType.Bar)
				{
					vBitmap[i] = new ViewportBitmap((Bitmap)ImageClass.SpeedLoadImage("", fbEle.Image), fbEle.X, fbEle.Y);
				}
				// Tag links the preview back to its data element, which is how
				// FBItemEditForm_F_OnMove and mouseDown find it.
				vBitmap[i].Tag = fbEle;
				vBitmap[i].openSize = false;
				vBitmap[i].openMove = !fbEle.IsStrImage;
				vBitmap[i].OnMove += new MouseEventHandler(FBItemEditForm_F_OnMove);
			}
			if (vBitmap[main.panelItemList.SelectedIndex] != null)
				vBitmap[main.panelItemList.SelectedIndex].IsSelect = true;
			updateBitmap();
			
			// Centres the canvas in the box and clamps the offset at 0 when the canvas does not
			// fit. An 800-wide box with a 640-wide canvas gives d_x 80; a 500-wide box gives 0.
			d_x = (main.EditControlpictureBox.Width - (int)(bitmap.Width * zoom)) / 2;
			d_x = (d_x < 0 ? 0 : d_x);
			d_y = (main.EditControlpictureBox.Height - (int)(bitmap.Height * zoom)) / 2;
			d_y = (d_y < 0 ? 0 : d_y);
			main.EditControlpictureBox.Refresh();
		}

		/// <summary>
		/// Drag handler. It writes the new position straight into the data element, redraws the
		/// canvas and mirrors the position in the spinners.
		/// </summary>
		void FBItemEditForm_F_OnMove(object sender, MouseEventArgs e)
		{
			FloatButtonElementData fbEle = (FloatButtonElementData)(((ViewportBitmap)sender).Tag);

			fbEle.X = e.X;
			fbEle.Y = e.Y;
			updateBitmap();
			main.numericUpDownX.Value = e.X;
			main.numericUpDownY.Value = e.Y;
			main.EditControlpictureBox.Refresh();
			main.panelItemList.UpdateFocus();
		}

		/// <summary>
		/// Clears the canvas to transparent and draws the previews in array order, so later
		/// elements cover earlier ones.
		/// </summary>
		public void updateBitmap()
		{
			using (var g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Transparent);
				for (var i = 0; i < vBitmap.Length; ++i)
				{
					if (vBitmap[i] != null)
					{
						vBitmap[i].draw(g, 0, 0, 0, 0);
					}
				}
				g.Dispose();
			}
		}
		public void mouseDown(object sender, MouseEventArgs e)
		{
			isMouseMove = true;
			foreach (var bitmap in vBitmap)
			{
				if (bitmap != null)
				{
					bitmap.IsSelect = false;
					bitmap.CanMove = false;
				}
			}
			// Hit testing runs from the last slot down, which matches the top-most preview drawn
			// by updateBitmap. Only the first hit is selected, and the list row holding its data
			// element is highlighted.
			for (var i = vBitmap.Length - 1; i >= 0; --i)
			{
 				if (vBitmap[i] == null)
				{
					continue;
				}
 				if (vBitmap[i].MouseClick((PictureBox)sender, e, zoom,false,0,0,true, d_x, d_y))
				{
 					main.panelItemList.SelectItem((FloatButtonElementData)(vBitmap[i].Tag));
					vBitmap[i].IsSelect = true;
					break;
				}
			}
			isMouseMove = false;
		}

		public void mouseMove(object sender, MouseEventArgs e)
		{
			foreach (var bitmap in vBitmap)
			{
				if (bitmap == null)
				{
					continue;
				}
				// Each non-null preview receives the move with the same zoom and offsets that
				// mouseDown used for hit testing.
				bitmap.MouseMoveIng((PictureBox)sender, e, zoom, d_x, d_y);
			}
		}

		public void mouseUp(object sender, MouseEventArgs e)
		{
			foreach (var bitmap in vBitmap)
			{
				if (bitmap == null)
				{
					continue;
				}
				bitmap.MouseUp((PictureBox)sender);
				main.EditControlpictureBox.Refresh();
			}
		}
	}
}
