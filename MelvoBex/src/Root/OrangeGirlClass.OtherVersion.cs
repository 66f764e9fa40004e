/*
 * Controls an external window by posting messages to a stored handle. Init must run first to set
 * OGHWND. Until then, posts go to handle 0. The step is read from TempVar.UserTR.StudyStep, and
 * nextStep and backStep compute the target from that value.
 */
using System.Runtime.InteropServices;

namespace MelvoBex.Root {
    public class OrangeGirlClass {
        /// <summary>
        /// The message codes are WM_USER (1024) plus 2, 3 and 4, and the receiving window must use
        /// the same numbers.
        /// </summary>
        private const int WM_OG_SETSTEP = 1026;
        private const int WM_OG_SHOW = 1027;
        private const int WM_OG_HIDE = 1028;

        private static uint OGHWND; //蜜橘的窗口指针
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        extern private static bool PostMessage(uint hwnd, int msg, int wParam, uint lParam);

        public static void Init(uint oh) {
            OGHWND = oh;
        }

        //得到step
        public static int getStep() {
            return TempVar.UserTR.StudyStep;
        }

        //设置step
        public static void setStep(int step) {
            // PostMessage queues the message and returns at once. This method leaves StudyStep as
            // it is, so getStep can still report the old value.
            PostMessage(OGHWND, WM_OG_SETSTEP, step, 0u);
        }

        //设置隐藏、显示
        public static void IsVisible(bool visible) {
            if (visible) PostMessage(OGHWND, WM_OG_SHOW, 0, 0u);
            else PostMessage(OGHWND, WM_OG_HIDE, 0, 0u);
        }

        //下一步
        public static void nextStep() {
            setStep(TempVar.UserTR.StudyStep + 1);
        }

        //上一步
        public static void backStep() {
            // No bound is applied, so at step 0 this posts -1.
            setStep(TempVar.UserTR.StudyStep - 1);
        }

        //转到第一步
        public static void goTop() {
            setStep(0);
        }

        //转到末尾
        public static void goBottom() {

        }
    }
}
