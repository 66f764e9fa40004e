/*
 * Forwards dialogue-position and visibility commands to another window by posting Win32 messages
 * to a handle stored once through Init. The current position is read from TempVar.UserTR.StudyStep
 * instead, so nextStep and backStep work out the new step from that shared value and send it
 * through setStep.
 */
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Forms;
using System.Runtime.InteropServices;

namespace MelvoBex.Root
{
    public class OrangeGirlClass
    {
        /// <summary>
        /// Target window handle; it stays 0 until Init stores one, so calls made before Init post
        /// to handle 0.
        /// </summary>
        private static uint OGHWND = 0;
        #region 外部DLL访问

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(uint hwnd, int msg, int wParam, uint lParam);

        #endregion

        #region 对外提供的封装方法

        public static void Init(uint oh)
        {
            OrangeGirlClass.OGHWND = oh;
        }

        /// <summary>
        /// 获取当前对话位置
        /// </summary>
        /// <returns></returns>
        public static int getStep()
        {
            return TempVar.UserTR.StudyStep;
        }

        /// <summary>
        /// 设置对话位置
        /// </summary>
        /// <param name="step"></param>
        public static void setStep(int step)
        {
            // PostMessage queues message 1026 with the step in wParam and returns without waiting
            // for it to be handled; nothing here changes StudyStep itself.
            PostMessage(OrangeGirlClass.OGHWND, 1026, step, 0);
        }

        /// <summary>
        /// 设置窗体可见
        /// </summary>
        /// <param name="visible"></param>
        public static void IsVisible(bool visible)
        {
            // Showing and hiding use two separate messages, 1027 and 1028, both with zero
            // parameters.
            if (visible)
                PostMessage(OrangeGirlClass.OGHWND, 1027, 0, 0);
            else
                PostMessage(OrangeGirlClass.OGHWND, 1028, 0, 0);
        }

        /// <summary>
        /// 跳转至下一对话
        /// </summary>
        public static void nextStep()
        {
            // Example: with StudyStep 4 this posts step 5; no upper bound is checked here.
            setStep(TempVar.UserTR.StudyStep + 1);
        }

        /// <summary>
        /// 跳转至上一对话
        /// </summary>
        public static void backStep()
        {
            // No lower bound is applied here, so StudyStep 0 posts step -1.
            setStep(TempVar.UserTR.StudyStep - 1);
        }

        /// <summary>
        /// 跳转至脚本开头
        /// </summary>
        public static void goTop()
        {
            setStep(0);
        }

        /// <summary>
        /// 跳转至脚本结尾
        /// </summary>
        public static void goBottom()
        {
        }
        #endregion
    }
}
