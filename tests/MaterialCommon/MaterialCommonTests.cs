/*
 * Exercises the Material.Common helpers against a local HTTP listener and the file cache. It
 * covers plain GET text and status, the file-host lookup with its empty-string fallback, JSON to
 * Hashtable conversion, and the static SysCache, which stores a copy of what it is given and reads
 * files from its save folder. Each test stands alone, and the cache test removes the file it
 * writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Material.Common;
using Newtonsoft.Json.Linq;
using Tests.Common;
using Xunit;

namespace Tests.MaterialCommon
{
    public class MaterialCommonTests
    {
        [Fact]
        public void HttpClientReadsTextAndStatus()
        {
            // LocalHttp answers with 200 and a body holding the requested path, so asking for "a"
            // must give "内容 /a", with the non-ASCII text intact after the round trip.
            using (var http = new LocalHttp((r, b) => (200, "内容 " + r.Url.AbsolutePath)))
            using (var client = new HttpClient())
            {
                int status;
                Assert.Equal("内容 /a", client.GetHttpContent(http.Url + "a", out status));
                Assert.Equal(200, status);
            }
        }

        [Fact]
        public void GetOssUrlReadsContent_AndGivesEmptyOnError()
        {
            // Only /ok returns a JSON object with a Content field; any other path gets 404 and an
            // empty body, which GetOssUrl must turn into "" rather than throw.
            using (var http = new LocalHttp((r, b) => r.Url.AbsolutePath == "/ok" ? (200, "{\"Content\":\"http://127.0.0.1/oss/\"}") : (404, "")))
            {
                Assert.Equal("http://127.0.0.1/oss/", Utils.GetOssUrl(http.Url + "ok", "1.0"));
                Assert.Equal("", Utils.GetOssUrl(http.Url + "missing", "1.0"));
            }
        }

        [Fact]
        public void JsonHelperConvertsObjectsAndLists()
        {
            // Text trailing the last brace is cut off before parsing.
            Hashtable one = JsonHelper.GetKeyValueTable("{\"code\":\"1\",\"data\":[{\"id\":5,\"name\":\"a\"},{},{\"id\":6}]}\r\n");
            Assert.Equal(1, (int)JsonHelper.GetJsonObject(one["code"], typeof(int)));
            List<Hashtable> list = JsonHelper.GetKeyValueTableOfList(one["data"]);
            // The middle entry of data is an empty object and is dropped, so three entries give
            // Count 2; ids come back as strings ("5"), not numbers.
            Assert.Equal(2, list.Count);
            Assert.Equal("5", list[0]["id"]);
            Assert.Equal("a", list[0]["name"]);
            // Scalar top-level values come back as strings, the nested object b is left out, and
            // the JSON null stays as a null value under its key.
            IDictionary<string, object> flat = JsonHelper.ConvertJsonToKeyValues("{\"a\":2,\"b\":{\"c\":1},\"d\":null}");
            Assert.Equal("2", flat["a"]);
            Assert.False(flat.ContainsKey("b"));
            Assert.Null(flat["d"]);
        }

        [Fact]
        public void SysCacheKeepsACopy_AndReadsFilesFromItsFolder()
        {
            var value = new List<string> { "x" };
            SysCache.SetData("k", value);
            value.Add("y");
            // value gained "y" after SetData, yet the cached list still has one element, so the
            // cache must hold a copy.
            Assert.Single((List<string>)SysCache.GetData("k"));
            Assert.Null(SysCache.GetData("none"));

            // A GUID name keeps the file unique to this run, so the first GetByteBuffer finds
            // nothing and gives null.
            string name = "/t" + Guid.NewGuid().ToString("N") + ".bin";
            Assert.Null(SysCache.GetByteBuffer(name));
            Assert.True(Utils.SaveBytesToFile(SysCache.GetSavePath() + name, new byte[] { 1, 2, 3 }));
            Assert.Equal(new byte[] { 1, 2, 3 }, SysCache.GetByteBuffer(name));
            Assert.Equal("5289df737df57326fcdd22597afb1fac", Utils.GetStrMd5(new byte[] { 1, 2, 3 }));
            File.Delete(SysCache.GetSavePath() + name);
        }
    }
}
