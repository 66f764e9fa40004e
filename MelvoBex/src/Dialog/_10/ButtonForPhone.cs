using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;

namespace MelvoBex.Dialog._10
{
    /// <summary>
    /// 手机端按钮提示: before a phone release, a reminder that small buttons are hard to tap.
    /// GetUIButton lists the system buttons the game's screens use (title, menu, message window).
    /// </summary>
    public class ButtonForPhone : Form
    {
        public ButtonForPhone()
        {
            DialogLayout.Finish(this, "提示", 320, 100, DialogLayout.Button("确定", 0, 0, delegate { Close(); }),
                DialogLayout.Label("手机上按钮太小会很难点到，请确认按钮图片不小于55*45。", 12, 16));
        }

        public static List<int> GetUIButton()
        {
            List<int> list = new List<int>();
            SystemData s = TempVar.Pdata.System;
            foreach (AvgButtonIndex[] group in new AvgButtonIndex[][] { s.Title.ButtonsEx, s.GameMenu.ButtonsEx, s.Talk.TalkWin.ButtonsEx })
                if (group != null)
                    foreach (AvgButtonIndex b in group)
                        if (b != null && b.Index >= 0 && b.Index < s.Buttons.Count && !list.Contains(b.Index)) list.Add(b.Index);
            return list;
        }
    }
}
