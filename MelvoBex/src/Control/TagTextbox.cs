/*
 * A tag input control that switches between an edit state (input box, √ button and a suggestion
 * panel, 85×142) and a compact display state (one button showing the tag, 27 high). Its owner is
 * either an AuditInfo or a MakePack_New, and each owner exposes a tags list of TagTextbox
 * controls. When editing ends, switchOff checks the text against that list and against ShieldText.
 * If the check fails, it removes this control from the list and hides it instead of collapsing it.
 * Typing rebuilds suggestions from tagItemlist, and clicking a collapsed tag closes every other
 * tag before reopening this one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;
using MelvoBex.Dialog._10;
using MelvoBex.Dialog._11;

namespace MelvoBex.Control
{
    public class TagTextbox : UserControl
    {
        /// <summary>
        /// True while in the edit state; switchOn sets it, and only a switchOff that accepts the
        /// text clears it.
        /// </summary>
        public bool Switch;
        /// <summary>
        /// Each constructor sets exactly one of main and main_N; every branch tests main for null
        /// and otherwise uses main_N.
        /// </summary>
        private AuditInfo main;
        private MakePack_New main_N;

        public TextBox txtInput;
        public Button btnEndedit;
        public Button btnShow;
        public Panel itemPanel;

        /// <summary>
        /// Last committed text, copied from txtInput by switchOff; other tags compare against it to
        /// detect duplicates.
        /// </summary>
        public string text = "";
        /// <summary>
        /// Fixed suggestion source filled by init; searchedItemlist holds the suggestions now shown
        /// in itemPanel, so one tag is never listed twice.
        /// </summary>
        public List<string> tagItemlist = new List<string>();
        public List<string> searchedItemlist = new List<string>();

        /// <summary>
        /// Values that switchOff rejects with a message box, compared with the trimmed input.
        /// </summary>
        private List<String> ShieldText = new List<string>();

        private IContainer components = null;

        /// <summary>
        /// Starts with the given text and commits it at once through switchOff, so blank, reserved
        /// or duplicate text makes the new control remove and hide itself.
        /// </summary>
        public TagTextbox(string s, AuditInfo ai)
        {
            InitializeComponent();
            txtInput.Text = s;
            text = s;
            main = ai;
            init();
            switchOff();
        }

        /// <summary>
        /// Starts empty in the edit state with focus in the input box.
        /// </summary>
        public TagTextbox(AuditInfo ai)
        {
            InitializeComponent();
            main = ai;
            switchOn();
            init();
        }

        public TagTextbox(string s, MakePack_New mp_N)
        {
            InitializeComponent();
            txtInput.Text = s;
            text = s;
            main_N = mp_N;
            init();
            switchOff();
        }

        public TagTextbox(MakePack_New mp_N)
        {
            InitializeComponent();
            main_N = mp_N;
            switchOn();
            init();
        }

        public void init()
        {
            tagItemlist.Add("恋爱");
            tagItemlist.Add("明星");
            tagItemlist.Add("穿越");
            tagItemlist.Add("宫廷");
            tagItemlist.Add("职场");
            tagItemlist.Add("宫斗");
            tagItemlist.Add("校园");
            tagItemlist.Add("动漫");
            tagItemlist.Add("养成");
            tagItemlist.Add("偶像");
            tagItemlist.Add("生成");
            tagItemlist.Add("重生");
            tagItemlist.Add("耽美");
            tagItemlist.Add("言情");
            tagItemlist.Add("同人");
            tagItemlist.Add("配音");

            ShieldText.Add("现代");
            ShieldText.Add("古风");
            ShieldText.Add("架空");
            ShieldText.Add("明星");
            ShieldText.Add("小说");
            ShieldText.Add("非遗");
            ShieldText.Add("ACG");
            ShieldText.Add("影视");
            ShieldText.Add("音乐");
        }

        /// <summary>
        /// Shows the edit widgets, hides the display button and restores the full 85×142 size so
        /// the suggestion panel fits below the input.
        /// </summary>
        public void switchOn()
        {
            Switch = true;
            itemPanel.Enabled = true;
            itemPanel.Visible = true;
            txtInput.Enabled = true;
            txtInput.Visible = true;
            btnEndedit.Enabled = true;
            btnEndedit.Visible = true;

            btnShow.Enabled = false;
            btnShow.Visible = false;

            this.Width = 85;
            this.Height = 142;
            txtInput.Focus();
        }

        /// <summary>
        /// Three outcomes: blank or reserved text removes the tag from the owner's list and hides
        /// it. A duplicate does the same after a message and returns early. Any other text
        /// collapses the control to the display button. Only the AuditInfo owner also re-enables
        /// its add button and calls RefreshTags.
        /// </summary>
        public void switchOff()
        {
            text = txtInput.Text.ToString();
            if (text.Trim().Length == 0)
            {
                if (main != null)
                {
                    main.btnAdd.Enabled = true;
                    main.tags.Remove(this);
                    this.Visible = false;
                    main.RefreshTags();
                }
                else
                {
                    main_N.tags.Remove(this);
                    this.Visible = false;
                }
                
            }
            else if (ShieldText.Contains(text.Trim()))
            {
                MessageBox.Show("该标签与所属大类重复了QAQ");
                if (main != null)
                {
                    main.btnAdd.Enabled = true;
                    this.Visible = false;
                    main.tags.Remove(this);
                    this.Visible = false;
                    main.RefreshTags();
                }
                else
                {
                    this.Visible = false;

                    main_N.tags.Remove(this);
                    this.Visible = false;
                }
                
            }
            else 
            {
                if(main != null)
                {
                    if(main.tags.Count > 0)
                    {
                        foreach (var item in main.tags)
                        {
                            TagTextbox tmp = item;

                            // The trimmed input is compared with each other tag's stored text, and
                            // the Equals test skips this control's own entry. Returning right
                            // after Remove stops the loop from going on over the changed list.
                            if (tmp.text == text.Trim() && !this.Equals(tmp))
                            {
                                MessageBox.Show("已填有该标签了呢，请换一个吧~");
                                main.btnAdd.Enabled = true;
                                main.tags.Remove(this);
                                this.Visible = false;
                                main.RefreshTags();
                                return;
                            }
                        }
                    }
                }
                else
                {
                    if (main_N.tags.Count > 0)
                    {
                        foreach (var item in main_N.tags)
                        {
                            TagTextbox tmp = item;

                            if (tmp.text == text.Trim() && !this.Equals(tmp))
                            {
                                MessageBox.Show("已填有该标签了呢，请换一个吧~");
                                main_N.tags.Remove(this);
                                this.Visible = false;
                                return;
                            }
                        }
                    }
                }

                Switch = false;
                itemPanel.Enabled = false;
                itemPanel.Visible = false;
                txtInput.Enabled = false;
                txtInput.Visible = false;
                btnEndedit.Enabled = false;
                btnEndedit.Visible = false;

                btnShow.Enabled = true;
                btnShow.Visible = true;
                btnShow.Text = text;
                // Text longer than four characters shows its first four plus an ellipsis, so the
                // label is at most five characters.
                if (btnShow.Text.Length > 4)
                    btnShow.Text = btnShow.Text.Substring(0, 4) + "…";
                // Width is characters × (integer part of font size + 2) + 20. For a five-character
                // shortened label in a 9-point font that is 5 × 11 + 20 = 75 pixels, and the
                // control takes the same width.
                btnShow.Width = btnShow.Text.Length * (int)(btnShow.Font.Size + 2) + 20;

                this.Width = btnShow.Width;

                this.Height = 27;
            }
        }

        private void btnEndedit_Click(object sender, EventArgs e)
        {
            switchOff();
        }

        /// <summary>
        /// Commits every other tag first, which may remove blank or duplicate ones from the owner's
        /// list, then reopens this one for editing.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {
            if (main != null)
            {
                for (int i = 0; i < main.tags.Count; i++)
                {
                    if (main.tags[i].Equals(this))
                    {
                    }
                    else
                        main.tags[i].switchOff();
                }
            }
            else
            {
                for (int i = 0; i < main_N.tags.Count; i++)
                {
                    if (main_N.tags[i].Equals(this))
                    {
                        continue;
                    }
                    else
                    {
                        main_N.tags[i].switchOff();
                    }
                }
            }
            switchOn();
        }

        /// <summary>
        /// Rebuilds suggestions on every edit: an exact match goes first, then each tag containing
        /// any typed character, in input order. The Count &lt;= 4 check runs before each add, so at
        /// most five labels appear.
        /// </summary>
        private void txtInput_TextChanged(object sender, EventArgs e)
        {
            searchedItemlist.Clear();
            itemPanel.Controls.Clear();
            if (tagItemlist.Contains(txtInput.Text))
            {
                AddTagItem(txtInput.Text);
            }

            foreach (char item in txtInput.Text.ToCharArray())
            {
                for (int i = 0; i < tagItemlist.Count; i++)
                {
                    if (searchedItemlist.Contains(tagItemlist[i]))
                        continue;
                    else
                    {
                        if (tagItemlist[i].Contains(item.ToString()) && itemPanel.Controls.Count <= 4)
                        {
                            AddTagItem(tagItemlist[i].ToString());
                        }
                    }
                }
            }
            // Stacks labels 19 pixels apart: each is 18 high, leaving a 1-pixel gap.
            for (int i = 0; i < itemPanel.Controls.Count; i++)
            {
                itemPanel.Controls[i].Top = i * 19;
            }
        }

        private void listItem_MouseMove(object sender, EventArgs e)
        {
            ((Label)sender).BackColor = System.Drawing.Color.Azure;
        }

        private void listItem_MouseLeave(object sender, EventArgs e)
        {
            ((Label)sender).BackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Setting Text fires txtInput_TextChanged again, so the clicked tag becomes an exact match
        /// shown first.
        /// </summary>
        private void listItem_Click(object sender, EventArgs e)
        {
            txtInput.Text = ((Label)sender).Text;
        }

        private void txtInput_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the tag and moves focus to the owner's confirm control, btnOk or
            // labelOk.
            if (e.KeyCode == Keys.Enter)
            {
                switchOff();

                if (main != null)
                    main.btnOk.Focus();
                else
                    main_N.labelOk.Focus();
            }
        }

        /// <summary>
        /// Creates one clickable suggestion label with hover highlighting and records its text so
        /// the filter loop skips it.
        /// </summary>
        public void AddTagItem(string itemtext)
        {
            Label listItem = new Label();
            listItem.Text = itemtext;
            listItem.MouseMove += listItem_MouseMove;
            listItem.MouseLeave += listItem_MouseLeave;
            listItem.Click += listItem_Click;
            listItem.Height = 18;
            itemPanel.Controls.Add(listItem);
            searchedItemlist.Add(itemtext);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The edit widgets sit in a row with the suggestion panel below; btnShow overlaps the
        /// input at the top and stays hidden until switchOff shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtInput = new TextBox();
            this.btnEndedit = new Button();
            this.btnShow = new Button();
            this.itemPanel = new Panel();
            this.SuspendLayout();
            // 
            // txtInput
            // 
            this.txtInput.BorderStyle = BorderStyle.None;
            this.txtInput.Location = new Point(1, 4);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new Size(64, 14);
            this.txtInput.TabIndex = 0;
            this.txtInput.TextChanged += new EventHandler(this.txtInput_TextChanged);
            this.txtInput.KeyDown += new KeyEventHandler(this.txtInput_KeyDown);
            // 
            // btnEndedit
            // 
            this.btnEndedit.Location = new Point(65, 4);
            this.btnEndedit.Name = "btnEndedit";
            this.btnEndedit.Size = new Size(20, 20);
            this.btnEndedit.TabIndex = 1;
            this.btnEndedit.Text = "√";
            this.btnEndedit.UseVisualStyleBackColor = true;
            this.btnEndedit.Click += new EventHandler(this.btnEndedit_Click);
            // 
            // btnShow
            // 
            this.btnShow.BackColor = System.Drawing.Color.FromArgb(255, 252, 212);
            this.btnShow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(255, 222, 78);
            this.btnShow.FlatStyle = FlatStyle.Flat;
            this.btnShow.ForeColor = System.Drawing.Color.FromArgb(244, 129, 31);
            this.btnShow.Location = new Point(0, 3);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new Size(75, 23);
            this.btnShow.TabIndex = 2;
            this.btnShow.UseVisualStyleBackColor = false;
            this.btnShow.Visible = false;
            this.btnShow.Click += new EventHandler(this.btnShow_Click);
            // 
            // itemPanel
            // 
            this.itemPanel.Location = new Point(2, 26);
            this.itemPanel.Name = "itemPanel";
            this.itemPanel.Size = new Size(61, 102);
            this.itemPanel.TabIndex = 3;
            // 
            // TagTextbox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnEndedit);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.btnShow);
            this.Controls.Add(this.itemPanel);
            this.Name = "TagTextbox";
            this.Size = new Size(85, 142);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
