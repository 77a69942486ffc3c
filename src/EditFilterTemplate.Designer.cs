namespace Qualerex.MassScheduling.Filters
{
     partial class EditFilterTemplate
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
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.checkBoxSetasDefault = new System.Windows.Forms.CheckBox();
            this.checkBoxActive = new System.Windows.Forms.CheckBox();
            this.comboBoxMasterFilters = new System.Windows.Forms.ComboBox();
            this.btnAddField = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBoxFilterFeilds = new System.Windows.Forms.GroupBox();
            this.filtersContainerPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelMasterFilter = new System.Windows.Forms.Label();
            this.masterFiltersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
            this.simpleInfo = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo();
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.labelMessage = new System.Windows.Forms.Label();

            this.groupBoxFilterFeilds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.masterFiltersBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(115, 10);
            this.nameTextBox.MaxLength = 99;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(202, 20);
            this.nameTextBox.TabIndex = 0;
            this.nameTextBox.TextChanged += new System.EventHandler(this.nameTextBox_TextChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 13);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(35, 13);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Name";
            // 
            // checkBoxSetasDefault
            // 
            this.checkBoxSetasDefault.AutoSize = true;
            this.checkBoxSetasDefault.Location = new System.Drawing.Point(115, 36);
            this.checkBoxSetasDefault.Name = "checkBoxSetasDefault";
            this.checkBoxSetasDefault.Size = new System.Drawing.Size(140, 17);
            this.checkBoxSetasDefault.TabIndex = 1;
            this.checkBoxSetasDefault.Text = "Set as Default Template";
            this.checkBoxSetasDefault.UseVisualStyleBackColor = true;
            this.checkBoxSetasDefault.CheckedChanged += new System.EventHandler(this.checkBoxSetasDefault_CheckedChanged);
            // 
            // checkBoxActive
            // 
            this.checkBoxActive.Checked = true;
            this.checkBoxActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxActive.Location = new System.Drawing.Point(115, 59);
            this.checkBoxActive.Name = "checkBoxActive";
            this.checkBoxActive.Size = new System.Drawing.Size(80, 17);
            this.checkBoxActive.TabIndex = 2;
            this.checkBoxActive.Text = "Active";
            this.checkBoxActive.UseVisualStyleBackColor = true;
            this.checkBoxActive.CheckedChanged += new System.EventHandler(this.checkBoxActive_CheckedChanged);
            // 
            // comboBoxMasterFilters
            // 
            this.comboBoxMasterFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMasterFilters.FormattingEnabled = true;
            this.comboBoxMasterFilters.Location = new System.Drawing.Point(115, 82);
            this.comboBoxMasterFilters.Name = "comboBoxMasterFilters";
            this.comboBoxMasterFilters.Size = new System.Drawing.Size(202, 21);
            this.comboBoxMasterFilters.TabIndex = 3;
            // 
            // btnAddField
            // 
            this.btnAddField.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnAddField.Location = new System.Drawing.Point(9, 510);
            this.btnAddField.Name = "btnAddField";
            this.btnAddField.Size = new System.Drawing.Size(75, 23);
            this.btnAddField.TabIndex = 11;
            this.btnAddField.Text = "Add Field";
            this.btnAddField.UseVisualStyleBackColor = true;
            this.btnAddField.Click += new System.EventHandler(this.btnAddField_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSave.Location = new System.Drawing.Point(254, 510);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(335, 510);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // groupBoxFilterFeilds
            // 
            this.groupBoxFilterFeilds.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.groupBoxFilterFeilds.Controls.Add(this.filtersContainerPanel);
            this.groupBoxFilterFeilds.Location = new System.Drawing.Point(9, 113);
            this.groupBoxFilterFeilds.Name = "groupBoxFilterFeilds";
            this.groupBoxFilterFeilds.Size = new System.Drawing.Size(401, 391);
            this.groupBoxFilterFeilds.TabIndex = 14;
            this.groupBoxFilterFeilds.TabStop = false;
            this.groupBoxFilterFeilds.Text = "Screening Group Filters";
            // 
            // filtersContainerPanel
            // 
            this.filtersContainerPanel.AutoScroll = true;
            this.filtersContainerPanel.ColumnCount = 1;
            this.filtersContainerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.filtersContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filtersContainerPanel.Location = new System.Drawing.Point(3, 16);
            this.filtersContainerPanel.Name = "filtersContainerPanel";
            this.filtersContainerPanel.Size = new System.Drawing.Size(395, 372);
            this.filtersContainerPanel.TabIndex = 0;
            // 
            // labelMasterFilter
            // 
            this.labelMasterFilter.AutoSize = true;
            this.labelMasterFilter.Location = new System.Drawing.Point(12, 85);
            this.labelMasterFilter.Name = "labelMasterFilter";
            this.labelMasterFilter.Size = new System.Drawing.Size(64, 13);
            this.labelMasterFilter.TabIndex = 15;
            this.labelMasterFilter.Text = "Master Filter";
            // 
            // infoProvider
            // 
            this.simpleInfo.Description = "";
            this.simpleInfo.Title = "My View 1";
            this.infoProvider.Items.Add(this.simpleInfo);
            // 
            // ultraToolTipManager
            // 
            this.ultraToolTipManager.ContainingControl = this;
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(292, 47);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(35, 13);
            this.labelMessage.TabIndex = 16;
            this.labelMessage.Text = "label1";
            // 
            // EditFilterTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 539);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.labelMasterFilter);
            this.Controls.Add(this.groupBoxFilterFeilds);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnAddField);
            this.Controls.Add(this.comboBoxMasterFilters);
            this.Controls.Add(this.checkBoxActive);
            this.Controls.Add(this.checkBoxSetasDefault);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.labelName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditFilterTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Screening Group Template";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditFilterTemplate_FormClosing);
            this.groupBoxFilterFeilds.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.masterFiltersBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.CheckBox checkBoxSetasDefault;
        private System.Windows.Forms.CheckBox checkBoxActive;
        private System.Windows.Forms.ComboBox comboBoxMasterFilters;
        private System.Windows.Forms.Button btnAddField;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox groupBoxFilterFeilds;
        private System.Windows.Forms.TableLayoutPanel filtersContainerPanel;
        private System.Windows.Forms.Label labelMasterFilter;
        private System.Windows.Forms.BindingSource masterFiltersBindingSource;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo simpleInfo;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
        private System.Windows.Forms.Label labelMessage;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;
    }
}
