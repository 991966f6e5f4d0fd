/*
 * Reads configured connection-string settings, keeps each one that names a provider as a
 * connection string plus GDAL driver name, and offers the first kept one as the default.
 */
using System.Collections;
using System.Configuration;

namespace ixlera
{
    /// <summary>A database connection: the GDAL connection string and driver name.</summary>
    public class clsDatabaseConnection
    {
        public clsDatabaseConnection(string connectionString, string gdalType)
        {
            ConnectionString = connectionString;
            GDALType = gdalType;
        }

        public string ConnectionString { get; private set; }
        public string GDALType { get; private set; }
    }

    /// <summary>The connections of App.config's connectionStrings; the first is the default.</summary>
    public class clsDatabaseConnections
    {
        private ArrayList m_connections = new ArrayList();

        public clsDatabaseConnections(ConnectionStringSettingsCollection settings)
        {
            foreach (ConnectionStringSettings setting in settings)
            {
                // A setting with an empty ProviderName is dropped, so it can never become the
                // default.
                if (setting.ProviderName != "")
                    m_connections.Add(new clsDatabaseConnection(setting.ConnectionString, setting.ProviderName));
            }
        }

        public clsDatabaseConnection DatabaseConnection_GetDefault()
        {
            // Null when no setting was kept.
            return m_connections.Count > 0 ? (clsDatabaseConnection)m_connections[0] : null;
        }
    }
}
