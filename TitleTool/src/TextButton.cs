/*
 * User control that pairs a read-only text box with a small button on its right, and pressing the
 * button raises the control's own Click event with the control as sender. ValueText writes through
 * to the text box. Layout and the button subscription happen in the Load handler, so sizes reflect
 * the control's final width and clicks are forwarded only after Load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TitleTool
{
    public class TextButton : UserControl
    {
        /// <summary>
        /// Backing delegate for the Click event, which stays null while no subscriber is attached.
        /// </summary>
        private EventHandler clickHandler;
        private string valueText;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox textBox1;
        private Button button1;
        public TextButton()
        {
            this.InitializeComponent();
            this.Load += new EventHandler(this.TextButton_Load);
        }
        public event EventHandler Click
        {
            // Subscription is lock-free: it builds the combined delegate and swaps it in with
            // CompareExchange, retrying if another thread changed the field in between, so no
            // concurrent add is lost.
            add
            {
                EventHandler expected;
                EventHandler current = this.clickHandler;
                do
                {
                    expected = current;
                    EventHandler changed = (EventHandler)System.Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.clickHandler, changed, expected);
                }
                while ((current != expected));
            }
            remove
            {
                EventHandler expected;
                EventHandler current = this.clickHandler;
                do
                {
                    expected = current;
                    EventHandler changed = (EventHandler)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.clickHandler, changed, expected);
                }
                while ((current != expected));
            }
        }


        /// <summary>
        /// The setter keeps the field and the displayed text in sync, while the getter reads only
        /// the field, so text changed directly on the text box is not reflected.
        /// </summary>
        public string ValueText
        {
            get => valueText;
            set
            {
                valueText = value;
                textBox1.Text = value;
            }
        }

        private void TextButton_Load(object sender, EventArgs e)
        {

            // The text box spans the control width minus padding and margin on both sides. The
            // 22-pixel button is then placed so its right side lines up near the text box's right
            // end, overlapping it.
            textBox1.Size = new Size(this.Size.Width - this.Padding.Left - this.Padding.Right - this.Margin.Left - this.Margin.Right, this.Height);

            button1.Height = button1.Height;
            button1.Width = 22;
            button1.Left = this.Width - button1.Width - this.Padding.Left - this.Padding.Right - this.Margin.Left - this.Margin.Right;

            textBox1.ReadOnly = true;
            this.button1.Click += new EventHandler(this.button1_Click);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.clickHandler != null)
            {
                this.clickHandler.Invoke(this, e);
            }
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(1, 1);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(119, 21);
            this.textBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(94, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(22, 19);
            this.button1.TabIndex = 1;
            this.button1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button1.UseVisualStyleBackColor = true;
            // 
            // TextButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Name = "TextButton";
            this.Size = new System.Drawing.Size(119, 23);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
