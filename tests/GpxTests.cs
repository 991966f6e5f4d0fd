/*
 * Tests loading GPX and shapefiles into the waypoint, track and route grids, saving back to GPX,
 * the projection and UTC-time menu commands, and the GDAL command helpers. Sample is a GPX 1.1
 * document with two waypoints, one two-point route and one three-point track, and other test
 * classes reuse it. Run starts an external program such as ogr2ogr, gpsbabel or exiftool and
 * returns its standard output followed by its standard error. Tests use Run both for setup and for
 * reading results back.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace ixlera.Tests
{
    public class GpxTests
    {
        public const string Sample = @"<?xml version=""1.0""?>
<gpx version=""1.1"" creator=""test"" xmlns=""http://www.topografix.com/GPX/1/1"">
<wpt lat=""45.0"" lon=""-93.5""><ele>250</ele><time>2026-08-01T10:00:00Z</time><name>WP1</name><cmt>first</cmt></wpt>
<wpt lat=""45.1"" lon=""-93.6""><ele>251</ele><time>2026-08-01T10:05:00Z</time><name>WP2</name></wpt>
<rte><name>R1</name><rtept lat=""45.0"" lon=""-93.0""><name>RP1</name></rtept><rtept lat=""45.2"" lon=""-93.2""><name>RP2</name></rtept></rte>
<trk><name>TRK1</name><trkseg>
<trkpt lat=""45.0"" lon=""-93.5""><ele>250</ele><time>2026-08-01T10:00:00Z</time></trkpt>
<trkpt lat=""45.001"" lon=""-93.501""><ele>252</ele><time>2026-08-01T10:01:00Z</time></trkpt>
<trkpt lat=""45.002"" lon=""-93.502""><ele>254</ele><time>2026-08-01T10:02:00Z</time></trkpt>
</trkseg></trk>
</gpx>";

        public static string Run(string program, string args)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                // Standard output is read to the end before standard error, and both before
                // WaitForExit, so the returned text puts all normal output first.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void Load_Gpx_FillsTheThreeTablesWithProjectionAndLocalTime()
        {
            using (UI ui = new UI())
            {
                // The open-file dialog is answered with the sample file and the GPS Exchange file
                // type.
                ui.Answer(UI.ChooseFile(ui.Write("sample.gpx", Sample), "GPS Exchange")).Click("tsmiLoadFromFile");

                var waypoints = UI.Rows(ui.Grid("dgvWaypoints"));
                Assert.Equal(new[] { "WP1", "WP2" }, waypoints.Select(r => r["ident"]));
                // time keeps the file's UTC text, while ltime below holds the same moment in local
                // time.
                Assert.Equal(new[] { "45", "-93.5", "250", "2026-08-01 10:00:00", "first", "waypoint" },
                    new[] { waypoints[0]["lat"], waypoints[0]["long"], waypoints[0]["altitude"], waypoints[0]["time"], waypoints[0]["comment"], waypoints[0]["type"] });
                Assert.Equal(new DateTime(2026, 8, 1, 10, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), waypoints[0]["ltime"]);
                // In UTM 15N, 45 N 93.5 W lies 0.5 degree west of the -93 central meridian, about
                // 39.4 km west of the 500000 false easting, which gives 460592.
                Assert.Equal(460592, double.Parse(waypoints[0]["x_proj"]), 0);

                var track = UI.Rows(ui.Grid("dgvTracks"));
                Assert.Equal(3, track.Count);
                Assert.All(track, r => Assert.Equal("TRK1", r["ident"]));
                Assert.Equal(new[] { "250", "252", "254" }, track.Select(r => r["altitude"]));
                Assert.Equal("2026-08-01 10:02:00", track[2]["time"]);
                Assert.NotEqual("", track[2]["y_proj"]);

                var route = UI.Rows(ui.Grid("dgvRoutes"));
                // Route rows carry the route name R1, not the point names RP1 and RP2.
                Assert.Equal(new[] { "R1", "R1" }, route.Select(r => r["ident"]));
                Assert.Equal("-93.2", route[1]["long"]);
            }
        }

        [Fact]
        public void Load_PointShapefile_FillsTheWaypointTable()
        {
            using (UI ui = new UI())
            {
                string csv = ui.Write("pts.csv", "name,x,y\nS1,-93.5,45\nS2,-93.6,45.1\n");
                string shp = Path.Combine(ui.Folder, "pts.shp");
                // -a_srs only tags the points as WGS84 and does not move them. The second call
                // reprojects that file into UTM 15N.
                Run("ogr2ogr", "-f \"ESRI Shapefile\" \"" + shp + "\" \"" + csv + "\" -oo X_POSSIBLE_NAMES=x -oo Y_POSSIBLE_NAMES=y -a_srs EPSG:4326");
                string utm = Path.Combine(ui.Folder, "utm.shp");
                Run("ogr2ogr", "-f \"ESRI Shapefile\" \"" + utm + "\" \"" + shp + "\" -t_srs EPSG:26915");
                ui.Form.File_Load(new[] { shp, utm }, "ESRI Shapefile", false);
                var rows = UI.Rows(ui.Grid("dgvWaypoints"));
                // Both files load into one grid in order: the two rows of the geographic file,
                // then the two rows of the UTM file.
                Assert.Equal(new[] { "S1", "S2", "S1", "S2" }, rows.Select(r => r["ident"]));
                Assert.Equal("45.1", rows[1]["lat"]);
                // Rows from the UTM file are converted back to degrees and match only to 6
                // decimals, while the geographic row keeps the exact text 45.1.
                Assert.Equal(45.1, double.Parse(rows[3]["lat"]), 6);
                Assert.Equal(-93.6, double.Parse(rows[3]["long"]), 6);
                // Both rows are projected into the same project projection, so their y_proj texts
                // agree exactly.
                Assert.Equal(rows[1]["y_proj"], rows[3]["y_proj"]);
            }
        }

        [Fact]
        public void Save_WaypointsToGpx_GpsbabelReadsThemBack_AndLoadingGivesTheSameRows()
        {
            using (UI ui = new UI())
            {
                ui.Form.File_Load(new[] { ui.Write("sample.gpx", Sample) }, "GPX", false);
                var before = UI.Rows(ui.Grid("dgvWaypoints"));
                ui.Form.DataGridView_SetActive(ui.Grid("dgvWaypoints"));
                string saved = Path.Combine(ui.Folder, "saved.gpx");
                ui.Form.File_Save(saved, "GPX", false);

                // The unicsv output shows the saved coordinates to 6 decimals.
                string csv = Run("gpsbabel", "-i gpx -f \"" + saved + "\" -o unicsv -F -");
                Assert.Contains("WP1", csv);
                Assert.Contains("WP2", csv);
                Assert.Contains("45.100000,-93.600000", csv);

                // The grids are cleared, so reloading the saved file alone must rebuild the same
                // rows.
                ui.Form.DataGridView_ClearTable(null);
                ui.Form.File_Load(new[] { saved }, "GPX", false);
                Assert.Equal(before, UI.Rows(ui.Grid("dgvWaypoints")));
            }
        }

        [Fact]
        public void ProjectCoordinates_AndCalculateUtcTime_FromTheMenu()
        {
            using (UI ui = new UI())
            {
                var dgv = ui.Grid("dgvWaypoints");
                int row = dgv.Rows.Add();
                dgv["lat", row].Value = "45";
                dgv["long", row].Value = "-93.5";
                // ltime is local, and Calculate UTC Time fills time from it. The expected value
                // converts 05:00 local to UTC in the same way.
                dgv["ltime", row].Value = "2026-08-01 05:00:00";
                ui.Click("tsmiProjectCoordinates");
                ui.Click("tsmiCalculateUTCTime");
                Assert.Equal(460592, Convert.ToDouble(dgv["x_proj", row].Value), 0);
                // 4983072 is the UTM 15N northing for 45 N 93.5 W.
                Assert.Equal(4983072, Convert.ToDouble(dgv["y_proj", row].Value), 0);
                Assert.Equal(DateTime.SpecifyKind(new DateTime(2026, 8, 1, 5, 0, 0), DateTimeKind.Local).ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"), dgv["time", row].Value);
            }
        }

        [Fact]
        public void Load_MissingOrNonGpxFile_ShowsAnErrorAndLoadsNothing()
        {
            using (UI ui = new UI())
            {
                ui.Form.File_Load(new[] { Path.Combine(ui.Folder, "missing.gpx"), ui.Write("notes.gpx", "not a gpx file") }, "GPX", false);
                // One dialog closes for each failed file, one missing and one not GPX.
                Assert.Equal(2, ui.Closed.Count);
                Assert.Contains("Unable to open", ui.Log);
                Assert.All(new[] { "dgvWaypoints", "dgvTracks", "dgvRoutes" }, g => Assert.Empty(UI.Rows(ui.Grid(g))));
            }
        }

        [Fact]
        public void LoadFileToTable_ReadsOnlyTheNamedLayers()
        {
            using (UI ui = new UI())
            {
                // tracks and track_points are layer names of the GDAL GPX driver, so only track
                // data is read and the other grids stay empty.
                Project.m_GdalCommand.LoadFileToTable(null, ui.Write("sample.gpx", Sample), new ArrayList { "tracks", "track_points" }, "GPX");
                Assert.Equal(3, UI.Rows(ui.Grid("dgvTracks")).Count);
                Assert.Empty(UI.Rows(ui.Grid("dgvWaypoints")));
                Assert.Empty(UI.Rows(ui.Grid("dgvRoutes")));
            }
        }

        [Fact]
        public void WriteTableToGpx_GroupsConsecutiveTrackRowsByIdent()
        {
            using (UI ui = new UI())
            {
                var dgv = ui.Grid("dgvTracks");
                foreach (string ident in new[] { "A", "A", "B", "B", "A" })
                {
                    int row = dgv.Rows.Add();
                    dgv["ident", row].Value = ident;
                    // The latitudes run from 45.0 to 45.4 by row index, so every point is
                    // distinct.
                    dgv["lat", row].Value = "45." + row;
                    dgv["long", row].Value = "-93";
                }
                string saved = Path.Combine(ui.Folder, "tracks.gpx");
                Project.m_GdalCommand.WriteTableToGPX(new ArrayList { dgv }, saved, false, false, true);
                XNamespace ns = "http://www.topografix.com/GPX/1/1";
                var tracks = XDocument.Load(saved).Root.Elements(ns + "trk").ToList();
                // Only consecutive rows with the same ident share a track, so A A B B A makes
                // three tracks with 2, 2 and 1 points.
                Assert.Equal(new[] { "A", "B", "A" }, tracks.Select(t => (string)t.Element(ns + "name")));
                Assert.Equal(new[] { 2, 2, 1 }, tracks.Select(t => t.Descendants(ns + "trkpt").Count()));
            }
        }

        [Fact]
        public void ProjectTable_AutoDetect_FillsLatLongForRowsWithOnlyXY()
        {
            using (UI ui = new UI())
            {
                var dgv = ui.Grid("dgvWaypoints");
                int row = dgv.Rows.Add();
                dgv["x_proj", row].Value = "460592.3";
                dgv["y_proj", row].Value = "4983072.1";
                // Project mode leaves lat empty for a row that has only x and y.
                ui.Form.Projection_ProjectTable(dgv, frmIXLERA.ProjectTable.Project);
                Assert.Null(dgv["lat", row].Value);
                // AutoDetect fills lat and long from x and y by the inverse projection, so
                // 460592.3, 4983072.1 gives 45, -93.5.
                ui.Form.Projection_ProjectTable(dgv, frmIXLERA.ProjectTable.AutoDetect);
                Assert.Equal(45, Convert.ToDouble(dgv["lat", row].Value), 4);
                Assert.Equal(-93.5, Convert.ToDouble(dgv["long", row].Value), 4);
            }
        }
    }
}
