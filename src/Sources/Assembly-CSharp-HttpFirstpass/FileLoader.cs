using System;
using System.IO;

namespace VersionControl
{
    /// <summary>
    /// The download of one resource file from the resource server into the local resource folder,
    /// polled by VersionManager through isDone and error.
    /// </summary>
    public abstract class FileLoader
    {
        // Downloads of one file before it counts as failed.
        const int MaxTries = 3;

        public FileMD5 file;
        public Action<bool> onLoadOK;
        public string fileNetPath;
        public string savePath;
        public string error;
        public FileStream fileStream;

        private volatile bool done;
        private int tries;

        protected FileLoader(FileMD5 file, string netPath, string localPath, Action<bool> onLoadOK)
        {
            this.file = file;
            this.onLoadOK = onLoadOK;
            fileNetPath = netPath + file.relativePath;
            savePath = localPath + file.relativePath;
        }

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>
        /// A failed download may be tried again.
        /// </summary>
        public bool NeedLoadAgain
        {
            get { return tries < MaxTries; }
        }

        public virtual void StartLoad()
        {
            tries++;
            error = null;
            done = false;
        }

        /// <summary>
        /// Ends the download: the bytes are written to savePath, or the error is kept.
        /// </summary>
        protected void Finish(byte[] bytes, string loadError)
        {
            error = loadError;
            if (error == null)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                    fileStream = new FileStream(savePath, FileMode.Create);
                    fileStream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
            }
            done = true;
        }
    }
}
