/*
 * Resolution picker for a picture download. The user types a picture name and ticks one or more of
 * four size boxes, and the button raises DownClick only when at least one box is ticked. All four
 * boxes share one CheckedChanged handler. That handler ticks the changed box again whenever
 * unticking it would leave none selected, except when TempVar.Pdata.Screen_hash is 540 wide and
 * 960 high. Which sizes are selected, and the layout, come from the PicInfo_F helper that each
 * constructor creates.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using static MelvoBex.Mall.MallClass;
using RENVALOR;
using RENVALOR.AsyncTask;
using MelvoBex.Root;
using MelvoBex.LoadForm;
using Newtonsoft.Json;
namespace MelvoBex.Mall
{
    public partial class PicInfo : UserControl
    {
        PicInfo_F function;

        public PicInfo()
        {
            InitializeComponent();
            function = new PicInfo_F(this);
        }

        public PicInfo(string type, string[] names, Hashtable hash, string firstType = "540")
        {
            InitializeComponent();
            function = new PicInfo_F(this);
            function.init(type, names, hash, firstType);
        }

        event EventHandler gw;//定义委托事件对象
        public event EventHandler DownClick  //控制事件（创建或注销）  
        {
            add { gw += value; }
            remove { gw -= value; }
        }
        public virtual void OnDownClick(object sender, EventArgs e)//定义激发事件的方法
        {
            if (gw != null) gw(sender, e);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (!chbSize1.Checked && !chbSize2.Checked && !chbSize3.Checked && !chbSize4.Checked)
            {
                MessageBox.Show("没有勾选分辨率，请勾选！ T_T", "提示");
                return;
            }
            OnDownClick(sender, e);
        }

        private void chbSize1_CheckedChanged(object sender, EventArgs e)
        {
            // InitializeComponent ticks chbSize1 and may resize the group box before function is
            // assigned, so these handlers can run once while the helper is still null.
            if (function == null) return;
            if (TempVar.Pdata.Screen_hash.Width == 540 && TempVar.Pdata.Screen_hash.Height == 960) return;
            if (function.isEmptySelect())
            {
                ((CheckBox)sender).Checked = true;
            }
        }

        private void groupBox1_Resize(object sender, EventArgs e)
        {
            if (function != null) function.autoSize();
        }

        public List<string> getDownScr()
        {
            if (function == null) return new List<string> { "540" };
            return function.downScr();
        }
    }
}
