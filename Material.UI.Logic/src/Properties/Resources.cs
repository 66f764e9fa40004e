/*
 * Typed accessors over the assembly's embedded resource table. Every property looks up its key
 * through one shared ResourceManager and casts the result to Bitmap or string. The font sizes are
 * stored as text, so callers parse them, as SecondCategory does with float.Parse.
 */
using System.Drawing;
using System.Resources;

namespace Material.UI.Logic.Properties
{
    /// <summary>
    /// Properties/Resources.resx: placeholder images and the texts of the browser's panels. Every read gives a new
    /// object. The CDN* members are hidden strings of the product; their stand-in is stubs/StringTable/UILogic.cs.
    /// </summary>
    internal partial class Resources
    {
        /// <summary>
        /// Built on the first read of ResourceManager and reused for every later lookup.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must equal the embedded resource's full name, namespace plus
                    // Properties.Resources. Otherwise the first lookup throws
                    // MissingManifestResourceException.
                    resourceMan = new ResourceManager("Material.UI.Logic.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// GetObject returns null for an unknown key, so this cast yields null rather than
        /// throwing. A key that holds something other than a Bitmap throws InvalidCastException.
        /// </summary>
        internal static Bitmap CategoryAll { get { return (Bitmap)ResourceManager.GetObject("CategoryAll"); } }

        internal static Bitmap CategoryDefault { get { return (Bitmap)ResourceManager.GetObject("CategoryDefault"); } }

        internal static Bitmap ICO_sound { get { return (Bitmap)ResourceManager.GetObject("ICO_sound"); } }

        internal static Bitmap RES_load_back { get { return (Bitmap)ResourceManager.GetObject("RES_load_back"); } }

        internal static Bitmap RES_load_half { get { return (Bitmap)ResourceManager.GetObject("RES_load_half"); } }

        internal static Bitmap RES_load_half1 { get { return (Bitmap)ResourceManager.GetObject("RES_load_half1"); } }

        internal static Bitmap RES_load_half2 { get { return (Bitmap)ResourceManager.GetObject("RES_load_half2"); } }

        internal static Bitmap RES_load_half3 { get { return (Bitmap)ResourceManager.GetObject("RES_load_half3"); } }

        internal static Bitmap RES_no_goods { get { return (Bitmap)ResourceManager.GetObject("RES_no_goods"); } }

        internal static Bitmap RES_no_history { get { return (Bitmap)ResourceManager.GetObject("RES_no_history"); } }

        internal static Bitmap RES_no_res { get { return (Bitmap)ResourceManager.GetObject("RES_no_res"); } }

        internal static Bitmap no_oui { get { return (Bitmap)ResourceManager.GetObject("no_oui"); } }

        internal static Bitmap dollBack { get { return (Bitmap)ResourceManager.GetObject("dollBack"); } }

        internal static Bitmap doll_down1 { get { return (Bitmap)ResourceManager.GetObject("doll_down1"); } }

        internal static Bitmap doll_down2 { get { return (Bitmap)ResourceManager.GetObject("doll_down2"); } }

        /// <summary>
        /// Keys are matched exactly as written, so renaming a property does not rename its resource
        /// entry and vice versa.
        /// </summary>
        internal static Bitmap doll_lelft_btn1 { get { return (Bitmap)ResourceManager.GetObject("doll_lelft_btn1"); } }

        internal static Bitmap doll_lelft_btn2 { get { return (Bitmap)ResourceManager.GetObject("doll_lelft_btn2"); } }

        internal static Bitmap doll_right_btn1 { get { return (Bitmap)ResourceManager.GetObject("doll_right_btn1"); } }

        internal static Bitmap doll_right_btn2 { get { return (Bitmap)ResourceManager.GetObject("doll_right_btn2"); } }

        internal static Bitmap mallGoto_1 { get { return (Bitmap)ResourceManager.GetObject("mallGoto_1"); } }

        internal static Bitmap mallGoto_2 { get { return (Bitmap)ResourceManager.GetObject("mallGoto_2"); } }

        internal static Bitmap part_loading { get { return (Bitmap)ResourceManager.GetObject("part_loading"); } }

        internal static Bitmap part_null { get { return (Bitmap)ResourceManager.GetObject("part_null"); } }

        internal static Bitmap shuiyin_background { get { return (Bitmap)ResourceManager.GetObject("shuiyin_background"); } }

        internal static Bitmap shuiyin_half { get { return (Bitmap)ResourceManager.GetObject("shuiyin_half"); } }

        /// <summary>
        /// GetString without a culture uses the current UI culture, so a localized resource set can
        /// supply a different font name.
        /// </summary>
        internal static string FontName { get { return ResourceManager.GetString("FontName"); } }

        /// <summary>
        /// SecondCategory parses this with float.Parse under the current culture, so a fractional
        /// value must use that culture's decimal separator or parsing throws FormatException.
        /// </summary>
        internal static string FontSizeOfFirstCategory { get { return ResourceManager.GetString("FontSizeOfFirstCategory"); } }

        internal static string FontSizeOfSecondCategory { get { return ResourceManager.GetString("FontSizeOfSecondCategory"); } }

        internal static string FontSizeOfThirdCategory { get { return ResourceManager.GetString("FontSizeOfThirdCategory"); } }

        internal static string FontSizeOfGoodsStyle { get { return ResourceManager.GetString("FontSizeOfGoodsStyle"); } }

        /// <summary>
        /// These texts are read through the same culture-dependent lookup as the font settings.
        /// </summary>
        internal static string BODY { get { return ResourceManager.GetString("BODY"); } }

        internal static string SUIT_HUAZHUANG { get { return ResourceManager.GetString("SUIT_HUAZHUANG"); } }

        internal static string PROMPT { get { return ResourceManager.GetString("PROMPT"); } }

        internal static string PICTURE_SIZE { get { return ResourceManager.GetString("PICTURE_SIZE"); } }

        internal static string DOWNLOAD_ERROR { get { return ResourceManager.GetString("DOWNLOAD_ERROR"); } }

        internal static string DOWNLOAD_NO_PATH { get { return ResourceManager.GetString("DOWNLOAD_NO_PATH"); } }

        internal static string DOWNLOAD_PATH { get { return ResourceManager.GetString("DOWNLOAD_PATH"); } }

        internal static string FILE { get { return ResourceManager.GetString("FILE"); } }
    }
}
