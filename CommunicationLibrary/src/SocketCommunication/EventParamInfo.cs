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
            // false means not logged in.
            this.IsLogin = false;
            // true means success, so failures must set this to false explicitly.
            this.IsSuccess = true;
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
        public bool IsLogin { get; set; }

        public int UserId { get; set; }

        public bool IsSuccess { get; set; }
        /// <summary>
        /// 工具版本
        /// </summary>
        public string ToolVersion { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }
    }
}
