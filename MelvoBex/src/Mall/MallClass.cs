/*
 * Client side of the goods service. It fetches categories, the full goods list, the goods ids of
 * one category and the resources of one goods id, each with an AsyncFetchurlTask whose success
 * handler parses the JSON, checks that "ret" is 1 and turns the "list" array into objects. Every
 * outcome, errors and caught exceptions included, is reported through an event: a bool for
 * categories and goods, or an id plus a list (null on failure) for the per-category and resource
 * queries, where the id from the task's Tag is passed as the sender. Per-category results wait on
 * a polling timer until Main_F.GoodsOver is true. Category, Good and Resources are built from
 * Hashtables whose values WebClass.AllHashToString has turned into strings.
 */
using MelvoBex.Root;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;

namespace MelvoBex.Mall
{
    public class MallClass
    {
        public MallClass()
        {

        }
        
        #region 类别获取
        /// <summary>
        /// 分类列表
        /// </summary>
        List<Category> list = new List<Category>();
        /// <summary>
        /// Returns the list by reference; MakerCategoryList clears and refills this same list, so
        /// holders of the reference see the new data.
        /// </summary>
        public List<Category> ListCat
        {
            get { return list; }
            set { list = value; }
        }
        /// <summary>
        /// 查询类别结束后委托事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void QueryCategoryOverEvent(object sender, bool e);
        private event QueryCategoryOverEvent QueryCategoryOverDelegate;
        /// <summary>
        /// The public event forwards add and remove to a private event, so only this class can
        /// raise it; OnQueryCategoryOver raises it only when a handler is attached.
        /// </summary>
        public event QueryCategoryOverEvent QueryCategoryOver
        {
            add { QueryCategoryOverDelegate += value; }
            remove { QueryCategoryOverDelegate -= value; }
        }
        protected virtual void OnQueryCategoryOver(bool e)
        {
            if (QueryCategoryOverDelegate != null)
                QueryCategoryOverDelegate(this, e);
        }
        /// <summary>
        /// 查询类别
        /// </summary>
        /// <returns></returns>
        public void QueryCategory()
        {
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            aft.eventError += new TaskEventHandler(AftQCategory_eventError);
            aft.eventSuccess += new TaskEventHandler(AftQCategory_eventSuccess);
            // Asynchronous: the result arrives later in AftQCategory_eventSuccess or
            // AftQCategory_eventError. TempVar.uInfo must be set, since its SessionId is read
            // while the URL is built.
            aft.load(WebClass.getBaseUrl() + "oapi_goods_category.php?sessionid=" + TempVar.uInfo.SessionId + "&op=3", false, false, "");
        }

        public void AftQCategory_eventSuccess(TaskEvent t)
        {
            try
            {
                TaskEventFetchurl tef = (TaskEventFetchurl)t;
                Hashtable json = WebClass.jsonToHash(tef.content);

                // The result of JPropertyToObj is unboxed straight to int, so a missing or
                // non-integer "ret" throws and ends in the catch, which reports false like any
                // other failure.
                if ((int)WebClass.JPropertyToObj(json["ret"], typeof(int)) == 1)
                {
                    // The list is rebuilt before the event fires, so handlers already see the new
                    // categories.
                    MakerCategoryList((JToken)json["list"]);
                    OnQueryCategoryOver(true);
                }
                else
                {
                    OnQueryCategoryOver(false);
                }
            }
            catch
            {
                OnQueryCategoryOver(false);
            }
        }
        void AftQCategory_eventError(TaskEvent t)
        {
            OnQueryCategoryOver(false);
        }

        public void MakerCategoryList(JToken json)
        {
            // Cleared before the null check, so a null "list" leaves ListCat empty. If an item
            // fails to convert, the items read before it stay in the list.
            ListCat.Clear();
            if (json == null || json.Type == JTokenType.Null) return;
            JArray ja = (JArray)json;
            foreach (var item in ja)
            {
                JObject jo = (JObject)item;
                Hashtable hash = WebClass.AllHashToString(WebClass.jsonToHash(jo));
                
                Category c = new Category(hash);
                ListCat.Add(c);
            }
        }

