/*
 * Tracks a user's achievements, experience and level. init parses a comma-separated counter string
 * into AchievementNum, builds the fixed achievement list and its name-to-counter map, copies
 * counter values into each achievement and derives LV from EXP. Afterwards AddAchievementValue
 * bumps a counter, recopies all values and checks for unlocks. An unlock adds the achievement's
 * exp through AddExp, which may raise LV by one and then check the new level's achievements.
 * changeLV overwrites counters, EXP and LV to match a chosen level, and level changes are
 * announced by posting message 1283 to the window in Handle.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using DataStructure;
using System.Runtime.InteropServices;

namespace MelvoBex.Root{
    public class UserClass{
        /// <summary>
        /// Counters that achievements depend on. The name with its two leading characters removed,
        /// as getVN returns it, is the key used in AchievementNum and in the counter string passed
        /// to init.
        /// </summary>
        public enum a成就变量{
            tz拖拽次数=1,xj新建次数,sz设置文本次数,qh切换资源,dp刀片菜单,dl登录橙光,cs测试,
            lj累计时间,bz使用帮助,jq剧情添加次数,fd分段测试,yy音乐试听,sj数据库设置,dk打开素材文件夹,
            wz文字选项添加,kg空格设置对话,sj双击复制新项,sz数字键切换,pl批量文本导入次数,pl批量拖拽改图片,
            pl批量修改画面效果,zd自动换行,tx图形选择添加,sc素材库使用,zh转换_初转高,zh转换_高转初,yj右键菜单批量设置,db打包发布至WEB端,
        }
        /// <summary>
        /// Current level, -1 until init or changeLV sets it; every unlock check compares an
        /// achievement's lv with it.
        /// </summary>
        public static int LV=-1;
        public static List<Achievement> achievements;
        /// <summary>
        /// Counter name to count. Values parsed by init are strings, while those written by
        /// AddAchievementValue or changeLV are ints, so readers convert through ToString or
        /// Convert.
        /// </summary>
        private static Hashtable AchievementNum;
        public static long EXP=0;
        private static SharedMemory sm;
        private static Hashtable AchiHash;//成就-与它相关的变量名
        /// <summary>
        /// Level for which level-up handling last ran; AddLV compares EXP / 100 with it.
        /// </summary>
        private static int TEMPLV=0;
        /// <summary>
        /// Set only at the end of a successful init; AddExp and AddAchievementValue do nothing
        /// while it is false.
        /// </summary>
        private static bool INIT = false;
        /// <summary>
        /// Window handle that level messages are posted to.
        /// </summary>
        public static uint Handle = 0;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool PostMessage(uint hwnd, int msg, int wParam, uint lParam);
        /// <summary>
        /// Drops the two-character prefix of the enum name, e.g. tz拖拽次数 gives 拖拽次数.
        /// </summary>
        public static string getVN(a成就变量 key){
            return key.ToString().Substring(2);
        }
        /// <summary>
        /// Builds a fresh list of 38 achievements, all at value 0 and closed. Arguments are name,
        /// value, open, max, description, exp, lv, id; the first two give 50 exp and the rest 25,
        /// and lv runs from 0 to 9. Names must stay unique because SelectAchievement returns the
        /// first match and initNameVarHash adds each name once.
        /// </summary>
        public static List<Achievement> AchievementInit(){
            List<Achievement> l=new List<Achievement>{
                new Achievement("橙色扉页",0,false,1, "首次使用新建功能",50,0,1001),
                new Achievement("初学者",0,false,1,"首次使用素材拖拽功能",50,0,1002),
                new Achievement("制作的起点",0,false,1,"首次使用设置文本功能",25,1,1003),
                new Achievement("探索者",0,false,1,"首次切换资源选项",25,1,1004),
                new Achievement("滑动的菜单",0,false,1,"首次使用刀片菜单功能",25,1,1005),
                new Achievement("66RPG欢迎您",0,false,1,"首次使用66RPG账号登录橙光",25,1,1006),
                new Achievement("这是我的作品!",0,false,1,"首次测试自己制作的作品",25,2,1007),
                new Achievement("快捷1",0,false,1,"首次使用空格键设置对话",25,2,1008),
                new Achievement("制作新人",0,false,10,"设置十次文本对话", 25,2,1009),
                new Achievement("昙花一现",0,false,900,"使用橙光累计时间超过15分钟",25,2,1010),
                new Achievement("翻页",0,false,1,"首次添加新的剧情段",25,3,1011),
                new Achievement("冒险者",0,false,20,"使用素材栏拖拽功能20次",25,3,1012),
                new Achievement("快捷2",0,false,1,"首次在初级模式下双击列表项快捷复制新项",25,3,1013),
                new Achievement("耳机说他很寂寞",0,false,1,"在素材列表中使用音乐试听",25,3,1014),
                new Achievement("新的篇章",0,false,1,"首次使用设置",25,4,1015),
                new Achievement("其他的起点",0,false,1,"使用分段测试功能",25,4,1016),
                new Achievement("登堂入室",0,false,1,"首次使用帮助文档功能",25,4,1017),
                new Achievement("打开文件夹",0,false,1,"通过素材列表'素材'下拉框打开素材文件夹",25,4,1018),
                new Achievement("入门制作者",0,false,20,"建立过1个以上剧情，并且设置过20句对话",25,5,1019),
                new Achievement("不一样的选择",0,false,1,"首次使用文字选项",25,5,1020),
                new Achievement("快捷3",0,false,1,"首次使用 数字键1，2，3，4'切换刀片菜单",25,5,1021),
                new Achievement("批量1",0,false,1,"首次使用批量文本导入功能",25,5,1022),
                new Achievement("流光易逝",0,false,14400,"使用累计时间超过4小时",25,6,1023),
                new Achievement("批量2",0,false,1,"首次使用资源栏拖拽批量修改背景图或立绘",25,6,1024),
                new Achievement("制作达人",0,false,50,"使用显示文本，设置过50句对话",25,6,1025),
                new Achievement("猎人",0,false,100,"使用素材栏拖拽功能100次",25,6,1026),
                new Achievement("批量3",0,false,1,"在初级模式批量修改【画面效果】任意功能",25,7,1027),
                new Achievement("快捷4",0,false,1,"首次在对话设置中使用自动换行功能",25,7,1028),
                new Achievement("多重选择",0,false,1,"首次使用图片选项功能",25,7,1029),
                new Achievement("素材库1",0,false,1,"首次使用素材库功能",25,7,1030),
                new Achievement("模式转换1",0,false,1,"首次转换至高级模式",25,8,1031),
                new Achievement("朝花夕拾",0,false,43200,"使用累计时间超过12小时",25,8,1032),
                new Achievement("金牌制作人",0,false,120,"设置过120句对话",25,8,1033),
                new Achievement("批量4",0,false,1,"首次使用右键菜单批量设置立绘",25,8,1034),
                new Achievement("作品诞生!",0,false,1,"首次使用作品打包功能并发布至WEB端",25,9,1035),
                new Achievement("光阴似箭",0,false,108000,"使用累计时间超过30小时",25,9,1036),
                new Achievement("快捷5", 0, false, 25, "用初级模式双击快捷创建新项超过25次", 25,9,1037),
                new Achievement("模式转换2",0,false,1,"从高级模式转回初级模式",25,9,1038)
            };
            return l;
        }
        /// <summary>
        /// 用于加载新ＬＶ的时候读取成就变量，必须因环境而改,读赋值用
        /// </summary>
        private static void setValues() {
            // Several achievements read one counter with different max values, e.g. 设置文本次数 feeds
            // thresholds 1, 10, 20, 50 and 120. The catch swallows any failure, so a non-numeric
            // counter stops the remaining assignments without notice.
            try {
            setValue("橙色扉页", getVN(a成就变量.xj新建次数));
            setValue("初学者", getVN(a成就变量.tz拖拽次数));
            setValue("制作的起点", getVN(a成就变量.sz设置文本次数));
            setValue("探索者", getVN(a成就变量.qh切换资源));
            setValue("滑动的菜单", getVN(a成就变量.dp刀片菜单));
            setValue("66RPG欢迎您", getVN(a成就变量.dl登录橙光));
            setValue("这是我的作品!", getVN(a成就变量.cs测试));
            setValue("快捷1", getVN(a成就变量.kg空格设置对话));
            setValue("制作新人", getVN(a成就变量.sz设置文本次数));
            setValue("昙花一现", getVN(a成就变量.lj累计时间));
            setValue("翻页", getVN(a成就变量.jq剧情添加次数));
            setValue("冒险者", getVN(a成就变量.tz拖拽次数));
            setValue("快捷2", getVN(a成就变量.sj双击复制新项));
            setValue("耳机说他很寂寞", getVN(a成就变量.yy音乐试听));
            setValue("新的篇章", getVN(a成就变量.sj数据库设置));
            setValue("其他的起点", getVN(a成就变量.fd分段测试));
            setValue("登堂入室", getVN(a成就变量.bz使用帮助));
            setValue("打开文件夹", getVN(a成就变量.dk打开素材文件夹));
            setValue("入门制作者", getVN(a成就变量.sz设置文本次数));
            setValue("不一样的选择", getVN(a成就变量.wz文字选项添加));
            setValue("快捷3", getVN(a成就变量.sz数字键切换));
            setValue("批量1", getVN(a成就变量.pl批量文本导入次数));
            setValue("流光易逝", getVN(a成就变量.lj累计时间));
            setValue("批量2", getVN(a成就变量.pl批量拖拽改图片));
            setValue("制作达人", getVN(a成就变量.sz设置文本次数));
            setValue("猎人", getVN(a成就变量.tz拖拽次数));
            setValue("批量3", getVN(a成就变量.pl批量修改画面效果));
            setValue("快捷4", getVN(a成就变量.zd自动换行));
            setValue("多重选择", getVN(a成就变量.tx图形选择添加));
            setValue("素材库1", getVN(a成就变量.sc素材库使用));
            setValue("模式转换1", getVN(a成就变量.zh转换_初转高));
            setValue("朝花夕拾", getVN(a成就变量.lj累计时间));
            setValue("金牌制作人", getVN(a成就变量.sz设置文本次数));
            setValue("批量4", getVN(a成就变量.yj右键菜单批量设置));
            setValue("作品诞生!",getVN( a成就变量.db打包发布至WEB端));
            setValue("光阴似箭",getVN( a成就变量.lj累计时间));
            setValue("快捷5", getVN(a成就变量.sj双击复制新项));
            setValue("模式转换2",getVN( a成就变量.zh转换_高转初));
            } catch { }
        }
        /// <summary>
        /// Maps each achievement name to its counter name, mirroring setValues; changeLV uses it to
        /// write counters back. Hashtable.Add throws on a repeated name, and the table is rebuilt
        /// on each init.
        /// </summary>
        private static void initNameVarHash() {
            AchiHash = new Hashtable();
            AchiHash.Add("橙色扉页",getVN(a成就变量.xj新建次数));
            AchiHash.Add("初学者",getVN(a成就变量.tz拖拽次数));
            AchiHash.Add("制作的起点",getVN(a成就变量.sz设置文本次数));
            AchiHash.Add("探索者",getVN(a成就变量.qh切换资源));
            AchiHash.Add("滑动的菜单",getVN(a成就变量.dp刀片菜单));
            AchiHash.Add("66RPG欢迎您",getVN(a成就变量.dl登录橙光));
            AchiHash.Add("这是我的作品!",getVN(a成就变量.cs测试));
            AchiHash.Add("快捷1",getVN(a成就变量.kg空格设置对话));
            AchiHash.Add("制作新人",getVN(a成就变量.sz设置文本次数));
            AchiHash.Add("昙花一现",getVN(a成就变量.lj累计时间));
            AchiHash.Add("翻页",getVN(a成就变量.jq剧情添加次数));
            AchiHash.Add("冒险者",getVN(a成就变量.tz拖拽次数));
            AchiHash.Add("快捷2",getVN(a成就变量.sj双击复制新项));
            AchiHash.Add("耳机说他很寂寞",getVN(a成就变量.yy音乐试听));
            AchiHash.Add("新的篇章",getVN(a成就变量.sj数据库设置));
            AchiHash.Add("其他的起点",getVN(a成就变量.fd分段测试));
            AchiHash.Add("登堂入室",getVN(a成就变量.bz使用帮助));
            AchiHash.Add("打开文件夹",getVN(a成就变量.dk打开素材文件夹));
            AchiHash.Add("入门制作者",getVN(a成就变量.sz设置文本次数));
            AchiHash.Add("不一样的选择",getVN(a成就变量.wz文字选项添加));
            AchiHash.Add("快捷3",getVN(a成就变量.sz数字键切换));
            AchiHash.Add("批量1",getVN(a成就变量.pl批量文本导入次数));
            AchiHash.Add("流光易逝",getVN(a成就变量.lj累计时间));
            AchiHash.Add("批量2",getVN(a成就变量.pl批量拖拽改图片));
            AchiHash.Add("制作达人",getVN(a成就变量.sz设置文本次数));
            AchiHash.Add("猎人",getVN(a成就变量.tz拖拽次数));
            AchiHash.Add("批量3",getVN(a成就变量.pl批量修改画面效果));
            AchiHash.Add("快捷4",getVN(a成就变量.zd自动换行));
            AchiHash.Add("多重选择",getVN(a成就变量.tx图形选择添加));
            AchiHash.Add("素材库1",getVN(a成就变量.sc素材库使用));
            AchiHash.Add("模式转换1",getVN(a成就变量.zh转换_初转高));
            AchiHash.Add("朝花夕拾",getVN(a成就变量.lj累计时间));
            AchiHash.Add("金牌制作人",getVN(a成就变量.sz设置文本次数));
            AchiHash.Add("批量4",getVN(a成就变量.yj右键菜单批量设置));
            AchiHash.Add("作品诞生!",getVN(a成就变量.db打包发布至WEB端));
            AchiHash.Add("光阴似箭",getVN(a成就变量.lj累计时间));
            AchiHash.Add("快捷5", getVN(a成就变量.sj双击复制新项));
            AchiHash.Add("模式转换2",getVN(a成就变量.zh转换_高转初));
        }
        /// <summary>
        /// 用于用户改变LV,读赋值用
        /// </summary>
        public static bool changeLV(int lv) {
            // EXP is rebuilt as the sum of exp of every achievement below the chosen level.
            EXP = 0;
            for (int j = 0; j < achievements.Count; j++) {
                string varName = AchiHash[achievements[j].name].ToString();
                // Achievements whose lv is at least lv - 1, the new LV, are set one short of max
                // and closed, so one more AddAchievementValue on their counter completes those at
                // the current level. Those below are set to max, opened and their exp counted. For
                // changeLV(3), LV becomes 2: lv 0 and 1 are completed, lv 2 and above stay at max
                // - 1.
                if (!(achievements[j].lv < (lv-1))) {
                    // The counter is written per achievement, so when several share one counter
                    // the last of them in the list decides its stored value.
                    AchievementNum[varName] = achievements[j].value = (achievements[j].max - 1);
                    achievements[j].open = false;
                } else {
                    AchievementNum[varName] = achievements[j].value = achievements[j].value = (achievements[j].max);
                    EXP += achievements[j].exp;
                    achievements[j].open = true;
                }
            }
            // TEMPLV is synced so AddLV does not treat the new level as a level-up.
            TEMPLV = LV = lv - 1;
            // In init mode nothing at value max - 1 opens and no exp is awarded.
            OpenAchievement(true);
            // wParam is 1 above level 10 and 0 otherwise.
            PostMessage(Handle, 1283, LV > 10 ? 1 : 0, 0);
            return true;
        }
        public static void init(string amsg,int e){
            // Order matters: setValues needs both AchievementNum and achievements. Any exception
            // is swallowed and leaves INIT false, so later counter updates are ignored.
            try {
                AchievementNum = AchievementsToHash(amsg);
                achievements = AchievementInit();
                initNameVarHash();
                setValues();
                EXP = e;
                // Each 100 EXP is one level, e.g. e = 250 gives LV 2.
                TEMPLV = LV=(int)(EXP / 100);
                OpenAchievement(true);
                sm = new SharedMemory();
                INIT = true;
            } catch { }
        }
        /// <summary>
        /// A missing achievement or counter leaves value unchanged. A non-numeric counter throws
        /// FormatException.
        /// </summary>
        public static void setValue(string achievementName,string counterName) {
            Achievement a=SelectAchievement(achievementName);
            if (a == null) return;
            // Counters may be stored as strings or ints, so the value goes through ToString before
            // parsing.
            object temp=AchievementNum[counterName];
            if (temp == null) return;
            a.value =Convert.ToInt32( temp.ToString());
        }
        /// <summary>
        /// Only EXP and counters are reset; achievements, LV and TEMPLV keep their state.
        /// </summary>
        public static void clearData() {
            EXP = 0;
            AchievementNum = new Hashtable();
        }
        /// <summary>
        /// 将 key=value,key=value 形式的字符串转换为Hashtable
        /// </summary>
        /// <param name="aMsg"></param>
        /// <returns></returns>
        private static Hashtable AchievementsToHash(string aMsg){
            // Parses e.g. 新建次数=3,拖拽次数=12 into two entries with string values. A later duplicate
            // key overwrites an earlier one, text after a second '=' is dropped, and a pair
            // without '=' throws IndexOutOfRangeException.
            if (aMsg == "") return new Hashtable();
            string[] temp1 = aMsg.Split(',');
            if (temp1.Length < 1) return new Hashtable();
            Hashtable tempHash = new Hashtable();
            foreach (string str in temp1) {
                string[] temp2 = str.Split('=');
                tempHash[temp2[0]] = temp2[1];
            }
            return tempHash;
        }
        /// <summary>
        /// Hashtable唯变化转换为字符串，key=value,key=value 
        /// </summary>
        /// <param name="hash">哈希表，允许为Null</param>
        /// <returns></returns>
        private static string AchievementsToString(Hashtable hash) {
            // Entries come out in Hashtable enumeration order, not insertion order, and a null
            // value would throw.
            string ret = "";
            if (hash == null) return ret;
            string[] strArray = new string[hash.Count];
            int index = 0;
            foreach (DictionaryEntry entry in hash) {
                strArray[index] = entry.Key.ToString() + "=" + entry.Value.ToString();
                index++;
            }
            ret = string.Join(",", strArray);
            return ret;
        }
        /// <summary>
        /// isInit true only restores unlocks silently; false awards exp for new unlocks at the
        /// current level.
        /// </summary>
        private static void OpenAchievement(bool isInit) {
            foreach (var item in achievements) {
                item.openAM(isInit);
            }
            // Posted on every call while LV is above 10.
            if (LV > 10) {
                PostMessage(Handle, 1283, 1, 0);
            }
        }
        /// <summary>
        /// 如果没找到这个成就变量，则返回null
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static Achievement SelectAchievement(string key) {
            // Linear scan returning the first exact name match.
            foreach (var item in achievements) {
                if (item.name == key) return item;
            }
            return null;
        }

        private static void AddExp(int exp) {
            // Ignored until init has finished.
            if (!INIT) return;
            EXP += exp;
            AddLV();
        }
        public static void AddLV() {
            // Raises LV by at most one per call: with TEMPLV 2, EXP 315 gives 3 > 2 and LV becomes
            // 3. The following OpenAchievement(false) may unlock achievements of the new level,
            // whose exp goes through AddExp back here, so several levels can be climbed in one
            // chain.
            if (EXP / 100 > TEMPLV) {
                LV++;
                TEMPLV = LV;
                OpenAchievement(false);
                PostMessage(Handle, 1283, LV > 10 ? 1 : 0, 0);
            }
        }
        public static void AddAchievementValue(a成就变量 key) {
            if (!INIT) return;
            // A counter missing from the table converts from null to 0, so its first increment
            // stores 1.
            AchievementNum[getVN(key)] = Convert.ToInt32(AchievementNum[getVN(key)]) + 1;
            // Values are recopied from counters before unlock checks, so every achievement sharing
            // this counter sees the new count.
            setValues();
            OpenAchievement(false);
            PostMsg();
        }
        /// <summary>
        /// One achievement: progress value against max, unlocked state, the exp it grants and the
        /// level lv at which it can be earned.
        /// </summary>
        public class Achievement{
            /// <summary>
            /// 成就的名称，在成就图片的左侧
            /// </summary>
            public string name;
            /// <summary>
            /// 成就的目前解锁进度
            /// </summary>
            public int value;
            /// <summary>
            /// 成就是否已经解锁
            /// </summary>
            public bool open;
            /// <summary>
            /// 成就的解锁最大进度
            /// </summary>
            public int max;
            /// <summary>
            /// 在鼠标覆盖时显示在图片下方的提示
            /// </summary>
            public string msg;
            /// <summary>
            /// 成就完成后直接增加的经验
            /// </summary>
            public int exp;
            /// <summary>
            /// 增加这个成就的最低LV帐号才可以获得
            /// </summary>
            public int lv;
            /// <summary>
            /// 给成就图片的索引
            /// </summary>
            public int id;
            /// <summary>
            /// Argument order matches the lists built in AchievementInit: name, value, open, max,
            /// msg, exp, lv, id.
            /// </summary>
            public Achievement(string n,int v,bool o,int m,string ms,int e,int l,int i){
                name = n;
                value = v;
                open = o;
                max = m;
                msg = ms;
                exp = e;
                lv = l;
                id = i;
            }
            /// <summary>
            /// Init mode opens any achievement at or below LV whose value has reached max, without
            /// exp. Otherwise only a still-closed achievement at exactly LV can open, and opening
            /// adds its exp and refreshes the user panel; closed achievements of lower levels stay
            /// closed.
            /// </summary>
            public void openAM(bool isInit) {
                if (isInit) {
                    if (value>=max&&lv <= LV) open = true;
                } else {
                    if (open || lv != LV) return;
                    if (value >= max) {
                        open = true;
                        AddExp(this.exp);
                        TempVar.MainForm.userPanel.function.update(true);
                    }
                }
            }
            /// <summary>
            /// Writes name, value, max, msg and id, then the byte count of those fields with 0
            /// rather than -1 as the last argument. open, exp and lv are not written.
            /// </summary>
            public byte[] writeData() {
                List<byte> bytes = new List<byte>();
                WriteData.writeString(bytes, name, -1);
                WriteData.writeInt(bytes, value, -1);
                WriteData.writeInt(bytes, max, -1);
                WriteData.writeString(bytes, msg, -1);
                WriteData.writeInt(bytes, id, -1);
                WriteData.writeInt(bytes, bytes.Count, 0);
                return bytes.ToArray();
            }
        }
        /// <summary>
        /// Layout: EXP cast to int, the number of current-level achievements, then each of their
        /// writeData records.
        /// </summary>
        private static byte[] WriteThisLVData() {
            List<Achievement> la = GetDoingAchievement();
            List<byte> bytes = new List<byte>();
            WriteData.writeInt(bytes, (int)EXP, -1);
            WriteData.writeInt(bytes, la.Count, -1);
            for (int i = 0; i < la.Count; i++) {
                bytes.AddRange(la[i].writeData( ));
            }
            return bytes.ToArray();
        }
        /// <summary>
        /// Returns achievements whose lv equals LV; empty before achievements exist.
        /// </summary>
        public static List<Achievement> GetDoingAchievement() {
            List<Achievement> la = new List<Achievement>();
            if (achievements == null) return la;
            for (int i = 0; i < achievements.Count; i++) {
                if (achievements[i].lv == LV) {
                    la.Add(achievements[i]);
                }
            }
            return la;
        }
        /// <summary>
        /// Refreshes the user panel only while TempVar.Opening is true.
        /// </summary>
        public static void PostMsg() {
            if (TempVar.Opening)
                TempVar.MainForm.userPanel.function.update(true);
        }
    }
}
