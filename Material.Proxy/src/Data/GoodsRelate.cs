/*
 * Holds a related material taken from a row's gid, name and base_url. The parameterless form
 * starts with empty strings instead of null.
 */
using System;
using System.Collections;

namespace Material.Data
{
    /// <summary>
    /// 关联素材
    /// </summary>
    [Serializable]
    public class GoodsRelate
    {
        public GoodsRelate()
        {
            Name = string.Empty;
            BaseUrl = string.Empty;
        }

        public GoodsRelate(Hashtable ht)
        {
            // A missing gid becomes 0.
            ID = Convert.ToInt32(ht["gid"]);
            Name = Convert.ToString(ht["name"]);
            BaseUrl = Convert.ToString(ht["base_url"]);
        }

        public int ID { get; set; }

        public string Name { get; set; }

        public string BaseUrl { get; set; }
    }
}
