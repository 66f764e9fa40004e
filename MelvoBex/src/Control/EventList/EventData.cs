/*
 * Holds the picture layout of one row of the simple event list and turns it into event commands,
 * preview images and editable viewport bitmaps. ViewData keeps six picture layers as P_Item
 * values; ToCdFirst (first row) and ToCData (each later row, compared with the row before) write
 * commands for each layer into three fixed slots of a shared EventCommand array, chosen through
 * index tables from EventListEasy2_F, and then fill or clear the wait slots. Both read the indent
 * from ecs[1], so that slot must hold a command when they run. EasyItem bundles a row's data, and
 * EventTab measures and draws one labelled tab of a row.
 */
using System;
using System.Collections.Generic;
using MelvoBex.Control_F;
using MelvoBex.Root;
using DataStructure;
using System.Drawing;
using MelvoBex.Root.Tag;

namespace MelvoBex.Control.EventList
{
    [Serializable]
    public class ViewData
    {
        /// <summary>
        /// Duration parameter written into every EventMoveS command built here, as a string because
        /// command parameters are strings.
        /// </summary>
        public static string Move_Time = "20";
        public P_Item backFar = new P_Item();
        public P_Item backBack = new P_Item();
        public P_Item backBefore = new P_Item();

        public P_Item halfL = new P_Item();
        public P_Item halfR = new P_Item();
        public P_Item halfM = new P_Item();
        /// <summary>
        /// Size of the thumbnail box drawn by getBitmapMin and DrawNull.
        /// </summary>
        int width = 60; int height = 45;
        /// <summary>
        /// Builds the commands that take the scene from vd_up (the previous row) to vd. The three
        /// back layers go first, because if any of them returns true (a new picture that fades in),
        /// the three half layers are forced through the fade-out and reopen branch of is_Vd_Item
        /// even when they did not change. Layer i uses picture number numbers[i] and slot triple
        /// a[i]; whether the background changed selects both the slot table and the wait slots.
        /// </summary>
        public static void ToCData(ViewData vd, ViewData vd_up, ref EventCommand[] ecs)
        {
            bool b = EventListEasy2_F.isChangedBack(vd, vd_up);
            var a = EventListEasy2_F.getImageIndex(b);
            bool is_do_f = false;
            if (is_Vd_Item(vd.backFar, vd_up.backFar, ref ecs, a, 0)) is_do_f = true;
            if (is_Vd_Item(vd.backBack, vd_up.backBack, ref ecs, a, 1)) is_do_f = true;
            if (is_Vd_Item(vd.backBefore, vd_up.backBefore, ref ecs, a, 5)) is_do_f = true;
            is_Vd_Item(vd.halfL, vd_up.halfL, ref ecs, a, 2, is_do_f);
            is_Vd_Item(vd.halfR, vd_up.halfR, ref ecs, a, 3, is_do_f);
            is_Vd_Item(vd.halfM, vd_up.halfM, ref ecs, a, 4, is_do_f);
            var wait_indexs = EventListEasy2_F.imageWaitIndex(b);
            // Each wait slot is cleared when EventListEasy2_F.canSetWaitNull allows it. Otherwise
            // it is filled only if empty, so an existing wait command is kept. The second argument
            // of getWait is true for the first two wait slots only.
            for (int i = 0; i < wait_indexs.Count; i++)
            {
                if (EventListEasy2_F.canSetWaitNull(ecs, wait_indexs[i])) 
                    ecs[wait_indexs[i]] = null;
                else  if (ecs[wait_indexs[i]] == null)
                    ecs[wait_indexs[i]] =EventListEasy2_F.getWait(ecs[1].Indent, i<2);
            }
           
        }
       /// <summary>
       /// Writes one layer's commands into three slots: l[i][0] removes the old picture p2, l[i][1]
       /// opens the new picture p1, and l[i][2] moves p1 to its final state. The result is true
       /// only for a forced change (isChangeBack on a half layer) or for a file change where p1
       /// fades in with a file. This method sets p1.fade, so it changes the stored ViewData as well
       /// as ecs.
       /// </summary>
       public  static bool is_Vd_Item(P_Item p1, P_Item p2, ref EventCommand[] ecs, List<int[]> l,int i,bool isChangeBack=false)
       {
           bool is_fade = false;
           // Picture number of each layer index: 0 backFar "1", 1 backBack "2", 2 halfL "3", 3
           // halfR "4", 4 halfM "5", 5 backBefore "23", the same codes setViewDataPic uses as
           // style.
           string[] numbers = { "1", "2", "3", "4", "5", "23" };
           // Forced branch, used when a back layer fades: an old picture is moved to opacity 0
           // over Move_Time and the new one is reopened with a fade-in, even if it is the same
           // file.
           if (isChangeBack&&(i==2||i==3||i==4))
           {
               //渐变
               p1.fade = true;
               if (p2.file_name != "")
               {
                   ecs[l[i][0]] = new EventCommand(EventCommand.EventID.EventMoveS, ecs[1].Indent,
                   new string[] { numbers[i], p2.file_name, "0", p2.x + "", p2.y + "", "100", "100", 0 + "", p2.mirror ? "1" : "0", Move_Time, "" },
                   0, 0);
               }
               else
               {
                   ecs[l[i][0]] = null;
               }
               if (p1.file_name != "")
               {
                   ecs[l[i][1]] = new EventCommand(EventCommand.EventID.EventOpen, ecs[1].Indent,
                                   new string[] { numbers[i], p1.file_name, "0", p1.x+ "", p1.y + "", "100", "100", p1.fade?"0":( p1.opacity + ""), p1.mirror ? "1" : "0","", EventClass.getResourceFrom(p1.file_name) },
                                   0, 0);
                   if (p1.fade)
                       ecs[l[i][2]] = new EventCommand(EventCommand.EventID.EventMoveS, ecs[1].Indent,
                                                           new string[] { numbers[i], p1.file_name, "0", p1.x + "", p1.y + "", "100", "100", p1.opacity + "", p1.mirror ? "1" : "0", Move_Time, "" },0, 0);
                   else ecs[l[i][2]] = null;
               }
               else
               {
                   ecs[l[i][1]] = null;
                   ecs[l[i][2]] = null;
               }
               return true;
           }
            // isP_item compares file, position, mirror and opacity but not fade; 2 means the file
            // differs, 1 means something else differs, and 0 means no difference or both empty.
            int is_change = P_Item.isP_item(p1, p2);
            //没有变化
            if (is_change == 0)
            {
                // Nothing changed, so every slot is emptied and the fade flag is dropped so that
                // later comparisons start from a shown picture.
                p1.fade = false;
                ecs[l[i][0]] = null;
                ecs[l[i][1]] = null;
                ecs[l[i][2]] = null;
            }

            //在原地变化了什么
            if (is_change == 1)
            {
                ecs[l[i][0]] = null;
                ecs[l[i][1]] = null;
                // Same file with new position, mirror or opacity: one EventMoveS to the new
                // values, and the picture is not reopened.
                ecs[l[i][2]] = new EventCommand(EventCommand.EventID.EventMoveS, ecs[1].Indent,
                                 new string[] { numbers[i], p1.file_name, "0", p1.x + "", p1.y + "", "100", "100", p1.opacity + "", p1.mirror ? "1" : "0",Move_Time, "" },
                                 0, 0);
                p1.fade = false;
            }
        
            //不在原地
            if (is_change == 2)
            {
                // Example: p2 "a.png", p1 "b.png" with fade on. Slot 0 moves a.png to opacity 0,
                // slot 1 opens b.png at opacity 0, slot 2 moves b.png to p1.opacity, and the
                // method returns true. With fade off, slot 0 stays empty and the open of b.png
                // under the same picture number takes the place of a.png.
                is_fade = p1.fade && p1.file_name != "";
                //前景有图
                 if (p2.file_name != "")
                {
                    EventCommand open_1 = new EventCommand(EventCommand.EventID.EventMoveS, ecs[1].Indent,
                        new string[] { numbers[i], p2.file_name, "0", p2.x + "", p2.y + "", "100", "100", 0 + "", p2.mirror ? "1" : "0", Move_Time, "" },
                        0, 0);
                    
                    //淡出不为空，前图不为空则会直接让其淡出。如果前图为空则擦除
                    if (p1.fade)
                        ecs[l[i][0]] = open_1;
                    else
                        if (p1.file_name == "")
                            ecs[l[i][0]] = new EventCommand(EventCommand.EventID.EventClear, ecs[1].Indent, new string[] { numbers[i], "" }, 0, 0);
                        else
                            ecs[l[i][0]] = null;
                    
                }
                else
                    {
                        //前景没有图则不管
                        ecs[l[i][0]] = null;
                    }
                
                //在原地淡入
                if (p1.file_name != "")
                {
                    EventCommand open_2 = new EventCommand(EventCommand.EventID.EventOpen, ecs[1].Indent,
                                     new string[] { numbers[i], p1.file_name, "0", p1.x + "", p1.y + "", "100", "100", p1.fade ? "0" : (p1.opacity + ""), p1.mirror ? "1" : "0","", EventClass.getResourceFrom(p1.file_name) },
                                     0, 0);
                    ecs[l[i][1]] = open_2;
                    //淡出存在，则在原位新建图片，从0扩大到正常
                    if (p1.fade)
                        ecs[l[i][2]] = new EventCommand(EventCommand.EventID.EventMoveS, ecs[1].Indent,
                                           new string[] { numbers[i], p1.file_name, "0", p1.x + "", p1.y + "", "100", "100", p1.opacity + "", p1.mirror ? "1" : "0", Move_Time, "" },
                                           0, 0);
                    else ecs[l[i][2]] = null;

                }                  
                else
                {
                    ecs[l[i][1]] = null;
                    ecs[l[i][2]] = null;
                }
            }
            return is_fade;
       }
       /// <summary>
       /// First-row version of ToCData: there is no previous row, so each layer is simply opened by
       /// ToC and the background counts as unchanged for both index tables.
       /// </summary>
       public static void ToCdFirst(ViewData vd, ref EventCommand[] ecs)
       {
           var a = EventListEasy2_F.getImageIndex(false);
           ToC(vd.backFar, ref ecs, a, 0);
           ToC(vd.backBack, ref ecs, a, 1);
           ToC(vd.halfL, ref ecs, a, 2);
           ToC(vd.halfR, ref ecs, a, 3);
           ToC(vd.halfM, ref ecs, a, 4);
           ToC(vd.backBefore, ref ecs, a, 5);
           var wait_indexs = EventListEasy2_F.imageWaitIndex(false);
            for (int i = 0; i < wait_indexs.Count; i++)
            {
                if (EventListEasy2_F.canSetWaitNull(ecs, wait_indexs[i]))
                    ecs[wait_indexs[i]] = null;
                else if (ecs[wait_indexs[i]] == null)
                    ecs[wait_indexs[i]] = EventListEasy2_F.getWait(ecs[1].Indent, i < 2);
            }

       }
      /// <summary>
      /// Opens p1 in its slot triple. With fade on it opens at opacity 0 and an EventMoveS brings
      /// it to p1.opacity; with fade off it opens at p1.opacity. For an empty file name slots 1 and
      /// 2 are cleared, and slot 0 is left as it was.
      /// </summary>
      public static void ToC(P_Item p1, ref EventCommand[] ecs, List<int[]> l, int i)
        {
            string[] numbers = { "1", "2", "3", "4", "5", "23" };
            if (p1.file_name != "")
                      {
                          ecs[l[i][0]] = null;
                          ecs[l[i][1]] = new EventCommand(EventCommand.EventID.EventOpen, ecs[1].Indent,
                              new string[] { numbers[i], p1.file_name, "0", p1.x + "", p1.y + "", "100", "100", p1.fade?"0" : (p1.opacity + ""), p1.mirror ? "1" : "0" ,"",EventClass.getResourceFrom(p1.file_name)},
                              0, 0);
                          if (p1.fade) ecs[l[i][2]] = new EventCommand(EventCommand.EventID.EventMoveS, ecs[1].Indent,
                              new string[] { numbers[i], p1.file_name, "0", p1.x + "", p1.y + "", "100", "100", p1.opacity + "", p1.mirror ? "1" : "0", Move_Time, "" },
                              0, 0);
                          else ecs[l[i][2]] = null;
                      }
                      else
                      {
                          ecs[l[i][1]] = null;
                          ecs[l[i][2]] = null;
                      }
            
        }
        /// <summary>
        /// Draws a scaled preview of the layers inside a width by height box, offset 5 pixels into
        /// rect and a further deep pixels to the right. Nothing is drawn when no project data is
        /// loaded.
        /// </summary>
        public void getBitmapMin(Graphics g, Rectangle rect, int deep=0)
        {
            if (TempVar.Pdata == null) return;
            int nx = (width-(int)(TempVar.Pdata.Screen_hash.Width*ImageClass.MIN_ZOOM)) / 2, ny = (height-(int)(TempVar.Pdata.Screen_hash.Height * ImageClass.MIN_ZOOM)) / 2;
            // Array order is drawing order, bottom to top, with backBefore on top; the null first
            // entry is skipped by the loop.
            var layers = new ViewportBitmap[]
			{
				null,
                getViewportMin(backFar),
				getViewportMin(backBack),
				getViewportMin(halfL),
				getViewportMin(halfR),
                getViewportMin(halfM),
                  getViewportMin(backBefore)	
			};
            // Size of the screen scaled to fit 60x45; the difference from the box size, halved,
            // centres the preview. If s is 60x45, layers move only by rect.X+5+deep and rect.Y+5.
            Size s = ImageClass.ZoomBitmapSize(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height, 60, 45);
            g.Clip = new Region(new Rectangle(rect.X + 5+deep, rect.Y + 5, width, height));
            g.Clear(Color.Black);
            foreach (var vp in layers)
            {
                if (vp != null)
                {
                    vp.x += (width-s.Width)/2+rect.X+5+deep;
                    vp.y += (height - s.Height) / 2 + rect.Y + 5;
                    vp.draw(g);
                }
            }
            // The clip is set back to the whole rect so later drawing on g is not limited to the
            // thumbnail box.
            g.Clip = new Region(rect);
        }
        public void DrawNull(Graphics g, Rectangle rect)
        {
            // Blank black box of the same size, but 10 pixels into rect rather than the 5 used by
            // getBitmapMin.
            g.Clip = new Region(new Rectangle(rect.X + 10, rect.Y + 10, width, height));
            g.Clear(Color.Black);
            g.Clip = new Region(rect);
        }
        /// <summary>
        /// Loads the small image from the project's Graphics folder and scales the position by
        /// ImageClass.MIN_ZOOM to match it. A failed load still gives a ViewportBitmap, with a null
        /// bitmap.
        /// </summary>
        public ViewportBitmap getViewportMin(P_Item p)
        {
            Image image = ImageClass.loadImageMin(TempVar.ProjectPath + "\\Graphics\\" + p.file_name);
            return new ViewportBitmap(image == null ? null : (Bitmap)image, (int)(p.x*ImageClass.MIN_ZOOM), (int)(p.y*ImageClass.MIN_ZOOM))
            {
                Opacity = p.opacity,
                Mirror = p.mirror,
                openMove = true,
                openSize = false
            };
        }

