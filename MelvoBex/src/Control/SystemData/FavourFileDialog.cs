/*
 * Offers a list of template files by name and returns the chosen full path. InitFavourFile must be
 * called with the paths before the dialog is shown. The list shows names without extension, while
 * files keeps the full paths at the same indexes, and SelectedFavourFile relies on that.
 * AttriutesPageFileDialog reuses it unchanged under other member names.
 */
using System.IO;
using System.Windows.Forms;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// Lists the favour screen templates (RTP\UIEX) by name; OK returns the chosen file's full
    /// path as SelectedFavourFile.
    /// </summary>
    public class FavourFileDialog : Form
    {
        private ListBox list = new ListBox { Location = new System.Drawing.Point(8, 8), Size = new System.Drawing.Size(260, 200) };
        private string[] files = new string[0];

        public string SelectedFavourFile
        {
            // With no row selected this returns an empty string instead of indexing files.
            get { return list.SelectedIndex < 0 ? string.Empty : files[list.SelectedIndex]; }
        }

        public FavourFileDialog()
        {
            Text = "选择界面模板";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(276, 245);
            Controls.Add(list);
            // Double-click and OK close with DialogResult.OK only when a row is selected, so an OK
            // result never comes back without a selection.
            list.DoubleClick += (s, e) => { if (list.SelectedIndex >= 0) DialogResult = DialogResult.OK; };
            AcceptButton = Btn(this, "确定", 112, 214, (s, e) => { if (list.SelectedIndex >= 0) DialogResult = DialogResult.OK; });
            CancelButton = Btn(this, "取消", 192, 214, (s, e) => DialogResult = DialogResult.Cancel);
        }

        public void InitFavourFile(string[] files)
        {
            this.files = files;
            list.Items.Clear();
            foreach (string f in files) list.Items.Add(Path.GetFileNameWithoutExtension(f));
            if (files.Length > 0) list.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// The same list for the attribute screen templates (RTP\UIEX\AttributesPage).
    /// </summary>
    public class AttriutesPageFileDialog : FavourFileDialog
    {
        public string SelectedAttributesFile
        {
            get { return SelectedFavourFile; }
        }

        public void InitAttributesFile(string[] files)
        {
            InitFavourFile(files);
        }
    }
}
