/*
 * Holds an image path and an x/y position, plus an Index that exists only in memory. writeData
 * emits the path, x and y, then a byte-count entry, and the ReadData constructor reads the same
 * three fields back in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataStructure
{
    [Serializable]
    public class CustomUIImageStyle
    {
        /// <summary>
        /// Neither writeData writes this nor the ReadData constructor reads it, so a loaded object
        /// keeps the default 0.
        /// </summary>
        private int _index;
        private string imagePath;
        private int x;
        private int y;
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        public string ImagePath
        {
            get
            {
                return this.imagePath;
            }
            set
            {
                this.imagePath = value;
            }
        }
        public int X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }
        public int Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }
        public CustomUIImageStyle()
        {
            imagePath = "";
            x = 0;
            y = 0;
        }
        public CustomUIImageStyle(string path, int x, int y)
        {
            this.Index = 0;
            this.imagePath = path;
            this.x = x;
            this.y = y;
        }
        /// <summary>
        /// The reader must already be at this object's fields. The order string, int, int must stay
        /// the same as in writeData, or every later field shifts.
        /// </summary>
        public CustomUIImageStyle(ReadData read)
        {
            imagePath = read.ReadString();
            x = read.ReadInt();
            y = read.ReadInt();
        }
        public byte[] writeData()
        {
            List<byte> temp = new List<byte>();
            WriteData.writeString(temp, imagePath);
            WriteData.writeInt(temp, x);
            WriteData.writeInt(temp, y);
            // Passes temp.Count, the bytes written so far, together with 0. The other writeData
            // methods here do the same before their objects are read back through
            // ReadObj(ReadInt()).
            WriteData.writeInt(temp, temp.Count, 0);
            return WriteData.listToByte(temp);
        }
    }
}
