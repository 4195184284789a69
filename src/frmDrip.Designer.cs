namespace Autodesk.Consulting.C3D.Aquaplaning {
    partial class frmDrip {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDrip));
            this.lblSurface = new System.Windows.Forms.Label();
            this.cmbSurface = new System.Windows.Forms.ComboBox();
            this.btnDrip = new System.Windows.Forms.Button();
            this.grpAquaplaning = new System.Windows.Forms.GroupBox();
            this.chkFriction = new System.Windows.Forms.CheckBox();
            this.lblFriction = new System.Windows.Forms.Label();
            this.cmbDesignSpeed = new System.Windows.Forms.ComboBox();
            this.lblDesignSpeed = new System.Windows.Forms.Label();
            this.btnTerminator = new System.Windows.Forms.Button();
            this.lblAquaplaningCalcs2 = new System.Windows.Forms.Label();
            this.lblAquaplaningCalcs1 = new System.Windows.Forms.Label();
            this.lblAquaplaningResult = new System.Windows.Forms.Label();
            this.lblLimit = new System.Windows.Forms.Label();
            this.txtLimit = new System.Windows.Forms.TextBox();
            this.lblIntensity = new System.Windows.Forms.Label();
            this.txtIntensity = new System.Windows.Forms.TextBox();
            this.lblTextureDepth = new System.Windows.Forms.Label();
            this.txtTextureDepth = new System.Windows.Forms.TextBox();
            this.lblIntersect = new System.Windows.Forms.Label();
            this.lblTerminator = new System.Windows.Forms.Label();
            this.txtIntersection = new System.Windows.Forms.TextBox();
            this.txtTerminator = new System.Windows.Forms.TextBox();
            this.lblWarnings = new System.Windows.Forms.Label();
            this.lblCoordinates = new System.Windows.Forms.Label();
            this.txtCoordX = new System.Windows.Forms.TextBox();
            this.txtCoordY = new System.Windows.Forms.TextBox();
            this.lblX = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            this.btnPoint = new System.Windows.Forms.Button();
            this.btnReport = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.grpNotifications = new System.Windows.Forms.GroupBox();
            this.grpAquaplaning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.grpNotifications.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSurface
            // 
            this.lblSurface.AutoSize = true;
            this.lblSurface.Location = new System.Drawing.Point(12, 12);
            this.lblSurface.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblSurface.Name = "lblSurface";
            this.lblSurface.Size = new System.Drawing.Size(74, 25);
            this.lblSurface.TabIndex = 0;
            this.lblSurface.Text = "Surface:";
            // 
            // cmbSurface
            // 
            this.cmbSurface.FormattingEnabled = true;
            this.cmbSurface.Location = new System.Drawing.Point(10, 49);
            this.cmbSurface.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.cmbSurface.Name = "cmbSurface";
            this.cmbSurface.Size = new System.Drawing.Size(312, 33);
            this.cmbSurface.TabIndex = 1;
            this.cmbSurface.SelectedIndexChanged += new System.EventHandler(this.cmbSurface_SelectedIndexChanged);
            // 
            // btnDrip
            // 
            this.btnDrip.Location = new System.Drawing.Point(343, 45);
            this.btnDrip.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnDrip.Name = "btnDrip";
            this.btnDrip.Size = new System.Drawing.Size(125, 45);
            this.btnDrip.TabIndex = 2;
            this.btnDrip.Text = "Drip!";
            this.btnDrip.UseVisualStyleBackColor = true;
            this.btnDrip.Click += new System.EventHandler(this.btnDrip_Click);
            // 
            // grpAquaplaning
            // 
            this.grpAquaplaning.Controls.Add(this.chkFriction);
            this.grpAquaplaning.Controls.Add(this.btnReport);
            this.grpAquaplaning.Controls.Add(this.lblFriction);
            this.grpAquaplaning.Controls.Add(this.cmbDesignSpeed);
            this.grpAquaplaning.Controls.Add(this.lblDesignSpeed);
            this.grpAquaplaning.Controls.Add(this.btnTerminator);
            this.grpAquaplaning.Controls.Add(this.lblAquaplaningCalcs2);
            this.grpAquaplaning.Controls.Add(this.lblAquaplaningCalcs1);
            this.grpAquaplaning.Controls.Add(this.lblAquaplaningResult);
            this.grpAquaplaning.Controls.Add(this.lblLimit);
            this.grpAquaplaning.Controls.Add(this.txtLimit);
            this.grpAquaplaning.Controls.Add(this.lblIntensity);
            this.grpAquaplaning.Controls.Add(this.txtIntensity);
            this.grpAquaplaning.Controls.Add(this.lblTextureDepth);
            this.grpAquaplaning.Controls.Add(this.txtTextureDepth);
            this.grpAquaplaning.Controls.Add(this.lblIntersect);
            this.grpAquaplaning.Controls.Add(this.lblTerminator);
            this.grpAquaplaning.Controls.Add(this.txtIntersection);
            this.grpAquaplaning.Controls.Add(this.txtTerminator);
            this.grpAquaplaning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpAquaplaning.Location = new System.Drawing.Point(0, 0);
            this.grpAquaplaning.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.grpAquaplaning.Name = "grpAquaplaning";
            this.grpAquaplaning.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.grpAquaplaning.Size = new System.Drawing.Size(505, 568);
            this.grpAquaplaning.TabIndex = 4;
            this.grpAquaplaning.TabStop = false;
            this.grpAquaplaning.Text = "Aquaplaning";
            // 
            // chkFriction
            // 
            this.chkFriction.AutoSize = true;
            this.chkFriction.Location = new System.Drawing.Point(255, 323);
            this.chkFriction.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.chkFriction.Name = "chkFriction";
            this.chkFriction.Size = new System.Drawing.Size(63, 29);
            this.chkFriction.TabIndex = 27;
            this.chkFriction.Text = "Yes";
            this.chkFriction.UseVisualStyleBackColor = true;
            this.chkFriction.CheckedChanged += new System.EventHandler(this.chkFriction_CheckedChanged);
            // 
            // lblFriction
            // 
            this.lblFriction.AutoSize = true;
            this.lblFriction.Location = new System.Drawing.Point(12, 325);
            this.lblFriction.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblFriction.Name = "lblFriction";
            this.lblFriction.Size = new System.Drawing.Size(189, 25);
            this.lblFriction.TabIndex = 25;
            this.lblFriction.Text = "Friction demand high?";
            // 
            // cmbDesignSpeed
            // 
            this.cmbDesignSpeed.FormattingEnabled = true;
            this.cmbDesignSpeed.Location = new System.Drawing.Point(255, 258);
            this.cmbDesignSpeed.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.cmbDesignSpeed.Name = "cmbDesignSpeed";
            this.cmbDesignSpeed.Size = new System.Drawing.Size(164, 33);
            this.cmbDesignSpeed.TabIndex = 24;
            this.cmbDesignSpeed.SelectedIndexChanged += new System.EventHandler(this.cmbDesignSpeed_SelectedIndexChanged);
            // 
            // lblDesignSpeed
            // 
            this.lblDesignSpeed.AutoSize = true;
            this.lblDesignSpeed.Location = new System.Drawing.Point(12, 263);
            this.lblDesignSpeed.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblDesignSpeed.Name = "lblDesignSpeed";
            this.lblDesignSpeed.Size = new System.Drawing.Size(177, 25);
            this.lblDesignSpeed.TabIndex = 23;
            this.lblDesignSpeed.Text = "Design speed (km/h)";
            // 
            // btnTerminator
            // 
            this.btnTerminator.Image = ((System.Drawing.Image)(resources.GetObject("btnTerminator.Image")));
            this.btnTerminator.Location = new System.Drawing.Point(5, 73);
            this.btnTerminator.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnTerminator.Name = "btnTerminator";
            this.btnTerminator.Size = new System.Drawing.Size(42, 48);
            this.btnTerminator.TabIndex = 21;
            this.btnTerminator.UseVisualStyleBackColor = true;
            this.btnTerminator.Click += new System.EventHandler(this.btnTerminator_Click);
            // 
            // lblAquaplaningCalcs2
            // 
            this.lblAquaplaningCalcs2.AutoSize = true;
            this.lblAquaplaningCalcs2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAquaplaningCalcs2.Location = new System.Drawing.Point(12, 477);
            this.lblAquaplaningCalcs2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblAquaplaningCalcs2.Name = "lblAquaplaningCalcs2";
            this.lblAquaplaningCalcs2.Size = new System.Drawing.Size(169, 20);
            this.lblAquaplaningCalcs2.TabIndex = 20;
            this.lblAquaplaningCalcs2.Text = "lblAquaplaningCalcs2";
            // 
            // lblAquaplaningCalcs1
            // 
            this.lblAquaplaningCalcs1.AutoSize = true;
            this.lblAquaplaningCalcs1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAquaplaningCalcs1.Location = new System.Drawing.Point(12, 434);
            this.lblAquaplaningCalcs1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblAquaplaningCalcs1.Name = "lblAquaplaningCalcs1";
            this.lblAquaplaningCalcs1.Size = new System.Drawing.Size(169, 20);
            this.lblAquaplaningCalcs1.TabIndex = 19;
            this.lblAquaplaningCalcs1.Text = "lblAquaplaningCalcs1";
            // 
            // lblAquaplaningResult
            // 
            this.lblAquaplaningResult.AutoSize = true;
            this.lblAquaplaningResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAquaplaningResult.Location = new System.Drawing.Point(8, 513);
            this.lblAquaplaningResult.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblAquaplaningResult.Name = "lblAquaplaningResult";
            this.lblAquaplaningResult.Size = new System.Drawing.Size(215, 25);
            this.lblAquaplaningResult.TabIndex = 18;
            this.lblAquaplaningResult.Text = "lblAquaplaningResult";
            // 
            // lblLimit
            // 
            this.lblLimit.AutoSize = true;
            this.lblLimit.Location = new System.Drawing.Point(13, 383);
            this.lblLimit.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblLimit.Name = "lblLimit";
            this.lblLimit.Size = new System.Drawing.Size(203, 25);
            this.lblLimit.TabIndex = 17;
            this.lblLimit.Text = "Aquaplaning Limit (mm)";
            // 
            // txtLimit
            // 
            this.txtLimit.Location = new System.Drawing.Point(257, 377);
            this.txtLimit.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txtLimit.Name = "txtLimit";
            this.txtLimit.Size = new System.Drawing.Size(164, 31);
            this.txtLimit.TabIndex = 16;
            // 
            // lblIntensity
            // 
            this.lblIntensity.AutoSize = true;
            this.lblIntensity.Location = new System.Drawing.Point(12, 205);
            this.lblIntensity.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblIntensity.Name = "lblIntensity";
            this.lblIntensity.Size = new System.Drawing.Size(211, 25);
            this.lblIntensity.TabIndex = 15;
            this.lblIntensity.Text = "Rainfall Intensity (mm/hr)";
            // 
            // txtIntensity
            // 
            this.txtIntensity.Location = new System.Drawing.Point(255, 200);
            this.txtIntensity.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txtIntensity.Name = "txtIntensity";
            this.txtIntensity.Size = new System.Drawing.Size(164, 31);
            this.txtIntensity.TabIndex = 14;
            // 
            // lblTextureDepth
            // 
            this.lblTextureDepth.AutoSize = true;
            this.lblTextureDepth.Location = new System.Drawing.Point(12, 148);
            this.lblTextureDepth.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblTextureDepth.Name = "lblTextureDepth";
            this.lblTextureDepth.Size = new System.Drawing.Size(166, 25);
            this.lblTextureDepth.TabIndex = 13;
            this.lblTextureDepth.Text = "Texture depth (mm)";
            // 
            // txtTextureDepth
            // 
            this.txtTextureDepth.Location = new System.Drawing.Point(255, 142);
            this.txtTextureDepth.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txtTextureDepth.Name = "txtTextureDepth";
            this.txtTextureDepth.Size = new System.Drawing.Size(164, 31);
            this.txtTextureDepth.TabIndex = 12;
            // 
            // lblIntersect
            // 
            this.lblIntersect.AutoSize = true;
            this.lblIntersect.Location = new System.Drawing.Point(252, 38);
            this.lblIntersect.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblIntersect.Name = "lblIntersect";
            this.lblIntersect.Size = new System.Drawing.Size(174, 25);
            this.lblIntersect.TabIndex = 3;
            this.lblIntersect.Text = "Intersection Number";
            // 
            // lblTerminator
            // 
            this.lblTerminator.AutoSize = true;
            this.lblTerminator.Location = new System.Drawing.Point(12, 38);
            this.lblTerminator.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblTerminator.Name = "lblTerminator";
            this.lblTerminator.Size = new System.Drawing.Size(183, 25);
            this.lblTerminator.TabIndex = 2;
            this.lblTerminator.Text = "Point CodeTerminator";
            // 
            // txtIntersection
            // 
            this.txtIntersection.Location = new System.Drawing.Point(255, 79);
            this.txtIntersection.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txtIntersection.Name = "txtIntersection";
            this.txtIntersection.Size = new System.Drawing.Size(164, 31);
            this.txtIntersection.TabIndex = 1;
            // 
            // txtTerminator
            // 
            this.txtTerminator.Location = new System.Drawing.Point(57, 79);
            this.txtTerminator.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txtTerminator.Name = "txtTerminator";
            this.txtTerminator.Size = new System.Drawing.Size(164, 31);
            this.txtTerminator.TabIndex = 0;
            // 
            // lblWarnings
            // 
            this.lblWarnings.AutoSize = true;
            this.lblWarnings.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblWarnings.Location = new System.Drawing.Point(3, 27);
            this.lblWarnings.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblWarnings.Name = "lblWarnings";
            this.lblWarnings.Size = new System.Drawing.Size(105, 25);
            this.lblWarnings.TabIndex = 9;
            this.lblWarnings.Text = "lblWarnings";
            // 
            // lblCoordinates
            // 
            this.lblCoordinates.AutoSize = true;
            this.lblCoordinates.Location = new System.Drawing.Point(12, 104);
            this.lblCoordinates.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblCoordinates.Name = "lblCoordinates";
            this.lblCoordinates.Size = new System.Drawing.Size(112, 25);
            this.lblCoordinates.TabIndex = 10;
            this.lblCoordinates.Text = "Coordinates:";
            // 
            // txtCoordX
            // 
            this.txtCoordX.Location = new System.Drawing.Point(95, 139);
            this.txtCoordX.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txtCoordX.Name = "txtCoordX";
            this.txtCoordX.Size = new System.Drawing.Size(164, 31);
            this.txtCoordX.TabIndex = 11;
            // 
            // txtCoordY
            // 
            this.txtCoordY.Location = new System.Drawing.Point(302, 139);
            this.txtCoordY.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txtCoordY.Name = "txtCoordY";
            this.txtCoordY.Size = new System.Drawing.Size(164, 31);
            this.txtCoordY.TabIndex = 12;
            // 
            // lblX
            // 
            this.lblX.AutoSize = true;
            this.lblX.Location = new System.Drawing.Point(62, 146);
            this.lblX.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblX.Name = "lblX";
            this.lblX.Size = new System.Drawing.Size(27, 25);
            this.lblX.TabIndex = 13;
            this.lblX.Text = "X:";
            // 
            // lblY
            // 
            this.lblY.AutoSize = true;
            this.lblY.Location = new System.Drawing.Point(272, 145);
            this.lblY.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(26, 25);
            this.lblY.TabIndex = 14;
            this.lblY.Text = "Y:";
            // 
            // btnPoint
            // 
            this.btnPoint.Image = ((System.Drawing.Image)(resources.GetObject("btnPoint.Image")));
            this.btnPoint.Location = new System.Drawing.Point(17, 135);
            this.btnPoint.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnPoint.Name = "btnPoint";
            this.btnPoint.Size = new System.Drawing.Size(42, 48);
            this.btnPoint.TabIndex = 22;
            this.btnPoint.UseVisualStyleBackColor = true;
            this.btnPoint.Click += new System.EventHandler(this.btnPoint_Click);
            // 
            // btnReport
            // 
            this.btnReport.Location = new System.Drawing.Point(372, 515);
            this.btnReport.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(125, 45);
            this.btnReport.TabIndex = 23;
            this.btnReport.Text = "Report";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(12, 12);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.txtCoordY);
            this.splitContainer1.Panel1.Controls.Add(this.lblSurface);
            this.splitContainer1.Panel1.Controls.Add(this.btnPoint);
            this.splitContainer1.Panel1.Controls.Add(this.cmbSurface);
            this.splitContainer1.Panel1.Controls.Add(this.lblY);
            this.splitContainer1.Panel1.Controls.Add(this.btnDrip);
            this.splitContainer1.Panel1.Controls.Add(this.lblX);
            this.splitContainer1.Panel1.Controls.Add(this.lblCoordinates);
            this.splitContainer1.Panel1.Controls.Add(this.txtCoordX);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(507, 918);
            this.splitContainer1.SplitterDistance = 210;
            this.splitContainer1.TabIndex = 24;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            // Its own scale mode, so that Mono also scales the controls of this nested container.
            this.splitContainer2.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.splitContainer2.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.grpAquaplaning);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.grpNotifications);
            this.splitContainer2.Size = new System.Drawing.Size(507, 704);
            this.splitContainer2.SplitterDistance = 570;
            this.splitContainer2.TabIndex = 0;
            // 
            // grpNotifications
            // 
            this.grpNotifications.Controls.Add(this.lblWarnings);
            this.grpNotifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpNotifications.Location = new System.Drawing.Point(0, 0);
            this.grpNotifications.Name = "grpNotifications";
            this.grpNotifications.Size = new System.Drawing.Size(505, 128);
            this.grpNotifications.TabIndex = 0;
            this.grpNotifications.TabStop = false;
            this.grpNotifications.Text = "Notifications";
            // 
            // frmDrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 938);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.MaximumSize = new System.Drawing.Size(551, 994);
            this.MinimumSize = new System.Drawing.Size(551, 994);
            this.Name = "frmDrip";
            this.Text = "Aquaplaning";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDrip_FormClosing);
            this.Load += new System.EventHandler(this.frmDrip_Load);
            this.grpAquaplaning.ResumeLayout(false);
            this.grpAquaplaning.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.grpNotifications.ResumeLayout(false);
            this.grpNotifications.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblSurface;
        private System.Windows.Forms.ComboBox cmbSurface;
        private System.Windows.Forms.Button btnDrip;
        private System.Windows.Forms.GroupBox grpAquaplaning;
        private System.Windows.Forms.Label lblIntersect;
        private System.Windows.Forms.Label lblTerminator;
        private System.Windows.Forms.TextBox txtIntersection;
        private System.Windows.Forms.TextBox txtTerminator;
        private System.Windows.Forms.Label lblLimit;
        private System.Windows.Forms.TextBox txtLimit;
        private System.Windows.Forms.Label lblIntensity;
        private System.Windows.Forms.TextBox txtIntensity;
        private System.Windows.Forms.Label lblTextureDepth;
        private System.Windows.Forms.TextBox txtTextureDepth;
        private System.Windows.Forms.Label lblAquaplaningCalcs2;
        private System.Windows.Forms.Label lblAquaplaningCalcs1;
        private System.Windows.Forms.Label lblAquaplaningResult;
        private System.Windows.Forms.Label lblWarnings;
        private System.Windows.Forms.Button btnTerminator;
        private System.Windows.Forms.Label lblCoordinates;
        private System.Windows.Forms.TextBox txtCoordX;
        private System.Windows.Forms.TextBox txtCoordY;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.Button btnPoint;
        private System.Windows.Forms.Label lblDesignSpeed;
        private System.Windows.Forms.Button btnReport;
        private System.Windows.Forms.ComboBox cmbDesignSpeed;
        private System.Windows.Forms.Label lblFriction;
        private System.Windows.Forms.CheckBox chkFriction;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox grpNotifications;
    }
}
