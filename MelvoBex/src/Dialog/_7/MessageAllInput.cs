namespace MelvoBex.Dialog._7
{
    /// <summary>
    /// The earlier name of the batch text import, kept for its menu command: the same dialog as
    /// Dialog._10.MessageAllInput2.
    /// </summary>
    public class MessageAllInput : Dialog._10.MessageAllInput2
    {
    }
}
