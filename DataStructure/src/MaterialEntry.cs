/*
 * Defines two enums that give material kinds and library display modes fixed integer values.
 */
using System.Collections.Generic;

namespace DataStructure
{
    /// <summary>
    /// 素材类型
    /// </summary>
    public enum MaterialType
    {
        /// <summary>
        /// Explicit values keep each member's number even if members are reordered.
        /// </summary>
        Button = 0,
        Picture = 1,
    };

    /// <summary>
    /// 素材库展示方式
    /// </summary>
    public enum MaterialShowMode
    {
        LargeIcon = 0,
        List = 1,
    };
}
