// Stand-in for the editor's in-process game player (MelvoBex.Interpreter.InterpreterForm, opened by Menu_F.testGame and
// testMinGame): the player is a game engine of its own and is not rebuilt here. This window only names what would be
// played — the project and the story it starts from (ProjectClass.TestMapID, -1 = the whole game) — once the editor
// has saved the game data for it.
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Interpreter
{
    public class InterpreterForm : Form
    {
        public InterpreterForm()
        {
            Text = "测试游戏（替身）";
            ClientSize = new System.Drawing.Size(400, 120);
            StartPosition = FormStartPosition.CenterScreen;
            DataStructure.MapInfo map = TempVar.Pdata == null ? null : TempVar.Pdata.Story_tree.List.Find(m => m.Id == ProjectClass.TestMapID);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Text = "游戏播放器不在本构建中。\n作品：" + (TempVar.Pdata == null ? "" : TempVar.Pdata.Story_tree.ProjectName)
                    + "\n开始：" + (map == null ? "全部" : map.Name)
            });
        }
    }
}