        /// <summary>
        /// 分类类别
        /// </summary>
        [Serializable]
        public class Category : System.Collections.Generic.IComparer<Category>, System.IComparable<Category>
        {
            /// <summary>
            /// A null hash leaves every field at its default. "shown" maps 0 to false and any other
            /// number to true, so "2" gives true. Convert.ToInt32 turns a missing key into 0, but a
            /// missing "name" or "extra" throws on ToString.
            /// </summary>
            public Category(Hashtable hash)
            {
                if (hash == null) return;
                id = Convert.ToInt32(hash["id"]);
                order_id = Convert.ToInt32(hash["order_id"]);
                parent_id = Convert.ToInt32(hash["parent_id"]);
                name = hash["name"].ToString();
                show = (Convert.ToInt32(hash["shown"]) == 0) ? false : true;
                extra = hash["extra"].ToString();
            }
            /// <summary>
            /// Id is not set here and stays 0.
            /// </summary>
            public Category(int order_id, int parent_id, string name, bool show, string extra)
            {
                this.order_id = order_id;
                this.parent_id = parent_id;
                this.name = name;
                this.show = show;
                this.extra = extra;
            }

            private int id = 0; public int Id { get { return id; } set { id = value; } }
            private int order_id = 0; public int Order_id { get { return order_id; } set { order_id = value; } }
            private int parent_id = 0; public int Parent_id { get { return parent_id; } set { parent_id = value; } }
            private string name = ""; public string Name { get { return name; } set { name = value; } }
            private bool show = false; public bool Show { get { return show; } set { show = value; } }
            private string extra = ""; public string Extra { get { return extra; } set { extra = value; } }

            //根据其中的Order属性从小到大排序

            public int Compare(Category s1, Category s2)
            {
                // Ascending by order_id; equal values give 0, and List.Sort does not keep the
                // original order of equal items.
                return s1.order_id.CompareTo(s2.order_id);
            }
            public int CompareTo(Category s)
            {
                return Compare(this, s);
            }
        }
        #endregion

        #region 商品获取
        /// <summary>
        /// 商品列表
        /// </summary>
        List<Good> listGood = new List<Good>();
        /// <summary>
        /// GetJsonList assigns a new list, so references taken before a reload keep the old goods.
        /// </summary>
        public List<Good> ListGood
        {
            get { return listGood; }
            set { listGood = value;}
        }

        /// <summary>
        /// 查询所有商品结束后委托事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void QueryGoodsOverEvent(object sender, bool e);
        private event QueryGoodsOverEvent QueryGoodsOverDelegate;
        public event QueryGoodsOverEvent QueryGoodsOver
        {
            add { QueryGoodsOverDelegate += value; }
            remove { QueryGoodsOverDelegate -= value; }
        }
        protected virtual void OnQueryGoodsOver(bool e)
        {
            if (QueryGoodsOverDelegate != null)
                QueryGoodsOverDelegate(this, e);
        }

        /// <summary>
        /// 查询商品
        /// </summary>
        /// <returns></returns>
        public void QueryGoods()
        {
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            aft.eventError += new TaskEventHandler(AftQGoods_eventError);
            aft.eventSuccess += new TaskEventHandler(AftQGoods_eventSuccess);
            // The result arrives later in AftQGoods_eventSuccess or AftQGoods_eventError; as with
            // categories, TempVar.uInfo must be set.
            aft.load(WebClass.getBaseUrl() + "oapi_goods_baseinfo.php?sessionid=" + TempVar.uInfo.SessionId + "&op=3", false, false, "");
        }

        public void AftQGoods_eventSuccess(TaskEvent t)
        {
            try
            {
                TaskEventFetchurl tef = (TaskEventFetchurl)t;
                Hashtable json = WebClass.jsonToHash(tef.content);
                if ((int)WebClass.JPropertyToObj(json["ret"], typeof(int)) == 1)
                {
                    // listGood is replaced before the event is raised, so Main_F's handler caches
                    // the new list.
                    GetJsonList((JToken)json["list"]);
                    OnQueryGoodsOver(true);
                }
                else
                {
                    OnQueryGoodsOver(false);
                }
            }
            catch
            {
                OnQueryGoodsOver(false);
            }
        }
        void AftQGoods_eventError(TaskEvent t)
        {
            OnQueryGoodsOver(false);
        }

        public void GetJsonList(JToken json)
        {
            // A new list is created even when "list" is null, which leaves ListGood empty rather
            // than null.
            listGood = new List<Good>();
            if (json == null || json.Type == JTokenType.Null) return;
            JArray ja = (JArray)json;
            foreach (var item in ja)
            {
                JObject jo = (JObject)item;
                Hashtable hash = WebClass.AllHashToString(WebClass.jsonToHash(jo));

                Good g = new Good(hash);
                listGood.Add(g);
            }
        }

