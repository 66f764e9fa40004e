using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Mall
{
    public partial class MallMain : Form
    {
        public Main_F function;
        public MallMain()
        {
            InitializeComponent();
            // Main_F receives the form, so it is created only after InitializeComponent has built
            // the controls.
            function = new Main_F(this);
        }

        private void MallMain_Load(object sender, EventArgs e)
        {

        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Events can fire while InitializeComponent runs, before function is assigned, so each
            // handler checks for null first.
            if (function == null) return;
            function.addLog((TabControl)sender);
        }

        private void MallMain_Click(object sender, EventArgs e)
        {
            if (function != null) function.FormClick();
        }

        private void MallMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (function != null) function.mouseMove(e);
        }

        private void MallMain_Paint(object sender, PaintEventArgs e)
        {
            if (function != null) function.drawImageButton(e.Graphics);
        }

        private void copyright_Click(object sender, EventArgs e)
        {
            Root.WebClass.JumpTo6RWeb(63, this.Handle, "");
        }
    }
}
