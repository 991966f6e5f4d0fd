// Stand-in for GDAL's C# binding (OSGeo.OGR and OSGeo.OSR), which no package registry here serves.
// Each member calls Debian's GDAL (libgdal-dev) through its C API; only the members the project calls.
using System;
using System.Runtime.InteropServices;

namespace OSGeo.OGR
{
    public enum wkbGeometryType
    {
        wkbPoint = 1, wkbLinearRing = 101,
        wkbPoint25D = -2147483647, wkbLineString25D = -2147483646, wkbPolygon25D = -2147483645,
        wkbMultiLineString25D = -2147483643, wkbMultiPolygon25D = -2147483642
    }

    public enum FieldType { OFTString = 4, OFTDateTime = 11 }

    internal static class Native
    {
        const string Lib = "gdal";
        [DllImport(Lib)] public static extern void OGRRegisterAll();
        [DllImport(Lib)] public static extern IntPtr OGROpen(string name, int update, IntPtr drivers);
        [DllImport(Lib)] public static extern IntPtr OGRGetDriverByName(string name);
        [DllImport(Lib)] public static extern IntPtr OGR_Dr_CreateDataSource(IntPtr driver, string name, IntPtr options);
        [DllImport(Lib)] public static extern void OGR_DS_Destroy(IntPtr ds);
        [DllImport(Lib)] public static extern int OGR_DS_GetLayerCount(IntPtr ds);
        [DllImport(Lib)] public static extern IntPtr OGR_DS_GetLayer(IntPtr ds, int i);
        [DllImport(Lib)] public static extern IntPtr OGR_DS_GetLayerByName(IntPtr ds, string name);
        [DllImport(Lib)] public static extern IntPtr OGR_DS_CreateLayer(IntPtr ds, string name, IntPtr srs, wkbGeometryType type, IntPtr options);
        [DllImport(Lib)] public static extern IntPtr OGR_L_GetName(IntPtr layer);
        [DllImport(Lib)] public static extern long OGR_L_GetFeatureCount(IntPtr layer, int force);
        [DllImport(Lib)] public static extern void OGR_L_ResetReading(IntPtr layer);
        [DllImport(Lib)] public static extern IntPtr OGR_L_GetNextFeature(IntPtr layer);
        [DllImport(Lib)] public static extern IntPtr OGR_L_GetLayerDefn(IntPtr layer);
        [DllImport(Lib)] public static extern IntPtr OGR_L_GetSpatialRef(IntPtr layer);
        [DllImport(Lib)] public static extern int OGR_L_CreateField(IntPtr layer, IntPtr field, int approx);
        [DllImport(Lib)] public static extern int OGR_L_CreateFeature(IntPtr layer, IntPtr feature);
        [DllImport(Lib)] public static extern int OGR_L_SyncToDisk(IntPtr layer);
        [DllImport(Lib)] public static extern int OGR_FD_GetFieldCount(IntPtr defn);
        [DllImport(Lib)] public static extern IntPtr OGR_FD_GetFieldDefn(IntPtr defn, int i);
        [DllImport(Lib)] public static extern int OGR_FD_GetFieldIndex(IntPtr defn, string name);
        [DllImport(Lib)] public static extern IntPtr OGR_Fld_Create(string name, FieldType type);
        [DllImport(Lib)] public static extern void OGR_Fld_Destroy(IntPtr field);
        [DllImport(Lib)] public static extern IntPtr OGR_Fld_GetNameRef(IntPtr field);
        [DllImport(Lib)] public static extern FieldType OGR_Fld_GetType(IntPtr field);
        [DllImport(Lib)] public static extern IntPtr OGR_F_Create(IntPtr defn);
        [DllImport(Lib)] public static extern void OGR_F_Destroy(IntPtr feature);
        [DllImport(Lib)] public static extern long OGR_F_GetFID(IntPtr feature);
        [DllImport(Lib)] public static extern int OGR_F_IsFieldSetAndNotNull(IntPtr feature, int i);
        [DllImport(Lib)] public static extern IntPtr OGR_F_GetFieldAsString(IntPtr feature, int i);
        [DllImport(Lib)] public static extern int OGR_F_GetFieldAsDateTime(IntPtr feature, int i, out int y, out int m, out int d, out int h, out int min, out int s, out int tz);
        [DllImport(Lib)] public static extern void OGR_F_SetFieldString(IntPtr feature, int i, string value);
        [DllImport(Lib)] public static extern IntPtr OGR_F_GetGeometryRef(IntPtr feature);
        [DllImport(Lib)] public static extern int OGR_F_SetGeometry(IntPtr feature, IntPtr geometry);
        [DllImport(Lib)] public static extern IntPtr OGR_G_CreateGeometry(wkbGeometryType type);
        [DllImport(Lib)] public static extern void OGR_G_DestroyGeometry(IntPtr geometry);
        [DllImport(Lib)] public static extern int OGR_G_AddGeometry(IntPtr geometry, IntPtr other);
        [DllImport(Lib)] public static extern void OGR_G_AddPoint(IntPtr geometry, double x, double y, double z);
        [DllImport(Lib)] public static extern int OGR_G_GetPointCount(IntPtr geometry);
        [DllImport(Lib)] public static extern double OGR_G_GetX(IntPtr geometry, int i);
        [DllImport(Lib)] public static extern double OGR_G_GetY(IntPtr geometry, int i);
        [DllImport(Lib)] public static extern double OGR_G_GetZ(IntPtr geometry, int i);
        [DllImport(Lib)] public static extern IntPtr OSRNewSpatialReference(string wkt);
        [DllImport(Lib)] public static extern int OSRImportFromEPSG(IntPtr srs, int code);
        [DllImport(Lib)] public static extern void OSRSetAxisMappingStrategy(IntPtr srs, int strategy);
        [DllImport(Lib)] public static extern int OSRIsGeographic(IntPtr srs);
        [DllImport(Lib)] public static extern int OSRReference(IntPtr srs);
        [DllImport(Lib)] public static extern void OSRRelease(IntPtr srs);
        [DllImport(Lib)] public static extern IntPtr OCTNewCoordinateTransformation(IntPtr source, IntPtr target);
        [DllImport(Lib)] public static extern int OCTTransform(IntPtr ct, int count, double[] x, double[] y, double[] z);
        [DllImport(Lib)] public static extern void OCTDestroyCoordinateTransformation(IntPtr ct);

