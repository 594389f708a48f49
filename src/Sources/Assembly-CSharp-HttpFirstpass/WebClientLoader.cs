/*
 * Each StartLoad creates a new WebClient and downloads fileNetPath as bytes. It reports through
 * the base class's Finish, which writes the bytes to savePath and sets isDone for VersionManager
 * to poll.
 */
using System;
using System.Net;

namespace VersionControl
{
    /// <summary>
    /// Downloads a resource file with a WebClient, off the main thread.
    /// </summary>
    public class WebClientLoader : FileLoader
    {
        public WebClientLoader(FileMD5 file, string netPath, string localPath, Action<bool> onLoadOK)
            : base(file, netPath, localPath, onLoadOK)
        {
        }

        public override void StartLoad()
        {
            // Counts the try and clears the previous error and the done flag before the download
            // starts.
            base.StartLoad();
#pragma warning disable SYSLIB0014
            WebClient client = new WebClient();
#pragma warning restore SYSLIB0014
            client.DownloadDataCompleted += (sender, e) =>
            {
                // On completion the client is disposed, and either the data or the error message
                // is passed to Finish.
                client.Dispose();
                Finish(e.Error == null ? e.Result : null, e.Error == null ? null : e.Error.Message);
            };
            try
            {
                client.DownloadDataAsync(new Uri(fileNetPath));
            }
            catch (Exception e)
            {
                // A request that fails to start finishes at once with the exception's message as
                // its error.
                client.Dispose();
                Finish(null, e.Message);
            }
        }
    }
}
