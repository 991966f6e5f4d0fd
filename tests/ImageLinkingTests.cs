/*
 * Tests the image hotlink form: listing photos from a folder, converting geotagged photos to
 * waypoints, matching photo times to rows of the active track grid, and setting a clock
 * calibration. Photos writes JPEGs with System.Drawing and tags them with exiftool. Track fills
 * the tracks grid with local times and makes it active. Open and Type drive the form through the
 * main menu and keyboard focus, and the match test sets the static threshold and calibration
 * first.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ixlera.Tests
{
    public class ImageLinkingTests
    {
        /// <summary>Three photos made with System.Drawing and exiftool: north-east with a thumbnail, south-west, and one without GPS; plus a broken .jpg.</summary>
        private static string Photos(UI ui)
        {
            string folder = Path.Combine(ui.Folder, "photos");
            Directory.CreateDirectory(folder);
            Jpeg(folder + "/p1.jpg", 64, 48);
            Jpeg(ui.Folder + "/thumb.jpg", 16, 12);
            // p2 and p3 are copied from p1 before any tagging, so only p1 gets the thumbnail.
            File.Copy(folder + "/p1.jpg", folder + "/p2.jpg");
            File.Copy(folder + "/p1.jpg", folder + "/p3.jpg");
            // p1 is at 45.5 N, 93.25 E and 250 m, facing 90 degrees, with the 16 by 12 thumbnail.
            // p2 is at 33.75 S, 70.5 W, and p3 gets only a date.
            Exif(folder + "/p1.jpg", "-ModifyDate=\"2026:08:01 10:00:00\" -GPSLatitude=45.5 -GPSLatitudeRef=N -GPSLongitude=93.25 -GPSLongitudeRef=E -GPSAltitude=250 -GPSImgDirection=90 \"-ThumbnailImage<=" + ui.Folder + "/thumb.jpg\"");
            Exif(folder + "/p2.jpg", "-ModifyDate=\"2026:08:01 10:10:00\" -GPSLatitude=33.75 -GPSLatitudeRef=S -GPSLongitude=70.5 -GPSLongitudeRef=W -GPSAltitude=12");
            Exif(folder + "/p3.jpg", "-ModifyDate=\"2026:08:01 10:20:00\"");
            // A text file with a .jpg name, which the listing must skip.
            File.WriteAllText(folder + "/broken.jpg", "not a picture");
            return folder;
        }

        private static void Jpeg(string file, int width, int height)
        {
            using (Bitmap picture = new Bitmap(width, height))
            {
                picture.Save(file, ImageFormat.Jpeg);
            }
        }

        private static void Exif(string file, string args)
        {
            GpxTests.Run("exiftool", "-q -overwrite_original " + args + " \"" + file + "\"");
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches child controls at any depth, and Single throws unless exactly one control
            // has the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Opens the image form from the main menu and types the photo folder, as a user does.</summary>
        private static frmImageLinking Open(UI ui, string folder)
        {
            ui.Click("tsmiAddImageHotlinks");
            frmImageLinking form = Application.OpenForms.OfType<frmImageLinking>().Single();
            Type(form, "tbxFolder", folder);
            return form;
        }

        /// <summary>Types text into a box and leaves it.</summary>
        private static void Type(Form form, string box, string text)
        {
            TextBoxBase textBox = Find<TextBoxBase>(form, box);
            form.Activate();
            // The form reloads its calibration when it activates: type once it is active, as a user does.
            Assert.True(UI.Until(() => Form.ActiveForm == form));
            // A condition that never holds is used here only as a short pause after activation.
            UI.Until(() => false, 200);
            textBox.Focus();
            textBox.Text = text;
            // Moving focus to the image grid makes the text box lose focus, as leaving it by hand
            // would.
            Find<Control>(form, "dgvImages").Focus();
            Application.DoEvents();
        }

        private static void Track(UI ui, params string[] ltimes)
        {
            DataGridView dgv = ui.Grid("dgvTracks");
            for (int i = 0; i < ltimes.Length; i++)
            {
                int row = dgv.Rows.Add();
                // Rows get idents T0, T1 and so on with only a local time, which is enough for
                // time matching.
                dgv["ident", row].Value = "T" + i;
                dgv["ltime", row].Value = ltimes[i];
            }
            ui.Form.DataGridView_SetActive(dgv);
        }

        [Fact]
        public void ChooseFolder_ListsThePhotosWithDates_TicksSpatialOnes_SkipsTheBrokenOne_AndShowsTheSelected()
        {
            using (UI ui = new UI())
            {
                frmImageLinking form = Open(ui, Photos(ui));
                DataGridView images = Find<DataGridView>(form, "dgvImages");
                Assert.Equal(new[] { "p1.jpg", "p2.jpg", "p3.jpg" }, images.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Filename"].Value).OrderBy(n => n));
                DataGridViewRow p1 = images.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Filename"].Value == "p1.jpg");
                // InternalDate comes from the ModifyDate tag set for p1.
                Assert.Equal(new DateTime(2026, 8, 1, 10, 0, 0), Convert.ToDateTime(p1.Cells["InternalDate"].Value.ToString()));
                // Only p1 and p2 carry GPS tags.
                Assert.Equal(2, images.Rows.Cast<DataGridViewRow>().Count(r => Equals(r.Cells["HasSpatialData"].Value, CheckState.Checked)));
                Assert.Contains("Images_Load", ui.Log);

                images.ClearSelection();
                p1.Selected = true;
                // Selecting p1 shows its 16 pixel thumbnail, and the info box gives 45.5 as
                // 45°30'0".
                Assert.Equal(16, Find<PictureBox>(form, "pbxImage").Image.Width);
                Assert.Contains("GPSLatitude -- 45°30'0\"", Find<TextBox>(form, "tbxInfo").Text);

                images.ClearSelection();
                images.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Filename"].Value == "p2.jpg").Selected = true;
                PictureBox picture = Find<PictureBox>(form, "pbxImage");
                // p2 has no thumbnail, so the test waits until the box shows the full 64 pixel
                // picture.
                Assert.True(UI.Until(() => picture.Image != null && picture.Image.Width == 64));
            }
        }

        [Fact]
        public void ConvertImagesToWaypoints_SignsByReference_AndProjects()
        {
            using (UI ui = new UI())
            {
                frmImageLinking form = Open(ui, Photos(ui));
                Find<Button>(form, "btnImageToFile").PerformClick();
                Assert.Single(ui.Closed);
                var rows = UI.Rows(ui.Grid("dgvWaypoints")).OrderBy(r => r["ident"]).ToList();
                // Idents are file names without .jpg, and p3, having no GPS, gives no row.
                Assert.Equal(new[] { "p1", "p2" }, rows.Select(r => r["ident"]));
                Assert.Equal(new[] { "45.5", "93.25", "250", "90" }, new[] { rows[0]["lat"], rows[0]["long"], rows[0]["altitude"], rows[0]["dir"] });
                // S and W references make the values negative, so 33.75 S, 70.5 W become -33.75,
                // -70.5.
                Assert.Equal(new[] { "-33.75", "-70.5", "12" }, new[] { rows[1]["lat"], rows[1]["long"], rows[1]["altitude"] });
                Assert.Equal(new DateTime(2026, 8, 1, 10, 10, 0), Convert.ToDateTime(rows[1]["ltime"]));
                Assert.NotEqual("", rows[0]["x_proj"]);
                Assert.NotEqual("", rows[1]["time"]);
            }
        }

        [Fact]
        public void Match_TakesTheNearestRowWithinTheThreshold_NotAtIt_AndCalibrationShiftsIt()
        {
            using (UI ui = new UI())
            {
                Project.m_hotlinkThreshold = TimeSpan.FromMinutes(1);
                Project.m_hotlinkCalibration = TimeSpan.Zero;
                Track(ui, "2026-08-01 09:59:00", "2026-08-01 10:00:20", "2026-08-01 10:09:00");
                frmImageLinking form = Open(ui, Photos(ui));
                DataGridView images = Find<DataGridView>(form, "dgvImages");
                Func<string, string> match = name => (string)images.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Filename"].Value == name).Cells["GPSMatch"].Value;

                Find<Button>(form, "btnHotlinkMatch").PerformClick();
                // With a one-minute threshold, p1 at 10:00:00 is 60 s from T0 and 20 s from T1, so
                // T1 wins. p2 at 10:10:00 is exactly 60 s from T2 and matches nothing, because a
                // gap equal to the threshold does not count. p3 at 10:20:00 is far from every row.
                Assert.Equal(new[] { "T1", "", "" }, new[] { match("p1.jpg"), match("p2.jpg"), match("p3.jpg") });

                Type(form, "tbxCalibration", "-00:01:00");
                // Switching away and back checks that the typed value is still in the box
                // afterwards.
                foreach (Form window in new Form[] { ui.Form, form })
                {
                    window.Activate();
                    Assert.True(UI.Until(() => Form.ActiveForm == window));
                    UI.Until(() => false, 300);
                }
                Assert.Equal("-00:01:00", Find<TextBox>(form, "tbxCalibration").Text);
                Find<Button>(form, "btnHotlinkMatch").PerformClick();
                // The -1 minute calibration moves p1 to 09:59:00 and p2 to 10:09:00, which now
                // fall exactly on T0 and T2.
                Assert.Equal(new[] { "T0", "T2" }, new[] { match("p1.jpg"), match("p2.jpg") });
            }
        }

        [Fact]
        public void Calibration_PhotoThenGpsRow_ShowsGpsMinusCamera_AndApplyFillsTheCalibrationBox()
        {
            using (UI ui = new UI())
            {
                Track(ui, "2026-08-01 10:02:30");
                frmImageLinking form = Open(ui, Photos(ui));
                DataGridView images = Find<DataGridView>(form, "dgvImages");
                Find<Button>(form, "btnSetCalibration").PerformClick();
                frmCalibration calibration = Application.OpenForms.OfType<frmCalibration>().Single();

                images.ClearSelection();
                images.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Filename"].Value == "p1.jpg").Selected = true;
                ui.Grid("dgvTracks").ClearSelection();
                ui.Grid("dgvTracks").Rows[0].Selected = true;
                // The offset is GPS minus camera: 10:02:30 on the track row less 10:00:00 on p1
                // gives 00:02:30.
                Assert.Equal("00:02:30", Find<TextBox>(calibration, "tbxOffset").Text);

                Find<Button>(calibration, "btnApply").PerformClick();
                // Apply copies the offset into the calibration box of the image form.
                Assert.True(UI.Until(() => Find<TextBox>(form, "tbxCalibration").Text == "00:02:30"), Find<TextBox>(form, "tbxCalibration").Text);
            }
        }
    }
}