        /// <summary>
        /// Builds full-size editable bitmaps: indices 1 and 2 are the back layers, 3 to 5 are the
        /// halves, 6 is backBefore, and all other indices of the 30 stay null. When vd is given,
        /// its matching layer is attached as each bitmap's ThanVb.
        /// </summary>
        public ViewportBitmap[] getItemViewport(string speaker_index,ViewData vd=null)
        {
            var array = new ViewportBitmap[30];
            array[1] = P_Item.ToViewPortBitmap(backFar,false,false,vd==null?null:vd.backFar);
            array[2] = P_Item.ToViewPortBitmap(backBack,false,false,vd==null?null:vd.backBack);
            switch(speaker_index)
            {
                // speaker_index "3", "4" or "5" matches the style code of halfL, halfR or halfM,
                // and that half is stressed (enlarged); with stressExit set, the two other halves
                // are dimmed by ShockOpaScale.
                case "3":
                    array[3] = P_Item.ToViewPortBitmap(halfL,true,true,vd==null?null : vd.halfL,true);
                    array[4] = P_Item.ToViewPortBitmap(halfR, false, true, vd == null ? null : vd.halfR, true);
                    array[5] = P_Item.ToViewPortBitmap(halfM, false, true, vd == null ? null : vd.halfM, true);
                    break;
                case "4":
                    array[3] = P_Item.ToViewPortBitmap(halfL, false, true, vd == null ? null : vd.halfL, true);
                    array[4] = P_Item.ToViewPortBitmap(halfR, true, true, vd == null ? null : vd.halfR, true);
                    array[5] = P_Item.ToViewPortBitmap(halfM, false, true, vd == null ? null : vd.halfM, true);
                    break;
                case "5":
                    array[3] = P_Item.ToViewPortBitmap(halfL, false, true, vd == null ? null : vd.halfL, true);
                    array[4] = P_Item.ToViewPortBitmap(halfR, false, true, vd == null ? null : vd.halfR, true);
                    array[5] = P_Item.ToViewPortBitmap(halfM, true, true, vd == null ? null : vd.halfM, true);
                    break;
                // Any other speaker: no half is stressed, and with stressExit false every half
                // keeps its own opacity.
                default :
                    array[3] = P_Item.ToViewPortBitmap(halfL, false, true, vd == null ? null : vd.halfL);
                    array[4] = P_Item.ToViewPortBitmap(halfR, false, true, vd == null ? null : vd.halfR);
                    array[5] = P_Item.ToViewPortBitmap(halfM, false, true, vd == null ? null : vd.halfM);
                    break;
            }
            array[6] = P_Item.ToViewPortBitmap(backBefore,false,false,vd==null?null:vd.backBefore);
            return array;
        }

