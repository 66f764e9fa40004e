using System;
using System.Runtime.InteropServices;

namespace MelvoBex.Root
{
    /// <summary>
    /// Win32共享内存类。注意，必须进行1次写操作，才能进行1次读操作，可多次读取，这样才能和CAchievementProxy互操作。
    /// </summary>
    public class SharedMemory
    {
        /// <summary>
        /// 3 MiB in total. The first half is written here and the second half is only read from, so
        /// the two never overlap.
        /// </summary>
        private static uint SHARED_MEMORY_SIZE = 3 * 1024 * 1024;
        private static string SHARED_MEMORY_NAME = "ORGACHIEVEMENT{179437DE-E074-4DEC-97D2-1948D5E6B1FZ}";
        private static uint SHARED_WRITE_OFFSET = SHARED_MEMORY_SIZE / 2;          //内存平均分，写/读，互不相交
        /// <summary>
        /// Writes and reads are each bounded by half the mapping, 1.5 MiB.
        /// </summary>
        private static uint SHARED_WRITE_MAX = SHARED_WRITE_OFFSET;
        private static uint SHARED_READ_MAX = SHARED_WRITE_OFFSET;


        private IntPtr m_handle;
        private IntPtr m_memory;
        /// <summary>
        /// The cursors only advance. They go back to zero only through reset_wpos or reset_rpos, so
        /// repeated writes fill the buffer until a reset.
        /// </summary>
        private UInt32 m_wpos;
        private UInt32 m_rpos;


        #region 内部引用

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private extern static IntPtr OpenFileMapping(int dwDesiredAccess, bool bInheritHandle, string lpName);

        /// <summary>
        /// 创建共享内存的内部函数
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private extern static IntPtr CreateFileMapping(
            UInt32 hFile,              // handle to file to map
            IntPtr lpAttributes,       // optional security attributes
            UInt32 flProtect,           // protection for mapping object
            UInt32 dwMaximumSizeHigh,   // high-order 32 bits of object size
            UInt32 dwMaximumSizeLow,    // low-order 32 bits of object size
            string lpName    // name of file-mapping object
        );

        //映射数据
        [DllImport("Kernel32.dll", EntryPoint = "MapViewOfFile")]
        private extern static IntPtr MapViewOfFile(
            IntPtr hFileMappingObject,      // handle to file-mapping object
            UInt32 dwDesiredAccess,         // access mode
            UInt32 dwFileOffsetHigh,        // high-order 32 bits of file offset
            UInt32 dwFileOffsetLow,         // low-order 32 bits of file offset
            UInt32 dwNumberOfBytesToMap     // number of bytes to map
        );

        //解除映射
        [DllImport("Kernel32.dll", EntryPoint = "UnmapViewOfFile", CharSet = CharSet.Auto, SetLastError = true)]
        private extern static bool UnmapViewOfFile(IntPtr lpBaseAddress);
        
        //关闭句柄
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private extern static bool CloseHandle(IntPtr hHandle);      //关闭HANDLE

        //获取最近的错误
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private extern static uint GetLastError();

        #endregion


        #region 主体

        /// <summary>
        /// 写共享内存。特别注意，因为写完后，读指针线不会归0，所以请先进行1次读操作，READ：xxxxxxxxxC＃> R→○ 让后进行1次写操作，WRITE：xxxxxxxxxC＃> W→○
        /// </summary>
        public void write(Byte[] data)
        {
            Int32 len = data.Length;
            // The check is done in unsigned arithmetic, so m_wpos must never exceed
            // SHARED_WRITE_MAX or the subtraction wraps around and the check always passes.
            if (len > (SHARED_WRITE_MAX - m_wpos))
                throw new Exception("没有足够的内存写入数据。");
            // The address is computed through int, so it assumes the mapped view lies below 2 GB
            // and the process is 32-bit.
            Marshal.Copy(data, 0, (IntPtr)(uint)((int)m_memory + (int)m_wpos), data.Length);    //拷贝数据到指定地址
            m_wpos += (UInt32)data.Length;
        }

        /// <summary>
        /// 读共享内存。
        /// </summary>
        public Byte[] read(UInt32 len)
        {
            // With len 0 an empty array is returned and the cursor does not move.
            if (len > (SHARED_READ_MAX - m_rpos))
                throw new Exception("请求读取的数据长度超过内存缓冲区大小。");
            Byte[] temp = new Byte[len];

            // Reads start at m_memory plus SHARED_WRITE_OFFSET plus m_rpos, in the second half
            // of the mapping.
            Marshal.Copy((IntPtr)(uint)((int)m_memory + (int)SHARED_WRITE_OFFSET + (int)m_rpos), temp, 0, (int)len);  //拷贝指定地址到生成的数组
            m_rpos += len;
            return temp;                                                        //输出
        }

        /// <summary>
        /// 重置写共享内存的指针
        /// </summary>
        public void reset_wpos()
        {
            m_wpos = 0;
        }

        /// <summary>
        /// 重置读共享内存的指针
        /// </summary>
        public void reset_rpos()
        {
            m_rpos = 0;
        }

        /// <summary>
        /// 初始化 - 创建共享内存
        /// </summary>
        public SharedMemory()
        {
            // 0xFFFFFFFF backs the mapping with the page file instead of a disk file. If another
            // process already created this name, the existing mapping is opened.
            m_handle = CreateFileMapping(0xFFFFFFFF, IntPtr.Zero, 0x04, 0, SHARED_MEMORY_SIZE, SHARED_MEMORY_NAME);  //创建文件映射（PAGE_READWRITE）
            if (m_handle == IntPtr.Zero)
                throw new Exception("创建文件映射失败。");
            // Maps the whole 3 MiB. Both halves are reachable through this single view.
            m_memory = MapViewOfFile(m_handle, 0xF001F, 0, 0, SHARED_MEMORY_SIZE);		        //可读可写（FILE_MAP_ALL_ACCESS）
            if (m_memory == IntPtr.Zero)
                throw new Exception("映射文件失败。");
            m_wpos = 0;
            m_rpos = 0;
        }

        /// <summary>
        /// 析构 - 销毁共享内存
        /// </summary>
        ~SharedMemory()
        {
            // The finalizer is the only place the view and the handle are released, so they stay
            // alive until garbage collection.
            if (IntPtr.Zero != m_memory)
            {
                UnmapViewOfFile(m_memory);
                m_memory = IntPtr.Zero;
            }
            if (IntPtr.Zero != m_handle)
            {
                CloseHandle(m_handle);
                m_handle = IntPtr.Zero;
            }
        }

        #endregion

    }
}
