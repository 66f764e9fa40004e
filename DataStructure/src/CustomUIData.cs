using System;
using System.Collections;
using System.Collections.Generic;

namespace DataStructure
{
    /// <summary>
    /// 自定义UI: one custom page of SystemData.CUIList, its controls and the events run when it
    /// loads and after it closes. The favour, attribute and shop settings of the special pages
    /// have no binary writer of their own and are kept as serialized objects.
    /// </summary>
    [Serializable]
    public class CustomUIData
    {
        /// <summary>
        /// Stored as its int value. Names of the same kind of page share a value.
        /// </summary>
        public enum customUIType
        {
            高级UI = 0,
            自制UI = 高级UI,
            CustomUI = 自制UI,
            CUI类型_初始化 = 自制UI,
            自制UI_萌萌 = 2,
            好感 = 3,
            Favour = 好感,
            personFavour = 好感,
            Statu = 好感,
            联动列表 = 好感,
            属性 = 4,
            Attributes = 属性,
            ChaAttribute = 属性,
            PlayerStatu = 属性,
            安全域UI = 属性,
            Mall = 5,
            ChaMenu = 6,
            ItemMenu = 7,
            bossLineUI = 8,
            flowerLineUI = 9,
            CUI类型_横向 = 10
        }

        public customUIType Type { get; set; }
        public string Name { get; set; }
        public List<CustomUIItem> ControlList { get; set; }
        public List<EventCommand> LoadEvent { get; set; }
        public List<EventCommand> AfterEvent { get; set; }
        public bool IsKeyExit { get; set; }
        public bool IsMouseExit { get; set; }
        public PersonFavour PsnFavour { get; set; }
        public ChaAttributes ChaAttributes { get; set; }
        public CustomUIGood Cuigs { get; set; }
        /// <summary>
        /// Values of the page's variables and strings while it is previewed; not in writeData.
        /// </summary>
        public Hashtable VarHash, StrHash;

        public CustomUIData(customUIType type)
        {
            Type = type;
            Name = "";
            ControlList = new List<CustomUIItem>();
            LoadEvent = new List<EventCommand>();
            AfterEvent = new List<EventCommand>();
            IsKeyExit = true;
            IsMouseExit = true;
        }

        public CustomUIData(ReadData read)
        {
            Type = (customUIType)read.ReadInt();
            Name = read.ReadString();
            IsKeyExit = read.ReadBool();
            IsMouseExit = read.ReadBool();
            ControlList = new List<CustomUIItem>();
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
                ControlList.Add(new CustomUIItem(read.ReadObj(read.ReadInt())));
            LoadEvent = readEvents(read);
            AfterEvent = readEvents(read);
            PsnFavour = (PersonFavour)WriteData.BytesToObject(read.ReadByte(read.ReadInt()));
            ChaAttributes = (ChaAttributes)WriteData.BytesToObject(read.ReadByte(read.ReadInt()));
            Cuigs = (CustomUIGood)WriteData.BytesToObject(read.ReadByte(read.ReadInt()));
        }

        private static List<EventCommand> readEvents(ReadData read)
        {
            List<EventCommand> list = new List<EventCommand>();
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
                list.Add(new EventCommand(read.ReadObj(read.ReadInt())));
            return list;
        }

        private static void writeEvents(List<byte> list, List<EventCommand> events)
        {
            WriteData.writeInt(list, events.Count);
            foreach (EventCommand e in events)
                list.AddRange(e.writeData());
        }

