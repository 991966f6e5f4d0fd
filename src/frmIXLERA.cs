/*
 * Connects the program to a GPS unit and moves data between the unit, files and four grids
 * (waypoints, tracks, routes, real time). Units are found by probing ready drives, MTP devices,
 * Garmin USB and serial ports, mostly through gpsbabel on the shared m_gpsBC runner. The chosen
 * unit is kept in Project.currentGPS, which downloads, uploads, real-time tracking and the status
 * bar all read. Downloads and file loads fill the grids, after which projected coordinates and
 * local or UTC times are derived per row. GUI_Set enables the transfer menu items only while
 * currentGPS is valid, so a unit must be connected before any transfer can start from the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO.Ports;
using System.Management;
using System.Linq;
using System.Data.OleDb;
using System.Threading;
using System.Reflection;
using System.IO;
using GpsBabelCmd;
using System.Globalization;
using OSGeo.OSR;

namespace ixlera
{
    public partial class frmIXLERA : System.Windows.Forms.Form
    {
        /// <summary>
        /// Searches every source for units and puts one into Project.currentGPS, returning true
        /// when a unit was chosen. Each unit found is keyed as its upper-cased port, " - ", and its
        /// description. A second unit with the same key makes Hashtable.Add throw, and the search
        /// then ends in the catch with false. justUSB skips MTP devices and serial ports, and lets
        /// a unit on the previous port be reused without asking; isQuiet hides the not-found
        /// message.
        /// </summary>
        public bool GPS_FindAll(bool justUSB = false, bool isQuiet = false)
        {
            bool bRtnValue = false;
            Hashtable htGps = new Hashtable();
            // The port of the unit connected before the search, kept because currentGPS is cleared
            // next; only the justUSB branch compares against it.
            string defaultGPSPort = "";
            if (Project.currentGPS != null)
            {
                defaultGPSPort = Project.currentGPS.GPSPort;
            }
            
            // Every path below except the catch stores a unit object, an empty one when none is
            // chosen. After an exception it stays null, which GPS_SetStatus and GUI_Set treat as
            // no unit.
            Project.currentGPS = null;
            // The wait cursor is reset in the outer finally, which also runs after the early
            // return in the justUSB branch.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ArrayList alGPS;

                // Find Garmins first
                try
                {
                    // Go through all the drives
                    Project.LogFile_Write("Starting to search through drives ...", true, "", true);
                    // Drives are probed first. GPS_Get treats an existing folder path as a
                    // mass-storage unit and builds it from the folder, so the brand passed here is
                    // not used for drives.
                    DriveInfo[] Drives = DriveInfo.GetDrives();
                    foreach (DriveInfo drive in Drives)
                    {
                        // DriveIsReady swallows exceptions, so a drive that is not ready or cannot
                        // be queried is skipped instead of aborting the search.
                        if (DriveIsReady(drive))
                        {
                            alGPS = GPS_Get("garmin", drive.Name, null);
                            Project.LogFile_Write("  Searched drive " + drive.Name, true, "", true);
                            foreach (clsGPS currentGPS in alGPS)
                            {
                                // A unit with an empty port is left out of the choice, since the
                                // port is part of its key.
                                if (currentGPS.GPSPort != "")
                                {
                                    htGps.Add(currentGPS.GPSPort.ToUpper() + " - " + currentGPS.GPSDescription, currentGPS);
                                }
                            }
                        }
                    }

                    //  Get the Garmin USB ports
                    string[] brands = {"garmin"};
                    // Only Garmin is probed over USB; GPS_Get turns the port name "USB" into
                    // gpsbabel's "usb:" device.
                    foreach (string brand in brands)
                    {
                        alGPS = GPS_Get(brand, "USB");
                        foreach (clsGPS currentGPS in alGPS)
                        {
                            if (currentGPS.GPSPort != "")
                            {
                                htGps.Add(currentGPS.GPSPort.ToUpper() + " - " + currentGPS.GPSDescription, currentGPS);
                            }
                        }
                    }

                    // Get the MTP USB ports
                    if (!justUSB)
                    {
                        Project.LogFile_Write("Getting list of devices ...", true, "", true);
                        // Each enumerated portable device is asked, in GPS_Get, for
                        // GarminDevice.xml files in its internal storage. The device object is
                        // handed to the unit it produced, which later transfers use.
                        PortableDeviceCollection devices = new PortableDeviceCollection();
                        devices.Refresh();

                        Project.LogFile_Write("Starting to search through devices ...", true, "", true);
                        foreach (PortableDevice device in devices)
                        {
                            alGPS = GPS_Get("garmin", "DEVICE", device);
                            Project.LogFile_Write("  Searched device: ID=" + device.DeviceId, true, "", true);
                            foreach (clsGPS currentGPS in alGPS)
                            {
                                if (currentGPS.GPSPort != "")
                                {
                                    htGps.Add(currentGPS.GPSPort.ToUpper() + " - " + currentGPS.GPSDescription, currentGPS);
                                }
                            }
                        }
                        devices = null;

                        Project.LogFile_Write("Starting to search through ports ...", true, "", true);
                        // Each serial port is tried with the garmin protocol first, then as NMEA.
                        // The inner loop stops at the first protocol that yields a unit, so a port
                        // that answers garmin is not listed again as NMEA. For example, COM3
                        // answering garmin gives one entry, and nmea is never tried on it.
                        string[] portNames = SerialPort.GetPortNames();
                        bool foundGPSPort = false;
                        foreach (string portName in portNames)
                        {
                            string[] engines = { "garmin", "nmea" };
                            foreach (string engine in engines)
                            {
                                // Reset for each protocol so that the break below reflects only
                                // the protocol just tried.
                                foundGPSPort = false;
                                alGPS = GPS_Get(engine, portName);
                                Project.LogFile_Write("  Searched port " + portName, true, "", true);
                                foreach (clsGPS currentGPS in alGPS)
                                {
                                    if (currentGPS.GPSPort != "")
                                    {
                                        htGps.Add(currentGPS.GPSPort.ToUpper() + " - " + currentGPS.GPSDescription, currentGPS);
                                        foundGPSPort = true;
                                    }
                                }
                                if (foundGPSPort)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // Decide which one to utilize.
                    if (htGps.Count == 0)
                    {
                        // An empty unit object is stored instead of null after a search that found
                        // nothing.
                        Project.currentGPS = new clsGPS();
                        bRtnValue = false;
                        if (!isQuiet)
                        {
                            Project.MyMessageBox("No GPSs found.  Check the following: " + Environment.NewLine + "\t 1) Your GPS is turned on" + Environment.NewLine + "\t 2) You have the latest driver installed for your GPS (USB Only)" + Environment.NewLine + "\t 3) Your GPS firmware is up to date",
                            "", this);
                        }
                    }
                    else if (htGps.Count == 1)
                    {
                        // With a single entry the loop assigns it without asking the user; a
                        // Hashtable offers no indexer by position, hence the loop.
                        foreach (clsGPS currentGPS in htGps.Values)
                        {
                            Project.currentGPS = currentGPS;
                        }
                        bRtnValue = true;
                    }
                    else if (htGps.Count > 1)
                    {
                        ArrayList menu_List = new ArrayList();

                        // If we're specifying USB, select the default
                        if (justUSB)
                        {
                            // With justUSB, a unit whose port equals the one connected before the
                            // search is reselected at once instead of prompting. The return still
                            // passes through the finally, which resets the cursor and the status.
                            foreach (clsGPS currentGPS in htGps.Values)
                            {
                                if (currentGPS.GPSPort == defaultGPSPort)
                                {
                                    Project.currentGPS = currentGPS;
                                    return true;
                                }
                            }
                        }

                        // Create the options to present to the user
                        foreach (string key in htGps.Keys)
                        {
                            // Keys are listed in Hashtable enumeration order, which is not the
                            // order in which units were found.
                            menu_List.Add(key);
                        }
                        // Show the form
                        frmCombobox dialog = new frmCombobox("Multiple GPSs Found", "Select the GPS you wish to connect to", menu_List);
                        // The dialog returns the chosen key text in selection, which indexes back
                        // into htGps. Cancelling leaves an empty unit and a result of false.
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            Project.currentGPS = (clsGPS)(htGps[dialog.selection]);
                            bRtnValue = true;
                        }
                        else
                        {
                            Project.currentGPS = new clsGPS();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors inside GPS_Get are logged there and turned into an empty list.
                    // Exceptions that reach this catch come from this method's own steps, the
                    // device enumeration or the dialog, and they end the whole search.
                    MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                    Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                    bRtnValue = false;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // Runs on every exit, including the early return, so the status bar and menu state
                // match currentGPS afterwards.
                GPS_SetStatus();
            }
            return bRtnValue;
        }

        /// <summary>
        /// Tries only the brand and port saved in preferences and skips the full search. Exactly
        /// one result becomes currentGPS; anything else leaves an empty unit.
        /// </summary>
        private void GPS_FindDefault()
        {
            // Find the default GPS in preferences file...
            ArrayList alGPS;

            try
            {
                alGPS = GPS_Get(Project.defaultGPSName, Project.defaultGPSPort);
                if (alGPS.Count == 1)
                {
                    Project.currentGPS = (clsGPS)alGPS[0];
                }
                else
                {
                    Project.currentGPS = new clsGPS();
                }
                if (!Project.currentGPS.isValid)
                {
                    // Shown whenever the result is not valid, which includes the case where
                    // GPS_Get logged an exception and returned nothing.
                    Project.MyMessageBox("No GPSs found on port " + Project.defaultGPSPort + ".  Check the following: " + Environment.NewLine + "\t 1) Your GPS is turned on" + Environment.NewLine + "\t 2) You have the latest driver installed for your GPS (USB Only)" + Environment.NewLine + "\t 3) Your GPS firmware is up to date", 
                        "", this);                    
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
            // Outside the try, so the status is refreshed after an error too.
            GPS_SetStatus();
        }

        /// <summary>
        /// Sends the rows of the given grids to currentGPS and reports completion, returning false
        /// on cancel or error. The grids are first written together into one temporary GPX file. A
        /// unit that takes GPX files receives it under a name the user enters; any other unit gets
        /// it through gpsbabel.
        /// </summary>
        private bool GPS_Upload(DataGridView[] dgvs)
        {
            string type = "", message;
            DialogResult dr;
            // The wait-window thread is created up front but started only on the gpsbabel path;
            // WaitForm_Stop in the finally copes with a thread that never ran.
            Thread t = new Thread(new ThreadStart(WaitForm_Start));

            try
            {
                type = "";
                // Picture names for the wait window. WaitForm_Start reads them when its thread
                // starts, so they must be set before t.Start.
                img1 = "ixlera";
                img2 = "right";
                img3 = "gps";
                ArrayList alDGV = new ArrayList();

                // Make sure everything is valid...
                foreach (DataGridView dgv in dgvs)
                {
                    alDGV.Add(dgv);
                    // The grids' Tags are joined into one string, and the later checks only test
                    // whether it contains "track", "route" or "waypoint". For example, Tags
                    // "waypoint" and "track" give "waypointtrack", which passes both the track and
                    // the waypoint checks.
                    type += dgv.Tag.ToString();
                }
                // The Active Log choice is offered only to units without a GPX output file. A Yes
                // result renames every track row to ACTIVE LOG before the GPX is written. OK keeps
                // the names, and any other result cancels before anything is written.
                if (type.ToLower().Contains("track") && Project.currentGPS.OutputFromUnitFile == "")
                {
                    frmFileOrDB frmChoice = new frmFileOrDB();
                    frmChoice.btnDatabase.Text = "Active Log";
                    frmChoice.btnFile.Text = "Named Tracks";
                    frmChoice.Text = "Upload To:";
                    dr = frmChoice.ShowDialog();
                    if (dr == DialogResult.Yes)
                    {
                        DataGridView_SetActiveLog();
                    }
                    else if (dr != DialogResult.OK)
                    {
                        return false;
                    }
                }

                // Save to temporary file
                Project.m_GdalCommand.WriteTableToGPX(alDGV, Project.tempGPXFile, false, false, true);

                // If the unit writes output to unit in a .gpx file, then we need to save it to a name.
                if (Project.currentGPS.OutputFromUnitFile != "")
                {
                    // Suggested file name: the type text with a capital first letter, a
                    // lower-cased rest and a trailing s, so "waypoint" becomes "Waypoints".
                    message = type.Substring(0, 1).ToUpper() + type.Substring(1).ToLower() + "s";

                    if (Project.InputBox("Save to " + Project.currentGPS.GPSDescription, "Enter file name for uploaded data:", ref message) == DialogResult.OK)
                    {
                        // Full target path: the unit's input folder, the entered name, an
                        // underscore, a yyyyMMdd-HHmmss stamp of the current local time, and .gpx.
                        // Repeated uploads under one name therefore get distinct files unless they
                        // fall in the same second.
                        message = Project.currentGPS.InputToUnitPath + @"\" + message + "_" + string.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + ".gpx";

                        // If not MTP, we can simply copy the file to the file location
                        if (Project.currentGPS.DeviceID == "")
                        {
                            // An empty DeviceID marks a unit reached as a drive folder, whose
                            // input folder is written directly; true overwrites a file of the same
                            // name.
                            File.Copy(Project.tempGPXFile, message, true);
                        }
                        else
                        {
                            // If MTP, we will need to move to a memory location and upload to device
                            // Shorten the message to a file name
                            message = message.Substring(message.LastIndexOf(@"\"));

                            // Get the directory of where to upload the file to in memory
                            string directory = Path.GetDirectoryName(Project.tempGPXFile);

                            // Move the file to the new temporary location to stage for upload
                            File.Move(Project.tempGPXFile, directory + message);

                            // Upload the file to the device
                            Project.currentGPS.PortableDevice.File_Put(directory + message, "Internal Storage/" + Project.currentGPS.InputToUnitPath);
                        }
                    }
                    else
                    {
                        // Cancelling the name prompt ends the upload with false, and the temporary
                        // GPX is left in place.
                        return false;
                    }
                }
                // If we can't use the unit to get output from unit, then we need to use gpsbabel to translate the .gpx file.
                else
                {
                    // Turn on the Please Wait dialog
                    t.Start();

                    // Initialize GpsBabel
                    m_gpsBC.inputFileName = Project.tempGPXFile;
                    // Each data kind is processed only if the joined Tag text names it, so one
                    // gpsbabel run sends all the chosen grids.
                    m_gpsBC.ProcessRoutesInformation = (type.ToLower().Contains("route"));
                    m_gpsBC.ProcessTracksInformation = (type.ToLower().Contains("track"));
                    m_gpsBC.ProcessWaypointsInformation = (type.ToLower().Contains("waypoint"));
                    // File in, unit out. Evaluate turns these settings and the file name set above
                    // into the gpsbabel arguments.
                    m_gpsBC.InputIOType = IOType.File;
                    m_gpsBC.OutputIOType = IOType.Gps;
                    m_gpsBC.InputFormat = "gpx";

                    // Get Upload string and execute...
                    string strUpload = m_gpsBC.Evaluate();
                    // The arguments and then gpsbabel's output are echoed in tbxSend and
                    // tbxReceive so the user can inspect them.
                    tbxSend.Text = strUpload;
                    m_gpsBC.Execute(strUpload, int.MaxValue, false);

                    // See results.
                    tbxReceive.Text = m_gpsBC.ResultString;
                }
            }
            catch(Exception e)
            {
                // On failure the finally still closes the wait window, and the completion message
                // is not shown.
                MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
            finally
            {
                // Turn off the Please Wait dialog
                WaitForm_Stop();
            }

            // Reached only when no step cancelled or failed.
            Project.MyMessageBox("Upload Complete", "", this);
            return true;
        }

        /// <summary>
        /// Reads waypoints, tracks, routes or all of them ("waypoint", "track", "route", "all")
        /// from currentGPS into the grids. Units that write GPX files have those files fetched;
        /// other units are read by gpsbabel into the temporary GPX file. The grid for the type is
        /// cleared and every file is loaded through GDAL. The finally then derives projections,
        /// local times and the model column.
        /// </summary>
        private bool GPS_Download(string type)
        {
            // The pictures run from the unit to the program, the reverse of GPS_Upload.
            img1 = "gps";
            img2 = "right";
            img3 = "ixlera";

            // Thread for the Please Wait dialog
            Thread t1 = new Thread(new ThreadStart(WaitForm_Start));
            ArrayList alGpxFiles = new ArrayList();

            try
            {
                tbxSend.Text = "";
                tbxReceive.Text = "";
                // Disables the menu and shows the wait cursor; Status_Set(false) in the finally
                // undoes both on every exit.
                Status_Set(true);

                // Download data from GPS
                if (Project.currentGPS.OutputFromUnitFile != "")
                {
                    // File_GetGPX fetches the unit's GPX files for the type and returns the paths
                    // that are loaded and, for device units, deleted below.
                    alGpxFiles = Project.currentGPS.File_GetGPX(type);
                    // Returning here still runs the finally, which reprojects and retimes all
                    // grids and sets the model for the type, although nothing new was loaded.
                    if (alGpxFiles.Count == 0)
                    {
                        // We did not download any GPX files, so return.
                        return false;
                    }
                }
                else
                {
                    // Turn on the "Please Wait..." dialog
                    t1.Start();
                    tsslStatusBar2.Text = "Downloading from GPS.  There is no friendly status bar for this.  Please be patient";

                    // Initialize GpsBabel
                    m_gpsBC.outputFileName = Project.tempGPXFile;
                    // The type word selects what gpsbabel reads; "all" sets all three flags.
                    m_gpsBC.ProcessRoutesInformation = (type == "route" || type == "all");
                    m_gpsBC.ProcessTracksInformation = (type == "track" || type == "all");
                    m_gpsBC.ProcessWaypointsInformation = (type == "waypoint" || type == "all");
                    m_gpsBC.InputIOType = IOType.Gps;
                    m_gpsBC.OutputIOType = IOType.File;
                    m_gpsBC.OutputFormat = "gpx";

                    // Get Upload string and execute...
                    string strDownload = m_gpsBC.Evaluate();
                    tbxSend.Text = strDownload;
                    m_gpsBC.Execute(strDownload, int.MaxValue, false);

                    // See results.
                    tbxReceive.Text = m_gpsBC.ResultString;

                    // gpsbabel writes a single file, the temporary GPX, which becomes the only
                    // entry to load.
                    alGpxFiles.Add(m_gpsBC.outputFileName);
                }

                ArrayList alTables = new ArrayList();
                DataGridView dgv = null;
                ArrayList alLayerTypes = new ArrayList();
                // The grid for the type is emptied before loading, so a download replaces earlier
                // rows instead of adding to them. "all" empties all four grids, real time
                // included. The layer names are the GPX layers passed to the loader for a single
                // type; for "all" the list stays empty.
                if(type == "waypoint")
                {
                    DataGridView_ClearTable(dgvWaypoints);
                    dgv = dgvWaypoints;
                    alLayerTypes.Add("waypoints");
                }
                if (type == "track")
                {
                    DataGridView_ClearTable(dgvTracks);
                    alLayerTypes.Add("tracks");
                    alLayerTypes.Add("track_points");
                    dgv = dgvTracks;
                }
                if (type == "route")
                {
                    DataGridView_ClearTable(dgvRoutes);
                    dgv = dgvRoutes;
                    alLayerTypes.Add("routes");
                    alLayerTypes.Add("route_points");
                }
                if (type == "all")
                {
                    DataGridView_ClearTable(null);
                }

                //Load Data...
                foreach (string file in alGpxFiles)
                {
                    // Passing null as the grid leaves the choice of target grid to
                    // LoadFileToTable.
                    Project.m_GdalCommand.LoadFileToTable(null, file, alLayerTypes, "GPX");

                    // When the unit has a portable device, each file is deleted after it is
                    // loaded; otherwise the files are left in place.
                    if (Project.currentGPS.PortableDevice != null)
                    {
                        File.Delete(file);
                    }
                }                
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
            finally
            {
                // Turn off the Please Wait dialog
                WaitForm_Stop();
                // These steps run after a failure or an early return too. They show the recent
                // tab, fill x/y in every grid, compute local time from UTC in every grid and stamp
                // the model on the type's rows.
                tabData.SelectTab(recentTab);
                Projection_ProjectTable(null, ProjectTable.Project);
                Time_Calculate(null, true);
                GPS_SetModel(type);
                Status_Set(false);
                GUI_Set(GUI_Status.Connected);
            }

            // Not reached after an error or when no files were fetched, since both cases return
            // from inside the try.
            Project.MyMessageBox("Download Complete", "");
            return true;
        }

        /// <summary>
        /// Starts gpsbabel's real-time tracking on currentGPS's port, reading the unit with its
        /// brand's protocol and writing NMEA to standard output. It returns true when Execute
        /// returns without an exception.
        /// </summary>
        public bool GPS_StartRealTime()
        {
            try
            {
                tbxSend.Text = "";
                tbxReceive.Text = "";
                Status_Set(true);

                // Create command
                // For some reason, the -T option chokes the output when pointing to a temporary file.  Thus, we need to write to standard out.
                string strRealTime = "-T -i " + Project.currentGPS.GPSBrand.ToLower() + " -f " + Project.currentGPS.GPSPort + " -o nmea -F -";

                // Output to console.
                m_gpsBC.Execute(strRealTime, 5000, true);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
            finally
            {
                // The finally sets tracking menu state on both outcomes; GPS_StopRealTime is the
                // way back.
                tabData.SelectTab(recentTab);
                Status_Set(false);
                GUI_Set(GUI_Status.Start_Real_Time);
            }
            return true;
        }

        public void GPS_StopRealTime()
        {
            // Kill ends the tracking run on the shared runner. GUI_Set(Stop_Real_Time) then clears
            // tracking state and re-enables transfers if a unit is connected.
            m_gpsBC.Kill();
            GUI_Set(GUI_Status.Stop_Real_Time);
        }

        private void GPS_SetModel(string type)
        {
            try
            {
                ArrayList alDGV = new ArrayList();

                // Make sure everything is valid...
                if (type == "all" || type == "waypoint")
                {
                    alDGV.Add(dgvWaypoints);
                }
                if (type == "all" || type == "track")
                {
                    alDGV.Add(dgvTracks);
                }
                if (type == "all" || type == "route")
                {
                    alDGV.Add(dgvRoutes);
                }
                // A type word that names none of the three grids selects nothing and ends here.
                if (alDGV.Count == 0)
                {
                    return;
                }

                int iModelColumn;
                foreach (DataGridView dgv in alDGV)
                {
                    // Set the model column
                    iModelColumn = -1;
                    // The column is found by name, case-insensitively. A grid without a model
                    // column ends the whole method, and any later grids in the list are left
                    // untouched.
                    foreach (DataGridViewColumn dgvc in dgv.Columns)
                    {
                        if (dgvc.Name.ToLower() == "model")
                        {
                            iModelColumn = dgvc.Index;
                            break;
                        }
                    }
                    if (iModelColumn == -1)
                    {
                        return;
                    }

                    // Set all rows to be the model column...
                    foreach (DataGridViewRow dgvr in dgv.Rows)
                    {
                        // The row kept for user input holds no data and is skipped, so no empty
                        // record gains a model.
                        if (dgvr.IsNewRow)
                        {
                            continue;
                        }
                        // Every data row of the grid is overwritten, which matches GPS_Download
                        // clearing that grid just before loading.
                        dgvr.Cells[iModelColumn].Value = Project.currentGPS.GPSBrand + " " + Project.currentGPS.GPSDescription;
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        /// <summary>
        /// Loads a SonarViewer CSV into one grid and returns false if the file cannot be read, has
        /// no usable delimiter or has no records. Only five header kinds are mapped to columns: any
        /// header containing depth, watertemp, positionx, positiony or altitude.
        /// </summary>
        public bool SonarViewer_CSV_LoadFromFile(string filePath, bool append)
        {
            string strReturn;
            string strDelimitor = "";
            int iLargestNumberDelimiters = 0;
            string[] strLineArray;
            string[] strRecordArray;
            ArrayList alOverlapFields = new ArrayList();
            System.IO.StreamReader file = null;
            // The waypoints grid is the target unless the first record's type says otherwise.
            DataGridView dgvSonar = dgvWaypoints;

            try
            {
                // First lets get a count of how many lines were in the file and report the progress bar.
                int iLine = 0;
                // The file is read once only to count lines for the progress bar, then reopened to
                // parse. The count includes the header line.
                file = new System.IO.StreamReader(filePath);
                while (file.ReadLine() != null)
                {
                    iLine++;
                }
                file.Close();

                // Now lets process the file...
                file = new System.IO.StreamReader(filePath);
                strReturn = file.ReadLine();
                // Next we determine what the delimiter is based off of the header...
                string strSupportedDelimiters = "";
                // Every configured delimiter is tried on the header, and the one that splits it
                // into the most fields wins. For example, the header "a;b,c,d" has two commas
                // against one semicolon, so the comma is used. Delimiters must be single
                // characters, as Convert.ToChar requires, and empty ones are skipped.
                foreach (clsFileType myFileType in Project.m_fileTypes.FileType_Array)
                {
                    // Collected before the empty check, so the error message lists every
                    // configured delimiter.
                    strSupportedDelimiters += myFileType.Delimiter + "  ";
                    if (string.IsNullOrEmpty(myFileType.Delimiter))
                    {
                        continue;
                    }
                    if (strReturn.Contains(myFileType.Delimiter) && strReturn.Split(Convert.ToChar(myFileType.Delimiter)).Length - 1 > iLargestNumberDelimiters)
                    {
                        strDelimitor = myFileType.Delimiter;
                        iLargestNumberDelimiters = strReturn.Split(Convert.ToChar(myFileType.Delimiter)).Length - 1;
                    }
                }
                if (string.IsNullOrEmpty(strDelimitor))
                {
                    throw new ArgumentException("Supported delimiter not found in file {" + strSupportedDelimiters + "}");
                }

                // Split the header...
                strLineArray = strReturn.Split(Convert.ToChar(strDelimitor));

                // Determine type if one is present.
                int iType = 0;
                // The type column is the last header named "type" in any case. Without one, index
                // 0 means the first column decides the target grid.
                for (int k = 0; k < strLineArray.Count(); k++)
                {
                    if (strLineArray[k].ToLower() == "type")
                    {
                        iType = k;
                    }
                }

                // Now go past the header and grab the first line...
                strReturn = file.ReadLine();
                // A file holding only a header fails here; the outer catch reports it and returns
                // false.
                if (strReturn == null)
                {
                    // File invalid, close the form and return
                    throw new ArgumentException("No records found in file");
                }
                strRecordArray = strReturn.Split(Convert.ToChar(strDelimitor));

                // Figure out which table to insert it into (waypoint, track, route, or real-time)
                switch (strRecordArray[iType].ToLower())
                {
                    // Only the first record chooses the grid: track, route or rtimewpt, in any
                    // case. Every other value keeps the waypoints grid, and later records go to
                    // the same grid whatever their own type.
                    case ("track"):
                        dgvSonar = dgvTracks;
                        break;
                    case ("route"):
                        dgvSonar = dgvRoutes;
                        break;
                    case ("rtimewpt"):
                        dgvSonar = dgvRealTime;
                        break;
                    default:
                        break;
                }

                string strHeader = "";
                // For each header field, the first grid column whose field name or alias equals
                // the mapped name gets a pairing of {file field index, column index}. Example: the
                // header "WaterTemp(C)" contains "watertemp", becomes "temp" and pairs with the
                // temp column. A header "Latitude" matches none of the five fragments and is
                // ignored.
                for (int i = 0; i < strLineArray.Count(); i++)
                {
                    // Find the column it belongs
                    foreach (Project.DataGridViewGPSColumn myColumn in dgvSonar.Columns)
                    {
                        // We can only change a few things for SonarViewer because of backward compatibility
                        strHeader = strLineArray[i].ToLower();
                        // The tests run in order, so a header containing more than one fragment
                        // maps to the first one listed; depth wins over all the others.
                        if (strHeader.Contains("depth"))
                        {
                            strHeader = "depth";
                        }
                        else if (strHeader.Contains("watertemp"))
                        {
                            strHeader = "temp";
                        }
                        else if (strHeader.Contains("positionx"))
                        {
                            strHeader = "x_proj";
                        }
                        else if (strHeader.Contains("positiony"))
                        {
                            strHeader = "y_proj";
                        }
                        else if (strHeader.Contains("altitude"))
                        {
                            strHeader = "altitude";
                        }
                        else
                        {
                            // continue moves on to the next column, so an unmapped header is
                            // tested against every column without matching any.
                            continue;
                        }
                        if (strHeader == myColumn.Field_Name.ToLower() || strHeader == myColumn.Field_Alias.ToLower())
                        {
                            alOverlapFields.Add(new int[] { i, myColumn.Index });
                            break;
                        }
                    }
                }

                // Set up the Status Bar
                Project.m_frmIXLERA.tsProgressBar.Maximum = iLine - 1;
                Project.m_frmIXLERA.tsProgressBar.Value = 0;
                // The status text uses the line count less the header, which is the number of data
                // records: a file of 101 lines reports "Loading 100 records".
                Project.m_frmIXLERA.tsslStatusBar2.Text = System.IO.Path.GetFileName(filePath).ToUpper() + " - Loading " + (iLine - 1) + " records";
                Project.m_frmIXLERA.Refresh();

                // strReturn still holds the first record, so the loop starts with it rather than
                // skipping it.
                while (strReturn != null)
                {
                    // Add a blank row to the table
                    try
                    {
                        strRecordArray = strReturn.Split(Convert.ToChar(strDelimitor));

                        // Populate the row in the table 
                        int iRow = dgvSonar.Rows.Add();
                        // Only the paired fields are copied, as text, and other cells of the new
                        // row stay empty. A record with fewer fields than a paired index throws
                        // inside this try: it is logged, the row already added keeps whatever
                        // cells were set, and reading continues.
                        foreach (int[] iRecord in alOverlapFields)
                        {
                            dgvSonar[iRecord[1], iRow].Value = strRecordArray[iRecord[0]];
                        }
                    }
                    catch (Exception ex)
                    {
                        Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                    }
                    strReturn = file.ReadLine();
                    tsProgressBar.PerformStep();
                }

                // Now we need to reset the overlap from data grid view...
                DataGridView_RefreshTable(dgvSonar);

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
            finally
            {
                // file refers to whichever reader is open at that moment, so a failure while
                // counting lines is covered too.
                if (file != null)
                {
                    file.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Loads a delimited text file into one grid. It works like SonarViewer_CSV_LoadFromFile,
        /// except that every header is matched against the columns directly by field name or alias.
        /// The delimiter, target grid, line count and row errors are handled the same way.
        /// </summary>
        public bool Text_LoadFromFile(string filePath, bool append)
        {
            string strReturn;
            string strDelimitor = "";
            int iLargestNumberDelimiters = 0;
            string[] strLineArray;
            string[] strRecordArray;
            ArrayList alOverlapFields = new ArrayList();
            System.IO.StreamReader file = null;
            DataGridView dgvSonar = dgvWaypoints;

            try
            {
                // First lets get a count of how many lines were in the file and report the progress bar.
                int iLine = 0;
                file = new System.IO.StreamReader(filePath);
                while (file.ReadLine() != null)
                {
                    iLine++;
                }
                file.Close();

                // Now lets process the file...
                file = new System.IO.StreamReader(filePath);
                strReturn = file.ReadLine();
                // Next we determine what the delimiter is based off of the header...
                string strSupportedDelimiters = "";
                foreach (clsFileType myFileType in Project.m_fileTypes.FileType_Array)
                {
                    strSupportedDelimiters += myFileType.Delimiter + "  ";
                    if (string.IsNullOrEmpty(myFileType.Delimiter))
                    {
                            continue;
                    }
                    // Same rule as the SonarViewer loader: the delimiter that splits the header
                    // into the most fields wins.
                    if (strReturn.Contains(myFileType.Delimiter) && strReturn.Split(Convert.ToChar(myFileType.Delimiter)).Length - 1 > iLargestNumberDelimiters)
                    {
                        strDelimitor = myFileType.Delimiter;
                        iLargestNumberDelimiters = strReturn.Split(Convert.ToChar(myFileType.Delimiter)).Length - 1;
                    }
                }
                if (string.IsNullOrEmpty(strDelimitor))
                {
                    throw new ArgumentException("Supported delimiter not found in file {" + strSupportedDelimiters + "}");
                }

                // Split the header...
                strLineArray = strReturn.Split(Convert.ToChar(strDelimitor));

                // Determine type if one is present.
                int iType = 0;
                for (int k = 0; k < strLineArray.Count(); k++)
                {
                    if (strLineArray[k].ToLower() == "type")
                    {
                        iType = k;
                    }
                }
                
                // Now go past the header and grab the first line...
                strReturn = file.ReadLine();
                if (strReturn == null)
                {
                    // File invalid, close the form and return
                    throw new ArgumentException("No records found in file");
                }
                strRecordArray = strReturn.Split(Convert.ToChar(strDelimitor));

                // Figure out which table to insert it into (waypoint, track, route, or real-time)
                switch (strRecordArray[iType].ToLower())
                {
                    case ("track"):
                        dgvSonar = dgvTracks;
                        break;
                    case ("route"):
                        dgvSonar = dgvRoutes;
                        break;
                    case ("rtimewpt"):
                        dgvSonar = dgvRealTime;
                        break;
                    default:
                        break;
                }                

                // A header pairs with the first column whose field name or alias equals it,
                // ignoring case. "Latitude" and "lat" both fill the lat column, while "Lat (deg)"
                // matches nothing and is dropped.
                for (int i = 0; i < strLineArray.Count(); i++)
                {
                    // Find the column it belongs
                    foreach(Project.DataGridViewGPSColumn myColumn in dgvSonar.Columns)
                    {
                        if (strLineArray[i].ToLower() == myColumn.Field_Name.ToLower() || strLineArray[i].ToLower() == myColumn.Field_Alias.ToLower())
                        {
                            alOverlapFields.Add(new int[] { i, myColumn.Index });
                            break;
                        }
                    }
                }

                // Set up the Status Bar
                Project.m_frmIXLERA.tsProgressBar.Maximum = iLine - 1;
                Project.m_frmIXLERA.tsProgressBar.Value = 0;
                Project.m_frmIXLERA.tsslStatusBar2.Text = System.IO.Path.GetFileName(filePath).ToUpper() + " - Loading " + (iLine - 1) + " records";
                Project.m_frmIXLERA.Refresh();

                while (strReturn != null)
                {
                    // Add a blank row to the table
                    try {
                        strRecordArray = strReturn.Split(Convert.ToChar(strDelimitor));

                        // Populate the row in the table 
                        int iRow = dgvSonar.Rows.Add();
                        // Cells receive the raw text of each field; Projection_ProjectTable later
                        // parses such text through Cell_TryGetDouble.
                        foreach (int[] iRecord in alOverlapFields)
                        {
                            dgvSonar[iRecord[1], iRow].Value = strRecordArray[iRecord[0]];
                        }
                    }
                    catch (Exception ex)
                    {
                        Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                    }
                    strReturn = file.ReadLine();
                    tsProgressBar.PerformStep();
                }

                // Now we need to reset the overlap from data grid view...
                DataGridView_RefreshTable(dgvSonar);

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return false;
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes rows of dgv as delimited text, starting with a header line of the visible
        /// columns' aliases unless it is appending to an existing file. The columns come from the
        /// active grid, which is also the grid File_Save passes as dgv.
        /// </summary>
        public string Text_SaveToFile(string filePath, DataGridView dgv, string delimiter, bool append)
        {
            string rVal = "";
            ArrayList alSelectedColumns = DataGridView_Columns_Get(DataGridView_GetActive());

            // Setup the header
            if (!append || !System.IO.File.Exists(filePath))
            {
                foreach (Project.DataGridViewGPSColumn selColumn in alSelectedColumns)
                {
                    if (!selColumn.Field_Visible)
                    {
                        continue;
                    }
                    rVal += selColumn.Field_Alias + delimiter;
                }

                // Trim the last comma off...
                rVal = rVal.Remove(rVal.Length - 1);
            }

            System.IO.StreamWriter file = null;
            try
            {
                // Add to a file...
                if (!System.IO.File.Exists(filePath))
                {
                    // A missing file is created with the header, whatever append says.
                    file = System.IO.File.CreateText(filePath);
                    file.WriteLine(rVal);
                }
                else
                {
                    if (append)
                    {
                        // AppendText writes after the existing content; the header already in the
                        // file is kept and is not checked against the current columns.
                        file = System.IO.File.AppendText(filePath);
                    }
                    else
                    {
                        // To overwrite, the old file is deleted and recreated with a fresh header.
                        System.IO.File.Delete(filePath);
                        file = System.IO.File.CreateText(filePath);
                        file.WriteLine(rVal);
                    }
                }

                // Set up the Status Bar
                Project.m_frmIXLERA.tsProgressBar.Maximum = dgv.RowCount;
                Project.m_frmIXLERA.tsProgressBar.Value = 0;
                Project.m_frmIXLERA.tsslStatusBar2.Text = System.IO.Path.GetFileName(filePath).ToUpper() + " - Saving " + dgv.RowCount + " points";
                Project.m_frmIXLERA.Refresh();

                // Go through all the rows...
                // Only the rows returned by DataGridView_Selection_Get are written, even though
                // the status text reports every row.
                foreach (int i in DataGridView_Selection_Get(dgv))
                {
                    // Rows are addressed by the indices from DataGridView_Selection_Get. With no
                    // selection these include the user-input row, which is skipped here.
                    DataGridViewRow myRow = dgv.Rows[i];
                    if (myRow.IsNewRow)
                    {
                        continue;
                    }
                    // Go through each field and add as appropriate
                    rVal = "";
                    // Each line joins the visible columns in the same order as the header; a null
                    // cell concatenates as an empty field between delimiters.
                    foreach (Project.DataGridViewGPSColumn selColumn in alSelectedColumns)
                    {
                        if (!selColumn.Field_Visible)
                        {
                            continue;
                        }
                        // Cells are read by the column's own index, so each value stands under
                        // its header.
                        rVal += myRow.Cells[selColumn.Index].Value + delimiter;
                    }

                    // Trim the last comma off...
                    rVal = rVal.Remove(rVal.Length - 1);

                    file.WriteLine(rVal);
                    tsProgressBar.PerformStep();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
                return "";
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
            return "";
        }
        /// <summary>
        /// Connected refreshes the menus while keeping any current tracking state; the other two
        /// values switch tracking on or off.
        /// </summary>
        public enum GUI_Status { Connected, Start_Real_Time, Stop_Real_Time }

        public enum ProjectTable { Project, AutoDetect }

        /// <summary>
        /// Format of every time string this form writes: a 24-hour clock, in an order that sorts
        /// correctly as text.
        /// </summary>
        public const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        // One column set serves every grid: field name and alias (the header written to text files).
        private static readonly string[,] m_columns = {
            { "type", "Type" }, { "ident", "Name" }, { "lat", "Latitude" }, { "long", "Longitude" },
            { "y_proj", "Northing" }, { "x_proj", "Easting" }, { "altitude", "Altitude" }, { "depth", "Depth" },
            { "temp", "Temperature" }, { "ltime", "Local Time" }, { "time", "UTC Time" }, { "model", "Model" },
            { "filename", "File Name" }, { "dir", "Direction" }, { "pdop", "PDOP" }, { "comment", "Comment" } };

        /// <summary>
        /// One gpsbabel runner is shared by probing, transfers and real-time tracking. Results are
        /// read from ResultString after each Execute, so each result must be read before the next
        /// call.
        /// </summary>
        private clsGpsBabel m_gpsBC = new clsGpsBabel();
        /// <summary>
        /// The tab shown after downloads and real-time runs; DataGridView_RefreshTable moves it to
        /// the last grid refreshed.
        /// </summary>
        private TabPage recentTab;
        /// <summary>
        /// Names of the three wait-window pictures, set by the transfer that starts the window.
        /// </summary>
        private string img1 = "", img2 = "", img3 = "";
        /// <summary>
        /// Set by WaitForm_Stop and polled by the wait window's timer; it is volatile because the
        /// two run on different threads.
        /// </summary>
        private volatile bool m_waitDone;
        /// <summary>
        /// The wait window's thread, kept for WaitForm_Stop to join; it keeps referring to the last
        /// such thread after that thread ends.
        /// </summary>
        private volatile Thread m_waitThread;
        /// <summary>
        /// The layer being recorded from real-time fixes, or null when nothing is recorded; GUI_Set
        /// uses it to decide which record menu items to enable.
        /// </summary>
        private RealTimeLayer m_realTimeLayer;
        /// <summary>
        /// Geometry kind of the current recording: points are written for each fix, lines and
        /// polygons once on stop.
        /// </summary>
        private GType m_recordType;
        private frmImageLinking m_imageLinking;

        /// <summary>
        /// Adds the full column set to each of the four grids, registers this form and two of its
        /// grids with Project, and sets the initial status. Columns are added in m_columns order,
        /// so a column index means the same field in every grid, and later code finds cells by
        /// field name, as in Cells["lat"].
        /// </summary>
        public frmIXLERA()
        {
            InitializeComponent();
            foreach (DataGridView dgv in DataGridView_GetAll())
            {
                for (int i = 0; i < m_columns.GetLength(0); i++)
                {
                    dgv.Columns.Add(new Project.DataGridViewGPSColumn(m_columns[i, 0], m_columns[i, 1]));
                }
            }
            // Waypoints is the recent tab until a grid is refreshed.
            recentTab = tpWaypoint;
            Project.m_frmIXLERA = this;
            Project.m_dgvWaypoints = dgvWaypoints;
            Project.m_dgvRealTime = dgvRealTime;
            GPS_SetStatus();
        }

        /// <summary>dgv alone, or all four grids when dgv is null.</summary>
        private DataGridView[] DataGridView_GetAll(DataGridView dgv = null)
        {
            return dgv != null ? new DataGridView[] { dgv } : new DataGridView[] { dgvWaypoints, dgvTracks, dgvRoutes, dgvRealTime };
        }

        /// <summary>The grid of the selected tab.</summary>
        public DataGridView DataGridView_GetActive()
        {
            return tabData.SelectedTab.Controls.OfType<DataGridView>().First();
        }

        public void DataGridView_SetActive(DataGridView dgv)
        {
            // The grid's parent is cast to TabPage, so the grid must sit directly on its tab page.
            tabData.SelectTab((TabPage)dgv.Parent);
        }

        /// <summary>Empties one grid, or all four when dgv is null.</summary>
        public void DataGridView_ClearTable(DataGridView dgv)
        {
            foreach (DataGridView grid in DataGridView_GetAll(dgv))
            {
                grid.Rows.Clear();
            }
        }

        /// <summary>Shows the grid's tab, which becomes the recent tab, and its record count.</summary>
        public void DataGridView_RefreshTable(DataGridView dgv)
        {
            recentTab = (TabPage)dgv.Parent;
            tabData.SelectTab(recentTab);
            dgv.ClearSelection();
            // Reset because the loaders leave the progress bar at their last step.
            tsProgressBar.Value = 0;
            // The count leaves out the user-input row: 101 rows with AllowUserToAddRows give "100
            // records".
            tsslStatusBar1.Text = (dgv.Rows.Count - (dgv.AllowUserToAddRows ? 1 : 0)) + " records";
        }

        /// <summary>The grid's columns in display order.</summary>
        public ArrayList DataGridView_Columns_Get(DataGridView dgv)
        {
            // Display order rather than creation order, so a file written from this list follows
            // the columns as the user arranged them.
            return new ArrayList(dgv.Columns.OfType<Project.DataGridViewGPSColumn>().OrderBy(c => c.DisplayIndex).ToArray());
        }

        /// <summary>Indices of the selected rows, ascending; every row when none is selected.</summary>
        public List<int> DataGridView_Selection_Get(DataGridView dgv)
        {
            // Example: selected rows 7 and 2 give [2, 7]. With no selection, every index from 0 to
            // Rows.Count-1 is returned, including the user-input row, which callers skip.
            List<int> rows = dgv.SelectedRows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Index).OrderBy(i => i).ToList();
            return rows.Count > 0 ? rows : Enumerable.Range(0, dgv.Rows.Count).ToList();
        }

        /// <summary>Names the track rows ACTIVE LOG, so that a Garmin unit takes them as its log.</summary>
        private void DataGridView_SetActiveLog()
        {
            foreach (DataGridViewRow row in dgvTracks.Rows)
            {
                // Every data row gets the same name.
                if (!row.IsNewRow) row.Cells["ident"].Value = "ACTIVE LOG";
            }
        }

        private void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Acts only while the image-linking window exists and is shown. The time sent to it
            // comes from the ltime cell of each selected row in the grid that raised the event.
            if (m_imageLinking == null || m_imageLinking.IsDisposed || !m_imageLinking.Visible) return;
            foreach (DataGridViewRow row in ((DataGridView)sender).SelectedRows)
            {
                if (!row.IsNewRow) m_imageLinking.Calibration_UpdateDate(Convert.ToString(row.Cells["ltime"].Value), Project.DateType.GPS);
            }
        }

        private void Status_Set(bool busy)
        {
            Cursor.Current = busy ? Cursors.WaitCursor : Cursors.Default;
            // The whole menu is disabled while busy, so no other command can start during the
            // operation.
            menuStrip1.Enabled = !busy;
        }

        /// <summary>Enables the menu items that fit the unit and the real-time state.</summary>
        private void GUI_Set(GUI_Status status)
        {
            bool connected = Project.currentGPS != null && Project.currentGPS.isValid;
            // Worked cases: Start_Real_Time sets tracking and Stop_Real_Time clears it. Connected
            // keeps whatever the Stop item shows, so a status refresh during tracking does not
            // re-enable transfers.
            bool tracking = status == GUI_Status.Start_Real_Time || (status == GUI_Status.Connected && tsmiRealTimeTrackingStop.Enabled);
            foreach (ToolStripMenuItem item in new ToolStripMenuItem[] { waypointToolStripMenuItem, trackToolStripMenuItem, routeToolStripMenuItem, tsmiDownloadAllData, tsmiUploadAll, tsmiRealTimeTrackingStart })
            {
                // Transfers and starting tracking need a valid unit and no tracking in progress.
                item.Enabled = connected && !tracking;
            }
            tsmiRealTimeTrackingStop.Enabled = tracking;
            // A search runs gpsbabel through the same runner that tracking's gpsbabel is stopped by.
            tsmiOpenPort.Enabled = tsmiConnectToDefaultGPS.Enabled = !tracking;
            // RealTime_Record and tsmiRecordStop set and clear m_realTimeLayer and then call
            // GUI_Set, which applies these two rules.
            tsmiRecordPoints.Enabled = tsmiRecordLine.Enabled = tsmiRecordPolygon.Enabled = tracking && m_realTimeLayer == null;
            tsmiRecordStop.Enabled = m_realTimeLayer != null;
        }

        /// <summary>Shows the current unit, or none, in the status bar.</summary>
        private void GPS_SetStatus()
        {
            // The text shows the brand, the description and the port in brackets; a null or
            // invalid unit shows that none is connected.
            if (Project.currentGPS != null && Project.currentGPS.isValid)
                tsslConnected.Text = Project.currentGPS.GPSBrand + " " + Project.currentGPS.GPSDescription + " (" + Project.currentGPS.GPSPort + ")";
            else
                tsslConnected.Text = "No GPS connected";
            // Every status refresh also refreshes the menu state, with tracking kept as it is.
            GUI_Set(GUI_Status.Connected);
        }

        public bool DriveIsReady(DriveInfo drive)
        {
            try
            {
                // Any exception while querying the drive counts as not ready.
                return drive.IsReady && Directory.Exists(drive.Name);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The valid units of brand on port: a drive folder, "DEVICE" (an MTP device), or a USB or
        /// serial port asked through gpsbabel.
        /// </summary>
        public ArrayList GPS_Get(string brand, string port, PortableDevice pd = null)
        {
            ArrayList alGPS = new ArrayList();
            clsGPS gps = null;
            try
            {
                // For DEVICE, each GarminDevice.xml found on the MTP device is downloaded into the
                // misc folder and the unit is built from that copy; if several are found, the last
                // one downloaded wins.
                if (port == "DEVICE")
                {
                    Hashtable files = pd.File_GetFileNames("Internal Storage/GARMIN/GarminDevice.xml", "xml");
                    foreach (string name in files.Keys)
                    {
                        if (pd.File_DownloadFromDevice((PortableDeviceFile)files[name], Project.miscFolderPath))
                            gps = new clsGPS(Project.miscFolderPath + "\\" + name, pd.DeviceId, pd);
                    }
                }
                else if (port != "" && Directory.Exists(port))
                {
                    // clsGPS appends file names to the drive, which needs its trailing separator.
                    gps = new clsGPS(port.EndsWith("\\") || port.EndsWith("/") ? port : port + "\\");
                }
                else
                {
                    // gpsbabel's name for a Garmin USB unit; the unit keeps it as its port.
                    if (port == "USB") port = "usb:";
                    // The probe: -w asks for waypoints, the get_posn option asks the unit for its
                    // current position, and the GPX result goes to standard output so that it
                    // lands in ResultString. A "<wpt" element there means a unit answered on this
                    // port with this protocol.
                    m_gpsBC.Execute("-w -i " + brand.ToLower() + ",get_posn -f " + port + " -o gpx -F -", 5000, false);
                    if (m_gpsBC.ResultString.Contains("<wpt"))
                        gps = new clsGPS(brand.ToUpper() + " unit", port, brand.ToLower());
                }
            }
            catch (Exception e)
            {
                // Errors are logged but not shown, so a failing probe simply yields no unit and
                // the search moves on.
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
            // At most one unit is returned, and only if it is valid.
            if (gps != null && gps.isValid)
            {
                alGPS.Add(gps);
            }
            return alGPS;
        }

        /// <summary>The "please wait" window, run on its own thread until WaitForm_Stop.</summary>
        private void WaitForm_Start()
        {
            // Made a background thread so that an open wait window cannot keep the process alive
            // at exit.
            Thread.CurrentThread.IsBackground = true;
            m_waitThread = Thread.CurrentThread;
            // Reset for this run; WaitForm_Stop may set it again at any time from the main thread.
            m_waitDone = false;
            Form form = new Form();
            form.Text = "Please Wait...";
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.ControlBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            // Leaves room for three 64-pixel pictures at left offsets 5, 77 and 149 (steps of 72),
            // the last ending at 213 within the 222-pixel width; 5 + 64 + 5 gives the 74-pixel
            // height.
            form.ClientSize = new System.Drawing.Size(222, 74);
            int left = 5;
            foreach (string name in new string[] { img1, img2, img3 })
            {
                // Blank placeholder pictures, named after the images they stand for.
                PictureBox pbx = new PictureBox();
                pbx.Name = name;
                pbx.Image = new System.Drawing.Bitmap(64, 64);
                pbx.SetBounds(left, 5, 64, 64);
                pbx.BorderStyle = BorderStyle.FixedSingle;
                form.Controls.Add(pbx);
                left += 72;
            }
            // The window closes itself on its own timer: Mono's Windows Forms does not always wake a
            // thread for a call queued to it from another.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            // Polled every 100 ms, so the window closes roughly 100 ms after WaitForm_Stop sets
            // the flag.
            timer.Interval = 100;
            timer.Tick += delegate { if (m_waitDone) form.Close(); };
            form.Shown += delegate
            {
                // The work runs on the main window's thread, which takes a queued call only once it
                // is done: this one ends the window also when WaitForm_Stop came before it started.
                BeginInvoke(new MethodInvoker(WaitForm_Stop));
                timer.Start();
            };
            try
            {
                // Runs a message loop on this thread until the form closes, which lets the window
                // paint while the main thread is busy with the transfer.
                Application.Run(form);
            }
            catch (Exception e)
            {
                // Mono's Windows Forms is not safe while two threads handle window events.
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
            // Disposed after the loop ends, so the timer stops firing once the window is gone.
            timer.Dispose();
        }

        /// <summary>
        /// Closes the "please wait" window and waits for its thread to end, so that no two threads
        /// handle window events at once; harmless when none was started.
        /// </summary>
        private void WaitForm_Stop()
        {
            // The timer tick sees the flag. Join then blocks the caller for up to 5000 ms until
            // the window's thread has ended, and returns at once for a thread that has already
            // finished.
            m_waitDone = true;
            Thread waitThread = m_waitThread;
            if (waitThread != null)
            {
                waitThread.Join(5000);
            }
        }

        /// <summary>
        /// An open or save dialog over the program's file types. Sets fileType (GDAL driver name,
        /// or the text type's name), makes that type the default, and on save to an existing file
        /// asks whether to append. Cancel gives no files.
        /// </summary>
        public string[] File_PromptForFiles(ref bool append, ref string fileType, bool open)
        {
            // Entries follow the dialog format "Name (*.ext)|*.ext" and are joined by "|". With
            // types "A" (csv) and "B" (gpx) the filter is "A (*.csv)|*.csv|B (*.gpx)|*.gpx".
            string filter = "";
            foreach (clsFileType myFileType in Project.m_fileTypes.FileType_Array)
            {
                filter += (filter == "" ? "" : "|") + myFileType.Name + " (*." + myFileType.Extension + ")|*." + myFileType.Extension;
            }
            FileDialog dialog = open ? (FileDialog)openFileDialog1 : saveFileDialog1;
            dialog.Filter = filter;
            // FilterIndex counts from 1, hence the +1 over the list position; it preselects the
            // last type used.
            dialog.FilterIndex = Project.m_fileTypes.FileType_Array.IndexOf(Project.m_fileTypes.DefaultFileType) + 1;
            dialog.FileName = "";
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return new string[0];
            }

            // The chosen filter maps back to its type by position, so the filter order must stay
            // that of FileType_Array.
            clsFileType chosen = (clsFileType)Project.m_fileTypes.FileType_Array[dialog.FilterIndex - 1];
            Project.m_fileTypes.DefaultFileType = chosen;
            // File_Load and File_Save compare this value with clsFileTypes.SonarViewer and "GPX".
            fileType = chosen.GDALType;
            append = false;
            if (!open && File.Exists(dialog.FileName))
            {
                DialogResult dr = MessageBox.Show(this, Path.GetFileName(dialog.FileName) + " exists.  Append to it (Yes) or overwrite it (No)?", "Save To File", MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.Cancel)
                {
                    return new string[0];
                }
                // Yes appends and No overwrites; append stays false for open dialogs and for new
                // files.
                append = dr == DialogResult.Yes;
            }
            // FileNames holds several paths when the open dialog allows multiple selection; a save
            // gives one.
            return dialog.FileNames;
        }

        /// <summary>Loads each file by its type: SonarViewer, delimited text, or through GDAL.</summary>
        public void File_Load(string[] files, string fileType, bool append)
        {
            // The type is looked up once and applies to every file in the batch.
            clsFileType myFileType = Project.m_fileTypes.FileType_Get(fileType);
            foreach (string file in files)
            {
                if (fileType == clsFileTypes.SonarViewer)
                {
                    SonarViewer_CSV_LoadFromFile(file, append);
                }
                else if (myFileType.Delimiter != "")
                {
                    Text_LoadFromFile(file, append);
                }
                else if (Project.m_GdalCommand.LoadFileToTable(null, file, new ArrayList(), fileType))
                {
                    // Derived columns are filled only after a GDAL load succeeds; the text loaders
                    // leave x/y and the time columns as read.
                    Projection_ProjectTable(null, ProjectTable.Project);
                    Time_Calculate(null, true);
                }
            }
        }

        /// <summary>Saves the active grid as delimited text or GPX.</summary>
        public void File_Save(string file, string fileType, bool append)
        {
            clsFileType myFileType = Project.m_fileTypes.FileType_Get(fileType);
            if (myFileType.Delimiter != "")
            {
                // Any type with a delimiter is saved as text from the active grid, whose visible
                // columns form the header.
                Text_SaveToFile(file, DataGridView_GetActive(), myFileType.Delimiter, append);
            }
            else if (fileType == "GPX")
            {
                Project.m_GdalCommand.WriteTableToGPX(new ArrayList { DataGridView_GetActive() }, file, false, false, true);
            }
            else
            {
                Project.MyMessageBox("Saving to " + myFileType.Name + " is not supported", "", this);
            }
        }

        private void tsmiLoadFromFile_Click(object sender, EventArgs e)
        {
            bool append = false;
            string fileType = "";
            // Cancelling the dialog yields no files, so File_Load does nothing.
            File_Load(File_PromptForFiles(ref append, ref fileType, true), fileType, append);
        }

        private void tsmiSaveToFile_Click(object sender, EventArgs e)
        {
            bool append = false;
            string fileType = "";
            // A cancelled dialog returns an empty array, so nothing is saved.
            foreach (string file in File_PromptForFiles(ref append, ref fileType, false))
            {
                File_Save(file, fileType, append);
            }
        }

        public static bool Cell_TryGetDouble(DataGridViewRow row, string column, out double value)
        {
            // Reads the cell's text in invariant culture and parses it with NumberStyles.Float.
            // "12.5" and "-1e3" succeed; "12,5" and an empty or null cell fail and leave value at
            // 0.
            return double.TryParse(Convert.ToString(row.Cells[column].Value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Fills x_proj/y_proj from lat/long in the preference's projection; AutoDetect also fills
        /// lat/long for rows that have only x/y. dgv null means every grid.
        /// </summary>
        public void Projection_ProjectTable(DataGridView dgv, ProjectTable mode)
        {
            try
            {
                // The geographic system is set to EPSG:4326 (WGS 84 longitude and latitude) just
                // below, and the projected one comes from GdalCommand.Projection_Get.
                using (SpatialReference geographic = new SpatialReference(""))
                using (SpatialReference projected = GdalCommand.Projection_Get())
                {
                    geographic.ImportFromEPSG(4326);
                    // Both directions are built once and reused for every row of every grid, and
                    // the using blocks release the native GDAL objects afterwards.
                    using (CoordinateTransformation toProjected = new CoordinateTransformation(geographic, projected))
                    using (CoordinateTransformation toGeographic = new CoordinateTransformation(projected, geographic))
                    {
                        foreach (DataGridView grid in DataGridView_GetAll(dgv))
                        {
                            foreach (DataGridViewRow row in grid.Rows)
                            {
                                double lat, lon, x, y;
                                if (row.IsNewRow) continue;
                                // Rows with both lat and long get x/y recomputed, overwriting any
                                // existing x/y. Rows lacking either value fall through to the
                                // AutoDetect branch.
                                if (Cell_TryGetDouble(row, "lat", out lat) && Cell_TryGetDouble(row, "long", out lon))
                                {
                                    // Points are passed as x = longitude, y = latitude and z = 0,
                                    // and TransformPoint overwrites the array in place.
                                    double[] point = { lon, lat, 0 };
                                    toProjected.TransformPoint(point);
                                    // Projected values are rounded to 3 decimals and geographic
                                    // ones to 7, so a projected 12.3456789 is stored as 12.346.
                                    row.Cells["x_proj"].Value = Math.Round(point[0], 3);
                                    row.Cells["y_proj"].Value = Math.Round(point[1], 3);
                                }
                                else if (mode == ProjectTable.AutoDetect && Cell_TryGetDouble(row, "x_proj", out x) && Cell_TryGetDouble(row, "y_proj", out y))
                                {
                                    double[] point = { x, y, 0 };
                                    toGeographic.TransformPoint(point);
                                    row.Cells["long"].Value = Math.Round(point[0], 7);
                                    row.Cells["lat"].Value = Math.Round(point[1], 7);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops the whole pass; rows already handled keep their new values.
                MessageBox.Show(e.Source + " - " + e.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }

        /// <summary>
        /// fromUTC fills ltime (this machine's zone) from time (UTC); otherwise time from ltime.
        /// dgv null means every grid.
        /// </summary>
        public void Time_Calculate(DataGridView dgv, bool fromUTC)
        {
            foreach (DataGridView grid in DataGridView_GetAll(dgv))
            {
                foreach (DataGridViewRow row in grid.Rows)
                {
                    DateTime time;
                    // The user-input row gets an empty text, which fails both parses and is
                    // skipped.
                    string text = row.IsNewRow ? "" : Convert.ToString(row.Cells[fromUTC ? "time" : "ltime"].Value);
                    // In the fromUTC direction the text is read as universal time and kept in UTC;
                    // in the other direction it is read as this machine's local time.
                    DateTimeStyles style = fromUTC ? DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal : DateTimeStyles.AssumeLocal;
                    // Invariant culture is tried first and then the current culture, so both
                    // machine-written and locally formatted times parse; rows that parse in
                    // neither are left unchanged.
                    if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, style, out time) && !DateTime.TryParse(text, CultureInfo.CurrentCulture, style, out time))
                        continue;
                    // Example: 12:00:00 UTC on a machine at UTC+2 gives a local time of 14:00:00,
                    // and the other direction turns 14:00:00 back into 12:00:00; both are written
                    // in TimeFormat.
                    if (fromUTC)
                        row.Cells["ltime"].Value = time.ToLocalTime().ToString(TimeFormat);
                    else
                        row.Cells["time"].Value = time.ToUniversalTime().ToString(TimeFormat);
                }
            }
        }

        private void tsmiProjectCoordinates_Click(object sender, EventArgs e)
        {
            // The menu command projects only the active grid and does not fill lat/long from x/y.
            Projection_ProjectTable(DataGridView_GetActive(), ProjectTable.Project);
        }

        private void tsmiCalculateLocalTime_Click(object sender, EventArgs e)
        {
            Time_Calculate(DataGridView_GetActive(), true);
        }

        private void tsmiCalculateUTCTime_Click(object sender, EventArgs e)
        {
            Time_Calculate(DataGridView_GetActive(), false);
        }

        private void tsmiOpenPort_Click(object sender, EventArgs e)
        {
            // Called with the default arguments: every source is searched and messages are shown.
            GPS_FindAll();
        }

        private void tsmiConnectToDefaultGPS_Click(object sender, EventArgs e)
        {
            GPS_FindDefault();
        }

        private void tsmiWaypointDownload_Click(object sender, EventArgs e)
        {
            GPS_Download("waypoint");
        }

        private void tsmiTrackDownload_Click(object sender, EventArgs e)
        {
            GPS_Download("track");
        }

        private void tsmiRouteDownload_Click(object sender, EventArgs e)
        {
            GPS_Download("route");
        }

        private void tsmiDownloadAllData_Click(object sender, EventArgs e)
        {
            GPS_Download("all");
        }

        private void tsmiWaypointUpload_Click(object sender, EventArgs e)
        {
            GPS_Upload(new DataGridView[] { dgvWaypoints });
        }

        private void tsmiTrackUpload_Click(object sender, EventArgs e)
        {
            GPS_Upload(new DataGridView[] { dgvTracks });
        }

        private void tsmiRouteUpload_Click(object sender, EventArgs e)
        {
            GPS_Upload(new DataGridView[] { dgvRoutes });
        }

        private void tsmiUploadAll_Click(object sender, EventArgs e)
        {
            // All three data grids go in one upload; the real-time grid is not sent.
            GPS_Upload(new DataGridView[] { dgvWaypoints, dgvTracks, dgvRoutes });
        }

        private void tsmiRealTimeTrackingStart_Click(object sender, EventArgs e)
        {
            GPS_StartRealTime();
        }

        private void tsmiRealTimeTrackingStop_Click(object sender, EventArgs e)
        {
            GPS_StopRealTime();
        }

        /// <summary>A real-time fix from CurrentLocation, on the UI thread: a new row, and a vertex or point for the layer being recorded.</summary>
        public void RealTime_AddFix(double latitude, double longitude, double altitude, double xProj, double yProj, DateTime utc)
        {
            // Each fix becomes a new row at the end of the real-time grid, with its type cell
            // taken from the grid's Tag.
            int iRow = dgvRealTime.Rows.Add();
            DataGridViewRow row = dgvRealTime.Rows[iRow];
            row.Cells["type"].Value = dgvRealTime.Tag;
            row.Cells["lat"].Value = latitude;
            row.Cells["long"].Value = longitude;
            row.Cells["altitude"].Value = altitude;
            // Rounded to 3 decimals, as Projection_ProjectTable does.
            row.Cells["x_proj"].Value = Math.Round(xProj, 3);
            row.Cells["y_proj"].Value = Math.Round(yProj, 3);
            row.Cells["time"].Value = utc.ToString(TimeFormat);
            // utc is written unchanged as UTC time and converted for local time, both in
            // TimeFormat.
            row.Cells["ltime"].Value = utc.ToLocalTime().ToString(TimeFormat);
            row.Cells["model"].Value = Project.currentGPS.GPSBrand + " " + Project.currentGPS.GPSDescription;
            if (m_realTimeLayer != null)
            {
                // While recording, PointList_Add is called for every fix. Point recordings also
                // call PointList_RecordToLayer for each fix, while lines and polygons call it
                // once, in tsmiRecordStop.
                m_realTimeLayer.PointList_Add();
                if (m_recordType == GType.Point)
                {
                    m_realTimeLayer.PointList_RecordToLayer();
                }
                tsslStatusBar2.Text = m_realTimeLayer.Count + " shapes in " + m_realTimeLayer.LayerName;
            }
        }

        private void RealTime_Record(GType type)
        {
            RealTimeLayer layer = new RealTimeLayer(type);
            // If the layer cannot be loaded nothing changes, and tracking goes on without
            // recording.
            if (!layer.Layer_Load())
            {
                return;
            }
            layer.RecordStatus = RecordStatus.Record;
            m_recordType = type;
            m_realTimeLayer = layer;
            // Start_Real_Time keeps tracking state; with m_realTimeLayer now set, the record items
            // turn off and Stop turns on.
            GUI_Set(GUI_Status.Start_Real_Time);
        }

        private void tsmiRecordPoints_Click(object sender, EventArgs e)
        {
            RealTime_Record(GType.Point);
        }

        private void tsmiRecordLine_Click(object sender, EventArgs e)
        {
            RealTime_Record(GType.Line);
        }

        private void tsmiRecordPolygon_Click(object sender, EventArgs e)
        {
            RealTime_Record(GType.Polygon);
        }

        private void tsmiRecordStop_Click(object sender, EventArgs e)
        {
            // Lines and polygons are written as one shape from the points gathered since recording
            // began; points were already written fix by fix.
            if (m_recordType != GType.Point)
            {
                m_realTimeLayer.PointList_RecordToLayer();
            }
            m_realTimeLayer.Layer_Close();
            m_realTimeLayer.RecordStatus = RecordStatus.Stop;
            tsslStatusBar2.Text = m_realTimeLayer.Count + " shapes in " + m_realTimeLayer.LayerName;
            // Cleared before GUI_Set so that the record items come back on while tracking
            // continues.
            m_realTimeLayer = null;
            GUI_Set(GUI_Status.Connected);
        }

        private void tsmiAddImageHotlinks_Click(object sender, EventArgs e)
        {
            // One image-linking window is reused until it is closed and disposed, then replaced.
            if (m_imageLinking == null || m_imageLinking.IsDisposed)
            {
                m_imageLinking = new frmImageLinking();
            }
            // Owned by this form, so it is shown in front of it; DataGridView_SelectionChanged
            // feeds it times while it is visible.
            m_imageLinking.Show(this);
            m_imageLinking.Activate();
        }

        /// <summary>Loads the ArcMap layers the user chooses into the active grid.</summary>
        private void tsmiLoadFromArcMapActiveLayer_Click(object sender, EventArgs e)
        {
            try
            {
                // When Controller_Set returns false the command ends without a message.
                if (!ArcMap.Controller_Set(true))
                {
                    return;
                }
                tsslStatusBar2.Text = "ArcGIS " + ArcMap.ArcGIS_GetVersion();
                DataGridView dgv = DataGridView_GetActive();
                foreach (string[] layer in ArcMap.ArcGIS_Layers_Get())
                {
                    // layer[0] is passed to GetLayerDataSource to get the source path, which is
                    // loaded into the active grid as an ESRI Shapefile.
                    Project.m_GdalCommand.LoadFileToTable(dgv, Project.m_controller.GetLayerDataSource(layer[0]), new ArrayList(), "ESRI Shapefile");
                }
                // AutoDetect then fills lat/long for rows that arrived with only projected
                // coordinates, and x/y for rows that have lat/long.
                Projection_ProjectTable(dgv, ProjectTable.AutoDetect);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " - " + ex.Message, MethodBase.GetCurrentMethod().Name);
                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
        }
    }
}
