/*
 * Acts as the client-side model of a goods mall. It requests category trees, goods lists, search
 * results, resource lists, page positions and purchases from web endpoints, sending the user's
 * session id, then parses the JSON replies into Category, Good, Resources and searchItem objects.
 * Most requests run as asynchronous fetch tasks: the success or error handler parses the reply and
 * raises the matching ...Over event, while bought goods, buying and sub-goods loading block and
 * return values directly. State shared across calls includes cateList keyed by parent id, listGood
 * (the lookup behind GetGoodById), searchList from the last parsed page, and OldbelongHt, a
 * per-big-category record of downloaded goods that is persisted to disk. oldGoodsRemberInit has to
 * run before updateGoodDown or oldGoodsSearch, and CloseMallForm saves that record back to disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Mall_New
{
    public class MallClassNew
    {
        /// <summary>
        /// Maps a parent category id to the List&lt;Category&gt; from the latest reply for that id.
        /// The key is 0 for the top level. A repeat query for the same id replaces the stored list.
        /// </summary>
        private Hashtable cateList = new Hashtable();
        private MelvoBex.Mall.MallMain_New main;
        public RENVALOR.AsyncTask.AsyncFetchurlTask AftSGoods;
        /// <summary>
        /// Holds the number of goods ids that the last oldGoodsSearch call put into its request. It
        /// is reset to 0 at the start of every call, so it stays 0 when that big category has no
        /// remembered goods.
        /// </summary>
        public int gdcount;
        public Hashtable CateList
        {
            get
            {
                return cateList;
            }
            set
            {
                cateList = value;
            }
        }

        /// <summary>
        /// Serves as the lookup pool for GetGoodById. QueryGoods replaces the whole pool, while
        /// each old-goods page reply only appends goods whose id is not already found.
        /// </summary>
        private List<Good> listGood = new List<Good>();

        public List<Good> ListGood
        {
            get
            {
                return listGood;
            }
            set
            {
                listGood = value;
            }
        }

        /// <summary>
        /// Maps a big category id to a List&lt;int&gt; of distinct category ids. MakerBelong
        /// rebuilds it from scratch on each call.
        /// </summary>
        public Hashtable Belong
        {
            get
            {
                return belong;
            }
            set
            {
                belong = value;
            }
        }

        /// <summary>
        /// Maps a big category id to a List of remembered downloaded-goods items.
        /// oldGoodsRemberInit loads it from disk, updateGoodDown extends it, oldGoodsSearch pages
        /// through it and CloseMallForm saves it.
        /// </summary>
        public Hashtable OldbelongHt
        {
            get
            {
                return oldbelongHt;
            }
            set
            {
                oldbelongHt = value;
            }
        }

        /// <summary>
        /// Holds one searchItem per reply row that carries a goods_id, built by MakerBelong.
        /// getGoodsCountByCidBid counts over this list.
        /// </summary>
        public List<searchItem> CateHasGoods
        {
            get
            {
                return cateHasGoods;
            }
            set
            {
                cateHasGoods = value;
            }
        }

        /// <summary>
        /// Points at the remembered list of one big category. AftoldPage_eventSuccess looks up
        /// items here by gid to store their page position.
        /// </summary>
        public List<Mall.Main_F_New.OldGoodsItem> OldList
        {
            get
            {
                return oldList;
            }
            set
            {
                oldList = value;
            }
        }

        public Hashtable titleName
        {
            get
            {
                return titlename;
            }
            set
            {
                titlename = value;
            }
        }

        /// <summary>
        /// Raised with true or false when a category list or category-membership reply has been
        /// handled. Every success and error path of those requests raises it.
        /// </summary>
        public event QueryCategoryOverEvent QueryCategoryOver;

        protected virtual void OnQueryCategoryOver(bool e)
        {
            if (QueryCategoryOver != null)
                QueryCategoryOver(this, e);
        }

        /// <summary>
        /// Starts an asynchronous category request and returns at once; the result arrives through
        /// QueryCategoryOver. The level argument is only sent for child lists, that is, when pcid
        /// is not 0.
        /// </summary>
        public void QueryCategoryByPcid(int pcid, int level = 1)
        {
            RENVALOR.AsyncTask.AsyncFetchurlTask aftQCategory = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            aftQCategory.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQCategory_eventError);
            aftQCategory.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQCategory_eventSuccess);

            // The success handler reads this tag back to know under which cateList key the parsed
            // list belongs.
            aftQCategory.Tag = pcid;

            // A pcid of 0 asks for the top-level list with no cid. Any other value asks for the
            // children of that category at the given level, for example cid=12&level=2.
            if (pcid == 0)
                aftQCategory.load(TempVar.cgUrl + "/tool/goods_category/get_top_category_list?uid=" + TempVar.uInfo.UID + "&sessionid=" + Root.TempVar.uInfo.SessionId, false, false, "");
            else
                aftQCategory.load(TempVar.cgUrl + "/tool/goods_category/get_child_category_list?uid=" + TempVar.uInfo.UID + "&sessionid=" + Root.TempVar.uInfo.SessionId + "&cid=" + pcid + "&level=" + level, false, false, "");
        }

        /// <summary>
        /// Parses the reply and, when ret is 1, stores the visible categories under the requesting
        /// pcid before raising QueryCategoryOver(true).
        /// </summary>
        public void AftQCategory_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            try
            {
                RENVALOR.AsyncTaskEvent.TaskEventFetchurl taskevent = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
                Hashtable hash = Root.WebClass.jsonToHash(taskevent.content);
                // Both success and failure are reported through QueryCategoryOver.
                if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
                {
                    // The task tag holds the pcid given to QueryCategoryByPcid, which becomes the
                    // cateList key.
                    int id = Convert.ToInt32(t.Task.Tag.ToString());
                    // Hashtable.Add throws on a key that already exists, so when the same pcid is
                    // queried again the indexer replaces the list instead.
                    if (cateList[id] == null)
                    {
                        cateList.Add(id, MakerCategoryList((Newtonsoft.Json.Linq.JToken)hash["list"]));
                    }
                    else
                    {
                        cateList[id] = MakerCategoryList((Newtonsoft.Json.Linq.JToken)hash["list"]);
                    }
                    OnQueryCategoryOver(true);
                }
                else
                    OnQueryCategoryOver(false);
            }
            catch
            {
                // Any failure while parsing or casting the reply, such as a missing ret or a list
                // that is not a JSON array, ends here and reports false.
                OnQueryCategoryOver(false);
            }
        }

        // 获取分类隶属关系
        private void Aff_cateBelong_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // Rebuilds Belong and CateHasGoods from the reply list through MakerBelong, then
            // raises QueryCategoryOver with the outcome. Unlike the category handler it has no try
            // block, so a parse failure propagates to the caller.
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl taskevent = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
            Hashtable hash = Root.WebClass.jsonToHash(taskevent.content);
            if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
            {
                MakerBelong((Newtonsoft.Json.Linq.JToken)hash["list"]);
                OnQueryCategoryOver(true);
            }
            else
                OnQueryCategoryOver(false);
        }

        private void Aff_cateBelong_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            OnQueryCategoryOver(false);
        }

        private void AftQCategory_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            OnQueryCategoryOver(false);
        }

        /// <summary>
        /// Converts a JSON array into Category objects and keeps only those whose Show is true. A
        /// null or JSON-null token gives an empty list. Each element must be a JSON object, or the
        /// cast throws.
        /// </summary>
        public List<Category> MakerCategoryList(Newtonsoft.Json.Linq.JToken json)
        {
            List<Category> list = new List<Category>();
            if (json == null || json.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                return list;
            Newtonsoft.Json.Linq.JArray array = (Newtonsoft.Json.Linq.JArray)json;
            foreach (Newtonsoft.Json.Linq.JToken job in array)
            {
                Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)job;
                Hashtable hash = Root.WebClass.AllHashToString(Root.WebClass.jsonToHash(jo));
                Category cate = new Category(hash);
                if (cate.Show)
                    list.Add(cate);
            }
            return list;
        }

        // 生成分类相关商品列表
        public void MakerBelong(Newtonsoft.Json.Linq.JToken json)
        {
            // Both collections are replaced before the null check, so a missing list leaves Belong
            // and CateHasGoods empty rather than holding stale data.
            belong = new Hashtable();
            cateHasGoods = new List<searchItem>();
            if (json == null || json.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                return;
            Newtonsoft.Json.Linq.JArray array = (Newtonsoft.Json.Linq.JArray)json;
            foreach (Newtonsoft.Json.Linq.JToken job in array)
            {
                Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)job;

                Hashtable hash = Root.WebClass.AllHashToString(Root.WebClass.jsonToHash(jo));
                if (hash == null)
                    continue;

                // Convert.ToInt32 returns 0 for a null object, so a row without category_id or
                // bigCategory_id is filed under id 0.
                int cid = Convert.ToInt32(hash["category_id"]);

                int bigCid = Convert.ToInt32(hash["bigCategory_id"]);


                // Groups category ids by big category while skipping repeats. For example, rows
                // (big 5, cid 12), (5, 12) and (5, 13) give belong[5] = [12, 13].
                if (belong[bigCid] == null)
                {
                    belong.Add(bigCid, new List<int>() { cid });
                }
                else
                {
                    List<int> list = (List<int>)belong[bigCid];
                    if (list.IndexOf(cid) == -1)
                    {
                        list.Add(cid);
                        belong[bigCid] = list;
                    }
                }
                // Only rows that name a goods_id add an entry to CateHasGoods. Category-only rows
                // still count toward Belong.
                if (hash["goods_id"] != null)
                {
                    int goodId = Convert.ToInt32(hash["goods_id"]);
                    searchItem search = new searchItem(goodId, cid, bigCid);
                    if (cateHasGoods.IndexOf(search) == -1)
                        cateHasGoods.Add(search);
                }
            }
        }
        /// <summary>
        /// 获取分类下的素材数量
        /// </summary>
        /// <param name="cid">父次分类</param>
        /// <param name="bigcid">大分类，为-1时不做判断</param>
        public int getGoodsCountByCidBid(int cid, int bigcid = -1)
        {
            // Counts the CateHasGoods entries in category cid. With bigcid left at -1, the big
            // category is ignored. For example, entries (cid 12, big 5), (12, 6) and (13, 5) give
            // 2 for cid 12, and 1 for cid 12 with bigcid 5.
            int goodCount = 0;
            foreach (searchItem search in cateHasGoods)
            {
                if (bigcid == -1)
                {
                    if (search.Cid == cid)
                    {
                        goodCount++;
                    }
                }
                else
                {
                    if (search.Cid != -1 && search.Cid == cid && search.Bigcid == bigcid)
                    {
                        goodCount++;
                    }
                }
            }
            return goodCount;
        }

        /// <summary>
        /// Raised with true or false once a QueryGoods reply has been handled.
        /// </summary>
        public event QueryGoodsOverEvent QueryGoodsOver;

        protected virtual void OnQueryGoodsOver(bool e)
        {
            if (QueryGoodsOver != null)
                QueryGoodsOver(this, e);
        }

        /// <summary>
        /// Requests the goods base-info list (op=5) asynchronously. On success, the handler
        /// replaces listGood with the parsed goods.
        /// </summary>
        public void QueryGoods()
        {
            RENVALOR.AsyncTask.AsyncFetchurlTask aftQGoods = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            aftQGoods.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQGoods_eventError);
            aftQGoods.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQGoods_eventSuccess);
            aftQGoods.load(WebClass.getBaseUrl() + "oapi_goods_baseinfo.php?sessionid=" + TempVar.uInfo.SessionId + "&op=5", false, false, "");
        }
        public void AftQGoods_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            try
            {
                RENVALOR.AsyncTaskEvent.TaskEventFetchurl taskevent = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
                Hashtable hash = Root.WebClass.jsonToHash(taskevent.content);
                if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
                {
                    // Must run before QueryGoodsOver(true), so that subscribers already see the
                    // new listGood through GetGoodById.
                    GetJsonList((Newtonsoft.Json.Linq.JToken)hash["list"]);
                    OnQueryGoodsOver(true);
                    return;
                }
                OnQueryGoodsOver(false);
            }
            catch
            {
                OnQueryGoodsOver(false);
            }

        }
        private void AftQGoods_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            OnQueryGoodsOver(false);
        }
        /// <summary>
        /// Replaces listGood with a fresh list before the null check, so a missing reply list
        /// leaves it empty. Every Good is added whatever its Show value.
        /// </summary>
        public void GetJsonList(Newtonsoft.Json.Linq.JToken json)
        {
            listGood = new List<Good>();
            if (json == null || json.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                return;
            Newtonsoft.Json.Linq.JArray array = (Newtonsoft.Json.Linq.JArray)json;
            foreach (Newtonsoft.Json.Linq.JToken job in array)
            {
                Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)job;
                Hashtable hash = Root.WebClass.AllHashToString(Root.WebClass.jsonToHash(jo));
                Good good = new Good(hash);
                listGood.Add(good);
            }
        }

        // 查询已购商品的gid 
        public List<int> QueryBuysGid()
        {
            // Blocks on a synchronous request. The result is the list of bought goods ids when ret
            // is 1, an empty list when the reply parses to an empty hash, and null when ret is not
            // 1 or anything throws.
            try
            {
                Hashtable hash = Root.WebClass.jsonToHash(Root.WebClass.requestURL(WebClass.getBaseUrl() + "oapi_goods_bought.php?sessionid=" + TempVar.uInfo.SessionId));
                if (hash.Count > 0)
                {
                    if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
                    {
                        return GetCidList((Newtonsoft.Json.Linq.JToken)hash["list"]);
                    }
                    return null;
                }
                return new List<int>();
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Raised with the category id in place of a sender and the goods ids of that category, or
        /// null on failure.
        /// </summary>
        public event QueryCGoodsOverEvent QueryCGoodsOver;
        protected virtual void OnQueryCGoodsOver(int cid, List<int> e)
        {
            if (QueryCGoodsOver != null)
                QueryCGoodsOver(cid, e);
        }
        /// <summary>
        ///  请求cid下所有的商品
        /// </summary>
        /// <param name="cid">二次分类id</param>
        public void QueryGoodsCid(int cid, int bigcid = -1)
        {
            // Requests all goods ids of category cid (op=2), adding bigcid only when it is not -1.
            // The cid is kept as the task tag for the handler. An exception while setting up the
            // request is swallowed and raises no event.
            try
            {
                RENVALOR.AsyncTask.AsyncFetchurlTask aftQCGoods = new RENVALOR.AsyncTask.AsyncFetchurlTask();
                aftQCGoods.Tag = cid;
                aftQCGoods.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQCGoods_eventError);
                aftQCGoods.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQCGoods_eventSuccess);
                string url = WebClass.getBaseUrl() + "oapi_goods_belongto.php?sessionid=" + TempVar.uInfo.SessionId + "&op=2&cid=" + cid + (bigcid == -1 ? "" : ("&bigcid=" + bigcid));

                aftQCGoods.load(url, false, false, "");
            }
            catch
            {

            }
        }
        /// <summary>
        /// On ret 1, parses the goods ids. It reports them at once when Main_F_New.GoodsOver is
        /// set; otherwise it defers them through a timer until that flag becomes true. Any other
        /// ret, or a failure, reports null for the tagged cid.
        /// </summary>
        public void AftQCGoods_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            try
            {
                if (t == null)
                    return;
                RENVALOR.AsyncTaskEvent.TaskEventFetchurl taskevent = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
                Hashtable hash = Root.WebClass.jsonToHash(taskevent.content);
                if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
                {
                    List<int> list = GetCidList((Newtonsoft.Json.Linq.JToken)hash["list"]);
                    // While Main_F_New.GoodsOver is false, the ids are held back. A timer with an
                    // interval of 100 keeps polling the flag through att_eventTick.
                    if (!Mall.Main_F_New.GoodsOver)
                    {
                        RENVALOR.AsyncTask.AsyncTimerTask att = new RENVALOR.AsyncTask.AsyncTimerTask();
                        // The timer tag carries the cid and the parsed list as a two-element
                        // array, because the tick handler has no other way to reach them.
                        att.Tag = new object[] { t.Task.Tag, list };
                        att.eventTick += new RENVALOR.AsyncTaskEvent.TaskEventHandler(att_eventTick);
                        att.start(100);
                    }
                    else
                    {
                        OnQueryCGoodsOver((int)t.Task.Tag, list);
                    }
                    return;
                }
                OnQueryCGoodsOver((int)t.Task.Tag, null);
            }
            catch
            {
                if (t.Task == null)
                    return;
                OnQueryCGoodsOver((int)t.Task.Tag, null);
            }
        }

        /// <summary>
        /// Runs on each timer tick. It does nothing until Main_F_New.GoodsOver is true, then raises
        /// QueryCGoodsOver once with the stored cid and list and stops the timer, so the event
        /// fires a single time.
        /// </summary>
        public void att_eventTick(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            RENVALOR.AsyncTask.AsyncTimerTask att = (RENVALOR.AsyncTask.AsyncTimerTask)t.Task;
            object[] values = (object[])t.Task.Tag;

            if (Mall.Main_F_New.GoodsOver)
            {
                List<int> list = (List<int>)values[1];
                OnQueryCGoodsOver((int)values[0], list);
                att.stop();
            }
        }

        private void AftQCGoods_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            OnQueryCGoodsOver((int)t.Task.Tag, null);
        }

        // 生成Good列表
        public List<Good> MakerGoodList(Newtonsoft.Json.Linq.JToken json, int smallid = 0, int cid = 0, int page = 0)
        {
            // Parses a goods page into visible Goods and, as a side effect, replaces searchList
            // with one searchItem per row. That includes rows whose Good is hidden.
            List<Good> list = new List<Good>();
            searchList = new List<searchItem>();
            if (json == null || json.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                return list;
            Newtonsoft.Json.Linq.JArray array = (Newtonsoft.Json.Linq.JArray)json;
            foreach (Newtonsoft.Json.Linq.JToken job in array)
            {
                Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)job;
                Hashtable hash = Root.WebClass.AllHashToString(Root.WebClass.jsonToHash(jo));
                Good good = new Good(hash);

                searchItem searchObj = new searchItem(hash);

                if (searchObj != null)
                    searchList.Add(searchObj);

                if (good.Show)
                    list.Add(good);
            }
            // Caches the page's searchItems under a key built from the arguments. For example,
            // smallid 3, cid 12 and page 0 give "cid_3_12_page_0".
            TempVar.Cache.Add_Msg("cid_" + smallid + "_" + cid + "_page_" + page, searchList);
            return list;
        }

        public event QueryResOverEvent QueryResOver;
        protected virtual void OnQueryResOver(int gid, List<Resources> e)
        {
            if (QueryResOver != null)
                QueryResOver(gid, e);
        }

        /// <summary>
        /// Parses the resource list for the goods id held in the task tag and raises QueryResOver
        /// with that id and the list. It passes null when ret is missing or not 1, or when parsing
        /// fails.
        /// </summary>
        public void AftQRes_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            try
            {
                if (t == null)
                    return;
                RENVALOR.AsyncTaskEvent.TaskEventFetchurl taskevent = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
                Hashtable hash = Root.WebClass.jsonToHash(taskevent.content);
                // ret is read as an object first, so a reply without ret takes the failure branch
                // instead of throwing on the cast.
                object ret = Root.WebClass.JPropertyToObj(hash["ret"], typeof(int));
                if (ret != null && (int)ret == 1)
                {
                    List<Resources> list = GetJsonListRes((Newtonsoft.Json.Linq.JToken)hash["list"]);
                    OnQueryResOver((int)t.Task.Tag, list);
                }
                else
                {
                    OnQueryResOver((int)t.Task.Tag, null);
                }
            }
            catch
            {
                OnQueryResOver((int)t.Task.Tag, null);

            }
        }

        private void AftQRes_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            OnQueryResOver((int)t.Task.Tag, null);
        }

        /// <summary>
        /// Requests the resources of goods gid (op=2), with gid as the tag that the handlers pass
        /// on as the event sender.
        /// </summary>
        public void QueryResGid(int gid)
        {
            RENVALOR.AsyncTask.AsyncFetchurlTask aftQRes = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            aftQRes.Tag = gid;
            aftQRes.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQRes_eventError);
            aftQRes.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQRes_eventSuccess);
            // Without user info no request is sent, and QueryResOver is never raised for this gid.
            if (TempVar.uInfo != null)
                aftQRes.load(WebClass.getBaseUrl() + "oapi_goods_resource.php?sessionid=" + TempVar.uInfo.SessionId + "&op=2&gid=" + gid, false, false, "");
        }
        /// <summary>
        /// Converts each element of a JSON array into a Resources object. A null or JSON-null token
        /// gives an empty list.
        /// </summary>
        public List<Resources> GetJsonListRes(Newtonsoft.Json.Linq.JToken json)
        {
            List<Resources> list = new List<Resources>();
            if (json == null || json.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                return list;
            Newtonsoft.Json.Linq.JArray array = (Newtonsoft.Json.Linq.JArray)json;
            foreach (Newtonsoft.Json.Linq.JToken job in array)
            {
                Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)job;
                Hashtable hash = Root.WebClass.AllHashToString(Root.WebClass.jsonToHash(jo));
                Resources res = new Resources(hash);
                list.Add(res);
            }
            return list;
        }


        /// <summary>
        /// Describes one downloadable resource of a goods item, filled from a flattened reply row.
        /// </summary>
        [Serializable]
        public class Resources
        {
            private int id = 0;

            public int Id
            {
                get { return id; }
                set { id = value; }
            }
            private int goods_id = 0;

            public int Goods_id
            {
                get { return goods_id; }
                set { goods_id = value; }
            }
            private string resmd5 = "";

            public string Resmd5
            {
                get { return resmd5; }
                set { resmd5 = value; }
            }
            private string extra = "";

            public string Extra
            {
                get { return extra; }
                set { extra = value; }
            }
            private string introduce = "";

            public string Introduce
            {
                get { return introduce; }
                set { introduce = value; }
            }
            private int musicTime = 0;

            public int MusicTime
            {
                get { return musicTime; }
                set { musicTime = value; }
            }

            /// <summary>
            /// Requires resmd5 and extra in the row, since ToString on a missing value throws. A
            /// missing id or goods_id becomes 0, and missing introduce or music_time fall back to
            /// "" and 0.
            /// </summary>
            public Resources(Hashtable hash)
            {
                id = Convert.ToInt32(hash["id"]);
                goods_id = Convert.ToInt32(hash["goods_id"]);
                resmd5 = hash["resmd5"].ToString();
                extra = hash["extra"].ToString();
                if (hash["introduce"] == null)
                    introduce = "";
                else
                    introduce = hash["introduce"].ToString();
                if (hash["music_time"] != null)
                {
                    musicTime = Convert.ToInt32(hash["music_time"].ToString());
                }
            }
        }

        /// <summary>
        /// Describes one category node. Compare and CompareTo order by order_id, so
        /// List&lt;Category&gt;.Sort() puts categories in ascending order_id.
        /// </summary>
        [Serializable]
        public class Category : IComparer<Category>, IComparable<Category>
        {
            private int id = 0;


            public int Id
            {
                get { return id; }
                set { id = value; }
            }

            private int order_id = 0;

            public int Order_id
            {
                get { return order_id; }
                set { order_id = value; }
            }


            private int parent_id = 0;

            public int Parent_id
            {
                get { return parent_id; }
                set { parent_id = value; }
            }
            private string name = "";

            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            private bool show = false;

            public bool Show
            {
                get { return show; }
                set { show = value; }
            }
            private string extra = "";

            public string Extra
            {
                get { return extra; }
                set { extra = value; }
            }
            private int level = 0;

            public int Level
            {
                get { return level; }
                set { level = value; }
            }
            private string cate_name;

            public string Cate_name
            {
                get { return cate_name; }
                set { cate_name = value; }
            }

            private string pic_md5;

            public string Pic_md5
            {
                get { return pic_md5; }
                set { pic_md5 = value; }
            }

            private int goods_count;

            public int Goods_count
            {
                get { return goods_count; }
                set { goods_count = value; }
            }

            /// <summary>
            /// A null hash leaves every field at its default. A row without name throws. The fields
            /// parent_id, extra, level, identify_name and pic_md5 are optional.
            /// </summary>
            public Category(Hashtable hash)
            {
                if (hash == null)
                    return;
                id = Convert.ToInt32(hash["id"]);
                order_id = Convert.ToInt32(hash["order_id"]);
                name = hash["name"].ToString();
                if (hash["parent_id"] != null)
                    parent_id = Convert.ToInt32(hash["parent_id"]);
                // A missing shown value counts as visible. A value of 0 hides the category, and
                // any other number shows it. For example, "0" gives false and "1" gives true.
                show = hash["shown"] != null ? Convert.ToInt32(hash["shown"]) == 0 ? false : true : true;

                if (hash["extra"] != null)
                    extra = hash["extra"].ToString();
                if (hash["level"] != null)
                    level = Convert.ToInt32(hash["level"]);

                if (hash["identify_name"] != null)
                    cate_name = hash["identify_name"].ToString();

                if (hash["pic_md5"] != null)
                    pic_md5 = hash["pic_md5"].ToString();
                else
                    pic_md5 = "";

                // goods_count is only read below the top level. A level 1 or level 0 category
                // keeps a goods count of 0.
                if (level > 1)
                    goods_count = Convert.ToInt32(hash["goods_count"]);
            }

            /// <summary>
            /// Builds a category directly from values rather than from a reply row, with an empty
            /// picture md5 and a goods count that defaults to 0.
            /// </summary>
            public Category(int id, int parent_id, string cate_name, string name, int level, bool show, int goods_count = 0)
            {
                this.id = id;
                Parent_id = parent_id;
                Cate_name = cate_name;
                Name = name;
                Level = level;
                Show = show;
                Pic_md5 = "";
                Goods_count = goods_count;
            }

            /// <summary>
            /// Compares only order_id, so two categories with the same order_id compare as equal
            /// whatever their other fields.
            /// </summary>
            public int Compare(Category s1, Category s2)
            {
                return s1.order_id.CompareTo(s2.order_id);
            }

            public int CompareTo(Category s)
            {
                return this.Compare(this, s);
            }




        }

        /// <summary>
        /// Describes one goods item parsed from a reply row. SidList holds its sub-goods ids once
        /// LoadSid has run.
        /// </summary>
        [Serializable]
        public class Good
        {
            private int id;

            public int Id
            {
                get { return id; }
                set { id = value; }
            }

            private List<int> sidList = new List<int>();

            public List<int> SidList
            {
                get { return sidList; }
                set { sidList = value; }
            }

            private string name;

            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            private string desc;

            public string Desc
            {
                get { return desc; }
                set { desc = value; }
            }
            private bool show;

            public bool Show
            {
                get { return show; }
                set { show = value; }
            }
            private int price;

            public int Price
            {
                get { return price; }
                set { price = value; }
            }
            private int attr;

            public int Attr
            {
                get { return attr; }
                set { attr = value; }
            }
            private string base_url;

            public string Base_url
            {
                get { return base_url; }
                set { base_url = value; }
            }
            private string extra;

            public string Extra
            {
                get { return extra; }
                set { extra = value; }
            }

            private bool hasDoll;

            public bool HasDoll
            {
                get { return hasDoll; }
                set { hasDoll = value; }
            }

            public Good(Hashtable hash)
            {
                HashToGood(hash);
            }

            /// <summary>
            /// Clears SidList and fills it with the sub_goods_id of each array element. A null or
            /// JSON-null token leaves the list empty.
            /// </summary>
            public void GetSidList(Newtonsoft.Json.Linq.JToken json)
            {
                sidList.Clear();
                if (json == null || json.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                    return;
                Newtonsoft.Json.Linq.JArray array = (Newtonsoft.Json.Linq.JArray)json;
                foreach (Newtonsoft.Json.Linq.JToken job in array)
                {
                    Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)job;
                    Hashtable hash = Root.WebClass.AllHashToString(Root.WebClass.jsonToHash(jo));
                    sidList.Add(Convert.ToInt32(hash["sub_goods_id"]));
                }
            }

            /// <summary>
            /// Reads the id from gid when present, otherwise from id. Rows without name, intro or
            /// extra throw, because ToString is called on the missing value. A missing attr or
            /// hasDoll becomes 0.
            /// </summary>
            public void HashToGood(Hashtable hash)
            {
                if (hash == null)
                    return;
                if (hash["gid"] != null)
                    id = Convert.ToInt32(hash["gid"]);
                else
                    id = Convert.ToInt32(hash["id"]);
                name = hash["name"].ToString();
                desc = hash["intro"].ToString();
                // Every parsed Good starts visible and with price 0, so the Show filters in
                // MakerGoodList and GetGoodById only drop goods whose Show was set false later.
                show = true;
                price = 0;
                attr = Convert.ToInt32(hash["attr"]);
                if (hash["base_url"] != null)
                    base_url = hash["base_url"].ToString();
                else
                    base_url = "";
                extra = hash["extra"].ToString();
                // Only the value 1 counts as having a doll. Any other value, or a missing one,
                // gives false.
                hasDoll = Convert.ToInt32(hash["hasDoll"]) == 1;
            }

            /// <summary>
            /// Blocks on a request for this goods item's group (op=2). It returns true and refills
            /// SidList only when ret is 1. An empty reply or any other ret returns false and leaves
            /// SidList as it was.
            /// </summary>
            public bool LoadSid()
            {
                Hashtable hash = Root.WebClass.jsonToHash(Root.WebClass.requestURL(
                    WebClass.getBaseUrl() +
                    "oapi_goods_group.php?sessionid=" +
                    TempVar.uInfo.SessionId +
                    "&op=2&gid=" + Id));
                if (hash.Count > 0)
                {
                    if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
                    {
                        GetSidList((Newtonsoft.Json.Linq.JToken)hash["list"]);
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }

        #region searchlist

        /// <summary>
        /// Lists, in the order of the searchItems given to getTypeSearch, the goods that
        /// GetGoodById could resolve.
        /// </summary>
        public List<Good> SearchAllGoodsList
        {
            get
            {
                return searchAllGoodsList;
            }
            set
            {
                searchAllGoodsList = value;
            }
        }

        /// <summary>
        /// Maps a category id to the List&lt;Good&gt; of resolved search results in that category.
        /// getTypeSearch fills it; GetSearchGoodsList only resets it.
        /// </summary>
        public Hashtable SearchTypeGoodsHash
        {
            get
            {
                return searchTypeGoodsHash;
            }
            set
            {
                searchTypeGoodsHash = value;
            }
        }

        #endregion

        /// <summary>
        /// Raised with true or false once a search reply has been handled.
        /// </summary>
        public event SearchGoodsOverEvent SearchGoodsOver;

        protected virtual void OnSearchGoodsOver(bool e)
        {
            if (SearchGoodsOver != null)
                SearchGoodsOver(this, e);
        }

        public event OldGoodsOverEvent OldGoodsOver;
        protected virtual void OnOldGoodsOver(bool e)
        {
            if (OldGoodsOver != null)
                OldGoodsOver(this, e);
        }

        /// <summary>
        ///  搜索商品（字符串，大分类ID，每一页限制条数，第几页）
        /// </summary>
        public void SerachGoods(string searchStr, int bigid, string belongType, int limit, int page)
        {
            // Starts a search and keeps the task in AftSGoods, replacing any earlier one. The tag
            // stores the search string, big category id, zero-based page and belong type for the
            // handler. The server receives page + 1, so page 0 requests page 1.
            AftSGoods = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            AftSGoods.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftSGoods_eventError);
            AftSGoods.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftSGoods_eventSuccess);
            AftSGoods.Tag = new object[] { searchStr, bigid, page, belongType };

            AftSGoods.load(Root.WebClass.BASE_CG_URL + "tool/goods_search/get_search_list?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&search=" + searchStr + "&belong_type=" + belongType + "&cid=" + bigid + "&limit=" + limit + "&page=" + (page + 1), false, false, "");
        }

        public void AftSGoods_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            try
            {
                RENVALOR.AsyncTaskEvent.TaskEventFetchurl taskevent = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
                Hashtable hash = Root.WebClass.jsonToHash(taskevent.content);
                Hashtable hashBelong = new Hashtable();
                if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
                {
                    // Reads back the four values stored in the tag by SerachGoods, in the same
                    // order, to build the cache keys for this page.
                    object[] values = (object[])((RENVALOR.AsyncTaskEvent.TaskEvent)taskevent).Task.Tag;
                    string str = values[0].ToString();
                    int bigid = (int)values[1];
                    int page = (int)values[2];
                    string belong = values[3].ToString();
                    GetSearchGoodsList((Newtonsoft.Json.Linq.JToken)hash["list"], str, bigid, page, belong);
                    OnSearchGoodsOver(true);
                    return;
                }
                OnSearchGoodsOver(false);
            }
            catch
            {
                OnSearchGoodsOver(false);
            }
        }

        private void AftSGoods_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            OnSearchGoodsOver(false);
        }

        /// <summary>
        /// Resets searchTypeGoodsHash and searchList, then turns each row into a searchItem. When
        /// belong is not empty, it also appends each Good to a cached list for this page. The
        /// searchItems go to the cache even when belong is empty.
        /// </summary>
        public void GetSearchGoodsList(Newtonsoft.Json.Linq.JToken json, string str, int bigid, int page, string belong)
        {
            searchTypeGoodsHash = new Hashtable();
            searchList = new List<searchItem>();
            if (json == null || json.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                return;
            Newtonsoft.Json.Linq.JArray array = (Newtonsoft.Json.Linq.JArray)json;
            foreach (Newtonsoft.Json.Linq.JToken job in array)
            {

                Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)job;
                Hashtable hash = Root.WebClass.AllHashToString(Root.WebClass.jsonToHash(jo));
                Good good = new Good(hash);
                searchItem search = new searchItem(hash);
                // The big category id from the request overrides any bigpid from the row, so every
                // item of this page shares the searched big category.
                search.Bigcid = bigid;
                searchList.Add(search);
                if (good == null)
                    continue;
                if (belong == "")
                {
                    continue;
                }
                // Appends to the cached goods list for key search_bigid_page, for example
                // "hat_5_0", creating it on the first row. Every call for the same key adds to the
                // existing cached list.
                if (TempVar.Cache.Get_Msg(str + "_" + bigid + "_" + page) == null)
                    TempVar.Cache.Add_Msg(str + "_" + bigid + "_" + page, new List<Good>() { good });
                else
                    ((List<Good>)TempVar.Cache.Get_Msg(str + "_" + bigid + "_" + page)).Add(good);
            }
            // Stores this page's searchItems under a separate key, for example "hat_cid_5_0",
            // whether or not any goods were cached.
            TempVar.Cache.Add_Msg(str + "_cid_" + bigid + "_" + page, searchList);
        }

        public void getTypeSearch(List<searchItem> list)
        {
            // Resolves each searchItem through GetGoodById, so listGood must already hold the
            // goods. Items whose goods are missing or hidden are skipped and appear in neither
            // collection.
            searchAllGoodsList = new List<Good>();
            searchTypeGoodsHash = new Hashtable();
            foreach (searchItem item in list)
            {
                Good good = GetGoodById(item.Gid);
                if (good == null)
                    continue;
                searchAllGoodsList.Add(good);
                if (searchTypeGoodsHash[item.Cid] == null)
                {
                    searchTypeGoodsHash.Add(item.Cid, new List<Good>() { good });
                }
                else
                {
                    ((List<Good>)searchTypeGoodsHash[item.Cid]).Add(good);
                }
            }
        }

        public Category GetCateById(int cateid)
        {
            return null;
        }

        /// <summary>
        /// Returns false when there is no user info or session id. If the new mall form is open at
        /// that moment, it also shows a message, replaces the cache with an empty ResCache and
        /// closes the form.
        /// </summary>
        public bool checkWeb()
        {
            if (TempVar.NewMallForm != null && (TempVar.uInfo == null || TempVar.uInfo.SessionId == null))
            {
                MessageBox.Show("网络连接失败，请检查网络后，重新登录打开素材库。", "提示");
                TempVar.Cache = new Mall.ResCache();
                TempVar.NewMallForm.Close();
                return false;
            }
            else if (TempVar.uInfo == null || TempVar.uInfo.SessionId == null)
                return false;
            return true;
        }
        private List<Mall.Main_F_New.OldGoodsItem> oldList = new List<Mall.Main_F_New.OldGoodsItem>();
        /// <summary>
        /// Holds the searchItems of the last page parsed by MakerGoodList or GetSearchGoodsList.
        /// updateGoodDown reads it to find the category of a downloaded goods item.
        /// </summary>
        public List<searchItem> searchList = new List<searchItem>();

        /// <summary>
        /// Requests base info for one page of the remembered goods of big category bigid. When
        /// nothing is remembered for bigid, it raises OldGoodsOver(true) without sending a request.
        /// </summary>
        public void oldGoodsSearch(int bigid, string belong, int limit, int page)
        {
            try
            {
                string idStrs = "";
                int extra = 0;
                int allpage = 0;
                gdcount = 0;

                List<Mall.Main_F_New.OldGoodsItem> list = new List<Mall.Main_F_New.OldGoodsItem>();
                if (OldbelongHt[bigid] != null)
                {

                    list = (List<Mall.Main_F_New.OldGoodsItem>)OldbelongHt[bigid];
                    // Works out how many ids this page holds. With 23 remembered items and a limit
                    // of 10, extra is 3 and allpage is 2, so pages 0 and 1 take 10 ids each and
                    // page 2 takes 3.
                    extra = list.Count % limit;
                    allpage = list.Count / limit;
                    if (page == allpage)
                        gdcount = extra > 0 ? extra : limit;
                    else
                        gdcount = limit;



                    // Joins the ids of items limit*page up to limit*page+gdcount-1 with commas.
                    // For page 2 in the example, that is items 20 to 22.
                    for (int i = limit * page; i < gdcount + limit * page; i++)
                    {
                        idStrs += list[i].Gid;
                        if (i != (gdcount + limit * page) - 1)
                            idStrs += ",";
                    }

                    RENVALOR.AsyncTask.AsyncFetchurlTask aftoldGoods = new RENVALOR.AsyncTask.AsyncFetchurlTask();
                    aftoldGoods.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftoldPage_eventError);
                    aftoldGoods.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftoldGoods_eventSuccess);
                    // The handler uses bigid and page from this tag to build the cache key
                    // "old_bigid_page".
                    aftoldGoods.Tag = new object[] { bigid, page, belong };
                    aftoldGoods.load(Root.WebClass.BASE_CG_URL + "tool/goods_baseinfo/get_baseinfo_list?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&gids=" + idStrs, false, false, "");
                }
                else
                    OnOldGoodsOver(true);
            }
            catch
            {
                OnOldGoodsOver(false);
            }
        }
        private List<Mall.Main_F_New.OldGoodsItem> list = new List<Mall.Main_F_New.OldGoodsItem>();

        /// <summary>
        /// Turns the reply into the goods of one page, caches them and raises OldGoodsOver. A ret
        /// other than 1 raises false. A null list ends the handler without raising any event.
        /// </summary>
        public void AftoldGoods_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl taskevent = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
            Hashtable hash = Root.WebClass.jsonToHash(taskevent.content);
            object[] values = (object[])((RENVALOR.AsyncTaskEvent.TaskEvent)taskevent).Task.Tag;
            if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
            {


                Newtonsoft.Json.Linq.JToken json = (Newtonsoft.Json.Linq.JToken)hash["list"];
                // The page is built in its own list; goods not yet in listGood are added to it so
                // GetGoodById finds both these and the goods loaded by QueryGoods.
                List<Good> pageGoods = new List<Good>();
                if (json == null || json.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                    return;
                Newtonsoft.Json.Linq.JArray array = (Newtonsoft.Json.Linq.JArray)json;
                foreach (Newtonsoft.Json.Linq.JToken job in array)
                {
                    Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)job;
                    Hashtable ht = Root.WebClass.AllHashToString(Root.WebClass.jsonToHash(jo));
                    Good good = new Good(ht);
                    pageGoods.Add(good);
                    // GetGoodById only sees visible goods. A new Good is always visible, so an id
                    // already present and visible is not added a second time.
                    if (GetGoodById(good.Id) == null)
                        listGood.Add(good);
                }
                // A page that came back empty is not cached. For example, a filled page for big
                // category 5, page 2 goes under "old_5_2".
                if (pageGoods.Count != 0)
                    TempVar.Cache.Add_Msg("old_" + Convert.ToInt32(values[0]) + "_" + Convert.ToInt32(values[1]), pageGoods);
                OnOldGoodsOver(true);
            }
            else
                OnOldGoodsOver(false);
        }

        public void AftoldPage_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            OnOldGoodsOver(false);
        }


        /// <summary>
        /// Asks which page, at 15 goods per page, goods gid falls on within category cid. Only a
        /// success handler is attached, and the result lands in OldList.
        /// </summary>
        public void GetPage(int gid, int cid)
        {
            RENVALOR.AsyncTask.AsyncFetchurlTask aftoldPage = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            aftoldPage.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftoldPage_eventSuccess);
            aftoldPage.Tag = gid;
            aftoldPage.load(Root.WebClass.BASE_CG_URL + "tool/goods_belongto_category/get_goods_page_postion?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&gid=" + gid + "&cid=" + cid + "&page_count=" + 15, false, false, "");
        }

        /// <summary>
        /// Only the remembered item with the requested gid receives the page position, and a
        /// failed request is ignored.
        /// </summary>
        public void AftoldPage_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl taskevent = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
            Hashtable hash = Root.WebClass.jsonToHash(taskevent.content);
            if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
            {

                if (Root.WebClass.JPropertyToObj(hash["postion"], typeof(int)) != null)
                {
                    int gid = Convert.ToInt32(t.Task.Tag);
                    foreach (Mall.Main_F_New.OldGoodsItem goodsItem in OldList)
                    {
                        if (goodsItem.Gid == gid)
                            goodsItem.Page = (int)Root.WebClass.JPropertyToObj(hash["postion"], typeof(int));
                    }
                }
            }
        }

        /// <summary>
        /// Writes OldbelongHt to oldGoodsID.000 in the cache save path, so oldGoodsRemberInit can
        /// reload it next time. Any failure while saving is swallowed.
        /// </summary>
        public void CloseMallForm()
        {
            try
            {
                string path = TempVar.Cache.getSavePath() + "oldGoodsID.000";
                Root.ProjectClass.saveEntity(path, OldbelongHt, false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the persisted OldbelongHt. It falls back to an empty Hashtable when the file is
        /// missing, unreadable or not a Hashtable, so later code can index it without a null check.
        /// </summary>
        public void oldGoodsRemberInit()
        {
            string path = TempVar.Cache.getSavePath() + "oldGoodsID.000";
            if (File.Exists(path))
            {
                try
                {
                    OldbelongHt = Root.ProjectClass.loadEntity(path) as Hashtable;
                    if (OldbelongHt == null)
                    {
                        OldbelongHt = new Hashtable();
                    }
                }
                catch
                {
                    OldbelongHt = new Hashtable();
                }
            }
            else
            {
                OldbelongHt = new Hashtable();
            }
            // Registers the same Hashtable in the cache under "oldGoods", so the cache and this
            // class share one object.
            TempVar.Cache.Add_Msg("oldGoods", OldbelongHt);
        }

        /// <summary>
        /// Removes the persisted file only. The OldbelongHt in memory and in the cache is left
        /// untouched.
        /// </summary>
        public void deleteOldGoods()
        {
            string path = TempVar.Cache.getSavePath() + "oldGoodsID.000";
            if (File.Exists(path))
                File.Delete(path);
        }


        /// <summary>
        /// Records that goods gid was downloaded: a remembered item gets its category from
        /// searchList, a timestamp, and a place in OldbelongHt under its big category. An item
        /// already recorded there only has its Cid and Page updated.
        /// </summary>
        public void updateGoodDown(int gid)
        {
            System.TimeSpan ts;

            // Starts from a deep copy of the TempVar.oldGoodItem template, so changes here never
            // touch the template. Fields not set below, such as Page and, outside search mode,
            // Bigcid, keep the template's values.
            Mall.Main_F_New.OldGoodsItem oldItem = (Mall.Main_F_New.OldGoodsItem)Root.ProjectClass.DeepCopy(TempVar.oldGoodItem);
            oldItem.Gid = gid;
            // In search mode the item takes Cid, Typeid and Bigcid from the matching searchItem;
            // otherwise only Cid. The loop does not stop at the first match, so the last matching
            // entry wins.
            if (Mall.Main_F_New.isSearch)
            {
                foreach (searchItem search in searchList)
                {
                    if (search == null)
                        continue;
                    else if (search.Gid == gid)
                    {

                        oldItem.Cid = search.Cid;
                        oldItem.Typeid = search.Typeid;
                        oldItem.Bigcid = search.Bigcid;
                    }
                }
            }
            else
            {
                foreach (searchItem search in searchList)
                {
                    if (search == null)
                        continue;
                    else if (search.Gid == gid)
                        oldItem.Cid = search.Cid;
                }
            }
            // Downtime is whole seconds since the Unix epoch, computed from local time and
            // truncated by Convert.ToInt32.
            ts = System.DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0);
            oldItem.Downtime = Convert.ToInt32(ts.TotalSeconds);
            if (OldbelongHt[oldItem.Bigcid] != null)
            {
                // OldList now points at the remembered list of this big category, which
                // AftoldPage_eventSuccess later writes page positions into.
                OldList = (List<Mall.Main_F_New.OldGoodsItem>)OldbelongHt[oldItem.Bigcid];
                if (OldList != null)
                {
                    foreach (Mall.Main_F_New.OldGoodsItem goodsItem in OldList)
                    {
                        // When gid is already remembered in this big category, the existing item
                        // is updated in place. The early return skips the append and the cache
                        // call below.
                        if (goodsItem.Gid == oldItem.Gid)
                        {
                            goodsItem.Cid = oldItem.Cid;
                            goodsItem.Page = oldItem.Page;
                            return;
                        }
                    }
                }
                ((List<Mall.Main_F_New.OldGoodsItem>)OldbelongHt[oldItem.Bigcid]).Add(oldItem);
            }
            else
                OldbelongHt.Add(oldItem.Bigcid, new List<Mall.Main_F_New.OldGoodsItem>() { oldItem });
            // Re-stores OldbelongHt under "oldGoods" after a new item or a new group has been
            // added.
            Root.TempVar.Cache.Add_Msg("oldGoods", OldbelongHt);
        }

        /// <summary>
        /// Reports one download of resource resId (op=5) with no handlers attached, so the outcome
        /// is never observed. Without user info nothing is sent.
        /// </summary>
        public void updateResDownCount(int resId)
        {
            RENVALOR.AsyncTask.AsyncFetchurlTask aftUpRes = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            if (TempVar.uInfo != null)
            {
                aftUpRes.load(WebClass.getBaseUrl() + "oapi_goods_resource.php?sessionid=" + TempVar.uInfo.SessionId + "&op=5&rid=" + resId, false, false, "");
            }
        }

        /// <summary>
        /// Blocks on a purchase request for gid. It returns 1 when ret is 1, otherwise the server's
        /// code. It returns -1 when the reply parses to an empty hash or anything throws, including
        /// a missing code.
        /// </summary>
        public int BuyGoods(string gid)
        {
            try
            {
                Hashtable hash = Root.WebClass.jsonToHash(Root.WebClass.requestURL(Root.WebClass.getBaseUrl() + "oapi_buy.php?sessionid=" + TempVar.uInfo.SessionId + "&fid=0&gid=" + gid));
                if (hash.Count > 0)
                {
                    if ((int)Root.WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
                        return 1;
                    else
                        return (int)Root.WebClass.JPropertyToObj(hash["code"], typeof(int));
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Collects goods_id from each array element, with 0 for a missing id. Unlike the other
        /// parsers, a null or JSON-null token returns null instead of an empty list, which the
        /// callers pass on as a failure.
        /// </summary>
        public List<int> GetCidList(Newtonsoft.Json.Linq.JToken json)
        {
            List<int> list = new List<int>();
            if (json == null || json.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                return null;
            Newtonsoft.Json.Linq.JArray array = (Newtonsoft.Json.Linq.JArray)json;
            foreach (Newtonsoft.Json.Linq.JToken job in array)
            {
                Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)job;
                Hashtable hash = Root.WebClass.AllHashToString(Root.WebClass.jsonToHash(jo));
                list.Add(Convert.ToInt32(hash["goods_id"]));
            }
            return list;
        }


        /// <summary>
        /// 通过ID值获取商品信息
        /// </summary>
        /// <param name="id">gid</param>
        public Good GetGoodById(int id)
        {
            // Scans listGood in order and returns the first visible goods item with this id. It
            // returns null when none matches.
            foreach (Good good in listGood)
            {
                if (good.Id == id && good.Show)
                    return good;
            }
            return null;
        }

        private Hashtable belong = new Hashtable();
        private Hashtable oldbelongHt = new Hashtable();
        private Hashtable titlename = new Hashtable();
        private List<searchItem> cateHasGoods = new List<searchItem>();
        private List<Good> searchAllGoodsList = new List<Good>();
        private Hashtable searchTypeGoodsHash = new Hashtable();
        /// <summary>
        /// Links a goods id to its category, second-level type and big category. These items are
        /// built from reply rows or from MakerBelong and read when counting, resolving searches and
        /// recording downloads.
        /// </summary>
        [Serializable]
        public class searchItem
        {
            private int gid;

            public int Gid
            {
                get { return gid; }
                set { gid = value; }
            }
            private int cid;

            public int Cid
            {
                get { return cid; }
                set { cid = value; }
            }
            private int typeid;

            public int Typeid
            {
                get { return typeid; }
                set { typeid = value; }
            }
            private int bigcid;

            public int Bigcid
            {
                get { return bigcid; }
                set { bigcid = value; }
            }

            public searchItem()
            { }
            public searchItem(int gid, int cid, int bigcid, int typeid = 0)
            {
                this.gid = gid;
                this.cid = cid;
                this.typeid = typeid;
                this.bigcid = bigcid;
            }

            /// <summary>
            /// Takes the goods id from id, then gid, else 0. cid is required, since ToString on a
            /// missing value throws. twopid and bigpid are optional and default to 0.
            /// </summary>
            public searchItem(Hashtable hash)
            {
                if (hash["id"] != null)
                    gid = Convert.ToInt32(hash["id"].ToString());
                else if (hash["gid"] != null)
                    gid = Convert.ToInt32(hash["gid"].ToString());
                else
                    gid = 0;
                cid = Convert.ToInt32(hash["cid"].ToString());
                if (hash["twopid"] != null)
                    typeid = Convert.ToInt32(hash["twopid"].ToString());
                else
                    typeid = 0;
                if (hash["bigpid"] != null)
                    bigcid = Convert.ToInt32(hash["bigpid"].ToString());
                else
                    bigcid = 0;


            }

        }
        public delegate void QueryCategoryOverEvent(object sender, bool e);
        public delegate void QueryGoodsOverEvent(object sender, bool e);
        /// <summary>
        /// QueryCGoodsOver passes the boxed category id in the sender slot, and QueryResOver does
        /// the same with the goods id, so handlers cast sender to int.
        /// </summary>
        public delegate void QueryCGoodsOverEvent(object sender, List<int> e);
        public delegate void QueryResOverEvent(object sender, List<Resources> e);
        public delegate void SearchGoodsOverEvent(object sender, bool e);
        public delegate void OldGoodsOverEvent(object sender, bool e);
    }
}
