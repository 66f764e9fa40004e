/*
 * Static helpers that find a byte array in a list by comparing hash strings from
 * FileClass.GetMD5HashFromByte, and convert between strings and byte arrays at one byte per
 * character.
 */
using System.Collections.Generic;

namespace MelvoBex.Root
{
    class AlgorithmClass
    {
        /// <summary>
        /// 检查字节列表是否存在这个字节
        /// </summary>
        /// <param name="_bytes"></param>
        /// <param name="_list"></param>
        /// <returns>如果存在则返回大于等于零的数值表示索引值，如果为负数则不存在</returns>
        public static int FindBytesIndexInByteList(List<byte[]> _list, byte[] _bytes)
        {
            int index = -1;
            // The target is hashed once, but every list element is hashed again on each call; the
            // break makes the first matching index win, and an empty list leaves -1.
            string md5 = FileClass.GetMD5HashFromByte(_bytes);
            for (int i = 0; i < _list.Count; i++)
            {
                if (FileClass.GetMD5HashFromByte(_list[i]) == md5)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// 字符串到字节数组
        /// </summary>
        /// <param name="_templet"></param>
        /// <returns>返回与字符串长度相同的字节数组，表示这些数的ASCII码</returns>
        public unsafe static byte[] StringToByte(string _templet)
        {
            byte[] buf;
            char[] chars = _templet.ToCharArray();
            buf = new byte[chars.Length];
            for (int i = 0; i < buf.Length; i++)
            {
                fixed (char *p = &chars[i])
                {
                    // The cast keeps only the low 8 bits of each UTF-16 char: 'A' (65) gives 65,
                    // while a char of 0x4E2D gives 0x2D.
                    buf[i] = (byte)(*p);
                }
            }
            return buf;
        }

        /// <summary>
        /// 字节到字符串
        /// </summary>
        /// <param name="_buffer"></param>
        /// <returns>返回与字节数组长度相同的字符串，它们的ASCLL码相同</returns>
        public unsafe static string ByteToString(byte[] _buffer)
        {
            char[] chars = new char[_buffer.Length];
            for (int i = 0; i < _buffer.Length; i++)
            {
                fixed (byte *p = &_buffer[i])
                {
                    // Each byte becomes the char with the same code, 0 to 255, so converting a
                    // string to bytes and back restores it only when every char is below 256.
                    chars[i] = (char)(*p);
                }
            }
            return new string(chars);
        }
    }
}
