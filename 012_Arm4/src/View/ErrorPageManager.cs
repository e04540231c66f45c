/*
 * Collects and logs update errors for one page, prefixing each message with the page title and its
 * runtime type. Errors from direct updates are logged every time. Timer-driven errors are
 * deduplicated by message text, so a repeating poll failure does not flood the log. The memory
 * read and write helpers format address, size and alignment into a message and send it down one of
 * these two paths. The page is supplied at construction, and that page disposes this manager in
 * its own Dispose.
 */
using System;
using Cfg.Properties;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;

namespace Arm4.View
{
    internal class ErrorPageManager : IDisposable
    {
        /// <summary>
        /// Если true, ошибки обновления по таймеру не записываются
        /// </summary>
        public static bool IsIgnoreTimerUpdateError { get; set; }

        /// <summary>
        /// Если true, логирую с видимой ошибкой
        /// </summary>
        public bool IsErrorVisible { get; set; } = true;

        public bool HasError => _errors.Any();

        /// <summary>
        /// Holds the distinct timer error messages seen so far; HasError reports true once any is
        /// recorded, and direct update errors are not added here.
        /// </summary>
        private List<string> _errors = new List<string>();
        PageViewModelBase _page;

        public ErrorPageManager(PageViewModelBase page)
        {
            _page = page;
        }

        private void LoggingErrorVisible(string msg, string data)
        {
            if (IsErrorVisible)
            {
                Logging.ErrorVisible(msg, data);
            }
            else
            {
                Logging.Error(msg, data);
            }
        }

        public void ErrorUpdate(string msg)
        {
            LoggingErrorVisible(string.Format(Resources.ErrorUpdatingPage0, _page.Title), $"{_page.GetType()} | {msg}");
        }

        public void ErrorUpdateTimer(string msg)
        {
            if (IsIgnoreTimerUpdateError)
                return;

            // Only the first distinct error goes through the visible-logging path; later new
            // messages go to the plain error log, and repeated ones are dropped.
            if (_errors.Count == 0)
            {
                LoggingErrorVisible(string.Format(Resources.ErrorDataUpdatingPage0, _page.Title), $"{_page.GetType()} | {msg}");
                _errors.Add(msg);
            }
            else if (!_errors.Contains(msg))
            {
                Logging.Error(string.Format(Resources.ErrorDataUpdatingPage012, _page.Title, _page.GetType(), msg));
                _errors.Add(msg);
            }
        }

        public void ErrorWriteDataUpdateTimer(int address, int size)
        {
            ErrorUpdateTimer(string.Format(Resources.ErrorWriteData01, address, size));
        }

        private void ErrorReadDataUpdateTimer(bool isUpdateTimer, int address, int size, int alignment)
        {
            string str = string.Format(Resources.ErrorReadData012, address, size, alignment);
            if (isUpdateTimer)
                ErrorUpdateTimer(str);
            else
                ErrorUpdate(str);
        }

        public void ErrorReadMemoryBlockUpdateTimer(MemoryBlock memoryBlock)
        {
            ErrorReadDataUpdateTimer(true, memoryBlock.Address, memoryBlock.Size, memoryBlock.Align);
        }

        public void ErrorReadReadMemoryWithSizeUpdateTimer(MemoryBlock memoryBlock, int size)
        {
            ErrorReadDataUpdateTimer(true, memoryBlock.Address, size, memoryBlock.Align);
        }

        public void ErrorReadMemoryBlockUpdate(MemoryBlock memoryBlock)
        {
            ErrorReadDataUpdateTimer(false, memoryBlock.Address, memoryBlock.Size, memoryBlock.Align);
        }

        public void Dispose()
        {
            _page = null;
            _errors = null;
        }
    }
}
