/*
 * Reads details of the local Windows machine, such as processor, board, BIOS, disk, memory,
 * network address, fonts and display DPI, and returns them as short strings, numbers or small
 * records. Most methods query WMI through System.Management, read only the first instance
 * returned, and write into static fields that persist across calls. Because those fields are never
 * reset, a read that fails partway returns values left by an earlier call. The memory, IP and DPI
 * helpers also use kernel32, DNS and gdi32 directly. getCPUmsg builds its text from GetCpuId, and
 * GetAllInfos replaces the shared Table on every call.
 */
using System;
using System.Net;
using System.Collections;
using System.Runtime.InteropServices;
using System.Management;
using DataStructure;
using System.Drawing;
using System.Collections.Generic;

namespace MelvoBex.Root
{
    public class PcClass
    {
        #region 属性
        /// <summary>
        /// The "Select" constants are WQL queries for ManagementObjectSearcher, while the "2"
        /// variants are bare class names for ManagementClass; both forms reach the same WMI
        /// instances.
        /// </summary>
        private const string PROCESSOR = "Select * From Win32_Processor";//CPU Win32_Processor  
        private const string PROCESSOR2 = "Win32_Processor";//CPU Win32_Processor  
        private const string BASEBOARD = "Select * From Win32_BaseBoard";//主板 Win32_BaseBoard
        private const string BASEBOARD2 = "Win32_BaseBoard";//主板 Win32_BaseBoard
        private const string BIOS = "Select * From Win32_BIOS";//BIOS 
        private const string BIOS2 = "Win32_BIOS";//BIOS 
        private const string DISKDRIVE = "Select * From Win32_DiskDrive";//磁盘驱动器
        private const string DISKDRIVE2 = "Win32_DiskDrive";//磁盘驱动器

        /// <summary>
        /// These static records are filled in place by the Get methods and never cleared, so a
        /// property that fails to read keeps whatever an earlier call stored.
        /// </summary>
        private static CpuInfo cpu;
        private static MotherBoard motherBoard;
        private static BiosInfo bios;
        private static PhysicalDiskInfo physicalDisk;
        /// <summary>  
        /// 要返回的硬件信息对象  
        /// </summary>  
        private static Hashtable Table = new Hashtable();
        #endregion
        #region Win32  

        /// <summary>
        /// GlobalMemoryStatus fills the struct passed by reference; it is used only as the memory
        /// fallback in GetPhisicalMemory.
        /// </summary>
        [DllImport("kernel32.dll ")]
        public static extern void GlobalMemoryStatus(ref MEMORYSTATUS1 lpBuffer);//取内存状态

        [System.Runtime.InteropServices.DllImport("gdi32")]
        static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);

        [DllImport("gdi32")]
        static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        /// <summary>
        /// The field order and uint sizes mirror the native memory status record, which is
        /// marshalled field by field, so reordering or retyping these fields corrupts every value
        /// read.
        /// </summary>
        public struct MEMORYSTATUS1
        {
            internal uint dwLength;
            internal uint dwMemoryLoad;
            /// <summary>
            /// dwTotalPhys is in bytes; GetPhisicalMemory divides it by 1024 twice to get MiB.
            /// </summary>
            internal uint dwTotalPhys;
            internal uint dwAvailPhys;
            internal uint dwTotalPageFile;
            internal uint dwAvailPageFile;
            internal uint dwTotalVirtual;
            internal uint dwAvailVirtual;
        }

