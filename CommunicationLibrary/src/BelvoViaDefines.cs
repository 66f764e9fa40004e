/*
 * Holds the fixed values of outgoing 打点 messages as constants; because they are const, each value
 * is copied into calling code when it is compiled, so changing one needs the callers rebuilt.
 */
namespace CommunicationLibrary
{
    /// <summary>
    /// 通信参数定义
    /// </summary>
    public static class BelvoViaDefines
    {
        /// <summary>
        /// 打点消息的固定参数：Uid 与 RandStr 不加引号写入 JSON，须为数字
        /// </summary>
        public static class GlobalParams
        {
            public const string SendMsgDataProjectID = "";
            public const string SendMsgDataRule = "orgtool";
            public const int SendMsgDataUId = 1;
            public const string SendMsgDataToolId = "1";
            public const int SendMsgDataRandStr = 20180101;
        }
    }
}