        /// <summary>
        /// 查询已购买商品GID接口url
        /// op （必须）int 操作命令
        /// sessionid （必须）varchar 用户会话ID
        /// __format （可选）varchar 返回数据格式,默认为json
        ///  = serialize,返回base64(serialize(Array))
        ///  = json,返回Json格式
        ///  = jsonp,返回js调用格式
        /// callback （可选）varchar 跨域回调函数名
        /// </summary>
        /// <returns></returns>
        public List<int> QueryBuysGid()
        {
            try
            {
                return null;
            }
            catch { return null; }
        }

        [Serializable]
        public class Good
        {
            /// <summary>
            /// All fields are filled by HashToGood; with a null hash they stay at their defaults,
            /// leaving name, desc, base_url and extra null.
            /// </summary>
            public Good(Hashtable hash)
            {
                HashToGood(hash);
            }

            private int id;
            public int Id { get { return id; } set { id = value; } }
            
            /// <summary>
            /// 套装子商品
            /// </summary>
            List<int> sidList = new List<int>();
            public List<int> SidList { get { return sidList; } set { sidList = value; } }

            private string name;
            public string Name { get { return name; } set { name = value; } }
            private string desc;
            public string Desc { get { return desc; } set { desc = value; } }
            private bool show;
            public bool Show { get { return show; } set { show = value; } }
            private int price;
            public int Price { get { return price; } set { price = value; } }
            private int attr;
            public int Attr { get { return attr; } set { attr = value; } }
            private string base_url;
            public string Base_url { get { return base_url; } set { base_url = value; } }
            private string extra;
            public string Extra { get { return extra; } set { extra = value; } }

            /// <summary>
            /// Clears sidList and then reads "sub_goods_id" from each object in the array: objects
            /// with "7" and "8" give [7, 8]. A null token leaves the list empty, and an array item
            /// that is not an object makes the JObject cast throw.
            /// </summary>
            public void GetSidList(JToken json)
            {
                sidList.Clear();
                if (json == null || json.Type == JTokenType.Null) return;
                JArray ja = (JArray)json;
                foreach (var item in ja)
                {
                    JObject jo = (JObject)item;
                    Hashtable hash = WebClass.AllHashToString(WebClass.jsonToHash(jo));
                    sidList.Add(Convert.ToInt32(hash["sub_goods_id"]));
                }
            }

            /// <summary>
            /// base_url is the only key checked for absence and becomes an empty string; a missing
            /// name, intro or extra throws on ToString. "intro" is stored as Desc.
            /// </summary>
            public void HashToGood(Hashtable hash)
            {
                if (hash == null) return;
                id = Convert.ToInt32(hash["id"]);
                name = hash["name"].ToString();
                desc = hash["intro"].ToString();
                show = (Convert.ToInt32(hash["shown"]) == 0) ? false : true;
                price = Convert.ToInt32(hash["price"]);
                attr = Convert.ToInt32(hash["attr"]);
                if (hash["base_url"] != null)
                    base_url = hash["base_url"].ToString();
                else base_url = "";
                extra = hash["extra"].ToString();
            }

            public bool LoadSid()
            {
                return false;
            }
        }
        #endregion