        /// <summary>
        /// Stores a deep copy, so later edits to p by the caller do not reach this ViewData. A
        /// style that is not one of 1, 2, 23, 3, 4 or 5 changes nothing.
        /// </summary>
        public void setViewDataPic(int style, P_Item p)
        {
            P_Item p1 = (P_Item)ProjectClass.DeepCopy(p);
            switch (style)
            {
                case 1:backFar = p1; break;
                case 2: backBack = p1; break;
                case 23: backBefore = p1; break;
                case 3: halfL = p1; break;
                case 4:halfR = p1; break;
                case 5: halfM = p1; break;
            }
        }

     

        /// <summary>
        /// Returns the stored layer object itself, so changes to it change this ViewData; an
        /// unknown style returns a new empty P_Item that is not stored.
        /// </summary>
        public P_Item getViewDataPic(int style)
        {
            P_Item p1 = new P_Item();
            switch (style)
            {
                case 1: p1 = backFar; break;
                case 2:p1=backBack ; break;
                case 23: p1 = backBefore; break;
                case 3: p1=halfL; break;
                case 4: p1=halfR; break;
                case 5: p1=halfM ; break;
            }
            return p1;
        }
    }

    [Serializable]
    public class P_Item
    {
        /// <summary>
        /// Default: no file, origin, full opacity 255, not mirrored, fade on.
        /// </summary>
        public P_Item()
        {
            this.file_name = "";
            this.x = 0;
            this.y = 0;
            this.opacity = 255;
            this.mirror = false;
            this.fade = true;
        }
        public P_Item(String n, int x, int y, int op, bool m, bool f)
        {
            this.file_name = n;
            this.x = x;
            this.y = y;
            this.opacity = op;
            this.mirror = m;
            this.fade = f;
        }
        public string file_name;
        public int x;
        public int y;
        public int opacity;
        public bool mirror;
        public bool fade;
       /// <summary>
        /// 2表示文件不同，1表示位置或属性不同，0表示相同
       /// </summary>
        public static int isP_item(P_Item p1,P_Item p2)
        {
            if (p1.file_name != p2.file_name)
                return 2;
            else if(p1.file_name==""&&p2.file_name=="")
                return 0;
            else if (p1.x != p2.x || p1.y != p2.y || p1.mirror != p2.mirror||p1.opacity != p2.opacity)
                return 1;
            else return 0;
        }
      
