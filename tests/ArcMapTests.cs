/*
 * Tests loading a layer from the ArcMap active-layer menu item. The layers are a folder of
 * shapefiles named by the ARCMAP_DOCUMENT environment variable, and the ArcGIS version comes from
 * a registry value. Document builds that folder through ogr2ogr and sets the variable, and every
 * test clears it in a finally block. The tests cover choosing one of two layers, loading a single
 * layer without a prompt into the active grid, and the no-document and cancel paths.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ixlera.Tests
{
    public class ArcMapTests
    {
        /// <summary>An ArcMap document folder holding a point shapefile in UTM 15N per layer name.</summary>
        private static string Document(UI ui, params string[] layers)
        {
            string folder = Path.Combine(ui.Folder, "document");
            Directory.CreateDirectory(folder);
            foreach (string layer in layers)
            {
                // Each CSV holds two points named after the layer, such as lakes1 and lakes2, so
                // the loaded rows show which layer they came from.
                string csv = ui.Write(layer + ".csv", "name,x,y\n" + layer + "1,-93.5,45\n" + layer + "2,-93.6,45.1\n");
                // -s_srs EPSG:4326 reads x as longitude and y as latitude, and -t_srs reprojects
                // those degrees before the file is written.
                GpxTests.Run("ogr2ogr", "-f \"ESRI Shapefile\" \"" + folder + "/" + layer + ".shp\" \"" + csv + "\" -oo X_POSSIBLE_NAMES=x -oo Y_POSSIBLE_NAMES=y -s_srs EPSG:4326 -t_srs EPSG:26915");
            }
            Environment.SetEnvironmentVariable("ARCMAP_DOCUMENT", folder);
            return folder;
        }

        private static string Status(UI ui)
        {
            return ui.Form.Controls.OfType<StatusStrip>().Single().Items["tsslStatusBar2"].Text;
        }

        [Fact]
        public void ActiveLayer_ListsTheDocumentsLayers_AndLoadsTheChosenOnes_WithTheArcGisVersion()
        {
            using (UI ui = new UI())
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ESRI\ArcGIS"))
            {
                try
                {
                    key.SetValue("RealVersion", "10.8.1");
                    Document(ui, "lakes", "wells");
                    string[] offered = null;
                    ui.Answer(dialog =>
                    {
                        frmListbox list = dialog as frmListbox;
                        if (list == null) return false;
                        offered = list.lbxList.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                        // Index 1 is wells in the offered list, so only wells1 and wells2 should
                        // reach the waypoint grid.
                        list.lbxList.SelectedIndex = 1;
                        list.DialogResult = DialogResult.OK;
                        return true;
                    }).Click("tsmiLoadFromArcMapActiveLayer");
                    Assert.Equal(new[] { "lakes", "wells" }, offered);
                    Assert.Equal(new[] { "wells1", "wells2" }, UI.Rows(ui.Grid("dgvWaypoints")).Select(r => r["ident"]));
                    // The status is the ArcGIS prefix followed by the RealVersion value set above.
                    Assert.Equal("ArcGIS 10.8.1", Status(ui));
                }
                finally
                {
                    // Deletes the whole ESRI key, not just ArcGIS, so no version value is left for
                    // the next test.
                    Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\ESRI");
                    Environment.SetEnvironmentVariable("ARCMAP_DOCUMENT", null);
                }
            }
        }

        [Fact]
        public void ActiveLayer_OneLayerLoadsWithoutAsking_IntoTheActiveTable_AndNoVersionIsEmpty()
        {
            using (UI ui = new UI())
            {
                try
                {
                    Document(ui, "wells");
                    // Making the routes grid active sends the single layer there instead of to the
                    // waypoint grid.
                    ui.Form.DataGridView_SetActive(ui.Grid("dgvRoutes"));
                    ui.Click("tsmiLoadFromArcMapActiveLayer");
                    Assert.Empty(ui.Closed);
                    var rows = UI.Rows(ui.Grid("dgvRoutes"));
                    // Point 1 was written at 45, -93.5 in degrees and stored in UTM 15N, so these
                    // checks trace the trip back to degrees. Its easting of about 460592 lies some
                    // 39 km west of the 500000 false easting at the -93 central meridian.
                    Assert.Equal(45.0, double.Parse(rows[0]["lat"]), 6);
                    Assert.Equal(-93.5, double.Parse(rows[0]["long"]), 6);
                    Assert.InRange(double.Parse(rows[0]["x_proj"]), 460592, 460593);
                    Assert.Equal(2, rows.Count);
                    // With no registry value the version part is empty, which leaves the prefix
                    // and its trailing space.
                    Assert.Equal("ArcGIS ", Status(ui));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("ARCMAP_DOCUMENT", null);
                }
            }
        }

        [Fact]
        public void ActiveLayer_WithoutArcMapOrOnCancel_LoadsNothing_AndLeavesTheControllerUnset()
        {
            using (UI ui = new UI())
            {
                // Cleared first, so the null check below shows that the failed load created no
                // controller.
                Project.m_controller = null;
                ui.Click("tsmiLoadFromArcMapActiveLayer");
                // With ARCMAP_DOCUMENT unset, exactly one dialog closes and the log names the
                // missing ArcMap.
                Assert.Single(ui.Closed);
                Assert.Contains("ArcMap is not Open", ui.Log);
                Assert.Null(Project.m_controller);

                try
                {
                    Document(ui, "lakes", "wells");
                    ui.Answer(UI.Press("Cancel")).Click("tsmiLoadFromArcMapActiveLayer");
                    Assert.Empty(UI.Rows(ui.Grid("dgvWaypoints")));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("ARCMAP_DOCUMENT", null);
                }
            }
        }
    }
}
