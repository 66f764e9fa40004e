using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog._5;
using MelvoBex.Game;
using MelvoBex.Root;

namespace MelvoBex.Dialog_F._5
{
    /// <summary>
    /// Finds a text in the dialogue events of every story map, the same texts Replace_F replaces,
    /// and jumps to a hit in the main window.
    /// </summary>
    public class Search_F
    {
        /// <summary>
        /// One hit: the map (its index in the story list and its id), the row that shows the event
        /// in the map's event list, the event's index in the map, and its text.
        /// </summary>
        public class ItemResult
        {
            public int MapIndex { get; set; }
            public int MapId { get; set; }
            public string MapName { get; set; }
            public int Index { get; set; }
            public int ItemIndex { get; set; }
            public string Text { get; set; }
        }

        private Search main;

        public Search_F(Search search)
        {
            main = search;
        }

        public void search()
        {
            string searchText = main.txtSearchText.Text;
            if (searchText == "")
            {
                MessageBox.Show("查找内容不能为空哦~", "提示");
                return;
            }
            TempVar.beforeSerachText = searchText;
            TempVar.beforeSerachHigh = main.chbHigh.Checked;
            List<ItemResult> results = getResults(TempVar.Pdata.Story_tree.List, searchText, main.chbHigh.Checked);
            if (results.Count == 0)
            {
                MessageBox.Show("没有找到“" + searchText + "”", "查找");
                return;
            }
            SearchResult resultWin = new SearchResult(this);
            resultWin.Owner = TempVar.MainForm;
            resultWin.function.BindDataGrid(results);
            resultWin.Show();
            main.Close();
        }

        /// <summary>
        /// The dialogue events whose text (control codes left out unless withCodes) or speaker
        /// name contains text.
        /// </summary>
        public static List<ItemResult> getResults(List<MapInfo> mapList, string text, bool withCodes)
        {
            List<ItemResult> results = new List<ItemResult>();
            for (int i = 0; i < mapList.Count; i++)
            {
                for (int j = 0; j < mapList[i].List.Count; j++)
                {
                    EventCommand ec = mapList[i].List[j];
                    if (ec.Code != EventCommand.EventID.Dialog) continue;
                    string msg = ec.Parameter[EventClass.getEventIteMsg(ec.Code).Parameter];
                    if (!withCodes) Game_Message.textAToNull(ref msg);
                    if (msg.IndexOf(text) >= 0 || ec.Parameter[0].IndexOf(text) >= 0)
                        results.Add(new ItemResult
                        {
                            MapIndex = i,
                            MapId = mapList[i].Id,
                            MapName = mapList[i].Name,
                            Index = ProjectClass.getItemIndex(mapList[i], j),
                            ItemIndex = j,
                            Text = (ec.Parameter[0] != "" ? ec.Parameter[0] + "：" : "") + msg
                        });
                }
            }
            return results;
        }

        /// <summary>
        /// Shows the map in the story tree and selects the row of the event in its list.
        /// </summary>
        public void updateResult(int mapIndex, int mapId, int row, int itemIndex, EventCommand ec)
        {
            MainWindow form = TempVar.MainForm;
            TreeNode node = form.storyTree.function.FindNode(form.storyTree.treeView1.Nodes[0], mapId);
            if (node == null) return;
            form.storyTree.treeView1.SelectedNode = node;
            if (((MapInfo)node.Tag).IsHard)
            {
                form.eventPanel.eventListHard.SelectedItem = null;
                form.eventPanel.eventListHard.SelectedIndex = row;
            }
            else
            {
                form.eventPanel.eventListEasy2.SelectedItem = null;
                form.eventPanel.eventListEasy2.SelectedIndex = row;
            }
            form.Activate();
        }
    }
}
