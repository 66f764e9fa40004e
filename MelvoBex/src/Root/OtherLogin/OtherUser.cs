namespace MelvoBex.Root.OtherLogin
{
    /// <summary>
    /// The user profiles of third-party sign-in providers that OtherLoginHelper parses (no field is read).
    /// </summary>
    class QQUser
    {
    }

    class WeiboUser
    {
    }
}
