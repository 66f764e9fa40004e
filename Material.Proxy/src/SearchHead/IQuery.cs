/*
 * Declares the search service reached through ExecEnter: a count of matches and one page of
 * matches for a text within a category and type. ToolVersion and both URL templates are set before
 * calling.
 */
using System.Collections.Generic;
using Material.Data;

namespace Material.SearchHead
{
    /// <summary>
    /// 搜索服务模块的接口；由 Material.Search.Query 实现，ExecEnter 加载。
    /// </summary>
    public interface IQuery
    {
        int SearchGoodsCount(string searchContent, Category category, string type, string uid, string sessionID);
        List<Goods> SearchGoodsList(string searchContent, Category category, string type, int countOfOnePage, int pageIndex, string uid, string sessionID);

        string ToolVersion { get; set; }
        string SearchGoodsCountUrlTemplate { get; set; }
        string SearchGoodsListUrlTemplate { get; set; }
    }
}
