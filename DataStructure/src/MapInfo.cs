/*
 * Holds one named entry, made up of an id, a parent id, an order and a list of EventCommand
 * objects. It writes this data in two separate binary forms. writeData and the reader constructor
 * cover the name, the id and the commands, with each command stored as a length-prefixed block.
 * writeIDData alone carries id, parent_id and order. IsHard is in neither form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace DataStructure
{
    [Serializable]
    public class MapInfo
    {
        private string name;
        private int id, parent_id;
        private int order;
        private List<EventCommand> list;
        private bool isHard;
        public bool IsHard
        {
            get { return isHard; }
            set { isHard = value; }
        }
        public int Order
        {
            get { return order; }
            set { order = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int Parent_id
        {
            get { return parent_id; }
            set { parent_id = value; }
        }
        public List<EventCommand> List
        {
            get { return list; }
            set { list = value; }
        }
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public MapInfo()
        {
            // A new entry starts with id 1, parent 0 and an empty command list, so writeData can
            // be called on it right away.
            name = "シナリオ";
            Id = 1;
            parent_id = 0;
            order = 0;
            list = new List<EventCommand>();
        }
        /// <summary>
        /// parent_id and order stay 0 and isHard stays false here, because this stream holds only
        /// the name, the id and the commands.
        /// </summary>
        public MapInfo(ReadData read)
        {
            name = read.ReadString();
            id = read.ReadInt();
            list = new List<EventCommand>();
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
            {
                if (i <= 162)
                {
                    list.Add(new EventCommand(read.ReadObj(read.ReadInt())));
                }
                else
                {
                    list.Add(new EventCommand(read.ReadObj(read.ReadInt())));
                }
            }
            
        }
        /// <summary>
        /// l is stored as given, so later changes to the caller's list show up in this entry.
        /// </summary>
        public MapInfo(string n, int i, int p, int o, List<EventCommand> l)
        {
            name = n;
            id = i;
            parent_id = p;
            order = o;
            list = l;
        }
        public byte[] writeData()
        {
            List<byte> listbytes = new List<byte>();
            WriteData.writeString(listbytes, name, -1);
            WriteData.writeInt(listbytes, id, -1);
            WriteData.writeInt(listbytes, list.Count, -1);
            for (int i = 0; i < list.Count; i++)
                listbytes.AddRange(list[i].writeData());
            // Records the byte count of the whole block with position 0, the same step
            // EventCommand uses for each command inside it.
            WriteData.writeInt(listbytes, listbytes.Count, 0);
            return WriteData.listToByte(listbytes);
        }
        /// <summary>
        /// Writes three ints in fixed order, and unlike writeData it adds no closing byte count.
        /// </summary>
        public byte[] writeIDData()
        {
            List<byte> listbytes = new List<byte>();
            WriteData.writeInt(listbytes, id, -1);
            WriteData.writeInt(listbytes, parent_id, -1);
            WriteData.writeInt(listbytes, order, -1);
            return WriteData.listToByte(listbytes);
        }
    }
}