        public static string Text(IntPtr p) { return p == IntPtr.Zero ? "" : Marshal.PtrToStringAnsi(p); }
    }

    public static class Ogr
    {
        static bool registered;

        public static DataSource Open(string path, int update)
        {
            // Drivers are registered here on the first Open or GetDriverByName, whereas GDAL's
            // binding leaves it to the caller to call Ogr.RegisterAll first.
            if (!registered) { Native.OGRRegisterAll(); registered = true; }
            IntPtr h = Native.OGROpen(path, update, IntPtr.Zero);
            return h == IntPtr.Zero ? null : new DataSource(h);
        }

        public static Driver GetDriverByName(string name)
        {
            if (!registered) { Native.OGRRegisterAll(); registered = true; }
            IntPtr h = Native.OGRGetDriverByName(name);
            return h == IntPtr.Zero ? null : new Driver(h);
        }
    }

    public class Driver
    {
        readonly IntPtr m_h;
        internal Driver(IntPtr h) { m_h = h; }

        public DataSource CreateDataSource(string name)
        {
            IntPtr h = Native.OGR_Dr_CreateDataSource(m_h, name, IntPtr.Zero);
            return h == IntPtr.Zero ? null : new DataSource(h);
        }
    }

    public class DataSource : IDisposable
    {
        IntPtr m_h;
        internal DataSource(IntPtr h) { m_h = h; }

        public int GetLayerCount() { return Native.OGR_DS_GetLayerCount(m_h); }

        public Layer GetLayerByIndex(int i) { return Wrap(Native.OGR_DS_GetLayer(m_h, i)); }

        public Layer GetLayerByName(string name) { return Wrap(Native.OGR_DS_GetLayerByName(m_h, name)); }

        public Layer CreateLayer(string name, OSR.SpatialReference srs, wkbGeometryType type)
        {
            return Wrap(Native.OGR_DS_CreateLayer(m_h, name, srs == null ? IntPtr.Zero : srs.Handle, type, IntPtr.Zero));
        }

        static Layer Wrap(IntPtr h) { return h == IntPtr.Zero ? null : new Layer(h); }

