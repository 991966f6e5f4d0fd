/*
 * Tests GPS work routed through gpsbabel and a Python NMEA serial script: finding a unit,
 * real-time tracking, waypoint upload and download, NMEA parsing in CurrentLocation, argument
 * building in clsGpsBabel and timeouts in CmdRunner. NmeaUnit sits in a using block, so its
 * process is killed and the Port file removed when each test ends. Several tests change static
 * Project settings such as gpsbabelPath, projection and currentGPS.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GpsBabelCmd;
using Xunit;

namespace ixlera.Tests
{
    public class GpsBabelTests
    {
        public const string Port = "/dev/ttyUSB7";

        /// <summary>The NMEA serial unit stand-in of stubs/, on Port, logging what it receives.</summary>
        public sealed class NmeaUnit : IDisposable
        {
            private readonly Process m_process;
            public readonly string Log;

            public NmeaUnit(UI ui)
            {
                Log = Path.Combine(ui.Folder, "nmea.log");
                // The script is found by climbing four directories from the test assembly folder
                // into stubs.
                string script = Path.Combine(Path.GetDirectoryName(typeof(UI).Assembly.Location), "../../../../stubs/nmea-gps.py");
                m_process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port " + Port + " --log \"" + Log + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                // Blocks until the script prints its first line, so the test goes on only after
                // the script has started.
                m_process.StandardOutput.ReadLine();
            }

            public void Dispose()
            {
                m_process.Kill();
                m_process.WaitForExit();
                // Removes the port file if the script left it behind, so the next NmeaUnit starts
                // without it.
                if (File.Exists(Port)) File.Delete(Port);
            }
        }

        private static string Text(UI ui, string name)
        {
            return ui.Form.Controls.Find(name, true).Single().Text;
        }

        [Fact]
        public void Find_ConnectsToTheSerialUnit_RealTimeAddsRowsPerFix_AndStopEndsGpsbabel()
        {
            using (UI ui = new UI())
            using (new NmeaUnit(ui))
            {
                string asked = Path.Combine(ui.Folder, "asked.log"), gpsbabel = Project.gpsbabelPath;
                // A shell wrapper appends each argument list to asked.log and then execs the real
                // gpsbabel, which records how the search calls it without changing the result.
                Project.gpsbabelPath = ui.Write("gpsbabel.sh", "#!/bin/sh\necho \"$@\" >> \"" + asked + "\"\nexec " + gpsbabel + " \"$@\"\n");
                // The wrapper is written as plain text, so it needs the execute bit before it can
                // be started.
                GpxTests.Run("chmod", "+x \"" + Project.gpsbabelPath + "\"");
                ui.Click("tsmiOpenPort");
                Project.gpsbabelPath = gpsbabel;
                // The search asks gpsbabel for a Garmin position on usb: and has the GPX written
                // to standard output.
                Assert.Contains("-w -i garmin,get_posn -f usb: -o gpx -F -", File.ReadAllText(asked));
                Assert.Empty(ui.Closed);
                Assert.Equal("nmea NMEA unit (" + Port + ")", ui.Form.Controls.OfType<StatusStrip>().Single().Items["tsslConnected"].Text);

                DataGridView realTime = ui.Grid("dgvRealTime");
                ui.Click("tsmiRealTimeTrackingStart");
                ToolStripItemCollection gps = ((ToolStripMenuItem)ui.Form.MainMenuStrip.Items["gPSToolStripMenuItem"]).DropDownItems;
                // While tracking runs, neither connect item may be enabled.
                Assert.False(gps["tsmiOpenPort"].Enabled || gps["tsmiConnectToDefaultGPS"].Enabled);
                Assert.True(UI.Until(() => UI.Rows(realTime).Count >= 3, 10000));
                ui.Click("tsmiRealTimeTrackingStop");
                var rows = UI.Rows(realTime);
                Assert.All(rows, r => Assert.Equal("rtimewpt", r["type"]));
                Assert.Equal(45.0, double.Parse(rows[1]["lat"]), 2);
                Assert.Equal(-93.5, double.Parse(rows[1]["long"]), 2);
                // The script reports positions near 45, -93.5, and in UTM 15N that easting falls
                // in the 460500 to 460700 window.
                Assert.InRange(double.Parse(rows[1]["x_proj"]), 460500, 460700);
                Assert.True(double.Parse(rows[1]["altitude"]) > 250);
                Assert.Equal(DateTime.UtcNow.ToLocalTime().Date, DateTime.Parse(rows[1]["ltime"]).Date);
                // Two consecutive fixes must differ, so rows come from new sentences and not from
                // one repeated fix.
                Assert.NotEqual(rows[1]["lat"], rows[2]["lat"]);
                Assert.True(UI.Until(() => Process.GetProcessesByName("gpsbabel").Length == 0));
                // A second start and stop must also run without error.
                ui.Click("tsmiRealTimeTrackingStart");
                ui.Click("tsmiRealTimeTrackingStop");
            }
        }

        [Fact]
        public void UploadAndDownloadWaypoints_ThroughGpsbabel()
        {
            using (UI ui = new UI())
            using (NmeaUnit unit = new NmeaUnit(ui))
            {
                Project.defaultGPSName = "nmea";
                Project.defaultGPSPort = Port;
                ui.Click("tsmiConnectToDefaultGPS");
                ui.Form.File_Load(new[] { ui.Write("sample.gpx", GpxTests.Sample) }, "GPX", false);

                ui.Click("tsmiWaypointUpload");
                // Upload writes the grid to Project.tempGPXFile and sends it to Port as nmea. The
                // file name is quoted and the port is not.
                Assert.Equal("-w -i gpx -f \"" + Project.tempGPXFile + "\" -o nmea -F " + Port, Text(ui, "tbxSend"));
                Assert.Equal(new[] { "MessageBoxForm: " }, ui.Closed);
                // Waits until the script has logged the WP2 sentence. On timeout, the message
                // shows the received text and the script log.
                Assert.True(UI.Until(() => File.ReadAllText(unit.Log).Contains("W,WP2*")), Text(ui, "tbxReceive") + File.ReadAllText(unit.Log));
                // WP1 at 45.0, -93.5 goes out in degrees and minutes, as 4500.000 N and 09330.000
                // W, since 0.5 degree is 30 minutes.
                Assert.Contains("$GPWPL,4500.000,N,09330.000,W,WP1*", File.ReadAllText(unit.Log));
                Assert.True(UI.Until(() => !Application.OpenForms.Cast<Form>().Any(f => f.Text == "Please Wait...")));

                ui.Closed.Clear();
                ui.Click("tsmiWaypointDownload");
                Assert.Equal("-w -i nmea -f " + Port + " -o gpx -F \"" + Project.tempGPXFile + "\"", Text(ui, "tbxSend"));
                Assert.Empty(UI.Rows(ui.Grid("dgvWaypoints")));
                Assert.Equal(new[] { "MessageBoxForm: " }, ui.Closed);
                // The NMEA download returns no waypoints, so the grid stays empty and the status
                // reads 0 records.
                Assert.Equal("0 records", ui.Form.tsslStatusBar1.Text);
            }
        }

        [Fact]
        public void NmeaRead_SignsByHemisphere_TakesTheClockWithoutTime_AndIgnoresBadChecksumsOrNoFix()
        {
            CurrentLocation location = new CurrentLocation();
            // EPSG 3857 is Web Mercator, which the XProj check below depends on. 26915 is set back
            // at the end.
            Project.projection = 3857;
            // Minutes become decimal degrees: 48 + 7.038 / 60 = 48.1173, negated for S, and 11 +
            // 31 / 60 = 11.516667 for E.
            Assert.True(location.NMEA_Read("$GPGGA,123519.00,4807.0380,S,01131.0000,E,1,08,0.9,545.4,M,46.9,M,,*74"));
            Assert.Equal(-48.1173, location.Latitude, 4);
            Assert.Equal(11.516667, location.Longitude, 5);
            Assert.Equal(545.4, location.Altitude);
            Assert.Equal(new TimeSpan(12, 35, 19), location.Time.TimeOfDay);

            // Both rejected sentences leave the earlier fix in place. The second has GGA fix
            // quality 0 and no satellites, which means no fix.
            Assert.False(location.NMEA_Read("$GPGGA,123520.00,4807.0380,N,01131.0000,W,1,08,0.9,545.4,M,46.9,M,,*00"));
            Assert.False(location.NMEA_Read("$GPGGA,123520.00,4807.0380,N,01131.0000,W,0,00,,,M,,M,,*64"));
            Assert.Equal(-48.1173, location.Latitude, 4);

            DateTime before = DateTime.UtcNow.AddSeconds(-1);
            // An RMC sentence with an empty time field takes the clock, so Time must fall within a
            // second of the call. Here 45 + 0.030 / 60 = 45.0005 and -(93 + 29.970 / 60) =
            // -93.4995.
            Assert.True(location.NMEA_Read("$GPRMC,,A,4500.030,N,09329.970,W,0.00,0.00,,,*02"));
            Assert.Equal(45.0005, location.Latitude, 4);
            Assert.Equal(-93.4995, location.Longitude, 4);
            Assert.InRange(location.Time, before, DateTime.UtcNow.AddSeconds(1));
            Assert.Equal(-10408317, location.XProj, 0);
            Project.projection = 26915;
        }

        [Fact]
        public void Evaluate_BuildsTheArgumentsForEachDirectionAndFlagSet()
        {
            Project.currentGPS = new clsGPS("unit", "/dev/ttyUSB7", "garmin");
            clsGpsBabel babel = new clsGpsBabel { inputFileName = "/tmp/in.gpx", InputFormat = "gpx", InputIOType = IOType.File, OutputIOType = IOType.Gps, ProcessTracksInformation = true, ProcessRoutesInformation = true };
            // For a file in and a GPS out, the flags come first, the file is quoted, and the GPS
            // side uses the current unit's brand garmin and its bare port.
            Assert.Equal("-t -r -i gpx -f \"/tmp/in.gpx\" -o garmin -F /dev/ttyUSB7", babel.Evaluate());
            babel = new clsGpsBabel { outputFileName = "/tmp/out.gpx", OutputFormat = "gpx", InputIOType = IOType.Gps, OutputIOType = IOType.File, ProcessWaypointsInformation = true };
            Assert.Equal("-w -i garmin -f /dev/ttyUSB7 -o gpx -F \"/tmp/out.gpx\"", babel.Evaluate());
        }

        [Fact]
        public void CmdRunner_TimesOutAndKills_AndKillEndsAProcessLeftRunning()
        {
            CmdRunner runner = new CmdRunner();
            string output;
            DateTime start = DateTime.Now;
            // With a 500 timeout, a 30 second sleep must return within 5 seconds with a nonzero
            // exit code.
            runner.executeCommand("sleep", "30", "/tmp", "", out output, 500);
            Assert.InRange(DateTime.Now - start, TimeSpan.Zero, TimeSpan.FromSeconds(5));
            Assert.NotEqual(0, runner.exitcode);

            // With a timeout of 0 the process is left running, and killCommand must end it with a
            // nonzero exit code.
            runner.executeCommand("sleep", "30 -T", "/tmp", "", out output, 0);
            runner.killCommand();
            Assert.NotEqual(0, runner.exitcode);
        }
    }
}
