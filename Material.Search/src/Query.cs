/*
 * Fetches from a remote HTTP search service either a product count or one page of products,
 * filling configurable URL templates with the user, session, search text, type, category and
 * current language. Both searches return an empty result (0 or an empty list) when their template
 * is null, when the status is not 200, or when a WebException is thrown. The last two cases are
 * logged with the tool version. Product pages are cached in SysCache and served from the cache
 * only when the cached page is full.
 */
using System.Collections;
using System.Collections.Generic;
using Material.Common;
using Material.Data;
using Material.SearchHead;

namespace Material.Search
{
    public class Query : IQuery
    {
        // 工具库版本号
        string _toolVersion = null;
        // 搜索商品数量模板
        string _searchGoodsCountUrlTemplate = null;
        // 搜索商品数据模板
        string _searchGoodsListUrlTemplate = null;

        /// <summary>
        /// 搜索商品数量
        /// </summary>
        public int SearchGoodsCount(string searchContent, Category category, string type, string uid, string sessionID)
        {
            int retCode = 0;

            int count = 0;

            if (_searchGoodsCountUrlTemplate == null)
                return 0;

            // Template placeholders are {0} uid, {1} sessionID, {2} search text, {3} type, {4}
            // category ID and {5} language, so the configured count template must use these
            // indices.
            string url = string.Format(_searchGoodsCountUrlTemplate, uid, sessionID, searchContent, type, category.ID,
                SysCache.LanguageTypeStr);
            string result;

            Hashtable ht;
            try
            {
                using (var http = new HttpClient())
                {
                    result = http.GetHttpContent(url, out retCode);
                }

                // Every status other than 200, including other 2xx codes, counts as a failure.
                if (retCode != 200)
                {
                    using (var log = new SysLogs())
                        log.SendErrorLog(_toolVersion, "搜索商品，请求错误：", 1, url, retCode.ToString(), "//", 1);

                    return count;
                }
            }
            catch (System.Net.WebException ex)
            {
                // The logged code is the numeric WebExceptionStatus, not an HTTP status.
                using (var log = new SysLogs())
                    log.SendErrorLog(_toolVersion, string.Format("搜索商品，请求错误：{0}", ex.Message), 1, url,
                        ((int)ex.Status).ToString(), "//", 1);
                return count;
            }

            ht = JsonHelper.GetKeyValueTable(result);
            // Msg is read as the count only when Success parses to 1. Convert.ToInt32 throws
            // FormatException if Msg is not integer text, and nothing here catches it.
            if ((int)JsonHelper.GetJsonObject(ht["Success"], typeof(int)) == 1)
                count = System.Convert.ToInt32(ht["Msg"].ToString());

            if (ht != null)
            {
                ht.Clear();
                ht = null;
            }

            return count;
        }

        public List<Goods> SearchGoodsList(string searchContent, Category category, string type, int countOfOnePage,
            int pageIndex, string uid, string sessionID)
        {
            int retCode = 0;
            Hashtable ht;
            List<Hashtable> goodsTables;
            List<Goods> list;
            // The cache key holds search text, category ID, type, uid, language and page index;
            // session and page size are left out, so a cached page is reused across
            // them.
            list = (List<Goods>)SysCache.GetData("SearchResult/" + searchContent + "/" + category.ID + "/" + type +
                                                 "/" + uid + "/" + SysCache.LanguageTypeStr + "/Page" + pageIndex);
            // A cached page is reused only if it is non-empty and holds exactly countOfOnePage
            // items. For example, a final page of 7 goods with a page size of 20 misses the cache
            // on every call and is fetched again.
            if (list != null && list.Count > 0 && list.Count == countOfOnePage)
                return list;

            list = new List<Goods>();

            if (_searchGoodsListUrlTemplate == null)
                return list;

            // Here {5} is the page size, {6} the page index and {7} the language.
            string url = string.Format(_searchGoodsListUrlTemplate, uid, sessionID, searchContent, type, category.ID,
                countOfOnePage, pageIndex, SysCache.LanguageTypeStr);
            string result;
            try
            {
                using (var http = new HttpClient())
                {
                    result = http.GetHttpContent(url, out retCode);
                }

                if (retCode != 200)
                {
                    using (var log = new SysLogs())
                        log.SendErrorLog(_toolVersion, "搜索商品，请求错误：", 1, url, retCode.ToString(), "//", 1);

                    return list;
                }
            }
            catch (System.Net.WebException ex)
            {
                using (var log = new SysLogs())
                    log.SendErrorLog(_toolVersion, string.Format("搜索商品，请求错误：{0}", ex.Message), 1, url,
                        ((int)ex.Status).ToString(), "//", 1);
                return list;
            }

            ht = JsonHelper.GetKeyValueTable(result);
            if ((int)JsonHelper.GetJsonObject(ht["Success"], typeof(int)) == 1)
            {
                // Each entry of ValueList becomes one Goods, in the order the service returns
                // them.
                goodsTables = JsonHelper.GetKeyValueTableOfList(ht["ValueList"]);
                for (int i = 0; i < goodsTables.Count; i++)
                    list.Add(new Goods(goodsTables[i]));
            }

            // The list is stored even when Success is not 1. An empty list stored this way is
            // rejected by the cache check above, so the next call requests it again.
            SysCache.SetData("SearchResult/" + searchContent + "/" + category.ID + "/" + type + "/" + uid + "/" +
                             SysCache.LanguageTypeStr + "/Page" + pageIndex, list);

            url = null;
            result = null;

            if (ht != null)
            {
                ht.Clear();
                ht = null;
            }

            return list;
        }

        /// <summary>
        /// The templates must be set through these properties before either search can return
        /// anything but an empty result.
        /// </summary>
        public string ToolVersion { get => _toolVersion; set => _toolVersion = value; }
        public string SearchGoodsCountUrlTemplate { get => _searchGoodsCountUrlTemplate; set => _searchGoodsCountUrlTemplate = value; }
        public string SearchGoodsListUrlTemplate { get => _searchGoodsListUrlTemplate; set => _searchGoodsListUrlTemplate = value; }
    }
}
