/*
 * Lists the JPEG images in a chosen folder with their EXIF date and whether they carry a GPS
 * latitude, and links them to GPS rows in the main window's active grid. Images_Load fills
 * dgvImages. Images_Match shifts each image date by the calibration offset and picks the closest
 * GPS row within the threshold, writing the image path into that row's filename cell.
 * btnGPSToImage_Click then writes that row's coordinates back into the files, while
 * btnImageToFile_Click goes the other way and turns embedded coordinates into waypoint rows. The
 * calibration and threshold TimeSpans are loaded from Project when the form is shown and stored
 * back when it closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExifLibrary;
using System.Reflection;
using UFraction32 = ExifLibrary.MathEx.UFraction32;

namespace ixlera
{
    public partial class frmImageLinking : Form
    {
        /// <summary>
        /// Starts as a hidden instance so the Visible checks in Image_Display and
        /// Calibration_UpdateDate work before Set is ever pressed; btnSetCalibration_Click swaps in
        /// a new instance each time it opens the window.
        /// </summary>
        frmCalibration m_calibration = new frmCalibration();
        /// <summary>
        /// Chooses which EXIF tag and which hemisphere enum Coordinate_ConvertToImage builds.
        /// </summary>
        public enum CoordinateType
        {
            longitude = 0,
            latitude = 1
        }

        public frmImageLinking()
        {
            InitializeComponent();
        }

        /// <summary>
        /// m_CalibrationTS is added to every image date before matching; m_ThresholdTS is the
        /// exclusive limit on the gap between the shifted image date and a GPS time.
        /// </summary>
        TimeSpan m_CalibrationTS, m_ThresholdTS;
        /// <summary>
        /// Writing both values to Project here lets VisibleChanged restore them the next time the
        /// form is shown.
        /// </summary>
        private void frmImageLinking_FormClosing(object sender, FormClosingEventArgs e)
        {
            Project.m_hotlinkCalibration = m_CalibrationTS;
            Project.m_hotlinkThreshold = m_ThresholdTS;
        }

        private void frmImageLinking_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs only when the form becomes visible; hiding it leaves the fields unchanged.
                // TimeSpan.ToString gives text such as "01:02:03" for 1 h 2 min 3 s, which is the
                // form the mask and TimeSpan.Parse expect.
                if (Visible)
                {
                    m_CalibrationTS = Project.m_hotlinkCalibration;
                    tbxCalibration.Text = m_CalibrationTS.ToString();
                    m_ThresholdTS = Project.m_hotlinkThreshold;
                    mtbxThreshold.Text = m_ThresholdTS.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " - " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        private void frmImageLinking_Activated(object sender, EventArgs e)
        {
            try
            {
                // The calibration is refreshed on every activation so that changes made in the
                // calibration window appear here; a typed one is in Project since the box was left.
                // The threshold is reloaded only when the form becomes visible.
                m_CalibrationTS = Project.m_hotlinkCalibration;
                tbxCalibration.Text = m_CalibrationTS.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " - " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        /// <summary>
        /// For each listed image, scans every row of the active grid for the smallest absolute time
        /// gap below the threshold. Example: image 10:00:00 plus calibration 00:05:00 gives
        /// 10:05:00; with threshold 00:01:00 and GPS rows at 10:05:40 and 10:05:20 the gaps are 40
        /// s and 20 s, so the second row wins. On equal gaps the first row found is kept. Several
        /// images may pick the same GPS row, and then the last image's path stays in its filename
        /// cell.
        /// </summary>
        private void Images_Match()
        {
            DataGridView dgv = Project.m_frmIXLERA.DataGridView_GetActive();
            int matchcount = 0;
            btnGPSToImage.Enabled = false; //new matches would have old KnownGPint in row, but wouldn't have the ability to update file

            foreach (DataGridViewRow row in dgvImages.Rows)
            {
                try
                {
                    // The cell's string form is parsed as a date; an empty or unparsable date
                    // throws, and the catch below logs it and moves to the next image.
                    DateTime imagedate = Convert.ToDateTime(row.Cells["InternalDate"].Value.ToString());
                    imagedate += m_CalibrationTS;

                    //find a match in active GPSTemp
                    int matchindex = -1;
                    // Duration makes a negative threshold act as its absolute value. Starting the
                    // running best at the threshold means only strictly smaller gaps qualify, and
                    // each accepted row tightens the bound.
                    TimeSpan timematch = m_ThresholdTS.Duration();
                    foreach (DataGridViewRow dgvrow in dgv.Rows)
                    {
                        // A GPS row whose ltime cell cannot be converted throws out of this loop,
                        // so the whole image is logged and left unmatched.
                        DateTime gpsdate = Convert.ToDateTime(dgvrow.Cells["ltime"].Value);
                        if ((gpsdate - imagedate).Duration() < timematch)
                        {
                            timematch = (gpsdate - imagedate).Duration();
                            matchindex = dgvrow.Index;
                        }
                    }

                    if (matchindex > -1)
                    {
                        // The folder, a backslash and the file name are joined here in the same
                        // form btnGPSToImage_Click compares against, so both places must stay in
                        // step.
                        dgv["filename", matchindex].Value = tbxFolder.Text + @"\" + row.Cells["Filename"].Value;
                        row.Cells["GPSMatch"].Value = dgv["ident", matchindex].Value;
                        btnGPSToImage.Enabled = true; //new matches would have old KnownGPint in row, but wouldn't have the ability to update file
                        matchcount++;
                    }
                    else
                    {
                        // Clears any match left from an earlier run.
                        row.Cells["GPSMatch"].Value = "";
                    }
                }
                catch (Exception ex)
                {
                    Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
                }
            }

            // The count is of images matched, not of distinct GPS rows.
            Project.MyMessageBox("Successfully matched " + matchcount.ToString() + " Images", "", this);
        }

        /// <summary>
        /// Rebuilds the image list from scratch. The grid is cleared and the convert button
        /// disabled before the folder check, so a missing folder leaves an empty list with the
        /// button off.
        /// </summary>
        private void Images_Load(string aPath)
        {
            dgvImages.Rows.Clear();
            btnImageToFile.Enabled = false;

            if (!Directory.Exists(aPath))
            {
                return;
            }

            // Only files directly in the folder that match *.jpg are listed.
            string[] filePaths = Directory.GetFiles(aPath, "*.jpg");
            foreach (string filePath in filePaths)
            {
                try
                {
                    // A row is added only after the EXIF read succeeds, so unreadable files are
                    // logged and left out of the list.
                    ExifLibrary.ExifFile f = ExifLibrary.ExifFile.Read(filePath);
                    int newrow = dgvImages.Rows.Add();
                    dgvImages["Filename", newrow].Value = Path.GetFileName(filePath);

                    // Without a DateTime tag the date cell stays empty, and Images_Match later
                    // skips that image through its catch.
                    if (f.Properties.ContainsKey(ExifTag.DateTime))
                        dgvImages["InternalDate", newrow].Value = f.Properties[ExifTag.DateTime];

                    if (f.Properties.ContainsKey(ExifTag.GPSLatitude))
                    {
                        // The convert button becomes usable as soon as one image has a latitude
                        // tag.
                        dgvImages["HasSpatialData", newrow].Value = CheckState.Checked;
                        btnImageToFile.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
                }
            }
        }

        /// <summary>
        /// Shows the preview and EXIF listing for the selected rows; with several rows selected,
        /// each pass overwrites the last, so the final row processed is what remains.
        /// </summary>
        private void Image_Display()
        {
            try
            {
                foreach (DataGridViewRow row in dgvImages.SelectedRows)
                {
                    // Passes the image's date to an open calibration window so it can be set
                    // against a GPS date.
                    if (m_calibration.Visible)
                        m_calibration.Update_Date(row.Cells["InternalDate"].Value.ToString(), Project.DateType.Image);

                    string aImagePath = tbxFolder.Text + @"\" + row.Cells["Filename"].Value;

                    if (File.Exists(aImagePath))
                    {
                        ExifLibrary.ExifFile f = ExifLibrary.ExifFile.Read(aImagePath);

                        // The embedded thumbnail is preferred; the previous bitmap is disposed
                        // before replacement. Without a thumbnail the picture box loads the full
                        // file from its path.
                        if (f.Thumbnail != null)
                        {
                            if (pbxImage.Image != null) pbxImage.Image.Dispose();
                            pbxImage.Image = f.Thumbnail.ToBitmap();
                        }
                        else
                        {
                            pbxImage.ImageLocation = aImagePath;
                        }

                        string info = "";
                        foreach (ExifProperty prop in f.Properties.Values)
                        {
                            // Coordinates are shown through GPSLatitudeLongitude.ToString; every
                            // other property shows its Value.
                            if (prop.Name == "GPSLatitude" || prop.Name == "GPSLongitude")
                            {
                                GPSLatitudeLongitude coordinate = prop as GPSLatitudeLongitude;
                                info += prop.Name + " -- " + coordinate.ToString() + Environment.NewLine;
                            }
                            else
                                info += prop.Name + " -- " + prop.Value.ToString() + Environment.NewLine;
                        }

                        tbxInfo.Text = info;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " - " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        /// <summary>
        /// Lets other forms pass a date of a given kind to the calibration window; ignored when
        /// that window is not showing.
        /// </summary>
        public void Calibration_UpdateDate(string dt, Project.DateType type)
        {
            if (m_calibration.Visible)
                m_calibration.Update_Date(dt, type);
        }

        /// <summary>
        /// Only one calibration window at a time. The new window is owned by this form and seeded
        /// with the current offset as a TimeSpan-kind date.
        /// </summary>
        private void btnSetCalibration_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_calibration.Visible)
                    return;

                m_calibration = new frmCalibration();
                m_calibration.Owner = this;
                m_calibration.Show();
                m_calibration.Update_Date(m_CalibrationTS.ToString(), Project.DateType.TimeSpan);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " - " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        /// <summary>
        /// Replaces the whole waypoint table with one row per listed image that still exists and
        /// has a latitude tag, then makes that table active. Rows are added before their cells are
        /// filled, so a failure part way through leaves a partly filled row and is only logged.
        /// </summary>
        private void btnImageToFile_Click(object sender, EventArgs e)
        {
            Project.m_dgvWaypoints.Rows.Clear();
            Project.m_frmIXLERA.DataGridView_SetActive(Project.m_dgvWaypoints);
            int Results = 0;

            try
            {
                foreach (DataGridViewRow row in dgvImages.Rows)
                {
                    string filename = tbxFolder.Text + @"\" + row.Cells["Filename"].Value;
                    if (!File.Exists(filename))
                        continue;

                    try
                    {

                        ExifLibrary.ExifFile f = ExifLibrary.ExifFile.Read(filename);
                        if (!f.Properties.ContainsKey(ExifTag.GPSLatitude))
                            continue;

                        int newrow = Project.m_dgvWaypoints.Rows.Add();

                        if (f.Properties.ContainsKey(ExifTag.GPSLongitude))
                        {
                            // Degrees, minutes and seconds are rationals; each is divided out and
                            // combined as D + M/60 + S/3600. Example: 40° 26' 46" gives 40 +
                            // 0.43333 + 0.01278 = 40.44611.
                            GPSLatitudeLongitude lon = f.Properties[ExifTag.GPSLongitude] as GPSLatitudeLongitude;

                            //http://en.wikipedia.org/wiki/Geographic_coordinate_conversion#Latitude_and_longitude

                            double M = (double)lon.Minutes.Numerator / lon.Minutes.Denominator / 60;
                            double S = (double)lon.Seconds.Numerator / lon.Seconds.Denominator / 3600;

                            double longitude = (double)lon.Degrees.Numerator / lon.Degrees.Denominator + M + S;

                            if (f.Properties.ContainsKey(ExifTag.GPSLongitudeRef))
                            {
                                // Only a reference whose text is exactly "West" flips the sign;
                                // any other value leaves the longitude positive.
                                if (f.Properties[ExifTag.GPSLongitudeRef].Value.ToString() == "West")
                                    longitude = longitude * -1;
                            }

                            Project.m_dgvWaypoints["long", newrow].Value = longitude;
                        }

                        if (f.Properties.ContainsKey(ExifTag.GPSLatitude))
                        {
                            GPSLatitudeLongitude lat = f.Properties[ExifTag.GPSLatitude] as GPSLatitudeLongitude;

                            double M = (double)lat.Minutes.Numerator / lat.Minutes.Denominator / 60;
                            double S = (double)lat.Seconds.Numerator / lat.Seconds.Denominator / 3600;

                            double latitude = (double)lat.Degrees.Numerator / lat.Degrees.Denominator + M + S;

                            if (f.Properties.ContainsKey(ExifTag.GPSLatitudeRef))
                            {
                                // Likewise only "South" makes the latitude negative.
                                if (f.Properties[ExifTag.GPSLatitudeRef].Value.ToString() == "South")
                                    latitude = latitude * -1;
                            }

                            Project.m_dgvWaypoints["lat", newrow].Value = latitude;
                        }

                        if (f.Properties.ContainsKey(ExifTag.DateTime))
                            Project.m_dgvWaypoints["ltime", newrow].Value = f.Properties[ExifTag.DateTime].Value.ToString();

                        Project.m_dgvWaypoints["filename", newrow].Value = filename;

                        if (f.Properties.ContainsKey(ExifTag.GPSAltitude))
                        {
                            // Altitude and image direction are stored as rationals and divided
                            // into doubles.
                            UFraction32 alt = (UFraction32)f.Properties[ExifTag.GPSAltitude].Value;
                            Project.m_dgvWaypoints["altitude", newrow].Value = (double)alt.Numerator / alt.Denominator;
                        }

                        if (f.Properties.ContainsKey(ExifTag.GPSImgDirection))
                        {
                            UFraction32 direction = (UFraction32)f.Properties[ExifTag.GPSImgDirection].Value;
                            Project.m_dgvWaypoints["dir", newrow].Value = (double)direction.Numerator / direction.Denominator;
                        }

                        if (f.Properties.ContainsKey(ExifTag.GPSDOP))
                            Project.m_dgvWaypoints["pdop", newrow].Value = f.Properties[ExifTag.GPSDOP].Value.ToString();

                        // The identifier is the file name without extension, for example
                        // "IMG_0001.jpg" becomes "IMG_0001".
                        Project.m_dgvWaypoints["ident", newrow].Value = Path.GetFileNameWithoutExtension(filename);

                        Results++;
                    }

                    catch (Exception ex)
                    {
                        Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
                    }
                }

                // Projection and time calculation run once, after every row has been added.
                Project.m_frmIXLERA.Projection_ProjectTable(Project.m_dgvWaypoints, frmIXLERA.ProjectTable.AutoDetect);
                Project.m_frmIXLERA.Time_Calculate(Project.m_dgvWaypoints, false);

                Project.MyMessageBox("Successfully created " + Results.ToString() + " waypoints from GPS-enabled images.  Check Waypoint table for more details.", "", this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " - " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        private void btnHotlinkMatch_Click(object sender, EventArgs e)
        {
            Images_Match();
        }

        /// <summary>
        /// The dialog opens on the current folder if it exists; choosing a folder fills the box and
        /// reloads the list.
        /// </summary>
        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                if (Directory.Exists(tbxFolder.Text))
                    fbd.SelectedPath = tbxFolder.Text;

                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    tbxFolder.Text = fbd.SelectedPath;
                    Images_Load(tbxFolder.Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " - " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        private void mtbxThreshold_Leave(object sender, EventArgs e)
        {
            try
            {
                // A parse failure shows a message and keeps the previous threshold. Unlike the
                // calibration, the threshold reaches Project only when the form closes.
                m_ThresholdTS = TimeSpan.Parse(mtbxThreshold.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " - " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        private void tbxCalibration_Leave(object sender, EventArgs e)
        {
            try
            {
                // A parse failure shows a message and leaves both the field and Project with their
                // previous value.
                m_CalibrationTS = TimeSpan.Parse(tbxCalibration.Text);
                Project.m_hotlinkCalibration = m_CalibrationTS;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " - " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        /// <summary>
        /// Typing a path and leaving the box reloads the list; a path that does not exist empties
        /// it.
        /// </summary>
        private void tbxFolder_Leave(object sender, EventArgs e)
        {
            Images_Load(tbxFolder.Text);
        }

        private void dgvImages_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// For each active-grid row whose filename matches a listed image, converts the row's lat
        /// and long into EXIF form, replaces the GPS tags and saves the file over itself. If either
        /// coordinate cannot be converted the image is skipped; if only the longitude fails, the
        /// latitude change is not saved. Any exception, such as an empty cell, silently skips that
        /// GPS row.
        /// </summary>
        private void btnGPSToImage_Click(object sender, EventArgs e)
        {
            DataGridView dgv = Project.m_frmIXLERA.DataGridView_GetActive();
            foreach (DataGridViewRow dgvrow in dgv.Rows)
            {
                try
                {
                    string imagepath = dgvrow.Cells["filename"].Value.ToString();
                    if (imagepath == "")
                        continue;

                    foreach (DataGridViewRow imgrow in dgvImages.Rows)
                    {
                        if (imagepath != tbxFolder.Text + @"\" + imgrow.Cells["Filename"].Value.ToString())
                            continue;

                        ExifLibrary.ExifFile f = ExifLibrary.ExifFile.Read(imagepath);

                        #region Latitude
                        // The degree value in arr[0] and the hemisphere reference in arr[1] are
                        // both written back.
                        ArrayList arr = Coordinate_ConvertToImage(dgvrow.Cells["lat"].Value.ToString(), CoordinateType.latitude);
                        // Coordinate_ConvertToImage returns an empty list when the text cannot be
                        // parsed.
                        if (arr.Count != 2)
                            continue;

                        if (f.Properties.ContainsKey(ExifTag.GPSLatitude))
                            f.Properties.Remove(ExifTag.GPSLatitude);
                        f.Properties.Add(ExifTag.GPSLatitude, (GPSLatitudeLongitude)arr[0]);
                        // The indexer sets the reference whether or not the tag was already
                        // present.
                        f.Properties[ExifTag.GPSLatitudeRef] = new ExifEnumProperty<GPSLatitudeRef>(ExifTag.GPSLatitudeRef, (GPSLatitudeRef)arr[1]);

                        #endregion

                        #region Longitude
                        arr = Coordinate_ConvertToImage(dgvrow.Cells["long"].Value.ToString(), CoordinateType.longitude);
                        if (arr.Count != 2)
                            continue;

                        if (f.Properties.ContainsKey(ExifTag.GPSLongitude))
                            f.Properties.Remove(ExifTag.GPSLongitude);
                        f.Properties.Add(ExifTag.GPSLongitude, (GPSLatitudeLongitude)arr[0]);
                        f.Properties[ExifTag.GPSLongitudeRef] = new ExifEnumProperty<GPSLongitudeRef>(ExifTag.GPSLongitudeRef, (GPSLongitudeRef)arr[1]);

                        #endregion

                        f.Save(imagepath);

                    }

                    //update gridview for new image properties
                    Images_Load(tbxFolder.Text);
                }
                catch
                {
                }

            }


        }

        /// <summary>
        /// Returns a two-item list, the GPSLatitudeLongitude and its hemisphere enum, or an empty
        /// list when the text is not a number. The sign picks the hemisphere and the absolute value
        /// is split into whole degrees, whole minutes and rounded seconds, so sub-second detail is
        /// lost. Example: -73.9857 as longitude gives West; 0.9857 × 60 = 59.142, so 59 minutes;
        /// 0.142 × 60 = 8.52, rounded to 9 seconds, giving 73° 59' 9".
        /// </summary>
        ArrayList Coordinate_ConvertToImage(string acoord, CoordinateType coordtype)
        {
            ArrayList ls = new ArrayList();

            try
            {
                double tempcoord = Convert.ToDouble(acoord);
                GPSLatitudeRef latitudeRef = GPSLatitudeRef.North;
                GPSLongitudeRef longitudeRef = GPSLongitudeRef.East;

                if (coordtype == CoordinateType.latitude)
                {
                    // Zero and positive latitudes keep the North default.
                    if (tempcoord < 0)
                        latitudeRef = GPSLatitudeRef.South;
                }
                else
                {
                    if (tempcoord < 0)
                        longitudeRef = GPSLongitudeRef.West;
                    else
                        longitudeRef = GPSLongitudeRef.East;
                }

                tempcoord = Math.Abs(tempcoord);

                double degrees = Math.Floor(tempcoord);
                tempcoord = tempcoord - degrees;
                tempcoord *= 60;

                double minutes = Math.Floor(tempcoord);
                tempcoord = tempcoord - minutes;
                tempcoord *= 60;

                double seconds = Math.Round(tempcoord);

                // The three parts are cast to uint after the sign has been removed, so none is
                // negative.
                UFraction32[] ufractarr = { new UFraction32((uint)degrees), new UFraction32((uint)minutes), new UFraction32((uint)seconds) };

                if (coordtype == CoordinateType.latitude)
                {
                    ls.Add(new GPSLatitudeLongitude(ExifTag.GPSLatitude, ufractarr));
                    ls.Add(latitudeRef);
                }
                else
                { 
                    ls.Add(new GPSLatitudeLongitude(ExifTag.GPSLongitude, ufractarr));
                    ls.Add(longitudeRef);
                }

            }
            catch
            {
            }

            return ls;
        }

        private void dgvImages_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Every selection change refreshes the preview and the EXIF listing.
        /// </summary>
        private void dgvImages_SelectionChanged(object sender, EventArgs e)
        {
            Image_Display();
        }

    }
}
