/*
 * Edits six string settings for an item and returns them in the same order init reads them:
 * picture index, picture X and Y offset, text-centre flag, and text X and Y. When no array is
 * given, the default takes the system's selected picture with centring on and all offsets at 0.
 */
using System;
using MelvoBex.Root;

namespace MelvoBex.Dialog_F._12
{
    public class DiffItemSet_F
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        private Dialog._12.DiffItemSet main;

        public DiffItemSet_F(Dialog._12.DiffItemSet di, string[] pars)
        {
            main = di;

            init(pars);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="pars"></param>
        private void init(string[] pars)
        {
            if (pars == null)
            {
                //高亮 偏移 偏移 文字居中 x y
                pars = new string[] { TempVar.Pdata.System.Talk.SelectPic + "", "0", "0", "1", "0", "0" };
            }

            // pars[0] must be integer text because it is passed to setText as an int. The offsets
            // also go through Convert.ToInt32, and only "1" counts as centred.
            main.txtBtnPic.setText(Convert.ToInt32(pars[0]));
            main.numPicX.Value = Convert.ToInt32(pars[1]);
            main.numPicY.Value = Convert.ToInt32(pars[2]);
            main.chbTextCenter.Checked = pars[3] == "1";
            main.numTextX.Value = Convert.ToInt32(pars[4]);
            main.numTextY.Value = Convert.ToInt32(pars[5]);
        }
        /// <summary>
        /// 保存参数
        /// </summary>
        public void makePars()
        {
            // The order written here matches the order init reads, so itemPars can be passed
            // straight back into a new dialog.
            main.itemPars = new string[] { 
                main.txtBtnPic.returns[0], main.numPicX.Value.ToString(), main.numPicY.Value.ToString() 
                , main.chbTextCenter.Checked ? "1" : "0",
                main.numTextX.Value.ToString(),main.numTextY.Value.ToString()
            };

            main.Close();
        }
    }
}
