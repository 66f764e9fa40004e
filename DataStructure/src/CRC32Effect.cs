using Force.Crc32;

namespace DataStructure
{
    /// <summary>
    /// Running CRC-32 (IEEE) over the data added so far; the package checksum of ProjectMain and
    /// DataEffect.
    /// </summary>
    public class CRC32Effect
    {
        private uint crc = 0;

        public void CrcAdd(byte[] data, int len)
        {
            crc = Crc32Algorithm.Append(crc, data, 0, len);
        }

        public uint CrcGet()
        {
            return crc;
        }
    }
}
