/*
 * Declares ImageItemBase, an empty public class with no members.
 */
using System.Windows.Forms;
using TitleTool.Model;

namespace TitleTool
{
    public class ImageItemBase
    {
    }
}
