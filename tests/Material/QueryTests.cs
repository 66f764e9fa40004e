/*
 * Drives Query, the search client, against a LocalHttp listener, with both search templates set
 * from GlobalInfo. Search replies use Success, Msg and ValueList rather than code and data: the
 * count comes from Msg and the goods from ValueList. The tests check the query strings, the
 * caching of a repeated list call, and that a refusal or an HTTP error gives zero and an empty
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Material.Data;
using Material.Proxy;
using Material.Search;
using Tests.Common;
using Xunit;

namespace Tests.Material
{
    /// <summary>The search module (Material.Search) as the search panel drives it.</summary>
    public class QueryTests
    {
        /// <summary>
        /// Builds a category the way parsed JSON would give it, with the id as a string; searches
        /// send that id as cid.
        /// </summary>
        static Category FirstCategory(int id)
        {
            return new Category(new Hashtable { { "id", id.ToString() }, { "name", "音乐" }, { "identify_name", "bgm" } });
        }

        static Query Query(LocalHttp http)
        {
            Catalogue.Load(http);
            Query query = new Query();
            query.ToolVersion = GlobalInfo.Version;
            query.SearchGoodsCountUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.SearchGoodsCount;
            query.SearchGoodsListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.SearchGoodsList;
            return query;
        }

        [Fact]
        public void SearchCountAndList_SendTextTypeAndCategory()
        {
            // Count replies carry the number as the string 3 in Msg.
            using (var http = new LocalHttp((r, b) => r.Url.AbsolutePath.EndsWith("get_search_count")
                ? (200, "{\"Success\":1,\"Msg\":\"3\"}")
                : (200, "{\"Success\":1,\"ValueList\":[{\"gid\":81,\"name\":\"雨声\",\"base_url\":\"m81\"},{\"gid\":82,\"name\":\"雨夜\",\"base_url\":\"m82\"}]}")))
            {
                Query query = Query(http);
                int count = query.SearchGoodsCount("rain8", FirstCategory(8001), "bgm", "u", "s");
                List<Goods> page = query.SearchGoodsList("rain8", FirstCategory(8001), "bgm", 2, 1, "u", "s");
                // The same search and page again is answered from the cache, making two paths in
                // all.
                query.SearchGoodsList("rain8", FirstCategory(8001), "bgm", 2, 1, "u", "s");

                Assert.Equal(3, count);
                Assert.Equal(new[] { 81, 82 }, page.Select(g => g.ID));
                Assert.Equal("雨声", page[0].Name);
                List<string> paths;
                lock (http.Requests) paths = http.Requests.Select(r => r.Path).ToList();
                Assert.Equal(2, paths.Count);
                // The query ends with an empty lang value.
                Assert.EndsWith("get_search_count?uid=u&sessionid=s&search=rain8&belong_type=bgm&cid=8001&lang=", paths[0]);
                Assert.EndsWith("get_search_list?uid=u&sessionid=s&search=rain8&belong_type=bgm&cid=8001&limit=2&page=1&lang=", paths[1]);
            }
        }

        [Fact]
        public void SearchGivesNothing_WhenTheServerRefusesOrFails()
        {
            // search=nope gets Success 0 even though Msg holds a count and ValueList holds goods;
            // every other search gets 404.
            using (var http = new LocalHttp((r, b) => r.Url.Query.Contains("search=nope") ? (200, "{\"Success\":0,\"Msg\":\"7\",\"ValueList\":[{\"gid\":1}]}") : (404, "")))
            {
                Query query = Query(http);
                // Success 0 gives 0 and an empty list, ignoring Msg and ValueList.
                Assert.Equal(0, query.SearchGoodsCount("nope", FirstCategory(8002), "se", "u", "s"));
                Assert.Empty(query.SearchGoodsList("nope", FirstCategory(8002), "se", 10, 1, "u", "s"));
                // A 404 gives the same empty results.
                Assert.Equal(0, query.SearchGoodsCount("down", FirstCategory(8002), "se", "u", "s"));
                Assert.Empty(query.SearchGoodsList("down", FirstCategory(8002), "se", 10, 1, "u", "s"));
            }
        }
    }
}
