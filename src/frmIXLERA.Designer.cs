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
    }
}
