/*
 * Defines three public punctuation lists, in full-width and ASCII forms, for sentence endings,
 * opening marks and closing marks.
 */
using System.Collections.Generic;

namespace MelvoBex.Root
{
    public static class SymbolClass
    {
        public static List<string> SymbolOverList = new List<string>() { "。", ".", "！", "!", "？", "?", "…", "~" };
        /// <summary>
        /// Not index-paired with SymbolEndList: 14 entries here against 13 there.
        /// </summary>
        public static List<string> SymbolStartList = new List<string>() { "（", "(", "｛", "{", "【", "[", "《", "<", "〔", "〈", "“", "\"", "‘", "—" };
        public static List<string> SymbolEndList = new List<string>() { "）", ")", "｝", "}", "】", "]", "》", ">", "〕", "〉", "”", "'", "’" };
    }
}
