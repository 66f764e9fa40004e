/*
 * Shows a strip of three sort buttons and loads one page of goods for a category in the
 * background. LoadGoodList runs on a thread-pool task. It turns the style label into a numeric
 * type code and creates an ExecEnter set up with the goods-by-category URL and the tool version.
 * It then fetches the page with the current user's UID and session, returning a List<object>, or
 * null when no category is given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Material.Data;
using Material.Proxy;
using System.Threading.Tasks;

namespace Material.UI.Logic
{
    public class GoodSort : UserControl
    {
        /// <summary>
        /// Each LoadGoodList call replaces this, so it holds the handler from the most recent load.
        /// </summary>
        private ExecEnter _execEnter;
        private System.ComponentModel.IContainer components = null;
        private Button btnDefault;
        private Button btnDownCount;
        private Button btnUpdate;

        public GoodSort()
        {
            InitializeComponent();
        }

        public Task<List<object>> LoadGoodList(Object thirdCategoryObject, int countByOnePage, int currentPageIndex, string goodsStyle)
        {
            return Task.Run(() =>
            {
                List<object> objGoodsList = new List<object>();
                // A non-Category argument throws InvalidCastException inside the task, while null
                // passes the cast and yields a null result rather than an empty list.
                Category thirdCategory = (Category)thirdCategoryObject;
                if (thirdCategory == null)
                {
                    return null;
                }
                int iGoodsType;
                // Only these two exact labels map to 0 and 1; any other string, null included,
                // becomes 2.
                switch (goodsStyle)
                {
                    case "精华":
                        iGoodsType = 0;
                        break;
                    case "最新":
                        iGoodsType = 1;
                        break;
                    default:
                        iGoodsType = 2;
                        break;
                }
                _execEnter = ExecEnter.Create();
                _execEnter.BusinessFuncHandle.GoodsListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByCID;
                _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                List<Goods> localGoodsList = _execEnter.BusinessFuncHandle.GetGoodsListByCID(thirdCategory.ID, countByOnePage, currentPageIndex, iGoodsType, GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID);
                // Copies each Goods into the object list in page order.
                for (int index = 0; index < localGoodsList.Count; index++)
                {
                    objGoodsList.Add(localGoodsList[index]);
                }
                return objGoodsList;
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnDefault = new Button();
            this.btnDownCount = new Button();
            this.btnUpdate = new Button();
            this.SuspendLayout();
            // 
            // btnDefault
            // 
            this.btnDefault.Cursor = Cursors.Hand;
            this.btnDefault.FlatStyle = FlatStyle.Popup;
            this.btnDefault.Location = new System.Drawing.Point(12, 1);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(42, 23);
            this.btnDefault.TabIndex = 0;
            this.btnDefault.Text = "Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            // 
            // btnDownCount
            // 
            this.btnDownCount.Cursor = Cursors.Hand;
            this.btnDownCount.FlatStyle = FlatStyle.Popup;
            this.btnDownCount.Location = new System.Drawing.Point(54, 1);
            this.btnDownCount.Name = "btnDownCount";
            this.btnDownCount.Size = new System.Drawing.Size(58, 23);
            this.btnDownCount.TabIndex = 1;
            this.btnDownCount.Text = "Downloads";
            this.btnDownCount.UseVisualStyleBackColor = true;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Cursor = Cursors.Hand;
            this.btnUpdate.FlatStyle = FlatStyle.Popup;
            this.btnUpdate.Location = new System.Drawing.Point(112, 1);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(64, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "Updated";
            this.btnUpdate.UseVisualStyleBackColor = true;
            // 
            // GoodSort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnDownCount);
            this.Controls.Add(this.btnDefault);
            this.Name = "GoodSort";
            this.Size = new System.Drawing.Size(613, 27);
            this.ResumeLayout(false);
        }
    }
}