        /// <summary>
        /// Builds an editable bitmap for p from the full-size image. stress enlarges it by
        /// ShockScale around its centre and is applied only when stressExit is set; the rest of the
        /// stressExit group gets ShockOpaScale times p.opacity, e.g. 255 becomes 204. A p2 with a
        /// file adds a comparison bitmap, built without stress and without its own p2, so the chain
        /// is at most one level deep.
        /// </summary>
        public static  ViewportBitmap ToViewPortBitmap(P_Item p,bool stress,bool canMove=true,P_Item p2=null,bool stressExit=false)
        {
            ViewportBitmap vb = new ViewportBitmap((Bitmap)ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\" + p.file_name), p.x, p.y);
            if (stressExit && stress)
            {
                vb.width = (int)(vb.width * ShockScale);
                vb.height = (int)(vb.height * ShockScale);
                // Shift back by half the growth to keep the centre. Example: width 100 becomes
                // 115, 115/1.15 - 115 gives -15, and integer division by 2 moves x by -7.
                vb.x += (int)(vb.width / ShockScale - vb.width) / 2;
                vb.y += (int)(vb.height / ShockScale - vb.height) / 2;
                vb.Opacity = p.opacity;
            }
            else if(stressExit&&!stress)
                vb.Opacity = (int)(p.opacity * ShockOpaScale);
            else
                vb.Opacity = p.opacity;

            
            vb.openMove = canMove;
            vb.openSize = false;
            vb.Mirror = p.mirror;
            vb.magnet = true;
            if (p2 != null && p2.file_name != "")
                vb.ThanVb = ToViewPortBitmap(p2,false,canMove);
            return vb;
        }
        public static double ShockOpaScale = 0.8;
        public static double ShockScale = 1.15;
    }

