/*
 * Adds effect-related event commands, such as wait, weather, flicker, shake, transitions, tint and
 * gallery entries, through EventClass. Most actions follow one sequence. First they fetch a
 * template command for an event ID from EventClass.getEventByCode. Next they open the matching
 * modal dialog with that template and EventClass.getDeep(). They call EventClass.addEvent with the
 * dialog's result only if it was confirmed, then write one log entry whether or not it was. Each
 * log text is logName followed by a short description, usually carrying one of the returned
 * parameters, or by "取消" when the dialog was cancelled.
 */
using MelvoBex.Properties;
using MelvoBex.Control_F;
using MelvoBex.Root;
using System.Drawing;
using AxShockwaveFlashObjects;
using System.Windows.Forms;

namespace MelvoBex.Control_F.BladeControl_F
{
    public class BladeEffect_F
    {
        private MelvoBex.Control.BladeControl.BladeEffect main;
        /// <summary>
        /// Prefix of every log message written by this class.
        /// </summary>
        private string logName = "高级模式-事件设置-效果";
        /// <summary>
        /// 简易
        /// </summary>
        public BladeEffect_F(MelvoBex.Control.BladeControl.BladeEffect effect)
        {
            //获得蓝色类
            main = effect;
        }

        #region 设置项

        #region 设置等待
        /// <summary>
        /// 设置等待
        /// </summary>
        public void setWait()
        {
            DataStructure.EventCommand c = EventClass.getEventByCode(DataStructure.EventCommand.EventID.等待, 0);
            MelvoBex.Dialog._3.L_Wait _Wait = new MelvoBex.Dialog._3.L_Wait(c, EventClass.getDeep());

            _Wait.ShowDialog();
            if (_Wait.isok == true)//ok之后
            {
                EventClass.addEvent(_Wait.returnEvent);
            }
            // Parameter[0] is read only when isok is true, so a cancelled dialog never has its
            // returnEvent touched here.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "等待", logName + (_Wait.isok == true ? "增加事件-时间：" + _Wait.returnEvent.Parameter[0] : "取消"));
        }
        #endregion

        #region 天气
        /// <summary>
        /// 设置天气
        /// </summary>
        public void setWeather()
        {
            DataStructure.EventCommand c = EventClass.getEventByCode(DataStructure.EventCommand.EventID.效果_天气设置, 0);
            MelvoBex.Dialog._3.E_Weather _ThisDialog = new MelvoBex.Dialog._3.E_Weather(c, EventClass.getDeep());
            _ThisDialog.ShowDialog();
            if (_ThisDialog.isok)//ok之后
            {
                EventClass.addEvent(_ThisDialog.eventCmd);
            }

            // Each action logs a different parameter index of its result: 1 here, 2 in
            // setTwinkling, 4 in setShake and 3 in setPicColor.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "天气设置", logName + (_ThisDialog.isok == true ? "增加事件-天气-" + _ThisDialog.eventCmd.Parameter[1] : "取消"));
        }
        #endregion

        #region 闪烁
        /// <summary>
        /// 闪烁设置
        /// </summary>
        public void setTwinkling()
        {
            DataStructure.EventCommand e = EventClass.getEventByCode(DataStructure.EventCommand.EventID.效果_画面闪烁, 0);
            MelvoBex.Dialog._3.E_Twinkling _Twin = new MelvoBex.Dialog._3.E_Twinkling(e, EventClass.getDeep());
            _Twin.ShowDialog();
            if (_Twin.isok == true) { EventClass.addEvent(_Twin.returnEvent); }

            LogClass.AddLog(LogClass.操作类型.鼠标单击, "闪烁设置", logName + (_Twin.isok == true ? "增加事件-闪烁-" + _Twin.returnEvent.Parameter[2] : "取消"));
        }
        #endregion

        #region 震动
        /// <summary>
        /// 震动设置
        /// </summary>
        public void setShake()
        {
            DataStructure.EventCommand e = EventClass.getEventByCode(DataStructure.EventCommand.EventID.效果_画面震动, 0);

            MelvoBex.Dialog._4.E_Shake _Shake = new MelvoBex.Dialog._4.E_Shake(e, EventClass.getDeep());
            _Shake.ShowDialog();
            if (_Shake.isok == true) { EventClass.addEvent(_Shake.returnEvent); }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "震动设置", logName + (_Shake.isok == true ? "增加事件-震动-" + _Shake.returnEvent.Parameter[4] : "取消"));
        }
        #endregion

