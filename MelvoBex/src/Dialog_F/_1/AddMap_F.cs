/*
 * Backs the dialog that either adds a story map under the tree node that was selected when it
 * opened or renames the selected map, as main.isAdd decides. load fills the ID and name boxes. add
 * then either builds a MapInfo, appends it to the project's story list and shows it in the tree,
 * or renames the matching list entry; on success it sets main.isOk and closes the dialog.
 */
using System;
using System.Collections.Generic;
using MelvoBex.Root;
using MelvoBex.Dialog._1;
using DataStructure;
using System.Windows.Forms;

namespace MelvoBex.Dialog_F._1
{
    /// <summary>
    /// 新建剧情地图
    /// </summary>

    public class AddMap_F
    {
        //----用到的变量----//
        private MelvoBex.Dialog._1.AddMap main;      //调用对象
        private TreeNode currentNode;
        private int newID;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="add"></param>
        public AddMap_F(MelvoBex.Dialog._1.AddMap add)
        {
            main = add;
            currentNode = main.storyTree.function.currentNode;
        }

        /// <summary>
        /// 载入设置
        /// </summary>
        public void load()
        {
            if (main.isAdd)   //isAdd=true新建
            {
                main.Text = "新建剧情";
                newID = main.storyTree.function.getNewId();
                main.txtID.Text = newID.ToString();
                // Under a node of level 1 or deeper, the name is the node's text plus the next
                // child number, so "Ch1" with 2 children gives "Ch1-3"; at level 0 a fixed prefix
                // gets one more than the first root's child count.
                main.txtName.Text = (currentNode.Level > 0) ? currentNode.Text + "-" + (currentNode.Nodes.Count + 1) : "剧情" + (main.storyTree.treeView1.Nodes[0].Nodes.Count + 1);
            }
            else   //同理用于改名
            {
                main.Text = "重命名";
                main.txtID.Text = main.storyTree.function.NodeMap.Id + "";
                main.txtName.Text = main.storyTree.function.NodeMap.Name;
            }
        }

        /// <summary>
        /// 添加剧情
        /// </summary>
        public void add()
        {
            if (main.isAdd)
            {
                int level = currentNode.Level;
                int pId = 0, level2 = 0;
                if (level > 0)
                {
                    // Below level 0 the node's Tag holds its MapInfo, whose Id becomes the parent
                    // id; at level 0 the parent id stays 0.
                    pId = ((MapInfo)currentNode.Tag).Id;
                }
                else
                {
                    pId = 0;
                }
                // The node's current child count is the fourth MapInfo argument, so a first child
                // gets 0 and a second gets 1.
                level2 = currentNode.Nodes.Count;
                MapInfo tempMap = new MapInfo(main.txtName.Text, newID,
                    pId, level2,
                    new List<EventCommand>());
                TempVar.Pdata.Story_tree.List.Add(tempMap);
                TempVar.Pdata.Story_tree.Select_map_index = newID;
                main.storyTree.function.ShowAddNode(currentNode, tempMap);
                main.isOk = true;
                main.Close();
            }
            else
            {
                // A blank name leaves the dialog open with isOk unchanged; the match uses the main
                // form's tree selection, and the untrimmed text is stored.
                if (main.txtName.Text.Trim() != "")
                {
                    for (int i = 0; i < TempVar.Pdata.Story_tree.List.Count; i++)
                    {
                        if (TempVar.Pdata.Story_tree.List[i].Id == TempVar.MainForm.storyTree.function.NodeMap.Id)
                        {
                            TempVar.Pdata.Story_tree.List[i].Name = main.txtName.Text;
                            main.isOk = true;
                            main.Close();
                            break;
                        }
                    }
                }
            }
        }
    }
}
