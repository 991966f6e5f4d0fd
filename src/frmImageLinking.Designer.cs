namespace ixlera
{
    partial class frmImageLinking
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImageLinking));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dgvImages = new System.Windows.Forms.DataGridView();
            this.Filename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InternalDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HasSpatialData = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.GPSMatch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSetCalibration = new System.Windows.Forms.Button();
            this.tbxCalibration = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSelectFolder = new System.Windows.Forms.Button();
            this.tbxFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pbxImage = new System.Windows.Forms.PictureBox();
            this.tbxInfo = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.mtbxThreshold = new System.Windows.Forms.MaskedTextBox();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnHotlinkMatch = new System.Windows.Forms.Button();
            this.btnGPSToImage = new System.Windows.Forms.Button();
            this.btnImageToFile = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImages)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxImage)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.99999F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.00002F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.dgvImages, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pbxImage, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbxInfo, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(503, 369);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // dgvImages
            // 
            this.dgvImages.AllowUserToAddRows = false;
            this.dgvImages.AllowUserToDeleteRows = false;
            this.dgvImages.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvImages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvImages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Filename,
            this.InternalDate,
            this.HasSpatialData,
            this.GPSMatch});
            this.tableLayoutPanel1.SetColumnSpan(this.dgvImages, 3);
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvImages.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvImages.Location = new System.Drawing.Point(3, 112);
            this.dgvImages.Name = "dgvImages";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvImages.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvImages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvImages.Size = new System.Drawing.Size(497, 107);
            this.dgvImages.TabIndex = 3;
            this.dgvImages.SelectionChanged += new System.EventHandler(this.dgvImages_SelectionChanged);
            this.dgvImages.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvImages_MouseDown);
            this.dgvImages.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgvImages_MouseUp);
            // 
            // Filename
            // 
            this.Filename.HeaderText = "Filename";
            this.Filename.Name = "Filename";
            this.Filename.ReadOnly = true;
            // 
            // InternalDate
            // 
            this.InternalDate.HeaderText = "Internal Date";
            this.InternalDate.Name = "InternalDate";
            this.InternalDate.ReadOnly = true;
            // 
            // HasSpatialData
            // 
            this.HasSpatialData.HeaderText = "Has Spatial Data";
            this.HasSpatialData.Name = "HasSpatialData";
            this.HasSpatialData.ReadOnly = true;
            // 
            // GPSMatch
            // 
            this.GPSMatch.HeaderText = "GPS Match";
            this.GPSMatch.Name = "GPSMatch";
            this.GPSMatch.ReadOnly = true;
            this.GPSMatch.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.GPSMatch.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel5, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tbxCalibration, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 46);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(151, 60);
            this.tableLayoutPanel2.TabIndex = 4;
            this.toolTip1.SetToolTip(this.tableLayoutPanel2, "Identify the offset between GPS time and Camera time.");
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.AutoSize = true;
            this.flowLayoutPanel5.Controls.Add(this.label3);
            this.flowLayoutPanel5.Controls.Add(this.btnSetCalibration);
            this.flowLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(145, 29);
            this.flowLayoutPanel5.TabIndex = 10;
            this.toolTip1.SetToolTip(this.flowLayoutPanel5, "Identify the offset between GPS time and Camera time.");
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Calibration";
            // 
            // btnSetCalibration
            // 
            this.btnSetCalibration.AutoSize = true;
            this.btnSetCalibration.Location = new System.Drawing.Point(65, 3);
            this.btnSetCalibration.Name = "btnSetCalibration";
            this.btnSetCalibration.Size = new System.Drawing.Size(33, 23);
            this.btnSetCalibration.TabIndex = 5;
            this.btnSetCalibration.Text = "Set";
            this.btnSetCalibration.UseVisualStyleBackColor = true;
            this.btnSetCalibration.Click += new System.EventHandler(this.btnSetCalibration_Click);
            // 
            // tbxCalibration
            // 
            this.tbxCalibration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxCalibration.Location = new System.Drawing.Point(20, 35);
            this.tbxCalibration.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.tbxCalibration.Name = "tbxCalibration";
            this.tbxCalibration.Size = new System.Drawing.Size(128, 20);
            this.tbxCalibration.TabIndex = 1;
            this.tbxCalibration.Text = "0";
            this.tbxCalibration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbxCalibration.Leave += new System.EventHandler(this.tbxCalibration_Leave);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel3, 3);
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.Controls.Add(this.btnSelectFolder, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.tbxFolder, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 10);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(497, 30);
            this.tableLayoutPanel3.TabIndex = 11;
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.AutoSize = true;
            this.btnSelectFolder.Image = global::ixlera.Properties.Resources.menu_folder_open;
            this.btnSelectFolder.Location = new System.Drawing.Point(470, 3);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(24, 24);
            this.btnSelectFolder.TabIndex = 2;
            this.btnSelectFolder.UseVisualStyleBackColor = true;
            this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
            // 
            // tbxFolder
            // 
            this.tbxFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxFolder.Location = new System.Drawing.Point(92, 3);
            this.tbxFolder.Name = "tbxFolder";
            this.tbxFolder.Size = new System.Drawing.Size(372, 20);
            this.tbxFolder.TabIndex = 1;
            this.toolTip1.SetToolTip(this.tbxFolder, "Location of Images");
            this.tbxFolder.Leave += new System.EventHandler(this.tbxFolder_Leave);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Image Location:";
            // 
            // pbxImage
            // 
            this.pbxImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxImage.Location = new System.Drawing.Point(3, 225);
            this.pbxImage.Name = "pbxImage";
            this.pbxImage.Size = new System.Drawing.Size(151, 141);
            this.pbxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxImage.TabIndex = 5;
            this.pbxImage.TabStop = false;
            this.toolTip1.SetToolTip(this.pbxImage, "Image Preview");
            // 
            // tbxInfo
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.tbxInfo, 2);
            this.tbxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxInfo.Location = new System.Drawing.Point(160, 225);
            this.tbxInfo.Multiline = true;
            this.tbxInfo.Name = "tbxInfo";
            this.tbxInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbxInfo.Size = new System.Drawing.Size(340, 141);
            this.tbxInfo.TabIndex = 12;
            this.toolTip1.SetToolTip(this.tbxInfo, "Image\'s EXIF header information");
            this.tbxInfo.WordWrap = false;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.mtbxThreshold, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.flowLayoutPanel6, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(160, 46);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(152, 60);
            this.tableLayoutPanel4.TabIndex = 13;
            this.toolTip1.SetToolTip(this.tableLayoutPanel4, "The amount of time two dates can be off and still have a match.");
            // 
            // mtbxThreshold
            // 
            this.mtbxThreshold.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mtbxThreshold.Location = new System.Drawing.Point(20, 33);
            this.mtbxThreshold.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.mtbxThreshold.Mask = "00:00:00";
            this.mtbxThreshold.Name = "mtbxThreshold";
            this.mtbxThreshold.Size = new System.Drawing.Size(129, 20);
            this.mtbxThreshold.TabIndex = 6;
            this.mtbxThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mtbxThreshold.Leave += new System.EventHandler(this.mtbxThreshold_Leave);
            // 
            // flowLayoutPanel6
            // 
            this.flowLayoutPanel6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flowLayoutPanel6.AutoSize = true;
            this.flowLayoutPanel6.Controls.Add(this.label2);
            this.flowLayoutPanel6.Location = new System.Drawing.Point(3, 10);
            this.flowLayoutPanel6.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Size = new System.Drawing.Size(119, 13);
            this.flowLayoutPanel6.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Time-Match Threshold";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.btnHotlinkMatch);
            this.flowLayoutPanel1.Controls.Add(this.btnGPSToImage);
            this.flowLayoutPanel1.Controls.Add(this.btnImageToFile);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(318, 46);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(181, 60);
            this.flowLayoutPanel1.TabIndex = 10;
            // 
            // btnHotlinkMatch
            // 
            this.btnHotlinkMatch.Location = new System.Drawing.Point(3, 0);
            this.btnHotlinkMatch.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnHotlinkMatch.Name = "btnHotlinkMatch";
            this.btnHotlinkMatch.Size = new System.Drawing.Size(175, 30);
            this.btnHotlinkMatch.TabIndex = 7;
            this.btnHotlinkMatch.Text = "Match Image to GPS Data";
            this.toolTip1.SetToolTip(this.btnHotlinkMatch, "Match Image to GPS Data in the active GPS data table (waypoints, tracks, routes, realtime) using Calibration and Time-Match Thresholds identified on this form.");
            this.btnHotlinkMatch.UseVisualStyleBackColor = true;
            this.btnHotlinkMatch.Click += new System.EventHandler(this.btnHotlinkMatch_Click);
            // 
            // btnGPSToImage
            // 
            this.btnGPSToImage.Enabled = false;
            this.btnGPSToImage.Location = new System.Drawing.Point(3, 30);
            this.btnGPSToImage.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnGPSToImage.Name = "btnGPSToImage";
            this.btnGPSToImage.Size = new System.Drawing.Size(175, 0);
            this.btnGPSToImage.TabIndex = 9;
            this.btnGPSToImage.Text = "Add GPS Data to Image";
            this.btnGPSToImage.UseVisualStyleBackColor = true;
            this.btnGPSToImage.Visible = false;
            this.btnGPSToImage.Click += new System.EventHandler(this.btnGPSToImage_Click);
            // 
            // btnImageToFile
            // 
            this.btnImageToFile.Enabled = false;
            this.btnImageToFile.Location = new System.Drawing.Point(3, 30);
            this.btnImageToFile.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnImageToFile.Name = "btnImageToFile";
            this.btnImageToFile.Size = new System.Drawing.Size(175, 30);
            this.btnImageToFile.TabIndex = 8;
            this.btnImageToFile.Text = "Convert Images to Waypoints";
            this.toolTip1.SetToolTip(this.btnImageToFile, "Extract Lat/Long information from images and insert as records in the waypoint table.  \r\nThis will only work for images containing Spatial Data.");
            this.btnImageToFile.UseVisualStyleBackColor = true;
            this.btnImageToFile.Click += new System.EventHandler(this.btnImageToFile_Click);
            // 
            // frmImageLinking
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(503, 369);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmImageLinking";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Image Linking";
            this.Activated += new System.EventHandler(this.frmImageLinking_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImageLinking_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.frmImageLinking_VisibleChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImages)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxImage)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.flowLayoutPanel6.ResumeLayout(false);
            this.flowLayoutPanel6.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxFolder;
        private System.Windows.Forms.Button btnSelectFolder;
        private System.Windows.Forms.DataGridView dgvImages;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxCalibration;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSetCalibration;
        private System.Windows.Forms.PictureBox pbxImage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnHotlinkMatch;
        private System.Windows.Forms.Button btnGPSToImage;
        private System.Windows.Forms.Button btnImageToFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn Filename;
        private System.Windows.Forms.DataGridViewTextBoxColumn InternalDate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn HasSpatialData;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPSMatch;
        private System.Windows.Forms.TextBox tbxInfo;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.MaskedTextBox mtbxThreshold;
    }
}
