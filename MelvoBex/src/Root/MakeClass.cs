using System.Collections.Generic;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.Root
{
    /// <summary>
    /// What a RecordItem holds: a map as it was when the project was opened, or a map after an edit.
    /// </summary>
    public enum OpType
    {
        Initial,
        Change
    }

    /// <summary>
    /// Undo and redo of map edits. Each edit records a copy of the map after it (AddRecord);
    /// undo puts back the map's previous copy, redo the next edit's copy.
    /// </summary>
    public static class MakeClass
    {
        /// <summary>
        /// Edits kept for undo.
        /// </summary>
        private const int MaxStep = 50;
        private static Dictionary<int, RecordItem> initial = new Dictionary<int, RecordItem>();
        private static List<RecordItem> changes = new List<RecordItem>();
        /// <summary>
        /// The last edit in force; -1 when every map is as it was opened.
        /// </summary>
        private static int now = -1;

        public static void Init()
        {
            ClearRecord();
        }

        public static void ClearRecord()
        {
            initial.Clear();
            changes.Clear();
            now = -1;
        }

        /// <summary>
        /// Keeps every map as it is now, the state the first undo of each map goes back to.
        /// </summary>
        public static void InitInitialMap(List<MapInfo> maps, int mapId, int selectMapIndex)
        {
            foreach (MapInfo map in maps)
                initial[map.Id] = new RecordItem(map, 0, 0, OpType.Initial);
        }

        public static void AddRecord(MapInfo map, int mapId)
        {
            AddRecord(map, mapId, 0, 0);
        }

        /// <summary>
        /// Records map after an edit; selectIndex and topIndex are the event list's selection and
        /// scroll, put back with it. Edits undone before are dropped.
        /// </summary>
        public static void AddRecord(MapInfo map, int mapId, int selectIndex, int topIndex)
        {
            if (map == null) return;
            changes.RemoveRange(now + 1, changes.Count - now - 1);
            changes.Add(new RecordItem(map, selectIndex, topIndex, OpType.Change));
            if (changes.Count > MaxStep)
            {
                // The oldest edit becomes the map's starting point.
                initial[changes[0].mapInfo.Id] = changes[0];
                changes.RemoveAt(0);
            }
            now = changes.Count - 1;
        }

        /// <summary>
        /// Undoes the last edit: its map goes back to the copy before it.
        /// </summary>
        public static void BackStep()
        {
            if (now < 0) return;
            int id = changes[now].mapInfo.Id;
            RecordItem before = null;
            for (int i = now - 1; i >= 0 && before == null; i--)
                if (changes[i].mapInfo.Id == id) before = changes[i];
            if (before == null && !initial.TryGetValue(id, out before)) return;
            now--;
            restore(before);
        }

        /// <summary>
        /// Redoes the edit undone last.
        /// </summary>
        public static void NextStep()
        {
            if (now >= changes.Count - 1) return;
            now++;
            restore(changes[now]);
        }

        /// <summary>
        /// Puts the recorded map into the project, selects it and shows it.
        /// </summary>
        private static void restore(RecordItem record)
        {
            MapInfo map = (MapInfo)ProjectClass.DeepCopy(record.mapInfo);
            List<MapInfo> maps = TempVar.Pdata.Story_tree.List;
            int index = maps.FindIndex(m => m.Id == map.Id);
            if (index < 0) return;
            MainWindow form = TempVar.MainForm;
            TreeNode node = form.storyTree.function.FindNode(form.storyTree.treeView1.Nodes[0], map.Id);
            if (node == null) return;
            form.storyTree.treeView1.SelectedNode = node;
            maps[index] = map;
            node.Tag = map;
            node.Text = map.Name;
            form.storyTree.function.afterSelect(node);
            ListBox list = map.IsHard ? (ListBox)form.eventPanel.eventListHard : form.eventPanel.eventListEasy2;
            if (record.selectIndex < list.Items.Count) list.SelectedIndex = record.selectIndex;
            if (record.topIndex < list.Items.Count) list.TopIndex = record.topIndex;
        }
    }
}
