/*
 * These xUnit tests exercise real-time tracking and recording against a GPS feed from
 * GpsBabelTests.NmeaUnit, checking what each recording writes to disk or to a database. Track
 * connects and starts tracking. Record then turns on one recording mode, waits for fixes to arrive
 * in the real-time grid and stops it. The dialogs a recording opens are answered through UI's
 * answer queue, using UI.Press, UI.ChooseFile or LayerName. Results are read back with ogrinfo for
 * files and with psql for the database. A third test drives RealTimeLayer directly, without the
 * main window's menus.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace ixlera.Tests
{
    public class RealTimeLayerTests
    {
        private const string Database = "PG:host=localhost dbname=ixlera user=ixlera password=ixlera";

        /// <summary>Connects to the NMEA stand-in and starts real-time tracking from the menus.</summary>
        private static void Track(UI ui)
        {
            // Sets the default GPS to "nmea" on the test port, so connecting from the menu goes to
            // the test feed and not to a real device.
            Project.defaultGPSName = "nmea";
            Project.defaultGPSPort = GpsBabelTests.Port;
            ui.Click("tsmiConnectToDefaultGPS");
            ui.Click("tsmiRealTimeTrackingStart");
            // Tracking counts as running once the real-time grid holds at least one row, and the
            // test gives it 10 seconds to get there.
            Assert.True(UI.Until(() => UI.Rows(ui.Grid("dgvRealTime")).Count >= 1, 10000));
        }

        /// <summary>Records from the given menu item until count more fixes have arrived, then stops recording.</summary>
        private static int Record(UI ui, string menuItem, int count, params Func<Form, bool>[] answers)
        {
            // The grid already holds the fixes from Track and from earlier recordings, so only the
            // growth from this point on is counted.
            int start = UI.Rows(ui.Grid("dgvRealTime")).Count;
            ui.Answer(answers).Click(menuItem);
            // Each call waits up to 15 seconds for at least count new fixes.
            Assert.True(UI.Until(() => UI.Rows(ui.Grid("dgvRealTime")).Count >= start + count, 15000));
            ui.Click("tsmiRecordStop");
            // The result is measured after stopping, because fixes can keep arriving between the
            // wait and the stop. For example, with 5 rows at the start, count 2 and 8 rows once
            // stopped, Record returns 3, and the callers compare that 3 against what was written.
            return UI.Rows(ui.Grid("dgvRealTime")).Count - start;
        }

        private static Func<Form, bool> LayerName(string name)
        {
            // The answer takes only a frmDatabaseDialogOpen and returns false for any other
            // dialog, so UI closes that other dialog and records it. Single throws if the dialog
            // does not hold exactly one ComboBox.
            return dialog =>
            {
                if (!(dialog is frmDatabaseDialogOpen)) return false;
                dialog.Controls.OfType<ComboBox>().Single().Text = name;
                dialog.AcceptButton.PerformClick();
                return true;
            };
        }

        private static string Psql(string sql)
        {
            // With -tAc, psql prints bare values without headers or alignment, and Trim strips the
            // trailing newline, so a count can be compared as a plain string such as "2".
            return GpxTests.Run("psql", "\"host=localhost dbname=ixlera user=ixlera password=ixlera\" -tAc \"" + sql + "\"").Trim();
        }

        [Fact]
        public void RecordPointsLineAndPolygon_ToNewShapefiles()
        {
            using (UI ui = new UI())
            using (new GpsBabelTests.NmeaUnit(ui))
            {
                Track(ui);
                string points = Path.Combine(ui.Folder, "points.shp");
                int fixes = Record(ui, "tsmiRecordPoints", 2, UI.Press("File"), UI.ChooseFile(points, "ESRI Shapefile"));
                // The status bar names the layer after the file name without its extension and
                // reports the number of fixes recorded.
                Assert.Equal(fixes + " shapes in points", ui.Form.tsslStatusBar2.Text);
                string info = GpxTests.Run("ogrinfo", "-al \"" + points + "\"");
                Assert.Contains("Geometry: 3D Point", info);
                Assert.Contains("Feature Count: " + fixes, info);
                Assert.Matches(@"POINT Z \(46\d{4}\.\d+ 4983\d{3}\.\d+ 25\d", info);
                Assert.Contains("type (String) = rtimewpt", info);

                string line = Path.Combine(ui.Folder, "line.shp");
                fixes = Record(ui, "tsmiRecordLine", 3, UI.Press("File"), UI.ChooseFile(line, "ESRI Shapefile"));
                info = GpxTests.Run("ogrinfo", "-al \"" + line + "\"");
                Assert.Contains("Feature Count: 1", info);
                // A line holds one vertex per recorded fix: the coordinate list inside LINESTRING
                // Z is split on commas and the pieces are counted.
                Assert.Equal(fixes, Regex.Match(info, @"LINESTRING Z \(([^)]*)\)").Groups[1].Value.Split(',').Length);

                string polygon = Path.Combine(ui.Folder, "polygon.shp");
                fixes = Record(ui, "tsmiRecordPolygon", 3, UI.Press("File"), UI.ChooseFile(polygon, "ESRI Shapefile"));
                info = GpxTests.Run("ogrinfo", "-al \"" + polygon + "\"");
                Assert.Contains("Feature Count: 1", info);
                // A polygon ring repeats its first vertex to close itself, so 3 fixes give 4
                // coordinates.
                Assert.Equal(fixes + 1, Regex.Match(info, @"POLYGON Z \(\(([^)]*)\)").Groups[1].Value.Split(',').Length);
                ui.Click("tsmiRealTimeTrackingStop");
            }
        }

        [Fact]
        public void RecordPoints_ToTheDatabase_AppendsTheSecondTime_AndCancelRecordsNothing()
        {
            using (UI ui = new UI())
            using (new GpsBabelTests.NmeaUnit(ui))
            {
                Psql("drop table if exists rt_points");
                Track(ui);
                int first = Record(ui, "tsmiRecordPoints", 2, UI.Press("Database"), LayerName("rt_points"));
                Assert.Equal(first.ToString(), Psql("select count(*) from rt_points"));
                Assert.Equal("rtimewpt", Psql("select distinct type from rt_points"));

                // The empty name is submitted first. "rt_points" is only used if a second database
                // dialog opens, and any other dialog in between is closed and logged in ui.Closed.
                int second = Record(ui, "tsmiRecordPoints", 2, UI.Press("Database"), LayerName(""), LayerName("rt_points"));
                Assert.Equal((first + second).ToString(), Psql("select count(*) from rt_points"));
                // ST_CoordDim returning 3 shows that the stored geometries keep the altitude as Z.
                Assert.Equal("3", Psql("select ST_CoordDim(wkb_geometry) from rt_points limit 1"));

                // Clearing ui.Closed discards dialogs from the appends above, so the check below
                // sees only the two cancelled attempts.
                ui.Closed.Clear();
                ui.Answer(UI.Press("Cancel")).Click("tsmiRecordPoints");
                ui.Answer(UI.Press("Database"), UI.Press("Cancel")).Click("tsmiRecordPoints");
                // An empty list means every dialog was taken by a queued answer.
                Assert.Empty(ui.Closed);
                // The stop item staying disabled shows that neither cancelled attempt started a
                // recording.
                Assert.False(((ToolStripMenuItem)ui.Form.MainMenuStrip.Items.Find("realTimeToolStripMenuItem", false).Single()).DropDownItems["tsmiRecordStop"].Enabled);
                ui.Click("tsmiRealTimeTrackingStop");
            }
        }

        [Fact]
        public void RecordToLayer_AFailedWriteDropsTheShapeWithoutCountingIt()
        {
            using (UI ui = new UI())
            {
                // The layer is built and driven directly, with a single point added before
                // recording.
                RealTimeLayer layer = new RealTimeLayer(GType.Line);
                layer.PointList_Add();
                layer.PointList_RecordToLayer();
                // Count is a string, and it stays "0" because the failed shape is not counted.
                Assert.Equal("0", layer.Count);
            }
        }
    }
}
