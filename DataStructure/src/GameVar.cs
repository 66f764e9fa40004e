/*
 * Keeps a list of named integer variables, built either from one of two 50-entry presets or from
 * stored data. The constructor flag picks the preset, and the two presets differ only in the first
 * entry's name. writeData emits a count, each var's bytes and a byte-count entry. The ReadData
 * constructor reads the count and then one ReadObj block per entry. Each var stores its name
 * before its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataStructure
{
    [Serializable]
    public class GameVar
    {
        private List<var> data;
        public List<var> Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }
        /// <summary>
        /// Passing true selects dataInitEX; false or no argument selects dataInit. Either way the
        /// list gets 2 + 48 = 50 entries, all with value 0.
        /// </summary>
        public GameVar(bool isEx=false)
        {
            data = new List<var>();
            if (isEx)
            {
                dataInitEX();
            }
            else
            {
                dataInit();
            }
        }


        /// <summary>
        /// This appends to data, so calling it again on the same object grows the list to 100.
        /// </summary>
        public void dataInitEX()
        {
            data.Add(new var(0, "首页插图2"));
            data.Add(new var(0, ""));
            for (int i = 0; i < 48; i++)
            {
                data.Add(new var(0, ""));
            }
        }


        public void dataInit()
        {
            data.Add(new var(0, "delete/sys017"));
            data.Add(new var(0, ""));
            for (int i = 0; i < 48; i++)
            {
                data.Add(new var(0, ""));
            }
        }


        /// <summary>
        /// No preset is applied here, so the list length equals the stored count.
        /// </summary>
        public GameVar(ReadData read)
        {
            data = new List<var>();
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
            {
                data.Add(new var(read.ReadObj(read.ReadInt())));
            }
        }
        public byte[] writeData()
        {
            List<byte> temp = new List<byte>();
            WriteData.writeInt(temp, data.Count);
            for (int i = 0; i < data.Count; i++)
            {
                temp.AddRange(data[i].writeData());
            }
            // Taken after every var is added, so the figure covers the count and all nested
            // entries.
            WriteData.writeInt(temp, temp.Count, 0);
            return WriteData.listToByte(temp);
        }
        [Serializable]
        public class var
        {
            private string name;
            private int value;
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    this.name = value;
                }
            }
            public int Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    this.value = value;
                }
            }
            public override string ToString()
            {
                return this.name;
            }
            /// <summary>
            /// The value comes first: new var(5, "x") gives Name "x" and Value 5.
            /// </summary>
            public var(int v = 0, string s = "")
            {
                this.name = s;
                this.value = v;
            }
            
            public var(ReadData read)
            {
                // The name is read before the value, the same order writeData writes them in.
                this.name = read.ReadString();
                this.value = read.ReadInt();
            }
            public byte[] writeData()
            {
                List<byte> temp = new List<byte>();
                WriteData.writeString(temp, this.name);
                WriteData.writeInt(temp, this.value);
                WriteData.writeInt(temp, temp.Count, 0);
                return WriteData.listToByte(temp);
            }
        }
    }
}
