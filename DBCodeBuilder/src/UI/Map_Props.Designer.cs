namespace DBCodeBuilder.UI
{
    partial class Map_Props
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlView = new System.Windows.Forms.Panel();
            this.pnlFlow = new System.Windows.Forms.FlowLayoutPanel();
            this.cmbKeyField1 = new System.Windows.Forms.ComboBox();
            this.btnAddKeyField = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblTab = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblUpdInfo = new System.Windows.Forms.Label();
            this.txtClassName = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCollectionName = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkGenerate = new System.Windows.Forms.CheckBox();
            this.lblRel = new System.Windows.Forms.Label();
            this.chkGenInverse = new System.Windows.Forms.CheckBox();
            this.cmbRelType = new System.Windows.Forms.ComboBox();
            this.grpInverse = new System.Windows.Forms.GroupBox();
            this.chkLazyInverse = new System.Windows.Forms.CheckBox();
            this.cmbCascStyleInverse = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnRelInfoSave = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lblRelInfo = new System.Windows.Forms.Label();
            this.grpDirect = new System.Windows.Forms.GroupBox();
            this.chkLazyDirect = new System.Windows.Forms.CheckBox();
            this.chkNullableDirect = new System.Windows.Forms.CheckBox();
            this.cmbCascStyleDirect = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlView.SuspendLayout();
            this.pnlFlow.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpInverse.SuspendLayout();
            this.grpDirect.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlView);
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.lblUpdInfo);
            this.splitContainer1.Panel1.Controls.Add(this.txtClassName);
            this.splitContainer1.Panel1.Controls.Add(this.btnSave);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.txtCollectionName);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.chkGenInverse);
            this.splitContainer1.Panel2.Controls.Add(this.cmbRelType);
            this.splitContainer1.Panel2.Controls.Add(this.grpInverse);
            this.splitContainer1.Panel2.Controls.Add(this.btnRelInfoSave);
            this.splitContainer1.Panel2.Controls.Add(this.label3);
            this.splitContainer1.Panel2.Controls.Add(this.lblRelInfo);
            this.splitContainer1.Panel2.Controls.Add(this.grpDirect);
            this.splitContainer1.Size = new System.Drawing.Size(666, 507);
            this.splitContainer1.SplitterDistance = 230;
            this.splitContainer1.TabIndex = 6;
            // 
            // pnlView
            // 
            this.pnlView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlView.Controls.Add(this.pnlFlow);
            this.pnlView.Controls.Add(this.label4);
            this.pnlView.Location = new System.Drawing.Point(46, 81);
            this.pnlView.Name = "pnlView";
            this.pnlView.Size = new System.Drawing.Size(604, 25);
            this.pnlView.TabIndex = 16;
            // 
            // pnlFlow
            // 
            this.pnlFlow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFlow.Controls.Add(this.cmbKeyField1);
            this.pnlFlow.Controls.Add(this.btnAddKeyField);
            this.pnlFlow.Location = new System.Drawing.Point(79, 0);
            this.pnlFlow.Name = "pnlFlow";
            this.pnlFlow.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.pnlFlow.Size = new System.Drawing.Size(525, 25);
            this.pnlFlow.TabIndex = 16;
            // 
            // cmbKeyField1
            // 
            this.cmbKeyField1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKeyField1.FormattingEnabled = true;
            this.cmbKeyField1.Location = new System.Drawing.Point(0, 2);
            this.cmbKeyField1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.cmbKeyField1.Name = "cmbKeyField1";
            this.cmbKeyField1.Size = new System.Drawing.Size(134, 21);
            this.cmbKeyField1.TabIndex = 11;
            // 
            // btnAddKeyField
            // 
            this.btnAddKeyField.FlatAppearance.BorderSize = 0;
            this.btnAddKeyField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddKeyField.Location = new System.Drawing.Point(137, 2);
            this.btnAddKeyField.Margin = new System.Windows.Forms.Padding(0);
            this.btnAddKeyField.Name = "btnAddKeyField";
            this.btnAddKeyField.Size = new System.Drawing.Size(35, 23);
            this.btnAddKeyField.TabIndex = 12;
            this.btnAddKeyField.UseVisualStyleBackColor = true;
            this.btnAddKeyField.Click += new System.EventHandler(this.btnAddKeyField_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Key field:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblTab);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(10, 5, 0, 0);
            this.panel2.Size = new System.Drawing.Size(666, 29);
            this.panel2.TabIndex = 15;
            // 
            // lblTab
            // 
            this.lblTab.AutoSize = true;
            this.lblTab.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTab.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(95)))), ((int)(((byte)(145)))));
            this.lblTab.Location = new System.Drawing.Point(10, 5);
            this.lblTab.Name = "lblTab";
            this.lblTab.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblTab.Size = new System.Drawing.Size(28, 18);
            this.lblTab.TabIndex = 9;
            this.lblTab.Text = "{0}";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Class name:";
            // 
            // lblUpdInfo
            // 
            this.lblUpdInfo.AutoSize = true;
            this.lblUpdInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdInfo.ForeColor = System.Drawing.Color.Green;
            this.lblUpdInfo.Location = new System.Drawing.Point(156, 120);
            this.lblUpdInfo.Name = "lblUpdInfo";
            this.lblUpdInfo.Size = new System.Drawing.Size(123, 15);
            this.lblUpdInfo.TabIndex = 5;
            this.lblUpdInfo.Text = "Informations updated";
            this.lblUpdInfo.Visible = false;
            // 
            // txtClassName
            // 
            this.txtClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtClassName.Location = new System.Drawing.Point(125, 37);
            this.txtClassName.Name = "txtClassName";
            this.txtClassName.Size = new System.Drawing.Size(525, 20);
            this.txtClassName.TabIndex = 1;
            this.txtClassName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtentityProp_KeyUp);
            // 
            // btnSave
            // 
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Image = global::DBCodeBuilder.Properties.Resources.Save;
            this.btnSave.Location = new System.Drawing.Point(125, 110);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(25, 25);
            this.btnSave.TabIndex = 4;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(34, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Collection name:";
            // 
            // txtCollectionName
            // 
            this.txtCollectionName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCollectionName.Location = new System.Drawing.Point(125, 60);
            this.txtCollectionName.Name = "txtCollectionName";
            this.txtCollectionName.Size = new System.Drawing.Size(525, 20);
            this.txtCollectionName.TabIndex = 3;
            this.txtCollectionName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtentityProp_KeyUp);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkGenerate);
            this.panel1.Controls.Add(this.lblRel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10, 5, 0, 0);
            this.panel1.Size = new System.Drawing.Size(666, 31);
            this.panel1.TabIndex = 14;
            // 
            // chkGenerate
            // 
            this.chkGenerate.AutoSize = true;
            this.chkGenerate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkGenerate.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkGenerate.Location = new System.Drawing.Point(91, 5);
            this.chkGenerate.Name = "chkGenerate";
            this.chkGenerate.Size = new System.Drawing.Size(70, 26);
            this.chkGenerate.TabIndex = 14;
            this.chkGenerate.Text = "Generate";
            this.chkGenerate.UseVisualStyleBackColor = true;
            this.chkGenerate.CheckedChanged += new System.EventHandler(this.chkGenerate_CheckedChanged);
            // 
            // lblRel
            // 
            this.lblRel.AutoSize = true;
            this.lblRel.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblRel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(95)))), ((int)(((byte)(145)))));
            this.lblRel.Location = new System.Drawing.Point(10, 5);
            this.lblRel.Name = "lblRel";
            this.lblRel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblRel.Size = new System.Drawing.Size(81, 18);
            this.lblRel.TabIndex = 8;
            this.lblRel.Text = "{0} ----- {1}";
            // 
            // chkGenInverse
            // 
            this.chkGenInverse.AutoSize = true;
            this.chkGenInverse.Location = new System.Drawing.Point(272, 39);
            this.chkGenInverse.Name = "chkGenInverse";
            this.chkGenInverse.Size = new System.Drawing.Size(108, 17);
            this.chkGenInverse.TabIndex = 13;
            this.chkGenInverse.Text = "Generate Inverse";
            this.chkGenInverse.UseVisualStyleBackColor = true;
            this.chkGenInverse.CheckedChanged += new System.EventHandler(this.chkGenInverse_CheckedChanged);
            // 
            // cmbRelType
            // 
            this.cmbRelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRelType.FormattingEnabled = true;
            this.cmbRelType.Location = new System.Drawing.Point(131, 37);
            this.cmbRelType.Name = "cmbRelType";
            this.cmbRelType.Size = new System.Drawing.Size(134, 21);
            this.cmbRelType.TabIndex = 1;
            this.cmbRelType.SelectedIndexChanged += new System.EventHandler(this.cmbRelType_SelectedIndexChanged);
            // 
            // grpInverse
            // 
            this.grpInverse.Controls.Add(this.chkLazyInverse);
            this.grpInverse.Controls.Add(this.cmbCascStyleInverse);
            this.grpInverse.Controls.Add(this.label7);
            this.grpInverse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpInverse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(95)))), ((int)(((byte)(145)))));
            this.grpInverse.Location = new System.Drawing.Point(280, 68);
            this.grpInverse.Name = "grpInverse";
            this.grpInverse.Size = new System.Drawing.Size(249, 96);
            this.grpInverse.TabIndex = 12;
            this.grpInverse.TabStop = false;
            this.grpInverse.Text = "Inverse relationship";
            // 
            // chkLazyInverse
            // 
            this.chkLazyInverse.AutoSize = true;
            this.chkLazyInverse.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkLazyInverse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkLazyInverse.ForeColor = System.Drawing.Color.Black;
            this.chkLazyInverse.Location = new System.Drawing.Point(33, 56);
            this.chkLazyInverse.Name = "chkLazyInverse";
            this.chkLazyInverse.Size = new System.Drawing.Size(92, 17);
            this.chkLazyInverse.TabIndex = 16;
            this.chkLazyInverse.Text = "LazyLoading: ";
            this.chkLazyInverse.UseVisualStyleBackColor = true;
            // 
            // cmbCascStyleInverse
            // 
            this.cmbCascStyleInverse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCascStyleInverse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbCascStyleInverse.ForeColor = System.Drawing.Color.Black;
            this.cmbCascStyleInverse.FormattingEnabled = true;
            this.cmbCascStyleInverse.Location = new System.Drawing.Point(108, 29);
            this.cmbCascStyleInverse.Name = "cmbCascStyleInverse";
            this.cmbCascStyleInverse.Size = new System.Drawing.Size(134, 21);
            this.cmbCascStyleInverse.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(26, 32);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(76, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Cascade style:";
            // 
            // btnRelInfoSave
            // 
            this.btnRelInfoSave.FlatAppearance.BorderSize = 0;
            this.btnRelInfoSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRelInfoSave.Image = global::DBCodeBuilder.Properties.Resources.Save;
            this.btnRelInfoSave.Location = new System.Drawing.Point(27, 171);
            this.btnRelInfoSave.Name = "btnRelInfoSave";
            this.btnRelInfoSave.Size = new System.Drawing.Size(25, 25);
            this.btnRelInfoSave.TabIndex = 6;
            this.btnRelInfoSave.UseVisualStyleBackColor = true;
            this.btnRelInfoSave.Click += new System.EventHandler(this.btnRelInfoSave_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(34, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Relationship type:";
            // 
            // lblRelInfo
            // 
            this.lblRelInfo.AutoSize = true;
            this.lblRelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRelInfo.ForeColor = System.Drawing.Color.Green;
            this.lblRelInfo.Location = new System.Drawing.Point(58, 181);
            this.lblRelInfo.Name = "lblRelInfo";
            this.lblRelInfo.Size = new System.Drawing.Size(123, 15);
            this.lblRelInfo.TabIndex = 7;
            this.lblRelInfo.Text = "Informations updated";
            this.lblRelInfo.Visible = false;
            // 
            // grpDirect
            // 
            this.grpDirect.Controls.Add(this.chkLazyDirect);
            this.grpDirect.Controls.Add(this.chkNullableDirect);
            this.grpDirect.Controls.Add(this.cmbCascStyleDirect);
            this.grpDirect.Controls.Add(this.label5);
            this.grpDirect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpDirect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(95)))), ((int)(((byte)(145)))));
            this.grpDirect.Location = new System.Drawing.Point(27, 68);
            this.grpDirect.Name = "grpDirect";
            this.grpDirect.Size = new System.Drawing.Size(247, 97);
            this.grpDirect.TabIndex = 11;
            this.grpDirect.TabStop = false;
            this.grpDirect.Text = "Direct relationship";
            // 
            // chkLazyDirect
            // 
            this.chkLazyDirect.AutoSize = true;
            this.chkLazyDirect.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkLazyDirect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkLazyDirect.ForeColor = System.Drawing.Color.Black;
            this.chkLazyDirect.Location = new System.Drawing.Point(29, 56);
            this.chkLazyDirect.Name = "chkLazyDirect";
            this.chkLazyDirect.Size = new System.Drawing.Size(92, 17);
            this.chkLazyDirect.TabIndex = 15;
            this.chkLazyDirect.Text = "LazyLoading: ";
            this.chkLazyDirect.UseVisualStyleBackColor = true;
            // 
            // chkNullableDirect
            // 
            this.chkNullableDirect.AutoSize = true;
            this.chkNullableDirect.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkNullableDirect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkNullableDirect.ForeColor = System.Drawing.Color.Black;
            this.chkNullableDirect.Location = new System.Drawing.Point(51, 79);
            this.chkNullableDirect.Name = "chkNullableDirect";
            this.chkNullableDirect.Size = new System.Drawing.Size(70, 17);
            this.chkNullableDirect.TabIndex = 14;
            this.chkNullableDirect.Text = "Nullable: ";
            this.chkNullableDirect.UseVisualStyleBackColor = true;
            // 
            // cmbCascStyleDirect
            // 
            this.cmbCascStyleDirect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCascStyleDirect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbCascStyleDirect.ForeColor = System.Drawing.Color.Black;
            this.cmbCascStyleDirect.FormattingEnabled = true;
            this.cmbCascStyleDirect.Location = new System.Drawing.Point(107, 29);
            this.cmbCascStyleDirect.Name = "cmbCascStyleDirect";
            this.cmbCascStyleDirect.Size = new System.Drawing.Size(134, 21);
            this.cmbCascStyleDirect.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(25, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Cascade style:";
            // 
            // Map_Props
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "Map_Props";
            this.Size = new System.Drawing.Size(666, 507);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnlView.ResumeLayout(false);
            this.pnlView.PerformLayout();
            this.pnlFlow.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpInverse.ResumeLayout(false);
            this.grpInverse.PerformLayout();
            this.grpDirect.ResumeLayout(false);
            this.grpDirect.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtClassName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtCollectionName;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblUpdInfo;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ComboBox cmbRelType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblRelInfo;
        private System.Windows.Forms.Button btnRelInfoSave;
        private System.Windows.Forms.Label lblTab;
        private System.Windows.Forms.ComboBox cmbCascStyleDirect;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblRel;
        private System.Windows.Forms.CheckBox chkGenInverse;
        private System.Windows.Forms.GroupBox grpInverse;
        private System.Windows.Forms.ComboBox cmbCascStyleInverse;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox grpDirect;
        private System.Windows.Forms.CheckBox chkNullableDirect;
        private System.Windows.Forms.CheckBox chkLazyInverse;
        private System.Windows.Forms.CheckBox chkLazyDirect;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkGenerate;
        private System.Windows.Forms.Panel pnlView;
        private System.Windows.Forms.FlowLayoutPanel pnlFlow;
        private System.Windows.Forms.ComboBox cmbKeyField1;
        private System.Windows.Forms.Button btnAddKeyField;
        private System.Windows.Forms.Label label4;
    }
}
