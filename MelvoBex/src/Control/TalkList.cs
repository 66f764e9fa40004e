using System.Collections.Generic;
using System.Windows.Forms;

namespace MelvoBex.Video
{
    /// <summary>
    /// The dialogue table of the play-video event: rows of speaker and line shown when the video
    /// is clicked. Stored in one event parameter as "name,text" rows joined by "|".
    /// </summary>
    public class TalkList : UserControl
    {
        private DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToResizeRows = false, RowHeadersVisible = false };

        public TalkList()
        {
            grid.Columns.Add("name", "姓名");
            grid.Columns.Add("text", "对话");
            grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Controls.Add(grid);
        }

        public void Init(string pars)
        {
            grid.Rows.Clear();
            if (string.IsNullOrEmpty(pars)) return;
            foreach (string row in pars.Split('|'))
            {
                int i = row.IndexOf(',');
                grid.Rows.Add(i < 0 ? "" : row.Substring(0, i), i < 0 ? row : row.Substring(i + 1));
            }
        }

        public string GetPars()
        {
            List<string> rows = new List<string>();
            foreach (DataGridViewRow r in grid.Rows)
            {
                if (r.IsNewRow) continue;
                rows.Add(((r.Cells[0].Value ?? "") + "").Replace(",", "，").Replace("|", "｜") + "," + ((r.Cells[1].Value ?? "") + "").Replace("|", "｜"));
            }
            return string.Join("|", rows.ToArray());
        }
    }
}
