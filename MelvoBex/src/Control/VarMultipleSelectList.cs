/*
 * Wraps a panel of VarMultipleSelect rows and hands most of its work to a VarMultipleSelectList_F
 * built with this control, which handles init, load, getInfo, sizing and adding rows. The control
 * itself keeps the isEdit flag. Clicking lblInfo or the add button enters editing, later add
 * clicks add a row, and clicking the control's own surface leaves editing and raises endEditAll.
 */
using System;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    public partial class VarMultipleSelectList : UserControl
    {
        public Control_F.VarMultipleSelectList_F function;
        public bool isEdit = false;
        public int showCount = 5;

        public VarMultipleSelectList()
        {
            InitializeComponent();
            function = new Control_F.VarMultipleSelectList_F(this);
        }

        public void init(string msg, bool isMax = true)
        {
            function.initC(msg, isMax);
        }

        private void VarMultipleSelectList_Load(object sender, EventArgs e)
        {
            function.load();
        }

        public string[] getInfo()
        {
            return function.getInfo();
        }

        public void updateWH()
        {
            function.updateWH();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The first click only switches to editing; rows are added only once editing is
            // already on.
            if (!isEdit)
            {
                StartEdit();
            }
            else
                function.addItem();
        }

        private void panel1_ControlAdded(object sender, ControlEventArgs e)
        {
            function.controlsChange();
        }

        private void panel1_ControlRemoved(object sender, ControlEventArgs e)
        {
            function.controlsChange();
        }

        private void panel1_SizeChanged(object sender, EventArgs e)
        {
            this.lblInfo.Width = panel1.Width;
        }

        private void VarMultipleSelectList_Click(object sender, EventArgs e)
        {
            OnEndEditAll(null);
        }

        private void lblInfo_Click(object sender, EventArgs e)
        {
            StartEdit();
        }

        /// <summary>
        /// Here and in EndEdit, updateWH runs only when isEdit actually changes.
        /// </summary>
        private void StartEdit()
        {
            if (!isEdit)
            {
                isEdit = true;
                this.updateWH();
            }
        }

        public void EndEdit()
        {
            if (!isEdit) return;
            isEdit = false;
            this.updateWH();
        }

        public delegate void EndEditAll(object sender, EventArgs e);

        public event EndEditAll endEditAll;

        /// <summary>
        /// EndEdit runs before subscribers are notified, and the event fires even when editing was
        /// already off.
        /// </summary>
        protected virtual void OnEndEditAll(EventArgs e)
        {
            EndEdit();

            if (endEditAll != null)
                endEditAll(this, e);
        }
    }
}
