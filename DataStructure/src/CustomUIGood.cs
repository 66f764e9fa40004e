/*
 * Holds the shop settings of a custom UI and of each good in it, and turns them to and from bytes.
 * The main settings and the tip settings are written by two separate methods and read back by the
 * reading constructor and readTipsData, so the tip fields hold their defaults until readTipsData
 * runs. Image and font styles are written as their own blocks and read with ReadObj(ReadInt());
 * ints, strings and the preview bytes are written inline. Each reader must take fields in the same
 * order as its writer.
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{
    /// <summary>
    /// 商城 settings of a shop custom UI: the goods grid, the buy and close buttons, the flower
    /// counter, and the "not enough flowers" tip (written apart by writeTipsData). writeData has no
    /// length prefix: the reading constructor takes its fields straight from the stream.
    /// </summary>
    [Serializable]
    public class CustomUIGood
    {
        /// <summary>
        /// The initializers keep every style, path and list non-null, so writeData works on a fresh
        /// object and the reading constructor can add to GoodList straight away.
        /// </summary>
        public CustomUIImageStyle BgImage { get; set; } = new CustomUIImageStyle();
        public CustomUIImageStyle CloseImage { get; set; } = new CustomUIImageStyle();
        public string BuyImagePath { get; set; } = "";
        public string BuyedImagePath { get; set; } = "";
        public CustomUIFontStyle Flower { get; set; } = new CustomUIFontStyle();
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// Goods count, grid origin (G_x, G_y) and the spacing between goods (D_x, D_y).
        /// </summary>
        public int G_count { get; set; }
        public int G_x { get; set; }
        public int G_y { get; set; }
        public int D_x { get; set; }
        public int D_y { get; set; }
        public int BuyBtnIndex { get; set; }
        public int CloseBtnIndex { get; set; }
        public int CloseIndex { get; set; }
        public int FlowerIndex { get; set; }
        public int FlowerExIndex { get; set; }
        public int KongIndex { get; set; }
        /// <summary>
        /// Written with its own count, apart from G_count; nothing here keeps the two equal.
        /// </summary>
        public List<CustomUIGoodItem> GoodList { get; set; } = new List<CustomUIGoodItem>();
        public CustomUIImageStyle TipsF { get; set; } = new CustomUIImageStyle();
        public CustomUIImageStyle TipsOk { get; set; } = new CustomUIImageStyle();
        public int TipsOkBtnIndex { get; set; }
        /// <summary>
        /// Index in CUIList of the tip page, 0 while there is none.
        /// </summary>
        public int TipsUIIndex { get; set; }

        /// <summary>
        /// Leaves every field at its initializer default.
        /// </summary>
        public CustomUIGood()
        {
        }

        /// <summary>
        /// Reads only what writeData writes; the Tips fields stay at their defaults here.
        /// </summary>
        public CustomUIGood(ReadData read)
        {
            BgImage = new CustomUIImageStyle(read.ReadObj(read.ReadInt()));
            CloseImage = new CustomUIImageStyle(read.ReadObj(read.ReadInt()));
            BuyImagePath = read.ReadString();
            BuyedImagePath = read.ReadString();
            Flower = new CustomUIFontStyle(read.ReadObj(read.ReadInt()));
            Width = read.ReadInt();
            Height = read.ReadInt();
            G_count = read.ReadInt();
            G_x = read.ReadInt();
            G_y = read.ReadInt();
            D_x = read.ReadInt();
            D_y = read.ReadInt();
            BuyBtnIndex = read.ReadInt();
            CloseBtnIndex = read.ReadInt();
            CloseIndex = read.ReadInt();
            FlowerIndex = read.ReadInt();
            FlowerExIndex = read.ReadInt();
            KongIndex = read.ReadInt();
            // The goods count follows the thirteen ints; each good is then read as its own
            // length-prefixed block.
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
                GoodList.Add(new CustomUIGoodItem(read.ReadObj(read.ReadInt())));
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            list.AddRange(BgImage.writeData());
            list.AddRange(CloseImage.writeData());
            WriteData.writeString(list, BuyImagePath);
            WriteData.writeString(list, BuyedImagePath);
            list.AddRange(Flower.writeData());
            // Thirteen ints in one fixed order, from Width to KongIndex, which the reading
            // constructor reads one by one; reorder both or neither.
            foreach (int value in new int[] { Width, Height, G_count, G_x, G_y, D_x, D_y, BuyBtnIndex, CloseBtnIndex, CloseIndex, FlowerIndex, FlowerExIndex, KongIndex })
                WriteData.writeInt(list, value);
            WriteData.writeInt(list, GoodList.Count);
            foreach (CustomUIGoodItem item in GoodList)
                list.AddRange(item.writeData());
            return WriteData.listToByte(list);
        }

        /// <summary>
        /// Writes four parts: the two tip style blocks, then TipsOkBtnIndex and TipsUIIndex.
        /// </summary>
        public byte[] writeTipsData()
        {
            List<byte> list = new List<byte>();
            list.AddRange(TipsF.writeData());
            list.AddRange(TipsOk.writeData());
            WriteData.writeInt(list, TipsOkBtnIndex);
            WriteData.writeInt(list, TipsUIIndex);
            return WriteData.listToByte(list);
        }

        /// <summary>
        /// Reads what writeTipsData wrote into good.
        /// </summary>
        public void readTipsData(ReadData read, CustomUIGood good)
        {
            // Fills good, not this instance; the four reads mirror writeTipsData's two style
            // blocks and two ints, in that order.
            good.TipsF = new CustomUIImageStyle(read.ReadObj(read.ReadInt()));
            good.TipsOk = new CustomUIImageStyle(read.ReadObj(read.ReadInt()));
            good.TipsOkBtnIndex = read.ReadInt();
            good.TipsUIIndex = read.ReadInt();
        }
    }

    /// <summary>
    /// One good of the shop: its cell, name, price and extra text (each with its font), the
    /// preview, the buy button and the variables that hold its price and bought state.
    /// </summary>
    [Serializable]
    public class CustomUIGoodItem
    {
        public int Id { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public string Name { get; set; } = "";
        public CustomUIFontStyle Namef { get; set; } = new CustomUIFontStyle();
        public int Price { get; set; }
        public CustomUIFontStyle Pricef { get; set; } = new CustomUIFontStyle();
        public string Extral { get; set; } = "";
        public CustomUIFontStyle Extralf { get; set; } = new CustomUIFontStyle();
        /// <summary>
        /// "r,g,b" of the cell's frame, "" for none.
        /// </summary>
        public string FrameColor { get; set; } = "";
        public string PreName { get; set; } = "";
        public byte[] PreImge { get; set; }
        public int Pre_x { get; set; }
        public int Pre_y { get; set; }
        public CustomUIImageStyle BuyImage { get; set; } = new CustomUIImageStyle();
        public int PricVarIndex { get; set; }
        public int BuyVarIndex { get; set; }
        public int BuyedIndex { get; set; }
        public int GoodExIndex { get; set; }

        /// <summary>
        /// Fields not set here keep their initializer defaults, and PreImge stays null.
        /// </summary>
        public CustomUIGoodItem(int id, int width, int height, int x, int y)
        {
            Id = id;
            Width = width;
            Height = height;
            X = x;
            Y = y;
        }

        public CustomUIGoodItem(ReadData read)
        {
            Id = read.ReadInt();
            Width = read.ReadInt();
            Height = read.ReadInt();
            X = read.ReadInt();
            Y = read.ReadInt();
            Name = read.ReadString();
            Namef = new CustomUIFontStyle(read.ReadObj(read.ReadInt()));
            Price = read.ReadInt();
            Pricef = new CustomUIFontStyle(read.ReadObj(read.ReadInt()));
            Extral = read.ReadString();
            Extralf = new CustomUIFontStyle(read.ReadObj(read.ReadInt()));
            FrameColor = read.ReadString();
            PreName = read.ReadString();
            // The preview comes as a byte count followed by that many bytes; a count of 0 gives
            // null, so an empty array written by writeData comes back as null.
            int length = read.ReadInt();
            PreImge = length == 0 ? null : read.ReadByte(length);
            Pre_x = read.ReadInt();
            Pre_y = read.ReadInt();
            BuyImage = new CustomUIImageStyle(read.ReadObj(read.ReadInt()));
            PricVarIndex = read.ReadInt();
            BuyVarIndex = read.ReadInt();
            BuyedIndex = read.ReadInt();
            GoodExIndex = read.ReadInt();
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            foreach (int value in new int[] { Id, Width, Height, X, Y })
                WriteData.writeInt(list, value);
            WriteData.writeString(list, Name);
            list.AddRange(Namef.writeData());
            WriteData.writeInt(list, Price);
            list.AddRange(Pricef.writeData());
            WriteData.writeString(list, Extral);
            list.AddRange(Extralf.writeData());
            WriteData.writeString(list, FrameColor);
            WriteData.writeString(list, PreName);
            // Writes 0 for a missing preview and then no bytes, which the reading constructor
            // turns back into null.
            WriteData.writeInt(list, PreImge == null ? 0 : PreImge.Length);
            if (PreImge != null)
                list.AddRange(PreImge);
            WriteData.writeInt(list, Pre_x);
            WriteData.writeInt(list, Pre_y);
            list.AddRange(BuyImage.writeData());
            // Four ints in the order PricVarIndex, BuyVarIndex, BuyedIndex, GoodExIndex, matching
            // the last four reads of the reading constructor.
            foreach (int value in new int[] { PricVarIndex, BuyVarIndex, BuyedIndex, GoodExIndex })
                WriteData.writeInt(list, value);
            // Unlike CustomUIGood.writeData, each good ends with its body length inserted in
            // front, since the shop reads every good through ReadObj(ReadInt()).
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }
}
