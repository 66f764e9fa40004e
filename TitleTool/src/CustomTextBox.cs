/*
 * A text box that turns on double buffering, user painting, resize redraw and
 * transparent-background support, then makes its back color transparent. It owns a component
 * container, which it releases when disposed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace TitleTool
{
    /// <summary>
    /// 自定义文本框
    /// </summary>
    public class CustomTextBox : TextBox
    {
        #region Initialization
        public CustomTextBox()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint 
                        | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor 
                        | ControlStyles.AllPaintingInWmPaint,true);
            // Transparent is accepted here only because SupportsTransparentBackColor was switched
            // on in the SetStyle call just above; the Windows Forms control rejects a transparent
            // back color without that style.
            this.BackColor = Color.Transparent;
        }
        #endregion

        #region Paint
        /// <summary>
        /// Painting goes straight to the TextBox base; nothing is drawn on top of it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        #endregion
        
        #region Dispose
        protected override void Dispose(bool disposing)
        {

            // Managed parts such as the container are released only on an explicit Dispose
            // (disposing true). The base call below runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
