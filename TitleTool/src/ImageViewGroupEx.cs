/*
 * Groups ItemContainer objects into one container that paints them and keeps their ZIndex values
 * numbered by list position: adding appends and assigns the new count, and removing closes the
 * gap. Members exposes the same list these methods update, so replacing it through the setter
 * swaps the list they work on.
 */
using System.Collections.Generic;

namespace TitleTool
{
    public class ImageViewGroupEx : ItemContainer
    {
        public List<ItemContainer> Members
        {
            get
            {
                return members;
            }
            set
            {
                members = value;
            }
        }
        public bool Isfontlist { get; set; }
        public bool Isbtnlist { get; set; }
        public bool Ishalflist { get; set; }

        public bool CanAdd { get; set; }
        public void AddItem(ItemContainer item)
        {
            Members.Add(item);
            item.ZIndex = this.members.Count;
            if (this.Parent != null)
            {
                this.Parent.Invalidate();
            }
        }
        /// <summary>
        /// Example: with ZIndex 1, 2, 3, removing the item at 2 leaves 1, 2, while the removed item
        /// keeps its own ZIndex.
        /// </summary>
        public void RemoveItem(ItemContainer item)
        {
            Members.Remove(item);
            foreach (var child in members)
            {
                if (child.ZIndex >= item.ZIndex)
                    child.ZIndex -= 1;
            }
            if (this.Parent != null)
            {
                this.Parent.Invalidate();
            }
        }
        private List<ItemContainer> members = new List<ItemContainer>();


        #region 手动绘制
        /// <summary>
        /// Children paint in list order, and nothing is drawn while Visible is false.
        /// </summary>
        public override void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e, float zoomx, float zoomy)
        {
            if (Visible)
            {
                foreach (var obj in Members)
                {
                    obj.OnPaint(sender, e, zoomx, zoomy);
                }
            }
        }
        #endregion

    }

}
