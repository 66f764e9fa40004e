/*
 * Holds the layout of the CG gallery, BGM gallery, backlog and system menu pages and turns it to
 * and from bytes. Each page type has a constructor that fills fixed defaults and takes button
 * positions from the AvgButtons passed in, and a constructor that reads from ReadData. Its
 * writeData writes the same fields in the same order and then puts the body length in front.
 * Nested objects are written as their own length-prefixed blocks and read back with
 * ReadObj(ReadInt()). The button-slot arrays are never written, so the reading constructors
 * rebuild them from the same constants.
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{
    /// <summary>
    /// CG鉴赏 page: a grid of CG thumbnails in the viewport, each with the button of slot
    /// BackButtonEx, plus a close button. Built from SystemData.getCGButtons (slot 23, slot 15).
    /// </summary>
    [Serializable]
    public class CGAppreciate
    {
        public FileName BackPic { get; set; }
        public FileName Nopic { get; set; }
        public Viewport Viewport { get; set; }
        public List<CGData> CGs { get; set; }
        public int Column { get; set; }
        public int SpanRow { get; set; }
        public int SpanCol { get; set; }
        public int Cg_x { get; set; }
        public int Cg_y { get; set; }
        public int Zoom { get; set; }
        /// <summary>
        /// Whether the CG's message is shown, at X, Y.
        /// </summary>
        public bool IsMessage { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public AvgButtonIndex BackButtonEx { get; set; }
        public AvgButtonIndex CloseButtonEx { get; set; }
        public int[] BtnIndex { get; set; }

        /// <summary>
        /// btns must hold at least two buttons: btns[0] places the slot-23 button and btns[1] the
        /// slot-15 close button; fewer throws IndexOutOfRangeException.
        /// </summary>
        public CGAppreciate(AvgButton[] btns)
        {
            BackPic = new FileName(FileName.DEF_TYPE, "FromSystem/Menu/menu_back40.jpg");
            Nopic = new FileName(FileName.DEF_TYPE, "");
            // The default area runs from x 20 to 762 (20 + 742) and y 100 to 467 (100 + 367); the
            // BGM and backlog pages use the same rectangle.
            Viewport = new Viewport(20, 100, 742, 367);
            CGs = new List<CGData>();
            // Starts with ten empty entries so the page has slots to fill, where the reading
            // constructor instead uses the stored count.
            for (int i = 0; i < 10; i++)
                CGs.Add(new CGData("", new FileName(FileName.DEF_TYPE, ""), ""));
            Column = 5;
            SpanRow = 185;
            SpanCol = 150;
            Cg_x = 5;
            Cg_y = 5;
            Zoom = 19;
            IsMessage = false;
            X = 20;
            Y = 480;
            // Kept in step with the slots given to BackButtonEx and CloseButtonEx just below;
            // writeData leaves it out.
            BtnIndex = new int[] { 23, 15 };
            BackButtonEx = new AvgButtonIndex(23, btns[0].X, btns[0].Y);
            CloseButtonEx = new AvgButtonIndex(15, btns[1].X, btns[1].Y);
        }

        /// <summary>
        /// Reads fields in exactly the order writeData writes them, so adding, removing or moving a
        /// field means changing both methods together or every later field is read from the wrong
        /// place.
        /// </summary>
        public CGAppreciate(ReadData read)
        {
            BackPic = new FileName(read.ReadObj(read.ReadInt()));
            Nopic = new FileName(read.ReadObj(read.ReadInt()));
            Viewport = new Viewport(read.ReadObj(read.ReadInt()));
            CGs = new List<CGData>();
            // The entry count comes before the entries; a count of zero leaves the list empty.
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
                CGs.Add(new CGData(read.ReadObj(read.ReadInt())));
            Column = read.ReadInt();
            SpanRow = read.ReadInt();
            SpanCol = read.ReadInt();
            Cg_x = read.ReadInt();
            Cg_y = read.ReadInt();
            Zoom = read.ReadInt();
            IsMessage = read.ReadBool();
            X = read.ReadInt();
            Y = read.ReadInt();
            BackButtonEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            CloseButtonEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            // Not in the stream, so it is rebuilt from the same constants the default constructor
            // uses.
            BtnIndex = new int[] { 23, 15 };
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            list.AddRange(BackPic.writeData());
            list.AddRange(Nopic.writeData());
            list.AddRange(Viewport.writeData());
            // The count goes first so the reader knows how many CGData blocks follow.
            WriteData.writeInt(list, CGs.Count);
            foreach (CGData cg in CGs)
                list.AddRange(cg.writeData());
            WriteData.writeInt(list, Column);
            WriteData.writeInt(list, SpanRow);
            WriteData.writeInt(list, SpanCol);
            WriteData.writeInt(list, Cg_x);
            WriteData.writeInt(list, Cg_y);
            WriteData.writeInt(list, Zoom);
            WriteData.writeBool(list, IsMessage);
            WriteData.writeInt(list, X);
            WriteData.writeInt(list, Y);
            list.AddRange(BackButtonEx.writeData());
            list.AddRange(CloseButtonEx.writeData());
            // Inserts the body length at position 0 after all fields are added, so the count
            // covers the fields but not the prefix itself; the reader uses it to take the whole
            // block at once.
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }

    /// <summary>
    /// One CG entry: name and message are written as inline strings around the image file, which is
    /// a nested block.
    /// </summary>
    [Serializable]
    public class CGData
    {
        public string Name { get; set; }
        public FileName CGpath { get; set; }
        public string Message { get; set; }

        public CGData(string name, FileName path, string message)
        {
            Name = name;
            CGpath = path;
            Message = message;
        }

        /// <summary>
        /// Same field order as writeData: string, file block, string.
        /// </summary>
        public CGData(ReadData read)
        {
            Name = read.ReadString();
            CGpath = new FileName(read.ReadObj(read.ReadInt()));
            Message = read.ReadString();
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            WriteData.writeString(list, Name);
            list.AddRange(CGpath.writeData());
            WriteData.writeString(list, Message);
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// BGM鉴赏 page: a list of tracks in the viewport, each with the button of slot ButtonEx, plus a
    /// close button. Built from SystemData.getBGMButtons (slot 24, slot 15).
    /// </summary>
    [Serializable]
    public class BGMAppreciate
    {
        public FileName BackPic { get; set; }
        public FileName NoPic { get; set; }
        public Viewport Viewport { get; set; }
        public List<BGMdata> BGMs { get; set; }
        public int Column { get; set; }
        public int SpanCol { get; set; }
        public AvgButtonIndex ButtonEx { get; set; }
        public AvgButtonIndex CloseButtonEx { get; set; }
        public int[] BtnIndex { get; set; }

        /// <summary>
        /// btns[0] places the slot-24 button and btns[1] the slot-15 close button. Unlike the CG
        /// page, this one starts with no tracks.
        /// </summary>
        public BGMAppreciate(AvgButton[] btns)
        {
            BackPic = new FileName(FileName.DEF_TYPE, "FromSystem/Menu/menu_back40.jpg");
            NoPic = new FileName(FileName.DEF_TYPE, "");
            Viewport = new Viewport(20, 100, 742, 367);
            BGMs = new List<BGMdata>();
            Column = 1;
            SpanCol = 40;
            BtnIndex = new int[] { 24, 15 };
            ButtonEx = new AvgButtonIndex(24, btns[0].X, btns[0].Y);
            CloseButtonEx = new AvgButtonIndex(15, btns[1].X, btns[1].Y);
        }

        public BGMAppreciate(ReadData read)
        {
            BackPic = new FileName(read.ReadObj(read.ReadInt()));
            NoPic = new FileName(read.ReadObj(read.ReadInt()));
            Viewport = new Viewport(read.ReadObj(read.ReadInt()));
            BGMs = new List<BGMdata>();
            int count = read.ReadInt();
            // Each track is its own length-prefixed block, read one at a time up to the stored
            // count.
            for (int i = 0; i < count; i++)
                BGMs.Add(new BGMdata(read.ReadObj(read.ReadInt())));
            Column = read.ReadInt();
            SpanCol = read.ReadInt();
            ButtonEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            CloseButtonEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            // Not stored; rebuilt to match the slots of ButtonEx and CloseButtonEx.
            BtnIndex = new int[] { 24, 15 };
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            list.AddRange(BackPic.writeData());
            list.AddRange(NoPic.writeData());
            list.AddRange(Viewport.writeData());
            WriteData.writeInt(list, BGMs.Count);
            foreach (BGMdata bgm in BGMs)
                list.AddRange(bgm.writeData());
            WriteData.writeInt(list, Column);
            WriteData.writeInt(list, SpanCol);
            list.AddRange(ButtonEx.writeData());
            list.AddRange(CloseButtonEx.writeData());
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }

    /// <summary>
    /// One track of the BGM page: the music and the picture shown for it.
    /// </summary>
    [Serializable]
    public class BGMdata
    {
        public FileName BgmPath { get; set; }
        public FileName BitmapPath { get; set; }

        public BGMdata(FileName bgm, FileName bitmap)
        {
            BgmPath = bgm;
            BitmapPath = bitmap;
        }

        public BGMdata(ReadData read)
        {
            BgmPath = new FileName(read.ReadObj(read.ReadInt()));
            BitmapPath = new FileName(read.ReadObj(read.ReadInt()));
        }

        /// <summary>
        /// Music file block first, then picture block, matching the reading constructor.
        /// </summary>
        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            list.AddRange(BgmPath.writeData());
            list.AddRange(BitmapPath.writeData());
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }

        public override string ToString()
        {
            return BgmPath.name;
        }
    }

    /// <summary>
    /// 回想 (backlog) page: background, text viewport and the close button of slot 15.
    /// </summary>
    [Serializable]
    public class BackPlay
    {
        public FileName BackPic { get; set; }
        public Viewport Viewport { get; set; }
        public int ButtonIndex { get; set; }
        public AvgButtonIndex CloseEx { get; set; }

        /// <summary>
        /// Needs only one button, used for the position of the slot-15 close button; ButtonIndex is
        /// set to the same slot.
        /// </summary>
        public BackPlay(AvgButton btn)
        {
            BackPic = new FileName(FileName.DEF_TYPE, "FromSystem/Menu/menu_back40.jpg");
            Viewport = new Viewport(20, 100, 742, 367);
            ButtonIndex = 15;
            CloseEx = new AvgButtonIndex(15, btn.X, btn.Y);
        }

        public BackPlay(ReadData read)
        {
            BackPic = new FileName(read.ReadObj(read.ReadInt()));
            Viewport = new Viewport(read.ReadObj(read.ReadInt()));
            CloseEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            // ButtonIndex is not written, so it is taken from the stored close button's slot
            // rather than from a constant.
            ButtonIndex = CloseEx.Index;
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            list.AddRange(BackPic.writeData());
            list.AddRange(Viewport.writeData());
            list.AddRange(CloseEx.writeData());
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }

    /// <summary>
    /// System menu page. Built from SystemData.getSystemMenuButton: close (slot 15), then slots 17
    /// to 21 (window, full screen, auto text off, auto text on, title).
    /// </summary>
    [Serializable]
    public class SystemMenu
    {
        public FileName BackPic { get; set; }
        public FileName BarNone { get; set; }
        public FileName BarMove { get; set; }
        public AvgButtonIndex CloseEx { get; set; }
        public AvgButtonIndex WinScreenEx { get; set; }
        public AvgButtonIndex FullScreenEx { get; set; }
        public AvgButtonIndex AutoText_offEx { get; set; }
        public AvgButtonIndex AutoText_onEx { get; set; }
        public AvgButtonIndex TitleEx { get; set; }
        public int[] ButtonsIndex { get; set; }

        /// <summary>
        /// ButtonsIndex must be set before getEx runs, since getEx sizes and fills its result from
        /// it. btns needs at least six entries, in the order close, window, full screen, auto text
        /// off, auto text on, title.
        /// </summary>
        public SystemMenu(AvgButton[] btns)
        {
            BackPic = new FileName(FileName.DEF_TYPE, "FromSystem/Menu/menu_back40.jpg");
            BarNone = new FileName(FileName.DEF_TYPE, "");
            BarMove = new FileName(FileName.DEF_TYPE, "");
            ButtonsIndex = new int[] { 15, 17, 18, 19, 20, 21 };
            AvgButtonIndex[] ex = getEx(btns);
            CloseEx = ex[0];
            WinScreenEx = ex[1];
            FullScreenEx = ex[2];
            AutoText_offEx = ex[3];
            AutoText_onEx = ex[4];
            TitleEx = ex[5];
        }

        /// <summary>
        /// Pairs slot ButtonsIndex[i] with the position of btns[i]; for example, ex[1] gets slot 17
        /// at btns[1].X and btns[1].Y.
        /// </summary>
        private AvgButtonIndex[] getEx(AvgButton[] btns)
        {
            AvgButtonIndex[] ex = new AvgButtonIndex[ButtonsIndex.Length];
            for (int i = 0; i < ex.Length; i++)
                ex[i] = new AvgButtonIndex(ButtonsIndex[i], btns[i].X, btns[i].Y);
            return ex;
        }

        public SystemMenu(ReadData read)
        {
            BackPic = new FileName(read.ReadObj(read.ReadInt()));
            BarNone = new FileName(read.ReadObj(read.ReadInt()));
            BarMove = new FileName(read.ReadObj(read.ReadInt()));
            CloseEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            WinScreenEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            FullScreenEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            AutoText_offEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            AutoText_onEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            TitleEx = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            // Not stored; the six constants match the order of the six buttons read above.
            ButtonsIndex = new int[] { 15, 17, 18, 19, 20, 21 };
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            list.AddRange(BackPic.writeData());
            list.AddRange(BarNone.writeData());
            list.AddRange(BarMove.writeData());
            // Writes the six button blocks in the fixed order the reading constructor reads them
            // back.
            foreach (AvgButtonIndex ex in new AvgButtonIndex[] { CloseEx, WinScreenEx, FullScreenEx, AutoText_offEx, AutoText_onEx, TitleEx })
                list.AddRange(ex.writeData());
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }
}
