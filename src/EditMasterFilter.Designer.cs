using Velneto.RISr2.r2Common.Controls;
namespace Qualerex.MassScheduling.Filters
{
    partial class EditMasterFilter
    {
        #region Properties

        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo simpleInfo;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelSQL;
        private System.Windows.Forms.Button btnValidateSql;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox checkBoxActive;
        private System.Windows.Forms.RichTextBox richTextBoxSql;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
        private System.Windows.Forms.Label labelMessage;
        private System.ComponentModel.IContainer components = null;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;

        #endregion

        #region Methods


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.simpleInfo = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo();
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelSQL = new System.Windows.Forms.Label();
            this.btnValidateSql = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.checkBoxActive = new System.Windows.Forms.CheckBox();
            this.richTextBoxSql = new System.Windows.Forms.RichTextBox();
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // simpleInfo
            // 
            this.simpleInfo.Description = "";
            this.simpleInfo.Title = "My View 1";
            this.infoProvider.Items.Add(this.simpleInfo);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(66, 16);
            this.textBoxName.MaxLength = 100;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(631, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 19);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Name:";
            // 
            // labelSQL
            // 
            this.labelSQL.AutoSize = true;
            this.labelSQL.Location = new System.Drawing.Point(12, 58);
            this.labelSQL.Name = "labelSQL";
            this.labelSQL.Size = new System.Drawing.Size(31, 13);
            this.labelSQL.TabIndex = 3;
            this.labelSQL.Text = "SQL:";
            // 
            // btnValidateSql
            // 
            this.btnValidateSql.AutoSize = true;
            this.btnValidateSql.Location = new System.Drawing.Point(514, 338);
            this.btnValidateSql.Name = "btnValidateSql";
            this.btnValidateSql.Size = new System.Drawing.Size(79, 23);
            this.btnValidateSql.TabIndex = 4;
            this.btnValidateSql.Text = "Validate SQL";
            this.btnValidateSql.UseVisualStyleBackColor = true;
            this.btnValidateSql.Click += new System.EventHandler(this.btnValidateSql_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(614, 338);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSaveMasterFilter_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(698, 338);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnCloseMasterFilterEdit_Click);
            // 
            // checkBoxActive
            // 
            this.checkBoxActive.AutoSize = true;
            this.checkBoxActive.Checked = true;
            this.checkBoxActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxActive.Location = new System.Drawing.Point(718, 16);
            this.checkBoxActive.Name = "checkBoxActive";
            this.checkBoxActive.Size = new System.Drawing.Size(56, 17);
            this.checkBoxActive.TabIndex = 7;
            this.checkBoxActive.Text = "Active";
            this.checkBoxActive.UseVisualStyleBackColor = true;
            this.checkBoxActive.CheckedChanged += new System.EventHandler(this.checkBoxActive_CheckedChanged);
            // 
            // richTextBoxSql
            // 
            this.richTextBoxSql.Location = new System.Drawing.Point(66, 55);
            this.richTextBoxSql.Name = "richTextBoxSql";
            this.richTextBoxSql.Size = new System.Drawing.Size(707, 272);
            this.richTextBoxSql.TabIndex = 8;
            this.richTextBoxSql.Text = "";
            this.richTextBoxSql.TextChanged += new System.EventHandler(this.richTextBoxSql_TextChanged);
            // 
            // ultraToolTipManager
            // 
            this.ultraToolTipManager.ContainingControl = this;
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(58, 338);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(27, 13);
            this.labelMessage.TabIndex = 9;
            this.labelMessage.Text = "ssss";
            // 
            // EditMasterFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(786, 366);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.richTextBoxSql);
            this.Controls.Add(this.checkBoxActive);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.btnValidateSql);
            this.Controls.Add(this.labelSQL);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditMasterFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Master Filter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditMasterFilter_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
