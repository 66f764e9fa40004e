/*
 * Keeps a list of name/value string pairs. The parameterless constructor fills 50 entries: two
 * preset, then 48 blank. writeData emits a count, each Str's bytes and a byte-count entry. The
 * ReadData constructor reads the count and then one ReadObj block per entry. Each Str writes its
 * name and then its value, and reads them back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataStructure
{
    [Serializable]
    public class GameStr
    {
        private List<Str> data;
        public List<Str> Data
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
        public GameStr()
        {
            data = new List<Str>();
            DataInit();
        }

        
        /// <summary>
        /// DataInit is not called here, so the list holds exactly the stored entries, and a count
        /// of 0 leaves it empty.
        /// </summary>
        public GameStr(ReadData read)
        {
            data = new List<Str>();
            int count = read.ReadInt();
            for (int i=0;i<count;i++)
            {
                data.Add(new Str(read.ReadObj(read.ReadInt())));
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
            // The total is taken after all entries are added, so it covers the count and every
            // nested Str.
            WriteData.writeInt(temp, temp.Count, 0);
            return WriteData.listToByte(temp);
        }
        [Serializable]
        public class Str
        {
            private string name;
            private string value;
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
            public string Value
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
            /// <summary>
            /// Returns only the name, so anything that shows a Str by its string form shows the
            /// name, not the value.
            /// </summary>
            public override string ToString()
            {
                return this.name;
            }
            /// <summary>
            /// The value comes first and the name second: new Str("a", "b") gives Name "b" and
            /// Value "a".
            /// </summary>
            public Str(string v = "", string s = "")
            {
                this.name = s;
                this.value = v;
            }
            
            public Str(ReadData read)
            {
                this.name=read.ReadString();
                this.value=read.ReadString();
            }
            public byte[] writeData()
            {
                List<byte> temp = new List<byte>();
                WriteData.writeString(temp, this.name);
                WriteData.writeString(temp, this.value);
                WriteData.writeInt(temp, temp.Count, 0);
                return WriteData.listToByte(temp);
            }
        }

        /// <summary>
        /// This appends rather than replaces, so every call adds 50 more entries (2 + 48). The
        /// first two use the same text for both name and value.
        /// </summary>
        public void DataInit()
        {
            data.Add(new Str("delete/sys016", "delete/sys016"));
            data.Add(new Str("delete/sys018", "delete/sys018"));
            for (int i = 0; i < 48; i++)
            {
                data.Add(new Str("", ""));
            }
        }
    }
}
