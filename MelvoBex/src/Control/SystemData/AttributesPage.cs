/*
 * Edits a character-attributes screen stored in the system data's custom UI list. Loading finds
 * that screen's CustomUIData, or builds one from a chosen UI file, and hands it to an
 * AttributesPage_F helper that draws, drags and lays out the preview. Each designer control's
 * event is passed on to that helper, and most handlers then call SystemWin.setApp(true). Loading
 * must run before any handler other than picUI_Paint can work. BuildEventCommands turns the edited
 * ChaAttributes into the screen's ControlList and LoadEvent commands, adding any names it needs to
 * the project's game string table through GetAttString.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Dialog._2;

namespace MelvoBex.Control.SystemData
{
    public partial class AttributesPage : UserControl
    {
        /// <summary>
        /// Built in Loading from this page and attUIData and null before that. Only picUI_Paint
        /// checks for null, so every other handler relies on Loading having run first.
        /// </summary>
        private AttributesPage_F function;
        /// <summary>
        /// UI存储结构变量
        /// </summary>
        private CustomUIData attUIData;

        /// <summary>
        /// Only creates the designer controls; data is bound later by Loading.
        /// </summary>
        public AttributesPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载页面上所有的控件
        /// </summary>
        public void Loading()
        {
            // A disabled page is skipped. Loading disables the page itself when GetAttributes
            // finds or creates nothing, so later calls then do nothing.
            if (!this.Enabled) return;

            //UI存储结构
            attUIData = GetAttributes();
            // A null result means no Attributes screen exists and file selection gave nothing
            // usable. The page is disabled, but the helper below is still created with the null
            // data.
            if (attUIData == null)
                this.Enabled = false;

            //UI功能
            function = new AttributesPage_F(this, attUIData);
            // Value-changed handlers check function.IsLoading and ignore changes raised while it
            // is true.
            function.Init();
        }
        #region 图片
        /// <summary>
        /// Each image-chooser handler passes its own TextButton and the matching AttImageType to
        /// the same textOver routine, which tells it which part of the screen the chosen file
        /// belongs to.
        /// </summary>
        private void tbAttributesImage_TextSetOver(object sender, EventArgs e)
        {
            //选择属性背景图
            function.textOver(tbAttributesImage, AttImageType.AttImage);
            SystemWin.setApp(true);
        }
        private void tbBgImage_TextSetOver(object sender, EventArgs e)
        {
            //选择立绘背景图
            function.textOver(tbBgImage, AttImageType.BackImage);
            SystemWin.setApp(true);
        }
        private void tbHalfImage_TextSetOver(object sender, EventArgs e)
        {
            //选择立绘图
            function.textOver(tbHalfImage, AttImageType.HalfImage);
            SystemWin.setApp(true);
        }
        private void tbNameImage_TextSetOver(object sender, EventArgs e)
        {
            //选择姓名图
            function.textOver(tbNameImage, AttImageType.NameImage);
            SystemWin.setApp(true);
        }
        private void tbVarBarBgImage_TextSetOver(object sender, EventArgs e)
        {
            //选择数值条背景图
            function.textOver(tbVarBarBgImage, AttImageType.VarBarBackImage);
            SystemWin.setApp(true);
        }
        /// <summary>
        /// Wired to tbVarBarDragImage in the designer; it maps that control to VarBarDragImage.
        /// </summary>
        private void tbVarBarDrogImage_TextSetOver(object sender, EventArgs e)
        {
            //选择数值条拖动图
            function.textOver(tbVarBarDragImage, AttImageType.VarBarDragImage);
            SystemWin.setApp(true);
        }
        private void tbCloseButtonImage_TextSetOver(object sender, EventArgs e)
        {
            //选择关闭按钮图
            function.textOver(tbCloseButtonImage, AttImageType.CloseButtonImage);
            SystemWin.setApp(true);
        }
        /// <summary>
        /// Convert.ToInt32 turns a null first return into 0 and throws FormatException on
        /// non-numeric text.
        /// </summary>
        private void tbAttributeMax_TextSetOver(object sender, EventArgs e)
        {
            //选择属性最大值
            function.SetAttributeMax(Convert.ToInt32(tbAttributeMax.returns[0]));
        }
        /// <summary>
        /// Runs on every keystroke and sends the whole current text; there is no IsLoading guard
        /// here.
        /// </summary>
        private void tbNameText_TextChanged(object sender, EventArgs e)
        {
            //指定姓名
            function.InputName(tbNameText.Text);
        }
        /// <summary>
        /// Both count handlers pass both values, so the layout is rebuilt from the pair whichever
        /// box changed. The designer limits the count to 1..20 and the columns to 1..9999.
        /// </summary>
        private void nudAttributeCount_ValueChanged(object sender, EventArgs e)
        {
            //属性总数
            if (function.IsLoading) return;
            function.ChangeAttLayout(nudAttributeCount.Value, nudColumnCount.Value);
            SystemWin.setApp(true);
        }
        private void nudColumnCount_ValueChanged(object sender, EventArgs e)
        {
            //属性列数
            if (function.IsLoading) return;
            function.ChangeAttLayout(nudAttributeCount.Value, nudColumnCount.Value);
            SystemWin.setApp(true);
        }
        /// <summary>
        /// Both spacing handlers likewise pass the row and column pair; each box accepts
        /// -9999..9999.
        /// </summary>
        private void nubRowSpacing_ValueChanged(object sender, EventArgs e)
        {
            //属性行间距
            if (function.IsLoading) return;
            function.ChangeRowColumnSpacing(nubRowSpacing.Value, nubColumnSpacing.Value);
            SystemWin.setApp(true);
        }
        private void nubColumnSpacing_ValueChanged(object sender, EventArgs e)
        {
            //属性列间距
            if (function.IsLoading) return;
            function.ChangeRowColumnSpacing(nubRowSpacing.Value, nubColumnSpacing.Value);
            SystemWin.setApp(true);
        }
        /// <summary>
        /// Skipped while a mouse drag is in progress, so values changed during the drag do not also
        /// go through ChangeOtherLayout.
        /// </summary>
        private void nubSelectX_ValueChanged(object sender, EventArgs e)
        {
            //移动X坐标
            if (function.IsMouseDraging || function.IsLoading) return;
            function.ChangeOtherLayout(nubSelectX.Value, nubSelectY.Value);
            SystemWin.setApp(true);
        }
        private void nubSelectY_ValueChanged(object sender, EventArgs e)
        {
            //移动Y坐标
            if (function.IsMouseDraging || function.IsLoading) return;
            function.ChangeOtherLayout(nubSelectX.Value, nubSelectY.Value);
            SystemWin.setApp(true);
        }
        /// <summary>
        /// Same drag and loading guard as the selection coordinates, but it moves the half image
        /// through ChangeHalfLayout.
        /// </summary>
        private void nubHalfX_ValueChanged(object sender, EventArgs e)
        {
            //立绘X
            if (function.IsMouseDraging || function.IsLoading) return;
            function.ChangeHalfLayout(nubHalfX.Value, nubHalfY.Value);
            SystemWin.setApp(true);
        }
        private void nubHalfY_ValueChanged(object sender, EventArgs e)
        {
            //立绘Y
            if (function.IsMouseDraging || function.IsLoading) return;
            function.ChangeHalfLayout(nubHalfX.Value, nubHalfY.Value);
            SystemWin.setApp(true);
        }
        #endregion

        #region 布局
        /// <summary>
        /// Paint can fire before Loading has created the helper, hence the null check.
        /// </summary>
        private void picUI_Paint(object sender, PaintEventArgs e)
        {
            if (function != null)
                function.drawUI(sender, e);
        }
        private void picUI_MouseDown(object sender, MouseEventArgs e)
        {
            function.MouseDownPictureBox(sender, e);
        }
        private void picUI_MouseMove(object sender, MouseEventArgs e)
        {
            // setApp is called only while the apply button is disabled and the left button is
            // held, so a left-button drag calls it once rather than on every move event.
            function.MouseMovePictureBox(sender, e);
            //设置按钮是否可用
            if (!SystemWin.buttonApp.Enabled && e.Button == MouseButtons.Left)
                SystemWin.setApp(true);
        }
        private void picUI_MouseUp(object sender, MouseEventArgs e)
        {
            function.MouseUpPictureBox(sender, e);
        }
        /// <summary>
        /// InputName is called again after the dialog whether it was confirmed or cancelled,
        /// re-sending the current name text.
        /// </summary>
        private void picNameColor_Click(object sender, EventArgs e)
        {
            //姓名颜色
            ColorDialogEX f = new ColorDialogEX(picNameColor.BackColor);
            f.ShowDialog();
            if (f.ok)
            {
                picNameColor.BackColor = f.returnColor;
                function.SetNameColor(f.returnColor);
                SystemWin.setApp(true);
            }
            function.InputName(tbNameText.Text);
        }
        /// <summary>
        /// The preview is repainted even when the colour dialog is cancelled.
        /// </summary>
        private void picValueColor_Click(object sender, EventArgs e)
        {
            //属性颜色
            ColorDialogEX f = new ColorDialogEX(picValueColor.BackColor);
            f.ShowDialog();
            if (f.ok)
            {
                picValueColor.BackColor = f.returnColor;
                function.SetAttColor(f.returnColor);
                SystemWin.setApp(true);
            }
            picUI.Refresh();
        }
        /// <summary>
        /// The detail dialog opens only when a close button image exists and at least one attribute
        /// is defined; otherwise a message box explains which is missing. On confirmation the
        /// dialog's chaAtt goes to AddAttInfo, and the dialog is disposed either way.
        /// </summary>
        private void btnDetail_Click(object sender, EventArgs e)
        {
            //详细设置
            if (function.ChaAttributes.CloseButtonImage == null)
            {
                MessageBox.Show("请先选择关闭按钮哦亲~", "提示");
            }
            else if (function.ChaAttributes.ChaAttributesList.Count <= 0)
            {
                MessageBox.Show("属性数是0个不行哦亲~", "提示");
            }
            else
            {
                AttributesPageDetails f = new AttributesPageDetails(function.ChaAttributes);
                f.Owner = this.ParentForm;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowDialog();
                if (f.isOK)
                {
                    function.AddAttInfo(f.chaAtt);
                    SystemWin.setApp(true);
                }
                f.Dispose();
                f = null;
            }
        }
        /// <summary>
        /// Writes the flag straight into ChaAttributes and repaints. Unlike most handlers, it
        /// neither checks IsLoading nor calls setApp.
        /// </summary>
        private void chbShowVarBar_CheckedChanged(object sender, EventArgs e)
        {
            //是否显示数值条
            function.ChaAttributes.IsShowVarBar = chbShowVarBar.Checked;
            picUI.Refresh();
        }
        /// <summary>
        /// Stores the flag first so that the helper's IsShowMax reads the new value.
        /// </summary>
        private void chbShowMax_CheckedChanged(object sender, EventArgs e)
        {
            //是否显示属性最大值
            function.ChaAttributes.IsShowMax = chbShowMax.Checked;
            function.IsShowMax();
        }

        #endregion

        /// <summary>
        /// 获取属性页的CustomUIData
        /// </summary>
        /// <returns></returns>
        private CustomUIData GetAttributes()
        {
            // The first Attributes-type entry in SystemWin.systemData.CUIList is used. Only when
            // none exists is a new entry created from a UI file the user selects.
            CustomUIData cui = null;
            List<CustomUIData> list = SystemWin.systemData.CUIList;
            int UiNum = 0;
            string fileName = string.Empty;
            Root.UIExClass exUI = null;

            //查询UI列表中是否存在属性界面
            foreach (CustomUIData tmpCUIData in list)
            {
                if (tmpCUIData.Type == CustomUIData.customUIType.Attributes)
                {
                    cui = tmpCUIData;
                    break;
                }
            }

            if (cui == null)
            {
                //1.选择并查找UI文件
                fileName = UIComExClass.SelectAttributesFile();
                // An empty result or the literal "none" means no file, and the caller then
                // disables the page.
                if (string.IsNullOrEmpty(fileName) || fileName == "none") return null;

                //创建属性界面
                cui = new CustomUIData(CustomUIData.customUIType.Attributes);//图片集类型=属性界面
                cui.Name = "人物属性界面";
                // The new entry goes into the project's system data (TempVar.Pdata.System), not
                // SystemWin.systemData. UiNum is its index; for example, with 3 entries already
                // present it becomes 3.
                TempVar.Pdata.System.CUIList.Add(cui);
                UiNum = TempVar.Pdata.System.CUIList.Count - 1;
                exUI = new UIExClass();

                //2.加载UI
                if (!exUI.LoadUI(fileName, ref UiNum, true))
                {
                    // When loading fails, the same bare entry object is also added to
                    // SystemWin.systemData and returned as it is.
                    SystemWin.systemData.CUIList.Add(cui);
                    return cui;
                }

                //3.复制变量到界面列表
                SystemWin.systemData = (DataStructure.SystemData)Root.ProjectClass.DeepCopy(TempVar.Pdata.System);
                cui = SystemWin.systemData.CUIList[UiNum];
                SystemWin.setApp(true);
            }

            return cui;
        }
        /// <summary>
        /// 检查关闭按钮与属性条是否选中或填写了，
        /// 关闭按钮载入状态与属性条载入状态应该一致
        /// </summary>
        /// <returns></returns>
        public bool CheckCloseButton()
        {
            // Returns false when nothing was chosen or the first returned value parses to 0;
            // int.Parse throws on non-numeric text.
            if (tbCloseButtonImage.returns == null) return false;
            int showNameButtonID = int.Parse(tbCloseButtonImage.returns[0]);
            if (showNameButtonID == 0) return false;
            return true;
        }
        /// <summary>
        /// 检查立绘图片路径
        /// </summary>
        /// <returns></returns>
        public bool CheckHalfImage()
        {
            // These three checks only test whether the chooser's TextEX is empty; they do not look
            // at the file.
            if (String.IsNullOrEmpty(tbHalfImage.TextEX)) return false;
            return true;
        }
        /// <summary>
        /// 检查姓名框图片路径
        /// </summary>
        /// <returns></returns>
        public bool CheckNameBgImage()
        {
            if (String.IsNullOrEmpty(tbNameImage.TextEX)) return false;
            return true;
        }
        /// <summary>
        /// 检查立绘背景图片路径
        /// </summary>
        /// <returns></returns>
        public bool CheckBgImage()
        {
            if (String.IsNullOrEmpty(tbBgImage.TextEX)) return false;
            return true;
        }
        /// <summary>
        /// 建立事件命令集
        /// </summary>
        public void BuildEventCommands()
        {
            //清空选中
            function.CancelSelsect();
            //适应 人物属性 XY坐标
            function.MakeAttItemXY();
            //裁剪 立绘 到指定大小
            function.MakeHalfImage();

            // Without screen data there is nothing to build, and ControlList and LoadEvent are
            // left untouched.
            if (attUIData == null || attUIData.ChaAttributes == null) return;

            AttString attString = null;
            // With no attributes defined, ControlList and LoadEvent also keep their previous
            // contents.
            if (attUIData.ChaAttributes.ChaAttributesList != null &&
                attUIData.ChaAttributes.ChaAttributesList.Count > 0)
            {
                //1.建立需要的字符串数据
                attUIData.LoadEvent.Clear();
                attUIData.ControlList.Clear();
                // GetAttString also adds any missing entries to the project's game string table,
                // so it must run before the string indexes below are used.
                attString = GetAttString(attUIData.ChaAttributes);


                //建立图片组件
                attUIData.ControlList.Add(GetImageComponent(FileClass.getSubFileName("\\" + attUIData.ChaAttributes.AttributesImage.ImagePath), false,
                    attUIData.ChaAttributes.AttributesImage.X, attUIData.ChaAttributes.AttributesImage.Y));

                attUIData.ControlList.Add(GetImageComponent(FileClass.getSubFileName("\\" + attUIData.ChaAttributes.HalfMakedImage.ImagePath), false,
                    attUIData.ChaAttributes.HalfMakedImage.X, attUIData.ChaAttributes.HalfMakedImage.Y));

                attUIData.ControlList.Add(GetImageComponent(FileClass.getSubFileName("\\" + attUIData.ChaAttributes.NameImage.ImagePath), false,
                    attUIData.ChaAttributes.NameImage.X, attUIData.ChaAttributes.NameImage.Y));

                //建立字符串组件
                attUIData.ControlList.Add(GetStringComponent(attString.HalfName.Index,
                    string.Format("{0},{1},{2}", attUIData.ChaAttributes.NameColor[1], attUIData.ChaAttributes.NameColor[2], attUIData.ChaAttributes.NameColor[3]),
                    attUIData.ChaAttributes.AttNameX, attUIData.ChaAttributes.AttNameY));

                for (int i = 0; i < attUIData.ChaAttributes.ChaAttributesList.Count; i++)
                {
                    attUIData.ControlList.Add(GetStringComponent(attString.AttNameItem[i].Index,
                    string.Format("{0},{1},{2}", attUIData.ChaAttributes.ValueColor[1], attUIData.ChaAttributes.ValueColor[2], attUIData.ChaAttributes.ValueColor[3]),
                    attUIData.ChaAttributes.ChaAttributesList[i].AttNameX, attUIData.ChaAttributes.ChaAttributesList[i].AttNameY));
                }


                //建立变量组件
                for (int i = 0; i < attUIData.ChaAttributes.ChaAttributesList.Count; i++)
                {
                    attUIData.ControlList.Add(GetVarComponent(attUIData.ChaAttributes.ChaAttributesList[i].Attribute,
                        string.Format("{0},{1},{2}", attUIData.ChaAttributes.ValueColor[1], attUIData.ChaAttributes.ValueColor[2], attUIData.ChaAttributes.ValueColor[3]),
                        attUIData.ChaAttributes.ChaAttributesList[i].AttValueX, attUIData.ChaAttributes.ChaAttributesList[i].AttValueY));

                    // With the maximum shown, each value is followed by the shared "/" string and
                    // then the max variable. Offsets are the text widths of "000" and "000\" in
                    // the project font; if "000" measures 24 px and the value sits at X 100, the
                    // slash is placed at 124.
                    if (attUIData.ChaAttributes.IsShowMax)
                    {
                        attUIData.ControlList.Add(GetStringComponent(attString.Bar.Index,
                            string.Format("{0},{1},{2}", attUIData.ChaAttributes.ValueColor[1], attUIData.ChaAttributes.ValueColor[2], attUIData.ChaAttributes.ValueColor[3]),
                            attUIData.ChaAttributes.ChaAttributesList[i].AttValueX + getSize("000").Width, attUIData.ChaAttributes.ChaAttributesList[i].AttValueY));

                        attUIData.ControlList.Add(GetVarComponent(attUIData.ChaAttributes.AttributeMax,
                            string.Format("{0},{1},{2}", attUIData.ChaAttributes.ValueColor[1], attUIData.ChaAttributes.ValueColor[2], attUIData.ChaAttributes.ValueColor[3]),
                            attUIData.ChaAttributes.ChaAttributesList[i].AttValueX + getSize("000\\").Width, attUIData.ChaAttributes.ChaAttributesList[i].AttValueY));
                    }
                }

                //建立变量条组件
                if (attUIData.ChaAttributes.IsShowVarBar)
                {
                    for (int i = 0; i < attUIData.ChaAttributes.ChaAttributesList.Count; i++)
                    {
                        attUIData.ControlList.Add(GetValueComponent(FileClass.getSubFileName("\\" + attUIData.ChaAttributes.VarBarBgImage.ImagePath),
                                                                    FileClass.getSubFileName("\\" + attUIData.ChaAttributes.VarBarDragImage),
                                                                    attUIData.ChaAttributes.ChaAttributesList[i].Attribute, attUIData.ChaAttributes.AttributeMax,
                                                                    attUIData.ChaAttributes.ChaAttributesList[i].VarBarX, attUIData.ChaAttributes.ChaAttributesList[i].VarBarY));
                    }
                }

                //建立金钱组件
                if (attUIData.ChaAttributes.IsUseMoney)
                {
                    attUIData.ControlList.Add(GetStringComponent(attString.MoneyName.Index,
                    string.Format("{0},{1},{2}", attUIData.ChaAttributes.ValueColor[1], attUIData.ChaAttributes.ValueColor[2], attUIData.ChaAttributes.ValueColor[3]),
                    attUIData.ChaAttributes.MoneyNameX, attUIData.ChaAttributes.MoneyNameY));

                    attUIData.ControlList.Add(GetVarComponent(attUIData.ChaAttributes.MoneyValue,
                        string.Format("{0},{1},{2}", attUIData.ChaAttributes.ValueColor[1], attUIData.ChaAttributes.ValueColor[2], attUIData.ChaAttributes.ValueColor[3]),
                        attUIData.ChaAttributes.MoneyValueX, attUIData.ChaAttributes.MoneyValueY));

                }


                //设置关闭按钮事件命令
                CustomUIItem closeUI = new CustomUIItem(CustomUIItem.controlType.Button);
                closeUI.Index = attUIData.ChaAttributes.CloseButtonImage.Index;
                closeUI.X = attUIData.ChaAttributes.CloseButtonImage.X;
                closeUI.Y = attUIData.ChaAttributes.CloseButtonImage.Y;
                string[] pars = new string[] { string.Empty };
                EventCommand eve = new EventCommand(EventCommand.EventID.UI_CLOSE, 0, pars, 0, 0);
                closeUI.EventList.Add(eve);
                attUIData.ControlList.Add(closeUI);

                //设置立绘姓名事件命令
                pars = new string[2];
                pars[0] = attString.HalfName.Index.ToString();
                pars[1] = attString.HalfName.Value;
                eve = new EventCommand(EventCommand.EventID.SET_STRING, 0, pars, 0, 0);
                attUIData.LoadEvent.Add(eve);

                for (int i = 0; i < attString.AttNameItem.Count; i++)
                {
                    //设置属性姓名事件命令
                    pars = new string[2];
                    pars[0] = attString.AttNameItem[i].Index.ToString();
                    pars[1] = attString.AttNameItem[i].Value;
                    eve = new EventCommand(EventCommand.EventID.SET_STRING, 0, pars, 0, 0);
                    attUIData.LoadEvent.Add(eve);
                }

                // One identical "/" command is added per attribute, all for the same string index.
                for (int i = 0; i < attUIData.ChaAttributes.ChaAttributesList.Count; i++)
                {
                    //设置属性间斜线事件命令
                    pars = new string[2];
                    pars[0] = attString.Bar.Index.ToString();
                    pars[1] = attString.Bar.Value;
                    eve = new EventCommand(EventCommand.EventID.SET_STRING, 0, pars, 0, 0);
                    attUIData.LoadEvent.Add(eve);
                }


                if (attUIData.ChaAttributes.IsUseMoney)
                {
                    //设置金钱姓名事件命令
                    pars = new string[2];
                    pars[0] = attString.MoneyName.Index.ToString();
                    pars[1] = attString.MoneyName.Value;
                    eve = new EventCommand(EventCommand.EventID.SET_STRING, 0, pars, 0, 0);
                    attUIData.LoadEvent.Add(eve);
                }
            }
        }
        /// <summary>
        /// 获取图片组件
        /// </summary>
        /// <returns></returns>
        private CustomUIItem GetImageComponent(string path = "", bool isUseString = false, int x = 0, int y = 0)
        {
            CustomUIItem cui = new CustomUIItem(CustomUIItem.controlType.Image);
            // Callers prepend "\\" to a possibly empty path, so exactly "\\" is stored as an empty
            // path.
            cui.ImagePath1 = (path == "\\" ? string.Empty : path);
            cui.IsUserString = isUseString;
            cui.IsUserVar = false;
            cui.X = x;
            cui.Y = y;

            if (isUseString)
            {
                // Takes the first game string whose name contains the marker. If none matches,
                // StringIndex keeps whatever CustomUIItem sets by default; every caller here
                // passes false.
                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains("好感立绘显示"))
                    {
                        cui.StringIndex = i;
                        break;
                    }
                }
            }
            return cui;
        }
        /// <summary>
        /// 获取字符串组件
        /// </summary>
        /// <returns></returns>
        private CustomUIItem GetStringComponent(int index, string color, int x = 0, int y = 0)
        {
            // Index is a game string index; the colour string is in the comma form built by
            // BuildEventCommands.
            CustomUIItem cui = new CustomUIItem(CustomUIItem.controlType.String);
            cui.Index = index;
            cui.X = x;
            cui.Y = y;
            cui.Color = color;
            return cui;
        }
        /// <summary>
        /// 获取变量组件
        /// </summary>
        /// <returns></returns>
        private CustomUIItem GetVarComponent(int index, string color, int x = 0, int y = 0)
        {
            // Index here is a variable index rather than a string index.
            CustomUIItem cui = new CustomUIItem(CustomUIItem.controlType.Var);
            cui.Index = index;
            cui.X = x;
            cui.Y = y;
            cui.Color = color;
            return cui;
        }
        /// <summary>
        /// 获取数值条组件
        /// </summary>
        /// <returns></returns>
        private CustomUIItem GetValueComponent(string path1, string path2, int currentIndex, int maxIndex, int x = 0, int y = 0)
        {
            CustomUIItem cui = new CustomUIItem(CustomUIItem.controlType.ValueBar);
            // Same "\\"-means-empty rule for both images. Index is the current-value variable and
            // MaxVar the maximum variable.
            cui.ImagePath1 = (path1 == "\\" ? string.Empty : path1);
            cui.ImagePath2 = (path2 == "\\" ? string.Empty : path2);
            cui.Index = currentIndex;
            cui.MaxVar = maxIndex;
            cui.X = x;
            cui.Y = y;
            return cui;
        }
        /// <summary>
        /// 获取人物属性界面添加 立绘、姓名、属性名、属性对应数值 的字符串
        /// </summary>
        /// <returns></returns>
        private AttString GetAttString(ChaAttributes chaAtt)
        {
            // Looks up or appends entries in TempVar.Pdata.GameStr.Data, found by marker names.
            // Each result pairs a table index with the value a SET_STRING command will write
            // later. New entries are appended with an empty value.
            AttString attString = new AttString();
            bool IsExist;
            int i;

            //1.”立绘姓名“描述 写入游戏字符串
            if (!string.IsNullOrEmpty(chaAtt.AttName))
            {
                IsExist = false;
                for (i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains("属性界面人物名称"))
                    {
                        attString.HalfName = new StringEventCommandParameter(i, chaAtt.AttName);
                        IsExist = true;
                        break;
                    }
                }
                // When no entry has the character-name marker, one is appended and the new last
                // index is used.
                if (!IsExist)
                {
                    TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, "属性界面人物名称"));
                    attString.HalfName = new StringEventCommandParameter(TempVar.Pdata.GameStr.Data.Count - 1, chaAtt.AttName);
                }
            }

            // Attribute-name entries are collected in table order from every name containing the
            // marker. Their number is then matched to ChaAttributesList: none, equal, fewer or
            // more.
            string str = "属性名称";
            // If the table is still empty here, no attribute-name items are produced at all.
            if (TempVar.Pdata.GameStr.Data != null && TempVar.Pdata.GameStr.Data.Count > 0)
            {
                //2.”属性姓名“描述 写入游戏字符串 更新逻辑
                for (i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(str))
                    {
                        attString.AttNameItem.Add(new StringEventCommandParameter(i, TempVar.Pdata.GameStr.Data[i].Value));
                    }
                }

                if (attString.AttNameItem.Count == 0)
                {
                    // Without existing entries, one per attribute is appended, named marker plus
                    // 1..n.
                    for (i = 0; i < chaAtt.ChaAttributesList.Count; i++)
                    {
                        TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, str + (i + 1).ToString()));
                        attString.AttNameItem.Add(new StringEventCommandParameter(TempVar.Pdata.GameStr.Data.Count - 1, chaAtt.ChaAttributesList[i].Name));
                    }
                }
                else
                {
                    if (attString.AttNameItem.Count == chaAtt.ChaAttributesList.Count)
                    {
                        for (i = 0; i < attString.AttNameItem.Count; i++)
                        {
                            attString.AttNameItem[i].Value = chaAtt.ChaAttributesList[i].Name;
                        }
                    }
                    else
                    {
                        if (attString.AttNameItem.Count < chaAtt.ChaAttributesList.Count)
                        {
                            for (i = 0; i < attString.AttNameItem.Count; i++)
                            {
                                attString.AttNameItem[i].Value = chaAtt.ChaAttributesList[i].Name;
                            }

                            // Numbering continues from the existing count. For example, with 2
                            // entries and 4 attributes, entries suffixed 3 and 4 are appended.
                            for (i = attString.AttNameItem.Count; i < chaAtt.ChaAttributesList.Count; i++)
                            {
                                TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, str + (i + 1).ToString()));
                                attString.AttNameItem.Add(new StringEventCommandParameter(TempVar.Pdata.GameStr.Data.Count - 1, chaAtt.ChaAttributesList[i].Name));
                            }
                        }
                        if (attString.AttNameItem.Count > chaAtt.ChaAttributesList.Count)
                        {
                            // Extra entries are dropped only from the returned list and stay in
                            // the game string table.
                            while (attString.AttNameItem.Count > chaAtt.ChaAttributesList.Count)
                            {
                                attString.AttNameItem.RemoveAt(attString.AttNameItem.Count - 1);
                            }

                            for (i = 0; i < attString.AttNameItem.Count; i++)
                            {
                                attString.AttNameItem[i].Value = chaAtt.ChaAttributesList[i].Name;
                            }
                        }
                    }
                }
            }

            // Money uses the same find-or-append rule and only runs when a money name is set.
            if (!string.IsNullOrEmpty(chaAtt.MoneyName))
            {
                IsExist = false;
                for (i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains("属性界面金钱名称"))
                    {
                        attString.MoneyName = new StringEventCommandParameter(i, chaAtt.MoneyName);
                        IsExist = true;
                        break;
                    }
                }
                if (!IsExist)
                {
                    TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, "属性界面金钱名称"));
                    attString.MoneyName = new StringEventCommandParameter(TempVar.Pdata.GameStr.Data.Count - 1, chaAtt.MoneyName);
                }
            }

            IsExist = false;
            for (i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
            {
                // The slash entry is matched by exact name, unlike the Contains matches above, and
                // is appended if missing.
                if (TempVar.Pdata.GameStr.Data[i].Name == "/")
                {
                    attString.Bar = new StringEventCommandParameter(i, "/");
                    IsExist = true;
                    break;
                }
            }
            if (!IsExist)
            {
                TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, "/"));
                attString.Bar = new StringEventCommandParameter(TempVar.Pdata.GameStr.Data.Count - 1, "/");
            }

            return attString;
        }
        /// <summary>
        /// 获取字符串大小
        /// </summary>
        /// <returns></returns>
        public Size getSize(string msg)
        {
            // Measures with the project font on a Graphics created from picUI, so offsets follow
            // the preview's rendering.
            Font f = ProjectClass.getCorrectFont(true);
            return ImageClass.getTextSize(picUI.CreateGraphics(), msg, f);
        }
    }
}
