/*
 * Hosts two detail dialogs. FavoutDetailsWindow wraps a FavoutDetailsPage. The caller sets
 * CurrentFavourList, BackImageView and Tag before showing it, and Load hands them on. OK validates
 * and builds, and any other close calls Canceling on the page. AttributesPageDetails edits a deep
 * copy of the attribute list, with one name box and one variable picker per entry, and writes back
 * into the copy only on OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// The favour screen's character details (FavourPage "详细设置"): hosts FavoutDetailsPage over
    /// CurrentFavourList, with Tag = the number of characters. OK builds the pictures and returns
    /// DialogResult.OK; Cancel undoes the edits.
    /// </summary>
    public class FavoutDetailsWindow : Form
    {
        public List<PersonFavourItem> CurrentFavourList;
        public ViewportBitmap BackImageView;
        private FavoutDetailsPage page = new FavoutDetailsPage();

        public FavoutDetailsWindow()
        {
            Text = "人物详细设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            // The window is sized from the page, so the buttons placed below it follow the page's
            // size.
            ClientSize = new System.Drawing.Size(page.Width + 6, page.Height + 40);
            page.Location = new System.Drawing.Point(3, 3);
            Controls.Add(page);
            Btn(this, "确定", ClientSize.Width - 165, page.Bottom + 8, (s, e) =>
            {
                string msg;
                if (!page.CheckValue(out msg))
                {
                    MessageBox.Show(msg, "提示");
                    return;
                }
                page.Build();
                DialogResult = DialogResult.OK;
            });
            Btn(this, "取消", ClientSize.Width - 83, page.Bottom + 8, (s, e) => Close());
            Load += (s, e) =>
            {
                // These values reach the page in Load rather than in the constructor, because the
                // caller sets them after construction.
                page.Tag = Tag;
                page.Loading(CurrentFavourList, BackImageView);
            };
            // Any close without OK, including Cancel and the close box, lets the page undo its
            // edits.
            FormClosing += (s, e) => { if (DialogResult != DialogResult.OK) page.Canceling(); };
        }
    }

    /// <summary>
    /// The attribute screen's details (AttributesPage "详细设置"): each attribute's name and the
    /// variable that holds its value. OK hands the edited copy back as chaAtt.
    /// </summary>
    public class AttributesPageDetails : Form
    {
        public bool isOK = false;
        public ChaAttributes chaAtt;

        public AttributesPageDetails(ChaAttributes attributes)
        {
            chaAtt = (ChaAttributes)ProjectClass.DeepCopy(attributes);
            Text = "属性详细设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            Panel list = new Panel { Location = new System.Drawing.Point(3, 3), Size = new System.Drawing.Size(330, 280), AutoScroll = true };
            Controls.Add(list);
            Label(list, "属性名", 8, 0); Label(list, "数值", 150, 0);
            TextBox[] names = new TextBox[chaAtt.ChaAttributesList.Count];
            TextButton[] vars = new TextButton[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // Rows sit 27 pixels apart below the header: row i is at y = 22 + 27·i, e.g. row 3
                // at 103.
                names[i] = new TextBox { Text = chaAtt.ChaAttributesList[i].Name, Location = new System.Drawing.Point(8, 22 + i * 27), Width = 130 };
                list.Controls.Add(names[i]);
                vars[i] = TextBtn(list, 150, 22 + i * 27, 6, "", null);
                vars[i].setText(chaAtt.ChaAttributesList[i].Attribute);
            }
            ClientSize = new System.Drawing.Size(336, 320);
            Btn(this, "确定", 170, 290, (s, e) =>
            {
                for (int i = 0; i < names.Length; i++)
                {
                    chaAtt.ChaAttributesList[i].Name = names[i].Text;
                    // A negative variable number from the picker is stored as 0; e.g. -1 becomes
                    // 0, and 5 stays 5.
                    chaAtt.ChaAttributesList[i].Attribute = int.Parse(vars[i].returns[0]) < 0 ? 0 : int.Parse(vars[i].returns[0]);
                }
                isOK = true;
                Close();
            });
            Btn(this, "取消", 252, 290, (s, e) => Close());
        }
    }
}
