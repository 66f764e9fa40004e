/*
 * Renders custom UI screen data into preview bitmaps and builds the default screen list.
 * CUIToBitmap draws each control on a screen-sized canvas in list order, so later items paint over
 * earlier ones. getDefaultCUI returns the same five-entry layout that MainForm_F.init creates when
 * a project has no list.
 */
using MelvoBex.Root;
using System.Collections.Generic;
using MelvoBex.Game;

namespace MelvoBex.CustomUI
{
    public class Root
    {
        public static System.Drawing.Bitmap CUIToBitmap(DataStructure.CustomUIData cui)
        {
            // The canvas matches the project's screen size, and the caller owns the returned
            // bitmap.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            for (int i = 0; i < cui.ControlList.Count; i++)
            {
                DataStructure.CustomUIItem item = cui.ControlList[i];
                if (item.Type == DataStructure.CustomUIItem.controlType.按钮)
                {
                    // An out-of-range button index falls back to button 0 for its image.
                    int index = item.Index < TempVar.Pdata.System.Buttons.Count ? item.Index : 0;
                    // Items using a dynamic index show the var_pic placeholder instead of a button
                    // image.
                    System.Drawing.Image pic = item.IsUserIndex ? global::MelvoBex.Properties.Resources.var_pic : ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[index].NoneImage.name);
                    if (pic != null)
                    {
                        // Items with IsUserVar are drawn at the origin instead of their stored X
                        // and Y.
                        g.DrawImage(pic, item.IsUserVar ? 0 : item.X, item.IsUserVar ? 0 : item.Y, pic.Width, pic.Height);
                        pic.Dispose();
                    }
                }
                System.Drawing.Font font = ProjectClass.getCorrectFont(false);
                if (item.Type == DataStructure.CustomUIItem.controlType.字符串)
                {
                    int index = item.Index < TempVar.Pdata.GameStr.Data.Count ? item.Index : 0;
                    // String items preview as "[Tnnn:text]", where nnn is Index + 1 padded to
                    // three digits. Example: Index 4 gives "[T005:" followed by game string 4. The
                    // label number uses Index even when the text falls back to string 0.
                    Game.Game_Message.drawTextFont(g, "[T" + string.Format("{0:D3}", item.Index + 1) + ":" + TempVar.Pdata.GameStr.Data[index] + "]",font, Game.Game_Message.StringToColor(item.Color), new System.Drawing.PointF(item.IsUserVar ? 0 : item.X, item.IsUserVar ? 0 : item.Y), -1);
                }
                if (item.Type == DataStructure.CustomUIItem.controlType.数值)
                {
                    // Number items always preview as the digit 0.
                    Game.Game_Message.drawTextFont(g, "0",font, Game.Game_Message.StringToColor(item.Color), new System.Drawing.PointF(item.IsUserVar ? 0 : item.X, item.IsUserVar ? 0 : item.Y), -1);
                }
                if (item.Type == DataStructure.CustomUIItem.controlType.图片)
                {
                    // Picture items load from the Other folder, unless they use a dynamic string
                    // and show the string_pic placeholder.
                    System.Drawing.Image pic = item.IsUserString ? global::MelvoBex.Properties.Resources.string_pic : ImageClass.SpeedLoadImageEx("Other\\" + item.ImagePath1);
                    if (pic != null)
                    {
                        g.DrawImage(pic, item.IsUserVar ? 0 : item.X, item.IsUserVar ? 0 : item.Y, pic.Width, pic.Height);
                        pic.Dispose();
                    }
                }
                if (item.Type == DataStructure.CustomUIItem.controlType.动画)
                {
                    // Animation items draw both frames at the same position, with the second frame
                    // on top.
                    System.Drawing.Image pic1 = ImageClass.SpeedLoadImage("Other", item.ImagePath1);
                    System.Drawing.Image pic2 = ImageClass.SpeedLoadImage("Other", item.ImagePath2);
                    if (pic1 != null)
                    {
                        g.DrawImage(pic1, item.IsUserVar ? 0 : item.X, item.IsUserVar ? 0 : item.Y, pic1.Width, pic1.Height);
                        pic1.Dispose();
                    }
                    if (pic2 != null)
                    {
                        g.DrawImage(pic2, item.IsUserVar ? 0 : item.X, item.IsUserVar ? 0 : item.Y, pic2.Width, pic2.Height);
                        pic2.Dispose();
                    }
                }
            }
            g.Dispose();
            return bitmap;
        }
        /// <summary>
        /// 获取默认的自制UI（非萌萌）
        /// </summary>
        /// <returns></returns>
        public static List<DataStructure.CustomUIData> getDefaultCUI()
        {
            // The first entry is named "自制界面_0" and the other four are given empty names.
            List<DataStructure.CustomUIData> list = new List<DataStructure.CustomUIData>();
            DataStructure.CustomUIData cui = new DataStructure.CustomUIData(DataStructure.CustomUIData.customUIType.自制UI);
            cui.Name = "自制界面_0";
            list.Add(cui);
            for (int i = 1; i <= 4; i++)
            {
                DataStructure.CustomUIData cui2 = new DataStructure.CustomUIData(DataStructure.CustomUIData.customUIType.自制UI);
                cui2.Name = "";
                list.Add(cui2);
            }
            return list;
        }
    }
}
