using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Dialog._1;
using MelvoBex.Root;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// Builds the story tree from a StoryTree and, in the main window, shows the selected map in
    /// the event list. A map's id doubles as its "index" (StoryTree.Select_map_index).
    /// </summary>
    public class StoryTreeView_F
    {
        private StoryTreeView main;
        /// <summary>
        /// The node last selected, the parent for a new map (AddMap).
        /// </summary>
        public TreeNode currentNode;
        /// <summary>
        /// The map of currentNode, null at the root.
        /// </summary>
        public MapInfo NodeMap;

        public StoryTreeView_F(StoryTreeView tree)
        {
            main = tree;
        }

        /// <summary>
        /// Rebuilds the tree: the project's name at the root, each map under its Parent_id in
        /// Order, then selects the map whose id is Select_map_index.
        /// </summary>
        public void init(StoryTree story)
        {
            main.treeView1.BeginUpdate();
            main.treeView1.Nodes.Clear();
            TreeNode root = new TreeNode(story.ProjectName);
            main.treeView1.Nodes.Add(root);
            addChildren(root, 0, story.List);
            main.treeView1.EndUpdate();
            main.treeView1.ExpandAll();
            TreeNode select = FindNode(root, story.Select_map_index);
            main.treeView1.SelectedNode = select ?? root;
        }

        private void addChildren(TreeNode node, int parentId, List<MapInfo> maps)
        {
            List<MapInfo> children = maps.FindAll(m => m.Parent_id == parentId && m.Id != parentId);
            children.Sort((a, b) => a.Order.CompareTo(b.Order));
            foreach (MapInfo map in children)
            {
                TreeNode child = newNode(map);
                node.Nodes.Add(child);
                addChildren(child, map.Id, maps);
            }
        }

        private TreeNode newNode(MapInfo map)
        {
            // Icon 1 marks an advanced map and icon 2 a simple one (Menu_F.changeM).
            int icon = map.IsHard ? 1 : 2;
            return new TreeNode(map.Name) { Tag = map, ImageIndex = icon, SelectedImageIndex = icon, StateImageIndex = icon };
        }

        /// <summary>
        /// The node of the map with this id under node (the root has id 0), or null.
        /// </summary>
        public TreeNode FindNode(TreeNode node, int id)
        {
            int nodeId = node.Tag is MapInfo ? ((MapInfo)node.Tag).Id : 0;
            if (nodeId == id) return node;
            foreach (TreeNode child in node.Nodes)
            {
                TreeNode found = FindNode(child, id);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Adds map under parent and selects it.
        /// </summary>
        public void ShowAddNode(TreeNode parent, MapInfo map)
        {
            TreeNode node = newNode(map);
            parent.Nodes.Add(node);
            parent.Expand();
            main.treeView1.SelectedNode = node;
            ProjectClass.setUnSaveText();
        }

        /// <summary>
        /// One more than the largest map id.
        /// </summary>
        public int getNewId()
        {
            int max = 0;
            foreach (MapInfo map in TempVar.Pdata.Story_tree.List)
                if (map.Id > max) max = map.Id;
            return max + 1;
        }

        public TreeNode getSelectTree()
        {
            return main.treeView1.SelectedNode;
        }

        /// <summary>
        /// The selected map, null when the root (or nothing) is selected.
        /// </summary>
        public MapInfo getSelectMapInfo()
        {
            TreeNode node = main.treeView1.SelectedNode;
            return node == null ? null : node.Tag as MapInfo;
        }

        /// <summary>
        /// The selected map's id, 0 at the root.
        /// </summary>
        public int getSelectedIndex()
        {
            MapInfo map = getSelectMapInfo();
            return map == null ? 0 : map.Id;
        }

        /// <summary>
        /// Clears the colours that marked nodes (search results).
        /// </summary>
        public void setDefaultColor()
        {
            setDefaultColor(main.treeView1.Nodes);
        }

        private void setDefaultColor(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.BackColor = Color.Empty;
                node.ForeColor = Color.Empty;
                setDefaultColor(node.Nodes);
            }
        }

        /// <summary>
        /// Before leaving a simple-mode map its list is written back into the map.
        /// </summary>
        public void beforeSelect()
        {
            if (!isMainTree() || TempVar.Pdata == null) return;
            MapInfo map = getSelectMapInfo();
            if (map != null && !map.IsHard)
                TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
        }

        /// <summary>
        /// In the main window the selected map goes to the event list, the blades and the scene.
        /// </summary>
        public void afterSelect(TreeNode node)
        {
            currentNode = node;
            NodeMap = node == null ? null : node.Tag as MapInfo;
            if (!isMainTree() || TempVar.Pdata == null) return;
            MainWindow form = TempVar.MainForm;
            if (NodeMap == null)
            {
                form.eventPanel.eventListEasy2.Visible = form.eventPanel.eventListHard.Visible = false;
                return;
            }
            TempVar.Pdata.Story_tree.Select_map_index = NodeMap.Id;
            TempVar.Pdata.HardMode = NodeMap.IsHard;
            form.eventPanel.init(NodeMap);
            if (NodeMap.IsHard)
                form.eventPanel.eventListHard.function.setTag(NodeMap.List, true);
            else
                form.eventPanel.eventListEasy2.function.setTag(NodeMap, true);
            form.eventSetPanel.Init();
            form.gameScene1.function.IsUpdate = true;
            form.gameScene1.Refresh();
        }

        /// <summary>
        /// The tree's menu, in the main window with a project open: 重命名 only on a story.
        /// </summary>
        public void menuOpening(CancelEventArgs e)
        {
            e.Cancel = !isMainTree() || TempVar.Pdata == null || currentNode == null;
            main.renameMenu.Enabled = NodeMap != null;
        }

        /// <summary>
        /// 新建剧情 under the selected node, or 重命名 of the selected story.
        /// </summary>
        public void addMap(bool isAdd)
        {
            AddMap win = new AddMap(main, isAdd);
            win.ShowDialog();
            if (!win.isOk) return;
            // A new story's first undo goes back to it as it was made.
            if (isAdd)
                MakeClass.InitInitialMap(TempVar.Pdata.Story_tree.List.GetRange(TempVar.Pdata.Story_tree.List.Count - 1, 1), TempVar.Pdata.Story_tree.Select_map_index, 0);
            else
            {
                currentNode.Text = NodeMap.Name;
                ProjectClass.setUnSaveText();
            }
        }

        private bool isMainTree()
        {
            return TempVar.MainForm != null && TempVar.MainForm.storyTree == main;
        }
    }
}
