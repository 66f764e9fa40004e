/*
 * Holds one resource file row: its id, owning goods id, resource MD5 and extra text.
 */
using System;
using System.Collections;

namespace Material.Data
{
    /// <summary>
    /// 素材的资源文件。Extra is "PART_Name\file" for doll parts, otherwise the file name.
    /// </summary>
    [Serializable]
    public class GoodsResources
    {
        public GoodsResources(Hashtable ht)
        {
            // Missing number keys convert to 0 and missing string keys to empty strings, so a
            // partial row still builds.
            ID = Convert.ToInt32(ht["id"]);
            GoodsID = Convert.ToInt32(ht["goods_id"]);
            Md5ByResource = Convert.ToString(ht["resmd5"]);
            Extra = Convert.ToString(ht["extra"]);
        }

        public int ID { get; set; }

        public int GoodsID { get; set; }

        public string Md5ByResource { get; set; }

        public string Extra { get; set; }
    }
}
