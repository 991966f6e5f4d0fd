/*
 * Collects GPS positions while recording and writes them as features into a GDAL/OGR layer that
 * the user picks as a file or a database table. Layer_Load must run first. It asks where to save,
 * sets the connection string, layer name and file type, creates or opens the layer with its
 * fields, and reads the existing feature count. PointList_Add buffers the current projected
 * position and altitude. PointList_RecordToLayer writes that buffer as one feature, counts it if
 * the write succeeds and empties the buffer. Layer_Close releases the layer and its data source,
 * and most methods log exceptions instead of rethrowing them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using OSGeo.OGR;

namespace ixlera
{
	public class RealTimeLayer
	{
		#region "Variables"
		string m_layerName = "";
		string m_connectionString = "";
		string m_fileType = "";
		System.Collections.ArrayList m_ptArray = new System.Collections.ArrayList();
		RecordStatus m_recStatus = RecordStatus.Stop;
		GType m_geomType = GType.Point;
		/// <summary>
		/// Defaults to a 3D point; the constructor swaps in 3D multi-line or multi-polygon types to
		/// match the geometry type.
		/// </summary>
		wkbGeometryType m_GDALGeomType = wkbGeometryType.wkbPoint25D;
		DataSource m_DataSource = null;
		Layer m_Layer = null;

		/// <summary>
		/// Holds the number of features in the layer: read when the layer loads, raised by one per
		/// successful write, and shown as text through Count.
		/// </summary>
		int m_rowCount = 0;
		#endregion "Variables"

		public RecordStatus RecordStatus
		{
			get { return m_recStatus; }
			set { m_recStatus = value; }
		}

		public string LayerName
		{
			get{ return m_layerName; }
		}

		public string Count
		{
			get { return Convert.ToString(m_rowCount); }
		}

		public RealTimeLayer(GType geomType)
		{
			try
			{
				m_geomType = geomType;
				// Any GType other than Line or Polygon keeps the point geometry type.
				if (m_geomType == GType.Line)
					m_GDALGeomType = wkbGeometryType.wkbMultiLineString25D;
				else if (m_geomType == GType.Polygon)
					m_GDALGeomType = wkbGeometryType.wkbMultiPolygon25D;
			}
			catch (System.Exception ex)
			{
				Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
			}
		}

		public void Layer_Close()
		{
			try
			{
				// The layer is disposed before the data source it came from.
				if (m_Layer != null)
					m_Layer.Dispose();
				if (m_DataSource != null)
					m_DataSource.Dispose();
			}
			catch (System.Exception ex)
			{
				Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
			}
		}

		public bool Layer_Load()
		{
			try
			{
				//Open the input layer
				bool append = false;
				bool toDatabase = false;

				//Prompt for file or database
				frmFileOrDB frm = new frmFileOrDB();
				System.Windows.Forms.DialogResult addResult = frm.ShowDialog();
				frm.Dispose();
				// OK means save to a file and Yes means save to a database; any other result
				// returns false before anything is opened.
				if (addResult == System.Windows.Forms.DialogResult.OK)
				{
					toDatabase = false;
				}
				else if (addResult == System.Windows.Forms.DialogResult.Yes)
				{
					toDatabase = true;
				}
				else
				{
					return false;
				}

				//Load the layer
				if (toDatabase == true)
				{
					//
					//Load from a database
					//
					frmDatabaseDialogOpen dbLoad = new frmDatabaseDialogOpen(false, m_geomType);
					if (dbLoad.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						clsDatabaseConnection dt = Project.m_databaseConnections.DatabaseConnection_GetDefault();
						m_connectionString = dt.ConnectionString;
						m_layerName = dbLoad.m_layerName;
						m_fileType = dt.GDALType;
						append = dbLoad.m_toAppend;
						dbLoad.Dispose();
					}
					else
					{
						dbLoad.Dispose();
						return false;
					}
				}
				else
				{
					//
					//Load from the file system
					//
					string[] fileList = Project.m_frmIXLERA.File_PromptForFiles(ref append, ref m_fileType, false);
					if (fileList.Count() == 0)
						return false;
					// If several files are chosen, only the last one sets the connection string
					// and layer name.
					foreach (string file in fileList)
					{
						m_connectionString = file;
						m_layerName = Path.GetFileNameWithoutExtension(file);
					}
				}

				//Need to check file delimiter if CSV
				if (toDatabase == true || Project.m_fileTypes.DefaultDelimiter() == "")
				{
					// GPX output, and file output whose file types have a default delimiter, skip
					// layer creation here, so m_Layer keeps its earlier value.
					if (m_fileType != "GPX")
					{
						Project.m_GdalCommand.OGR_CreateLayer(ref m_DataSource, ref m_Layer, m_connectionString, m_layerName, m_fileType, m_GDALGeomType, null, append);
						if (m_Layer == null)
							throw new System.ArgumentException("Error Creating/Opening Layer - " + m_layerName);

						//Append fields based on user selection
						if (Project.m_GdalCommand.OGR_AddFields(ref m_Layer, Project.m_dgvRealTime, m_fileType, false) == false)
							throw new System.ArgumentException("Error Adding Fields to Layer - " + m_layerName);
					}
				}

				m_ptArray = new System.Collections.ArrayList();

				try
				{
					// A nonzero force argument makes OGR count the features even when that is
					// slow; any failure is ignored and the previous count stays.
					m_rowCount = m_Layer.GetFeatureCount(1);
				}
				catch
				{
				}

				return true;
			}
			catch (System.Exception ex)
			{
				Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
				return false;
			}
		}

		public void PointList_Clear()
		{
			m_ptArray = new System.Collections.ArrayList();
		}

		public void PointList_Add()
		{
			try
			{
				// Each vertex is stored as a three-element array of X, Y and altitude, so three
				// fixes give three vertices in the next feature.
				m_ptArray.Add(new double[] { Project.currentGPS.CurrentLocation.XProj, Project.currentGPS.CurrentLocation.YProj, Project.currentGPS.CurrentLocation.Altitude });
			}
			catch (System.Exception ex)
			{
				Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
			}
		}

		public void PointList_RecordToLayer()
		{
			try
			{
				// Passes the index of the grid's second-to-last row along with the buffered
				// vertices and the layer's geometry type.
				if (Project.m_GdalCommand.RT_WriteToLayer(m_Layer, Project.m_frmIXLERA.dgvRealTime, Project.m_frmIXLERA.dgvRealTime.RowCount - 2, m_GDALGeomType, m_ptArray) == true)
				{
					m_rowCount = m_rowCount + 1;
				}

				// The buffer is emptied whether or not the write succeeded, so the next feature
				// starts with no vertices.
				PointList_Clear();
			}
			catch (System.Exception ex)
			{
				Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);
			}
		}

	}
}
