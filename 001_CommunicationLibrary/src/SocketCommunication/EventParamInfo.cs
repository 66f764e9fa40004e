using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace CommunicationLibrary.SocketCommunication
{
    /// <summary>
    /// 其他数据
    /// </summary>
    [Serializable]
    public class EventParamInfo
    {
        /// <summary>
        /// Defaults mark an event as having no data, logged out and successful; callers override
        /// only the fields that differ.
        /// </summary>
        public EventParamInfo()
        {
            this.actId = BuryingPointType.ToolNoneData;
            // Ten slots, all null until set; callers index into this fixed-size array.
            this.Parameters = new string[10];
            // Stored as an int flag: 0 means not logged in.
            this.IsLogin = 0;
            // 1 means success, so failures must set this to 0 explicitly.
            this.IsSuccess = 1;
        }

        /// <summary>
        /// 事件类型
        /// </summary>
        public BuryingPointType actId { get; set; }

        /// <summary>
        /// 参数列表
        /// </summary>
        public string[] Parameters { get; set; }

        /// <summary>
        /// 登录
        /// </summary>
        public int IsLogin { get; set; }

        public int UserId { get; set; }

        public int IsSuccess { get; set; }
        /// <summary>
        /// 工具版本
        /// </summary>
        public string ToolVersion { get; set; }
    }
}
