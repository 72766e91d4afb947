using Dravidor.Business.Csla;

namespace Dravidor.Windows.Csla
{
    partial class FormConnectionStringEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.TxtTextBox txtMachineName;
        private System.Windows.Forms.CboComboBox cboDatabaseName;
        private System.Windows.Forms.TxtTextBox txtUserName;
        private System.Windows.Forms.CboComboBox cboInstanceName;
        private System.Windows.Forms.CtlRadioButton ctlSqlServerAuthentication;
        private System.Windows.Forms.CtlRadioButton ctlWindowsAuthentication;
        private System.Windows.Forms.TxtTextBox txtPassword;
        private System.Windows.Forms.BtnButton btnTest;
        private System.Windows.Forms.TxtTextBox txtName;
        private System.Windows.Forms.LblLabel lblArchived;
        private System.Windows.Forms.ChkToggle chkIsArchived;
        private System.Windows.Forms.BtnButton btnGenerateName;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.LblLabel lblName;
            System.Windows.Forms.LblLabel lblMachineName;
            System.Windows.Forms.LblLabel lblInstanceName;
            System.Windows.Forms.LblLabel lblAuthentication;
            System.Windows.Forms.LblLabel lblUserName;
            System.Windows.Forms.LblLabel lblPassword;
            System.Windows.Forms.LblLabel lblDatabaseName;
            this.txtMachineName = new System.Windows.Forms.TxtTextBox();
            this.cboDatabaseName = new System.Windows.Forms.CboComboBox();
            this.txtUserName = new System.Windows.Forms.TxtTextBox();
            this.cboInstanceName = new System.Windows.Forms.CboComboBox();
            this.ctlSqlServerAuthentication = new System.Windows.Forms.CtlRadioButton();
            this.ctlWindowsAuthentication = new System.Windows.Forms.CtlRadioButton();
            this.txtPassword = new System.Windows.Forms.TxtTextBox();
            this.btnTest = new System.Windows.Forms.BtnButton();
            this.txtName = new System.Windows.Forms.TxtTextBox();
            this.lblArchived = new System.Windows.Forms.LblLabel();
            this.chkIsArchived = new System.Windows.Forms.ChkToggle();
            this.btnGenerateName = new System.Windows.Forms.BtnButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            lblName = new System.Windows.Forms.LblLabel();
            lblMachineName = new System.Windows.Forms.LblLabel();
            lblInstanceName = new System.Windows.Forms.LblLabel();
            lblAuthentication = new System.Windows.Forms.LblLabel();
            lblUserName = new System.Windows.Forms.LblLabel();
            lblPassword = new System.Windows.Forms.LblLabel();
            lblDatabaseName = new System.Windows.Forms.LblLabel();
            ((System.ComponentModel.ISupportInitialize)(this.bindObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ewiProvider)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindObject
            // 
            this.bindObject.DataSource = typeof(ConnectionString);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnGenerateName);
            this.pnlMain.Controls.Add(this.lblArchived);
            this.pnlMain.Controls.Add(this.chkIsArchived);
            this.pnlMain.Controls.Add(this.txtName);
            this.pnlMain.Controls.Add(lblName);
            this.pnlMain.Controls.Add(this.txtMachineName);
            this.pnlMain.Controls.Add(this.cboDatabaseName);
            this.pnlMain.Controls.Add(this.txtUserName);
            this.pnlMain.Controls.Add(lblAuthentication);
            this.pnlMain.Controls.Add(lblUserName);
            this.pnlMain.Controls.Add(this.cboInstanceName);
            this.pnlMain.Controls.Add(this.ctlSqlServerAuthentication);
            this.pnlMain.Controls.Add(lblPassword);
            this.pnlMain.Controls.Add(this.ctlWindowsAuthentication);
            this.pnlMain.Controls.Add(lblMachineName);
            this.pnlMain.Controls.Add(this.txtPassword);
            this.pnlMain.Controls.Add(lblInstanceName);
            this.pnlMain.Controls.Add(this.btnTest);
            this.pnlMain.Controls.Add(lblDatabaseName);
            this.pnlMain.Size = new System.Drawing.Size(643, 301);
            // 
            // pnlBottomBaseDialog
            // 
            this.pnlBottomBaseDialog.Location = new System.Drawing.Point(0, 301);
            this.pnlBottomBaseDialog.Size = new System.Drawing.Size(643, 35);
            // 
            // lblAuthentication
            // 
            lblAuthentication.AutoSize = true;
            lblAuthentication.Location = new System.Drawing.Point(9, 142);
            lblAuthentication.Name = "lblAuthentication";
            lblAuthentication.Size = new System.Drawing.Size(89, 15);
            lblAuthentication.TabIndex = 9;
            lblAuthentication.Text = "Authentication:";
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Location = new System.Drawing.Point(27, 222);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(60, 15);
            lblPassword.TabIndex = 14;
            lblPassword.Text = "Password:";
            // 
            // lblUserName
            // 
            lblUserName.AutoSize = true;
            lblUserName.Location = new System.Drawing.Point(27, 193);
            lblUserName.Name = "lblUserName";
            lblUserName.Size = new System.Drawing.Size(66, 15);
            lblUserName.TabIndex = 12;
            lblUserName.Text = "User name:";
            // 
            // lblMachineName
            // 
            lblMachineName.AutoSize = true;
            lblMachineName.Location = new System.Drawing.Point(9, 56);
            lblMachineName.Name = "lblMachineName";
            lblMachineName.Size = new System.Drawing.Size(89, 15);
            lblMachineName.TabIndex = 3;
            lblMachineName.Text = "Machine name:";
            // 
            // lblInstanceName
            // 
            lblInstanceName.AutoSize = true;
            lblInstanceName.Location = new System.Drawing.Point(9, 85);
            lblInstanceName.Name = "lblInstanceName";
            lblInstanceName.Size = new System.Drawing.Size(87, 15);
            lblInstanceName.TabIndex = 5;
            lblInstanceName.Text = "Instance name:";
            // 
            // lblDatabaseName
            // 
            lblDatabaseName.AutoSize = true;
            lblDatabaseName.Location = new System.Drawing.Point(9, 114);
            lblDatabaseName.Name = "lblDatabaseName";
            lblDatabaseName.Size = new System.Drawing.Size(91, 15);
            lblDatabaseName.TabIndex = 7;
            lblDatabaseName.Text = "Database name:";
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Location = new System.Drawing.Point(9, 15);
            lblName.Name = "lblName";
            lblName.Size = new System.Drawing.Size(42, 15);
            lblName.TabIndex = 0;
            lblName.Text = "Name:";
            // 
            // txtMachineName
            // 
            this.txtMachineName.Editable = true;
            this.txtMachineName.Location = new System.Drawing.Point(150, 53);
            this.txtMachineName.Name = "txtMachineName";
            this.txtMachineName.Size = new System.Drawing.Size(400, 23);
            this.txtMachineName.TabIndex = 4;
            // 
            // cboDatabaseName
            // 
            this.cboDatabaseName.FormattingEnabled = true;
            this.cboDatabaseName.Items.AddRange(new object[] {
            "CadTracker"});
            this.cboDatabaseName.Location = new System.Drawing.Point(150, 111);
            this.cboDatabaseName.Name = "cboDatabaseName";
            this.cboDatabaseName.Size = new System.Drawing.Size(230, 23);
            this.cboDatabaseName.TabIndex = 8;
            // 
            // txtUserName
            // 
            this.txtUserName.Editable = true;
            this.txtUserName.Location = new System.Drawing.Point(150, 190);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(230, 23);
            this.txtUserName.TabIndex = 13;
            // 
            // cboInstanceName
            // 
            this.cboInstanceName.FormattingEnabled = true;
            this.cboInstanceName.Location = new System.Drawing.Point(150, 82);
            this.cboInstanceName.Name = "cboInstanceName";
            this.cboInstanceName.Size = new System.Drawing.Size(230, 23);
            this.cboInstanceName.TabIndex = 6;
            // 
            // ctlSqlServerAuthentication
            // 
            this.ctlSqlServerAuthentication.AutoSize = true;
            this.ctlSqlServerAuthentication.Checked = true;
            this.ctlSqlServerAuthentication.Location = new System.Drawing.Point(150, 165);
            this.ctlSqlServerAuthentication.Name = "ctlSqlServerAuthentication";
            this.ctlSqlServerAuthentication.Size = new System.Drawing.Size(163, 19);
            this.ctlSqlServerAuthentication.TabIndex = 11;
            this.ctlSqlServerAuthentication.TabStop = true;
            this.ctlSqlServerAuthentication.Text = "SQL Server Authentication";
            // 
            // ctlWindowsAuthentication
            // 
            this.ctlWindowsAuthentication.AutoSize = true;
            this.ctlWindowsAuthentication.Location = new System.Drawing.Point(150, 140);
            this.ctlWindowsAuthentication.Name = "ctlWindowsAuthentication";
            this.ctlWindowsAuthentication.Size = new System.Drawing.Size(156, 19);
            this.ctlWindowsAuthentication.TabIndex = 10;
            this.ctlWindowsAuthentication.Text = "Windows Authentication";
            // 
            // txtPassword
            // 
            this.txtPassword.Editable = true;
            this.txtPassword.Location = new System.Drawing.Point(150, 219);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(230, 23);
            this.txtPassword.TabIndex = 15;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnTest
            // 
            this.btnTest.Image = global::Dravidor.Windows.Csla.Properties.Resources.Database32;
            this.btnTest.Location = new System.Drawing.Point(450, 134);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(100, 108);
            this.btnTest.TabIndex = 16;
            this.btnTest.Text = "&Test\r\nconnection";
            this.btnTest.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnTest.UseVisualStyleBackColor = false;
            this.btnTest.Click += new System.EventHandler(this.TestConnection);
            // 
            // txtName
            // 
            this.txtName.Editable = true;
            this.ewiProvider.SetIconPadding(this.txtName, 23);
            this.txtName.Location = new System.Drawing.Point(150, 12);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(400, 23);
            this.txtName.TabIndex = 1;
            // 
            // lblArchived
            // 
            this.lblArchived.AutoSize = true;
            this.lblArchived.Location = new System.Drawing.Point(9, 264);
            this.lblArchived.Name = "lblArchived";
            this.lblArchived.Size = new System.Drawing.Size(57, 15);
            this.lblArchived.TabIndex = 17;
            this.lblArchived.Text = "Archived:";
            // 
            // chkIsArchived
            // 
            this.chkIsArchived.BackColor = System.Drawing.SystemColors.Control;
            this.chkIsArchived.Location = new System.Drawing.Point(150, 260);
            this.chkIsArchived.Name = "chkIsArchived";
            this.chkIsArchived.Size = new System.Drawing.Size(75, 23);
            this.chkIsArchived.TabIndex = 18;
            this.chkIsArchived.Text = "No";
            this.chkIsArchived.TextDisplay = global::Dravidor.Business.BoolDisplay.YesNo;
            this.chkIsArchived.UseVisualStyleBackColor = false;
            // 
            // btnGenerateName
            // 
            this.btnGenerateName.Image = global::Dravidor.Windows.Csla.Properties.Resources.Reset16;
            this.btnGenerateName.IsLightweight = true;
            this.btnGenerateName.Location = new System.Drawing.Point(550, 12);
            this.btnGenerateName.Name = "btnGenerateName";
            this.btnGenerateName.Size = new System.Drawing.Size(23, 23);
            this.btnGenerateName.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnGenerateName, "Generate name");
            this.btnGenerateName.UseVisualStyleBackColor = false;
            this.btnGenerateName.Click += new System.EventHandler(this.GenerateName);
            // 
            // FormConnectionStringEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(643, 336);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConnectionStringEdit";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Connection String";
            ((System.ComponentModel.ISupportInitialize)(this.bindObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ewiProvider)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