        /// <summary>Closes the data source, which writes what it holds to disk.</summary>
        public void Dispose()
        {
            if (m_h != IntPtr.Zero) Native.OGR_DS_Destroy(m_h);
            m_h = IntPtr.Zero;
        }
    }

    public class Layer : IDisposable
    {
        readonly IntPtr m_h;
        internal Layer(IntPtr h) { m_h = h; }

        public string GetName() { return Native.Text(Native.OGR_L_GetName(m_h)); }

        /// <summary>
        /// GDAL's binding returns the 64-bit count as long, whereas this stub casts it to int.
        /// </summary>
        public int GetFeatureCount(int force) { return (int)Native.OGR_L_GetFeatureCount(m_h, force); }

        public void ResetReading() { Native.OGR_L_ResetReading(m_h); }

        public Feature GetNextFeature()
        {
            IntPtr h = Native.OGR_L_GetNextFeature(m_h);
            return h == IntPtr.Zero ? null : new Feature(h);
        }

        public FeatureDefn GetLayerDefn() { return new FeatureDefn(Native.OGR_L_GetLayerDefn(m_h)); }

        /// <summary>The layer's spatial reference, or null when it has none.</summary>
        public OSR.SpatialReference GetSpatialRef()
        {
            IntPtr srs = Native.OGR_L_GetSpatialRef(m_h);
            return srs == IntPtr.Zero ? null : new OSR.SpatialReference(srs);
        }

        public int CreateField(FieldDefn field, int approxOK) { return Native.OGR_L_CreateField(m_h, field.Handle, approxOK); }

        public int CreateFeature(Feature feature) { return Native.OGR_L_CreateFeature(m_h, feature.Handle); }

        public int SyncToDisk() { return Native.OGR_L_SyncToDisk(m_h); }

        /// <summary>A layer belongs to its data source, which frees it.</summary>
        public void Dispose() { }
    }

    public class FeatureDefn
    {
        internal readonly IntPtr Handle;
        internal FeatureDefn(IntPtr h) { Handle = h; }

        public int GetFieldCount() { return Native.OGR_FD_GetFieldCount(Handle); }

        public FieldDefn GetFieldDefn(int i) { return new FieldDefn(Native.OGR_FD_GetFieldDefn(Handle, i), false); }

        public int GetFieldIndex(string name) { return Native.OGR_FD_GetFieldIndex(Handle, name); }
    }

    public class FieldDefn : IDisposable
    {
        internal IntPtr Handle;
        readonly bool m_owned;
        internal FieldDefn(IntPtr h, bool owned) { Handle = h; m_owned = owned; }

        public FieldDefn(string name, FieldType type) : this(Native.OGR_Fld_Create(name, type), true) { }

        public string GetName() { return Native.Text(Native.OGR_Fld_GetNameRef(Handle)); }

        public FieldType GetFieldType() { return Native.OGR_Fld_GetType(Handle); }

        public void Dispose()
        {
            if (m_owned && Handle != IntPtr.Zero) Native.OGR_Fld_Destroy(Handle);
            Handle = IntPtr.Zero;
        }
    }

    public class Feature : IDisposable
    {
        internal IntPtr Handle;
        internal Feature(IntPtr h) { Handle = h; }

        public Feature(FeatureDefn defn) : this(Native.OGR_F_Create(defn.Handle)) { }

        public long GetFID() { return Native.OGR_F_GetFID(Handle); }

        /// <summary>
        /// This stub reports a field that is set to null as not set. GDAL's IsFieldSet reports it
        /// as set and leaves the null test to IsFieldNull.
        /// </summary>
        public bool IsFieldSet(int i) { return Native.OGR_F_IsFieldSetAndNotNull(Handle, i) != 0; }

        public string GetFieldAsString(int i) { return Native.Text(Native.OGR_F_GetFieldAsString(Handle, i)); }

        /// <summary>A date field as UTC; a value with no zone is taken as UTC.</summary>
        public DateTime GetFieldAsDateTime(int i)
        {
            int y, m, d, h, min, s, tz;
            // GDAL's binding hands back the parts through out parameters, not as a DateTime. Here
            // they become one UTC DateTime. For example, tz 104 means 4 × 15 = 60 minutes ahead of
            // UTC, so 12:00 becomes 11:00. Flags 0 and 1, which are unknown and local, leave the
            // time as read.
            Native.OGR_F_GetFieldAsDateTime(Handle, i, out y, out m, out d, out h, out min, out s, out tz);
            DateTime dt = new DateTime(y, m, d, h, min, s, DateTimeKind.Utc);
            // GDAL's zone flag: 100 is UTC, each step above or below it is 15 minutes.
            return tz > 1 ? dt.AddMinutes(-(tz - 100) * 15) : dt;
        }

