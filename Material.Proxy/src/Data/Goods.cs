/*
 * Builds one material item from a row of strings, taking the id, name, base address, author and
 * doll flag.
 */
using System;
using System.Collections;

namespace Material.Data
{
    /// <summary>
    /// 素材（资料）。BaseUrl is "prefix|md5" or "md5"; Extra holds the author.
    /// </summary>
    [Serializable]
    public class Goods
    {
        public Goods(Hashtable ht)
        {
            // "gid" wins whenever present. "id" is used only when "gid" is missing, and with
            // neither key the ID becomes 0.
            ID = Convert.ToInt32(ht["gid"] ?? ht["id"]);
            Name = Convert.ToString(ht["name"]);
            BaseUrl = Convert.ToString(ht["base_url"]);
            Extra = Convert.ToString(ht["extra"]);
            // Only the exact string "1" marks a doll. A missing key converts to an empty string
            // and gives false.
            IsHasDoll = Convert.ToString(ht["hasDoll"]) == "1";
        }

        public int ID { get; set; }

        public string Name { get; set; }

        public string BaseUrl { get; set; }

        public string Extra { get; set; }

        public bool IsHasDoll { get; set; }
    }
}
