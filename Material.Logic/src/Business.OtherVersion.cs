/*
 * Fetches catalog data from a remote service (categories, goods counts and pages, related goods,
 * recently used goods, goods paths and resource lists), downloads package and icon bytes, and
 * keeps results in the shared SysCache. Each JSON fetch builds its URL with String.Format from a
 * template that the caller must first set through the properties. It sends the request through
 * HttpClient, and a status other than 200 or a WebException counts as failure and is logged
 * through SysLogs. Otherwise the JSON body is parsed and accepted only when its resultCode is 1.
 * Lists are cached under keys built from the arguments and reused only when the cached list is
 * non-empty, while downloads are checked against the MD5 the caller passes, both when read from
 * the byte cache and after fetching.
 */
using System;
using System.Collections.Generic;
using Material.Common;
using Material.Data;
using Material.LogicHead;
using System.Net;
using System.Collections;

namespace Material.Logic
{
    /// <summary>
    /// SysCache is reached through static members, so every instance of this class reads and writes
    /// the same cache entries; the instance itself holds only the templates and the tool version.
    /// </summary>
    public class Business : IBusiness
    {
       
        #region public defined
        /// <summary>
        /// Passed to every SysLogs error report and to Utils.GetOssUrl; it is separate from the
        /// toolVersion parameters that some methods put into their request URLs.
        /// </summary>
        private string _toolVersion;
        /// <summary>
        /// The template fields are composite format strings given to String.Format; a template
        /// still null when its method runs makes String.Format throw ArgumentNullException, so
        /// assign it through its property first.
        /// </summary>
        private string _categoryListUrlTemplate;
        private string _countByCIDUrlTemplate;
        private string _goodsListUrlTemplate;
        private string _goodsRelateUrlTemplate;
        private string _goodsOfHistoryUrlTemplate;
        private string _pageIndexUrlTemplate;
        private string _goodsCategoryIDUrlTemplate;
        private string _downloadGoodsUrlTemplate;
        private string _resourcesListByGIDUrlTemplate;
        /// <summary>
        /// Shared by both download methods, which turn it into a storage host only while the cache
        /// holds no host yet.
        /// </summary>
        private string _miniOssUrlTemplate;
        private string _updateResDownCountUrlTemplate;
        #endregion

