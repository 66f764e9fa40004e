/*
 * Declares the material-library service that UI controls reach through
 * ExecEnter.Create().BusinessFuncHandle. It covers category trees, goods lists and counts, related
 * goods, history, resources, download counts and raw downloads. In the shown callers, ToolVersion
 * and the URL template a call needs are set first, from GlobalInfo.AppBaseUrl plus a relative
 * template, and the call then runs inside Task.Run.
 */
using System.Collections.Generic;
using Material.Data;

namespace Material.LogicHead
{
    /// <summary>
    /// 资料库（分类、素材、资源、下载）服务模块的接口；由 Material.Logic.Business 实现，ExecEnter 加载。
    /// </summary>
    public interface IBusiness
    {
        /// <summary>
        /// SecondCategory calls this with level 2 and a first-level category's ID as pid, after
        /// setting CategoryListUrlTemplate.
        /// </summary>
        List<Category> GetCategoryListByPID(int pid, int level, string uid, string sessionID);
        int GetCountByCID(int cid, int selectType, string uid, string sessionID);
        List<Goods> GetGoodsListByCID(int cid, int countByOnePage, int currentPageIndex, int selectType, string uid, string sessionID);
        List<GoodsRelate> GetGoodsRelateListByGID(int gid, string uid, string sessionID);
        List<Goods> GetGoodsOfHistoryList(int firstCategoryID, string gids, string type, int currentPageIndex, string uid, string sessionID);
        int GetPageIndex(int thirdCategoryID, int gid, int countByOnePage, string uid, string sessionID);
        List<GoodsOfHistory> GetGoodsOfCategoryList(string gids, int level, string uid, string sessionID);
        /// <summary>
        /// MusicPlayList sets MiniOssUrlTemplate, passes a resource's Md5ByResource as goodsMD5 and
        /// writes the returned bytes to a temp file named by that hash.
        /// </summary>
        byte[] DownloadGoods(string uid, string sessionID, string goodsMD5);
        byte[] DownloadCategoryIcon(string uid, string sessionID, string iconMD5);
        /// <summary>
        /// Here and in the next method, sessionID comes before uid, unlike the other members.
        /// </summary>
        List<GoodsResources> GetResourcesListByGID(int gid, string sessionID, string uid);
        bool UpdateResourceDownCount(int rid, string sessionID, string uid);

        string ToolVersion { get; set; }
        string CategoryListUrlTemplate { get; set; }
        string CountByCIDUrlTemplate { get; set; }
        string GoodsListUrlTemplate { get; set; }
        string GoodsRelateUrlTemplate { get; set; }
        string GoodsOfHistoryUrlTemplate { get; set; }
        string PageIndexUrlTemplate { get; set; }
        string GoodsCategoryIDUrlTemplate { get; set; }
        string DownloadGoodsUrlTemplate { get; set; }
        string ResourcesListByGIDUrlTemplate { get; set; }
        string MiniOssUrlTemplate { get; set; }
        string UpdateResDownCountUrlTemplate { get; set; }
    }
}
