/*
 * Manages the editor's list of custom UI screens for the main form. The list lives in
 * TempVar.Pdata.System.CUIList, and each handler edits that list before rebinding or refreshing
 * dataList1 and the preview. changeSelect renders the chosen entry to a scaled preview bitmap,
 * which DrawAll then paints. It also sets btnUIMake's text, and mallEdite later reads that text
 * back to choose between editing and creating a mall screen. Other members copy, paste, clear,
 * resize, import and export entries, build a game-menu screen from GameMenu settings, and write
 * purchase-condition data for an iOS pack.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using MelvoBex.Root;
using DataStructure;
using System.Windows.Forms;
using MelvoBex.Game;

namespace MelvoBex.CustomUI
{
    public class MainForm_F
    {
        /// <summary>
        /// Owning form whose controls (dataList1, picCUI, txtUIName, btnEdit, btnUIMake) are read
        /// and updated by every handler.
        /// </summary>
        MainForm main;
        /// <summary>
        /// Preview image built by changeSelect and painted by DrawAll; it stays null until an entry
        /// has been selected.
        /// </summary>
        Bitmap bitmap;
        public MainForm_F(MainForm mf)
        {
            main = mf;
        }

        public void init()
        {
            // A project without a list gets five blank 自制UI entries, the same shape that
            // Root.getDefaultCUI builds.
            if (TempVar.Pdata.System.CUIList == null)
            {
                TempVar.Pdata.System.CUIList = new List<CustomUIData>();
                for (int i = 0; i < 5; i++)
                {
                    TempVar.Pdata.System.CUIList.Add(new CustomUIData(CustomUIData.customUIType.自制UI));
                }
            }
            for (int i = 0; i < TempVar.Pdata.System.CUIList.Count; i++)
            {
                CustomUIData cui = TempVar.Pdata.System.CUIList[i];
                // Only null names are filled in: slot 0 gets "自制界面_0" and the other slots get an
                // empty string, so names the user has already set survive.
                if (cui.Name == null) cui.Name = i == 0 ? "自制界面_0" : "";
            }
            main.dataList1.InitList(MelvoBex.Root.TempVar.Pdata.System.CUIList);
            if (main.dataList1.Items.Count > 0) main.dataList1.SelectedIndex = 0;
        }

        public void changeSelect(int index)
        {
            // A negative index, such as the -1 of an empty selection, is ignored so the list is
            // never indexed with it.
            if (index < 0) return;
            CustomUIData cui = TempVar.Pdata.System.CUIList[index];
            main.txtUIName.Text = cui.Name;
            // The entry is rendered at screen size by Root.CUIToBitmap and then zoomed to the
            // picture box; Refresh triggers a repaint that goes through DrawAll.
            bitmap=ImageClass.ZoomBitmapEX(Root.CUIToBitmap(cui), main.picCUI.Width, main.picCUI.Height);
            main.picCUI.Refresh();
            MelvoBex.Root.TempVar.IsInUIIndex = index;
            // Only 自制UI and 自制UI_萌萌 entries can be edited, and the right-click menu of the list
            // follows the same flag.
            main.btnEdit.Enabled = cui.Type == CustomUIData.customUIType.自制UI || CustomUIData.customUIType.自制UI_萌萌 == cui.Type;
            main.dataList1.setRightMenuEnabled(main.btnEdit.Enabled);
            // mallEdite compares against these exact button texts, so changing either string here
            // must be matched there.
            if (cui.Type == CustomUIData.customUIType.自制UI_萌萌) main.btnUIMake.Text = "编辑商城";
            else main.btnUIMake.Text = "商城制作";
        }

        public void DrawAll(Graphics g)
        {
            if (bitmap == null) return;
            // The zoomed bitmap is centred and negative offsets are clamped to 0. Example: a
            // 400-wide box with a 300-wide bitmap gives x = 50, the image spans 50 to 350, and
            // translucent strips cover 0 to 50 and 350 to 400.
            int x = (main.picCUI.Width - bitmap.Width) / 2;
            if (x < 0) x = 0;
            int y = (main.picCUI.Height - bitmap.Height) / 2;
            if (y < 0) y = 0;
            g.DrawImage(bitmap, x, y, bitmap.Width, bitmap.Height);
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, x, main.picCUI.Height));
            // The right strip reuses the left margin's width x, so both sides are shaded equally.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(x + bitmap.Width, 0, x, main.picCUI.Height));
        }

        public void changeName(string name)
        {
            // The renamed entry is the list's current selection, not an index passed in by the
            // caller.
            int selectIndex = main.dataList1.SelectedIndex;
            // An unchanged name returns early, so the list row is not rewritten.
            if (name == TempVar.Pdata.System.CUIList[selectIndex].Name) return;
            TempVar.Pdata.System.CUIList[selectIndex].Name = name;
            main.dataList1.setListMsg(selectIndex, name);
        }

        public void editItem(int index)
        {
            if (index < 0) return;
            if (TempVar.Pdata.System.CUIList[index] == null) return;
            // Uses the same type check as btnEdit in changeSelect, so other screen types never
            // open the editor.
            if (TempVar.Pdata.System.CUIList[index].Type != CustomUIData.customUIType.自制UI && CustomUIData.customUIType.自制UI_萌萌 != TempVar.Pdata.System.CUIList[index].Type) return;
            TempVar.IsInUIIndex = index;
            EditForm frm = new EditForm(index);
            frm.ShowDialog();
            // Only a confirmed dialog replaces the entry with the form's mainData, refreshes the
            // preview and flags the bitmap font for rebuilding.
            if (frm.isOk)
            {
                TempVar.Pdata.System.CUIList[index] = frm.mainData;
                changeSelect(main.dataList1.SelectedIndex);
                TempVar.isNeedMakeBitmapFont = true;
            }
        }

        public void changeMax()
        {
            int count = TempVar.Pdata.System.CUIList.Count;
            // The dialog starts at the current count and, once confirmed, gives the new count in
            // num.
            MelvoBex.Dialog._2.NumberDialog nd = new MelvoBex.Dialog._2.NumberDialog(count);
            nd.ShowDialog();
            if (nd.ok)
            {
                // Growing appends blank 自制UI entries, and shrinking removes entries from the end.
                // Example: count 5 and num 3 removes the last two entries.
                if (nd.num > count)
                {
                    for (int i = 0; i < nd.num - count; i++)
                    {
                        TempVar.Pdata.System.CUIList.Add(new CustomUIData(CustomUIData.customUIType.自制UI));
                    }
                }
                else
                {
                    for (int i = 0; i < count - nd.num; i++)
                    {
                        TempVar.Pdata.System.CUIList.RemoveAt(TempVar.Pdata.System.CUIList.Count - 1);
                    }
                }
            }
            // The list is rebound and the selection reset to 0 whether or not the dialog was
            // confirmed.
            main.dataList1.InitList(TempVar.Pdata.System.CUIList);
            main.dataList1.SelectedIndex = 0;
        }

        public void copy(int index)
        {
            // A deep copy is put on the clipboard under the "CUI" format, so later edits to the
            // entry do not change what gets pasted.
            CustomUIData cui = (CustomUIData)ProjectClass.DeepCopy(TempVar.Pdata.System.CUIList[index]);
            Clipboard.SetData("CUI", cui);
        }

        public void paste(int index)
        {
            try
            {
                // The clipboard object is copied again, so pasting several times gives independent
                // entries.
                CustomUIData cui = (CustomUIData)ProjectClass.DeepCopy(Clipboard.GetData("CUI") as CustomUIData);
                TempVar.Pdata.System.CUIList[index] = cui;
                changeSelect(index);
            }
            catch { }
        }

        /// <summary>
        /// isDel true asks for confirmation and clears the list row's text; false replaces the
        /// entry without asking.
        /// </summary>
        public void del(int index,bool isDel=true)
        {
            DialogResult result;
            if (isDel)
            {
                result = MessageBox.Show("确定删除自定义UI--" + TempVar.Pdata.System.CUIList[index].Name + "?", "删除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            }
            else
            {
                result = DialogResult.OK;
            }
            if (DialogResult.OK == result)
            {
                // The slot is replaced with a blank entry instead of being removed, so the count
                // and the indices of the other entries stay the same.
                TempVar.Pdata.System.CUIList[index] = new CustomUIData(CustomUIData.customUIType.自制UI);
                changeSelect(index);
                if (isDel)
                {
                    main.dataList1.setListMsg(index, "");
                }
            }
        }

        public void UIExInput()
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "高级OUI文件(*.ouiex)|*.ouiex";
            if (DialogResult.OK == openFile.ShowDialog())
            {
                // A blank entry is appended first, and its index is passed by ref to LoadUI, which
                // may change it; the returned index is the one selected afterwards.
                TempVar.Pdata.System.CUIList.Add(new CustomUIData(CustomUIData.customUIType.自制UI));
                int index = TempVar.Pdata.System.CUIList.Count - 1;
                UIExClass ueClass = new UIExClass();
                // When LoadUI returns false, the appended blank entry stays in the list and the
                // list is not rebound.
                if (ueClass.LoadUI(openFile.FileName, ref index, false))
                {
                    main.dataList1.InitList(TempVar.Pdata.System.CUIList);
                    main.dataList1.SelectedIndex = index;
                    MessageBox.Show("导入成功！", "导入高级UI", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        public void UIExOut()
        {
            // Exports the entry currently selected in the list; its name becomes the default file
            // name.
            CustomUIData cui = TempVar.Pdata.System.CUIList[main.dataList1.SelectedIndex];
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = "高级OUI文件(*.ouiex)|*.ouiex";
            saveFile.FileName = cui.Name;
            saveFile.Title = "保存高级UI";
            if (DialogResult.OK != saveFile.ShowDialog()) return;
            UIExClass ueClass = new UIExClass();
            // Screens that use dynamic indices or strings need extra export input from UIExOutBox;
            // the others export with empty lists.
            if (isUseIndex(cui))
            {
                MelvoBex.Dialog._7.UIExOutBox eob = new MelvoBex.Dialog._7.UIExOutBox();
                eob.ShowDialog();
                if (!eob.isOk) return;//如果用户按取消
                List<int> otherBtnIndexs = eob.otherBtnIndexs;
                List<string> otherPicNames = eob.otherPicName;
                // Null lists from the dialog become empty lists, so MakerUI always receives
                // non-null arguments.
                otherBtnIndexs = otherBtnIndexs == null ? new List<int>() : otherBtnIndexs;
                otherPicNames = otherPicNames == null ? new List<string>() : otherPicNames;
                if (ueClass.MakerUI(saveFile.FileName, cui, otherBtnIndexs, otherPicNames))
                {
                    MessageBox.Show("导出成功！", "导出高级UI", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                if (ueClass.MakerUI(saveFile.FileName, cui, new List<int>(), new List<string>()))
                {
                    MessageBox.Show("导出成功！", "导出高级UI", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// 自定义UI中是否使用了动态变量
        /// </summary>
        /// <param name="uiData"></param>
        /// <returns></returns>
        private bool isUseIndex(CustomUIData uiData)
        {
            // Returns true at the first button or number item with IsUserIndex set, or picture
            // item with IsUserString set; other control types are not checked, and an empty
            // ControlList gives false.
            foreach (CustomUIItem item in uiData.ControlList)
            {
                if (item.Type == CustomUIItem.controlType.按钮 && item.IsUserIndex) return true;
                if (item.Type == CustomUIItem.controlType.图片 && item.IsUserString) return true;
                if (item.Type == CustomUIItem.controlType.数值 && item.IsUserIndex) return true;
            }
            return false;
        }

        /// <summary>
        /// 自动创建 CUIItem 事件的购买二周目ID
        /// </summary>
        public void addCuiItemPayID()
        {
            //取出所有的商品
            List<EventCommand> list = new List<EventCommand>();
            // Scans the load events, after events and every control's event list of every screen
            // for condition-branch commands whose first parameter contains "PA".
            foreach (CustomUIData cuiData in TempVar.Pdata.System.CUIList)
            {
                foreach (EventCommand data in cuiData.LoadEvent)
                {
                    if (EventCommand.EventID.tj条件分歧 == data.Code && data.Parameter[0].ToString().Contains("PA"))
                    {
                        list.Add(data);
                    }
                }
                foreach (EventCommand data in cuiData.AfterEvent)
                {
                    if (EventCommand.EventID.tj条件分歧 == data.Code && data.Parameter[0].ToString().Contains("PA"))
                    {
                        list.Add(data);
                    }
                }
                foreach (CustomUIItem item in cuiData.ControlList)
                {
                    if (item.EventList.Count == 0) continue;
                    foreach (EventCommand data in item.EventList)
                    {
                        if (EventCommand.EventID.tj条件分歧 == data.Code && data.Parameter[0].ToString().Contains("PA"))
                        {
                            list.Add(data);
                        }
                    }
                }
                
            }

            //整理数据
            string txt = "";
            int length = list.Count;
            int idCount = 0;//需要二周目ID的总数

            //记录ID,装载所有需要二周目ID的ID
            for (int i = 0; i < length; i++)
            {
                // The first pass lists Parameter[2] of each command whose Parameter[1] is "0",
                // separated by commas, and counts them.
                string id = list[i].Parameter[2];
                if (list[i].Parameter[1] == "0")
                {
                    txt += id + ",";//记录里面的ID
                    idCount++;
                }
            }
            txt += "\n";
            //记录二周变量参数
            for (int i = 0; i < length; i++)
            {
                string id = list[i].Parameter[2];
                if (list[i].Parameter[1] == "0")
                {
                    // The second pass takes the text after the first '|' in Parameter[0] for the
                    // same commands. Example: two commands with Parameter[0] "PA|a" and "PA|b" and
                    // IDs X and Y give "X,Y,\na,b,|2\n\n".
                    txt += list[i].Parameter[0].Split('|')[1] + ",";
                }
            }
            txt += "|" + idCount + "\n\n";//结束并记录需要二周目ID总数
            //记录各个物品的具体参数
            for (int i = 0; i < length; i++)
            {
                string id = list[i].Parameter[2];
                if (list[i].Parameter[1] == "0")
                {
                    // The third section gives a readable block per qualifying command: variable,
                    // item ID and description from Parameter[5].
                    txt += "二周目变量：" + list[i].Parameter[0].Split('|')[1] + "\n";
                    txt += "商品名（ID）：" + list[i].Parameter[2] + "\n";
                    txt += "商品描述：" + list[i].Parameter[5] + "\n\n";
                }
            }

            //导出
            if (length > 0)
            {
                string save_file = TempVar.Pdata.Project_path + "\\Pack\\P_IOS\\iapitem.dll";
                try
                {
                    FileClass.BulidDir(TempVar.Pdata.Project_path + "\\Pack\\P_IOS");
                    // Any existing iapitem.dll is deleted before it is rewritten; any IO failure
                    // is swallowed.
                    if (File.Exists(save_file)) File.Delete(save_file);
                    using (StreamWriter sw = new StreamWriter(save_file))
                    {
                        sw.Write(txt);
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// 显示游戏菜单
        /// </summary>
        public void ShowGameMenu()
        {
            CustomUIData cui = new CustomUIData(CustomUIData.customUIType.自制UI);
            if (TempVar.Pdata.System.GameMenu.BackPic != null)
            {
                string fileName = TempVar.Pdata.System.GameMenu.BackPic.name;
                // The background image is copied from Graphics\UI into Graphics\Other, because
                // picture items are loaded from the Other folder (see Root.CUIToBitmap).
                if (File.Exists(TempVar.Pdata.Project_path + "\\Graphics\\UI\\" + fileName))
                {
                    if (!File.Exists(TempVar.Pdata.Project_path + "\\Graphics\\Other\\" + fileName))
                    {
                        File.Copy(TempVar.Pdata.Project_path + "\\Graphics\\UI\\" + fileName, TempVar.Pdata.Project_path + "\\Graphics\\Other\\" + fileName);
                    }
                    CustomUIItem item = new CustomUIItem(CustomUIItem.controlType.图片);
                    item.ImagePath1 = fileName;
                    item.Index = 0;
                    item.X = 0;
                    item.Y = 0;
                    cui.ControlList.Add(item);
                }
            }
            if (TempVar.Pdata.System.GameMenu != null)
            {
                for (int i = 0; i < TempVar.Pdata.System.GameMenu.ButtonsEx.Length; i++)
                {
                    // Buttons with Index 0 are skipped; the rest become button items at their
                    // configured positions.
                    if (TempVar.Pdata.System.GameMenu.ButtonsEx[i].Index != 0)
                    {
                        CustomUIItem item = new CustomUIItem(CustomUIItem.controlType.按钮);
                        // The slot position picks the action: slots 0 to 4 jump to fixed page IDs,
                        // slot 5 runs 退出游戏, and any later slot gets no event.
                        switch (i)
                        {
                            case 0:
                                item.EventList.Add(new EventCommand(EventCommand.EventID.页面跳转, 0, new string[] { "10005" }, 0, 0));
                                break;
                            case 1:
                                item.EventList.Add(new EventCommand(EventCommand.EventID.页面跳转, 0, new string[] { "10006" }, 0, 0));
                                break;
                            case 2:
                                item.EventList.Add(new EventCommand(EventCommand.EventID.页面跳转, 0, new string[] { "10002" }, 0, 0));
                                break;
                            case 3:
                                item.EventList.Add(new EventCommand(EventCommand.EventID.页面跳转, 0, new string[] { "10009" }, 0, 0));
                                break;
                            case 4:
                                item.EventList.Add(new EventCommand(EventCommand.EventID.页面跳转, 0, new string[] { "10007" }, 0, 0));
                                break;
                            case 5:
                                item.EventList.Add(new EventCommand(EventCommand.EventID.退出游戏, 0, new string[] { }, 0, 0));
                                break;
                        }
                        item.Index = TempVar.Pdata.System.GameMenu.ButtonsEx[i].Index;
                        item.Type = CustomUIItem.controlType.按钮;
                        item.X = TempVar.Pdata.System.GameMenu.ButtonsEx[i].X;
                        item.Y = TempVar.Pdata.System.GameMenu.ButtonsEx[i].Y;
                        cui.ControlList.Add(item);
                    }
                }
            }
            cui.Name = "游戏菜单";
            cui.IsKeyExit = true;
            cui.IsMouseExit = true;
            // The built screen is appended as a new entry, and the last entry is selected.
            TempVar.Pdata.System.CUIList.Add(cui);
            main.dataList1.InitList(MelvoBex.Root.TempVar.Pdata.System.CUIList);
            if(main.dataList1.Items.Count>0) main.dataList1.SelectedIndex = TempVar.Pdata.System.CUIList.Count - 1;

        }

        /// <summary>
        /// 商城制作
        /// </summary>
        public void mallEdite()
        {
            CustomUIData cui = new CustomUIData(CustomUIData.customUIType.自制UI_萌萌);
            // The mode comes from the button text set by changeSelect. "编辑商城" edits the selected
            // 自制UI_萌萌 entry; "商城制作" appends a new mall screen, selects it and opens UIMake on it.
            if (main.btnUIMake.Text == "编辑商城")
            {
                cui = TempVar.Pdata.System.CUIList[main.dataList1.SelectedIndex];
                UIMake frm = new UIMake(cui, main.dataList1.SelectedIndex, true);
                frm.ShowDialog();
            }
            else if (main.btnUIMake.Text == "商城制作")
            {
                cui.Name = "游戏商城";
                cui.IsKeyExit = true;
                cui.IsMouseExit = true;
                TempVar.Pdata.System.CUIList.Add(cui);
                main.dataList1.InitList(MelvoBex.Root.TempVar.Pdata.System.CUIList);
                if (main.dataList1.Items.Count > 0) main.dataList1.SelectedIndex = TempVar.Pdata.System.CUIList.Count - 1;
                UIMake frm = new UIMake(cui, main.dataList1.SelectedIndex, false);
                frm.ShowDialog();
            }
            // After either branch the list is rebound, the last entry is selected and the preview
            // is refreshed, even when an existing entry was edited.
            main.dataList1.InitList(MelvoBex.Root.TempVar.Pdata.System.CUIList);
            if (main.dataList1.Items.Count > 0) main.dataList1.SelectedIndex = TempVar.Pdata.System.CUIList.Count - 1;
            changeSelect(main.dataList1.SelectedIndex);
        }
    }
}
