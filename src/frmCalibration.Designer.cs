namespace ixlera
{
    partial class frmCalibration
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

        private void InitializeComponent()
        {
            this.lblImageDate = new System.Windows.Forms.Label();
            this.tbxImageDate = new System.Windows.Forms.TextBox();
            this.lblGPSDate = new System.Windows.Forms.Label();
            this.tbxGPSDate = new System.Windows.Forms.TextBox();
            this.lblOffset = new System.Windows.Forms.Label();
            this.tbxOffset = new System.Windows.Forms.TextBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblImageDate
            // 
            this.lblImageDate.Name = "lblImageDate";
            this.lblImageDate.SetBounds(12, 15, 110, 13);
            this.lblImageDate.Text = "Camera date:";
            // 
            // tbxImageDate
            // 
            this.tbxImageDate.Name = "tbxImageDate";
            this.tbxImageDate.SetBounds(128, 12, 180, 20);
            this.tbxImageDate.ReadOnly = true;
            // 
            // lblGPSDate
            // 
            this.lblGPSDate.Name = "lblGPSDate";
            this.lblGPSDate.SetBounds(12, 41, 110, 13);
            this.lblGPSDate.Text = "GPS date:";
            // 
            // tbxGPSDate
            // 
            this.tbxGPSDate.Name = "tbxGPSDate";
            this.tbxGPSDate.SetBounds(128, 38, 180, 20);
            this.tbxGPSDate.ReadOnly = true;
            // 
            // lblOffset
            // 
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.SetBounds(12, 67, 110, 13);
            this.lblOffset.Text = "GPS minus camera:";
            // 
            // tbxOffset
            // 
            this.tbxOffset.Name = "tbxOffset";
            this.tbxOffset.SetBounds(128, 64, 180, 20);
            this.tbxOffset.ReadOnly = true;
            // 
            // btnApply
            // 
            this.btnApply.Name = "btnApply";
            this.btnApply.SetBounds(152, 96, 75, 23);
            this.btnApply.Text = "Apply";
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SetBounds(233, 96, 75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // frmCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 131);
            this.Controls.Add(this.lblImageDate);
            this.Controls.Add(this.tbxImageDate);
            this.Controls.Add(this.lblGPSDate);
            this.Controls.Add(this.tbxGPSDate);
            this.Controls.Add(this.lblOffset);
            this.Controls.Add(this.tbxOffset);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCalibration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.CancelButton = this.btnCancel;
            this.Text = "Calibration: select a photo, then a GPS row";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblImageDate;
        private System.Windows.Forms.TextBox tbxImageDate;
        private System.Windows.Forms.Label lblGPSDate;
        private System.Windows.Forms.TextBox tbxGPSDate;
        private System.Windows.Forms.Label lblOffset;
        private System.Windows.Forms.TextBox tbxOffset;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
    }
}
