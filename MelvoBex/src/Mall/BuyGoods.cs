/*
 * Purchase dialog. 购买 sends the goods id as text to TempVar.Mall.BuyGoods and closes only when the
 * reply is 1. Any other code is shown, and the dialog stays open for another try. 取消 closes
 * through its DialogResult and leaves ok false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Mall
{
    /// <summary>
    /// Purchase dialog of the old store (MallPanel_F.BuyGoods): shows the goods item and asks the
    /// server to buy it (MallClass.BuyGoods); ok is true only when the server confirms.
    /// </summary>
    public class BuyGoods : Form
    {
        public bool ok = false;
        private MallClass.Good good;
        private Label lblInfo;
        private Button btnBuy;
        private Button btnCancel;

        public BuyGoods(MallClass.Good good, MallClass.Category cat, int count)
        {
            InitializeComponent();
            this.good = good;
            // With a null good the label stays empty and 购买 does nothing.
            if (good != null)
                lblInfo.Text = "【" + good.Name + "】" + (cat == null ? "" : cat.Name) + " 共 " + count + " 个素材，价格：" + good.Price;
        }

        private void btnBuy_Click(object sender, EventArgs e)
        {
            if (good == null) return;
            int ret = TempVar.Mall.BuyGoods(good.Id + "");
            // For example, a reply of 0 keeps ok false and shows 购买失败（0）.
            ok = ret == 1;
            if (!ok)
            {
                MessageBox.Show("购买失败（" + ret + "）", "提示");
                return;
            }
            Close();
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.btnBuy = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblInfo.Location = new Point(12, 12);
            this.lblInfo.Size = new Size(300, 60);
            this.btnBuy.Location = new Point(156, 80);
            this.btnBuy.Size = new Size(75, 25);
            this.btnBuy.Text = "购买";
            this.btnBuy.Click += new EventHandler(this.btnBuy_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 80);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "取消";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 117);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnBuy);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "购买素材";
            this.ResumeLayout(false);
        }
    }
}
