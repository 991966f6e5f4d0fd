namespace ixlera
{
    public partial class frmIXLERA : System.Windows.Forms.Form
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslConnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslStatusBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslStatusBar2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tabData = new System.Windows.Forms.TabControl();
            this.tbxSend = new System.Windows.Forms.TextBox();
            this.tbxReceive = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.arcMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadFromToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.waypointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.routeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gPSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.realTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLoadFromFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLoadFromArcMapActiveLayer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProjectCoordinates = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCalculateLocalTime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCalculateUTCTime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddImageHotlinks = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpenPort = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConnectToDefaultGPS = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWaypointDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWaypointUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTrackDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTrackUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRouteDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRouteUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadAllData = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUploadAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRealTimeTrackingStart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRealTimeTrackingStop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRecordPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRecordLine = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRecordPolygon = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRecordStop = new System.Windows.Forms.ToolStripMenuItem();
            this.tpWaypoint = new System.Windows.Forms.TabPage();
            this.dgvWaypoints = new System.Windows.Forms.DataGridView();
            this.tpTrack = new System.Windows.Forms.TabPage();
            this.dgvTracks = new System.Windows.Forms.DataGridView();
            this.tpRoute = new System.Windows.Forms.TabPage();
            this.dgvRoutes = new System.Windows.Forms.DataGridView();
            this.tpRealTime = new System.Windows.Forms.TabPage();
            this.dgvRealTime = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWaypoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTracks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRealTime)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabData.SuspendLayout();
            this.tpWaypoint.SuspendLayout();
            this.tpTrack.SuspendLayout();
            this.tpRoute.SuspendLayout();
            this.tpRealTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.gPSToolStripMenuItem,
            this.realTimeToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(884, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // realTimeToolStripMenuItem
            // 
            this.realTimeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRealTimeTrackingStart,
            this.tsmiRealTimeTrackingStop,
            this.toolStripSeparator9,
            this.tsmiRecordPoints,
            this.tsmiRecordLine,
            this.tsmiRecordPolygon,
            this.tsmiRecordStop});
            this.realTimeToolStripMenuItem.Name = "realTimeToolStripMenuItem";
            this.realTimeToolStripMenuItem.Text = "&Real Time";
            // 
            // gPSToolStripMenuItem
            // 
            this.gPSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpenPort,
            this.tsmiConnectToDefaultGPS,
            this.toolStripSeparator11,
            this.waypointToolStripMenuItem,
            this.trackToolStripMenuItem,
            this.routeToolStripMenuItem,
            this.tsmiDownloadAllData,
            this.tsmiUploadAll});
            this.gPSToolStripMenuItem.Name = "gPSToolStripMenuItem";
            this.gPSToolStripMenuItem.Text = "&GPS";
            // 
            // routeToolStripMenuItem
            // 
            this.routeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRouteDownload,
            this.tsmiRouteUpload});
            this.routeToolStripMenuItem.Name = "routeToolStripMenuItem";
            this.routeToolStripMenuItem.Text = "Route";
            // 
            // trackToolStripMenuItem
            // 
            this.trackToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTrackDownload,
            this.tsmiTrackUpload});
            this.trackToolStripMenuItem.Name = "trackToolStripMenuItem";
            this.trackToolStripMenuItem.Text = "Track";
            // 
            // waypointToolStripMenuItem
            // 
            this.waypointToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiWaypointDownload,
            this.tsmiWaypointUpload});
            this.waypointToolStripMenuItem.Name = "waypointToolStripMenuItem";
            this.waypointToolStripMenuItem.Text = "Waypoint";
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiProjectCoordinates,
            this.tsmiCalculateLocalTime,
            this.tsmiCalculateUTCTime,
            this.toolStripSeparator4,
            this.tsmiAddImageHotlinks});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadFromToolStripMenuItem,
            this.saveToToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveToToolStripMenuItem
            // 
            this.saveToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSaveToFile});
            this.saveToToolStripMenuItem.Name = "saveToToolStripMenuItem";
            this.saveToToolStripMenuItem.Text = "Save To";
            // 
            // loadFromToolStripMenuItem
            // 
            this.loadFromToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLoadFromFile,
            this.arcMapToolStripMenuItem});
            this.loadFromToolStripMenuItem.Name = "loadFromToolStripMenuItem";
            this.loadFromToolStripMenuItem.Text = "Load From";
            // 
            // arcMapToolStripMenuItem
            // 
            this.arcMapToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLoadFromArcMapActiveLayer});
            this.arcMapToolStripMenuItem.Name = "arcMapToolStripMenuItem";
            this.arcMapToolStripMenuItem.Text = "ArcMap";
            // 
            // tsmiLoadFromFile
            // 
            this.tsmiLoadFromFile.Name = "tsmiLoadFromFile";
            this.tsmiLoadFromFile.Text = "File...";
            this.tsmiLoadFromFile.Click += new System.EventHandler(this.tsmiLoadFromFile_Click);
            // 
            // tsmiLoadFromArcMapActiveLayer
            // 
            this.tsmiLoadFromArcMapActiveLayer.Name = "tsmiLoadFromArcMapActiveLayer";
            this.tsmiLoadFromArcMapActiveLayer.Text = "Active Layer";
            this.tsmiLoadFromArcMapActiveLayer.Click += new System.EventHandler(this.tsmiLoadFromArcMapActiveLayer_Click);
            // 
            // tsmiSaveToFile
            // 
            this.tsmiSaveToFile.Name = "tsmiSaveToFile";
            this.tsmiSaveToFile.Text = "File...";
            this.tsmiSaveToFile.Click += new System.EventHandler(this.tsmiSaveToFile_Click);
            // 
            // tsmiProjectCoordinates
            // 
            this.tsmiProjectCoordinates.Name = "tsmiProjectCoordinates";
            this.tsmiProjectCoordinates.Text = "Project Coordinates";
            this.tsmiProjectCoordinates.Click += new System.EventHandler(this.tsmiProjectCoordinates_Click);
            // 
            // tsmiCalculateLocalTime
            // 
            this.tsmiCalculateLocalTime.Name = "tsmiCalculateLocalTime";
            this.tsmiCalculateLocalTime.Text = "Calculate Local Time";
            this.tsmiCalculateLocalTime.Click += new System.EventHandler(this.tsmiCalculateLocalTime_Click);
            // 
            // tsmiCalculateUTCTime
            // 
            this.tsmiCalculateUTCTime.Name = "tsmiCalculateUTCTime";
            this.tsmiCalculateUTCTime.Text = "Calculate UTC Time";
            this.tsmiCalculateUTCTime.Click += new System.EventHandler(this.tsmiCalculateUTCTime_Click);
            // 
            // tsmiAddImageHotlinks
            // 
            this.tsmiAddImageHotlinks.Name = "tsmiAddImageHotlinks";
            this.tsmiAddImageHotlinks.Text = "Add Image Hotlinks...";
            this.tsmiAddImageHotlinks.Click += new System.EventHandler(this.tsmiAddImageHotlinks_Click);
            // 
            // tsmiOpenPort
            // 
            this.tsmiOpenPort.Name = "tsmiOpenPort";
            this.tsmiOpenPort.Text = "Find GPS";
            this.tsmiOpenPort.Click += new System.EventHandler(this.tsmiOpenPort_Click);
            // 
            // tsmiConnectToDefaultGPS
            // 
            this.tsmiConnectToDefaultGPS.Name = "tsmiConnectToDefaultGPS";
            this.tsmiConnectToDefaultGPS.Text = "Connect to Default GPS";
            this.tsmiConnectToDefaultGPS.Click += new System.EventHandler(this.tsmiConnectToDefaultGPS_Click);
            // 
            // tsmiWaypointDownload
            // 
            this.tsmiWaypointDownload.Name = "tsmiWaypointDownload";
            this.tsmiWaypointDownload.Text = "Download";
            this.tsmiWaypointDownload.Click += new System.EventHandler(this.tsmiWaypointDownload_Click);
            // 
            // tsmiWaypointUpload
            // 
            this.tsmiWaypointUpload.Name = "tsmiWaypointUpload";
            this.tsmiWaypointUpload.Text = "Upload";
            this.tsmiWaypointUpload.Click += new System.EventHandler(this.tsmiWaypointUpload_Click);
            // 
            // tsmiTrackDownload
            // 
            this.tsmiTrackDownload.Name = "tsmiTrackDownload";
            this.tsmiTrackDownload.Text = "Download";
            this.tsmiTrackDownload.Click += new System.EventHandler(this.tsmiTrackDownload_Click);
            // 
            // tsmiTrackUpload
            // 
            this.tsmiTrackUpload.Name = "tsmiTrackUpload";
            this.tsmiTrackUpload.Text = "Upload";
            this.tsmiTrackUpload.Click += new System.EventHandler(this.tsmiTrackUpload_Click);
            // 
            // tsmiRouteDownload
            // 
            this.tsmiRouteDownload.Name = "tsmiRouteDownload";
            this.tsmiRouteDownload.Text = "Download";
            this.tsmiRouteDownload.Click += new System.EventHandler(this.tsmiRouteDownload_Click);
            // 
            // tsmiRouteUpload
            // 
            this.tsmiRouteUpload.Name = "tsmiRouteUpload";
            this.tsmiRouteUpload.Text = "Upload";
            this.tsmiRouteUpload.Click += new System.EventHandler(this.tsmiRouteUpload_Click);
            // 
            // tsmiDownloadAllData
            // 
            this.tsmiDownloadAllData.Name = "tsmiDownloadAllData";
            this.tsmiDownloadAllData.Text = "Download All";
            this.tsmiDownloadAllData.Click += new System.EventHandler(this.tsmiDownloadAllData_Click);
            // 
            // tsmiUploadAll
            // 
            this.tsmiUploadAll.Name = "tsmiUploadAll";
            this.tsmiUploadAll.Text = "Upload All";
            this.tsmiUploadAll.Click += new System.EventHandler(this.tsmiUploadAll_Click);
            // 
            // tsmiRealTimeTrackingStart
            // 
            this.tsmiRealTimeTrackingStart.Name = "tsmiRealTimeTrackingStart";
            this.tsmiRealTimeTrackingStart.Text = "Start Tracking";
            this.tsmiRealTimeTrackingStart.Click += new System.EventHandler(this.tsmiRealTimeTrackingStart_Click);
            // 
            // tsmiRealTimeTrackingStop
            // 
            this.tsmiRealTimeTrackingStop.Name = "tsmiRealTimeTrackingStop";
            this.tsmiRealTimeTrackingStop.Enabled = false;
            this.tsmiRealTimeTrackingStop.Text = "Stop Tracking";
            this.tsmiRealTimeTrackingStop.Click += new System.EventHandler(this.tsmiRealTimeTrackingStop_Click);
            // 
            // tsmiRecordPoints
            // 
            this.tsmiRecordPoints.Name = "tsmiRecordPoints";
            this.tsmiRecordPoints.Text = "Record Points to Layer...";
            this.tsmiRecordPoints.Click += new System.EventHandler(this.tsmiRecordPoints_Click);
            // 
            // tsmiRecordLine
            // 
            this.tsmiRecordLine.Name = "tsmiRecordLine";
            this.tsmiRecordLine.Text = "Record Line to Layer...";
            this.tsmiRecordLine.Click += new System.EventHandler(this.tsmiRecordLine_Click);
            // 
            // tsmiRecordPolygon
            // 
            this.tsmiRecordPolygon.Name = "tsmiRecordPolygon";
            this.tsmiRecordPolygon.Text = "Record Polygon to Layer...";
            this.tsmiRecordPolygon.Click += new System.EventHandler(this.tsmiRecordPolygon_Click);
            // 
            // tsmiRecordStop
            // 
            this.tsmiRecordStop.Name = "tsmiRecordStop";
            this.tsmiRecordStop.Text = "Stop Recording";
            this.tsmiRecordStop.Click += new System.EventHandler(this.tsmiRecordStop_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.tabData, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbxSend, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbxReceive, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(884, 415);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tabData
            // 
            this.tabData.Controls.Add(this.tpWaypoint);
            this.tabData.Controls.Add(this.tpTrack);
            this.tabData.Controls.Add(this.tpRoute);
            this.tabData.Controls.Add(this.tpRealTime);
            this.tableLayoutPanel1.SetColumnSpan(this.tabData, 2);
            this.tabData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabData.Name = "tabData";
            this.tabData.SelectedIndex = 0;
            this.tabData.TabIndex = 0;
            // 
            // tpWaypoint
            // 
            this.tpWaypoint.Controls.Add(this.dgvWaypoints);
            this.tpWaypoint.Name = "tpWaypoint";
            this.tpWaypoint.Text = "Waypoint";
            this.tpWaypoint.UseVisualStyleBackColor = true;
            // 
            // dgvWaypoints
            // 
            this.dgvWaypoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWaypoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvWaypoints.Name = "dgvWaypoints";
            this.dgvWaypoints.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvWaypoints.Tag = "waypoint";
            this.dgvWaypoints.SelectionChanged += new System.EventHandler(this.DataGridView_SelectionChanged);
            // 
            // tpTrack
            // 
            this.tpTrack.Controls.Add(this.dgvTracks);
            this.tpTrack.Name = "tpTrack";
            this.tpTrack.Text = "Track";
            this.tpTrack.UseVisualStyleBackColor = true;
            // 
            // dgvTracks
            // 
            this.dgvTracks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTracks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTracks.Name = "dgvTracks";
            this.dgvTracks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTracks.Tag = "track";
            this.dgvTracks.SelectionChanged += new System.EventHandler(this.DataGridView_SelectionChanged);
            // 
            // tpRoute
            // 
            this.tpRoute.Controls.Add(this.dgvRoutes);
            this.tpRoute.Name = "tpRoute";
            this.tpRoute.Text = "Route";
            this.tpRoute.UseVisualStyleBackColor = true;
            // 
            // dgvRoutes
            // 
            this.dgvRoutes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRoutes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRoutes.Name = "dgvRoutes";
            this.dgvRoutes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRoutes.Tag = "route";
            this.dgvRoutes.SelectionChanged += new System.EventHandler(this.DataGridView_SelectionChanged);
            // 
            // tpRealTime
            // 
            this.tpRealTime.Controls.Add(this.dgvRealTime);
            this.tpRealTime.Name = "tpRealTime";
            this.tpRealTime.Text = "Real Time";
            this.tpRealTime.UseVisualStyleBackColor = true;
            // 
            // dgvRealTime
            // 
            this.dgvRealTime.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRealTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRealTime.Name = "dgvRealTime";
            this.dgvRealTime.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRealTime.Tag = "rtimewpt";
            this.dgvRealTime.SelectionChanged += new System.EventHandler(this.DataGridView_SelectionChanged);
            // 
            // tbxSend
            // 
            this.tbxSend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxSend.Multiline = true;
            this.tbxSend.Name = "tbxSend";
            this.tbxSend.ReadOnly = true;
            this.tbxSend.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxSend.TabIndex = 1;
            // 
            // tbxReceive
            // 
            this.tbxReceive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxReceive.Multiline = true;
            this.tbxReceive.Name = "tbxReceive";
            this.tbxReceive.ReadOnly = true;
            this.tbxReceive.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxReceive.TabIndex = 2;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslConnected,
            this.tsslStatusBar1,
            this.tsslStatusBar2,
            this.tsProgressBar});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(884, 22);
            this.statusStrip1.TabIndex = 2;
            // 
            // tsslConnected
            // 
            this.tsslConnected.Name = "tsslConnected";
            this.tsslConnected.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            // 
            // tsslStatusBar1
            // 
            this.tsslStatusBar1.Name = "tsslStatusBar1";
            this.tsslStatusBar1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            // 
            // tsslStatusBar2
            // 
            this.tsslStatusBar2.Name = "tsslStatusBar2";
            this.tsslStatusBar2.Spring = true;
            this.tsslStatusBar2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsProgressBar
            // 
            this.tsProgressBar.Name = "tsProgressBar";
            this.tsProgressBar.Step = 1;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.OverwritePrompt = false;
            // 
            // frmIXLERA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 461);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmIXLERA";
            this.Text = "IXLERA";
            ((System.ComponentModel.ISupportInitialize)(this.dgvWaypoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTracks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRealTime)).EndInit();
            this.tpWaypoint.ResumeLayout(false);
            this.tpTrack.ResumeLayout(false);
            this.tpRoute.ResumeLayout(false);
            this.tpRealTime.ResumeLayout(false);
            this.tabData.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslConnected;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gPSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem waypointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem routeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem realTimeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setGPSModelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem garminToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem magellanToolStripMenuItem;
        private System.Windows.Forms.Label lblGPSModel;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenPort;
        private System.Windows.Forms.TabPage tpWaypoint;
        private System.Windows.Forms.TabPage tpTrack;
        private System.Windows.Forms.TabPage tpRoute;
        private System.Windows.Forms.TabPage tpRealTime;
        private System.Windows.Forms.DataGridView dgvTracks;
        private System.Windows.Forms.DataGridView dgvRoutes;
        private System.Windows.Forms.ToolStripMenuItem tsmiWaypointDownload;
        private System.Windows.Forms.ToolStripMenuItem tsmiWaypointUpload;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrackDownload;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrackUpload;
        private System.Windows.Forms.ToolStripMenuItem tsmiRouteDownload;
        private System.Windows.Forms.ToolStripMenuItem tsmiRouteUpload;
        private System.Windows.Forms.ToolStripMenuItem tsmiRealTimeTrackingStart;
        private System.Windows.Forms.ToolStripMenuItem tsmiRealTimeTrackingStop;
        private System.Windows.Forms.ToolStripMenuItem loadFromToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiLoadFromFile;
        private System.Windows.Forms.ToolStripMenuItem arcMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiLoadFromGoogleEarth;
        private System.Windows.Forms.ToolStripMenuItem tsmiLoadFromArcMapActiveLayer;
        private System.Windows.Forms.ToolStripMenuItem tsmiLoadFromArcMapSelectedGraphics;
        private System.Windows.Forms.ToolStripMenuItem tsmiMyPlaces;
        private System.Windows.Forms.ToolStripMenuItem saveToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveToFile;
        private System.Windows.Forms.ToolStripMenuItem arcMapToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveToArcMapFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveToArcMapGeodatabase;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveToArcMapGraphics;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem setProjectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem deleteSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emptyTableToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmiProjectCoordinates;
        private System.Windows.Forms.ToolStripMenuItem unprojectCoordinatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiCalculateLocalTime;
        private System.Windows.Forms.ToolStripMenuItem tsmiCalculateUTCTime;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsmiCalculateCEP;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddImageHotlinks;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmiWaypointProperties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrackProperties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem tsmiRouteProperties;
        private System.Windows.Forms.ToolStripMenuItem tsmiLaunchGPSBabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem tsmiRealTimeProperties;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnCopySelection;
        private System.Windows.Forms.Button btnPaste;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnClearTable;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadAllData;
        private System.Windows.Forms.ToolStripMenuItem tsmiUploadAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.TextBox tbxSend;
        private System.Windows.Forms.TextBox tbxReceive;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem tsmiLoadFromDatabase;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveToDatabase;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileProperties;
        private System.Windows.Forms.ToolStripMenuItem googleEarthToolStripMenuItem;
        public System.Windows.Forms.ToolStripStatusLabel tsslStatusBar2;
        public System.Windows.Forms.ToolStripProgressBar tsProgressBar;
        public System.Windows.Forms.ToolStripStatusLabel tsslStatusBar1;
        public System.Windows.Forms.TabControl tabData;
        private System.Windows.Forms.ToolStripMenuItem garminToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tsmiScreenShot;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpdateGarminFirmware;
        private System.Windows.Forms.ToolStripMenuItem tsmiInstallGarminUSBDriver;
        private System.Windows.Forms.ToolStripMenuItem reportABugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpFile;
        private System.Windows.Forms.DataGridView dgvWaypoints;
        internal System.Windows.Forms.DataGridView dgvRealTime;
        private System.Windows.Forms.ToolStripMenuItem tsmiOnlineHelp;
        private System.Windows.Forms.ToolStripMenuItem myPlacesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem convertTableToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiConvertToWaypoints;
        private System.Windows.Forms.ToolStripMenuItem tsmiConvertToTracks;
        private System.Windows.Forms.ToolStripMenuItem tsmiConvertToRoutes;
        private System.Windows.Forms.ToolStripMenuItem tsmiConvertToRealTime;
        private System.Windows.Forms.ToolStripMenuItem tsmiConnectToDefaultGPS;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveToWebService;
        private System.Windows.Forms.ToolStripMenuItem Ip2LatLongToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem compressTracksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiRecordPoints;
        private System.Windows.Forms.ToolStripMenuItem tsmiRecordLine;
        private System.Windows.Forms.ToolStripMenuItem tsmiRecordPolygon;
        private System.Windows.Forms.ToolStripMenuItem tsmiRecordStop;
    }
}
