using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.temp
{
    /// <summary>
    /// The operation log (the simple list's hidden "查看log" item): the last actions LogClass keeps.
    /// </summary>
    public class Form2 : Form
    {
        public Form2()
        {
            Text = "log";
            ClientSize = new System.Drawing.Size(400, 200);
            ListBox list = new ListBox { Dock = DockStyle.Fill };
            list.Items.AddRange(LogClass.GetLog().ToArray());
            Controls.Add(list);
        }
    }
}
