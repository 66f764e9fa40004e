namespace MelvoBex.AnimationMaker
{
    partial class ManualForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualForm));
            this.pbShow = new System.Windows.Forms.PictureBox();
            this.lblBG = new System.Windows.Forms.Label();
            this.actionsDataGrid = new System.Windows.Forms.DataGridView();
            this.cboColu = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.txtColu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.benDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.timerPlay = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            this.txtBgchoose = new System.Windows.Forms.TextBox();
            this.btnFilechoose = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btnUpAction = new System.Windows.Forms.Button();
            this.btnDownAction = new System.Windows.Forms.Button();
            this.ClearBgImage = new System.Windows.Forms.Button();
            this.btnSpeedUp = new System.Windows.Forms.Button();
            this.btnSpeedDown = new System.Windows.Forms.Button();
            this.lblSpeed = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionsDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // pbShow
            // 
            this.pbShow.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.pbShow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbShow.Location = new System.Drawing.Point(12, 66);
            this.pbShow.Name = "pbShow";
            this.pbShow.Size = new System.Drawing.Size(720, 405);
            this.pbShow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbShow.TabIndex = 9;
            this.pbShow.TabStop = false;
            this.pbShow.Click += new System.EventHandler(this.pbShow_Click);
            this.pbShow.Paint += new System.Windows.Forms.PaintEventHandler(this.pbShow_Paint);
            this.pbShow.MouseLeave += new System.EventHandler(this.pbShow_MouseLeave);
            this.pbShow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbShow_MouseMove);
            // 
            // lblBG
            // 
            this.lblBG.AutoSize = true;
            this.lblBG.Location = new System.Drawing.Point(13, 41);
            this.lblBG.Name = "lblBG";
            this.lblBG.Size = new System.Drawing.Size(41, 12);
            this.lblBG.TabIndex = 11;
            this.lblBG.Text = "底图：";
            // 
            // actionsDataGrid
            // 
            this.actionsDataGrid.AllowUserToAddRows = false;
            this.actionsDataGrid.AllowUserToDeleteRows = false;
            this.actionsDataGrid.AllowUserToResizeColumns = false;
            this.actionsDataGrid.AllowUserToResizeRows = false;
            this.actionsDataGrid.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.actionsDataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.actionsDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.actionsDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cboColu,
            this.txtColu});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.OrangeRed;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.actionsDataGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.actionsDataGrid.GridColor = System.Drawing.Color.White;
            this.actionsDataGrid.Location = new System.Drawing.Point(739, 12);
            this.actionsDataGrid.Name = "actionsDataGrid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.actionsDataGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.actionsDataGrid.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.actionsDataGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.actionsDataGrid.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.actionsDataGrid.RowTemplate.Height = 23;
            this.actionsDataGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.actionsDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.actionsDataGrid.Size = new System.Drawing.Size(249, 390);
            this.actionsDataGrid.TabIndex = 14;
            this.actionsDataGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.cell_Click);
            this.actionsDataGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.cell_Click);
            this.actionsDataGrid.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.cell_Click);
            this.actionsDataGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.cell_Click);
            this.actionsDataGrid.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.cell_Click);
            this.actionsDataGrid.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.actionsDataGrid_CellMouseEnter);
            this.actionsDataGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.actionsDataGrid_CellValueChanged);
            // 
            // cboColu
            // 
            this.cboColu.HeaderText = "选中";
            this.cboColu.MinimumWidth = 75;
            this.cboColu.Name = "cboColu";
            this.cboColu.Width = 75;
            // 
            // txtColu
            // 
            this.txtColu.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.txtColu.DefaultCellStyle = dataGridViewCellStyle5;
            this.txtColu.FillWeight = 80F;
            this.txtColu.HeaderText = "动作";
            this.txtColu.MinimumWidth = 170;
            this.txtColu.Name = "txtColu";
            this.txtColu.ReadOnly = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(738, 407);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(79, 23);
            this.btnAdd.TabIndex = 15;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(823, 407);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(79, 23);
            this.btnEdit.TabIndex = 16;
            this.btnEdit.Text = "修改";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // benDelete
            // 
            this.benDelete.Location = new System.Drawing.Point(909, 407);
            this.benDelete.Name = "benDelete";
            this.benDelete.Size = new System.Drawing.Size(79, 23);
            this.benDelete.TabIndex = 17;
            this.benDelete.Text = "删除";
            this.benDelete.UseVisualStyleBackColor = true;
            this.benDelete.Click += new System.EventHandler(this.benDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(739, 436);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(249, 35);
            this.btnSave.TabIndex = 18;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // timerPlay
            // 
            this.timerPlay.Interval = 16;
            this.timerPlay.Tick += new System.EventHandler(this.timerPlay_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 20;
            this.label1.Text = "名称：";
            // 
            // txbName
            // 
            this.txbName.Location = new System.Drawing.Point(58, 12);
            this.txbName.Margin = new System.Windows.Forms.Padding(2);
            this.txbName.Name = "txbName";
            this.txbName.Size = new System.Drawing.Size(230, 21);
            this.txbName.TabIndex = 21;
            this.txbName.TextChanged += new System.EventHandler(this.txbName_TextChanged);
            // 
            // txtBgchoose
            // 
            this.txtBgchoose.Location = new System.Drawing.Point(58, 41);
            this.txtBgchoose.Name = "txtBgchoose";
            this.txtBgchoose.ReadOnly = true;
            this.txtBgchoose.Size = new System.Drawing.Size(230, 21);
            this.txtBgchoose.TabIndex = 22;
            // 
            // btnFilechoose
            // 
            this.btnFilechoose.FlatAppearance.BorderSize = 0;
            this.btnFilechoose.Font = new System.Drawing.Font("宋体", 4F);
            this.btnFilechoose.Location = new System.Drawing.Point(264, 42);
            this.btnFilechoose.Name = "btnFilechoose";
            this.btnFilechoose.Size = new System.Drawing.Size(23, 19);
            this.btnFilechoose.TabIndex = 23;
            this.btnFilechoose.Text = "...";
            this.btnFilechoose.UseVisualStyleBackColor = true;
            this.btnFilechoose.Click += new System.EventHandler(this.btnFilechoose_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(15, 442);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 24;
            this.button1.Text = "播放";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnUpAction
            // 
            this.btnUpAction.Location = new System.Drawing.Point(932, 376);
            this.btnUpAction.Name = "btnUpAction";
            this.btnUpAction.Size = new System.Drawing.Size(25, 23);
            this.btnUpAction.TabIndex = 25;
            this.btnUpAction.Text = "△";
            this.btnUpAction.UseVisualStyleBackColor = true;
            this.btnUpAction.Click += new System.EventHandler(this.btnUpAction_Click);
            // 
            // btnDownAction
            // 
            this.btnDownAction.Location = new System.Drawing.Point(959, 376);
            this.btnDownAction.Name = "btnDownAction";
            this.btnDownAction.Size = new System.Drawing.Size(25, 23);
            this.btnDownAction.TabIndex = 26;
            this.btnDownAction.Text = "▽";
            this.btnDownAction.UseVisualStyleBackColor = true;
            this.btnDownAction.Click += new System.EventHandler(this.btnDownAction_Click);
            // 
            // ClearBgImage
            // 
            this.ClearBgImage.Location = new System.Drawing.Point(657, 41);
            this.ClearBgImage.Name = "ClearBgImage";
            this.ClearBgImage.Size = new System.Drawing.Size(75, 23);
            this.ClearBgImage.TabIndex = 27;
            this.ClearBgImage.Text = "清除底图";
            this.ClearBgImage.UseVisualStyleBackColor = true;
            this.ClearBgImage.Click += new System.EventHandler(this.ClearBgImage_Click);
            // 
            // btnSpeedUp
            // 
            this.btnSpeedUp.Location = new System.Drawing.Point(576, 41);
            this.btnSpeedUp.Name = "btnSpeedUp";
            this.btnSpeedUp.Size = new System.Drawing.Size(75, 23);
            this.btnSpeedUp.TabIndex = 28;
            this.btnSpeedUp.Text = "加速播放";
            this.btnSpeedUp.UseVisualStyleBackColor = true;
            this.btnSpeedUp.Click += new System.EventHandler(this.btnSpeedUp_Click);
            // 
            // btnSpeedDown
            // 
            this.btnSpeedDown.Location = new System.Drawing.Point(495, 41);
            this.btnSpeedDown.Name = "btnSpeedDown";
            this.btnSpeedDown.Size = new System.Drawing.Size(75, 23);
            this.btnSpeedDown.TabIndex = 29;
            this.btnSpeedDown.Text = "减速播放";
            this.btnSpeedDown.UseVisualStyleBackColor = true;
            this.btnSpeedDown.Click += new System.EventHandler(this.btnSpeedDown_Click);
            // 
            // lblSpeed
            // 
            this.lblSpeed.AutoSize = true;
            this.lblSpeed.BackColor = System.Drawing.Color.Transparent;
            this.lblSpeed.Location = new System.Drawing.Point(418, 46);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(71, 12);
            this.lblSpeed.TabIndex = 30;
            this.lblSpeed.Text = "当前：1倍速";
            // 
            // ManualForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(997, 482);
            this.Controls.Add(this.lblSpeed);
            this.Controls.Add(this.btnSpeedDown);
            this.Controls.Add(this.btnSpeedUp);
            this.Controls.Add(this.ClearBgImage);
            this.Controls.Add(this.btnDownAction);
            this.Controls.Add(this.btnUpAction);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnFilechoose);
            this.Controls.Add(this.txtBgchoose);
            this.Controls.Add(this.txbName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.benDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.actionsDataGrid);
            this.Controls.Add(this.lblBG);
            this.Controls.Add(this.pbShow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "动态图片编辑器";
            ((System.ComponentModel.ISupportInitialize)(this.pbShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionsDataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox pbShow;
        private System.Windows.Forms.Label lblBG;
        private System.Windows.Forms.DataGridView actionsDataGrid;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button benDelete;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Timer timerPlay;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.TextBox txtBgchoose;
        private System.Windows.Forms.Button btnFilechoose;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnUpAction;
        private System.Windows.Forms.Button btnDownAction;
        private System.Windows.Forms.Button ClearBgImage;
        private System.Windows.Forms.Button btnSpeedUp;
        private System.Windows.Forms.Button btnSpeedDown;
        private System.Windows.Forms.Label lblSpeed;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cboColu;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtColu;
    }
}
