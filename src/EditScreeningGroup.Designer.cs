namespace Qualerex.MassScheduling.Filters
{
    partial class EditScreeningGroup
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtScreeningGroupName = new System.Windows.Forms.TextBox();
            this.lblScreeningGroupName = new System.Windows.Forms.Label();
            this.lblScreeningGroupDescription = new System.Windows.Forms.Label();
            this.txtScreeningGroupDescription = new System.Windows.Forms.TextBox();
            this.lblScreeningGroupExtraField = new System.Windows.Forms.Label();
            this.txtExtraField = new System.Windows.Forms.RichTextBox();
            this.cbScreeningGroupRoundNumber = new System.Windows.Forms.ComboBox();
            this.lblScreeningGroupRroundNumber = new System.Windows.Forms.Label();
            this.lblScreenGroupTemplate = new System.Windows.Forms.Label();
            this.cbScreeningGroupTemplate = new System.Windows.Forms.ComboBox();
            this.gpScreeningGroupFilters = new System.Windows.Forms.GroupBox();
            this.pnlScreenGroupFilters = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMainControls = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnFormAction = new System.Windows.Forms.Button();
            this.btnOpenMasterFilters = new System.Windows.Forms.Button();
            this.btnOpenTemplates = new System.Windows.Forms.Button();
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.gpScreeningGroupFilters.SuspendLayout();
            this.pnlMainControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtScreeningGroupName
            // 
            this.txtScreeningGroupName.Location = new System.Drawing.Point(80, 14);
            this.txtScreeningGroupName.Name = "txtScreeningGroupName";
            this.txtScreeningGroupName.Size = new System.Drawing.Size(312, 20);
            this.txtScreeningGroupName.TabIndex = 0;
            // 
            // lblScreeningGroupName
            // 
            this.lblScreeningGroupName.AccessibleName = "JustTranslate";
            this.lblScreeningGroupName.AutoSize = true;
            this.lblScreeningGroupName.Location = new System.Drawing.Point(26, 34);
            this.lblScreeningGroupName.Name = "lblScreeningGroupName";
            this.lblScreeningGroupName.Size = new System.Drawing.Size(35, 13);
            this.lblScreeningGroupName.TabIndex = 100;
            this.lblScreeningGroupName.Text = "Name";
            // 
            // lblScreeningGroupDescription
            // 
            this.lblScreeningGroupDescription.AccessibleName = "JustTranslate";
            this.lblScreeningGroupDescription.AutoSize = true;
            this.lblScreeningGroupDescription.Location = new System.Drawing.Point(26, 63);
            this.lblScreeningGroupDescription.Name = "lblScreeningGroupDescription";
            this.lblScreeningGroupDescription.Size = new System.Drawing.Size(60, 13);
            this.lblScreeningGroupDescription.TabIndex = 300;
            this.lblScreeningGroupDescription.Text = "Description";
            // 
            // txtScreeningGroupDescription
            // 
            this.txtScreeningGroupDescription.Location = new System.Drawing.Point(80, 43);
            this.txtScreeningGroupDescription.Multiline = true;
            this.txtScreeningGroupDescription.Name = "txtScreeningGroupDescription";
            this.txtScreeningGroupDescription.Size = new System.Drawing.Size(312, 20);
            this.txtScreeningGroupDescription.TabIndex = 1;
            this.txtScreeningGroupDescription.TextChanged += new System.EventHandler(this.txtScreeningGroupDescription_TextChanged);
            // 
            // lblScreeningGroupExtraField
            // 
            this.lblScreeningGroupExtraField.AccessibleName = "JustTranslate";
            this.lblScreeningGroupExtraField.AutoSize = true;
            this.lblScreeningGroupExtraField.Location = new System.Drawing.Point(26, 121);
            this.lblScreeningGroupExtraField.Name = "lblScreeningGroupExtraField";
            this.lblScreeningGroupExtraField.Size = new System.Drawing.Size(56, 13);
            this.lblScreeningGroupExtraField.TabIndex = 500;
            this.lblScreeningGroupExtraField.Text = "Extra Field";
            // 
            // txtExtraField
            // 
            this.txtExtraField.Location = new System.Drawing.Point(80, 101);
            this.txtExtraField.Name = "txtExtraField";
            this.txtExtraField.Size = new System.Drawing.Size(312, 20);
            this.txtExtraField.TabIndex = 3;
            this.txtExtraField.Text = "";
            // 
            // cbScreeningGroupRoundNumber
            // 
            this.cbScreeningGroupRoundNumber.AccessibleName = "JustTranslate";
            this.cbScreeningGroupRoundNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScreeningGroupRoundNumber.FormattingEnabled = true;
            this.cbScreeningGroupRoundNumber.Location = new System.Drawing.Point(80, 72);
            this.cbScreeningGroupRoundNumber.Name = "cbScreeningGroupRoundNumber";
            this.cbScreeningGroupRoundNumber.Size = new System.Drawing.Size(312, 21);
            this.cbScreeningGroupRoundNumber.TabIndex = 2;
            // 
            // lblScreeningGroupRroundNumber
            // 
            this.lblScreeningGroupRroundNumber.AccessibleName = "JustTranslate";
            this.lblScreeningGroupRroundNumber.AutoSize = true;
            this.lblScreeningGroupRroundNumber.Location = new System.Drawing.Point(26, 92);
            this.lblScreeningGroupRroundNumber.Name = "lblScreeningGroupRroundNumber";
            this.lblScreeningGroupRroundNumber.Size = new System.Drawing.Size(53, 13);
            this.lblScreeningGroupRroundNumber.TabIndex = 7;
            this.lblScreeningGroupRroundNumber.Text = "Round Nr";
            // 
            // lblScreenGroupTemplate
            // 
            this.lblScreenGroupTemplate.AccessibleName = "JustTranslate";
            this.lblScreenGroupTemplate.AutoSize = true;
            this.lblScreenGroupTemplate.Location = new System.Drawing.Point(26, 150);
            this.lblScreenGroupTemplate.Name = "lblScreenGroupTemplate";
            this.lblScreenGroupTemplate.Size = new System.Drawing.Size(51, 13);
            this.lblScreenGroupTemplate.TabIndex = 50;
            this.lblScreenGroupTemplate.Text = "Template";
            // 
            // cbScreeningGroupTemplate
            // 
            this.cbScreeningGroupTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScreeningGroupTemplate.Enabled = false;
            this.cbScreeningGroupTemplate.FormattingEnabled = true;
            this.cbScreeningGroupTemplate.Location = new System.Drawing.Point(80, 130);
            this.cbScreeningGroupTemplate.Name = "cbScreeningGroupTemplate";
            this.cbScreeningGroupTemplate.Size = new System.Drawing.Size(312, 21);
            this.cbScreeningGroupTemplate.TabIndex = 4;
            // 
            // gpScreeningGroupFilters
            // 
            this.gpScreeningGroupFilters.AccessibleName = "JustTranslate";
            this.gpScreeningGroupFilters.Controls.Add(this.pnlScreenGroupFilters);
            this.gpScreeningGroupFilters.Location = new System.Drawing.Point(19, 189);
            this.gpScreeningGroupFilters.Name = "gpScreeningGroupFilters";
            this.gpScreeningGroupFilters.Size = new System.Drawing.Size(401, 382);
            this.gpScreeningGroupFilters.TabIndex = 8;
            this.gpScreeningGroupFilters.TabStop = false;
            this.gpScreeningGroupFilters.Text = "Screening Group Filters";
            // 
            // pnlScreenGroupFilters
            // 
            this.pnlScreenGroupFilters.AutoScroll = true;
            this.pnlScreenGroupFilters.ColumnCount = 1;
            this.pnlScreenGroupFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlScreenGroupFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlScreenGroupFilters.Location = new System.Drawing.Point(3, 16);
            this.pnlScreenGroupFilters.Name = "pnlScreenGroupFilters";
            this.pnlScreenGroupFilters.Size = new System.Drawing.Size(395, 363);
            this.pnlScreenGroupFilters.TabIndex = 1;
            // 
            // pnlMainControls
            // 
            this.pnlMainControls.Controls.Add(this.txtScreeningGroupName);
            this.pnlMainControls.Controls.Add(this.txtScreeningGroupDescription);
            this.pnlMainControls.Controls.Add(this.cbScreeningGroupTemplate);
            this.pnlMainControls.Controls.Add(this.cbScreeningGroupRoundNumber);
            this.pnlMainControls.Controls.Add(this.txtExtraField);
            this.pnlMainControls.Location = new System.Drawing.Point(19, 17);
            this.pnlMainControls.Name = "pnlMainControls";
            this.pnlMainControls.Size = new System.Drawing.Size(400, 166);
            this.pnlMainControls.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "JustTranslate";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(344, 576);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 400;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnFormAction
            // 
            this.btnFormAction.AccessibleName = "UI.MassScheduling.EditCreateScreenGroup";
            this.btnFormAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFormAction.Location = new System.Drawing.Point(263, 576);
            this.btnFormAction.Name = "btnFormAction";
            this.btnFormAction.Size = new System.Drawing.Size(75, 23);
            this.btnFormAction.TabIndex = 300;
            this.btnFormAction.Text = "CreateSave";
            this.btnFormAction.UseVisualStyleBackColor = true;
            this.btnFormAction.Click += new System.EventHandler(this.btnFormAction_Click);
            // 
            // btnOpenMasterFilters
            // 
            this.btnOpenMasterFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOpenMasterFilters.Location = new System.Drawing.Point(19, 576);
            this.btnOpenMasterFilters.Name = "btnOpenMasterFilters";
            this.btnOpenMasterFilters.Size = new System.Drawing.Size(100, 23);
            this.btnOpenMasterFilters.TabIndex = 200;
            this.btnOpenMasterFilters.Text = "Master Filters";
            this.btnOpenMasterFilters.UseVisualStyleBackColor = true;
            this.btnOpenMasterFilters.Click += new System.EventHandler(this.btnOpenMasterFilters_Click);
            // 
            // btnOpenTemplates
            // 
            this.btnOpenTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOpenTemplates.Location = new System.Drawing.Point(125, 576);
            this.btnOpenTemplates.Name = "btnOpenTemplates";
            this.btnOpenTemplates.Size = new System.Drawing.Size(100, 23);
            this.btnOpenTemplates.TabIndex = 201;
            this.btnOpenTemplates.Text = "Templates";
            this.btnOpenTemplates.UseVisualStyleBackColor = true;
            this.btnOpenTemplates.Click += new System.EventHandler(this.btnOpenTemplates_Click);
            // 
            // ultraToolTipManager
            // 
            this.ultraToolTipManager.ContainingControl = this;
            // 
            // EditScreeningGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(439, 601);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnFormAction);
            this.Controls.Add(this.btnOpenMasterFilters);
            this.Controls.Add(this.btnOpenTemplates);
            this.Controls.Add(this.gpScreeningGroupFilters);
            this.Controls.Add(this.lblScreenGroupTemplate);
            this.Controls.Add(this.lblScreeningGroupRroundNumber);
            this.Controls.Add(this.lblScreeningGroupExtraField);
            this.Controls.Add(this.lblScreeningGroupDescription);
            this.Controls.Add(this.lblScreeningGroupName);
            this.Controls.Add(this.pnlMainControls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditScreeningGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "!!!(Add Edit View Screening Group - change caption)!!!";
            this.Load += new System.EventHandler(this.EditScreeningGroup_Load);
            this.gpScreeningGroupFilters.ResumeLayout(false);
            this.pnlMainControls.ResumeLayout(false);
            this.pnlMainControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtScreeningGroupName;
        private System.Windows.Forms.Label lblScreeningGroupName;
        private System.Windows.Forms.Label lblScreeningGroupDescription;
        private System.Windows.Forms.TextBox txtScreeningGroupDescription;
        private System.Windows.Forms.Label lblScreeningGroupExtraField;
        private System.Windows.Forms.RichTextBox txtExtraField;
        private System.Windows.Forms.ComboBox cbScreeningGroupRoundNumber;
        private System.Windows.Forms.Label lblScreeningGroupRroundNumber;
        private System.Windows.Forms.Label lblScreenGroupTemplate;
        private System.Windows.Forms.ComboBox cbScreeningGroupTemplate;
        private System.Windows.Forms.GroupBox gpScreeningGroupFilters;
        private System.Windows.Forms.Panel pnlMainControls;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnFormAction;
        private System.Windows.Forms.Button btnOpenMasterFilters;
        private System.Windows.Forms.Button btnOpenTemplates;
        private System.Windows.Forms.TableLayoutPanel pnlScreenGroupFilters;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
    }
}
