/*
 * Holds one custom UI page block, read and written in a fixed order: page data, button count and
 * buttons, variables, extra variables, strings, button index list, file count and file items. The
 * writer appends each nested object's writeData bytes unchanged, and the reader takes a length and
 * then ReadObj for each one. Finally the whole block gets its own length inserted in front.
 */
using System;
using System.Collections.Generic;

namespace DataStructure
{
    /// <summary>
    /// 扩展UI package: one custom UI page with the buttons, variables and strings it uses and the
    /// list of files whose bodies follow the block in the package.
    /// </summary>
    [Serializable]
    public class UIExInput
    {
        public CustomUIData UiData;
        public List<AvgButton> Buttons;
        public GameVar GameVar;
        public GameVar GameVarEx;
        public GameStr GameStr;
        public List<int> BtnIndexList;
        public List<UIInput.FileItem> Files;

        /// <summary>
        /// All fields stay null, so every one must be set before writeData.
        /// </summary>
        public UIExInput()
        {
        }

        public UIExInput(ReadData read)
        {
            UiData = new CustomUIData(read.ReadObj(read.ReadInt()));
            Buttons = new List<AvgButton>();
            int count = read.ReadInt();
            for (int i = 0; i < count; i++)
                Buttons.Add(new AvgButton(read.ReadObj(read.ReadInt())));
            GameVar = new GameVar(read.ReadObj(read.ReadInt()));
            GameVarEx = new GameVar(read.ReadObj(read.ReadInt()));
            GameStr = new GameStr(read.ReadObj(read.ReadInt()));
            BtnIndexList = new List<int>();
            count = read.ReadInt();
            // Button indexes are plain ints with no per-entry length, unlike the objects around
            // them.
            for (int i = 0; i < count; i++)
                BtnIndexList.Add(read.ReadInt());
            Files = new List<UIInput.FileItem>();
            count = read.ReadInt();
            for (int i = 0; i < count; i++)
                Files.Add(new UIInput.FileItem(read.ReadObj(read.ReadInt())));
        }

        public byte[] writeData()
        {
            List<byte> list = new List<byte>();
            list.AddRange(UiData.writeData());
            WriteData.writeInt(list, Buttons.Count);
            foreach (AvgButton button in Buttons)
                list.AddRange(button.writeData());
            list.AddRange(GameVar.writeData());
            list.AddRange(GameVarEx.writeData());
            list.AddRange(GameStr.writeData());
            WriteData.writeInt(list, BtnIndexList.Count);
            foreach (int index in BtnIndexList)
                WriteData.writeInt(list, index);
            WriteData.writeInt(list, Files.Count);
            foreach (UIInput.FileItem file in Files)
                list.AddRange(file.writeData());
            // The length is inserted after the body is complete, so it counts only the body. For
            // example, 120 body bytes come back as 124 bytes with 120 in front.
            WriteData.writeInt(list, list.Count, 0);
            return WriteData.listToByte(list);
        }
    }
}
