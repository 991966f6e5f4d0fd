// Stand-in for ArcMap, a host program not to be had here: its open document is the folder named by
// the environment variable ARCMAP_DOCUMENT, and that document's feature layers are the shapefiles in it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IxleRa_ArcMap
{
    public class ArcMapController
    {
        private static string Document_Get()
        {
            string folder = Environment.GetEnvironmentVariable("ARCMAP_DOCUMENT");
            return !string.IsNullOrEmpty(folder) && Directory.Exists(folder) ? folder : null;
        }

        public bool HasOpenDocuments
        {
            get { return Document_Get() != null; }
        }

        /// <summary>The program's extension in the top document, or null when no document is open.</summary>
        public ArcMapExtension GetExtensionFromTopDocument()
        {
            string document = Document_Get();
            return document == null ? null : new ArcMapExtension(document);
        }
    }

    public class ArcMapExtension
    {
        private readonly string[] m_layers;

        public ArcMapExtension(string document)
        {
            m_layers = Directory.GetFiles(document, "*.shp").OrderBy(f => f).ToArray();
        }

        /// <summary>Layer index -> layer name.</summary>
        public object GetFeatureLayers()
        {
            Dictionary<string, string> layers = new Dictionary<string, string>();
            for (int i = 0; i < m_layers.Length; i++)
            {
                layers.Add(i.ToString(), Path.GetFileNameWithoutExtension(m_layers[i]));
            }
            return layers;
        }

        /// <summary>The data source (the file) of the layer at index.</summary>
        public string GetLayerDataSource(string index)
        {
            return m_layers[int.Parse(index)];
        }
    }
}