        #region 购买
        /// <summary>
        /// 查询类别结束后委托事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void QueryCGoodsOverEvent(object sender, List<int> e);
        private event QueryCGoodsOverEvent QueryCGoodsOverDelegate;
        public event QueryCGoodsOverEvent QueryCGoodsOver
        {
            add { QueryCGoodsOverDelegate += value; }
            remove { QueryCGoodsOverDelegate -= value; }
        }
        /// <summary>
        /// The category id is passed as the sender, boxed, in place of this instance.
        /// </summary>
        protected virtual void OnQueryCGoodsOver(int cid, List<int> e)
        {
            if (QueryCGoodsOverDelegate != null)
                QueryCGoodsOverDelegate(cid, e);
        }
        /// <summary>
        /// 查询某类别下商品
        /// </summary>
        /// <returns></returns>
        public void QueryGoodsCid(int cid)
        {
            try
            {
                AsyncFetchurlTask aft = new AsyncFetchurlTask();
                // The category id rides on the task's Tag so the success, error and timer handlers
                // can report which category a result belongs to.
                aft.Tag = cid;
                aft.eventError += new TaskEventHandler(AftQCGoods_eventError);
                aft.eventSuccess += new TaskEventHandler(AftQCGoods_eventSuccess);
                // An exception while starting the request is swallowed, and then no event is
                // raised for this cid.
                aft.load(WebClass.getBaseUrl() + "oapi_goods_belongto.php?sessionid=" + TempVar.uInfo.SessionId + "&op=2&cid=" + cid, false, false, "");
            }
            catch { }
        }
        public void AftQCGoods_eventSuccess(TaskEvent t)
        {
            try
            {
                // A null event returns without raising anything.
                if (t == null) return;
                TaskEventFetchurl tef = (TaskEventFetchurl)t;
                Hashtable json = WebClass.jsonToHash(tef.content);
                
                if ((int)WebClass.JPropertyToObj(json["ret"], typeof(int)) == 1)
                {
                    List<int> list = GetCidList((JToken)json["list"]);

                    // While the goods list is not yet available, the cid and ids are parked in a
                    // timer task's Tag and delivered by att_eventTick once Main_F.GoodsOver is
                    // true; otherwise they are delivered at once.
                    if (!Main_F.GoodsOver)
                    {
                        AsyncTimerTask att = new AsyncTimerTask();
                        att.Tag = new object[] {t.Task.Tag, list};
                        att.eventTick += new TaskEventHandler(att_eventTick);
                        // Each tick calls att_eventTick, and the timer keeps running until a tick
                        // sees the flag set.
                        att.start(100);
                    }
                    else
                    {
                       OnQueryCGoodsOver((int)t.Task.Tag,list);
                    }
                }
                else
                {
                    OnQueryCGoodsOver((int)t.Task.Tag, null);
                }
            }
            catch
            {
                // After a parsing failure the cid is still reported with a null list, unless the
                // event carries no task.
                if (t.Task == null) return;
                OnQueryCGoodsOver((int)t.Task.Tag, null);
            }
        }

        /// <summary>
        /// Does nothing while GoodsOver is false, so the timer keeps ticking. The first tick that
        /// sees the flag raises the event with the stored cid and ids, then stops the timer.
        /// </summary>
        public void att_eventTick(TaskEvent t)
        {
            AsyncTimerTask att = (AsyncTimerTask)t.Task;
            object[] obj = (object[])t.Task.Tag;
            if (Main_F.GoodsOver==true)
            {
                List<int> list = (List<int>)obj[1];
                OnQueryCGoodsOver((int)obj[0], list);
                att.stop();
            }
        }
        private void AftQCGoods_eventError(TaskEvent t)
        {
            OnQueryCGoodsOver((int)t.Task.Tag, null);
        }
        #endregion

