using System;
using System.Collections.Generic;

namespace DataStructure
{
    /// <summary>
    /// Header of an update package (update_*.oup) and of the mall resource: the update note and
    /// the list of files whose bodies follow the header, in this order.
    /// </summary>
    [Serializable]
    public class OUPItem
    {
        public string UpdateInfo;
        public List<UIInput.FileItem> FileItems;

        public OUPItem(string updateInfo, List<UIInput.FileItem> fileItems)
        {
            UpdateInfo = updateInfo;
            FileItems = fileItems;
        }

        public OUPItem(ReadData read)
        {
            UpdateInfo = read.ReadString();
            FileItems = new List<UIInput.FileItem>();
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
                FileItems.Add(new UIInput.FileItem(read.ReadObj(read.ReadInt())));
        }

        /// <summary>
        /// The header with its length in front, as the readers of a package expect it.
        /// </summary>
        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            WriteData.writeString(list, UpdateInfo);
            WriteData.writeInt(list, FileItems.Count);
            foreach (UIInput.FileItem item in FileItems)
                list.AddRange(item.writeData());
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }
}
