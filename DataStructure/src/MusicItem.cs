/*
 * Pairs a music file reference with a volume. writeData emits the file name's own bytes, then the
 * volume, then a byte-count entry. The ReadData constructor reads the name as one ReadObj block
 * before reading the volume.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataStructure
{
    [Serializable]
    public class MusicItem
    {
        private FileName name;
        private int volume;

        public int Volume
        {
            get
            {
                return volume;
            }
            set
            {
                volume = value;
            }
        }

        public FileName Name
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

        public MusicItem(FileName name,int volume)
        {
            this.name = name;
            this.volume = volume;
        }

        

        public MusicItem(ReadData read)
        {
            name = new FileName(read.ReadObj(read.ReadInt()));
            volume = read.ReadInt();
        }
        public byte[] writeData()
        {
            List<byte> temp = new List<byte>();
            // Reads through the Name property, so whatever Name was last set to is written. A null
            // name throws NullReferenceException here.
            temp.AddRange(Name.writeData());
            WriteData.writeInt(temp, volume);
            WriteData.writeInt(temp, temp.Count, 0);
            return WriteData.listToByte(temp);
        }
    }
}
