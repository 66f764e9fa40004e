/*
 * Groups resources under a display name, keyed in Hash by size or mark.
 */
using System.Collections;

namespace Material.Data
{
    /// <summary>
    /// 一组资源：Key 是显示名，Hash 按尺寸或标记（"ACTIVE_1"、"common"…）存放 GoodsResources。
    /// </summary>
    public class ResItem
    {
        public ResItem(string key, Hashtable hash)
        {
            Key = key;
            Hash = hash;
        }

        public string Key { get; set; }

        public Hashtable Hash { get; set; }
    }
}
