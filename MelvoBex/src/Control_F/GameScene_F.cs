using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Control.EventList;
using MelvoBex.Game;
using MelvoBex.Root;
using static DataStructure.EventCommand;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// Logic of the scene preview: draws the game screen as it looks at the selected event —
    /// the pictures shown so far and the dialogue — scaled into the control. Resources dragged
    /// from the resource list become pictures (a background, or a portrait placed where it is
    /// dropped); in simple mode the row's pictures can be dragged or moved with the arrow keys.
    /// </summary>
    public class GameScene_F
    {
        private GameScene main;
        public Game_Message message;
        /// <summary>
        /// Set when the scene must be worked out again before the next paint.
        /// </summary>
        public bool IsUpdate = true;
        /// <summary>
        /// Set when the size rule (original size or fit) changed.
        /// </summary>
        public bool IsStyleChange = false;
        public bool Resize = false;
        /// <summary>
        /// The folder of the resource being dragged in ("Background", "Half"…).
        /// </summary>
        public string type = "";
        public bool isDraging = false;
        /// <summary>
        /// Arrow keys move the picture keyMoveIndex (a simple-mode layer) while KEY_MOVE is set.
        /// </summary>
        public bool KEY_MOVE = false;
        public int keyMoveIndex = -1;
        private Bitmap screen;
        private ViewportBitmap[] views = new ViewportBitmap[0];
        private float zoom = 1;
        private int d_x, d_y;
        private Point dragPoint;
        private static readonly int[] styles = { 0, 1, 2, 3, 4, 5, 23 };

        public GameScene_F(GameScene scene)
        {
            main = scene;
        }

        public void init()
        {
            message = new Game_Message(TempVar.Pdata.System.Talk);
            IsUpdate = IsStyleChange = true;
            MainResize(null, null);
        }

        #region 场景
        /// <summary>
        /// The pictures shown before event index of list, by picture number (drawing order).
        /// </summary>
        public static SortedDictionary<int, ViewportBitmap> getPictures(List<EventCommand> list, int index)
        {
            SortedDictionary<int, ViewportBitmap> pics = new SortedDictionary<int, ViewportBitmap>();
            for (int i = 0; i < Math.Min(index, list.Count); i++)
            {
                EventCommand ec = list[i];
                int no;
                if (ec.Parameter == null || ec.Parameter.Length == 0 || !int.TryParse(ec.Parameter[0], out no)) continue;
                if (ec.Code == EventID.xs显示图片 || ec.Code == EventID.xs显示动态图片)
                {
                    Image img = ec.Code == EventID.xs显示动态图片 ? ImageClass.GetShowImageFromOAF(TempVar.ProjectPath + "\\Graphics\\" + ec.Parameter[1], 0, 0)
                        : ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\" + ec.Parameter[1]);
                    pics[no] = new ViewportBitmap(img == null ? null : new Bitmap(img), 0, 0);
                    setPicture(pics[no], ec.Parameter);
                }
                else if (ec.Code == EventID.yd移动图片 && pics.ContainsKey(no))
                    setPicture(pics[no], ec.Parameter);
                else if (ec.Code == EventID.dc淡出图片)
                    pics.Remove(no);
            }
            return pics;
        }

        /// <summary>
        /// Position, zoom, opacity and mirror from a show or move event: number, file, anchor,
        /// x, y, zoom x %, zoom y %, opacity, mirror.
        /// </summary>
        private static void setPicture(ViewportBitmap v, string[] p)
        {
            int x, y, zx, zy, op;
            if (p.Length > 4 && int.TryParse(p[3], out x) && int.TryParse(p[4], out y)) { v.x = x; v.y = y; }
            if (p.Length > 6 && int.TryParse(p[5], out zx) && int.TryParse(p[6], out zy))
                v.setWH(zx, zy);
            if (p.Length > 7 && int.TryParse(p[7], out op)) v.Opacity = op;
            if (p.Length > 8) v.Mirror = p[8] == "1";
        }

        /// <summary>
        /// The dialogue shown before event index: the last one not closed by a "hide dialogue".
        /// </summary>
        private static EventCommand getTalk(List<EventCommand> list, int index)
        {
            for (int i = Math.Min(index, list.Count - 1); i >= 0; i--)
            {
                if (list[i].Code == EventID.xs显示文章) return list[i];
                if (list[i].Code == EventID.xs消失对话框) return null;
            }
            return null;
        }

        /// <summary>
        /// The screen with its pictures at event index of list (story picker preview, tone dialog).
        /// </summary>
        public static Bitmap getSceneBitmap(List<EventCommand> list, int index)
        {
            Bitmap b = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Black);
                foreach (ViewportBitmap v in getPictures(list ?? new List<EventCommand>(), index).Values) v.draw(g);
            }
            return b;
        }

        /// <summary>
        /// The scene now shown in the preview.
        /// </summary>
        public static Bitmap GetSceneImage()
        {
            GameScene_F f = TempVar.MainForm.gameScene1.function;
            if (f.screen == null || f.IsUpdate) f.updateBitmap();
            return f.screen == null ? null : new Bitmap(f.screen);
        }

        /// <summary>
        /// Works out the scene at the selected event (advanced mode) or row (simple mode) and
        /// draws it on the screen bitmap.
        /// </summary>
        public void updateBitmap()
        {
            if (TempVar.Pdata == null || TempVar.MainForm == null) return;
            IsUpdate = false;
            if (screen == null || screen.Width != TempVar.Pdata.Screen_hash.Width || screen.Height != TempVar.Pdata.Screen_hash.Height)
                screen = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            EventCommand talk = null;
            MapInfo map = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (map == null) views = new ViewportBitmap[0];
            else if (map.IsHard)
            {
                EventListHard list = TempVar.MainForm.eventPanel.eventListHard;
                List<EventCommand> events = list.Tag as List<EventCommand> ?? new List<EventCommand>();
                int index = list.function.getTagIndexNew();
                EventCommand selected = list.function.indexToTagEvent(list.SelectedIndex);
                // The selected event itself shows: its picture, its dialogue.
                int upTo = selected != null && events.Contains(selected) ? index + 1 : index;
                views = new List<ViewportBitmap>(getPictures(events, upTo).Values).ToArray();
                talk = getTalk(events, upTo - 1);
            }
            else
            {
                EventListEasy2 list = TempVar.MainForm.eventPanel.eventListEasy2;
                EasyItem item = list.function.getEasy(list.SelectedIndex);
                talk = item == null ? null : item.EventList[list.function.getArrayIndex(EventID.xs显示文章)];
                views = item == null ? new ViewportBitmap[0] : item.V_data.getItemViewport(talk == null ? "" : getSpeaker(item, talk));
            }
            using (Graphics g = Graphics.FromImage(screen))
            {
                g.Clear(Color.Black);
                for (int i = 0; i < views.Length; i++)
                {
                    if (views[i] == null) continue;
                    views[i].IsSelect = i == keyMoveIndex;
                    views[i].draw(g);
                }
                if (talk != null && message != null)
                {
                    message.SetMessage(talk.Parameter[0], Color.White, talk.Parameter.Length > 2 ? talk.Parameter[2] : "", talk.Parameter.Length > 3 ? talk.Parameter[3] : "", false, false, 0, 0);
                    message.DrawMain(g, false);
                }
            }
        }

        /// <summary>
        /// Which portrait speaks ("3" left, "4" right, "5" middle): the one whose picture the
        /// dialogue's face names, if any.
        /// </summary>
        private static string getSpeaker(EasyItem item, EventCommand talk)
        {
            string face = talk.Parameter.Length > 3 ? talk.Parameter[3] : "";
            if (face == "") return "";
            if (item.V_data.halfL.file_name.Contains(face)) return "3";
            if (item.V_data.halfR.file_name.Contains(face)) return "4";
            if (item.V_data.halfM.file_name.Contains(face)) return "5";
            return "";
        }

        public void drawMain(Graphics g)
        {
            g.Clear(Color.FromArgb(64, 64, 64));
            if (TempVar.Pdata == null || !TempVar.Opening) return;
            if (IsUpdate || screen == null) updateBitmap();
            if (screen == null) return;
            zoom = TempVar.showStyle ? 1 : Math.Min((float)main.Width / screen.Width, (float)main.Height / screen.Height);
            d_x = (main.Width - (int)(screen.Width * zoom)) / 2;
            d_y = (main.Height - (int)(screen.Height * zoom)) / 2;
            g.DrawImage(screen, d_x, d_y, screen.Width * zoom, screen.Height * zoom);
            if (isDraging && TempVar.DargImage != null)
                g.DrawImage(TempVar.DargImage, dragPoint.X - TempVar.DargImage.Width / 2, dragPoint.Y - TempVar.DargImage.Height / 2);
        }
        #endregion

        #region 大小
        public void MainResize(object sender, EventArgs e)
        {
            if (TempVar.Pdata == null || !IsStyleChange && !Resize) return;
            IsStyleChange = Resize = false;
            if (TempVar.showStyle)
            {
                main.Dock = DockStyle.None;
                main.Size = new Size(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            }
            else main.Dock = DockStyle.Fill;
        }

        public void MainSizeChanged(object sender, EventArgs e)
        {
            Resize = true;
            MainResize(sender, e);
            main.Invalidate();
        }
        #endregion

        #region 拖入资源
        public void DragEnter(DragEventArgs e)
        {
            type = ResourcesList_Cloud_F.getDragType(e.Data);
            isDraging = TempVar.Opening && (type == "Background" || type == "Half");
            e.Effect = isDraging ? DragDropEffects.Copy : DragDropEffects.None;
        }

        public void DragMove(DragEventArgs e)
        {
            dragPoint = main.PointToClient(new Point(e.X, e.Y));
            if (isDraging) main.Invalidate();
        }

        public void DragClose()
        {
            isDraging = false;
            main.Invalidate();
        }

        /// <summary>
        /// A background fills the screen; a portrait stands on the bottom edge, left, middle or
        /// right by where it was dropped.
        /// </summary>
        public void DragEnd(DragEventArgs e)
        {
            if (!isDraging) return;
            isDraging = false;
            string path = ResourcesList_Cloud_F.copyDragged(e.Data);
            string file = path.Replace(TempVar.ProjectPath + "\\Graphics\\", "");
            Image img = ImageClass.loadImage(path);
            Point p = main.PointToClient(new Point(e.X, e.Y));
            int sx = (int)((p.X - d_x) / zoom), w = TempVar.Pdata.Screen_hash.Width;
            int style = type == "Background" ? 2 : sx < w / 3 ? 3 : sx > w * 2 / 3 ? 4 : 5;
            int x = img == null || style == 2 ? 0 : Math.Max(0, Math.Min(w - img.Width, sx - img.Width / 2));
            int y = img == null || style == 2 ? 0 : TempVar.Pdata.Screen_hash.Height - img.Height;
            if (TempVar.Pdata.HardMode)
                EventClass.addEvent(new EventCommand(EventID.xs显示图片, EventClass.getDeep(),
                    new string[] { style + "", file, "0", x + "", y + "", "100", "100", "255", "0", "", EventClass.getResourceFrom(file) }, 0, 0));
            else
            {
                EventListEasy2 list = TempVar.MainForm.eventPanel.eventListEasy2;
                EasyItem item = list.function.getEasy(list.SelectedIndex);
                if (item == null) return;
                item.V_data.setViewDataPic(style, new P_Item(file, x, y, 255, false, true));
                list.function.updateRows();
                MakeClass.AddRecord(TempVar.MainForm.storyTree.function.getSelectMapInfo(), EventClass.GetMapID(), list.SelectedIndex, list.TopIndex);
            }
            IsUpdate = true;
            main.Refresh();
            UserClass.AddAchievementValue(UserClass.a成就变量.tz拖拽次数);
        }
        #endregion

        #region 鼠标与按键（初级模式的图片）
        private EasyItem getItem()
        {
            if (TempVar.Pdata == null || TempVar.Pdata.HardMode) return null;
            EventListEasy2 list = TempVar.MainForm.eventPanel.eventListEasy2;
            return list.function.getEasy(list.SelectedIndex);
        }

        /// <summary>
        /// Writes a moved picture back into the row.
        /// </summary>
        private void savePosition(int i)
        {
            EasyItem item = getItem();
            if (item == null || views[i] == null) return;
            P_Item p = item.V_data.getViewDataPic(styles[i]);
            p.x = views[i].x;
            p.y = views[i].y;
            EventListEasy2 list = TempVar.MainForm.eventPanel.eventListEasy2;
            list.function.updateRows();
        }

        public void main_MouseDown(object sender, MouseEventArgs e)
        {
            keyMoveIndex = -1;
            KEY_MOVE = false;
            if (getItem() == null) return;
            for (int i = views.Length - 1; i > 0; i--)
            {
                if (views[i] == null || views[i].getBitmap() == null || !views[i].openMove) continue;
                if (views[i].MouseClick(main, e, zoom, false, 0, 0, true, d_x, d_y))
                {
                    keyMoveIndex = i;
                    KEY_MOVE = true;
                    break;
                }
            }
            IsUpdate = true;
            main.Invalidate();
        }

        public void main_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || keyMoveIndex < 0 || keyMoveIndex >= views.Length || views[keyMoveIndex] == null) return;
            if (!views[keyMoveIndex].MouseMoveIng(main, e, zoom, d_x, d_y)) return;
            drawViews();
        }

        public void main_MouseUp(object sender, MouseEventArgs e)
        {
            if (keyMoveIndex < 0 || keyMoveIndex >= views.Length || views[keyMoveIndex] == null) return;
            views[keyMoveIndex].MouseUp(main);
            savePosition(keyMoveIndex);
            MakeClass.AddRecord(TempVar.MainForm.storyTree.function.getSelectMapInfo(), EventClass.GetMapID());
        }

        /// <summary>
        /// Redraws the moved pictures without working the scene out again.
        /// </summary>
        private void drawViews()
        {
            using (Graphics g = Graphics.FromImage(screen))
            {
                g.Clear(Color.Black);
                foreach (ViewportBitmap v in views) if (v != null) v.draw(g);
            }
            main.Invalidate();
        }

        /// <summary>
        /// A double click on the scene edits the selected event or row.
        /// </summary>
        public void main_MouseDoubleClick()
        {
            if (TempVar.Pdata == null) return;
            if (TempVar.Pdata.HardMode) TempVar.MainForm.eventPanel.eventListHard.function.update(null, false);
            else TempVar.MainForm.eventPanel.eventListEasy2.function.updateEvent();
        }

        /// <summary>
        /// Arrow keys move the selected picture by 1 pixel, 10 with Shift; Escape lets it go.
        /// </summary>
        public void keyDown(PreviewKeyDownEventArgs e)
        {
            if (!KEY_MOVE || keyMoveIndex < 0 || keyMoveIndex >= views.Length || views[keyMoveIndex] == null) return;
            int step = e.Shift ? 10 : 1;
            ViewportBitmap v = views[keyMoveIndex];
            switch (e.KeyCode)
            {
                case Keys.Left: v.x -= step; break;
                case Keys.Right: v.x += step; break;
                case Keys.Up: v.y -= step; break;
                case Keys.Down: v.y += step; break;
                case Keys.Escape: SceneMenuInit(); return;
                default: return;
            }
            e.IsInputKey = true;
            drawViews();
        }

        public void keyUP()
        {
            if (KEY_MOVE && keyMoveIndex >= 0) savePosition(keyMoveIndex);
        }

        /// <summary>
        /// Drops the picture selection (after a mode or map change).
        /// </summary>
        public void SceneMenuInit()
        {
            KEY_MOVE = false;
            keyMoveIndex = -1;
            IsUpdate = true;
            main.Invalidate();
        }

        /// <summary>
        /// Plays the selected voice event's sound (the advanced list's preview item).
        /// </summary>
        public void OnPreview(object sender, EventArgs e)
        {
            EventListHard list = TempVar.MainForm.eventPanel.eventListHard;
            EventCommand ec = list.function.indexToTagEvent(list.SelectedIndex);
            if (ec == null) return;
            foreach (string p in ec.Parameter)
            {
                if (p != null && p.Contains("\\") && System.IO.File.Exists(TempVar.ProjectPath + "\\Audio\\" + p))
                {
                    Obvario.Audio.BGM_Play(TempVar.ProjectPath + "\\Audio\\" + p, 80);
                    return;
                }
            }
        }
        #endregion
    }
}
