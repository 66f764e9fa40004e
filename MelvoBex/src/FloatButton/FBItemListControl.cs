/*
 * A container of FBItemElement rows that tracks a selected index. SelectItem finds the row holding
 * a given data element and makes it the only selection. The SelectedIndex setter and UpdateFocus
 * act on the child at that index only when the index is in range.
 */
using System.Windows.Forms;
using MelvoBex.Root;
using DataStructure;

namespace MelvoBex.FloatButton {
	public partial class FBItemListControl : UserControl {
		private FloatButtonData data = null;

		private int _SelectedIndex = 0;
		public int SelectedIndex {
			get { return _SelectedIndex; }
			set {
				// The setter moves focus only when the index names an existing child; SelectItem
				// writes the backing field directly and so leaves focus alone.
				_SelectedIndex = value;
				if (this.Controls.Count > _SelectedIndex && this.Controls[_SelectedIndex] != null)
				  this.Controls[_SelectedIndex].Focus();
			}
		}
		
		public FBItemListControl()
		{
			InitializeComponent();
		}
		
		public void init(FloatButtonData buttonData){
		}
		
		public void UpdateFocus()
		{
			if (this.Controls.Count > _SelectedIndex && this.Controls[_SelectedIndex] != null)
			{
				this.Controls[_SelectedIndex].Refresh();
			}
		}
		
		public void SelectItem(FloatButtonElementData itemData)
		{
			for(int i=0;i<this.Controls.Count;i++)
			{
				System.Windows.Forms.Control c = this.Controls[i];
				((FBItemElement)c).IsSelect = false;
			}
			for (int i = 0; i < this.Controls.Count; i++)
			{
				
				System.Windows.Forms.Control c = this.Controls[i];
				// Rows are matched to the data element by reference. With no match, every row
				// stays deselected and the index keeps its old value.
				if (((FBItemElement)c).ElementInfo == itemData)
				{
					_SelectedIndex = i;
					((FBItemElement)c).IsSelect = true;
					break;
				}
			}
			this.Refresh();
		}
	}
}
