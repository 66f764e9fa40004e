/*
 * Holds the three category levels a material sits in, read from bigCid, twoCid and threeCid. ID
 * and PageIndex are not set from the row and stay 0 until assigned.
 */
using System;
using System.Collections;

namespace Material.Data
{
    /// <summary>
    /// 素材所在的一、二、三级分类及页码（历史记录跳转用）
    /// </summary>
    [Serializable]
    public class GoodsOfHistory
    {
        public GoodsOfHistory() { }

        public GoodsOfHistory(Hashtable ht)
        {
            // A missing key converts to 0.
            FirstCategoryID = Convert.ToInt32(ht["bigCid"]);
            SecondCategoryID = Convert.ToInt32(ht["twoCid"]);
            ThirdCategoryID = Convert.ToInt32(ht["threeCid"]);
        }

        public int ID { get; set; }

        public int FirstCategoryID { get; set; }

        public int SecondCategoryID { get; set; }

        public int ThirdCategoryID { get; set; }

        public int PageIndex { get; set; }
    }
}
