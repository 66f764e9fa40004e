using System.Drawing;

namespace Obvario
{
    /// <summary>
    /// 逻辑字体：字体名与字高（像素）
    /// </summary>
    public class LogFont
    {
        public string lfFaceName;
        public int lfHeight;

        public LogFont(string faceName, int height)
        {
            lfFaceName = faceName;
            lfHeight = height;
        }

        /// <summary>
        /// Mono's Font.FromLogFont takes only its own internal LOGFONT struct, so callers get the font here.
        /// </summary>
        public Font ToFont()
        {
            return new Font(lfFaceName, lfHeight, GraphicsUnit.Pixel);
        }
    }
}
