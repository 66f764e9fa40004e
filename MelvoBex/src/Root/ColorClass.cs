/*
 * 颜色相关的库
 */

using System;
using System.Drawing;


namespace MelvoBex.Root
{
	/// <summary>
	/// Holds color helpers and the fixed palette for menus, lists and accents. Static fields
	/// initialize in textual order, so each derived color must stay below the colors it reads, or
	/// it would be built from an empty Color.
	/// </summary>
	public class ColorClass
	{
        //设置颜色的增减
        public static System.Drawing.Color SetColorBlack(System.Drawing.Color c,int Black)
        {
            // Darkens by subtracting the same amount from each channel, floored at 0, e.g.
            // (144,209,144) minus 150 gives (0,59,0). The result is rebuilt from RGB only, so
            // alpha becomes 255.
            int r = Math.Max(c.R - Black,0);
            int g = Math.Max(c.G - Black, 0);
            int b = Math.Max(c.B - Black, 0);
            return System.Drawing.Color.FromArgb(r,g,b);
        }
        /// <summary>
        /// Lightens by adding to each channel, capped at 255, e.g. (238,126,134) plus 100 gives
        /// (255,226,234). Alpha is reset to 255 here as well.
        /// </summary>
        public static System.Drawing.Color SetColorWhite(System.Drawing.Color c, int white = 50)
        {
            int r = Math.Min(c.R + white, 255);
            int g = Math.Min(c.G + white, 255);
            int b = Math.Min(c.B + white, 255);
            return System.Drawing.Color.FromArgb(r, g, b);
        }
        //获取反色
        public static System.Drawing.Color ReColor(System.Drawing.Color c)
        {
            // Inverts each channel, e.g. (144,209,144) becomes (111,46,111), with alpha forced to
            // 255.
            int r = 255 - c.R;
            int g = 255 - c.G;
            int b = 255 - c.B;
            return System.Drawing.Color.FromArgb(r, g, b);
        }

        //判断是否是指定颜色
        public static Boolean IsColor(System.Drawing.Color c1,System.Drawing.Color c2)
        {
            // Compares the four channel values only, so a named color and a FromArgb color with
            // equal ARGB count as the same, which == on Color does not guarantee.
            return c1.R == c2.R && c1.G == c2.G && c1.B == c2.B && c1.A == c2.A;
        }
        public static System.Drawing.Color 刀片菜单_消息 = System.Drawing.Color.FromArgb(144, 209, 144);
        public static System.Drawing.Color 刀片菜单_逻辑 = System.Drawing.Color.LightBlue;
        public static System.Drawing.Color 刀片菜单_效果 = System.Drawing.Color.AntiqueWhite;
        public static System.Drawing.Color 刀片菜单_图像 = System.Drawing.Color.Honeydew;
        public static System.Drawing.Color 刀片菜单_音乐 = System.Drawing.Color.LightGreen;
        public static System.Drawing.Color 刀片菜单_剧情文本 = System.Drawing.Color.LightGreen;
        public static System.Drawing.Color 刀片菜单_图像音乐 = System.Drawing.Color.PapayaWhip;
        public static System.Drawing.Color 刀片菜单_画面效果 = System.Drawing.Color.LightCyan;
        public static System.Drawing.Color 刀片菜单_游戏流程 = System.Drawing.Color.Honeydew;
        public static System.Drawing.Color 刀片菜单_作品流程 = 刀片菜单_游戏流程;

        //列表颜色
        public static System.Drawing.Color 列表_消息类=SetColorBlack(刀片菜单_消息,150);
        /// <summary>
        /// Each list color is the menu color darkened by 150, e.g. LightBlue (173,216,230) gives
        /// (23,66,80) and AntiqueWhite (250,235,215) gives (100,85,65).
        /// </summary>
        public static System.Drawing.Color 列表_逻辑类 = SetColorBlack(刀片菜单_逻辑, 150);
        public static System.Drawing.Color 列表_效果类 = SetColorBlack(刀片菜单_效果, 150);
        public static System.Drawing.Color 列表_图像类 = SetColorBlack(刀片菜单_图像, 150);
        public static System.Drawing.Color 列表_音乐类 = SetColorBlack(刀片菜单_音乐, 150);

        
        //列表重要颜色
        public static System.Drawing.Color 列表_浅淡消息 = System.Drawing.Color.Gray;
        /// <summary>
        /// Darkened by 190 instead, giving (0,19,0) from (144,209,144).
        /// </summary>
        public static System.Drawing.Color 列表_消息重要信息 = SetColorBlack(刀片菜单_消息, 190);
        public static System.Drawing.Color 列表_逻辑重要信息 = System.Drawing.Color.DarkBlue;
        public static System.Drawing.Color 列表_效果重要信息 = System.Drawing.Color.IndianRed;
        public static System.Drawing.Color 列表_图像重要信息 = System.Drawing.Color.PaleVioletRed;
        public static System.Drawing.Color 列表_音乐重要信息 = System.Drawing.Color.DarkOliveGreen;

        //彩色颜色集合
        public static System.Drawing.Color[] DeepColor = new System.Drawing.Color[]{
            System.Drawing.Color.FromArgb(230,230,212),
            System.Drawing.Color.FromArgb(238,126,134),
            System.Drawing.Color.FromArgb(241,200,140),
            System.Drawing.Color.FromArgb(255,240,100),
             System.Drawing.Color.FromArgb(155,234,112),
            System.Drawing.Color.FromArgb(157,213,211),
            System.Drawing.Color.FromArgb(89,191,235),
             System.Drawing.Color.FromArgb(202,171,208),
            System.Drawing.Color.FromArgb(230,230,212)};
        /// <summary>
        /// Light variants indexed like DeepColor: slot 0 is plain white, slot 1 is lightened by 100
        /// and slots 2 to 7 by 50, e.g. (255,240,100) becomes (255,255,150).
        /// </summary>
        public static System.Drawing.Color[] DeepColor_s = new System.Drawing.Color[] {

            System.Drawing.Color.White,
            SetColorWhite(DeepColor[1],100),
            SetColorWhite(DeepColor[2],50),
            SetColorWhite(DeepColor[3],50),
            SetColorWhite(DeepColor[4],50),
            SetColorWhite(DeepColor[5],50),
            SetColorWhite(DeepColor[6],50),
            SetColorWhite(DeepColor[7],50)
        };



	}
}
