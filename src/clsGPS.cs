/*
 * Describes one GPS unit and finds the GPX files it holds. A unit is set up either from given
 * values or by reading its descriptor: the Garmin device XML or the Lowrance waypoint GPX. Reading
 * fills in the brand, the description and the input and output paths. File_GetGPX uses the brand,
 * those paths and whether DeviceID is set to gather .gpx files into a table keyed by file name.
 * When there are several candidates the user picks from a dialog, and files on a portable device
 * are first downloaded into Project.miscFolderPath. Errors are shown in a message box and logged,
 * not thrown, so callers see false or an empty list.
 */
using System;

using System.Collections;


using System.Linq;


using System.Xml.Linq;

using System.IO;

using System.Diagnostics;

using System.Reflection;




using System.Windows.Forms;

namespace ixlera
{
    public class clsGPS
    { 
        public clsGPS() { }
        /// <summary>
        /// isValid stays at its default of false unless a descriptor is found under the drive and
        /// parses.
        /// </summary>
        public clsGPS(string drive) {
            File_ReadDrive(drive); }
        public clsGPS(string description, string port, string brand)
        {
            m_GPSDescription = description;
            m_GPSPort = port;
            m_GPSBrand = brand;
            isValid = true;
        }
        /// <summary>
        /// The device and ID are assigned before File_ReadGarmin because it reads m_DeviceID to
        /// decide whether paths get a Windows drive prefix.
        /// </summary>
        public clsGPS(string filePath, string deviceID, PortableDevice pd)
        {
            m_PortableDevice = pd;
            m_GPSPort = "Device";
            m_DeviceID = deviceID;
            m_isValid = File_ReadGarmin(filePath);
        }
        /// <summary>
        /// The drive string is joined to the paths without a separator, so it must end with one:
        /// "E:\\" gives "E:\\garmin\\garmindevice.xml". The Garmin descriptor is tried first and
        /// wins if both exist. If neither exists, m_isValid keeps its earlier value and that value
        /// is returned.
        /// </summary>
        public bool File_ReadDrive(string drive)
        {
            try
            {
                m_GPSPort = drive;
                if (File.Exists(m_GPSPort + "garmin\\garmindevice.xml")) m_isValid = File_ReadGarmin(m_GPSPort + "garmin\\garmindevice.xml");
                else if (File.Exists(m_GPSPort + "GPX\\UserWaypoints\\Waypoints.gpx")) m_isValid = File_ReadLowrance(m_GPSPort + "GPX");
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Source + " - " + err.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(err.Source + " - " + err.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
            return isValid;
        }
        /// <summary>
        /// fName is the GPX folder, not a file; it becomes InputToUnitPath, and File_GetGPX later
        /// appends "\\UserWaypoints" or "\\SavedTrails" to it.
        /// </summary>
        private bool File_ReadLowrance(string fName) //This function reads the gpx file from the GPS device and extracts the GPS unit description and file paths
        {
            m_GPSBrand = "lowrance"; //set brand as lowrance
            try
            {
                XElement xFile = XElement.Load(fName + "\\UserWaypoints\\Waypoints.gpx");
                string ns = "{" + xFile.Name.NamespaceName + "}";
                XElement xMetaData = xFile.Element(ns + "metadata");
               // Without a metadata element the paths are left untouched, though the brand has
               // already been set to lowrance.
               if (xMetaData == null) { return false; }
                //elements to store
                if (xMetaData.Element(ns + "author") != null) m_GPSDescription = xMetaData.Element(ns + "author").Value;
                // The output file is the same Waypoints.gpx that was just parsed.
                m_InputToUnitPath = fName;
                m_OutputFromUnitFile = fName + "\\UserWaypoints\\Waypoints.gpx";
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Source + " - " + err.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(err.Source + " - " + err.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
            return true;
    }
        private bool File_ReadGarmin(string fName) //This function reads the xml file from the GPS device and extracts the GPS unit description, files major paths, etc.   
        {
            XElement xFile;
            // The brand is set before the try block, so it stays "garmin" even when parsing fails.
            m_GPSBrand = "garmin"; //set brand as garmin
            try
            {
                // deviceID indicates both garmin windows protocol and folder path where gpx files live          
                if (!File.Exists(fName)) { return false; }
                else xFile = XElement.Load(fName);
                string ns = "{" + xFile.Name.NamespaceName + "}";
                XElement xDevice = xFile.Element(ns + "Model");

                // Keeps everything up to and including the first backslash, so
                // "E:\\garmin\\garmindevice.xml" gives "E:\\". A path with no backslash gives
                // IndexOf -1, plus 1 is 0, so the prefix is empty.
                string windowsBasePath = fName.Substring(0, fName.IndexOf('\\') + 1);
                // For a portable device the paths stay relative; File_GetGPX later prefixes them
                // with "Internal Storage/".
                if (m_DeviceID != "") windowsBasePath = ""; //if portable, use device method for paths, notbusing windows.

                // A missing Model, Description or SoftwareVersion element throws
                // NullReferenceException, which the catch turns into a false result.
                m_GPSDescription = xDevice.Element(ns + "Description").Value + " Software Version " + xDevice.Element(ns + "SoftwareVersion").Value;
                foreach (XElement xDataType in xFile.Element(ns + "MassStorageMode").Elements(ns + "DataType"))
                {
                    Debug.Print(xDataType.Element(ns + "Name").Value.ToUpper());
                    if (xDataType.Element(ns + "Name").Value.ToUpper() == "GPSDATA")
                    {
                        foreach (XElement xFileType in xDataType.Elements(ns + "File"))
                        {
                            // If several File entries share a direction, the last one read
                            // overwrites the earlier ones. The output file joins Path, BaseName
                            // and FileExtension, so with prefix "E:\\", Path "P", BaseName "B" and
                            // extension "gpx" it becomes "E:\\P/B.gpx".
                            if (xFileType.Element(ns + "TransferDirection").Value.ToUpper() == "INPUTTOUNIT")
                                m_InputToUnitPath = windowsBasePath + xFileType.Element(ns + "Location").Element(ns + "Path").Value;
                            else if (xFileType.Element(ns + "TransferDirection").Value.ToUpper() == "OUTPUTFROMUNIT")
                                m_OutputFromUnitFile = windowsBasePath +
                                    xFileType.Element(ns + "Location").Element(ns + "Path").Value + "/" +
                                    xFileType.Element(ns + "Location").Element(ns + "BaseName").Value + "." +
                                    xFileType.Element(ns + "Location").Element(ns + "FileExtension").Value;
                        }
                        continue;
                    }
                    else if (xDataType.Element(ns + "Name").Value.ToUpper() == "CUSTOMMAPS")
                    {
                        // The custom maps path is stored as read, without the windowsBasePath
                        // prefix.
                        m_CustomMapsPath = xDataType.Element(ns + "File").Element(ns + "Location").Element(ns + "Path").Value;
                        m_CustomMapsFileExtension = xDataType.Element(ns + "File").Element(ns + "Location").Element(ns + "FileExtension").Value;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Source + " - " + err.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(err.Source + " - " + err.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// type is compared literally against "waypoint", "track", "route" and "all". htFiles maps
        /// each file name to its path (or device file), and alKeys keeps the names in the order
        /// found for the dialog. Names are de-duplicated, and the first file found under a name
        /// wins.
        /// </summary>
        public ArrayList File_GetGPX(string type) //collect gpx files from the device and let the user pick which to download
        {
            ArrayList files = new ArrayList();
            Hashtable htFiles = new Hashtable();
            ArrayList alKeys = new ArrayList();
            try
            {


                if (m_GPSBrand == "lowrance")
                {

                    if (type == "waypoint" || type == "all")
                    {
                        foreach (string file in Directory.GetFiles(m_InputToUnitPath + "\\UserWaypoints", "*.gpx"))
                        {
                            // A file name already seen is skipped, so a same-named file in a later
                            // folder is never offered.
                            if (htFiles.ContainsKey(Path.GetFileName(file))) { continue; }
                            htFiles.Add(Path.GetFileName(file), file); alKeys.Add(Path.GetFileName(file));
                        }
                    }
                    if (type == "track" || type == "all")
                    {
                        foreach (string file in Directory.GetFiles(m_InputToUnitPath + "\\SavedTrails", "*.gpx"))
                        {
                            if (htFiles.ContainsKey(Path.GetFileName(file))) { continue; }
                            htFiles.Add(Path.GetFileName(file), file); alKeys.Add(Path.GetFileName(file));
                        }
                    }
                    // This throws only after any waypoint or track collection; the catch below
                    // reports it, and the list returned is empty.
                    if (type == "route") { throw new ArgumentException("Application does not support download from " + m_GPSBrand.ToUpper()); }
                }
                else if (m_GPSBrand == "garmin")
                {
                    // An empty DeviceID means the unit is a mounted drive. Files are gathered from
                    // the input folder, then the descriptor's output file, then an optional
                    // archive subfolder.
                    if (this.DeviceID == "")
                    {
                        foreach (string file in Directory.GetFiles(m_InputToUnitPath, "*.gpx"))
                        {
                            if (htFiles.ContainsKey(Path.GetFileName(file))) { continue; }
                            htFiles.Add(Path.GetFileName(file), file); alKeys.Add(Path.GetFileName(file));
                        }
                        // The output file is added from the descriptor path without checking that
                        // it exists on disk.
                        if (!htFiles.ContainsKey(Path.GetFileName(m_OutputFromUnitFile)))
                        {
                            htFiles.Add(Path.GetFileName(m_OutputFromUnitFile), m_OutputFromUnitFile);
                            alKeys.Add(Path.GetFileName(m_OutputFromUnitFile));
                        }

                        if (Directory.Exists(m_InputToUnitPath + "\\archive"))
                        {
                            foreach (string file in Directory.GetFiles(m_InputToUnitPath + "\\archive", "*.gpx"))
                            {
                                if (htFiles.ContainsKey(Path.GetFileName(file))) { continue; }
                                htFiles.Add(Path.GetFileName(file), file); alKeys.Add(Path.GetFileName(file));
                            }

                        }
                    }
                    else //handle portable device
                    {
                        // These table values are device file objects, not paths; they are cast to
                        // PortableDeviceFile when downloading. Output-side names are merged in
                        // only when absent from the input table.
                        htFiles = m_PortableDevice.File_GetFileNames("Internal Storage/" + this.m_InputToUnitPath, "gpx");
                        Hashtable htOutputFiles = m_PortableDevice.File_GetFileNames("Internal Storage/" + this.m_OutputFromUnitFile, "gpx");
                        foreach (string name in htOutputFiles.Keys)
                        {
                            if (!htFiles.ContainsKey(name)) htFiles.Add(name, htOutputFiles[name]);
                        }
                        
                        // alKeys follows the Hashtable's enumeration order here, which is not the
                        // order in which the device listed the files.
                        foreach (string key in htFiles.Keys) alKeys.Add(key);
                    }
                }
                // With no candidates, files stays empty and is returned as is.
                if (alKeys.Count == 0) { } // leave as is if we didn't find anything
                else if (alKeys.Count == 1)
                {
                    // A single candidate is taken without a dialog. A device file is added, as its
                    // local copy in miscFolderPath, only if the download reports success.
                    if (this.PortableDevice != null)
                    {
                        if (PortableDevice.File_DownloadFromDevice((PortableDeviceFile)htFiles[alKeys[0]], Project.miscFolderPath))
                        {
                            files.Add(Project.miscFolderPath + "\\" + alKeys[0]);
                        }
                    }
                    else
                    {
                        files.Add(htFiles[alKeys[0]]);
                    }
                }
                else  // multiple waypoint files
                {
                    // The dialog lists the file names, and each selected name is looked up in
                    // htFiles to get its path or device file.
                    frmListbox fDisplay = new frmListbox("Multiple Download Files Detected", "Select Files to Download From", alKeys);
                    if (fDisplay.ShowDialog() == DialogResult.OK)
                    {
                        foreach (string item in fDisplay.selection)
                        {
                            if (this.PortableDevice != null)
                            {
                                if (PortableDevice.File_DownloadFromDevice((PortableDeviceFile)htFiles[item], Project.miscFolderPath))
                                {
                                    files.Add(Project.miscFolderPath + "\\" + item);
                                }
                            }
                            else
                            {
                                files.Add(htFiles[item]);
                            }
                        }
                    }
                    // The dialog is disposed once its selection has been read, whether or not the
                    // user pressed OK.
                    fDisplay.Dispose();
                }
                
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Source + " - " + err.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(err.Source + " - " + err.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
            return files;
            
        }
 
        //members
        private bool m_isValid = false;
        /// <summary>
        /// File_GetGPX acts only on the lowercase values "lowrance" and "garmin"; any other brand
        /// yields an empty list.
        /// </summary>
        private string m_GPSBrand = "";
        /// <summary>
        /// Holds the drive root, "Device" for portable units, or the port passed to the
        /// constructor.
        /// </summary>
        private string m_GPSPort = "";
        private string m_GPSBaud = "9600";
        private string m_GPSDescription = "";
        private bool m_GPSNoAck = true;
        private string m_CustomMapsPath = "";
        private string m_CustomMapsFileExtension = "";
        /// <summary>
        /// Holds a folder on a drive, or a path relative to the device's internal storage.
        /// </summary>
        private string m_InputToUnitPath = "";
        private string m_OutputFromUnitFile = "";
        private CurrentLocation m_curLoc = new CurrentLocation();
        /// <summary>
        /// An empty string marks a drive-based unit; any other value routes both path building and
        /// file gathering through m_PortableDevice.
        /// </summary>
        private string m_DeviceID = "";
        private PortableDevice m_PortableDevice = null;

        //properties
        public bool isValid
        {
            get { return m_isValid; }
            set { m_isValid = value; }
        }
        public string GPSBrand
        {
            get { return m_GPSBrand; }
            set { m_GPSBrand = value; }
        }
        public string GPSPort
        {
            get { return m_GPSPort; }
            set { m_GPSPort = value; }
        }
 
        public string GPSDescription
        {
            get { return m_GPSDescription; }
            set { m_GPSDescription = value; }
        }
        public string GPSBaud
        {
            get { return m_GPSBaud; }
            set { m_GPSBaud = value; }
        }
        public bool GPSNoAck
        {
            get { return m_GPSNoAck; }
            set { m_GPSNoAck = value; }
        }
        public string OutputFromUnitFile
        {
            get { return m_OutputFromUnitFile; }
            set { m_OutputFromUnitFile = value; }
        }
        public string InputToUnitPath
        {
            get { return m_InputToUnitPath; }
            set { m_InputToUnitPath = value; }
        }

        public CurrentLocation CurrentLocation
        {
            get { return m_curLoc; }
            set { m_curLoc = value; }
        }
        public string DeviceID
        {
            get { return m_DeviceID; }
            set { m_DeviceID = value; }
        }
        public PortableDevice PortableDevice
        {
            get { return m_PortableDevice; }
            set { m_PortableDevice = value; }
        }
        }
}
