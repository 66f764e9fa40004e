/*
 * Backs a story picker dialog. The constructor loads a deep copy of the project story tree and
 * preselects the node matching a given id. Tree selections arrive in afterSelect, which stores a
 * deep copy of the chosen map. It then refreshes the caption and a preview image, and the root
 * node leaves OK disabled. selectOk and doubleSelect set main.ok and close the form; selectOk also
 * stops music.
 */
using MelvoBex.Dialog._2;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MelvoBex.Dialog_F._2
{
    /// <summary>
    /// 剧情选择对话框的功能类
    /// </summary>
    public class StoryDialog_F
    {
        private StoryDialog main;
        /// <summary>
        /// 构造方法
        /// </summary>
        public StoryDialog_F(StoryDialog story, int beforeI)
        {
            //1.初始化内部
            main = story;
            // The result flag starts false so closing the form any other way counts as a cancel.
            main.ok = false;
            //外部参数
            main.storyTree1.function.init((StoryTree)ProjectClass.DeepCopy(TempVar.Pdata.Story_tree));
            // The search starts at the first root node. If no node has the id beforeI, nothing is
            // preselected.
            var brforeNode = main.storyTree1.function.FindNode(main.storyTree1.treeView1.Nodes[0], beforeI);
            if (brforeNode != null)
                main.storyTree1.treeView1.SelectedNode = brforeNode;
        }

        public void afterSelect(object sender, EventArgs e)
        {
            try
            {
                // Any failure in copying or casting the sender is caught below and treated as no
                // selection.
                main.returnMap = (MapInfo)ProjectClass.DeepCopy(sender);
                main.btnOK.Enabled = main.returnMap != null;   // the root's data is null
            }
            catch
            {
                main.returnMap = null;
                main.btnOK.Enabled = false;
            }
            main.label1.Text = getText();
            refreshPic();
        }

        public void selectOk()
        {
            ResourcesPlane.CloseMusic();
            main.ok = true;
            main.Close();
        }

        public string getText()
        {
            if (main.returnMap == null)
                return "剧情ID   - \n剧情名称 - ";
            // The id is zero-padded to three digits, e.g. Id 7 shows as "007".
            return "剧情ID   - " + string.Format("{0:D3}", main.returnMap.Id) + "\n剧情名称 - " + main.returnMap.Name;
        }

        public void refreshPic()
        {
            if (main.returnMap == null)
                main.pictureBox1.Image = null;
            else
            {
                // The preview comes from item 5 when the map has more than five items, otherwise
                // from the last item. Count 3 gives 2, count 8 gives 5.
                int end = main.returnMap.List.Count > 5 ? 5 : main.returnMap.List.Count - 1;
                main.pictureBox1.Image = ImageClass.ZoomBitmapEX(EventClass.getBitmapFormMapInfoIndex(main.returnMap.List, end), main.pictureBox1.Width, main.pictureBox1.Height);
            }
            main.pictureBox1.Refresh();
        }

        public void doubleSelect(object sender)
        {
            try
            {
                main.returnMap = (MapInfo)ProjectClass.DeepCopy(sender);
                // The root node's data is null, so a double-click on it leaves the dialog open.
                if (main.returnMap == null) return;   // the root
                main.ok = true;
                main.Close();
            }
            catch { }
        }
    }
}