        #region 准备转场
        /// <summary>
        /// 准备转场
        /// 以当前场景无差地保存为图像
        /// </summary>
        public void preTrans()
        {
            // No dialog here. AddEventByCode builds the command from an empty argument, it is
            // added at once, and the log always reports an addition.
            DataStructure.EventCommand c = EventClass.AddEventByCode(DataStructure.EventCommand.EventID.效果_准备转场, "");
            EventClass.addEvent(c);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "准备转场", logName + "增加事件-准备转场");
        }
        #endregion

        #region 转场
        /// <summary>
        /// 转场
        /// </summary>
        public void setTrans()
        {
            Dialog._2.PictruesDialog d = new MelvoBex.Dialog._2.PictruesDialog("Transitions", "");
            d.ShowDialog();
            if (d.ok)
            {
                // A confirmed dialog with no selected file adds nothing. Otherwise the command is
                // built directly, with the file name from FileClass.getFileNameEx as its single
                // parameter, and addEvent gets true as its second argument.
                if (d.selectFileName != null)
                    EventClass.addEvent(new DataStructure.EventCommand(DataStructure.EventCommand.EventID.效果_转场, EventClass.getDeep(), new string[] { FileClass.getFileNameEx(d.selectFileName) }), true);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "转场设置", logName + (d.ok ? "增加事件-开始转场-" : "取消"));
        }
        #endregion

        #region 设置图片色调
        /// <summary>
        /// 图片色调
        /// </summary>
        public void setPicColor()
        {
            // The current scene image is captured before the dialog opens and is handed to it
            // along with the template command.
            Bitmap b = Control_F.GameScene_F.GetSceneImage();
            DataStructure.EventCommand evCmd = EventClass.getEventByCode(DataStructure.EventCommand.EventID.图像操作_图像色调加法, 0);
            MelvoBex.Dialog._4.E_PicColor p = new MelvoBex.Dialog._4.E_PicColor(b, evCmd, EventClass.getDeep());
            p.ShowDialog();
            if (p.isOk == true) { EventClass.addEvent(p.returnEvent); }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "图片色调设置", logName + (p.isOk == true ? "增加事件-图片色调-" + p.returnEvent.Parameter[3] : "取消"));
        }
        #endregion


        #region 插入鉴赏 - 添加到BGM
        /// <summary>
        /// 添加到BGM
        /// </summary>
        public void AddToBGM()
        {
            // No template is fetched first; the dialog receives null in place of a command, next
            // to the depth.
            MelvoBex.Dialog._6.E_AddToBGM _ThisDialog = new MelvoBex.Dialog._6.E_AddToBGM(null, EventClass.getDeep());
            _ThisDialog.ShowDialog();
            if (_ThisDialog.isOk)//ok之后
            {
                EventClass.addEvent(_ThisDialog.returnEvent);
            }

            LogClass.AddLog(LogClass.操作类型.鼠标单击, "插入至BGM鉴赏", logName + (_ThisDialog.isOk == true ? "增加事件-插入至BGM鉴赏-" + _ThisDialog.returnEvent.Parameter[1] : "取消"));
        }
        #endregion



        #region 插入鉴赏 - 添加到CG
        /// <summary>
        /// 添加到CG
        /// </summary>
        public void AddToCG()
        {
            // Like the BGM action, this starts from null and logs Parameter[1] on success; the
            // extra constructor argument is false.
            MelvoBex.Dialog._6.E_AddToCG _ThisDialog = new MelvoBex.Dialog._6.E_AddToCG(null, EventClass.getDeep(), false);
            _ThisDialog.ShowDialog();
            if (_ThisDialog.isOk)//ok之后
            {
                EventClass.addEvent(_ThisDialog.returnEvent);
            }

            LogClass.AddLog(LogClass.操作类型.鼠标单击, "插入至GC鉴赏", logName + (_ThisDialog.isOk == true ? "增加事件-插入至GC鉴赏-" + _ThisDialog.returnEvent.Parameter[1] : "取消"));
        }
        #endregion


        #endregion
    }
}
