/*
 * One row of the float-button list, which draws its number, name, position and element count and
 * reacts to the mouse. A click clears IsSelect on every row in the shared MainList, selects this
 * row and pushes its X and Y into the owning form's boxes. A double-click hands the row to
 * FBItemEditForm and repaints the row when that dialog closes, so changes made there show at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.FloatButton
{
    /// <summary>
    /// One float button's row in FBEditForm's list. Clicking selects it and loads its position
    /// into the form's X/Y boxes; double-clicking opens FBItemEditForm on it.
    /// </summary>
    public class FBControlItem : UserControl
    {
        /// <summary>
        /// Zero-based, but the row shows it one-based in three digits, so Index 4 draws as "005"
        /// and Index 999 draws as "1000".
        /// </summary>
        public int Index;
        public bool IsSelect = false;
        public int X;
        public int Y;
        public string cName = "";
        public List<EventCommand> EventCommandList;
        /// <summary>
        /// The button as saved in the project; FBEditForm writes the list of these back.
        /// </summary>
        public FloatButtonData data;
        public FBEditForm Form;
        public List<FBControlItem> MainList;
        private IContainer components = null;

        /// <summary>
        /// A new, empty button.
        /// </summary>
        public FBControlItem(List<FBControlItem> mainList, FBEditForm form) : this(new FloatButtonData(), mainList, form)
        {
        }

        public FBControlItem(FloatButtonData buttonData, List<FBControlItem> mainList, FBEditForm form)
        {
            InitializeComponent();
            data = buttonData;
            MainList = mainList;
            Form = form;
        }

        private void FBControlItem_Click(object sender, EventArgs e)
        {
            foreach (FBControlItem item in MainList)
            {
                item.IsSelect = false;
                item.Refresh();
            }
            // This is set after the loop so the row stays selected even if it is also in MainList.
            IsSelect = true;
            // X and Y outside those boxes' Minimum and Maximum make these assignments throw
            // ArgumentOutOfRangeException.
            Form.numericUpDownX.Value = X;
            Form.numericUpDownY.Value = Y;
            Refresh();
        }

        private void FBControlItem_DoubleClick(object sender, EventArgs e)
        {
            FBItemEditForm edit = new FBItemEditForm(this);
            edit.ShowDialog();
            Refresh();
        }

        private void FBControlItem_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(IsSelect ? Color.OrangeRed : Color.White);
            // An empty or null cName draws the default label in place of a name.
            e.Graphics.DrawString(string.Format("{0:D3}", Index + 1) + ":" + (string.IsNullOrEmpty(cName) ? "悬浮组件" : cName), new Font("宋体", 11, FontStyle.Bold), new SolidBrush(Color.Black), new PointF(5, 5));
            // data must be non-null and hold a non-null ElementList, or painting throws.
            e.Graphics.DrawString("X:" + X + "  Y:" + Y + "  元素:" + data.ElementList.Count, new Font("宋体", 9), new SolidBrush(Color.Black), new Point(5, 24));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // FBControlItem
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Name = "FBControlItem";
            this.Size = new Size(148, 44);
            this.Click += new EventHandler(this.FBControlItem_Click);
            this.DoubleClick += new EventHandler(this.FBControlItem_DoubleClick);
            this.Paint += new PaintEventHandler(this.FBControlItem_Paint);
            this.ResumeLayout(false);
        }
    }
}
