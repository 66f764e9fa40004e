/*
 * AKeyMusic is a batch-edit dialog. Each action walks the loaded project in TempVar.Pdata and
 * changes event commands in place. The story maps are always walked; some actions also walk custom
 * UI and floating button data. Most handlers follow the same steps. First they fill the shared
 * codeList with the EventIDs to touch. Then a helper scans each List<EventCommand> and skips any
 * command whose Code is not in codeList. Finally, easy maps are marked through eventListEasy2's
 * setTag, the map open in the editor is redrawn in whichever event list shows it, and
 * ProjectClass.setUnSaveText is called. codeList, isAllPic and isBack carry state from a click
 * handler to its helpers, so each helper is only meaningful right after its handler has set them.
 * The help links at the end reuse one floating panel, panelMSG. It shows the text of a hidden help
 * label whose name is stored in the clicked link's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Game;

namespace MelvoBex.Dialog._11 {
    public partial class AKeyMusic :Form {

        /// <summary>
        /// The EventIDs the current action targets. Each handler that uses it clears and refills it
        /// before scanning. changeMusicNewEx, changeName, changePicNewEx, changePicName and
        /// listRemoveMusic all skip commands whose Code is absent, so a helper called without
        /// refilling would reuse the previous action's codes.
        /// </summary>
        List<DataStructure.EventCommand.EventID> codeList = new List<DataStructure.EventCommand.EventID>();
        /// <summary>
        /// Parameter[0] values used to split the shared 背景图片__18 and 立绘图片__20 picture commands.
        /// With the background option, only commands whose Parameter[0] is in this list are edited.
        /// With the half option, only commands whose Parameter[0] is not in it are edited. init
        /// fills it.
        /// </summary>
        List<string> backPicID = new List<string>();
        /// <summary>
        /// Set by btnOKPic_Click from its check boxes and read by changePicNewEx. isAllPic true
        /// means both boxes are ticked, so no Parameter[0] filtering happens.
        /// </summary>
        bool isAllPic = false;
        bool isBack = false;
        bool isHalf = false;
        /// <summary>
        /// Name color that btnChangeColor_Click writes into dialogue Parameter[1]. It starts as the
        /// project's FontColor_MSG string, and picColor_Click replaces it with ColorToString(...,
        /// true).
        /// </summary>
        string color = "";   
        /// <summary>
        /// Prefix that btnChangeTextColor_Click puts in front of dialogue text. It always comes
        /// from ColorToString with false, whereas color uses true after a pick.
        /// </summary>
        string textColor1 = "";
        /// <summary>
        /// Audio files found on disk by btnClearMusic_Click. removeMusic strikes every file the
        /// project refers to, so the entries left over are the ones that get deleted.
        /// </summary>
        List<string> musicList = new List<string>();

        /// <summary>
        /// Builds the controls and seeds backPicID. Project data is only read when a handler runs,
        /// so each action sees the project as it is at click time.
        /// </summary>
        public AKeyMusic() {
            InitializeComponent();
            init();
        }

        /// <summary>
        /// Clearing first means a second call still leaves exactly three entries instead of
        /// duplicates.
        /// </summary>
        private void init() {
            backPicID.Clear();
            backPicID.Add("1");
            backPicID.Add("2");
            backPicID.Add("23");
        }
        /// <summary>
        /// Seeds both color swatches and textColor1 from the project's message font color, so the
        /// text-color action works even if the swatch is never clicked. color keeps the raw project
        /// string until picColor_Click reformats it.
        /// </summary>
        private void AKeyMusic_Load(object sender, EventArgs e) {
            color = MelvoBex.Root.TempVar.Pdata.System.FontColor_MSG;
            // Round-trips the string through Color so textColor1 gets the ColorToString(...,
            // false) format used for the text prefix.
            Color fontColor = Game.Game_Message.StringToColor(color);
            textColor1 = Game.Game_Message.ColorToString(fontColor, false);
            picTextColor.BackColor = picColor.BackColor = Game.Game_Message.StringToColor(color);
            picColor.Refresh();
            picTextColor.Refresh();
        }

        /// <summary>
        /// Sets a new extension, taken from txtText, on audio names in every command of the ticked
        /// types. It covers story maps, custom UI load and after events, event-button lists and
        /// floating button lists. It reports no count and marks the project unsaved on every run,
        /// even when nothing matched.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            // Rebuilt from the four check boxes on each click. If none is ticked, codeList is
            // empty and the walk changes nothing.
            codeList.Clear();
            if (chbBGM.Checked) codeList.Add(DataStructure.EventCommand.EventID.BGM__01);
            if (chbBGS.Checked) codeList.Add(DataStructure.EventCommand.EventID.BGS__04);
            if (chbSE.Checked) codeList.Add(DataStructure.EventCommand.EventID.音效__02);
            if (chbVoice.Checked) codeList.Add(DataStructure.EventCommand.EventID.语音__03);
            #region 编辑
            // Null map entries are skipped. Only easy maps get setTag inside the loop; a hard map
            // is redrawn only if it is the selected one, after the loop.
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null) continue;
                changeMusicNewEx(mapInfo.List);
                if (!mapInfo.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }
            }
            foreach (DataStructure.CustomUIData cui in TempVar.Pdata.System.CUIList) {
                changeMusicNewEx(cui.AfterEvent);
                changeMusicNewEx(cui.LoadEvent);

                // Only event_button controls have an EventList scanned here; other control types
                // are not touched by this action.
                for (int i = 0; i < cui.ControlList.Count; i++) {
                    DataStructure.CustomUIItem cuiItem = cui.ControlList[i];
                    if (cuiItem.Type == DataStructure.CustomUIItem.controlType.event_button) {
                        changeMusicNewEx(cuiItem.EventList);
                    }
                }
            }
            for (int p = 0; p < TempVar.Pdata.System.FBtnList.Count; p++) {
                DataStructure.FloatButtonData fBtn = TempVar.Pdata.System.FBtnList[p];
                changeMusicNewEx(fBtn.EventList);
            }
            #endregion

            // Redraws the open map in the list that shows it. The hard list takes the command
            // list, while the easy list takes the MapInfo itself.
            MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (selectedMap != null) {
                if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                else TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
            }
            ProjectClass.setUnSaveText();
            MessageBox.Show("修改音乐后辍名完成~", "提示");
        }

        /// <summary>
        /// Rewrites Parameter[0] of each matching command in place. Commands with an empty name are
        /// skipped; getNewName would also return an empty name unchanged.
        /// </summary>
        private void changeMusicNewEx(List<EventCommand> list) {
            for (int i = 0; i < list.Count; i++) {
                EventCommand eventCmd = list[i];
                if (codeList.IndexOf(eventCmd.Code) == -1) continue;
                if (eventCmd.Parameter[0] == "") continue;
                eventCmd.Parameter[0] = getNewName(eventCmd.Parameter[0], txtText.Text.Trim());
            }
        }

        /// <summary>
        /// Cuts whatever FileClass.getEndFile returns off the end of oldName and appends nameEx.
        /// For example, 'BGM\a.ogg' is 9 characters; with a 3-character tail, Substring(0, 6) gives
        /// 'BGM\a.', and nameEx 'mp3' makes 'BGM\a.mp3'. Whether the dot survives depends on what
        /// getEndFile includes.
        /// </summary>
        private string getNewName(string oldName, string nameEx) {
            if (oldName == "") return oldName;
            string temp = FileClass.getEndFile(oldName);
            return oldName.Substring(0, oldName.Length - temp.Length) + nameEx;
        }
        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        private void txtOld_Enter(object sender, EventArgs e) {

        }

        private void txtNew_Enter(object sender, EventArgs e) {

        }

        /// <summary>
        /// Replaces every reference to one chosen audio file with another, for the single type
        /// chosen by the radio buttons. Both TextButtons must have returned a selection.
        /// getEventUseName turns the absolute paths into the project-relative form that commands
        /// store, before any matching.
        /// </summary>
        private void btnChangeName_Click(object sender, EventArgs e) {
            if (txtBtnOldMusic.returns == null) {
                MessageBox.Show("请选择原音乐名。", "提示");
                return;
            }
            if (txtBtnNewMusic.returns == null) {
                MessageBox.Show("请选择新音乐名。", "提示");
                return;
            }
            // Totals the matches from every list. The final message uses it to tell "nothing
            // found" apart from a real change, and the project is marked unsaved only when it is
            // above zero.
            int count = 0;
            codeList.Clear();
            // Radio buttons allow one type, so codeList holds at most one EventID for this action.
            if (rdoBGM.Checked) codeList.Add(DataStructure.EventCommand.EventID.BGM__01);
            else if (rdoBGS.Checked) codeList.Add(DataStructure.EventCommand.EventID.BGS__04);
            else if (rdoSE.Checked) codeList.Add(DataStructure.EventCommand.EventID.音效__02);
            else if (rdoVioce.Checked) codeList.Add(DataStructure.EventCommand.EventID.语音__03);

            // With Project_path 'D:\G', a selection of 'D:\G\Audio\BGM\a.ogg' becomes 'BGM\a.ogg',
            // the form commands keep in Parameter[0].
            string oldFileUseName = getEventUseName(txtBtnOldMusic.returns[0], true);
            string newFileUseName = getEventUseName(txtBtnNewMusic.returns[0], true);
            // The title screen BGM is outside the event lists. It is matched separately, by
            // substring and only for the BGM type, and it does not add to count.
            if (rdoBGM.Checked) {
                if (TempVar.Pdata.System.Title.TitleBGM.Name.name.IndexOf(oldFileUseName) != -1) {
                    TempVar.Pdata.System.Title.TitleBGM.Name.name = newFileUseName;
                }
            }
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null) continue;
                count += changeName(mapInfo.List, oldFileUseName, newFileUseName);
                if (!mapInfo.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }
            }
            for (int p = 0; p < TempVar.Pdata.System.CUIList.Count; p++) {
                DataStructure.CustomUIData cui = TempVar.Pdata.System.CUIList[p];
                count += changeName(cui.AfterEvent, oldFileUseName, newFileUseName);
                count += changeName(cui.LoadEvent, oldFileUseName, newFileUseName);

                for (int i = 0; i < cui.ControlList.Count; i++) {
                    DataStructure.CustomUIItem cuiItem = cui.ControlList[i];
                    if (cuiItem.Type == DataStructure.CustomUIItem.controlType.event_button) {
                        count += changeName(cuiItem.EventList, oldFileUseName, newFileUseName);
                    }
                }
            }
            for (int p = 0; p < TempVar.Pdata.System.FBtnList.Count; p++) {
                DataStructure.FloatButtonData fBtn = TempVar.Pdata.System.FBtnList[p];
                count += changeName(fBtn.EventList, oldFileUseName, newFileUseName);
            }
            if (count > 0) {
                MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                if (selectedMap != null) {
                    if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                    else {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                    }
                }
                ProjectClass.setUnSaveText();
                MessageBox.Show("替换音乐完成~ 共修改 " + count + "项。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show("未找到匹配条件内容，无修改。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Leaves codeList empty after this action, so no later helper can run with this
            // one-type list.
            codeList.Clear();
        }

        /// <summary>
        /// Returns how many commands in list it rewrote. A non-empty oldName matches any
        /// Parameter[0] that contains it as a substring. An empty oldName matches only commands
        /// whose Parameter[0] is empty. Each match gets newName in Parameter[0] and
        /// FileClass.getSubFileName('\' + newName) in Parameter[2].
        /// </summary>
        private int changeName(List<EventCommand> list, string oldName, string newName) {
            int count = 0;
            for (int i = 0; i < list.Count; i++) {
                EventCommand eventCmd = list[i];
                if (codeList.IndexOf(eventCmd.Code) == -1) continue;
                if (oldName != "") {
                    if (eventCmd.Parameter[0].IndexOf(oldName) != -1) {
                        eventCmd.Parameter[0] = newName;
                        // Parameter[2] is derived from the new name, so the two parameters stay
                        // consistent after the swap.
                        eventCmd.Parameter[2] = FileClass.getSubFileName("\\" + newName);
                        count += 1;
                    }
                } else {
                    if (eventCmd.Parameter[0].ToString() == "") {
                        eventCmd.Parameter[0] = newName;
                        eventCmd.Parameter[2] = FileClass.getSubFileName("\\" + newName);
                        count += 1;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Only the BGM, SE and BGS radios are wired to this handler. Choosing Voice still lands
        /// here, because the radio it unchecks fires; with none of the three checked, the chain
        /// falls through to 'Voice'. A switch fires twice, once for the unchecked radio and once
        /// for the checked one, with the same result.
        /// </summary>
        private void rdoBGM_CheckedChanged(object sender, EventArgs e) {
            txtBtnOldMusic.fileIn = txtBtnNewMusic.fileIn = rdoBGM.Checked ? "BGM" : rdoSE.Checked ? "SE" : rdoBGS.Checked ? "BGS" : "Voice";

            // Drops both picks, so a file chosen from one type's folder cannot be used as the old
            // or new name for another type. btnChangeName_Click then asks for fresh picks.
            txtBtnOldMusic.setText("", true, -1);
            txtBtnOldMusic.returns = null;
            txtBtnNewMusic.setText("", true, -1);
            txtBtnNewMusic.returns = null;
        }

        /// <summary>
        /// Sets the extension from txtTextPic on picture names of the ticked kinds. The kinds are
        /// background and half pictures, dialogue face images, mood pictures, system buttons,
        /// custom UI images and floating button images. Story map commands go through
        /// changePicNewEx; the other data is edited inline with getNewName.
        /// </summary>
        private void btnOKPic_Click(object sender, EventArgs e) {
            string sufName = txtTextPic.Text.Trim();
            codeList.Clear();
            // Background and half pictures share both command codes, so ticking either box adds
            // both codes. isAllPic and isBack then decide, command by command, which ones to edit.
            if (chbBack.Checked || chbHalf.Checked) {
                codeList.Add(DataStructure.EventCommand.EventID.背景图片__18);
                codeList.Add(DataStructure.EventCommand.EventID.立绘图片__20);
            }
            isAllPic = chbBack.Checked && chbHalf.Checked;
            isBack = chbBack.Checked;
            isHalf = chbHalf.Checked;
            if (chbFace.Checked) codeList.Add(DataStructure.EventCommand.EventID.对话__16);
            if (chbMode.Checked) codeList.Add(DataStructure.EventCommand.EventID.心情图片__42);
            #region 编辑
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null) continue;
                changePicNewEx(mapInfo.List);
                if (!mapInfo.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }
            }
            // Both image names of each system button are rewritten; getNewName leaves an empty
            // name empty.
            if (chbButton.Checked) {
                foreach (AvgButton avgButton in TempVar.Pdata.System.Buttons) {
                    avgButton.MoveImage.name = getNewName(avgButton.MoveImage.name, sufName);
                    avgButton.NoneImage.name = getNewName(avgButton.NoneImage.name, sufName);
                }
            }
            if (chbCUI.Checked) {
                for (int p = 0; p < TempVar.Pdata.System.CUIList.Count; p++) {
                    DataStructure.CustomUIData cui = TempVar.Pdata.System.CUIList[p];
                    for (int i = 0; i < cui.ControlList.Count; i++) {
                        DataStructure.CustomUIItem cuiItem = cui.ControlList[i];
                        // What is edited depends on the control type. Image controls change only
                        // when IsUserString is false, buttons change both ImagePath1 and
                        // ImagePath2, and check boxes change only when IsUserIndex is true. Other
                        // types are left alone.
                        if (cuiItem.Type == DataStructure.CustomUIItem.controlType.image) {
                            if (!cuiItem.IsUserString)
                                cuiItem.ImagePath1 = getNewName(cuiItem.ImagePath1, sufName);
                        } else if (cuiItem.Type == DataStructure.CustomUIItem.controlType.button) {
                            cuiItem.ImagePath1 = getNewName(cuiItem.ImagePath1, sufName);
                            cuiItem.ImagePath2 = getNewName(cuiItem.ImagePath2, sufName);
                        } else if (cuiItem.Type == DataStructure.CustomUIItem.controlType.check_box) {
                            if (cuiItem.IsUserIndex) {
                                cuiItem.ImagePath1 = getNewName(cuiItem.ImagePath1, sufName);
                            }
                        }
                    }
                }
            }
            if (chbFBData.Checked) {
                for (int p = 0; p < TempVar.Pdata.System.FBtnList.Count; p++) {
                    DataStructure.FloatButtonData item = TempVar.Pdata.System.FBtnList[p];
                    for (int i = 0; i < item.ElementList.Count; i++) {
                        DataStructure.FloatButtonElementData element = item.ElementList[i];
                        // Only img elements that are not flagged IsStrImage have their Image
                        // renamed.
                        if (element.Type == DataStructure.FloatButtonElementData.controlType.img && !element.IsStrImage) {
                            element.Image = getNewName(element.Image, sufName);
                        }
                    }
                }
            }
            #endregion

            MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (selectedMap != null) {
                if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                else TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
            }
            ProjectClass.setUnSaveText();
            MessageBox.Show("修改图片后辍名完成~", "提示");
        }
        /// <summary>
        /// Reads codeList, isAllPic, isBack and txtTextPic, so it must run right after
        /// btnOKPic_Click has set them. Dialogue commands change the face image in Parameter[3].
        /// Every other matching code changes Parameter[1], filtered through backPicID.
        /// </summary>
        private void changePicNewEx(List<EventCommand> list) {
            for (int i = 0; i < list.Count; i++) {
                EventCommand eventCmd = list[i];
                if (codeList.IndexOf(eventCmd.Code) == -1) continue;
                if (eventCmd.Code == DataStructure.EventCommand.EventID.对话__16) {
                    if (eventCmd.Parameter[3]=="")continue;
                    eventCmd.Parameter[3] = getNewName(eventCmd.Parameter[3], txtTextPic.Text.Trim());
                } else {
                    // With both boxes ticked there is no filter. With only background ticked, ids
                    // in backPicID are kept. Otherwise ids in backPicID are skipped, so
                    // Parameter[0] '2' is edited under background only and skipped under half
                    // only. Mood commands take this branch too, so they get the same filter unless
                    // both boxes are ticked.
                    if (isAllPic) { }
                    else if (isBack) {
                        if (backPicID.IndexOf(eventCmd.Parameter[0]) == -1) continue;
                    } else {
                        if (backPicID.IndexOf(eventCmd.Parameter[0]) >= 0) continue;
                    }
                    if (eventCmd.Parameter[1]=="")continue;
                    eventCmd.Parameter[1] = getNewName(eventCmd.Parameter[1], txtTextPic.Text.Trim());
                }
            }
        }

        /// <summary>
        /// Replaces references to one picture file with another, for the kind chosen in panel6.
        /// Story commands are matched on the project-relative name through changePicName. Custom UI
        /// and floating button data are matched on FileClass.getSubFileName of the full paths. Each
        /// replaced field adds one to count.
        /// </summary>
        private void btnChangeNamePic_Click(object sender, EventArgs e) {
            if (txtBtnOldPic.returns == null) {
                MessageBox.Show("请选择原图片名。", "提示");
                return;
            }
            if (txtBtnNewPic.returns == null) {
                MessageBox.Show("请选择新图片名。", "提示");
                return;
            }
            int count = 0;
            codeList.Clear();
            // The custom UI and floating button kinds add no codes, so changePicName finds nothing
            // in the story maps for them. For those kinds only the inline blocks below can add to
            // count.
            if (rdoBack2.Checked || rdoHalf2.Checked) {
                codeList.Add(DataStructure.EventCommand.EventID.背景图片__18);
                codeList.Add(DataStructure.EventCommand.EventID.立绘图片__20);
            } else if (rdoFace2.Checked) codeList.Add(DataStructure.EventCommand.EventID.对话__16);
            else if (rdoMood.Checked) codeList.Add(DataStructure.EventCommand.EventID.心情图片__42);
            else if (rdoOaf2.Checked) codeList.Add(DataStructure.EventCommand.EventID.动态图片__54);

            string oldFileUseName = getEventUseName(txtBtnOldPic.returns[0]);
            string newFileUseName = getEventUseName(txtBtnNewPic.returns[0]);
            // The title picture is matched only for the background kind, by substring, and is not
            // counted.
            if (rdoBack2.Checked) {
                if (TempVar.Pdata.System.Title.TitlePic.name.IndexOf(oldFileUseName) != -1) {
                    TempVar.Pdata.System.Title.TitlePic.name = newFileUseName;
                }
            }
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null) continue;
                count += changePicName(mapInfo.List, oldFileUseName, newFileUseName);

                if (!mapInfo.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }
            }
            #region UI和悬浮组件
            // These names are derived from the full selected paths, not from the project-relative
            // names used for story commands.
            string oldFileName = FileClass.getSubFileName(txtBtnOldPic.returns[0]);
            string newFileName = FileClass.getSubFileName(txtBtnNewPic.returns[0]);
            if (rdoCustomeUI.Checked) {
                for (int p = 0; p < TempVar.Pdata.System.CUIList.Count; p++) {
                    DataStructure.CustomUIData cui = TempVar.Pdata.System.CUIList[p];
                    for (int i = 0; i < cui.ControlList.Count; i++) {
                        DataStructure.CustomUIItem cuiItem = cui.ControlList[i];
                        if (cuiItem.Type == DataStructure.CustomUIItem.controlType.image) {
                            if (!cuiItem.IsUserString && cuiItem.ImagePath1.IndexOf(oldFileName) != -1) {
                                cuiItem.ImagePath1 = newFileName;
                                count += 1;
                            }
                        } else if (cuiItem.Type == DataStructure.CustomUIItem.controlType.button) {
                            if (cuiItem.ImagePath1.IndexOf(oldFileName) != -1) {
                                cuiItem.ImagePath1 = newFileName;
                                count += 1;
                            }
                            if (cuiItem.ImagePath2.IndexOf(oldFileName) != -1) {
                                cuiItem.ImagePath2 = newFileName;
                                count += 1;
                            }
                        } else if (cuiItem.Type == DataStructure.CustomUIItem.controlType.check_box) {
                            if (cuiItem.IsUserIndex && cuiItem.ImagePath1.IndexOf(oldFileName) != -1) {
                                cuiItem.ImagePath1 = newFileName;
                                count += 1;
                            }

                        }
                    }
                }
            }
            if (rdoFbData.Checked) {
                for (int p = 0; p < TempVar.Pdata.System.FBtnList.Count; p++) {
                    DataStructure.FloatButtonData item = TempVar.Pdata.System.FBtnList[p];
                    for (int i = 0; i < item.ElementList.Count; i++) {
                        DataStructure.FloatButtonElementData element = item.ElementList[i];
                        if (element.Type == DataStructure.FloatButtonElementData.controlType.img) {
                            if (!element.IsStrImage && element.Image.IndexOf(oldFileName) != -1) {
                                element.Image = newFileName;
                                count += 1;
                            }
                        } else if (element.Type == DataStructure.FloatButtonElementData.controlType.textOrBtn) {
                            if (element.Image.IndexOf(oldFileName) != -1) {
                                element.Image = newFileName;
                                count += 1;
                            }
                            // For textOrBtn elements, FontColor is compared and replaced as well
                            // as Image, so one element can add up to two to count.
                            if (element.FontColor.IndexOf(oldFileName) != -1) {
                                element.FontColor = newFileName;
                                count += 1;
                            }
                        }
                    }
                }
            }
            #endregion

            if (count > 0) {
                MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                if (selectedMap != null) {
                    if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                    else {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                    }
                }
                ProjectClass.setUnSaveText();
                MessageBox.Show("替换图片完成~ 共修改 " + count + "项。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show("未找到匹配条件内容，无修改。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }
        /// <summary>
        /// Rewrites and counts matches in one list. Dialogue commands compare Parameter[3] with
        /// getSubFileName('\' + name). Other codes compare Parameter[1] with the project-relative
        /// name by substring. The background kind keeps only backPicID ids and the half kind skips
        /// them; mood and animated kinds get no id filter.
        /// </summary>
        private int changePicName(List<EventCommand> list, string oldName, string newName) {
            int count = 0;
            for (int i = 0; i < list.Count; i++) {
                EventCommand eventCmd = list[i];
                if (codeList.IndexOf(eventCmd.Code) == -1) continue;
                if (eventCmd.Code == DataStructure.EventCommand.EventID.对话__16) {
                    string uoldName = FileClass.getSubFileName("\\" + oldName);
                    string unewName = FileClass.getSubFileName("\\" + newName);
                    if (eventCmd.Parameter[3].IndexOf(uoldName) != -1) {
                        eventCmd.Parameter[3] = unewName;
                        count += 1;
                    }
                } else {
                    if (rdoBack2.Checked) {
                        if (backPicID.IndexOf(eventCmd.Parameter[0]) == -1) continue;
                    } else if (rdoHalf2.Checked) {
                        if (backPicID.IndexOf(eventCmd.Parameter[0]) >= 0) continue;
                    }
                    if (eventCmd.Parameter[1].IndexOf(oldName) != -1) {
                        eventCmd.Parameter[1] = newName;
                        count += 1;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// rdoFbData has no handler of its own. Selecting it unchecks a wired radio, so this still
        /// runs and the chain ends at 'Other'. fileIn tells both pickers which folder key to
        /// browse, and clearing the old picks keeps a file from one kind out of another.
        /// </summary>
        private void rdoBack2_CheckedChanged(object sender, EventArgs e) {
            txtBtnOldPic.fileIn = txtBtnNewPic.fileIn = rdoBack2.Checked ? "Background" : rdoHalf2.Checked ? "Half" : rdoFace2.Checked ? "Face" :
                rdoMood.Checked ? "Mood" : rdoOaf2.Checked ? "Oafs" : "Other";
            txtBtnOldPic.setText("", true, -1);
            txtBtnOldPic.returns = null;
            txtBtnNewPic.setText("", true, -1);
            txtBtnNewPic.returns = null;
        }

        /// <summary>
        /// Edits picture commands whose Parameter[1] equals the selected name exactly, in hard maps
        /// only. With rdoOaf it edits 动态图片__54 commands; for both the half and background choices
        /// it edits 背景图片__18. Three guards run first: a source picture must be chosen, at least one
        /// change must be ticked, and a new picture must be chosen if replacement is ticked.
        /// </summary>
        private void btnChangepicevent_Click(object sender, EventArgs e) {
            if (txtBtnPicPath.returns == null) {
                MessageBox.Show("请选择图片名字。", "提示");
                return;
            }
            if (!chbChangePicName.Checked && !chbChangeXY.Checked && !chbChangeZoom.Checked) {
                MessageBox.Show("请勾选要修改的内容。", "提示");
                return;
            }
            // After a type switch, rdoHalf_CheckedChanged leaves returns non-null with an empty
            // first entry. That is why the empty string is tested here as well as null.
            if (chbChangePicName.Checked && (txtBtnPicPathNew.returns == null || txtBtnPicPathNew.returns[0] == "")) {
                MessageBox.Show("勾选了替换图片，请选择替换的图片。\n若不需要替换图版，请取消勾选", "提示");
                return;
            }
            // Holds the project-relative name. With Project_path 'D:\G',
            // 'D:\G\Graphics\Half\a.png' becomes 'Half\a.png'.
            string sufName = getEventUseName(txtBtnPicPath.returns[0]);
            int count = 0;
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                // Easy maps are skipped entirely, and afterwards only a selected hard map is
                // redrawn.
                if (mapInfo == null || !mapInfo.IsHard) continue;
                foreach (EventCommand eventCmd in mapInfo.List) {
                    if (rdoOaf.Checked) {
                        if (eventCmd.Code == DataStructure.EventCommand.EventID.动态图片__54 && eventCmd.Parameter[1] == sufName) {
                            changePicPar(eventCmd, ref count);
                        }
                    } else {
                        if (eventCmd.Code == DataStructure.EventCommand.EventID.背景图片__18 && eventCmd.Parameter[1] == sufName) {
                            changePicPar(eventCmd, ref count);
                        }
                    }
                }
            }
            if (count == 0) {
                MessageBox.Show("未找到图片相关事件，无修改。", "提示");
            } else {
                MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                if (selectedMap != null) {
                    if (selectedMap.IsHard) {
                        TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                    }
                }
                ProjectClass.setUnSaveText();
                MessageBox.Show("修改成功~~\n共处理事件 " + count + " 项", "提示");
            }
        }
        /// <summary>
        /// Applies the ticked changes to one command and adds one to count if anything changed,
        /// however many fields it touched. Coordinates change only when Parameter[2] is '0'; zoom
        /// has no such condition. Add mode sums with the stored value and replace mode writes the
        /// box value. For example, Parameter[3] '100' with X 20 becomes '120' in add mode or '20'
        /// in replace mode.
        /// </summary>
        private void changePicPar(EventCommand ec, ref int count) {
            bool have = false;
            if (chbChangePicName.Checked && txtBtnPicPathNew.returns != null) {
                string filename = getEventUseName(txtBtnPicPathNew.returns[0]);
                if (filename != "") {
                    ec.Parameter[1] = filename;
                    have = true;
                }
            }
            // In add mode, Convert.ToInt32 needs Parameter[3] and Parameter[4] to hold integer
            // text; non-numeric text throws a FormatException out of the click handler.
            if (chbChangeXY.Checked && ec.Parameter[2] == "0") {
                ec.Parameter[3] = rdoAddXY.Checked ? (Convert.ToInt32(ec.Parameter[3]) + (int)nudPicX.Value).ToString() : ((int)nudPicX.Value).ToString();
                ec.Parameter[4] = rdoAddXY.Checked ? (Convert.ToInt32(ec.Parameter[4]) + (int)nudPicY.Value).ToString() : ((int)nudPicY.Value).ToString();
                have = true;
            }
            if (chbChangeZoom.Checked) {
                // The designer limits nudPicsizeX and nudPicsizeY to 0 through 1000. Replace mode
                // therefore writes a value in that range, and add mode can only keep or raise the
                // stored percentage.
                ec.Parameter[5] = rdoAddWH.Checked ? (Convert.ToInt32(ec.Parameter[5]) + (int)nudPicsizeX.Value).ToString() : ((int)nudPicsizeX.Value).ToString();
                ec.Parameter[6] = rdoAddWH.Checked ? (Convert.ToInt32(ec.Parameter[6]) + (int)nudPicsizeY.Value).ToString() : ((int)nudPicsizeY.Value).ToString();
                have = true;
            }
            if (have) count++;
        }

        /// <summary>
        /// rdoOaf has no handler. Picking it unchecks rdoHalf or rdoBack, which are wired, so the
        /// chain resolves to 'Oafs'. The two type check boxes it toggles live in panel5, which the
        /// designer hides. returns[0] is blanked rather than set to null, so later checks must test
        /// for the empty string.
        /// </summary>
        private void rdoHalf_CheckedChanged(object sender, EventArgs e) {
            txtBtnPicPathNew.fileIn = txtBtnPicPath.fileIn = rdoHalf.Checked ? "Half" : rdoBack.Checked ? "Background" : "Oafs";
            chbTypeShow.Enabled = !rdoOaf.Checked;
            chbTypeShowOaf.Enabled = rdoOaf.Checked;
            txtBtnPicPathNew.setText("", true, -1);
            if (txtBtnPicPathNew.returns != null) txtBtnPicPathNew.returns[0] = "";
            txtBtnPicPath.setText("", true, -1);
            if (txtBtnPicPath.returns != null) txtBtnPicPath.returns[0] = "";
        }

        /// <summary>
        /// Turns an absolute path into the name commands store by removing every occurrence of
        /// Project_path and of '\Audio\' or '\Graphics\'. For example,
        /// 'D:\G\Graphics\Background\b.jpg' becomes '\Graphics\Background\b.jpg' and then
        /// 'Background\b.jpg'. A path outside the project keeps its prefix.
        /// </summary>
        private string getEventUseName(string filePath, bool isMusic = false) {
            string eventName = "";
            string s = isMusic ? "\\Audio\\" : "\\Graphics\\";
            eventName = filePath.Replace(TempVar.Pdata.Project_path, "").Replace(s, "");
            return eventName;
        }

        /// <summary>
        /// After confirmation, marks every non-null map hard; maps already hard stay as they are.
        /// It then rebuilds the story tree, updates map info, and records the selected map with
        /// index 0. The top index comes from the hard or easy list, chosen by Pdata.HardMode.
        /// </summary>
        private void btnAllHard_Click(object sender, EventArgs e) {
            if (DialogResult.Cancel == MessageBox.Show("确定将所有剧情转换为高级模式？", "提示",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information)) return;
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null) continue;
                if (!mapInfo.IsHard) {
                    mapInfo.IsHard = true;
                }
            }
            TempVar.MainForm.storyTree.function.init(TempVar.Pdata.Story_tree);
            EventClass.UpdateMapInfo();
            MakeClass.AddRecord(TempVar.MainForm.storyTree.function.getSelectMapInfo(), EventClass.GetMapID() ,
                0, TempVar.Pdata.HardMode ? TempVar.MainForm.eventPanel.eventListHard.TopIndex :
                TempVar.MainForm.eventPanel.eventListEasy2.TopIndex);
            ProjectClass.setUnSaveText();
        }

        /// <summary>
        /// Only an accepted dialog (icd.ok) changes the swatch and color, so Cancel keeps the
        /// previous value. color takes the true format, which btnChangeColor_Click writes
        /// unchanged.
        /// </summary>
        private void picColor_Click(object sender, EventArgs e) {
            Dialog._2.ColorDialogEX icd = new Dialog._2.ColorDialogEX(picColor.BackColor);
            icd.ShowDialog();
            if (icd.ok) {
                picColor.BackColor = icd.returnColor;
                picColor.Refresh();
                color = Game.Game_Message.ColorToString(picColor.BackColor, true);
                picColor.Refresh();
            }
        }

        /// <summary>
        /// Writes color into Parameter[1] of every dialogue command in all maps, filtered on
        /// Parameter[7] through the two box check boxes. At least one box must be ticked and the
        /// user must confirm. count decides whether the selected map is redrawn and the project is
        /// marked unsaved.
        /// </summary>
        private void btnChangeColor_Click(object sender, EventArgs e) {
            bool have = chbHaveTalkBoder.Checked;
            bool noTalk = chbNoTalk.Checked;
            if (!have && !noTalk) {
                MessageBox.Show("请勾选对话类型", "提示");
                return;
            }
            if (DialogResult.Cancel == MessageBox.Show("确定修改姓名颜色为此设置颜色？", "提示",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question)) return;
            int count = 0;
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null) continue;
                for (int i = 0; i < mapInfo.List.Count; i++) {
                    EventCommand eventCmd = mapInfo.List[i];
                    if (eventCmd.Code == DataStructure.EventCommand.EventID.对话__16) {
                        // With both ticked, every dialogue command is edited. With only the box
                        // option, '0' is skipped; with only the no-box option, '1' is skipped.
                        // Values other than '0' and '1' pass either single filter.
                        if (have && noTalk) { } else {
                            if (have && eventCmd.Parameter[7] == "0") continue;//对话框
                            if (noTalk && eventCmd.Parameter[7] == "1") continue;//无对话框
                        }
                        eventCmd.Parameter[1] = color;
                        count++;
                    }
                }
                if (!mapInfo.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }
            }
            if (count > 0) {
                MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                if (selectedMap != null) {
                    if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                    else TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                }
                ProjectClass.setUnSaveText();
                MessageBox.Show("修改姓名颜色完成~ 共修改 " + count + "项。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show("未找到匹配条件内容，无修改。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Like picColor_Click, but textColor1 takes the false format, the same one AKeyMusic_Load
        /// produces, because it becomes a prefix inside the dialogue text.
        /// </summary>
        private void picTextColor_Click(object sender, EventArgs e) {
            Dialog._2.ColorDialogEX icd = new Dialog._2.ColorDialogEX(picTextColor.BackColor);
            icd.ShowDialog();
            if (icd.ok) {
                picTextColor.BackColor = icd.returnColor;
                picTextColor.Refresh();
                textColor1 = Game.Game_Message.ColorToString(picTextColor.BackColor,false);
                picTextColor.Refresh();
            }
        }
        /// <summary>
        /// Recolors dialogue text by clearing existing color markup with MsgClearColor and then
        /// prefixing textColor1, with the same Parameter[7] filter as the name color. The whole
        /// pass sits in a try block. An exception shows a failure message, and commands edited
        /// before it keep their change.
        /// </summary>
        private void btnChangeTextColor_Click(object sender, EventArgs e) {
            bool have = chbHaveTalkBoder.Checked;
            bool noTalk = chbNoTalk.Checked;
            if (!have && !noTalk) {
                MessageBox.Show("请勾选对话类型", "提示");
                return;
            }
            if (DialogResult.Cancel == MessageBox.Show("确定修改对话颜色为此设置颜色？", "提示",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question)) return;
            try {
                int count = 0;
                foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                    foreach (EventCommand eventCmd in mapInfo.List) {
                        if (eventCmd.Code == DataStructure.EventCommand.EventID.对话__16) {
                            if (have && noTalk) { } else {
                                if (have && eventCmd.Parameter[7] == "0") continue;//对话框
                                if (noTalk && eventCmd.Parameter[7] == "1") continue;//无对话框
                            }
                            // Parameter[2] is copied to a local because MsgClearColor takes a ref
                            // argument; the cleared text then gets textColor1 in front.
                            string temp = eventCmd.Parameter[2];
                            Game.Game_Message.MsgClearColor(ref temp);
                            temp = textColor1 + temp;
                            eventCmd.Parameter[2] = temp;
                            count++;
                        }
                    }
                    if (!mapInfo.IsHard) {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                    }
                }
                if (count > 0) {
                    MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                    if (selectedMap != null && !selectedMap.IsHard) {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                    }
                    ProjectClass.setUnSaveText();
                    MessageBox.Show("修改文本颜色完成~ 共修改 " + count + "项。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                } else {
                    MessageBox.Show("未找到匹配条件内容，无修改。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            } catch {
                MessageBox.Show("修改文本颜色失败，请重试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Sets Parameter[2] of every 选项__101_2018 command to nupTalkX, which the designer limits
        /// to -960 through 960. The designer hides this button's group. No count is kept, and the
        /// project is marked unsaved on every run.
        /// </summary>
        private void btnChangeXY_Click(object sender, EventArgs e) {
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null) continue;
                for (int i = 0; i < mapInfo.List.Count; i++) {
                    EventCommand eventCmd = mapInfo.List[i];
                    if (eventCmd.Code != DataStructure.EventCommand.EventID.选项__101_2018) continue;
                    eventCmd.Parameter[2] = nupTalkX.Value.ToString();
                }
                if (!mapInfo.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }
            }
            MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (selectedMap != null) {
                if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                else {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                }
            }
            ProjectClass.setUnSaveText();
            MessageBox.Show("修改分歧选择框坐标完成~", "提示");
        }

        /// <summary>
        /// Deletes audio files in the BGM, BGS, SE and Voice folders that nothing in the project
        /// refers to. musicList starts as every file found. Files referenced by the title BGM, four
        /// system sounds, story maps, custom UI and floating buttons are removed from it. The rest
        /// go to FileClass.DelFile without a confirmation prompt. Project data is not changed, so
        /// nothing is marked unsaved.
        /// </summary>
        private void btnClearMusic_Click(object sender, EventArgs e) {
            // All four audio codes are listed, so listRemoveMusic treats the Parameter[0] of any
            // audio command as a reference.
            codeList.Clear();
            codeList.Add(DataStructure.EventCommand.EventID.BGM__01);
            codeList.Add(DataStructure.EventCommand.EventID.BGS__04);
            codeList.Add(DataStructure.EventCommand.EventID.音效__02);
            codeList.Add(DataStructure.EventCommand.EventID.语音__03);
            musicList.Clear();

            // GetFiles does not recurse, so files in subfolders of BGM, BGS, SE or Voice are never
            // candidates. Paths come back prefixed with the directory string as passed, and under
            // Mono with a '/' before the file name, so removeMusic compares them as Akey.removePic does.
            if (System.IO.Directory.Exists(TempVar.Pdata.Project_path + "\\Audio\\BGM")) {
                string[] files = System.IO.Directory.GetFiles(TempVar.Pdata.Project_path + "\\Audio\\BGM");
                foreach (string item in files) {
                    string usePath = item;
                    musicList.Add(usePath);
                }
            }
            if (System.IO.Directory.Exists(TempVar.Pdata.Project_path + "\\Audio\\BGS")) {
                string[] files = System.IO.Directory.GetFiles(TempVar.Pdata.Project_path + "\\Audio\\BGS");
                foreach (string item in files) {
                    string usePath = item;
                    musicList.Add(usePath);
                }
            }
            if (System.IO.Directory.Exists(TempVar.Pdata.Project_path + "\\Audio\\SE")) {
                string[] files = System.IO.Directory.GetFiles(TempVar.Pdata.Project_path + "\\Audio\\SE");
                foreach (string item in files) {
                    string usePath = item;
                    musicList.Add(usePath);
                }
            }
            if (System.IO.Directory.Exists(TempVar.Pdata.Project_path + "\\Audio\\Voice")) {
                string[] files = System.IO.Directory.GetFiles(TempVar.Pdata.Project_path + "\\Audio\\Voice");
                foreach (string item in files) {
                    string usePath = item;
                    musicList.Add(usePath);
                }
            }

            // System sounds pass their folder type because they store a bare file name.
            removeMusic(TempVar.Pdata.System.Title.TitleBGM.Name.name, "BGM");
            removeMusic(TempVar.Pdata.System.EnterSE.Name.name, "SE");
            removeMusic(TempVar.Pdata.System.MoveSE.Name.name, "SE");
            removeMusic(TempVar.Pdata.System.CancelSE.Name.name, "SE");
            removeMusic(TempVar.Pdata.System.WarningSE.Name.name, "SE");
            // Story map references carry no type, so they must already include their subfolder,
            // such as 'BGM\a.ogg'.
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                listRemoveMusic(mapInfo.List);
            }
            for (int p = 0; p < TempVar.Pdata.System.CUIList.Count; p++) {
                DataStructure.CustomUIData cui = TempVar.Pdata.System.CUIList[p];
                listRemoveMusic(cui.LoadEvent);
                listRemoveMusic(cui.AfterEvent);

                for (int i = 0; i < cui.ControlList.Count; i++) {
                    DataStructure.CustomUIItem cuiItem = cui.ControlList[i];
                    if (cuiItem.Type == DataStructure.CustomUIItem.controlType.event_button) {
                        listRemoveMusic(cuiItem.EventList);
                    }
                }
            }
            for (int p = 0; p < TempVar.Pdata.System.FBtnList.Count; p++) {
                DataStructure.FloatButtonData fBtn = TempVar.Pdata.System.FBtnList[p];
                listRemoveMusic(fBtn.EventList);
            }

            // An empty list here means every file found is referenced, or none of the four folders
            // exists.
            if (musicList.Count == 0) {
                MessageBox.Show("工程文件夹下没有多余音乐音效。", "提示");
                return;
            } else {
                for (int i = 0; i < musicList.Count; i++) {
                    FileClass.DelFile(musicList[i]);
                }
                MessageBox.Show("多余音乐音效清除完成。", "提示");
            }
        }

        /// <summary>
        /// Accepts a null list. Each audio command in codeList strikes its Parameter[0] from the
        /// deletion candidates.
        /// </summary>
        private void listRemoveMusic(List<EventCommand> list) {
            if (list == null) return;
            foreach (EventCommand eventCmd in list) {
                if (codeList.IndexOf(eventCmd.Code) == -1) continue;
                removeMusic(eventCmd.Parameter[0]);
            }
        }

        /// <summary>
        /// 删除音乐音效
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type">BGM，SE</param>
        private void removeMusic(string name, string type = "") {
            if (name == null || name == "") return;
            string str = TempVar.Pdata.Project_path + "\\Audio\\" + name;
            // Event references come in without a type, so they must already carry their subfolder.
            // System sounds store only a file name, so the type folder is put in between. The
            // result is compared with the Directory.GetFiles entries as Akey.removePic does.
            if (type!="")str = TempVar.Pdata.Project_path + "\\Audio\\" +type+"\\" + name;
            // Ignores case and slash direction: 'D:\G\Audio\SE\Ok.WAV' and 'd:/g/audio/se/ok.wav'
            // both become 'd:\g\audio\se\ok.wav'. RemoveAll drops every equal entry, not just the
            // first.
            musicList.RemoveAll(f => f.Replace('/', '\\').ToLower() == str.Replace('/', '\\').ToLower());
        }
        /// <summary>
        /// Opens SetSpeed and, only if isOk, writes ss.speed as text into Parameter[6] of every
        /// dialogue command. Null commands are skipped.
        /// </summary>
        private void btnSetSpeed_Click(object sender, EventArgs e) {
            Dialog._5.SetSpeed ss = new Dialog._5.SetSpeed();
            ss.ShowDialog();
            if (ss.isOk) {
                foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                    if (mapInfo == null) continue;
                    for (int i = 0; i < mapInfo.List.Count; i++) {
                        EventCommand eventCmd = mapInfo.List[i];
                        if (eventCmd == null || eventCmd.Code != DataStructure.EventCommand.EventID.对话__16) {
                            continue;
                        }
                        eventCmd.Parameter[6] = ss.speed + "";
                    }
                    if (!mapInfo.IsHard) {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                    }
                }
                MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                if (selectedMap != null) {
                    if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                    else {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                    }
                }
                ProjectClass.setUnSaveText();
                MessageBox.Show("修改语速完成~", "提示");
            }
        }

        /// <summary>
        /// After confirmation, removes every 自动播放__39 command. The i-- after Remove makes adjacent
        /// matches get visited. In [A, auto, auto, B], removing index 1 shifts the second auto into
        /// index 1, and i-- followed by the loop's ++ checks it again.
        /// </summary>
        private void btnDelAuto_Click(object sender, EventArgs e) {
            if (!(DialogResult.OK == MessageBox.Show("确定要删除全部的自动播放事件？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information))) return;
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null) continue;
                for (int i = 0; i < mapInfo.List.Count; i++) {
                    EventCommand eventCmd = mapInfo.List[i];
                    if (eventCmd == null || eventCmd.Code != DataStructure.EventCommand.EventID.自动播放__39) {
                        continue;
                    }
                    mapInfo.List.Remove(eventCmd);
                    i--;
                }
                if (!mapInfo.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }
            }
            MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (selectedMap != null) {
                if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                else {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                }
            }
            ProjectClass.setUnSaveText();
            MessageBox.Show("删除自动播放剧情事件完成~", "提示");
        }

        /// <summary>
        /// Strips every full-width and ASCII space anywhere in the dialogue Parameter[0], not only
        /// at the ends, so 'A B' becomes 'AB'.
        /// </summary>
        private void btnClearNameSpace_Click(object sender, EventArgs e) {
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null) continue;
                for (int i = 0; i < mapInfo.List.Count; i++) {
                    EventCommand eventCmd = mapInfo.List[i];
                    if (eventCmd == null || eventCmd.Code != DataStructure.EventCommand.EventID.对话__16) {
                        continue;
                    }
                    eventCmd.Parameter[0] = eventCmd.Parameter[0].Replace("　", "").Replace(" ", "");
                }
                if (!mapInfo.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }
            }
            MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (selectedMap != null) {
                if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                else {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                }
            }
            ProjectClass.setUnSaveText();
            MessageBox.Show("清空姓名内空格完成~", "提示");
        }

        /// <summary>
        /// Does a plain, case-sensitive String.Replace in the ticked scopes of every map.
        /// searchText must be non-empty, because String.Replace throws on an empty old value.
        /// replaceText may be empty, which deletes the matches. The confirmation lists only the
        /// scopes that are ticked.
        /// </summary>
        private void btnReplace_Click(object sender, EventArgs e) {
            string searchText = txtSearchText.Text;
            if (searchText == "") {
                MessageBox.Show("替换内容不能为空哦~", "提示");
                return;
            }
            if (!chbDiff.Checked && !chbText.Checked && !chbName.Checked) {
                MessageBox.Show("请选择替换范围~", "提示");
                return;
            }
            string replaceText = txtReplace.Text;
            if (DialogResult.Cancel == MessageBox.Show("确定将\n" +
            (chbDiff.Checked ? "[文字选项] " : "") +
            (chbText.Checked ? "[文本内容] " : "") +
            (chbName.Checked ? "[姓名]" : "") +
            "中\n   内容：【" + searchText + "】\n替换为：【" + replaceText + "】 ？", "替换", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)) {
                return;
            }
            for (int i = 0; i < TempVar.Pdata.Story_tree.List.Count; i++) {
                MapInfo map = TempVar.Pdata.Story_tree.List[i];
                for (int j = 0; j < map.List.Count; j++) {
                    EventCommand eventcmd = map.List[j];
                    if (chbDiff.Checked) {
                        // For the older choice command, every parameter is treated as text and
                        // replaced.
                        if (eventcmd.Code == DataStructure.EventCommand.EventID.选项__101) {
                            for (int k = 0; k < eventcmd.Parameter.Length; k++) {
                                if (eventcmd.Parameter[k].IndexOf(searchText) != -1)
                                    eventcmd.Parameter[k] = eventcmd.Parameter[k].Replace(searchText, replaceText);
                            }
                        } else if (eventcmd.Code == DataStructure.EventCommand.EventID.选项__101_2018) {
                            // The choice count is the second '|' field of Parameter[0], and choice
                            // k's text sits at 9 + 2k, so three choices touch indices 9, 11 and
                            // 13. If Parameter[0] has no '|', the count stays 0 and nothing
                            // changes.
                            string[] pars = eventcmd.Parameter[0].Split('|');
                            int diffNum =0;
                            if (pars != null && pars.Length >= 2) {
                                diffNum = Convert.ToInt32(pars[1]);
                                for (int k = 0; k < diffNum; k++) {
                                    int choiceIndex = 9 + (k * 2);
                                    if (eventcmd.Parameter[choiceIndex].IndexOf(searchText) != -1)
                                        eventcmd.Parameter[choiceIndex] = eventcmd.Parameter[choiceIndex].Replace(searchText, replaceText);
                                }
                            }
                        } else if (eventcmd.Code == DataStructure.EventCommand.EventID.选项优化_101_2020) {
                            // Here the count is Parameter[0] itself and the texts sit at 15 + 3k,
                            // so three choices touch indices 15, 18 and 21.
                            int diffNum = Convert.ToInt32(eventcmd.Parameter[0]);
                            for (int k = 0; k < diffNum; k++) {
                                int choiceIndex = 15 + (k * 3);
                                if (eventcmd.Parameter[choiceIndex].IndexOf(searchText) != -1)
                                    eventcmd.Parameter[choiceIndex] = eventcmd.Parameter[choiceIndex].Replace(searchText, replaceText);
                            }
                        } else if (eventcmd.Code == DataStructure.EventCommand.EventID.脚本__49) {
                            // Script commands fall under the choice scope; only their Parameter[1]
                            // is replaced.
                            if (eventcmd.Parameter[1].IndexOf(searchText) != -1)
                                eventcmd.Parameter[1] = eventcmd.Parameter[1].Replace(searchText, replaceText);
                        }
                    }
                    // The text and name scopes both act on dialogue commands, on Parameter[2] and
                    // Parameter[0] respectively, and both can apply to the same command.
                    if (chbText.Checked) {
                        if (eventcmd.Code == DataStructure.EventCommand.EventID.对话__16)
                            eventcmd.Parameter[2] = eventcmd.Parameter[2].Replace(searchText, replaceText);
                    }
                    if (chbName.Checked) {
                        if (eventcmd.Code == DataStructure.EventCommand.EventID.对话__16)
                            eventcmd.Parameter[0] = eventcmd.Parameter[0].Replace(searchText, replaceText);
                    }
                }
                if (!map.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(map, true);
                }
            }
            MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (selectedMap != null) {
                if (selectedMap.IsHard) {
                    TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                } else {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                }
            }
            ProjectClass.setUnSaveText();
            MessageBox.Show("替换完成~", "提示");
            // Returns focus to the search box, ready for the next replacement.
            txtSearchText.Focus();
        }

        /// <summary>
        /// Only when setFace returns OK: stores setF.isLeft in UserRm.faceIsLeft, then writes '0'
        /// for left or '1' otherwise into Parameter[4] of every dialogue command.
        /// </summary>
        private void btnClearN_Click(object sender, EventArgs e) {
            Dialog._12.setFace setF = new Dialog._12.setFace();
            DialogResult dr = setF.ShowDialog();
            if (DialogResult.OK == dr) {
                TempVar.Pdata.UserRm.faceIsLeft = setF.isLeft;
                foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                    if (mapInfo == null) continue;
                    for (int i = 0; i < mapInfo.List.Count; i++) {
                        EventCommand eventCmd = mapInfo.List[i];
                        if (eventCmd == null || eventCmd.Code != DataStructure.EventCommand.EventID.对话__16) {
                            continue;
                        }
                        eventCmd.Parameter[4] = setF.isLeft ? "0" : "1";
                    }
                    if (!mapInfo.IsHard) {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                    }
                }
                MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                if (selectedMap != null) {
                    if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                    else {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                    }
                }
                ProjectClass.setUnSaveText();
                MessageBox.Show("修改头像位置完成~", "提示");
            }
        }

        /// <summary>
        /// Removes dialogue commands whose Parameter[2] is exactly empty; text made only of
        /// whitespace stays. RemoveAt followed by i-- keeps the next command from being skipped.
        /// </summary>
        private void btnClearNull_Click(object sender, EventArgs e) {
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                for (int i = 0; i < mapInfo.List.Count; i++) {
                    EventCommand eventCmd = mapInfo.List[i];
                    if (eventCmd == null || eventCmd.Code != DataStructure.EventCommand.EventID.对话__16) {
                        continue;
                    }
                    if (eventCmd.Parameter[2] == "") {
                        mapInfo.List.RemoveAt(i);
                        i--;
                    }
                }
                if (!mapInfo.IsHard) {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }
            }
            MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (selectedMap != null) {
                if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                else {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                }
            }
            ProjectClass.setUnSaveText();
            MessageBox.Show("清除空的显示文本~", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Removes 插入注释__85 commands whose Parameter[0] contains either of two fixed marker
        /// strings, in hard maps only. count decides whether the project is marked unsaved, and
        /// only a selected hard map is redrawn.
        /// </summary>
        private void btnClearNote_Click(object sender, EventArgs e) {
            int count = 0;
            foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                if (mapInfo == null || !mapInfo.IsHard) continue;
                for (int i = 0; i < mapInfo.List.Count; i++) {
                    if (mapInfo.List[i].Code == DataStructure.EventCommand.EventID.插入注释__85 &&
                        (mapInfo.List[i].Parameter[0].Contains("ORG-E-T | ") || mapInfo.List[i].Parameter[0].Contains("ORG-N-T | "))) {
                        mapInfo.List.RemoveAt(i);
                        i--; count++;
                    }
                }
            }
            if (count > 0) {
                MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                if (selectedMap != null) {
                    if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                }
                ProjectClass.setUnSaveText();
                MessageBox.Show("清除系统注释完成~ 共 " + count + "项。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show("未找到系统注释，无修改。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Opens U_OutMusic on a default 停止BGM__05 command from EventClass.getEventByCode. After
        /// ok, that command's Parameter[0] is copied into every 停止BGM__05 command in all maps;
        /// their other parameters are kept.
        /// </summary>
        private void btnOutBGM_Click(object sender, EventArgs e) {
            DataStructure.EventCommand.EventID eid = DataStructure.EventCommand.EventID.停止BGM__05;
            Dialog._4.U_OutMusic uom = new Dialog._4.U_OutMusic(eid, MelvoBex.Root.EventClass.getEventByCode(eid, 0));
            uom.ShowDialog();
            if (uom.ok) {
                string newTime = uom.eventCmd.Parameter[0];
                foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List) {
                    if (mapInfo == null) continue;
                    for (int i = 0; i < mapInfo.List.Count; i++) {
                        EventCommand eventCmd = mapInfo.List[i];
                        if (eventCmd == null || eventCmd.Code != eid) {
                            continue;
                        }
                        eventCmd.Parameter[0] = newTime;
                    }
                    if (!mapInfo.IsHard) {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                    }
                }
                MapInfo selectedMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                if (selectedMap != null) {
                    if (selectedMap.IsHard) TempVar.MainForm.eventPanel.eventListHard.function.setTag(selectedMap.List, true);
                    else {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(selectedMap, true);
                    }
                }
                ProjectClass.setUnSaveText();
                MessageBox.Show("修改淡出音乐完成~", "提示");
            }
        }

        /// <summary>
        /// AdjustContentForm makes its own edits. On OK, map info is updated and a record is added,
        /// using the selected index and top index of the list that matches the selected tree node's
        /// map. It reads treeView1.SelectedNode.Tag as a MapInfo, so a story node must be selected.
        /// </summary>
        private void AdjustContent_Click(object sender, EventArgs e) {
            Dialog._13.AdjustContentForm adjustContentForm = new Dialog._13.AdjustContentForm();
            if (adjustContentForm.ShowDialog() == DialogResult.OK) {
                MelvoBex.Root.EventClass.UpdateMapInfo();
                MelvoBex.Root.MakeClass.AddRecord(MelvoBex.Root.TempVar.MainForm.storyTree.function.getSelectMapInfo(),
                    MelvoBex.Root.EventClass.GetMapID(), ((MapInfo)MelvoBex.Root.TempVar.MainForm.storyTree.treeView1.SelectedNode.Tag).IsHard ?
                    MelvoBex.Root.TempVar.MainForm.eventPanel.eventListHard.SelectedIndex :
                    MelvoBex.Root.TempVar.MainForm.eventPanel.eventListEasy2.SelectedIndex,
                    ((MapInfo)MelvoBex.Root.TempVar.MainForm.storyTree.treeView1.SelectedNode.Tag).IsHard ?
                    MelvoBex.Root.TempVar.MainForm.eventPanel.eventListHard.TopIndex :
                    MelvoBex.Root.TempVar.MainForm.eventPanel.eventListEasy2.TopIndex);
            }
        }
        /// <summary>
        /// Each help link's Tag names a hidden help label among the form's top-level Controls,
        /// which is where the designer adds all of them. A click shows that label's text in
        /// panelMSG next to the link. Clicking the same link while its text is showing hides the
        /// panel.
        /// </summary>
        private void lblClickShowMsg_Click(object sender, EventArgs e) {
            string code = ((Label)sender).Tag.ToString();

            foreach (System.Windows.Forms.Control item in this.Controls) {
                if (item.GetType().Name == "Label" && item.Name == code) {
                    Label label1 = (Label)sender;
                    // The padded text is also what the toggle test compares, so lblMSG.Text must
                    // always be set in this same format.
                    string msgstr = "\n" + ((Label)item).Text + "\n ";

                    if (panelMSG.Visible && lblMSG.Text == msgstr) {
                        panelMSG.Visible = false;
                        break;
                    }
                    lblMSG.Text = msgstr;
                    // The position is in form coordinates: the group location plus the link
                    // location, dropped 5 px below the link. For example, label36 at (4,163)
                    // inside groupBox1 at (304,165) gives x 308 and y 328 plus the link height
                    // plus 5.
                    int x = label1.Parent.Location.X + label1.Location.X;
                    int y = label1.Parent.Location.Y + label1.Location.Y + label1.PreferredHeight + 5;
                    if (x < 0) x = 0;
                    // If the panel would run past the form's preferred height, it is placed above
                    // the link instead.
                    if (y + lblMSG.PreferredHeight >= this.PreferredSize.Height) y = label1.Parent.Location.Y + label1.Location.Y - label1.PreferredHeight - lblMSG.PreferredHeight - 5;
                    panelMSG.Location = new Point(x, y);
                    panelMSG.Visible = true;
                }
            }
            // Repaints the panel so the rounded background drawn by panelMSG_Paint matches its new
            // size and text.
            panelMSG.Refresh();
        }
        /// <summary>
        /// Shared by all the hidden help labels and by lblMSG, so clicking any of them hides the
        /// panel.
        /// </summary>
        private void lblMusicMsg_Click(object sender, EventArgs e) {
            panelMSG.Visible = false;
        }

        /// <summary>
        /// Fills a light gray rounded rectangle with radius 16 behind the text. The rectangle is 5
        /// px smaller than the panel in each direction and starts at y 1. Chaining the arcs and
        /// lines lets CloseFigure form one closed outline.
        /// </summary>
        private void panelMSG_Paint(object sender, PaintEventArgs e) {
            Rectangle rect = new Rectangle(0, 1, panelMSG.Width-5, panelMSG.Height-5);//这里使用了panle的大小，可以使用自己的
            int radius = 16;//圆角大小
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddArc(rect.X, rect.Y, radius * 2, radius * 2, 180, 90);//左上角
            path.AddLine(rect.X + radius, rect.Y, rect.Right - radius * 2, rect.Y); //上横线
            path.AddArc(rect.X + rect.Width - radius * 2, rect.Y, radius * 2, radius * 2, 270, 90);//右上角
            path.AddLine(rect.Right, rect.Y + radius * 2, rect.Right, rect.Y + rect.Height - radius * 2);//右侧竖线
            path.AddArc(rect.X + rect.Width - radius * 2, rect.Y + rect.Height - radius * 2, radius * 2, radius * 2, 0, 90);//右下角
            path.AddLine(rect.Right - radius * 2, rect.Bottom, rect.X + radius * 2, rect.Bottom);//下横线
            path.AddArc(rect.X, rect.Bottom - radius * 2, radius * 2, radius * 2, 90, 90);//左下角
            path.AddLine(rect.X, rect.Bottom - radius * 2, rect.X, rect.Y + radius * 2);//左侧竖线
            path.CloseFigure();
            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(227, 227, 227)), path);
        }

        /// <summary>
        /// Resizes panelMSG to the label's preferred size plus 15 px whenever the text changes.
        /// lblClickShowMsg_Click sets the text before it moves and shows the panel, so the panel
        /// already has the right size when it appears.
        /// </summary>
        private void lblMSG_TextChanged(object sender, EventArgs e) {
            panelMSG.Width = lblMSG.PreferredWidth+15;
            panelMSG.Height = lblMSG.PreferredHeight+15;
        }
    }
}
