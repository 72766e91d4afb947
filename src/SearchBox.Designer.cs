using System;
using Dravidor.Business;
using Csla;
using Dravidor.Business.Csla;
using System.Security.Permissions;

namespace Dravidor.Windows.Csla
{
    partial class SearchBox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txtSearch = new System.Windows.Forms.TxtCue();
            this.pnlBorder = new System.Windows.Forms.Panel();
            this.pnlInner = new System.Windows.Forms.Panel();
            this.pnlTextBox = new System.Windows.Forms.Panel();
            this.btnClear = new System.Windows.Forms.BtnLightweight();
            this.lblSearch = new System.Windows.Forms.LblLabel();
            this.btnMenu = new Dravidor.Windows.Csla.CtlSelectableStrings();
            this.pnlBorder.SuspendLayout();
            this.pnlInner.SuspendLayout();
            this.pnlTextBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSearch
            // 
            this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSearch.Cue = "Search";
            this.txtSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtSearch.Editable = true;
            this.txtSearch.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtSearch.Location = new System.Drawing.Point(5, 2);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(117, 16);
            this.txtSearch.TabIndex = 0;
            this.toolTip.SetToolTip(this.txtSearch, "Type to search");
            this.txtSearch.Click += new System.EventHandler(this.OnTextChanged);
            this.txtSearch.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.txtSearch.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnTextPreviewKeyDown);
            // 
            // pnlBorder
            // 
            this.pnlBorder.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlBorder.Controls.Add(this.pnlInner);
            this.pnlBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBorder.Location = new System.Drawing.Point(0, 0);
            this.pnlBorder.Name = "pnlBorder";
            this.pnlBorder.Padding = new System.Windows.Forms.Padding(1);
            this.pnlBorder.Size = new System.Drawing.Size(185, 23);
            this.pnlBorder.TabIndex = 1;
            // 
            // pnlInner
            // 
            this.pnlInner.BackColor = System.Drawing.SystemColors.Window;
            this.pnlInner.Controls.Add(this.pnlTextBox);
            this.pnlInner.Controls.Add(this.btnClear);
            this.pnlInner.Controls.Add(this.lblSearch);
            this.pnlInner.Controls.Add(this.btnMenu);
            this.pnlInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInner.Location = new System.Drawing.Point(1, 1);
            this.pnlInner.Name = "pnlInner";
            this.pnlInner.Size = new System.Drawing.Size(183, 21);
            this.pnlInner.TabIndex = 0;
            // 
            // pnlTextBox
            // 
            this.pnlTextBox.Controls.Add(this.txtSearch);
            this.pnlTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTextBox.Location = new System.Drawing.Point(0, 0);
            this.pnlTextBox.Name = "pnlTextBox";
            this.pnlTextBox.Padding = new System.Windows.Forms.Padding(5, 2, 0, 0);
            this.pnlTextBox.Size = new System.Drawing.Size(122, 21);
            this.pnlTextBox.TabIndex = 5;
            // 
            // btnClear
            // 
            this.btnClear.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClear.Image = global::Dravidor.Windows.Csla.Properties.Resources.Close16;
            this.btnClear.IsLightweight = true;
            this.btnClear.Location = new System.Drawing.Point(122, 0);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(23, 21);
            this.btnClear.TabIndex = 1;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.Clear);
            // 
            // lblSearch
            // 
            this.lblSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblSearch.Image = global::Dravidor.Windows.Csla.Properties.Resources.Search16;
            this.lblSearch.Location = new System.Drawing.Point(145, 0);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(23, 21);
            this.lblSearch.TabIndex = 2;
            // 
            // btnMenu
            // 
            this.btnMenu.AlignRight = true;
            this.btnMenu.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnMenu.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnMenu.Location = new System.Drawing.Point(168, 0);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new System.Drawing.Size(15, 21);
            this.btnMenu.TabIndex = 2;
            this.btnMenu.TabStop = false;
            // 
            // SearchBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.pnlBorder);
            this.MinimumSize = new System.Drawing.Size(100, 23);
            this.Name = "SearchBox";
            this.Size = new System.Drawing.Size(185, 23);
            this.Enter += new System.EventHandler(this.OnSearchBoxEnter);
            this.Leave += new System.EventHandler(this.OnSearchBoxLeave);
            this.pnlBorder.ResumeLayout(false);
            this.pnlInner.ResumeLayout(false);
            this.pnlTextBox.ResumeLayout(false);
            this.pnlTextBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.LblLabel lblSearch;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TxtCue txtSearch;
        private System.Windows.Forms.Panel pnlInner;
        private System.Windows.Forms.Panel pnlBorder;
        private System.Windows.Forms.Panel pnlTextBox;
        private Dravidor.Windows.Csla.CtlSelectableStrings btnMenu;
        private System.Windows.Forms.BtnLightweight btnClear;
    }
}
