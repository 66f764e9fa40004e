/*
 * Lets the user edit one video-operation event command. The constructor picks an existing command
 * or builds a default one, then InitCon decodes the command's parameters into the radio buttons
 * and inputs. btnOk_Click encodes the chosen operation back into the same parameters and writes a
 * description. The CheckedChanged handlers keep only the inputs of the selected mode enabled.
 * InitializeComponent must run before InitCon, because InitCon writes into the controls.
 */
using System;
using System.Text;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;
using MelvoBex.Root;
namespace MelvoBex.Video
{
    public partial class OperateVideo : Form
    {
        /// <summary>
        /// The command is edited in place. Parameter[0] holds the operation code, Parameter[1] its
        /// data, and Parameter[2] the description text.
        /// </summary>
        public DataStructure.EventCommand main_evet;
        public OperateVideo(DataStructure.EventCommand e, int deep)
        {
            InitializeComponent();
            // A passed command is reused only when its code is VideoOperate. Any other command, or
            // null, is replaced by a new one at the given depth with parameters "0", "", "", which
            // loads as the close operation.
            if (e != null
                && e.Code == DataStructure.EventCommand.EventID.VideoOperate)
            {
                main_evet = e;
            }
            else
            {
                main_evet = new DataStructure.EventCommand(DataStructure.EventCommand.EventID.VideoOperate, deep, new string[3] { "0", "", "" }, 0, 0);
            }
            InitCon();
        }
        void InitCon()
        {
            // Every TextButton is reset to 0 first, so the modes that are not loaded below still
            // have a value to read.
            txtBtnX.setText(0);
            txtBtnY.setText(0);
            txtBtnW.setText(0);
            txtBtnH.setText(0);
            txtVar.setText(0);
            // Codes 1 and 2 each cover two buttons, told apart by Parameter[1]: "1" means pause or
            // show, and "0" means continue or hide.
            rdoClose.Checked = main_evet.Parameter[0] == "0";
            rdoPause.Checked = main_evet.Parameter[0] == "1" && main_evet.Parameter[1] == "1";
            rdoContinue.Checked = main_evet.Parameter[0] == "1" && main_evet.Parameter[1] == "0";
            rdoShow.Checked = main_evet.Parameter[0] == "2" && main_evet.Parameter[1] == "1";
            rdoHide.Checked = main_evet.Parameter[0] == "2" && main_evet.Parameter[1] == "0";
            rdoMove.Checked = main_evet.Parameter[0] == "3";
            if (rdoMove.Checked)
            {
                // Move data has seven comma-separated fields: position mode, x, y, size mode,
                // width, height and frames, for example "0,100,50,0,320,240,20". Mode "0" fills
                // the NumericUpDowns and mode "1" fills the TextButtons.
                string[] info = main_evet.Parameter[1].Split(',');
                rdoXY.Checked = info[0] == "0";
                rdoXYVar.Checked = info[0] == "1";
                if (rdoXY.Checked)
                {
                    // Convert.ToInt32 throws on non-numeric text. Setting NumericUpDown.Value
                    // outside the designer's range (±9999 for x and y, 1 to 9999 for the size)
                    // throws ArgumentOutOfRangeException.
                    nudX.Value = Convert.ToInt32(info[1]);
                    nudY.Value = Convert.ToInt32(info[2]);
                }
                else
                {
                    txtBtnX.setText(Convert.ToInt32(info[1]));
                    txtBtnY.setText(Convert.ToInt32(info[2]));
                }
                rdoWH.Checked = info[3] == "0";
                rdoWHVar.Checked = info[3] == "1";
                if (rdoWH.Checked)
                {
                    nudWidth.Value = Convert.ToInt32(info[4]);
                    nudH.Value = Convert.ToInt32(info[5]);
                }
                else
                {
                    txtBtnW.setText(Convert.ToInt32(info[4]));
                    txtBtnH.setText(Convert.ToInt32(info[5]));
                }
                nudMoveTime.Value = Convert.ToInt32(info[6]);
            }

            rdoGoto.Checked = main_evet.Parameter[0] == "4";
            if (rdoGoto.Checked)
            {
                // Goto data is a single millisecond count. For example, 125500 splits into 2
                // minutes, 125500 % 60000 / 1000 = 5 seconds, and 500 ms.
                int gotoTime = Convert.ToInt32(main_evet.Parameter[1]);
                nudStartMinute.Value = gotoTime / 60 / 1000;
                nudStartSecond.Value = gotoTime % 60000 / 1000;
                nudStartms.Value = gotoTime % 1000;
            }

            rdoGetTime.Checked = main_evet.Parameter[0] == "5";
            if (rdoGetTime.Checked)
            {
                // GetTime data is "unit,value". Unit "1" selects rdoMin, whose text reads seconds,
                // and "0" selects rdoSec, whose text reads milliseconds.
                string[] info = main_evet.Parameter[1].Split(',');
                rdoMin.Checked = info[0] == "1";
                rdoSec.Checked = info[0] == "0";
                txtVar.setText(Convert.ToInt32(info[1]));
            }
        }

