/*
 * Describes one element of a floating button: its kind, position, image, string and variable
 * indexes, and font colour. The fields are written in a fixed order that the ReadData constructor
 * mirrors.
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{
    [Serializable]
    public class FloatButtonElementData
    {
        public controlType Type;
        public int X;
        public int Y;
        public string Image;
        public bool IsStrImage;
        public int IndexOfStr;
        public int StrIndex;
        public int VarIndex;
        public string FontColor;

        /// <summary>
        /// Unlike the other writeData methods in this namespace, this one adds no byte-count entry,
        /// so the output is just the nine fields in declaration order.
        /// </summary>
        public byte[] writeData()
        {
            List<byte> temp = new List<byte>();
            // Stores the enum's underlying number, so aliases such as Pic, Image and img all write
            // 0.
            WriteData.writeInt(temp, (int)Type);
            WriteData.writeInt(temp, X);
            WriteData.writeInt(temp, Y);
            WriteData.writeString(temp, Image);
            WriteData.writeBool(temp, IsStrImage);
            WriteData.writeInt(temp, IndexOfStr);
            WriteData.writeInt(temp, StrIndex);
            WriteData.writeInt(temp, VarIndex);
            WriteData.writeString(temp, FontColor);
            return WriteData.listToByte(temp);
        }

        /// <summary>
        /// Sets defaults for every field except FontColor, which this constructor does not assign.
        /// </summary>
        public FloatButtonElementData(controlType type)
        {
            Type = type;
            X = 0;
            Y = 0;
            Image = "";
            IsStrImage = false;
            IndexOfStr = 0;
            StrIndex = 0;
            VarIndex = 0;
        }

        //生成结构
        public FloatButtonElementData(ReadData read)
        {
            // The reads must follow writeData's order exactly, starting with Type because it is
            // written first.
            Type = (controlType)read.ReadInt();
            X = read.ReadInt();
            Y = read.ReadInt();
            Image = read.ReadString();
            IsStrImage = read.ReadBool();
            IndexOfStr = read.ReadInt();
            StrIndex = read.ReadInt();
            VarIndex = read.ReadInt();
            FontColor = read.ReadString();
        }

        /// <summary>
        /// There are four distinct values, 0 to 3, in declaration order. Every later name is an
        /// alias for one of them, not a new value: Bar and IconImage are both 3.
        /// </summary>
        public enum controlType
        {
            图片, 字符串, 变量数值, 数值条,
            Pic = 图片, Image = 图片, img = 图片,
            Str = 字符串, String = 字符串, textOrBtn = 字符串,
            Var = 变量数值,
            Bar = 数值条, IconImage = 数值条
        }
    }
}
