/*
 * Holds the service address templates as settable strings. Every property is null until assigned.
 */
namespace Material.Data
{
    /// <summary>
    /// 接口地址模板（相对 GlobalInfo.AppBaseUrl）
    /// </summary>
    public class UrlInfo
    {
        public string Category1 { get; set; }
        public string Category2 { get; set; }
        public string GoodsByCID { get; set; }
        public string GoodsCountByCID { get; set; }
        public string GoodsCategoryID { get; set; }
        public string SearchGoodsCount { get; set; }
        public string SearchGoodsList { get; set; }
        public string GoodsInPage { get; set; }
        public string GoodsByHistory { get; set; }
        public string GoodsByRelated { get; set; }
        public string GoodsByResource { get; set; }
        public string UpdateResDownCount { get; set; }
        public string SignIn { get; set; }
        public string UserFace { get; set; }
        public string MiniOss { get; set; }
        public string DownloadGoods { get; set; }
    }
}
