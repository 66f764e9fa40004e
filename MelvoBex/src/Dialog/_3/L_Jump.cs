using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Root;

namespace MelvoBex.Dialog._3
{
    /// <summary>
    /// 跳转剧情: goes on with another story map: Parameter[0] its id, [1] "0", [2] its name (the
    /// layout the batch text import writes). Editing an existing jump of the simple list offers
    /// 清除, which confirms with no event (the blade then deletes it).
    /// </summary>
    public class L_Jump : Form
    {
        public EventCommand returnEvent;
        public bool isOk = false;
        private StoryTreeView storyTree1;

        public L_Jump(EventCommand eCmd, int deep)
        {
            bool edit = eCmd != null && eCmd.Code == EventCommand.EventID.tz跳转剧情;
            returnEvent = edit ? eCmd : new EventCommand(EventCommand.EventID.tz跳转剧情, deep, new string[] { "0", "0", "" }, 0, 0);
            storyTree1 = new StoryTreeView() { Location = new Point(12, 12), Size = new Size(260, 300) };
            storyTree1.function.init((StoryTree)ProjectClass.DeepCopy(TempVar.Pdata.Story_tree));
            int id;
            TreeNode node = int.TryParse(returnEvent.Parameter[0], out id) ? storyTree1.function.FindNode(storyTree1.treeView1.Nodes[0], id) : null;
            if (node != null) storyTree1.treeView1.SelectedNode = node;
            storyTree1.treeView1.DoubleClick += btnOk_Click;
            Button btnClear = DialogLayout.Button("清除", 12, 320, btnClear_Click);
            btnClear.Visible = edit;
            DialogLayout.Finish(this, "跳转剧情", 284, 355, DialogLayout.Button("确定", 0, 0, btnOk_Click), storyTree1, btnClear);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            MapInfo map = storyTree1.function.getSelectMapInfo();
            if (map == null) return;
            returnEvent.Parameter = new string[] { map.Id.ToString(), "0", map.Name };
            isOk = true;
            Close();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            returnEvent = null;
            isOk = true;
            Close();
        }
    }
}
