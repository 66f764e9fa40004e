/*
 * Reads details about the local Windows machine through WMI, GDI and System.Drawing and returns
 * them as strings, small info objects or a list. Each hardware getter opens one WMI class, copies
 * chosen properties from the first instance it returns into a static field and returns that field.
 * The getters ending in 2 read the same data as their partners through ManagementClass rather than
 * a WQL searcher. GetAllInfos instead collects every property of a named class into a Hashtable.
 * Failed property reads are swallowed, so callers get whatever was stored before the failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Runtime.InteropServices;

namespace MelvoBex.Root
{
    public class PcClass
    {
        #region ---校验相关变量PcClass---

        //查询cpu语句与指令
        private const string PROCESSOR = "Select * From Win32_Processor";
        /// <summary>
        /// The plain class names are for ManagementClass, while the "Select * From" strings are WQL
        /// queries for ManagementObjectSearcher; both reach the same instances.
        /// </summary>
        private const string PROCESSOR2 = "Win32_Processor";

        //查询主板语句
        private const string BASEBOARD = "Select * From Win32_BaseBoard";
        private const string BASEBOARD2 = "Win32_BaseBoard";

        //主板BIOS指令
        private const string BIOS = "Select * From Win32_BIOS";
        private const string BIOS2 = "Win32_BIOS";

        //磁盘驱动器指令查询（身份信息）
        private const string DISKDRIVE = "Select * From Win32_DiskDrive";
        private const string DISKDRIVE2 = "Win32_DiskDrive";

        /// <summary>
        /// These static results are shared by every caller and are filled in place, so a field that
        /// a later call fails to reach keeps the value an earlier call stored.
        /// </summary>
        private static CpuInfo cpu;
        private static MotherBoard motherBoard;
        private static BiosInfo bios;
        private static PhysicalDiskInfo physicalDisk;

        /// <summary>
        /// GetAllInfos replaces this on each call, so it only ever holds the last result.
        /// </summary>
        private static Hashtable Table;

        #endregion



        // 构造函数
        static PcClass()
        {
            Table = null;
            Table = new Hashtable();
        }

        /// <summary>
        ///     返回系统版本号  
        /// </summary>
        public static string getOSmsg()
        {
            string osmsg = "";
            osmsg += "OS: " + Environment.OSVersion.ToString();
            return osmsg;
        }
        /// <summary>
        ///     返回cpu信息
        /// </summary>
        public static string getCPUmsg()
        {
            // MaxClockSpeed is joined raw after a comma, e.g. a manufacturer "X" and speed 3400
            // give "CPU: X,3400"; a failed read leaves whatever those fields already held.
            var cpumodel = GetCpuId();
            return "CPU: " + cpumodel.Manufacturer + "," + cpumodel.MaxClockSpeed;
        }

        /// <summary>
        ///     返回Mac地址    
        /// </summary>
        public static string getMACmsg()
        {
            // Stays empty when no adapter has IP enabled.
            string strMac = "";
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    // The loop does not stop at a match, so with several IP-enabled adapters the
                    // last one enumerated wins.
                    if (Convert.ToBoolean(mo["IPEnabled"]) == true)
                    {
                        // An IP-enabled adapter with a null MacAddress throws here and sends the
                        // whole method to the fallback text.
                        strMac = mo["MacAddress"].ToString();
                        strMac = strMac.Replace(':', '-');
                    }
                    mo.Dispose();
                }
            }
            catch
            {
                // Any WMI or read failure returns this fixed message, which callers cannot tell
                // apart from an address by type, only by content.
                strMac = "mac地址获取失败";
            }
            return strMac;
        }

        /// <summary>
        /// 获取指定信息
        /// </summary>
        /// <param name="info">信息名称</param>
        /// <returns>包含指定信息的Hashtable</returns>
        public static Hashtable GetAllInfos(Informations info)
        {
            Table = new Hashtable();
            // The enum member's name is used as the WMI class name, so each Informations value
            // must be spelled exactly like a WMI class.
            ManagementClass mc = new ManagementClass(info.ToString());
            foreach (ManagementObject mo in mc.GetInstances())
            {
                foreach (PropertyData pd in mo.Properties)
                {
                    try
                    {
                        // Table is a fresh Hashtable for each call. Add throws on a key
                        // already present, and the catch swallows it, so the first value seen for
                        // a property name is kept across all instances of this call. A
                        // property whose Value is null throws on ToString and is skipped.
                        Table.Add(pd.Name, mo.Properties[pd.Name].Value.ToString());
                    }
                    catch
                    {
                    }
                }
            }
            // A new table is returned each time, so callers see only entries from this call's
            // class.
            return Table;
        }
        #region 快捷获取属性方法


        /// <summary>
        /// 获取CPU信息(Select * From Win32_Processor)
        /// </summary>
        /// <returns>返回CPU信息对象</returns>
        public static CpuInfo GetCpuId()
        {
            //Select * From Win32_Processor 功能：管理基于Windows的系统上的处理器设备
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(PROCESSOR);
            // Only the first processor instance is read; the break below ends the loop whether or
            // not the reads succeeded.
            foreach (ManagementObject mo in searcher.Get())
            {
                try
                {
                    // Reads run in this order and the first null property throws, so if
                    // MaxClockSpeed is null, L2CacheSize and Manufacturer are updated while
                    // MaxClockSpeed and ProcessorId keep their earlier values.
                    cpu.L2CacheSize = mo.Properties["L2CacheSize"].Value.ToString();    // 二级缓存容量  
                    cpu.Manufacturer = mo.Properties["Manufacturer"].Value.ToString();  //CPU生产厂家
                    cpu.MaxClockSpeed = mo.Properties["MaxClockSpeed"].Value.ToString();   //CPU主频
                    cpu.ProcessorId = mo.Properties["ProcessorId"].Value.ToString();    //CPU序列号 
                }
                catch
                {
                }
                break;
            }
            return cpu;
        }

        /// <summary>
        /// 获取CPU信息(Win32_Processor)
        /// </summary>
        /// <returns>返回CPU信息对象</returns>
        public static CpuInfo GetCpuId2()
        {
            //Win32_Processor 功能：管理基于Windows的系统上的处理器设备。
            ManagementClass mc = new ManagementClass(PROCESSOR2);
            // Same first-instance, partial-update behaviour as GetCpuId, only enumerated through
            // the class rather than a query.
            foreach (ManagementObject mo in mc.GetInstances())
            {
                try
                {
                    cpu.L2CacheSize = mo.Properties["L2CacheSize"].Value.ToString();    // 二级缓存容量
                    cpu.Manufacturer = mo.Properties["Manufacturer"].Value.ToString();  //CPU生产厂家
                    cpu.MaxClockSpeed = mo.Properties["MaxClockSpeed"].Value.ToString();  //CPU主频
                    cpu.ProcessorId = mo.Properties["ProcessorId"].Value.ToString();    //CPU序列号

                }
                catch
                {
                }
                break;
            }
            return cpu;
        }

        /// <summary>
        /// 获取电脑主板信息(Select * From Win32_BaseBoard)
        /// </summary>
        /// <returns>主板信息对象</returns>
        public static MotherBoard GetMotherBoard()
        {
            // Only the first baseboard instance is read; a null Manufacturer leaves all three
            // fields untouched from any earlier call.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(BASEBOARD);
            foreach (ManagementObject mo in searcher.Get())
            {
                try
                {
                    motherBoard.Manufacturer = mo.Properties["Manufacturer"].Value.ToString();  //主板生产厂家
                    motherBoard.Product = mo.Properties["Product"].Value.ToString();    //主板型号
                    motherBoard.SerialNumber = mo.Properties["SerialNumber"].Value.ToString();  //主板序列号
                }
                catch
                {
                }
                break;
            }
            return motherBoard;
        }
        /// <summary>
        /// 获取电脑主板信息(Win32_BaseBoard)
        /// </summary>
        /// <returns>主板信息对象</returns>
        public static MotherBoard GetMotherBoard2()
        {
            // Equivalent to GetMotherBoard but enumerates Win32_BaseBoard through ManagementClass.
            ManagementClass mc = new ManagementClass(BASEBOARD2);
            foreach (ManagementObject mo in mc.GetInstances())
            {
                try
                {
                    motherBoard.Manufacturer = mo.Properties["Manufacturer"].Value.ToString();  //主板生产厂家
                    motherBoard.Product = mo.Properties["Product"].Value.ToString();    //主板型号
                    motherBoard.SerialNumber = mo.Properties["SerialNumber"].Value.ToString();  //主板序列号
                }
                catch
                {
                }
                break;
            }
            return motherBoard;
        }

        /// <summary>
        /// 获取BIOS信息(Win32_BIOS)
        /// 功能:管理安装在计算机系统上的BIOS详细信息 （BIOS：固化到计算机内主机主板上的一组程序，用于开机时初始化自检及引导操作系统）
        /// </summary>
        /// <returns></returns>
        public static BiosInfo GetBiosInfo()
        {
            // Only the first BIOS instance is read; a null Manufacturer skips the serial number
            // too.
            ManagementClass mc = new ManagementClass(BIOS2);
            foreach (ManagementObject mo in mc.GetInstances())
            {
                try
                {
                    bios.Manufacturer = mo.Properties["Manufacturer"].Value.ToString();  //获取BIOS生产厂家
                    bios.SerialNumber = mo.Properties["SerialNumber"].Value.ToString();  //获取BIOS序列号
                }
                catch
                {
                }
                break;
            }
            return bios;
        }


        /// <summary>
        /// 获取硬盘信息(Win32_DiskDrive)
        /// 功能：管理物理磁盘驱动器，并使其能够管理在该驱动器上存储介质（该驱动器上的可分区磁盘）
        /// </summary>
        /// <returns></returns>
        public static PhysicalDiskInfo GetPhysicalDiskInfo()
        {
            // Only the first disk returned is read, so on machines with several disks the result
            // depends on WMI enumeration order.
            ManagementClass mc = new ManagementClass(DISKDRIVE2);
            foreach (ManagementObject mo in mc.GetInstances())
            {
                try
                {
                    physicalDisk.MediaType = mo.Properties["MediaType"].Value.ToString();    //驱动器介质类型
                    // Size is kept as the unformatted string WMI returns, in bytes, with no
                    // conversion.
                    physicalDisk.SizeBytes = mo.Properties["Size"].Value.ToString();    //获取物理磁盘总大小
                }
                catch
                {
                }
                break;
            }
            return physicalDisk;
        }

        /// <summary>
        /// 获得所有系统字体大小
        /// </summary>
        /// <returns>所有系统字体大小</returns>
        public static List<float> GetAllSystemFontSize()
        {
            // The sizes come in the fixed order below, so callers index by position; each value is
            // in its font's own unit.
            return new List<float>()
            {
                SystemFonts.CaptionFont.Size,      //窗口标题的字体
                SystemFonts.DefaultFont.Size,      //窗体和控件的默认字体
                SystemFonts.DialogFont.Size,       //对话框中的文本的字体
                SystemFonts.IconTitleFont.Size,    //桌面上图标标签的的字体
                SystemFonts.MenuFont.Size,     //菜单的字体
                SystemFonts.MessageBoxFont.Size,   //消息框中的文本的字体
                SystemFonts.SmallCaptionFont.Size,     //窗口中的小标题的字体
                SystemFonts.StatusFont.Size    //状态栏上的文本的字体
            };
        }
        #endregion
        /// <summary>
        /// CreateDC with "DISPLAY" gives a device context for the whole screen, which GetDeviceCaps
        /// then queries.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);
        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hDC, int nIndex);
        /// <summary>
        /// get the screen actual horizontal DPI
        /// </summary>
        /// <returns></returns>
        public static int GetSystemDPI()
        {
            IntPtr dc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
            // The value returned by GetDeviceCaps is passed through unchanged, with no check on
            // the handle from CreateDC.
            var dpi = GetDeviceCaps(dc, 88);

            return dpi;
        }
    }

}
