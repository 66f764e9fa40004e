namespace MelvoBex.Dialog._11
{
    partial class P_ShowOAF
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.ID = new System.Windows.Forms.NumericUpDown();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.other = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.btnOp255 = new System.Windows.Forms.Button();
            this.btnOp0 = new System.Windows.Forms.Button();
            this.btnOp125 = new System.Windows.Forms.Button();
            this.mirror = new System.Windows.Forms.CheckBox();
            this.opactiy = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.zoom = new System.Windows.Forms.GroupBox();
            this.zoom_y = new System.Windows.Forms.NumericUpDown();
            this.zoom_x = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.z_y = new System.Windows.Forms.NumericUpDown();
            this.z_x = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnExtra = new System.Windows.Forms.Button();
            this.actionsDataGrid = new System.Windows.Forms.DataGridView();
            this.cboColu = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.txtColu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbmColu = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnEdit = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.gpbHigh = new System.Windows.Forms.GroupBox();
            this.txbName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.cboFastName = new System.Windows.Forms.ComboBox();
            this.lblFastName = new System.Windows.Forms.Label();
            this.cboExtra = new System.Windows.Forms.CheckBox();
            this.errorFileName = new MelvoBex.Control.SystemData.TextButton();
            this.stringname = new MelvoBex.Control.SystemData.TextButton();
            this.fileName = new MelvoBex.Control.SystemData.TextButton();
            this.n_y = new MelvoBex.Control.SystemData.TextButton();
            this.n_x = new MelvoBex.Control.SystemData.TextButton();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ID)).BeginInit();
            this.other.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opactiy)).BeginInit();
            this.zoom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoom_y)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoom_x)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.z_y)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.z_x)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionsDataGrid)).BeginInit();
            this.gpbHigh.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.stringname);
            this.groupBox2.Controls.Add(this.radioButton4);
            this.groupBox2.Controls.Add(this.radioButton3);
            this.groupBox2.Controls.Add(this.fileName);
            this.groupBox2.Location = new System.Drawing.Point(103, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(242, 80);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "图片图形";
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(6, 53);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(107, 16);
            this.radioButton4.TabIndex = 12;
            this.radioButton4.Text = "字符串指定图片";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(6, 23);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(95, 16);
            this.radioButton3.TabIndex = 11;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "使用指定图片";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // ID
            // 
            this.ID.Location = new System.Drawing.Point(52, 42);
            this.ID.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.ID.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ID.Name = "ID";
            this.ID.Size = new System.Drawing.Size(40, 21);
            this.ID.TabIndex = 14;
            this.ID.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.ID.Enter += new System.EventHandler(this.z_x_Enter);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(517, 338);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 19;
            this.button2.Text = "确定";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(598, 338);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 20;
            this.button1.Text = "取消";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // other
            // 
            this.other.Controls.Add(this.label12);
            this.other.Controls.Add(this.btnOp255);
            this.other.Controls.Add(this.btnOp0);
            this.other.Controls.Add(this.btnOp125);
            this.other.Controls.Add(this.mirror);
            this.other.Controls.Add(this.opactiy);
            this.other.Controls.Add(this.label9);
            this.other.Location = new System.Drawing.Point(140, 225);
            this.other.Name = "other";
            this.other.Size = new System.Drawing.Size(205, 99);
            this.other.TabIndex = 18;
            this.other.TabStop = false;
            this.other.Text = "其他";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 80);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 29;
            this.label12.Text = "图片放置：";
            // 
            // btnOp255
            // 
            this.btnOp255.Location = new System.Drawing.Point(140, 47);
            this.btnOp255.Name = "btnOp255";
            this.btnOp255.Size = new System.Drawing.Size(59, 23);
            this.btnOp255.TabIndex = 21;
            this.btnOp255.Text = "不透明";
            this.btnOp255.UseVisualStyleBackColor = true;
            this.btnOp255.Click += new System.EventHandler(this.btnOp255_Click);
            // 
            // btnOp0
            // 
            this.btnOp0.Location = new System.Drawing.Point(7, 47);
            this.btnOp0.Name = "btnOp0";
            this.btnOp0.Size = new System.Drawing.Size(59, 23);
            this.btnOp0.TabIndex = 19;
            this.btnOp0.Text = "透明";
            this.btnOp0.UseVisualStyleBackColor = true;
            this.btnOp0.Click += new System.EventHandler(this.btnOp0_Click);
            // 
            // btnOp125
            // 
            this.btnOp125.Location = new System.Drawing.Point(73, 47);
            this.btnOp125.Name = "btnOp125";
            this.btnOp125.Size = new System.Drawing.Size(59, 23);
            this.btnOp125.TabIndex = 20;
            this.btnOp125.Text = "半透明";
            this.btnOp125.UseVisualStyleBackColor = true;
            this.btnOp125.Click += new System.EventHandler(this.btnOp125_Click);
            // 
            // mirror
            // 
            this.mirror.AutoSize = true;
            this.mirror.Location = new System.Drawing.Point(73, 78);
            this.mirror.Name = "mirror";
            this.mirror.Size = new System.Drawing.Size(48, 16);
            this.mirror.TabIndex = 2;
            this.mirror.Text = "镜像";
            this.mirror.UseVisualStyleBackColor = true;
            // 
            // opactiy
            // 
            this.opactiy.Location = new System.Drawing.Point(73, 18);
            this.opactiy.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.opactiy.Name = "opactiy";
            this.opactiy.Size = new System.Drawing.Size(116, 21);
            this.opactiy.TabIndex = 1;
            this.opactiy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.opactiy.Enter += new System.EventHandler(this.z_x_Enter);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "不透明度：";
            // 
            // zoom
            // 
            this.zoom.Controls.Add(this.zoom_y);
            this.zoom.Controls.Add(this.zoom_x);
            this.zoom.Controls.Add(this.label8);
            this.zoom.Controls.Add(this.label7);
            this.zoom.Location = new System.Drawing.Point(12, 223);
            this.zoom.Name = "zoom";
            this.zoom.Size = new System.Drawing.Size(122, 99);
            this.zoom.TabIndex = 17;
            this.zoom.TabStop = false;
            this.zoom.Text = "缩放率";
            // 
            // zoom_y
            // 
            this.zoom_y.Location = new System.Drawing.Point(27, 62);
            this.zoom_y.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.zoom_y.Name = "zoom_y";
            this.zoom_y.Size = new System.Drawing.Size(82, 21);
            this.zoom_y.TabIndex = 13;
            this.zoom_y.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.zoom_y.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.zoom_y.Enter += new System.EventHandler(this.z_x_Enter);
            // 
            // zoom_x
            // 
            this.zoom_x.Location = new System.Drawing.Point(27, 20);
            this.zoom_x.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.zoom_x.Name = "zoom_x";
            this.zoom_x.Size = new System.Drawing.Size(82, 21);
            this.zoom_x.TabIndex = 12;
            this.zoom_x.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.zoom_x.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.zoom_x.Enter += new System.EventHandler(this.z_x_Enter);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(17, 12);
            this.label8.TabIndex = 10;
            this.label8.Text = "X:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 66);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 11;
            this.label7.Text = "Y:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.n_y);
            this.groupBox1.Controls.Add(this.n_x);
            this.groupBox1.Controls.Add(this.button5);
            this.groupBox1.Controls.Add(this.button4);
            this.groupBox1.Controls.Add(this.button3);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.z_y);
            this.groupBox1.Controls.Add(this.z_x);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Location = new System.Drawing.Point(12, 84);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(333, 136);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "显示位置";
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(130, 106);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(75, 23);
            this.button5.TabIndex = 12;
            this.button5.Text = "居中";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(252, 106);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 11;
            this.button4.Text = "居右";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(8, 106);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 10;
            this.button3.Text = "居左";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(163, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "Y:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(163, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "X:";
            // 
            // z_y
            // 
            this.z_y.Location = new System.Drawing.Point(27, 76);
            this.z_y.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.z_y.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.z_y.Name = "z_y";
            this.z_y.Size = new System.Drawing.Size(107, 21);
            this.z_y.TabIndex = 5;
            this.z_y.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.z_y.Enter += new System.EventHandler(this.z_x_Enter);
            // 
            // z_x
            // 
            this.z_x.Location = new System.Drawing.Point(27, 44);
            this.z_x.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.z_x.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.z_x.Name = "z_x";
            this.z_x.Size = new System.Drawing.Size(107, 21);
            this.z_x.TabIndex = 4;
            this.z_x.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.z_x.Enter += new System.EventHandler(this.z_x_Enter);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "Y:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "X:";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(190, 20);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(95, 16);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "使用数值指定";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(38, 20);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(71, 16);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "直接指定";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 15;
            this.label2.Text = "编号：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(9, 329);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(183, 36);
            this.panel1.TabIndex = 22;
            this.panel1.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(167, 12);
            this.label10.TabIndex = 12;
            this.label10.Text = " Graphics\\Other里的文件名。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(155, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "*指定图片的字符串内容需为";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnExtra);
            this.groupBox3.Controls.Add(this.actionsDataGrid);
            this.groupBox3.Location = new System.Drawing.Point(352, 13);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(325, 288);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "动作";
            // 
            // btnExtra
            // 
            this.btnExtra.Location = new System.Drawing.Point(246, 260);
            this.btnExtra.Name = "btnExtra";
            this.btnExtra.Size = new System.Drawing.Size(74, 23);
            this.btnExtra.TabIndex = 16;
            this.btnExtra.Text = "额外控制》";
            this.btnExtra.UseVisualStyleBackColor = true;
            this.btnExtra.Click += new System.EventHandler(this.btnExtra_Click);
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
            this.actionsDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.actionsDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cboColu,
            this.txtColu,
            this.cbmColu});
            this.actionsDataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.actionsDataGrid.Location = new System.Drawing.Point(11, 18);
            this.actionsDataGrid.MultiSelect = false;
            this.actionsDataGrid.Name = "actionsDataGrid";
            this.actionsDataGrid.RowHeadersVisible = false;
            this.actionsDataGrid.RowHeadersWidth = 4;
            this.actionsDataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.actionsDataGrid.RowTemplate.Height = 23;
            this.actionsDataGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.actionsDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.actionsDataGrid.Size = new System.Drawing.Size(308, 237);
            this.actionsDataGrid.TabIndex = 15;
            this.actionsDataGrid.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.actionsDataGrid_CellMouseEnter);
            // 
            // cboColu
            // 
            this.cboColu.HeaderText = "播放";
            this.cboColu.MinimumWidth = 50;
            this.cboColu.Name = "cboColu";
            this.cboColu.Width = 50;
            // 
            // txtColu
            // 
            this.txtColu.HeaderText = "动作";
            this.txtColu.Name = "txtColu";
            this.txtColu.ReadOnly = true;
            this.txtColu.Width = 150;
            // 
            // cbmColu
            // 
            this.cbmColu.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.cbmColu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbmColu.HeaderText = "类型";
            this.cbmColu.Items.AddRange(new object[] {
            "循环播放",
            "跟随文字",
            "播放一次"});
            this.cbmColu.Name = "cbmColu";
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(352, 338);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 25;
            this.btnEdit.Text = "转至编辑";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(357, 312);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 27;
            this.label11.Text = "容错图：";
            // 
            // gpbHigh
            // 
            this.gpbHigh.Controls.Add(this.txbName);
            this.gpbHigh.Controls.Add(this.lblName);
            this.gpbHigh.Controls.Add(this.cboFastName);
            this.gpbHigh.Controls.Add(this.lblFastName);
            this.gpbHigh.Controls.Add(this.cboExtra);
            this.gpbHigh.Location = new System.Drawing.Point(684, 13);
            this.gpbHigh.Name = "gpbHigh";
            this.gpbHigh.Size = new System.Drawing.Size(217, 280);
            this.gpbHigh.TabIndex = 28;
            this.gpbHigh.TabStop = false;
            this.gpbHigh.Text = "额外控制";
            // 
            // txbName
            // 
            this.txbName.Enabled = false;
            this.txbName.Location = new System.Drawing.Point(88, 45);
            this.txbName.Name = "txbName";
            this.txbName.Size = new System.Drawing.Size(110, 21);
            this.txbName.TabIndex = 4;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Enabled = false;
            this.lblName.Location = new System.Drawing.Point(16, 49);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(65, 12);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "输入姓名：";
            // 
            // cboFastName
            // 
            this.cboFastName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFastName.Enabled = false;
            this.cboFastName.FormattingEnabled = true;
            this.cboFastName.Location = new System.Drawing.Point(88, 72);
            this.cboFastName.Name = "cboFastName";
            this.cboFastName.Size = new System.Drawing.Size(110, 20);
            this.cboFastName.TabIndex = 2;
            this.cboFastName.SelectedValueChanged += new System.EventHandler(this.cboFastName_SelectedValueChanged);
            // 
            // lblFastName
            // 
            this.lblFastName.AutoSize = true;
            this.lblFastName.Enabled = false;
            this.lblFastName.Location = new System.Drawing.Point(16, 76);
            this.lblFastName.Name = "lblFastName";
            this.lblFastName.Size = new System.Drawing.Size(65, 12);
            this.lblFastName.TabIndex = 1;
            this.lblFastName.Text = "快速姓名：";
            // 
            // cboExtra
            // 
            this.cboExtra.AutoSize = true;
            this.cboExtra.Location = new System.Drawing.Point(16, 23);
            this.cboExtra.Name = "cboExtra";
            this.cboExtra.Size = new System.Drawing.Size(96, 16);
            this.cboExtra.TabIndex = 0;
            this.cboExtra.Text = "跟随文字绑定";
            this.cboExtra.UseVisualStyleBackColor = true;
            this.cboExtra.CheckedChanged += new System.EventHandler(this.cboExtra_CheckedChanged);
            // 
            // errorFileName
            // 
            this.errorFileName.fileIn = "\"图片文件(*.jpg,*.png,*.bmp)|*.jpg;*.png;*.bmp\"";
            this.errorFileName.Location = new System.Drawing.Point(429, 307);
            this.errorFileName.Name = "errorFileName";
            this.errorFileName.openType = 0;
            this.errorFileName.Size = new System.Drawing.Size(242, 22);
            this.errorFileName.TabIndex = 26;
            // 
            // stringname
            // 
            this.stringname.Enabled = false;
            this.stringname.fileIn = "Oafs";
            this.stringname.Location = new System.Drawing.Point(116, 50);
            this.stringname.Name = "stringname";
            this.stringname.openType = 8;
            this.stringname.Size = new System.Drawing.Size(119, 22);
            this.stringname.TabIndex = 13;
            // 
            // fileName
            // 
            this.fileName.fileIn = "Oafs";
            this.fileName.Location = new System.Drawing.Point(116, 19);
            this.fileName.Name = "fileName";
            this.fileName.openType = 9;
            this.fileName.Size = new System.Drawing.Size(119, 22);
            this.fileName.TabIndex = 3;
            this.fileName.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.fileName_TextSetOver);
            // 
            // n_y
            // 
            this.n_y.Enabled = false;
            this.n_y.fileIn = null;
            this.n_y.Location = new System.Drawing.Point(186, 76);
            this.n_y.Name = "n_y";
            this.n_y.openType = 6;
            this.n_y.Size = new System.Drawing.Size(141, 22);
            this.n_y.TabIndex = 14;
            // 
            // n_x
            // 
            this.n_x.Enabled = false;
            this.n_x.fileIn = null;
            this.n_x.Location = new System.Drawing.Point(186, 44);
            this.n_x.Name = "n_x";
            this.n_x.openType = 6;
            this.n_x.Size = new System.Drawing.Size(141, 22);
            this.n_x.TabIndex = 13;
            // 
            // P_ShowOAF
            // 
            this.AcceptButton = this.button2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(684, 368);
            this.Controls.Add(this.gpbHigh);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.errorFileName);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.ID);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.other);
            this.Controls.Add(this.zoom);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "P_ShowOAF";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "显示动态图片";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ID)).EndInit();
            this.other.ResumeLayout(false);
            this.other.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opactiy)).EndInit();
            this.zoom.ResumeLayout(false);
            this.zoom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoom_y)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoom_x)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.z_y)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.z_x)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actionsDataGrid)).EndInit();
            this.gpbHigh.ResumeLayout(false);
            this.gpbHigh.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox2;
        private MelvoBex.Control.SystemData.TextButton stringname;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private MelvoBex.Control.SystemData.TextButton fileName;
        private System.Windows.Forms.NumericUpDown ID;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox other;
        private System.Windows.Forms.CheckBox mirror;
        private System.Windows.Forms.NumericUpDown opactiy;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox zoom;
        private System.Windows.Forms.NumericUpDown zoom_y;
        private System.Windows.Forms.NumericUpDown zoom_x;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox1;
        private MelvoBex.Control.SystemData.TextButton n_y;
        private MelvoBex.Control.SystemData.TextButton n_x;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown z_y;
        private System.Windows.Forms.NumericUpDown z_x;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DataGridView actionsDataGrid;
        public System.Windows.Forms.Button btnEdit;
        private MelvoBex.Control.SystemData.TextButton errorFileName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cboColu;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtColu;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbmColu;
        private System.Windows.Forms.GroupBox gpbHigh;
        private System.Windows.Forms.Button btnExtra;
        private System.Windows.Forms.CheckBox cboExtra;
        private System.Windows.Forms.ComboBox cboFastName;
        private System.Windows.Forms.Label lblFastName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txbName;
        public System.Windows.Forms.Button btnOp255;
        public System.Windows.Forms.Button btnOp0;
        public System.Windows.Forms.Button btnOp125;
        private System.Windows.Forms.Label label12;
    }
}
