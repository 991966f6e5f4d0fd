/*
 * Tests connecting to Garmin, Lowrance and MTP units built from stub folders, and moving GPX data
 * between them and the grids. Connect goes through the default-GPS menu item after setting the
 * preferred brand and port. The MTP tests point MTP_DEVICES at a folder of devices, use the
 * open-port search and clear the variable in finally. Pick builds a dialog handler that selects
 * named files in a frmListbox and returns false for any other dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ixlera.Tests
{
    public class GpsUnitTests
    {
        private static string Status(UI ui)
        {
            return ui.Form.Controls.OfType<StatusStrip>().Single().Items["tsslConnected"].Text;
        }

        /// <summary>Connects through GPS > Connect to Default GPS, the preferences naming brand and port.</summary>
        private static void Connect(UI ui, string brand, string port)
        {
            Project.defaultGPSName = brand;
            Project.defaultGPSPort = port;
            ui.Click("tsmiConnectToDefaultGPS");
        }

        private static Func<Form, bool> Pick(params string[] items)
        {
            return dialog =>
            {
                frmListbox list = dialog as frmListbox;
                if (list == null) return false;
                foreach (string item in items) list.lbxList.SelectedItems.Add(item);
                list.DialogResult = DialogResult.OK;
                return true;
            };
        }

        [Fact]
        public void Garmin_ConnectToDefault_DownloadWaypointsFromTheChosenFile_WithModel()
        {
            using (UI ui = new UI())
            {
                Connect(ui, "garmin", ui.Stub("garmin", "unit"));
                // The connected status carries the unit's model and software version.
                Assert.Contains("garmin eTrex Stand-in Software Version 290", Status(ui));

                string[] listed = null;
                // The handler records the offered names before picking Waypoints.gpx.
                ui.Answer(dialog => { listed = ((frmListbox)dialog).lbxList.Items.Cast<string>().ToArray(); return Pick("Waypoints.gpx")(dialog); });
                ui.Click("tsmiWaypointDownload");
                // Sorted before comparing, since the test does not check listing order.
                Assert.Equal(new[] { "Current.gpx", "Waypoints.gpx" }, listed.OrderBy(n => n));
                var rows = UI.Rows(ui.Grid("dgvWaypoints"));
                // Rows keep the file's waypoint order, and every row's model column holds the
                // connected unit's model text.
                Assert.Equal(new[] { "DOCK", "CAMP" }, rows.Select(r => r["ident"]));
                Assert.All(rows, r => Assert.Equal("garmin eTrex Stand-in Software Version 290", r["model"]));
                Assert.Contains("MessageBoxForm: ", ui.Closed);
            }
        }

        [Fact]
        public void Garmin_DownloadTracksAndAll()
        {
            using (UI ui = new UI())
            {
                Connect(ui, "garmin", ui.Stub("garmin", "unit"));
                ui.Answer(Pick("Current.gpx")).Click("tsmiTrackDownload");
                // Current.gpx holds the active log as three track points.
                Assert.Equal(3, UI.Rows(ui.Grid("dgvTracks")).Count(r => r["ident"] == "ACTIVE LOG"));

                // Download all takes two files in one pick and fills the waypoint, track and route
                // grids.
                ui.Answer(Pick("Waypoints.gpx", "Current.gpx")).Click("tsmiDownloadAllData");
                Assert.Equal(2, UI.Rows(ui.Grid("dgvWaypoints")).Count);
                // Distinct keeps first-seen order, so the SHORE rows come before the ACTIVE LOG
                // rows.
                Assert.Equal(new[] { "SHORE", "ACTIVE LOG" }, UI.Rows(ui.Grid("dgvTracks")).Select(r => r["ident"]).Distinct());
                Assert.Equal(2, UI.Rows(ui.Grid("dgvRoutes")).Count);
            }
        }

        [Fact]
        public void Garmin_UploadWaypoints_WritesANamedFileThatGpsbabelReads()
        {
            using (UI ui = new UI())
            {
                string unit = ui.Stub("garmin", "unit");
                Connect(ui, "garmin", unit);
                ui.Form.File_Load(new[] { ui.Write("sample.gpx", GpxTests.Sample) }, "GPX", false);
                Label prompt = null;
                ui.Answer(dialog =>
                {
                    // Only the name dialog has a text box, so other dialogs get false. Its default
                    // name is Waypoints.
                    TextBox name = dialog.Controls.OfType<TextBox>().FirstOrDefault();
                    if (name == null) return false;
                    Assert.Equal("Waypoints", name.Text);
                    prompt = dialog.Controls.OfType<Label>().Single();
                    name.Text = "Trip";
                    dialog.DialogResult = DialogResult.OK;
                    return true;
                }).Click("tsmiWaypointUpload");
                Assert.Equal("Enter file name for uploaded data:", prompt.Text);
                // The prompt label must be at least as tall as its text needs, so the prompt is
                // not cut off.
                Assert.True(prompt.Height >= prompt.PreferredHeight, prompt.Height + " < " + prompt.PreferredHeight);

                // The unit folder gets the chosen name plus a time stamp of 8 date digits and 6
                // time digits, and exactly one such file may exist.
                string uploaded = Directory.GetFiles(Path.Combine(unit, "garmin/GPX"), "Trip_*.gpx").Single();
                Assert.Matches(@"Trip_\d{8}-\d{6}\.gpx$", uploaded);
                // gpsbabel reading the file back shows it is GPX holding both waypoints.
                string csv = GpxTests.Run("gpsbabel", "-i gpx -f \"" + uploaded + "\" -o unicsv -F -");
                Assert.Contains("WP1", csv);
                Assert.Contains("WP2", csv);
            }
        }

        [Fact]
        public void Lowrance_DownloadsWaypointsAndTracks_ButNotRoutes()
        {
            using (UI ui = new UI())
            {
                Connect(ui, "lowrance", ui.Stub("lowrance", "card"));
                Assert.Contains("lowrance HDS-7 Stand-in", Status(ui));
                // No dialog handler is registered, so the Lowrance download proceeds without a
                // file pick.
                ui.Click("tsmiWaypointDownload");
                Assert.Equal(new[] { "HARBOR", "REEF" }, UI.Rows(ui.Grid("dgvWaypoints")).Select(r => r["ident"]));
                ui.Click("tsmiTrackDownload");
                Assert.Equal(3, UI.Rows(ui.Grid("dgvTracks")).Count(r => r["ident"] == "TRAIL 1"));

                ui.Closed.Clear();
                // Routes are refused with a logged message and leave the route grid empty.
                ui.Click("tsmiRouteDownload");
                Assert.Contains("Application does not support download from LOWRANCE", ui.Log);
                Assert.Empty(UI.Rows(ui.Grid("dgvRoutes")));
            }
        }

        [Fact]
        public void Mtp_FindConnects_DownloadDeletesTheLocalCopy_AndUploadPutsTheFileOnTheDevice()
        {
            using (UI ui = new UI())
            {
                string devices = Path.Combine(ui.Folder, "mtp");
                string device = ui.Stub("garmin", "mtp/etrex");
                // The search reads devices from this folder, and the unit lies in its etrex
                // subfolder.
                Environment.SetEnvironmentVariable("MTP_DEVICES", devices);
                try
                {
                    ui.Click("tsmiOpenPort");
                    // An MTP unit reports Device as its port and garmin/GPX as the folder that
                    // uploads go to.
                    Assert.Equal("Device", Project.currentGPS.GPSPort);
                    Assert.Equal("garmin/GPX", Project.currentGPS.InputToUnitPath);
                    Assert.Contains("eTrex Stand-in", Status(ui));

                    ui.Answer(Pick("Waypoints.gpx")).Click("tsmiWaypointDownload");
                    Assert.Equal(2, UI.Rows(ui.Grid("dgvWaypoints")).Count);
                    // The copy fetched into miscFolderPath is deleted once its waypoints are
                    // loaded.
                    Assert.False(File.Exists(Path.Combine(Project.miscFolderPath, "Waypoints.gpx")));

                    ui.Answer(UI.Press("OK")).Click("tsmiWaypointUpload");
                    // Upload takes the default name with OK and leaves one time-stamped Waypoints
                    // file on the device.
                    Assert.Single(Directory.GetFiles(Path.Combine(device, "garmin/GPX"), "Waypoints_*.gpx"));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MTP_DEVICES", null);
                }
            }
        }

        [Fact]
        public void Find_TwoUnitsOffersBoth_AndNoUnitSaysNoneFound()
        {
            using (UI ui = new UI())
            {
                ui.Stub("garmin", "mtp/one");
                string two = ui.Stub("garmin", "mtp/two");
                // Renaming the second unit's model lets the two devices be told apart in the
                // choice list.
                File.WriteAllText(two + "/garmin/garmindevice.xml", File.ReadAllText(two + "/garmin/garmindevice.xml").Replace("eTrex Stand-in", "GPSMAP Stand-in"));
                Environment.SetEnvironmentVariable("MTP_DEVICES", Path.Combine(ui.Folder, "mtp"));
                try
                {
                    int offered = 0;
                    ui.Answer(dialog =>
                    {
                        ComboBox list = dialog.Controls.OfType<ComboBox>().FirstOrDefault();
                        // Only the frmCombobox choice is handled, and index 1 picks the second
                        // unit.
                        if (!(dialog is frmCombobox)) return false;
                        offered = list.Items.Count;
                        list.SelectedIndex = 1;
                        dialog.DialogResult = DialogResult.OK;
                        return true;
                    }).Click("tsmiOpenPort");
                    Assert.Equal(2, offered);
                    Assert.True(Project.currentGPS.isValid);

                    // A folder that is never created gives the search no devices, so one message
                    // box closes and the status shows no GPS.
                    Environment.SetEnvironmentVariable("MTP_DEVICES", Path.Combine(ui.Folder, "none"));
                    ui.Closed.Clear();
                    ui.Click("tsmiOpenPort");
                    Assert.Equal(new[] { "MessageBoxForm: " }, ui.Closed);
                    Assert.Equal("No GPS connected", Status(ui));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MTP_DEVICES", null);
                }
            }
        }

        [Fact]
        public void GpsGet_GarminFileWinsOverLowrance_AndDuplicateNamesAreListedOnce()
        {
            using (UI ui = new UI())
            {
                string unit = ui.Stub("garmin", "both");
                // A Lowrance GPX folder sits beside the Garmin files in the same unit folder.
                ui.Stub("lowrance/GPX", "both/GPX");
                // A second Waypoints.gpx in an archive subfolder gives a duplicate file name.
                ui.Write("both/garmin/GPX/archive/Waypoints.gpx", GpxTests.Sample);
                // Although asked for lowrance, GPS_Get returns one unit, and its brand is garmin.
                clsGPS gps = (clsGPS)ui.Form.GPS_Get("lowrance", unit).Cast<object>().Single();
                Assert.Equal("garmin", gps.GPSBrand);

                string[] listed = null;
                ui.Answer(dialog => { listed = ((frmListbox)dialog).lbxList.Items.Cast<string>().ToArray(); return UI.Press("Cancel")(dialog); });
                // Cancelling the list returns no data.
                Assert.Empty(gps.File_GetGPX("waypoint"));
                // Current.gpx and Waypoints.gpx are listed, and the archive copy's name is not
                // repeated.
                Assert.Equal(2, listed.Length);
            }
        }
    }
}
