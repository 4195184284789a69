namespace Autodesk.Consulting.C3D.Aquaplaning {
    partial class frmSelectFeatureLine {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblFeatureLines = new System.Windows.Forms.Label();
            this.lstFeatureLines = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFeatureLines
            // 
            this.lblFeatureLines.AutoSize = true;
            this.lblFeatureLines.Location = new System.Drawing.Point(12, 9);
            this.lblFeatureLines.Name = "lblFeatureLines";
            this.lblFeatureLines.Size = new System.Drawing.Size(190, 13);
            this.lblFeatureLines.TabIndex = 0;
            this.lblFeatureLines.Text = "Feature lines under the pick box:";
            // 
            // lstFeatureLines
            // 
            this.lstFeatureLines.FormattingEnabled = true;
            this.lstFeatureLines.Location = new System.Drawing.Point(12, 28);
            this.lstFeatureLines.Name = "lstFeatureLines";
            this.lstFeatureLines.Size = new System.Drawing.Size(260, 121);
            this.lstFeatureLines.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(197, 158);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmSelectFeatureLine
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 193);
            this.Controls.Add(this.lblFeatureLines);
            this.Controls.Add(this.lstFeatureLines);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectFeatureLine";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Feature Line";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectFeatureLine_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFeatureLines;
        private System.Windows.Forms.ListBox lstFeatureLines;
        private System.Windows.Forms.Button btnOK;
    }
}
