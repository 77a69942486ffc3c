using Velneto.RISr2.r2Common.ControlIntercept;

namespace Qualerex.MassScheduling.Filters
{
    partial class PdfPreview
    {
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnDistributeCurrent;
        private System.Windows.Forms.Panel pnlPdf;
        private System.Windows.Forms.Button btnRegenerate;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.btnDistributeCurrent = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlPdf = new System.Windows.Forms.Panel();
            this.btnRegenerate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ultraToolTipManager
            // 
            this.ultraToolTipManager.ContainingControl = this;
            // 
            // btnDistributeCurrent
            // 
            this.btnDistributeCurrent.Location = new System.Drawing.Point(552, 789);
            this.btnDistributeCurrent.Name = "btnDistributeCurrent";
            this.btnDistributeCurrent.Size = new System.Drawing.Size(75, 23);
            this.btnDistributeCurrent.TabIndex = 4;
            this.btnDistributeCurrent.Text = GUIIntercept.ApplyTranslation("Distribute");
            this.btnDistributeCurrent.UseVisualStyleBackColor = true;
            this.btnDistributeCurrent.Click += new System.EventHandler(this.btnPrintCurrent_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(633, 789);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = GUIIntercept.ApplyTranslation("Close");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlPdf
            // 
            this.pnlPdf.Location = new System.Drawing.Point(22, 12);
            this.pnlPdf.Name = "pnlPdf";
            this.pnlPdf.Size = new System.Drawing.Size(686, 756);
            this.pnlPdf.TabIndex = 7;
            // 
            // btnRegenerate
            // 
            this.btnRegenerate.Location = new System.Drawing.Point(466, 789);
            this.btnRegenerate.Name = "btnRegenerate";
            this.btnRegenerate.Size = new System.Drawing.Size(80, 23);
            this.btnRegenerate.TabIndex = 8;
            this.btnRegenerate.Text = GUIIntercept.ApplyTranslation("Regenerate");
            this.btnRegenerate.UseVisualStyleBackColor = true;
            this.btnRegenerate.Click += new System.EventHandler(this.btnRegenerate_Click);
            // 
            // PdfPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 826);
            this.ControlBox = false;
            this.Controls.Add(this.btnRegenerate);
            this.Controls.Add(this.pnlPdf);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDistributeCurrent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimizeBox = false;
            this.Name = "PdfPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.PdfViewer_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
