// Stand-in for the product's hidden-string table (StringTable.Decoder, CommunicationLibrary). It holds no strings:
// every lookup gives an empty string. What depends on those strings is named in the README.
namespace StringTable
{
    internal static class Decoder
    {
        public static string GetString(int index)
        {
            return string.Empty;
        }
    }
}
