/*
 * Holds the mall tab, which has no controls of its own, and a dialog that edits one mall item.
 * GameMallItemSettingForm deep-copies the item and fills a text box or number box from each field
 * of the copy. On OK it writes every box back into the copy, sets IsOk and closes. Cancel closes
 * without writing, so the item passed in is left as it was.
 */
using System.Windows.Forms;
using DataStructure.GameMall;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// The in-game mall tab. SystemWin takes it out of its tab control on load, so it is built
    /// but never shown.
    /// </summary>
    public class GameMallPage : UserControl
    {
    }

    /// <summary>
    /// Edits one mall item's name, price, description and the positions of its parts
    /// (GameMallPage_F.OpenEditItemForm); OK hands the edited copy back as ReturnItem.
    /// </summary>
    public class GameMallItemSettingForm : Form
    {
        public bool IsOk = false;
        public GameMallItemModel ReturnItem;

        public GameMallItemSettingForm(GameMallItemModel item)
        {
            ReturnItem = (GameMallItemModel)Root.ProjectClass.DeepCopy(item);
            Text = "物品设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 250);
            Label(this, "名称", 8, 8); TextBox name = new TextBox { Text = ReturnItem.ItemName, Location = new System.Drawing.Point(80, 8), Width = 170 }; Controls.Add(name);
            Label(this, "简介", 8, 35); TextBox desc = new TextBox { Text = ReturnItem.Description, Location = new System.Drawing.Point(80, 35), Width = 170 }; Controls.Add(desc);
            // The number boxes get no change handler, so their values are read only when OK is
            // pressed.
            Label(this, "售价", 8, 62); NumericUpDown price = Num(this, 80, 62, 0, 99999, null); price.Value = ReturnItem.Price;
            Label(this, "图片", 8, 89); NumericUpDown picX = Num(this, 80, 89, -2000, 2000, null), picY = Num(this, 140, 89, -2000, 2000, null);
            Label(this, "文字", 8, 116); NumericUpDown textX = Num(this, 80, 116, -2000, 2000, null), textY = Num(this, 140, 116, -2000, 2000, null);
            Label(this, "购买按钮", 8, 143); NumericUpDown buyX = Num(this, 80, 143, -2000, 2000, null), buyY = Num(this, 140, 143, -2000, 2000, null);
            Label(this, "售价文字", 8, 170); NumericUpDown sysX = Num(this, 80, 170, -2000, 2000, null), sysY = Num(this, 140, 170, -2000, 2000, null);
            // The stored price must lie in 0 to 99999, and each position in -2000 to 2000, when
            // the form opens, because setting a NumericUpDown Value outside its range throws.
            picX.Value = ReturnItem.PicX; picY.Value = ReturnItem.PicY; textX.Value = ReturnItem.TextX; textY.Value = ReturnItem.TextY;
            buyX.Value = ReturnItem.BtnBuyX; buyY.Value = ReturnItem.BtnBuyY; sysX.Value = ReturnItem.SystxtX; sysY.Value = ReturnItem.SystxtY;
            Btn(this, "确定", 95, 210, (s, e) =>
            {
                // Values are copied back only here. Each decimal is cast to int, and the box
                // ranges keep it within int.
                ReturnItem.ItemName = name.Text; ReturnItem.Description = desc.Text; ReturnItem.Price = (int)price.Value;
                ReturnItem.PicX = (int)picX.Value; ReturnItem.PicY = (int)picY.Value; ReturnItem.TextX = (int)textX.Value; ReturnItem.TextY = (int)textY.Value;
                ReturnItem.BtnBuyX = (int)buyX.Value; ReturnItem.BtnBuyY = (int)buyY.Value; ReturnItem.SystxtX = (int)sysX.Value; ReturnItem.SystxtY = (int)sysY.Value;
                IsOk = true;
                Close();
            });
            Btn(this, "取消", 175, 210, (s, e) => Close());
        }
    }
}
