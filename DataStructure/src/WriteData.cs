using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace DataStructure
{
    /// <summary>
    /// 工程数据写入类: the mirror of ReadData. pos -1 appends, any other pos inserts there (0 puts a
    /// length prefix in front of a block).
    /// </summary>
    public static class WriteData
    {
        private static void write(List<byte> list, byte[] data, int pos)
        {
            if (pos == -1)
                list.AddRange(data);
            else
                list.InsertRange(pos, data);
        }

        public static void writeInt(List<byte> list, int value, int pos = -1)
        {
            write(list, BitConverter.GetBytes(value), pos);
        }

        public static void writeUInt(List<byte> list, uint value, int pos = -1)
        {
            write(list, BitConverter.GetBytes(value), pos);
        }

        public static void writeLong(List<byte> list, long value, int pos = -1)
        {
            write(list, BitConverter.GetBytes(value), pos);
        }

        /// <summary>
        /// Four bytes, as ReadBool consumes four.
        /// </summary>
        public static void writeBool(List<byte> list, bool value, int pos = -1)
        {
            write(list, BitConverter.GetBytes(value ? 1 : 0), pos);
        }

        /// <summary>
        /// Byte length, then the UTF-8 bytes; a null string is written as an empty one.
        /// </summary>
        public static void writeString(List<byte> list, string value, int pos = -1)
        {
            byte[] data = Encoding.UTF8.GetBytes(value ?? "");
            List<byte> temp = new List<byte>();
            writeInt(temp, data.Length);
            temp.AddRange(data);
            write(list, temp.ToArray(), pos);
        }

        /// <summary>
        /// The six-byte file tag that ReadMs reads, with no length in front.
        /// </summary>
        public static void writeMstring(List<byte> list, string value, int pos = -1)
        {
            byte[] data = new byte[6];
            byte[] text = Encoding.UTF8.GetBytes(value);
            Array.Copy(text, data, Math.Min(text.Length, 6));
            write(list, data, pos);
        }

        public static byte[] listToByte(List<byte> list)
        {
            return list.ToArray();
        }

        public static bool writeFile(byte[] data, string path)
        {
            try
            {
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                File.WriteAllBytes(path, data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static byte[] ObjectToBytes(object obj)
        {
            MemoryStream ms = new MemoryStream();
            if (obj != null)
                new BinaryFormatter().Serialize(ms, obj);
            return ms.ToArray();
        }

        /// <summary>
        /// Empty data (what ObjectToBytes gives for null) reads back as null.
        /// </summary>
        public static object BytesToObject(byte[] data)
        {
            if (data == null || data.Length == 0)
                return null;
            return new BinaryFormatter().Deserialize(new MemoryStream(data));
        }
    }
}
