// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage, which MonoGame does not have.
// TitleLocation is the program's folder; a container is a folder under the user's data directory
// (XDG_DATA_HOME on Linux), so the game's save files live in $XDG_DATA_HOME/GARVORO/<name>.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageContainer : IDisposable
    {
        public static string TitleLocation
        {
            get { return AppContext.BaseDirectory; }
        }

        public string Path { get; private set; }

        internal StorageContainer(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Does nothing here. In XNA, disposing a container commits its changes to the device; here
        /// files go straight into the folder.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class StorageDevice
    {
        public StorageContainer OpenContainer(string titleName)
        {
            string path = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                "GARVORO", titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }
}
