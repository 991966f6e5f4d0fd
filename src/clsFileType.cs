using System.Collections;

namespace ixlera
{
    /// <summary>
    /// A file type the program reads and writes: Delimiter is set for delimited text only, and
    /// GDALType is the GDAL driver name (for text types, the type's own name).
    /// </summary>
    public class clsFileType
    {
        public clsFileType(string name, string extension, string delimiter, string gdalType)
        {
            Name = name;
            Extension = extension;
            Delimiter = delimiter;
            GDALType = gdalType;
        }

        public string Name { get; private set; }
        public string Extension { get; private set; }
        public string Delimiter { get; private set; }
        public string GDALType { get; private set; }
    }

    public class clsFileTypes
    {
        public const string SonarViewer = "SonarViewer CSV";

        private ArrayList m_fileTypes = new ArrayList
        {
            new clsFileType("Comma Delimited Text", "csv", ",", "Comma Delimited Text"),
            new clsFileType("Tab Delimited Text", "txt", "\t", "Tab Delimited Text"),
            new clsFileType(SonarViewer, "csv", ",", SonarViewer),
            new clsFileType("GPS Exchange Format", "gpx", "", "GPX"),
            new clsFileType("ESRI Shapefile", "shp", "", "ESRI Shapefile")
        };
        private clsFileType m_default;

        public clsFileTypes()
        {
            m_default = (clsFileType)m_fileTypes[0];
        }

        public ArrayList FileType_Array
        {
            get { return m_fileTypes; }
        }

        /// <summary>The type last chosen in a file dialog.</summary>
        public clsFileType DefaultFileType
        {
            get { return m_default; }
            set { m_default = value; }
        }

        public string DefaultDelimiter()
        {
            return m_default.Delimiter;
        }

        public clsFileType FileType_Get(string gdalType)
        {
            foreach (clsFileType fileType in m_fileTypes)
            {
                if (fileType.GDALType == gdalType) return fileType;
            }
            return null;
        }
    }
}
