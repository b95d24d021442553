// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage, which MonoGame 3.8 does not have.
// A device is a real folder of this machine (under the user's local data folder), a container
// one folder inside it, so a save written by one run is read by the next.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>
        /// Where the containers live; tests point it at a temporary folder.
        /// </summary>
        internal static string m_rootPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Puzzle");

        public bool IsConnected
        {
            get { return true; }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Directory.CreateDirectory(Path.Combine(m_rootPath, titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path { get; }
        public bool IsDisposed { get; private set; }

        internal StorageContainer(string path)
        {
            Path = path;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
