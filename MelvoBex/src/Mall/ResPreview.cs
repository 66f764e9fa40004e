/*
 * A preview form that passes init, its Load event and both button clicks to a ResPreview_F helper.
 * The helper is built after InitializeComponent so it can reach the designer controls. init must
 * run before the form loads, because load reads what init stored.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MelvoBex.Mall
{
    public partial class ResPreview : Form
    {
        private ResPreview_F function;

        public ResPreview()
        {
            InitializeComponent();
            function = new ResPreview_F(this);
        }

        public void init(string type, DataStructure.itemEx resItem, int gid, Hashtable s_images, Hashtable b_images)
        {
            function.init(type, resItem, gid, s_images, b_images);
        }

        private void ResPreview_Load(object sender, EventArgs e)
        {
            function.load();
        }

        public void setImage()
        {
        }

        private void btnDownUse_Click(object sender, EventArgs e)
        {
            function.downRes();
        }

        private void btnUse_Click(object sender, EventArgs e)
        {
            function.ouiUse();
        }
    }
}
