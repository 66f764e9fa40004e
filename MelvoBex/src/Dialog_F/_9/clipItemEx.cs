/*
 * Holds a target width, height and output file name for one icon resize.
 */
namespace MelvoBex.Dialog_F._9
{
    public class clipItemEx
    {
        public clipItemEx(int w, int h, string n)
        {
            width = w;
            height = h;
            name = n;
        }
        public int width;
        public int height;
        public string name;
    }
}
