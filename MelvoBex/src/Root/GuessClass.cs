/*
 * Gives static queries over the loaded project held in TempVar.Pdata. The search walks every
 * story-tree entry and each entry's command list, collecting commands whose code equals the
 * requested number.
 */
using DataStructure;
using DataStructure.MoveCommand;
using static DataStructure.StoryTree;
using System.Collections.Generic;

namespace MelvoBex.Root
{
    class GuessClass
    {
        /// <summary>
        /// 通过起始场景号和分支框，获取总流程图的Bitmap图片
        /// </summary>
        /// <returns></returns>
        public static System.Drawing.Bitmap GetStoryGraphViewBitmap()
        {
            int startMapId = TempVar.Pdata.System.StartMapId;
            int w,h;
            w = h = 0;

            // Always returns null. The values read above do not affect the result.
            return null;
        }

        /// <summary>
        /// 搜索项目中指定code的所有事件命令
        /// </summary>
        public static List<DataStructure.EventCommand> SearchEventCommand(int code)
        {
            List<DataStructure.EventCommand> _l = new List<DataStructure.EventCommand>();
            //中枢树
            for (int i = 0; i < TempVar.Pdata.Story_tree.List.Count; i++)
            {
                // Matches are added in tree order, so all of entry i's commands come before those
                // of entry i + 1.
                for (int j = 0; j < TempVar.Pdata.Story_tree.List[i].List.Count; j++)
                {
                    // The cast compares the code as an int. Only exact matches are kept.
                    if((int)TempVar.Pdata.Story_tree.List[i].List[j].Code==code)
                        _l.Add(TempVar.Pdata.Story_tree.List[i].List[j]);
                }
            }
            // With no matches, the result is an empty list rather than null.
            return _l;
        }

    }
}
