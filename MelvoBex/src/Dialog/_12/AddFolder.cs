/*
 * Shows a small dialog that either creates a new folder under a project-relative parent or renames
 * an existing file or folder. The constructor picks the mode from isAdd, sets the title, and for a
 * rename pre-fills the text box with the current name, holding back any file extension in
 * fileType. OK or Enter builds the target path and then creates the folder or calls
 * FileClass.Rename. isOk is set and the dialog closed only after that step succeeds; Cancel just
 * closes.
 */
using MelvoBex.Root;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MelvoBex.Dialog._12
{
    public class AddFolder : Form
    {
        private Label label1;
        public TextBox txtName;
        public Button btnCancel;
        public Button btnOK;
        /// <summary>
        /// Stays false unless a create or rename succeeds, so a cancel or any failure leaves it
        /// false.
        /// </summary>
        public bool isOk = false;
        public bool isAdd = false;
        public string path = "";//父级文件夹
        /// <summary>
        /// Holds the name being edited, without its extension for files; its length is later used
        /// to cut the old name off the last path segment.
        /// </summary>
        public string nameOri = "";
        public String fileType = "";
        private IContainer components = null;

        /// <summary>
        /// When adding, path is the parent folder relative to the project; when renaming, it is the
        /// item being renamed.
        /// </summary>
        public AddFolder(string path,bool isAdd)
        {
            InitializeComponent();

            this.isAdd = isAdd;
            this.path = path;
            if (isAdd == true)
            {
                this.Text = "新建文件夹";
                txtName.Text = "";
            }
            else
            {
                // The last backslash-separated segment is the item's own name, e.g. "img\a.png"
                // gives "a.png".
                string[] names = path.Split(new char[] { '\\' });
                nameOri = names[names.Length - 1];
                // For an existing file with a dot, only the part after the last dot is split off,
                // e.g. "a.b.png" gives nameOri "a.b" and fileType "png"; folders keep their dots.
                if (File.Exists(path) && nameOri.IndexOf('.') >= 0)
                {
                    names = nameOri.Split(new char[] { '.' });
                    nameOri = "";
                    for (int i = 0; i < names.Length - 1; i++)
                        nameOri += "." + names[i];
                    // Every piece was joined with a leading dot, so the first character is
                    // dropped, e.g. ".a.b" becomes "a.b".
                    nameOri = nameOri.Remove(0, 1);
                    fileType = names[names.Length - 1];
                }
                this.Text = "重命名";
                txtName.Text = nameOri;
            }
        }

       
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Any exception from the file operations is swallowed here, so the dialog stays open
            // and isOk is not set.
            try
            {
                // Only a fully empty name is rejected; whitespace passes.
                if (txtName.Text == "")
                {
                    MessageBox.Show("空哦！=。=", "提示");
                    return;
                }
                if (isAdd)
                {
                    // Joins TempVar.ProjectPath, the parent path and the typed name with
                    // backslashes; the typed text is used as it stands.
                    string filename = TempVar.ProjectPath + "\\" + path + "\\" + txtName.Text;

                    // An existing folder of the same name keeps the dialog open with a warning.
                    if (!Directory.Exists(filename))
                        Directory.CreateDirectory(filename);
                    else
                    {
                        MessageBox.Show("已有同名文件，请尝试重新命名哦！=。=", "提示");
                        return;
                    }
                    isOk = true;
                    this.Close();
                }
                else
                {
                    string[] spilts = path.Split(new char[] { '\\' });
                    string headPath = "";
                    // headPath is every segment except the last, each followed by a backslash.
                    for (int i = 0; i < spilts.Length - 1; i++)
                        headPath += spilts[i] + "\\";

                    // Replacing nameOri inside the last segment keeps the extension, e.g.
                    // "a.b.png" with "c" becomes "c.png". A false result keeps the dialog open.
                    if(!FileClass.Rename(path,headPath + txtName.Text + spilts[spilts.Length-1].Substring(nameOri.Length)))
                    {
                        MessageBox.Show("已有同名文件，请尝试重新命名哦！=。=", "提示");
                        return;
                    }
                    // Reached only when FileClass.Rename returned true.
                    isOk = true;
                    this.Close();
                }

            }
            catch (Exception)
            {
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void txtName_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms through the same path as the OK button.
            if (e.KeyCode == Keys.Return)
                btnOK_Click(sender, e);
        }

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
            this.label1 = new Label();
            this.txtName = new TextBox();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称：";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(47, 11);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(154, 21);
            this.txtName.TabIndex = 1;
            this.txtName.KeyDown += new KeyEventHandler(this.txtName_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(127, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(46, 40);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // AddFolder
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(212, 72);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFolder";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "新建文件夹";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
