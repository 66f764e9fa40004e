/*
 * Loads a whole file into memory and reports on its header: the 6-byte tag, and whether the CRC
 * stored at bytes 18 to 21 matches a CRC32 of everything from byte 22 onward. effect combines both
 * results into one display string. The static helpers find a byte array in a list by comparing MD5
 * hex digests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DataStructure.Root
{
    public class DataEffect
    {
        private byte[] data;

        public DataEffect(string path)
        {
            System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            System.IO.BinaryReader br = new System.IO.BinaryReader(fs);  // 制定读出的二进制流
            // 读取文件内容
            data = new byte[fs.Length];
            br.Read(data, 0, (Int32)fs.Length);
            br.Close();
            fs.Close();
        }

        /// <summary>
        /// 读取文件前6个字符
        /// </summary>
        /// <returns></returns>
        public string getMstring()
        {
            // Throws if the file is shorter than 6 bytes; the result is a fixed literal followed
            // by the tag.
            byte[] dataRead = new byte[6];
            Array.Copy(data, dataRead, 6);
            return "命运0道标40类型    " + Encoding.UTF8.GetString(dataRead);

        }
        /// <summary>
        /// 验证CRC是否正确 true表示通过
        /// </summary>
        /// <returns></returns>
        public bool CrcEffect()
        {
            // Bytes 0 to 17 and the 4-byte CRC at offset 18 are excluded from the check. A file
            // shorter than 22 bytes gives a negative array size and throws. For example, a 30-byte
            // file hashes bytes 22 to 29.
            byte[] resultData = new byte[data.Length - 22];
            Array.Copy(data, 22, resultData, 0, data.Length - 22);
            CRC32Effect crcEffect = new CRC32Effect();
            crcEffect.CrcAdd(resultData, resultData.Length);
            uint fileUint = crcEffect.CrcGet();
            byte[] getCrc = new byte[4];   // 用来存储CRC
            Array.Copy(data, 18, getCrc, 0, 4);
            // 将获取的CRC同原来的CRC进行比较
            if (BitConverter.ToInt32(getCrc, 0) == (int)fileUint) // 正常的CRC
            {
                return true;
            }
            else
            {
                return false; // 错误的CRC，文件已经被修饰
            }
        }
        /// <summary>
        /// 查看文件头文件的效果
        /// </summary>
        /// <returns></returns>
        public string effect()
        {
            // Runs the full CRC check again on every call.
            string crcResult = CrcEffect() ? "0标42正确" : "0标43被修饰";
            return getMstring() + "标41" + crcResult;
        }
        /// <summary>
        /// Returns the index of the first entry whose MD5 equals that of _bytes, or -1. Every entry
        /// is hashed on each call, so matching is by content, not by reference.
        /// </summary>
        public static int FindBytesIndexInByteList(List<byte[]> _list, byte[] _bytes)
        {
            int _tempIndex = -1;
            string _byteMd5 = GetMD5HashFromByte(_bytes);
            for (int i = 0; i < _list.Count; ++i)
            {
                if (GetMD5HashFromByte(_list[i]) == _byteMd5)
                {
                    _tempIndex = i;
                    break;
                }
            }
            return _tempIndex;
        }
        /// <summary>
        /// 计算byte[]的md5码 
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string GetMD5HashFromByte(byte[] bytes)
        {
            // Any exception, for example from null input, yields the same fallback string, so two
            // inputs that both fail compare as equal in FindBytesIndexInByteList.
            try
            {
                MemoryStream stream = new MemoryStream(bytes);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] md5Byte = md5.ComputeHash(stream);
                stream.Close();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < md5Byte.Length; i++)
                {
                    // X2 gives two uppercase hex digits per byte (10 becomes 0A), so the 16-byte
                    // digest becomes 32 characters.
                    sb.Append(md5Byte[i].ToString("X2"));
                }
                return sb.ToString();
            }
            catch
            {
                return "";
            }
        }
    }
}
