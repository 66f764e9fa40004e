/*
 * Lists the published versions of one project in an owner-drawn list box. init adds rows from the
 * given ProjectItem2 list starting with its last entry, and when there is more than one version it
 * inserts a plain-string header as the second row. The measure and draw handlers treat index 1 as
 * that header, sizing it at 20 pixels and painting it grey. Version rows show Version2 and, unless
 * Guid2 is "-1", GameDate2. A right click moves the selection to the row under the cursor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using System.Drawing.Drawing2D;

namespace MelvoBex.Dialog._9
{
    public class CloudProjectItemC
        : ListBox
    {
        public CloudProjectItemC()
        {
            InitializeComponent();
        }

        public CloudProjectItemC(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }
        private List<ProjectItem2> uProjectList;
        private string projectName;
        /// <summary>
        /// A null plist leaves the box empty and unselected. For three versions A, B and C, the
        /// rows come out as C, the header, B, A, each labelled with name.
        /// </summary>
        public void init(List<ProjectItem2> plist = null, string name = "")
        {
            uProjectList = plist;
            projectName = name;
            if (uProjectList == null) { return; }
            for (int i = uProjectList.Count - 1; i >= 0; i--)
            {
                Items.Add(new itemEx(projectName, uProjectList[i]));
                // The check runs right after the first row is added, so the header lands at index
                // 1, where both handlers expect it. This assumes the box was empty before init.
                if (Items.Count == 1 && uProjectList.Count > 1)
                {
                    Items.Add("以下是游戏发布的版本");
                }
            }
            if (Items.Count > 0) this.SelectedIndex = 0;
        }
        private delegate void flash();
        private void load()
        {
        }

        private void MainRefresh()
        {
        }

        private void CloudProjceItem_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (Items.Count == 0) return;
            // Rows other than the header are 50 pixels high, enough for two text lines drawn at
            // offsets 10 and 30.
            if (e.Index == 1) e.ItemHeight = 20;
            else e.ItemHeight = 50;
        }

        #region 列表框绘制事件

        private void CloudProjceItem_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || Items.Count == 0) return;
            e.DrawBackground();
            Boolean isSelect = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
            // The header row is recognised by its index alone and gets the grey tip style.
            drawBack(false, e.Graphics, e.Bounds, isSelect, e.Index == 1);
            if (e.Index == 1)
            {
                e.Graphics.DrawString(Items[1].ToString(), new Font("宋体", 10), new SolidBrush(Color.Black), new Point(2, e.Bounds.Y + 5));
            }
            else
            {
                // Version rows carry a ProjectItem2 in their Tag. A Guid2 of "-1" changes the
                // first label and leaves out the date line.
                itemEx item = (itemEx)Items[e.Index];
                ProjectItem2 ite = (ProjectItem2)(item.Tag);
                string tempStr = "发布版本：";
                if (ite.Guid2 == "-1") tempStr = "保存状态：";
                e.Graphics.DrawString(tempStr + ite.Version2, new Font("宋体", 10), new SolidBrush(Color.Black), new Point(2, e.Bounds.Y + 10));
                Pen pe = new Pen(Color.Black);// 创建画笔
                pe.DashStyle = DashStyle.Dot;// 创建虚线样式
                tempStr = "发布时间：";
                if (ite.Guid2 == "-1") return;
                else e.Graphics.DrawString(tempStr + ite.GameDate2, new Font("宋体", 10), new SolidBrush(Color.Black), new Point(2, e.Bounds.Y + 30));
            }
        }

        /// <summary>
        /// The header gets a grey fill and a bottom line. A selected version row gets an orange
        /// gradient, and an unselected one only a bottom line as a separator.
        /// </summary>
        private void drawBack(Boolean f, Graphics g, Rectangle rect, Boolean isSelect, Boolean isTip)
        {
            if (isTip)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(168, 168, 168)), rect);
                g.DrawLine(new Pen(Color.Black), new Point(rect.X, rect.Y + rect.Height - 1), new Point(rect.X + rect.Width, rect.Y + rect.Height - 1));
            }
            else
            {
                if (isSelect)
                {
                    LinearGradientBrush bru = new LinearGradientBrush(rect,
                          Color.Orange, Color.OrangeRed, LinearGradientMode.Vertical);
                    g.FillRectangle(bru, rect);
                }
                else
                {
                    g.DrawLine(new Pen(Color.Black), new Point(rect.X, rect.Y + rect.Height - 1), new Point(rect.X + rect.Width, rect.Y + rect.Height - 1));
                }
            }
        }

        #endregion

        private void CloudProjectItemC_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                int oldIndex = SelectedIndex;
                // A point outside every row gives an index that the range check rejects, so the
                // selection stays as it was.
                int id = IndexFromPoint(e.X, e.Y);
                if (oldIndex != id && id >= 0 && id < Items.Count)
                    SelectedIndex = id;
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CloudProjectItemC
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.IntegralHeight = false;
            this.ItemHeight = 20;
            this.ScrollAlwaysVisible = true;
            this.Size = new System.Drawing.Size(120, 88);
            this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.CloudProjceItem_DrawItem);
            this.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.CloudProjceItem_MeasureItem);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CloudProjectItemC_MouseDown);
            this.ResumeLayout(false);

        }
    }
    /// <summary>
    /// Data for one project version, used as the Tag of each version row.
    /// </summary>
    public class ProjectItem2
    {
        private string guid2 = null;
        /// <summary>
        /// 工程名称
        /// </summary>
        private string projectName2 = null;
        private List<FileItem> fileList2 = null;
        private ulong size2 = 0;
        private string version2 = null;
        private string gameDate2 = null;//游戏的创建时间
        private string gameIndex2 = null;//游戏的索引
        private Boolean isPmode2 = false;
        public string Guid2
        {
            get { return guid2; }
            set { guid2 = value; }
        }

        public string ProjectName2
        {
            get { return projectName2; }
            set { projectName2 = value; }
        }

        public List<FileItem> FileList2
        {
            get { return fileList2; }
            set { fileList2 = value; }
        }

        public ulong Size2
        {
            get
            {
                // The size is summed from FileList2 on every read, giving 0 when FileList2 is
                // null.
                if (fileList2 != null)
                {
                    ulong total = 0;
                    for (int i = 0; i < fileList2.Count; i++)
                    {
                        total += fileList2[i].Size;
                    }
                    return total;
                }
                return 0;
            }
            set { size2 = value; }
        }

        public string Version2
        {
            get { return version2; }
            set { version2 = value; }
        }

        public string GameDate2
        {
            get { return gameDate2; }
            set { gameDate2 = value; }
        }

        public string GameIndex2
        {
            get { return gameIndex2; }
            set { gameIndex2 = value; }
        }

        public bool IsPmode2
        {
            get { return isPmode2; }
            set { isPmode2 = value; }
        }
        /// <summary>
        /// isPomde defaults to true when it is not given.
        /// </summary>
        public ProjectItem2(string guid, string name, List<FileItem> files, string ver = "1", string date = "", string index = "0",Boolean isPomde=true
            )
        {
            this.guid2 = guid;
            this.projectName2 = name;
            this.fileList2 = files;
            this.version2 = ver;
            this.gameDate2 = date;
            this.gameIndex2 = index;
            this.isPmode2 = isPomde;
        }
        /// <summary>
        /// Reads only version, create_time, gindex and pmode, so a missing key throws when ToString
        /// is called on null. Guid2, name and file list stay null, so the draw handler shows the
        /// date line for such items. IsPmode2 is true only when pmode parses to 0.
        /// </summary>
        public ProjectItem2(System.Collections.Hashtable hash
            )
        {
            this.version2 = hash["version"].ToString();
            this.gameDate2 = hash["create_time"].ToString();
            this.gameIndex2 = hash["gindex"].ToString();
            this.isPmode2 = (Convert.ToInt32(hash["pmode"].ToString()) == 0);
        }
    }
}
