/*
 * Acts as the title-screen editor form, handing nearly every control event to a TitleMake_F helper
 * that receives this form and reads or writes its public controls. The constructor builds the
 * designer controls, then a PictureBoxEx loaded from the given path, and only then the helper.
 * Handlers that can run before the helper exists check it for null; the rest assume it is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TitleTool;
using DataStructure;
using MelvoBex.Dialog;
using System.Drawing.Text;
using MelvoBex.Dialog_F;
using MelvoBex.Dialog_F._11;
using MelvoBex.Control.SystemData;
using MelvoBex.Control;
namespace MelvoBex.Dialog._11
{
    public partial class TitleMake : Form
    {
        /// <summary>
        /// Public and created in the constructor rather than by the designer, so the helper can
        /// reach it through the form.
        /// </summary>
        public PictureBoxEx pictureBoxEx1;
        private TitleMake_F function;
        public string newName;
        public bool isOk = false;
        /// <summary>
        /// Order matters: the controls must exist before the helper is built, and init runs last so
        /// it sees both the controls and pictureBoxEx1.
        /// </summary>
        public TitleMake(string name, string path, SystemData data)
        {
           

            InitializeComponent();

            pictureBoxEx1 = new PictureBoxEx();
            pictureBoxEx1.DeserializeChildren(path, false);
            this.pictureBoxEx1.SelectionChanged += new PictureBoxEx.SelectionChangedHandle(pictureBoxEx1_SelectionChanged);
            this.pictureBoxEx1.MouseMove += new MouseEventHandler(pictureBoxEx1_MouseMove);
            this.pictureBoxEx1.Paint += new PaintEventHandler(pictureBoxEx1_Paint);
            // Its mouse, selection and paint handlers are attached even though the control starts
            // disabled.
            this.pictureBoxEx1.Enabled = false;

            // Until this assignment runs, function is null, which is why several handlers below
            // guard against it.
            function = new TitleMake_F(this, name,data);
            function.init();
        }

       
        private void pictureBoxEx1_MouseMove(object sender, MouseEventArgs e)
        {
            this.function.mouseMoveEx();
        }

        private void pictureBoxEx1_SelectionChanged(object sender, PictureBoxEx.SelectionChangedEventArgs e)
        {
            if (function != null)
                this.function.SelectionChanged(e);
        }

        private void pictureBoxEx1_Paint(object sender, PaintEventArgs e)
        {
            // This path passes true to drawAll; picPre_Paint passes false for the same drawing
            // routine.
            if (function != null)
                function.drawAll(e.Graphics, true);
        }

        private void lblMoreSet_Click(object sender, EventArgs e)
        {
            function.openMoreSet();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            function.makeTitle();
        }

        private void picPre_Paint(object sender, PaintEventArgs e)
        {
            function.drawAll(e.Graphics, false);
        }

        private void picPre_MouseDown(object sender, MouseEventArgs e)
        {
            function.mouseDown(e);
        }

        private void picPre_MouseMove(object sender, MouseEventArgs e)
        {
            function.mouseMove(e);
        }

        private void picPre_MouseLeave(object sender, EventArgs e)
        {
            function.mouseLeave();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The guessed choice is applied by running the same handler the half text button
            // raises, with null arguments, so it goes through setHalf.
            function.guessHalf();
            this.txtBtnHalf_TextSetOver(null, null);
        }

        private void rdoSelfBtn_CheckedChanged(object sender, EventArgs e)
        {
            function.btnChange();
        }

        private void label10_Click(object sender, EventArgs e)
        {

        }

        private void rdoBgSelf_CheckedChanged(object sender, EventArgs e)
        {
            function.rdoBgSelfChange();
        }

        private void rdoHalfSelf_CheckedChanged(object sender, EventArgs e)
        {
            function.rdoHalfSelfChange();
        }

        private void txtBg_TextSetOver(object sender, EventArgs e)
        {
            function.changeBg();
        }



        private void txtGameName_TextChanged(object sender, EventArgs e)
        {
            if (function!=null)
            function.changeName();
        }

        private void txtBtnHalf_TextSetOver(object sender, EventArgs e)
        {
            function.setHalf();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            function.preview();
        }

        private void cboHalf_SelectedIndexChanged(object sender, EventArgs e)
        {
            // cboHalf and cboFont both use this handler; the cast sender tells the helper which
            // list changed.
            if (function != null)
                function.changeSelectHalf((ComboBox)sender);
        }

        private void txtBtnFont_TextSetOver(object sender, EventArgs e)
        {
            this.function.setFont();
        }

        private void picColor_Click(object sender, EventArgs e)
        {
            this.function.setTextColor();
        }

        /// <summary>
        /// nudSize, nudTextX and nudTextY all route here, so any size or text-position change is
        /// reapplied through setFont, like a font text-button commit.
        /// </summary>
        private void nudSize_ValueChanged(object sender, EventArgs e)
        {
            function.setFont();
        }

        /// <summary>
        /// Shared by nudHalfX and nudHalfY; either axis change triggers one position update.
        /// </summary>
        private void nudHlafX_ValueChanged(object sender, EventArgs e)
        {
            this.function.setHalfPos();
        }

        private void nudZoom_ValueChanged(object sender, EventArgs e)
        {
            this.function.setHalfZoom();
        }

        private void RdoHalfDefaultCheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
