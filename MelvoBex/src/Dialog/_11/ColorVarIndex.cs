namespace MelvoBex.Dialog._11
{
    /// <summary>
    /// A control code found in a dialogue text (colour, wait, variable): where it stood in the plain
    /// text, the code itself, and what it shows in the game ("" for codes that show nothing).
    /// </summary>
    public class ColorVarIndex
    {
        public int index;
        public string value;
        public string showStr;

        public ColorVarIndex(int index, string value, string showStr)
        {
            this.index = index;
            this.value = value;
            this.showStr = showStr;
        }
    }
}
