/*
 * Wraps one GameMallModel for the editor, either created empty or restored from BinaryFormatter
 * bytes whose types a binder restricts. Path properties load each chosen file's bytes into the
 * model, and the layout properties write straight into it. MallBitmap renders a preview from the
 * stored bytes onto a screen-sized bitmap. Editing an item opens a settings form whose close
 * handler spreads its layout offsets to all items, and OupputAsBytes turns a model back into
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing.Text;
using MelvoBex.Root;
using DataStructure;
using MelvoBex.Properties;
using DataStructure.GameMall;
using Obvario;

namespace MelvoBex.Control.SystemData
{
    public class GameMallPage_F
    {
        /// <summary>
        /// Every instance member reads or writes this model; both constructors assign it.
        /// </summary>
        private GameMallModel mall;
        /// <summary>
        /// Rebuilt on every read of Items.
        /// </summary>
        Dictionary<int, string> items;

        public GameMallPage_F()
        {
            mall = new GameMallModel();
        }
        /// <summary>
        /// Any exception during deserialization yields an empty model; a root object of another
        /// type gives null through the as cast.
        /// </summary>
        public GameMallPage_F(byte[] data)
        {
            try
            {
                using (Stream ms = new MemoryStream(data))
                {
                    BinaryFormatter binFormat = new BinaryFormatter();
                    // The binder must be set before Deserialize so that every type name in the
                    // stream goes through BindToType.
                    binFormat.Binder = new MallBinder();

                    mall = binFormat.Deserialize(ms) as GameMallModel;
                }
            }
            catch
            {
                mall = new GameMallModel();
            }
        }

        private sealed class MallBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the assembly-qualified name; an unresolved or disallowed type throws, which
            /// ends deserialization and sends the constructor to its fallback.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type t = Type.GetType(typeName + ", " + assemblyName);
                if (t == null || !IsAllowed(t))
                    throw new SerializationException(typeName);
                return t;
            }

            /// <summary>
            /// Arrays are judged by their element type, so int[][] passes through int[] to int.
            /// Generic types from System.Collections.Generic in the core library pass only if every
            /// type argument passes, e.g. List&lt;string&gt; is accepted and Dictionary&lt;int,
            /// object&gt; is rejected.
            /// </summary>
            private static bool IsAllowed(Type t)
            {
                if (t.IsArray) return IsAllowed(t.GetElementType());
                if (t.Assembly == typeof(GameMallModel).Assembly) return true;
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)) return true;
                if (t.IsGenericType && t.Assembly == typeof(object).Assembly && t.Namespace == "System.Collections.Generic")
                {
                    foreach (Type a in t.GetGenericArguments())
                        if (!IsAllowed(a)) return false;
                    return true;
                }
                return false;
            }
        }

        #region 通用

        /// <summary>
        /// The setter reads the file's bytes at once, and drawing uses those bytes, not the path.
        /// </summary>
        public string MainFilePath
        {
            get { return mall.Main.BackImage.FileName; }
            set
            {
                mall.Main.BackImage.FileName = value;
                mall.Main.BackImage.File = FileClass.FileToByte(value);
            }
        }
        public string SureBuyBgPath
        {
            get { return mall.SureBuy.BackgroundImage.FileName; }
            set
            {
                mall.SureBuy.BackgroundImage.FileName = value;
                mall.SureBuy.BackgroundImage.File = FileClass.FileToByte(value);
            }
        }
        public string ShowBgPath
        {
            get { return mall.ShowAfterBuy.BackgroundImage.FileName; }
            set
            {
                mall.ShowAfterBuy.BackgroundImage.FileName = value;
                mall.ShowAfterBuy.BackgroundImage.File = FileClass.FileToByte(value);
            }
        }
        /// <summary>
        /// One image serves the confirm-buy button and every buy button; only items that exist when
        /// this is set receive it.
        /// </summary>
        public string BtnBuyPath
        {
            get { return mall.SureBuy.BtnSureBuy.Image.FileName; }
            set
            {
                mall.SureBuy.BtnSureBuy.Image.FileName = value;
                mall.SureBuy.BtnSureBuy.Image.File = FileClass.FileToByte(value);
                for (int i = 0; i < mall.Main.MallItems.Length; i++)
                {
                    mall.Main.MallItems[i].BtnBuy.Image.FileName = value;
                    mall.Main.MallItems[i].BtnBuy.Image.File = FileClass.FileToByte(value);
                }
            }
        }
        public string BtnOkPath
        {
            get { return mall.ShowAfterBuy.BtnOk.Image.FileName; }
            set
            {
                mall.ShowAfterBuy.BtnOk.Image.FileName = value;
                mall.ShowAfterBuy.BtnOk.Image.File = FileClass.FileToByte(value);
            }
        }
        /// <summary>
        /// The same image goes to both exit buttons; the getter reports the confirm dialog's copy.
        /// </summary>
        public string BtnClosePath
        {
            get { return mall.SureBuy.BtnExitBuy.Image.FileName; }
            set
            {
                mall.SureBuy.BtnExitBuy.Image.FileName = value;
                mall.Main.BtnExitMall.Image.FileName = value;
                mall.SureBuy.BtnExitBuy.Image.File = FileClass.FileToByte(value);
                mall.Main.BtnExitMall.Image.File = FileClass.FileToByte(value);
            }
        }
        public int ItemX
        {
            get { return mall.Main.ItemsStartX; }
            set { mall.Main.ItemsStartX = value; }
        }
        public int ItemY
        {
            get { return mall.Main.ItemsStartY; }
            set { mall.Main.ItemsStartY = value; }
        }
        /// <summary>
        /// Growing copies the old items and fills new slots with fresh models, so 3 to 5 keeps
        /// items 0 to 2 and adds two. Shrinking keeps the leading items, so 5 to 2 keeps items 0
        /// and 1. A negative value throws when the array is created.
        /// </summary>
        public int ItemsTotalNum
        {
            get { return mall.Main.MallItems.Length; }
            set
            {
                GameMallItemModel[] temp = new GameMallItemModel[value];
                if (value > mall.Main.MallItems.Length)
                {
                    Array.Copy(mall.Main.MallItems, 0, temp, 0, mall.Main.MallItems.Length);
                    for (int i = mall.Main.MallItems.Length; i < temp.Length; i++)
                        temp[i] = new GameMallItemModel();
                }
                else
                    for (int i = 0; i < temp.Length; i++)
                        temp[i] = mall.Main.MallItems[i];
                mall.Main.MallItems = temp;
            }
        }
        public int ItemsSpacs
        {
            get { return mall.Main.ItemsSpace; }
            set { mall.Main.ItemsSpace = value; }
        }
        public int ItemsMaxLine
        {
            get { return mall.Main.MaxLine; }
            set { mall.Main.MaxLine = value; }
        }
        /// <summary>
        /// A fresh index-to-name map, so changes to it do not reach the model.
        /// </summary>
        public Dictionary<int, string> Items
        {
            get
            {
                items = new Dictionary<int, string>();
                for (int i = 0; i < mall.Main.MallItems.Length; i++)
                {
                    items[i] = mall.Main.MallItems[i].ItemName;
                }
                return items;
            }
        }

        #endregion

        #region 显示画面

        /// <summary>
        /// Draw order matters, because later images cover earlier ones: background at its own size
        /// from the origin, then the item layer offset by ItemsStartX/Y, then the exit button.
        /// </summary>
        private Bitmap DrawMall()
        {
            Bitmap bit = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            Graphics g = Graphics.FromImage(bit);

            Bitmap mainBit = ImageClass.BytesToBitmap(mall.Main.BackImage.File);

            g.DrawImage(mainBit, 0, 0, mainBit.Width, mainBit.Height);

            //绘制物品区域
            g.DrawImage(DrawItems(), new PointF(mall.Main.ItemsStartX, mall.Main.ItemsStartY));

            //按钮
            g.DrawImage(ImageClass.BytesToBitmap(mall.Main.BtnExitMall.Image.File), new PointF(mall.Main.BtnExitMall.X, mall.Main.BtnExitMall.Y));

            return bit;
        }

        /// <summary>
        /// Each item is drawn relative to (picwidth, picheight). picwidth grows by ItemsSpace per
        /// item; after every ItemsMaxLine items it resets and picheight grows by the same
        /// ItemsSpace. With MaxLine 3 and space 100, items 0 to 2 sit at x 0, 100, 200 and item 3
        /// at (0, 100). ItemsMaxLine must be nonzero or the modulo throws.
        /// </summary>
        private Bitmap DrawItems()//进行多个单元物品的绘制
        {
            Bitmap bit = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            Graphics g = Graphics.FromImage(bit);
            int picwidth = 0;
            int picheight = 0;

            Font f = Font.FromLogFont(new LogFont(
                 TempVar.Pdata.System.FontName, TempVar.Pdata.System.FontSize));
            // FontColor_MSG is read as "r,g,b"; a missing part or a bad number falls back to
            // black.
            string[] s = TempVar.Pdata.System.FontColor_MSG.Split(',');
            SolidBrush b;
            try { b = new SolidBrush(Color.FromArgb(255, Convert.ToInt32(s[0]), Convert.ToInt32(s[1]), Convert.ToInt32(s[2]))); }
            catch { b = new SolidBrush(Color.Black); }

            // The flower icon is scaled to one measured glyph so it fits the text line.
            Bitmap flower = ImageClass.AutoChangeBitmap(MelvoBex.Properties.Resources.recharge_flower, g.MeasureString("夜", f));

            for (int t = 0; t < mall.Main.MallItems.Length; t++)
            {  
                Graphics g_1 = Graphics.FromImage(bit);

                if (mall.Main.MallItems[t].UserTargetImagePath.Length > 0)
                    g_1.DrawImage(Image.FromFile(mall.Main.MallItems[t].UserTargetImagePath), 
                        new PointF(picwidth + mall.Main.MallItems[t].PicX, picheight + mall.Main.MallItems[t].PicY));//绘制物品图像（可选）
                // Descriptions are shown only when there are fewer than five items; with five or
                // more, only names appear.
                g_1.DrawString(mall.Main.MallItems[t].ItemName + "\n" + (mall.Main.MallItems.Length >= 5 ? "" : mall.Main.MallItems[t].Description),
                    f, b, picwidth + mall.Main.MallItems[t].TextX, picheight + mall.Main.MallItems[t].TextY);//绘制物品名和描述

                g_1.DrawString("售价", f, b, new Point(picwidth + mall.Main.MallItems[t].SystxtX, picheight + mall.Main.MallItems[t].SystxtY));
                // Price row: the label starts at SystxtX/Y, the icon is three icon widths to the
                // right and the unit text four widths to the right.
                g_1.DrawImage(flower, new PointF(picwidth + mall.Main.MallItems[t].SystxtX + flower.Width * 3, picheight + mall.Main.MallItems[t].SystxtY));
                g_1.DrawString("朵", f, b, new PointF(
                    picwidth + mall.Main.MallItems[t].SystxtX + flower.Width * 4, 
                    picheight + mall.Main.MallItems[t].SystxtY));
                g_1.DrawImage(ImageClass.BytesToBitmap(mall.Main.MallItems[0].BtnBuy.Image.File), 
                    picwidth + mall.Main.MallItems[0].BtnBuyX, picheight + mall.Main.MallItems[0].BtnBuyY);

                picwidth += mall.Main.ItemsSpace;
                if (t != 0 && (t + 1) % ItemsMaxLine == 0)
                {
                    picheight += mall.Main.ItemsSpace;
                    picwidth = 0;
                }
            }
            return bit;
        }

        /// <summary>
        /// Each read redraws the whole preview.
        /// </summary>
        public Bitmap MallBitmap
        {
            get { return DrawMall(); }
        }

        #endregion

        #region 导出ScUI

        /// <summary>
        /// Builds a Mall-type UI record named for the store, with keyboard and mouse exit both
        /// turned off.
        /// </summary>
        public static CustomUIData MallToCustomUI(GameMallModel main)
        {
            CustomUIData scui = new CustomUIData(CustomUIData.customUIType.Mall)
            {
                IsKeyExit = false,
                IsMouseExit = false,
                Name = "星辰商城"
            };
            string cc = AlgorithmClass.ByteToString(OupputAsBytes(main));
            return scui;
        }

        #endregion

        #region 点击编辑物品内容按钮时执行以下语句
        /// <summary>
        /// FormClosed runs before ShowDialog returns. If the form was confirmed, the eight layout
        /// offsets are read from _item and copied to every item, so all cells share one layout.
        /// Slot _index is replaced afterwards, so the returned item keeps its own values rather
        /// than the copied ones.
        /// </summary>
        public static void OpenEditItemForm(GameMallItemModel _item, GameMallModel _main, int _index) 
        {
            GameMallItemSettingForm _form = new GameMallItemSettingForm(_item);
            _form.FormClosed += delegate 
            {
                if (_form.IsOk)
                {
                    //应用到所有
                    for (int i = 0; i < _main.Main.MallItems.Length; i++)
                    {
                        _main.Main.MallItems[i].PicX = _item.PicX;
                        _main.Main.MallItems[i].PicY = _item.PicY;
                        _main.Main.MallItems[i].TextX = _item.TextX;
                        _main.Main.MallItems[i].TextY = _item.TextY;
                        _main.Main.MallItems[i].BtnBuyX = _item.BtnBuyX;
                        _main.Main.MallItems[i].BtnBuyY = _item.BtnBuyY;
                        _main.Main.MallItems[i].SystxtX = _item.SystxtX;
                        _main.Main.MallItems[i].SystxtY = _item.SystxtY;
                    }

                    _main.Main.MallItems[_index] = _form.ReturnItem;
                }
            };
            _form.ShowDialog();
        }
        /// <summary>
        /// GetBuffer returns the stream's internal array, whose length is its capacity, so it can
        /// hold zero bytes after the serialized data; deserializing it through the constructor
        /// reads only the object graph.
        /// </summary>
        public static byte[] OupputAsBytes(GameMallModel _mall)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter binFormat = new BinaryFormatter();
            binFormat.Serialize(ms, _mall);
            byte[] b = ms.GetBuffer();
            ms.Dispose();
            return b;
        }
        /// <summary>
        /// _index must be a valid MallItems index; this instance's model is passed, so confirmed
        /// edits land in mall.
        /// </summary>
        public void OpenEditItemFormFunction(int _index) 
        {
            OpenEditItemForm(mall.Main.MallItems[_index], mall, _index);
        }
        #endregion

        #region 保存所用方法

        /// <summary>
        /// Converts the current model into custom UI data.
        /// </summary>
        public void SaveAsScui()
        {
            CustomUIData cc = MallToCustomUI(mall);
        }

        #endregion
    }
}
