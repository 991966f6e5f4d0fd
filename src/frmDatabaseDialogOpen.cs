using System;
using System.Reflection;
using System.Windows.Forms;
using OSGeo.OGR;

namespace ixlera
{
    /// <summary>
    /// Asks for a layer of the default database connection: one of its layers, or a new name.
    /// </summary>
    public partial class frmDatabaseDialogOpen : Form
    {
        public string m_layerName = "";
        /// <summary>True when the chosen layer exists, so that records are appended to it.</summary>
        public bool m_toAppend = false;

        public frmDatabaseDialogOpen(bool mustExist, GType geomType)
        {
            InitializeComponent();
            Text = "Database " + geomType + " Layer";
            if (mustExist) cbxLayer.DropDownStyle = ComboBoxStyle.DropDownList;
            DataSource ds = null;
            try
            {
                ds = Ogr.Open(Project.m_databaseConnections.DatabaseConnection_GetDefault().ConnectionString, 0);
                for (int i = 0; ds != null && i < ds.GetLayerCount(); i++)
                {
                    cbxLayer.Items.Add(ds.GetLayerByIndex(i).GetName());
                }
            }
            catch (Exception e)
            {
                Project.LogFile_Write(e.Source + " - " + e.Message + " - " + MethodBase.GetCurrentMethod().Name, true, "", true);
            }
            finally
            {
                if (ds != null) ds.Dispose();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_layerName = cbxLayer.Text.Trim();
            m_toAppend = cbxLayer.Items.Contains(m_layerName);
            // OK carries no DialogResult of its own: Mono closes the form as soon as one is set.
            if (m_layerName != "") DialogResult = DialogResult.OK;
        }
    }
}
