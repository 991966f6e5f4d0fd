/*
 * Holds the state shared across the program as static fields: the main form, the waypoint and
 * real-time grids, the current GPS unit, the GDAL helper, and the preferences. Settings_Load fills
 * the preferences from App.config, each falling back to its field's default, and builds the work
 * folder and its file paths. Program calls it before the form is created. The rest offers helpers:
 * a log that swallows its own errors, message and input dialogs, and the grid column type that the
 * import and export code uses to match columns to field names.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ixlera
{
    public enum GType { Point, Line, Polygon }

    public enum RecordStatus { Stop, Record }

    /// <summary>
    /// The program's shared state: the main form and its grids, the current GPS unit, the helpers
    /// every part uses, and the preferences read from App.config.
    /// </summary>
    public static class Project
    {
        public enum DateType { Image, GPS, TimeSpan }

        /// <summary>
        /// Its brand and port build the gpsbabel arguments when a unit is the input or output.
        /// </summary>
        public static clsGPS currentGPS = new clsGPS();
        /// <summary>
        /// Null until set; CurrentLocation checks it before posting a fix to the grid.
        /// </summary>
        public static frmIXLERA m_frmIXLERA;
        public static DataGridView m_dgvWaypoints;
        public static DataGridView m_dgvRealTime;
        public static clsFileTypes m_fileTypes = new clsFileTypes();
        public static GdalCommand m_GdalCommand = new GdalCommand();
        public static clsDatabaseConnections m_databaseConnections;
        public static IxleRa_ArcMap.ArcMapController m_arcmap;
        public static IxleRa_ArcMap.ArcMapExtension m_controller;

        public static string miscFolderPath = "";
        public static string tempGPXFile = "";
        public static string logFile = "";
        public static string defaultGPSName = "";
        public static string defaultGPSPort = "";
        public static string gpsbabelPath = "gpsbabel";
        /// <summary>
        /// EPSG code of the project's projection. GdalCommand.Projection_Get reads it, and changing
        /// it makes CurrentLocation rebuild its transformation on the next fix.
        /// </summary>
        public static int projection = 26915;
        public static TimeSpan m_hotlinkCalibration = TimeSpan.Zero;
        public static TimeSpan m_hotlinkThreshold = TimeSpan.FromMinutes(1);

        /// <summary>Reads the preferences and makes the work folder.</summary>
        public static void Settings_Load()
        {
            var settings = ConfigurationManager.AppSettings;
            // Each missing key falls back to the same value as the field's initializer.
            defaultGPSName = settings["DefaultGPSName"] ?? "";
            defaultGPSPort = settings["DefaultGPSPort"] ?? "";
            gpsbabelPath = settings["GPSBabelPath"] ?? "gpsbabel";
            projection = Convert.ToInt32(settings["ProjectionEPSG"] ?? "26915");
            // TimeSpan.Parse takes hh:mm:ss, so "00:01:00" is one minute.
            m_hotlinkCalibration = TimeSpan.Parse(settings["HotlinkCalibration"] ?? "00:00:00");
            m_hotlinkThreshold = TimeSpan.Parse(settings["HotlinkThreshold"] ?? "00:01:00");
            miscFolderPath = Path.Combine(Path.GetTempPath(), "ixlera");
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(miscFolderPath);
            tempGPXFile = Path.Combine(miscFolderPath, "temp.gpx");
            logFile = Path.Combine(miscFolderPath, "ixlera.log");
            m_databaseConnections = new clsDatabaseConnections(ConfigurationManager.ConnectionStrings);
        }

        /// <summary>Appends text to the program's log file.</summary>
        public static void LogFile_Write(string text, bool withTimeStamp, string logFilePath, bool newLine)
        {
            try
            {
                // The time stamp uses local time, not UTC.
                string line = (withTimeStamp ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " : "") + text + (newLine ? Environment.NewLine : "");
                // An empty path means the program's own log. Before Settings_Load sets logFile,
                // that path is empty too, so the write fails and is dropped by the catch.
                File.AppendAllText(logFilePath == "" ? logFile : logFilePath, line);
            }
            catch
            {
                // The log must never stop the program.
            }
        }

        public static void MyMessageBox(string text, string title, Form owner = null)
        {
            // A null owner shows the box without a parent window.
            MessageBox.Show(owner, text, title);
        }

        /// <summary>Asks for one line of text; value holds the default and the answer.</summary>
        public static DialogResult InputBox(string title, string prompt, ref string value)
        {
            // Builds the dialog in code; OK and Cancel close it through their DialogResult, and
            // Enter and Esc reach them as the accept and cancel buttons.
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = prompt;
            label.SetBounds(9, 10, 372, 13);
            label.AutoSize = true;
            textBox.Text = value;
            textBox.SetBounds(12, 30, 372, 20);
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.SetBounds(228, 62, 75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(309, 62, 75, 23);
            form.ClientSize = new Size(396, 95);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            // value takes the box's text whether OK or Cancel was pressed, so callers must check
            // the result.
            value = textBox.Text;
            return dialogResult;
        }

        /// <summary>A grid column that knows its field name, its alias (the header) and whether it is written out.</summary>
        public class DataGridViewGPSColumn : DataGridViewTextBoxColumn
        {
            public DataGridViewGPSColumn() { }

            public DataGridViewGPSColumn(string fieldName, string fieldAlias)
            {
                Field_Name = fieldName;
                Field_Alias = fieldAlias;
            }

            public string Field_Name
            {
                // The field name is the column's Name, so row.Cells["lat"] and similar lookups
                // find columns by field name.
                get { return Name; }
                set { Name = value; }
            }

            public string Field_Alias
            {
                // The alias is the header text, which Layer_Load also accepts as a match for a
                // field name.
                get { return HeaderText; }
                set { HeaderText = value; }
            }

            public bool Field_Visible
            {
                // Visibility decides which columns OGR_AddFields adds as layer fields.
                get { return Visible; }
                set { Visible = value; }
            }
        }
    }
}
