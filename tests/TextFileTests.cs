/*
 * These xUnit tests check the main window's layout and the loading and saving of delimited text
 * files in its waypoint, track, route and real-time grids. Files are written into the test folder
 * with ui.Write. They are loaded either through the menu, with dialogs answered by UI.ChooseFile,
 * or by calling File_Load and File_Save directly. The tests cover several rules: header matching
 * by field name or alias in any case, choice of the most frequent delimiter, choice of the target
 * table from a Type column, and saving only the selected rows and visible columns. Each test opens
 * its own UI, and disposing it removes the folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ixlera.Tests
{
    public class TextFileTests
    {
        /// <summary>
        /// UI.ChooseFile matches file types by prefix, so "Comma" works there, but File_Load and
        /// File_Save are given this full type name.
        /// </summary>
        private const string Comma = "Comma Delimited Text";

        [Fact]
        public void MainWindow_HasTheFourTablesTheColumnSetMenusAndStatusBar()
        {
            using (UI ui = new UI())
            {
                Assert.Equal(new[] { "Waypoint", "Track", "Route", "Real Time" }, ui.Form.tabData.TabPages.Cast<TabPage>().Select(t => t.Text));
                // Every grid has to show these sixteen columns in exactly this order. The saved
                // header checked later lists one alias per column in the same order.
                string[] columns = { "type", "ident", "lat", "long", "y_proj", "x_proj", "altitude", "depth", "temp", "ltime", "time", "model", "filename", "dir", "pdop", "comment" };
                foreach (string grid in new[] { "dgvWaypoints", "dgvTracks", "dgvRoutes", "dgvRealTime" })
                {
                    // Each column must be a Project.DataGridViewGPSColumn, not a plain grid
                    // column.
                    Assert.All(ui.Grid(grid).Columns.Cast<DataGridViewColumn>(), c => Assert.IsType<Project.DataGridViewGPSColumn>(c));
                    Assert.Equal(columns, ui.Grid(grid).Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                }
                // The menu texts include the & mnemonic marks, so the comparison keeps them.
                Assert.Equal(new[] { "&File", "&Edit", "&GPS", "&Real Time" }, ui.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("No GPS connected", ui.Form.Controls.OfType<StatusStrip>().Single().Items["tsslConnected"].Text);
            }
        }

        [Fact]
        public void Load_CommaDelimitedTrackRecords_GoToTheTrackTable()
        {
            using (UI ui = new UI())
            {
                // The "track" value in the Type column sends the rows to the track table. The
                // aliases Name and Latitude map to ident and lat.
                string file = ui.Write("track.csv", "Type,Name,Latitude,Longitude,Altitude\ntrack,T1,45.1,-93.1,250\ntrack,T1,45.2,-93.2,251\ntrack,T1,45.3,-93.3,252\n");
                ui.Answer(UI.ChooseFile(file, "Comma")).Click("tsmiLoadFromFile");
                var rows = UI.Rows(ui.Grid("dgvTracks"));
                Assert.Equal(new[] { "45.1", "45.2", "45.3" }, rows.Select(r => r["lat"]));
                Assert.All(rows, r => Assert.Equal("T1", r["ident"]));
                Assert.Empty(UI.Rows(ui.Grid("dgvWaypoints")));
                // Loading into the track table also switches the selected tab to the track page.
                Assert.Equal("tpTrack", ui.Form.tabData.SelectedTab.Name);
            }
        }

        [Fact]
        public void Load_TabDelimitedWithoutTypeColumn_GoesToTheWaypointTable()
        {
            using (UI ui = new UI())
            {
                // This file has no Type column, so the rows go to the waypoint table, and its
                // lowercase headers match the field names directly.
                string file = ui.Write("points.txt", "ident\tlat\tlong\nA\t45\t-93\nB\t46\t-94\n");
                ui.Form.File_Load(new[] { file }, "Tab Delimited Text", false);
                Assert.Equal(new[] { "A", "B" }, UI.Rows(ui.Grid("dgvWaypoints")).Select(r => r["ident"]));
                Assert.Equal("-94", UI.Rows(ui.Grid("dgvWaypoints"))[1]["long"]);
            }
        }

        [Fact]
        public void Load_SonarViewer_MapsOnlyDepthTemperaturePositionAndAltitude()
        {
            using (UI ui = new UI())
            {
                // PositionX maps to x_proj and PositionY to y_proj, while Time and Name map to
                // nothing, which leaves ident and ltime empty.
                string file = ui.Write("sonar.csv", "Time,Depth,WaterTemp,PositionX,PositionY,Altitude,Name\n10:00,3.5,18.2,460592,4983072,250,boat\n");
                ui.Form.File_Load(new[] { file }, "SonarViewer CSV", false);
                var row = UI.Rows(ui.Grid("dgvWaypoints")).Single();
                Assert.Equal(new[] { "3.5", "18.2", "460592", "4983072", "250" }, new[] { row["depth"], row["temp"], row["x_proj"], row["y_proj"], row["altitude"] });
                Assert.Equal("", row["ident"]);
                Assert.Equal("", row["ltime"]);
            }
        }

        [Fact]
        public void Save_WritesAliasHeader_LoadsBackTheSameRows_AndAppendAddsRowsWithoutHeader()
        {
            using (UI ui = new UI())
            {
                ui.Form.File_Load(new[] { ui.Write("in.txt", "ident\tlat\tlong\tcomment\nA\t45\t-93\tfirst\nB\t46\t-94\tsecond\n") }, "Tab Delimited Text", false);
                var before = UI.Rows(ui.Grid("dgvWaypoints"));
                string saved = Path.Combine(ui.Folder, "out.csv");

                ui.Answer(UI.ChooseFile(saved, "Comma")).Click("tsmiSaveToFile");
                string[] lines = File.ReadAllLines(saved);
                // The header uses the alias of every column, not the field names.
                Assert.Equal("Type,Name,Latitude,Longitude,Northing,Easting,Altitude,Depth,Temperature,Local Time,UTC Time,Model,File Name,Direction,PDOP,Comment", lines[0]);
                // The saved file holds one header line plus the two loaded rows.
                Assert.Equal(3, lines.Length);

                // The waypoint grid must be empty before reloading, or the rows would be doubled
                // and the comparison with before would fail.
                ui.Form.DataGridView_ClearTable(null);
                ui.Form.File_Load(new[] { saved }, Comma, false);
                // Reloading the aliased file gives back the same rows, which shows that every
                // alias maps back to its own column.
                Assert.Equal(before, UI.Rows(ui.Grid("dgvWaypoints")));

                // Choosing the same file again brings up a further dialog, which is answered Yes.
                // The line count below confirms that the rows were appended.
                ui.Answer(UI.ChooseFile(saved, "Comma"), UI.Press("Yes")).Click("tsmiSaveToFile");
                lines = File.ReadAllLines(saved);
                Assert.Equal(5, lines.Length);
                // Two more rows make 5 lines, and only the first line is a header.
                Assert.Single(lines, l => l.StartsWith("Type,"));

                // Append to a file that does not exist yet writes the header first.
                string fresh = Path.Combine(ui.Folder, "fresh.csv");
                ui.Form.File_Save(fresh, Comma, true);
                // The new file starts with the same alias header as the earlier save.
                Assert.Equal(lines[0], File.ReadAllLines(fresh)[0]);
            }
        }

        [Fact]
        public void Load_WithoutSupportedDelimiter_ShowsTheErrorAndLoadsNothing()
        {
            using (UI ui = new UI())
            {
                ui.Form.File_Load(new[] { ui.Write("bad.txt", "a|b|c\n1|2|3\n") }, Comma, false);
                // The error is shown as one dialog that no answer takes, so UI closes it and
                // records it.
                Assert.Single(ui.Closed);
                Assert.Contains("Supported delimiter not found in file", ui.Log);
                // Nothing is loaded into any of the four grids.
                Assert.All(new[] { "dgvWaypoints", "dgvTracks", "dgvRoutes", "dgvRealTime" }, g => Assert.Empty(UI.Rows(ui.Grid(g))));
            }
        }

        [Fact]
        public void Load_PicksTheMostFrequentDelimiter_AndMatchesHeadersByNameOrAliasInAnyCase()
        {
            using (UI ui = new UI())
            {
                // Three tabs beat one comma; IDENT is a field name, LATITUDE an alias.
                ui.Form.File_Load(new[] { ui.Write("mixed.txt", "IDENT\tLATITUDE\tlong,x\tComment\nP1\t45\t-93,x\tc\n") }, Comma, false);
                var row = UI.Rows(ui.Grid("dgvWaypoints")).Single();
                Assert.Equal("P1", row["ident"]);
                Assert.Equal("45", row["lat"]);
                // After splitting on tabs, "long,x" is one header that matches no column, so the
                // "-93,x" value is dropped and long stays empty.
                Assert.Equal("", row["long"]);
                Assert.Equal("c", row["comment"]);
            }
        }

        [Fact]
        public void Load_TypeColumnAnywhereInTheHeader_ChoosesTheTable()
        {
            using (UI ui = new UI())
            {
                ui.Form.File_Load(new[] { ui.Write("route.csv", "Name,Type,Latitude\nR1,route,45\nR1,waypoint,46\n") }, Comma, false);
                // Both rows end up in the route table, even though the second row is typed
                // waypoint, so the table is chosen once for the whole file.
                Assert.Equal(2, UI.Rows(ui.Grid("dgvRoutes")).Count);
                Assert.Empty(UI.Rows(ui.Grid("dgvWaypoints")));
            }
        }

        [Fact]
        public void Save_WritesOnlyTheSelectedRows_WhenRowsAreSelected()
        {
            using (UI ui = new UI())
            {
                ui.Form.File_Load(new[] { ui.Write("in.txt", "ident\tlat\nA\t1\nB\t2\nC\t3\n") }, "Tab Delimited Text", false);
                DataGridView dgv = ui.Grid("dgvWaypoints");
                // The rows are selected out of order, and the file below still lists them in grid
                // order, B before C.
                dgv.Rows[2].Selected = true;
                dgv.Rows[1].Selected = true;
                string saved = Path.Combine(ui.Folder, "sel.csv");
                ui.Form.File_Save(saved, Comma, false);
                // Skip(1) drops the header, and field 1 is Name because Type comes first.
                Assert.Equal(new[] { "B", "C" }, File.ReadAllLines(saved).Skip(1).Select(l => l.Split(',')[1]));

                // A hidden column drops out of the header and of every row alike.
                dgv.Columns["type"].Visible = false;
                ui.Form.File_Save(saved, Comma, false);
                // Once Type is hidden, Name becomes the first field, both in the header and in
                // each row.
                Assert.StartsWith("Name,Latitude,", File.ReadAllLines(saved)[0]);
                Assert.Equal(new[] { "B", "C" }, File.ReadAllLines(saved).Skip(1).Select(l => l.Split(',')[0]));
            }
        }
    }
}
