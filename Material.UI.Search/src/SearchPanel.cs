/*
 * A search box control made of a text field and a clickable icon panel inside a docked background
 * panel. Pressing Return in the text field or clicking the icon raises SearchMouseClickEvent.
 * Handlers can then call SearchGoodsCount or SearchGoodsList, which read the text on the calling
 * thread and run the query on the thread pool through small state objects. Each query stores a
 * newly created ExecEnter in the owner's _execEnter field before using it. Focus changes swap the
 * background image and text box colors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using Material.Data;
using Material.Proxy;
using Material.UI.Search.Properties;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Material.UI.Search
{
	public class SearchPanel : UserControl
	{
		private sealed class SearchCountState
		{
			public string type;

			public string text;

			public SearchPanel owner;

			public Category category;

			public int QueryCount()
			{
				int result;
				// A null category gives 0 without any remote call.
				if (this.category == null)
				{
					result = 0;
				}
				else
				{
					// Each query builds a fresh ExecEnter and sets its URL template and tool
					// version before calling the search.
					this.owner._execEnter = ExecEnter.Create();
					this.owner._execEnter.QueryFuncHandle.SearchGoodsCountUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.SearchGoodsCount;
					this.owner._execEnter.QueryFuncHandle.ToolVersion = GlobalInfo.Version;
					// Uses the text read from SearchText on the calling thread when the search
					// was asked for.
					result = this.owner._execEnter.QueryFuncHandle.SearchGoodsCount(this.text, this.category, this.type, GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID);
				}
				return result;
			}
		}

		private sealed class SearchListState
		{
			public string type;

			public int countOfOnePage;

			public int pageIndex;

			public string text;

			public SearchPanel owner;

			public Category category;

			public List<object> objectList;

			public List<Goods> goodsList;

			public List<object> QueryList()
			{
				List<object> result;
				// A null category yields null rather than an empty list, so awaiting callers must
				// check for null.
				if (this.category == null)
				{
					result = null;
				}
				else
				{
					this.owner._execEnter = ExecEnter.Create();
					this.owner._execEnter.QueryFuncHandle.SearchGoodsListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.SearchGoodsList;
					this.owner._execEnter.QueryFuncHandle.ToolVersion = GlobalInfo.Version;
					this.goodsList = this.owner._execEnter.QueryFuncHandle.SearchGoodsList(this.text, this.category, this.type, this.countOfOnePage, this.pageIndex, GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID);
					// Copies each Goods into objectList, which SearchGoodsList creates fresh for
					// every call.
					for (int i = 0; i < this.goodsList.Count; i++)
					{
						this.objectList.Add(this.goodsList[i]);
					}
					result = this.objectList;
				}
				return result;
			}
		}

		private Material.Proxy.ExecEnter _execEnter;

		private MouseEventHandler searchMouseClick;

		private IContainer components;

		public TextBox SearchText;

		public Panel panelSearch;

		public Panel panel1;

		public SearchPanel()
		{
			this.components = null;
			this.InitializeComponent();
		}

		/// <summary>
		/// The Category cast runs here on the calling thread, so a wrong object type throws before
		/// any task starts. A null object passes through and yields 0.
		/// </summary>
		public Task<int> SearchGoodsCount(object categoryObject, string type)
		{
			SearchPanel.SearchCountState countState = new SearchPanel.SearchCountState();
			countState.type = type;
			countState.owner = this;
			// The text box is read here because WinForms controls should only be touched on the
			// thread that created them.
			countState.text = this.SearchText.Text;
			countState.category = (Category)categoryObject;
			return Task.Run<int>(new Func<int>(countState.QueryCount));
		}

		public Task<List<object>> SearchGoodsList(object categoryObject, string type, int countOfOnePage, int pageIndex)
		{
			SearchPanel.SearchListState listState = new SearchPanel.SearchListState();
			listState.type = type;
			listState.countOfOnePage = countOfOnePage;
			listState.pageIndex = pageIndex;
			listState.owner = this;
			listState.text = this.SearchText.Text;
			// Storing the results in a new list per call keeps separate page requests from sharing
			// results.
			listState.category = (Category)categoryObject;
			listState.objectList = new List<object>();
			return Task.Run<List<object>>(new Func<List<object>>(listState.QueryList));
		}

		private void SearchText_Leave(object sender, EventArgs e)
		{
			this.panel1.BackgroundImage = Resources.sou_moren;
			this.SearchText.BackColor = Color.FromArgb(89, 97, 104);
			this.SearchText.ForeColor = Color.Black;
		}

		private void searchText_Enter(object sender, EventArgs e)
		{
			this.panel1.BackgroundImage = Resources.sou_输入时;
			this.SearchText.BackColor = Color.FromArgb(180, 195, 207);
			this.SearchText.ForeColor = Color.Black;
		}

		private void OnPanelSearch(object sender, MouseEventArgs e)
		{
			// Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
			// between the check and the call.
			MouseEventHandler handler = this.searchMouseClick;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		private void panelSearch_MouseClick(object sender, MouseEventArgs e)
		{
			this.OnPanelSearch(sender, e);
		}

		private void SearchText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Passes null sender and null args, so subscribers must not rely on
				// MouseEventArgs.
				this.panelSearch_MouseClick(null, null);
			}
		}

		public event MouseEventHandler SearchMouseClickEvent
		{
			add
			{
				MouseEventHandler current = this.searchMouseClick;
				MouseEventHandler expected;
				do
				{
					expected = current;
					MouseEventHandler changed = (MouseEventHandler)Delegate.Combine(expected, value);
					// The exchange succeeds only if no other thread changed the field since it was
					// read. Otherwise the loop retries with the newer delegate.
					current = Interlocked.CompareExchange<MouseEventHandler>(ref this.searchMouseClick, changed, expected);
				}
				while (current != expected);
			}
			remove
			{
				MouseEventHandler current = this.searchMouseClick;
				MouseEventHandler expected;
				do
				{
					expected = current;
					MouseEventHandler changed = (MouseEventHandler)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange<MouseEventHandler>(ref this.searchMouseClick, changed, expected);
				}
				while (current != expected);
			}
		}

		/// <summary>
		/// The designer container is disposed only on an explicit Dispose, not during finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended while the children are set up, then resumed once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.SearchText = new TextBox();
			this.panelSearch = new Panel();
			this.panel1 = new Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.SearchText.BackColor = Color.FromArgb(89, 97, 104);
			this.SearchText.BorderStyle = BorderStyle.None;
			this.SearchText.ForeColor = Color.Black;
			this.SearchText.Location = new Point(9, 6);
			this.SearchText.Name = StringTable.StringTable.Get(64);
			this.SearchText.Size = new Size(146, 14);
			this.SearchText.TabIndex = 0;
			this.SearchText.Enter += new EventHandler(this.searchText_Enter);
			this.SearchText.KeyDown += new KeyEventHandler(this.SearchText_KeyDown);
			this.SearchText.Leave += new EventHandler(this.SearchText_Leave);
			this.panelSearch.BackColor = Color.Transparent;
			this.panelSearch.BackgroundImage = Resources.fangdajing;
			this.panelSearch.Cursor = Cursors.Hand;
			this.panelSearch.Location = new Point(158, 6);
			this.panelSearch.Margin = new Padding(0);
			this.panelSearch.Name = StringTable.StringTable.Get(88);
			this.panelSearch.Size = new Size(16, 16);
			this.panelSearch.TabIndex = 2;
			this.panelSearch.MouseClick += new MouseEventHandler(this.panelSearch_MouseClick);
			this.panel1.BackgroundImage = Resources.sou_moren;
			this.panel1.Controls.Add(this.SearchText);
			this.panel1.Controls.Add(this.panelSearch);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Margin = new Padding(0);
			this.panel1.Name = StringTable.StringTable.Get(114);
			this.panel1.Size = new Size(182, 27);
			this.panel1.TabIndex = 3;
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.panel1);
			this.Name = StringTable.StringTable.Get(130);
			this.Size = new Size(182, 27);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
