/*
 * Defines three small records with their binary form: a button with two images and a position, a
 * page's reference to a button slot with its own position, and a rectangular layout area. Each has
 * a value constructor, a constructor reading from ReadData, and writeData. writeData writes the
 * fields in the reading constructor's order and then puts the body length in front, so the block
 * can be taken whole with ReadObj(ReadInt()).
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{
    /// <summary>
    /// 按钮: its two images (none, move), name and position. Stored as a length-prefixed block.
    /// </summary>
    [Serializable]
    public class AvgButton
    {
        public FileName NoneImage { get; set; }
        public FileName MoveImage { get; set; }
        public string Name { get; set; }
        public int X { get; set; }
        public int Y { get; set; }

        /// <summary>
        /// imgs needs at least two entries: imgs[0] becomes NoneImage and imgs[1] MoveImage;
        /// anything past them is ignored.
        /// </summary>
        public AvgButton(FileName[] imgs, string name, int x, int y)
        {
            NoneImage = imgs[0];
            MoveImage = imgs[1];
            Name = name;
            X = x;
            Y = y;
        }

        /// <summary>
        /// Image blocks first, then the name string and the two coordinates, matching writeData.
        /// </summary>
        public AvgButton(ReadData read)
        {
            NoneImage = new FileName(read.ReadObj(read.ReadInt()));
            MoveImage = new FileName(read.ReadObj(read.ReadInt()));
            Name = read.ReadString();
            X = read.ReadInt();
            Y = read.ReadInt();
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            list.AddRange(NoneImage.writeData());
            list.AddRange(MoveImage.writeData());
            WriteData.writeString(list, Name);
            WriteData.writeInt(list, X);
            WriteData.writeInt(list, Y);
            // The length is inserted at position 0 only after all fields are added, so it counts
            // the body alone.
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A page's use of a button of SystemData.Buttons: the slot index and where the page puts it.
    /// </summary>
    [Serializable]
    public class AvgButtonIndex
    {
        public int Index { get; set; }
        public int X { get; set; }
        public int Y { get; set; }

        /// <summary>
        /// The slot index is stored as given; nothing here checks it against the button list.
        /// </summary>
        public AvgButtonIndex(int index, int x, int y)
        {
            Index = index;
            X = x;
            Y = y;
        }

        /// <summary>
        /// Three ints in the order Index, X, Y, as writeData writes them.
        /// </summary>
        public AvgButtonIndex(ReadData read)
        {
            Index = read.ReadInt();
            X = read.ReadInt();
            Y = read.ReadInt();
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            WriteData.writeInt(list, Index);
            WriteData.writeInt(list, X);
            WriteData.writeInt(list, Y);
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }

    /// <summary>
    /// The area of a page in which its items (save slots, CGs, BGMs, log lines) are laid out.
    /// </summary>
    [Serializable]
    public class Viewport
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Viewport(int x, int y, int w, int h)
        {
            X = x;
            Y = y;
            Width = w;
            Height = h;
        }

        /// <summary>
        /// Reads X, Y, Width, Height in the order writeData writes them.
        /// </summary>
        public Viewport(ReadData read)
        {
            X = read.ReadInt();
            Y = read.ReadInt();
            Width = read.ReadInt();
            Height = read.ReadInt();
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            WriteData.writeInt(list, X);
            WriteData.writeInt(list, Y);
            WriteData.writeInt(list, Width);
            WriteData.writeInt(list, Height);
            // Prefixes the body length so the reader can take the rectangle as one block.
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }
}
