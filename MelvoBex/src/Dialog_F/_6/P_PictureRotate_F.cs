/*
 * Edits a picture-rotate event stored in an EventCommand with nine string parameters: [0] picture
 * id, [1]/[2] speed mode and value, [3]/[4] angle mode and value, [5] loop, [6] position index or
 * 10 for custom XY, [7] "x,y", [8] position label. The constructor fills the position combo. init
 * binds the picture list from main.hash, adopts the given command only if it is a PICTURE_ROTATE
 * one and otherwise builds a default, and then cInit copies the parameters into the controls.
 * makeEvent writes the controls back into the same slots, marks the dialog OK and closes it.
 */
using System;
using System.Linq;
using MelvoBex.Root;
using DataStructure;

namespace MelvoBex.Dialog_F._6
{
    public class P_PictureRotate_F
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        private Dialog._6.P_PictureRotate main;
        /// <summary>
        /// 是否无数据 默认否
        /// </summary>
        private bool noData = false;

        /// <summary>
        /// 令窗口函数
        /// </summary>
        /// <param name="rotate"></param>
        public P_PictureRotate_F(Dialog._6.P_PictureRotate rotate)
        {
            main = rotate;
            BindPosData();
        }

        /// <summary>
        /// 组建初始化
        /// </summary>
        /// <param name="eCmd">事件命令</param>
        /// <param name="deep">层数</param>
        public void init(EventCommand eCmd, int deep)
        {
            //判断是否有内容
            if (main.hash.Count <= 0)
            {
                // An empty hash gets a placeholder entry keyed -1 so the list shows a message, and
                // noData later disables the OK button in cInit.
                main.hash.Add(-1, "没有可以旋转的图片");
                noData = true;
                main.dataList1.InitList(main.hash);
            }
            else
            {
                // A non-empty hash is bound through EventClass.getShowHash, whereas the
                // placeholder case binds main.hash directly.
                main.dataList1.InitList(EventClass.getShowHash(main.hash));
            }

            //判断事件生成
            if (eCmd != null && eCmd.Code == EventCommand.EventID.PICTURE_ROTATE)
                main.returnEvent = eCmd;
            else
                main.returnEvent = new EventCommand(EventCommand.EventID.PICTURE_ROTATE, deep
                    , new string[] { "0", "0", "60", "0", "60", "0", "0", "" ,""});

            cInit();
        }

        /// <summary>
        /// 绑定图片选项定位
        /// </summary>
        private void BindPosData()
        {
            // The order of these two entries sets the index stored in Parameter[6]: 0 for the
            // first and 1 for the second. The value 10 is kept separate for custom XY.
            main.cboPos.Items.Add("中心点");
            main.cboPos.Items.Add("左上角");
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        private void cInit()
        {
            // Both buttons are reset to 0 first, so whichever one the current mode does not use
            // shows 0 instead of a stale value.
            main.txtBtnTime.setText(0); main.txtBtnAngle.setText(0);
            // Mode "0" means the value lives in the numeric box, and any other mode means it lives
            // in the button. The default event uses "0" with 60 for both speed and angle.
            main.rdoTime.Checked = (main.returnEvent.Parameter[1] == "0");

            if (main.rdoTime.Checked)
            {
                main.nudTime.Value = Convert.ToInt32(main.returnEvent.Parameter[2]);
            }
            else
            {
                main.txtBtnTime.setText(Convert.ToInt32(main.returnEvent.Parameter[2]));
            }

            main.rdoAngle.Checked = (main.returnEvent.Parameter[3] == "0");

            if (main.rdoAngle.Checked)
            {
                main.nudAngle.Value = Convert.ToInt32(main.returnEvent.Parameter[4]);
            }
            else
            {
                main.txtBtnAngle.setText(Convert.ToInt32(main.returnEvent.Parameter[4]));
            }

            main.chbLoop.Checked = (main.returnEvent.Parameter[5] == "1");
            int pos = Convert.ToInt32(main.returnEvent.Parameter[6]);
            // A position value of 10 selects explicit coordinates. Parameter[7] must split into
            // exactly two parts (for example "120,80"); otherwise the X/Y boxes keep their current
            // values.
            if (pos == 10)
            {
                main.rdoPosXY.Checked = true;
                string[] arr = main.returnEvent.Parameter[7].Split(',');
                if (arr != null && arr.Length == 2)
                {
                    main.nudX.Value = Convert.ToInt32(arr[0]);
                    main.nudY.Value = Convert.ToInt32(arr[1]);
                }
            }
            else
            {
                main.rdoPos.Checked = true;
                // Any other value is used as an index into the two-entry combo, so only 0 or 1 are
                // valid here.
                main.cboPos.SelectedIndex = pos;
            }

            main.btnOk.Enabled = !noData;
            // Selection happens after the other controls are set, and getSelectIndex relies on
            // returnEvent already being assigned.
            main.dataList1.SelectedIndex = getSelectIndex();
        }

        /// <summary>
        /// 获取选择的下标
        /// </summary>
        /// <returns></returns>
        private int getSelectIndex()
        {
            // Compares each row's Tag, as a string, with Parameter[0]. When nothing matches, the
            // first row is selected.
            for (int i = 0; i < main.dataList1.Items.Count; i++)
            {
                if (((itemEx)main.dataList1.Items[i]).Tag.ToString() == main.returnEvent.Parameter[0])
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// 生成事件
        /// </summary>
        public void makeEvent()
        {
            //原始数据
            int id = (int)((itemEx)main.dataList1.SelectedItem).Tag;
            //存储
            main.returnEvent.Parameter[0] = "" + id;
            //旋转速度
            main.returnEvent.Parameter[1] = main.rdoTime.Checked ? "0" : "1";
            // The numeric box value is truncated to an int, while the button path stores its
            // returns[0] string unchanged.
            main.returnEvent.Parameter[2] = main.rdoTime.Checked ? ((int)main.nudTime.Value).ToString() : main.txtBtnTime.returns[0];
            //旋转角度
            main.returnEvent.Parameter[3] = main.rdoAngle.Checked ? "0" : "1";
            // The angle follows the same rule as the speed: "0" plus the truncated box value, or
            // "1" plus the button's returned string.
            main.returnEvent.Parameter[4] = main.rdoAngle.Checked ? ((int)main.nudAngle.Value).ToString() : main.txtBtnAngle.returns[0];
            //loop
            main.returnEvent.Parameter[5] = main.chbLoop.Checked ? "1" : "0";
            //默认定位
            main.returnEvent.Parameter[6] = main.rdoPos.Checked ? "" + main.cboPos.SelectedIndex : "10";
            //x,y定位
            main.returnEvent.Parameter[7] = main.rdoPos.Checked ? "" : (int)main.nudX.Value + "," + (int)main.nudY.Value;
            //显示
            main.returnEvent.Parameter[8] = main.rdoPos.Checked ? main.cboPos.Text : "";
            //关闭
            main.isOk = true;
            // Slots 6 to 8 hold either the combo index plus its label, or "10", "x,y" and an empty
            // label. For example, custom coordinates 100 and 50 give "10", "100,50", "".
            main.Close();
        }
    }
}
