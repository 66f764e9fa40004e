using System.Windows.Forms;

namespace Material.UI.Logic
{
    /// <summary>
    /// 资源预览窗口：承载 ResPreviewPic（预览、按分辨率下载），下载完成后由 ResPreviewPic 关闭。
    /// </summary>
    public class PreviewResWindow : Form
    {
        public event MouseEventHandler OnDownResource;

        public event MouseEventHandler SavePathIsNull;

        private ResPreviewPic _resPreviewPic;

        /// <summary>
        /// type is the goods' category type; recordings ("resRec") also offer the use button.
        /// </summary>
        public PreviewResWindow(string type)
        {
            _resPreviewPic = new ResPreviewPic(type == "resRec");
            _resPreviewPic.OnDownResource += (sender, e) => OnDownResource?.Invoke(sender, e);
            _resPreviewPic.SavePathIsNull += (sender, e) => SavePathIsNull?.Invoke(sender, e);

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "资源预览";
            Controls.Add(_resPreviewPic);
        }

        /// <summary>
        /// Shows currentItem (a ResItem of resItems) in the preview.
        /// </summary>
        public void BindResource(object resItems, object currentItem, string type, object firstCategory)
        {
            _resPreviewPic.BindData(resItems, currentItem, type, firstCategory);
        }
    }
}
