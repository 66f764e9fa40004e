/*
 * Copies starter assets into a new project folder on a background thread and shows progress in a
 * ProgressBarWin window. The constructor stores the target folder, a screen-size index and a flag.
 * load runs LoadFile on a worker thread. When the flag is set, LoadFile copies audio folders and
 * resolution-specific graphics folders from the RTP folder beside the executable; when it is not,
 * it only creates those folders empty. It copies the Voice folder in both cases. After each copy,
 * getV advances a step counter and setBar marshals the percentage and a label onto the UI thread,
 * and closeThis closes the window the same way.
 */
using MelvoBex.Dialog._1;
using MelvoBex.Root;
using System;
using System.Threading;
using System.Windows.Forms;

namespace MelvoBex.Dialog_F._1
{
    public class ProgressBarWin_F
    {
        private delegate void Flush(int v, string s);
        private delegate void FlushClose();

        /// <summary>
        /// Number of progress steps: 1 when only Voice is copied, 9 when the flag is set (three
        /// audio, five graphics, one voice), so the last getV call always yields 100.
        /// </summary>
        private int FolderCount = 1;//文件夹总数
        private int WorkIndex = 0;//当前文件夹下标

        private ProgressBarWin main;

        public System.Threading.Thread thread;

        private string Dir;
        private int size;
        private bool bl;


        public ProgressBarWin_F(ProgressBarWin bar, string Dir, int size, bool bl)
        {

            main = bar;
            this.Dir = Dir;
            this.size = size;
            this.bl = bl;
            if (bl) FolderCount = 9;
        }

        public void load()
        {
            thread = new Thread(new ThreadStart(LoadFile));

            // As a background thread it does not keep the process alive if the application exits
            // during the copy.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 加载文件
        /// </summary>
        private void LoadFile()
        {
            string RTP = Application.StartupPath + "\\RTP";
            string AudioDir = RTP + "\\Audio\\";

            if (bl)
            {
                FileClass.CopyDir(AudioDir + "\\BGM", Dir + "\\Audio\\BGM");
                setBar(getV(), "背景音乐");
                FileClass.CopyDir(AudioDir + "\\BGS", Dir + "\\Audio\\BGS");
                setBar(getV(), "背景音效");
                FileClass.CopyDir(AudioDir + "\\SE", Dir + "\\Audio\\SE");
                setBar(getV(), "音效");
                // size indexes the ScreenHash table: its Scale picks the 16_9 or 4_3 folder and
                // Width_Height the subfolder, e.g. 16:9 at 960x540 reads from
                // RTP\16_9\960_540\Graphics.
                string str16_x = ProjectClass.GetScreenHash()[size].Scale == "16:9" ? "16_9" : "4_3";

                string graphicsDir = RTP + "\\" + str16_x + "\\" + ProjectClass.GetScreenHash()[size].Width + "_" + ProjectClass.GetScreenHash()[size].Height + "\\Graphics";
                FileClass.CopyDir(graphicsDir + "\\Background", Dir + "\\Graphics\\Background");
                setBar(getV(), "背景图");
                FileClass.CopyDir(graphicsDir + "\\Half", Dir + "\\Graphics\\Half");
                setBar(getV(), "立绘");
                FileClass.CopyDir(graphicsDir + "\\Face", Dir + "\\Graphics\\Face");
                setBar(getV(), "头像");
                FileClass.CopyDir(graphicsDir + "\\Mood", Dir + "\\Graphics\\Mood");
                setBar(getV(), "表情");
                FileClass.CopyDir(graphicsDir + "\\Transitions", Dir + "\\Graphics\\Transitions");
                setBar(getV(), "过度效果");
            }
            else
            {
                // Without the flag no assets are copied and no progress is reported here; the same
                // folder layout is just created empty.
                FileClass.BulidDir(Dir + "\\Audio\\BGM");
                FileClass.BulidDir(Dir + "\\Audio\\BGS");
                FileClass.BulidDir(Dir + "\\Audio\\SE");

                FileClass.BulidDir(Dir + "\\Graphics\\Background");
                FileClass.BulidDir(Dir + "\\Graphics\\Half");
                FileClass.BulidDir(Dir + "\\Graphics\\Face");
                FileClass.BulidDir(Dir + "\\Graphics\\Mood");
                FileClass.BulidDir(Dir + "\\Graphics\\Transitions");

            }
            // Voice is copied in both modes; with FolderCount 1 this single step reports 100.
            FileClass.CopyDir(AudioDir + "\\Voice", Dir + "\\Audio\\Voice");
            setBar(getV(), "语音");
            closeThis();
        }

        /// <summary>
        /// 设置进度条
        /// </summary>
        public void setBar(int value, string msg)
        {

            // A window closed before the copy ends takes no more reports (Invoke would throw on the
            // copying thread).
            if (main.IsDisposed || !main.IsHandleCreated) return;
            // The delegate re-enters setBar on the UI thread, where InvokeRequired is false and
            // addBar runs.
            if (main.progressBar1.InvokeRequired)
            {
                //此线程并不是UI线程必须要调用控件的Invoke方法执行指定代理  

                Flush d = new Flush(this.setBar);
                try { main.progressBar1.Invoke(d, new Object[] { value, msg }); }
                catch (InvalidOperationException) { }
            }
            else
                addBar(value, msg);
        }

        /// <summary>
        /// 进度条增加
        /// </summary>
        /// <param name="value"></param>
        public void addBar(int value, string msg)
        {
            main.label1.Text = "正在导入素材：" + msg;
            main.progressBar1.Value = value;
        }

        /// <summary>
        /// 获取下标比例
        /// </summary>
        private int getV()
        {
            WorkIndex++;
            // Float division before scaling: with FolderCount 9, step 4 gives 4/9*100 = 44.4,
            // truncated to 44; integer division would stay at 0 until the last step.
            int v = (int)(((float)WorkIndex) / ((float)FolderCount) * 100);
            return v;
        }

        /// <summary>
        /// 关闭进度窗口
        /// </summary>
        private void closeThis()
        {
            if (main.IsDisposed || !main.IsHandleCreated) return;
            // Same pattern as setBar: the worker thread re-invokes closeThis on the UI thread, and
            // a window already gone is skipped or its exception swallowed.
            if (main.InvokeRequired)
            {
                FlushClose d = new FlushClose(closeThis);
                try { main.Invoke(d); }
                catch (InvalidOperationException) { }
            }
            else
            {
                main.Close();
            }
        }


    }
}
