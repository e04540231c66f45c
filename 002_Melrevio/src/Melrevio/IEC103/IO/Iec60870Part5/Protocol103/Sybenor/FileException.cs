/*
 * Exception type that FileLoader throws when a file-transfer step gets a missing or malformed
 * reply; its three constructors only forward to Exception.
 */
using System;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    public class FileException
        : Exception
    {
        #region Конструкторы

        public FileException() 
        { 
        }

        public FileException(string message)
            : base(message) 
        { 
        }

        public FileException(string message, Exception innerException)
            : base(message, innerException) 
        { 
        }

        #endregion
    }
}
