/*
 * Reads COMTRADE sample records one at a time from a data source chosen by the file extension. The
 * source can be a single data file, a combined file whose data starts after a "--- … DAT … ---"
 * header line, or every file sharing the base name of a numbered-extension file, read one after
 * another as a single stream. Open must run first: it opens the streams and, for a combined file,
 * moves past the header. ReadNextSample then uses the layout's file type to pick an ASCII, 16-bit,
 * 32-bit or float reader and returns null once the input is used up. _fileStreams and
 * _currentStreamIndex are the shared cursor that all readers advance.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Comtrade.Properties;
using Shared;

namespace Comtrade
{
    public class DatReader : IDisposable, IDatReader
    {
        private const int WordLength = 16;
        private readonly string _datFileName;
        private readonly CfgLayout _cfgLayout;
        /// <summary>
        /// One stream per source file, in reading order. The array is null until Open runs and
        /// again after Close.
        /// </summary>
        private FileStream[] _fileStreams;
        private StreamReader[] _fileReaders;
        /// <summary>
        /// Index of the stream being read. Once it reaches the number of streams, reading is
        /// finished.
        /// </summary>
        private int _currentStreamIndex;
        private readonly int _analogCount;
        private readonly int _digitalCount;        
        private readonly FileType _fileType;
        private readonly Encoding _encoding;

        public DatReader(string datFileName, CfgLayout cfgLayout) 
            : this(datFileName, cfgLayout, Encoding.UTF8)
        {                        
        }

        private bool _disposed = false;

        public DatReader(string datFileName, CfgLayout cfgLayout, Encoding encoding)
        {
            if (string.IsNullOrWhiteSpace(datFileName)) throw new InvalidOperationException(Resources.InvalidOperation_InvalidDatFilePath);
            if (cfgLayout == null) throw new ArgumentNullException("cfgLayout");
            if (encoding == null) throw new ArgumentNullException("encoding");
            _datFileName = datFileName;
            _cfgLayout = cfgLayout;
            _fileType = _cfgLayout.DataFileType.Ft;
            _analogCount = cfgLayout.TotalChannels.CountA;
            _digitalCount = cfgLayout.TotalChannels.CountD;            
            _encoding = encoding;
        }

        /// <summary>
        /// The finalizer passes false, so Close is not called and the streams are left to their own
        /// finalization.
        /// </summary>
        ~DatReader()
        {
            Dispose(false);
        }

        /// <summary>
        /// Открытие файлов
        /// </summary>
        public void Open()
        {
            // The file is checked when Open runs, not when the reader is constructed.
            if (!File.Exists(_datFileName)) throw new FileNotFoundException(string.Format(Resources.FileNotFound_DatNotFound, _datFileName));

            bool cff = _datFileName.HasExtension(FileConstants.CffFileExtension);
            bool dat = _datFileName.HasExtension(FileConstants.DatFileExtension);
            bool dNumber = _datFileName.HasExtension(FileConstants.DNumberFileExtension);

            // Any other extension throws FormatException.
            if (!cff && !dat && !dNumber)
            {
                throw new FormatException(string.Format(Resources.Format_InvalidDatFileType, _datFileName));
            }

            string[] fileNames;
            long skipBytes = 0;

            if (dNumber)
            {
                var directoryPath = Path.GetDirectoryName(_datFileName);
                var fileNameFilter = Path.GetFileNameWithoutExtension(_datFileName) + FileConstants.AllDNumberFilter;
                // GetDirectoryName returns an empty string for a bare file name with no folder, so
                // such a name is rejected here, before the folder is searched.
                if (string.IsNullOrEmpty(directoryPath))
                {
                    throw new InvalidOperationException(string.Format(Resources.InvalidOperation_BadFileDirectory, _datFileName));
                }
                // Every file matching the base name and the numbered-extension filter is opened,
                // in name order.
                fileNames = Directory.GetFiles(directoryPath, fileNameFilter).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToArray();                
            }
            else if (cff)
            {
                // A combined file is read once as text to count the bytes that come before the
                // data, and then reopened below as a binary stream.
                fileNames = new[] { _datFileName };

                using (var reader = new StreamReader(_datFileName, _encoding))
                {
                    while (true)
                    {
                        var line = reader.ReadLine();

                        if (line == null)
                        {
                            break;
                        }

                        // Each line ending is counted as two bytes (CR LF) when working out the
                        // data offset.
                        skipBytes += _encoding.GetBytes(line).Length + 2;

                        // For example, "--- file type: DAT BINARY: 1800 ---" becomes the parts
                        // "file type", "DAT BINARY" and "1800".
                        if (line.Trim().StartsWith("---"))
                        {
                            var attributes = line.Replace("---", "").Trim().Split(':');

                            if (attributes.Length > 1 && attributes[1].Trim().Contains("DAT"))
                            {
                                long byteCount;

                                // When the header has a third part that parses as an integer, it
                                // is stored as the layout's binary byte count.
                                if (attributes.Length > 2 && long.TryParse(attributes[2].Trim(), out byteCount))
                                {
                                    _cfgLayout.BinaryFileByteCount = byteCount;
                                }

                                // The loop stops after the DAT header, so skipBytes includes the
                                // header line. If no such header is found, skipBytes covers the
                                // whole file and no samples are read.
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                fileNames = new[] { _datFileName };
            }

            // The streams are opened read-only and allow other readers to share them.
            _fileStreams = new FileStream[fileNames.Length];

            for (int i = 0; i < fileNames.Length; i++)
            {
                _fileStreams[i] = new FileStream(fileNames[i], FileMode.Open, FileAccess.Read, FileShare.Read);
            }

            // Only the first stream is moved, because a combined source is always a single file.
            if (cff)
            {
                _fileStreams[0].Position = skipBytes;
            }

            _currentStreamIndex = 0;
        }

        /// <summary>
        /// Получение очередного семпла записей
        /// </summary>
        /// <returns>Объект семпла</returns>
        public DataSample ReadNextSample()
        {
            // Open must be called before reading, and calling this after Close throws.
            if (_fileStreams == null) throw new InvalidOperationException(Resources.InvalidOperation_ComtradeFilesNotOpened);
            if (_cfgLayout == null) throw new InvalidOperationException(Resources.InvalidOperation_CfgLayoutNotFound);
            if (_currentStreamIndex >= _fileStreams.Length) return null;

            switch (_fileType)
            {
                case FileType.Ascii: return ReadAscii();
                case FileType.Binary: return ReadBinary();
                case FileType.Binary32: return ReadBinary32();
                case FileType.Float32: return ReadFloat32();
                // A file type with no reader returns null, so the caller sees an empty file.
                default: return null;
            }
        }

        /// <summary>
        /// Закрытие файлов
        /// </summary>
        public void Close()
        {
            if (_fileStreams != null)
            {
                foreach (var t in _fileStreams)
                {
                    if (t != null) t.Dispose();
                }
            }

            // Setting the array to null makes any later ReadNextSample throw instead of reading
            // closed streams.
            _fileStreams = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// _disposed makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;

            try
            {
                if (disposing)
                    Close();
            }
            finally
            {
                _disposed = true;
            }
        }

        /// <summary>
        /// Метод чтения текстового файла
        /// </summary>
        /// <returns>Семпл</returns>
        private DataSample ReadAscii()
        {
            // Text readers are created for all streams on the first ASCII read. Because a reader
            // wraps a stream that is already positioned, a combined file's header stays skipped.
            if (_fileReaders == null)
            {
                _fileReaders = new StreamReader[_fileStreams.Length];
                for (int i = 0; i < _fileStreams.Length; i++)
                {
                    _fileReaders[i] = new StreamReader(_fileStreams[i], _encoding);
                }
            }

            // ReadNextSample's own index check ends the read after the last file has been used up.
            var reader = _fileReaders[_currentStreamIndex];
            // At the end of a file the index moves on, and the sample is read from the next file.
            if (reader.EndOfStream)
            {
                _currentStreamIndex++;
                return ReadNextSample();
            }
            var line = reader.ReadLine();
            // A blank line or a final character of 26 (SUB) returns null without moving to the
            // next file, so a caller that stops at the first null reads no later files.
            if (string.IsNullOrWhiteSpace(line) || (byte)line[line.Length - 1] == 26) return null;  //конец файла или пустая строка

            // The text line and the channel counts are given to DataSample to build the sample.
            var sample = new DataSample(_analogCount, _digitalCount, line);
            return sample;
        }

        /// <summary>
        /// Метод чтения бинарного файла
        /// </summary>
        /// <returns>Семпл</returns>
        private DataSample ReadBinary()
        {
            // A new buffer the size of one record is read on each call. For example, 3 analog and
            // 20 digital channels need 8 + 6 + 4 = 18 bytes.
            var stream = _fileStreams[_currentStreamIndex];
            int dWords = (int)Math.Ceiling(_digitalCount / (double)WordLength);  // количество двухбайтных слов в записи
            int bytesPerRecord = 4 + 4 + 2 * _analogCount + 2 * dWords;    // suppose each analog channel is a 2-byte integer value
            var buffer = new byte[bytesPerRecord];
            int bytesRead = stream.Read(buffer, 0, bytesPerRecord);

            // A read of zero bytes means this file is finished, so the reader moves to the next
            // file, or returns null after the last one.
            if (bytesRead == 0)
            {
                _currentStreamIndex++;
                if (_currentStreamIndex < _fileStreams.Length)
                {
                    return ReadNextSample();
                }
                return null;  // the end of the file stream has been reached
            }

            if (bytesRead == bytesPerRecord)
            {
                var sample = new DataSample(_analogCount, _digitalCount);

                int startByte = 0;
                sample.N = BitConverter.ToInt32(buffer, startByte);
                startByte += 4;
                // The timestamp is read as a signed 32-bit integer.
                sample.Timestamp = BitConverter.ToInt32(buffer, startByte);
                startByte += 4;
                for (int i = 0; i < _analogCount; i++)
                {
                    sample.AValues[i] = BitConverter.ToInt16(buffer, startByte);
                    startByte += 2;
                }
                // Bit j of word i belongs to digital channel i * 16 + j, and unused high bits in
                // the last word are ignored. For example, with 20 channels a second word of 0x0005
                // sets channels 16 and 18.
                for (int i = 0; i < dWords; i++)
                {
                    var val = BitConverter.ToInt16(buffer, startByte);
                    startByte += 2;

                    int bitPos = 0;
                    for (int k = i * WordLength; k < (i + 1) * WordLength; k++)
                    {
                        if (k < _digitalCount)
                        {
                            var dVal = (val & (1 << bitPos++)) != 0;
                            sample.DValues[k] = dVal;
                        }
                    }
                }
                return sample;
            }
            
            // A short read whose last byte is 26 (SUB) is treated as the file's end. For example,
            // a file ending in one extra 0x1A byte reads 1 byte here and moves on to the next
            // file.
            if (buffer[bytesRead - 1] == (char)26)
            {
                _currentStreamIndex++;
                if (_currentStreamIndex < _fileStreams.Length)
                {
                    return ReadNextSample();
                }
                return null;
            }

            // Any other short read means the record is cut off, and the exception reports the
            // expected and actual byte counts.
            throw new InvalidOperationException(string.Format(Resources.InvalidOperation_NotEnoughBytesInSample, bytesPerRecord, bytesRead));
        }

        /// <summary>
        /// Метод чтения 32-битного бинарного файла
        /// </summary>
        /// <returns>Семпл</returns>
        private DataSample ReadBinary32()
        {
            var stream = _fileStreams[_currentStreamIndex];
            int dWords = (int)Math.Ceiling(_digitalCount / (double)WordLength);  // количество двухбайтных слов в записи
            // Each analog value takes 4 bytes here, and the digital words are still 2 bytes each.
            int bytesPerRecord = 4 + 4 + 4 * _analogCount + 2 * dWords;
            var buffer = new byte[bytesPerRecord];
            int bytesRead = stream.Read(buffer, 0, bytesPerRecord);

            if (bytesRead == 0)
            {
                _currentStreamIndex++;
                if (_currentStreamIndex < _fileStreams.Length)
                {
                    return ReadNextSample();
                }
                return null;  // the end of the file stream has been reached
            }

            if (bytesRead == bytesPerRecord)
            {
                var sample = new DataSample(_analogCount, _digitalCount);

                int startByte = 0;
                sample.N = BitConverter.ToInt32(buffer, startByte);
                startByte += 4;
                sample.Timestamp = BitConverter.ToInt32(buffer, startByte);
                startByte += 4;
                for (int i = 0; i < _analogCount; i++)
                {
                    // Analog values are read as signed 32-bit integers in BitConverter's platform
                    // byte order.
                    sample.AValues[i] = BitConverter.ToInt32(buffer, startByte);
                    startByte += 4;
                }
                for (int i = 0; i < dWords; i++)
                {
                    var val = BitConverter.ToInt16(buffer, startByte);
                    startByte += 2;

                    int bitPos = 0;
                    for (int k = i * WordLength; k < (i + 1) * WordLength; k++)
                    {
                        if (k < _digitalCount)
                        {
                            var dVal = (val & (1 << bitPos++)) != 0;
                            sample.DValues[k] = dVal;
                        }
                    }
                }
                return sample;
            }

            if (buffer[bytesRead - 1] == (char)26)
            {
                _currentStreamIndex++;
                if (_currentStreamIndex < _fileStreams.Length)
                {
                    return ReadNextSample();
                }
                return null;
            }

            throw new InvalidOperationException(string.Format(Resources.InvalidOperation_NotEnoughBytesInSample, bytesPerRecord, bytesRead));
        }

        /// <summary>
        /// Метод чтения бинарного файла с плавающей точкой
        /// </summary>
        /// <returns>Семпл</returns>
        private DataSample ReadFloat32()
        {
            var stream = _fileStreams[_currentStreamIndex];
            int dWords = (int)Math.Ceiling(_digitalCount / (double)WordLength);  // количество двухбайтных слов в записи
            // The record layout matches ReadBinary32, but the analog bytes are read as IEEE
            // single-precision floats.
            int bytesPerRecord = 4 + 4 + 4 * _analogCount + 2 * dWords;
            var buffer = new byte[bytesPerRecord];
            int bytesRead = stream.Read(buffer, 0, bytesPerRecord);

            if (bytesRead == 0)
            {
                _currentStreamIndex++;
                if (_currentStreamIndex < _fileStreams.Length)
                {
                    return ReadNextSample();
                }
                return null;  // the end of the file stream has been reached
            }

            if (bytesRead == bytesPerRecord)
            {
                var sample = new DataSample(_analogCount, _digitalCount);

                int startByte = 0;
                sample.N = BitConverter.ToInt32(buffer, startByte);
                startByte += 4;
                sample.Timestamp = BitConverter.ToInt32(buffer, startByte);
                startByte += 4;
                for (int i = 0; i < _analogCount; i++)
                {
                    // The float value goes into AValues unchanged. Load applies A and B
                    // afterwards.
                    sample.AValues[i] = BitConverter.ToSingle(buffer, startByte);
                    startByte += 4;
                }
                for (int i = 0; i < dWords; i++)
                {
                    var val = BitConverter.ToInt16(buffer, startByte);
                    startByte += 2;

                    int bitPos = 0;
                    for (int k = i*WordLength; k < (i + 1)*WordLength; k++)
                    {
                        if (k < _digitalCount)
                        {
                            var dVal = (val & (1 << bitPos++)) != 0;
                            sample.DValues[k] = dVal;
                        }
                    }
                }
                return sample;
            }
            
            // A short read ending in 26 ends this file, as in ReadBinary.
            if (buffer[bytesRead - 1] == (char)26)
            {
                _currentStreamIndex++;
                if (_currentStreamIndex < _fileStreams.Length)
                {
                    return ReadNextSample();
                }
                return null;
            }

            throw new InvalidOperationException(string.Format(Resources.InvalidOperation_NotEnoughBytesInSample, bytesPerRecord, bytesRead));
        }
    }
}
