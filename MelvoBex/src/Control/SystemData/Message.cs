/*
 * Builds the dialogue box tab (Message), its position settings window (Message_TalkSet) and a
 * preview option panel (setPreview), each laid out with the PageLayout helpers. The tab's preview
 * picture box sends painting and mouse input to a Message_F, and its pickers and buttons call that
 * object's methods. update() creates the Message_F over SystemWin.systemData.Talk, so the handlers
 * that use function need update() to have run first. Message_TalkSet passes edits through its
 * Message_F's change methods and guards with isInit so that refilling its boxes does not write
 * back.
 */
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog._2;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// The dialogue box tab of SystemWin: name window, talk window, face style and the talk
    /// window's buttons, dragged in the preview. Every control forwards to Message_F.
    /// </summary>
    public class Message : UserControl
    {
        /// <summary>
        /// Created anew by update(); the Paint and MouseMove handlers check it for null, so the
        /// preview can repaint before update() has run.
        /// </summary>
        public Message_F function;
        /// <summary>
        /// The talk settings being edited; the same object as function.data.
        /// </summary>
        public TalkData tempData;
        public PictureBox pictureBox4;
        public TextButton txtBtnName, txtBtnTalk, txtBtnFace, textButton1;
        public RadioButton rdoIn, rdoOut, rdoHalf;
        public Label lblFaceMsg;
        public GroupBox groupBox3;

        public Message()
        {
            Size = new System.Drawing.Size(740, 430);
            // The 480 by 270 preview area; the drawing in it is done by Message_F.DrawAll.
            pictureBox4 = Pic(this, 3, 3, 480, 270);
            pictureBox4.Paint += (s, e) => { if (function != null) function.DrawAll(e.Graphics); };
            pictureBox4.MouseDown += (s, e) => function.mouseDown(e);
            pictureBox4.MouseMove += (s, e) => { if (function != null) function.pictureBox4_MouseMove(s, e); };
            // Releasing the mouse ends a drag: moveIng is cleared and mouseWhat is replaced by a
            // fresh seven-element array, all false, so no flag from one press carries over to the
            // next; canSetLog is set back to true.
            pictureBox4.MouseUp += (s, e) =>
            {
                function.moveIng = false;
                function.mouseWhat = new bool[7];
                function.canSetLog = true;
            };

            GroupBox g = Group(this, "窗口", 490, 3, 245, 105);
            Label(g, "姓名框", 8, 18); txtBtnName = TextBtn(g, 95, 18, 1, "UI", (s, e) => function.setNamePic());
            Label(g, "对话框", 8, 45); txtBtnTalk = TextBtn(g, 95, 45, 1, "UI", (s, e) => function.setTalkPic());
            Label(g, "选项按钮", 8, 72); textButton1 = TextBtn(g, 95, 72, 4, "Button", (s, e) =>
            {
                // returns[0] is the picked button index as text, as TextButton.setText(int) stores
                // it, so int.Parse gets a whole number; change() is then called on the Message_F.
                function.data.SelectPic = int.Parse(textButton1.returns[0]);
                function.change();
            });

            g = Group(this, "头像", 490, 111, 245, 105);
            // The three radios share one group box, so checking one unchecks the others; each
            // switch raises CheckedChanged on two radios, which faceStyleChanged narrows down to
            // one call.
            rdoHalf = Radio(g, "半身像", 8, 18, faceStyleChanged);
            rdoIn = Radio(g, "内框式", 80, 18, faceStyleChanged);
            rdoOut = Radio(g, "外框式", 152, 18, faceStyleChanged);
            Label(g, "头像框", 8, 45); txtBtnFace = TextBtn(g, 95, 45, 1, "UI", (s, e) => function.setFaceWin());
            lblFaceMsg = Label(g, "", 8, 72);

            groupBox3 = Group(this, "设置", 3, 280, 480, 55);
            Btn(groupBox3, "坐标设置", 8, 20, (s, e) => function.makeTalkSetForm());
            Btn(groupBox3, "按钮设置", 88, 20, (s, e) => function.makeBtnSetForm());
            Btn(groupBox3, "预览", 168, 20, (s, e) => function.LookBig());
            Btn(groupBox3, "复位", 248, 20, (s, e) => function.reNew());
        }

        /// <summary>
        /// Only the radio that became checked reaches setFaceStyle, so a switch from rdoIn to
        /// rdoOut calls it once, not twice; nothing happens before update() or while
        /// function.isInit is set.
        /// </summary>
        private void faceStyleChanged(object sender, System.EventArgs e)
        {
            if (function != null && !function.isInit && ((RadioButton)sender).Checked) function.setFaceStyle();
        }

        /// <summary>
        /// Each call rebinds the tab to the current SystemWin.systemData.Talk with a new Message_F,
        /// so state held by the previous one, such as drag flags, is dropped; init() runs before
        /// the refresh so the repaint uses the new data.
        /// </summary>
        public void update()
        {
            tempData = SystemWin.systemData.Talk;
            function = new Message_F(this, tempData);
            function.init();
            pictureBox4.Refresh();
        }
    }

    /// <summary>
    /// The dialogue box's quick position settings, shown beside the tab (Message_F.makeTalkSetForm).
    /// </summary>
    public class Message_TalkSet : Form
    {
        private Message_F main;
        /// <summary>
        /// True while RefreshNum writes the boxes, so set() ignores the ValueChanged events that
        /// those writes raise.
        /// </summary>
        private bool isInit = false;
        public NumericUpDown nameWinX, nameWinY, nameX, nameY, talkWinX, talkWinY, talkX, talkY, faceWinX, faceWinY;

        public Message_TalkSet(Message_F ms)
        {
            main = ms;
            Text = "对话框坐标设置";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(250, 165);
            // Each box's ValueChanged goes through set() to the matching change method on main;
            // the -2000 to 2000 range also bounds what RefreshNum can show.
            Label(this, "姓名框", 8, 8); nameWinX = Num(this, 70, 8, -2000, 2000, (s, e) => set(() => main.changeNameWinX((int)nameWinX.Value))); nameWinY = Num(this, 130, 8, -2000, 2000, (s, e) => set(() => main.changeNameWinY((int)nameWinY.Value)));
            Label(this, "姓名文字", 8, 38); nameX = Num(this, 70, 38, -2000, 2000, (s, e) => set(() => main.changeNameX((int)nameX.Value))); nameY = Num(this, 130, 38, -2000, 2000, (s, e) => set(() => main.changeNameY((int)nameY.Value)));
            Label(this, "对话框", 8, 68); talkWinX = Num(this, 70, 68, -2000, 2000, (s, e) => set(() => main.changeTalkWinX((int)talkWinX.Value))); talkWinY = Num(this, 130, 68, -2000, 2000, (s, e) => set(() => main.changeTalkWinY((int)talkWinY.Value)));
            Label(this, "对话文字", 8, 98); talkX = Num(this, 70, 98, -2000, 2000, (s, e) => set(() => main.changeTalkX((int)talkX.Value))); talkY = Num(this, 130, 98, -2000, 2000, (s, e) => set(() => main.changeTalkY((int)talkY.Value)));
            Label(this, "头像框", 8, 128); faceWinX = Num(this, 70, 128, -2000, 2000, (s, e) => set(() => main.changeFaceX((int)faceWinX.Value))); faceWinY = Num(this, 130, 128, -2000, 2000, (s, e) => set(() => main.changeFaceY((int)faceWinY.Value)));
            // faceWinY follows faceWinX's Enabled state, so the single assignment below turns both
            // face window boxes on or off together.
            faceWinX.EnabledChanged += (s, e) => faceWinY.Enabled = faceWinX.Enabled;
            // main.main is the Message tab; the face window boxes can be edited only while its
            // rdoIn radio is checked.
            faceWinX.Enabled = main.main.rdoIn.Checked;
            RefreshNum();
        }

        /// <summary>
        /// Skipped during RefreshNum; otherwise the position is applied first and main.change()
        /// runs after it, so it sees the new value.
        /// </summary>
        private void set(System.Action change)
        {
            if (isInit) return;
            change();
            main.change();
        }

        /// <summary>
        /// Shows the current positions (after a drag in the preview) without writing them back.
        /// </summary>
        public void RefreshNum()
        {
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside
            // Minimum..Maximum, so the stored positions must lie within -2000 to 2000 to be shown
            // here.
            isInit = true;
            TalkData d = main.data;
            nameWinX.Value = d.NameWinS.X; nameWinY.Value = d.NameWinS.Y;
            nameX.Value = d.NameWinS.P_x; nameY.Value = d.NameWinS.P_y;
            talkWinX.Value = d.TalkWin.X; talkWinY.Value = d.TalkWin.Y;
            talkX.Value = d.TalkWin.P_x1; talkY.Value = d.TalkWin.P_y1;
            faceWinX.Value = d.TalkWin.F_x; faceWinY.Value = d.TalkWin.F_y;
            isInit = false;
        }
    }

    /// <summary>
    /// The colour and show/hide panel beside the dialogue box preview (Message_F.makeForm).
    /// </summary>
    public class setPreview : Form
    {
        public PictureBox picName, picTalk;
        public CheckBox chbFace, chbTalkWin;

        public setPreview()
        {
            Text = "预览设置";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            // With Manual the form opens at its Location property, which this constructor does not
            // set.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new System.Drawing.Size(160, 110);
            Label(this, "姓名颜色", 8, 8); picName = Pic(this, 80, 8, 40, 20);
            Label(this, "文字颜色", 8, 35); picTalk = Pic(this, 80, 35, 40, 20);
            // Both colour boxes start white; Pic gives them a black background, which this line
            // overrides.
            picName.BackColor = picTalk.BackColor = System.Drawing.Color.White;
            picName.Cursor = picTalk.Cursor = Cursors.Hand;
            // No handler is passed, and subscribing null to CheckedChanged adds nothing, so these
            // boxes react to clicks only through handlers attached outside this constructor.
            chbFace = Check(this, "显示头像", 8, 62, null);
            chbTalkWin = Check(this, "显示窗口", 8, 84, null);
            chbFace.Checked = chbTalkWin.Checked = true;
        }
    }
}
