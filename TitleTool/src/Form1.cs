/*
 * Runs the main editor window of a title-screen template tool, where layered images, text and
 * button graphics sit on a canvas control and are mirrored in a tree of layers. Every layer is an
 * ItemContainer held both by the canvas (its children, or members of an ImageViewGroupEx) and by a
 * tree node whose Tag points back to it. The dictionary dicItemContainer links each layer to its
 * node. Menu, tree and property-panel handlers edit the layers and then invalidate the canvas. The
 * isInit flag stops ValueChanged handlers from writing back while code fills the controls itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TitleTool.Controls;
using TitleTool.Model;

namespace TitleTool
{
	/// <summary>
	/// Window that builds the default layer set on Load, then keeps canvas selection, tree
	/// selection and the property panels in step. AddNode always inserts at index 0, so in each
	/// tree level the node added last is shown first.
	/// </summary>
	public class Form1 : Form
	{
		/// <summary>
		/// Set while code pushes values into controls (tree click, canvas drag, selection sync);
		/// every property handler that checks it returns early, so layers are not written back with
		/// the values just read from them.
		/// </summary>
		private bool isInit;

		/// <summary>
		/// Last right-click position on the canvas in project units, not screen pixels;
		/// addTextMenuItem_Click places the text box from it and tbInputText_KeyDown places the new
		/// text there.
		/// </summary>
		private int currentX;

		private int currentY;

		/// <summary>
		/// Floating view last chosen in the tree; pictureBoxEx1_SelectionChanged compares against
		/// it to skip re-selecting the same layer from the canvas side.
		/// </summary>
		private ImageViewEx beforeView;

		/// <summary>
		/// Node last clicked or matched; treeView1_Leave paints it highlighted and treeView1_Enter
		/// clears that paint, so the choice stays visible after focus leaves the tree.
		/// </summary>
		private TreeNode oldClickNode;

		private IContainer components;

		private PictureBoxEx pictureBoxEx1;

		private ContextMenuStrip picConMenu;

		private ToolStripMenuItem addBack;

		private ToolStripMenuItem addLogoMenuItem;

		private PictureBox cameoPic;

		private PictureBox sharpenPic;

		private PictureBox sunPic;

		private PictureBox negativePic;

		private Label label1;

		private Label label2;

		private GroupBox imgGroupBox;

		private RadioButton rbNegative;

		private RadioButton rbCameo;

		private RadioButton rbOriginal;

		private PictureBox originalPic;

		private RadioButton rbDarkWhite;

		private PictureBox darkWhitePic;

		private RadioButton rbSun;

		private RadioButton rbSharpen;

		private ToolStripMenuItem menuItemDelete;

		private GroupBox gpTitle;

		private Label lbFont;

		private CheckBox cbLiberalArts;

		/// <summary>
		/// One colour dialog shared by all colour pickers, so each opens on the colour last chosen
		/// in any of them.
		/// </summary>
		private ColorDialog colorDialog;

		private TextButton txtBtnFont;

		private ToolStripMenuItem addTextMenu;

		private NumericUpDown nudWidth;

		private NumericUpDown nudHeight;

		private TextBox txtInputText;

		private Label label6;

		private NumericUpDown updX;

		private NumericUpDown updY;

		private NumericUpDown nudOpacity;

		private Label label4;

		private Label label3;

		private Label label8;

		private Label label7;

		private Button btnImport;

		private Button btnExport;

		private Button btnPreView;

		private Button btnSaveImg;

		private RadioButton rbFlip;

		private PictureBox picFlip;

		private Label label5;

		private Label lbPercentY;

		private Label lbPercentX;

		private Label lbPx;

		private Label lbFontSize;

		private NumericUpDown nudFontSize;

		private Label label9;

		private Panel panelFontColor;

		private CheckBox cbStroke;

		private CheckBox cbLineGrit;

		private CheckBox cbOutLight;

		private Panel plStroke;

		private Panel plOutLight;

		private Panel plLIneGrit2;

		private Panel plLIneGrit1;

		private PictureBox picLineAr;

		/// <summary>
		/// Shared by every image and template picker; Filter, Title and Multiselect set by one
		/// caller stay in force for the next, e.g. Multiselect stays true after getAddNewImg.
		/// </summary>
		private OpenFileDialog openFileDialog1;

		private CheckBox cbShadow;

		private Panel plShadow;

		private SaveFileDialog sfd;

		private TreeView treeView1;

		private Button btnAddGroup;

		private Panel panel1;

		private Panel panel2;

		private Panel panel3;

		private ToolStripMenuItem addHalf;

		private ToolStripMenuItem addButton;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripSeparator toolStripSeparator2;

		private TextBox txtFastText;

		private Button btnTest;

		private NumericUpDown nudStorkeWidth;

		private NumericUpDown nudOutLight;

		private GroupBox gbPre;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem toolAddItem;

		private ToolStripMenuItem toolAddTextImage;

		private ToolStripSeparator toolStripSeparator5;

		private ToolStripMenuItem toolLevelUp;

		private ToolStripMenuItem toolLevelDown;

		private ToolStripSeparator toolStripSeparator4;

		private ToolStripMenuItem toolCopy;

		private ToolStripMenuItem toolPast;

		private ToolStripSeparator toolStripSeparator3;

		private ToolStripMenuItem toolDel;

		private GroupBox groupBox1;

		private Button btnTestOver;

		private Label label10;

		private Label label11;

		private Label label12;

		private NumericUpDown nudColSpan;

		private Label label13;

		private NumericUpDown nudRowSpan;

		private Label label14;

		private Panel panelLineGrit;

		private ToolTip toolTip1;

		/// <summary>
		/// Layer-to-node map filled by AddNode and read by DeleteNode; Dictionary.Add throws for a
		/// layer already present, so each layer object can be given a node only once.
		/// </summary>
		private Dictionary<ItemContainer, TreeNode> dicItemContainer = new Dictionary<ItemContainer, TreeNode>();

		/// <summary>
		/// Sample strings of 1 to 10 characters, filled by initText; each builds one hidden text
		/// group, and getInitText finds a string by its length to restore a group's text.
		/// </summary>
		private List<string> textList = new List<string>();

		/// <summary>
		/// Node of the fixed text group (Isfontlist, CanAdd false); set by initText and
		/// btnImport_Click and walked by btnTest_Click and btnTestOver_Click.
		/// </summary>
		private TreeNode fontNode = new TreeNode();
		/// <summary>
		/// The 960×540 project size must be set before setZoom so the zoom is computed for it; the
		/// default layers are built later in Form1_Load.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
			pictureBoxEx1.ProjectSize = new Size(960, 540);
			pictureBoxEx1.setZoom();
			Load += new EventHandler(Form1_Load);
		}

		/// <summary>
		/// Builds a fresh project: a placeholder background with four help lines, an empty portrait
		/// group, the fixed text group and a button group holding six button subgroups, three of
		/// them hidden. The tree mirrors them, and initText then fills the text group with its
		/// sample groups.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			if (pictureBoxEx1.Childrens == null)
			{
				pictureBoxEx1.Childrens = new List<ItemContainer>();
			}
			// The background takes the current child count as its ZIndex, 0 on an empty canvas.
			int zIndex = pictureBoxEx1.Childrens.Count;
			Bitmap bitmap = new Bitmap(pictureBoxEx1.ProjectSize.Width, pictureBoxEx1.ProjectSize.Height);
			Graphics g = Graphics.FromImage(bitmap);
			string tip = "* 这个模板制作器，是给[橙光封面模板制作小组]的成员使用的，有一定难度";
			string tip2 = "# 如果你是小组成员，请参考 @作者甲 和 @作者乙制作的使用教学，来用这个制作器";
			string tip3 = "# 如果你并不是小组成员，建议就不要使用，难度比较大";
			string tip4 = "* 从这里开始：点击鼠标右键，添加原件";
			Font font = new Font("黑体", 18f);
			SolidBrush brush = new SolidBrush(Color.FromArgb(200, 0, 0, 0));
			// Only the second line is measured; its width centres all four lines and its height
			// spaces them.
			Size size = TextRenderer.MeasureText(tip2, font, new Size(0, 0), TextFormatFlags.NoPadding);
			int dPadding = 15;
			// Lines are offset from the centred base (H − h)/2: −3h, −2h+15, −h+30 and +h+45. With
			// H 540 and a measured h of 24 the base is 258, giving Y 186, 225, 264 and 327.
			g.DrawString(tip, new Font("黑体", 18f), brush, (float)((bitmap.Width - size.Width) / 2), (float)((bitmap.Height - size.Height) / 2 - size.Height * 3));
			g.DrawString(tip2, new Font("黑体", 18f), brush, (float)((bitmap.Width - size.Width) / 2), (float)((bitmap.Height - size.Height) / 2 - size.Height * 2 + dPadding));
			g.DrawString(tip3, new Font("黑体", 18f), brush, (float)((bitmap.Width - size.Width) / 2), (float)((bitmap.Height - size.Height) / 2 - size.Height + dPadding * 2));
			g.DrawString(tip4, new Font("黑体", 18f), brush, (float)((bitmap.Width - size.Width) / 2), (float)((bitmap.Height - size.Height) / 2 - size.Height * -1 + dPadding * 3));
			g.Dispose();
			// The background layer is canvas-sized and typed BackgroundImg, which
			// addImageMenu_Click looks for and menuItemDelete_Click refuses to delete.
			ImageViewEx bitmapView = new ImageViewEx(pictureBoxEx1.ProjectSize.Width, pictureBoxEx1.ProjectSize.Height, bitmap, pictureBoxEx1)
			{
				Name = "默认背景层",
				ZIndex = zIndex,
				ItemType = ItemContainerType.BackgroundImg
			};
			// CanAdd marks a group that takes layers directly; the text and button groups below
			// have it false and hold only subgroups.
			ImageViewGroupEx halfPic = new ImageViewGroupEx
			{
				Name = "立绘组",
				Parent = pictureBoxEx1,
				Ishalflist = true,
				CanAdd = true
			};
			ImageViewGroupEx titlePic = new ImageViewGroupEx
			{
				Name = "文字组",
				Parent = pictureBoxEx1,
				Isfontlist = true,
				CanAdd = false
			};
			ImageViewGroupEx btnGroup = new ImageViewGroupEx
			{
				Name = "按钮组",
				Parent = pictureBoxEx1,
				Isbtnlist = true,
				CanAdd = false
			};
			// Each button subgroup has CanAdd true so addButton_Click can put its button images
			// into it.
			btnGroup.AddItem(new ImageViewGroupEx
			{
				Name = "开始游戏",
				Parent = pictureBoxEx1,
				Isbtnlist = true,
				CanAdd = true
			});
			btnGroup.AddItem(new ImageViewGroupEx
			{
				Name = "存取进度",
				Parent = pictureBoxEx1,
				Isbtnlist = true,
				CanAdd = true
			});
			// Hidden subgroups are skipped by btnExport_Click's check for empty buttons, since it
			// tests only visible ones.
			btnGroup.AddItem(new ImageViewGroupEx
			{
				Name = "CG鉴赏",
				Parent = pictureBoxEx1,
				Isbtnlist = true,
				CanAdd = true,
				Visible = false
			});
			btnGroup.AddItem(new ImageViewGroupEx
			{
				Name = "BGM鉴赏",
				Parent = pictureBoxEx1,
				Isbtnlist = true,
				CanAdd = true,
				Visible = false
			});
			btnGroup.AddItem(new ImageViewGroupEx
			{
				Name = "游戏设置",
				Parent = pictureBoxEx1,
				Isbtnlist = true,
				CanAdd = true,
				Visible = false
			});
			btnGroup.AddItem(new ImageViewGroupEx
			{
				Name = "离开游戏",
				Parent = pictureBoxEx1,
				Isbtnlist = true,
				CanAdd = true
			});
			pictureBoxEx1.AddChildren(bitmapView);
			pictureBoxEx1.AddChildren(halfPic);
			pictureBoxEx1.AddChildren(titlePic);
			pictureBoxEx1.AddChildren(btnGroup);
			// Each AddNode clears the tree selection, so these four land at the root, the last
			// added on top.
			TreeNode imgNode = AddNode(bitmapView);
			AddNode(halfPic);
			AddNode(titlePic);
			// Selecting the button group node makes the following AddNode calls insert under it;
			// isclearSelect false keeps it selected for every subgroup.
			AddNode(btnGroup, isSelect: true);
			btnGroup.Members.ForEach(delegate(ItemContainer ivg)
			{
				AddNode(ivg, isSelect: false, isclearSelect: false);
			});
			initText();
			// The selection is cleared first so setting the background node is a real change and
			// raises AfterSelect.
			treeView1.CollapseAll();
			treeView1.SelectedNode = null;
			treeView1.SelectedNode = imgNode;
		}

		/// <summary>
		/// Replaces the image of the background layer, or creates a canvas-sized background layer
		/// named after the file when none exists. If several layers are typed BackgroundImg, the
		/// loop leaves the last one found.
		/// </summary>
		private void addImageMenu_Click(object sender, EventArgs e)
		{
			openFileDialog1.Filter = "图像文件|*.jpg;*.gif;*.bmp;*.png";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog1.FileName;
				Image image = Image.FromFile(fileName);
				ImageViewEx bitmapView = null;
				if (pictureBoxEx1.Childrens == null)
				{
					pictureBoxEx1.Childrens = new List<ItemContainer>();
				}
				foreach (ItemContainer child in pictureBoxEx1.Childrens)
				{
					if (child.ItemType == ItemContainerType.BackgroundImg)
					{
						bitmapView = (ImageViewEx)child;
					}
				}
				if (bitmapView == null)
				{
					string name = openFileDialog1.SafeFileName;
					name = name.Substring(0, name.LastIndexOf('.'));
					bitmapView = new ImageViewEx(pictureBoxEx1.ProjectSize.Width, pictureBoxEx1.ProjectSize.Height, (Bitmap)image, pictureBoxEx1)
					{
						Name = openFileDialog1.SafeFileName,
						ItemType = ItemContainerType.BackgroundImg
					};
					pictureBoxEx1.AddChildren(bitmapView);
					AddNode(bitmapView);
				}
				else
				{
					// The new image is stretched to the project size, then the effect previews are
					// rebuilt from it.
					bitmapView.Width = pictureBoxEx1.ProjectSize.Width;
					bitmapView.Height = pictureBoxEx1.ProjectSize.Height;
					bitmapView.Image = (Bitmap)image;
					SetGroupImg(bitmapView);
					pictureBoxEx1.Invalidate();
					imgGroupBox.Invalidate();
				}
			}
		}

		/// <summary>
		/// Adds an image as a Default-typed layer, inside the selected tree group when that is an
		/// editable text group, otherwise at the canvas root.
		/// </summary>
		private void addLogoMenuItem_Click(object sender, EventArgs e)
		{
			ImageViewEx img = getAddNewImg();
			if (img == null)
			{
				return;
			}
			img.ItemType = ItemContainerType.Default;
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
				if (ivgp.Isfontlist && ivgp.CanAdd)
				{
					ivgp.AddItem(img);
					AddNode(img);
					return;
				}
			}
			// Clearing the tree selection makes AddNode put the node at the tree root, matching
			// the canvas root.
			pictureBoxEx1.AddChildren(img);
			treeView1.SelectedNode = null;
			AddNode(img);
		}

		/// <summary>
		/// Adds a HalfImg layer to the first root group flagged Ishalflist; if no such group is at
		/// the tree root the loaded image is not added anywhere.
		/// </summary>
		private void addHalf_Click(object sender, EventArgs e)
		{
			ImageViewEx img = getAddNewImg();
			if (img != null)
			{
				img.ItemType = ItemContainerType.HalfImg;
				foreach (TreeNode node in treeView1.Nodes)
				{
					if (node.Tag is ImageViewGroupEx)
					{
						ImageViewGroupEx ivgp = (ImageViewGroupEx)node.Tag;
						if (ivgp.Ishalflist)
						{
							ivgp.AddItem(img);
							// Selecting the group node first makes AddNode insert the new node
							// under it.
							treeView1.SelectedNode = node;
							AddNode(img);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one or two button images to the button subgroup selected on the canvas; a subgroup
		/// holds at most two. With an empty subgroup and two images both are added; if it already
		/// has two, the message shows and the loop stops.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e)
		{
			List<ImageViewEx> btnImgList = getBtnImg();
			if (btnImgList == null)
			{
				return;
			}
			TreeNode node = treeView1.SelectedNode;
			if (pictureBoxEx1.SelectedItem is ImageViewGroupEx)
			{
				for (int i = 0; i < btnImgList.Count; i++)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)pictureBoxEx1.SelectedItem;
					if (ivgp.Isbtnlist && ivgp.CanAdd)
					{
						if (ivgp.Members.Count >= 2)
						{
							MessageBox.Show("按钮图片最多选择两张~", "提示");
							break;
						}
						ivgp.AddItem(btnImgList[i]);
						AddNode(btnImgList[i]);
						// AddNode clears the selection, so the subgroup node is reselected to keep
						// the second image under the same node.
						treeView1.SelectedNode = node;
					}
					else
					{
						MessageBox.Show("请在右侧选择要添加图片的按钮组~", "提示");
					}
				}
			}
			else
			{
				MessageBox.Show("请在右侧选择要添加图片的按钮组~", "提示");
			}
		}

		/// <summary>
		/// Shows the image picker and wraps the chosen file in a draggable, resizable layer at 0,0
		/// at its natural size, named without the extension; only FileName, the first selected
		/// file, is used. Returns null on cancel.
		/// </summary>
		private ImageViewEx getAddNewImg()
		{
			openFileDialog1.Filter = "图像文件|*.jpg;*.bmp;*.png";
			openFileDialog1.Multiselect = true;
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog1.FileName;
				Bitmap img = (Bitmap)Image.FromFile(fileName);
				return new ImageViewEx(img.Width, img.Height, img, pictureBoxEx1, clickRelease: true)
				{
					IsDrag = true,
					IsResize = true,
					CanOutParentZoom = true,
					Name = openFileDialog1.SafeFileName.Substring(0, openFileDialog1.SafeFileName.LastIndexOf(".")),
					Left = 0,
					Top = 0
				};
			}
			return null;
		}

		/// <summary>
		/// Returns two ButtonImg layers: index 0 named with the idle prefix and index 1 with the
		/// hover prefix plus the file name. One file fills both; two files are used in dialog
		/// order; three or more show a message and give null, as does cancelling.
		/// </summary>
		private List<ImageViewEx> getBtnImg()
		{
			List<ImageViewEx> list = new List<ImageViewEx>();
			openFileDialog1.Filter = "图像文件|*.png";
			openFileDialog1.Title = "请选择两张按钮图片：";
			openFileDialog1.Multiselect = true;
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				string[] fileNames = new string[2];
				if (openFileDialog1.FileNames.Length >= 3)
				{
					MessageBox.Show("按钮图片最多选择两张~", "提示");
					return null;
				}
				if (openFileDialog1.FileNames.Length == 2)
				{
					fileNames = openFileDialog1.FileNames;
				}
				else
				{
					// With a single file the fixed two-slot array gets the same path twice, so
					// both the idle and hover layers use that image.
					fileNames[0] = (fileNames[1] = openFileDialog1.FileNames[0]);
				}
				for (int i = 0; i < fileNames.Length; i++)
				{
					string name = fileNames[i];
					Bitmap img = (Bitmap)Image.FromFile(name);
					ImageViewEx imgEx = new ImageViewEx(img.Width, img.Height, img, pictureBoxEx1, clickRelease: true)
					{
						IsDrag = true,
						IsResize = true,
						CanOutParentZoom = true,
						Name = ((i == 0) ? "默认图：" : "移动时：") + name.Substring(name.LastIndexOfAny(new[] { '\\', '/' }) + 1),
						ItemType = ItemContainerType.ButtonImg,
						Left = 0,
						Top = 0
					};
					list.Add(imgEx);
				}
				return list;
			}
			return null;
		}

		/// <summary>
		/// Shows the one-line input box at the last right-click spot scaled back to screen pixels;
		/// if either coordinate is under 50 both become 50, e.g. (30, 200) gives (50, 50).
		/// </summary>
		private void addTextMenuItem_Click(object sender, EventArgs e)
		{
			txtInputText.Visible = true;
			Point pt = new Point((int)(currentX * pictureBoxEx1.ZoomX), (int)(currentY * pictureBoxEx1.ZoomX));
			if (pt.X < 50 || pt.Y < 50)
			{
				pt = new Point(50, 50);
			}
			txtInputText.Location = pt;
			txtInputText.Focus();
		}

		/// <summary>
		/// Enter turns the input into a text layer at the last right-click spot, but only when a
		/// text group is selected on the canvas; Escape hides the box.
		/// </summary>
		private void tbInputText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				txtInputText.Visible = false;
				if (txtInputText.Text == null || txtInputText.Text == "")
				{
					return;
				}
				// Only the first character becomes a layer; each text layer holds a single
				// character.
				string strText = txtInputText.Text.Substring(0, 1);
				TextImageEx textImage = addDefaultText(strText, currentX, currentY);
				if (pictureBoxEx1.SelectedItem is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)pictureBoxEx1.SelectedItem;
					if (ivgp.Isfontlist)
					{
						if (ivgp.CanAdd)
						{
							ivgp.AddItem(textImage);
						}
						else
						{
							// The fixed text group takes only subgroups, so text typed onto it is
							// wrapped in a new editable subgroup that is added to the tree and
							// selected first, making the text node land under it.
							ImageViewGroupEx child = new ImageViewGroupEx
							{
								Name = "文字组1",
								Isfontlist = true,
								Parent = pictureBoxEx1,
								CanAdd = true
							};
							child.AddItem(textImage);
							ivgp.AddItem(child);
							AddNode(child, isSelect: true, isclearSelect: false);
						}
						AddNode(textImage, isSelect: true);
						return;
					}
					MessageBox.Show("请选择文字组添加文字", "提示");
				}
				else
				{
					MessageBox.Show("请选择文字组添加文字", "提示");
				}
			}
			else if (e.KeyCode == Keys.Escape)
			{
				txtInputText.Visible = false;
			}
		}

		/// <summary>
		/// Deletes the selected canvas layer from wherever it sits, removes its tree node and
		/// disposes it. Fixed groups and the background layer are refused with a message.
		/// </summary>
		private void menuItemDelete_Click(object sender, EventArgs e)
		{
			ItemContainer item = pictureBoxEx1.SelectedItem;
			if (item != null)
			{
				if (item is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)item;
					if (ivgp.Isfontlist && ivgp.CanAdd)
					{
						// An editable text subgroup's owner is taken from the tree, the group held
						// by its node's parent.
						ImageViewGroupEx parent = (ImageViewGroupEx)treeView1.SelectedNode.Parent.Tag;
						parent.RemoveItem(ivgp);
					}
					else
					{
						MessageBox.Show("系统默认组 不提供删除。", "提示");
						return;
					}
				}
				else if (item.ItemType == ItemContainerType.BackgroundImg)
				{
					MessageBox.Show("系统默认背景层 不提供删除。", "提示");
					return;
				}
				else if (pictureBoxEx1.Childrens.IndexOf(item) != -1)
				{
					pictureBoxEx1.RemoveChildren(item);
				}
				else
				{
					foreach (ItemContainer childi in pictureBoxEx1.Childrens)
					{
						if (!(childi is ImageViewGroupEx))
						{
							continue;
						}
						ImageViewGroupEx ivgpi = (ImageViewGroupEx)childi;
						if (ivgpi.Ishalflist)
						{
							if (ivgpi.Members.IndexOf(item) != -1)
							{
								ivgpi.RemoveItem(item);
								break;
							}
							continue;
						}
						foreach (ItemContainer childc in ivgpi.Members)
						{
							if (childc is ImageViewGroupEx)
							{
								ImageViewGroupEx ivgpc = (ImageViewGroupEx)childc;
								if (ivgpc.Members.IndexOf(item) != -1)
								{
									ivgpc.RemoveItem(item);
									break;
								}
							}
						}
					}
				}
				// The canvas selection is cleared before disposal.
				pictureBoxEx1.SelectedItem = null;
				DeleteNode(item);
				item.Dispose();
			}
		}

		/// <summary>
		/// Copies the selected text or image layer to the clipboard as a serialisable view under
		/// the custom format "ItemXK", which toolPast_Click reads; any clipboard error is ignored.
		/// </summary>
		private void toolCopy_Click(object sender, EventArgs e)
		{
			try
			{
				if (pictureBoxEx1.SelectedItem == null)
				{
					return;
				}
				// Cleared first so a failed or unsupported copy does not leave an older layer to
				// paste.
				Clipboard.Clear();
				if (pictureBoxEx1.SelectedItem is TextImageEx)
				{
					TextImageEx textImg = (TextImageEx)pictureBoxEx1.SelectedItem;
					Clipboard.SetData("ItemXK", pictureBoxEx1.getTextView(textImg));
				}
				else if (pictureBoxEx1.SelectedItem is ImageViewEx)
				{
					ImageViewEx img = (ImageViewEx)pictureBoxEx1.SelectedItem;
					Clipboard.SetData("ItemXK", pictureBoxEx1.getImageView(img));
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Rebuilds a layer from an "ItemXK" clipboard view. It goes into the selected canvas group
		/// if that group takes layers (CanAdd; the fixed text and button groups hold only groups),
		/// otherwise onto the canvas root and the tree's root. Clipboard and conversion errors are
		/// swallowed.
		/// </summary>
		private void toolPast_Click(object sender, EventArgs e)
		{
			try
			{
				object obj = Clipboard.GetData("ItemXK");
				if (obj is TextImageView)
				{
					TextImageView tiv = (TextImageView)obj;
					if (tiv != null)
					{
						TextImageEx textImg = pictureBoxEx1.getTextViewEx(tiv);
						if (pictureBoxEx1.SelectedItem is ImageViewGroupEx && ((ImageViewGroupEx)pictureBoxEx1.SelectedItem).CanAdd)
						{
							ImageViewGroupEx ivgp = (ImageViewGroupEx)pictureBoxEx1.SelectedItem;
							ivgp.AddItem(textImg);
						}
						else
						{
							treeView1.SelectedNode = null;
							pictureBoxEx1.AddChildren(textImg);
						}
						AddNode(textImg);
					}
				}
				else if (obj is ImageView)
				{
					ImageView tiv2 = (ImageView)obj;
					if (tiv2 != null)
					{
						ImageViewEx img = pictureBoxEx1.getImageViewEx(tiv2, true, false);
						if (pictureBoxEx1.SelectedItem is ImageViewGroupEx && ((ImageViewGroupEx)pictureBoxEx1.SelectedItem).CanAdd)
						{
							ImageViewGroupEx ivgp = (ImageViewGroupEx)pictureBoxEx1.SelectedItem;
							ivgp.AddItem(img);
						}
						else
						{
							treeView1.SelectedNode = null;
							pictureBoxEx1.AddChildren(img);
						}
						AddNode(img);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets up the tree menu for the selected node, or disables the whole menu when nothing
		/// with a Tag is selected. The first item is relabelled by kind, and toolAddItem_Click
		/// later dispatches on that label.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			if (treeView1.SelectedNode == null)
			{
				contextMenuStrip1.Enabled = false;
				return;
			}
			ItemContainer ic = (ItemContainer)treeView1.SelectedNode.Tag;
			if (ic == null)
			{
				contextMenuStrip1.Enabled = false;
				return;
			}
			contextMenuStrip1.Enabled = true;
			toolAddItem.Enabled = true;
			if (ic is ImageViewGroupEx)
			{
				ImageViewGroupEx group = (ImageViewGroupEx)ic;
				toolAddItem.Tag = group;
				if (group.Ishalflist)
				{
					toolAddItem.Text = "添加立绘";
				}
				else if (group.Isbtnlist)
				{
					toolAddItem.Text = "选择按钮图";
					toolAddItem.Enabled = group.CanAdd;
				}
				else if (group.Isfontlist)
				{
					toolAddItem.Text = "添加文字";
					toolAddTextImage.Visible = group.CanAdd;
				}
				// Groups cannot be moved or copied but can receive a paste.
				toolLevelUp.Enabled = (toolLevelDown.Enabled = false);
				toolCopy.Enabled = false;
				toolPast.Enabled = true;
				return;
			}
			toolAddItem.Text = "修改";
			toolAddItem.Tag = ic;
			TreeNode selected = treeView1.SelectedNode;
			// Up needs a sibling above (index 1 or more) and down one below; e.g. the first of
			// three siblings gets only "down".
			if (treeView1.SelectedNode.Parent != null)
			{
				int index = treeView1.SelectedNode.Parent.Nodes.IndexOf(selected);
				toolLevelUp.Enabled = index >= 1;
				toolLevelDown.Enabled = index < treeView1.SelectedNode.Parent.Nodes.Count - 1;
			}
			toolCopy.Enabled = true;
			toolPast.Enabled = false;
		}

		/// <summary>
		/// Runs the action chosen in contextMenuStrip1_Opening: for groups the label picks the add
		/// action; text layers start a label edit of their node; other layers get their image
		/// replaced.
		/// </summary>
		private void toolAddItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem ts = (ToolStripMenuItem)sender;
			if (ts.Tag == null)
			{
				return;
			}
			if (ts.Tag is ImageViewGroupEx)
			{
				switch (ts.Text)
				{
				case "添加立绘":
					addHalf_Click(null, null);
					break;
				case "选择按钮图":
					addButton_Click(null, null);
					break;
				case "添加文字":
					addTextMenuItem_Click(null, null);
					break;
				}
			}
			else if (ts.Tag is TextImageEx)
			{
				// The edited label becomes the text through treeView1_AfterLabelEdit.
				treeView1.SelectedNode.BeginEdit();
			}
			else
			{
				ImageViewEx img = (ImageViewEx)ts.Tag;
				editImageView(img);
			}
		}

		/// <summary>
		/// Adds a logoImg-typed image layer into the selected tree group, only when it is an
		/// editable text group.
		/// </summary>
		private void toolAddTextImage_Click(object sender, EventArgs e)
		{
			ImageViewEx img = getAddNewImg();
			if (img != null && treeView1.SelectedNode != null)
			{
				img.ItemType = ItemContainerType.logoImg;
				if (treeView1.SelectedNode.Tag is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
					if (ivgp.Isfontlist && ivgp.CanAdd)
					{
						ivgp.AddItem(img);
						AddNode(img);
					}
				}
			}
		}

		private void toolUplevel_Click(object sender, EventArgs e)
		{
			moveLevel(isUp: true);
		}

		private void toolDownLevel_Click(object sender, EventArgs e)
		{
			moveLevel(isUp: false);
		}

		/// <summary>
		/// Swaps the selected non-group layer with its sibling above or below. Both layers swap
		/// ZIndex, and each is rebuilt as a new object through a view round trip; the new object
		/// takes over the old one's slot in the group's member list and gets a new node.
		/// </summary>
		private void moveLevel(bool isUp)
		{
			TreeNode selectedNode = treeView1.SelectedNode;
			TreeNode parentNode = treeView1.SelectedNode.Parent;
			if ((!(selectedNode.Tag is ImageViewGroupEx)) && parentNode != null)
			{
				int index = parentNode.Nodes.IndexOf(selectedNode);
				ImageViewGroupEx ivgp = (ImageViewGroupEx)parentNode.Tag;
				// The neighbour is taken as it stood before any node moves: index − 1 when moving
				// up, index + 1 when down.
				int currentIndex = (isUp ? (index - 1) : (index + 1));
				TreeNode items = treeView1.SelectedNode.Parent.Nodes[currentIndex];
				int currentZindex;
				if (selectedNode.Tag is ImageViewEx)
				{
					currentZindex = 0;
					bool isText = selectedNode.Tag is TextImageEx;
					// The own ZIndex is saved before being overwritten so the neighbour can
					// receive it afterwards.
					currentZindex = ((ItemContainer)selectedNode.Tag).ZIndex;
					int listIdx;
					if (isText)
					{
						DeleteNode((TextImageEx)selectedNode.Tag);
						TextImageEx imgI = (TextImageEx)selectedNode.Tag;
						listIdx = ivgp.Members.IndexOf(imgI);
						imgI.ZIndex = ((ItemContainer)items.Tag).ZIndex;
						TextImageView tiv = pictureBoxEx1.getTextView(imgI);
						TreeNode treenode = new TreeNode();
						TextImageEx imgEx = pictureBoxEx1.getTextViewEx(tiv);
						treenode.Tag = imgEx;
						treenode.Text = tiv.Name;
						treenode.Checked = tiv.Visible;
						dicItemContainer.Add(imgEx, treenode);
						// Moving up from index 2: the own copy goes in at 2, removing the
						// neighbour at 1 shifts it to 1, and the neighbour's copy goes in at 2.
						// Moving down from 2, the neighbour's copy at 2 pushes the own copy to 3.
						// Either way the two nodes trade places.
						parentNode.Nodes.Insert(index, treenode);
						ivgp.Members[listIdx] = imgEx;
					}
					else
					{
						DeleteNode((ImageViewEx)selectedNode.Tag);
						ImageViewEx imgI = (ImageViewEx)selectedNode.Tag;
						listIdx = ivgp.Members.IndexOf(imgI);
						imgI.ZIndex = ((ItemContainer)items.Tag).ZIndex;
						ImageView iv = pictureBoxEx1.getImageView(imgI);
						TreeNode treenode = new TreeNode();
						ImageViewEx imgEx = pictureBoxEx1.getImageViewEx(iv, true, false);
						treenode.Tag = imgEx;
						treenode.Text = iv.Name;
						treenode.Checked = iv.Visible;
						dicItemContainer.Add(imgEx, treenode);
						parentNode.Nodes.Insert(index, treenode);
						ivgp.Members[listIdx] = imgEx;
					}
					// The neighbour goes through the same rebuild, taking the ZIndex saved from
					// the selected layer.
					bool itemsIstext = items.Tag is TextImageEx;
					if (itemsIstext)
					{
						DeleteNode((TextImageEx)items.Tag);
						TextImageEx imgI = (TextImageEx)items.Tag;
						listIdx = ivgp.Members.IndexOf(imgI);
						imgI.ZIndex = currentZindex;
						TextImageView tiv = pictureBoxEx1.getTextView(imgI);
						TreeNode treenode = new TreeNode();
						TextImageEx imgEx = pictureBoxEx1.getTextViewEx(tiv);
						treenode.Tag = imgEx;
						treenode.Text = tiv.Name;
						treenode.Checked = tiv.Visible;
						dicItemContainer.Add(imgEx, treenode);
						parentNode.Nodes.Insert(index, treenode);
						ivgp.Members[listIdx] = imgEx;
						pictureBoxEx1.Invalidate();
					}
					else
					{
						DeleteNode((ImageViewEx)items.Tag);
						ImageViewEx imgI = (ImageViewEx)items.Tag;
						listIdx = ivgp.Members.IndexOf(imgI);
						imgI.ZIndex = currentZindex;
						ImageView iv = pictureBoxEx1.getImageView(imgI);
						TreeNode treenode = new TreeNode();
						ImageViewEx imgEx = pictureBoxEx1.getImageViewEx(iv, true, false);
						treenode.Tag = imgEx;
						treenode.Text = iv.Name;
						treenode.Checked = iv.Visible;
						dicItemContainer.Add(imgEx, treenode);
						parentNode.Nodes.Insert(index, treenode);
						ivgp.Members[listIdx] = imgEx;
						pictureBoxEx1.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Swaps the bitmap of an existing image layer for a file the user picks, keeping its
		/// position, size and effect, then rebuilds the effect previews.
		/// </summary>
		private void editImageView(ImageViewEx imgView)
		{
			if (imgView != null)
			{
				openFileDialog1.Filter = "图像文件|*.jpg;*.gif;*.bmp;*.png";
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					string fileName = openFileDialog1.FileName;
					Image image = Image.FromFile(fileName);
					imgView.Image = (Bitmap)image;
					SetGroupImg(imgView);
					pictureBoxEx1.Invalidate();
					imgGroupBox.Invalidate();
				}
			}
		}

		/// <summary>
		/// Selects the node under the mouse and copies its checkbox into the layer's visibility, so
		/// ticking a node shows or hides the layer on the canvas.
		/// </summary>
		private void treeView1_MouseDown(object sender, MouseEventArgs e)
		{
			TreeNode selectNode = treeView1.GetNodeAt(e.X, e.Y);
			if (selectNode != null)
			{
				treeView1.SelectedNode = selectNode;
			}
			if (treeView1.SelectedNode == null)
			{
				return;
			}
			ItemContainer item = treeView1.SelectedNode.Tag as ItemContainer;
			item.Visible = treeView1.SelectedNode.Checked;
			pictureBoxEx1.Invalidate();
			pictureBoxEx1.Refresh();
		}

		/// <summary>
		/// Opens the font picker when a canvas layer is selected. The chosen family goes to the
		/// selected text layer at the size in nudFontSize, to every text layer in every editable
		/// subgroup of the root text groups, or to the members of the selected editable text group,
		/// as the dialog's apply type says.
		/// </summary>
		private void fontTxtBtn_Click(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem != null && !isInit)
			{
				FontDialogEx fd = new FontDialogEx(txtBtnFont.ValueText);
				if (fd.ShowDialog() == DialogResult.OK)
				{
					txtBtnFont.ValueText = fd.selectName;
					// aplySelect: only the selected text layer, and its size comes from the size
					// box.
					if (fd.aplyType == AplyType.aplySelect)
					{
						if (pictureBoxEx1.SelectedItem is TextImageEx)
						{
							((TextImageEx)pictureBoxEx1.SelectedItem).TextFont = new Font(fd.selectName, (int)nudFontSize.Value);
							pictureBoxEx1.Invalidate();
						}
					}
					else if (fd.aplyType == AplyType.aplyAll)
					{
						// aplyAll: walks the root text groups and their editable subgroups; each
						// text keeps its own size.
						foreach (TreeNode item in treeView1.Nodes)
						{
							if (!(item.Tag is ImageViewGroupEx))
							{
								continue;
							}
							ImageViewGroupEx bigItem = (ImageViewGroupEx)item.Tag;
							if (bigItem.Isfontlist)
							{
								foreach (TreeNode smallItem in item.Nodes)
								{
									if (!(smallItem.Tag is ImageViewGroupEx))
									{
										continue;
									}
									ImageViewGroupEx imgItem = (ImageViewGroupEx)smallItem.Tag;
									if (!imgItem.Isfontlist || !imgItem.CanAdd)
									{
										continue;
									}
									foreach (ImageViewEx img in imgItem.Members)
									{
										if (img is TextImageEx)
										{
											((TextImageEx)img).TextFont = new Font(fd.selectName, ((TextImageEx)img).TextFont.Size);
										}
									}
								}
								pictureBoxEx1.Invalidate();
							}
						}
					}
					else
					{
						// Any other apply type: only the editable text group selected in the tree,
						// each text keeping its own size.
						if (treeView1.SelectedNode == null || !(treeView1.SelectedNode.Tag is ImageViewGroupEx))
						{
							return;
						}
						ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
						if (ivgp.Isfontlist && ivgp.CanAdd)
						{
							foreach (ImageViewEx img2 in ivgp.Members)
							{
								if (img2 is TextImageEx)
								{
									((TextImageEx)img2).TextFont = new Font(fd.selectName, ((TextImageEx)img2).TextFont.Size);
								}
							}
							pictureBoxEx1.Invalidate();
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the size to the selected text layer and to each text member of the selected
		/// editable text group. The same two-target pattern, selected text plus the selected
		/// editable text group, is repeated by the colour and effect handlers below.
		/// </summary>
		private void nudFontSize_ValueChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem != null && !isInit)
			{
				TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
				if (textImg != null)
				{
					textImg.TextFont = new Font(textImg.TextFont.Name, (float)nudFontSize.Value);
					pictureBoxEx1.Invalidate();
				}
				if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
					if (ivgp.Isfontlist && ivgp.CanAdd)
					{
						foreach (ImageViewEx img in ivgp.Members)
						{
							if (img is TextImageEx)
							{
								((TextImageEx)img).TextFont = new Font(((TextImageEx)img).TextFont.Name, (float)nudFontSize.Value);
							}
						}
						pictureBoxEx1.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Left click picks the text colour; the swatch shows it even when no text is selected.
		/// </summary>
		private void panelFontColor_MouseClick(object sender, MouseEventArgs e)
		{
			if (pictureBoxEx1.SelectedItem != null && !isInit && e.Button == MouseButtons.Left && colorDialog.ShowDialog() == DialogResult.OK)
			{
				Color color = colorDialog.Color;
				TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
				panelFontColor.BackColor = color;
				if (textImg != null)
				{
					textImg.ForeBrush = color;
					pictureBoxEx1.Invalidate();
				}
				if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
					if (ivgp.Isfontlist && ivgp.CanAdd)
					{
						foreach (ImageViewEx img in ivgp.Members)
						{
							if (img is TextImageEx)
							{
								((TextImageEx)img).ForeBrush = color;
							}
						}
						pictureBoxEx1.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Sets opacity on the selected image layer; text layers are excluded.
		/// </summary>
		private void numUpOpacity_ValueChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem != null && !isInit)
			{
				ImageViewEx imgView = pictureBoxEx1.SelectedItem as ImageViewEx;
				if (imgView != null && !(imgView is TextImageEx))
				{
					imgView.Opacity = (int)nudOpacity.Value;
				}
			}
		}

		/// <summary>
		/// Loads a text layer's font, colour and effect settings into the panel. Callers keep
		/// isInit set, so the CheckedChanged and ValueChanged events raised here return without
		/// writing back.
		/// </summary>
		private void SetTextInfo(TextImageEx textImg)
		{
			txtBtnFont.ValueText = textImg.TextFont.FontFamily.Name;
			nudFontSize.Value = (int)textImg.TextFont.Size;
			panelFontColor.BackColor = textImg.ForeBrush;
			// One flag sets the checkbox and enables its colour panel and width box together.
			cbStroke.Checked = (plStroke.Enabled = (nudStorkeWidth.Enabled = textImg.IsStrokeEffect));
			plStroke.BackColor = textImg.StrokeColor;
			nudStorkeWidth.Value = textImg.StrokeWidth;
			cbOutLight.Checked = (plOutLight.Enabled = (nudOutLight.Enabled = textImg.IsOutLight));
			plOutLight.BackColor = textImg.OutLightColor;
			nudOutLight.Value = textImg.OutLightLength;
			cbLiberalArts.Checked = (picLineAr.Enabled = textImg.IsLiberalArts);
			picLineAr.Image = textImg.LiberalArtsImage;
			cbLineGrit.Checked = (plLIneGrit1.Enabled = (plLIneGrit2.Enabled = textImg.IsGradientEffect));
			plLIneGrit1.BackColor = textImg.GradientColor1;
			plLIneGrit2.BackColor = textImg.GradientColor2;
			cbShadow.Checked = (plShadow.Enabled = textImg.IsShadow);
			plShadow.BackColor = textImg.ShadowColor;
		}

		/// <summary>
		/// Turns the outer glow on or off for the selected text and the selected editable text
		/// group, and enables or disables the glow colour and size controls to match.
		/// </summary>
		private void cbOutLight_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
			if (textImg != null)
			{
				textImg.IsOutLight = cbOutLight.Checked;
				pictureBoxEx1.Invalidate();
			}
			plOutLight.Enabled = (nudOutLight.Enabled = cbOutLight.Checked);
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
				if (ivgp.Isfontlist && ivgp.CanAdd)
				{
					foreach (ImageViewEx img in ivgp.Members)
					{
						if (img is TextImageEx)
						{
							((TextImageEx)img).IsOutLight = cbOutLight.Checked;
						}
					}
					pictureBoxEx1.Invalidate();
				}
			}
		}

		/// <summary>
		/// Glow colour is picked through the shared dialog; cancel leaves everything unchanged.
		/// </summary>
		private void plOutLight_MouseDown(object sender, MouseEventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
				plOutLight.BackColor = colorDialog.Color;
				if (textImg != null)
				{
					textImg.OutLightColor = colorDialog.Color;
					pictureBoxEx1.Invalidate();
				}
				if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
					if (ivgp.Isfontlist && ivgp.CanAdd)
					{
						foreach (ImageViewEx img in ivgp.Members)
						{
							if (img is TextImageEx)
							{
								((TextImageEx)img).OutLightColor = colorDialog.Color;
							}
						}
						pictureBoxEx1.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Glow size comes from nudOutLight, whose designer minimum is 1.
		/// </summary>
		private void nudOutLight_ValueChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
			if (textImg != null)
			{
				textImg.OutLightLength = (int)nudOutLight.Value;
				pictureBoxEx1.Invalidate();
			}
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
				if (ivgp.Isfontlist && ivgp.CanAdd)
				{
					foreach (ImageViewEx img in ivgp.Members)
					{
						if (img is TextImageEx)
						{
							((TextImageEx)img).OutLightLength = (int)nudOutLight.Value;
						}
					}
					pictureBoxEx1.Invalidate();
				}
			}
		}

		/// <summary>
		/// Stroke on/off, enabling the stroke colour and width controls to match.
		/// </summary>
		private void cbStroke_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
			if (textImg != null)
			{
				textImg.IsStrokeEffect = cbStroke.Checked;
				pictureBoxEx1.Invalidate();
			}
			plStroke.Enabled = (nudStorkeWidth.Enabled = cbStroke.Checked);
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
				if (ivgp.Isfontlist && ivgp.CanAdd)
				{
					foreach (ImageViewEx img in ivgp.Members)
					{
						if (img is TextImageEx)
						{
							((TextImageEx)img).IsStrokeEffect = cbStroke.Checked;
						}
					}
					pictureBoxEx1.Invalidate();
				}
			}
		}

		/// <summary>
		/// Stroke colour for the selected text and the selected editable text group.
		/// </summary>
		private void plStroke_MouseDown(object sender, MouseEventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
				plStroke.BackColor = colorDialog.Color;
				if (textImg != null)
				{
					textImg.StrokeColor = colorDialog.Color;
					pictureBoxEx1.Invalidate();
				}
				if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
					if (ivgp.Isfontlist && ivgp.CanAdd)
					{
						foreach (ImageViewEx img in ivgp.Members)
						{
							if (img is TextImageEx)
							{
								((TextImageEx)img).StrokeColor = colorDialog.Color;
							}
						}
						pictureBoxEx1.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Stroke width from nudStorkeWidth, minimum 1.
		/// </summary>
		private void nudStorkeWidth_ValueChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
			if (textImg != null)
			{
				textImg.StrokeWidth = (int)nudStorkeWidth.Value;
				pictureBoxEx1.Invalidate();
			}
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
				if (ivgp.Isfontlist && ivgp.CanAdd)
				{
					foreach (ImageViewEx img in ivgp.Members)
					{
						if (img is TextImageEx)
						{
							((TextImageEx)img).StrokeWidth = (int)nudStorkeWidth.Value;
						}
					}
					pictureBoxEx1.Invalidate();
				}
			}
		}

		/// <summary>
		/// Image overlay on or off; the overlay picker is enabled to match.
		/// </summary>
		private void cbLiberalArts_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
			if (textImg != null)
			{
				textImg.IsLiberalArts = cbLiberalArts.Checked;
				pictureBoxEx1.Invalidate();
			}
			picLineAr.Enabled = cbLiberalArts.Checked;
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
				if (ivgp.Isfontlist && ivgp.CanAdd)
				{
					foreach (ImageViewEx img in ivgp.Members)
					{
						if (img is TextImageEx)
						{
							((TextImageEx)img).IsLiberalArts = cbLiberalArts.Checked;
						}
					}
					pictureBoxEx1.Invalidate();
				}
			}
		}

		/// <summary>
		/// Loads an overlay image and shrinks it with MakeThumbnail to the larger of the text's
		/// scaled width and height. One thumbnail is shared by all targets; it is sized from the
		/// selected text, or from the first text member of the group when no text layer is
		/// selected.
		/// </summary>
		private void picLineAr_MouseDown(object sender, MouseEventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null)
			{
				return;
			}
			openFileDialog1.Filter = "图像文件|*.jpg;*.gif;*.bmp;*.png";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog1.FileName;
				TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
				Bitmap img = (Bitmap)Image.FromFile(fileName);
				Bitmap img2 = null;
				if (textImg != null)
				{
					img2 = ImageHandle.MakeThumbnail(img, Math.Max(textImg.ImageOriginalSize.Width * pictureBoxEx1.ZoomX, textImg.ImageOriginalSize.Height * pictureBoxEx1.ZoomY));
				}
				if (textImg != null)
				{
					textImg.LiberalArtsImage = img2;
					pictureBoxEx1.Invalidate();
				}
				if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
					if (ivgp.Isfontlist && ivgp.CanAdd)
					{
						foreach (ImageViewEx img3 in ivgp.Members)
						{
							if (img3 is TextImageEx)
							{
								// Computed once, so every group member gets the thumbnail sized
								// for the first text found.
								if (img2 == null)
								{
									img2 = ImageHandle.MakeThumbnail(img, Math.Max(img3.ImageOriginalSize.Width * pictureBoxEx1.ZoomX, img3.ImageOriginalSize.Height * pictureBoxEx1.ZoomY));
								}
								((TextImageEx)img3).LiberalArtsImage = img2;
							}
						}
						pictureBoxEx1.Invalidate();
					}
				}
				picLineAr.Image = img2;
			}
		}

		/// <summary>
		/// Gradient on or off; the panel holding both gradient swatches is enabled to match.
		/// </summary>
		private void cbLineGrit_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
			if (textImg != null)
			{
				textImg.IsGradientEffect = cbLineGrit.Checked;
				pictureBoxEx1.Invalidate();
			}
			panelLineGrit.Enabled = cbLineGrit.Checked;
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
				if (ivgp.Isfontlist && ivgp.CanAdd)
				{
					foreach (ImageViewEx img in ivgp.Members)
					{
						if (img is TextImageEx)
						{
							((TextImageEx)img).IsGradientEffect = cbLineGrit.Checked;
						}
					}
					pictureBoxEx1.Invalidate();
				}
			}
		}

		/// <summary>
		/// Start colour of the gradient; the swatch updates even when no text is selected.
		/// </summary>
		private void plLIneGrit1_MouseDown(object sender, MouseEventArgs e)
		{
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
				plLIneGrit1.BackColor = colorDialog.Color;
				if (textImg != null)
				{
					textImg.GradientColor1 = plLIneGrit1.BackColor;
					pictureBoxEx1.Invalidate();
				}
				if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
					if (ivgp.Isfontlist && ivgp.CanAdd)
					{
						foreach (ImageViewEx img in ivgp.Members)
						{
							if (img is TextImageEx)
							{
								((TextImageEx)img).GradientColor1 = plLIneGrit1.BackColor;
							}
						}
						pictureBoxEx1.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// End colour of the gradient, same targets as the start colour.
		/// </summary>
		private void plLIneGrit2_MouseDown(object sender, MouseEventArgs e)
		{
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				TextImageEx textImg = pictureBoxEx1.SelectedItem as TextImageEx;
				plLIneGrit2.BackColor = colorDialog.Color;
				if (textImg != null)
				{
					textImg.GradientColor2 = plLIneGrit2.BackColor;
					pictureBoxEx1.Invalidate();
				}
				if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
					if (ivgp.Isfontlist && ivgp.CanAdd)
					{
						foreach (ImageViewEx img in ivgp.Members)
						{
							if (img is TextImageEx)
							{
								((TextImageEx)img).GradientColor2 = plLIneGrit2.BackColor;
							}
						}
						pictureBoxEx1.Invalidate();
					}
				}
			}
		}

		private void nudColor1Alpha_ValueChanged(object sender, EventArgs e)
		{
		}

		private void nudColor2Alpha_ValueChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Each effect radio sets its effect on the selected image layer. CheckedChanged fires for
		/// the button being cleared as well as the one being set, so the Checked test keeps the
		/// cleared one from overwriting the effect.
		/// </summary>
		private void rbOriginal_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
			if (img != null && rbOriginal.Checked)
			{
				img.Effect = ImageEffectEnum.None;
			}
		}

		private void rbCameo_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
			if (img != null && rbCameo.Checked)
			{
				img.Effect = ImageEffectEnum.Cameo;
			}
		}

		private void rbNegative_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
			if (img != null && rbNegative.Checked)
			{
				img.Effect = ImageEffectEnum.Negative;
			}
		}

		private void rbSharpen_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
			if (img != null && rbSharpen.Checked)
			{
				img.Effect = ImageEffectEnum.Sharpen;
			}
		}

		private void rbSun_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
			if (img != null && rbSun.Checked)
			{
				img.Effect = ImageEffectEnum.Sun;
			}
		}

		private void rbDarkWhite_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
			if (img != null && rbDarkWhite.Checked)
			{
				img.Effect = ImageEffectEnum.DarkWhite;
			}
		}

		private void rbFlip_CheckedChanged(object sender, EventArgs e)
		{
			if (pictureBoxEx1.SelectedItem == null || isInit)
			{
				return;
			}
			ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
			if (img != null && rbFlip.Checked)
			{
				img.Effect = ImageEffectEnum.Flip;
			}
		}

		/// <summary>
		/// Hides an empty input box on any canvas click. A right click stores the position divided
		/// by the zoom, e.g. X 300 at ZoomX 0.5 gives currentX 600.
		/// </summary>
		private void pictureBoxEx1_MouseDown(object sender, MouseEventArgs e)
		{
			if (txtInputText.Visible && txtInputText.Text.Trim() == "")
			{
				txtInputText.Visible = false;
			}
			if (e.Button == MouseButtons.Right)
			{
				currentX = (int)(e.X / pictureBoxEx1.ZoomX);
				currentY = (int)(e.Y / pictureBoxEx1.ZoomY);
			}
		}

		/// <summary>
		/// While an image layer is being dragged, copies its position into the X/Y boxes, and its
		/// glow and stroke for text, or size and scale percentages for images. isInit holds for the
		/// whole update so the boxes' handlers do not move the layer again.
		/// </summary>
		private void pictureBoxEx1_MouseMove(object sender, MouseEventArgs e)
		{
			ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
			isInit = true;
			if (img != null && img.IsDown)
			{
				updX.Value = img.Left;
				updY.Value = img.Top;
				if (img is TextImageEx)
				{
					TextImageEx textImg = (TextImageEx)img;
					nudOutLight.Value = textImg.OutLightLength;
					nudStorkeWidth.Value = textImg.StrokeWidth;
				}
				else
				{
					nudWidth.Value = img.Width;
					nudHeight.Value = img.Height;
					lbPercentX.Text = img.PercentX + "%";
					lbPercentY.Text = img.PercentY + "%";
				}
			}
			isInit = false;
		}

		/// <summary>
		/// Moves the tree selection to the layer picked on the canvas, unless it is the floating
		/// view already taken from the tree.
		/// </summary>
		private void pictureBoxEx1_SelectionChanged(object sender, PictureBoxEx.SelectionChangedEventArgs e)
		{
			if (isInit)
			{
				return;
			}
			isInit = true;
			if (e.SelectedItem == null)
			{
				return;
			}
			ImageViewEx item = e.SelectedItem as ImageViewEx;
			if (item == beforeView)
			{
				return;
			}
			isInit = true;
			setTreeSelectNote(item, treeView1.Nodes);
			isInit = false;
		}

		/// <summary>
		/// Scales the layer image to fit 54×31, keeping proportions, renders one preview per
		/// effect, then checks the radio of the current effect. A 960×540 image gives factors
		/// 0.05625 and 0.0574; width limits, so the preview is 54×30.
		/// </summary>
		private void SetGroupImg(ImageViewEx view)
		{
			int width = 54;
			int height = 31;
			float swidth = (float)width / (float)view.Image.Width;
			float sheight = (float)height / (float)view.Image.Height;
			// The smaller factor is the limiting side; only the other side is recomputed from it.
			if (swidth < sheight)
			{
				height = (int)(view.Image.Height * swidth);
			}
			else
			{
				width = (int)(view.Image.Width * sheight);
			}
			Bitmap bitmap = (Bitmap)ImageHandle.MakeSmallImage(view.Image, height, width);
			originalPic.Image = bitmap;
			cameoPic.Image = ImageColorHandle.SetCameo(bitmap, 255);
			negativePic.Image = ImageColorHandle.SetNegative(bitmap, 255);
			sharpenPic.Image = ImageColorHandle.SetSharpen(bitmap, 255);
			sunPic.Image = ImageColorHandle.SetSun(bitmap, 255);
			darkWhitePic.Image = ImageColorHandle.SetDarkWhite(bitmap, 255);
			picFlip.Image = ImageColorHandle.SetFlip(bitmap, 255);
			switch (view.Effect)
			{
			case ImageEffectEnum.None:
				rbOriginal.Checked = true;
				break;
			case ImageEffectEnum.Cameo:
				rbCameo.Checked = true;
				break;
			case ImageEffectEnum.Negative:
				rbNegative.Checked = true;
				break;
			case ImageEffectEnum.Sharpen:
				rbSharpen.Checked = true;
				break;
			case ImageEffectEnum.Sun:
				rbSun.Checked = true;
				break;
			case ImageEffectEnum.DarkWhite:
				rbDarkWhite.Checked = true;
				break;
			case ImageEffectEnum.Flip:
				rbFlip.Checked = true;
				break;
			}
		}

		/// <summary>
		/// Depth-first search for the node whose Tag is the given view. On a match it resets the
		/// previous highlight, selects the node and runs treeView1_NodeMouseClick to load the
		/// panels. break ends only the current level's loop; enclosing levels keep scanning.
		/// </summary>
		private void setTreeSelectNote(ImageViewEx view, TreeNodeCollection nodes)
		{
			if (nodes == null)
			{
				return;
			}
			foreach (TreeNode node in nodes)
			{
				if (node.Tag is ImageViewGroupEx)
				{
					setTreeSelectNote(view, node.Nodes);
					continue;
				}
				ImageViewEx img = (ImageViewEx)node.Tag;
				if (img == view)
				{
					setNodtColor(treeView1.SelectedNode, Color.Transparent, Color.Black);
					treeView1.SelectedNode = node;
					treeView1_NodeMouseClick(null, null);
					oldClickNode = node;
					treeView1.Focus();
					treeView1.Refresh();
					break;
				}
			}
		}

		/// <summary>
		/// Passes every message to the base window procedure unchanged.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
		}

		/// <summary>
		/// Saves the flattened canvas to the chosen file.
		/// </summary>
		private void btnSaveImg_Click(object sender, EventArgs e)
		{
			if (pictureBoxEx1.Childrens == null || pictureBoxEx1.Childrens.Count < 0)
			{
				return;
			}
			sfd.Filter = "图像文件|*.jpg;*.gif;*.bmp;*.png";
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				string fileName = sfd.FileName;
				// Image.Save(string) takes the encoder from the image itself, not from the
				// extension typed in the dialog.
				pictureBoxEx1.GetCombineImage().Save(fileName);
			}
		}

		/// <summary>
		/// Resets the project size to 960×540 and shows the flattened canvas in a modal preview
		/// window.
		/// </summary>
		private void btnPreView_Click(object sender, EventArgs e)
		{
			if (pictureBoxEx1.Childrens != null && pictureBoxEx1.Childrens.Count >= 0)
			{
				pictureBoxEx1.ProjectSize = new Size(960, 540);
				new PriviewWindow(960, 540, pictureBoxEx1.GetCombineImage()).ShowDialog();
			}
		}

		/// <summary>
		/// Loads a template and rebuilds the tree. AddNode puts new root nodes on top, so the order
		/// here gives: non-floating layers at the bottom, then the portrait, text and button
		/// groups, then floating layers on top. The group loops walk copies of the member lists:
		/// under Mono, AddNode ending the previous label edit pumps messages, and the canvas
		/// repaint sorts those lists.
		/// </summary>
		private void btnImport_Click(object sender, EventArgs e)
		{
			openFileDialog1.Filter = "橙光封面模板|*.ovg";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// On failure nothing below runs and the current tree is kept.
				if (!pictureBoxEx1.DeserializeChildren(openFileDialog1.FileName, ImportAll: true))
				{
					MessageBox.Show("导入失败。", "提示");
					return;
				}
				// The old nodes are cleared from the tree, but their dicItemContainer entries are
				// not removed.
				treeView1.Nodes.Clear();
				treeView1.SelectedNode = null;
				pictureBoxEx1.Tdc.Imageex.ForEach(delegate(ImageViewEx ive)
				{
					if (!ive.IsFloat)
					{
						ive.Parent = pictureBoxEx1;
						AddNode(ive);
					}
				});
				// Clearing the selection before each group makes AddNode place that group at the
				// root.
				treeView1.SelectedNode = null;
				if (pictureBoxEx1.Tdc.HalfGroup != null)
				{
					pictureBoxEx1.Tdc.HalfGroup.Visible = true;
					pictureBoxEx1.Tdc.HalfGroup.Parent = pictureBoxEx1;
					AddNode(pictureBoxEx1.Tdc.HalfGroup, isSelect: true);
					pictureBoxEx1.Tdc.HalfGroup.Members.ToList().ForEach(delegate(ItemContainer ivg)
					{
						ivg.Parent = pictureBoxEx1;
						AddNode(ivg, isSelect: false, isclearSelect: false);
					});
				}
				treeView1.SelectedNode = null;
				if (pictureBoxEx1.Tdc.FontGroup != null)
				{
					pictureBoxEx1.Tdc.FontGroup.Visible = true;
					pictureBoxEx1.Tdc.FontGroup.Parent = pictureBoxEx1;
					// The node is kept so the loop can return to it after each subgroup has taken
					// its children.
					fontNode = AddNode(pictureBoxEx1.Tdc.FontGroup, isSelect: true);
					foreach (ItemContainer member in pictureBoxEx1.Tdc.FontGroup.Members.ToList())
					{
						member.Parent = pictureBoxEx1;
						// Selecting the member means its children, added next, go under it; for a
						// leaf member the next AddNode still lands in the text group.
						AddNode(member, isSelect: true);
						if (member is ImageViewGroupEx)
						{
							((ImageViewGroupEx)member).Members.ToList().ForEach(delegate(ItemContainer ivg)
							{
								ivg.Parent = pictureBoxEx1;
								AddNode(ivg, isSelect: false, isclearSelect: false);
							});
							// Back on the text group so the next member becomes its child, not a
							// grandchild.
							treeView1.SelectedNode = fontNode;
						}
					}
				}
				treeView1.SelectedNode = null;
				if (pictureBoxEx1.Tdc.BtnGroup != null)
				{
					pictureBoxEx1.Tdc.BtnGroup.Visible = true;
					pictureBoxEx1.Tdc.BtnGroup.Parent = pictureBoxEx1;
					TreeNode btnNode = AddNode(pictureBoxEx1.Tdc.BtnGroup, isSelect: true);
					foreach (ItemContainer member in pictureBoxEx1.Tdc.BtnGroup.Members.ToList())
					{
						member.Parent = pictureBoxEx1;
						AddNode(member, isSelect: true);
						if (member is ImageViewGroupEx)
						{
							((ImageViewGroupEx)member).Members.ToList().ForEach(delegate(ItemContainer ivg)
							{
								ivg.Parent = pictureBoxEx1;
								AddNode(ivg, isSelect: false, isclearSelect: false);
							});
							treeView1.SelectedNode = btnNode;
						}
					}
				}
				treeView1.SelectedNode = null;
				pictureBoxEx1.Tdc.Imageex.ForEach(delegate(ImageViewEx ive)
				{
					if (ive.IsFloat)
					{
						ive.Parent = pictureBoxEx1;
						AddNode(ive);
					}
				});
				// Text layers listed on their own are added where the current selection puts them,
				// at the root once the float loop has cleared it.
				pictureBoxEx1.Tdc.Textimage.ForEach(delegate(TextImageEx ti)
				{
					AddNode(ti);
				});
			}
		}

		/// <summary>
		/// Checks the project before writing the template: each visible button subgroup must hold
		/// at least one image, and portrait layer names may contain Latin letters only if they
		/// contain "logo" in any case. The first failure shows a message and stops.
		/// </summary>
		private void btnExport_Click(object sender, EventArgs e)
		{
			foreach (ItemContainer child in pictureBoxEx1.Childrens)
			{
				if (child is ImageViewGroupEx)
				{
					ImageViewGroupEx ivgp = (ImageViewGroupEx)child;
					if (ivgp.Isbtnlist)
					{
						foreach (ItemContainer childMem in ivgp.Members)
						{
							if (childMem is ImageViewGroupEx)
							{
								ImageViewGroupEx ivgpChild = (ImageViewGroupEx)childMem;
								if (ivgpChild.Visible && ivgpChild.Members.Count == 0)
								{
									MessageBox.Show("显示的按钮组里还有未设置的按钮，请继续设置。", "提示");
									return;
								}
							}
						}
					}
					else if (ivgp.Ishalflist)
					{
						foreach (ItemContainer childMem in ivgp.Members)
						{
							if (childMem is ImageViewEx)
							{
								// E.g. "Alice" is refused, "myLogo" and a name with no Latin
								// letters pass.
								if (isExists(childMem.Name) && childMem.Name.ToLower().IndexOf("logo") == -1)
								{
									MessageBox.Show("立绘组中图层名字要求为中文名，请检查后修改。", "提示");
									return;
								}
							}
						}
					}
				}
			}
			sfd.Filter = "橙光封面模板|*.ovg";
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				if (!pictureBoxEx1.SerializableChildren(sfd.FileName))
				{
					MessageBox.Show("导出失败。", "提示");
				}
				else
				{
					MessageBox.Show("导出成功~", "提示");
				}
			}
		}

		/// <summary>
		/// True when the string has at least one ASCII letter a–z or A–Z.
		/// </summary>
		public bool isExists(string str)
		{
			return Regex.Matches(str, "[a-zA-Z]").Count > 0;
		}

		private void updX_ValueChanged(object sender, EventArgs e)
		{
			changeXY();
		}

		private void updY_ValueChanged(object sender, EventArgs e)
		{
			changeXY(isX: false);
		}

		/// <summary>
		/// Applies the X or Y box to the tree selection: a floating image moves itself, while an
		/// editable group, or a button subgroup reached from its child, moves all members by the
		/// same offset.
		/// </summary>
		private void changeXY(bool isX = true)
		{
			if (isInit || treeView1.SelectedNode == null)
			{
				return;
			}
			bool listMove = false;
			// A button subgroup counts as a list move, so its images are not moved one by one.
			if (treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgpt = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
				if (ivgpt.Isbtnlist && ivgpt.CanAdd)
				{
					listMove = true;
				}
			}
			else if (treeView1.SelectedNode.Parent != null && treeView1.SelectedNode.Parent.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgpt = (ImageViewGroupEx)treeView1.SelectedNode.Parent.Tag;
				if (ivgpt.Isbtnlist && ivgpt.CanAdd)
				{
					// Selecting a button image moves the tree selection up to its subgroup, so the
					// whole button moves together.
					treeView1.SelectedNode = treeView1.SelectedNode.Parent;
					listMove = true;
				}
			}
			// Only floating, visible image layers follow the boxes on their own.
			if (!listMove)
			{
				ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
				if (img != null && img.Visible && img.IsFloat)
				{
					if (isX)
					{
						img.Left = (int)updX.Value;
					}
					else
					{
						img.Top = (int)updY.Value;
					}
					pictureBoxEx1.Invalidate();
				}
			}
			if (treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
				if (ivgp.CanAdd && ivgp.Visible && ivgp.Members.Count > 0)
				{
					// The offset is measured from the first member, e.g. first Left 100 and X box
					// 130 give +30 to every member. Only the axis of the box that changed is
					// applied.
					int movW = (int)updX.Value - ivgp.Members[0].Left;
					int movH = (int)updY.Value - ivgp.Members[0].Top;
					foreach (ItemContainer child in ivgp.Members)
					{
						if (isX)
						{
							child.Left += movW;
						}
						else
						{
							child.Top += movH;
						}
					}
					pictureBoxEx1.Invalidate();
				}
			}
		}

		/// <summary>
		/// Horizontal spacing: member i of the selected editable text group goes to first.Left +
		/// span × i. With Left 50 and span 120, three members sit at 50, 170 and 290. Needs at
		/// least two visible members.
		/// </summary>
		private void nudSpan_ValueChanged(object sender, EventArgs e)
		{
			if (treeView1.SelectedNode == null || isInit || !(treeView1.SelectedNode.Tag is ImageViewGroupEx))
			{
				return;
			}
			ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
			int span = (int)nudColSpan.Value;
			if (ivgp.Isfontlist && ivgp.CanAdd && ivgp.Members.Count > 1 && ivgp.Visible)
			{
				int leftIndex = ivgp.Members[0].Left;
				for (int i = 1; i < ivgp.Members.Count; i++)
				{
					ivgp.Members[i].Left = leftIndex + span * i;
				}
				pictureBoxEx1.Invalidate();
			}
		}

		/// <summary>
		/// Vertical spacing, wired to nudRowSpan: member i goes to first.Top + span × i, the same
		/// way as horizontal spacing.
		/// </summary>
		private void nudColSpan_ValueChanged(object sender, EventArgs e)
		{
			if (treeView1.SelectedNode == null || isInit || !(treeView1.SelectedNode.Tag is ImageViewGroupEx))
			{
				return;
			}
			ImageViewGroupEx ivgp = (ImageViewGroupEx)treeView1.SelectedNode.Tag;
			int span = (int)nudRowSpan.Value;
			if (ivgp.Isfontlist && ivgp.CanAdd && ivgp.Members.Count > 1 && ivgp.Visible)
			{
				int topIndex = ivgp.Members[0].Top;
				for (int i = 1; i < ivgp.Members.Count; i++)
				{
					ivgp.Members[i].Top = topIndex + span * i;
				}
				pictureBoxEx1.Invalidate();
			}
		}

		/// <summary>
		/// Resizes the selected floating image layer to both size boxes; text layers are excluded.
		/// </summary>
		private void nudWH_ValueChanged(object sender, EventArgs e)
		{
			if (!isInit && pictureBoxEx1.SelectedItem != null && !(pictureBoxEx1.SelectedItem is TextImageEx))
			{
				ImageViewEx img = pictureBoxEx1.SelectedItem as ImageViewEx;
				if (img != null && img.IsFloat)
				{
					img.Width = (int)nudWidth.Value;
					img.Height = (int)nudHeight.Value;
					pictureBoxEx1.Invalidate();
				}
			}
		}

		/// <summary>
		/// Creates an empty editable group inside the selected canvas group, taking on Isfontlist
		/// from it, or at the canvas root when no group is selected.
		/// </summary>
		private void btnAddGroup_Click(object sender, EventArgs e)
		{
			ImageViewGroupEx ivgp = new ImageViewGroupEx
			{
				Name = "新建组",
				Parent = pictureBoxEx1,
				CanAdd = true
			};
			if (pictureBoxEx1.SelectedItem is ImageViewGroupEx)
			{
				ImageViewGroupEx imgG = (ImageViewGroupEx)pictureBoxEx1.SelectedItem;
				if (imgG.Isfontlist)
				{
					ivgp.Isfontlist = true;
				}
				imgG.AddItem(ivgp);
			}
			else
			{
				pictureBoxEx1.AddChildren(ivgp);
			}
			AddNode(ivgp);
		}

		/// <summary>
		/// Creates a node for the layer with its checkbox set from Visible and inserts it at index
		/// 0: under the selected group, beside the selected leaf, or at the root when nothing is
		/// selected. Its label opens for editing at once. isclearSelect clears the selection
		/// afterwards so the next call lands at the root; isSelect selects the new node.
		/// </summary>
		private TreeNode AddNode(ItemContainer item, bool isSelect = false, bool isclearSelect = true)
		{
			TreeNode selected = treeView1.SelectedNode;
			TreeNode node = new TreeNode(item.Name)
			{
				Checked = item.Visible
			};
			node.Tag = item;
			// A leaf with no parent is a root node, so its sibling goes to the root as well.
			if (selected != null)
			{
				if (selected.Tag is ImageViewGroupEx)
				{
					selected.Nodes.Insert(0, node);
					selected.Expand();
				}
				else if (selected.Parent == null)
				{
					treeView1.Nodes.Insert(0, node);
				}
				else
				{
					selected.Parent.Nodes.Insert(0, node);
					selected.Parent.Expand();
				}
			}
			else
			{
				treeView1.Nodes.Insert(0, node);
			}
			node.BeginEdit();
			if (isclearSelect)
			{
				treeView1.SelectedNode = null;
			}
			// Registered after insertion; a layer already in the map makes Add throw after the
			// node is already in the tree.
			dicItemContainer.Add(item, node);
			if (isSelect)
			{
				treeView1.SelectedNode = node;
			}
			return node;
		}

		/// <summary>
		/// Removes the layer's node, found through the map, and clears the selection; a layer with
		/// no entry makes the indexer throw KeyNotFoundException.
		/// </summary>
		private void DeleteNode(ItemContainer item)
		{
			dicItemContainer[item].Remove();
			treeView1.SelectedNode = null;
		}

		private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// The node takes the edited label only after this event; it is e.Label, null when the
			// edit is cancelled.
			if (e.Label != null)
			{
				e.Node.Text = e.Label;
			}
			// The node text becomes the layer name, and for text layers the displayed text as
			// well.
			ItemContainer item = e.Node.Tag as ItemContainer;
			TreeNode node = e.Node;
			if (item != null)
			{
				item.Name = e.Node.Text;
				if (item is TextImageEx)
				{
					((TextImageEx)item).Text = e.Node.Text;
					pictureBoxEx1.Invalidate();
					// Clearing and then resetting the selection makes the reselect a real change
					// that raises AfterSelect; AfterSelect is also called directly.
					treeView1.SelectedNode = null;
					treeView1.SelectedNode = node;
					treeView1_AfterSelect(null, null);
				}
			}
		}

		/// <summary>
		/// Copies the node text into the layer name when they differ, and into the text of text
		/// layers.
		/// </summary>
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (treeView1.SelectedNode == null)
			{
				return;
			}
			ItemContainer item = treeView1.SelectedNode.Tag as ItemContainer;
			if (item != null && item.Name != treeView1.SelectedNode.Text)
			{
				item.Name = treeView1.SelectedNode.Text;
				if (item is TextImageEx)
				{
					((TextImageEx)item).Text = treeView1.SelectedNode.Text;
					pictureBoxEx1.Invalidate();
				}
			}
		}

		/// <summary>
		/// Loads the canvas selection and panels from the tree selection, ignoring its arguments so
		/// other methods can call it with nulls. isInit is held while panels are filled so their
		/// handlers do not write back.
		/// </summary>
		private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (treeView1.SelectedNode == null)
			{
				return;
			}
			ItemContainer item = treeView1.SelectedNode.Tag as ItemContainer;
			item.Visible = treeView1.SelectedNode.Checked;
			isInit = true;
			pictureBoxEx1.SelectedItem = item;
			item.Visible = treeView1.SelectedNode.Checked;
			oldClickNode = treeView1.SelectedNode;
			btnAddGroup.Enabled = false;
			nudColSpan.Enabled = (nudRowSpan.Enabled = false);
			nudColSpan.Value = (nudRowSpan.Value = 0);
			if (item is ImageViewGroupEx)
			{
				// A group is never the canvas selection, so canvas-only handlers ignore it; the
				// panels show its first member's values.
				pictureBoxEx1.SelectedItem = null;
				ImageViewGroupEx ivgp = (ImageViewGroupEx)item;
				gpTitle.Enabled = ivgp.Isfontlist && ivgp.CanAdd;
				if (ivgp.Isfontlist && ivgp.CanAdd)
				{
					foreach (ItemContainer childImg in ivgp.Members)
					{
						ImageViewEx img = (ImageViewEx)childImg;
						img.parentVisible = ivgp.Visible;
					}
				}
				if (ivgp.CanAdd && ivgp.Visible && ivgp.Members.Count > 0)
				{
					updX.Value = ivgp.Members[0].Left;
					updY.Value = ivgp.Members[0].Top;
					if (ivgp.Isfontlist)
					{
						for (int t = 0; t < ivgp.Members.Count; t++)
						{
							if (ivgp.Members[t] is TextImageEx)
							{
								SetTextInfo((TextImageEx)ivgp.Members[t]);
								break;
							}
						}
						if (ivgp.Members.Count > 1)
						{
							nudColSpan.Enabled = (nudRowSpan.Enabled = true);
							// Spacing comes from the first two members, e.g. Lefts 50 and 170 give
							// a horizontal span of 120.
							nudColSpan.Value = ivgp.Members[1].Left - ivgp.Members[0].Left;
							nudRowSpan.Value = ivgp.Members[1].Top - ivgp.Members[0].Top;
						}
					}
				}
				nudWidth.Enabled = (nudHeight.Enabled = !ivgp.Isfontlist);
			}
			else
			{
				ImageViewEx view = (ImageViewEx)item;
				if (view.IsFloat)
				{
					// Remembered so the canvas selection that this click causes is not sent back
					// to the tree.
					beforeView = view;
				}
				if (!view.Visible)
				{
					return;
				}
				updX.Value = view.Left;
				updY.Value = view.Top;
				if (view is TextImageEx)
				{
					imgGroupBox.Enabled = false;
					gpTitle.Enabled = true;
					SetTextInfo((TextImageEx)view);
					nudWidth.Enabled = (nudHeight.Enabled = false);
					nudHeight.Value = 0m;
					nudWidth.Value = 0m;
					panelLineGrit.Enabled = true;
				}
				else
				{
					gpTitle.Enabled = false;
					imgGroupBox.Enabled = true;
					nudWidth.Enabled = (nudHeight.Enabled = true);
					nudHeight.Value = view.Width;
					nudWidth.Value = view.Height;
					// Set again because SetGroupImg below can check effect radios.
					isInit = true;
					nudOpacity.Value = view.Opacity;
					isInit = false;
				}
				if (view != null && !(view is TextImageEx))
				{
					SetGroupImg(view);
				}
			}
			isInit = false;
		}

		/// <summary>
		/// Fills the fixed text group with ten hidden editable subgroups, named by their length and
		/// holding 1 to 10 single-character text layers, centred and placed at Top 80.
		/// btnTest_Click shows the one whose length matches the typed title.
		/// </summary>
		public void initText()
		{
			textList.Clear();
			textList.Add("壹");
			textList.Add("壹贰");
			textList.Add("壹贰叁");
			textList.Add("壹贰叁肆");
			textList.Add("壹贰叁肆伍");
			textList.Add("壹贰叁肆伍陆");
			textList.Add("壹贰叁肆伍陆柒");
			textList.Add("壹贰叁肆伍陆柒捌");
			textList.Add("壹贰叁肆伍陆柒捌玖");
			textList.Add("壹贰叁肆伍陆柒捌玖拾");
			for (int i = 0; i < textList.Count; i++)
			{
				string text = textList[i];
				ImageViewGroupEx newGroup = new ImageViewGroupEx
				{
					Name = "" + text.Length,
					Isfontlist = true,
					Parent = pictureBoxEx1,
					CanAdd = true,
					Visible = false
				};
				// Width is estimated as font size × character count; e.g. size 120 and 4
				// characters give 480.
				int strWidth = (int)nudFontSize.Value * text.Length;
				// Centred in the canvas width divided by the zoom; if that is 960, 4 characters of
				// size 120 start at 240 and sit at 240, 360, 480 and 600.
				int strX = ((int)(pictureBoxEx1.Width / pictureBoxEx1.ZoomX) - strWidth) / 2;
				List<TextImageEx> imgList = new List<TextImageEx>();
				for (int j = 0; j < text.Length; j++)
				{
					string t = text.Substring(j, 1);
					TextImageEx timg = addDefaultText(t, strX + (int)nudFontSize.Value * j, 80, visible: true, pVisible: false);
					imgList.Add(timg);
				}
				foreach (TreeNode node in treeView1.Nodes)
				{
					if (!(node.Tag is ImageViewGroupEx))
					{
						continue;
					}
					ImageViewGroupEx imgGroup = (ImageViewGroupEx)node.Tag;
					// The first root group that is a text group without CanAdd is the fixed text
					// group.
					if (imgGroup.Isfontlist && !imgGroup.CanAdd)
					{
						fontNode = node;
						imgGroup.AddItem(newGroup);
						treeView1.SelectedNode = node;
						newGroup.Parent = pictureBoxEx1;
						TreeNode tn = AddNode(newGroup, isSelect: true);
						imgList.ForEach(delegate(TextImageEx ivg)
						{
							newGroup.AddItem(ivg);
							ivg.Parent = pictureBoxEx1;
							AddNode(ivg, isSelect: false, isclearSelect: false);
						});
						treeView1.SelectedNode = null;
						treeView1.SelectedNode = tn;
						break;
					}
				}
			}
		}

		/// <summary>
		/// After confirming font and size, splits the text, spaces removed, into single-character
		/// layers at X = size × i, Y 0. They go into the selected editable text group, or into a
		/// new group named by their count under the fixed text group.
		/// </summary>
		private void btnAddFont_Click(object sender, EventArgs e)
		{
			string text = txtFastText.Text.Replace(" ", "").Trim();
			if (text.Length == 0 || MessageBox.Show("将添加的字体为：" + txtBtnFont.ValueText + "\n     字体大小为：" + nudFontSize.Value, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
			{
				return;
			}
			bool isNew = true;
			ImageViewGroupEx newGroup = new ImageViewGroupEx
			{
				Name = "文字组" + text.Length,
				Isfontlist = true,
				Parent = pictureBoxEx1,
				CanAdd = true
			};
			// The group used is the canvas selection, tested only through the tree selection's
			// Tag.
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is ImageViewGroupEx)
			{
				ImageViewGroupEx imgG = (ImageViewGroupEx)pictureBoxEx1.SelectedItem;
				if (imgG.Isfontlist && imgG.CanAdd)
				{
					newGroup = imgG;
					isNew = false;
				}
			}
			List<TextImageEx> imgList = new List<TextImageEx>();
			for (int i = 0; i < text.Length; i++)
			{
				string t = text.Substring(i, 1);
				TextImageEx timg = addDefaultText(t, (int)nudFontSize.Value * i, 0);
				imgList.Add(timg);
			}
			if (isNew)
			{
				foreach (TreeNode node in treeView1.Nodes)
				{
					if (!(node.Tag is ImageViewGroupEx))
					{
						continue;
					}
					ImageViewGroupEx imgGroup = (ImageViewGroupEx)node.Tag;
					if (imgGroup.Isfontlist && !imgGroup.CanAdd)
					{
						imgGroup.AddItem(newGroup);
						treeView1.SelectedNode = node;
						newGroup.Parent = pictureBoxEx1;
						TreeNode tn = AddNode(newGroup, isSelect: true);
						imgList.ForEach(delegate(TextImageEx ivg)
						{
							newGroup.AddItem(ivg);
							ivg.Parent = pictureBoxEx1;
							AddNode(ivg, isSelect: false, isclearSelect: false);
						});
						treeView1.SelectedNode = null;
						treeView1.SelectedNode = tn;
						break;
					}
				}
			}
			else
			{
				imgList.ForEach(delegate(TextImageEx ivg)
				{
					newGroup.AddItem(ivg);
					ivg.Parent = pictureBoxEx1;
					AddNode(ivg, isSelect: false, isclearSelect: false);
				});
				treeView1.SelectedNode = null;
			}
		}

		/// <summary>
		/// Builds a single-character text layer from the current text panel: font and size, glow,
		/// stroke, overlay image and gradient. visible and pVisible let initText create layers
		/// hidden through their parent.
		/// </summary>
		private TextImageEx addDefaultText(string text, int x, int y, bool visible = true, bool pVisible = true)
		{
			TextImageEx textImg = new TextImageEx(text, pictureBoxEx1, true)
			{
				TextFont = new Font(txtBtnFont.ValueText, (int)nudFontSize.Value),
				Left = x,
				Top = y,
				IsDrag = true,
				Name = text,
				IsOutLight = cbOutLight.Checked,
				OutLightColor = plOutLight.BackColor,
				OutLightLength = (int)nudOutLight.Value,
				IsStrokeEffect = cbStroke.Checked,
				StrokeColor = plStroke.BackColor,
				StrokeWidth = (int)nudStorkeWidth.Value,
				IsLiberalArts = cbLiberalArts.Checked,
				LiberalArtsImage = picLineAr.Image,
				IsGradientEffect = cbLineGrit.Checked,
				GradientColor1 = plLIneGrit1.BackColor,
				GradientColor2 = plLIneGrit2.BackColor,
				CanOutParentZoom = true,
				ItemType = ItemContainerType.TextImg,
				Visible = visible,
				parentVisible = pVisible
			};
			return textImg;
		}

		/// <summary>
		/// Entering the title box enables the text panel.
		/// </summary>
		private void txtFastText_Enter(object sender, EventArgs e)
		{
			gpTitle.Enabled = true;
		}

		/// <summary>
		/// Enter in the title box runs the title test.
		/// </summary>
		private void txtFastText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				btnTest_Click(null, null);
			}
		}

		/// <summary>
		/// Previews a typed title: hides every text subgroup under the fixed text group, shows the
		/// editable one whose text-layer count equals the title length and writes the title into it
		/// one character per layer. The matched node, or the text group itself if none matches, is
		/// highlighted, selected and loaded into the panels.
		/// </summary>
		private void btnTest_Click(object sender, EventArgs e)
		{
			string text = txtFastText.Text.Trim();
			if (fontNode.Nodes == null)
			{
				return;
			}
			TreeNode tn = fontNode;
			foreach (TreeNode node in fontNode.Nodes)
			{
				if (!(node.Tag is ImageViewGroupEx))
				{
					continue;
				}
				ImageViewGroupEx imgGroup = (ImageViewGroupEx)node.Tag;
				if (imgGroup.Isfontlist)
				{
					imgGroup.Visible = false;
					node.Checked = false;
					if (imgGroup.Isfontlist && imgGroup.CanAdd)
					{
						foreach (ItemContainer childImg in imgGroup.Members)
						{
							ImageViewEx img = (ImageViewEx)childImg;
							img.parentVisible = imgGroup.Visible;
						}
					}
				}
				if (imgGroup.Isfontlist && imgGroup.CanAdd)
				{
					// Only an exact length match is shown; a 4-character title shows the 4-layer
					// group.
					if (getTextCount(imgGroup.Members) == text.Length)
					{
						imgGroup.Visible = true;
						node.Checked = true;
						foreach (ItemContainer child in imgGroup.Members)
						{
							ImageViewEx img = (ImageViewEx)child;
							img.parentVisible = imgGroup.Visible;
							img.Visible = true;
						}
						tn = node;
						// Nodes list members in reverse, since AddNode inserts at index 0, so
						// characters are given from the last backwards; for a 3-character title
						// the first text node gets character 2.
						int cI = text.Length - 1;
						foreach (TreeNode childNode in node.Nodes)
						{
							if (childNode.Tag is TextImageEx)
							{
								TextImageEx timg = (TextImageEx)childNode.Tag;
								timg.Text = text.Substring(cI, 1);
								cI--;
							}
						}
						continue;
					}
					imgGroup.Visible = false;
					node.Checked = false;
					foreach (ItemContainer child in imgGroup.Members)
					{
						ImageViewEx img = (ImageViewEx)child;
						img.parentVisible = imgGroup.Visible;
					}
				}
			}
			treeView1.SelectedNode = null;
			setNodtColor(oldClickNode, Color.Transparent, Color.Black);
			// The same highlight colours as treeView1_Leave, so the match stays marked after focus
			// leaves the tree.
			setNodtColor(tn, Color.FromArgb(51, 153, 255), Color.White);
			treeView1.SelectedNode = tn;
			treeView1_NodeMouseClick(null, null);
			pictureBoxEx1.Invalidate();
		}

		/// <summary>
		/// Counts the text layers in a member list, skipping images and subgroups.
		/// </summary>
		private int getTextCount(List<ItemContainer> list)
		{
			int i = 0;
			list.ForEach(delegate(ItemContainer item)
			{
				if (item is TextImageEx)
				{
					i++;
				}
			});
			return i;
		}

		/// <summary>
		/// Ends a title preview: hides every text subgroup under the fixed text group and writes
		/// back the sample string of matching length, then reloads the panels.
		/// </summary>
		private void btnTestOver_Click(object sender, EventArgs e)
		{
			if (fontNode.Nodes == null)
			{
				return;
			}
			foreach (TreeNode node in fontNode.Nodes)
			{
				if (!(node.Tag is ImageViewGroupEx))
				{
					continue;
				}
				ImageViewGroupEx ivgp = (ImageViewGroupEx)node.Tag;
				if (ivgp.Isfontlist)
				{
					int count = 0;
					ivgp.Visible = false;
					node.Checked = false;
					ivgp.Members.ForEach(delegate(ItemContainer item)
					{
						if (item is TextImageEx)
						{
							count++;
						}
					});
					string initText = getInitText(count);
					// Filled backwards for the same reason as in btnTest_Click, since tree order
					// is the reverse of member order.
					int cI = initText.Length - 1;
					foreach (TreeNode child in node.Nodes)
					{
						((ImageViewEx)child.Tag).parentVisible = false;
						if (child.Tag is TextImageEx)
						{
							TextImageEx timg = (TextImageEx)child.Tag;
							timg.Text = initText.Substring(cI, 1);
							cI--;
						}
					}
				}
			}
			treeView1_NodeMouseClick(null, null);
			pictureBoxEx1.Invalidate();
		}

		/// <summary>
		/// Returns the sample string of the given length, the last one in the list if several
		/// match, or an empty string when none does.
		/// </summary>
		private string getInitText(int count)
		{
			string curText = "";
			textList.ForEach(delegate(string str)
			{
				if (str.Length == count)
				{
					curText = str;
				}
			});
			return curText;
		}

		private void txtFastText_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// The tree is owner-drawn but every node uses the default drawing, so node BackColor and
		/// ForeColor carry the highlight.
		/// </summary>
		private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			if (e.Node != null)
			{
				e.DrawDefault = true;
			}
		}

		/// <summary>
		/// Marks the last clicked node in highlight colours while the tree has no focus.
		/// </summary>
		private void treeView1_Leave(object sender, EventArgs e)
		{
			setNodtColor(oldClickNode, Color.FromArgb(51, 153, 255), Color.White);
			treeView1.Refresh();
		}

		/// <summary>
		/// Clears that mark when the tree regains focus and its own selection drawing takes over.
		/// </summary>
		private void treeView1_Enter(object sender, EventArgs e)
		{
			setNodtColor(oldClickNode, Color.Transparent, Color.Black);
			treeView1.Refresh();
		}

		/// <summary>
		/// Sets a node's back and fore colours; a null node is ignored.
		/// </summary>
		private void setNodtColor(TreeNode td, Color bc, Color fc)
		{
			if (td != null)
			{
				td.BackColor = bc;
				td.ForeColor = fc;
			}
		}

		private void nudOpacity_Scroll(object sender, ScrollEventArgs e)
		{
		}

		private void nudOpacity_MouseCaptureChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer component container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and wires their events. Some handlers are shared: both
		/// delete menu items use menuItemDelete_Click, both size boxes nudWH_ValueChanged, and
		/// nudRowSpan is wired to nudColSpan_ValueChanged while nudColSpan uses
		/// nudSpan_ValueChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TitleTool.Form1));
			this.picConMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addBack = new System.Windows.Forms.ToolStripMenuItem();
			this.addHalf = new System.Windows.Forms.ToolStripMenuItem();
			this.addButton = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.addTextMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.addLogoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.imgGroupBox = new System.Windows.Forms.GroupBox();
			this.lbPx = new System.Windows.Forms.Label();
			this.lbPercentY = new System.Windows.Forms.Label();
			this.lbPercentX = new System.Windows.Forms.Label();
			this.rbFlip = new System.Windows.Forms.RadioButton();
			this.picFlip = new System.Windows.Forms.PictureBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.nudOpacity = new System.Windows.Forms.NumericUpDown();
			this.rbDarkWhite = new System.Windows.Forms.RadioButton();
			this.darkWhitePic = new System.Windows.Forms.PictureBox();
			this.rbSun = new System.Windows.Forms.RadioButton();
			this.rbSharpen = new System.Windows.Forms.RadioButton();
			this.rbNegative = new System.Windows.Forms.RadioButton();
			this.rbCameo = new System.Windows.Forms.RadioButton();
			this.rbOriginal = new System.Windows.Forms.RadioButton();
			this.negativePic = new System.Windows.Forms.PictureBox();
			this.sunPic = new System.Windows.Forms.PictureBox();
			this.sharpenPic = new System.Windows.Forms.PictureBox();
			this.originalPic = new System.Windows.Forms.PictureBox();
			this.cameoPic = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.gpTitle = new System.Windows.Forms.GroupBox();
			this.panelLineGrit = new System.Windows.Forms.Panel();
			this.plLIneGrit2 = new System.Windows.Forms.Panel();
			this.plLIneGrit1 = new System.Windows.Forms.Panel();
			this.nudOutLight = new System.Windows.Forms.NumericUpDown();
			this.nudStorkeWidth = new System.Windows.Forms.NumericUpDown();
			this.picLineAr = new System.Windows.Forms.PictureBox();
			this.plStroke = new System.Windows.Forms.Panel();
			this.plOutLight = new System.Windows.Forms.Panel();
			this.cbOutLight = new System.Windows.Forms.CheckBox();
			this.cbLineGrit = new System.Windows.Forms.CheckBox();
			this.cbStroke = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.panelFontColor = new System.Windows.Forms.Panel();
			this.nudFontSize = new System.Windows.Forms.NumericUpDown();
			this.lbFontSize = new System.Windows.Forms.Label();
			this.txtBtnFont = new TitleTool.TextButton();
			this.cbLiberalArts = new System.Windows.Forms.CheckBox();
			this.lbFont = new System.Windows.Forms.Label();
			this.cbShadow = new System.Windows.Forms.CheckBox();
			this.plShadow = new System.Windows.Forms.Panel();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.nudWidth = new System.Windows.Forms.NumericUpDown();
			this.nudHeight = new System.Windows.Forms.NumericUpDown();
			this.txtInputText = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.updX = new System.Windows.Forms.NumericUpDown();
			this.updY = new System.Windows.Forms.NumericUpDown();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnPreView = new System.Windows.Forms.Button();
			this.btnSaveImg = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.sfd = new System.Windows.Forms.SaveFileDialog();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolAddItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolAddTextImage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolLevelUp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolLevelDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolPast = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolDel = new System.Windows.Forms.ToolStripMenuItem();
			this.btnAddGroup = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.nudRowSpan = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.nudColSpan = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.txtFastText = new System.Windows.Forms.TextBox();
			this.btnTest = new System.Windows.Forms.Button();
			this.gbPre = new System.Windows.Forms.GroupBox();
			this.pictureBoxEx1 = new TitleTool.PictureBoxEx();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.btnTestOver = new System.Windows.Forms.Button();
			this.label12 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.picConMenu.SuspendLayout();
			this.imgGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picFlip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOpacity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.darkWhitePic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.negativePic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sunPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sharpenPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.originalPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cameoPic)).BeginInit();
			this.gpTitle.SuspendLayout();
			this.panelLineGrit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudOutLight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudStorkeWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLineAr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudFontSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updY)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRowSpan)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudColSpan)).BeginInit();
			this.panel3.SuspendLayout();
			this.gbPre.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxEx1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// picConMenu
			// 
			this.picConMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.addBack,
				this.addHalf,
				this.addButton,
				this.toolStripSeparator1,
				this.addTextMenu,
				this.addLogoMenuItem,
				this.toolStripSeparator2,
				this.menuItemDelete
			});
			this.picConMenu.Name = "picConMenu";
			this.picConMenu.Size = new System.Drawing.Size(128, 148);
			// 
			// addBack
			// 
			this.addBack.Name = "addBack";
			this.addBack.Size = new System.Drawing.Size(127, 22);
			this.addBack.Text = "添加背景";
			this.addBack.Click += new System.EventHandler(this.addImageMenu_Click);
			// 
			// addHalf
			// 
			this.addHalf.Name = "addHalf";
			this.addHalf.Size = new System.Drawing.Size(127, 22);
			this.addHalf.Text = "添加立绘";
			this.addHalf.Click += new System.EventHandler(this.addHalf_Click);
			// 
			// addButton
			// 
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(127, 22);
			this.addButton.Text = "添加按钮";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(124, 6);
			// 
			// addTextMenu
			// 
			this.addTextMenu.Name = "addTextMenu";
			this.addTextMenu.Size = new System.Drawing.Size(127, 22);
			this.addTextMenu.Text = "添加文字";
			this.addTextMenu.Click += new System.EventHandler(this.addTextMenuItem_Click);
			// 
			// addLogoMenuItem
			// 
			this.addLogoMenuItem.Name = "addLogoMenuItem";
			this.addLogoMenuItem.Size = new System.Drawing.Size(127, 22);
			this.addLogoMenuItem.Text = "添加浮层";
			this.addLogoMenuItem.Click += new System.EventHandler(this.addLogoMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(124, 6);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Name = "menuItemDelete";
			this.menuItemDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.menuItemDelete.Size = new System.Drawing.Size(127, 22);
			this.menuItemDelete.Text = "删除";
			this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(21, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 12);
			this.label1.TabIndex = 24;
			this.label1.Text = "X坐标：";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(21, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 12);
			this.label2.TabIndex = 25;
			this.label2.Text = "Y坐标：";
			// 
			// imgGroupBox
			// 
			this.imgGroupBox.Controls.Add(this.lbPx);
			this.imgGroupBox.Controls.Add(this.lbPercentY);
			this.imgGroupBox.Controls.Add(this.lbPercentX);
			this.imgGroupBox.Controls.Add(this.rbFlip);
			this.imgGroupBox.Controls.Add(this.picFlip);
			this.imgGroupBox.Controls.Add(this.label8);
			this.imgGroupBox.Controls.Add(this.label7);
			this.imgGroupBox.Controls.Add(this.label4);
			this.imgGroupBox.Controls.Add(this.nudOpacity);
			this.imgGroupBox.Controls.Add(this.rbDarkWhite);
			this.imgGroupBox.Controls.Add(this.darkWhitePic);
			this.imgGroupBox.Controls.Add(this.rbSun);
			this.imgGroupBox.Controls.Add(this.rbSharpen);
			this.imgGroupBox.Controls.Add(this.rbNegative);
			this.imgGroupBox.Controls.Add(this.rbCameo);
			this.imgGroupBox.Controls.Add(this.rbOriginal);
			this.imgGroupBox.Controls.Add(this.negativePic);
			this.imgGroupBox.Controls.Add(this.sunPic);
			this.imgGroupBox.Controls.Add(this.sharpenPic);
			this.imgGroupBox.Controls.Add(this.originalPic);
			this.imgGroupBox.Controls.Add(this.cameoPic);
			this.imgGroupBox.Controls.Add(this.label3);
			this.imgGroupBox.Location = new System.Drawing.Point(7, 374);
			this.imgGroupBox.Name = "imgGroupBox";
			this.imgGroupBox.Size = new System.Drawing.Size(606, 101);
			this.imgGroupBox.TabIndex = 19;
			this.imgGroupBox.TabStop = false;
			this.imgGroupBox.Text = "效果";
			// 
			// lbPx
			// 
			this.lbPx.AutoSize = true;
			this.lbPx.Location = new System.Drawing.Point(517, 42);
			this.lbPx.Name = "lbPx";
			this.lbPx.Size = new System.Drawing.Size(59, 12);
			this.lbPx.TabIndex = 41;
			this.lbPx.Text = "         ";
			// 
			// lbPercentY
			// 
			this.lbPercentY.AutoSize = true;
			this.lbPercentY.Location = new System.Drawing.Point(517, 82);
			this.lbPercentY.Name = "lbPercentY";
			this.lbPercentY.Size = new System.Drawing.Size(59, 12);
			this.lbPercentY.TabIndex = 40;
			this.lbPercentY.Text = "         ";
			// 
			// lbPercentX
			// 
			this.lbPercentX.AutoSize = true;
			this.lbPercentX.Location = new System.Drawing.Point(517, 62);
			this.lbPercentX.Name = "lbPercentX";
			this.lbPercentX.Size = new System.Drawing.Size(59, 12);
			this.lbPercentX.TabIndex = 39;
			this.lbPercentX.Text = "         ";
			// 
			// rbFlip
			// 
			this.rbFlip.AutoSize = true;
			this.rbFlip.Location = new System.Drawing.Point(405, 68);
			this.rbFlip.Name = "rbFlip";
			this.rbFlip.Size = new System.Drawing.Size(47, 16);
			this.rbFlip.TabIndex = 38;
			this.rbFlip.TabStop = true;
			this.rbFlip.Text = "镜像";
			this.rbFlip.UseVisualStyleBackColor = true;
			this.rbFlip.CheckedChanged += new System.EventHandler(this.rbFlip_CheckedChanged);
			// 
			// picFlip
			// 
			this.picFlip.Location = new System.Drawing.Point(401, 19);
			this.picFlip.Name = "picFlip";
			this.picFlip.Size = new System.Drawing.Size(53, 45);
			this.picFlip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picFlip.TabIndex = 37;
			this.picFlip.TabStop = false;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(470, 82);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(47, 12);
			this.label8.TabIndex = 36;
			this.label8.Text = "Y缩放：";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(470, 62);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(47, 12);
			this.label7.TabIndex = 35;
			this.label7.Text = "X缩放：";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(464, 42);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 12);
			this.label4.TabIndex = 34;
			this.label4.Text = "分辨率：";
			// 
			// nudOpacity
			// 
			this.nudOpacity.Location = new System.Drawing.Point(516, 17);
			this.nudOpacity.Maximum = new decimal(new int[]
			{
				255,
				0,
				0,
				0
			});
			this.nudOpacity.Name = "nudOpacity";
			this.nudOpacity.Size = new System.Drawing.Size(62, 21);
			this.nudOpacity.TabIndex = 32;
			this.nudOpacity.Value = new decimal(new int[]
			{
				255,
				0,
				0,
				0
			});
			this.nudOpacity.ValueChanged += new System.EventHandler(this.numUpOpacity_ValueChanged);
			this.nudOpacity.Scroll += new System.Windows.Forms.ScrollEventHandler(this.nudOpacity_Scroll);
			this.nudOpacity.MouseCaptureChanged += new System.EventHandler(this.nudOpacity_MouseCaptureChanged);
			// 
			// rbDarkWhite
			// 
			this.rbDarkWhite.AutoSize = true;
			this.rbDarkWhite.Location = new System.Drawing.Point(345, 69);
			this.rbDarkWhite.Name = "rbDarkWhite";
			this.rbDarkWhite.Size = new System.Drawing.Size(47, 16);
			this.rbDarkWhite.TabIndex = 31;
			this.rbDarkWhite.TabStop = true;
			this.rbDarkWhite.Text = "黑白";
			this.rbDarkWhite.UseVisualStyleBackColor = true;
			this.rbDarkWhite.CheckedChanged += new System.EventHandler(this.rbDarkWhite_CheckedChanged);
			// 
			// darkWhitePic
			// 
			this.darkWhitePic.Location = new System.Drawing.Point(341, 20);
			this.darkWhitePic.Name = "darkWhitePic";
			this.darkWhitePic.Size = new System.Drawing.Size(54, 44);
			this.darkWhitePic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.darkWhitePic.TabIndex = 30;
			this.darkWhitePic.TabStop = false;
			// 
			// rbSun
			// 
			this.rbSun.AutoSize = true;
			this.rbSun.Location = new System.Drawing.Point(285, 68);
			this.rbSun.Name = "rbSun";
			this.rbSun.Size = new System.Drawing.Size(47, 16);
			this.rbSun.TabIndex = 29;
			this.rbSun.TabStop = true;
			this.rbSun.Text = "光晕";
			this.rbSun.UseVisualStyleBackColor = true;
			this.rbSun.CheckedChanged += new System.EventHandler(this.rbSun_CheckedChanged);
			// 
			// rbSharpen
			// 
			this.rbSharpen.AutoSize = true;
			this.rbSharpen.Location = new System.Drawing.Point(223, 68);
			this.rbSharpen.Name = "rbSharpen";
			this.rbSharpen.Size = new System.Drawing.Size(47, 16);
			this.rbSharpen.TabIndex = 28;
			this.rbSharpen.TabStop = true;
			this.rbSharpen.Text = "锐化";
			this.rbSharpen.UseVisualStyleBackColor = true;
			this.rbSharpen.CheckedChanged += new System.EventHandler(this.rbSharpen_CheckedChanged);
			// 
			// rbNegative
			// 
			this.rbNegative.AutoSize = true;
			this.rbNegative.Location = new System.Drawing.Point(159, 69);
			this.rbNegative.Name = "rbNegative";
			this.rbNegative.Size = new System.Drawing.Size(47, 16);
			this.rbNegative.TabIndex = 27;
			this.rbNegative.TabStop = true;
			this.rbNegative.Text = "底片";
			this.rbNegative.UseVisualStyleBackColor = true;
			this.rbNegative.CheckedChanged += new System.EventHandler(this.rbNegative_CheckedChanged);
			// 
			// rbCameo
			// 
			this.rbCameo.AutoSize = true;
			this.rbCameo.Location = new System.Drawing.Point(96, 69);
			this.rbCameo.Name = "rbCameo";
			this.rbCameo.Size = new System.Drawing.Size(47, 16);
			this.rbCameo.TabIndex = 27;
			this.rbCameo.TabStop = true;
			this.rbCameo.Text = "浮雕";
			this.rbCameo.UseVisualStyleBackColor = true;
			this.rbCameo.CheckedChanged += new System.EventHandler(this.rbCameo_CheckedChanged);
			// 
			// rbOriginal
			// 
			this.rbOriginal.AutoSize = true;
			this.rbOriginal.Location = new System.Drawing.Point(32, 69);
			this.rbOriginal.Name = "rbOriginal";
			this.rbOriginal.Size = new System.Drawing.Size(47, 16);
			this.rbOriginal.TabIndex = 26;
			this.rbOriginal.TabStop = true;
			this.rbOriginal.Text = "原图";
			this.rbOriginal.UseVisualStyleBackColor = true;
			this.rbOriginal.CheckedChanged += new System.EventHandler(this.rbOriginal_CheckedChanged);
			// 
			// negativePic
			// 
			this.negativePic.Location = new System.Drawing.Point(155, 20);
			this.negativePic.Name = "negativePic";
			this.negativePic.Size = new System.Drawing.Size(54, 44);
			this.negativePic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.negativePic.TabIndex = 8;
			this.negativePic.TabStop = false;
			// 
			// sunPic
			// 
			this.sunPic.Location = new System.Drawing.Point(281, 20);
			this.sunPic.Name = "sunPic";
			this.sunPic.Size = new System.Drawing.Size(54, 44);
			this.sunPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.sunPic.TabIndex = 6;
			this.sunPic.TabStop = false;
			// 
			// sharpenPic
			// 
			this.sharpenPic.Location = new System.Drawing.Point(219, 20);
			this.sharpenPic.Name = "sharpenPic";
			this.sharpenPic.Size = new System.Drawing.Size(54, 44);
			this.sharpenPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.sharpenPic.TabIndex = 4;
			this.sharpenPic.TabStop = false;
			// 
			// originalPic
			// 
			this.originalPic.Location = new System.Drawing.Point(28, 20);
			this.originalPic.Name = "originalPic";
			this.originalPic.Size = new System.Drawing.Size(54, 44);
			this.originalPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.originalPic.TabIndex = 0;
			this.originalPic.TabStop = false;
			// 
			// cameoPic
			// 
			this.cameoPic.Location = new System.Drawing.Point(92, 20);
			this.cameoPic.Name = "cameoPic";
			this.cameoPic.Size = new System.Drawing.Size(54, 44);
			this.cameoPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.cameoPic.TabIndex = 0;
			this.cameoPic.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(464, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(53, 12);
			this.label3.TabIndex = 33;
			this.label3.Text = "透明度：";
			// 
			// gpTitle
			// 
			this.gpTitle.Controls.Add(this.panelLineGrit);
			this.gpTitle.Controls.Add(this.nudOutLight);
			this.gpTitle.Controls.Add(this.nudStorkeWidth);
			this.gpTitle.Controls.Add(this.picLineAr);
			this.gpTitle.Controls.Add(this.plStroke);
			this.gpTitle.Controls.Add(this.plOutLight);
			this.gpTitle.Controls.Add(this.cbOutLight);
			this.gpTitle.Controls.Add(this.cbLineGrit);
			this.gpTitle.Controls.Add(this.cbStroke);
			this.gpTitle.Controls.Add(this.label9);
			this.gpTitle.Controls.Add(this.panelFontColor);
			this.gpTitle.Controls.Add(this.nudFontSize);
			this.gpTitle.Controls.Add(this.lbFontSize);
			this.gpTitle.Controls.Add(this.txtBtnFont);
			this.gpTitle.Controls.Add(this.cbLiberalArts);
			this.gpTitle.Controls.Add(this.lbFont);
			this.gpTitle.Controls.Add(this.cbShadow);
			this.gpTitle.Controls.Add(this.plShadow);
			this.gpTitle.Location = new System.Drawing.Point(620, 10);
			this.gpTitle.Name = "gpTitle";
			this.gpTitle.Size = new System.Drawing.Size(163, 224);
			this.gpTitle.TabIndex = 22;
			this.gpTitle.TabStop = false;
			this.gpTitle.Text = "文字";
			// 
			// panelLineGrit
			// 
			this.panelLineGrit.Controls.Add(this.plLIneGrit2);
			this.panelLineGrit.Controls.Add(this.plLIneGrit1);
			this.panelLineGrit.Enabled = false;
			this.panelLineGrit.Location = new System.Drawing.Point(78, 184);
			this.panelLineGrit.Name = "panelLineGrit";
			this.panelLineGrit.Size = new System.Drawing.Size(84, 37);
			this.panelLineGrit.TabIndex = 42;
			// 
			// plLIneGrit2
			// 
			this.plLIneGrit2.BackColor = System.Drawing.Color.FromArgb(0, 0, 160);
			this.plLIneGrit2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.plLIneGrit2.Location = new System.Drawing.Point(33, 12);
			this.plLIneGrit2.Name = "plLIneGrit2";
			this.plLIneGrit2.Size = new System.Drawing.Size(19, 15);
			this.plLIneGrit2.TabIndex = 20;
			this.toolTip1.SetToolTip(this.plLIneGrit2, "选择结束渐变颜色");
			this.plLIneGrit2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plLIneGrit2_MouseDown);
			// 
			// plLIneGrit1
			// 
			this.plLIneGrit1.BackColor = System.Drawing.Color.White;
			this.plLIneGrit1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.plLIneGrit1.Location = new System.Drawing.Point(7, 12);
			this.plLIneGrit1.Name = "plLIneGrit1";
			this.plLIneGrit1.Size = new System.Drawing.Size(19, 15);
			this.plLIneGrit1.TabIndex = 19;
			this.toolTip1.SetToolTip(this.plLIneGrit1, "选择起始渐变颜色");
			this.plLIneGrit1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plLIneGrit1_MouseDown);
			// 
			// nudOutLight
			// 
			this.nudOutLight.Enabled = false;
			this.nudOutLight.Location = new System.Drawing.Point(110, 102);
			this.nudOutLight.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.nudOutLight.Name = "nudOutLight";
			this.nudOutLight.Size = new System.Drawing.Size(40, 21);
			this.nudOutLight.TabIndex = 39;
			this.toolTip1.SetToolTip(this.nudOutLight, "外发光距离");
			this.nudOutLight.Value = new decimal(new int[]
			{
				4,
				0,
				0,
				0
			});
			this.nudOutLight.ValueChanged += new System.EventHandler(this.nudOutLight_ValueChanged);
			// 
			// nudStorkeWidth
			// 
			this.nudStorkeWidth.Enabled = false;
			this.nudStorkeWidth.Location = new System.Drawing.Point(111, 132);
			this.nudStorkeWidth.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.nudStorkeWidth.Name = "nudStorkeWidth";
			this.nudStorkeWidth.Size = new System.Drawing.Size(40, 21);
			this.nudStorkeWidth.TabIndex = 38;
			this.toolTip1.SetToolTip(this.nudStorkeWidth, "描边");
			this.nudStorkeWidth.Value = new decimal(new int[]
			{
				2,
				0,
				0,
				0
			});
			this.nudStorkeWidth.ValueChanged += new System.EventHandler(this.nudStorkeWidth_ValueChanged);
			// 
			// picLineAr
			// 
			this.picLineAr.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.picLineAr.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picLineAr.Enabled = false;
			this.picLineAr.InitialImage = (System.Drawing.Image)resources.GetObject("picLineAr.InitialImage");
			this.picLineAr.Location = new System.Drawing.Point(85, 165);
			this.picLineAr.Margin = new System.Windows.Forms.Padding(0);
			this.picLineAr.Name = "picLineAr";
			this.picLineAr.Size = new System.Drawing.Size(19, 15);
			this.picLineAr.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picLineAr.TabIndex = 21;
			this.picLineAr.TabStop = false;
			this.toolTip1.SetToolTip(this.picLineAr, "选择叠加图片");
			this.picLineAr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picLineAr_MouseDown);
			// 
			// plStroke
			// 
			this.plStroke.BackColor = System.Drawing.Color.Silver;
			this.plStroke.Cursor = System.Windows.Forms.Cursors.Hand;
			this.plStroke.Enabled = false;
			this.plStroke.Location = new System.Drawing.Point(85, 135);
			this.plStroke.Name = "plStroke";
			this.plStroke.Size = new System.Drawing.Size(19, 15);
			this.plStroke.TabIndex = 18;
			this.toolTip1.SetToolTip(this.plStroke, "选择描边颜色");
			this.plStroke.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plStroke_MouseDown);
			// 
			// plOutLight
			// 
			this.plOutLight.BackColor = System.Drawing.Color.White;
			this.plOutLight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.plOutLight.Enabled = false;
			this.plOutLight.Location = new System.Drawing.Point(84, 105);
			this.plOutLight.Name = "plOutLight";
			this.plOutLight.Size = new System.Drawing.Size(19, 15);
			this.plOutLight.TabIndex = 17;
			this.toolTip1.SetToolTip(this.plOutLight, "选择外发光颜色");
			this.plOutLight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plOutLight_MouseDown);
			// 
			// cbOutLight
			// 
			this.cbOutLight.AutoSize = true;
			this.cbOutLight.Checked = true;
			this.cbOutLight.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbOutLight.Location = new System.Drawing.Point(10, 104);
			this.cbOutLight.Name = "cbOutLight";
			this.cbOutLight.Size = new System.Drawing.Size(60, 16);
			this.cbOutLight.TabIndex = 16;
			this.cbOutLight.Text = "外发光";
			this.cbOutLight.UseVisualStyleBackColor = true;
			this.cbOutLight.CheckedChanged += new System.EventHandler(this.cbOutLight_CheckedChanged);
			// 
			// cbLineGrit
			// 
			this.cbLineGrit.AutoSize = true;
			this.cbLineGrit.Checked = true;
			this.cbLineGrit.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbLineGrit.Location = new System.Drawing.Point(10, 194);
			this.cbLineGrit.Name = "cbLineGrit";
			this.cbLineGrit.Size = new System.Drawing.Size(72, 16);
			this.cbLineGrit.TabIndex = 15;
			this.cbLineGrit.Text = "渐变叠加";
			this.cbLineGrit.UseVisualStyleBackColor = true;
			this.cbLineGrit.CheckedChanged += new System.EventHandler(this.cbLineGrit_CheckedChanged);
			// 
			// cbStroke
			// 
			this.cbStroke.AutoSize = true;
			this.cbStroke.Checked = true;
			this.cbStroke.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbStroke.Location = new System.Drawing.Point(10, 134);
			this.cbStroke.Name = "cbStroke";
			this.cbStroke.Size = new System.Drawing.Size(48, 16);
			this.cbStroke.TabIndex = 14;
			this.cbStroke.Text = "描边";
			this.cbStroke.UseVisualStyleBackColor = true;
			this.cbStroke.CheckedChanged += new System.EventHandler(this.cbStroke_CheckedChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 78);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(41, 12);
			this.label9.TabIndex = 13;
			this.label9.Text = "颜色：";
			// 
			// panelFontColor
			// 
			this.panelFontColor.BackColor = System.Drawing.Color.Black;
			this.panelFontColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.panelFontColor.Location = new System.Drawing.Point(52, 77);
			this.panelFontColor.Name = "panelFontColor";
			this.panelFontColor.Size = new System.Drawing.Size(19, 15);
			this.panelFontColor.TabIndex = 12;
			this.panelFontColor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelFontColor_MouseClick);
			// 
			// nudFontSize
			// 
			this.nudFontSize.Location = new System.Drawing.Point(52, 49);
			this.nudFontSize.Maximum = new decimal(new int[]
			{
				300,
				0,
				0,
				0
			});
			this.nudFontSize.Minimum = new decimal(new int[]
			{
				6,
				0,
				0,
				0
			});
			this.nudFontSize.Name = "nudFontSize";
			this.nudFontSize.Size = new System.Drawing.Size(40, 21);
			this.nudFontSize.TabIndex = 11;
			this.nudFontSize.Value = new decimal(new int[]
			{
				120,
				0,
				0,
				0
			});
			this.nudFontSize.ValueChanged += new System.EventHandler(this.nudFontSize_ValueChanged);
			// 
			// lbFontSize
			// 
			this.lbFontSize.AutoSize = true;
			this.lbFontSize.Location = new System.Drawing.Point(6, 52);
			this.lbFontSize.Name = "lbFontSize";
			this.lbFontSize.Size = new System.Drawing.Size(41, 12);
			this.lbFontSize.TabIndex = 10;
			this.lbFontSize.Text = "大小：";
			// 
			// txtBtnFont
			// 
			this.txtBtnFont.Location = new System.Drawing.Point(50, 23);
			this.txtBtnFont.Name = "txtBtnFont";
			this.txtBtnFont.Size = new System.Drawing.Size(104, 22);
			this.txtBtnFont.TabIndex = 9;
			this.txtBtnFont.ValueText = "宋体";
			this.txtBtnFont.Click += new System.EventHandler(this.fontTxtBtn_Click);
			// 
			// cbLiberalArts
			// 
			this.cbLiberalArts.AutoSize = true;
			this.cbLiberalArts.Location = new System.Drawing.Point(10, 164);
			this.cbLiberalArts.Name = "cbLiberalArts";
			this.cbLiberalArts.Size = new System.Drawing.Size(72, 16);
			this.cbLiberalArts.TabIndex = 8;
			this.cbLiberalArts.Text = "图片叠加";
			this.cbLiberalArts.UseVisualStyleBackColor = true;
			this.cbLiberalArts.CheckedChanged += new System.EventHandler(this.cbLiberalArts_CheckedChanged);
			// 
			// lbFont
			// 
			this.lbFont.AutoSize = true;
			this.lbFont.Location = new System.Drawing.Point(8, 26);
			this.lbFont.Name = "lbFont";
			this.lbFont.Size = new System.Drawing.Size(41, 12);
			this.lbFont.TabIndex = 0;
			this.lbFont.Text = "字体：";
			// 
			// cbShadow
			// 
			this.cbShadow.AutoSize = true;
			this.cbShadow.Location = new System.Drawing.Point(10, 106);
			this.cbShadow.Name = "cbShadow";
			this.cbShadow.Size = new System.Drawing.Size(48, 16);
			this.cbShadow.TabIndex = 22;
			this.cbShadow.Text = "投影";
			this.cbShadow.UseVisualStyleBackColor = true;
			this.cbShadow.Visible = false;
			// 
			// plShadow
			// 
			this.plShadow.BackColor = System.Drawing.Color.Gray;
			this.plShadow.Enabled = false;
			this.plShadow.Location = new System.Drawing.Point(84, 105);
			this.plShadow.Name = "plShadow";
			this.plShadow.Size = new System.Drawing.Size(19, 15);
			this.plShadow.TabIndex = 23;
			this.plShadow.Visible = false;
			// 
			// nudWidth
			// 
			this.nudWidth.Enabled = false;
			this.nudWidth.Location = new System.Drawing.Point(65, 115);
			this.nudWidth.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.nudWidth.Name = "nudWidth";
			this.nudWidth.Size = new System.Drawing.Size(64, 21);
			this.nudWidth.TabIndex = 32;
			this.nudWidth.Visible = false;
			this.nudWidth.ValueChanged += new System.EventHandler(this.nudWH_ValueChanged);
			// 
			// nudHeight
			// 
			this.nudHeight.Enabled = false;
			this.nudHeight.Location = new System.Drawing.Point(51, 130);
			this.nudHeight.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.nudHeight.Name = "nudHeight";
			this.nudHeight.Size = new System.Drawing.Size(64, 21);
			this.nudHeight.TabIndex = 33;
			this.nudHeight.Visible = false;
			this.nudHeight.ValueChanged += new System.EventHandler(this.nudWH_ValueChanged);
			// 
			// txtInputText
			// 
			this.txtInputText.Location = new System.Drawing.Point(298, 163);
			this.txtInputText.MaxLength = 8;
			this.txtInputText.Name = "txtInputText";
			this.txtInputText.Size = new System.Drawing.Size(43, 21);
			this.txtInputText.TabIndex = 34;
			this.txtInputText.Visible = false;
			this.txtInputText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbInputText_KeyDown);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(25, 132);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(29, 12);
			this.label6.TabIndex = 36;
			this.label6.Text = "高：";
			this.label6.Visible = false;
			// 
			// updX
			// 
			this.updX.Location = new System.Drawing.Point(66, 6);
			this.updX.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.updX.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.updX.Name = "updX";
			this.updX.Size = new System.Drawing.Size(64, 21);
			this.updX.TabIndex = 37;
			this.updX.ValueChanged += new System.EventHandler(this.updX_ValueChanged);
			// 
			// updY
			// 
			this.updY.Location = new System.Drawing.Point(66, 32);
			this.updY.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.updY.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.updY.Name = "updY";
			this.updY.Size = new System.Drawing.Size(64, 21);
			this.updY.TabIndex = 38;
			this.updY.ValueChanged += new System.EventHandler(this.updY_ValueChanged);
			// 
			// btnImport
			// 
			this.btnImport.Location = new System.Drawing.Point(3, 2);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(75, 23);
			this.btnImport.TabIndex = 39;
			this.btnImport.Text = "导入模板";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(95, 2);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(75, 23);
			this.btnExport.TabIndex = 40;
			this.btnExport.Text = "导出模板";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnPreView
			// 
			this.btnPreView.Location = new System.Drawing.Point(187, 2);
			this.btnPreView.Name = "btnPreView";
			this.btnPreView.Size = new System.Drawing.Size(75, 23);
			this.btnPreView.TabIndex = 41;
			this.btnPreView.Text = "预  览";
			this.btnPreView.UseVisualStyleBackColor = true;
			this.btnPreView.Click += new System.EventHandler(this.btnPreView_Click);
			// 
			// btnSaveImg
			// 
			this.btnSaveImg.Location = new System.Drawing.Point(279, 2);
			this.btnSaveImg.Name = "btnSaveImg";
			this.btnSaveImg.Size = new System.Drawing.Size(75, 23);
			this.btnSaveImg.TabIndex = 42;
			this.btnSaveImg.Text = "保存图片";
			this.btnSaveImg.UseVisualStyleBackColor = true;
			this.btnSaveImg.Click += new System.EventHandler(this.btnSaveImg_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(38, 118);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(29, 12);
			this.label5.TabIndex = 35;
			this.label5.Text = "宽：";
			this.label5.Visible = false;
			// 
			// treeView1
			// 
			this.treeView1.CheckBoxes = true;
			this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
			this.treeView1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
			this.treeView1.LabelEdit = true;
			this.treeView1.Location = new System.Drawing.Point(3, 3);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(180, 395);
			this.treeView1.TabIndex = 43;
			this.treeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
			this.treeView1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeView1_DrawNode);
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
			this.treeView1.Enter += new System.EventHandler(this.treeView1_Enter);
			this.treeView1.Leave += new System.EventHandler(this.treeView1_Leave);
			this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.toolAddItem,
				this.toolAddTextImage,
				this.toolStripSeparator5,
				this.toolLevelUp,
				this.toolLevelDown,
				this.toolStripSeparator4,
				this.toolCopy,
				this.toolPast,
				this.toolStripSeparator3,
				this.toolDel
			});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(146, 176);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// toolAddItem
			// 
			this.toolAddItem.Name = "toolAddItem";
			this.toolAddItem.Size = new System.Drawing.Size(145, 22);
			this.toolAddItem.Text = "添加";
			this.toolAddItem.Click += new System.EventHandler(this.toolAddItem_Click);
			// 
			// toolAddTextImage
			// 
			this.toolAddTextImage.Name = "toolAddTextImage";
			this.toolAddTextImage.Size = new System.Drawing.Size(145, 22);
			this.toolAddTextImage.Text = "添加浮层";
			this.toolAddTextImage.Visible = false;
			this.toolAddTextImage.Click += new System.EventHandler(this.toolAddTextImage_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(142, 6);
			// 
			// toolLevelUp
			// 
			this.toolLevelUp.Name = "toolLevelUp";
			this.toolLevelUp.Size = new System.Drawing.Size(145, 22);
			this.toolLevelUp.Text = "上移一层";
			this.toolLevelUp.Click += new System.EventHandler(this.toolUplevel_Click);
			// 
			// toolLevelDown
			// 
			this.toolLevelDown.Name = "toolLevelDown";
			this.toolLevelDown.Size = new System.Drawing.Size(145, 22);
			this.toolLevelDown.Text = "下移一层";
			this.toolLevelDown.Click += new System.EventHandler(this.toolDownLevel_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(142, 6);
			// 
			// toolCopy
			// 
			this.toolCopy.Name = "toolCopy";
			this.toolCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.toolCopy.Size = new System.Drawing.Size(145, 22);
			this.toolCopy.Text = "复制";
			this.toolCopy.Click += new System.EventHandler(this.toolCopy_Click);
			// 
			// toolPast
			// 
			this.toolPast.Name = "toolPast";
			this.toolPast.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.toolPast.Size = new System.Drawing.Size(145, 22);
			this.toolPast.Text = "粘贴";
			this.toolPast.Click += new System.EventHandler(this.toolPast_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(142, 6);
			// 
			// toolDel
			// 
			this.toolDel.Name = "toolDel";
			this.toolDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.toolDel.Size = new System.Drawing.Size(145, 22);
			this.toolDel.Text = "删除";
			this.toolDel.Click += new System.EventHandler(this.menuItemDelete_Click);
			// 
			// btnAddGroup
			// 
			this.btnAddGroup.Location = new System.Drawing.Point(4, 375);
			this.btnAddGroup.Name = "btnAddGroup";
			this.btnAddGroup.Size = new System.Drawing.Size(75, 23);
			this.btnAddGroup.TabIndex = 44;
			this.btnAddGroup.Text = "新建组";
			this.btnAddGroup.UseVisualStyleBackColor = true;
			this.btnAddGroup.Visible = false;
			this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.panel1.Controls.Add(this.btnSaveImg);
			this.panel1.Controls.Add(this.btnPreView);
			this.panel1.Controls.Add(this.btnExport);
			this.panel1.Controls.Add(this.btnImport);
			this.panel1.Location = new System.Drawing.Point(618, 473);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(359, 28);
			this.panel1.TabIndex = 45;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.nudRowSpan);
			this.panel2.Controls.Add(this.label14);
			this.panel2.Controls.Add(this.nudColSpan);
			this.panel2.Controls.Add(this.updY);
			this.panel2.Controls.Add(this.updX);
			this.panel2.Controls.Add(this.nudHeight);
			this.panel2.Controls.Add(this.nudWidth);
			this.panel2.Controls.Add(this.label13);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Location = new System.Drawing.Point(8, 12);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(143, 111);
			this.panel2.TabIndex = 46;
			// 
			// nudRowSpan
			// 
			this.nudRowSpan.Enabled = false;
			this.nudRowSpan.Location = new System.Drawing.Point(65, 84);
			this.nudRowSpan.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.nudRowSpan.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.nudRowSpan.Name = "nudRowSpan";
			this.nudRowSpan.Size = new System.Drawing.Size(64, 21);
			this.nudRowSpan.TabIndex = 42;
			this.nudRowSpan.ValueChanged += new System.EventHandler(this.nudColSpan_ValueChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(3, 88);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(65, 12);
			this.label14.TabIndex = 41;
			this.label14.Text = "垂直间距：";
			// 
			// nudColSpan
			// 
			this.nudColSpan.Enabled = false;
			this.nudColSpan.Location = new System.Drawing.Point(65, 58);
			this.nudColSpan.Maximum = new decimal(new int[]
			{
				9999,
				0,
				0,
				0
			});
			this.nudColSpan.Minimum = new decimal(new int[]
			{
				9999,
				0,
				0,
				-2147483648
			});
			this.nudColSpan.Name = "nudColSpan";
			this.nudColSpan.Size = new System.Drawing.Size(64, 21);
			this.nudColSpan.TabIndex = 40;
			this.nudColSpan.ValueChanged += new System.EventHandler(this.nudSpan_ValueChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(3, 62);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(65, 12);
			this.label13.TabIndex = 39;
			this.label13.Text = "水平间距：";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.treeView1);
			this.panel3.Controls.Add(this.btnAddGroup);
			this.panel3.Location = new System.Drawing.Point(789, 14);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(186, 400);
			this.panel3.TabIndex = 47;
			// 
			// txtFastText
			// 
			this.txtFastText.Location = new System.Drawing.Point(621, 426);
			this.txtFastText.Name = "txtFastText";
			this.txtFastText.Size = new System.Drawing.Size(179, 21);
			this.txtFastText.TabIndex = 48;
			this.txtFastText.Enter += new System.EventHandler(this.txtFastText_Enter);
			this.txtFastText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFastText_KeyDown);
			this.txtFastText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFastText_KeyPress);
			// 
			// btnTest
			// 
			this.btnTest.Location = new System.Drawing.Point(806, 425);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(75, 23);
			this.btnTest.TabIndex = 49;
			this.btnTest.Text = "测试文字";
			this.btnTest.UseVisualStyleBackColor = true;
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// gbPre
			// 
			this.gbPre.Controls.Add(this.txtInputText);
			this.gbPre.Controls.Add(this.pictureBoxEx1);
			this.gbPre.Location = new System.Drawing.Point(7, 10);
			this.gbPre.Name = "gbPre";
			this.gbPre.Padding = new System.Windows.Forms.Padding(0);
			this.gbPre.Size = new System.Drawing.Size(606, 357);
			this.gbPre.TabIndex = 50;
			this.gbPre.TabStop = false;
			this.gbPre.Text = "预览";
			// 
			// pictureBoxEx1
			// 
			this.pictureBoxEx1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxEx1.BackgroundImage = global::TitleTool.Properties.Resources.back_open;
			this.pictureBoxEx1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxEx1.Childrens = null;
			this.pictureBoxEx1.ContextMenuStrip = this.picConMenu;
			this.pictureBoxEx1.Location = new System.Drawing.Point(7, 17);
			this.pictureBoxEx1.Name = "pictureBoxEx1";
			this.pictureBoxEx1.ProjectSize = new System.Drawing.Size(0, 0);
			this.pictureBoxEx1.SelectedItem = null;
			this.pictureBoxEx1.Size = new System.Drawing.Size(592, 333);
			this.pictureBoxEx1.TabIndex = 20;
			this.pictureBoxEx1.TabStop = false;
			this.pictureBoxEx1.Tdc = null;
			this.pictureBoxEx1.ZIndexCount = 0;
			this.pictureBoxEx1.ZoomX = 1f;
			this.pictureBoxEx1.ZoomY = 1f;
			this.pictureBoxEx1.SelectionChanged += new TitleTool.PictureBoxEx.SelectionChangedHandle(this.pictureBoxEx1_SelectionChanged);
			this.pictureBoxEx1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxEx1_MouseDown);
			this.pictureBoxEx1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxEx1_MouseMove);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.panel2);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Location = new System.Drawing.Point(620, 237);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(163, 177);
			this.groupBox1.TabIndex = 51;
			this.groupBox1.TabStop = false;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(11, 132);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(119, 12);
			this.label10.TabIndex = 47;
			this.label10.Text = "*在这里设置细节数值";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(17, 151);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(137, 12);
			this.label11.TabIndex = 48;
			this.label11.Text = "选择文字组后可批量设置";
			// 
			// btnTestOver
			// 
			this.btnTestOver.Location = new System.Drawing.Point(898, 425);
			this.btnTestOver.Name = "btnTestOver";
			this.btnTestOver.Size = new System.Drawing.Size(75, 23);
			this.btnTestOver.TabIndex = 52;
			this.btnTestOver.Text = "完成测试";
			this.btnTestOver.UseVisualStyleBackColor = true;
			this.btnTestOver.Click += new System.EventHandler(this.btnTestOver_Click);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.ForeColor = System.Drawing.Color.Gray;
			this.label12.Location = new System.Drawing.Point(621, 450);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(179, 12);
			this.label12.TabIndex = 53;
			this.label12.Text = "*输入标题点击测试文字进行预览";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(981, 511);
			this.Controls.Add(this.gpTitle);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.btnTestOver);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnTest);
			this.Controls.Add(this.txtFastText);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.imgGroupBox);
			this.Controls.Add(this.gbPre);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "封面模板制作器";
			this.picConMenu.ResumeLayout(false);
			this.imgGroupBox.ResumeLayout(false);
			this.imgGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picFlip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOpacity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.darkWhitePic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.negativePic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sunPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sharpenPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.originalPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cameoPic)).EndInit();
			this.gpTitle.ResumeLayout(false);
			this.gpTitle.PerformLayout();
			this.panelLineGrit.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudOutLight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudStorkeWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLineAr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudFontSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updY)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRowSpan)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudColSpan)).EndInit();
			this.panel3.ResumeLayout(false);
			this.gbPre.ResumeLayout(false);
			this.gbPre.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxEx1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
