using System;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.Dialog._3
{
    /// <summary>
    /// 天气: the weather of the scene: Parameter[0] its number (0 none, 1 wind, 2 rain, 3 snow),
    /// [1] its name, as the simple-mode effect blade writes it.
    /// </summary>
    public class E_Weather : Form
    {
        public EventCommand eventCmd;
        public bool isok = false;
        private ComboBox cboWeather;

        public E_Weather(EventCommand eCmd, int deep)
        {
            eventCmd = eCmd != null && eCmd.Code == EventCommand.EventID.tq天气 ? eCmd
                : new EventCommand(EventCommand.EventID.tq天气, deep, new string[] { "1", "刮风" }, 0, 0);
            cboWeather = DialogLayout.Combo(90, 14, 120, "无天气效果", "刮风", "下雨", "下雪");
            int index;
            cboWeather.SelectedIndex = int.TryParse(eventCmd.Parameter[0], out index) && index >= 0 && index < 4 ? index : 0;
            DialogLayout.Finish(this, "天气设置", 240, 90, DialogLayout.Button("确定", 0, 0, btnOk_Click), DialogLayout.Label("天气：", 12, 14), cboWeather);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            eventCmd.Parameter = new string[] { cboWeather.SelectedIndex.ToString(), cboWeather.Text };
            isok = true;
            Close();
        }
    }
}
