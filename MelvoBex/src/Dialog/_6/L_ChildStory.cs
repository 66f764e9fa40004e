/*
 * Edits a hj呼叫子剧情 command by picking a story map from a tree built on a deep copy of the project's
 * story tree. Changes made in this tree therefore stay out of the project's tree. The stored id is
 * looked up from the first root node and preselected. Confirming writes the chosen map's id and
 * name, and OK reports whether that happened.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Root;

namespace MelvoBex.Dialog._6
{
    /// <summary>
    /// 呼叫子剧情: runs another story map and comes back: Parameter[0] its id, [1] its name (as the
    /// publish check reads it).
    /// </summary>
    public class L_ChildStory : Form
    {
        public EventCommand returnEvent;
        public bool OK = false;
        private StoryTreeView storyTree1;

        public L_ChildStory(EventCommand eCmd, int deep)
        {
            returnEvent = eCmd != null && eCmd.Code == EventCommand.EventID.hj呼叫子剧情 ? eCmd
                : new EventCommand(EventCommand.EventID.hj呼叫子剧情, deep, new string[] { "0", "" }, 0, 0);
            storyTree1 = new StoryTreeView() { Location = new Point(12, 12), Size = new Size(260, 300) };
            storyTree1.function.init((StoryTree)ProjectClass.DeepCopy(TempVar.Pdata.Story_tree));
            int id;
            // An id that does not parse, or one FindNode cannot find, leaves the tree's default
            // selection.
            TreeNode node = int.TryParse(returnEvent.Parameter[0], out id) ? storyTree1.function.FindNode(storyTree1.treeView1.Nodes[0], id) : null;
            if (node != null) storyTree1.treeView1.SelectedNode = node;
            storyTree1.treeView1.DoubleClick += btnOk_Click;
            DialogLayout.Finish(this, "呼叫子剧情", 284, 355, DialogLayout.Button("确定", 0, 0, btnOk_Click), storyTree1);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            MapInfo map = storyTree1.function.getSelectMapInfo();
            // When getSelectMapInfo returns null, the form stays open and OK stays false.
            if (map == null) return;
            // Unlike the list dialogs, Parameter[0] here is the map's Id, not a position in a
            // list.
            returnEvent.Parameter = new string[] { map.Id.ToString(), map.Name };
            OK = true;
            Close();
        }
    }
}
