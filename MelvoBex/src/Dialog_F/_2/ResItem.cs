/*
 * A mutable value type pairing a file path and a display text with an integer type code. Being a
 * struct, each assignment copies all three fields, so changing a copy leaves the original
 * untouched.
 */
namespace MelvoBex.Dialog_F._2
{
    /// <summary>
    /// 资源项
    /// </summary>
    public struct ResItem
    {
        private string filePath;
        private string text;
        private int type;

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public ResItem(string path, string msg, int t)
        {
            filePath = path;
            text = msg;
            type = t;
        }
    }
}