    /// <summary>
    /// One row of the simple event list: the scene's pictures (V_data, the full state after the
    /// row), the row's events in fixed slots (EventList, see EventListEasy2_F.getArrayIndex), the
    /// tabs drawn for them, and what the slots cannot hold: the bodies of the row's branches
    /// (Blocks, by slot) and other events kept in order (Rest). A row made of events the simple
    /// mode cannot show (an "ORG-N-T" part of the map) keeps them all in Rest with IsOther set.
    /// </summary>
    [Serializable]
    public class EasyItem
    {
        public ViewData V_data = new ViewData();
        public EventCommand[] EventList = new EventCommand[EventListEasy2_F.SIZE];
        public List<EventTab> EventTabs = new List<EventTab>();
        public Dictionary<int, List<EventCommand>> Blocks = new Dictionary<int, List<EventCommand>>();
        public List<EventCommand> Rest = new List<EventCommand>();
        public bool IsOther = false;
    }

    [Serializable]
    public class EventTab
    {
        public bool IsColor;
        public string Text;
        public bool IsSelect;
        public int X; public int Y;
        public EventCommand eventC;
        Color BorderColor = Color.Orange;
        Color SelBorderColor = Color.LightGoldenrodYellow;
        Color BackColor = Color.LightGoldenrodYellow;
        Color selBackColor = Color.FromArgb(212, 107, 101);
        Font font = new Font("黑体", 8);
        /// <summary>
        /// IsColor is set when text begins with one of the two three-character colour prefixes;
        /// text must have at least three characters or Substring throws.
        /// </summary>
        public EventTab(string text, EventCommand em)
        {
            this.IsColor = text.Substring(0, 3) == "闪烁:" || text.Substring(0, 3) == "色调:";
            this.Text = text;
            this.IsSelect = false;
            this.eventC= em;
        }
        public EventTab()
        {
            this.eventC = null;
        }
        public void setXY(int x, int y)
        {
            this.X = x; this.Y = y;
        }
        /// <summary>
        /// A colour tab is measured as its prefix plus a square and a space, because the rest of
        /// its text is drawn as a coloured square, not as text.
        /// </summary>
        public Size getSize(Graphics g)
        {
            if (this.IsColor)
                return ImageClass.getTextSize(g, this.Text.Substring(0, 3) + "■ ",this.font);
            else
                return ImageClass.getTextSize(g, this.Text,this.font);
        }
        public void Draw(Graphics g)
        {
           
            if(this.eventC == null)return;
            // A custom UI event whose first parameter equals the index of a Statu or PlayerStatu
            // entry in the project's custom UI list gets the fixed label for that UI type; any
            // other UI event keeps its text.
            if (this.eventC.Code == EventCommand.EventID.EventUI)
            {
                var ary = TempVar.Pdata.System.CUIList;
                for(int i=0 ;i<ary.Count;i++)
                    if (ary[i].Type == CustomUIData.customUIType.Statu && (this.eventC.Parameter[0] == i.ToString()))
                    { this.Text = "人物好感界面"; break; }
                    else if (ary[i].Type == CustomUIData.customUIType.PlayerStatu && (this.eventC.Parameter[0] == i.ToString()))
                    { this.Text = "人物属性界面"; break; }
            }
            Rectangle r = new Rectangle(this.X, this.Y, this.getSize(g).Width, this.getSize(g).Height);
            g.FillRectangle(new SolidBrush(this.IsSelect?selBackColor:this.BackColor), r);
            // Border drawn one pixel outside the filled box on every side.
            g.DrawRectangle(new Pen(new SolidBrush(this.IsSelect?SelBorderColor:this.BorderColor)), this.X - 1, this.Y - 1, r.Width + 1, r.Height + 1);
            if (this.IsColor)
            {
                g.DrawString(this.Text.Substring(0, 3), this.font, new SolidBrush(this.IsSelect ? Color.White : Color.Black), new Point(this.X, this.Y));
                // The text after the prefix is turned into a colour by Game_Message.StringToColor,
                // and the square is placed 2 pixels to the right of the measured prefix.
                g.DrawString("■", new Font("黑体", 8), new SolidBrush(MelvoBex.Game.Game_Message.StringToColor(this.Text.Remove(0, 3))),
                    new Point(this.X + ImageClass.getTextSize(g, this.Text.Substring(0, 3), this.font).Width + 2, this.Y + 1));
            }
            else
            {
                    g.DrawString(this.Text, this.font, new SolidBrush(this.IsSelect ? Color.White : Color.Black), new Point(this.X, this.Y));                              
            }
        }
        public void isMouse()
        {
        }
        public void dragEnter()
        {
        }
        public void dragDrop()
        {

        }
    }
}
