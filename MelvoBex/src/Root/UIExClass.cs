/*
 * Imports and exports custom UI package files, which hold a serialized UIExInput block followed by
 * the raw bytes of each packaged image. LoadUI reads the block with getUIData, then merges the
 * variables, strings and buttons it uses into the project tables (TempVar.Pdata) and places the UI
 * in CUIList with copyData, then extracts the images with LoadFile. getUIData leaves the reader
 * open at the first image, and LoadFile reads on from that position and closes it. MakerUI goes
 * the other way: it points data at the project tables, gathers the image files into the parallel
 * lists data.Files and fileList, and writes the block and the file bytes. The remaining helpers
 * find the highest indices a UI references, build event commands, and find or append named
 * variables.
 */
using DataStructure;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._13;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MelvoBex.Root
{
    public class UIExClass
    {
        /// <summary>
        /// Package contents for the current import or export; the constructor starts it empty,
        /// getUIData replaces it on load, and MakerUI fills it before export.
        /// </summary>
        private UIExInput data;
        /// <summary>
        /// Full paths of the files to embed on export, in the same order as data.Files, so the Nth
        /// entry's bytes match the Nth file item read back by LoadFile.
        /// </summary>
        private List<String> fileList;
        /// <summary>
        /// Running value passed by reference to every makerItems call during one export; MakerUI
        /// resets it to zero first.
        /// </summary>
        private long point;
        /// <summary>
        /// Import readers opened by getUIData and closed by LoadFile; between those calls the
        /// stream sits just past the data block, at the first image's bytes.
        /// </summary>
        private StreamReader sr;
        private BinaryReader lbw;

        public UIExClass()
        {
            data = new UIExInput();
        }

        /// <summary>
        /// Returns false when the file can't be read or parsed, or when the user cancels the merge
        /// dialog; extraction runs only after a successful merge. index must be a valid CUIList
        /// position on entry and may be moved by copyData.
        /// </summary>
        public Boolean LoadUI(String filePath, ref Int32 index, Boolean isSys = false)
        {
            if (getUIData(filePath) != null)
            {
                if (copyData(ref index, isSys))
                {
                    this.LoadFile(filePath, TempVar.Pdata.Project_path);
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// File layout read here: a 4-byte length (read with BitConverter, machine byte order),
        /// then that many bytes handed to ReadData. Any exception, such as a missing file or a
        /// malformed block, yields null.
        /// </summary>
        private UIExInput getUIData(String path)
        {
            try
            {
                sr = new StreamReader(path);
                lbw = new BinaryReader(sr.BaseStream);
                Byte[] by = new Byte[sizeof(Int32)];
                lbw.Read(by, 0, by.Length);
                Int32 count2 = BitConverter.ToInt32(by, 0);
                Byte[] by2 = new Byte[count2];
                lbw.Read(by2, 0, by2.Length);
                ReadData reader = new DataStructure.ReadData(by2);
                // The parsed result replaces data, so every later step of the import works on the
                // package contents.
                data = new UIExInput(reader);
                return this.data;
            }
            catch { return null; }
        }

        /// <summary>
        /// Merges the package's variables, extended variables, strings and buttons into the
        /// project, then deep-copies the UI into CUIList. Returns false only when the dialog is
        /// cancelled, and in that case nothing in the project has changed yet.
        /// </summary>
        public Boolean copyData(ref Int32 index, Boolean isSys = false)
        {
            Boolean useProjectSetting = false;

            Int32 varStart = -1;
            Int32 varExStart = -1;
            Int32 strStart = -1;
            Int32 btnStart = -1;

            // Each list holds the indices the UI actually references; the helpers scan the UI
            // itself.
            List<Int32> intVar = UIComExClass.getUseVar(this.data.UiData);
            List<Int32> extraVar = UIComExClass.getUseVarEx(this.data.UiData);
            List<Int32> strVar = UIComExClass.getUseStrList(this.data.UiData);
            List<Int32> btns = UIComExClass.getUseButtonList(this.data.UiData);
            // Button indices saved explicitly with the package are merged in without duplicates,
            // so their definitions are copied even if no control refers to them.
            for (Int32 i = 0; i < data.BtnIndexList.Count; i++)
            {
                if (btns.IndexOf(data.BtnIndexList[i]) == -1)
                {
                    btns.Add(data.BtnIndexList[i]);
                }
            }

            intVar.Sort();
            extraVar.Sort();
            strVar.Sort();
            btns.Sort();
            // If the UI references no variables, strings or buttons, no dialog is shown and only
            // the CUIList placement below runs.
            if (intVar.Count != 0 || extraVar.Count != 0 || strVar.Count != 0 || btns.Count != 0)
            {
                // System imports skip the dialog and take the non-overwrite branch, with every
                // start index left at -1.
                if (isSys)
                {
                    useProjectSetting = false;
                }
                else
                {
                    UIInputSelect selectDialog = new UIInputSelect(intVar.Count, extraVar.Count, strVar.Count, btns.Count);
                    selectDialog.ShowDialog();
                    // Only the modes listed below change anything; any other value leaves
                    // useProjectSetting false with start indices -1, which is the same as mode 1.
                    switch (selectDialog.inputMode)
                    {
                        case -1:
                            return false;
                        case 0:
                            useProjectSetting = true;
                            break;
                        case 1:
                            useProjectSetting = false;
                            break;
                        // Mode 2 is the only path that passes explicit start indices chosen in the
                        // dialog.
                        case 2:
                            useProjectSetting = false;
                            varStart = selectDialog.varStartIndex;
                            varExStart = selectDialog.varExStartIndex;
                            strStart = selectDialog.strStartIndex;
                            btnStart = selectDialog.btnStartIndex;
                            break;
                    }
                }
                // Overwrite mode keeps the package's indices as they are: project tables are
                // padded with blank entries until every referenced index exists, then the package
                // entries are copied onto those same indices.
                if (useProjectSetting)
                {
                    // Padding adds sub + 1 entries. Example: highest used index 5 and 3 project
                    // variables gives sub = 2, so 3 blanks are added and the count becomes 6,
                    // making index 5 valid. If the count already exceeds the highest index, sub is
                    // negative and nothing is added.
                    Int32 sub = UIComExClass.GetMaxIndex(intVar) - TempVar.Pdata.GameVar.Data.Count;
                    for (Int32 i = 0; i <= sub; i++)
                    {
                        TempVar.Pdata.GameVar.Data.Add(new GameVar.var(0, ""));
                    }
                    sub = UIComExClass.GetMaxIndex(extraVar) - TempVar.Pdata.GameVarEx.Data.Count;
                    for (Int32 i = 0; i <= sub; i++)
                    {
                        TempVar.Pdata.GameVarEx.Data.Add(new GameVar.var(0, ""));
                    }
                    sub = UIComExClass.GetMaxIndex(strVar) - TempVar.Pdata.GameStr.Data.Count;
                    for (Int32 i = 0; i <= sub; i++)
                    {
                        TempVar.Pdata.GameStr.Data.Add(new GameStr.Str("", ""));
                    }
                    sub = UIComExClass.GetMaxIndex(btns) - TempVar.Pdata.System.Buttons.Count;
                    for (Int32 i = 0; i <= sub; i++)
                    {
                        TempVar.Pdata.System.Buttons.Add(new AvgButton(new FileName[] { new FileName(FileName.typeF.Button, ""), new FileName(FileName.typeF.Button, "") }, "", 0, 0));
                    }
                    //复制
                    UIComExClass.VarCopy(data.GameVar, TempVar.Pdata.GameVar, intVar, false);
                    UIComExClass.VarCopy(data.GameVarEx, TempVar.Pdata.GameVarEx, extraVar, true);
                    UIComExClass.StrCopy(data.GameStr, TempVar.Pdata.GameStr, strVar);
                    UIComExClass.ButtonCopy(data.Buttons, TempVar.Pdata.System.Buttons, btns);
                }
                else
                {
                    // Non-overwrite mode reverses the argument order, project table first and
                    // package table second, and passes the UI in a one-element list together with
                    // the start index, -1 unless chosen in mode 2.
                    UIComExClass.VarCopy(TempVar.Pdata.GameVar, data.GameVar, new List<CustomUIData>(){ data.UiData }, intVar, false, varStart);
                    UIComExClass.VarCopy(TempVar.Pdata.GameVarEx, data.GameVarEx, new List<CustomUIData>() { data.UiData }, extraVar, true, varExStart);
                    UIComExClass.StrCopy(TempVar.Pdata.GameStr, data.GameStr, new List<CustomUIData>() { data.UiData }, strVar, strStart);
                    UIComExClass.ButtonCopy(TempVar.Pdata.System.Buttons, data.Buttons, new List<CustomUIData>() { data.UiData }, btns, btnStart);
                }
            }

            // These two UI types are matched against an existing CUIList slot of the same type,
            // found by getCUITypeIndex; every other type goes straight to the caller's index.
            if (data.UiData.Type == CustomUIData.customUIType.bossLineUI || data.UiData.Type == CustomUIData.customUIType.flowerLineUI)
            {
                Int32 id = UIComExClass.getCUITypeIndex(data.UiData.Type);
                if (id == -1)
                {
                    // DeepCopy keeps the stored UI separate from data.UiData, which later imports
                    // replace.
                    TempVar.Pdata.System.CUIList[index] = (CustomUIData)ProjectClass.DeepCopy(data.UiData);
                }
                else
                {
                    // An existing slot of this type is overwritten in place. The last list entry
                    // is removed unless it is that slot, and the ref index is moved to id so the
                    // caller sees where the UI ended up.
                    TempVar.Pdata.System.CUIList[id] = (CustomUIData)ProjectClass.DeepCopy(data.UiData);
                    if (id != TempVar.Pdata.System.CUIList.Count - 1) TempVar.Pdata.System.CUIList.RemoveAt(TempVar.Pdata.System.CUIList.Count - 1);
                    index = id;
                }
            }
            else
            {
                TempVar.Pdata.System.CUIList[index] = (CustomUIData)ProjectClass.DeepCopy(data.UiData);
            }
            return true;
        }

        /// <summary>
        /// Must run after getUIData, since it reads the image bytes from the still-open reader in
        /// the same order as data.Files. Files go under toPath\Graphics + stored name, so each
        /// stored name is expected to start with a path separator.
        /// </summary>
        private void LoadFile(String filePath, String toPath)
        {
            FileClass.BulidDir(toPath + "\\Graphics" + "\\" + "Other");
            // replacAll holds the last answer from the conflict prompt, and question1 becomes true
            // once the user asks for that answer to apply to the rest; while question1 is true the
            // prompt isn't shown again.
            Boolean replacAll = false;
            Boolean question1 = false;
            for (Int32 i = 0; i < data.Files.Count; i++)
            {
                Int64 len3 = data.Files[i].length;
                // The bytes are read before any skip decision so that the stream stays aligned
                // with the next file entry even when this file isn't written.
                Byte[] by4 = new Byte[len3];
                lbw.Read(by4, 0, by4.Length);
                String filename = toPath + "\\Graphics" + data.Files[i].name;
                // Entries whose name resolves outside the Graphics folder, for example through
                // ".." segments, are skipped.
                if (!isInsideFolder(toPath + "\\Graphics", filename))
                    continue;
                FileClass.BulidDir(FileClass.getFilePath(filename));
                if (File.Exists(filename))
                {
                    // Only differing content prompts. An existing file with identical content
                    // follows the current replacAll value, which starts false, so identical files
                    // are left alone until the user has chosen to replace.
                    if (FileClass.GetMD5HashFromFile(filename) != FileClass.GetMD5HashFromByte(by4))
                    {
                        if (!question1)
                        {
                            //询问
                            MessageBoxEx Question = new MessageBoxEx("提示", "导入素材冲突", "素材文件：\n\n" +
                                                       "  " + FileClass.getFileName(filename) + " 已存在" + "\n\n" + "是否替换？ ", 0, 1, true, "", "取消", "确定");
                            Question.ShowDialog();
                            replacAll = Question.ok;
                            question1 = Question.isSame;
                        }
                    }
                    // A declined or skipped replacement leaves the existing file untouched and
                    // moves on.
                    if (!replacAll)
                        continue;
                }
                FileClass.DelFile(filename);
                FileClass.ByteToFile(filename, by4);
            }
            // Closing here ends the import. Both readers share one stream, so after this they
            // can't be used until getUIData runs again.
            lbw.Close();
            sr.Close();
        }

        /// <summary>
        /// Returns true only if path, fully resolved, lies under baseDir; any resolution error
        /// counts as outside.
        /// </summary>
        private static Boolean isInsideFolder(String baseDir, String path)
        {
            try
            {
                // Appending one separator after trimming makes the prefix test match whole folder
                // names: with base C:\P\Graphics, C:\P\Graphics2\a.png fails because it doesn't
                // start with C:\P\Graphics\.
                String root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                String full = Path.GetFullPath(path);
                // The case-insensitive comparison matches Windows path semantics.
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch { return false; }
        }

        /// <summary>
        /// Highest index of the given kind referenced by the loaded UI; it starts at 0, so "nothing
        /// used" and "only index 0 used" both return 0. With isCheck, controls with IsUserIndex set
        /// are excluded from the first pass.
        /// </summary>
        public Int32 getUseMax(CustomUIItem.controlType type, Boolean isCheck = true)
        {
            Int32 max = 0;
            foreach (CustomUIItem c in data.UiData.ControlList)
            {
                if (c.Type == type)
                {
                    if ((isCheck ? !c.IsUserIndex : true))
                        if (c.Index > max) max = c.Index;
                }
            }
            // For strings, sImage controls with IsUserString set also contribute their
            // StringIndex.
            if (type == CustomUIItem.controlType.字符串)  //string
            {
                foreach (CustomUIItem c in data.UiData.ControlList)
                {
                    if (c.Type == CustomUIItem.controlType.sImage)
                    {
                        if (c.IsUserString)
                            if (c.StringIndex > max) max = c.StringIndex;
                    }
                }
            }
            // For the image type, the scan also covers variable indices: the X and Y of controls
            // flagged IsUserVar, plus every event command in button controls and in the UI's after
            // and load events, parsed by getVarMax.
            if (type == CustomUIItem.controlType.image)  //var
            {
                foreach (CustomUIItem c in data.UiData.ControlList)
                {
                    if (c.IsUserVar)
                    {
                        if (c.X > max) max = c.X;
                        if (c.Y > max) max = c.Y;
                    }
                    if (c.Type == CustomUIItem.controlType.button)
                    {
                        foreach (EventCommand em in c.EventList)
                        {
                            max = getVarMax(max, em);
                        }
                    }
                }
                foreach (EventCommand em in this.data.UiData.AfterEvent)
                {
                    max = getVarMax(max, em);
                }
                foreach (EventCommand em in this.data.UiData.LoadEvent)
                {
                    max = getVarMax(max, em);
                }
            }
            else if (type == CustomUIItem.controlType.button)  //var
            {
                // For buttons, indices saved with the package in BtnIndexList count as well.
                foreach (Int32 id in this.data.BtnIndexList)
                {
                    if (id > max) max = id;
                }
            }
            return max;
        }


        /// <summary>
        /// Same event scan as the image case of getUseMax, but collecting extended-variable indices
        /// (isEx true). Control fields aren't checked.
        /// </summary>
        public Int32 getUseVarExMax()
        {
            Int32 max = 0;
            foreach (CustomUIItem c in data.UiData.ControlList)
            {
                if (c.Type == CustomUIItem.controlType.button)
                {
                    foreach (EventCommand em in c.EventList)
                    {
                        max = getVarMax(max, em, true);
                    }
                }
            }
            foreach (EventCommand em in this.data.UiData.AfterEvent)
            {
                max = getVarMax(max, em, true);
            }
            foreach (EventCommand em in this.data.UiData.LoadEvent)
            {
                max = getVarMax(max, em, true);
            }
            return max;
        }

        /// <summary>
        /// Reads the variable indices an event command's parameters refer to and returns the larger
        /// of those and max. With isEx it collects extended-variable indices, otherwise normal
        /// ones. A non-numeric parameter makes Convert.ToInt32 throw, and the exception reaches the
        /// caller.
        /// </summary>
        private static Int32 getVarMax(Int32 max, EventCommand em, Boolean isEx = false)
        {
            Int32 px;

            // For loadUI and plus, param[2] gives the operand kind: "1" or "4" means param[3] is a
            // normal variable index, and "3" means it is an extended one. The target in param[0]
            // counts as normal for loadUI and as extended for plus.
            if (em.Code == EventCommand.EventID.loadUI || em.Code == EventCommand.EventID.plus)
            {
                if (isEx)
                {
                    if (em.Code == EventCommand.EventID.plus)
                    {
                        px = System.Convert.ToInt32(em.Parameter[0]);
                        if (px > max) max = px;
                    }
                    if (em.Parameter[2] == "3")
                    {
                        px = System.Convert.ToInt32(em.Parameter[3]);
                        if (px > max) max = px;
                    }
                }
                else
                {
                    if (em.Code == EventCommand.EventID.loadUI)
                    {
                        px = System.Convert.ToInt32(em.Parameter[0]);
                        if (px > max) max = px;
                    }
                    if (em.Parameter[2] == "1" || em.Parameter[2] == "4")
                    {
                        px = System.Convert.ToInt32(em.Parameter[3]);
                        if (px > max) max = px;
                    }
                }
            }
            else if (em.Code == EventCommand.EventID.if2)
            {
                string[] cparam;
                // An "EX|n" target (the form makeEvent writes) names extended variable n. In
                // extended mode the operand also counts when param[2] is "2"; in normal mode only
                // a "1" operand counts, because the target isn't numeric.
                if (em.Parameter[0].Contains("EX"))
                {
                    cparam = em.Parameter[0].Split('|');
                    if (isEx)
                    {
                        px = System.Convert.ToInt32(cparam[1]);
                        if (px > max) max = px;
                        if (em.Parameter[2] == "2")
                        {
                            px = System.Convert.ToInt32(em.Parameter[3]);
                            if (px > max) max = px;
                        }
                    }
                    else
                    {
                        if (em.Parameter[2] == "1")
                        {
                            px = System.Convert.ToInt32(em.Parameter[3]);
                            if (px > max) max = px;
                        }
                    }
                }
                else if (em.Parameter[0].Contains("PA"))
                {
                    if (isEx)
                    {
                        string[] param = em.Parameter[0].Split('|');
                        // A "PA" target adds index n only when it splits into exactly two pieces
                        // and is longer than three characters.
                        if (em.Parameter[0].Length <= 3) return max;
                        if (param != null && param.Length == 2)
                        {
                            px = System.Convert.ToInt32(param[1]);
                            if (px > max) max = px;
                        }
                    }
                }
                else if (!System.Text.RegularExpressions.Regex.IsMatch(@"\w+", em.Parameter[0]))
                {
                    // Commands whose seventh parameter contains "TA" add nothing.
                    if (em.Parameter.Length > 6 && em.Parameter[6].Contains("TA")) return max;
                    if (isEx)
                    {
                        if (em.Parameter[2] == "2")
                        {
                            px = System.Convert.ToInt32(em.Parameter[3]);
                            if (px > max) max = px;
                        }
                    }
                    else
                    {
                        px = System.Convert.ToInt32(em.Parameter[0]);
                        if (px > max) max = px;
                        if (em.Parameter[2] == "1")
                        {
                            px = System.Convert.ToInt32(em.Parameter[3]);
                            if (px > max) max = px;
                        }
                    }
                }
            }
            else if (em.Code == EventCommand.EventID.minus)
            {
                string[] cparam;
                // The minus layout matches the loadUI/plus codes: "3" means an extended operand,
                // "1" or "4" a normal one. The "EX|n" target isn't parsed in normal mode, since it
                // isn't a plain number.
                if (em.Parameter[0].Contains("EX"))
                {
                    cparam = em.Parameter[0].Split('|');
                    if (isEx)
                    {
                        px = System.Convert.ToInt32(cparam[1]);
                        if (px > max) max = px;
                        if (em.Parameter[2] == "3")
                        {
                            px = System.Convert.ToInt32(em.Parameter[3]);
                            if (px > max) max = px;
                        }
                    }
                    else if (em.Parameter[2] == "1" || em.Parameter[2] == "4")
                    {
                        px = System.Convert.ToInt32(em.Parameter[3]);
                        if (px > max) max = px;
                    }
                }
                else
                {
                    if (isEx)
                    {
                        if (em.Parameter[2] == "3")
                        {
                            px = System.Convert.ToInt32(em.Parameter[3]);
                            if (px > max) max = px;
                        }
                    }
                    else
                    {
                        px = System.Convert.ToInt32(em.Parameter[0]);
                        if (px > max) max = px;
                        if (em.Parameter[2] == "1" || em.Parameter[2] == "4")
                        {
                            px = System.Convert.ToInt32(em.Parameter[3]);
                            if (px > max) max = px;
                        }
                    }
                }
                // Codes "7" and "8" mean param[3] holds a comma-separated list of tagged indices,
                // read by getMaxMinVar.
                if (em.Parameter[2] == "7" || em.Parameter[2] == "8")
                {
                    max = getMaxMinVar(em.Parameter[3], max, isEx);
                }
                // A param[6] other than -1 marks a second operation in param[7] (kind) and
                // param[8] (operand), read with the same codes. makeEvent writes -1, so commands
                // built there skip this part.
                if (System.Convert.ToInt32(em.Parameter[6]) != -1)
                {
                    if (isEx)
                    {
                        if (em.Parameter[7] == "3")
                        {
                            px = System.Convert.ToInt32(em.Parameter[8]);
                            if (px > max) max = px;
                        }
                    }
                    else
                    {
                        px = System.Convert.ToInt32(em.Parameter[0]);
                        if (px > max) max = px;
                        if (em.Parameter[7] == "1" || em.Parameter[7] == "4")
                        {
                            px = System.Convert.ToInt32(em.Parameter[8]);
                            if (px > max) max = px;
                        }
                    }
                    if (em.Parameter[7] == "7" || em.Parameter[7] == "8")
                    {
                        max = getMaxMinVar(em.Parameter[8], max, isEx);
                    }
                }
            }
            else if (em.Code == EventCommand.EventID.ifFormat)
            {
                // param[3] holds the condition count, and conditions sit in param[4] through
                // param[3 + count]; for example, a count of 2 reads Parameter[4] and Parameter[5].
                // Each condition splits on '&' into target, (unused here), kind and operand.
                Int32 count = System.Convert.ToInt32(em.Parameter[3]);
                String[] sublist = new String[6];
                String[] param = new String[2];
                px = 0;
                for (Int32 i = 1; i <= count; i++)
                {
                    sublist = em.Parameter[3 + i].Split('&');
                    if (isEx)
                    {
                        if (sublist[0].Contains("EX"))
                        {
                            param = sublist[0].Split('|');
                            px = System.Convert.ToInt32(param[1]);
                            if (px > max) max = px;
                        }
                        // Within a condition, kind "2" is an extended operand, "1" a normal one,
                        // and "3" or "4" a tagged list.
                        if (sublist[2] == "2")
                        {
                            px = System.Convert.ToInt32(sublist[3]);
                            if (px > max) max = px;
                        }
                        else
                        {
                            if (sublist[2] == "3" || sublist[2] == "4")
                            {
                                max = getMaxMinVar(sublist[3], max, isEx);
                            }
                        }
                    }
                    else
                    {
                        if (!sublist[0].Contains("EX"))
                        {
                            px = System.Convert.ToInt32(sublist[0]);
                            if (px > max) max = px;
                        }
                        if (sublist[2] == "1")
                        {
                            px = System.Convert.ToInt32(sublist[3]);
                            if (px > max) max = px;
                        }
                        else
                        {
                            if (sublist[2] == "3" || sublist[2] == "4")
                            {
                                max = getMaxMinVar(sublist[3], max, isEx);
                            }
                        }
                    }
                }
            }
            return max;
        }

        /// <summary>
        /// Parses "tag|index" pairs separated by commas. Extended mode counts tag "x", normal mode
        /// counts tags "v" and "s". Example: "v|3,x|7,s|2" with max 0 gives 3 in normal mode and 7
        /// in extended mode. Pairs with fewer than two pieces are ignored.
        /// </summary>
        private static Int32 getMaxMinVar(String maxminStr, Int32 max, Boolean isEx)
        {
            String[] sublist2 = maxminStr.Split(',');
            if (sublist2 != null)
            {
                foreach (String s in sublist2)
                {
                    String[] maxmins = s.Split('|');
                    if (maxmins != null && maxmins.Length >= 2)
                    {
                        if (isEx && maxmins[0] == "x")
                        {
                            Int32 pp = System.Convert.ToInt32(maxmins[1]);
                            if (pp > max) max = pp;
                        }
                        else if (!isEx && (maxmins[0] == "v" || maxmins[0] == "s"))
                        {
                            Int32 pp = System.Convert.ToInt32(maxmins[1]);
                            if (pp > max) max = pp;
                        }
                    }
                }
            }
            return max;
        }

        /// <summary>
        /// Builds and writes a package from the given UI. list holds extra button indices to embed
        /// and nameList holds extra file paths; both are copied, so the caller's lists aren't
        /// changed when more entries are appended. Returns writeFiles' result.
        /// </summary>
        public Boolean MakerUI(String filePath, CustomUIData uiData, List<Int32> list, List<String> nameList)
        {
            // The package's variable, string and button tables are the project's current ones, so
            // the export carries the project's definitions.
            this.data.UiData = uiData;
            this.data.Buttons = TempVar.Pdata.System.Buttons;
            this.data.GameVar = TempVar.Pdata.GameVar;
            this.data.GameStr = TempVar.Pdata.GameStr;
            this.data.GameVarEx = TempVar.Pdata.GameVarEx;

            this.data.BtnIndexList = new List<Int32>();
            this.data.BtnIndexList.AddRange(list);

            this.data.Files = new List<UIInput.FileItem>();
            this.fileList = new List<String>();
            this.fileList.AddRange(nameList);
            this.point = 0;
            this.makerWriteData();
            return this.writeFiles(filePath);
        }

        /// <summary>
        /// Collects every file to embed into data.Files and fileList in the same order. The
        /// caller's paths come first and are added without an existence check; button images come
        /// from the Button folder, and other images from Other.
        /// </summary>
        private void makerWriteData()
        {
            foreach (String file in this.fileList)
            {
                this.data.Files.Add(UIComExClass.makerItems(file, ref point));
            }
            // Both images of each button listed explicitly are embedded.
            foreach (Int32 index in this.data.BtnIndexList)
            {
                this.AddDataFile(TempVar.Pdata.System.Buttons[index].NoneImage.name, "Button");
                this.AddDataFile(TempVar.Pdata.System.Buttons[index].MoveImage.name, "Button");
            }
            // Which image a control needs depends on its type: sImage only when its string isn't
            // user-driven, animation both paths, image only with IsUserIndex, and button the
            // images of its fixed button index.
            foreach (CustomUIItem Rdata in data.UiData.ControlList)
            {
                if (Rdata.Type == CustomUIItem.controlType.sImage)
                {
                    if (!Rdata.IsUserString) this.AddDataFile(Rdata.ImagePath1);
                }
                else if (Rdata.Type == CustomUIItem.controlType.animation)
                {
                    this.AddDataFile(Rdata.ImagePath1);
                    this.AddDataFile(Rdata.ImagePath2);
                }
                else if (Rdata.Type == CustomUIItem.controlType.image)
                {
                    if (Rdata.IsUserIndex)
                        this.AddDataFile(Rdata.ImagePath1);
                }
                else if (Rdata.Type == CustomUIItem.controlType.button)
                {
                    // Buttons with a user index, or an index past the end of the project's button
                    // table, add no files.
                    if (!Rdata.IsUserIndex && Rdata.Index < TempVar.Pdata.System.Buttons.Count)
                    {
                        AvgButton btn = TempVar.Pdata.System.Buttons[Rdata.Index];
                        this.AddDataFile(btn.NoneImage.name, "Button");
                        this.AddDataFile(btn.MoveImage.name, "Button");
                        // Recording the index lets the import copy this button's definition too;
                        // the IndexOf check keeps each index listed once.
                        if (this.data.BtnIndexList.IndexOf(Rdata.Index) < 0) this.data.BtnIndexList.Add(Rdata.Index);
                    }
                }
            }
            UIComExClass.AddExtraFile(data.UiData, this.data.Files, this.fileList, null, ref point);
        }

        /// <summary>
        /// Adds a file from the project's Graphics\folder. Missing files are silently skipped, and
        /// a path already in fileList (exact, case-sensitive match) isn't added twice, so images
        /// shared by several controls are embedded once.
        /// </summary>
        public void AddDataFile(String fileName, String floder = "Other")
        {
            String path = TempVar.ProjectPath + "\\Graphics" + "\\" + floder + "\\" + fileName;
            if (!File.Exists(path)) return;
            if (this.fileList.IndexOf(path) >= 0) return;
            this.data.Files.Add(UIComExClass.makerItems(path, ref point));
            this.fileList.Add(path);

        }


        /// <summary>
        /// Writes the serialized block, then each file's bytes back to back with no separators;
        /// LoadFile splits them again using the lengths stored in data.Files. FileMode.Create
        /// replaces an existing file, and any exception returns false.
        /// </summary>
        private Boolean writeFiles(String filePath)
        {
            try
            {
                FileStream fs = new FileStream(filePath, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(fs);
                //设置当前流的位置为流的开始
                writer.Seek(0, SeekOrigin.Begin);
                //将待保存的字节数组写入到文件流中
                writer.Write(this.data.writeData());
                for (Int32 i = 0; i < this.fileList.Count; i++)
                {
                    writer.Write(FileClass.FileToByte(this.fileList[i]));
                }
                writer.Flush();
                writer.Close();
                fs.Close();
                return true;
            }
            catch { return false;}
        }


        /// <summary>
        /// Builds one event command and appends it to the UI's load events. paraCount must cover
        /// the highest slot written: 6 for if2, loadUI and plus, 2 for readFlag, 9 for minus; a
        /// smaller count throws. Stored indices are zero-based, while the text labels show index +
        /// 1.
        /// </summary>
        public static void makeEvent(CustomUIData mainData, EventCommand.EventID code, Int32 deep = 0, Int32 paraCount = 1, String msg = "", String msgc = "", Int32 index = 0, Int32 indexc = 0, Int32 var = 0)
        {
            String[] param = new String[paraCount];
            if (code == EventCommand.EventID.if2)
            {
                // An empty msgc selects the literal form: extended variable "EX|index" is compared
                // with var. Otherwise normal variable index is compared with variable indexc.
                if (msgc == "")
                {
                    param[0] = "EX|" + index.ToString();
                    param[1] = "0";
                    param[2] = "0";
                    param[3] = var.ToString();
                    param[4] = "1";
                    param[5] = "二周目数值：[" + (index + 1) + ":" + msg + "] = " + var;
                }
                else
                {
                    param[0] = index.ToString();
                    param[1] = "1";
                    param[2] = "1";
                    param[3] = (indexc).ToString();
                    param[4] = "1";
                    param[5] = "数值：[" + (index + 1) + ":" + msg + "] ≥ [" + (indexc + 1) + ":" + msgc + "]";
                }
            }
            else if (code == EventCommand.EventID.loadUI)
            {
                if (msgc == "")
                {
                    param[0] = index.ToString();
                    param[1] = "0";
                    param[2] = "0";  //操作类别，加减乘除
                    param[3] = var.ToString();
                    param[4] = "[" + (index + 1) + ":" + msg + "] = " + var;
                    param[5] = "0";
                }
                else
                {
                    param[0] = index.ToString();
                    param[1] = "0";
                    param[2] = "0";  //操作类别，加减乘除
                    // In this form param[3] is the number indexc + 1, not a variable reference,
                    // because the operand kind param[2] is "0".
                    param[3] = (indexc + 1).ToString();
                    param[4] = "[" + (index + 1) + ":" + msg + "] = " + (indexc + 1);
                    param[5] = "0";
                }
            }
            else if (code == EventCommand.EventID.readFlag)
            {
                param[0] = index.ToString();
                param[1] = msgc;
            }
            else if (code == EventCommand.EventID.plus)
            {
                if (msgc == "") //直接数值
                {
                    param[0] = index.ToString();
                    param[1] = "0";
                    param[2] = "0";  //操作类别，加减乘除
                    param[3] = var.ToString();
                    param[4] = "[" + (index + 1) + ":" + msg + "] = " + var;
                    param[5] = "0";
                }
                else //2变量
                {
                    param[0] = index.ToString();
                    param[1] = "1";
                    param[2] = "1";  //操作类别，加减乘除
                    param[3] = indexc.ToString();
                    param[4] = "[" + (index + 1) + ":" + msg + "] += 数值[" + (indexc + 1) + ":" + msgc + "]";
                    param[5] = "0";
                }
            }
            else if (code == EventCommand.EventID.minus)
            {
                // This fixed label selects kind "6", which has no operand. Every other minus
                // subtracts extended variable indexc (kind "3", the extended code that getVarMax
                // reads).
                if (msgc == "鲜花数")
                {
                    param[0] = index.ToString();
                    param[1] = "0";
                    param[2] = "6";
                    param[3] = "";
                    param[4] = "[" + (index + 1) + ":" + msg + "] = 鲜花数";
                    param[5] = "0";
                    // -1 marks the second operation as absent, so param[7] and param[8] are
                    // unused.
                    param[6] = "-1";
                    param[7] = "0";
                    param[8] = "0";
                }
                else
                {
                    param[0] = index.ToString();
                    param[1] = "2";
                    param[2] = "3";  //操作类别，加减乘除
                    param[3] = indexc.ToString();
                    param[4] = "[" + (index + 1) + ":" + msg + "] -= 二周目数值[" + (indexc + 1) + ":" + msgc + "]";
                    param[5] = "0";
                    param[6] = "-1";
                    param[7] = "0";
                    param[8] = "0";
                }
            }
            EventCommand comm = new EventCommand(code, deep, param, 0, 0);
            if (comm != null) mainData.LoadEvent.Add(comm);
        }

        /// <summary>
        /// Same parameter layouts as the overload above, but the command goes to a control's
        /// EventList. Here if2 always compares two normal variables, and minus always subtracts a
        /// normal variable (kind "1").
        /// </summary>
        public static void makeEvent(CustomUIItem Rdata, EventCommand.EventID code, Int32 deep = 0, Int32 paraCount = 1, String msg = "", String msgc = "", Int32 index = 0, Int32 indexc = 0, Int32 var = 0)
        {
            String[] param = new String[paraCount];
            if (code == EventCommand.EventID.if2)
            {
                param[0] = index.ToString();
                param[1] = "1";
                param[2] = "1";
                param[3] = indexc.ToString();
                param[4] = "1";
                param[5] = "数值：[" + (index + 1) + ":" + msg + "] ≥ [" + (indexc + 1) + ":" + msgc + "]";
            }
            else if (code == EventCommand.EventID.loadUI)
            {
                param[0] = index.ToString();
                param[1] = "0";
                param[2] = "0";  //操作类别，加减乘除
                param[3] = (indexc + 1).ToString();
                param[4] = "[" + (index + 1) + ":" + msg + "] = " + (indexc + 1);
                param[5] = "0";
            }
            else if (code == EventCommand.EventID.readFlag)
            {
                param[0] = index.ToString();
                param[1] = msgc;
            }
            else if (code == EventCommand.EventID.plus)
            {
                if (msgc == "") //直接数值
                {
                    param[0] = index.ToString();
                    param[1] = "0";
                    param[2] = "0";  //操作类别，加减乘除
                    param[3] = var.ToString();
                    param[4] = "[" + (index + 1) + ":" + msg + "] = " + var;
                    param[5] = "0";
                }
                else //2变量
                {
                    param[0] = index.ToString();
                    param[1] = "1";
                    param[2] = "1";  //操作类别，加减乘除
                    param[3] = indexc.ToString();
                    param[4] = "[" + (index + 1) + ":" + msg + "] += 数值[" + (indexc + 1) + ":" + msgc + "]";
                    param[5] = "0";
                }
            }
            else if (code == EventCommand.EventID.minus)
            {
                param[0] = index.ToString();
                param[1] = "2";
                param[2] = "1";  //操作类别，加减乘除
                param[3] = indexc.ToString();
                param[4] = "[" + (index + 1) + ":" + msg + "] -= 数值[" + (indexc + 1) + ":" + msgc + "]";
                param[5] = "0";
                param[6] = "-1";
                param[7] = "0";
                param[8] = "0";
            }
            EventCommand comm = new EventCommand(code, deep, param, 0, 0);
            if (comm != null) Rdata.EventList.Add(comm);
        }

        /// <summary>
        /// Find-or-append by name: returns the zero-based position of the first entry whose Name
        /// equals str, otherwise appends an entry and returns its position. A null table returns 0,
        /// the same value as a match on the first entry.
        /// </summary>
        public static Int32 addData(GameVar gameData, GameStr strData, String str, Boolean isVar = true)
        {
            if (isVar)
            {
                if (gameData == null) return 0;
                else
                {
                    for (Int32 i = 0; i < gameData.Data.Count; i++)
                    {
                        if (gameData.Data[i].Name == str)
                        {
                            return i;
                        }
                    }
                    // The new entry's first argument is its one-based number: with 3 entries,
                    // var(4, str) is appended and 3 is returned.
                    gameData.Data.Add(new GameVar.var(gameData.Data.Count + 1, str));
                    return gameData.Data.Count - 1;
                }
            }
            else
            {
                if (strData == null) return 0;
                else
                {
                    for (Int32 i = 0; i < strData.Data.Count; i++)
                    {
                        if (strData.Data[i].Name == str)
                        {
                            return i;
                        }
                    }
                    strData.Data.Add(new GameStr.Str((strData.Data.Count + 1).ToString(), str));
                    return strData.Data.Count - 1;
                }
            }
        }

        /// <summary>
        /// Same find-or-append for the extended table, with no null check, so a null table throws.
        /// </summary>
        public static Int32 addExData(GameVar gameExData, String msg)
        {
            for (Int32 i = 0; i < gameExData.Data.Count; i++)
            {
                if (gameExData.Data[i].Name == msg)
                {
                    return i;
                }
            }
            gameExData.Data.Add(new GameVar.var(gameExData.Data.Count + 1, msg));
            return gameExData.Data.Count - 1;
        }
    }
}
