using System;
using System.Collections;

namespace Material.Data
{
    /// <summary>
    /// 素材分类（一、二、三级）。Built from one row of the category list; every value in the row is a string.
    /// </summary>
    [Serializable]
    public class Category
    {
        public Category(Hashtable ht)
        {
            ID = Convert.ToInt32(ht["id"]);
            Name = Convert.ToString(ht["name"]);
            CateName = Convert.ToString(ht["identify_name"]);
            Md5ByPicture = Convert.ToString(ht["pic_md5"]);
            GoodsCount = Convert.ToInt32(ht["goods_count"]);
            Extra = Convert.ToString(ht["extra"]);
            // A row without "shown" is shown; "0" hides it.
            IsShow = Convert.ToString(ht["shown"]) != "0";
        }

        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>分类类型代码（bgm、se、voice、half、background、oui…）</summary>
        public string CateName { get; set; }

        public string Md5ByPicture { get; set; }

        public int GoodsCount { get; set; }

        public string Extra { get; set; }

        public bool IsShow { get; set; }
    }
}
