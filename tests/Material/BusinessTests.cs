/*
 * Drives Business, the catalogue client, against a LocalHttp listener. Each test sets the URL
 * template it needs from GlobalInfo, answers requests with fixed JSON, and checks both the parsed
 * objects and the recorded request paths. The path count shows which calls are answered from
 * SysCache and which go to the server: repeated successful calls are cached, while failed, short
 * or changed ones are asked again. Replies use code 1 for success; other codes give empty, zero,
 * false or null results depending on the call. Catalogue at the end loads GlobalInfo for a
 * listener and creates the Business objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Material.Common;
using Material.Data;
using Material.Logic;
using Material.Proxy;
using Tests.Common;
using Xunit;

namespace Tests.Material
{
    /// <summary>
    /// The catalogue module (Material.Logic) as the browser's controls drive it: templates from GlobalInfo
    /// (AppBaseUrl + AppUrlInfo.X, here pointed at a local listener), then one call per job.
    /// SysCache is process-wide, so every test uses ids of its own.
    /// </summary>
    public class BusinessTests
    {
        /// <summary>
        /// Copies the recorded paths under a lock on Requests, the same list the listener appends
        /// to.
        /// </summary>
        static List<string> Paths(LocalHttp http) { lock (http.Requests) return http.Requests.Select(r => r.Path).ToList(); }

        [Fact]
        public void CategoriesByParent_DropHiddenOnes_AndAreCachedPerParent()
        {
            // The top list holds one visible entry and one with shown 0. The child list gives
            // goods_count as a string and has no shown field.
            using (var http = new LocalHttp((r, b) => r.Url.AbsolutePath.EndsWith("get_top_category_list")
                ? (200, "{\"code\":1,\"data\":[{\"id\":1,\"name\":\"背景\",\"identify_name\":\"background\",\"pic_md5\":\"ab12\",\"goods_count\":4,\"shown\":1,\"extra\":\"\"},{\"id\":2,\"name\":\"x\",\"shown\":0}]}")
                : (200, "{\"code\":1,\"data\":[{\"id\":7002,\"name\":\"森林\",\"identify_name\":\"background\",\"goods_count\":\"9\"}]}")))
            {
                Business business = Catalogue.Business(http);
                business.CategoryListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.Category1;
                // Parent 0 at level 1 uses the top-list template, and its query carries only uid
                // and sessionid.
                List<Category> top = business.GetCategoryListByPID(0, 1, "u1", "s1");
                // The template is swapped between calls, so each call uses whichever template is
                // set at that moment.
                business.CategoryListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.Category2;
                List<Category> third = business.GetCategoryListByPID(7001, 3, "u1", "s1");
                // The same parent and level again is served from the cache, which is why only two
                // paths are recorded.
                business.GetCategoryListByPID(7001, 3, "u1", "s1");

                // The entry with shown 0 is dropped, leaving one.
                Category c = Assert.Single(top);
                Assert.Equal(1, c.ID);
                Assert.Equal("背景", c.Name);
                Assert.Equal("background", c.CateName);
                Assert.Equal("ab12", c.Md5ByPicture);
                Assert.Equal(4, c.GoodsCount);
                // The string 9 is parsed to the int 9, and a missing shown field still counts as
                // shown.
                Assert.Equal(9, Assert.Single(third).GoodsCount);
                Assert.True(third[0].IsShow);
                List<string> paths = Paths(http);
                Assert.Equal(2, paths.Count);
                Assert.EndsWith("get_top_category_list?uid=u1&sessionid=s1", paths[0]);
                Assert.EndsWith("get_child_category_list?uid=u1&sessionid=s1&cid=7001&level=3", paths[1]);
            }
        }

        [Fact]
        public void FailedRequests_GiveEmptyResults_AndAreAskedAgain()
        {
            // Every request fails with 500.
            using (var http = new LocalHttp((r, b) => (500, "")))
            {
                Business business = Catalogue.Business(http);
                business.CategoryListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.Category2;
                Assert.Empty(business.GetCategoryListByPID(7011, 2, "u", "s"));
                // An empty result is not cached, so the same call reaches the server again.
                Assert.Empty(business.GetCategoryListByPID(7011, 2, "u", "s"));
                business.GoodsListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByCID;
                Assert.Empty(business.GetGoodsListByCID(7012, 10, 1, 0, "u", "s"));
                // Two category requests plus one goods request give 3.
                Assert.Equal(3, Paths(http).Count);
            }
        }

        [Fact]
        public void GoodsOfACategoryByPage_AFullPageIsReused_AShortOneIsAskedAgain()
        {
            // Page 1 returns two goods, and page 2 returns only one.
            using (var http = new LocalHttp((r, b) => r.Url.Query.Contains("page=1&")
                ? (200, "{\"code\":1,\"data\":[{\"gid\":31,\"name\":\"a\",\"base_url\":\"p|m31\",\"extra\":\"作者\",\"hasDoll\":1},{\"id\":32,\"name\":\"b\",\"base_url\":\"m32\"}]}")
                : (200, "{\"code\":1,\"data\":[{\"gid\":33,\"name\":\"c\",\"base_url\":\"m33\"}]}")))
            {
                Business business = Catalogue.Business(http);
                business.GoodsListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByCID;
                // The arguments are category 7101, limit 2, page 1 and select type 1, as the query
                // below shows.
                List<Goods> page1 = business.GetGoodsListByCID(7101, 2, 1, 1, "u", "s");
                // Page 1 came back with as many goods as the limit, so this repeat uses the cache.
                business.GetGoodsListByCID(7101, 2, 1, 1, "u", "s");
                List<Goods> page2 = business.GetGoodsListByCID(7101, 2, 2, 1, "u", "s");
                // Page 2 had one goods for a limit of 2, so it is asked again, making three paths
                // in all.
                business.GetGoodsListByCID(7101, 2, 2, 1, "u", "s");

                // The second goods has id instead of gid and still reads as 32.
                Assert.Equal(new[] { 31, 32 }, page1.Select(g => g.ID));
                // base_url is kept exactly as sent, the p| part included.
                Assert.Equal("p|m31", page1[0].BaseUrl);
                Assert.Equal("作者", page1[0].Extra);
                Assert.True(page1[0].IsHasDoll);
                // hasDoll 1 gives true, and a missing hasDoll gives false.
                Assert.False(page1[1].IsHasDoll);
                Assert.Equal(33, Assert.Single(page2).ID);
                List<string> paths = Paths(http);
                Assert.Equal(3, paths.Count);
                Assert.EndsWith("?uid=u&sessionid=s&page=1&limit=2&select_type=1&cid=7101", paths[0]);
            }
        }

        [Fact]
        public void CountOfACategory_IsReadFromData_OnlyWhenCodeIsOne()
        {
            // Only cid 7201 gets code 1; the other gets code 0 with a data value that must be
            // ignored.
            using (var http = new LocalHttp((r, b) => r.Url.Query.Contains("cid=7201")
                ? (200, "{\"code\":1,\"data\":\"12\"}") : (200, "{\"code\":0,\"data\":\"99\"}")))
            {
                Business business = Catalogue.Business(http);
                business.CountByCIDUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsCountByCID;
                Assert.Equal(12, business.GetCountByCID(7201, 1, "u", "s"));
                // Code 0 gives 0, not the 99 in data.
                Assert.Equal(0, business.GetCountByCID(7202, 1, "u", "s"));
                Assert.EndsWith("?uid=u&sessionid=s&cid=7201&select_type=1", Paths(http)[0]);
            }
        }

        [Fact]
        public void History_ListsTheGoodsOfTheSavedIds()
        {
            // Both calls get the same two goods.
            using (var http = new LocalHttp((r, b) => (200, "{\"code\":1,\"data\":[{\"gid\":41,\"name\":\"a\",\"base_url\":\"m41\"},{\"gid\":42,\"name\":\"b\",\"base_url\":\"m42\"}]}")))
            {
                Business business = Catalogue.Business(http);
                business.GoodsOfHistoryUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByHistory;
                List<Goods> goods = business.GetGoodsOfHistoryList(7301, "41,42", "bgm", 1, "u", "s");
                // The same category, ids, type and user again are served from the cache, leaving a
                // single request.
                business.GetGoodsOfHistoryList(7301, "41,42", "bgm", 1, "u", "s");

                Assert.Equal(new[] { 41, 42 }, goods.Select(g => g.ID));
                // The query carries only the user, the session and the gids; 7301, bgm and 1 are
                // not sent.
                Assert.EndsWith("get_baseinfo_list?uid=u&sessionid=s&gids=41,42", Assert.Single(Paths(http)));
            }
        }

        [Fact]
        public void History_AChangedListOfSavedIds_GivesTheGoodsOfTheNewIds()
        {
            // The reply echoes whatever gids were asked for, in their order.
            using (var http = new LocalHttp((r, b) => (200, "{\"code\":1,\"data\":[" + string.Join(",", r.QueryString["gids"].Split(',')
                .Select(g => "{\"gid\":" + g + ",\"name\":\"n\",\"base_url\":\"m" + g + "\"}")) + "]}")))
            {
                Business business = Catalogue.Business(http);
                business.GoodsOfHistoryUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByHistory;
                business.GetGoodsOfHistoryList(7311, "43,44", "bgm", 1, "u", "s");
                // The ids changed from 43,44 to 45,43, so the list cached by the first call is not
                // reused.
                List<Goods> goods = business.GetGoodsOfHistoryList(7311, "45,43", "bgm", 1, "u", "s");

                // Goods come back in the order of the new id string.
                Assert.Equal(new[] { 45, 43 }, goods.Select(g => g.ID));
            }
        }

        [Fact]
        public void JumpFromHistory_FindsTheCategoriesOfAGoods_AndItsPage()
        {
            // The category reply is an array of objects keyed by goods id, with twoCid given as a
            // string.
            using (var http = new LocalHttp((r, b) => r.Url.AbsolutePath.EndsWith("get_goods_cid")
                ? (200, "{\"code\":1,\"data\":[{\"7401\":{\"bigCid\":1,\"twoCid\":\"5\",\"threeCid\":9}}]}")
                : (200, "{\"code\":1,\"data\":3}")))
            {
                Business business = Catalogue.Business(http);
                business.GoodsCategoryIDUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsCategoryID;
                business.PageIndexUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsInPage;
                // The id string 7401 and level 3 are sent, and the object key becomes place.ID.
                GoodsOfHistory place = Assert.Single(business.GetGoodsOfCategoryList("7401", 3, "u", "s"));
                // Category 9 comes from the reply, with a page size of 15; the reply's data 3 is
                // the returned page.
                int page = business.GetPageIndex(place.ThirdCategoryID, place.ID, 15, "u", "s");

                Assert.Equal(7401, place.ID);
                Assert.Equal(new[] { 1, 5, 9 }, new[] { place.FirstCategoryID, place.SecondCategoryID, place.ThirdCategoryID });
                Assert.Equal(3, page);
                List<string> paths = Paths(http);
                // This query sends no uid.
                Assert.EndsWith("get_goods_cid?sessionid=s&gids=7401&level=3", paths[0]);
                Assert.EndsWith("?uid=u&sessionid=s&gid=7401&cid=9&page_count=15", paths[1]);
            }
        }

        [Fact]
        public void RelatedGoods_AreListed_AndARefusalGivesNull()
        {
            // Only gid 7501 gets goods; any other gets code 0 with no data.
            using (var http = new LocalHttp((r, b) => r.Url.Query.Contains("gid=7501")
                ? (200, "{\"code\":1,\"data\":[{\"gid\":51,\"name\":\"同系列\",\"base_url\":\"p|m51\"}]}") : (200, "{\"code\":0}")))
            {
                Business business = Catalogue.Business(http);
                business.GoodsRelateUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByRelated;
                GoodsRelate relate = Assert.Single(business.GetGoodsRelateListByGID(7501, "u", "s"));
                // A refusal gives null here, not the empty list that the category and goods calls
                // give.
                Assert.Null(business.GetGoodsRelateListByGID(7502, "u", "s"));

                Assert.Equal(51, relate.ID);
                Assert.Equal("同系列", relate.Name);
                Assert.Equal("p|m51", relate.BaseUrl);
                Assert.EndsWith("get_goods_related_list?uid=u&sessionid=s&gid=7501", Paths(http)[0]);
            }
        }

        [Fact]
        public void ResourcesOfAGoods_AreListed()
        {
            // The extra field holds an escaped backslash in the JSON.
            using (var http = new LocalHttp((r, b) => (200, "{\"code\":1,\"data\":[{\"id\":61,\"goods_id\":7601,\"resmd5\":\"r61\",\"extra\":\"BODY_身体\\\\b_1080.png\"}]}")))
            {
                Business business = Catalogue.Business(http);
                business.ResourcesListByGIDUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByResource;
                // The session comes before the uid in this argument list.
                GoodsResources res = Assert.Single(business.GetResourcesListByGID(7601, "s", "u"));

                Assert.Equal(61, res.ID);
                Assert.Equal(7601, res.GoodsID);
                Assert.Equal("r61", res.Md5ByResource);
                // The JSON escape is undone, leaving one backslash in the path.
                Assert.Equal("BODY_身体\\b_1080.png", res.Extra);
                // Only gid, session and op 2 are sent.
                Assert.EndsWith("?gid=7601&sessionid=s&op=2", Assert.Single(Paths(http)));
            }
        }

        [Fact]
        public void DownloadByMd5_AsksTheFileHostOnce_ThenUsesTheSavedCopy()
        {
            // The file-host address is looked up once per process ("nginx_server"), so this is the
            // only test that downloads.
            string content = "file " + Guid.NewGuid();
            // The content is unique to this run, so its MD5 cannot already be saved from an
            // earlier run.
            string md5 = Utils.GetStrMd5(Encoding.UTF8.GetBytes(content));
            // Declared first so that the handler can use http.Url when it builds the file-host
            // reply.
            LocalHttp http = null;
            // The file-host reply points at this listener's files folder. The file is served under
            // files/, then the first two characters of the MD5, then the full MD5; any other path
            // gets 404.
            http = new LocalHttp((r, b) => r.Url.AbsolutePath.EndsWith("get_file_host")
                ? (200, "{\"Content\":\"" + http.Url + "files\"}")
                : r.Url.AbsolutePath == "/files/" + md5.Substring(0, 2) + "/" + md5 ? (200, content) : (404, ""));
            using (http)
            {
                Business business = Catalogue.Business(http);
                business.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
                byte[] first = business.DownloadGoods("u", "s", md5);
                // The second download of the same MD5 is read from the saved copy.
                byte[] second = business.DownloadGoods("u", "s", md5);

                Assert.Equal(content, Encoding.UTF8.GetString(first));
                Assert.Equal(first, second);
                // Two requests are made: the file-host lookup and the first download.
                Assert.Equal(2, Paths(http).Count);
                // An empty MD5 gives null.
                Assert.Null(business.DownloadGoods("u", "s", ""));
            }
            // Removes the saved copy, named by the MD5 under the cache's save path, after the
            // listener is disposed.
            File.Delete(SysCache.GetSavePath() + md5);
        }

        [Fact]
        public void DownloadCountUpdate_IsTrueOnlyForCodeOne()
        {
            // rid 71 answers code 1 followed by a NUL character, rid 72 answers code 0, and
            // anything else gets 500.
            using (var http = new LocalHttp((r, b) => r.Url.Query.EndsWith("rid=71") ? (200, "{\"code\":1}\0")
                : r.Url.Query.EndsWith("rid=72") ? (200, "{\"code\":0}") : (500, "")))
            {
                Business business = Catalogue.Business(http);
                business.UpdateResDownCountUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.UpdateResDownCount;
                // The trailing NUL does not stop code 1 from being recognised.
                Assert.True(business.UpdateResourceDownCount(71, "s", "u"));
                Assert.False(business.UpdateResourceDownCount(72, "s", "u"));
                // A 500 gives false as well.
                Assert.False(business.UpdateResourceDownCount(73, "s", "u"));
                // The arguments are rid, then session, then uid, and the query sends no uid.
                Assert.EndsWith("?sessionid=s&op=5&rid=71", Paths(http)[0]);
            }
        }
    }

    /// <summary>Points GlobalInfo at a listener the way the editor starts the browser (owner "maingame").</summary>
    static class Catalogue
    {
        /// <summary>
        /// Replaces GlobalInfo's settings. The listener URL without its trailing slash becomes the
        /// base, ResourceManager_Root points at the temp folder, and UserName and Password are
        /// passed in Base64 through UiFunctions.
        /// </summary>
        public static void Load(LocalHttp http)
        {
            GlobalInfo.Load(new Dictionary<string, string>
            {
                { "owner", "maingame" }, { "project_version", "1.0" }, { "Resolution", "1280*720" },
                { "ResourceManager_Root", Path.GetTempPath() }, { "URL", http.Url.TrimEnd('/') },
                { "UserName", UiFunctions.SetStringToBase64("小明") }, { "Password", UiFunctions.SetStringToBase64("pw") },
                { "UID", "u" }, { "SessionID", "s" },
            });
        }

        /// <summary>
        /// Load runs first, so ToolVersion is taken from the GlobalInfo just loaded for this
        /// listener.
        /// </summary>
        public static Business Business(LocalHttp http)
        {
            Load(http);
            Business business = new Business();
            business.ToolVersion = GlobalInfo.Version;
            return business;
        }
    }
}