        #region 资源
        /// <summary>
        /// 查询资源结束后委托事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void QueryResOverEvent(object sender, List<Resources> e);
        private event QueryResOverEvent QueryResOverDelegate;
        public event QueryResOverEvent QueryResOver
        {
            add { QueryResOverDelegate += value; }
            remove { QueryResOverDelegate -= value; }
        }
        /// <summary>
        /// The goods id is passed as the sender, boxed, in place of this instance.
        /// </summary>
        protected virtual void OnQueryResOver(int gid, List<Resources> e)
        {
            if (QueryResOverDelegate != null)
                QueryResOverDelegate(gid, e);
        }
        public void AftQRes_eventSuccess(TaskEvent t)
        {
            try
            {
                if (t == null) return;
                TaskEventFetchurl tef = (TaskEventFetchurl)t;
                Hashtable json = WebClass.jsonToHash(tef.content);

                // Unlike the other handlers, a null "ret" is checked first and reported as failure
                // without an exception.
                object ret = WebClass.JPropertyToObj(json["ret"], typeof(int));
                if (ret != null && (int)ret == 1)
                {
                    List<Resources> tlc = GetJsonListRes((JToken)json["list"]);
                    OnQueryResOver((int)t.Task.Tag, tlc);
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
        private void AftQRes_eventError(TaskEvent t)
        {
            OnQueryResOver((int)t.Task.Tag, null);
        }
        /// <summary>
        /// The handlers are attached before the check on TempVar.uInfo; without user info no
        /// request starts and QueryResOver is never raised for this gid.
        /// </summary>
        public void QueryResGid(int gid)
        {
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            aft.Tag = gid;
            aft.eventError += new TaskEventHandler(AftQRes_eventError);
            aft.eventSuccess += new TaskEventHandler(AftQRes_eventSuccess);
            if (TempVar.uInfo != null) aft.load(WebClass.getBaseUrl() + "oapi_goods_resource.php?sessionid=" + TempVar.uInfo.SessionId + "&op=2&gid=" + gid, false, false, "");
        }

        public List<Resources> GetJsonListRes(JToken json)
        {
            List<Resources> list = new List<Resources>();
            // An absent or null "list" gives an empty list, not null, so success handlers always
            // receive a list.
            if (json == null || json.Type == JTokenType.Null) return list;
            JArray ja = (JArray)json;
            foreach (var item in ja)
            {
                JObject jo = (JObject)item;
                Hashtable hash = WebClass.AllHashToString(WebClass.jsonToHash(jo));
                Resources r = new Resources(hash);
                list.Add(r);
            }
            return list;
        }

        [Serializable]
        public class Resources
        {
            /// <summary>
            /// There is no null check, so a null hash throws here; "resmd5" and "extra" must be
            /// present or ToString throws, while missing ids convert to 0.
            /// </summary>
            public Resources(Hashtable hash)
            {
                id = Convert.ToInt32(hash["id"]);
                goods_id = Convert.ToInt32(hash["goods_id"]);
                resmd5 = hash["resmd5"].ToString();
                extra = hash["extra"].ToString();
            }

            private int id = 0;
            public int Id { get { return id; } set { id = value; } }
            private int goods_id = 0;
            public int Goods_id { get { return goods_id; } set { goods_id = value; } }
            private string resmd5 = "";
            public string Resmd5 { get { return resmd5; } set { resmd5 = value; } }
            private string extra = "";
            public string Extra { get { return extra; } set { extra = value; } }
        }
        #endregion

        #region 购买商品/套装/赠送
        /// <summary>
        /// 购买商品/套装/赠送接口url
        /// op （必须）int 操作命令
        /// sessionid （必须）varchar 用户会话ID
        /// __format （可选）varchar 返回数据格式,默认为json
        ///  = serialize,返回base64(serialize(Array))
        ///  = json,返回Json格式
        ///  = jsonp,返回js调用格式
        /// callback （可选）varchar 跨域回调函数名
        /// 下列2个参数仅用于购买模式【gifttype参数为缺省值0】时有效
        /// 购买模式下需上行gid 随后后台验证通过后将返回此商品GID信息
        /// gid （可选）int 商品GID
        /// gname （可选）varchar 商品名称
        /// 【gname最大长度为255个字符，再长接口会截断，另外最好不要带特殊字符】
        /// gifttype （可选）int 区分购买模式【为缺省值0或者不发送此参数】和赠送模式【值为1】
        /// giftname （可选）varchar 如果gifttype= 1则必须指向一个赠送用户的名称 否则返回错误10级赠送目标未找到
        /// noseed （可选）int 购买模式下是否购买了“不需种子”单选项如果是则值为1 反之请忽略参数
        /// giftmsg （可选）varchar 选填，赠送模式下可填写赠言 最大长度为255个字符
        /// </summary>
        /// <returns></returns>
        public int BuyGoods(string gid)
        {
            return -1;
        }
        #endregion

        #region 公共函数
        /// <summary>
        /// 解析出GidList
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public List<int> GetCidList(JToken json)
        {
            List<int> list = new List<int>();
            // A null or absent "list" returns null, not the empty list made above, so
            // QueryCGoodsOver can deliver null even when "ret" is 1. Objects with "goods_id" "5"
            // and "9" give [5, 9].
            if (json == null || json.Type == JTokenType.Null) return null;
            JArray ja = (JArray)json;
            foreach (var item in ja)
            {
                JObject jo = (JObject)item;
                Hashtable hash = WebClass.AllHashToString(WebClass.jsonToHash(jo));
                
                list.Add(Convert.ToInt32(hash["goods_id"]));
            }
            return list;
        }

        /// <summary>
        /// 根据ID找到商品
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Good GetGoodById(int id)
        {
            // Linear search of the current listGood: returns the first Good with a matching Id, or
            // null when none matches or the list is empty.
            foreach (Good g in listGood)
            {
                if (g.Id == id) return g;
            }
            return null;
        }
        #endregion
    }
}
