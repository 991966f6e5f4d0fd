/*
 * Update_Date fills one box per call: the offset is worked out once both dates have parsed, or set
 * directly from a ready time span. Apply then parses whatever the offset box holds.
 */
using System;
using System.Windows.Forms;

namespace ixlera
{
    /// <summary>
    /// Shows a photo's camera date beside a GPS date and their offset (GPS minus camera), which
    /// Apply makes the image-linking calibration.
    /// </summary>
    public partial class frmCalibration : Form
    {
        private DateTime? m_imageDate, m_gpsDate;

        public frmCalibration()
        {
            InitializeComponent();
        }

        public void Update_Date(string dt, Project.DateType type)
        {
            DateTime date;
            // A time span skips parsing and the stored dates, and its text replaces the offset as
            // given.
            if (type == Project.DateType.TimeSpan)
            {
                tbxOffset.Text = dt;
                return;
            }
            // Text that does not parse as a date is ignored, so the earlier date and box stay as
            // they were.
            if (!DateTime.TryParse(dt, out date)) return;
            if (type == Project.DateType.Image)
            {
                m_imageDate = date;
                tbxImageDate.Text = dt;
            }
            else
            {
                m_gpsDate = date;
                tbxGPSDate.Text = dt;
            }
            // Example: camera 10:00:00 and GPS 10:02:30 on one day give 00:02:30; a later camera
            // time gives a negative span.
            if (m_imageDate.HasValue && m_gpsDate.HasValue)
                tbxOffset.Text = (m_gpsDate.Value - m_imageDate.Value).ToString();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Requires the box to hold time-span text, as it does after both dates or a time-span
            // update.
            Project.m_hotlinkCalibration = TimeSpan.Parse(tbxOffset.Text);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
