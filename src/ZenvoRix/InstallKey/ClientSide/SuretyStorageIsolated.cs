using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;

namespace ZenvoRix.InstallKey.ClientSide
{
    /// <summary>
    /// The SuretyStorageIsolated class resides within the assembly InstallKeyClientSide and provides support for
    /// storing and restoring the surety file protected through the use of IsolatedStorage.
    /// </summary>
    public class SuretyStorageIsolated : SuretyStorageStream
    {
        /// <summary>
        /// Null means the name returned by the base class's GetSuretyFilename is used.
        /// </summary>
        private string _FilePath;
        /// <summary>
        /// Null means a machine store for the domain is opened and closed around each operation. A
        /// store set by the caller is never closed by this class.
        /// </summary>
        private IsolatedStorageFile _StorageFile;


        /// <summary>
        /// Constructs a SuretyStorageIsolated instance such that the corresponding IsolatedStorageFile
        /// is that selected automatically by the platform.
        /// </summary>
        public SuretyStorageIsolated()
        {
            _StorageFile = null;
            _FilePath    = null;
        }

        /// <summary>
        /// Gets or sets the IsolatedStorageFile to be used when interacting with the file system.  If not initialized,
        /// the IsolartedStorageFile chosen by the platform is used.
        /// </summary>
        public IsolatedStorageFile StorageFile
        {
            get { return _StorageFile; }
            set { _StorageFile = value; }
        }

        /// <summary>
        /// Gets or sets the value containing the full path and filename of the file in which the surety data
        /// resides.  If not initialized or defined, the value from the GetSuretyFilename method of the base
        /// class is used.
        /// </summary>
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        private string GetFilePath()
        {
            if (_FilePath == null)
            {
                return base.GetSuretyFilename();
            }

            return _FilePath;
        }

        /// <summary>
        /// The OnPersistSurety method of the SuretyStorageIsolated class can be use to save a surety into a file
        /// protected by the isolation storage mechanism provided by the underlying platform.
        /// </summary>
        /// <param name="surety">The base64 encoding of the surety to be persisted in the isolated storage file.</param>
        protected override void OnPersistSurety(string surety)
        {
            IsolatedStorageFile IsoStore = GetIsoFile();
            try
            {
                // FileMode.Create replaces any existing surety file instead of appending to it.
                using (Stream SuretyStream = new IsolatedStorageFileStream(GetFilePath(), FileMode.Create, FileAccess.Write, IsoStore))
                {
                    WriteSurety(SuretyStream, surety);
                    SuretyStream.Close();
                }
            }
            finally
            {
                // Runs even if the write throws, so a store opened by GetIsoFile is always
                // released.
                FreeIsoFile(IsoStore);
            }
        }

        /// <summary>
        /// The OnRestoreSurety method of the SuretyStorageIsolated class can be use to retrieve a surety from a file
        /// protected by the isolation storage mechanism provided by the underlying platform.  This method
        /// will return null if no surety file can be located.
        /// </summary>
        /// <returns>The base64 encoding of the surety in the isolated storage file or null if none.</returns>
        protected override string OnRestoreSurety()
        {
            IsolatedStorageFile IsoStore = GetIsoFile();
            string SuretyText;

            try
            {
                // Stays null when no matching file is found, and callers read null as no surety.
                SuretyText = null;
                string FilePath = GetFilePath();
                if (SuretyFileExists(IsoStore, FilePath))
                {
                    using (Stream SuretyStream = new IsolatedStorageFileStream(FilePath, FileMode.Open, FileAccess.Read, IsoStore))
                    {
                        SuretyText = ReadSurety(SuretyStream);
                        SuretyStream.Close();
                    }
                }
            }
            finally
            {
                FreeIsoFile(IsoStore);
            }

            return SuretyText;
        }

        private bool SuretyFileExists(IsolatedStorageFile f, string FilePath)
        {
            // GetFileNames treats the path as a search pattern. Only exactly one match counts as
            // present, so zero or several matches both mean no file.
            string[] FileNames = f.GetFileNames(FilePath);
            if (FileNames.Length == 1)
            {
                return true;
            }

            return false;
        }

        private IsolatedStorageFile GetIsoFile()
        {
            if (StorageFile != null)
            {
                return StorageFile;
            }

            // Each call opens a new machine-scoped store for the domain. FreeIsoFile closes it.
            return IsolatedStorageFile.GetMachineStoreForDomain();
        }

        private void FreeIsoFile(IsolatedStorageFile f)
        {
            // Only stores obtained from GetIsoFile are closed here. A store set through
            // StorageFile stays owned by the caller and remains open.
            if (StorageFile == null)
            {
                f.Close();
                f.Dispose();
            }
        }
    }
}
