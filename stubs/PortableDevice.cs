// Stand-in for Windows Portable Devices (MTP), which do not exist on this host: each folder under the
// folder named by the environment variable MTP_DEVICES is one attached device, and its
// "Internal Storage/..." paths lie inside that folder. Names are matched without regard to case, as
// a device's storage does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ixlera
{
    public class PortableDeviceFile
    {
        public PortableDeviceFile(string path)
        {
            Id = path;
            Name = Path.GetFileName(path);
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
    }

    public class PortableDevice
    {
        private readonly string m_root;

        public PortableDevice(string root)
        {
            m_root = root;
        }

        public string DeviceId
        {
            get { return Path.GetFileName(m_root); }
        }

        /// <summary>The local path of a device path, each part matched without regard to case; null when missing.</summary>
        private string Path_Resolve(string devicePath)
        {
            string path = m_root;
            string[] parts = devicePath.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // The first part names the storage, which is the device folder itself.
            foreach (string part in parts.Skip(1))
            {
                if (!Directory.Exists(path)) return null;
                path = Directory.GetFileSystemEntries(path).FirstOrDefault(p => string.Equals(Path.GetFileName(p), part, StringComparison.OrdinalIgnoreCase));
                if (path == null) return null;
            }
            return path;
        }

        /// <summary>Name -> PortableDeviceFile for the files with extension ext in a device folder, or for one device file.</summary>
        public Hashtable File_GetFileNames(string path, string ext)
        {
            Hashtable files = new Hashtable();
            string local = Path_Resolve(path);
            IEnumerable<string> found = local == null ? new string[0]
                : Directory.Exists(local) ? Directory.GetFiles(local).Where(f => f.EndsWith("." + ext, StringComparison.OrdinalIgnoreCase))
                : new[] { local };
            foreach (string file in found)
            {
                PortableDeviceFile deviceFile = new PortableDeviceFile(file);
                if (!files.ContainsKey(deviceFile.Name)) files.Add(deviceFile.Name, deviceFile);
            }
            return files;
        }

        public bool File_DownloadFromDevice(PortableDeviceFile file, string folder)
        {
            try
            {
                File.Copy(file.Id, Path.Combine(folder, file.Name), true);
                return true;
            }
            catch (Exception e)
            {
                Project.LogFile_Write(e.Message + " - File_DownloadFromDevice", true, "", true);
                return false;
            }
        }

        /// <summary>Copies localFile into the device folder devicePath.</summary>
        public void File_Put(string localFile, string devicePath)
        {
            string folder = Path_Resolve(devicePath);
            if (folder == null) throw new DirectoryNotFoundException(devicePath + " not found on device " + DeviceId);
            File.Copy(localFile, Path.Combine(folder, Path.GetFileName(localFile.Replace('\\', '/'))), true);
        }
    }

    public class PortableDeviceCollection : IEnumerable
    {
        private List<PortableDevice> m_devices = new List<PortableDevice>();

        /// <summary>Takes the devices attached now: the folders under MTP_DEVICES.</summary>
        public void Refresh()
        {
            m_devices.Clear();
            string root = Environment.GetEnvironmentVariable("MTP_DEVICES");
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) return;
            foreach (string folder in Directory.GetDirectories(root).OrderBy(d => d))
            {
                m_devices.Add(new PortableDevice(folder));
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_devices.GetEnumerator();
        }
    }
}
