/*
 * Adds a plain settable text string to the image layer. Its parameterless constructor runs the
 * base's empty protected constructor, so no bitmap, parent or mouse hooks are set up.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace TitleTool
{
    /// <summary>
    /// 按钮图片
    /// </summary>
    public class ButtonImgViewEx : ImageViewEx
    {
        private string text;
        /// <summary>
        /// 按钮文本
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public ButtonImgViewEx(){
        }
    }
}