        #region public Method
        /// <summary>
        /// Sets nothing: every template and the tool version start out null.
        /// </summary>
        public Business()
        {

        }
        /// <summary>
        /// Returns the visible child categories of pid from the cache entry keyed by pid's decimal
        /// text, such as "7" for pid 7. On a network, status or resultCode failure it returns an
        /// empty list without caching, so the next call asks the service again.
        /// </summary>
        public List<Category> GetCategoryListByPID(int pid, int level, string uid, string sessionID, string toolVersion)
        {
            int intStatusCode;
            List<Category> categoryList = new List<Category>();

            // Any entry under the key counts as a hit; the stored value is cast and returned
            // without checking its count.
            if (SysCache.KeyValueTable.ContainsKey(pid.ToString()))
            {
                categoryList = (List<Category>)SysCache.GetData(pid.ToString());
                return categoryList;
            }

            String url = "";
            Category category = null;
            Hashtable result = null;
            List<Hashtable> categoryHash = null;

            // For pid 0 only uid, sessionID and the language are format arguments; other pids pass
            // uid, sessionID, pid, level, the language and toolVersion as arguments 0 to 5.
            if (pid == 0)
                url = String.Format(_categoryListUrlTemplate, uid, sessionID, SysCache.LanguageTypeStr);
            else
                url = String.Format(_categoryListUrlTemplate, uid, sessionID, pid, level, SysCache.LanguageTypeStr, toolVersion);

            String s;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    s = httpClient.GetHttpContent(url, out intStatusCode);
                }
                // A non-200 response is logged and gives the empty list; only WebException is
                // caught, so other exceptions from the request reach the caller.
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取分类列表_StatusCode错误", 1, url, intStatusCode.ToString(), "business 389", 1);
                    }
                    return categoryList;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取分类列表_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 398", 1);
                }
                return categoryList;
            }
            result = JsonHelper.GetKeyValueTable(s);
            object objResultCode = JsonHelper.GetJsonObject(result["resultCode"], typeof(int));
            // The cast unboxes, so it succeeds only if GetJsonObject returned a boxed int; a value
            // other than 1 returns the empty list without logging. The same unboxing test appears
            // in every parsing method below.
            if ((int)objResultCode != 1)
            {
                return categoryList;
            }
            categoryHash = JsonHelper.GetKeyValueTableOfList(result["content"]);
           
            // Categories whose IsShow is false are dropped: three entries with one hidden give a
            // list of two.
            foreach (Hashtable hash in categoryHash)
            {
                category = new Category(hash);
                if (category.IsShow)
                    categoryList.Add(category);
            }

            // Only a non-empty list is stored, and an entry already present is kept rather than
            // overwritten; a response that is empty or entirely hidden is never cached.
            if (categoryList.Count > 0 && !SysCache.KeyValueTable.ContainsKey(pid.ToString()))
                SysCache.SetData(pid.ToString(), categoryList);
            // These Clear calls and null assignments release only the parsed JSON tables;
            // categoryList is left intact because it is the object just stored in the cache and
            // returned.
            objResultCode = null;
            s = null;
            url = null;
            if (result != null)
            {
                result.Clear();
                result = null;
            }
            if (categoryHash != null)
            {
                for (int i = 0; i < categoryHash.Count; i++)
                {
                    if (categoryHash[i] != null)
                    {
                        categoryHash[i].Clear();
                        categoryHash[i] = null;
                    }
                }
                categoryHash.Clear();
                categoryHash = null;
            }
            category = null;
            return categoryList;
        }

        /// <summary>
        /// Asks the service how many goods fall under cid for selectType, with no caching. 0 is
        /// returned on network, status or resultCode failure, so a failure cannot be told from a
        /// real count of 0.
        /// </summary>
        public int GetCountByCID(int cid, int selectType, string uid, string sessionID, string toolVersion)
        {
            int intStatusCode;
            int count = 0;
            String url = String.Format(_countByCIDUrlTemplate, uid, sessionID, cid, selectType, SysCache.LanguageTypeStr, toolVersion);
          
            String s;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    s = httpClient.GetHttpContent(url, out intStatusCode);
                }
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取分类对应物产数字_StatusCode错误", 1, url, intStatusCode.ToString(), "business 458", 1);
                    }
                    return count;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取分类对应物产数字_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 468", 1);
                }
                return count;
            }
            Hashtable result = JsonHelper.GetKeyValueTable(s);

            object objResultCode = JsonHelper.GetJsonObject(result["resultCode"], typeof(int));
            if ((int)objResultCode != 1)
            {
                return count;
            }
            // The count is read from the "result" field as text and parsed; a missing field throws
            // NullReferenceException and non-numeric text throws FormatException.
            count = Convert.ToInt32(result["result"].ToString());
            url = null;
            s = null;
            objResultCode = null;
            if (result != null)
            {
                result.Clear();
                result = null;
            }
            return count;
        }

        /// <summary>
        /// Returns one page of goods for cid and selectType. The cache key joins cid, selectType
        /// and currentPageIndex, so cid 5, type 1, page 2 gives
        /// "GetGoodsListByCID-cid:5-type:1-page:2"; countByOnePage is not part of the key.
        /// </summary>
        public List<Goods> GetGoodsListByCID(int cid, int countByOnePage, int currentPageIndex, int selectType, string uid, string sessionID, string toolVersion)
        {
            int intStatusCode;

            List<Goods> goodsList = (List<Goods>)SysCache.GetData("GetGoodsListByCID-cid:" + cid + "-type:" + selectType + "-page:" + currentPageIndex);
            if (goodsList != null && goodsList.Count != 0)
            {
                // A cached page is reused only when it is full: with countByOnePage 20, a cached
                // last page of 7 items is fetched again on every call.
                if(goodsList.Count == countByOnePage)
                        return goodsList;
            }

            goodsList = new List<Goods>();

            String url = String.Format(_goodsListUrlTemplate, uid, sessionID, currentPageIndex.ToString(), countByOnePage.ToString(), selectType.ToString(), cid.ToString(), SysCache.LanguageTypeStr, toolVersion);
            String s;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    s = httpClient.GetHttpContent(url, out intStatusCode);
                }
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取分类对应物产列表_StatusCode错误", 1, url, intStatusCode.ToString(), "business 545", 1);
                    }
                    return goodsList;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取分类对应物产列表_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 555", 1);
                }
                return goodsList;
            }
            Hashtable result = JsonHelper.GetKeyValueTable(s);

            object objResultCode = JsonHelper.GetJsonObject(result["resultCode"], typeof(int));
            // With a resultCode other than 1, the empty list is still cached below, while an empty
            // content returns early without caching.
            if ((int)objResultCode == 1)
            {
                List<Hashtable> goodsListHash = JsonHelper.GetKeyValueTableOfList(result["content"]);
                if (goodsListHash == null || goodsListHash.Count == 0)
                    return goodsList;
                for (int i = 0; i < goodsListHash.Count; i++)
                {
                    goodsList.Add(new Goods(goodsListHash[i]));
                }
            }
            // Overwrites any earlier entry for this key, including a shorter page that failed the
            // full-page test above.
            SysCache.SetData("GetGoodsListByCID-cid:" + cid + "-type:" + selectType + "-page:" + currentPageIndex, goodsList);
            if (result != null)
            {
                result.Clear();
                result = null;
            }
            return goodsList;
        }
        /// <summary>
        /// 获取物产关联相关物产列表
        /// </summary>
        /// <param name="gid"></param>
        /// <param name="uid"></param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        public List<GoodsRelate> GetGoodsRelateListByGID(int gid, string uid, string sessionID)
        {
            // Related goods are cached per gid only; uid and sessionID go into the URL but not
            // into the key, so a cached non-empty list is returned for any session.
            int intStatusCode;

            List<GoodsRelate> goodsRelateList = (List<GoodsRelate>)SysCache.GetData("GetGoodsRelateListByGID-gid:" + gid);
            if (goodsRelateList != null && goodsRelateList.Count != 0)
            {
                return goodsRelateList;
            }
            goodsRelateList = new List<GoodsRelate>();
            String url = String.Format(_goodsRelateUrlTemplate, uid, sessionID, gid, SysCache.LanguageTypeStr);
            String s;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    s = httpClient.GetHttpContent(url, out intStatusCode);
                }
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取物产下的相关物产列表_StatusCode错误", 1, url, intStatusCode.ToString(), "business 603", 1);
                    }
                    return goodsRelateList;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取物产下的相关物产列表_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 613", 1);
                }
                return goodsRelateList;
            }
            Hashtable result = JsonHelper.GetKeyValueTable(s);

            object objResultCode = JsonHelper.GetJsonObject(result["resultCode"], typeof(int));
            if ((int)objResultCode == 1)
            {
                List<Hashtable> goodsRelateListHash = JsonHelper.GetKeyValueTableOfList(result["content"]);
                if (goodsRelateListHash == null || goodsRelateListHash.Count == 0)
                    return goodsRelateList;
                for (int i = 0; i < goodsRelateListHash.Count; i++)
                {
                    goodsRelateList.Add(new GoodsRelate(goodsRelateListHash[i]));
                }
            }
            else
            {
                // A resultCode other than 1 yields null, which is cached and returned, so callers
                // must handle null as well as an empty list; because the hit test needs a
                // non-empty list, a cached null still leads to a new request next time.
                goodsRelateList = null;
            }

            SysCache.SetData("GetGoodsRelateListByGID-gid:" + gid, goodsRelateList);
            return goodsRelateList;
        }
        /// <summary>
        /// gids must not be null, because it is split before the cache lookup.
        /// </summary>
        public List<Goods> GetGoodsOfHistoryList(int firstCategoryID, string gids, string type, int currentPageIndex, string uid, string sessionID)
        {
            int intStatusCode;
            String[] goodsIDList = gids.Split(',');
            List<Goods> goodsList = (List<Goods>)SysCache.GetData("GetGoodsOfHistory firstCategoryID:" + firstCategoryID + "type:" + type + "page:" + currentPageIndex + "gids:" + gids);
            if (goodsList != null && goodsList.Count != 0)
            {
                // The cached list is reused only when its count equals the number of ids in gids:
                // "12,34,56" needs 3 items. firstCategoryID, type and currentPageIndex form the
                // cache key with gids and are not sent to the service.
                if (goodsList.Count == goodsIDList.Length)
                    return goodsList;
            }

            goodsList = new List<Goods>();
            // gids goes into the URL exactly as given, commas included; the split array serves
            // only the cache count test.
            String url = String.Format(_goodsOfHistoryUrlTemplate, uid, sessionID, gids, SysCache.LanguageTypeStr);
            String s;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    s = httpClient.GetHttpContent(url, out intStatusCode);
                }
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取最近使用的物产_StatusCode错误", 1, url, intStatusCode.ToString(), "business 668", 1);
                    }
                    return goodsList;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取最近使用的物产_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 678", 1);
                }
                return goodsList;
            }
            Hashtable result = JsonHelper.GetKeyValueTable(s);

            object objResultCode = JsonHelper.GetJsonObject(result["resultCode"], typeof(int));
            // A resultCode other than 1 caches an empty list, while an empty content returns
            // without caching; an empty cached list never counts as a hit.
            if ((int)objResultCode == 1)
            {
                List<Hashtable> goodsListHash = JsonHelper.GetKeyValueTableOfList(result["content"]);
                if (goodsListHash == null || goodsListHash.Count == 0)
                    return goodsList;
                for (int i = 0; i < goodsListHash.Count; i++)
                {
                    goodsList.Add(new Goods(goodsListHash[i]));
                }
            }
            SysCache.SetData("GetGoodsOfHistory firstCategoryID:" + firstCategoryID + "type:" + type + "page:" + currentPageIndex + "gids:" + gids, goodsList);
            return goodsList;
        }

        /// <summary>
        /// Asks which page of thirdCategoryID holds gid when each page has countByOnePage items.
        /// Nothing is cached, and 0 comes back on every failure as well as when the service answers
        /// 0.
        /// </summary>
        public int GetPageIndex(int thirdCategoryID, int gid, int countByOnePage, string uid, string sessionID)
        {
            int intStatusCode;
            int pageIndex = 0;
            String url = String.Format(_pageIndexUrlTemplate, uid, sessionID, gid, thirdCategoryID, countByOnePage, SysCache.LanguageTypeStr);
            String s;

            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    s = httpClient.GetHttpContent(url, out intStatusCode);
                }
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取物产所在页码_StatusCode错误", 1, url, intStatusCode.ToString(), "business 742", 1);
                    }
                    return pageIndex;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取物产所在页码_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 752", 1);
                }
                return pageIndex;
            }
            Hashtable result = JsonHelper.GetKeyValueTable(s);

            object objResultCode = JsonHelper.GetJsonObject(result["resultCode"], typeof(int));
            if ((int)objResultCode == 1)
            {
                // content is unboxed straight to int, so the service's page numbering is passed
                // through unchanged.
                pageIndex = (int)JsonHelper.GetJsonObject(result["content"], typeof(int));
            }
            return pageIndex;
        }
        /// <summary>
        /// Returns one GoodsOfHistory for each id the service reports for gids at the given level;
        /// only a non-empty cached list is reused.
        /// </summary>
        public List<GoodsOfHistory> GetGoodsOfCategoryList(string gids, int level, string uid, string sessionID)
        {
            int intStatusCode;
           
            Hashtable seaarchContent = new Hashtable();
            String[] gidArray = gids.Split(',');

            // The cache key uses the whole gids string and the level, so "12,34" and "12,56"
            // have separate entries. An empty gids gives the key "…gids:level:3" for level 3.
            List<GoodsOfHistory> goodsOfCategoryList = (List<GoodsOfHistory>)SysCache.GetData("GetGoodsOfCategoryList-gids:" + gids + "level:" + level);
            if (goodsOfCategoryList != null && goodsOfCategoryList.Count != 0)
            {
                return goodsOfCategoryList;
            }
            goodsOfCategoryList = new List<GoodsOfHistory>();
            String url = String.Format(_goodsCategoryIDUrlTemplate, sessionID, gids, level, SysCache.LanguageTypeStr);
            String s;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    s = httpClient.GetHttpContent(url, out intStatusCode);
                }
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取物产途径_StatusCode错误", 1, url, intStatusCode.ToString(), "business 800", 1);
                    }
                    return goodsOfCategoryList;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取物产途径_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 810", 1);
                }
                return goodsOfCategoryList;
            }
            Hashtable result = JsonHelper.GetKeyValueTable(s);

            object objResultCode = JsonHelper.GetJsonObject(result["resultCode"], typeof(int));
            if ((int)objResultCode == 1)
            {
                // Here content is read as an object whose keys are ids and whose values are
                // objects; result is reused to hold that inner table.
                result = JsonHelper.GetJsonKeyValueTableOfList(result["content"]);
                IEnumerator ie = result.Keys.GetEnumerator();
                while (ie.MoveNext())
                { 
                    String strKey = (String)ie.Current;
                    // A fresh table is built for each id, and every field of the inner object is
                    // converted to String before GoodsOfHistory reads it.
                    seaarchContent = new Hashtable();
                    Hashtable hash = JsonHelper.GetKeyValueTable(result[strKey].ToString());
                    foreach (string key in hash.Keys)
                    {
                        seaarchContent.Add(key, JsonHelper.GetJsonObject(hash[key], typeof(String)));
                    }
                    if (seaarchContent != null)
                    {
                        GoodsOfHistory goodsOfCategory = new GoodsOfHistory(seaarchContent);
                        // The ID comes from the outer key, not from the inner fields: key "12"
                        // gives ID 12, and a key that is not an integer makes Convert.ToInt32
                        // throw FormatException.
                        goodsOfCategory.ID = Convert.ToInt32(strKey);
                        goodsOfCategoryList.Add(goodsOfCategory);
                    }
                }
            }
            // Cached even when empty or when resultCode was not 1; an empty entry is not reused,
            // so the next call asks again.
            SysCache.SetData("GetGoodsOfCategoryList-gids:" + gids + "level:" + level, goodsOfCategoryList);
            return goodsOfCategoryList;
        }
        /// <summary>
        /// 下载安装包
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="sessionID"></param>
        /// <param name="goodsMD5"></param>
        /// <returns></returns>
        public byte[] DownloadGoods(string uid, String sessionID, String goodsMD5)
        {
            // An empty MD5 returns null at once; otherwise the MD5 is the byte-cache key, picks
            // the storage folder and is the checksum the bytes must match.
            if (goodsMD5 == "")
            {
                return null;
            }
            // A cached buffer is used only if its hash from Utils.GetStrMd5 equals goodsMD5; a
            // mismatch falls through to a download.
            byte[] buffer = SysCache.GetByteBuffer(goodsMD5);
            if (buffer != null && goodsMD5 == Utils.GetStrMd5(buffer))
            {
                return buffer;
            }
            String downloadUrl;
            // The storage host is resolved through Utils.GetOssUrl and kept under
            // "downloadMiniOssUrlList", a key DownloadCategoryIcon also uses, so whichever method
            // runs first fills it for both.
            if (SysCache.GetData("downloadMiniOssUrlList") != null )
            {
                downloadUrl = SysCache.GetData("downloadMiniOssUrlList").ToString();
            }
            else
            {
               downloadUrl = Utils.GetOssUrl(_miniOssUrlTemplate, _toolVersion);
               SysCache.SetData("downloadMiniOssUrlList", downloadUrl);
            }
            if (String.IsNullOrEmpty(downloadUrl))
                downloadUrl = "http://oss-cn-beijing.aliyuncs.com";
            buffer = null;
            // The first two MD5 characters form a folder, so "ab12cd…" maps to
            // deformation/goods/ab/ab12cd…; an MD5 shorter than two characters makes Substring
            // throw ArgumentOutOfRangeException, which is not caught here.
            String url = "http://" + downloadUrl + ".aliyuncs.com/" +  "deformation/goods/" + goodsMD5.Substring(0, 2) + "/" + goodsMD5;
            try
            {
                // WebClient with the default credentials loads the whole package into memory; an
                // empty body is logged and returned as is.
                WebClient webClient = new WebClient();
                webClient.Credentials = CredentialCache.DefaultCredentials;
                buffer = webClient.DownloadData(url);
                if (buffer == null || buffer.Length <= 0)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取解决方案_成功但无内容", 1, url, "无内容", "business 883", 1);
                    }
                    return buffer;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取解决方案_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 893", 1);
                }
                return buffer;
            }
            // Bytes that do not hash to goodsMD5 are logged and discarded, so callers get matching
            // bytes, or null or an empty array on failure.
            if (goodsMD5 != Utils.GetStrMd5(buffer))
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取解决方案_MD5不一致", 1, url, "MD5不一致", "business 897", 1);
                }
                return null;
            }
            
           // The file path is GetSavePath() joined to the MD5 with no separator inserted, so the
           // file lands in the intended folder only if the save path ends with one.
           Utils.SaveBytesToFile(SysCache.GetSavePath() + goodsMD5, buffer);
                    
            return buffer;
        }

        /// <summary>
        /// 分类图片下载
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="sessionID"></param>
        /// <param name="iconMD5"></param>
        /// <returns></returns>
        public byte[] DownloadCategoryIcon(string uid, String sessionID, String iconMD5)
        {
            // Follows the same cache, host and MD5 steps as DownloadGoods, but fetches through
            // HttpClient.GetHttpBytes and also treats a non-200 status as failure.
            int intStatusCode;
            if (iconMD5 == "")
            {
                return null;
            }
            byte[] buffer = SysCache.GetByteBuffer(iconMD5);
            if (buffer != null && iconMD5 == Utils.GetStrMd5(buffer))
            {
                return buffer;
            }
            String downloadUrl;
            if (SysCache.GetData("downloadMiniOssUrlList") != null)
            {
                downloadUrl = SysCache.GetData("downloadMiniOssUrlList").ToString();
            }
            else
            {
                downloadUrl = Utils.GetOssUrl(_miniOssUrlTemplate, _toolVersion);
                SysCache.SetData("downloadMiniOssUrlList", downloadUrl);
            }
            if (String.IsNullOrEmpty(downloadUrl))
                downloadUrl = "http://oss-cn-beijing.aliyuncs.com";
            buffer = null;
            // Icons use the same deformation/goods path and two-character folder as packages.
            String url = "http://" + downloadUrl + ".aliyuncs.com/" + "deformation/goods/" + iconMD5.Substring(0, 2) + "/" + iconMD5;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    buffer = httpClient.GetHttpBytes(url, out intStatusCode);
                }
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取分类图片下载_StatusCode错误", 1, url, intStatusCode.ToString(), "business 986", 1);
                    }
                    // After logging, a non-200 response returns whatever bytes GetHttpBytes
                    // produced.
                    return buffer;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取分类图片下载_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 996", 1);
                }
                return buffer;
            }
            // A null buffer is caught here too and logged under the MD5 mismatch message,
            // returning null.
            if (buffer == null || iconMD5 != Utils.GetStrMd5(buffer))
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取分类图片下载_MD5不一致", 1, url, "MD5不一致", "business 1000", 1);
                }
                return null;
            }
            
            Utils.SaveBytesToFile(SysCache.GetSavePath() + iconMD5, buffer);
            
            return buffer;
        }
        /// <summary>
        /// 根据物产ID,获取附件列表
        /// </summary>
        /// <param name="gid"></param>
        /// <param name="sessionID" ></param>
        /// <param name="uid" ></param>
        /// <returns></returns>
        public List<GoodsResources> GetResourcesListByGID(int gid, string sessionID, string uid)
        {

            // Resources are cached under gid alone; the request carries gid, sessionID and the
            // language as format arguments.
            String url;
            int intStatusCode;

            List<GoodsResources> goodsResourcesList = (List<GoodsResources>)SysCache.GetData("GetResourcesListByGID-gid:" + gid);
            if (goodsResourcesList != null && goodsResourcesList.Count != 0)
            {
                return goodsResourcesList;
            }

            goodsResourcesList = new List<GoodsResources>();
            url = String.Format(_resourcesListByGIDUrlTemplate, gid.ToString(), sessionID, SysCache.LanguageTypeStr);
            String s;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    s = httpClient.GetHttpContent(url, out intStatusCode);
                }
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "获取物产附件列表_StatusCode错误", 1, url, intStatusCode.ToString(), "business 1066", 1); ;
                    }
                    return goodsResourcesList;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "获取物产附件列表_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 1076", 1); ;
                }
                return goodsResourcesList;
            }
            Hashtable result = JsonHelper.GetKeyValueTable(s);

            object objResultCode = JsonHelper.GetJsonObject(result["resultCode"], typeof(int));
            if ((int)objResultCode == 1)
            {

                List<Hashtable> goodsResourcesListHash = JsonHelper.GetKeyValueTableOfList(result["content"]);
                if (goodsResourcesListHash == null || goodsResourcesListHash.Count == 0)
                    return goodsResourcesList;
                for (int i = 0; i < goodsResourcesListHash.Count; i++)
                {
                    goodsResourcesList.Add(new GoodsResources(goodsResourcesListHash[i]));
                }
            }
            else
            {
                // As with related goods, a resultCode other than 1 caches and returns null, and
                // the next call's non-empty test treats it as a miss.
                goodsResourcesList = null;
            }
            SysCache.SetData("GetResourcesListByGID-gid:" + gid, goodsResourcesList);
            return goodsResourcesList;
        }

        /// <summary>
        /// Reports one download of resource rid under goods gid and returns true only for
        /// resultCode 1; network and status failures are logged before returning false, a bad
        /// resultCode is not.
        /// </summary>
        public bool UpdateResourceDownCount(int rid, string sessionID, string uid, int gid)
        {
            int intStatusCode;
            String url = String.Format(_updateResDownCountUrlTemplate, sessionID, rid.ToString(), gid.ToString(), SysCache.LanguageTypeStr);
            String s;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    s = httpClient.GetHttpContent(url, out intStatusCode);
                    // Every "null" followed by CRLF is removed before parsing, so a body
                    // "null\r\n{…}" becomes "{…}".
                    s = s.Replace("null\r\n", "");
                }
                if (intStatusCode != 200)
                {
                    using (SysLogs lc = new SysLogs())
                    {
                        lc.SendErrorLog(_toolVersion, "更新物产附件下载数量_StatusCode错误", 1, url, intStatusCode.ToString(), "business 1151", 1); ;
                    }
                    return false;
                }
            }
            catch (WebException ex)
            {
                using (SysLogs lc = new SysLogs())
                {
                    lc.SendErrorLog(_toolVersion, "更新物产附件下载数量_msg=:" + ex.Message, 1, url, ((int)ex.Status).ToString(), "business 1162", 1); ;
                }
                return false;
            }
            Hashtable result = JsonHelper.GetKeyValueTable(s);

            object objResultCode = JsonHelper.GetJsonObject(result["resultCode"], typeof(int));
            if ((int)objResultCode == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears recently used goods entries for one category and type by searching for the text
        /// GetGoodsOfHistoryList puts in its keys; with firstCategoryID 3 and type "a" it looks for
        /// "firstCategoryID:3type:a", which does not match category 31 because "type:" must follow
        /// the 3 directly.
        /// </summary>
        public void ClearHistoryCache(int firstCategoryID, string type) {

            if (SysCache.KeyValueTable == null) return;

            // Matching keys are collected first so the table is not changed while its Keys
            // collection is being enumerated.
            List<String> keyList = new List<string>();
            foreach (string key in SysCache.KeyValueTable.Keys)
            {
                if (key.Contains("GetGoodsOfHistory firstCategoryID:" + firstCategoryID + "type:" + type)) {
                    keyList.Add(key);
                }
            }
            for (int i = 0; i < keyList.Count; i++)
            {
                // Values are set to null rather than removed, so the keys stay;
                // GetGoodsOfHistoryList, which needs a non-empty list, treats them as misses.
                SysCache.KeyValueTable[keyList[i]] = null;
            }


            
        }
        #endregion

        #region public Property
        /// <summary>
        /// Plain accessors over the fields above; the methods read the fields on each call, so a
        /// changed template affects the next request.
        /// </summary>
        public String ToolVersion
        {

            get
            {
                return _toolVersion;
            }

            set
            {
                _toolVersion = value;
            }
        }
        public String CategoryListUrlTemplate
        {

            get
            {
                return _categoryListUrlTemplate;
            }

            set
            {
                _categoryListUrlTemplate = value;
            }
        }
        public String CountByCIDUrlTemplate
        {

            get
            {
                return _countByCIDUrlTemplate;
            }

            set
            {
                _countByCIDUrlTemplate = value;
            }
        }
        public String GoodsListUrlTemplate
        {

            get
            {
                return _goodsListUrlTemplate;
            }

            set
            {
                _goodsListUrlTemplate = value;
            }
        }
        public String GoodsRelateUrlTemplate
        {

            get
            {
                return _goodsRelateUrlTemplate;
            }

            set
            {
                _goodsRelateUrlTemplate = value;
            }
        }
        public String GoodsOfHistoryUrlTemplate
        {

            get
            {
                return _goodsOfHistoryUrlTemplate;
            }

            set
            {
                _goodsOfHistoryUrlTemplate = value;
            }
        }
        public String PageIndexUrlTemplate
        {

            get
            {
                return _pageIndexUrlTemplate;
            }

            set
            {
                _pageIndexUrlTemplate = value;
            }
        }

        public String GoodsCategoryIDUrlTemplate
        {

            get
            {
                return _goodsCategoryIDUrlTemplate;
            }

            set
            {
                _goodsCategoryIDUrlTemplate = value;
            }
        }
        public String DownloadGoodsUrlTemplate
        {

            get
            {
                return _downloadGoodsUrlTemplate;
            }

            set
            {
                _downloadGoodsUrlTemplate = value;
            }
        }
        public String ResourcesListByGIDUrlTemplate
        {

            get
            {
                return _resourcesListByGIDUrlTemplate;
            }

            set
            {
                _resourcesListByGIDUrlTemplate = value;
            }
        }
        /// <summary>
        /// Read by Utils.GetOssUrl only while "downloadMiniOssUrlList" has no cached value;
        /// changing it later has no effect once a host is cached.
        /// </summary>
        public string MiniOssUrlTemplate
        {

            get
            {
                return _miniOssUrlTemplate;
            }

            set
            {
                _miniOssUrlTemplate = value;
            }
        }
        public string UpdateResDownCountUrlTemplate
        {

            get
            {
                return _updateResDownCountUrlTemplate;
            }

            set
            {
                _updateResDownCountUrlTemplate = value;
            }
        }
        #endregion
    }
}
