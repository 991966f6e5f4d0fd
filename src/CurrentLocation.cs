/*
 * Parses NMEA GGA and RMC sentences into latitude, longitude, altitude and a UTC time, projects
 * that position into the project's coordinate system, and posts each accepted fix to the main
 * form's real-time grid. NMEA_Read checks the sentence and its checksum, picks the fields for the
 * sentence type and calls Fix_Set. Fix_Set converts the coordinates with Degrees_Parse and reuses
 * one projection transformation shared by all instances. The date from the latest valid RMC is the
 * date given to later times, GGA times included.
 */
using System;
using System.Globalization;
using System.Reflection;
using OSGeo.OSR;

namespace ixlera
{
    /// <summary>
    /// The unit's latest real-time fix, read from NMEA GGA and RMC sentences.
    /// </summary>
    public class CurrentLocation
    {
        /// <summary>
        /// Shared by every instance and rebuilt only when Project.projection differs from
        /// m_projection, the EPSG code it was last built for.
        /// </summary>
        private static CoordinateTransformation m_toProjected;
        private static int m_projection;
        /// <summary>
        /// Counts valid RMC sentences since the last GGA with a fix; a value of 2 or more marks a
        /// unit that sends RMC without GGA.
        /// </summary>
        private int m_rmcSinceGGA = 0;
        private DateTime m_date = DateTime.UtcNow.Date;

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
        public double Altitude { get; private set; }
        public double XProj { get; private set; }
        public double YProj { get; private set; }
        public DateTime Time { get; private set; }

        /// <summary>
        /// Reads one sentence. A GGA with a fix, or an RMC marked valid, with a good checksum
        /// updates the location and hands a row to the real-time grid; an RMC hands one only when
        /// the unit sends RMC without GGA, so that each fix gives one row. Returns whether the
        /// sentence was a fix.
        /// </summary>
        public bool NMEA_Read(string sentence)
        {
            try
            {
                sentence = sentence.Trim();
                int star = sentence.IndexOf('*');
                // Needs a leading $ and two characters after the *; a checksum that is not hex
                // makes Convert throw, which ends in the catch below.
                if (!sentence.StartsWith("$") || star < 0 || star + 3 > sentence.Length)
                    return false;
                int checksum = 0;
                // XOR of every character between $ and *, compared with the two hex digits that
                // follow the *.
                for (int i = 1; i < star; i++)
                    checksum ^= sentence[i];
                if (checksum != Convert.ToInt32(sentence.Substring(star + 1, 2), 16))
                    return false;

                string[] f = sentence.Substring(1, star - 1).Split(',');
                // Drops the two-letter talker prefix, so GPGGA and GNGGA both give GGA.
                string type = f[0].Length == 5 ? f[0].Substring(2) : "";
                if (type == "GGA" && f.Length > 9 && f[6] != "" && f[6] != "0")
                {
                    m_rmcSinceGGA = 0;
                    Fix_Set(f[1], f[2], f[3], f[4], f[5]);
                    Altitude = double.Parse(f[9], CultureInfo.InvariantCulture);
                }
                else if (type == "RMC" && f.Length > 9 && f[2] == "A")
                {
                    if (f[9].Length == 6)
                        m_date = DateTime.ParseExact(f[9], "ddMMyy", CultureInfo.InvariantCulture);
                    Fix_Set(f[1], f[3], f[4], f[5], f[6]);
                    // The first RMC after a GGA adds no row, because that GGA already gave one.
                    // RMC sentences add rows only from the second one that arrives with no GGA in
                    // between.
                    if (++m_rmcSinceGGA < 2)
                        return true;
                }
                else
                {
                    return false;
                }

                if (Project.m_frmIXLERA != null)
                {
                    // Copied into locals so the queued call sees this fix even if a later sentence
                    // changes the properties before the UI thread runs it.
                    double lat = Latitude, lon = Longitude, alt = Altitude, x = XProj, y = YProj;
                    DateTime time = Time;
                    Project.m_frmIXLERA.BeginInvoke(new Action(() => Project.m_frmIXLERA.RealTime_AddFix(lat, lon, alt, x, y, time)));
                }
                return true;
            }
            catch (Exception e)
            {
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
        }

        private void Fix_Set(string time, string lat, string ns, string lon, string ew)
        {
            Latitude = Degrees_Parse(lat, 2) * (ns == "S" ? -1 : 1);
            Longitude = Degrees_Parse(lon, 3) * (ew == "W" ? -1 : 1);
            // A sentence with no time takes the clock's.
            Time = time.Length >= 6
                ? m_date.Add(TimeSpan.ParseExact(time.Substring(0, 6), "hhmmss", CultureInfo.InvariantCulture))
                : DateTime.UtcNow;
            Time = DateTime.SpecifyKind(Time, DateTimeKind.Utc);

            if (m_toProjected == null || m_projection != Project.projection)
            {
                SpatialReference geographic = new SpatialReference("");
                SpatialReference projected = GdalCommand.Projection_Get();
                geographic.ImportFromEPSG(4326);
                m_toProjected = new CoordinateTransformation(geographic, projected);
                m_projection = Project.projection;
            }
            double[] point = { Longitude, Latitude, 0 };
            m_toProjected.TransformPoint(point);
            XProj = point[0];
            YProj = point[1];
        }

        /// <summary>NMEA's dddmm.mmmm as decimal degrees.</summary>
        private static double Degrees_Parse(string value, int degreeDigits)
        {
            // Example: "4807.038" with 2 degree digits gives 48 + 7.038 / 60 = 48.1173.
            return int.Parse(value.Substring(0, degreeDigits), CultureInfo.InvariantCulture)
                + double.Parse(value.Substring(degreeDigits), CultureInfo.InvariantCulture) / 60;
        }
    }
}
