using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DataStructure
{
    [Serializable]
    public class MusicItem
    {
        private FileName name;
        private int volume;

        public int Volume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return volume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                volume = value;
            }
        }

        public FileName Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// name is stored as given; writeData calls Name.writeData, so a null name throws when
        /// saving.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MusicItem(FileName name,int volume)
        {
            this.name = name;
            this.volume = volume;
        }

        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MusicItem(ReadData read)
        {
            // The FileName is a nested length-prefixed block read before volume, matching the
            // order in writeData.
            name = new FileName(read.ReadObj(read.ReadInt()));
            volume = read.ReadInt();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] writeData()
        {
            List<byte> temp = new List<byte>();
            temp.AddRange(Name.writeData());
            WriteData.writeInt(temp, volume);
            // The prefix covers the nested FileName block and the volume int.
            WriteData.writeInt(temp, temp.Count, 0);
            return WriteData.listToByte(temp);
        }
    }
}
