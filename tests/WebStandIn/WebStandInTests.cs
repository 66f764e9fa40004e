using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Tests.WebStandIn
{
    /// <summary>The web stand-in's own rules, through plain HTTP.</summary>
    public class WebStandInTests : IClassFixture<WebStandInFixture>
    {
        private readonly WebStandInFixture web;

        public WebStandInTests(WebStandInFixture web)
        {
            this.web = web;
        }

        [Fact]
        public void SignInGivesASessionThatCheckedCallsAccept()
        {
            string session = (string)web.SignIn("13800000001", "secret")["session_id"];
            Dictionary<string, object> wrong = web.Json("interapi/sso/v2/user/real_name_system_login?",
                "{\"username\":\"" + WebStandInFixture.Hex("13800000001") + "\",\"password\":\"" + WebStandInFixture.Hex("guess") + "\"}");

            Assert.Equal("180", wrong["code"]);
            Assert.Equal("1", web.Json("interapi/project/v1/list/get_filelist_count?source=0&sessionid=" + session)["ret"]);
            Assert.Equal("0", web.Json("interapi/project/v1/list/get_filelist_count?source=0&sessionid=" + session + "x")["ret"]);
        }

        [Fact]
        public void SignedPutIsRefusedWithAWrongSignOrBody()
        {
            string session = (string)web.SignIn("13800000002", "secret")["session_id"];
            byte[] data = Encoding.UTF8.GetBytes("Story.bin of a project");
            string md5 = System.BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "").ToLower();
            Dictionary<string, object> s = web.Json("api/o_req_put_sign.php?op=3&shared=0&sessionid=" + session + "&content_md5=" + md5
                + "&filename=" + WebStandInFixture.Hex("P1/bin/Story.bin"));
            string obj = "oss/" + s["bucketname"] + "/" + s["objectname"], body;

            Assert.Equal(403, web.Send(obj, out body, data, (string)s["date"], "0123456789abcdef0123456789abcdef"));
            Assert.Equal(400, web.Send(obj, out body, Encoding.UTF8.GetBytes("other bytes"), (string)s["date"], (string)s["sign"]));
            Assert.Equal(200, web.Send(obj, out body, data, (string)s["date"], (string)s["sign"]));
            Assert.Equal(1, ((Dictionary<string, object>)web.Json("interapi/project/v1/list/get_filelist_count?source=0&sessionid=" + session)["data"])["leftnum"]);
        }

        [Fact]
        public void CatalogueGoodsComePageByPage()
        {
            string session = (string)web.SignIn("13800000003", "secret")["session_id"];
            string query = "tool/goods_belongto_category/get_goodsinfo_by_categoryid?uid=1&is_admin=1&limit=1&select_type=2&cid=111&sessionid=" + session;

            object[] first = (object[])web.Json(query + "&page=1")["list"], second = (object[])web.Json(query + "&page=2")["list"];

            Assert.Single(first);
            Assert.Single(second);
            Assert.NotEqual(((Dictionary<string, object>)first[0])["gid"], ((Dictionary<string, object>)second[0])["gid"]);
            Assert.Empty((object[])web.Json(query + "&page=3")["list"]);
        }
    }
}
