/*
 * Turns a finished file task into an event. Handle casts its argument to FileTask, reads
 * ParamForWaitObject as a FileInfoObject and raises Completed with that object wrapped in
 * FileInfoWaiterCompletedEventArgs.
 */
using System;
using Melrevio.ARMLib.FileManager;
using static Melrevio.Common.Types;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    class FileInfoWaiter : IFileWaitObject
    {
        /// <summary>
        /// Starts with an empty handler, so Completed can be raised without a null check even when
        /// nothing has subscribed.
        /// </summary>
        public event EventHandler<FileInfoWaiterCompletedEventArgs> Completed =
            (sender, args) => { };

        void IFileWaitObject.HandleError(object filetask_)
        {
        }

        public void Handle(object filetask)
        {
            // Both casts are direct, so an argument that is not a FileTask, or a parameter of
            // another type, throws InvalidCastException.
            var fileTask = (FileTask)filetask;
            var infoObject = (FileInfoObject)fileTask.ParamForWaitObject;
            Completed(this, new FileInfoWaiterCompletedEventArgs(infoObject));
        }
    }

    class FileInfoWaiterCompletedEventArgs : EventArgs
    {
        public FileInfoObject FileInfoObject { get; private set; }

        public FileInfoWaiterCompletedEventArgs(FileInfoObject fileInfoObject)
        {
            FileInfoObject = fileInfoObject;
        }
    }

}