        /// <summary>
        /// Exactly one operation radio is checked, because they all share groupBox1. The else-if
        /// chain writes that operation's code and data, and every branch also adds to the
        /// description.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            StringBuilder message = new StringBuilder();
            if (rdoClose.Checked)
            {
                main_evet.Parameter[0] = "0";
                main_evet.Parameter[1] = "";
                message.Append("关闭视频");
            }
            else if (rdoPause.Checked)
            {
                main_evet.Parameter[0] = "1";
                main_evet.Parameter[1] = "1";
                message.Append("暂停视频");
            }
            else if (rdoContinue.Checked)
            {
                main_evet.Parameter[0] = "1";
                main_evet.Parameter[1] = "0";
                message.Append("继续播放视频");

            }
            else if (rdoShow.Checked)
            {
                main_evet.Parameter[0] = "2";
                main_evet.Parameter[1] = "1";
                message.Append("显示视频");

            }
            else if (rdoHide.Checked)
            {
                main_evet.Parameter[0] = "2";
                main_evet.Parameter[1] = "0";
                message.Append("隐藏视频");
            }
            else if (rdoMove.Checked)
            {
                main_evet.Parameter[0] = "3";
                message.Append("移动视频至 ");
                StringBuilder construction = new StringBuilder();
                // This builds the same seven-field layout that InitCon splits. In the variable
                // modes, the TextButton's returns[0] is stored as the field value.
                construction.Append(rdoXY.Checked ? "0," + (int)nudX.Value + "," + (int)nudY.Value + "," : "1," + txtBtnX.returns[0] + "," + txtBtnY.returns[0] + ",");
                construction.Append(rdoWH.Checked ?
                     ("0," + (int)nudWidth.Value + "," + (int)nudH.Value + ",") :
                     ("1," + txtBtnW.returns[0] + "," + txtBtnH.returns[0] + ","));
                construction.Append(nudMoveTime.Value.ToString());
                main_evet.Parameter[1] = construction.ToString();

                // The description shows each variable as v[returns[0] + 1]; for example, a stored
                // 4 shows as v[5].
                message.Append(rdoXY.Checked ?
                    "x:" + (int)nudX.Value + ",Y:" + (int)nudY.Value + "," :
                    "x=v[" + (Convert.ToInt32(txtBtnX.returns[0]) + 1) + "],y=v[" + (Convert.ToInt32(txtBtnY.returns[0]) + 1) + "],");

                message.Append(rdoWH.Checked ?
                     "w:" + (int)nudWidth.Value + "h:" + (int)nudH.Value :
                      "w=v[" + (Convert.ToInt32(txtBtnW.returns[0]) + 1) + "],h=v[" + (Convert.ToInt32(txtBtnH.returns[0]) + 1) + "]"
                      );
                message.Append("," + nudMoveTime.Value + "帧");

            }
            else if (rdoGoto.Checked)
            {
                main_evet.Parameter[0] = "4";
                // The time is recombined as minutes × 60000 + seconds × 1000 + ms, so 2, 5, 500
                // gives 125500. The largest inputs (5000, 59, 999) give 300059999, which fits in
                // an int.
                main_evet.Parameter[1] = ((int)nudStartMinute.Value * 60 * 1000 + (int)nudStartSecond.Value * 1000 + (int)nudStartms.Value).ToString();
                message.Append("跳转视频至：" + (int)nudStartMinute.Value + " 分 " + (int)nudStartSecond.Value + " 秒 " + (int)nudStartms.Value + " 毫秒");
            }
            else if (rdoGetTime.Checked)
            {
                main_evet.Parameter[0] = "5";
                // "1" is stored when rdoMin is checked, matching how InitCon reads the unit back.
                main_evet.Parameter[1] = (rdoMin.Checked ? "1" : "0") + "," + txtVar.returns[0];
                message.Append("当前播放" + (rdoMin.Checked ? "秒" : "毫秒") + "数 赋值给数值：[" + (Convert.ToInt32(txtVar.returns[0]) + 1) + "]");
            }
            main_evet.Parameter[2] = message.ToString();
            // Setting DialogResult closes the modal form and reports OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This handler is shared by rdoMove, rdoGoto and rdoGetTime. It recomputes all three
        /// panels because the radio being unchecked also fires CheckedChanged.
        /// </summary>
        private void rdoMove_CheckedChanged(object sender, EventArgs e)
        {
            panelMove.Enabled = rdoMove.Checked;
            panelGoto.Enabled = rdoGoto.Checked;
            panelGetTime.Enabled = rdoGetTime.Checked;
        }

        /// <summary>
        /// This is wired only to rdoXY. Checking rdoXYVar still fires it, because that unchecks
        /// rdoXY in their shared panel.
        /// </summary>
        private void rdoXY_CheckedChanged(object sender, EventArgs e)
        {
            nudX.Enabled = nudY.Enabled = rdoXY.Checked;
            txtBtnX.Enabled = txtBtnY.Enabled = !rdoXY.Checked;

        }

        private void rdoZoom_CheckedChanged(object sender, EventArgs e)
        {
            nudWidth.Enabled = nudH.Enabled = rdoWH.Checked;
            txtBtnW.Enabled = txtBtnH.Enabled = !rdoWH.Checked;
        }

        private void nud_Enter(object sender, EventArgs e)
        {
            WindowClass.numericUpDown_Enter(sender, e);
        }
    }
}
