/*
 * Collects extra buttons and extra picture files for the UI export dialog. On the button tab,
 * chosen system buttons go into two parallel lists: otherBtnIndexs holds their positions in
 * TempVar.Pdata.System.Buttons and selectButton holds the buttons themselves. On the picture tab,
 * a folder browser rooted at the project's Graphics\Other shows a back row, then subfolders, then
 * files; picking a folder navigates into it, and picking files adds their paths to otherPicName
 * without duplicates. add and del dispatch on the active tab, and DrawThis paints the browser rows
 * with an icon and stripes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoBex.Root;
using DataStructure;
using System.Windows.Forms;
using System.Drawing;

namespace MelvoBex.Dialog_F._7
{
    /// <summary>
    /// UIExOutBox对应逻辑层
    /// </summary>
    public class UIExOutBox_F
    {
        /// <summary>
        /// 主体窗口
        /// </summary>
        private MelvoBex.Dialog._7.UIExOutBox main;
        /// <summary>
        /// 自定义UI对象
        /// </summary>
        private DataStructure.CustomUIData uiData;

        /// <summary>
        /// 额外按钮下标
        /// </summary>
        public List<int> otherBtnIndexs;
        /// <summary>
        /// 选中的按钮集合
        /// </summary>
        private List<AvgButton> selectButton;
        /// <summary>
        /// 额外图片路径集合
        /// </summary>
        public List<string> otherPicName;
        /// <summary>
        /// 当前rsc路径
        /// </summary>
        public string path;

        /// <summary>
        /// 构造函数 初始化实例对象
        /// </summary>
        /// <param name="uie"></param>
        public UIExOutBox_F(MelvoBex.Dialog._7.UIExOutBox uie)
        {
            main = uie;
            // Entry k of otherBtnIndexs is the System.Buttons index of selectButton[k]. addBtn and
            // delBtn always change both lists together to keep that pairing.
            otherBtnIndexs = new List<int>();
            selectButton = new List<AvgButton>();
            otherPicName = new List<string>();
        }

        /// <summary>
        /// 初始化窗口所有的内容
        /// </summary>
        public void init()
        {
            // Browsing starts at Graphics\Other under the project path.
            path = TempVar.ProjectPath + @"\Graphics\Other";
            main.dataListBtn.InitList(TempVar.Pdata.System.Buttons);
            main.dataListBtn.SelectedIndex = 0;
            // The chosen-button list is bound to selectButton, which is still empty on first open.
            main.dataListBtnSelect.InitList(selectButton);
            DataBind(path);
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="path">rsc路径</param>
        public void DataBind(string path)
        {
            main.listBoxPic.Items.Clear();
            //返回
            string[] arrPath = path.Replace(TempVar.ProjectPath + @"\Graphics\", "").Split('\\');
            if (arrPath.Length > 1)
            {
                string tmpPath = "";
                for (int i = 0; i < arrPath.Length - 1; i++)
                    tmpPath = tmpPath + @"\" + arrPath[i];

                // The back row has Type -1 and the label "返回", which DrawThis checks when choosing
                // an icon.
                Dialog_F._2.ResItem ri = new Dialog_F._2.ResItem(
                    TempVar.ProjectPath + @"\Graphics" + tmpPath
                    , "返回", -1);
                itemEx item = new itemEx(ri.Text, ri);
                main.listBoxPic.Items.Add(item);
            }

            //先listbox文件夹
            string[] dirs = System.IO.Directory.GetDirectories(path);
            string[] files = FileClass.getFolderFiles(path);

            if (dirs.Length > 0)
                Array.Sort(dirs);

            if (files.Length > 0)
                Array.Sort(files);

            // Folder rows show only the last folder name and use Type 0, the same as file rows.
            foreach (string file in dirs)
            {
                Dialog_F._2.ResItem ri = new Dialog_F._2.ResItem(
                    file, FileClass.getLastFolderName(file), 0);
                main.listBoxPic.Items.Add(new itemEx(ri.Text, ri));
            }

            foreach (string file in files)
            {
                Dialog_F._2.ResItem ri = new Dialog_F._2.ResItem(
                    file, FileClass.getFileNameEx(file), 0);
                main.listBoxPic.Items.Add(new itemEx(ri.Text, ri));
            }

            // Row 0 is selected after every bind, which is the back row whenever one exists.
            if (main.listBoxPic.Items.Count > 0)
                main.listBoxPic.SelectedIndex = 0;
        }

        /// <summary>
        /// 刷新图片列表
        /// </summary>
        public void refreshPic()
        {
            // The list is rebuilt from otherPicName on every call, so its row order is the order
            // in which paths were added.
            main.listBoxSelectPic.Items.Clear();
            foreach (string file in otherPicName)
            {
                Dialog_F._2.ResItem ri = new Dialog_F._2.ResItem(
                    file, FileClass.getFileNameEx(file), 0);
                main.listBoxSelectPic.Items.Add(new itemEx(ri.Text, ri));
            }
            main.listBoxSelectPic.Focus();
        }

        /// <summary>
        /// 添加
        /// </summary>
        public void add()
        {
            // Tab 0 is the button tab; any other tab is treated as the picture tab.
            if (main.tabControl1.SelectedIndex == 0)
            {
                addBtn();
            }
            else
            {
                addPic();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void del()
        {
            if (main.tabControl1.SelectedIndex == 0)
            {
                delBtn();
            }
            else
            {
                delPic();
            }
        }

        /// <summary>
        /// 添加按钮
        /// </summary>
        public void addBtn()
        {
            // ss only checks that something is selected. The right-hand selection is saved so it
            // can be restored after the rebind.
            int ss = main.dataListBtn.SelectedIndex; if (ss < 0) return;
            int selectIndex = main.dataListBtnSelect.SelectedIndex;

            foreach (int ssIndex in main.dataListBtn.SelectedIndices)
            {
                // An index already present is skipped, so each system button appears at most once.
                // New ones are appended in SelectedIndices order.
                if (otherBtnIndexs.IndexOf(ssIndex) < 0)
                {
                    otherBtnIndexs.Add(ssIndex);
                    selectButton.Add(TempVar.Pdata.System.Buttons[ssIndex]);
                }
            }

            // Rebinding replaces the rows, so the saved selection is restored only while it is
            // still in range.
            main.dataListBtnSelect.InitList(selectButton);

            if (selectIndex >= 0 && selectIndex < main.dataListBtnSelect.Items.Count)
                main.dataListBtnSelect.SelectedIndex = selectIndex;
            main.dataListBtnSelect.Focus();
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        public void delBtn()
        {
            int selectIndex = main.dataListBtnSelect.SelectedIndex;
            if (selectIndex < 0) return;

            // Selected rows are removed from the highest index down, so one removal happens per
            // selected row without shifting the rows still to be removed.
            foreach (int ssIndex in main.dataListBtnSelect.SelectedIndices.Cast<int>().OrderByDescending(i => i).ToList())
            {
                // Removing the same position from both lists keeps the index-to-button pairing
                // intact.
                otherBtnIndexs.RemoveAt(ssIndex);
                selectButton.RemoveAt(ssIndex);
            }

            main.dataListBtnSelect.InitList(selectButton);

            // When the old selection now lies past the end (for example, the last rows were
            // removed), nothing is reselected.
            if (selectIndex >= 0 && selectIndex < main.dataListBtnSelect.Items.Count)
                main.dataListBtnSelect.SelectedIndex = selectIndex;

            main.dataListBtnSelect.Focus();
        }

        /// <summary>
        /// 添加额外图片
        /// </summary>
        public void addPic()
        {
            if (main.listBoxPic.SelectedItem == null) return;
            // The action uses the focused row's item: a folder or back row navigates, and a file
            // adds every selected file.
            Dialog_F._2.ResItem ri = getResItem(main.listBoxPic, main.listBoxPic.SelectedIndex);

            //如果是文件夹 重新筛选
            if (!System.IO.File.Exists(ri.FilePath))
            {
                // Any path that is not an existing file, such as a folder or the back row's
                // target, is treated as a place to browse into.
                DataBind(ri.FilePath);
                main.listBoxPic.SelectedIndex = 0;
            }
            else
            {
                //找出所有选择对象 添加
                foreach (int index in main.listBoxPic.SelectedIndices)
                {
                    string selectPath = getSelectPath(main.listBoxPic, index);
                    // List<string>.IndexOf compares paths exactly and case-sensitively, so the
                    // same path is never stored twice.
                    if (otherPicName.IndexOf(selectPath) < 0)
                    {
                        otherPicName.Add(selectPath);
                    }
                }
                refreshPic();
            }
        }

        /// <summary>
        /// 删除额外图片
        /// </summary>
        public void delPic()
        {
            //找出所有选择对象 删除
            foreach (int index in main.listBoxSelectPic.SelectedIndices)
            {
                //找出添加路径字符串
                string selectPath = getSelectPath(main.listBoxSelectPic, index);
                // All paths are read from the list box before refreshPic rebuilds it, so the
                // selected indices stay valid throughout the loop.
                otherPicName.Remove(selectPath);
            }
            refreshPic();
        }

        /// <summary>
        /// 获取选择路径
        /// </summary>
        /// <param name="listBox"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string getSelectPath(ListBox listBox, int index)
        {
            return getResItem(listBox, index).FilePath;
        }

        /// <summary>
        /// 获取资源项
        /// </summary>
        /// <param name="selectIndex"></param>
        /// <returns></returns>
        public Dialog_F._2.ResItem getResItem(ListBox listBox, int selectIndex)
        {
            // Every row built in this class carries a ResItem inside its itemEx Tag, which this
            // cast depends on.
            return (Dialog_F._2.ResItem)((itemEx)listBox.Items[selectIndex]).Tag;
        }

        /// <summary>
        /// 保存控件
        /// </summary>
        public void saveUIEX()
        {
            // Only closes the window; the chosen buttons and pictures stay in otherBtnIndexs,
            // selectButton and otherPicName.
            main.Close();
        }

        /// <summary>
        /// 绘画方法
        /// </summary>
        public void DrawThis(ListBox listBox, Graphics g, Rectangle rect, int index, DrawItemEventArgs e)
        {
            //获取资源
            Dialog_F._2.ResItem ri = getResItem(listBox, index);

            Image img = null;
            string name = FileClass.getEndFile(ri.FilePath).ToLower();
            // A row whose extension is neither jpg nor png, and that is not the "(无)" or back row,
            // gets the cloudResPack_L icon. Any other row picks its icon by Type 0, 1 or 2.
            if (name != "jpg" && name != "png"
                && ri.Text != "(无)" && ri.Text != "返回")
                img = MelvoBex.Properties.Resources.cloudResPack_L;
            else
            {
                if (ri.Type == 0) img = MelvoBex.Properties.Resources.ico_min2;
                if (ri.Type == 1) img = MelvoBex.Properties.Resources.ico_min3;
                if (ri.Type == 2) img = MelvoBex.Properties.Resources.ico_min1;
            }

            bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
            // Selected rows get the orange gradient with white text, and unselected even-index
            // rows get the translucent stripe.
            if (selected)
            {
                //画框
                Brush br = new System.Drawing.Drawing2D.LinearGradientBrush(
                    rect, Color.DarkOrange
                    , Color.OrangeRed, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                g.FillRectangle(br, rect);
                g.DrawString(ri.Text, new Font("宋体", (float)9), new SolidBrush(Color.White),
                    new PointF(25, rect.Y));
            }
            else
            {
                if (index % 2 == 0)
                    g.FillRectangle(new SolidBrush(Color.FromArgb(90, 160, 210, 210)), rect);
                g.DrawString(ri.Text, new Font("宋体", (float)9), new SolidBrush(Color.Black),
                    new PointF(25, rect.Y));
            }

            // The icon is drawn last, as a 13×13 image at x = 8, to the left of the text at x =
            // 25.
            g.DrawImage(img, 8, rect.Y, 13, 13);
        }
    }
}
