using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DataStructure
{
    /// <summary>
    /// Index is not saved, so a style read back always has Index 0 no matter what was set before
    /// saving.
    /// </summary>
    [Serializable]
    public class CustomUIImageStyle
    {
        private int _index;
        private string imagePath;
        private int x;
        private int y;
        public int Index
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _index;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _index = value;
            }
        }
        public string ImagePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.imagePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.imagePath = value;
            }
        }
        public int X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.x;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.x = value;
            }
        }
        public int Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.y;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.y = value;
            }
        }
        /// <summary>
        /// Unlike the other constructors this one leaves _index unset, which still gives 0 by field
        /// default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomUIImageStyle()
        {
            imagePath = "";
            x = 0;
            y = 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomUIImageStyle(string path, int x, int y)
        {
            this.Index = 0;
            this.imagePath = path;
            this.x = x;
            this.y = y;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomUIImageStyle(ReadData read)
        {
            // Reads only path, x and y in the order writeData wrote them; any other field keeps
            // its default.
            imagePath = read.ReadString();
            x = read.ReadInt();
            y = read.ReadInt();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] writeData()
        {
            List<byte> temp = new List<byte>();
            WriteData.writeString(temp, imagePath);
            WriteData.writeInt(temp, x);
            WriteData.writeInt(temp, y);
            // Length prefix at offset 0 lets the containing record skip or slice this block with
            // ReadObj.
            WriteData.writeInt(temp, temp.Count, 0);
            return WriteData.listToByte(temp);
        }
    }
}