        #endregion
        #region OS&CPU方法
        public static string getOSmsg()
        {
            string msg = "";
            msg += "OS: " + System.Environment.OSVersion.ToString();
            return msg;
        }
        /// <summary>
        /// The text comes from GetCpuId, so it describes the first processor only, and
        /// MaxClockSpeed is the WMI figure in MHz, e.g. "CPU: M,3600".
        /// </summary>
        public static string getCPUmsg()
        {
            CpuInfo cpu = GetCpuId();
            return "CPU: " + cpu.Manufacturer + "," + cpu.MaxClockSpeed;
        }
        #endregion
        #region 得到MAC地址
        public static string getMACmsg()
        {
            string mac = "";
            try
            {
                ManagementClass mc;
                mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc2 = mc.GetInstances();
                // Each IP-enabled adapter overwrites mac, so the last one enumerated wins, and the
                // result stays empty when no adapter is enabled.
                foreach (ManagementObject mo in moc2)
                {
                    if (Convert.ToBoolean(mo["IPEnabled"]) == true)
                    {
                        mac = mo["MacAddress"].ToString();
                        mac = mac.Replace(':', '-'); //修正分隔符格式
                    }
                    mo.Dispose();
                }
            }
            catch
            {
                // Any WMI failure returns this fixed text in place of an address, so callers
                // cannot tell the two apart by type.
                mac = "mac地址获取失败";
            }
            return mac;
        }
        #endregion
        #region 得到某些硬件信息  
        /// <summary>  
        /// 得到某些硬件信息  
        /// </summary>  
        public static Hashtable GetAllInfos(Informations info)
        {
            // The enum member's name is used as the WMI class name, so each Informations member
            // must be spelled exactly like a WMI class.
            ManagementClass mc = new ManagementClass(info.ToString());
            Table = new Hashtable();
            foreach (ManagementObject mo in mc.GetInstances())
            {
                foreach (PropertyData pd in mo.Properties)
                {
                    try
                    {
                        // Add throws on a name already present or on a null Value, and the empty
                        // catch skips both cases, so the first value seen for each property name
                        // across all instances is kept.
                        Table.Add(pd.Name, mo.Properties[pd.Name].Value.ToString());
                    }
                    catch {
                    }
                }
            }
            return Table;
        }
        #endregion
        #region 获取CPUID  
        public static CpuInfo GetCpuId()
        {
            //ManagementObjectSearcher查询硬件信息
            ManagementObjectSearcher cpuCollection = new ManagementObjectSearcher(PROCESSOR);
            foreach (ManagementObject cpu_ in cpuCollection.Get())
            {
                try
                {
                    cpu.L2CacheSize = cpu_.Properties["L2CacheSize"].Value.ToString();
                    cpu.Manufacturer = cpu_.Properties["Manufacturer"].Value.ToString();
                    cpu.MaxClockSpeed = cpu_.Properties["MaxClockSpeed"].Value.ToString();
                    cpu.ProcessorId = cpu_.Properties["ProcessorId"].Value.ToString();
                }
                catch
                {
                }
                // Leaving after the first instance means only one processor is read, even on
                // multi-socket machines.
                break;
            }
            return cpu;
        }
        public static CpuInfo GetCpuId2()
        {
            // This performs the same read as GetCpuId but enumerates the class instead of running
            // a query; the local named cpu hides the static field, hence the PcClass.cpu qualifier
            // below.
            ManagementClass cpu = new ManagementClass(PROCESSOR2);
            foreach (ManagementObject cpu_ in cpu.GetInstances())
            {
                try
                {
                    PcClass.cpu.L2CacheSize = cpu_.Properties["L2CacheSize"].Value.ToString();
                    PcClass.cpu.Manufacturer = cpu_.Properties["Manufacturer"].Value.ToString();
                    PcClass.cpu.MaxClockSpeed = cpu_.Properties["MaxClockSpeed"].Value.ToString();
                    PcClass.cpu.ProcessorId = cpu_.Properties["ProcessorId"].Value.ToString();
                }
                catch
                {
                }
                break;
            }
            return PcClass.cpu;
        }
        #endregion
        #region 获取主板信息  
        public static MotherBoard GetMotherBoard()
        {
            ManagementObjectSearcher mb = new ManagementObjectSearcher(BASEBOARD);
            foreach (ManagementObject mo in mb.Get())
            {
                try
                {
                    // A null property throws on its line and the catch skips the remaining
                    // assignments, so later fields keep values from an earlier call.
                    motherBoard.Manufacturer = mo.Properties["Manufacturer"].Value.ToString();
                    motherBoard.Product = mo.Properties["Product"].Value.ToString();
                    motherBoard.SerialNumber = mo.Properties["SerialNumber"].Value.ToString();
                }
                catch
                {
                }
                break;
            }
            return motherBoard;
        }
        public static MotherBoard GetMotherBoard2()
        {
            ManagementClass mb = new ManagementClass(BASEBOARD2);
            foreach (ManagementObject mo in mb.GetInstances())
            {
                try
                {
                    motherBoard.Manufacturer = mo.Properties["Manufacturer"].Value.ToString();
                    motherBoard.Product = mo.Properties["Product"].Value.ToString();
                    motherBoard.SerialNumber = mo.Properties["SerialNumber"].Value.ToString();
                }
                catch
                {
                }
                break;
            }
            return motherBoard;
        }
        #endregion
        #region 获取BIOS信息  
        /// <summary>  
        /// 获取BIOS信息  
        /// </summary>  
        public static BiosInfo GetBiosInfo()
        {

            // Only the first BIOS instance is read, and a null Manufacturer leaves SerialNumber
            // unrefreshed as well.
            ManagementClass biosCollection = new ManagementClass(BIOS2);
            foreach (ManagementObject mo in biosCollection.GetInstances())
            {
                try
                {
                    bios.Manufacturer = mo.Properties["Manufacturer"].Value.ToString();
                    bios.SerialNumber = mo.Properties["SerialNumber"].Value.ToString();
                }
                catch
                {
                }
                break;
            }
            return bios;
        }
        #endregion
        #region 获取硬盘物理信息  
        public static PhysicalDiskInfo GetPhysicalDiskInfo()
        {
            ManagementClass physicalDiskCollection = new ManagementClass(DISKDRIVE2);
            // Instances come in whatever order WMI returns them, so the first disk read is not
            // necessarily the system disk.
            foreach (ManagementObject mo in physicalDiskCollection.GetInstances())
            {
                try
                {
                    physicalDisk.MediaType = mo.Properties["MediaType"].Value.ToString();
                    // Size stays the raw byte count as text, e.g. "500107862016", with no unit
                    // conversion.
                    physicalDisk.SizeBytes = mo.Properties["Size"].Value.ToString();
                }
                catch
                {
                }
                break;
            }
            return physicalDisk;
        }
        #endregion
        #region 获取物理内存信息
        /// <summary>
        /// 获取计算机硬件信息-物理内存总量
        /// </summary>
        /// <returns></returns>
        static public int GetPhisicalMemory()
        {
            //创建ManagementObjectSearcher类的一个实例
            ManagementObjectSearcher searcher = new ManagementObjectSearcher();
            //指定要查询的信息
            try
            {
                searcher.Query = new SelectQuery("Win32_PhysicalMemory ", "", new string[] { "Capacity" });
            }
            catch (NotImplementedException)
            {   // Mono has no WMI: the total comes from kernel32's memory status.
                MEMORYSTATUS1 status = new MEMORYSTATUS1();
                GlobalMemoryStatus(ref status);
                // Bytes are converted to MiB by two divisions, e.g. 2147483648 / 1024 / 1024 =
                // 2048.
                return (int)(status.dwTotalPhys / 1024 / 1024);
            }
            //执行查询
            ManagementObjectCollection collection = searcher.Get();

            //取得物理内存总量
            ManagementObjectCollection.ManagementObjectEnumerator em = collection.GetEnumerator();
            // capacity accumulates bytes across every memory module the query returns; modules
            // with a null Capacity are skipped by the check below.
            long capacity = 0;
            while (em.MoveNext())
            {
                ManagementBaseObject baseObj = em.Current;
                if (baseObj.Properties["Capacity"].Value != null)
                {
                    try
                    {
                        capacity += long.Parse(baseObj.Properties["Capacity"].Value.ToString());
                    }
                    catch
                    {
                        // A single unparsable Capacity makes the whole method return 0 instead of
                        // a partial sum.
                        return 0;
                    }
                }
            }
            // For example, two 8 GiB modules sum to 17179869184 bytes, which becomes 16384 MiB.
            return (int)(capacity / 1024 / 1024);
        }
        #endregion
        #region 获取可用内存信息
        /// <summary>
        /// 获取计算机硬件信息-可用内存
        /// </summary>
        /// <returns></returns>
        static public double GetFreeMemory()
        {
            double freeMemory = 0.0;

            ManagementClass mc = new ManagementClass("Win32_PerfFormattedData_PerfOS_Memory");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // AvailableMBytes divided by 1024 gives GB rounded to one decimal for each
                // instance, e.g. 6553 becomes 6.4, and the results of all instances are added
                // together.
                freeMemory += Math.Round((long.Parse(mo.Properties["AvailableMBytes"].Value.ToString())) / 1024.0, 1);
            }