        public void SetField(int i, string value) { Native.OGR_F_SetFieldString(Handle, i, value); }

        public Geometry GetGeometryRef()
        {
            IntPtr h = Native.OGR_F_GetGeometryRef(Handle);
            return h == IntPtr.Zero ? null : new Geometry(h, false);
        }

        public int SetGeometry(Geometry geometry) { return Native.OGR_F_SetGeometry(Handle, geometry.Handle); }

        public void Dispose()
        {
            if (Handle != IntPtr.Zero) Native.OGR_F_Destroy(Handle);
            Handle = IntPtr.Zero;
        }
    }

    public class Geometry : IDisposable
    {
        internal IntPtr Handle;
        readonly bool m_owned;
        internal Geometry(IntPtr h, bool owned) { Handle = h; m_owned = owned; }

        public Geometry(wkbGeometryType type) : this(Native.OGR_G_CreateGeometry(type), true) { }

        public void AddPoint(double x, double y, double z) { Native.OGR_G_AddPoint(Handle, x, y, z); }

        /// <summary>Adds a copy of other.</summary>
        public int AddGeometry(Geometry other) { return Native.OGR_G_AddGeometry(Handle, other.Handle); }

        public int GetPointCount() { return Native.OGR_G_GetPointCount(Handle); }

        public double GetX(int i) { return Native.OGR_G_GetX(Handle, i); }

        public double GetY(int i) { return Native.OGR_G_GetY(Handle, i); }

        public double GetZ(int i) { return Native.OGR_G_GetZ(Handle, i); }

        public void Dispose()
        {
            if (m_owned && Handle != IntPtr.Zero) Native.OGR_G_DestroyGeometry(Handle);
            Handle = IntPtr.Zero;
        }
    }
}

namespace OSGeo.OSR
{
    using OSGeo.OGR;

    public class SpatialReference : IDisposable
    {
        internal IntPtr Handle;

        public SpatialReference(string wkt)
        {
            // GDAL's own constructor sets no axis strategy, so a real SpatialReference keeps the
            // authority's axis order unless the caller sets strategy 0 (traditional GIS order).
            Handle = Native.OSRNewSpatialReference(wkt);
            // GDAL 3 takes EPSG:4326 as latitude first; the project passes longitude first.
            Native.OSRSetAxisMappingStrategy(Handle, 0);
        }

        /// <summary>A reference held by a layer: it is counted, so Dispose leaves the layer's copy alive.</summary>
        internal SpatialReference(IntPtr handle)
        {
            Handle = handle;
            Native.OSRReference(handle);
        }

        public int ImportFromEPSG(int code) { return Native.OSRImportFromEPSG(Handle, code); }

        public int IsGeographic() { return Native.OSRIsGeographic(Handle); }

        public void Dispose()
        {
            if (Handle != IntPtr.Zero) Native.OSRRelease(Handle);
            Handle = IntPtr.Zero;
        }
    }

    public class CoordinateTransformation : IDisposable
    {
        IntPtr m_h;

        public CoordinateTransformation(SpatialReference source, SpatialReference target)
        {
            m_h = Native.OCTNewCoordinateTransformation(source.Handle, target.Handle);
            if (m_h == IntPtr.Zero) throw new ArgumentException("No transformation between these spatial references");
        }

        /// <summary>Transforms {x, y, z} in place.</summary>
        public void TransformPoint(double[] point)
        {
            double[] x = { point[0] }, y = { point[1] }, z = { point.Length > 2 ? point[2] : 0 };
            if (Native.OCTTransform(m_h, 1, x, y, z) == 0) throw new ArgumentException("Point could not be transformed");
            point[0] = x[0];
            point[1] = y[0];
            if (point.Length > 2) point[2] = z[0];
        }

        public void Dispose()
        {
            if (m_h != IntPtr.Zero) Native.OCTDestroyCoordinateTransformation(m_h);
            m_h = IntPtr.Zero;
        }
    }
}
