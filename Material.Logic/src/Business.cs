/*
 * Implements IBusiness as a client for a remote material library. Each public method fills one of
 * the URL templates with the caller's uid, session id and query values, fetches it through
 * HttpClient, and turns the JSON reply into model objects. A reply is used only when the HTTP
 * status is 200 and its JSON "code" field is 1. A non-200 status or a WebException is logged
 * through SysLogs with the tool version, and the method returns early with the default it already
 * holds. Each list-returning method checks SysCache first under a key built from its arguments and
 * stores what it fetched there. The two download methods share one base address cached under
 * "nginx_server". Every template and ToolVersion must be set through the properties before a call,
 * because string.Format throws on a null format.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Material.Data;
using Material.Common;
using Material.LogicHead;

namespace Material.Logic
{
    //逻辑实现都在这里实现，接口在Material.LogicHead里
    public class Business : IBusiness
    {
        /// <summary>
        /// Passed as the first argument of every SysLogs.SendErrorLog call here. It is also passed
        /// to Utils.GetOssUrl when resolving the download base address.
        /// </summary>
        private string _toolVersion;
        /// <summary>
        /// Formatted with two arguments when pid is 0 and with four otherwise. string.Format throws
        /// FormatException when a placeholder index exceeds the arguments supplied, so the pid 0
        /// call can only fill {0} and {1}.
        /// </summary>
        private string _categoryListUrlTemplate;
        /// <summary>
        /// Placeholders in order: uid, sessionID, cid, selectType.
        /// </summary>
        private string _countByCIDUrlTemplate;
        /// <summary>
        /// Placeholders in order: uid, sessionID, page index, page size, selectType, cid, all
        /// passed as strings.
        /// </summary>
        private string _goodsListUrlTemplate;
        /// <summary>
        /// Placeholders in order: uid, sessionID, gid.
        /// </summary>
        private string _goodsRelateUrlTemplate;
        /// <summary>
        /// Placeholders in order: uid, sessionID, then the raw comma-separated gids string.
        /// </summary>
        private string _goodsOfHistoryUrlTemplate;
        /// <summary>
        /// Placeholders in order: uid, sessionID, gid, thirdCategoryID, countByOnePage.
        /// </summary>
        private string _pageIndexUrlTemplate;
        /// <summary>
        /// Placeholders in order: sessionID, gids, level. Unlike the other list templates, it takes
        /// no uid.
        /// </summary>
        private string _goodsCategoryIDUrlTemplate;
        private string _downloadGoodsUrlTemplate;
        /// <summary>
        /// Placeholders in order: gid, then sessionID. The id comes first here, unlike most
        /// templates.
        /// </summary>
        private string _resourcesListByGIDUrlTemplate;
        /// <summary>
        /// Given to Utils.GetOssUrl together with the tool version to obtain the base address that
        /// both download methods append file paths to.
        /// </summary>
        private string _miniOssUrlTemplate;
        /// <summary>
        /// Placeholders in order: sessionID, then the resource id as a string.
        /// </summary>
        private string _updateResDownCountUrlTemplate;

        /// <summary>
        /// All fields start null; they are filled only through the properties at the end of the
        /// class.
        /// </summary>
        public Business() { }

        #region 公开资料库工具 服务函数

        /// <summary>获取一级分类列表</summary>
        public List<Category> GetCategoryListByPID(int pid, int level, string uid, string sessionID)
        {
            // Categories are cached under the bare pid text, so pid 7 uses the key "7". The other
            // methods use prefixed keys.
            List<Category> categorylist;
            Category category;
            Hashtable keyValueTable;
            List<Hashtable> keyValueTableOfList;
            int ret;
            string url, content;
            object code;
            //先从Cache缓存获取
            if (SysCache.KeyValueTable.ContainsKey(pid.ToString()))
            {
                categorylist = (List<Category>)SysCache.GetData(pid.ToString());
                return categorylist;
            }

            categorylist = new List<Category>();

            // pid 0 asks for the top level and sends only uid and session. Any other pid also
            // sends pid and level.
            if (pid == 0)
            {
                url = string.Format(_categoryListUrlTemplate, uid, sessionID);
            }
            else
            {
                url = string.Format(_categoryListUrlTemplate, uid, sessionID, pid, level);
            }

            // Only WebException is caught. Success is decided by the status that GetHttpContent
            // reports through ret, and any value other than 200 is logged and gives the empty
            // list.
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                }
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调用分类列表接口报错", 1, url, ret.ToString(), "", 1);
                    }
                    return categorylist;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    // httpex.Status is a WebExceptionStatus value. It is logged as its integer in
                    // the slot that otherwise carries the HTTP status code.
                    syslog.SendErrorLog(_toolVersion, string.Format("调用分类列表接口出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return categorylist;
            }

            // The reply must be a JSON object with "code" and "data". Code 1 is required before
            // "data" is read as an array of objects. Any other code returns the empty list
            // uncached.
            keyValueTable = JsonHelper.GetKeyValueTable(content);
            code = JsonHelper.GetJsonObject(keyValueTable["code"], typeof(int));
            if ((int)code != 1)
            {
                return categorylist;
            }
            keyValueTableOfList = JsonHelper.GetKeyValueTableOfList(keyValueTable["data"]);

            // Only categories whose IsShow is true are kept, so hidden ones reach neither the
            // cache nor the caller.
            foreach (Hashtable kv in keyValueTableOfList)
            {
                category = new Category(kv);
                if (category.IsShow)
                {
                    categorylist.Add(category);
                }
            }
            // An empty result is not cached, so the next call for the same pid asks the server
            // again. The key is checked once more before SetData.
            if (categorylist.Count > 0)
            {
                if (!(SysCache.KeyValueTable.ContainsKey(pid.ToString())))
                {
                    SysCache.SetData(pid.ToString(), categorylist);
                }
            }

            // After this point the parsed tables are emptied and their references dropped. A
            // Category that kept a reference to its kv table would see it empty, so the
            // constructor has to copy what it needs.
            code = null;
            content = null;
            url = null;
            if (keyValueTable != null)
            {
                keyValueTable.Clear();
                keyValueTable = null;
            }
            if (keyValueTableOfList != null)
            {
                for (int i = 0; i < keyValueTableOfList.Count; i++)
                {
                    if (keyValueTableOfList[i] != null)
                    {
                        keyValueTableOfList[i].Clear();
                        keyValueTableOfList[i] = null;
                    }
                }
                keyValueTableOfList.Clear();
                keyValueTableOfList = null;
            }
            category = null;

            // The same list instance that was placed in the cache is returned.
            return categorylist;
        }

        /// <summary>根据分类返回符合条件的个数</summary>
        public int GetCountByCID(int cid, int selectType, string uid, string sessionID)
        {
            // 0 is also the result of every failure path, so a failed call looks the same as a
            // real count of zero.
            int count = 0;
            string url = string.Format(_countByCIDUrlTemplate, uid, sessionID, cid, selectType);

            int ret;
            string content;
            content = null;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                }
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调用获取当前筛选条件下总数接口报错", 1, url, ret.ToString(), "", 1);
                    }
                    return count;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("调用获取当前筛选条件下总数接口出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return count;
            }

            Hashtable keyValueTable;
            keyValueTable = JsonHelper.GetKeyValueTable(content);
            object code;
            code = JsonHelper.GetJsonObject(keyValueTable["code"], typeof(int));
            if ((int)code != 1)
            {
                return count;
            }
            // "data" is turned to text and parsed with Convert.ToInt32, so a JSON number 42 or the
            // string "42" both give 42. Text that is not an integer throws FormatException, which
            // is not caught here.
            count = Convert.ToInt32(keyValueTable["data"].ToString());

            url = null;
            content = null;
            code = null;
            if (keyValueTable != null)
            {
                keyValueTable.Clear();
                keyValueTable = null;
            }

            return count;
        }


        /// <summary>获取资料列表</summary>
        public List<Goods> GetGoodsListByCID(int cid, int countByOnePage, int currentPageIndex, int selectType, string uid, string sessionID)
        {
            List<Goods> goodslist;
            // Example key for cid 5, selectType 2, page 3: "GOODS_LIST_5_GROUP_2_PAGE_3". The page
            // size is not part of the key. A cached page is reused only when it holds exactly
            // countByOnePage items, so a shorter final page is fetched again on every call.
            goodslist = (List<Goods>)SysCache.GetData("GOODS_LIST_" + cid + "_GROUP_" + selectType + "_PAGE_" + currentPageIndex);
            if (goodslist != null)
            {
                if (goodslist.Count != 0)
                {
                    if (goodslist.Count == countByOnePage)
                    { 
                        return goodslist;
                    }
                }
            }

            goodslist = new List<Goods>();
            // Argument order must match the template: page index comes before page size, and cid
            // comes last.
            string url = string.Format(_goodsListUrlTemplate,
                uid,
                sessionID,
                currentPageIndex.ToString(),
                countByOnePage.ToString(),
                selectType.ToString(),
                cid.ToString());

            int ret;
            string content;
            content = null;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                }
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调用资料列表接口报错", 1, url, ret.ToString(), "", 1);
                    }
                    return goodslist;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("调用资料列表接口出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return goodslist;
            }

            Hashtable keyValueTable;
            keyValueTable = JsonHelper.GetKeyValueTable(content);
            // When code is not 1 the list stays empty but is still cached below. The Count checks
            // at the top stop an empty entry from being served.
            if ((int)(JsonHelper.GetJsonObject(keyValueTable["code"], typeof(int))) == 1)
            {
                List<Hashtable> keyValueTableOfList = JsonHelper.GetKeyValueTableOfList(keyValueTable["data"]);
                if (keyValueTableOfList != null)
                {
                    for (int i = 0; i < keyValueTableOfList.Count; i++)
                    {
                        goodslist.Add(new Goods(keyValueTableOfList[i]));
                    }
                }
            }

            // This overwrites whatever was stored under the key, including a short list that the
            // cache check rejected.
            SysCache.SetData("GOODS_LIST_" + cid + "_GROUP_" + selectType + "_PAGE_" + currentPageIndex, goodslist);
            if (keyValueTable != null)
            {
                keyValueTable.Clear();
                keyValueTable = null;
            }

            return goodslist;
        }

        /// <summary>获取资料关联列表</summary>
        public List<GoodsRelate> GetGoodsRelateListByGID(int gid, string uid, string sessionID)
        {
            List<GoodsRelate> goodsRelatelist;
            // The key prefix is spelled "GOODS_RALATE_LIST_", and any other reader of this entry
            // must use the same spelling. A non-empty cached list is returned whatever its length.
            goodsRelatelist = (List<GoodsRelate>)SysCache.GetData("GOODS_RALATE_LIST_" + gid);
            if (goodsRelatelist != null)
            {
                if (goodsRelatelist.Count != 0)
                {
                    return goodsRelatelist;
                }
            }

            goodsRelatelist = new List<GoodsRelate>();
            string url = string.Format(_goodsRelateUrlTemplate,
                uid,
                sessionID,
                gid);

            int ret;
            string content;
            content = null;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                }
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调用获取资料关联接口报错", 1, url, ret.ToString(), "", 1);
                    }
                    return goodsRelatelist;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("调用获取资料关联接口出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return goodsRelatelist;
            }

            Hashtable keyValueTable;
            keyValueTable = JsonHelper.GetKeyValueTable(content);
            if ((int)(JsonHelper.GetJsonObject(keyValueTable["code"], typeof(int))) == 1)
            {
                List<Hashtable> keyValueTableOfList = JsonHelper.GetKeyValueTableOfList(keyValueTable["data"]);
                if (keyValueTableOfList != null)
                {
                    for (int i = 0; i < keyValueTableOfList.Count; i++)
                    {
                        goodsRelatelist.Add(new GoodsRelate(keyValueTableOfList[i]));
                    }
                }
            }
            else
            {
                // A code other than 1 gives null, not an empty list. That null is cached and
                // returned, so callers must handle null here. The null check above treats it as a
                // miss on the next call.
                goodsRelatelist = null;
            }

            SysCache.SetData("GOODS_RALATE_LIST_" + gid, goodsRelatelist);

            return goodsRelatelist;
        }

        /// <summary>获取资料历史资料信息</summary>
        public List<Goods> GetGoodsOfHistoryList(int firstCategoryID, string gids, string type, int currentPageIndex, string uid, string sessionID)
        {
            // gids is split only to count ids for the cache check. The request itself sends the
            // raw string. firstCategoryID, type and currentPageIndex shape the cache key only and
            // never reach the URL.
            string gidsTest = gids;
            string[] gidsList = gidsTest.Split(new char[] { ',' });
            List<Goods> goodslist;
            goodslist = (List<Goods>)SysCache.GetData("CATEGORY_ID_" + firstCategoryID + "_GROUP_" + type + "_PAGE_" + currentPageIndex + "_GIDS_" + gids);
            if (goodslist != null)
            {
                if (goodslist.Count != 0)
                {
                    // The key includes category, type, page and the ids themselves. A cached
                    // list is also reused only when its length matches the number of
                    // comma-separated ids: "12,34,56" needs exactly 3 items.
                    if (goodslist.Count == gidsList.Length)
                    {
                        return goodslist;
                    }
                }
            }
            goodslist = new List<Goods>();
            // Only uid, sessionID and gids are sent, so two calls that differ only in category,
            // type or page get the same server reply under different cache keys.
            string url = string.Format(_goodsOfHistoryUrlTemplate,
                uid,
                sessionID,
                gids);

            int ret;
            string content;
            content = null;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                }
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调用获取资料历史接口报错", 1, url, ret.ToString(), "", 1);
                    }
                    return goodslist;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("调用获取资料历史接口出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return goodslist;
            }

            Hashtable keyValueTable;
            keyValueTable = JsonHelper.GetKeyValueTable(content);
            if ((int)(JsonHelper.GetJsonObject(keyValueTable["code"], typeof(int))) == 1)
            {
                List<Hashtable> keyValueTableOfList = JsonHelper.GetKeyValueTableOfList(keyValueTable["data"]);
                if (keyValueTableOfList != null)
                {
                    for (int i = 0; i < keyValueTableOfList.Count; i++)
                    {
                        goodslist.Add(new Goods(keyValueTableOfList[i]));
                    }
                }
            }
            // Stored even when empty or when code is not 1. The count check against
            // gidsList.Length at the top decides whether the entry is ever reused.
            SysCache.SetData("CATEGORY_ID_" + firstCategoryID + "_GROUP_" + type + "_PAGE_" + currentPageIndex + "_GIDS_" + gids, goodslist);

            return goodslist;
        }

        /// <summary>根据资料ID列表和分类ID返回资料分页页码</summary>
        public int GetPageIndex(int thirdCategoryID, int gid, int countByOnePage, string uid, string sessionID)
        {
            // Not cached. It returns 0 on a non-200 status, on a WebException, or when code is not
            // 1.
            int pageindex = 0;

            string url = string.Format(_pageIndexUrlTemplate, uid, sessionID, gid, thirdCategoryID, countByOnePage);

            int ret;
            string content = null;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                }

                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调用根据资料ID列表和分类ID返回资料分页页码接口报错", 1, url, ret.ToString(), "", 1);
                    }
                    return pageindex;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("调用根据资料ID列表和分类ID返回资料分页页码接口出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return pageindex;
            }

            Hashtable keyValueTable;
            keyValueTable = JsonHelper.GetKeyValueTable(content);
            if ((int)(JsonHelper.GetJsonObject(keyValueTable["code"], typeof(int))) == 1)
            {
                // "data" must convert to an int through GetJsonObject. The cast unboxes the result
                // directly.
                pageindex = (int)(JsonHelper.GetJsonObject(keyValueTable["data"], typeof(int)));
            }

            return pageindex;
        }


        /// <summary>批量获取资料信息</summary>
        public List<GoodsOfHistory> GetGoodsOfCategoryList(string gids, int level, string uid, string sessionID)
        {
            string[] gidsTest = gids.Split(new char[] { ',' });
            List<GoodsOfHistory> goodsOfHBList;
            // The full gids list and the level form the cache key, so only an identical request
            // gets the same cached list.
            goodsOfHBList = (List<GoodsOfHistory>)SysCache.GetData("GOODS_CATEGORY_ID_" + gids + "_LEVEL_" + level);
            if (goodsOfHBList != null)
            {
                if (goodsOfHBList.Count != 0)
                {
                        return goodsOfHBList;
                }
            }



            // Any non-empty cached list is returned without comparing its length to the number of
            // ids.
            goodsOfHBList = new List<GoodsOfHistory>();
            // The template receives no uid; the uid parameter is ignored by this method.
            string url = string.Format(_goodsCategoryIDUrlTemplate,
                sessionID,
                gids,
                level);

            Hashtable keyValueTable;
            int ret;
            string content;
            content = null;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                }
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调用根据资料ID列表和分类ID返回资料分页页码接口报错", 1, url, ret.ToString(), "", 1);
                    }
                    return goodsOfHBList;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("调用根据资料ID列表和分类ID返回资料分页页码接口出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return goodsOfHBList;
            }

            // Here "data" is an object keyed by goods id, not an array. Each key's value is parsed
            // again as its own JSON object, and every field in it is converted to a string. The
            // key then becomes the ID, so data {"15": {...}} yields one GoodsOfHistory with ID 15.
            Hashtable resultTable = JsonHelper.GetKeyValueTable(content);
            if ((int)(JsonHelper.GetJsonObject(resultTable["code"], typeof(int))) == 1)
            {
                resultTable = JsonHelper.GetJsonKeyValueTableOfList(resultTable["data"]);
                // Convert.ToInt32 below throws FormatException for a key that is not an integer,
                // and nothing here catches it.
                foreach (string key in resultTable.Keys)
                {
                        keyValueTable = new Hashtable();
                        Hashtable willPutIntoKeyValueTable = JsonHelper.GetKeyValueTable(resultTable[key].ToString());
                        foreach (string willPutIntoKey in willPutIntoKeyValueTable.Keys)
                        {
                        keyValueTable.Add(willPutIntoKey, JsonHelper.GetJsonObject(willPutIntoKeyValueTable[willPutIntoKey], typeof(string)));
                        }

                        GoodsOfHistory goodsOfhistory = new GoodsOfHistory(keyValueTable);
                        goodsOfhistory.ID = Convert.ToInt32(key);
                        goodsOfHBList.Add(goodsOfhistory);
                }

            }

            // Cached even when empty. An empty list fails the Count check above, so the next
            // identical call fetches again.
            SysCache.SetData("GOODS_CATEGORY_ID_" + gids + "_LEVEL_" + level, goodsOfHBList);
            return goodsOfHBList;
        }

        /// <summary>下载资料</summary>
        public byte[] DownloadGoods(string uid, string sessionID, string goodsMD5)
        {
            // An empty hash returns null right away. The path building below uses Substring(0, 2),
            // so the hash needs at least two characters.
            if (goodsMD5 == "")
                return null;

            // A locally held buffer is returned only when Utils.GetStrMd5 of its bytes equals
            // goodsMD5. A copy that does not match is downloaded again.
            byte[] buffer = SysCache.GetByteBuffer(goodsMD5);

            if (buffer != null)
            {
                if (goodsMD5 == Utils.GetStrMd5(buffer))
                {
                    return buffer;
                }
            }

            string url;
            // The base address is resolved once through GetOssUrl and kept in SysCache under
            // "nginx_server". DownloadCategoryIcon reads and writes the same entry.
            if (SysCache.GetData("nginx_server") != null)
            {
                url = SysCache.GetData("nginx_server").ToString();
            }
            else 
            {
                url = Utils.GetOssUrl(_miniOssUrlTemplate, _toolVersion);
                SysCache.SetData("nginx_server", url);
            }

            // If no base address is available, a fixed fallback base is used.
            if (string.IsNullOrEmpty(url))
            {
                url = "http://203.0.113.10/files/material";
            }
            buffer = null;

            // The first two characters of the hash pick a subfolder. A hash "ab12cd" becomes base
            // + "/ab/ab12cd".
            url = url + "/" + goodsMD5.Substring(0, 2) + "/" + goodsMD5;
            int ret;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    buffer = http.GetHttpBytes(url, out ret);
                }
                // On a non-200 status the bytes from GetHttpBytes are logged as a failure and
                // returned without being written to disk.
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "下载资料发生错误！", 1, url, ret.ToString(), "", 1);
                    }
                    return buffer;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("下载资料出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return buffer;
            }

            // Only a 200 response is saved. The file name is the hash itself, placed under the
            // path from SysCache.GetSavePath.
            Utils.SaveBytesToFile(SysCache.GetSavePath()+goodsMD5, buffer);

            return buffer;
        }

        /// <summary>下载缩略图</summary>
        public byte[] DownloadCategoryIcon(string uid, string sessionID, string iconMD5)
        {
            // Same flow as DownloadGoods, applied to the icon hash. Both methods share the cached
            // base address, the fallback base and the save folder, so files with equal hashes land
            // in the same place.
            if (iconMD5 == "")
                return null;

            byte[] buffer = SysCache.GetByteBuffer(iconMD5);

            if (buffer != null)
            {
                if (iconMD5 == Utils.GetStrMd5(buffer))
                {
                    return buffer;
                }
            }

            string url;
            if (SysCache.GetData("nginx_server") != null)
            {
                url = SysCache.GetData("nginx_server").ToString();
            }
            else
            {
                url = Utils.GetOssUrl(_miniOssUrlTemplate, _toolVersion);
                SysCache.SetData("nginx_server", url);
            }
            if (string.IsNullOrEmpty(url))
            {
                url = "http://203.0.113.10/files/material";
            }
            buffer = null;

            // Example: icon hash "9f03e1" is fetched from base + "/9f/9f03e1".
            url = url + "/" + iconMD5.Substring(0, 2) + "/" + iconMD5;
            int ret;

            try
            {
                using (HttpClient http = new HttpClient())
                {
                    buffer = http.GetHttpBytes(url, out ret);
                }
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "下载缩略图发生错误！", 1, url, ret.ToString(), "", 1);
                    }
                    return buffer;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("下载缩略图出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return buffer;
            }

            // Saved only after a 200 status, under the save path plus the icon hash.
            Utils.SaveBytesToFile(SysCache.GetSavePath() + iconMD5, buffer);

            return buffer;
        }

        /// <summary>下载素材列表</summary>
        public List<GoodsResources> GetResourcesListByGID(int gid, string sessionID, string uid)
        {
            List<GoodsResources> goodsResourceslist;
            // Cached per gid. Any non-empty cached list is returned regardless of its size.
            goodsResourceslist = (List<GoodsResources>)SysCache.GetData("GOODS_RESOURCE_LIST_" + gid);

            if (goodsResourceslist != null)
            {
                if (goodsResourceslist.Count != 0)
                {
                    return goodsResourceslist;
                }
            }

            goodsResourceslist = new List<GoodsResources>();
            // gid is passed first as a string, then sessionID. The uid parameter is not sent.
            string url = string.Format(_resourcesListByGIDUrlTemplate,
                "" + gid,
                sessionID);

            int ret;
            string content;
            content = null;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                }
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调用素材列表接口报错", 1, url, ret.ToString(), "", 1);
                    }
                    return goodsResourceslist;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("调用素材列表接口出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return goodsResourceslist;
            }

            Hashtable keyValueTable;
            keyValueTable = JsonHelper.GetKeyValueTable(content);
            if ((int)(JsonHelper.GetJsonObject(keyValueTable["code"], typeof(int))) == 1)
            {
                List<Hashtable> keyValueTableOfList = JsonHelper.GetKeyValueTableOfList(keyValueTable["data"]);
                if (keyValueTableOfList != null)
                {
                    for (int i = 0; i < keyValueTableOfList.Count; i++)
                    {
                        goodsResourceslist.Add(new GoodsResources(keyValueTableOfList[i]));
                    }
                }
            }
            else
            {
                // A code other than 1 gives null, not an empty list. It is cached and returned, as
                // in GetGoodsRelateListByGID.
                goodsResourceslist = null;
            }

            SysCache.SetData("GOODS_RESOURCE_LIST_" + gid, goodsResourceslist);

            return goodsResourceslist;
        }
        /// <summary>修改资料对应素材的下载次数</summary>
        public bool UpdateResourceDownCount(int rid, string sessionID, string uid)
        {
            // Not cached, because each call is meant to act on the server. The result is true only
            // for a 200 status with code 1.
            string url = string.Format(_updateResDownCountUrlTemplate,sessionID,""+rid);
            string content;
            int ret;
            
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    content = http.GetHttpContent(url, out ret);
                    // NUL characters are removed from the body before JSON parsing. This runs
                    // inside the try block, so it happens before the status check.
                    content = content.Replace("\0", "");

                }
                if (ret != 200)
                {
                    using (SysLogs syslog = new SysLogs())
                    {
                        syslog.SendErrorLog(_toolVersion, "调取修改资料对应素材的下载次数发生错误！", 1, url, ret.ToString(), "", 1);
                    }
                    return false;
                }
            }
            catch (System.Net.WebException httpex)
            {
                using (SysLogs syslog = new SysLogs())
                {
                    syslog.SendErrorLog(_toolVersion, string.Format("调取修改资料对应素材的下载次数出现网络错误！ -> {0}", httpex.Message), 1, url, ((int)httpex.Status).ToString(), "", 1);
                }
                return false;
            }

            Hashtable keyValueTable;
            keyValueTable = JsonHelper.GetKeyValueTable(content);
            // Only "code" is inspected; any "data" in the reply is ignored.
            if ((int)(JsonHelper.GetJsonObject(keyValueTable["code"], typeof(int))) != 1)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 资料库工具属性
        // 工具版本号
        public string ToolVersion
        { get { return _toolVersion; } set { _toolVersion = value; } }
        /// <summary>
        /// Each template here is a composite format string used by string.Format in the matching
        /// method. The argument order in that call defines what {0}, {1} and the other placeholders
        /// mean.
        /// </summary>
        public string CategoryListUrlTemplate
        { get { return _categoryListUrlTemplate; } set { _categoryListUrlTemplate = value; } }
        public string CountByCIDUrlTemplate
        { get { return _countByCIDUrlTemplate; } set { _countByCIDUrlTemplate = value; } }
        public string GoodsListUrlTemplate
        { get { return _goodsListUrlTemplate; } set { _goodsListUrlTemplate = value; } }
        public string GoodsRelateUrlTemplate
        { get { return _goodsRelateUrlTemplate; } set { _goodsRelateUrlTemplate = value; } }
        public string GoodsOfHistoryUrlTemplate
        { get { return _goodsOfHistoryUrlTemplate; } set { _goodsOfHistoryUrlTemplate = value; } }
        public string PageIndexUrlTemplate
        { get { return _pageIndexUrlTemplate; } set { _pageIndexUrlTemplate = value; } }
        public string GoodsCategoryIDUrlTemplate
        { get { return _goodsCategoryIDUrlTemplate; } set { _goodsCategoryIDUrlTemplate = value; } }
        public string DownloadGoodsUrlTemplate
        { get { return _downloadGoodsUrlTemplate; } set { _downloadGoodsUrlTemplate = value; } }
        public string ResourcesListByGIDUrlTemplate
        { get { return _resourcesListByGIDUrlTemplate; } set { _resourcesListByGIDUrlTemplate = value; } }
        /// <summary>
        /// The value assigned here is used only when the "nginx_server" cache entry is absent.
        /// After the first download the cached base address takes over.
        /// </summary>
        public string MiniOssUrlTemplate
        { get { return _miniOssUrlTemplate; } set { _miniOssUrlTemplate = value; } }
        public string UpdateResDownCountUrlTemplate
        { get { return _updateResDownCountUrlTemplate; } set { _updateResDownCountUrlTemplate = value; } }
        #endregion
    }
}
