/*
 * Carries grid rows to and from vector data through GDAL's OGR, with every point converted between
 * geographic long/lat and the project's projection. LoadFileToTable opens a data source and sends
 * each wanted layer to Layer_Load, which maps fields to grid columns and adds one row per feature.
 * GPX tracks and routes layers are read first only for their names, which then become the ident of
 * their points. WriteTableToGPX goes the other way, writing each grid as GPX point layers.
 * OGR_CreateLayer, OGR_AddFields and RT_WriteToLayer are meant to be called in that order: open or
 * create a layer, add the missing text fields, then write one feature per row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OSGeo.OGR;
using OSGeo.OSR;

namespace ixlera
{
    /// <summary>
    /// Moves the grids' rows to and from GPX files, shapefiles and database layers through GDAL's OGR.
    /// </summary>
    public class GdalCommand
    {
        // GPX field names that differ from the grids' field names and aliases.
        private static readonly Dictionary<string, string> m_gpxFields = new Dictionary<string, string> { { "cmt", "comment" }, { "ele", "altitude" } };

        /// <summary>The program writes paths with \; GDAL, a native library, takes this host's separator.</summary>
        private static string Path_ForGdal(string path)
        {
            // Example: "data\\a.gpx" stays as it is where the separator is \\, and becomes
            // "data/a.gpx" where it is /.
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>The grid whose Tag is tag (waypoint, track, route, rtimewpt).</summary>
        private static DataGridView Table_Get(string tag)
        {
            // Searches the grids on every tab page in order; the first grid whose Tag matches
            // wins, and null means none matched.
            foreach (TabPage tp in Project.m_frmIXLERA.tabData.TabPages)
            {
                foreach (DataGridView dgv in tp.Controls.OfType<DataGridView>())
                {
                    if (Convert.ToString(dgv.Tag) == tag) return dgv;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the file's layers named in layerNames (every layer when it is empty) into dgv, or,
        /// when dgv is null, into the grid that fits each GPX layer. Track and route points take their
        /// track's or route's name as ident.
        /// </summary>
        public bool LoadFileToTable(DataGridView dgv, string file, ArrayList layerNames, string fileType)
        {
            DataSource ds = null;
            try
            {
                // Opens the data source read-only (0). A null result is turned into an exception,
                // so every failure takes the same path: a message box, a log line and a false
                // return.
                ds = Ogr.Open(Path_ForGdal(file), 0);
                if (ds == null)
                {
                    throw new ArgumentException("Unable to open " + file + " as " + fileType);
                }
                for (int i = 0; i < ds.GetLayerCount(); i++)
                {
                    Layer layer = ds.GetLayerByIndex(i);
                    string name = layer.GetName();
                    // The tracks and routes layers only give their names to the point layers below.
                    if ((layerNames.Count > 0 && !layerNames.Contains(name)) || name == "tracks" || name == "routes")
                    {
                        continue;
                    }
                    // A grid passed by the caller always wins. Otherwise track_points go to the
                    // track grid, route_points to the route grid, and every other layer, or a grid
                    // that was not found, goes to the waypoint grid.
                    DataGridView grid = dgv;
                    Dictionary<string, string> parentNames = null;
                    if (name == "track_points")
                    {
                        grid = grid ?? Table_Get("track");
                        parentNames = Layer_GetNames(ds.GetLayerByName("tracks"));
                    }
                    else if (name == "route_points")
                    {
                        grid = grid ?? Table_Get("route");
                        parentNames = Layer_GetNames(ds.GetLayerByName("routes"));
                    }
                    // parentField is passed for every layer but is only read when parentNames is
                    // set.
                    Layer_Load(layer, grid ?? Project.m_dgvWaypoints, parentNames, name == "track_points" ? "track_fid" : "route_fid");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
            finally
            {
                // Runs on success and on failure, so the data source is released either way.
                if (ds != null) ds.Dispose();
            }
            return true;
        }

        /// <summary>FID -> name of each feature of a GPX tracks or routes layer.</summary>
        private static Dictionary<string, string> Layer_GetNames(Layer layer)
        {
            Dictionary<string, string> names = new Dictionary<string, string>();
            int iName = layer.GetLayerDefn().GetFieldIndex("name");
            layer.ResetReading();
            for (Feature feature = layer.GetNextFeature(); feature != null; feature = layer.GetNextFeature())
            {
                // Keyed by the FID as text, because Layer_Load looks it up with the points'
                // track_fid or route_fid read as a string; a repeated FID keeps the last name.
                names[feature.GetFID().ToString()] = feature.GetFieldAsString(iName);
                feature.Dispose();
            }
            return names;
        }

        private static void Layer_Load(Layer layer, DataGridView dgv, Dictionary<string, string> parentNames, string parentField)
        {
            FeatureDefn defn = layer.GetLayerDefn();
            // Field index -> column, for fields of the same name or alias as a column.
            Dictionary<int, Project.DataGridViewGPSColumn> fields = new Dictionary<int, Project.DataGridViewGPSColumn>();
            for (int f = 0; f < defn.GetFieldCount(); f++)
            {
                // Names are lowercased and passed through m_gpxFields, so GPX "ele" finds an
                // "altitude" column. A field then maps to the first column whose name or header
                // matches it, case-insensitively; a field with no match is not loaded.
                string fieldName = defn.GetFieldDefn(f).GetName().ToLower();
                if (m_gpxFields.ContainsKey(fieldName)) fieldName = m_gpxFields[fieldName];
                foreach (Project.DataGridViewGPSColumn column in dgv.Columns)
                {
                    if (column.Field_Name.ToLower() == fieldName || column.Field_Alias.ToLower() == fieldName)
                    {
                        fields[f] = column;
                        break;
                    }
                }
            }
            // -1 means no parent lookup for this layer.
            int iParent = parentNames == null ? -1 : defn.GetFieldIndex(parentField);
            CoordinateTransformation toGeographic = Layer_GetToGeographic(layer);

            layer.ResetReading();
            for (Feature feature = layer.GetNextFeature(); feature != null; feature = layer.GetNextFeature())
            {
                // Rows.Add() returns the index of the new row, which is then fetched to fill its
                // cells.
                DataGridViewRow row = dgv.Rows[dgv.Rows.Add()];
                // The type cell records which grid the row belongs to (waypoint, track, route, and
                // so on).
                row.Cells["type"].Value = dgv.Tag;
                foreach (KeyValuePair<int, Project.DataGridViewGPSColumn> field in fields)
                {
                    // Unset fields leave their cell empty; date-time fields are written in the
                    // form's own time format rather than OGR's text.
                    if (!feature.IsFieldSet(field.Key)) continue;
                    if (defn.GetFieldDefn(field.Key).GetFieldType() == FieldType.OFTDateTime)
                        row.Cells[field.Value.Index].Value = feature.GetFieldAsDateTime(field.Key).ToString(frmIXLERA.TimeFormat);
                    else
                        row.Cells[field.Value.Index].Value = feature.GetFieldAsString(field.Key);
                }
                // A parent name replaces any ident filled from the point's own fields. Example: a
                // point with track_fid "0", where the tracks feature with FID 0 is named
                // "Morning", gets ident "Morning".
                if (iParent >= 0 && parentNames.ContainsKey(feature.GetFieldAsString(iParent)))
                {
                    row.Cells["ident"].Value = parentNames[feature.GetFieldAsString(iParent)];
                }
                Geometry geometry = feature.GetGeometryRef();
                if (geometry != null && geometry.GetPointCount() > 0)
                {
                    // Only the first vertex is read, so a line feature gives the position of its
                    // start.
                    double[] point = { geometry.GetX(0), geometry.GetY(0), 0 };
                    // Projected layers are turned into long/lat here; geographic layers and layers
                    // without a reference keep their coordinates as they are.
                    if (toGeographic != null) toGeographic.TransformPoint(point);
                    row.Cells["long"].Value = point[0];
                    row.Cells["lat"].Value = point[1];
                    // Z fills altitude only when no field already set it and Z is not 0, so a Z of
                    // 0 counts as no altitude.
                    if (row.Cells["altitude"].Value == null && geometry.GetZ(0) != 0)
                        row.Cells["altitude"].Value = geometry.GetZ(0);
                }
                feature.Dispose();
            }
            if (toGeographic != null) toGeographic.Dispose();
            Project.m_frmIXLERA.DataGridView_RefreshTable(dgv);
        }

        /// <summary>The transformation from a projected layer to geographic WGS 84 (long, lat); null for a layer that is geographic or has no spatial reference.</summary>
        private static CoordinateTransformation Layer_GetToGeographic(Layer layer)
        {
            using (SpatialReference source = layer.GetSpatialRef())
            using (SpatialReference geographic = new SpatialReference(""))
            {
                // IsGeographic is nonzero for a geographic reference, where no transformation is
                // needed.
                if (source == null || source.IsGeographic() != 0) return null;
                geographic.ImportFromEPSG(4326);
                return new CoordinateTransformation(source, geographic);
            }
        }

        /// <summary>
        /// Writes the grids' rows to a GPX file: the waypoint grid as waypoints, the track grid as
        /// tracks (consecutive rows of the same ident form one track), the route grid as routes.
        /// </summary>
        public void WriteTableToGPX(ArrayList grids, string file, bool selectedOnly, bool showMessage, bool overwrite)
        {
            DataSource ds = null;
            int count = 0;
            try
            {
                // With overwrite off, an existing file raises an exception. That ends in the
                // catch, and the save message below still shows, counting the points written so
                // far.
                if (File.Exists(file))
                {
                    if (!overwrite) throw new ArgumentException(file + " already exists");
                    File.Delete(file);
                }
                ds = Ogr.GetDriverByName("GPX").CreateDataSource(Path_ForGdal(file));
                if (ds == null)
                {
                    throw new ArgumentException("Unable to create " + file);
                }
                foreach (DataGridView dgv in grids)
                {
                    string tag = Convert.ToString(dgv.Tag);
                    // Point layers named after GDAL's GPX layers; track_fid, route_fid and
                    // track_seg_id group the points into tracks and routes in the written file.
                    string layerName = tag == "track" ? "track_points" : tag == "route" ? "route_points" : "waypoints";
                    Layer layer = ds.CreateLayer(layerName, null, wkbGeometryType.wkbPoint);
                    FeatureDefn defn = layer.GetLayerDefn();
                    int parent = -1;
                    string previousIdent = null;
                    // Row indexes come from the grid's selection when selectedOnly is set,
                    // otherwise from every row.
                    foreach (int i in selectedOnly ? Project.m_frmIXLERA.DataGridView_Selection_Get(dgv) : Enumerable.Range(0, dgv.Rows.Count))
                    {
                        DataGridViewRow row = dgv.Rows[i];
                        double lat, lon, altitude;
                        // Skips the grid's blank new row and any row whose lat or long is not a
                        // number.
                        if (row.IsNewRow || !frmIXLERA.Cell_TryGetDouble(row, "lat", out lat) || !frmIXLERA.Cell_TryGetDouble(row, "long", out lon)) continue;
                        string ident = Convert.ToString(row.Cells["ident"].Value);

                        Feature feature = new Feature(defn);
                        Geometry point = new Geometry(wkbGeometryType.wkbPoint);
                        point.AddPoint(lon, lat, 0);
                        feature.SetGeometry(point);
                        if (layerName == "waypoints")
                        {
                            feature.SetField(defn.GetFieldIndex("name"), ident);
                        }
                        else
                        {
                            string prefix = layerName == "track_points" ? "track_" : "route_";
                            // A new parent number starts whenever ident changes between
                            // consecutive rows. Example: idents A, A, B, A give fids 0, 0, 1, 2,
                            // so a returning ident starts a new track or route.
                            if (ident != previousIdent)
                            {
                                parent++;
                                previousIdent = ident;
                            }
                            feature.SetField(defn.GetFieldIndex(prefix + "fid"), parent.ToString());
                            feature.SetField(defn.GetFieldIndex(prefix + "name"), ident);
                            if (layerName == "track_points") feature.SetField(defn.GetFieldIndex("track_seg_id"), "0");
                        }
                        if (frmIXLERA.Cell_TryGetDouble(row, "altitude", out altitude))
                            feature.SetField(defn.GetFieldIndex("ele"), altitude.ToString(CultureInfo.InvariantCulture));
                        DateTime time;
                        // The cell text is read as UTC and written with a +00 offset.
                        if (DateTime.TryParse(Convert.ToString(row.Cells["time"].Value), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out time))
                            feature.SetField(defn.GetFieldIndex("time"), time.ToString("yyyy/MM/dd HH:mm:ss+00", CultureInfo.InvariantCulture));
                        if (Convert.ToString(row.Cells["comment"].Value) != "")
                            feature.SetField(defn.GetFieldIndex("cmt"), Convert.ToString(row.Cells["comment"].Value));
                        // CreateFeature returns 0 on success; only those features are counted.
                        if (layer.CreateFeature(feature) == 0) count++;
                        point.Dispose();
                        feature.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
            finally
            {
                if (ds != null) ds.Dispose();
            }
            if (showMessage)
            {
                Project.MyMessageBox("Saved " + count + " points to " + file, "");
            }
        }

        /// <summary>The project's projected spatial reference.</summary>
        public static SpatialReference Projection_Get()
        {
            // The caller owns the returned reference; Fix_Set in CurrentLocation calls this each
            // time it rebuilds its transformation.
            SpatialReference srs = new SpatialReference("");
            srs.ImportFromEPSG(Project.projection);
            return srs;
        }

        /// <summary>
        /// Opens or creates layerName in connection (a file, or a database connection string):
        /// append opens the existing layer, and creates it only where it is missing.
        /// A null srs means the project's projection.
        /// </summary>
        public void OGR_CreateLayer(ref DataSource ds, ref Layer layer, string connection, string layerName, string fileType, wkbGeometryType geomType, SpatialReference srs, bool append)
        {
            // Any type other than PostgreSQL is treated as a file path.
            bool isFile = fileType != "PostgreSQL";
            if (isFile) connection = Path_ForGdal(connection);
            if (isFile && !append && File.Exists(connection))
            {
                // When not appending, removes every file in that folder named layerName with any
                // extension. Example: a layer "roads" removes roads.shp, roads.dbf and roads.shx,
                // so the data source below is created afresh.
                foreach (string part in Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(connection)), layerName + ".*"))
                {
                    File.Delete(part);
                }
            }
            // A file that is missing, or was just removed, gets a new data source; anything else
            // is opened for update (1).
            ds = (isFile && !File.Exists(connection)) ? Ogr.GetDriverByName(fileType).CreateDataSource(connection) : Ogr.Open(connection, 1);
            if (ds == null)
            {
                throw new ArgumentException("Unable to open " + connection);
            }
            // Without append, a new layer is always created.
            layer = append ? ds.GetLayerByName(layerName) : null;
            if (layer == null)
            {
                // A using block on null is allowed; only a reference made here is disposed, and a
                // reference passed in by the caller stays with the caller.
                using (SpatialReference projection = srs == null ? Projection_Get() : null)
                {
                    layer = ds.CreateLayer(layerName, srs ?? projection, geomType);
                }
            }
        }

        /// <summary>Adds a text field for each visible column that the layer does not have yet.</summary>
        public bool OGR_AddFields(ref Layer layer, DataGridView dgv, string fileType, bool approxOK)
        {
            FeatureDefn defn = layer.GetLayerDefn();
            foreach (Project.DataGridViewGPSColumn column in Project.m_frmIXLERA.DataGridView_Columns_Get(dgv))
            {
                // Skips hidden columns and fields the layer already has; every added field is
                // text.
                if (!column.Field_Visible || defn.GetFieldIndex(column.Field_Name) >= 0) continue;
                using (FieldDefn field = new FieldDefn(column.Field_Name, FieldType.OFTString))
                {
                    // Stops at the first field OGR refuses; fields added before it stay in the
                    // layer.
                    if (layer.CreateField(field, approxOK ? 1 : 0) != 0) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one feature: its geometry from the {x, y, z} points (the last one for a point,
        /// all of them for a line or polygon), its attributes from row.
        /// </summary>
        public bool RT_WriteToLayer(Layer layer, DataGridView dgv, int row, wkbGeometryType geomType, ArrayList points)
        {
            if (layer == null || points.Count == 0 || row < 0)
            {
                return false;
            }
            Feature feature = new Feature(layer.GetLayerDefn());
            Geometry geometry = new Geometry(geomType);
            try
            {
                // A point takes only the last entry, the latest position.
                if (geomType == wkbGeometryType.wkbPoint25D)
                {
                    double[] point = (double[])points[points.Count - 1];
                    geometry.AddPoint(point[0], point[1], point[2]);
                }
                else
                {
                    // A polygon ring is closed by adding the first point again at the end.
                    // Example: p0, p1, p2 give the ring p0, p1, p2, p0.
                    bool polygon = geomType == wkbGeometryType.wkbMultiPolygon25D;
                    using (Geometry part = new Geometry(polygon ? wkbGeometryType.wkbLinearRing : wkbGeometryType.wkbLineString25D))
                    using (Geometry polygonPart = new Geometry(wkbGeometryType.wkbPolygon25D))
                    {
                        foreach (double[] point in points.Cast<double[]>().Concat(polygon ? new[] { (double[])points[0] } : new double[0][]))
                        {
                            part.AddPoint(point[0], point[1], point[2]);
                        }
                        if (polygon)
                        {
                            polygonPart.AddGeometry(part);
                            geometry.AddGeometry(polygonPart);
                        }
                        else
                        {
                            geometry.AddGeometry(part);
                        }
                    }
                }
                feature.SetGeometry(geometry);
                FeatureDefn defn = layer.GetLayerDefn();
                // Attributes are matched by column name; empty cells are skipped, and values are
                // written as invariant-culture text.
                foreach (Project.DataGridViewGPSColumn column in dgv.Columns)
                {
                    int iField = defn.GetFieldIndex(column.Field_Name);
                    if (iField >= 0 && dgv[column.Index, row].Value != null)
                        feature.SetField(iField, Convert.ToString(dgv[column.Index, row].Value, CultureInfo.InvariantCulture));
                }
                // True only when the feature is created and flushed; the flush after each feature
                // puts every write on disk before the next one.
                return layer.CreateFeature(feature) == 0 && layer.SyncToDisk() == 0;
            }
            catch (Exception e)
            {
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
            finally
            {
                geometry.Dispose();
                feature.Dispose();
            }
        }
    }
}
