/*
 * Connects to a running ArcMap through a controller kept in Project's static fields, reads the
 * installed ArcGIS version from the registry, and fetches the map's feature layers. Controller_Set
 * must succeed before ArcGIS_Layers_Get is called, because the layer lookup goes through
 * Project.m_controller. Failures are handled locally: Controller_Set logs and returns false, and
 * the layer lookup returns an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ixlera
{
    public sealed class ArcMap
    {
        /// <summary>
        /// Returns true only when ArcMap has an open document and its top document yields a
        /// non-null extension. Any failure is written to the log, shown in a message box only when
        /// showError is set, and gives false. Project.m_arcmap stays assigned even when a later
        /// step fails.
        /// </summary>
        public static bool Controller_Set(bool showError = false)
        {
            try
            {
                Project.m_arcmap = new IxleRa_ArcMap.ArcMapController();

                if (!Project.m_arcmap.HasOpenDocuments)
                {
                    throw new ArgumentException("ArcMap is not Open");
                }

                Project.m_controller = Project.m_arcmap.GetExtensionFromTopDocument();

                if (Project.m_controller == null)
                {
                    throw new ArgumentException("Couldn't find ArcMap Controller");
                }
            }
            catch (Exception ex)
            {
                if (showError)
                {
                    MessageBox.Show(ex.Source + " - " + ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }

                Project.LogFile_Write(ex.Source + " - " + ex.Message + " - " + System.Reflection.MethodBase.GetCurrentMethod().Name, true, "", true);

                return false;
            }

            return true;
        }

        public static string ArcGIS_GetVersion()
        {
            string version = "";

            // The Wow6432Node key is checked first and the native key second. GetValue gives null
            // for a missing key and "" for a missing value, so either case falls through as an
            // empty string.
            version = (Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\ESRI\ArcGIS", "RealVersion", "") ?? "").ToString();

            if (version != "")
            {
                return version;
            }

            version = (Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\ESRI\ArcGIS", "RealVersion", "") ?? "").ToString();

            return version;
        }

        /// <summary>
        /// Each entry is a two-element string array of key and name. Any exception, including a
        /// null Project.m_controller, is swallowed, so the caller gets an empty list.
        /// </summary>
        public static ArrayList ArcGIS_Layers_Get()
        {
            // "Index,Name"

            Dictionary<string, string> layersDictionary = null;
            ArrayList layer = new ArrayList();

            try
            {
                layersDictionary = (Dictionary<string, string>)Project.m_controller.GetFeatureLayers();

                if (layersDictionary == null || layersDictionary.Count == 0)
                    throw new ArgumentException("ArcMap returned no layer names.");

                // A single layer is taken directly without showing the selection dialog.
                if (layersDictionary.Count == 1)
                {
                    layer.Add(new string[] { layersDictionary.Keys.First(), layersDictionary.Values.First() });
                }
                else
                {
                    ArcMap.Layer[] layers = layersDictionary.Select(pair => new Layer { Index = pair.Key, Name = pair.Value }).ToArray();

                    // Display the layers in select list box.
                    ixlera.frmListbox dialog = new ixlera.frmListbox("Select Layer", "Select Layer", new ArrayList());
                    dialog.lbxList.Items.AddRange(layers);

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Several selections give several entries, in list order.
                        foreach (int i in dialog.lbxList.SelectedIndices)
                        {
                            Layer l = (Layer)dialog.lbxList.Items[i];
                            layer.Add(new string[] { l.Index, l.Name });
                        }
                    }
                    else
                    {
                        dialog.Dispose();
                        return layer; // exit
                    }
                    dialog.Dispose();
                }
            }
            catch
            {
            }

            return layer;
        }

        private class Layer
        {
            public string Index { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// The list box displays items through ToString, so only layer names are shown.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
