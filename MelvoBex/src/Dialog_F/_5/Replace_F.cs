using System;
using System.Windows.Forms;
using System.Collections.Generic;
using MelvoBex.Root;
using DataStructure;
using MelvoBex.Game;
using MelvoBex.Dialog._5;
namespace MelvoBex.Dialog_F._5
    {
    public class Replace_F
        {
        private Replace main;
        private List<MapInfo> mapList;
        public Replace_F(Replace replace)
            {
            main = replace;
            mapList = TempVar.Pdata.Story_tree.List;
            }

        public void replace(bool isAll = true)
            {
            string searchText = main.txtSearchText.Text;
            if (searchText == "")
                {
                MessageBox.Show("替换内容不能为空哦~", "提示");
                return;
                }
            // The flag is raised before any match is known, so it stays set even when nothing ends
            // up replaced.
            TempVar.isNeedMakeBitmapFont = true;
            string replaceText = main.txtReplace.Text;
            // The search text and the checkbox state are stored even when the run replaces
            // nothing.
            TempVar.beforeSerachText = searchText;
            TempVar.beforeSerachHigh = main.chbHigh.Checked;

            int count = 0;
            int i = 0;
            int j;
            for (; i < mapList.Count; i++)
                {
                int before = count;
                for (j = 0; j < mapList[i].List.Count; j++)
                    {
                    EventCommand.EventID id = mapList[i].List[j].Code;
                    if (id == EventCommand.EventID.Dialog)
                        {
                        int id2 = EventClass.getEventIteMsg(id).Parameter;
                        string motifyText = mapList[i].List[j].Parameter[id2];
                        // textAToNull changes only this local string, never the stored parameter,
                        // so the match test may see different text than the replacement below
                        // edits.
                        if (!main.chbHigh.Checked)
                            Game_Message.textAToNull(ref motifyText);
                        if (motifyText.IndexOf(searchText) >= 0)
                            {
                            // A one-character search goes through replaceT so that characters
                            // inside backslash codes are kept. Longer searches replace every
                            // occurrence, codes included.
                            if (searchText.Length == 1)
                                {
                                mapList[i].List[j].Parameter[id2] = replaceT(mapList[i].List[j].Parameter[id2], searchText, replaceText);
                                }
                            else
                                {
                                string motifyText2 = mapList[i].List[j].Parameter[id2].Replace(searchText, replaceText);
                                mapList[i].List[j].Parameter[id2] = motifyText2;
                                }
                            count++;
                            // In single mode this leaves the event loop. A match in the dialogue
                            // parameter then means Parameter[0] of the same event is not checked.
                            if (!isAll) break;
                            }
                        // Parameter[0] is searched and replaced as written, without the
                        // textAToNull step or the code skipping.
                        if (mapList[i].List[j].Parameter[0].IndexOf(searchText) >= 0)
                            {
                            string motifyText2 = mapList[i].List[j].Parameter[0].Replace(searchText, replaceText);
                            mapList[i].List[j].Parameter[0] = motifyText2;
                            count++;
                            if (!isAll) break;
                            }
                        }
                    }
                // Each story the replace changed is recorded as an undo step of its own.
                if (count > before)
                    MakeClass.AddRecord(mapList[i], mapList[i].Id);
                // Leaves the map loop after the first replacement when isAll is false.
                if (!isAll && count > 0) break;
                }
            // Only the event list of the selected map is refreshed. Other maps show their new text
            // when next loaded.
            MapInfo mif = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (mif != null)
                {
                if (mif.IsHard)
                    TempVar.MainForm.eventPanel.eventListHard.function.setTag(mif.List, true);
                else
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mif, true);
                }
            if (isAll)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "替换", "替换所有 -" + main.txtSearchText.Text + "-> " + main.txtReplace.Text);
            else
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "替换", "替换 -" + main.txtSearchText.Text + "-> " + main.txtReplace.Text);
            Dialog._1.MessageBoxEx tb
            = new Dialog._1.MessageBoxEx
            ("提示",
            "",
            "替换完成!共替换 " + count + " 处~",
            0, 0, false, "", "取消", "确定"
            );
            tb.ShowDialog();
            main.Close();
            }

        /// <summary>
        /// Replaces only a character that equals oldS in full, so a longer oldS changes nothing.
        /// Example: "a\C[a]a" with "a"→"b" gives "b\C[a]b".
        /// </summary>
        public string replaceT(string text, string oldS, string newS)
            {
            bool noSkip = false;
            List<char> ids = new List<char> { 'C', 'c', 'V', 'v', 'X', 'x', 'T', 't', 'W', 'w', 'S', 's' };
            // A backslash followed by one of these characters is copied as a two-character pair
            // and never matched.
            List<char> idv1 = new List<char> { '|', '.', '>', '=','n' };
            string newText = "";
            char[] textArray = text.ToCharArray();
            if (textArray != null)
                {
                for (int i = 0; i < textArray.Length; i++)
                    {
                    char item = textArray[i];
                    if (noSkip)
                        {
                        if (item == ']')
                            noSkip = false;
                        newText += item;
                        }
                    else
                        {
                        if (item == '\\')
                            {
                            if (i + 1 < textArray.Length)
                                {
                                if (idv1.IndexOf(textArray[i + 1]) != -1)
                                    {
                                    newText += item;
                                    newText += textArray[i + 1];
                                    i++;
                                    continue;
                                    }
                                // The code letter is not consumed here. The noSkip branch copies
                                // it and everything up to and including ']'. Without a closing
                                // ']', the rest of the text is copied unchanged.
                                if (ids.IndexOf(textArray[i + 1]) != -1)
                                    {
                                    noSkip = true;
                                    newText += item;
                                    continue;
                                    }
                                }
                            }
                        if (item+"" == oldS)
                            {
                            newText += newS;
                            }
                        else
                            newText += item;
                        }
                    }
                }
            return newText;
            }
        }
    }
