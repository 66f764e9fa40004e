/*
 * Copies the normal variables, EX variables, text entries and custom buttons that a set of custom
 * UI pages depend on from a source project into the current one, then rewrites the pages so they
 * point at the new positions. The get methods scan one page's controls, button events and load and
 * after events, and return the indexes it uses. The caller passes those lists to a copy method,
 * which appends or overwrites entries, builds a Hashtable from old to new index, and hands it to
 * the matching change method for every page. Rewritten event parameters are stored as decimal
 * strings, and updateEventMsg then patches each command's display text using names from the static
 * source table and TempVar.Pdata, so the new VarCopy or StrCopy must run before any rewrite. The
 * remaining helpers pack image files into items with running byte offsets, show pickers for favour
 * and attribute page files, and find the slot of a page type in the system list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ShockwaveFlashObjects;
using System.IO;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._2;
using System.Windows.Forms;
using System.Drawing;
using System.Management;
using DataStructure;
using CommunicationLibrary;
using RENVALORAsyncTask;
using TitleTool;
using MelvoBex.Root.Play;

namespace MelvoBex.Root
{
    /// <summary>
    /// Static helpers for importing custom UI pages from another project. They collect the
    /// variable, EX variable, text entry and custom button indexes the pages use, copy those
    /// entries into the current project, and rewrite every reference in the pages to the new
    /// positions. The three static fields hold the source tables from the latest copy, so
    /// updateEventMsg can read the old names while references are rewritten.
    /// </summary>
    public class UIComExClass
    {
        /// <summary>
        /// Set by the new VarCopy (normal variables) before any page is renumbered. updateEventMsg
        /// reads it, so renumbering normal variables before VarCopy has run has no source table to
        /// read from.
        /// </summary>
        private static GameVar _resourceGameVar = null;
        /// <summary>
        /// Set by the new VarCopy when isEx is true, and read by updateEventMsg for change type 1.
        /// </summary>
        private static GameVar _resourceGameVarEx = null;
        /// <summary>
        /// Set by the new StrCopy and read by updateEventMsg for change type 2.
        /// </summary>
        private static GameStr _resourceGameStr = null;

        public UIComExClass()
        {
        }

        /// <summary>
        /// 取得用到的变量索引记录列表（旧处理）
        /// </summary>
        public static List<int> getUseVar(CustomUIData uiData)
        {
            // The list keeps first-seen order and holds each index once, because every add is
            // guarded by IndexOf. It is returned unsorted, and GetMaxIndex sorts it in place if it
            // is passed there. uiData and its ControlList, LoadEvent and AfterEvent are used
            // without checks, so none of them may be null.
            List<int> vList = new List<int>();
            foreach (CustomUIItem item in uiData.ControlList)
            {
                if (item.Type == CustomUIItem.controlType.Graph) //图片控件
                {
                    // A graph control refers to a variable only when it does not use a user index.
                    // For buttons, this rule is the other way round.
                    if(!item.IsUserIndex && vList.IndexOf(item.Index) < 0) //如果不使用用户索引
                        vList.Add(item.Index);
                }
                else if (item.Type == CustomUIItem.controlType.Button) //按钮控件
                {
                    // On a button, Index is a variable only when IsUserIndex is set. Otherwise it
                    // is a custom button index, which getUseButtonList collects.
                    if(item.IsUserIndex)
                    {
                        if (vList.IndexOf(item.Index) < 0) //如果使用用户索引
                            vList.Add(item.Index);
                    }
                    // Event commands are scanned only on button controls. Other control types add
                    // only what the Index and IsUserVar checks pick up.
                    foreach (EventCommand em in item.EventList)
                    {
                        // With isEx false, getVarIndexs adds only normal-variable references, such
                        // as a plain set target or an operand whose type marks a normal variable.
                        // EX targets are passed over.
                        getVarIndexs(vList, em, false);
                    }
                }

                // IsUserVar means X and Y hold variable indexes rather than fixed coordinates.
                // This applies to any control type.
                if (item.IsUserVar)
                {
                    if (vList.IndexOf(item.X) < 0) //如果使用用户变量
                    vList.Add(item.X);
                    if (vList.IndexOf(item.Y) < 0) 
                        vList.Add(item.Y);
                }
            }
            // Load and after events use the same rules as button events, so a variable that only
            // the page scripts use is still collected.
            foreach (EventCommand em in uiData.LoadEvent)
            {
                getVarIndexs(vList, em, false);
            }
            foreach (EventCommand em in uiData.AfterEvent)
            {
                getVarIndexs(vList, em, false);
            }

            // Only AttributeMax is collected for a character attribute page. changeAllVarIndex
            // also remaps MoneyValue and each ChaAttributesList Attribute, but only when those
            // indexes are already keys in the map because of some other reference.
            if (uiData.Type == CustomUIData.customUIType.ChaAttribute)
            {
                if (vList.IndexOf(uiData.ChaAttributes.AttributeMax) < 0) //如果使用用户变量
                    vList.Add(uiData.ChaAttributes.AttributeMax);
            }

            return vList;
        }

        /// <summary>
        /// 取得EX用到的变量索引记录列表
        /// </summary>
        public static List<int> getUseVarEx(CustomUIData uiData)
        {
            // Collects EX variable indexes from button events and from page load and after events
            // only. Control Index, X, Y and page-type fields are never treated as EX references,
            // and changeAllVarExIndex looks at the same three places. The result can be empty but
            // is never null.
            List<int> vList = new List<int>();
            foreach (CustomUIItem item in uiData.ControlList)
            {
                if (item.Type == CustomUIItem.controlType.Button) //按钮控件
                {
                    foreach (EventCommand em in item.EventList)
                    {
                        getVarIndexs(vList, em,true);
                    }
                }
            }
            foreach (EventCommand em in uiData.LoadEvent)
            {
                getVarIndexs(vList, em,true);
            }
            foreach (EventCommand em in uiData.AfterEvent)
            {
                getVarIndexs(vList, em,true);
            }
            return vList;
        }

        /// <summary>
        /// 取得用到的文字列表索引记录列表
        /// </summary>
        public static List<int> getUseStrList(CustomUIData uiData)
        {

            // A null page gives null rather than an empty list, so callers must check the result
            // before iterating it. getUseVar and getUseVarEx have no such guard and throw instead.
            if (uiData == null) return null;
            List<int> sList = new List<int>();
            foreach (CustomUIItem item in uiData.ControlList)
            {
                if (item.Type == CustomUIItem.controlType.Text)
                {
                    // A text control refers to a text entry only when it does not use a user
                    // string. A hot point uses StringIndex only when it does.
                    if (!item.IsUserString &&sList.IndexOf(item.Index) < 0)
                        sList.Add(item.Index);
                }
                if (item.Type == CustomUIItem.controlType.Button)
                {
                    foreach (EventCommand em in item.EventList)
                    {
                        // The describe command keeps its text entry index in Parameter[0]. This
                        // holds in button, load and after events alike.
                        if (em.Code == EventItem.msg_btn_w_btnDescribe_fa)
                        {
                            // Convert.ToInt32 throws FormatException when the parameter is not a
                            // number, which stops the whole scan. A null parameter converts to 0
                            // and so adds index 0.
                            int txtindex = Convert.ToInt32(em.Parameter[0]);
                            if (sList.IndexOf(txtindex) < 0)
                                sList.Add(txtindex);
                        }
                    }
                }
                if (item.Type == CustomUIItem.controlType.HotPoint)
                {
                    if (item.IsUserString && sList.IndexOf(item.StringIndex) < 0)
                            sList.Add(item.StringIndex);
                }

            }
            // In load and after events only the describe command is checked, because no other
            // command code is read for a text entry here.
            foreach (EventCommand em in uiData.LoadEvent)
            {

                if (em.Code == EventItem.msg_btn_w_btnDescribe_fa)
                {
                    int txtindex = Convert.ToInt32(em.Parameter[0]);
                    if (sList.IndexOf(txtindex) < 0)
                        sList.Add(txtindex);
                }
            }
            foreach (EventCommand em in uiData.AfterEvent)
            {
                if (em.Code == EventItem.msg_btn_w_btnDescribe_fa)
                {
                    int txtindex = Convert.ToInt32(em.Parameter[0]);
                    if (sList.IndexOf(txtindex) < 0)
                        sList.Add(txtindex);
                }
            }
            return sList;
        }

        /// <summary>
        /// 取得用到的自定义按钮列表索引记录列表
        /// </summary>
        public static List<int> getUseButtonList(CustomUIData uiData)
        {

            if (uiData == null) return null;
            // A custom button index comes only from a button control's own Index. Event commands,
            // Favour face images and close button images are not collected here, although
            // changeAllBtnIndex remaps them when their indexes are already keys in the map.
            List<int> bList = new List<int>();
            foreach (CustomUIItem item in uiData.ControlList)
            {
                if (item.Type == CustomUIItem.controlType.Button)
                {
                    if (!item.IsUserIndex)
                    {
                        if (bList.IndexOf(item.Index) < 0)
                            bList.Add(item.Index);
                    }
                }
            }
            return bList;
        }


        /// <summary>
        /// 循环递归，遍历出所有事件相关的变量索引
        /// </summary>
        private static void getVarIndexs(List<int> list, EventCommand em,bool isEx=false)
        {
            // Adds the indexes that one command refers to, for the table chosen by isEx. There are
            // four branches, covering the two condition codes, setVar_normal, randomVar and
            // multiple_cond_jump, and any other code adds nothing. Fields are parsed with
            // Convert.ToInt32, so a non-numeric field throws, except for the condition targets
            // inside a multiple condition.
            int var;
            // Both condition codes are read. Parameter[0] counts only when the code matches the
            // table being collected. Parameter[3] counts by compare type: "3" is an EX variable,
            // and "1" or "4" is a normal one.
            if (em.Code == EventItem.condition || em.Code==EventItem.condition_EX) //设置变量
            {
                // Example: condition_EX with Parameter[0] "5", Parameter[2] "3" and Parameter[3]
                // "9" adds 5 and 9 in EX mode. In normal mode the same command adds nothing,
                // because the code is not condition and the compare type is neither "1" nor "4".
                if (isEx)
                {
                    if (em.Code == EventItem.condition_EX)
                    {
                        var = Convert.ToInt32(em.Parameter[0]);
                        if (list.IndexOf(var) == -1) list.Add(var);
                    }
                    if (em.Parameter[2] == "3") //【判断类型为y】
                    {
                        var = Convert.ToInt32(em.Parameter[3]);
                        if (list.IndexOf(var) == -1) list.Add(var);
                    }
                }
                else
                {
                    if (em.Code == EventItem.condition)
                    {
                        var = Convert.ToInt32(em.Parameter[0]);
                        if (list.IndexOf(var) == -1) list.Add(var);
                    }
                    if (em.Parameter[2] == "1" || em.Parameter[2] == "4") //【判断类型为x或z】
                    {
                        var = Convert.ToInt32(em.Parameter[3]);
                        if (list.IndexOf(var) == -1) list.Add(var);
                    }
                }

            }
            else if (em.Code == EventItem.setVar_normal) //设置变量
            {
                // A target written as "EX|n" is EX variable n. For normal collection, only the
                // operand in Parameter[3] with calc type "1" is taken.
                if (em.Parameter[0].Contains("EX"))
                {
                    // Splitting "EX|12" on '|' gives g[1] = "12". A target without '|' makes g[1]
                    // throw IndexOutOfRangeException, but only in EX mode, because normal mode
                    // never reads g.
                    string[] g = em.Parameter[0].Split('|');
                    if (isEx)
                    {
                        var = Convert.ToInt32(g[1]);
                        if (list.IndexOf(var) == -1) list.Add(var);
                        if (em.Parameter[2] == "2") //【计算类型为y】
                        {
                            var = Convert.ToInt32(em.Parameter[3]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                    }    
                    else //普通
                    {
                        // Example: target "EX|12" with Parameter[2] "1" and Parameter[3] "7" adds
                        // 7 to the normal list and nothing to the EX list. With Parameter[2] "2"
                        // instead, EX mode adds 12 and 7, and normal mode adds nothing.
                        if (em.Parameter[2] == "1") //【计算类型为x】
                        {
                            var = Convert.ToInt32(em.Parameter[3]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                    }             
                   
                }
                else if (em.Parameter[0].Contains("PA"))
                {
                    // A PA target feeds only the EX list, so normal collection returns here
                    // without reading the rest of the command.
                    if (isEx == false)
                        return;
                    // "PA" and "PA|" are three characters or fewer and carry no index, so they are
                    // skipped. "PA|4" splits into exactly two parts and adds 4. A form with more
                    // '|' parts adds nothing.
                    if (em.Parameter[0].Length <= 3)
                        return;
                    string[] durationPaT = em.Parameter[0].Split('|');
                    if (durationPaT != null && durationPaT.Length == 2)
                    {
                        var = Convert.ToInt32(durationPaT[1]);
                        if (list.IndexOf(var) == -1) list.Add(var);
                    }
                }
                else if (!Regex.IsMatch(@"\w+", em.Parameter[0])) //普通
                {
                    // Parameter[6] is read only when the array has more than six entries, so
                    // shorter set commands skip the TA check and are collected normally.
                    if (em.Parameter.Length > 6)
                    {
                        // Commands whose Parameter[6] contains "TA" are timer forms and are left
                        // out of both collections.
                        if (em.Parameter[6].Contains("TA")) //如果有计时器判断则继续
                            return;          
                    }
                    // In EX mode the plain target is a normal variable and is not added. Only an
                    // operand with calc type "2" counts as an EX reference.
                    if (isEx)
                    {
                        if (em.Parameter[2] == "2") //【计算类型为y】
                        {
                            var = Convert.ToInt32(em.Parameter[3]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                    }
                    else
                    {
                        var = Convert.ToInt32(em.Parameter[0]);
                        if (list.IndexOf(var) == -1) list.Add(var);
                        if (em.Parameter[2] == "1") //【计算类型为x】
                        {
                            var = Convert.ToInt32(em.Parameter[3]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                    }
                }
            }
            else if(em.Code == EventItem.randomVar) //指定锁定随机数 16
            {
                // Example: target "EX|100|V" gives 100 from the second field. With Parameter[5]
                // "0" it goes to the EX list, with "1" it goes to the normal list, and with any
                // other value it goes to neither.
                var = 0;
                // The random target can be "EX|n" or a plain index. An EX target goes to the EX
                // list when Parameter[5] is "0", and to the normal list when it is "1". A plain
                // target goes to the normal list only.
                if (em.Parameter[0].IndexOf("EX") != -1)
                {
                    var = Convert.ToInt32(em.Parameter[0].Split('|')[1]);
                    if (isEx == true && em.Parameter[5] == "0") //如果是EX，并且随机方式为普通随机
                    {
                        if (list.IndexOf(var) < 0) 
                        list.Add(var);
                    }
                    else if (isEx == false && em.Parameter[5] == "1") //如果是一周，并且随机方式为普通随机
                    {
                        if (list.IndexOf(var) < 0) 
                        list.Add(var);
                    }
                }
                else
                {
                    // A plain target is parsed even in EX mode, so a non-numeric target throws in
                    // both modes, although only normal mode adds it.
                    var = Convert.ToInt32(em.Parameter[0]);
                    if (isEx == false && list.IndexOf(var) < 0) //如果是一周目
                    {
                        list.Add(var);
                    }
                }
                // The operand codes differ from setVar_normal. For a random command, compare type
                // "3" marks an EX operand and "1" or "4" marks a normal one, as in the condition
                // commands.
                if (isEx)
                {
                    if (em.Parameter[2] == "3") //【计算类型为y】加减算法的值
                    {
                        var = Convert.ToInt32(em.Parameter[3]);
                        if (list.IndexOf(var) == -1) list.Add(var);
                    }
                }
                else
                {
                    if (em.Parameter[2] == "1" || em.Parameter[2] == "4") //【计算类型为x】加减算法的值
                    {
                        var = Convert.ToInt32(em.Parameter[3]);
                        if (list.IndexOf(var) == -1) list.Add(var);
                    }
                }
                // Calc types "7" and "8" keep a max/min list in Parameter[3], such as "v|3,x|5".
                // getMaxMinUseVar chooses entries by prefix.
                if (em.Parameter[2] == "7" || em.Parameter[2] == "8") //最大值|x,最小值|0
                {
                    getMaxMinUseVar(list,em.Parameter[3],isEx);
                }
                // Parameter[6] of -1 means the second part, in Parameters 7 and 8, is unused. Any
                // other value means it is read with the same rules as Parameters 2 and 3.
                if (Convert.ToInt32(em.Parameter[6]) != -1)
                {
                    if (isEx) 
                    {
                        if (em.Parameter[7] == "3") //【计算类型为y】加减算法的值
                        {
                            var = Convert.ToInt32(em.Parameter[8]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                    }
                    else
                    {
                        if (em.Parameter[7] == "1" || em.Parameter[7] == "4") //【计算类型为x】加减算法的值
                        {
                            var = Convert.ToInt32(em.Parameter[8]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                    }
                    if (em.Parameter[7] == "7" || em.Parameter[7] == "8") //最大值|x,最小值|0
                    {
                        getMaxMinUseVar(list, em.Parameter[8],isEx);
                    }
                }
            }
            else if (em.Code == EventItem.multiple_cond_jump) //多重条件 17
            {
                 // Parameter[3] holds the condition count n. Conditions sit in Parameters 4 to
                 // 3+n, each made of fields joined by '&': target, operator, compare type,
                 // operand.
                 int n=Convert.ToInt32(em.Parameter[3]);
                 // cond and exVar start as fixed-size arrays, but each Split replaces them, so
                 // those sizes limit nothing. Each condition needs at least four '&' fields
                 // because cond[2] and cond[3] are read, and fewer fields throw
                 // IndexOutOfRangeException.
                 string[] cond=new string[6];
                 string[] exVar=new string[2];
                 var=0;
                 // n comes from Parameter[3]. With n = 2 the loop reads Parameter[4] and
                 // Parameter[5]. With n = 0 it reads nothing, and an n larger than the array
                 // allows throws.
                 for(int i=1;i<=n;i++)
                 {
                    cond = em.Parameter[3+i].Split('&');
                    if (isEx)
                    {
                        // Example in EX mode: "EX|2&>&2&6" adds 2 from the target and 6 from the
                        // operand. The operator in cond[1] is never read.
                        if (cond[0].Contains("EX"))
                        {
                            exVar = cond[0].Split('|');
                            var = Convert.ToInt32(exVar[1]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                        if (cond[2] == "2") //第二个操作符，X与Y的比较
                        {
                            var = Convert.ToInt32(cond[3]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                        else if (cond[2] == "3" || cond[2] == "4") //最大|x,最小|0
                        {
                            getMaxMinUseVar(list, cond[3],isEx);
                        }

                    }
                    else
                    {
                        // Example in normal mode: "3&>&1&8" adds 3 and 8, while "EX|2&>&1&8" adds
                        // only 8. Compare types "3" and "4" send cond[3] to getMaxMinUseVar in
                        // both modes.
                        if (!cond[0].Contains("EX"))
                        {
                            // A normal target that is not a number is skipped silently.
                            try
                            {
                                var = Convert.ToInt32(cond[0]);
                                if (list.IndexOf(var) == -1) list.Add(var);
                            }
                            catch { }
                        }
                        if (cond[2] == "1") //第二个操作符，X与x的比较
                        {
                            var = Convert.ToInt32(cond[3]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                        else if (cond[2] == "3" || cond[2] == "4") //最大|x,最小|0
                        {
                            getMaxMinUseVar(list, cond[3],isEx);
                        }
                      
                    }
                }

            }
           
        }

        /// <summary>
        /// 查找最大小值方式用到的T或X变量
        /// </summary>
        private static void findVarInMaxMin(List<int> list,bool isEx,string msg)
        {
            // Reads a comma list of prefix|index pairs such as "v|3,x|5,s|2". EX mode adds 5, and
            // normal mode adds 3 and 2. Unlike getMaxMinUseVar, it checks nothing per entry, so an
            // entry without '|' or with a non-numeric index throws. A null or empty msg adds
            // nothing.
            if (msg == null || msg == "") return;
            string[] varList = msg.Split(',');
            int var = 0;

            if (varList == null) return;
            foreach (string v in varList)
            {
                string[] vvv = v.Split('|');
                var = Convert.ToInt32(vvv[1]);
                if (isEx)
                {
                    if (vvv[0] == "x")
                    {
                        if (list.IndexOf(var) < 0)
                            list.Add(var);
                    }
                }
                else
                {
                    if (vvv[0] == "v" || vvv[0] == "s")
                    {
                        if (list.IndexOf(var) < 0)
                            list.Add(var);
                    }
                }
               
            }
        }

        /// <summary>
        /// 取得最大最小值用到的变量列表
        /// </summary>
        private static void getMaxMinUseVar(List<int> list,string maxminStr,bool isEx)
        {
            // maxminStr must not be null, since Split is called on it directly. Entries with fewer
            // than two '|' fields, such as "x", are skipped, and fields after the index are
            // ignored. Example: "v|3,x|5" adds 3 when isEx is false and 5 when it is true, and any
            // other prefix is ignored in both modes.
            string[] maxmin = maxminStr.Split(',');
            if (maxmin != null)
            {
                foreach (string s in maxmin)
                {
                    string[] sss = s.Split('|');
                    if (sss != null && sss.Length >= 2) //至少有两个参数
                    {
                        if (isEx && sss[0] == "x") //|x|1
                        {
                            int var = Convert.ToInt32(sss[1]);
                            if (list.IndexOf(var) == -1)
                            {
                                list.Add(var);
                            }
                        }
                        else if (!isEx && (sss[0] == "v" || sss[0] == "s")) //|s|1  |v|1
                        {
                            int var = Convert.ToInt32(sss[1]);
                            if (list.IndexOf(var) == -1) list.Add(var);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 取得变量列表索引中的最大值
        /// </summary>
        public static int GetMaxIndex(List<int> listIndex)
        {
            // Sorts the caller's list in place, so its order changes as a side effect. Example:
            // [4, 1, 9] becomes [1, 4, 9] and 9 is returned. A null or empty list returns 0, the
            // same result as a list whose largest index is 0.
            int max = 0;
            if (listIndex != null && listIndex.Count > 0)
            {
                listIndex.Sort();
                return listIndex[listIndex.Count - 1];
            }
            else
                return max;
        }


        /// <summary>
        /// 变量数据复制
        /// </summary>
        public static void VarCopy(GameVar gameVar, GameVar tempGameVar, List<int> indexList, bool isEx = false)
        {
            // Copies listed entries slot for slot, so source index i lands at target index i and
            // page references need no rewriting. Every source slot is visited, and unlisted slots
            // past the target's end get empty entries to keep positions aligned. Example: a source
            // of 10, a target of 6 and indexList {2, 8}: slot 2 is compared, slots 6, 7 and 9 get
            // empty entries, and slot 8 is appended as a copy.
            if (gameVar == null || indexList == null || tempGameVar == null) return;
            // ok and isSame persist across the loop. ok keeps the last dialog answer, so after the
            // author has agreed once, later listed slots are also overwritten by the rule below
            // even when they do not conflict. After "same for all" the dialog is not shown again,
            // and a decline then skips every later conflict.
            bool ok = false;
            bool isSame = false;
            for (int i = 0; i < gameVar.Data.Count; i++)
            {
                if (indexList.Contains(i)) //索引存在
                {

                    // A conflict is a target slot that has a different, non-empty name. Once the
                    // author ticks the "same for all" box (isSame), later conflicts reuse the last
                    // answer without asking again.
                    if (indexList.Contains(i) == true && i < tempGameVar.Data.Count && tempGameVar.Data[i].Name != gameVar.Data[i].Name && tempGameVar.Data[i].Name != "")
                    {
                        if (isSame == false)
                        {
                            MessageBoxEx box;
                            if (isEx) //二周目
                                box = new MessageBoxEx("提示", "导入二周目数值冲突", "导入数值： " + gameVar.Data[i].Name + "\n当前数值： " + tempGameVar.Data[i].Name + "\n\n是否替换？ ", 0, 1, true, "", "取消", "确定");
                            else //一周目
                                box = new MessageBoxEx("提示", "导入数值冲突", "导入数值： " + gameVar.Data[i].Name + "\n当前数值： " + tempGameVar.Data[i].Name + "\n\n是否替换？ ", 0, 1, true, "", "取消", "确定");
                            // ShowDialog blocks until the box closes, and box.ok and box.isSame
                            // are read only after that.
                            box.ShowDialog();
                            ok = box.ok;
                            isSame = box.isSame;
                        }
                        if (!ok)
                        {
                            continue;
                        }
                    }

                    {
                        // Overwrites when the target slot is empty and the source is named, or
                        // when the author has agreed. An empty source name never replaces an
                        // existing entry unless the author agreed.
                        if ((i < tempGameVar.Data.Count) && ((gameVar.Data[i].Name != "" && tempGameVar.Data[i].Name == "") || ok == true))
                        {
                            tempGameVar.Data[i] = (GameVar.var)ProjectClass.DeepCopy(gameVar.Data[i]);
                        }
                        else if (i >= tempGameVar.Data.Count)
                        {
                            tempGameVar.Data.Add((GameVar.var)ProjectClass.DeepCopy(gameVar.Data[i]));
                        }
                    }
                }
                else //不存在
                {
                    if (i >= tempGameVar.Data.Count) //索引大于原数据长度
                    {
                        // Padding entries get the slot number i as the first constructor argument,
                        // whereas the new VarCopy passes 0.
                        tempGameVar.Data.Add(new GameVar.var(i, ""));
                    }
                }


            }
        }

        /// <summary>
        /// 文字列数据复制
        /// </summary>
        public static void StrCopy(GameStr gameStr, GameStr tempGameStr, List<int> indexList)
        {
            // Works like the old VarCopy, but on text entries. It uses the same slot-for-slot
            // copy, the same conflict dialog and answer reuse, and fills unlisted slots past the
            // target's end with empty entries whose first field is the slot number as text.
            if (gameStr == null || indexList == null || tempGameStr == null) return;
            bool ok = false;
            bool isSame = false;
            for (int i = 0; i < gameStr.Data.Count; i++)
            {
                if (indexList.Contains(i)) //索引存在
                {
                    if (indexList.Contains(i) == true && i < tempGameStr.Data.Count && tempGameStr.Data[i].Name != gameStr.Data[i].Name && tempGameStr.Data[i].Name != "")
                    {
                        if (isSame == false)
                        {
                            MessageBoxEx box = new MessageBoxEx("提示", "导入字符串冲突", "导入字符串： " + gameStr.Data[i].Name + "\n当前字符串： " + tempGameStr.Data[i].Name + "\n\n是否替换？ ", 0, 1, true, "", "取消", "确定");
                            box.ShowDialog();
                            ok = box.ok;
                            isSame = box.isSame;
                        }
                        if (!ok)
                        {
                            continue;
                        }
                    }

                    {
                        if ((i < tempGameStr.Data.Count) && ((gameStr.Data[i].Name != "" && tempGameStr.Data[i].Name == "") || ok == true))
                        {
                            tempGameStr.Data[i] = (GameStr.Str)ProjectClass.DeepCopy(gameStr.Data[i]);
                        }
                        else if (i >= tempGameStr.Data.Count)
                        {
                            tempGameStr.Data.Add((GameStr.Str)ProjectClass.DeepCopy(gameStr.Data[i]));
                        }
                    }
                }
                else //不存在
                {
                    if (i >= tempGameStr.Data.Count) //索引大于原数据长度
                    {
                        tempGameStr.Data.Add(new GameStr.Str(i.ToString(), ""));
                    }
                }
            }
        }

        /// 自定义按钮列表的数据复制
        public static void ButtonCopy(List<AvgButton> resourceBtn, List<AvgButton> buttons, List<int> indexList)
        {
            // Unlike the old VarCopy and StrCopy, this walks only indexList rather than every
            // source slot, and it has no null guard. Each listed i must be a valid index into
            // resourceBtn. ok and isSame carry across iterations in the same way.
            bool ok = false;
            bool isSame = false;

            foreach (int i in indexList)
            {
                // Buttons with the same hover and normal image names are treated as identical and
                // skipped without asking.
                if (i < buttons.Count && resourceBtn[i].MoveImage.name == buttons[i].MoveImage.name && resourceBtn[i].NoneImage.name == buttons[i].NoneImage.name)
                {
                }
                else
                {
                    {
                        // The conflict dialog appears when the target slot exists and the source
                        // button has a name or either image. A source button with all three empty
                        // is copied over the target slot without asking.
                        if (i < buttons.Count && (resourceBtn[i].Name != "" || resourceBtn[i].MoveImage.name != "" || resourceBtn[i].NoneImage.name != ""))
                        {
                            if (isSame == false)
                            {
                                MessageBoxEx box = new MessageBoxEx("提示", "导入按钮冲突", "导入按钮： " + resourceBtn[i].Name + "\n当前自定义按钮： " + buttons[i].Name + "\n\n是否替换？ ", 0, 1, true, "", "取消", "确定");
                                box.ShowDialog();
                                ok = box.ok;
                                isSame = box.isSame;
                            }
                            if (!ok)
                            {
                                continue;
                            }
                        }
                        if (i < buttons.Count)
                            buttons[i] = (AvgButton)ProjectClass.DeepCopy(resourceBtn[i]);
                        else
                            buttons.Add((AvgButton)ProjectClass.DeepCopy(resourceBtn[i]));
                    }
                }
            }
        }


        /*------------------------------------------------------下述是新处理---------------------------------------------------------------*/
        /// <summary>
        /// 处理好引入的数据
        /// </summary>
        public static void VarCopy(GameVar gameVar, GameVar resourceGameVar, List<CustomUIData> uiDataList, List<int> indexList, bool isEx = false, int startIndex = -1)
        {
            // Copies entries for the listed indexes into gameVar and renumbers every page. With
            // startIndex -1 or past the end, new slots are appended after padding. Otherwise names
            // are written into existing slots from startIndex on. startIndex must be -1 or
            // non-negative, because any other negative value takes the second branch and indexes
            // Data with it.
            if (gameVar == null || resourceGameVar == null || indexList == null || uiDataList == null) return;
            if (isEx)
            {
                _resourceGameVarEx = resourceGameVar;  //EX数据
            }
            else
            {
                _resourceGameVar = resourceGameVar; //普通数据
            }

            Hashtable OldNewIndex = new Hashtable(); //旧新对应关系
            // A valid startIndex overwrites existing names in place. The author chooses this;
            // nothing here asks about conflicts.
            if (startIndex == -1 || startIndex >= gameVar.Data.Count) //如果是直接用
            {
                //加入新数据
                int addVars = gameVar.Data.Count % 25;
                // Pads the table to a multiple of 25 before appending, so imported entries start
                // on such a boundary. Example: 53 entries give 53 % 25 = 3, and the loop adds 22
                // empty entries to reach 75. With 50 entries nothing is added.
                if (addVars > 0) //不是整除
                {
                    for (; addVars < 25; addVars++)
                    {
                        gameVar.Data.Add(new GameVar.var(0, "")); //加上空变量
                    }
                }
                OldNewIndex.Clear();
                // Each listed index gets the next slot in list order. Example: after padding to
                // 75, indexList [4, 9] maps 4 to 75 and 9 to 76. A duplicate index gets a second
                // slot, and the map keeps only the later one.
                for (int i = 0; i < indexList.Count; i++) //循环针对所有索引
                {
                    int oldIndex = indexList[i];
                    // Negative indexes get no slot and no mapping. References to them stay as they
                    // are.
                    if (oldIndex < 0) //第一组不算
                    {
                        continue;
                    }
                    string oldName = "";
                    // An index past the end of the source still takes a slot, with an empty name,
                    // so references to it still get renumbered.
                    if (oldIndex < 0 || oldIndex >= resourceGameVar.Data.Count) //原组缺少
                    {
                        oldName = "";
                    }
                    else
                    {
                        oldName = resourceGameVar.Data[oldIndex].Name;
                    }
                    // The new slot is built from the source name alone. The old VarCopy instead
                    // stores a DeepCopy of the source entry.
                    gameVar.Data.Add(new GameVar.var(0, oldName));
                    int newIndex = gameVar.Data.Count - 1;
                    // The old-to-new map is keyed by the boxed int. Lookups elsewhere also use
                    // int, so the keys match.
                    OldNewIndex[oldIndex] = newIndex;
                }

                //改变数据对应关系
                for (int i = 0; i < uiDataList.Count; i++)
                {
                    // Every page in uiDataList is renumbered with the same map, so pages that
                    // share an old index all end up pointing at the same new slot.
                    CustomUIData data = uiDataList[i];
                    if (isEx) //EX
                    {
                        changeAllVarExIndex(data, OldNewIndex);
                    }
                    else //一周目
                    {
                        changeAllVarIndex(data, OldNewIndex);
                    }
                }
            }
            else //指定替换的位置
            {
                // Replace mode writes names into consecutive slots from startIndex. Example:
                // startIndex 10, 12 entries and indexList [3, 7, 8]: 3 maps to 10 and 7 maps to
                // 11. Then 12 is past the end, so a slot is appended and 8 maps to 12.
                OldNewIndex.Clear();
                for (int i = 0; i < indexList.Count; i++) //循环针对所有索引
                {
                    int oldIndex = indexList[i];
                    if (oldIndex < 0) //第一组不算
                    {
                        continue;
                    }
                    string oldName = "";
                    if (oldIndex < 0 || oldIndex >= resourceGameVar.Data.Count) //原组缺少
                    {
                        oldName = "";
                    }
                    else
                    {
                        oldName = resourceGameVar.Data[oldIndex].Name;
                    }

                    // Once writing runs past the end, each later entry is appended and startIndex
                    // follows the new last slot.
                    if (startIndex >= gameVar.Data.Count)
                    {
                        gameVar.Data.Add(new GameVar.var(0, oldName));
                        startIndex = gameVar.Data.Count - 1;
                    }
                    // Only Name is written here. Any other fields of the existing slot are kept.
                    gameVar.Data[startIndex].Name = oldName;

                    int newIndex = startIndex;
                    OldNewIndex[oldIndex] = newIndex;
                    startIndex++;
                }

                //改变数据对应关系
                for (int i = 0; i < uiDataList.Count; i++)
                {
                    CustomUIData data = uiDataList[i];
                    if (isEx) //EX
                    {
                        changeAllVarExIndex(data, OldNewIndex);
                    }
                    else //一周目
                    {
                        changeAllVarIndex(data, OldNewIndex);
                    }
                }
            }


        }

        /// <summary>
        /// 改变所有变量旧索引为新索引【普通】
        /// </summary>
        public static void changeAllVarIndex(CustomUIData uiData, Hashtable OldNewIndex)
        {
            List<int> var = new List<int>();

            // Walks the same places and applies the same control rules as getUseVar, so every
            // index that getUseVar collected can be found here. Values that are not keys in the
            // map stay unchanged. Favour values and character attribute fields are also remapped
            // when their indexes are keys.
            foreach (CustomUIItem item in uiData.ControlList)
            {
                if (item.Type == CustomUIItem.controlType.Graph) //图片控件
                {
                    // Uses the same user index rules as getUseVar, so a control's Index is
                    // remapped only in the table it actually refers to.
                    if (!item.IsUserIndex && OldNewIndex.ContainsKey(item.Index)) //如果不使用用户索引并且已经包含
                        item.Index = (int)OldNewIndex[item.Index];
                }
                else if (item.Type == CustomUIItem.controlType.Button) //按钮控件
                {
                    if (item.IsUserIndex && OldNewIndex.ContainsKey(item.Index)) //如果使用用户索引并且已经包含
                        item.Index = (int)OldNewIndex[item.Index];
                    foreach (EventCommand em in item.EventList)
                    {
                        changeVarIndex(em, OldNewIndex);
                    }
                }

                // X and Y are each looked up once by their old value, so a value written here is
                // not looked up again in this pass.
                if (item.IsUserVar)
                {
                    if (OldNewIndex.ContainsKey(item.X))
                        item.X = (int)OldNewIndex[item.X];
                    if (OldNewIndex.ContainsKey(item.Y))
                        item.Y = (int)OldNewIndex[item.Y];
                }
            }
            foreach (EventCommand em in uiData.LoadEvent)
            {
                changeVarIndex(em, OldNewIndex);
            }
            foreach (EventCommand em in uiData.AfterEvent)
            {
                changeVarIndex(em, OldNewIndex);
            }
            //---CUIG---------------
            if (uiData.Type == CustomUIData.customUIType.Favour && uiData.PsnFavour != null && uiData.PsnFavour.PersonFavoutList != null)
            {
                foreach (PersonFavourItem item in uiData.PsnFavour.PersonFavoutList)
                {
                    if (item.CurrentFavoutValue != null && item.CurrentFavoutValue != "")
                    {
                        // Favour values are stored as "n:rest" with n one-based, so 1 is taken off
                        // before lookup and added back after. For example, "12:x" with 11 mapped
                        // to 30 becomes "31:x". Values without ':' stay unchanged.
                        if (item.CurrentFavoutValue.IndexOf(":") != -1)
                        {
                            string[] sss = item.CurrentFavoutValue.Split(':');
                            // Convert.ToInt32 throws when the part before ':' is not a number, and
                            // that stops the remapping of the rest of this page.
                            int oindex = Convert.ToInt32(sss[0]) - 1; //原索引
                            if (OldNewIndex.ContainsKey(oindex)) //如果包含旧索引
                            {
                                item.CurrentFavoutValue = ((int)OldNewIndex[oindex] + 1).ToString() + ":" + sss[1];
                            }
                        }
                    }
                    // The maximum favour value follows the same one-based "n:rest" rule as the
                    // current value, with the same lookup and rebuild.
                    if (item.MaxFavoutValue != null && item.MaxFavoutValue != "")
                    {
                        if (item.MaxFavoutValue.IndexOf(":") != -1)
                        {
                            string[] sss = item.MaxFavoutValue.Split(':');
                            int oindex = Convert.ToInt32(sss[0]) - 1; //原索引
                            if (OldNewIndex.ContainsKey(oindex)) //如果包含旧索引
                            {
                                item.MaxFavoutValue = ((int)OldNewIndex[oindex] + 1).ToString() + ":" + sss[1];
                            }
                        }
                    }
                }
            }
            //---CUIC----------------
            if (uiData.Type == CustomUIData.customUIType.CustomUI && uiData.Cuigs != null)
            {

            }
            //---Attributes---
            if (uiData.Type == CustomUIData.customUIType.ChaAttribute && uiData.ChaAttributes != null)
            {
                // AttributeMax is remapped whether or not money is used, since it is always read
                // as a variable index.
                if (OldNewIndex.ContainsKey(uiData.ChaAttributes.AttributeMax)) //如果包含旧索引
                    uiData.ChaAttributes.AttributeMax = (int)OldNewIndex[uiData.ChaAttributes.AttributeMax];
                // The money variable is remapped only when money is enabled, because otherwise
                // MoneyValue is not a variable reference.
                if (uiData.ChaAttributes.IsUseMoney && OldNewIndex.ContainsKey(uiData.ChaAttributes.MoneyValue)) //如果包含旧索引
                    uiData.ChaAttributes.MoneyValue = (int)OldNewIndex[uiData.ChaAttributes.MoneyValue] ;
               
                // Each attribute entry's Attribute index is remapped in place, and an index with
                // no mapping is left as it is.
                for (int i = 0; i < uiData.ChaAttributes.ChaAttributesList.Count; i++)
                {
                    if (OldNewIndex.ContainsKey(uiData.ChaAttributes.ChaAttributesList[i].Attribute)) //如果包含旧索引
                    uiData.ChaAttributes.ChaAttributesList[i].Attribute = (int)OldNewIndex[uiData.ChaAttributes.ChaAttributesList[i].Attribute];
                }
            }
        }

        /// <summary>
        /// 变更一条事件中用到的索引
        /// </summary>
        private static void changeVarIndex(EventCommand em, Hashtable OldNewIndex)
        {
            // Mirrors the normal-variable branches of getVarIndexs. Each matched field is
            // overwritten with the new index as a decimal string, and updateEventMsg with type 0
            // patches the command's display text. Every field is looked up once by its old value,
            // so a new index that equals another old key is not remapped a second time within the
            // command.
            int var;
            if (em.Code == EventItem.condition || em.Code == EventItem.condition_EX) //设置变量
            {
                if (em.Code == EventItem.condition)
                {
                    var = Convert.ToInt32(em.Parameter[0]);
                    if (OldNewIndex.ContainsKey(var))
                    {
                        em.Parameter[0] = OldNewIndex[var].ToString();
                        // updateEventMsg reads the source name through _resourceGameVar, so the
                        // new VarCopy must already have run with isEx false.
                        updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                    }
                }
                if (em.Parameter[2] == "1" || em.Parameter[2] == "4") //【判断类型为x或z】
                {
                    var = Convert.ToInt32(em.Parameter[3]);
                    if (OldNewIndex.ContainsKey(var))
                    {
                        em.Parameter[3] = OldNewIndex[var].ToString();
                        updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                    }
                }
            }
            else if (em.Code == EventItem.setVar_normal) //设置变量
            {
                // For an EX target, only a normal operand in Parameter[3] with calc type "1"
                // belongs to this table. The EX target itself is left to changeVarExIndex.
                if (em.Parameter[0].Contains("EX"))
                {
                    string[] temp = em.Parameter[0].Split('|');
                    // Example: target "EX|12", calc type "1" and Parameter[3] "7", with 7 mapped
                    // to 40, set Parameter[3] to "40". The target stays "EX|12" for the EX pass.
                    if (em.Parameter[2] == "1") //【计算类型为x】
                    {

                        var = Convert.ToInt32(em.Parameter[3]);
                        if (OldNewIndex.ContainsKey(var)) //包含
                        {
                            em.Parameter[3] = OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                        }
                    }
                }
                else if (em.Parameter[0].Contains("PA"))
                {
                }
                else if (!Regex.IsMatch(@"\w+", em.Parameter[0]))
                {
                    {
                        // Commands with TA in Parameter[6] are left untouched, matching
                        // getVarIndexs, which leaves them out of collection.
                        if (em.Parameter.Length > 6)
                        {
                            if (em.Parameter[6].Contains("TA"))
                            return;
                        }
                        var = Convert.ToInt32(em.Parameter[0]);
                        if (OldNewIndex.ContainsKey(var)) //包含旧索引
                        {
                            em.Parameter[0] = OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                        }
                        if (em.Parameter[2] == "1") //【计算类型为x】
                        {
                            var = Convert.ToInt32(em.Parameter[3]);
                            if (OldNewIndex.ContainsKey(var)) //包含旧索引
                            {
                                em.Parameter[3] = OldNewIndex[var].ToString();
                                updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                            }
                        }
                    }
                }

            }
            else if (em.Code == EventItem.randomVar) //指定锁定随机数 16
            {
                var = 0;
                // An EX target such as "EX|100|V" is left for changeVarExIndex. Only a plain
                // numeric target is remapped here.
                if (em.Parameter[0].IndexOf("EX") != -1)//【EX|100|V】
                {
                    string[] temp = em.Parameter[0].Split('|');
                }
                else
                {
                    // Example: Parameter[0] "100" with 100 mapped to 310 becomes "310", and its
                    // display tag changes from "101:" plus the old name to "311:" plus the new
                    // name.
                    var = Convert.ToInt32(em.Parameter[0]); //100
                    if (OldNewIndex.ContainsKey(var)) //包含旧索引
                    {
                        em.Parameter[0] = OldNewIndex[var].ToString();
                        updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                    }
                }
                if (em.Parameter[2] == "1" || em.Parameter[2] == "4") //【计算类型为x】加减算法的值
                {
                    var = Convert.ToInt32(em.Parameter[3]);
                    if (OldNewIndex.ContainsKey(var)) //包含旧索引
                    {
                        em.Parameter[3] = OldNewIndex[var].ToString();
                        updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                    }
                }
                if (em.Parameter[2] == "7" || em.Parameter[2] == "8") //最大值|x,最小值|0
                {
                    // changeVarInMaxMin with its default isEx false rewrites only v and s entries
                    // and leaves x entries for the EX pass.
                    em.Parameter[3] = changeVarInMaxMin(em.Parameter[3],OldNewIndex);
                }
                // Parameter[0] was handled above and is not looked up again here.
                if (Convert.ToInt32(em.Parameter[6]) != -1) //如果计时器开启
                {
                    if (em.Parameter[7] == "1" || em.Parameter[7] == "4") //【计算类型为x】加减算法的值
                    {
                        var = Convert.ToInt32(em.Parameter[8]);
                        if (OldNewIndex.ContainsKey(var)) //包含旧索引
                        {
                            em.Parameter[8] = OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                        }
                    }
                    if (em.Parameter[7] == "7" || em.Parameter[7] == "8") //最大值|x,最小值|0
                    {
                        em.Parameter[8] = changeVarInMaxMin(em.Parameter[8],OldNewIndex);
                    }
                }
            }
            else if (em.Code == EventItem.multiple_cond_jump) //多重条件 17
            {
                // Parameter[3], the condition count, is read once and is never changed by the
                // rewrite.
                int n = Convert.ToInt32(em.Parameter[3]);
                string[] cond = new string[6];
                string[] exVar = new string[2];
                var = 0;
                for (int i = 1; i <= n; i++)
                {
                    // Each condition is split, edited field by field, and rejoined with '&'. The
                    // number of fields stays the same, so other fields are written back unchanged.
                    cond = em.Parameter[3 + i].Split('&');
                    if (!cond[0].Contains("EX"))
                    {
                        try
                        {
                            // A target that is not a number is left as it is, with no display
                            // update. The EX check above already passes over "EX|n" targets.
                            var = Convert.ToInt32(cond[0]);
                            if (OldNewIndex.ContainsKey(var)) //包含旧索引
                            {
                                cond[0] = OldNewIndex[var].ToString();
                                updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                            }
                        }
                        catch { }
                    }
                    if (cond[2] == "1") //第二个操作符，X与x的比较
                    {
                        var = Convert.ToInt32(cond[3]);
                        if (OldNewIndex.ContainsKey(var)) //包含旧索引
                        {
                            cond[3] = OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 0);
                        }
                    }
                    else if (cond[2] == "3" || cond[2] == "4") //最大|x,最小|0
                    {
                        cond[3] = changeVarInMaxMin(cond[3],OldNewIndex);
                    }
                    // Rejoins the fields with '&' and then drops the trailing one. Example:
                    // "3&>&1&8" with 3 mapped to 40 and 8 mapped to 41 becomes "40&>&1&41". Empty
                    // fields kept by Split are restored in place.
                    string tstr = "";
                    for(int j=0;j<cond.Length;j++)
                    {
                        tstr += cond[j] + "&";
                    }
                    em.Parameter[3 + i] = tstr.Remove(tstr.Length - 1);
                }

            }
        }

        /// <summary>
        /// 改变所有变量旧索引为新索引【EX】
        /// </summary>
        public static void changeAllVarExIndex(CustomUIData uiData, Hashtable OldNewIndex)
        {
            // Visits the same three places as getUseVarEx, so any EX index collected there can be
            // found here.
            List<int> var = new List<int>();

            foreach (CustomUIItem item in uiData.ControlList)
            {
                if (item.Type == CustomUIItem.controlType.Button) //按钮控件
                {
                    foreach (EventCommand em in item.EventList)
                    {
                        changeVarExIndex(em, OldNewIndex);
                    }
                }
            }
            foreach (EventCommand em in uiData.LoadEvent)
            {
                changeVarExIndex(em, OldNewIndex);
            }
            foreach (EventCommand em in uiData.AfterEvent)
            {
                changeVarExIndex(em, OldNewIndex);
            }
        }

        /// <summary>
        /// 变更一条事件中用到的索引【EX】
        /// </summary>
        private static void changeVarExIndex(EventCommand em, Hashtable OldNewIndex)
        {
            // Mirrors the EX branches of getVarIndexs and passes type 1 to updateEventMsg, which
            // reads _resourceGameVarEx. The new VarCopy must therefore have run with isEx true
            // first.
            int var;
            if (em.Code == EventItem.condition || em.Code == EventItem.condition_EX) //设置变量
            {
                if (em.Code == EventItem.condition_EX)
                {
                    var = Convert.ToInt32(em.Parameter[0]);
                    if (OldNewIndex.ContainsKey(var))
                    {
                        em.Parameter[0] = OldNewIndex[var].ToString();
                        updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                    }
                }
                if (em.Parameter[2] == "3") //【判断类型为y】
                {
                    var = Convert.ToInt32(em.Parameter[3]);
                    if (OldNewIndex.ContainsKey(var))
                    {
                        em.Parameter[3] = OldNewIndex[var].ToString();
                        updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                    }
                }
            }
            else if (em.Code == EventItem.setVar_normal) //设置变量
            {

                if (em.Parameter[0].Contains("EX"))
                {
                    string[] temp = em.Parameter[0].Split('|');
                    var = Convert.ToInt32(em.Parameter[0].Split('|')[1]);
                    if (OldNewIndex.ContainsKey(var))
                    {
                        // Example: "EX|12" with 12 mapped to 40 becomes "EX|40".
                        em.Parameter[0] = "EX|" + OldNewIndex[var].ToString();
                        updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                    }
                    if (em.Parameter[2] == "2") //【计算类型为y】
                    {
                        var = Convert.ToInt32(em.Parameter[3]);
                        if (OldNewIndex.ContainsKey(var))
                        {
                            em.Parameter[3] = OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                        }
                    }
                }
                else if (em.Parameter[0].Contains("PA"))
                {
                    //修改为计时器时长变量的序号【y旧到新】
                    string[] durationPaT = em.Parameter[0].Split('|');
                    // A bare "PA" is too short to hold an index, so it is left unchanged.
                    if (em.Parameter[0].Length <= 3)
                        return;
                    if (durationPaT != null && durationPaT.Length == 2)
                    {
                        var = Convert.ToInt32(durationPaT[1]);
                        if (OldNewIndex.ContainsKey(var))
                        {
                            // Example: "PA|4" with 4 mapped to 30 becomes "PA|30".
                            em.Parameter[0] = "PA|" + OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                        }
                    }
                }
                else if (!Regex.IsMatch(@"\w+", em.Parameter[0]))
                {

                    if (em.Parameter.Length > 6)
                    {
                        if (em.Parameter[6].Contains("TA"))
                        return;
                    }
                    // For a plain target, only an operand with calc type "2" belongs to the EX
                    // table. The target itself is handled by changeVarIndex.
                    if (em.Parameter[2] == "2") //【计算类型为y】
                    {
                        var = Convert.ToInt32(em.Parameter[3]);
                        if (OldNewIndex.ContainsKey(var))
                        {
                            em.Parameter[3] = OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                        }
                    }
                }
            }
            else if (em.Code == EventItem.randomVar) //指定锁定随机数 16
            {
                if (em.Parameter[0].Contains("EX"))
                {
                    string[] temp = em.Parameter[0].Split('|');
                    var = Convert.ToInt32(temp[1]);
                    if (OldNewIndex.ContainsKey(var))
                    {
                        // string.Join keeps the fields after the index. Example: "EX|100|V" with
                        // 100 mapped to 7 becomes "EX|7|V".
                        temp[1] = OldNewIndex[var].ToString();
                        em.Parameter[0] = string.Join("|", temp);
                        updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                    }
                }
                if (em.Parameter[2] == "3") //【计算类型为y】加减算法的值
                {
                    var = Convert.ToInt32(em.Parameter[3]);
                    if (OldNewIndex.ContainsKey(var))
                    {
                        em.Parameter[3] = OldNewIndex[var].ToString();
                        updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                    }
                }
                if (em.Parameter[2] == "7" || em.Parameter[2] == "8") //最大值|x,最小值|0
                {
                    em.Parameter[3] = changeVarInMaxMin(em.Parameter[3],OldNewIndex,true);
                }
                // Parameter[6] must be present and numeric, since it is converted here without a
                // length check.
                if (Convert.ToInt32(em.Parameter[6]) != -1) //如果计时器开启
                {
                    if (em.Parameter[7] == "3") //【计算类型为y】加减算法的值
                    {
                        var = Convert.ToInt32(em.Parameter[8]);
                        if (OldNewIndex.ContainsKey(var))
                        {
                            em.Parameter[8] = OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                        }
                    }
                    else if (em.Parameter[7] == "7" || em.Parameter[7] == "8") //最大值|x,最小值|0
                    {
                        em.Parameter[8] = changeVarInMaxMin(em.Parameter[8],OldNewIndex,true);
                    }
                }
            }
            else if (em.Code == EventItem.multiple_cond_jump) //多重条件 17
            {
                int n = Convert.ToInt32(em.Parameter[3]);
                string[] cond = new string[6];
                string[] exVar = new string[2];
                var = 0;
                for (int i = 1; i <= n; i++)
                {
                    cond = em.Parameter[3 + i].Split('&');
                    // Example: "EX|2&>&2&6" with 2 mapped to 50 and 6 mapped to 51 becomes
                    // "EX|50&>&2&51" after the rejoin below.
                    if (cond[0].Contains("EX"))
                    {
                        string[] temp = cond[0].Split('|');
                        var = Convert.ToInt32(temp[1]);
                        if (OldNewIndex.ContainsKey(var))
                        {
                            cond[0] = "EX|" + OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                        }
                    }
                    if (cond[2] == "2") //第二个操作符，X与Y的比较
                    {
                        var = Convert.ToInt32(cond[3]);
                        if (OldNewIndex.ContainsKey(var))
                        {
                            cond[3] = OldNewIndex[var].ToString();
                            updateEventMsg(em, var, (int)OldNewIndex[var], 1);
                        }
                    }
                    else if (cond[2] == "3" || cond[2] == "4") //最大|x,最小|0
                    {
                        cond[3] = changeVarInMaxMin(cond[3],OldNewIndex,true);
                    }
                    string tstr = "";
                    for (int j = 0; j < cond.Length; j++)
                    {
                        tstr += cond[j] + "&";
                    }
                    em.Parameter[3 + i] = tstr.Remove(tstr.Length - 1);
                }

            }
        }

        /// <summary>
        /// 变更最大最小值中用到的变量序号
        /// </summary>
        private static string changeVarInMaxMin(string msg,Hashtable OldNewIndex,bool isEx=false)
        {
            // Rebuilds the comma list with each matching index replaced. Example: "v|3,x|5" with 3
            // mapped to 20 and 5 mapped to 21 gives "v|20,x|5" in normal mode and "v|3,x|21" in EX
            // mode. A null or empty input returns "". Each entry must contain '|' followed by a
            // numeric field, or the call throws.
            if (msg == null || msg == "") return "";
            string[] varList = msg.Split(',');
            int var = 0;
            if (varList == null) return msg;
            string tstr = "";
            foreach (string v in varList)
            {
                string[] vvv = v.Split('|') ;
                var = Convert.ToInt32(vvv[1]);
                if (isEx)
                {
                    if (vvv[0] == "x")
                    {
                        if (OldNewIndex.ContainsKey(var))
                        {
                            vvv[1] = OldNewIndex[var].ToString();
                        }
                    }
                }
                else
                {
                    if (vvv[0] == "v" || vvv[0] == "s")
                    {
                        if (OldNewIndex.ContainsKey(var))
                        {
                            vvv[1] = OldNewIndex[var].ToString();
                        }
                    }      
                }
                // Only the prefix and index are written back, each followed by a comma that is
                // trimmed after the loop.
                tstr += vvv[0] + "|" + vvv[1] + ",";
            }
            tstr = tstr.Remove(tstr.Length - 1);
            return tstr;
        }

        /*--------------------------------------------------文字列------------------------------------*/

        /// <summary>
        /// 处理好引入的数据
        /// </summary>
        public static void StrCopy(GameStr gameStr, GameStr resourceGameStr, List<CustomUIData> uiDataList, List<int> indexList, int startIndex = -1)
        {
            // Uses the same two modes as the new VarCopy, with text entries instead of variables.
            // Unlike VarCopy, negative indexes are not skipped, so each one gets a slot with an
            // empty string and an entry in the map. New slots are built from the source text
            // alone.
            if (gameStr == null || resourceGameStr == null || indexList == null || uiDataList == null) return;
            _resourceGameStr = resourceGameStr;
            Hashtable OldNewIndex = new Hashtable(); //旧新对应关系
            if (startIndex == -1 || startIndex >= gameStr.Data.Count) //如果是直接用
            {
                //加入新数据
                int addVars = gameStr.Data.Count % 25;
                // Pads to a multiple of 25 with empty entries, as for variables. Example: 30
                // entries give 30 % 25 = 5, and 20 more are added to reach 50.
                if (addVars > 0) //不是整除
                {
                    for (; addVars < 25; addVars++)
                    {
                        gameStr.Data.Add(new GameStr.Str("", "")); //加上空变量
                    }
                }
                OldNewIndex.Clear();
                for (int i = 0; i < indexList.Count; i++) //循环针对所有索引
                {
                    int oldIndex = indexList[i];
                    string oldStr = "";
                    if (oldIndex < 0 || oldIndex >= resourceGameStr.Data.Count) //原组缺少
                    {
                        oldStr = "";
                    }
                    else
                    {
                        oldStr = resourceGameStr.Data[oldIndex].Name;
                    }
                    gameStr.Data.Add(new GameStr.Str("", oldStr));
                    int newIndex = gameStr.Data.Count - 1;

                    OldNewIndex[oldIndex] = newIndex;
                }

                //改变数据对应关系
                for (int i = 0; i < uiDataList.Count; i++)
                {
                    CustomUIData data = uiDataList[i];
                    changeAllStrIndex(data, OldNewIndex);
                    
                }
            }
            else//指定替换的位置
            {

                OldNewIndex.Clear();
                for (int i = 0; i < indexList.Count; i++) //循环针对所有索引
                {
                    int oldIndex = indexList[i];
                    string oldStr = "";
                    if (oldIndex < 0 || oldIndex >= resourceGameStr.Data.Count) //原组缺少
                    {
                        oldStr = "";
                    }
                    else
                    {
                        oldStr = resourceGameStr.Data[oldIndex].Name;
                    }

                    // Example: startIndex 8, 9 entries and indexList [2, 5]: 2 maps to 8. Then 9
                    // is past the end, so a slot is appended and 5 maps to 9.
                    if (startIndex >= gameStr.Data.Count)
                    {
                        gameStr.Data.Add(new GameStr.Str("", oldStr));
                        startIndex = gameStr.Data.Count - 1;
                    }
                    gameStr.Data[startIndex].Name = oldStr;

                    int newIndex = startIndex;
                    OldNewIndex[oldIndex] = newIndex;
                    startIndex++;

                }

                //改变数据对应关系
                for (int i = 0; i < uiDataList.Count; i++)
                {
                    CustomUIData data = uiDataList[i];
                    changeAllStrIndex(data, OldNewIndex);
                }
            }


        }

        /// <summary>
        /// 改变所有文字列旧索引为新索引
        /// </summary>
        public static void changeAllStrIndex(CustomUIData uiData, Hashtable OldNewIndex)
        {
            // Returns at once for a null page. Text controls without IsUserString, describe
            // commands in button, load and after events, and hot points with IsUserString are
            // remapped, matching what getUseStrList collects.
            if (uiData == null) return;
            List<int> str = new List<int>();
            foreach (CustomUIItem item in uiData.ControlList)
            {
                if (item.Type == CustomUIItem.controlType.Text)
                {
                    if (!item.IsUserString)
                    {
                        if (OldNewIndex.ContainsKey(item.Index))
                        {
                            item.Index = (int)OldNewIndex[item.Index];
                        }
                    }
                }
                if (item.Type == CustomUIItem.controlType.Button)
                {
                    foreach (EventCommand em in item.EventList)
                    {
                        if (em.Code == EventItem.msg_btn_w_btnDescribe_fa)
                        {
                            int txtindex = Convert.ToInt32(em.Parameter[0]);
                            if (OldNewIndex.ContainsKey(txtindex))
                            {
                                em.Parameter[0] = OldNewIndex[txtindex].ToString();
                            }
                        }
                    }
                }
                if (item.Type == CustomUIItem.controlType.HotPoint)
                {
                    if (item.IsUserString)
                    {
                        if (OldNewIndex.ContainsKey(item.StringIndex))
                        {
                            item.StringIndex = (int)OldNewIndex[item.StringIndex];
                        }
                    }
                }
            }
            foreach (EventCommand em in uiData.LoadEvent)
            {

                // Describe commands in load and after events also refresh their display text
                // through updateEventMsg with type 2, which reads _resourceGameStr set by the new
                // StrCopy.
                if (em.Code == EventItem.msg_btn_w_btnDescribe_fa)
                {
                    int txtindex = Convert.ToInt32(em.Parameter[0]);
                    if (OldNewIndex.ContainsKey(txtindex))
                    {
                        em.Parameter[0] = OldNewIndex[txtindex].ToString();
                        updateEventMsg(em, txtindex, (int)OldNewIndex[txtindex], 2);
                    }
                }
            }
            foreach (EventCommand em in uiData.AfterEvent)
            {
                if (em.Code == EventItem.msg_btn_w_btnDescribe_fa)
                {
                    int txtindex = Convert.ToInt32(em.Parameter[0]);
                    if (OldNewIndex.ContainsKey(txtindex))
                    {
                        em.Parameter[0] = OldNewIndex[txtindex].ToString();
                        updateEventMsg(em, txtindex, (int)OldNewIndex[txtindex], 2);
                    }
                }
            }
            //---CUIG---------------
            if (uiData.Type == CustomUIData.customUIType.Favour && uiData.PsnFavour != null)
            {
            }
            //---CUIC----------------
            if (uiData.Type == CustomUIData.customUIType.CustomUI && uiData.Cuigs != null)
            {

            }
            //---Attributes----------
            if (uiData.Type == CustomUIData.customUIType.ChaAttribute && uiData.Cuigs != null)
            {

            }
        }
        /*--------------------------------------------------自定义按钮------------------------------------*/
        /// <summary>
        /// 处理好引入的数据
        /// </summary>
        public static void ButtonCopy(List<AvgButton> buttons, List<AvgButton> resourceBtn, List<CustomUIData> uiDataList, List<int> indexList, int startIndex = -1)
        {
            // The target list comes first here, the reverse of the old ButtonCopy. An empty
            // indexList returns before anything is added. In append mode a marker button with
            // empty images is added first, then one deep copy per listed index, or an empty button
            // when the index is outside resourceBtn. resourceBtn must not be null.
            if (buttons == null || indexList == null || indexList.Count == 0 || uiDataList == null) return;
            Hashtable OldNewIndex = new Hashtable(); //旧新对应关系
            if (startIndex == -1 || startIndex >= buttons.Count) //如果是直接用
            {
                //加入新数据

                buttons.Add(new AvgButton(new FileName[] { new FileName( FileName.typeF.Graphics ,""),new FileName(FileName.typeF.Graphics,"") },"------导入按钮------",0,0));

                OldNewIndex.Clear();
                // Example: 5 buttons, indexList [2, 6] and a resourceBtn of 4: the marker takes
                // slot 5, 2 maps to 6 as a copy, and 6 maps to 7 as an empty button.
                for (int i = 0; i < indexList.Count; i++) //循环针对所有索引
                {
                    int oldIndex = indexList[i];
                    string oldStr = "";
                    if (oldIndex < 0 || oldIndex >= resourceBtn.Count) //原组缺少
                    {
                        oldStr = "";
                    }
                    else
                    {
                        oldStr = resourceBtn[oldIndex].Name;
                    }
                    if (oldIndex < 0 || oldIndex >= resourceBtn.Count) //原组缺少
                    {
                        buttons.Add(new AvgButton(new FileName[] { new FileName(FileName.typeF.Graphics, ""), new FileName(FileName.typeF.Graphics, "") }, "", 0, 0));
                    }
                    else
                    {
                        buttons.Add((AvgButton)ProjectClass.DeepCopy(resourceBtn[oldIndex]));
                    }
                    int newIndex = buttons.Count - 1;

                    OldNewIndex[oldIndex] = newIndex;
                }

                //改变数据对应关系
                for (int i = 0; i < uiDataList.Count; i++)
                {
                    CustomUIData data = uiDataList[i];
                    changeAllBtnIndex(data, OldNewIndex);
                }
            }
            else//指定替换的位置
            {

                // Example: startIndex 3, 4 buttons and indexList [1, 2]: source 1 overwrites slot
                // 3. Then slot 4 is appended empty and overwritten with a copy of source 2.
                OldNewIndex.Clear();
                for (int i = 0; i < indexList.Count; i++) //循环针对所有索引
                {
                    int oldIndex = indexList[i];
                    string oldStr = "";
                    if (oldIndex < 0 || oldIndex >= resourceBtn.Count) //原组缺少
                    {
                        oldStr = "";
                    }
                    else
                    {
                        oldStr = resourceBtn[oldIndex].Name;
                    }

                    if (startIndex >= buttons.Count)
                    {
                        buttons.Add(new AvgButton(new FileName[] { new FileName(FileName.typeF.Graphics, ""), new FileName(FileName.typeF.Graphics, "") }, "", 0, 0));
                        startIndex = buttons.Count - 1;
                    }
                    // In replace mode, oldIndex is used without a range check, so it must be a
                    // valid index in resourceBtn.
                    buttons[startIndex] = (AvgButton)ProjectClass.DeepCopy(resourceBtn[oldIndex]);
                    int newIndex = startIndex;
                    OldNewIndex[oldIndex] = newIndex;
                    startIndex++;

                }

                //改变数据对应关系
                for (int i = 0; i < uiDataList.Count; i++)
                {
                    CustomUIData data = uiDataList[i];
                    changeAllBtnIndex(data, OldNewIndex);
                }
            }


        }

        /// <summary>
        /// 改变所有自定义按钮旧索引为新索引
        /// </summary>
        public static void changeAllBtnIndex(CustomUIData uiData, Hashtable OldNewIndex)
        {
            // Remaps button controls without IsUserIndex, plus the face and close images of a
            // Favour page and the close image of a character attribute page. Event commands are
            // not touched and updateEventMsg is not called, so no display text changes.
            if (uiData == null) return;
            List<int> str = new List<int>();
            foreach (CustomUIItem item in uiData.ControlList)
            {
                if (item.Type == CustomUIItem.controlType.Button)
                {
                    if (!item.IsUserIndex)
                    {
                        if (OldNewIndex.ContainsKey(item.Index))
                        {
                            item.Index = (int)OldNewIndex[item.Index];
                        }
                    }
                }
            }
            //------
            if (uiData.Type == CustomUIData.customUIType.Favour && uiData.PsnFavour != null && uiData.PsnFavour.FaceImageList != null)
            {
                // On a Favour page, each face image's Index is treated as a custom button index
                // and remapped in place.
                for (int i=0;i< uiData.PsnFavour.FaceImageList.Count;i++)
                {
                    if (OldNewIndex.ContainsKey(uiData.PsnFavour.FaceImageList[i].Index))
                    {
                        uiData.PsnFavour.FaceImageList[i].Index = (int)OldNewIndex[uiData.PsnFavour.FaceImageList[i].Index];
                    }
                }
                // On a Favour page, CloseButtonImage is read without a null check whenever
                // FaceImageList is present.
                if (OldNewIndex.ContainsKey(uiData.PsnFavour.CloseButtonImage.Index))
                {
                    uiData.PsnFavour.CloseButtonImage.Index = (int)OldNewIndex[uiData.PsnFavour.CloseButtonImage.Index];
                }


            }
            //---CUIC----------------
            if (uiData.Type == CustomUIData.customUIType.CustomUI && uiData.Cuigs != null)
            {
                
            }
            //---Attributes----------
            if (uiData.Type == CustomUIData.customUIType.ChaAttribute && uiData.ChaAttributes!=null)
            {
                // ChaAttributes.CloseButtonImage must not be null on a character attribute page,
                // since it is read without a check.
                if (OldNewIndex.ContainsKey(uiData.ChaAttributes.CloseButtonImage.Index))
                {
                    uiData.ChaAttributes.CloseButtonImage.Index = (int)OldNewIndex[uiData.ChaAttributes.CloseButtonImage.Index];
                }
            }
            
        }

        /// <summary>
        /// 根据数据变化来更新事件的数据消息
        /// </summary>
        /// <param name="em">需要更新的事件</param>
        /// <param name="oldIndex">旧的索引</param>
        /// <param name="newIndex">新的索引</param>
        /// <param name="changeType">变化的变量类型，0普通变量，1EX变量，2文字列</param>
        private static void updateEventMsg(EventCommand em, int oldIndex, int newIndex, int changeType)
        {
            // Builds both display tags as the one-based index, zero-padded to three digits, then
            // ':' and the name. Example: old index 4 named HP and new index 79 named HP give
            // "005:HP" and "080:HP". An index of 999 or more prints more digits. An unknown
            // changeType leaves both names empty.
            string oldName = "";
            string newName = "";
            switch (changeType)
            {
                case 0: //普通变量
                    // The old name comes from the static source table, and the new name comes from
                    // TempVar.Pdata, whose slot the copy step has just written. The source table
                    // must already be set, or this throws NullReferenceException.
                    if (oldIndex >= 0 && oldIndex < _resourceGameVar.Data.Count)
                    {
                        oldName = _resourceGameVar.Data[oldIndex].Name;
                    }
                    if (newIndex >= 0 && newIndex < TempVar.Pdata.GameVar.Data.Count)
                    {
                        newName = TempVar.Pdata.GameVar.Data[newIndex].Name;
                    }
                    break;
                case 1: //EX变量
                    if (oldIndex >= 0 && oldIndex < _resourceGameVarEx.Data.Count)
                    {
                        oldName = _resourceGameVarEx.Data[oldIndex].Name;
                    }
                    if (newIndex >= 0 && newIndex < TempVar.Pdata.GameVarEx.Data.Count)
                    {
                        newName = TempVar.Pdata.GameVarEx.Data[newIndex].Name;
                    }
                    break;
                case 2: //文字列
                    if (oldIndex >= 0 && oldIndex < _resourceGameStr.Data.Count)
                    {
                        oldName = _resourceGameStr.Data[oldIndex].Name;
                    }
                    if (newIndex >= 0 && newIndex < TempVar.Pdata.GameStr.Data.Count)
                    {
                        newName = TempVar.Pdata.GameStr.Data[newIndex].Name;
                    }
                    break;
            }
            string oldMsg = (oldIndex + 1).ToString("D3") + ":" + oldName;
            string newMsg = (newIndex + 1).ToString("D3") + ":" + newName;
            // The display text sits in the parameter slot recorded for this command code. Replace
            // changes every match in that text.
            int mpi = EventClass.getEventIteMsg(em.Code).Parameter;
            // When the text does not contain oldMsg, it stays as it is. mpi must be a valid slot
            // in this command's Parameter array.
            em.Parameter[mpi] = em.Parameter[mpi].Replace(oldMsg, newMsg);
        }

        /// <summary>
        /// 根据数据变化来更新事件的数据消息
        /// </summary>
        /// <param name="parameters">需要更新的事件参数</param>
        /// <param name="oldIndex">旧的索引</param>
        /// <param name="newIndex">新的索引</param>
        /// <param name="changeType">变化的变量类型，0普通变量，1EX变量，2文字列</param>
        private static void updateParameterMsg(string[] parameters, int oldIndex, int newIndex, int changeType, int msgParIndex)
        {
            // Builds the same tags as updateEventMsg, but the caller names the array and the slot,
            // so EventClass is not consulted.
            string oldName = "";
            string newName = "";
            switch (changeType)
            {
                case 0: //普通变量
                    if (oldIndex >= 0 && oldIndex < _resourceGameVar.Data.Count)
                    {
                        oldName = _resourceGameVar.Data[oldIndex].Name;
                    }
                    if (newIndex >= 0 && newIndex < TempVar.Pdata.GameVar.Data.Count)
                    {
                        newName = TempVar.Pdata.GameVar.Data[newIndex].Name;
                    }
                    break;
                case 1: //EX变量
                    if (oldIndex >= 0 && oldIndex < _resourceGameVarEx.Data.Count)
                    {
                        oldName = _resourceGameVarEx.Data[oldIndex].Name;
                    }
                    if (newIndex >= 0 && newIndex < TempVar.Pdata.GameVarEx.Data.Count)
                    {
                        newName = TempVar.Pdata.GameVarEx.Data[newIndex].Name;
                    }
                    break;
                case 2: //文字列
                    if (oldIndex >= 0 && oldIndex < _resourceGameStr.Data.Count)
                    {
                        oldName = _resourceGameStr.Data[oldIndex].Name;
                    }
                    if (newIndex >= 0 && newIndex < TempVar.Pdata.GameStr.Data.Count)
                    {
                        newName = TempVar.Pdata.GameStr.Data[newIndex].Name;
                    }
                    break;
            }
            string oldMsg = (oldIndex + 1).ToString("D3") + ":" + oldName;
            string newMsg = (newIndex + 1).ToString("D3") + ":" + newName;
            parameters[msgParIndex] = parameters[msgParIndex].Replace(oldMsg, newMsg);
        }

        /// <summary>
        /// 添加额外文件
        /// </summary>
        /// <param name="customData"></param>
        public static void AddExtraFile(CustomUIData customData, List<UIInput.FileItem> fileItem, List<string> fileList, List<string> missedProjFiles, ref long point)
        {
            // Adds a page's extra images to the pack list: the half and background images for a
            // character attribute page, and the extract image plus each person's half image for a
            // Favour page. Other page types add nothing. point is the running byte offset that is
            // passed on to makerItems.
            if (customData.Type == CustomUIData.customUIType.ChaAttribute)
            {
                AddDataFile(fileItem, fileList, missedProjFiles, customData.ChaAttributes.HalfImage.ImagePath, ref point);
                AddDataFile(fileItem, fileList, missedProjFiles, customData.ChaAttributes.BgImage.ImagePath, ref point);
            }
            else if (customData.Type == CustomUIData.customUIType.Favour)
            {
                // PsnFavour and its PersonFavoutList are used without checks, so a Favour page
                // must have both. The page's own extract image is added even when its ImagePath is
                // empty.
                AddDataFile(fileItem, fileList, missedProjFiles, customData.PsnFavour.ExtractImage.ImagePath, ref point);
                string halfName = "";
                foreach (PersonFavourItem item in customData.PsnFavour.PersonFavoutList)
                {
                    if(item.ExtractImage.ImagePath!="")
                    {
                        // A person's half image name is built from the extract image name. "et_"
                        // is removed and "Other" becomes "Half", so "Other/et_a.png" becomes
                        // "Half/a.png".
                        halfName = item.ExtractImage.ImagePath.Replace("et_","").Replace("Other","Half");
                        AddDataFile(fileItem,fileList,missedProjFiles,halfName,ref point);
                    }
                }
            }
        }

        /// <summary>
        /// 添加单个文件
        /// </summary>
        /// <param name="fileItem">文件项</param>
        /// <param name="fileList">文件路径</param>
        /// <param name="fileName">文件名称</param>
        public static void AddDataFile(List<UIInput.FileItem> fileItem, List<string> fileList, List<string> missedProjFiles, string fileName, ref long point)
        {
            // The path is the project's Graphics folder plus fileName. When the file is missing
            // and missedProjFiles is null, nothing is added. Otherwise the name is recorded as
            // missing, and the file still goes on to the duplicate check and the pack list.
            string imgPath = TempVar.ProjectPath + "\\Graphics\\" + fileName;
            if (!File.Exists(imgPath))
            {
                if (missedProjFiles == null) return;
                missedProjFiles.Add(fileName);
            }
            // Duplicates are found by exact path string, so each path is added, and its offset
            // advanced, only once.
            if (fileList.IndexOf(imgPath) >= 0)
                return;
            fileItem.Add(makerItems(imgPath, ref point));
            fileList.Add(imgPath);
        }

        
        /// <summary>
        /// 制造包文件
        /// </summary>
        /// <param name="f"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static UIInput.FileItem makerItems(string f, ref long offset)
        {
            // Each item records the path under its type folder, its length and its start offset,
            // and offset then moves past it. Example: offset 1000 and a 250-byte file give an item
            // at 1000 and leave offset at 1250, so files follow one another in call order.
            string filetype = FileClass.getFileNameType(f);
            string way = @"\" + filetype + @"\" + FileClass.getSubFileName(f);
            long len = FileClass.FileSizeByte(f);  //长度
            long point = offset;
            offset = offset + len;
            return new UIInput.FileItem(way, len, point);
        }

        /// <summary>
        /// 显示好感度配置文件选择
        /// </summary>
        /// <returns></returns>
        public static string SelectFavourFile()
        {
            // Returns one of three values: the dialog's selected file, String.Empty when the
            // dialog closes without OK, or the literal "none" when the folder has no files. The
            // folder is created if it is missing.
            string CUIEXSelectfile;
            string selectExFile = Application.StartupPath + @"\RTP\UIEX";
            if (!Directory.Exists(selectExFile))
            {
                Directory.CreateDirectory(selectExFile);
            }
            // GetFiles without a search option lists only the top folder, so files in the
            // AttributesPage subfolder used by SelectAttributesFile are not offered here.
            string[] files = System.IO.Directory.GetFiles(selectExFile);
            if (files != null && files.Length > 0)
            {
                MelvoBex.Control.SystemData.FavourFileDialog favourFileDialog = new Control.SystemData.FavourFileDialog();
                favourFileDialog.StartPosition = FormStartPosition.CenterScreen;
                favourFileDialog.InitFavourFile(files);
                if (favourFileDialog.ShowDialog() == DialogResult.OK)
                {
                    CUIEXSelectfile = favourFileDialog.SelectedFavourFile;
                }
                else
                {
                    CUIEXSelectfile = String.Empty;
                }
            }
            else
            {
                CUIEXSelectfile = "none";
            }
            return CUIEXSelectfile;
        }

        /// <summary>
        /// 显示能力页面配置文件选择
        /// </summary>
        /// <returns></returns>
        public static string SelectAttributesFile()
        {
            // Gives the same three kinds of result as SelectFavourFile, but reads the
            // AttributesPage subfolder, and the dialog is centred on its parent rather than the
            // screen.
            string AttributesCUIEXSelectFile;
            string selectExAttributesFile = Application.StartupPath + @"\RTP\UIEX\AttributesPage";
            if (!Directory.Exists(selectExAttributesFile))
            {
                Directory.CreateDirectory(selectExAttributesFile);
            }
            string[] files = System.IO.Directory.GetFiles(selectExAttributesFile);
            if (files != null && files.Length > 0)
            {
                MelvoBex.Control.SystemData.AttriutesPageFileDialog atrrFileDialog = new MelvoBex.Control.SystemData.AttriutesPageFileDialog();
                atrrFileDialog.StartPosition = FormStartPosition.CenterParent;
                atrrFileDialog.InitAttributesFile(files);
                if (atrrFileDialog.ShowDialog() == DialogResult.OK)
                {
                    AttributesCUIEXSelectFile = atrrFileDialog.SelectedAttributesFile;
                }
                else
                {
                    AttributesCUIEXSelectFile = String.Empty;
                }
            }
            else
            {
                AttributesCUIEXSelectFile = "none";
            }
            return AttributesCUIEXSelectFile;
        }

        /// <summary>
        /// 获取系统的CUIList区域类型，方便SYSTEM的新建和调用区域
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int getCUITypeIndex(CustomUIData.customUIType type)
        {
            // A linear search that returns the first CUIList slot of the given type, or -1 when no
            // slot has that type.
            for (int i = 0; i < TempVar.Pdata.System.CUIList.Count; i++)
            {
                if (TempVar.Pdata.System.CUIList[i].Type == type)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
