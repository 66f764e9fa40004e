/*
 * Tests sign-in, face download and session-lease renewal of Account against a LocalHttp listener,
 * with GlobalInfo pointed at that listener by Catalogue.Load. The URL templates are built from
 * AppBaseUrl plus the AppUrlInfo paths.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Material.Data;
using Material.Proxy;
using Material.User;
using Tests.Common;
using Xunit;

namespace Tests.Material
{
    /// <summary>The user module (Material.User): sign-in, face and session lease against UrlInfo.SignIn/UserFace.</summary>
    public class AccountTests
    {
        /// <summary>
        /// Catalogue.Load must run first so that AppBaseUrl and AppUrlInfo point at this listener
        /// before the templates are joined.
        /// </summary>
        static Account Account(LocalHttp http)
        {
            Catalogue.Load(http);
            Account account = new Account();
            account.ToolVersion = GlobalInfo.Version;
            account.SignInUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.SignIn;
            account.UserFaceUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.UserFace;
            return account;
        }

        [Fact]
        public void SignIn_GivesTheSession_AndTheFaceIsSaved()
        {
            // Face requests echo the uid. Sign-in succeeds only for one fixed username and
            // password pair in the query, which the first credentials below produce; anything else
            // gets code 0.
            using (var http = new LocalHttp((r, b) => r.Url.AbsolutePath.EndsWith("get_user_face") ? (200, "face of " + r.QueryString["uid"])
                : r.QueryString["username"] == "E5B08FE6988E" && r.QueryString["password"] == "702077"
                    ? (200, "{\"code\":1,\"data\":{\"uid\":501,\"session_id\":\"sess1\"}}")
                : (200, "{\"code\":0,\"msg\":\"wrong password\"}")))
            {
                Account account = Account(http);
                // The wrong password on the next line gets code 0, and SignIn then returns null.
                UserInfo user = account.SignIn("小明", "p w");
                Assert.Null(account.SignIn("小明", "bad"));
                // Returns the path of a saved file holding the response body; the test deletes it
                // at the end.
                string face = account.DownloadFace(user.UID, user.SessionID);

                Assert.Equal("小明", user.UserName);
                Assert.Equal("p w", user.Password);
                // The numeric uid 501 in the reply is read back as the string 501.
                Assert.Equal("501", user.UID);
                Assert.Equal("sess1", user.SessionID);
                Assert.Equal("face of 501", File.ReadAllText(face));
                // The face request sends uid first, then sessionid.
                Assert.EndsWith("get_user_face?uid=501&sessionid=sess1", http.Requests.Last().Path);
                File.Delete(face);
            }
        }

        [Fact]
        public void SessionLease_RenewsTheSession_AndReportsWhenItIsLost()
        {
            int signIns = 0;
            // Counted with Interlocked because the handler runs on the listener's side while the
            // test waits. The first two sign-ins return renewed1 and renewed2, and every later one
            // gets a 403.
            using (var http = new LocalHttp((r, b) => Interlocked.Increment(ref signIns) <= 2
                ? (200, "{\"code\":1,\"data\":{\"uid\":\"502\",\"session_id\":\"renewed" + signIns + "\"}}") : (403, "")))
            {
                Account account = Account(http);
                UserInfo user = new UserInfo { UserName = "小明", Password = "pw", UID = "502", SessionID = "old" };
                bool lost = false;
                account.SessionLeaseLost += (s, e) => lost = true;
                // Starts renewing in the background with 100 as the interval; the test then waits
                // until SessionLeaseLost fires.
                account.MonitorSessionLease(user, 100);
                LocalHttp.WaitFor(() => lost);

                Assert.True(lost);
                // After two successful renewals, the session holds a renewed id.
                Assert.StartsWith("renewed", user.SessionID);
                Thread.Sleep(300);
                // Three requests are made: two renewals and the refused one. The extra wait shows
                // that no request follows the loss.
                Assert.Equal(3, http.Requests.Count);
                // Stops the lease before the listener is disposed.
                account.ReleaseSessionLease();
            }
        }
    }
}
