/*
 * Hosts a layered title canvas on a PictureBox: ItemContainer layers are kept in z-order, painted
 * scaled from a fixed project size to the control size, and can be flattened into a full-size
 * bitmap. Saving maps each live layer to a plain ImageView model, recursing into groups, and
 * writes the list with BinaryFormatter; loading reverses the mapping and rebuilds live layers
 * bound to this control. A TreeDataClass records which live items are text, images, plain groups
 * and the single button, half and font groups. Selection changes raise SelectionChanged, and
 * changeText relies on the font group recorded in Tdc by those load and save paths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing.Drawing2D;
using TitleTool.Model;
using TitleTool.Root;

namespace TitleTool
{
    /// <summary>
    /// Canvas control whose layers are ItemContainer objects it paints itself rather than child
    /// controls, so z-order, visibility and selection are all managed here.
    /// </summary>
    public class PictureBoxEx : PictureBox, IItems<ItemContainer>
    {
        /// <summary>
        /// Top-level layers only; group members live inside each ImageViewGroupEx and are reached
        /// through its Members list.
        /// </summary>
        private List<ItemContainer> childrens = new List<ItemContainer>();
        /// <summary>
        /// Backing field for SelectedItem; the setter keeps its IsSelected flag in step with this
        /// reference.
        /// </summary>
        private ItemContainer selectedItem;
        /// <summary>
        /// Index of the live layers by role, rebuilt on every save or load; changeText reads its
        /// FontGroup.
        /// </summary>
        private TreeDataClass tdc;
        #region Public Properties

        /// <summary>
        /// InitializeComponent must run first because it sets the 220x125 size that setZoom divides
        /// by.
        /// </summary>
        public PictureBoxEx()
        {
            this.InitializeComponent();
            this.ProjectSize = new Size(960, 540);
            // With the default sizes this gives ZoomX = 220 / 960 ≈ 0.229 and ZoomY = 125 / 540 ≈
            // 0.231.
            this.setZoom();
        }
        /// <summary>
        /// 图层的真实尺寸
        /// </summary>
        public Size ProjectSize { get; set; }


        /// <summary>
        /// X轴缩放值
        /// </summary>
        public float ZoomX { get; set; }

        /// <summary>
        /// Y轴缩放值
        /// </summary>
        public float ZoomY { get; set; }


        /// <summary>
        /// 图像的ZIndex值
        /// </summary>
        public int ZIndexCount { get; set; }


        /// <summary>
        /// 图像集合
        /// </summary>
        public List<ItemContainer> Childrens
        {
            get => childrens;
            set => childrens = value;
        }


        /// <summary>
        /// 选中的图像容器
        /// </summary>
        public ItemContainer SelectedItem
        {
            get => selectedItem;
            set
            {
                // Only an actual change clears the old selection's flag, raises SelectionChanged
                // and repaints.
                if (selectedItem != value)
                {
                    if (selectedItem != null) selectedItem.IsSelected = false;
                    // A null value clears the old item's flag and still raises the event, but the
                    // field keeps its old reference.
                    if (value != null)
                    {
                        selectedItem = value;
                        value.IsSelected = true;
                    }
                    OnSelected(value);
                    Invalidate();
                }
            }
        }
        #endregion

        #region MethodOrEvents

        /// <summary>
        /// 设置X/Y轴缩放值
        /// </summary>
        public void setZoom()
        {
            // A non-positive project dimension falls back to a scale of 1 on that axis instead of
            // dividing by zero or flipping sign.
            if (ProjectSize.Width <= 0) this.ZoomX = 1.0f;
            else this.ZoomX = this.Width / (this.ProjectSize.Width * 1.0f);
            if (ProjectSize.Height <= 0) this.ZoomY = 1.0f;
            else this.ZoomY = this.Height / (this.ProjectSize.Height * 1.0f);
        }


        /// <summary>
        /// 树状结构的数据
        /// </summary>
        public TreeDataClass Tdc
        {
            // Set internally by SerializableChildren and DeserializeChildren, which replace it
            // with a freshly built index.
            get => tdc;
            set => tdc = value;
        }

        /// <summary>
        /// 当前选中的组件
        /// </summary>
        public class SelectionChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Typed as object so any selected value, including null, can be carried to handlers.
            /// </summary>
            private object selectedItem;

            public SelectionChangedEventArgs(object _selectedItem)
            {

                SelectedItem = _selectedItem;
            }

            public object SelectedItem { get => selectedItem; set => selectedItem = value; }
        }
        /// <summary>
        /// Handlers receive this control as sender and the newly selected item, or null, in the
        /// arguments.
        /// </summary>
        public delegate void SelectionChangedHandle(object sender, SelectionChangedEventArgs e);
        /// <summary>
        /// Holds the combined invocation list behind the custom event accessors.
        /// </summary>
        private SelectionChangedHandle selectionChangedHandler;
        public event SelectionChangedHandle SelectionChanged
        {
            add
            {
                // Lock-free add: combine with the value last seen, then store only if the field
                // still holds that value; otherwise retry with the newer list so a concurrent
                // subscription is not lost.
                SelectionChangedHandle expected;
                SelectionChangedHandle current = this.selectionChangedHandler;
                do
                {
                    expected = current;
                    SelectionChangedHandle changed = (SelectionChangedHandle)System.Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<SelectionChangedHandle>(ref this.selectionChangedHandler, changed, expected);
                }
                while ((current != expected));
            }
            remove
            {
                // Same compare-and-swap loop as add, using Delegate.Remove so a concurrent change
                // is never overwritten.
                SelectionChangedHandle expected;
                SelectionChangedHandle current = this.selectionChangedHandler;
                do
                {
                    expected = current;
                    SelectionChangedHandle changed = (SelectionChangedHandle)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<SelectionChangedHandle>(ref this.selectionChangedHandler, changed, expected);
                }
                while ((current != expected));
            }
        }
        /// <summary>
        /// Raised from the SelectedItem setter after the IsSelected flags are updated, so handlers
        /// see the new state.
        /// </summary>
        private void OnSelected(object selected)
        {
            if (selectionChangedHandler != null)
            {
                SelectionChangedEventArgs e = new SelectionChangedEventArgs(selected);  //定义一个事件参数对象
                selectionChangedHandler(this, e); //触发选中改变事件
            }
        }
        /// <summary>
        /// Sorts before drawing so later list positions paint over earlier ones; the sort uses the
        /// default comparer of ItemContainer.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            pe.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
            if (Childrens != null)
            {
                // Sorting reaches three levels: the top list, members of top-level groups and
                // members of groups nested inside them; deeper levels are not sorted here.
                Childrens.Sort();
                foreach (ItemContainer ic in Childrens)
                {
                    if (ic is ImageViewGroupEx)
                    {
                        ImageViewGroupEx igx = (ImageViewGroupEx)ic;
                        igx.Members.Sort();
                        foreach (ItemContainer ic1 in igx.Members)
                        {
                            if (ic1 is ImageViewGroupEx)
                            {
                                ImageViewGroupEx igx1 = (ImageViewGroupEx)ic1;
                                igx1.Members.Sort();
                            }
                        }
                    }
                }

                foreach (ItemContainer item in Childrens)
                {
                    // Each item draws itself scaled by the current zoom factors; visibility and
                    // group recursion are up to the item.
                    item.OnPaint(item, pe, ZoomX, ZoomY);
                }
            }

        }

        /// <summary>
        /// 获取合成后的图片
        /// </summary>
        /// <returns></returns>
        public Bitmap GetCombineImage()
        {
            // Refresh repaints synchronously before the bitmap is built; the bitmap itself uses
            // project coordinates, not the zoomed screen ones.
            this.Refresh();
            Childrens.Sort();
            // Output is full project size, e.g. 960x540 by default, on a white background.
            Bitmap bm = new Bitmap(ProjectSize.Width, ProjectSize.Height);
            Graphics g = Graphics.FromImage(bm);
            g.Clear(Color.White);
            foreach (ItemContainer item in Childrens)
            {
                // Only top-level images and groups flagged as half, font or button lists are
                // drawn; groups with none of these flags add nothing to the bitmap.
                if (item.Visible)
                {
                    if (item is ImageViewEx)
                    {
                        ImageViewEx i = (ImageViewEx)item;
                        if (i.Visible) drawImageView(i, g);
                    }
                    else if (item is ImageViewGroupEx)
                    {
                        ImageViewGroupEx i = (ImageViewGroupEx)item;
                        // Half-list members are cast straight to ImageViewEx, so any other member
                        // type would throw InvalidCastException.
                        if (i.Ishalflist)
                        {
                            for (int k = 0; k < i.Members.Count; k++)
                            {
                                ImageViewEx ex = (ImageViewEx)i.Members[k];
                                if (ex.Visible) drawImageView(ex, g);
                            }
                        }
                        else if (i.Isfontlist || i.Isbtnlist)
                        {
                            // Font and button lists are two-level: each member must be a group
                            // whose own members are text items or images.
                            for (int k = 0; k < i.Members.Count; k++)
                            {
                                ImageViewGroupEx ii = (ImageViewGroupEx)i.Members[k];
                                if (ii.Visible)
                                {
                                    for (int q = 0; q < ii.Members.Count; q++)
                                    {
                                        if (ii.Members[q] is TextImageEx)
                                        {
                                            // TextImageEx is passed where an ImageViewEx is
                                            // expected, so it is drawn the same way, from its
                                            // EffectImage.
                                            TextImageEx tx = (TextImageEx)ii.Members[q];
                                            if (tx.Visible) drawImageView(tx, g);
                                        }
                                        else
                                        {
                                            ImageViewEx ex = (ImageViewEx)ii.Members[q];
                                            if (ex.Visible) drawImageView(ex, g);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bm;
        }
        private void drawImageView(ImageViewEx item, Graphics g)
        {
            // Items without a rendered EffectImage are skipped; the image is stretched to the
            // item's own bounds.
            if (item.EffectImage != null) g.DrawImage(item.EffectImage, new Rectangle(item.Left, item.Top, item.Width, item.Height));
        }

        /// <summary>
        /// 序列化当前图层
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool SerializableChildren(string path)
        {



            // The index is rebuilt from scratch so it reflects exactly what is being written.
            tdc = new TreeDataClass();
            // Opened before the try, so an exception from the FileStream constructor reaches the
            // caller instead of returning false; FileMode.Create truncates any existing file
            // first.
            Stream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
            try
            {

                List<ImageView> list = new List<ImageView>();

                // Only top-level items are recorded in tdc here; nested groups are recorded in
                // separate instances that are then dropped.
                list = GetAllModelItem(childrens, tdc);

                BinaryFormatter binaryFormatter = new BinaryFormatter();
                //先序列化
                binaryFormatter.Serialize(stream, list);
                stream.Flush();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while building or writing the list returns false; the stream is
                // still closed in finally.
                return false;
            }
            finally
            {
                stream.Close();
            }
        }
        #region 序列化相关


        /// <summary>
        /// Converts live layers to serializable models in list order, filling _tdc by role; when no
        /// index is given a throwaway one is used.
        /// </summary>
        private List<ImageView> GetAllModelItem(List<ItemContainer> _list, TreeDataClass _tdc = null)
        {
            List<ImageView> rl = new List<ImageView>();
            if (_tdc == null) _tdc = new TreeDataClass();
            foreach (ItemContainer ic in _list)
            {
                //具体控件按不同类型获取特性值序列化
                if (ic is TextImageEx)
                {
                    TextImageEx ti = (TextImageEx)ic;
                    TextImageView ipv = getTextView(ti);
                    _tdc.Textimage.Add(ti);
                    rl.Add(ipv);
                }
                else if (ic is ImageViewGroupEx)
                {
                    ImageViewGroupEx igx = (ImageViewGroupEx)ic;
                    GroupImageView gpv = getGroupView(igx);
                    // Flag precedence when saving is button, then half, then font; a group with
                    // none of them counts as a plain group.
                    if (gpv.isBtns) _tdc.BtnGroup = igx;
                    else if (gpv.isHalfs) _tdc.HalfGroup = igx;
                    else if (gpv.isTexts) _tdc.FontGroup = igx;

                    else _tdc.Grouplist.Add(igx);
                    rl.Add(gpv);
                }
                else if (ic is ImageViewEx)
                {
                    ImageViewEx ix = (ImageViewEx)ic;
                    ImageView iv = getImageView(ix);
                    _tdc.Imageex.Add((ImageViewEx)ic);
                    rl.Add(iv);
                }

            }
            return rl;
        }
        /// <summary>
        /// Copies the text content, font and every effect setting; Width and Height are not copied
        /// for text items.
        /// </summary>
        public TextImageView getTextView(TextImageEx textImg)
        {
            TextImageView tiv = new TextImageView()
            {
                Text = textImg.Text,
                TextFont = textImg.TextFont,
                ZIndex = textImg.ZIndex,
                IsDrag = textImg.IsDrag,
                IsResize = textImg.IsResize,
                IsFloat = textImg.IsFloat,
                Name = textImg.Name,
                IsLiberalArts = textImg.IsLiberalArts,
                IsGradientEffect = textImg.IsGradientEffect,
                IsOutLight = textImg.IsOutLight,
                IsShadow = textImg.IsShadow,
                IsStrokeEffect = textImg.IsStrokeEffect,
                Top = textImg.Top,
                Left = textImg.Left,
                ForeBrush = textImg.ForeBrush,
                GradientColor1 = textImg.GradientColor1,
                GradientColor2 = textImg.GradientColor2,
                OutLightColor = textImg.OutLightColor,
                OutLightLength = textImg.OutLightLength,
                ShadowColor = textImg.ShadowColor,
                LiberalArtsImage = textImg.LiberalArtsImage,
                StrokeColor = textImg.StrokeColor,
                StrokeWidth = textImg.StrokeWidth,
                ItemType = textImg.ItemType,
                CanOutParent = textImg.CanOutParentZoom,
                Visible = textImg.Visible
            };
            return tiv;
        }
        /// <summary>
        /// CanOutParentZoom on the live item is saved under the model name CanOutParent.
        /// </summary>
        public ImageView getImageView(ImageViewEx img)
        {
            ImageView tiv = new ImageView()
            {
                ZIndex = img.ZIndex,
                Top = img.Top,
                Left = img.Left,
                Effect = img.Effect,
                IsResize = img.IsResize,
                IsDrag = img.IsDrag,
                IsFloat = img.IsFloat,
                Image = img.Image,
                Opacity = img.Opacity,
                Width = img.Width,
                Height = img.Height,
                ItemType = img.ItemType,
                Visible = img.Visible,
                CanOutParent = img.CanOutParentZoom,
                Name = img.Name
            };
            return tiv;
        }
        /// <summary>
        /// Recurses through GetAllModelItem without an index, so members are converted but not
        /// recorded in the caller's tree data.
        /// </summary>
        public GroupImageView getGroupView(ImageViewGroupEx group)
        {
            GroupImageView tiv = new GroupImageView()
            {
                isBtns = group.Isbtnlist,
                isHalfs = group.Ishalflist,
                isTexts = group.Isfontlist,
                Name = group.Name,
                ZIndex = group.ZIndex,
                Visible = group.Visible,
                CanAdd = group.CanAdd,
                Childrens = GetAllModelItem(group.Members)
            };
            return tiv;
        }
        #endregion

        /// <summary>
        /// 反序列化保存的文件为图层
        /// </summary>
        /// <param name="path"></param>
        /// <param name="ImportAll">槽位中的组件是否可以修改</param>
        /// <returns></returns>
        public bool DeserializeChildren(string path, bool ImportAll = true)
        {
            // Opened before the try, so a missing or locked file throws to the caller instead of
            // returning false.
            Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // The binder below limits which types the file may name before anything is
                // created.
                binaryFormatter.Binder = new LayoutBinder();
                tdc = new TreeDataClass();

                // A file whose root object is not a List<ImageView> fails this cast and lands in
                // the catch.
                List<ImageView> list = (List<ImageView>)binaryFormatter.Deserialize(stream);  //反序列化读取对象 
                // Clearing happens before conversion, so a failure in GetItemContainers leaves the
                // canvas empty rather than restoring the old layers.
                if (Childrens != null) Childrens.Clear();
                // Passing the field by ref lets GetItemContainers replace tdc with the index it
                // builds.
                List<ItemContainer> li = GetItemContainers(list, ref tdc, ImportAll);
                li.ForEach(ic => Childrens.Add(ic));
                this.Refresh();

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Lets a saved file name only the types that SerializableChildren writes, so that a file from elsewhere
        /// cannot make the formatter build objects of any other type.
        /// </summary>
        private class LayoutBinder : SerializationBinder
        {
            private static readonly Type[] layoutTypes = { typeof(List<ImageView>), typeof(ImageView), typeof(GroupImageView), typeof(TextImageView),
                typeof(ImageEffectEnum), typeof(ItemContainerType), typeof(Bitmap), typeof(Font), typeof(FontStyle), typeof(GraphicsUnit), typeof(Color) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // An unresolvable name yields null, which is not in the list, so it is rejected
                // with the same exception.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (Array.IndexOf(layoutTypes, type) < 0) throw new SerializationException(typeName);
                return type;
            }
        }

        /// <summary>
        /// 获取图层内的控件
        /// </summary>
        /// <param name="_list"></param>
        /// <param name="_tdc"></param>
        /// <param name="isCanChange">槽位内的组件是否可变</param>
        /// <param name="isFont">该组件是否是字体</param>
        /// <returns></returns>
        public List<ItemContainer> GetItemContainers(List<ImageView> _list, ref TreeDataClass _tdc, bool isCanChange = true, bool isFont = false)
        {
            // Rebuilds live layers from models in list order; _tdc is always replaced with a new
            // index even if the caller passed one.
            List<ItemContainer> rl = new List<ItemContainer>();
            _tdc = new TreeDataClass();
            foreach (ImageView iv in _list)
            {
                //序列化获得的数据按类型增加数据

                if (iv is TextImageView)
                {
                    TextImageView ti = (TextImageView)iv;
                    TextImageEx ix = getTextViewEx(ti);
                    _tdc.Textimage.Add(ix);
                    rl.Add(ix);
                }
                else if (iv is GroupImageView)
                {
                    GroupImageView igv = (GroupImageView)iv;
                    // Nested groups get their own index in this local, which is not kept after the
                    // group is built.
                    TreeDataClass tdc = new TreeDataClass();
                    ImageViewGroupEx gpv = new ImageViewGroupEx()
                    {
                        Isbtnlist = igv.isBtns,
                        Ishalflist = igv.isHalfs,
                        Isfontlist = igv.isTexts,
                        Name = igv.Name,
                        ZIndex = iv.ZIndex,
                        Visible = igv.Visible,
                        CanAdd = igv.CanAdd,
                        Members = GetItemContainers(igv.Childrens, ref tdc, isCanChange, igv.isTexts)
                    };
                    // Precedence when loading is button, then font, then half, before falling back
                    // to a plain group.
                    if (((GroupImageView)iv).isBtns) _tdc.BtnGroup = gpv;
                    else if (((GroupImageView)iv).isTexts) _tdc.FontGroup = gpv;
                    else if (((GroupImageView)iv).isHalfs) _tdc.HalfGroup = gpv;
                    else _tdc.Grouplist.Add(gpv);

                    rl.Add(gpv);
                }
                else
                {
                    ImageViewEx iex = getImageViewEx(iv, isCanChange, isFont);
                    _tdc.Imageex.Add(iex);
                    rl.Add(iex);
                }
            }
            return rl;
        }
        /// <summary>
        /// Passing this as owner binds the rebuilt text item to this canvas; ItemType is forced to
        /// TextImg whatever the file held.
        /// </summary>
        public TextImageEx getTextViewEx(TextImageView view)
        {
            TextImageEx ex = new TextImageEx(view.Text, this, view.IsFloat)
            {
                GradientColor1 = view.GradientColor1,
                GradientColor2 = view.GradientColor2,
                OutLightColor = view.OutLightColor,
                OutLightLength = view.OutLightLength,
                ShadowColor = view.ShadowColor,
                StrokeColor = view.StrokeColor,
                StrokeWidth = view.StrokeWidth,
                ForeBrush = view.ForeBrush,
                LiberalArtsImage = view.LiberalArtsImage,
                IsStrokeEffect = view.IsStrokeEffect,
                IsShadow = view.IsShadow,
                IsOutLight = view.IsOutLight,
                IsLiberalArts = view.IsLiberalArts,
                IsGradientEffect = view.IsGradientEffect,
                TextFont = view.TextFont,
                Left = view.Left,
                Top = view.Top,
                IsDrag = view.IsDrag,
                IsResize = view.IsResize,
                ZIndex = view.ZIndex,
                IsFloat = view.IsFloat,
                Visible=view.Visible,
                CanOutParentZoom=view.CanOutParent,
                ItemType = ItemContainerType.TextImg,
                Name=view.Name
            };
            // The effect image is rendered from the restored properties before the artistic-text
            // image is applied from the model.
            ex.SetEffectImage();
            ex.SetLiberalArtsImage(view);
            // Non-positive stroke width and glow length are replaced with defaults, e.g. a saved
            // StrokeWidth of 0 comes back as 4 and an OutLightLength of -2 as 10.
            if (ex.StrokeWidth <= 0) ex.StrokeWidth = 4;
            if (ex.OutLightLength <= 0) ex.OutLightLength = 10;
            return ex;
        }

        public ImageViewEx getImageViewEx(ImageView item, bool isCanChange = true, bool isFontLogo = false)
        {
            // Size and image go to the constructor and are set again below along with the rest of
            // the saved state.
            ImageViewEx exx = new ImageViewEx(item.Width, item.Height, item.Image, this, item.IsFloat)
            {
                ZIndex = item.ZIndex,
                Top = item.Top,
                Left = item.Left,
                Effect = item.Effect,
                IsResize = item.IsResize,
                IsDrag = item.IsDrag,
                IsFloat = item.IsFloat,
                Image = item.Image,
                Opacity = item.Opacity,
                Width = item.Width,
                Height = item.Height,
                Visible=item.Visible,
                Name=item.Name,
                CanOutParentZoom=item.CanOutParent,
                ItemType = item.ItemType,
                IsCanChange = isCanChange
            };
            // Images inside a font list are retyped as logoImg, overriding the saved ItemType.
            if (isFontLogo) exx.ItemType = ItemContainerType.logoImg;
            return exx;
        }

        /// <summary>
        /// 增加控件到图层
        /// </summary>
        /// <param name="children"></param>
        public void AddChildren(ItemContainer children)
        {
            try
            {
                // An unset list is created on demand so the first added layer works.
                if (Childrens == null) Childrens = new List<ItemContainer>();
                children.MouseDown += new MouseEventHandler(children_MouseDown);
                Childrens.Add(children);
                // New layers always go on top: ZIndexCount is the highest z in use and becomes the
                // new item's z.
                ZIndexCount++;
                children.ZIndex = ZIndexCount;
                // Selecting the new layer raises SelectionChanged for it.
                SelectedItem = children;
                this.Invalidate();
            }
            catch
            { }
        }

        void children_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 删除图层的控件
        /// </summary>
        /// <param name="children"></param>
        public void RemoveChildren(ItemContainer children)
        {
            // The removed layer is disposed here, so callers must not use it afterwards.
            Childrens.Remove(children);
            children.Dispose();
            foreach (ItemContainer ic in Childrens)
            {
                // Shifting down every higher z keeps z values contiguous, e.g. removing z 2 from
                // 1, 2, 3 turns 3 into 2 and ZIndexCount into 2.
                if (ic.ZIndex > children.ZIndex) ic.ZIndex--;
            }
            ZIndexCount--;
            this.Invalidate();
        }

        private void PictureBoxEx_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void item_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// 切换该图层内文本的显示
        /// </summary>
        /// <param name="text"></param>
        /// <returns>文本内容可修改的控件</returns>
        public List<TextImageEx> changeText(string text)
        {
            // The chosen group has exactly text.Length text slots or the nearest larger count;
            // other font groups are hidden by the lookup.
            ImageViewGroupEx igx = getCurrentTextGroup(text.Length);
            List<TextImageEx> tlist = new List<TextImageEx>();
            if (igx == null) return tlist;
            int e = 0;
            for (int i = 0; i < igx.Members.Count; i++)
            {
                // Every member, images included, is shown first; surplus text slots are hidden
                // again below.
                igx.Members[i].Visible = true;

                if (igx.Members[i] is TextImageEx)
                {
                    TextImageEx tx = (TextImageEx)igx.Members[i];
                    // With text "AB" and a three-slot group, the first two slots get "A" and "B"
                    // and the third is hidden.
                    if (e >= text.Length) tx.Visible = false;
                    else
                    {
                        // One UTF-16 char per slot; the name is set to the character too.
                        tx.Text = tx.Name = text.Substring(e, 1);
                        tlist.Add(tx);
                        e++;
                    }
                }

            }
            this.Invalidate();
            // Only text items that received a character are returned, in slot order.
            return tlist;
        }
        /// <summary>
        /// Every member of every font group is hidden before choosing, so only the chosen group
        /// ends up visible.
        /// </summary>
        private ImageViewGroupEx getCurrentTextGroup(int count)
        {
            int max = 0;
            foreach (ImageViewGroupEx ix in Tdc.FontGroup.Members)
            {
                //统计每组的文本组件数量，取最大值
                int c = 0;
                foreach (ItemContainer ic in ix.Members)
                {
                    ic.Visible = false;
                    if (ic is TextImageEx) c++;
                }
                if (c > max) max = c;
            }
            // Returns null for empty text, a length above the largest group's text count, or an
            // empty font list; the same limit also ends the recursion.
            if (count <= 0 || count > max || Tdc.FontGroup.Members.Count == 0) return null;
            bool b=false;
            ImageViewGroupEx gx=null;
            foreach (ImageViewGroupEx ix in Tdc.FontGroup.Members)
            {
                ix.Visible = false;

                int a = 0;
                foreach (ItemContainer ic in ix.Members)
                {
                    ic.Visible = false;
                    if (ic is TextImageEx) a++;
                }
                //只显示文本组件数量与当前长度相同的第一组
                if (!b&&count == a)
                {
                    ix.Visible = true;
                    b = true;
                    gx = ix;
                    foreach (ItemContainer ic in ix.Members)
                    { 
                        ic.Visible = true; 
                    }
                }
            }
            if (b) return gx;
            count += +1;
            // With no exact match the next larger count is tried, e.g. groups of 2 and 4 text
            // slots with count 3 retry with 4 and return the 4-slot group.
            return getCurrentTextGroup(count);
        }
        #endregion
        /// <summary>
        /// Layers are disposed along with the control, so a layer must not be shared with another
        /// canvas.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (Childrens != null)
            {
                // Each layer is cast to IDisposable in the loop, so every element of Childrens
                // must implement it.
                foreach (IDisposable item in Childrens)
                {
                    item.Dispose();
                }
            }
            base.Dispose(disposing);

        }

        #region 组件设计类生成的代码

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBoxEx
            // 
            this.Size = new System.Drawing.Size(220, 125);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBoxEx_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
