/*
 * Wraps an Ionic.Zip ZipFile that writes one archive. The constructor opens it with UTF-8 entry
 * names, best compression and the given segment size; callers chain AddFiles and AddDirectory,
 * then call Zip to save. The ZipFile's error and save-progress events are forwarded with this
 * wrapper as sender. Dispose detaches the error relay, runs the EndProgress callback and disposes
 * the ZipFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using Ionic.Zlib;

namespace Melrevio.Common.ZIP
{
    public class ZipPacker : IDisposable
    {
        public event EventHandler<ZipErrorEventArgs> ErrorHandler = null;
        public event EventHandler<SaveProgressEventArgs> ProgressHandler = null;
        public delegate void EndProgressHandler();
        public EndProgressHandler EndProgress;
        private readonly ZipFile zipper;

        /// <summary>
        /// partSize is passed unchanged as MaxOutputSegmentSize.
        /// </summary>
        public ZipPacker(string zipFileName, int partSize = 0)
        {
            zipper = new ZipFile(zipFileName, new System.Text.UTF8Encoding()) 
            {
                MaxOutputSegmentSize = partSize,
                CompressionLevel = CompressionLevel.BestCompression,
            };
            zipper.ZipError += ZipperOnZipError;
            zipper.SaveProgress += ZipperOnSaveProgress;
        }

        #region EventHandlers
        /// <summary>
        /// Forwards only when a subscriber is attached, with this packer rather than the ZipFile as
        /// sender.
        /// </summary>
        private void ZipperOnZipError(object sender, ZipErrorEventArgs zipErrorEventArgs)
        {
            if (ErrorHandler != null)
                ErrorHandler(this, zipErrorEventArgs);
        }

        private void ZipperOnSaveProgress(object sender, SaveProgressEventArgs saveProgressEventArgs)
        {
            if (ProgressHandler != null)
                ProgressHandler(this, saveProgressEventArgs);
        }

        #endregion

        #region Api

        /// <summary>
        /// Returns this so additions chain, e.g. new
        /// ZipPacker(name).AddFiles(list).AddDirectory(dir).Zip().
        /// </summary>
        public ZipPacker AddFiles(IEnumerable<string> files)
        {
            zipper.UpdateFiles(files, "\\");
            return this;
        }

        public ZipPacker AddDirectory(string dirName)
        {
            zipper.UpdateDirectory(dirName);
            return this;
        }


        /// <summary>
        /// The ZipFile is disposed here only when a file with the archive name exists after Save,
        /// so a failed save leaves it open for Dispose. Exceptions from Save still reach the
        /// caller.
        /// </summary>
        public void Zip()
        {
            try
            {
                zipper.Save();
            }
            finally
            {
                if (zipper != null && File.Exists(zipper.Name))
                    zipper.Dispose();
            }
        }

        public long ParallelDeflateThreshold
        {
            get { return zipper.ParallelDeflateThreshold; }
            set { zipper.ParallelDeflateThreshold = value; }
        }

        /// <summary>
        /// EndProgress runs before the ZipFile is disposed.
        /// </summary>
        public void Dispose()
        {
            if (zipper == null) return;
            zipper.ZipError -= ZipperOnZipError;
            if (EndProgress != null)
                EndProgress();
            zipper.Dispose();
        }

        #endregion
    }
}
