/*
 * A modal font picker that lists the installed font families in an owner-drawn list box and lets
 * the user choose one by clicking, double-clicking or typing a name prefix. The constructor fills
 * the list first, then seeds the text box, whose TextChanged handler moves the selection to the
 * first matching name. Each of the three apply buttons records ok, the scope in aplyType and the
 * chosen name in selectName, then closes the form. Cancel only closes, so ok stays false. Callers
 * read these public fields after the dialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using Obvario;
using System.Drawing.Printing;

namespace TitleTool.Controls
{
    /// <summary>
    /// A font picker. After it closes, ok tells whether a choice was made, and selectName and
    /// aplyType hold the font and its scope.
    /// </summary>
    public class FontDialogEx : System.Windows.Forms.Form
    {
        /// <summary>
        /// 判断确认是哪种
        /// </summary>
        public bool ok = false;
        /// <summary>
        /// 选择的字体名称
        /// </summary>
        public string selectName;
        /// <summary>
        /// 应用范围：一个字、当前组或所有字
        /// </summary>
        public AplyType aplyType;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOkGroup;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnAll;
        private System.Windows.Forms.Button btnOnly;
        /// <summary>
        /// 字体选择
        /// </summary>
        /// <param name="name">初始字体名称</param>
        public FontDialogEx(string name = "")
        {
            InitializeComponent();
            // The list must be filled before the selection is set by name, because SelectedItem
            // can only match items that are already present.
            getSystemList();
            // A name not in the list leaves nothing selected. Setting txtName.Text then fires
            // TextChanged, which selects the first prefix match.
            this.listBox1.SelectedItem = name;
            this.txtName.Text = name;
            this.txtName.Focus();
            // Selecting the seeded text means the first keystroke replaces it instead of appending
            // to it.
            this.txtName.SelectAll();
            // Reset after setup so that only an apply button can set it.
            ok = false;
        }
        /// <summary>
        /// 获取当前系统有的字体名称
        /// </summary>
        void getSystemList()
        {
            InstalledFontCollection installedFontCollection = new InstalledFontCollection();
            FontFamily[] fontFamilies = installedFontCollection.Families;
            // Items keep the order the collection returns, and the first-match rule in
            // txtName_TextChanged depends on that order.
            foreach (FontFamily font in fontFamilies)
            {
                listBox1.Items.Add(font.Name);
            }
        }

        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // An index of -1 occurs when the list is empty.
                if (e.Index < 0)
                    return;
                string name = listBox1.Items[e.Index].ToString();
                e.DrawBackground();//绘制默认的背景,颜色什么的.  
                // The name is drawn 20 pixels right of and 5 pixels below the item's top-left
                // corner.
                Rectangle r = e.Bounds;
                // Each entry is drawn in its own typeface so the list works as a preview.
                LogFont lgFond = new LogFont(name, 18);
                Font font = lgFond.ToFont();
                //绘制字符到applicationsListBox  
                e.Graphics.DrawString(name, font, new System.Drawing.SolidBrush(Color.Black), new PointF(r.X + 20, r.Y + 5));
            }
            catch { }
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            ok = true;
            // The three apply handlers differ only in the AplyType they store.
            this.aplyType = AplyType.aplyGroup;
            // A fixed default name is used when nothing is selected, so selectName is never null
            // after an apply.
            this.selectName = this.listBox1.SelectedItem == null ? "宋体" : this.listBox1.SelectedItem.ToString();
            this.Close();
        }

        private void btnOnly_Click(object sender, EventArgs e)
        {
            this.ok = true;
            this.aplyType = AplyType.aplyOnly;
            this.selectName = this.listBox1.SelectedItem == null ? "宋体" : this.listBox1.SelectedItem.ToString();
            this.Close();
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            this.ok = true;
            this.aplyType = AplyType.aplyAll;
            this.selectName = this.listBox1.SelectedItem == null ? "宋体" : this.listBox1.SelectedItem.ToString();
            this.Close();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Cancelling leaves selectName null and aplyType at its default value, so callers
            // should check ok before reading them.
            this.Close();
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // Blank input keeps the current selection.
            if (txtName.Text.Trim() == "")
                return;
            string anser = txtName.Text;
            int len = anser.Length;
            // Selects the first case-insensitive prefix match. For example, "ar" selects "Arial"
            // when it is listed before other "Ar" names.
            foreach (string s in listBox1.Items)
            {
                // The length check keeps Substring from throwing when a font name is shorter than
                // the typed text.
                if (s.Length >= len)
                {
                    if (string.Compare(s.Substring(0, len), anser, true) == 0)
                    {
                        listBox1.SelectedItems.Add(s);
                        // Input that matches no name leaves the previous selection in place.
                        break;
                    }
                }
            }
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click acts as "apply to current group".
            this.btnOk_Click(null, null);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // components is never assigned in InitializeComponent, so in practice only the
                // base disposal runs.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The three apply buttons set DialogResult.OK and cancel sets Cancel, so ShowDialog's
        /// return value also reports the outcome. Enter clicks the group-apply button and Escape
        /// clicks cancel, and both run their Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOkGroup = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnAll = new System.Windows.Forms.Button();
            this.btnOnly = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(123, 313);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(105, 23);
            this.btnClose.TabIndex = 16;
            this.btnClose.Text = "取消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOkGroup
            // 
            this.btnOkGroup.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOkGroup.Location = new System.Drawing.Point(10, 313);
            this.btnOkGroup.Name = "btnOkGroup";
            this.btnOkGroup.Size = new System.Drawing.Size(105, 23);
            this.btnOkGroup.TabIndex = 15;
            this.btnOkGroup.Text = "应用到当前组";
            this.btnOkGroup.UseVisualStyleBackColor = true;
            this.btnOkGroup.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // listBox1
            // 
            this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 25;
            this.listBox1.Location = new System.Drawing.Point(11, 32);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(217, 249);
            this.listBox1.TabIndex = 14;
            this.listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.OldLace;
            this.txtName.Location = new System.Drawing.Point(11, 11);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(217, 21);
            this.txtName.TabIndex = 17;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // btnAll
            // 
            this.btnAll.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAll.Location = new System.Drawing.Point(123, 289);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(105, 23);
            this.btnAll.TabIndex = 19;
            this.btnAll.Text = "应用到所有字";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnOnly
            // 
            this.btnOnly.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOnly.Location = new System.Drawing.Point(10, 289);
            this.btnOnly.Name = "btnOnly";
            this.btnOnly.Size = new System.Drawing.Size(105, 23);
            this.btnOnly.TabIndex = 18;
            this.btnOnly.Text = "应用到一个字";
            this.btnOnly.UseVisualStyleBackColor = true;
            this.btnOnly.Click += new System.EventHandler(this.btnOnly_Click);
            // 
            // FontDialogEx
            // 
            this.AcceptButton = this.btnOkGroup;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(241, 342);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.btnOnly);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOkGroup);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.txtName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FontDialogEx";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "字体选择";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
