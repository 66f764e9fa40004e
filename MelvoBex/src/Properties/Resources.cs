using System.Drawing;
using System.Globalization;
using System.Resources;

namespace MelvoBex.Properties
{
    /// <summary>
    /// The editor's images and the bundled store files (Resources.resx). The art is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Built on first use by the ResourceManager getter and then reused for every lookup in
        /// this class.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// This stays null until Culture is set, and a null culture makes ResourceManager use the
        /// thread's current UI culture.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Every property below goes through this one manager, so its base name must match the
        /// resources embedded in this assembly.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                // This is not locked, so two threads arriving together can each build a manager,
                // and the later assignment is kept. Both read the same embedded data.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MelvoBex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Setting this changes the culture for every later lookup in the program, not only for the
        /// caller. A culture with no satellite entry falls back to the neutral resources.
        /// </summary>
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Each getter looks the name up again on every call. The key must equal the resx entry
        /// name exactly, and lookups are case-sensitive because IgnoreCase stays at its default of
        /// false. A missing key gives null, and an entry of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static Bitmap DownFile => (Bitmap)ResourceManager.GetObject("DownFile", resourceCulture);
        internal static Bitmap Error => (Bitmap)ResourceManager.GetObject("Error", resourceCulture);
        internal static Bitmap EventList_H_Back => (Bitmap)ResourceManager.GetObject("EventList_H_Back", resourceCulture);
        /// <summary>
        /// This key differs from the ico_ entries below only by case and is a separate entry.
        /// </summary>
        internal static Bitmap ICO_backGround => (Bitmap)ResourceManager.GetObject("ICO_backGround", resourceCulture);
        internal static Bitmap ICO_button => (Bitmap)ResourceManager.GetObject("ICO_button", resourceCulture);
        internal static Bitmap ICO_sound => (Bitmap)ResourceManager.GetObject("ICO_sound", resourceCulture);
        internal static Bitmap MainIco => (Bitmap)ResourceManager.GetObject("MainIco", resourceCulture);
        internal static Bitmap MusicICO => (Bitmap)ResourceManager.GetObject("MusicICO", resourceCulture);
        internal static Bitmap Oback => (Bitmap)ResourceManager.GetObject("Oback", resourceCulture);
        internal static Bitmap OrangeGirl_Q1 => (Bitmap)ResourceManager.GetObject("OrangeGirl_Q1", resourceCulture);
        internal static Bitmap Pause => (Bitmap)ResourceManager.GetObject("Pause", resourceCulture);
        /// <summary>
        /// "Play" and "paly" further down are separate keys, and each property reads only its own.
        /// </summary>
        internal static Bitmap Play => (Bitmap)ResourceManager.GetObject("Play", resourceCulture);
        internal static Bitmap RES_load_back => (Bitmap)ResourceManager.GetObject("RES_load_back", resourceCulture);
        internal static Bitmap RES_load_half => (Bitmap)ResourceManager.GetObject("RES_load_half", resourceCulture);
        internal static Bitmap RES_load_half2 => (Bitmap)ResourceManager.GetObject("RES_load_half2", resourceCulture);
        internal static Bitmap Rerror => (Bitmap)ResourceManager.GetObject("Rerror", resourceCulture);
        internal static Bitmap SHANCHU => (Bitmap)ResourceManager.GetObject("SHANCHU", resourceCulture);
        internal static Bitmap SeICO => (Bitmap)ResourceManager.GetObject("SeICO", resourceCulture);
        internal static Bitmap SeICO_play => (Bitmap)ResourceManager.GetObject("SeICO_play", resourceCulture);
        internal static Bitmap Shuffle => (Bitmap)ResourceManager.GetObject("Shuffle", resourceCulture);
        internal static Bitmap Stop => (Bitmap)ResourceManager.GetObject("Stop", resourceCulture);
        /// <summary>
        /// This is read as an Icon rather than a Bitmap, so the entry must be stored as an icon.
        /// Replacing it with a plain image makes the cast fail.
        /// </summary>
        internal static Icon TOOL_ICO => (Icon)ResourceManager.GetObject("TOOL_ICO", resourceCulture);
        internal static Bitmap UpFile => (Bitmap)ResourceManager.GetObject("UpFile", resourceCulture);
        internal static Bitmap VoiceICO => (Bitmap)ResourceManager.GetObject("VoiceICO", resourceCulture);
        internal static Bitmap Wait => (Bitmap)ResourceManager.GetObject("Wait", resourceCulture);
        /// <summary>
        /// The key itself starts with an underscore, so renaming the property alone does not change
        /// which entry is read.
        /// </summary>
        internal static Bitmap _16 => (Bitmap)ResourceManager.GetObject("_16", resourceCulture);
        internal static Bitmap _6RLogo => (Bitmap)ResourceManager.GetObject("_6RLogo", resourceCulture);
        internal static Bitmap a_btn_add => (Bitmap)ResourceManager.GetObject("a_btn_add", resourceCulture);
        internal static Bitmap a_btn_play => (Bitmap)ResourceManager.GetObject("a_btn_play", resourceCulture);
        internal static Bitmap a_btn_save => (Bitmap)ResourceManager.GetObject("a_btn_save", resourceCulture);
        internal static Bitmap a_edit1 => (Bitmap)ResourceManager.GetObject("a_edit1", resourceCulture);
        internal static Bitmap a_edit2 => (Bitmap)ResourceManager.GetObject("a_edit2", resourceCulture);
        internal static Bitmap a_play1 => (Bitmap)ResourceManager.GetObject("a_play1", resourceCulture);
        internal static Bitmap a_play2 => (Bitmap)ResourceManager.GetObject("a_play2", resourceCulture);
        internal static Bitmap a_stop1 => (Bitmap)ResourceManager.GetObject("a_stop1", resourceCulture);
        internal static Bitmap a_stop2 => (Bitmap)ResourceManager.GetObject("a_stop2", resourceCulture);
        /// <summary>
        /// "add", "add_0", "add_1" and the btn_add_ entries are all distinct keys, each looked up
        /// on its own.
        /// </summary>
        internal static Bitmap add => (Bitmap)ResourceManager.GetObject("add", resourceCulture);
        internal static Bitmap add_0 => (Bitmap)ResourceManager.GetObject("add_0", resourceCulture);
        internal static Bitmap add_1 => (Bitmap)ResourceManager.GetObject("add_1", resourceCulture);
        internal static Bitmap anchor => (Bitmap)ResourceManager.GetObject("anchor", resourceCulture);
        internal static Bitmap auto_pause => (Bitmap)ResourceManager.GetObject("auto_pause", resourceCulture);
        internal static Bitmap auto_play => (Bitmap)ResourceManager.GetObject("auto_play", resourceCulture);
        internal static Bitmap back_open => (Bitmap)ResourceManager.GetObject("back_open", resourceCulture);
        internal static Bitmap bgDollDown_1 => (Bitmap)ResourceManager.GetObject("bgDollDown_1", resourceCulture);
        internal static Bitmap bgDollDown_2 => (Bitmap)ResourceManager.GetObject("bgDollDown_2", resourceCulture);
        internal static Bitmap bgDollRandom_1 => (Bitmap)ResourceManager.GetObject("bgDollRandom_1", resourceCulture);
        internal static Bitmap bgDollRandom_2 => (Bitmap)ResourceManager.GetObject("bgDollRandom_2", resourceCulture);
        internal static Bitmap blade_back => (Bitmap)ResourceManager.GetObject("blade_back", resourceCulture);
        internal static Bitmap blade_button1 => (Bitmap)ResourceManager.GetObject("blade_button1", resourceCulture);
        internal static Bitmap blade_button2 => (Bitmap)ResourceManager.GetObject("blade_button2", resourceCulture);
        internal static Bitmap btn_add_0 => (Bitmap)ResourceManager.GetObject("btn_add_0", resourceCulture);
        internal static Bitmap btn_add_1 => (Bitmap)ResourceManager.GetObject("btn_add_1", resourceCulture);
        internal static Bitmap button_diffB1 => (Bitmap)ResourceManager.GetObject("button_diffB1", resourceCulture);
        internal static Bitmap button_diffB2 => (Bitmap)ResourceManager.GetObject("button_diffB2", resourceCulture);
        internal static Bitmap button_diffT1 => (Bitmap)ResourceManager.GetObject("button_diffT1", resourceCulture);
        internal static Bitmap button_diffT2 => (Bitmap)ResourceManager.GetObject("button_diffT2", resourceCulture);
        internal static Bitmap button_text1 => (Bitmap)ResourceManager.GetObject("button_text1", resourceCulture);
        internal static Bitmap button_text2 => (Bitmap)ResourceManager.GetObject("button_text2", resourceCulture);
        internal static Bitmap buy_border => (Bitmap)ResourceManager.GetObject("buy_border", resourceCulture);
        internal static Bitmap cc => (Bitmap)ResourceManager.GetObject("cc", resourceCulture);
        internal static Bitmap choosed_gray => (Bitmap)ResourceManager.GetObject("choosed_gray", resourceCulture);
        internal static Bitmap cloudResBack => (Bitmap)ResourceManager.GetObject("cloudResBack", resourceCulture);
        internal static Bitmap cloudResPack => (Bitmap)ResourceManager.GetObject("cloudResPack", resourceCulture);
        internal static Bitmap cloudResPack_L => (Bitmap)ResourceManager.GetObject("cloudResPack_L", resourceCulture);
        internal static Bitmap dd => (Bitmap)ResourceManager.GetObject("dd", resourceCulture);
        internal static Bitmap doll_down1 => (Bitmap)ResourceManager.GetObject("doll_down1", resourceCulture);
        internal static Bitmap doll_down2 => (Bitmap)ResourceManager.GetObject("doll_down2", resourceCulture);
        /// <summary>
        /// The spelling "lelft" is part of the key. Correcting it here but not in the resx makes
        /// the getter return null.
        /// </summary>
        internal static Bitmap doll_lelft_btn1 => (Bitmap)ResourceManager.GetObject("doll_lelft_btn1", resourceCulture);
        internal static Bitmap doll_lelft_btn2 => (Bitmap)ResourceManager.GetObject("doll_lelft_btn2", resourceCulture);
        internal static Bitmap doll_right_btn1 => (Bitmap)ResourceManager.GetObject("doll_right_btn1", resourceCulture);
        internal static Bitmap doll_right_btn2 => (Bitmap)ResourceManager.GetObject("doll_right_btn2", resourceCulture);
        internal static Bitmap dui => (Bitmap)ResourceManager.GetObject("dui", resourceCulture);
        internal static Bitmap duihao => (Bitmap)ResourceManager.GetObject("duihao", resourceCulture);
        internal static Bitmap event_e_1 => (Bitmap)ResourceManager.GetObject("event_e_1", resourceCulture);
        internal static Bitmap event_e_2 => (Bitmap)ResourceManager.GetObject("event_e_2", resourceCulture);
        internal static Bitmap event_e_3 => (Bitmap)ResourceManager.GetObject("event_e_3", resourceCulture);
        internal static Bitmap event_pic => (Bitmap)ResourceManager.GetObject("event_pic", resourceCulture);
        internal static Bitmap face_null => (Bitmap)ResourceManager.GetObject("face_null", resourceCulture);
        internal static Bitmap fangdajing => (Bitmap)ResourceManager.GetObject("fangdajing", resourceCulture);
        internal static Bitmap fanye_bg1 => (Bitmap)ResourceManager.GetObject("fanye_bg1", resourceCulture);
        internal static Bitmap fanye_bg2 => (Bitmap)ResourceManager.GetObject("fanye_bg2", resourceCulture);
        internal static Bitmap fanye_bg3 => (Bitmap)ResourceManager.GetObject("fanye_bg3", resourceCulture);
        internal static Bitmap fanye_bg5 => (Bitmap)ResourceManager.GetObject("fanye_bg5", resourceCulture);
        internal static Bitmap feiyi => (Bitmap)ResourceManager.GetObject("feiyi", resourceCulture);
        internal static Bitmap gamepublish => (Bitmap)ResourceManager.GetObject("gamepublish", resourceCulture);
        internal static Bitmap gray_border => (Bitmap)ResourceManager.GetObject("gray_border", resourceCulture);
        internal static Bitmap guangying => (Bitmap)ResourceManager.GetObject("guangying", resourceCulture);
        internal static Bitmap gufeng => (Bitmap)ResourceManager.GetObject("gufeng", resourceCulture);
        internal static Bitmap ico_1 => (Bitmap)ResourceManager.GetObject("ico_1", resourceCulture);
        internal static Bitmap ico_10 => (Bitmap)ResourceManager.GetObject("ico_10", resourceCulture);
        internal static Bitmap ico_11 => (Bitmap)ResourceManager.GetObject("ico_11", resourceCulture);
        internal static Bitmap ico_12 => (Bitmap)ResourceManager.GetObject("ico_12", resourceCulture);
        internal static Bitmap ico_13 => (Bitmap)ResourceManager.GetObject("ico_13", resourceCulture);
        internal static Bitmap ico_14 => (Bitmap)ResourceManager.GetObject("ico_14", resourceCulture);
        internal static Bitmap ico_15 => (Bitmap)ResourceManager.GetObject("ico_15", resourceCulture);
        internal static Bitmap ico_16 => (Bitmap)ResourceManager.GetObject("ico_16", resourceCulture);
        internal static Bitmap ico_17 => (Bitmap)ResourceManager.GetObject("ico_17", resourceCulture);
        internal static Bitmap ico_2 => (Bitmap)ResourceManager.GetObject("ico_2", resourceCulture);
        internal static Bitmap ico_20 => (Bitmap)ResourceManager.GetObject("ico_20", resourceCulture);
        internal static Bitmap ico_21 => (Bitmap)ResourceManager.GetObject("ico_21", resourceCulture);
        internal static Bitmap ico_4 => (Bitmap)ResourceManager.GetObject("ico_4", resourceCulture);
        internal static Bitmap ico_4_1 => (Bitmap)ResourceManager.GetObject("ico_4_1", resourceCulture);
        internal static Bitmap ico_6 => (Bitmap)ResourceManager.GetObject("ico_6", resourceCulture);
        internal static Bitmap ico_6_ => (Bitmap)ResourceManager.GetObject("ico_6_", resourceCulture);
        internal static Bitmap ico_7 => (Bitmap)ResourceManager.GetObject("ico_7", resourceCulture);
        internal static Bitmap ico_7_2 => (Bitmap)ResourceManager.GetObject("ico_7_2", resourceCulture);
        internal static Bitmap ico_8 => (Bitmap)ResourceManager.GetObject("ico_8", resourceCulture);
        internal static Bitmap ico_bar => (Bitmap)ResourceManager.GetObject("ico_bar", resourceCulture);
        internal static Bitmap ico_min1 => (Bitmap)ResourceManager.GetObject("ico_min1", resourceCulture);
        internal static Bitmap ico_min2 => (Bitmap)ResourceManager.GetObject("ico_min2", resourceCulture);
        internal static Bitmap ico_min3 => (Bitmap)ResourceManager.GetObject("ico_min3", resourceCulture);
        internal static Bitmap ico_string => (Bitmap)ResourceManager.GetObject("ico_string", resourceCulture);
        internal static Bitmap ico_var => (Bitmap)ResourceManager.GetObject("ico_var", resourceCulture);
        internal static Bitmap icon16_crystal => (Bitmap)ResourceManager.GetObject("icon16_crystal", resourceCulture);
        internal static Bitmap icon_color_flower => (Bitmap)ResourceManager.GetObject("icon_color_flower", resourceCulture);
        internal static Bitmap iserror => (Bitmap)ResourceManager.GetObject("iserror", resourceCulture);
        internal static Bitmap jiakong => (Bitmap)ResourceManager.GetObject("jiakong", resourceCulture);
        internal static Bitmap loading => (Bitmap)ResourceManager.GetObject("loading", resourceCulture);
        /// <summary>
        /// This is a binary entry, not an image: the bundled store file comes back as a byte array,
        /// or null if the entry is missing.
        /// </summary>
        internal static byte[] mall => (byte[])ResourceManager.GetObject("mall", resourceCulture);
        internal static Bitmap mallGoto_1 => (Bitmap)ResourceManager.GetObject("mallGoto_1", resourceCulture);
        internal static Bitmap mallGoto_2 => (Bitmap)ResourceManager.GetObject("mallGoto_2", resourceCulture);
        internal static Bitmap mall_Close1_1 => (Bitmap)ResourceManager.GetObject("mall_Close1_1", resourceCulture);
        internal static Bitmap mall_Close1_2 => (Bitmap)ResourceManager.GetObject("mall_Close1_2", resourceCulture);
        internal static Bitmap mall_Max1_1 => (Bitmap)ResourceManager.GetObject("mall_Max1_1", resourceCulture);
        internal static Bitmap mall_Max1_2 => (Bitmap)ResourceManager.GetObject("mall_Max1_2", resourceCulture);
        internal static Bitmap mall_Min1_1 => (Bitmap)ResourceManager.GetObject("mall_Min1_1", resourceCulture);
        internal static Bitmap mall_Min1_2 => (Bitmap)ResourceManager.GetObject("mall_Min1_2", resourceCulture);
        internal static Bitmap mall_Nal1_1 => (Bitmap)ResourceManager.GetObject("mall_Nal1_1", resourceCulture);
        internal static Bitmap mall_Nal1_2 => (Bitmap)ResourceManager.GetObject("mall_Nal1_2", resourceCulture);
        internal static Bitmap mall_all => (Bitmap)ResourceManager.GetObject("mall_all", resourceCulture);
        internal static Bitmap mall_update => (Bitmap)ResourceManager.GetObject("mall_update", resourceCulture);
        internal static Bitmap mingxing => (Bitmap)ResourceManager.GetObject("mingxing", resourceCulture);
        internal static Bitmap msg_01 => (Bitmap)ResourceManager.GetObject("msg_01", resourceCulture);
        internal static Bitmap msg_02 => (Bitmap)ResourceManager.GetObject("msg_02", resourceCulture);
        internal static Bitmap no_pic => (Bitmap)ResourceManager.GetObject("no_pic", resourceCulture);
        internal static Bitmap no_tag => (Bitmap)ResourceManager.GetObject("no_tag", resourceCulture);
        internal static Bitmap oafshow1 => (Bitmap)ResourceManager.GetObject("oafshow1", resourceCulture);
        internal static Bitmap oafshow2 => (Bitmap)ResourceManager.GetObject("oafshow2", resourceCulture);
        internal static Bitmap oafshow3 => (Bitmap)ResourceManager.GetObject("oafshow3", resourceCulture);
        internal static Bitmap oafshow4 => (Bitmap)ResourceManager.GetObject("oafshow4", resourceCulture);
        internal static Bitmap oafshow5 => (Bitmap)ResourceManager.GetObject("oafshow5", resourceCulture);
        internal static Bitmap org_ServiceButton => (Bitmap)ResourceManager.GetObject("org_ServiceButton", resourceCulture);
        internal static Bitmap over => (Bitmap)ResourceManager.GetObject("over", resourceCulture);
        internal static Bitmap pack_Close1_1 => (Bitmap)ResourceManager.GetObject("pack_Close1_1", resourceCulture);
        internal static Bitmap pack_Close1_2 => (Bitmap)ResourceManager.GetObject("pack_Close1_2", resourceCulture);
        internal static Bitmap paly => (Bitmap)ResourceManager.GetObject("paly", resourceCulture);
        internal static Bitmap part_loading => (Bitmap)ResourceManager.GetObject("part_loading", resourceCulture);
        internal static Bitmap part_loading1 => (Bitmap)ResourceManager.GetObject("part_loading1", resourceCulture);
        internal static Bitmap part_null => (Bitmap)ResourceManager.GetObject("part_null", resourceCulture);
        internal static Bitmap part_null1 => (Bitmap)ResourceManager.GetObject("part_null1", resourceCulture);
        internal static Bitmap qg_word => (Bitmap)ResourceManager.GetObject("qg_word", resourceCulture);
        internal static Bitmap recharge_flower => (Bitmap)ResourceManager.GetObject("recharge_flower", resourceCulture);
        internal static Bitmap reduce => (Bitmap)ResourceManager.GetObject("reduce", resourceCulture);
        internal static Bitmap shuiyin_background => (Bitmap)ResourceManager.GetObject("shuiyin_background", resourceCulture);
        internal static Bitmap signIn1 => (Bitmap)ResourceManager.GetObject("signIn1", resourceCulture);
        internal static Bitmap signIn_load => (Bitmap)ResourceManager.GetObject("signIn_load", resourceCulture);
        internal static Bitmap sou_moren => (Bitmap)ResourceManager.GetObject("sou_moren", resourceCulture);
        /// <summary>
        /// The key mixes ASCII and Chinese characters, and the exact characters must be kept or the
        /// lookup misses.
        /// </summary>
        internal static Bitmap sou_输入时 => (Bitmap)ResourceManager.GetObject("sou_输入时", resourceCulture);
        internal static Bitmap string_pic => (Bitmap)ResourceManager.GetObject("string_pic", resourceCulture);
        internal static Bitmap var_pic => (Bitmap)ResourceManager.GetObject("var_pic", resourceCulture);
        internal static Bitmap warray => (Bitmap)ResourceManager.GetObject("warray", resourceCulture);
        internal static Bitmap warrayRed => (Bitmap)ResourceManager.GetObject("warrayRed", resourceCulture);
        internal static Bitmap xiandai => (Bitmap)ResourceManager.GetObject("xiandai", resourceCulture);
        /// <summary>
        /// Typed as Image rather than Bitmap, so the cast accepts any stored image that
        /// deserializes to an Image. These keys are Chinese characters and must be kept character
        /// for character.
        /// </summary>
        internal static Image 加载 => (Image)ResourceManager.GetObject("加载", resourceCulture);
        internal static Bitmap 加载失败 => (Bitmap)ResourceManager.GetObject("加载失败", resourceCulture);
        internal static Bitmap 图标 => (Bitmap)ResourceManager.GetObject("图标", resourceCulture);
    }
}
