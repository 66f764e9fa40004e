/*
 * Keeps the film-effect dialog's layout in step with its position combo boxes: picking a combo's
 * last entry shows that row's custom label and number box. The form is 400 wide while any number
 * box is visible and 208 wide otherwise, and its two buttons move to match. InitControl and
 * PlayBack load the selections from the form's RelativePositionTable and RelativePosition lists.
 */
using System;
using MelvoBex.Dialog._12;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using MelvoBex.Root;


namespace MelvoBex.Dialog_F._12
{
    public class FilmEffectInfoForm_F
    {
        private FilmEffectInfoForm main;
        Hashtable comboBoxIndexHash;
        public FilmEffectInfoForm_F(FilmEffectInfoForm main)
        {
            this.main = main;

        }
        public void Initlize()
        {

        }

        public void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = ((ComboBox)sender).SelectedIndex;
            // The combo's TabIndex picks its custom row: remainders 1, 2 and 3 map to rows 0, 1
            // and 2, and a remainder of 0 maps to row 3, so TabIndex 6 uses row 1 and TabIndex 8
            // uses row 3.
            int currentId = ((ComboBox)sender).TabIndex % 4 == 0 ? 3 : ((ComboBox)sender).TabIndex % 4 - 1;
            //-------检查是否启用了自定义坐标输入------//
            if (selectedIndex == ((ComboBox)sender).Items.Count - 1)
            {
                ((Label)main.CustomLabelTable[currentId]).Visible = true;
                ((NumericUpDown)main.CustomNumTable[currentId]).Visible = true;
            }
            else
            {
                ((Label)main.CustomLabelTable[currentId]).Visible = false;
                ((NumericUpDown)main.CustomNumTable[currentId]).Visible = false;
            }
            main.Refresh();
            // Width is rechecked against all rows, so hiding one row keeps the wide form while
            // another row is still custom.
            CheckSetFormWidth();
        }

        public void CheckSetFormWidth()
        {
            bool isHasCustomSet = false;
            // Loops over the label count but reads the number boxes, so both tables must have the
            // same length.
            for (int i = 0; i < main.CustomLabelTable.Count; i++)
            {
                if (((NumericUpDown)main.CustomNumTable[i]).Visible)
                {
                    isHasCustomSet = true;
                    break;
                }
            }
            if (isHasCustomSet)
            {
                main.Width = 400;
                ResetBtnPosition(true);
            }
            else
            {
                main.Width = 208;
                ResetBtnPosition(false);
            }
        }

        /// <summary>
        /// 重置好按钮的坐标
        /// <param name="enlarge">是否时放大窗体</param>
        /// </summary>
        private void ResetBtnPosition(bool enlarge)
        {
            // The wide layout right-aligns button 0 with combo 0's right edge and button 1 with
            // custom label 0's right edge; the narrow one puts button 0 at x 19 and right-aligns
            // button 1 with combo 0. Both buttons take button 0's y.
            if (enlarge)
            {
                ((Button)main.Buttontable[0]).Location = new Point(((ComboBox)main.ComboBoxTable[0]).Location.X + ((ComboBox)main.ComboBoxTable[0]).Width - ((Button)main.Buttontable[0]).Width, ((Button)main.Buttontable[0]).Location.Y);
                ((Button)main.Buttontable[1]).Location = new Point(((Label)main.CustomLabelTable[0]).Location.X + ((Label)main.CustomLabelTable[0]).Width - ((Button)main.Buttontable[1]).Width, ((Button)main.Buttontable[0]).Location.Y);
            }
            else
            {
                ((Button)main.Buttontable[0]).Location = new Point(19, ((Button)main.Buttontable[0]).Location.Y);
                ((Button)main.Buttontable[1]).Location = new Point(((ComboBox)main.ComboBoxTable[0]).Location.X + ((ComboBox)main.ComboBoxTable[0]).Width - ((Button)main.Buttontable[1]).Width, ((Button)main.Buttontable[0]).Location.Y);
            }
        }

        public void InitControl()
        {
            for (int i = 0; i < main.RelativePositionTable.Count; i++)
            {
                ((ComboBox)main.ComboBoxTable[i]).SelectedIndex = (int)main.RelativePositionTable[i];
            }
            //将自定义设置重置
            for (int i = 0; i < main.RelativePositionTable.Count; i++)
            {
                // Entry 3 counts as custom here, which agrees with the handler's last-entry check
                // when each combo has four entries; this method widens the form but does not move
                // the buttons itself.
                if (((ComboBox)main.ComboBoxTable[i]).SelectedIndex == 3)
                {
                    main.hasCustomSet = true;
                    ChangeControlVisibility(i, true);
                    if (main.Width != 400)
                    {
                        main.Width = 400;
                    }
                }
            }
        }

        public void ChangeControlVisibility(int id, bool visible)
        {
            ((Label)main.CustomLabelTable[id]).Visible = visible;
            ((NumericUpDown)main.CustomNumTable[id]).Visible = visible;
        }

        public void PlayBack()
        {
            // Copies each saved value from RelativePosition into RelativePositionTable and the
            // matching combo, which restores the earlier selection.
            for (int i = 0; i < main.RelativePosition.Count; i++)
            {
                main.RelativePositionTable[i] = main.RelativePosition[i];
                ((ComboBox)main.ComboBoxTable[i]).SelectedIndex = main.RelativePosition[i];
            }
        }


        #region 数值框的相关维护

        public void NumericUpDown_VisibleChanged(object sender, EventArgs e)
        {
            // Only the shown case is handled here; shrinking back is left to CheckSetFormWidth.
            if (((NumericUpDown)sender).Visible)
            {
                ResetBtnPosition(true);
            }
        }

        public void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {

        }


        #endregion
    }
}
