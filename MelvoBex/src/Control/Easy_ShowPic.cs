using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.EventList;
using MelvoBex.Control.SystemData;
using MelvoBex.Root;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control
{
    /// <summary>
    /// The simple mode's picture dialog for one layer of the row (style 1 far, 2 back, 23 front
    /// background, 3 left, 4 right, 5 middle portrait): the file, its place, opacity, mirror and
    /// fade-in. OK gives returnEvent, a show-picture event of the layer; "清除" gives isOk with no
    /// event (the layer is emptied).
    /// </summary>
    public class Easy_ShowPic : Form
    {
        public bool isOk = false;
        public EventCommand returnEvent;

        public Easy_ShowPic(int style, EasyItem item)
        {
            P_Item p = item == null ? new P_Item() : item.V_data.getViewDataPic(style);
            bool isBack = style == 1 || style == 2 || style == 23;
            Text = isBack ? "背景图" : "立绘";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 160);
            Label(this, "图片", 8, 10);
            TextButton file = TextBtn(this, 70, 10, 1, isBack ? "Background" : "Half", null, 220);
            if (p.file_name != "")
            {
                file.setText(TempVar.ProjectPath + "\\Graphics\\" + p.file_name, true);
                file.returns = new string[] { TempVar.ProjectPath + "\\Graphics\\" + p.file_name };
            }
            Label(this, "坐标", 8, 40);
            NumericUpDown x = Num(this, 70, 40, -4000, 4000, null), y = Num(this, 135, 40, -4000, 4000, null);
            x.Value = p.x; y.Value = p.y;
            Label(this, "不透明度", 8, 70);
            NumericUpDown op = Num(this, 70, 70, 0, 255, null);
            op.Value = p.opacity;
            CheckBox mirror = Check(this, "镜像", 135, 70, null), fade = Check(this, "淡入", 200, 70, null);
            mirror.Checked = p.mirror;
            fade.Checked = p.fade;
            // A portrait put on an empty layer stands on the bottom edge, at the left, the right or
            // the middle of the screen.
            if (!isBack && p.file_name == "") file.TextSetOver += (s, e) =>
            {
                if (file.returns == null || file.returns[0] == "") return;
                System.Drawing.Image img = ImageClass.loadImage(file.returns[0]);
                if (img == null) return;
                int w = TempVar.Pdata.Screen_hash.Width, h = TempVar.Pdata.Screen_hash.Height;
                x.Value = style == 3 ? 0 : style == 4 ? w - img.Width : (w - img.Width) / 2;
                y.Value = h - img.Height;
                img.Dispose();
            };
            Btn(this, "清除", 8, 125, (s, e) => { isOk = true; Close(); });
            Btn(this, "确定", 135, 125, (s, e) =>
            {
                if (file.returns == null || file.returns[0] == "") return;
                string name = file.returns[0].Replace(TempVar.ProjectPath + "\\Graphics\\", "");
                returnEvent = new EventCommand(EventCommand.EventID.xs显示图片, EventClass.getDeep(),
                    new string[] { style + "", name, "0", x.Value + "", y.Value + "", "100", "100", op.Value + "", mirror.Checked ? "1" : "0", fade.Checked ? "1" : "0", EventClass.getResourceFrom(name) }, 0, 0);
                isOk = true;
                Close();
            });
            Btn(this, "取消", 215, 125, (s, e) => Close());
        }
    }
}
