/*
 * Sequential reader over an in-memory byte array. Every read copies bytes at the cursor and
 * advances it, so values must be read in exactly the order they were written.
 */
using System;
using System.IO;
using System.Text;

namespace DataStructure
{
    /// <summary>
    /// 工程数据读取类
    /// </summary>
    [System.Serializable]
    public class ReadData
    {
        private byte[] data;
        private int pos;

        /// <summary>
        /// Loads the entire file into memory up front; the stream is closed before any value is
        /// read.
        /// </summary>
        public ReadData(string fileName)
        {
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryReader br = new BinaryReader(fs);

            fs.Seek(0, SeekOrigin.Begin);
            data = new byte[fs.Length];
            br.Read(data, 0, data.Length);
            fs.Flush();
            fs.Close();
            br.Close();
            pos = 0;
        }

        public ReadData(byte[] data)
        {
            this.data = data; pos = 0;
        }
        /// <summary>
        /// Array.Copy throws when fewer than length bytes remain, and pos is then left unchanged.
        /// </summary>
        private byte[] Read(int length)
        {
            byte[] res = new byte[length];
            Array.Copy(data, pos, res, 0, length);
            pos += length;
            return res;
        }

        public int ReadInt()
        {
            // BitConverter uses the machine's byte order.
            return BitConverter.ToInt32(Read(4), 0);
        }

        public long ReadLong()
        {
            return BitConverter.ToInt64(Read(8), 0);
        }

        public string ReadString()
        {
            int length = ReadInt();
            // A string is a 4-byte byte count followed by that many UTF-8 bytes; for example, "ab"
            // is stored as 2 and then two bytes.
            return System.Text.Encoding.UTF8.GetString(Read(length));
        }

        public bool ReadBool()
        {
            // Consumes four bytes, although BitConverter.ToBoolean only tests the first one for
            // nonzero.
            return BitConverter.ToBoolean(Read(4), 0);
        }
        public string ReadMs()
        {
            // Reads a fixed 6-byte tag that has no length prefix.
            return Encoding.UTF8.GetString(Read(6));
        }
        public ReadData ReadObj(int length)
        {
            // The sub-reader gets its own copy and a cursor starting at 0, while this reader skips
            // past the whole block.
            return new ReadData(Read(length));
        }

        public bool isReadEnd()
        {
            // True only when the cursor sits exactly at the end of the data.
            if (pos==data.Length)
            {
                return true;
            }
            return false;
        }

        public byte[] ReadByte(int length)
        {
            byte[] res = new byte[length];
            Array.Copy(data, pos, res, 0, length);
            pos += length;
            return res;
        }
    }
}
