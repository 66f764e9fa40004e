/*
 * Runs the title-screen editor dialog. It reads a template already loaded into main.pictureBoxEx1,
 * whose layers include a background, text groups, picture groups and a button group, and shows
 * those layers in the window's combo boxes and numeric boxes. Edits made in those controls are
 * written back onto the template items. makeTitle then saves the button images and the combined
 * picture into the project folders. Call init once after the constructor, because it builds the
 * button tables and the copies of the system data that the button methods read. The isInit flag is
 * set while code fills controls, so that several change handlers return early instead of writing
 * the values back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog_F;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._11;
using MelvoBex.Root;
using DataStructure;
using TitleTool;
using TextButton = MelvoBex.Control.SystemData.TextButton;
using File = System.IO.File;

namespace MelvoBex.Dialog_F._11
{
    /// <summary>
    /// Holds no controls of its own and reads and writes the TitleMake window's controls through
    /// the main reference.
    /// </summary>
    public class TitleMake_F
    {
        // 窗口
        private Dialog._11.TitleMake main;
        private object obj;

        // 数据结构字典
        private Hashtable btnHash;
        /// <summary>
        /// Maps keys 0 to 5 to the six checkboxes, in the same slot order as btnHash, buttonsEx and
        /// imgButton.
        /// </summary>
        private Hashtable chbHash;

        /// <summary>
        /// Filled by getDefaultButton with six null slots when default buttons are chosen;
        /// updateImgButton reads a null slot as "no custom button".
        /// </summary>
        public AvgButtonIndex[] buttonsExDefault;
        /// <summary>
        /// Deep copy of systemData.Title.ButtonsEx made in init. Slot i holds the index into
        /// allButtons and the X/Y position of title button i, and mouseMove changes those
        /// positions.
        /// </summary>
        public AvgButtonIndex[] buttonsEx;
        /// <summary>
        /// Deep copy of systemData.Buttons. Every AvgButtonIndex.Index used in this class indexes
        /// into this list.
        /// </summary>
        private List<AvgButton> allButtons;

        private string gameName = "";

        /// <summary>
        /// One ImageButton per title slot. A slot is null when it has no button or when the
        /// button's normal image failed to load.
        /// </summary>
        private ImageButton[] imgButton = new ImageButton[6];
        private ViewportBitmap backgroundImage;
        private List<ViewportBitmap> textList;
        private List<ViewportBitmap> otherImage;

        /// <summary>
        /// Scale of the preview. Mouse coordinates are divided by it to get project coordinates, so
        /// with 0.5 a mouse X of 100 becomes 200.
        /// </summary>
        private float zoom = 0.5f;
        private int d_x = 0;
        private int d_y = 0;

        /// <summary>
        /// Set to true while code fills controls itself. changeName, rdoHalfSelfChange,
        /// changeSelectHalf, setFont and setHalfPos return at once while it is true.
        /// </summary>
        private bool isInit = false;

        /// <summary>
        /// Holds one entry per character of the game name, built in init.
        /// </summary>
        private List<string> textNameList;

        private Hashtable tableHalf = new Hashtable();
        private ImageViewEx halfViewData;
        private Bitmap mainBitmap;
        /// <summary>
        /// Set by SelectionChanged to the last selected image item.
        /// </summary>
        private ImageViewEx currentSelect;
        /// <summary>
        /// Starts as an empty group, so the first getFontCount call in getCurrentTextGroup finds
        /// zero texts instead of null.
        /// </summary>
        private ImageViewGroupEx currentTextGroup = new ImageViewGroupEx();

        // 初始化（构造函数）
        public TitleMake_F(Dialog._11.TitleMake tm, string name, SystemData sd)
        {
            main = tm;
            // The name is put into the text box here, because init and changeName read the game
            // name from that box and not from a field.
            main.txtGameName.Text = name;
            this.systemData = sd;
        }
        /// <summary>
        /// The order of steps matters. The picture box is set to project size and zoomed first,
        /// then fonts are checked and the template is read into the controls, and only then are the
        /// button copies and lookup tables built.
        /// </summary>
        public void init()
        {
            textNameList = new List<string>();
            // Splits the name into one string per char; for example "ABC" gives "A", "B" and "C".
            for (int i = 0; i < main.txtGameName.Text.Length; i++)
            {
                textNameList.Add(main.txtGameName.Text.Substring(i, 1));
            }

            main.pictureBoxEx1.BorderStyle = BorderStyle.FixedSingle;
            main.pictureBoxEx1.Dock = DockStyle.Fill;
            // Sets the project screen size before setZoom, so the template is laid out at the
            // project resolution.
            main.pictureBoxEx1.ProjectSize = new System.Drawing.Size(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            main.panelPre.Controls.Add(main.pictureBoxEx1);
            main.pictureBoxEx1.setZoom();
            main.pictureBoxEx1.Refresh();

            // 把多余的字体也提示一下
            checkFont();
            // getData fills cboHalf and, through changeName, cboFont from the template items.
            getData();
            // These deep copies let button edits in the dialog act on copies and leave the objects
            // in systemData alone.
            buttonsEx = (AvgButtonIndex[])ProjectClass.DeepCopy(this.systemData.Title.ButtonsEx);
            allButtons = (List<AvgButton>)ProjectClass.DeepCopy(this.systemData.Buttons);
            // The tables are built after allButtons because updateImgButton uses all three
            // together.
            btnHash = setTxtBtnHash();
            chbHash = setChbHash();
            // A blank canvas at the project screen size, which getBitmap draws into.
            mainBitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
        }
        /// <summary>
        /// 没安装的字体使用时下载
        /// </summary>
        public void checkFont()
        {
            List<string> fontNoInstallList = new List<string>();
            List<string> fontList = new List<string>();
            // InstalledFontCollection lists the font families installed on the system. A name
            // counts as installed only on an exact string match with FontFamily.Name.
            InstalledFontCollection t = new InstalledFontCollection();
            FontFamily[] fs = t.Families;
            int count = fs.Length;
            foreach (ItemContainer item in main.pictureBoxEx1.Childrens)
            {
                if (!(item is ImageViewGroupEx)) continue;
                ImageViewGroupEx img = item as ImageViewGroupEx;
                if (!img.Isfontlist) continue;
                foreach (ItemContainer item1 in img.Members)
                {
                    if (!(item1 is ImageViewGroupEx)) continue;
                    ImageViewGroupEx img1 = item1 as ImageViewGroupEx;
                    if (!img1.Isfontlist) continue;
                    foreach (ItemContainer item2 in img1.Members)
                    {
                        if (!(item2 is TextImageEx)) continue;
                        // fontList holds every name already checked, so each distinct font is
                        // looked up against the installed list once.
                        if (fontList.IndexOf(((TextImageEx)item2).TextFont.OriginalFontName) < 0)
                        {
                            if (fontNoInstallList.IndexOf(((TextImageEx)item2).TextFont.OriginalFontName) >= 0)
                            {
                                continue;
                            }
                            bool isInstall = false;
                            for (int i = 0; i < count; i++)
                            {
                                string fontName = fs[i].Name;
                                if (((TextImageEx)item2).TextFont.OriginalFontName == fontName)
                                {
                                    isInstall = true;
                                    break;
                                }
                            }
                            if (!isInstall)
                            {
                                fontNoInstallList.Add(((TextImageEx)item2).TextFont.OriginalFontName);
                            }
                            fontList.Add(((TextImageEx)item2).TextFont.OriginalFontName);
                        }
                    }
                }
            }
            // The prompt appears only when at least one font is missing, and each missing name
            // goes on its own line.
            if (fontNoInstallList.Count > 0)
            {
                string msg = "检测到你电脑系统里未安装模版内使用的字体：";
                foreach (string value in fontNoInstallList)
                {
                    msg += "\n【" + value + "】";
                }
                msg += "\n是否下载正版方正字体？\n橙光与方正字库为战略合作伙伴，\n这些字体可以在橙光中随意使用，但请勿用于其他用途\n\n*下载完成后，请重启橙光工具";
                // Yes opens one download address per missing font through WebClass, with the
                // window handle as owner. No skips the download, and the dialog carries on in both
                // cases.
                if (DialogResult.Yes == MessageBox.Show(msg, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                {
                    foreach (string value in fontNoInstallList)
                    {
                        WebClass.openNetwork(WebClass.GetFontDownUrl(value), main.Handle);
                    }
                }
            }
        }
        /// <summary>
        /// 获取并更新系统数据
        /// </summary>
        private void getData()
        {
            if (main.pictureBoxEx1 == null) return;
            List<TextImageEx> list = new List<TextImageEx>();
            // Both lists are reset on every call, so repeated calls do not add to earlier results.
            otherImage = new List<ViewportBitmap>();
            textList = new List<ViewportBitmap>();

            // The picture combo lists the ImageViewEx members of the template's HalfGroup. Each is
            // wrapped in a halfItem and shown by its Name.
            main.cboHalf.DataSource = getHalfList(main.pictureBoxEx1.Tdc.HalfGroup.Members);
            main.cboHalf.ValueMember = "Name";

            // Goes through the top-level children. Picture groups are skipped because cboHalf
            // already covers them. Text groups rebuild the name text and cboFont through
            // changeName. A plain item of type Bg supplies the background image.
            for (int i = 0; i < main.pictureBoxEx1.Childrens.Count; i++)
            {
                if (main.pictureBoxEx1.Childrens[i] is ImageViewGroupEx)
                {
                    ImageViewGroupEx imgGroup = (ImageViewGroupEx)main.pictureBoxEx1.Childrens[i];

                    if (imgGroup.Ishalflist)
                    {
                        continue;
                    }
                    else if (imgGroup.Isfontlist)
                    {
                        // changeName runs once for each text group found, and each run picks the
                        // group again from the current name length.
                        changeName();
                    }
                    else if (imgGroup.Isbtnlist)
                    {

                    }
                }
                else
                {
                    // Every child that is not a group is cast to ImageViewEx, so a child of any
                    // other type would throw here.
                    ImageViewEx itemex = (ImageViewEx)main.pictureBoxEx1.Childrens[i];
                    if (itemex.ItemType == ItemContainerType.Bg)
                    {
                        // Keeps the Bg image so that rdoBgSelfChange can put it back; if more than
                        // one Bg item exists, the last one wins.
                        defautBack = itemex.Image;
                    }
                }

            }
            main.pictureBoxEx1.Invalidate();
        }

        private ImageViewEx backView;
        private SystemData systemData;
        private Image defautBack;
        

        /// <summary>
        /// 从模版类里获取立绘列表
        /// </summary>
        /// <param name="listItem"></param>
        /// <returns></returns>
        List<halfItem> getHalfList(List<ItemContainer> listItem)
        {
            List<halfItem> hList = new List<halfItem>();
            listItem.ForEach(item =>
            {
                if (item is ImageViewEx)
                {
                    hList.Add(new halfItem((ImageViewEx)item));
                }
            });
            return hList;
        }

        /// <summary>
        /// 初始化默认文字样式
        /// </summary>
        public void initFont()
        {
            main.txtBtnFont.setText("宋体", true);
            main.picColor.BackColor = Color.Orange;
            main.nudSize.Value = 12;
            main.nudTextX.Value = 1;
            main.nudTextY.Value = 2;
        }
        /// <summary>
        /// 动态 下拉选择控件 绑定
        /// </summary>
        /// <param name="list"></param>
        public void bindText(List<TextImageEx> list)
        {
            main.cboFont.DataSource = list;
            main.cboFont.ValueMember = "Name";
        }
        /// <summary>
        /// In default mode the custom button panel is locked and the template's own button group is
        /// shown. In custom mode the panel is unlocked, the template buttons are hidden, and the
        /// slots come from buttonsEx.
        /// </summary>
        public void btnChange()
        {
            if (main.rdoDefaultBtn.Checked)
            {
                main.panelBtn.Enabled = false;
                buttonsExDefault = getDefaultButton();
                updateImgButton(buttonsExDefault);
            }
            else
            {
                main.panelBtn.Enabled = true;
                updateImgButton(buttonsEx);
            }
            setButtonBisible(main.rdoDefaultBtn.Checked);
        }
        /// <summary>
        /// Only the first group flagged Isbtnlist is changed, then the preview is repainted.
        /// </summary>
        public void setButtonBisible(bool isVisible)
        {
            if (main.pictureBoxEx1.Childrens == null)
                return;
            //按钮
            foreach (ItemContainer item in main.pictureBoxEx1.Childrens)
            {
                if (item is ImageViewGroupEx)
                {
                    ImageViewGroupEx imgGroup = (ImageViewGroupEx)item;
                    if (imgGroup.Isbtnlist)
                    {
                        imgGroup.Visible = isVisible;
                        main.pictureBoxEx1.Invalidate();
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The first pass writes a label into each slot's text button. A null slot shows
        /// allButtons[0].Name with index 0. Slot 2 with Index 5 shows allButtons[5].Name in
        /// txtBtnCG.
        /// </summary>
        public void updateImgButton(AvgButtonIndex[] btn)
        {
            if (btn != null)
            {
                for (int i = 0; i < btn.Length; i++)
                {
                    if (btn[i] == null)
                    {
                        ((TextButton)btnHash[i]).setText(allButtons[0].Name, false, 0);
                    }
                    else
                    {
                        ((TextButton)btnHash[i]).setText(allButtons[btn[i].Index].Name, false, btn[i].Index);
                    }
                }
                // The checkbox loop starts at 1, so the slot 0 checkbox is not changed here. A box
                // is ticked when its slot has a button whose normal image has a non-empty name.
                for (int i = 1; i < 6; i++)
                {
                    ((CheckBox)chbHash[i]).Checked = btn[i] != null && allButtons[btn[i].Index].NoneImage.name != "";
                }
            }
            // The second pass builds the clickable ImageButton for each slot from the button's
            // normal and hover images.
            for (int i = 0; i < btn.Length; i++)
            {
                if (btn[i] != null)
                {
                    // Both images are loaded from Graphics\Button under the project path, using
                    // the file names stored on the button.
                    Image[] image = { ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\Button\\" + allButtons[btn[i].Index].NoneImage.name), ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\Button\\" + allButtons[btn[i].Index].MoveImage.name) };
                    // If the normal image fails to load, the slot's Index is reset to 0 in the
                    // array passed in, and the slot gets no ImageButton.
                    if (image[0] == null)
                    {
                        btn[i].Index = 0;
                        imgButton[i] = null;
                    }
                    else
                    {
                        // The position always comes from buttonsEx, whichever array was passed in
                        // as btn.
                        imgButton[i] = new ImageButton(image, buttonsEx[i].X, buttonsEx[i].Y, true, false);
                    }
                }
                else
                {
                    imgButton[i] = null;
                }
            }
        }
        /// <summary>
        /// 打开更多设置
        /// </summary>
        public void openMoreSet()
        {
            main.panelMore.Visible = !main.panelMore.Visible;
            if (main.panelMore.Visible)
            {
                main.lblMoreSet.Text = "↑收起设置↑";
                main.Height = main.panelMore.Location.Y + main.panelMore.Height + 20;
            }
            else
            {
                main.Height = main.panelMore.Location.Y + 25;
                main.lblMoreSet.Text = "↓更多设置↓";
            }
            WindowClass.SceneCenter(main);
        }

		/// <summary>
		/// 生成封面
		/// </summary>
		public void makeTitle()
		{
			main.pictureBoxEx1.ProjectSize = new System.Drawing.Size(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
			// Hiding the buttons before GetCombineImage keeps them out of the saved background
			// picture.
			setButtonBisible(false);

            if (main.rdoDefaultBtn.Checked && main.pictureBoxEx1.Childrens != null)
            {
                foreach (ItemContainer item in main.pictureBoxEx1.Childrens)
                {
                    if (item is ImageViewGroupEx)
                    {
                        ImageViewGroupEx imgGroup = (ImageViewGroupEx)item;
                        if (imgGroup.Isbtnlist)
                        {
                            // Member j of the button group fills slot j, so Title.BIndex and
                            // Title.ButtonsEx need at least as many slots as the group has
                            // members.
                            for (int j = 0; j < imgGroup.Members.Count; j++)
                            {
                                AvgButtonIndex btnIndex = new AvgButtonIndex(0, 0, 0);
                                ImageViewGroupEx btnGroup = (ImageViewGroupEx)imgGroup.Members[j];
                                // A hidden or empty slot is reset to button index 0 at position
                                // (0, 0).
                                if (btnGroup.Visible == false || btnGroup.Members.Count == 0)
                                {
                                    SystemWin.systemData.Title.BIndex[j] = 0;
                                    SystemWin.systemData.Title.ButtonsEx[j] = btnIndex;
                                    continue;
                                }
                                // Normal and hover file names. An entry keeps an empty name when
                                // its save fails.
                                FileName[] fn_ary = new FileName[]
                                {
                                    new FileName(FileName.typeF.Image, ""),
                                    new FileName(FileName.typeF.Image, "")
                                };

                                // ii counts the saves that worked, so the saved names fill fn_ary
                                // from the front.
                                int ii = 0;
                                for (int k = 0; k < btnGroup.Members.Count; k++)
                                {
                                    ImageViewEx img_item = (ImageViewEx)btnGroup.Members[k];
                                    // Each image is saved as a PNG in Graphics\Button under the
                                    // item's own Name.
                                    String name = TempVar.ProjectPath + "\\Graphics\\Button\\" + img_item.Name;

                                    if (ImageClass.SaveImagePng(img_item.EffectImage, name))
                                    {
                                        fn_ary[ii] = new FileName(FileName.typeF.Image, FileClass.getSubFileName(name));
                                        ++ii;
                                    }
                                    // The slot position comes from the last image processed. The
                                    // loop stops after k = 1, so a group of three images saves
                                    // only the first two and takes its position from the second.
                                    btnIndex = new AvgButtonIndex(0, img_item.Left, img_item.Top);
                                    if (k >= 1)
                                        break;
                                }
                                AvgButton btn = new AvgButton(fn_ary, btnGroup.Name, 0, 0);
                                SystemWin.systemData.Buttons.Add(btn);
                                // The chained assignment gives BIndex[j] and btnIndex.Index the
                                // same value, this.systemData.Buttons.Count - 1.
                                SystemWin.systemData.Title.BIndex[j] = btnIndex.Index = this.systemData.Buttons.Count - 1;
                                SystemWin.systemData.Title.ButtonsEx[j] = btnIndex;
                            }
                            // Only the first button group is exported.
                            break;
                        }
                    }
                }
            }
            Image combinedImage = main.pictureBoxEx1.GetCombineImage();
            String path = TempVar.Pdata.Project_path + "\\Graphics\\Background\\";
            int index = 1;
            // Finds the first free name. If Title_1.jpg and Title_2.jpg already exist, newName
            // becomes Title_3, and .jpg is added after the loop.
            while (true)
            {
                if (File.Exists(path + "Title_" + index + ".jpg"))
                {
                    index++;
                }
                else
                {
                    main.newName = path + "Title_" + index;
                    break;
                }
            }
            main.newName += ".jpg";
            // On success the user is told, isOk is set for the caller, setApp(true) runs and the
            // window closes. On failure the window stays open so the user can retry.
            if (ImageClass.SaveImageJpg(combinedImage, main.newName))
            {
                MessageBox.Show("保存成功！", "提示");
                main.isOk = true;
                SystemWin.setApp(true);
                main.Close();
                return;
            }
            MessageBox.Show("保存失败！请重试。", "提示");
		}


		/** <summary>
		 * 替换背景
		 * </summary> */
		public void rdoBgSelfChange()
        {
            main.txtBg.Enabled = main.rdoBgSelf.Checked;
            if (main.rdoBgSelf.Checked)
            {
                if (main.txtBg.returns != null)
                {
                    changeBg();
                }
            }
            else
            {
                foreach (ImageViewEx img in main.pictureBoxEx1.Tdc.Imageex)
                {
                    if (!img.IsFloat)
                    {
                        if (defautBack == null)
                            img.Image = null;
                        else
                            img.Image = new Bitmap(defautBack);
                        break;
                    }
                }
                main.pictureBoxEx1.Invalidate();
            }
        }
        /// <summary>
        /// Default mode puts the picture back to its template image. Custom mode reuses the image
        /// from the last setHalf, if any. Size is the image size times PercentX/PercentY, so a
        /// 400x600 image at 50 percent becomes 200x300. isDefault keeps the choice for
        /// changeSelectHalf.
        /// </summary>
        public void rdoHalfSelfChange()
        {
            if (isInit)
                return;
            main.panelHalf.Enabled = main.rdoHalfSelf.Checked;
            halfItem hole = main.cboHalf.SelectedItem as halfItem;
            if (hole == null)
                return;
            if (main.rdoHalfDefault.Checked)
            {
                hole.halfView.Visible = true;
                hole.halfView.Image = hole.defaultImg;
                hole.halfView.Width = (int)(hole.halfView.Image.Width * hole.halfView.PercentX / 100.0);
                hole.halfView.Height = (int)(hole.halfView.Image.Height * hole.halfView.PercentY / 100.0);
                main.nudZoom.Value = hole.halfView.PercentX;
                hole.isDefault = true;
            }
            else
            {// 选择自定义
             //如果图未保存，则使用未保存的图片
                if (hole.selfImg != null)
                {
                    hole.halfView.Image = hole.selfImg;
                    hole.halfView.Width = (int)(hole.halfView.Image.Width * hole.halfView.PercentX / 100.0);
                    hole.halfView.Height = (int)(hole.halfView.Image.Height * hole.halfView.PercentY / 100.0);
                    main.txtBtnHalf.setText(hole.selfImgName, true);
                    main.nudZoom.Value = hole.halfView.PercentX;
                }
                else
                {
                    // With no custom image yet, only the file label is cleared and the picture
                    // keeps its current image.
                    main.txtBtnHalf.setText("", true);
                }
                hole.isDefault = false;
            }
            main.pictureBoxEx1.Invalidate();
        }

		/// <summary>
		/// Loads the path from txtBg.returns[0] into the first non-floating item. If the load
		/// fails, both Image and EffectImage are cleared.
		/// </summary>
		public void changeBg()
		{
			foreach (ImageViewEx img in main.pictureBoxEx1.Tdc.Imageex)
			{
				if (!img.IsFloat)
				{
					Image newImg = ImageClass.loadImage(main.txtBg.returns[0].ToString());
					if (newImg == null)
						img.Image = img.EffectImage = null;
					else
						img.Image = new Bitmap(newImg);
					break;
				}
			}

			main.pictureBoxEx1.Invalidate();
		}

        /// <summary>
        /// Picks the text group for the trimmed name length, then gives its text items one
        /// character each, in order. Items past the end of the name are hidden. For "ABC" and a
        /// four-text group, three texts show A, B and C, the fourth is hidden, and cboFont lists
        /// three items.
        /// </summary>
        public void changeName()
        {
            if (isInit)
                return;
            ImageViewGroupEx imgGroup = getCurrentTextGroup(main.txtGameName.Text.Trim().Length);
            // If no group is found, the previous currentTextGroup stays in use.
            if (imgGroup != null && imgGroup.Members.Count > 0)
            {
                currentTextGroup = imgGroup;
            }
            currentTextGroup.Visible = true;
            List<TextImageEx> list = new List<TextImageEx>();
            int index = 0;
            for (int i = 0; i < currentTextGroup.Members.Count; i++)
            {
                if (currentTextGroup.Members[i] is TextImageEx)
                {
                    TextImageEx textex = (TextImageEx)currentTextGroup.Members[i];
                    textex.Visible = false;
                    if (index > main.txtGameName.Text.Length - 1)
                        continue;
                    textex.Visible = true;
                    textex.Text = textex.Name = main.txtGameName.Text.Substring(index, 1);
                    list.Add(textex);
                    index++;
                }
            }
            bindText(list);
            main.pictureBoxEx1.Invalidate();
        }
        /// <summary>
        /// 根据名称长度切换组
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private ImageViewGroupEx getCurrentTextGroup(int count)
        {
            // Ends the recursion: a count that has dropped to 0, or an empty FontGroup, gives
            // null.
            if (count <= 0 || main.pictureBoxEx1.Tdc.FontGroup.Members.Count == 0)
                return null;
            bool isFind = false;
            // 如果该组数量和文字数刚好对应，直接切换
            if (getFontCount(currentTextGroup.Members) == count)
            {
                foreach (ItemContainer item in currentTextGroup.Members)
                {
                    item.Visible = true;
                }
                return currentTextGroup;
            }
            else
            {
                ImageViewGroupEx hitImgGroup = null;
                foreach (ImageViewGroupEx textGroup in main.pictureBoxEx1.Tdc.FontGroup.Members)
                {
                    // Groups after the match are hidden too, but their items' Visible flags are
                    // not changed.
                    textGroup.Visible = false;
                    // 获取该组中文本控件数量
                    int number = getFontCount(textGroup.Members);
                    if (isFind)
                    {
                        continue;
                    }
                    else
                    {
                        if (count == number)
                        {
                            textGroup.Visible = true;
                            isFind = true;
                            hitImgGroup = textGroup;
                        }
                        foreach (ItemContainer item in textGroup.Members)
                        {
                            item.Visible = isFind;
                        }
                        continue;
                    }
                }
                // 找到后，切换结束
                if (isFind) return hitImgGroup;
                // 没找打，十递归，取当前字符串-1的列表
                count--;
                return this.getCurrentTextGroup(count);
            }

        }
        /// <summary>
        /// Counts only TextImageEx members; images and nested groups in the list are not counted.
        /// </summary>
        private int getFontCount(List<ItemContainer> list)
        {
            int count = 0;
            foreach (ItemContainer item in list)
            {
                if (item is TextImageEx)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 下拉切换文字和立绘的属性面板
        /// </summary>
        /// <param name="e"></param>
        public void SelectionChanged(PictureBoxEx.SelectionChangedEventArgs e)
        {
            try
            {
                if (this.main.pictureBoxEx1.SelectedItem == null) return;
                ImageViewEx imgView = this.main.pictureBoxEx1.SelectedItem as ImageViewEx;
                if (imgView == null) return;
                isInit = true;
                currentSelect = imgView;
                TextImageEx textex;
                ImageViewEx halfview;
                if (imgView is TextImageEx)
                {
                    main.gbText.Enabled = true;
                    main.panelBtn.Enabled = false;
                    textex = (TextImageEx)imgView;
                    main.txtBtnFont.setText(textex.TextFont.OriginalFontName, false);
                    main.txtBtnFont.objs = new string[] { textex.TextFont.OriginalFontName };
                    main.txtBtnFont.returns = new string[] { textex.TextFont.OriginalFontName };

                    main.nudSize.Value = (int)textex.TextFont.Size;
                    main.nudTextX.Value = textex.Left;
                    main.nudTextY.Value = textex.Top;
                    main.picColor.BackColor = textex.ForeBrush;
                }
                else if (imgView != null)
                {
                    halfview = imgView;
                    if (!main.rdoHalfDefault.Checked)
                    {
                        main.txtBtnHalf.setText(halfview.Name, true);
						main.txtBtnHalf.returns = new string[] { halfview.Name };
					}
                    main.nudHalfX.Value = halfview.Left;
                    main.nudHalfY.Value = halfview.Top;
                    // Only the upper limit of the zoom box is clamped.
                    if (halfview.PercentX > main.nudZoom.Maximum)
                        main.nudZoom.Value = main.nudZoom.Maximum;
                    else
                        main.nudZoom.Value = halfview.PercentX;
                }
                isInit = false;
            }
            catch
            {
                isInit = false;
            }
        }

        /// <summary>
        /// 实时更新立绘和文字X Y坐标显示面板
        /// </summary>
        public void mouseMoveEx()
        {
            ImageViewEx ctrl = main.pictureBoxEx1.SelectedItem as ImageViewEx;
            if (ctrl == null) return;
            if (ctrl is TextImageEx)
            {
                TextImageEx textex = (TextImageEx)ctrl;
                main.nudTextX.Value = textex.Left;
                main.nudTextY.Value = textex.Top;
            }
            else if (ctrl is ButtonImgViewEx)
            {
                ButtonImgViewEx btn = (ButtonImgViewEx)ctrl;
                main.nudBtnX.Value = btn.Left;
                main.nudBtnY.Value = btn.Top;
            }
            else
            {
                ImageViewEx halfview = ctrl;
                if (halfview.IsFloat)
                {
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Shows the most used picture name and sets the picture selector's file path under
        /// Graphics.
        /// </summary>
        public void guessHalf()
        {
            main.lblHalf.Text = getHalf();
            main.txtBtnHalf.setText(main.lblHalf.Text, true);
            main.txtBtnHalf.returns = new string[] { TempVar.ProjectPath + "\\Graphics\\" + main.lblHalf.Text };
        }

        /// <summary>
        /// Does nothing while isInit is set. A plain item is selected on the canvas. A halfItem
        /// also sets the two radio buttons from isDefault and shows the saved file name in custom
        /// mode.
        /// </summary>
        public void changeSelectHalf(ComboBox cbo)
        {
            if (isInit)
            {
                return;
            }
            else if (cbo.SelectedItem is ItemContainer)
            {
                ItemContainer item = cbo.SelectedItem as ItemContainer;
                if (item != null)
                {
                    main.pictureBoxEx1.SelectedItem = item;
                }
            }
            else
            {
                halfItem hole = cbo.SelectedItem as halfItem;
                if (hole != null)
                {
                    main.pictureBoxEx1.SelectedItem = hole.halfView;
                    main.rdoHalfDefault.Checked = hole.isDefault;
                    main.rdoHalfSelf.Checked = !hole.isDefault;
                    if (!hole.isDefault)
                    {
                        if (hole.selfImgName!=null)
                        {
                            main.txtBtnHalf.setText(hole.selfImgName, true);
                        }
                    }
                }
            }
        }

        // 设置立绘名称
        public void setHalf()
        {
            // Applies the chosen file to the selected picture. If the load fails, the picture and
            // the saved custom image are cleared. On success, both the view and selfImg get their
            // own copies, and the view is sized by PercentX/PercentY.
            if (main.cboHalf.SelectedIndex < 0) return;
            halfItem hole = main.cboHalf.SelectedItem as halfItem;
            if (hole == null) return;
            hole.selfImgName = main.txtBtnHalf.TextEX;
            string halfPath = main.txtBtnHalf.returns[0].ToString();
            Image img = ImageClass.loadImage(halfPath);
            if (img == null)
            {
                hole.halfView.Image = null;
                hole.halfView.EffectImage = null;
                hole.selfImg = null;
                main.pictureBoxEx1.Invalidate();
            }
            else
            {
                hole.halfView.Visible = true;
                hole.halfView.Image = new Bitmap(img);
                hole.selfImg = new Bitmap(img);
                int w = hole.halfView.Width;
                int h = hole.halfView.Height;
                hole.halfView.Width = (int)(hole.halfView.Image.Width * hole.halfView.PercentX / 100.0);
                hole.halfView.Height = (int)(hole.halfView.Image.Height * hole.halfView.PercentY / 100.0);
                main.nudZoom.Value = hole.halfView.PercentX;
                main.pictureBoxEx1.Invalidate();
            }
        }
        // 替换字体
        public void setFont()
        {
            // Needs a chosen font and a selected text. The Font is built from returns[0] with the
            // size cast to int, then colour and position are copied from the controls.
            if (isInit || main.txtBtnFont.returns == null || main.cboFont.SelectedItem == null)
                return;
            ItemContainer item = main.cboFont.SelectedItem as ItemContainer;
            if (item is TextImageEx)
            {
                TextImageEx textex = (TextImageEx)item;
                textex.TextFont = new Font(Convert.ToString(main.txtBtnFont.returns[0]), (int)main.nudSize.Value);

                main.txtBtnFont.setText(Convert.ToString(main.txtBtnFont.returns[0]), false);
                textex.ForeBrush = main.picColor.BackColor;
                textex.Left = (int)main.nudTextX.Value;
                textex.Top = (int)main.nudTextY.Value;
                main.pictureBoxEx1.Invalidate();
            }
        }
        // 设置文字颜色
        public void setTextColor()
        {
            // Only a confirmed colour is applied, and setFont then uses it for the selected text.
            ColorDialogEX dialog = new ColorDialogEX(true);
            dialog.ShowDialog();
            if (dialog.ok)
            {
                main.picColor.BackColor = dialog.returnColor;
                setFont();
            }
        }
        public void setHalfPos()
        {
            // In custom mode, a picture file must have been chosen before its position can change.
            if (isInit || main.cboHalf.SelectedItem == null || (!main.rdoHalfDefault.Checked && main.txtBtnHalf.returns == null))
                return;
            halfItem cbo = main.cboHalf.SelectedItem as halfItem;
            if (cbo != null)
            {
                if (cbo.halfView != null)
                {
                    cbo.halfView.Left = (int)main.nudHalfX.Value;
                    cbo.halfView.Top = (int)main.nudHalfY.Value;
                    main.pictureBoxEx1.Invalidate();
                }
            }
        }
        /// <summary>
        /// A single percentage sets both width and height, so 80 on a 500x1000 image gives 400x800.
        /// Unlike setHalfPos, this does not check isInit.
        /// </summary>
        public void setHalfZoom()
        {
            if (main.cboHalf.SelectedItem == null)
                return;
            int value = (int)main.nudZoom.Value;
            halfItem cbo = main.cboHalf.SelectedItem as halfItem;
            if (cbo == null || cbo.halfView.Image == null)
                return;
            cbo.halfView.Width = (int)(value / 100.0 * cbo.halfView.Image.Width);
            cbo.halfView.Height = (int)(value / 100.0 * cbo.halfView.Image.Height);
            main.pictureBoxEx1.Invalidate();
        }
        /// <summary>
        /// 预览
        /// </summary>
        public void preview()
        {
            // Sets the project size again before combining, so the preview matches the saved size.
            main.pictureBoxEx1.ProjectSize = new System.Drawing.Size(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            PriviewWindow pgw = new PriviewWindow(
                TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height
				, main.pictureBoxEx1.GetCombineImage()
            );
            pgw.ShowDialog();
        }

        public void drawAll(Graphics g, bool isTest = false)
        {
        }

		/// <summary>
		/// Draws onto mainBitmap in this layer order: background, other images, text, buttons. Each
		/// later layer is painted over the ones before it.
		/// </summary>
		private void getBitmap()
        {
			if (mainBitmap == null)
				return;
			Graphics g = Graphics.FromImage(mainBitmap);
			g.Clear(Color.Transparent);
			g.SmoothingMode = SmoothingMode.HighQuality;
			if (backgroundImage != null)
				backgroundImage.draw(g, 0, 0, 0, 0);

			int ii;
			if (otherImage != null)
			{
				for (ii = 0; ii < otherImage.Count; ii++)
				{
					otherImage[ii].draw(g, 0, 0, 0, 0);
				}
			}
			if (textList != null)
			{
				for (ii = 0; ii < textList.Count; ii++)
				{
					textList[ii].draw(g, 0, 0, 0, 0);
				}
			}
			for (ii = 0; ii < this.imgButton.Length; ii++)
			{
				if (null == this.imgButton[ii])
					continue;
				// The position is set again from buttonsEx before each draw, so a drag shows at
				// once.
				this.imgButton[ii].setXY(buttonsEx[ii].X, buttonsEx[ii].Y);
				this.imgButton[ii].drawButton(g, 0, 0);
			}
			g.Dispose();
        }

        int moveX1;
        int moveY1;
        int moveX2;
        int moveY2;
        bool isSelectButton = false;
        /// <summary>
        /// On a button hit, stores the mouse position and the button's position in project
        /// coordinates, which mouseMove uses to compute the drag.
        /// </summary>
        public void mouseDown(MouseEventArgs e)
        {
            if (isMoveButton(e))
            {
                moveX1 = (int)(e.X / zoom);
                moveY1 = (int)(e.Y / zoom);
                moveX2 = buttonsEx[SelectButtonIndex].X;
                moveY2 = buttonsEx[SelectButtonIndex].Y;
                setShowXY(moveX2, moveY2);
            }
        }
		int SelectButtonIndex = -1;
		/// <summary>
		/// 移动按钮
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		bool isMoveButton(MouseEventArgs e)
        {
            // Clears any earlier selection first. Buttons are tested in slot order, and the first
            // hit wins.
            clearSelect();
            bool result = false;
            for (int i = 0; i < imgButton.Length; i++)
            {
                if (imgButton[i] == null)
                    continue;
                if(imgButton[i].Click(e, zoom, d_x, 0))
                {
                    SelectButtonIndex = i;
                    result = true;
                    break;
                }
            }
            return result;
        }
        public void mouseMove(MouseEventArgs e)
        {
            if (isSelectButton)
            {
                // The new position is the start position plus the mouse movement. At zoom 0.5,
                // pressing at (100, 50) gives (200, 100). With the button at (300, 400), moving to
                // (110, 50) gives (220, 100), so x = 300 - 200 + 220 = 320.
                int x = moveX2 - moveX1 + (int)(e.X / zoom);
                int y = moveY2 - moveY1 + (int)(e.Y / zoom);
                buttonsEx[SelectButtonIndex].X = x;
                buttonsEx[SelectButtonIndex].Y = y;
                setShowXY(buttonsEx[SelectButtonIndex].X, buttonsEx[SelectButtonIndex].Y);
            }
        }
        public void mouseLeave()
        {
            clearSelect();
        }
        /// <summary>
        /// Clears the drag state and the selected slot, and clears the selected and moving flags on
        /// every button.
        /// </summary>
        void clearSelect()
        {
            isSelectButton = false;
            SelectButtonIndex = -1;
            for (int i = 0; i < imgButton.Length; i++)
            {
                if (imgButton[i] == null)
                    continue;
                imgButton[i].IsSelect = false;
                imgButton[i].isMove = false;
            }
        }
        public void setShowXY(int x, int y)
        {
            // Sets the guard flag while filling the boxes, so value-changed handlers that check it
            // do not run.
            isInit = true;
            main.nudBtnX.Value = x;
            main.nudBtnY.Value = y;
            isInit = false;
        }
        /// <summary>
        /// The keys 0 to 5 must follow the same slot order as buttonsEx and imgButton, because
        /// updateImgButton looks them up by slot.
        /// </summary>
        public Hashtable setTxtBtnHash()
        {
            Hashtable hash = new Hashtable();
            hash.Add(0, main.txtBtnStart);
            hash.Add(1, main.txtBtnReload);
            hash.Add(2, main.txtBtnCG);
            hash.Add(3, main.txtBtnBGM);
            hash.Add(4, main.txtBtnGameSet);
            hash.Add(5, main.txtBtnExit);
            return hash;
        }
        public Hashtable setChbHash()
        {
            Hashtable hash = new Hashtable();
            hash.Add(0, main.chbStart);
            hash.Add(1, main.chbReload);
            hash.Add(2, main.chbCG);
            hash.Add(3, main.chbBGM);
            hash.Add(4, main.chbGameSet);
            hash.Add(5, main.chbExit);
            return hash;
        }
        AvgButtonIndex[] getDefaultButton()
        {
            // Six slots, matching the number of title buttons used throughout.
            AvgButtonIndex[] result = new AvgButtonIndex[6];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = null;
            }
            return result;
        }
        /// <summary>
        /// Counts how often each picture name is used across all maps. Move-picture commands count
        /// when the name is not empty. Show-picture commands count only with exactly 11 parameters,
        /// or more than 12 with parameter 11 equal to "0", so exactly 12 never counts. Both kinds
        /// skip the first-parameter values listed.
        /// </summary>
        public string getHalf()
        {
            string half = "";
            Hashtable halfHash = new Hashtable();
            for (int j = 0; j < TempVar.Pdata.Story_tree.List.Count; j++)
            {
                MapInfo map = TempVar.Pdata.Story_tree.List[j];
                for (int i = 0; i < map.List.Count; i++)
                {
                    EventCommand line = map.List[i];
                    if (line.Code == EventCommand.EventID.xs显示图片 && line.Parameter[0] != "1" && line.Parameter[0] != "2" && line.Parameter[0] != "23")
                    {
                        if (line.Parameter.Length == 11 || (line.Parameter.Length > 12 && line.Parameter[11] == "0"))
                        {
                            string imageName = line.Parameter[1];
                            if (halfHash[imageName] == null)
                            {
                                halfHash.Add(imageName, 1);
                            }
                            else
                            {
                                int useCount = Convert.ToInt32(halfHash[imageName].ToString()) + 1;
                                halfHash[imageName] = useCount;
                            }
                        }
                    }
                    if (line.Code == EventCommand.EventID.yd移动图片 && line.Parameter[0] != "1" && line.Parameter[0] != "2" && line.Parameter[0] != "23")
                    {
                        string imageName = line.Parameter[1];
                        if (imageName != "")
                        {
                            if (halfHash[imageName] == null)
                            {
                                halfHash.Add(imageName, 1);
                            }
                            else
                            {
                                int useCount = Convert.ToInt32(halfHash[imageName].ToString()) + 1;
                                halfHash[imageName] = useCount;
                            }
                        }
                    }
                }
            }
            int count = 0;
            foreach (string key in halfHash.Keys)
            {
                int useCount = Convert.ToInt32(halfHash[key].ToString());
                // Because the test is strict, a tie keeps the key met first, and Hashtable key
                // order is not insertion order.
                if (useCount > count)
                {
                    count = useCount;
                    half = key;
                }
            }
            // If no picture is used anywhere, a random file from Graphics\Half is picked. The
            // result stays empty if that folder has no files.
            if (half == "")
            {
                string[] files = FileClass.getFolderFiles(TempVar.ProjectPath + "\\Graphics\\Half");
                if (files != null && files.Length > 0)
                {
                    Random random = new Random();
                    int index = random.Next(0, files.Length);
                    half = FileClass.getFileNameAfter(files[index]);
				}
            }
            return half;
        }
	}
}
