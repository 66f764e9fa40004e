/*
 * Holds named integer constants for .NET Framework versions and a registry key path, which the
 * static constructor sets once and a read-only property exposes.
 */
namespace MelvoBex.Control_F
{
    /// <summary>
    /// 针对不同的 .NET Framework新版本
    /// 以下数字可参考:
    /// https://docs.microsoft.com/en-us/dotnet/framework/migration-guide/how-to-determine-which-versions-are-installed
    /// </summary>
    public class NetVersion
    {
        public const int NET_45 = 378389;
        public const int NET_45_1 = 378675;
        public const int NET_45_1_OLD = 378758;
        public const int NET_45_2 = 379893;
        public const int NET_46 = 393297;
        /// <summary>
        /// This value is 2 below NET_46, so a check such as release &gt;= NET_46 would not match
        /// it.
        /// </summary>
        public const int NET_46_WIN10 = 393295;
        public const int NET_46_1 = 394271;

        #region NetFrameworkRegistryPath

        private static string _netFrameworkRegistryPath;

        public static string NetFrameworkRegistryPath => _netFrameworkRegistryPath;

        static NetVersion()
        {
            // The verbatim string keeps the backslashes literal; the path names no registry hive.
            _netFrameworkRegistryPath = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";
        }

        #endregion
    }
}
