/*
 * Groups full-width and ASCII punctuation into sentence-ending marks, opening brackets and quotes,
 * and closing ones.
 */
using System.Collections.Generic;

namespace MelvoBex.Root {
    public static class SymbolClass {
        public static List<string> SymbolOverList = new List<string> { "。", ".", "！", "!", "？", "?", "…", "~" };

        /// <summary>
        /// These are public static mutable lists, so any caller's changes are seen everywhere.
        /// </summary>
        public static List<string> SymbolStartList = new List<string> { "（", "(", "｛", "{", "【", "[", "《", "<", "〔", "〈", "“", "\"", "‘", "—" };

        public static List<string> SymbolEndList = new List<string> { "）", ")", "｝", "}", "】", "]", "》", ">", "〕", "〉", "”", "'", "’" };
    }
}
