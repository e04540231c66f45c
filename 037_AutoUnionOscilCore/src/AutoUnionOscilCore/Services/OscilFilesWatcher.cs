/*
 * Watches one device's folder tree and puts each newly created file with either configuration
 * extension from FileConstants onto a shared concurrent queue, paired with that device's info, for
 * another component to drain. Watching starts in the constructor and stays active until Dispose
 * releases the underlying FileSystemWatcher.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using AutoUnionOscilCore.Model;
using Comtrade;

namespace AutoUnionOscilCore.Services
{
    internal class OscilFilesWatcher : IDisposable
    {
        private readonly DeviceInfo _deviceInfo;
        /// <summary>
        /// Shared with other components; this class only enqueues into it and never dequeues.
        /// </summary>
        private readonly ConcurrentQueue<Tuple<FileInfo, DeviceInfo>> _oscilFilesBuffer;
        private readonly FileSystemWatcher _watcher;
        private bool _disposed = false;

        internal OscilFilesWatcher(DeviceInfo deviceInfo, ConcurrentQueue<Tuple<FileInfo, DeviceInfo>> oscilFilesBuffer)
        {
            _deviceInfo = deviceInfo ?? throw new ArgumentNullException("deviceInfo");
            _oscilFilesBuffer = oscilFilesBuffer ?? throw new ArgumentNullException("oscilFilesBuffer");

            // FileSystemWatcher throws from its constructor when FolderPath is empty or does not
            // exist, so a device with a bad folder fails here.
            _watcher = new FileSystemWatcher(_deviceInfo.FolderPath)
            {
                NotifyFilter = NotifyFilters.FileName
                     | NotifyFilters.DirectoryName
                     | NotifyFilters.Attributes
                     | NotifyFilters.Size
                     | NotifyFilters.LastWrite
                     | NotifyFilters.LastAccess
                     | NotifyFilters.CreationTime
                     | NotifyFilters.Security
            };
            // Only Created is handled, so the wide NotifyFilter does not add handling for changes,
            // renames or deletes.
            _watcher.Created += OnFileCreated;

            // Files created in nested folders are queued too, and events start as soon as raising
            // is enabled on the next line.
            _watcher.IncludeSubdirectories = true;
            _watcher.EnableRaisingEvents = true;
        }

        private void OnFileCreated(object sender, FileSystemEventArgs e)
        {
            // Only files with one of the two configuration extensions are queued; every other
            // created file is ignored.
            if (e.FullPath.HasExtension(Shared.FileConstants.CfgFileExtension) || e.FullPath.HasExtension(Shared.FileConstants.CffFileExtension))
            {
                // FileSystemWatcher raises events on thread-pool threads, and ConcurrentQueue
                // accepts enqueues from several threads at once.
                _oscilFilesBuffer.Enqueue(Tuple.Create(new FileInfo(e.FullPath), _deviceInfo));
            }
        }

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here; the flag is set in finally, so a watcher
            // disposal that throws still counts as disposed.
            if (_disposed)
                return;
            try
            {
                if (disposing)
                {
                    _watcher.Dispose();
                }
            }
            finally
            {
                _disposed = true;
            }
        }
        #endregion
    }
}
