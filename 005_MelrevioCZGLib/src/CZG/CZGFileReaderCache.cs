/*
 * Keeps one parsed ETALReader for the last CZG file read, in static state shared by all callers,
 * so repeated parameter reads reuse it. An MD5 of the file, computed on every call, detects
 * changes, and Clear drops the cache.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    internal class CzgFileReaderCache
    {
        static string _fileName = string.Empty;
        static string _fileHash = string.Empty;
        static ETALReader _etalReader;

        internal static void Clear()
        {
            _etalReader = null;
            _fileName = string.Empty;
            _fileHash = string.Empty;
        }

        internal static string ReadParameter(string czgFileName, Func<ETALReader, string> readParameterFunc, string defaultData)
        {
            var fileHash = CalculateMd5(czgFileName);
            // Reloads when the name differs, no reader is held, or the content hash has changed.
            if (!(_fileName.Equals(czgFileName) && _etalReader != null) || !_fileHash.Equals(fileHash))
            {
                // читаем только если значения для считывания ещё нет
                _etalReader = CzgConfigBase.ReadCzgFile(czgFileName); // всегда нужно загружать промежуточное значение
                _fileName = czgFileName; // и заполнять его, 
                _fileHash = fileHash;
            }
            // If the file could not be parsed into a reader, the caller's default is returned.
            return _etalReader != null ? readParameterFunc(_etalReader) : defaultData;
        }

        private static string CalculateMd5(string filename)
        {
            try
            {
                using (var md5 = MD5.Create())
                {
                    using (var stream = File.OpenRead(filename))
                    {
                        return BitConverter.ToString(md5.ComputeHash(stream));
                    }
                }
            }
            catch
            {
                // An unreadable file hashes to an empty string.
                return string.Empty;
            }
        }
    }
}
