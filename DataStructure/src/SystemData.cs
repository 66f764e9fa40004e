/*
 * Holds the global settings of a game project: fonts and colours, the sound effects, the title and
 * other menus, a master list of buttons, the custom UI slots and the floating buttons. The
 * parameterless constructor builds defaults. It fills the master button list first, and then each
 * menu object gets its buttons from the get...Button methods, which copy fixed slots of that list.
 * The ReadData constructor rebuilds the same fields in the exact order that writeData emits them.
 * Floating buttons travel in a second stream through readNewVersionData and writeNewVersionData.
 */
namespace DataStructure
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Marked Serializable, so .NET serializers that honour the attribute include every field here,
    /// private ones too, separately from the hand-written byte format below.
    /// </summary>
    [Serializable]
    public class SystemData
    {
        private bool auto;
        private MusicItem cancelSE;
        private CGAppreciate cG;
        /// <summary>
        /// Starts true in the parameterless constructor; otherwise it comes from the stream.
        /// </summary>
        private bool isShowSystemMenu;
        private bool isTitle;
        public MusicItem WarningSE { get; set; }
        /// <summary>
        /// The default value is built from getCGButtons; when loading, it is read from the stream
        /// instead of from the button list.
        /// </summary>
        public CGAppreciate CG
        {
            get
            {
                return this.cG;
            }
            set
            {
                this.cG = value;
            }
        }
        public BGMAppreciate BGM
        {
            get
            {
                return this.bGM;
            }
            set
            {
                this.bGM = value;
            }
        }
        private BGMAppreciate bGM;
        public FileData Sldata
        {
            get
            {
                return this.sldata;
            }
            set
            {
                this.sldata = value;
            }
        }
        private FileData sldata;
        public TalkData Talk
        {
            get
            {
                return this.talk;
            }
            set
            {
                this.talk = value;
            }
        }
        private TalkData talk;
        public Title Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }
        private Title title;
        public GameMenuData GameMenu
        {
            get
            {
                return this.gameMenu;
            }
            set
            {
                this.gameMenu = value;
            }
        }
        private GameMenuData gameMenu;
        /// <summary>
        /// Master button list whose positions carry meaning: the getters index fixed slots in it,
        /// up to slot 31. Assigning a list with fewer than 32 entries makes those getters throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public List<AvgButton> Buttons
        {
            get
            {
                return this.buttons;
            }
            set
            {
                this.buttons = value;
            }
        }
        private List<AvgButton> buttons;
        public BackPlay BackPlay
        {
            get
            {
                return this.backPlay;
            }
            set
            {
                this.backPlay = value;
            }
        }
        private BackPlay backPlay;
        public bool IsShowSystemMenu
        {
            get
            {
                return this.isShowSystemMenu;
            }
            set
            {
                this.isShowSystemMenu = value;
            }
        }
        public SystemMenu SystemMenu
        {
            get
            {
                return this.systemMenu;
            }
            set
            {
                this.systemMenu = value;
            }
        }
        /// <summary>
        /// The default constructor sets this to "游明朝" at size 32.
        /// </summary>
        public string FontName { get; set; }
        public int FontSize { get; set; }
        public bool IsTitle
        {
            get
            {
                return this.isTitle;
            }
            set
            {
                this.isTitle = value;
            }
        }
        public MusicItem EnterSE { get; set; }
        public MusicItem MoveSE { get; set; }
        public MusicItem CancelSE
        {
            get
            {
                return this.cancelSE;
            }
            set
            {
                this.cancelSE = value;
            }
        }
        public FileName Ico { get; set; }
        public bool Show_ad { get; set; }
        public string AuthorWords { get; set; }
        public int AuthorWordTime { get; set; }
        public bool Auto
        {
            get
            {
                return this.auto;
            }
            set
            {
                this.auto = value;
            }
        }
        public int StartMapId { get; set; }
        /// <summary>
        /// Colours are stored as hex strings, "#FFFFFF" by default, for both the message and UI
        /// text.
        /// </summary>
        public string FontColor_MSG { get; set; }
        public string FontColor_UI { get; set; }
        /// <summary>
        /// Read from the stream only when dataversion is at least 101; older data leaves it at the
        /// int default of 0.
        /// </summary>
        public int FontStyle { get; set; }
        public bool Init_savedata { get; set; }
        private SystemMenu systemMenu;
        /// <summary>
        /// The parameterless constructor fills this with exactly five entries; loaded data may hold
        /// any count.
        /// </summary>
        private List<CustomUIData> cUIList;
        public List<CustomUIData> CUIList
        {
            get
            {
                return this.cUIList;
            }
            set
            {
                this.cUIList = value;
            }
        }
        /// <summary>
        /// Defaults to 10001 in both the parameterless constructor and the load fallback.
        /// </summary>
        public int MenuIndex
        {
            get
            {
                return this.menuIndex;
            }
            set
            {
                this.menuIndex = value;
            }
        }
        private int menuIndex;
        /// <summary>
        /// Not part of writeData. After the ReadData constructor it stays null until
        /// readNewVersionData is called, and writeNewVersionData allows for that null.
        /// </summary>
        private List<FloatButtonData> fBtnList;
        public List<FloatButtonData> FBtnList
        {
            get
            {
                return this.fBtnList;
            }
            set
            {
                this.fBtnList = value;
            }
        }
        /// <summary>
        /// Builds a complete default configuration, so writeData can be called straight after
        /// without hitting a null member.
        /// </summary>
        public SystemData()
        {
            // Must exist before setButtonInitData adds to it.
            this.buttons = new List<AvgButton>();
            // Must run before every getter call below, because they read fixed indices of the list
            // this fills (43 entries).
            this.setButtonInitData();
            this.cG = new CGAppreciate(this.getCGButtons());
            this.bGM = new BGMAppreciate(this.getBGMButtons());
            this.sldata = new FileData(this.getFileButtons());
            this.talk = new TalkData(this.getMessageButton());
            this.title = new Title(this.getTitleButton());
            this.gameMenu = new GameMenuData(this.getGameMenuButton());
            // Copies slot 15 ("BACK" at 764,18) at its own position. The file, CG, BGM and
            // system-menu getters copy the same slot but shift it.
            this.backPlay = new BackPlay(new AvgButton(new FileName[]
            {
                this.buttons[15].NoneImage,
                this.buttons[15].MoveImage
            }, this.buttons[15].Name, this.buttons[15].X, this.buttons[15].Y));
            this.isShowSystemMenu = true;
            this.systemMenu = new SystemMenu(this.getSystemMenuButton());
            this.FontName = "游明朝";
            this.FontSize = 32;
            this.FontColor_MSG = "#FFFFFF";
            this.FontColor_UI = "#FFFFFF";
            this.FontStyle = 0;
            this.isTitle = false;
            // All four sound effects use DEF_TYPE names and the same second argument of 80.
            this.EnterSE = new MusicItem(new FileName(FileName.DEF_TYPE, "se403"), 80);
            this.MoveSE = new MusicItem(new FileName(FileName.DEF_TYPE, "se304"), 80);
            this.CancelSE = new MusicItem(new FileName(FileName.DEF_TYPE, "se401"), 80);
            this.WarningSE = new MusicItem(new FileName(FileName.DEF_TYPE, "se016"), 80);
            this.Ico = new FileName(FileName.DEF_TYPE, "");
            this.Show_ad = false;
            this.AuthorWords = "";
            this.AuthorWordTime = 0;
            this.Auto = false;
            this.StartMapId = 1;
            this.Init_savedata = false;
            this.cUIList = new List<CustomUIData>();
            // The first slot is named "高级UI" followed by 0.ToString(), giving "高级UI0".
            CustomUIData item = new CustomUIData(CustomUIData.customUIType.高级UI);
            item.Name = "高级UI" + 0.ToString();
            this.cUIList.Add(item);
            // i runs from 1 to 4, adding four unnamed slots, five entries in all.
            for (int i = 1; i <= 4; i++)
            {
                CustomUIData item2 = new CustomUIData(CustomUIData.customUIType.高级UI);
                item2.Name = "";
                this.cUIList.Add(item2);
            }
            this.menuIndex = 10001;
            // Starts empty but non-null, so writeNewVersionData writes a count of 0 rather than
            // nothing.
            this.fBtnList = new List<FloatButtonData>();
        }
        /// <summary>
        /// Reads fields in the order writeData writes them. A stream produced by this class's
        /// writeData always contains FontStyle, so it stays aligned only when dataversion is 101 or
        /// higher; with the default of 100 every later field shifts by one int.
        /// </summary>
        public SystemData(ReadData read, int dataversion = 100)
        {
            this.FontName = read.ReadString();
            this.FontSize = read.ReadInt();
            this.FontColor_MSG = read.ReadString();
            this.FontColor_UI = read.ReadString();
            if (dataversion >= 101)
            {
                this.FontStyle = read.ReadInt();
            }
            this.IsTitle = read.ReadBool();
            this.StartMapId = read.ReadInt();
            // Reads and drops one bool, the slot where writeData always writes true.
            read.ReadBool();
            // Nested objects are read as an int that is passed to ReadObj, and the result goes to
            // the owning type's constructor; each nested read below follows this shape.
            this.Ico = new FileName(read.ReadObj(read.ReadInt()));
            this.Show_ad = read.ReadBool();
            this.AuthorWords = read.ReadString();
            this.AuthorWordTime = read.ReadInt();
            this.Auto = read.ReadBool();
            this.IsShowSystemMenu = read.ReadBool();
            this.EnterSE = new MusicItem(read.ReadObj(read.ReadInt()));
            this.MoveSE = new MusicItem(read.ReadObj(read.ReadInt()));
            this.CancelSE = new MusicItem(read.ReadObj(read.ReadInt()));
            this.WarningSE = new MusicItem(read.ReadObj(read.ReadInt()));
            // Menu objects are restored from the stream rather than rebuilt from buttons, so after
            // a load they need not match the master list.
            this.Title = new Title(read.ReadObj(read.ReadInt()));
            this.GameMenu = new GameMenuData(read.ReadObj(read.ReadInt()));
            this.CG = new CGAppreciate(read.ReadObj(read.ReadInt()));
            this.BGM = new BGMAppreciate(read.ReadObj(read.ReadInt()));
            this.Sldata = new FileData(read.ReadObj(read.ReadInt()));
            this.Talk = new TalkData(read.ReadObj(read.ReadInt()));
            this.BackPlay = new BackPlay(read.ReadObj(read.ReadInt()));
            this.SystemMenu = new SystemMenu(read.ReadObj(read.ReadInt()));
            this.buttons = new List<AvgButton>();
            // The count is taken from the stream, so the master list may end up shorter than the
            // 32 slots the getters expect.
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
            {
                this.buttons.Add(new AvgButton(read.ReadObj(read.ReadInt())));
            }
            // Read before the custom UI block, matching its place in writeData.
            this.Init_savedata = read.ReadBool();
            this.cUIList = new List<CustomUIData>();
            // The custom UI block and menuIndex are read in a try, so a stream that ends after
            // Init_savedata still loads and falls back to defaults.
            try
            {
                count = read.ReadInt();
                for (int i = 0; i < count; i++)
                {
                    this.cUIList.Add(new CustomUIData(read.ReadObj(read.ReadInt())));
                }
                this.menuIndex = read.ReadInt();
            }
            catch
            {
                // Any entries read before the failure stay in cUIList, and the five fallback
                // entries are added after them; a stream that ends right at the count gives
                // exactly five.
                CustomUIData item = new CustomUIData(CustomUIData.customUIType.高级UI);
                // The fallback names its first slot "Playerステータス", not "高级UI0" as the
                // parameterless constructor does.
                item.Name = "Playerステータス";
                this.cUIList.Add(item);
                for (int i = 1; i <= 4; i++)
                {
                    CustomUIData item2 = new CustomUIData(CustomUIData.customUIType.高级UI);
                    item2.Name = "";
                    this.cUIList.Add(item2);
                }
                // Also set when the list loaded but reading menuIndex failed.
                this.menuIndex = 10001;
            }
        }
        /// <summary>
        /// Reads the floating buttons from their own stream, a count followed by that many
        /// FloatButtonData entries. It replaces fBtnList and returns that same list instance.
        /// </summary>
        public List<FloatButtonData> readNewVersionData(ReadData read)
        {
            this.fBtnList = new List<FloatButtonData>();
            try
            {
                // If the stream is empty, as writeNewVersionData yields for a null list, this read
                // throws and the catch returns the new empty list.
                int count = read.ReadInt();
                for (int i = 0; i < count; i++)
                {
                    this.fBtnList.Add(new FloatButtonData(read));
                }
                return this.fBtnList;
            }
            catch
            {
                // Returns whatever was read before the failure, so a cut-off stream gives a
                // partial list and no exception.
                return this.fBtnList;
            }
        }
        /// <summary>
        /// Serialises every field except fBtnList into one byte array in the fixed order the
        /// ReadData constructor expects. Any null nested member (Ico, a sound effect, a menu
        /// object, buttons or cUIList) makes this throw.
        /// </summary>
        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            WriteData.writeString(list, this.FontName, -1);
            WriteData.writeInt(list, this.FontSize, -1);
            WriteData.writeString(list, this.FontColor_MSG, -1);
            WriteData.writeString(list, this.FontColor_UI, -1);
            // Always written, which is why readers must pass a dataversion of 101 or higher.
            WriteData.writeInt(list, this.FontStyle, -1);
            WriteData.writeBool(list, this.IsTitle, -1);
            WriteData.writeInt(list, this.StartMapId, -1);
            // A constant placeholder paired with the discarded bool at the matching point in the
            // ReadData constructor.
            WriteData.writeBool(list, true, -1);
            // Nested objects add their own byte sequences; the reader takes each back with ReadInt
            // followed by ReadObj.
            list.AddRange(this.Ico.writeData());
            WriteData.writeBool(list, this.Show_ad, -1);
            WriteData.writeString(list, this.AuthorWords, -1);
            WriteData.writeInt(list, this.AuthorWordTime, -1);
            WriteData.writeBool(list, this.Auto, -1);
            WriteData.writeBool(list, this.IsShowSystemMenu, -1);
            list.AddRange(this.EnterSE.writeData());
            list.AddRange(this.MoveSE.writeData());
            list.AddRange(this.CancelSE.writeData());
            list.AddRange(this.WarningSE.writeData());
            list.AddRange(this.title.writeData());
            list.AddRange(this.gameMenu.writeData());
            list.AddRange(this.cG.writeData());
            list.AddRange(this.bGM.writeData());
            list.AddRange(this.sldata.writeData());
            list.AddRange(this.talk.writeData());
            list.AddRange(this.backPlay.writeData());
            list.AddRange(this.systemMenu.writeData());
            // The count comes first, so the reader knows how many AvgButton records follow.
            WriteData.writeInt(list, this.buttons.Count, -1);
            for (int i = 0; i < this.buttons.Count; i++)
            {
                list.AddRange(this.buttons[i].writeData());
            }
            WriteData.writeBool(list, this.Init_savedata, -1);
            // The count and menuIndex that follow are the part the reader guards with try/catch.
            WriteData.writeInt(list, this.cUIList.Count, -1);
            for (int i = 0; i < this.cUIList.Count; i++)
            {
                list.AddRange(this.cUIList[i].writeData());
            }
            WriteData.writeInt(list, this.menuIndex, -1);
            // Written last with position 0 instead of the -1 used everywhere else. The total byte
            // count of the fields is taken after they have all been added, and it belongs in front
            // of them, matching the int-then-ReadObj shape in which this file reads nested
            // objects.
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
        /// <summary>
        /// Serialises the floating buttons separately from writeData, as a count followed by each
        /// entry.
        /// </summary>
        public byte[] writeNewVersionData()
        {
            List<byte> list = new List<byte>();
            // A null list yields an empty array with no count at all; feeding that to
            // readNewVersionData ends in its catch with an empty list.
            if (this.fBtnList == null)
            {
                return WriteData.listToByte(list);
            }
            // An empty list still writes its count of 0, which reads back cleanly as an empty
            // list.
            WriteData.writeInt(list, this.fBtnList.Count, -1);
            if (this.fBtnList.Count != 0)
            {
                for (int i = 0; i < this.fBtnList.Count; i++)
                {
                    list.AddRange(this.fBtnList[i].writeData());
                }
            }
            return WriteData.listToByte(list);
        }
        /// <summary>
        /// Returns six new buttons copied from master slots 2 to 7 (TITLE, SAVE, LOAD, QSAVE,
        /// QLOAD, AUTO). Each one is rebuilt from the slot's two images, name and position, so the
        /// result does not hold the list's AvgButton objects.
        /// </summary>
        public AvgButton[] getTitleButton()
        {
            AvgButton[] array = new AvgButton[6];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new AvgButton(new FileName[]
                {
                    this.buttons[i + 2].NoneImage,
                    this.buttons[i + 2].MoveImage
                }, this.buttons[i + 2].Name, this.buttons[i + 2].X, this.buttons[i + 2].Y);
            }
            return array;
        }
        /// <summary>
        /// Copies master slots 26 to 31 (PREV, SAVE, EXIT, BACK, QLOAD, PageOnly) unchanged; this
        /// is the highest index any getter reads.
        /// </summary>
        public AvgButton[] getGameMenuButton()
        {
            AvgButton[] array = new AvgButton[6];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new AvgButton(new FileName[]
                {
                    this.buttons[i + 26].NoneImage,
                    this.buttons[i + 26].MoveImage
                }, this.buttons[i + 26].Name, this.buttons[i + 26].X, this.buttons[i + 26].Y);
            }
            return array;
        }
        /// <summary>
        /// Copies the five message-window slots 9 to 13 (LOG, HIDE, SKIP, EXIT, MENU); with the
        /// defaults they sit in a row at y 131, 40 apart in x.
        /// </summary>
        public AvgButton[] getMessageButton()
        {
            AvgButton[] array = new AvgButton[5];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new AvgButton(new FileName[]
                {
                    this.buttons[i + 9].NoneImage,
                    this.buttons[i + 9].MoveImage
                }, this.buttons[i + 9].Name, this.buttons[i + 9].X, this.buttons[i + 9].Y);
            }
            return array;
        }
        /// <summary>
        /// Entry 0 is slot 15 shifted by (+15, +53); with the defaults (764,18) becomes (779,71).
        /// </summary>
        public AvgButton[] getSystemMenuButton()
        {
            AvgButton[] array = new AvgButton[6];
            array[0] = new AvgButton(new FileName[]
            {
                this.buttons[15].NoneImage,
                this.buttons[15].MoveImage
            }, this.buttons[15].Name, this.buttons[15].X + 15, this.buttons[15].Y + 53);
            // i from 1 to 5 maps to slots 17 to 21 (800480, VOLUME, SPEED, UI, RETURN), so slot 16
            // is skipped.
            for (int i = 1; i < array.Length; i++)
            {
                array[i] = new AvgButton(new FileName[]
                {
                    this.buttons[i + 16].NoneImage,
                    this.buttons[i + 16].MoveImage
                }, this.buttons[i + 16].Name, this.buttons[i + 16].X, this.buttons[i + 16].Y);
            }
            return array;
        }
        /// <summary>
        /// Pairs slot 22 with a copy of slot 15 shifted by (+10, +54); by default that copy lands
        /// at (774,72).
        /// </summary>
        public AvgButton[] getFileButtons()
        {
            AvgButton[] array = new AvgButton[2];
            array[0] = new AvgButton(new FileName[]
            {
                this.buttons[22].NoneImage,
                this.buttons[22].MoveImage
            }, this.buttons[22].Name, this.buttons[22].X, this.buttons[22].Y);
            array[1] = new AvgButton(new FileName[]
            {
                this.buttons[15].NoneImage,
                this.buttons[15].MoveImage
            }, this.buttons[15].Name, this.buttons[15].X + 10, this.buttons[15].Y + 54);
            return array;
        }
        /// <summary>
        /// Pairs slot 23 with slot 15 shifted by (+8, +54), which gives (772,72) with the defaults.
        /// </summary>
        public AvgButton[] getCGButtons()
        {
            AvgButton[] array = new AvgButton[2];
            array[0] = new AvgButton(new FileName[]
            {
                this.buttons[23].NoneImage,
                this.buttons[23].MoveImage
            }, this.buttons[23].Name, this.buttons[23].X, this.buttons[23].Y);
            array[1] = new AvgButton(new FileName[]
            {
                this.buttons[15].NoneImage,
                this.buttons[15].MoveImage
            }, this.buttons[15].Name, this.buttons[15].X + 8, this.buttons[15].Y + 54);
            return array;
        }
        /// <summary>
        /// Uses the same layout as getCGButtons but with slot 24, and the copy of slot 15 is
        /// shifted by the same (+8, +54).
        /// </summary>
        public AvgButton[] getBGMButtons()
        {
            AvgButton[] array = new AvgButton[2];
            array[0] = new AvgButton(new FileName[]
            {
                this.buttons[24].NoneImage,
                this.buttons[24].MoveImage
            }, this.buttons[24].Name, this.buttons[24].X, this.buttons[24].Y);
            array[1] = new AvgButton(new FileName[]
            {
                this.buttons[15].NoneImage,
                this.buttons[15].MoveImage
            }, this.buttons[15].Name, this.buttons[15].X + 8, this.buttons[15].Y + 54);
            return array;
        }
        /// <summary>
        /// Appends the 43 default buttons in a fixed order. The index of each entry is its identity
        /// for the getters, so inserting or reordering entries here moves every menu built from
        /// them.
        /// </summary>
        private void setButtonInitData()
        {
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "btnNull"),
                new FileName(FileName.DEF_TYPE, "btnNull")
            }, "START", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "btnNull"),
                new FileName(FileName.DEF_TYPE, "btnNull")
            }, "LOAD", 0, 0));
            // Slot 2 opens the six-slot block that getTitleButton copies, stacked 60 apart in y
            // from 200 to 500.
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b130"),
                new FileName(FileName.DEF_TYPE, "b131")
            }, "TITLE", 500, 200));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b140"),
                new FileName(FileName.DEF_TYPE, "b141")
            }, "SAVE", 500, 260));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b150"),
                new FileName(FileName.DEF_TYPE, "b151")
            }, "LOAD", 500, 320));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b160"),
                new FileName(FileName.DEF_TYPE, "b161")
            }, "QSAVE", 500, 380));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b170"),
                new FileName(FileName.DEF_TYPE, "b171")
            }, "QLOAD", 500, 440));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b180"),
                new FileName(FileName.DEF_TYPE, "b181")
            }, "AUTO", 500, 500));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "btnNull"),
                new FileName(FileName.DEF_TYPE, "btnNull")
            }, "LOG", 0, 0));
            // Slot 9; slot 8 above it is a placeholder that no getter reads.
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b60"),
                new FileName(FileName.DEF_TYPE, "b61")
            }, "LOG", 550, 131));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b62"),
                new FileName(FileName.DEF_TYPE, "b63")
            }, "HIDE", 590, 131));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b64"),
                new FileName(FileName.DEF_TYPE, "b65")
            }, "SKIP", 630, 131));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b66"),
                new FileName(FileName.DEF_TYPE, "b67")
            }, "EXIT", 670, 131));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b68"),
                new FileName(FileName.DEF_TYPE, "b69")
            }, "MENU", 710, 131));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "btnNull"),
                new FileName(FileName.DEF_TYPE, "btnNull")
            }, "SYSTEM", 0, 0));
            // Slot 15 is the base that BackPlay and the offsets in four getters are computed from.
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b107"),
                new FileName(FileName.DEF_TYPE, "b108")
            }, "BACK", 764, 18));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b90"),
                new FileName(FileName.DEF_TYPE, "b91")
            }, "RETURN", 0, 0));
            // Slot 17, the first entry getSystemMenuButton copies from its loop.
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b100"),
                new FileName(FileName.DEF_TYPE, "b101")
            }, "800480", 180, 470));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b102"),
                new FileName(FileName.DEF_TYPE, "b103")
            }, "VOLUME", 180, 275));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b104"),
                new FileName(FileName.DEF_TYPE, "b105")
            }, "SPEED", 290, 275));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b106"),
                new FileName(FileName.DEF_TYPE, "b107")
            }, "UI", 180, 175));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b108"),
                new FileName(FileName.DEF_TYPE, "b109")
            }, "RETURN", 290, 175));
            // Slot 22, the file-screen button that getFileButtons takes as entry 0; slots 23 and
            // 24 follow for CG and BGM.
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "btnNull"),
                new FileName(FileName.DEF_TYPE, "btnNull")
            }, "FILE", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b160"),
                new FileName(FileName.DEF_TYPE, "b161")
            }, "LOAD", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b170"),
                new FileName(FileName.DEF_TYPE, "b171")
            }, "QSAVE", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "FilePageOnly", 0, 0));
            // Slot 26 starts the six-slot block for getGameMenuButton, spaced 40 apart in y from
            // 222 to 422.
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b131"),
                new FileName(FileName.DEF_TYPE, "b130")
            }, "PREV", 700, 222));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b133"),
                new FileName(FileName.DEF_TYPE, "b132")
            }, "SAVE", 700, 262));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b135"),
                new FileName(FileName.DEF_TYPE, "b134")
            }, "EXIT", 700, 302));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b137"),
                new FileName(FileName.DEF_TYPE, "b136")
            }, "BACK", 700, 342));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "b139"),
                new FileName(FileName.DEF_TYPE, "b138")
            }, "QLOAD", 700, 382));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, "btnNull"),
                new FileName(FileName.DEF_TYPE, "btnNull")
            }, "PageOnly", 700, 422));
            // Slots 32 to 42 are eleven blank entries. No getter here indexes them, but they count
            // toward the master list and writeData serialises them.
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
            this.buttons.Add(new AvgButton(new FileName[]
            {
                new FileName(FileName.DEF_TYPE, ""),
                new FileName(FileName.DEF_TYPE, "")
            }, "", 0, 0));
        }
    }
}
