/*
 * Builds a horizontal strip of clickable category tabs, each a Panel holding one Label, and tracks
 * which tab is selected. init creates the tabs and fills typeLabelList and typePanelList in
 * parallel, so an index found in one list addresses the matching control in the other. A tab
 * counts as selected only because its panel BackColor equals selectColor. The hover handlers skip
 * that tab, and OnTypeClick repaints every tab through clearColor before marking the clicked one.
 * After repainting, OnTypeClick passes the click on through the TypeClick event, with the original
 * label or panel as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    public partial class TypeTitle : UserControl
    {
        /// <summary>
        /// init fills this list in step with typePanelList, so entry i of each list belongs to the
        /// same category.
        /// </summary>
        public List<Label> typeLabelList;
        public List<Panel> typePanelList;
        Color selectColor = Color.Gray;
        Color selectFontColor = Color.White;
        Color moveColor = Color.DarkGray;

        /// <summary>
        /// These hold the next tab position. topX advances by each panel's width while topY stays
        /// 0, so the tabs form one row.
        /// </summary>
        int topX = 0, topY = 0;

        public Panel currentPanel;

        public TypeTitle()
        {
            InitializeComponent();
        }

        public void init(List<Mall.MallClass.Category> list)
        {
            topX = 0;
            topY = 0;

            int xp = 30;

            // Panels from an earlier init are removed and disposed, so a repeated call replaces
            // the tabs rather than stacking new ones on top.
            if (typePanelList != null)
            {
                foreach (Panel old in typePanelList)
                {
                    this.Controls.Remove(old);
                    old.Dispose();
                }
            }

            typeLabelList = new List<Label>();
            typePanelList = new List<Panel>();

            bool isFirst = true;

            foreach (Mall.MallClass.Category s in list)
            {
                Panel l = new Panel();

                Label la = new Label();
                la.AutoSize = false;
                la.Font = new System.Drawing.Font("宋体", 12F);
                la.Text = s.Name;
                la.ForeColor = Color.Black;
                la.BackColor = Color.Transparent;
                la.Tag = s;

                la.Cursor = Cursors.Hand;
                l.Cursor = Cursors.Hand;

                l.Tag = s;
                // The panel is the label's text width plus xp, with half of xp left of the text.
                // For a PreferredWidth of 60 the panel is 90 wide, the label sits at x 15, and the
                // next tab starts at x 90.
                l.Width = la.PreferredWidth + xp;
                l.Height = la.Height = 35;

                la.Location = new Point(xp / 2, 10);

                l.Location = new Point(topX, topY);
                topX = l.Location.X + l.Width;

                // Only the first category starts selected and becomes currentPanel. With an empty
                // list no tab is created and currentPanel is left unchanged.
                if (isFirst)
                {
                    currentPanel = l;
                    l.BackColor = selectColor;
                    la.ForeColor = selectFontColor;

                    isFirst = false;
                }

                la.Click += new EventHandler(l_Click);

                la.MouseMove += new MouseEventHandler(l_MouseMove);
                la.MouseLeave += new EventHandler(l_MouseLeave);

                l.Controls.Add(la);

                l.Click += new EventHandler(p_Click);
                l.MouseMove += new MouseEventHandler(p_MouseMove);
                l.MouseLeave += new EventHandler(p_MouseLeave);

                this.Controls.Add(l);

                typeLabelList.Add(la);
                typePanelList.Add(l);
            }
        }

        private void l_MouseMove(object sender, MouseEventArgs e)
        {
            // The label's index picks the panel at the same position, which works only because the
            // two lists are kept parallel.
            var i = this.typeLabelList.IndexOf((Label)sender);

            if (this.typePanelList[i].BackColor == selectColor) return;

            this.typePanelList[i].BackColor = moveColor;
        }

        private void l_MouseLeave(object sender, EventArgs e)
        {
            var i = this.typeLabelList.IndexOf((Label)sender);

            if (this.typePanelList[i].BackColor == selectColor) return;

            this.typePanelList[i].BackColor = Color.Transparent;
        }

        private void p_MouseMove(object sender, MouseEventArgs e)
        {
            if (((Panel)sender).BackColor == selectColor) return;

            ((Panel)sender).BackColor = moveColor;
        }

        private void p_MouseLeave(object sender, EventArgs e)
        {
            if (((Panel)sender).BackColor == selectColor) return;

            ((Panel)sender).BackColor = Color.Transparent;
        }

        private void l_Click(object sender, EventArgs e)
        {
            OnTypeClick(sender, e);
        }

        private void p_Click(object sender, EventArgs e)
        {
            OnTypeClick(sender, e);
        }

        public event EventHandler TypeClick;

        public virtual void OnTypeClick(object sender, EventArgs e)
        {
            clearColor();
            int list = 0;
            try
            {
                // When a panel is clicked, the Label cast throws. The catch then looks the sender
                // up as a Panel and colours that panel's label instead.
                list = this.typeLabelList.IndexOf((Label)sender);

                this.typePanelList[list].BackColor = selectColor;
                ((Label)sender).ForeColor = selectFontColor;
            }
            catch
            {
                list = this.typePanelList.IndexOf((Panel)sender);
                this.typeLabelList[list].ForeColor = selectFontColor;
                ((Panel)sender).BackColor = selectColor;
            }
            
            // Subscribers receive whichever label or panel was clicked; both carry the Category in
            // Tag.
            if (TypeClick != null)
                TypeClick(sender, e);
        }

        private void clearColor()
        {
            foreach (Panel l in this.typePanelList)
            {
                l.BackColor = Color.Transparent;
            }
            foreach (Label l in this.typeLabelList)
            {
                l.ForeColor = Color.Black;
            }
        }
    }
}
