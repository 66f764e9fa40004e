/*
 * Lets the user type sample values for the variables and strings that a custom UI definition uses,
 * then paints that UI onto a screen-sized bitmap and shows it in a modal window. The constructor
 * calls setPreviewData, which replaces the definition's VarHash and StrHash, seeds a default for
 * each index the controls read, and binds one PreviewItem row per key to the grid. btnOk_Click
 * checks the variable values and calls getBitmap, which reads every value through getVarValue;
 * that lookup scans the grid rows and writes the edited text back into the hashes. The nested
 * BindingCollection and ObjectPropertyCompare make the grid sortable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Game;
using MelvoBex.Root;

namespace MelvoBex.CustomUI
{
    /// <summary>
    /// Keeps the CustomUIData it was built with and replaces that object's VarHash and StrHash, so
    /// the caller's definition holds the preview values afterwards.
    /// </summary>
    public class UIPreview : Form
    {
        /// <summary>
        /// The BindingCollection used as DataSource wraps this same list, so grid edits and sorts
        /// change these PreviewItem objects and their order directly.
        /// </summary>
        private List<PreviewItem> dataList;
        private CustomUIData mainUIData;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Button btnOk;
        /// <summary>
        /// getVarValue reads rows from this grid's DataSource rather than from dataList, so it
        /// needs the BindingCollection that setPreviewData assigns.
        /// </summary>
        public DataGridView dgvUIData;
        private Button btnClose;
        /// <summary>
        /// The designer binds these columns by DataPropertyName to PreviewItem's Type, ShowIndex,
        /// VarName and Value, in that order.
        /// </summary>
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn colVarIndex;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colValue;
        /// <summary>
        /// setPreviewData runs after InitializeComponent because it binds dgvUIData, which must
        /// already exist.
        /// </summary>
        public UIPreview(CustomUIData UIData)
        {
            InitializeComponent();
            mainUIData = UIData;
            this.Text = "自制界面预览--" + UIData.Name;
            setPreviewData(mainUIData);
        }
        /// <summary>
        /// Rebuilds the preview state from scratch. A number control with IsUserIndex and a bar put
        /// Index in VarHash; text puts Index in StrHash; a custom image with IsUserString puts
        /// StringIndex in StrHash; a round bar puts MaxVar and Index in VarHash. Any control with
        /// IsUserVar also puts X and Y in VarHash. Each key is added once, so two controls sharing
        /// an index share one row.
        /// </summary>
        public void setPreviewData(CustomUIData UIData)
        {
            // Both tables are replaced, which discards preview values from any earlier call before
            // the defaults are seeded.
            this.dataList = new List<PreviewItem>();
            mainUIData.VarHash = new System.Collections.Hashtable();
            mainUIData.StrHash = new System.Collections.Hashtable();
            // Without a control list the method returns before binding, which leaves dataList
            // empty and the grid's DataSource unchanged.
            if (UIData.ControlList == null) return;
            for (int i = 0; i < UIData.ControlList.Count; i++)
            {
                CustomUIItem item = UIData.ControlList[i];
                if (item == null) continue;
                if (item.Type == CustomUIItem.controlType.数值)
                {
                    if (item.IsUserIndex == true && mainUIData.VarHash[item.Index] == null)
                    {
                        // Hashtable's indexer returns null for a missing key, so after the test
                        // above Add normally succeeds; if Add throws, the catch writes the default
                        // through the indexer instead.
                        try
                        {
                            mainUIData.VarHash.Add(item.Index, "0");
                        }
                        catch
                        {
                            mainUIData.VarHash[item.Index] = "0";
                        }
                    }
                }
                else if (item.Type == CustomUIItem.controlType.条状进度条)
                {
                    if (mainUIData.VarHash[item.Index] == null)
                    {
                        try
                        {
                            mainUIData.VarHash.Add(item.Index, "0");
                        }
                        catch
                        {
                            mainUIData.VarHash[item.Index] = "";
                        }
                    }
                }
                else if (item.Type == CustomUIItem.controlType.文字)
                {
                    if (mainUIData.StrHash[item.Index] == null)
                    {
                        try
                        {
                            mainUIData.StrHash.Add(item.Index, "");
                        }
                        catch
                        {
                            mainUIData.StrHash[item.Index] = "";
                        }
                    }
                }
                else if (item.Type == CustomUIItem.controlType.自定义图片)
                {

                    // Only a path taken from a string needs a row; otherwise ImagePath1 is used
                    // directly.
                    if (item.IsUserString == true && mainUIData.StrHash[item.StringIndex] == null)
                    {
                        try
                        {
                            mainUIData.StrHash.Add(item.StringIndex, "");
                        }
                        catch
                        {
                            mainUIData.StrHash[item.StringIndex] = "";
                        }
                    }
                }
                else if (item.Type == CustomUIItem.controlType.圆形进度条)
                {

                    // getBitmap reads neither MaxVar nor Index for this type; they are listed only
                    // so their values can be edited.
                    if (mainUIData.VarHash[item.MaxVar] == null)
                    {
                        try
                        {
                            mainUIData.VarHash.Add(item.MaxVar, "0");
                        }
                        catch
                        {
                            mainUIData.VarHash[item.MaxVar] = "0";
                        }

                    }
                    if (mainUIData.VarHash[item.Index] == null)
                    {
                        try
                        {
                            mainUIData.VarHash.Add(item.Index, "0");
                        }
                        catch
                        {
                            mainUIData.VarHash[item.Index] = "0";
                        }
                    }
                }
                // With IsUserVar, X and Y are variable indices whose values give the position, so
                // both get integer rows seeded "0", which places the control at the origin until
                // edited.
                if (item.IsUserVar)
                {
                    if (mainUIData.VarHash[item.X] == null)
                    {
                        try
                        {
                            mainUIData.VarHash.Add(item.X, "0");
                        }
                        catch
                        {
                            mainUIData.VarHash[item.X] = "0";
                        }

                    }
                    if (mainUIData.VarHash[item.Y] == null)
                    {
                        try
                        {
                            mainUIData.VarHash.Add(item.Y, "0");
                        }
                        catch
                        {
                            mainUIData.VarHash[item.Y] = "0";
                        }
                    }
                }

            }
            int index;
            PreviewItem nItem;
            // Keys are unboxed as int. Hashtable enumeration order is not defined, so rows are not
            // in control order until a column is sorted.
            foreach (object key in mainUIData.VarHash.Keys)
            {
                index = (int)key;
                nItem = new PreviewItem();
                nItem.Type = "变量";
                nItem.VarIndex = index;
                // ShowIndex is the 1-based number shown, while VarIndex keeps the 0-based key: key
                // 4 shows as 5. The key must also be a valid index into GameVar.Data for the name
                // lookup.
                nItem.ShowIndex = index + 1;
                nItem.VarName = MelvoBex.Root.TempVar.Pdata.GameVar.Data[index].Name;
                nItem.Value = mainUIData.VarHash[index].ToString();
                this.dataList.Add(nItem);
            }
            foreach (object key in mainUIData.StrHash.Keys)
            {
                index = (int)key;
                nItem = new PreviewItem();
                nItem.Type = "字符串";
                nItem.VarIndex = index;
                nItem.ShowIndex = index + 1;
                nItem.VarName = MelvoBex.Root.TempVar.Pdata.GameStr.Data[index].Name;
                nItem.Value = mainUIData.StrHash[index].ToString();
                this.dataList.Add(nItem);
            }

            //绑定数据源到表格  
            dgvUIData.AutoGenerateColumns = false;
            // With automatic columns off, only the four designer columns appear; the wrapper
            // shares dataList rather than copying it.
            dgvUIData.DataSource = new BindingCollection<PreviewItem>(dataList);
        }
        /// <summary>
        /// Runs from the OK button or Enter, since it is the AcceptButton. Every variable row must
        /// parse as an integer because getBitmap passes it to Convert.ToInt32; the first bad row,
        /// such as "abc" shown as number 5, stops with a message naming 5 and nothing is drawn.
        /// String rows are not checked.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            int n;
            foreach (PreviewItem item in dataList)
                if (item.Type == "变量" && !int.TryParse(item.Value, out n))
                {
                    MessageBox.Show("变量" + item.ShowIndex + "的预览值须为整数", "提示");
                    return;
                }
            // The window takes the project's screen size, is centred and fixed in size, and
            // ShowDialog blocks until a click on it closes it through preF_Click.
            Form preF = new Form();
            preF.Text="UI预览--"+mainUIData.Name;
            preF.ClientSize = new Size(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            preF.StartPosition = FormStartPosition.CenterScreen;
            preF.FormBorderStyle = FormBorderStyle.FixedSingle;
            preF.ShowIcon = false;
            preF.ShowInTaskbar = false;
            preF.MaximizeBox = false;
            preF.MinimizeBox = false;
            preF.BackgroundImage = this.getBitmap();
            preF.Click += new EventHandler(preF_Click);
            preF.ShowDialog();
        }
        void preF_Click(object sender, EventArgs e)
        {
            ((Form)sender).Close();
        }
        /// <summary>
        /// Paints the controls in ControlList order onto a new bitmap of the project's screen size,
        /// so later controls cover earlier ones, and skips null entries. The caller owns the
        /// result. Each position is either the fixed X/Y or, with IsUserVar, the integer values of
        /// the variables numbered X and Y, read through getVarValue.
        /// </summary>
        public Bitmap getBitmap()
        {
            Bitmap background = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            Graphics g = Graphics.FromImage(background);  //创建画布
            for (int i = 0; mainUIData.ControlList != null && i < mainUIData.ControlList.Count; i++)
            {
                
                CustomUIItem item = mainUIData.ControlList[i];
                if (item == null) continue;
                if (item.Type == CustomUIItem.controlType.数值)
                {
                    int pic_index;
                    if (item.IsUserIndex == true)
                    {
                        // A user-chosen index is 1-based. A value of 3 selects button 2, and 0 or
                        // less gives -1 and the error image. btnOk_Click has refused non-integer
                        // text.
                        pic_index = Convert.ToInt32(getVarValue(1, item.Index))-1;
                    }
                    else
                    {
                        // A fixed index is already 0-based: Index 2 selects Buttons[2].
                        pic_index = item.Index;
                    }
                    
                    Image num_image;
                    // An index outside the button list, or a failed load, falls back to the Error
                    // resource image.
                    if (pic_index >= 0 && pic_index < TempVar.Pdata.System.Buttons.Count)
                    {
                        num_image = (Bitmap)ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[pic_index].NoneImage.name);
                    }
                    else
                    {
                        num_image = null;
                    }
                    if (num_image == null)
                    {
                        num_image = Properties.Resources.Error;
                    }
                    g.DrawImage(num_image, (item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.X)) : item.X), (item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.Y)) : item.Y), num_image.Width, num_image.Height);
                    
                }
               
                if (item.Type == CustomUIItem.controlType.文字)//文字
                {
                    // Draws the string row at Index in the item's colour, using the project's
                    // font; an unlisted index yields "".
                    Game_Message.drawTextFont(g, getVarValue(2, item.Index), ProjectClass.getCorrectFont(false), Game_Message.StringToColor(item.Color), new PointF((item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.X)) : item.X), (item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.Y)) : item.Y)), -1);
                }
                if (item.Type == CustomUIItem.controlType.条状进度条)//数字
                {
                    int tx = item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.X)) : item.X;
                    int ty = item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.Y)) : item.Y;
                  
                        // A bar draws the value of the variable at Index. With IsUserIndex,
                        // ImagePath1 names a digit-image font, and if its bitmap loads the value
                        // is drawn with it and continue moves to the next control. In every other
                        // case the value is drawn as plain text at the same spot.
                        if (item.IsUserIndex == true)
                        {
                            NumFont tmpFont = new NumFont(item.ImagePath1);
                            if (tmpFont.bitmap != null)
                            {
                                tmpFont.DrawNum(g, tx, ty, Convert.ToInt32(getVarValue(1, item.Index)));
                                continue;
                            }
                        }
                        Game_Message.drawTextFont(g, getVarValue(1, item.Index), ProjectClass.getCorrectFont(false), Game_Message.StringToColor(item.Color), new PointF(tx, ty), -1);
                    }
                if (item.Type == CustomUIItem.controlType.自定义图片)
                {
                    // IsUserString takes the path from the string row at StringIndex; otherwise
                    // ImagePath1 is used.
                    string image_path_str = item.IsUserString == true ? getVarValue(2, item.StringIndex) : item.ImagePath1;
                    Image now_image = ImageClass.SpeedLoadImage("Other", image_path_str);
                    if (now_image == null)
                    {
                        now_image = Properties.Resources.Error;
                    }
                    g.DrawImage(now_image, (item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.X)) : item.X), (item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.Y)) : item.Y), now_image.Width, now_image.Height);

                    // Only the pixels copied into background are needed, so the loaded image is
                    // released right after drawing.
                    now_image.Dispose();
                }
                // Both images are drawn whole at one origin, with ImagePath2's over ImagePath1's;
                // no fill amount is applied.
                if (item.Type == CustomUIItem.controlType.圆形进度条)
                {
                   
                        Image image_1 = ImageClass.SpeedLoadImage("Other", item.ImagePath1);
                        Image image_2 = ImageClass.SpeedLoadImage("Other", item.ImagePath2);
                        int tx = item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.X)) : item.X;
                        int ty = item.IsUserVar ? Convert.ToInt32(getVarValue(1, item.Y)) : item.Y;
                        if (image_1 == null)
                        {
                            image_1 = Properties.Resources.Error;
                        }
                        g.DrawImage(image_1, tx, ty, image_1.Width, image_1.Height);

                        image_1.Dispose();
                        if (image_2 == null)
                        {
                            image_2 = Properties.Resources.Error;
                        }
                        g.DrawImage(image_2, tx, ty, image_2.Width, image_2.Height);

                        image_2.Dispose();
                    
                }
            }
           
            g.Dispose();
           
            return background;
        }
        /// <summary>
        /// Returns the grid text for the row with the given 0-based index, a variable when
        /// typeIndex is 1 and a string for any other value. It takes the first row whose Type and
        /// VarIndex match, copies its text into VarHash or StrHash, and returns it. With no match
        /// it returns "0" for variables and "" for strings.
        /// </summary>
        public string getVarValue(int typeIndex,int index)
        {

            string type;
            if (typeIndex == 1)
            {
                type = "变量";
            }
            else
            {
                type = "字符串";
            }
            // The cast needs DataSource to be the BindingCollection from setPreviewData; any other
            // source, or none, throws here.
            foreach (PreviewItem item in (BindingCollection<PreviewItem>)dgvUIData.DataSource)
            {
                if (type == item.Type && index == item.VarIndex)
                {
                    // The write-back happens only for keys that setPreviewData registered, so it
                    // never adds keys to the hashes.
                    if (typeIndex == 1 && mainUIData.VarHash[index] != null)
                    {
                        mainUIData.VarHash[index] = item.Value;

                    }
                    else if (typeIndex == 2 && mainUIData.StrHash[index] != null)
                    {
                        mainUIData.StrHash[index] = item.Value;

                    }
                    return item.Value;
                }
             }
            return typeIndex == 1?"0":"";
        }
        /// <summary>
        /// One grid row. Type is "变量" or "字符串" and drives the match in getVarValue; VarIndex is the
        /// hidden 0-based key; Value is the only editable column.
        /// </summary>
        public class PreviewItem
        {
            private string _Type;

            public string Type
            {
                get { return _Type; }
                set { _Type = value; }
            }
            int _VarIndex;

            public int VarIndex
            {
                get { return _VarIndex; }
                set { _VarIndex = value; }
            }

            private string _VarName;

            public string VarName
            {
                get { return _VarName; }
                set { _VarName = value; }
            }
            int _ShowIndex;

            public int ShowIndex
            {
                get { return _ShowIndex; }
                set { _ShowIndex = value; }
            }
            string _Value;

            public string Value
            {
                get { return _Value; }
                set { _Value = value; }
            }
        }
        #region 自定义BindingList类
        /// <summary>   
        /// 自定义BindingList，可支持排序   
        /// </summary>   
        /// <typeparam name="T"></typeparam>   
        private class BindingCollection<T> : BindingList<T>
        {
            /// <summary>
            /// Returned through the Core overrides below, so the grid can read which property and
            /// direction were last applied.
            /// </summary>
            private bool isSorted;
            private System.ComponentModel.PropertyDescriptor sortProperty;
            private ListSortDirection sortDirection;

            public BindingCollection() : base() { }

            /// <summary>
            /// Wraps the given list without copying, so Items is that list and ApplySortCore can
            /// sort it in place.
            /// </summary>
            public BindingCollection(IList<T> list) : base(list) { }

            /// <summary>
            /// Sorts in place when the underlying list is a List&lt;T&gt;; for any other list
            /// nothing moves and IsSorted stays false, but the property and direction are still
            /// recorded. The Reset event makes bound controls reload every row.
            /// </summary>
            protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
            {

                List<T> items = this.Items as List<T>;
                if (items != null)
                {
                    ObjectPropertyCompare<T> pc = new ObjectPropertyCompare<T>(property, direction);
                    items.Sort(pc);
                    isSorted = true;
                }
                else
                {
                    isSorted = false;
                }
                sortProperty = property;
                sortDirection = direction;
                this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }

            protected override bool IsSortedCore
            {
                get
                {
                    return this.isSorted;
                }
            }

            /// <summary>
            /// Returning true lets the bound grid sort when a column header is clicked.
            /// </summary>
            protected override bool SupportsSortingCore
            {
                get
                {
                    return true;
                }
            }

            protected override ListSortDirection SortDirectionCore
            {
                get
                {
                    return this.sortDirection;
                }
            }

            protected override PropertyDescriptor SortPropertyCore
            {
                get
                {
                    return this.sortProperty;
                }
            }

            /// <summary>
            /// Clears the flag and refreshes but does not restore the earlier order.
            /// </summary>
            protected override void RemoveSortCore()
            {
                this.isSorted = false;
                this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }
        /// <summary>   
        /// 对象属性排序类   
        /// </summary>   
        /// <typeparam name="T"></typeparam>   
        private class ObjectPropertyCompare<T> : IComparer<T>
        {
            PropertyDescriptor property;
            ListSortDirection direction;

            public ObjectPropertyCompare(PropertyDescriptor property, ListSortDirection direction)
            {
                this.property = property;
                this.direction = direction;
            }

            /// <summary>
            /// Reads the property from both objects by reflection. If x's value is IComparable, its
            /// CompareTo decides; otherwise equal values give 0 and unequal ones are compared as
            /// ToString text. Descending negates the result. ShowIndex is an int, so 3 sorts before
            /// 10, while Value is a string, so "10" sorts before "3".
            /// </summary>
            public int Compare(T x, T y)
            {
                object xValue = x.GetType().GetProperty(property.Name).GetValue(x, null);
                object yValue = y.GetType().GetProperty(property.Name).GetValue(y, null);

                int result;
                if (xValue is IComparable)
                {
                    result = ((IComparable)xValue).CompareTo(yValue);
                }
                else if (xValue.Equals(yValue))
                {
                    result = 0;
                }
                else
                {
                    result = xValue.ToString().CompareTo(yValue.ToString());
                }

                if (direction == ListSortDirection.Ascending)
                {
                    return result;
                }
                else
                {
                    return result * -1;
                }
            }
        }
        #endregion


        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose; the base call then
            // disposes the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvUIData = new System.Windows.Forms.DataGridView();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVarIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUIData)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "设置预览数值：";
            // 
            // dgvUIData
            // 
            this.dgvUIData.AllowUserToAddRows = false;
            this.dgvUIData.AllowUserToDeleteRows = false;
            this.dgvUIData.AllowUserToResizeRows = false;
            this.dgvUIData.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvUIData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvUIData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUIData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colVarIndex,
            this.colName,
            this.colValue});
            this.dgvUIData.Location = new System.Drawing.Point(12, 29);
            this.dgvUIData.Name = "dgvUIData";
            this.dgvUIData.RowHeadersVisible = false;
            this.dgvUIData.RowTemplate.Height = 23;
            this.dgvUIData.Size = new System.Drawing.Size(561, 294);
            this.dgvUIData.TabIndex = 1;
            // 
            // colType
            // 
            this.colType.DataPropertyName = "Type";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colType.DefaultCellStyle = dataGridViewCellStyle2;
            this.colType.HeaderText = "数值类型";
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            // 
            // colVarIndex
            // 
            this.colVarIndex.DataPropertyName = "ShowIndex";
            this.colVarIndex.HeaderText = "数值编号";
            this.colVarIndex.Name = "colVarIndex";
            this.colVarIndex.ReadOnly = true;
            this.colVarIndex.Width = 80;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "VarName";
            this.colName.HeaderText = "数值名称";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 200;
            // 
            // colValue
            // 
            this.colValue.DataPropertyName = "Value";
            this.colValue.HeaderText = "预览值（直接输入）";
            this.colValue.Name = "colValue";
            this.colValue.Width = 150;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(419, 329);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(498, 329);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // UIPreview
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(585, 359);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.dgvUIData);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIPreview";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自制界面预览";
            ((System.ComponentModel.ISupportInitialize)(this.dgvUIData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
