/*
 * Shows search hits in a read-only, single-row-select grid and leaves navigation to a
 * SearchResult_F built with this form. The Search_F that produced the hits is kept in search. Two
 * hidden columns carry the map and item positions beside the visible id, name, index and text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._5;

namespace MelvoBex.Dialog._5
{
    /// <summary>
    /// 查找结果：the hits of a search; a double-click jumps to the event in the editor.
    /// </summary>
    public class SearchResult : Form
    {
        public SearchResult_F function;
        public Search_F search;
        public DataGridView dataGridView1;
        public Label lblResult;
        private IContainer components = null;

        public SearchResult(Search_F search)
        {
            InitializeComponent();
            this.search = search;
            function = new SearchResult_F(this);
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the header has RowIndex -1 and is ignored.
            if (e.RowIndex >= 0) function.goToEvent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static DataGridViewTextBoxColumn newColumn(string name, string property, string header, int width, bool visible = true)
        {
            DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
            c.Name = name;
            c.DataPropertyName = property;
            c.HeaderText = header;
            // A width below the column's minimum is skipped, so the hidden columns given 0 keep
            // the default width.
            if (width >= c.MinimumWidth) c.Width = width;
            c.Visible = visible;
            return c;
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.lblResult = new Label();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = Color.White;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                newColumn("colMapIndex", "MapIndex", "", 0, false),
                newColumn("colMapId", "MapId", "剧情ID", 60),
                newColumn("colMapName", "MapName", "剧情名称", 110),
                newColumn("colIndex", "Index", "序号", 50),
                newColumn("colItemIndex", "ItemIndex", "", 0, false),
                newColumn("colText", "Text", "内容", 330) });
            this.dataGridView1.Location = new Point(12, 12);
            this.dataGridView1.Size = new Size(570, 300);
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new Point(12, 320);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(594, 340);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.lblResult);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchResult";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "查找结果（双击跳转）";
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