            moc.Dispose();
            mc.Dispose();

            return freeMemory;
        }
        #endregion
        #region 获取本机IP
        /// <summary>
        /// 获取计算机信息-本机IP
        /// </summary>
        /// <returns></returns>
        static public string GetHostAddress()
        {
            string hostAddress = string.Empty;

            // The address list comes from resolving this machine's own host name through DNS, so
            // it depends on the resolver rather than on the adapters directly.
            System.Net.IPAddress[] arrIPAddresses = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;

            foreach (System.Net.IPAddress ipAddress in arrIPAddresses)
            {
                // "InterNetwork" is the AddressFamily name for IPv4, so IPv6 entries are skipped;
                // the last IPv4 address in the list wins, and an empty string is returned when
                // there is none.
                if (ipAddress.AddressFamily.ToString() == "InterNetwork")
                {
                    hostAddress = ipAddress.ToString();
                }
            }
            return hostAddress;
        }
        #endregion

        #region 获取操作系统分辨率，从而求出软件DPI
        public static List<float> GetAllSystemFontSize()
        {
            // Sizes are in each font's own unit, as SystemFonts reports them, not converted to
            // pixels.
            return new List<float>() { 
                      SystemFonts.CaptionFont.Size,
                      SystemFonts.DefaultFont.Size,
                      SystemFonts.DialogFont.Size,
                      SystemFonts.IconTitleFont.Size,
                      SystemFonts.MenuFont.Size,
                      SystemFonts.MessageBoxFont.Size,
                      SystemFonts.SmallCaptionFont.Size,
                      SystemFonts.StatusFont.Size
                 };
        }


        public static int GetSystemDPI()
        {
            #region 调用API获取DPI
            // A device context is requested for the whole display, independent of any window.
            IntPtr dc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
            // Index 88 is LOGPIXELSX, the horizontal pixels per logical inch, typically 96 at 100%
            // scaling and 144 at 150%.
            int dpiX = GetDeviceCaps(dc, 88);
            return dpiX;
            #endregion
        }
        #endregion
    }
}