        private static void writeObject(List<byte> list, object obj)
        {
            byte[] data = WriteData.ObjectToBytes(obj);
            WriteData.writeInt(list, data.Length);
            list.AddRange(data);
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            WriteData.writeInt(list, (int)Type);
            WriteData.writeString(list, Name);
            WriteData.writeBool(list, IsKeyExit);
            WriteData.writeBool(list, IsMouseExit);
            WriteData.writeInt(list, ControlList.Count);
            foreach (CustomUIItem item in ControlList)
                list.AddRange(item.writeData());
            writeEvents(list, LoadEvent);
            writeEvents(list, AfterEvent);
            writeObject(list, PsnFavour);
            writeObject(list, ChaAttributes);
            writeObject(list, Cuigs);
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// 人物属性 page: a grid of attributes (name, value, bar) beside the character's portrait, with
    /// an optional money line.
    /// </summary>
    [Serializable]
    public class ChaAttributes
    {
        public CustomUIImageStyle BgImage { get; set; } = new CustomUIImageStyle();
        public CustomUIImageStyle HalfImage { get; set; } = new CustomUIImageStyle();
        public CustomUIImageStyle HalfMakedImage { get; set; } = new CustomUIImageStyle();
        public CustomUIImageStyle NameImage { get; set; } = new CustomUIImageStyle();
        public CustomUIImageStyle AttributesImage { get; set; } = new CustomUIImageStyle();
        public CustomUIImageStyle VarBarBgImage { get; set; } = new CustomUIImageStyle();
        public CustomUIImageStyle CloseButtonImage { get; set; } = new CustomUIImageStyle();
        public string VarBarDragImage { get; set; } = "";
        public string AttName { get; set; } = "";
        public int AttNameX { get; set; }
        public int AttNameY { get; set; }
        public int AttStartX { get; set; }
        public int AttStartY { get; set; }
        public int AttributeCount { get; set; }
        /// <summary>
        /// Index of the variable that holds the maximum of every attribute.
        /// </summary>
        public int AttributeMax { get; set; }
        public int ColumnCount { get; set; } = 1;
        public int RowSpacing { get; set; }
        public int ColumnSpacing { get; set; }
        public int SingleWidth { get; set; }
        public int SingleHeigth { get; set; }
        public bool IsShowMax { get; set; }
        public bool IsShowVarBar { get; set; }
        public bool IsUseMoney { get; set; }
        public string MoneyName { get; set; } = "";
        /// <summary>
        /// Index of the money variable when IsUseMoney is set.
        /// </summary>
        public int MoneyValue { get; set; }
        public int MoneyNameX { get; set; }
        public int MoneyNameY { get; set; }
        public int MoneyValueX { get; set; }
        public int MoneyValueY { get; set; }
        /// <summary>
        /// A, R, G, B.
        /// </summary>
        public byte[] NameColor { get; set; } = new byte[4] { 255, 255, 255, 255 };
        public byte[] ValueColor { get; set; } = new byte[4] { 255, 255, 255, 255 };
        public List<ChaAttributesItem> ChaAttributesList { get; set; } = new List<ChaAttributesItem>();
    }

    [Serializable]
    public class ChaAttributesItem
    {
        public string Name { get; set; } = "";
        /// <summary>
        /// Index of the attribute's variable.
        /// </summary>
        public int Attribute { get; set; }
        public int AttNameX { get; set; }
        public int AttNameY { get; set; }
        public int AttValueX { get; set; }
        public int AttValueY { get; set; }
        public int VarBarX { get; set; }
        public int VarBarY { get; set; }
    }

    /// <summary>
    /// One person of the 好感 page.
    /// </summary>
    [Serializable]
    public class PersonFavourItem
    {
        public int ID { get; set; }
        public string Name { get; set; } = "";
        /// <summary>
        /// "index:name" of the variables holding the current and the maximum favour.
        /// </summary>
        public string CurrentFavoutValue { get; set; } = "";
        public string MaxFavoutValue { get; set; } = "";
        public CustomUIImageStyle FaceImage { get; set; } = new CustomUIImageStyle();
        public CustomUIImageStyle ExtractImage { get; set; } = new CustomUIImageStyle();
        public int ExtractX { get; set; }
        public int ExtractY { get; set; }
        /// <summary>
        /// A, R, G, B.
        /// </summary>
        public byte[] NameColor { get; set; } = new byte[4] { 255, 255, 255, 255 };
    }
}
