namespace MelvoBex.Root.OtherLogin
{
    /// <summary>
    /// The QQ and Weibo user profiles OtherLoginHelper parses (no field of them is read).
    /// </summary>
    class QQUser
    {
    }

    class WeiboUser
    {
    }
}
