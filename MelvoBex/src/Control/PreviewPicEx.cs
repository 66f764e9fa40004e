/*
 * Lists pictures as owner-drawn thumbnail rows of one fixed height. AddItem loads the file, and
 * OnMeasureItem and OnDrawItem size and paint each row from the stored picture.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;

namespace MelvoBex.Control
{
    /// <summary>
    /// A list of preview pictures drawn as thumbnails. Each item is an itemEx whose Tag is the
    /// picture, and the picture's Tag is its file path.
    /// </summary>
    public class PreviewPicEx : ListBox
    {
        private const int thumbHeight = 90;

        public PreviewPicEx(IContainer container)
        {
            container.Add(this);
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        public void AddItem(string path)
        {
            Image img = ImageClass.loadImage(path);
            // A file that loads to null is skipped, so nothing is added for it.
            if (img == null) return;
            img.Tag = path;
            Items.Add(new itemEx(FileClass.getFileName(path), img));
        }

        public void DelItem(int index)
        {
            if (index < 0 || index >= Items.Count) return;
            Items.RemoveAt(index);
            // After a removal the selection stays at the same position, or moves to the new last
            // row if the last one was removed; e.g. deleting index 4 of 5 rows selects index 3.
            if (Items.Count > 0) SelectedIndex = index < Items.Count ? index : Items.Count - 1;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight = thumbHeight + 6;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count) return;
            itemEx item = (itemEx)Items[e.Index];
            Image img = (Image)item.Tag;
            // The thumbnail fits a box 6 pixels narrower than the row and thumbHeight tall, and is
            // centred horizontally with 3 pixels of top margin.
            Size s = ImageClass.ZoomBitmapSize(img.Width, img.Height, e.Bounds.Width - 6, thumbHeight);
            e.Graphics.DrawImage(img, e.Bounds.X + (e.Bounds.Width - s.Width) / 2, e.Bounds.Y + 3, s.Width, s.Height);
            e.DrawFocusRectangle();
        }
    }
}
