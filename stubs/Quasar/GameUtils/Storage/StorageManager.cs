// Stand-in for the framework's storage: saved files in a per-game folder of the user's data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Quasar.GameUtils.Storage
{
    /// <summary>
    /// Saved files live in a folder named by <see cref="ContainerName"/> under the user's local application
    /// data (on Linux <c>$XDG_DATA_HOME</c>, else <c>~/.local/share</c>). While saving is disabled, writes are
    /// kept in memory and written when it is enabled again.
    /// </summary>
    public class StorageManager
    {
        #region Fields

        private static StorageManager instance;
        private static string containerName;

        private bool saveEnabled = true;
        private Dictionary<string, string> pending = new Dictionary<string, string>();

        #endregion

        #region Properties

        public static StorageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StorageManager();
                }
                return instance;
            }
        }

        /// <summary>The game sets it from its container name; defaults to the program's assembly name.</summary>
        public static string ContainerName
        {
            get
            {
                if (string.IsNullOrEmpty(containerName))
                {
                    Assembly entry = Assembly.GetEntryAssembly();
                    return entry != null ? entry.GetName().Name : "Game";
                }
                return containerName;
            }
            set { containerName = value; }
        }

        public string FolderPath
        {
            get
            {
                string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.GetTempPath();
                }
                return Path.Combine(root, ContainerName);
            }
        }

        /// <summary>Whether files are written at once. Turning it back on writes what was saved meanwhile.</summary>
        public bool SaveEnabled
        {
            get { return saveEnabled; }
            set
            {
                saveEnabled = value;
                if (saveEnabled)
                {
                    Flush();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>Written at once, or kept until saving is enabled again.</summary>
        public void Save(string fileName, string content)
        {
            pending[fileName] = content;
            if (saveEnabled)
            {
                Flush();
            }
        }

        /// <summary>Includes a file waiting to be written; null if there is none or it cannot be read.</summary>
        public string Load(string fileName)
        {
            string content;
            if (pending.TryGetValue(fileName, out content))
            {
                return content;
            }

            string path = Path.Combine(FolderPath, fileName);
            try
            {
                return File.Exists(path) ? File.ReadAllText(path) : null;
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>Writes even while saving is disabled; a file that fails to write stays waiting.</summary>
        public void Flush()
        {
            if (pending.Count == 0)
            {
                return;
            }

            string folder = FolderPath;
            foreach (KeyValuePair<string, string> file in new List<KeyValuePair<string, string>>(pending))
            {
                string path = Path.Combine(folder, file.Key);
                string temp = path + ".tmp";
                try
                {
                    Directory.CreateDirectory(folder);
                    File.WriteAllText(temp, file.Value);
                    File.Move(temp, path, true);
                    pending.Remove(file.Key);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        #endregion
    }
}
