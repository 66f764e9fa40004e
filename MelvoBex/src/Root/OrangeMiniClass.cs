/*
 * Holds a serializable grid of dialogue-script entries. OrangeMiniClass pairs a list of
 * OrangeMiniItem records with row and column counts. Each item carries a story name, id, BGM,
 * background, text, name and the Halfs list. Both types are plain data, with property wrappers
 * over private fields and no other logic.
 */
using System;
using System.Collections.Generic;

namespace MelvoBex.Root
{
    /// <summary>
    /// Serializable lets field-based formatters write these types, so renaming the private fields
    /// changes the serialized form.
    /// </summary>
    [Serializable]
    public class OrangeMiniClass
    {
        List<OrangeMiniItem> dataList;
        public List<OrangeMiniItem> DataList
        {
            get { return dataList; }
            set { dataList = value; }
        }

        int rows;
        public int Rows
        {
            get { return rows; }
            set { rows = value; }
        }
        int cols;
        public int Cols
        {
            get { return cols; }
            set { cols = value; }
        }

        /// <summary>
        /// The list reference is stored as passed, not copied, so later changes to the caller's
        /// list show up here. Rows and cols are not checked against the list's count.
        /// </summary>
        public OrangeMiniClass(List<OrangeMiniItem> list, int row, int col)
        {
            this.dataList = list;
            this.rows = row;
            this.cols = col;
        }


    }

    [Serializable]
    public class OrangeMiniItem
    {
        #region properiey
        string stroyName;
        public string StroyName
        {
            get { return stroyName; }
            set { stroyName = value; }
        }
        int id;
        public int Id { get { return id; } set { id = value; } }
        string bGM;
        public string BGM
        {
            get { return bGM; }
            set { bGM = value; }
        }
        string background;
        public string Background
        {
            get { return background; }
            set { background = value; }
        }
        string text;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 半身像
        /// </summary>
        List<string> halfs;
        public List<string> Halfs
        {
            get { return halfs; }
            set { halfs = value; }
        }
        #endregion
        /// <summary>
        /// Every string field starts as an empty string rather than null, id starts at -1, and
        /// Halfs starts as an empty list, so a default item can be read without null checks.
        /// </summary>
        public OrangeMiniItem()
        {
            this.stroyName = "";
            this.id = -1;
            this.bGM = "";
            this.background = "";
            this.text = "";
            this.name = "";
            this.halfs = new List<string>();
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one stores its string arguments as given, so
        /// null arguments stay null; Halfs is still a new empty list, to be filled afterward.
        /// </summary>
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
    }

}
