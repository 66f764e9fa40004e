/*
 * Serializable data holders. OrangeMiniClass wraps a list of OrangeMiniItem together with row and
 * column counts. Each item carries a stroyName, an id, a bGM, a background, a text, a name and a
 * list of Halfs strings. The classes only store values and apply no checks.
 */
using System;
using System.Collections.Generic;

namespace MelvoBex.Root
{
    /// <summary>
    /// Marking both classes [Serializable] lets a serializer walk from the container into its
    /// items.
    /// </summary>
    [Serializable]
    public class OrangeMiniClass
    {
        List<OrangeMiniItem> dataList;
        int rows;
        int cols;

        public List<OrangeMiniItem> DataList { get => dataList; set => dataList = value; }
        public int Rows { get => rows; set => rows = value; }
        public int Cols { get => cols; set => cols = value; }
        /// <summary>
        /// Rows and cols are stored as given. Nothing here ties them to the list's Count.
        /// </summary>
        public OrangeMiniClass(List<OrangeMiniItem> list, int row, int col)
        {
            // The caller's list is kept by reference, so later changes to it show up in DataList.
            this.dataList = list;
            this.rows = row;
            this.cols = col;
        }
    }

    [Serializable]
    public class OrangeMiniItem
    {
        string stroyName;
        int id;
        string bGM;
        string background;
        string text;
        string name;
        List<string> halfs;

        /// <summary>
        /// Every string starts empty and id starts at -1, so a default item has no null fields.
        /// </summary>
        public OrangeMiniItem()
        {
            this.stroyName = "";
            this.id = -1;
            this.bGM = "";
            this.background = "";
            this.text = "";
            this.name = "";
            // Both constructors create a fresh Halfs list. It can only become null through the
            // setter.
            this.halfs = new List<string>();
        }
        public OrangeMiniItem(string stroyName, int id, string bgm, string bg, string text, string name)
        {
            this.stroyName = stroyName;
            this.id = id;
            this.bGM = bgm;
            this.background = bg;
            this.text = text;
            this.name = name;
            this.halfs = new List<string>();
        }

        public string StroyName { get => stroyName; set => stroyName = value; }
        public int Id { get => id; set => id = value; }
        public string BGM { get => bGM; set => bGM = value; }
        public string Background { get => background; set => background = value; }
        public string Text { get => text; set => text = value; }
        public string Name { get => name; set => name = value; }
        public List<string> Halfs { get => halfs; set => halfs = value; }
    }
}
