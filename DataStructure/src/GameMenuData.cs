/*
 * Keeps a menu's background picture and a set of button positions. Only the background and
 * ButtonsEx are serialised: the background's own bytes, then a count, then each button's bytes,
 * then a byte-count entry. Buttons is set only by the AvgButton[] constructor, so it stays null
 * after loading from ReadData. BIndex is refilled with the same six fixed indexes in both
 * constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataStructure
{
    [Serializable]
    public class GameMenuData
    {
        private FileName backPic;
        public AvgButtonIndex[] ButtonsEx
        {
            get
            {
                return buttonsEx;
            }
            set
            {
                buttonsEx = value;
            }
        }
        private AvgButton[] buttons;
        private AvgButtonIndex[] buttonsEx;
        private int[] bIndex;
        public FileName BackPic
        {
            get
            {
                return this.backPic;
            }
            set
            {
                this.backPic = value;
            }
        }
        public AvgButton[] Buttons
        {
            get
            {
                return this.buttons;
            }
            set
            {
                this.buttons = value;
            }
        }
        public int[] BIndex
        {
            get
            {
                return this.bIndex;
            }
            set
            {
                this.bIndex = value;
            }
        }
        /// <summary>
        /// btns must hold at least six entries, because each of the six bIndex slots takes X and Y
        /// from the btns entry at the same position. Fewer entries throw IndexOutOfRangeException.
        /// </summary>
        public GameMenuData(AvgButton[] btns)
        {
            this.backPic = new FileName(FileName.DEF_TYPE, "delete/App032");
            this.buttons = btns;
            // These are the six fixed indexes 26 through 31. ButtonsEx gets one entry per index,
            // so buttonsEx[0] pairs index 26 with the position of buttons[0].
            bIndex = new int[] { 26, 27, 28, 29, 30, 31 };
            buttonsEx = new AvgButtonIndex[bIndex.Length];
            for (int i = 0; i < bIndex.Length; i++)
            {
                buttonsEx[i] = new AvgButtonIndex(bIndex[i], buttons[i].X, buttons[i].Y);
            }
        }
        
        public GameMenuData(ReadData read)
        {
            // Each nested object is read as an int that is then passed to ReadObj. It pairs with
            // the nested object's own writeData output added at 243 and 247.
            backPic = new FileName(read.ReadObj(read.ReadInt()));
            int count = read.ReadInt();
            buttonsEx = new AvgButtonIndex[count];
            for (int i = 0; i < count; i++)
            {
                buttonsEx[i] = new AvgButtonIndex(read.ReadObj(read.ReadInt()));
            }
            // The indexes are not part of the stored data, so they are restored to the same
            // constants.
            bIndex = new int[] { 26, 27, 28, 29, 30, 31 };
        }
        public byte[] writeData()
        {
            List<byte> temp = new List<byte>();
            temp.AddRange(backPic.writeData());
            // The count sits after the background and before the buttons, which is the order the
            // ReadData constructor reads them in.
            WriteData.writeInt(temp, buttonsEx.Length);
            for (int i = 0; i < buttonsEx.Length; i++)
            {
                temp.AddRange(buttonsEx[i].writeData());
            }
            WriteData.writeInt(temp, temp.Count, 0);
            return WriteData.listToByte(temp);
        }
    }
}
