namespace DBCodeBuilder.UI
{
    partial class Config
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cmbOrm = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbSaveMode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbSaveAction = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSaveFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.chkEqualityComparer = new System.Windows.Forms.CheckBox();
            this.chkPartialDomain = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "ORM:";
            // 
            // cmbOrm
            // 
            this.cmbOrm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOrm.Location = new System.Drawing.Point(110, 15);
            this.cmbOrm.Name = "cmbOrm";
            this.cmbOrm.Size = new System.Drawing.Size(180, 21);
            this.cmbOrm.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 46);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Save mode:";
            // 
            // cmbSaveMode
            // 
            this.cmbSaveMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSaveMode.Location = new System.Drawing.Point(110, 43);
            this.cmbSaveMode.Name = "cmbSaveMode";
            this.cmbSaveMode.Size = new System.Drawing.Size(180, 21);
            this.cmbSaveMode.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 74);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Save action:";
            // 
            // cmbSaveAction
            // 
            this.cmbSaveAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSaveAction.Location = new System.Drawing.Point(110, 71);
            this.cmbSaveAction.Name = "cmbSaveAction";
            this.cmbSaveAction.Size = new System.Drawing.Size(180, 21);
            this.cmbSaveAction.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 102);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Save folder:";
            // 
            // txtSaveFolder
            // 
            this.txtSaveFolder.Location = new System.Drawing.Point(110, 99);
            this.txtSaveFolder.Name = "txtSaveFolder";
            this.txtSaveFolder.Size = new System.Drawing.Size(180, 20);
            this.txtSaveFolder.TabIndex = 7;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(296, 97);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(30, 23);
            this.btnBrowse.TabIndex = 8;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // chkEqualityComparer
            // 
            this.chkEqualityComparer.AutoSize = true;
            this.chkEqualityComparer.Location = new System.Drawing.Point(15, 130);
            this.chkEqualityComparer.Name = "chkEqualityComparer";
            this.chkEqualityComparer.TabIndex = 9;
            this.chkEqualityComparer.Text = "Generate Equals and GetHashCode for every class";
            this.chkEqualityComparer.UseVisualStyleBackColor = true;
            // 
            // chkPartialDomain
            // 
            this.chkPartialDomain.AutoSize = true;
            this.chkPartialDomain.Location = new System.Drawing.Point(15, 154);
            this.chkPartialDomain.Name = "chkPartialDomain";
            this.chkPartialDomain.TabIndex = 10;
            this.chkPartialDomain.Text = "Generate partial domain classes";
            this.chkPartialDomain.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(170, 190);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(251, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // Config
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(338, 227);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbOrm);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbSaveMode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbSaveAction);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtSaveFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.chkEqualityComparer);
            this.Controls.Add(this.chkPartialDomain);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Config";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbOrm;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbSaveMode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbSaveAction;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSaveFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.CheckBox chkEqualityComparer;
        private System.Windows.Forms.CheckBox chkPartialDomain;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
