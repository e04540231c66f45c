using System;
using System.Collections.Generic;
using System.IO;
using Melrevio.Registrator.TermainalRegistratorReader;

namespace Melrevio.Registrator.MeasurementLoggerReader
{
    /// <summary>
    /// One measurement log journal: a 32-byte header, trigger tables, measurement tables, a
    /// last-index field, then the entries.
    /// </summary>
    public class MeasurementLogFile
    {
        #region Нужны для расчёта позиций в зависимости от количества триггеров и измерений (последние два числа определены на момент составления кода)

        /// <summary>
        /// Скольким байтам равна одна таблица TriggerSettings
        /// </summary>
        protected virtual int TriggerBufferSize => 10;

        /// <summary>
        /// Скольким байтам равна одна таблица MeasurementSettings
        /// </summary>
        protected virtual int MeasurementBufferSize => 4;

        /// <summary>
        /// Сколько байт отведено под хедер
        /// </summary>
        protected virtual int HeaderBufferSize => 32;

        /// <summary>
        /// Сколько байт отведено под "последний индекс лога"
        /// </summary>
        protected virtual int LastLogIndexBufferSize => 2;

        #endregion

        /// <summary>
        /// Путь к файлу журнала
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Хедер
        /// </summary>
        public MeasurementLogFileHeader Header { get; private set; }

        /// <summary>
        /// Индекс актуальной записи
        /// </summary>
        public int LastLogDataIndex { get; private set; }

        #region Данные с устройства

        #region Настройка триггеров

        /// <summary>
        /// Настройки триггера записи в лог реального времени
        /// </summary>
        public readonly List<MeasurementLogFileTriggerSetting> TriggerSettings =
            new List<MeasurementLogFileTriggerSetting>();

        #endregion

        #region Настройка записываемых измерений

        /// <summary>
        /// Настройки записываемых измерений
        /// </summary>
        public readonly List<MeasurementLogFileMeasurementSetting> MeasurementSettings =
            new List<MeasurementLogFileMeasurementSetting>();

        #endregion

        #region Записи сжатки

        /// <summary>
        /// Данные лога (записи сжатки)
        /// </summary>
        public readonly List<MeasurementLogFileData> LogEntries = new List<MeasurementLogFileData>();

        #endregion

        #endregion

        /// <param name="path">Путь к файлу журнала</param>
        public MeasurementLogFile(string path)
        {
            FileName = path;
        }

        /// <summary>
        /// Загружает хедер и данные с устройства
        /// </summary>
        /// <param name="path"></param>
        public virtual void Load(string path)
        {
            // Load reads the header, the trigger and measurement tables, the last index and the
            // entries.
            using (var br = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                LoadHeader(br);
                LoadTriggersSettings(br);
                LoadMeasurementsSettings(br);
                LoadLastLogDataIndex(br);
                LoadMeasurementLogData(br);
            }
        }

        /// <summary>
        /// Загружает хедер
        /// </summary>
        /// <param name="br"></param>
        protected virtual void LoadHeader(BinaryReader br)
        {
            if (br?.BaseStream == null)
                throw new ArgumentNullException(nameof(br.BaseStream));

            // The header is 16 ASCII bytes of format, 8 of version, then two Int32 counts, 32
            // bytes in all.
            br.BaseStream.Seek(0, SeekOrigin.Begin);
            Header = new MeasurementLogFileHeader(
                System.Text.Encoding.ASCII.GetString(br.ReadBytes(16)),
                System.Text.Encoding.ASCII.GetString(br.ReadBytes(8)),
                br.ReadInt32(),
                br.ReadInt32());
        }

        /// <summary>
        /// Загружает таблицы с настойками триггеров
        /// </summary>
        /// <param name="br"></param>
        protected virtual void LoadTriggersSettings(BinaryReader br)
        {
            // Each trigger table is 10 bytes: three bytes, Int16, byte, UInt32.
            br.BaseStream.Seek(HeaderBufferSize, SeekOrigin.Begin);
            for (int i = 0; i < Header.TriggerCount; i++)
                TriggerSettings.Add(new MeasurementLogFileTriggerSetting(br.ReadByte(),
                                                                         br.ReadByte(),
                                                                         br.ReadByte(),
                                                                         br.ReadInt16(),
                                                                         br.ReadByte(),
                                                                         br.ReadUInt32()));
        }

        /// <summary>
        /// Загружает таблицы с настойками записываемых измерений
        /// </summary>
        /// <param name="br"></param>
        protected virtual void LoadMeasurementsSettings(BinaryReader br)
        {
            // Example: 3 triggers put the measurement tables at 32 + 3*10 = 62.
            br.BaseStream.Seek(HeaderBufferSize + Header.TriggerCount * TriggerBufferSize, SeekOrigin.Begin);
            for (int i = 0; i < Header.MeasurementCount; i++)
                MeasurementSettings.Add(new MeasurementLogFileMeasurementSetting(br.ReadByte(),
                                                                                 br.ReadByte(),
                                                                                 br.ReadByte(),
                                                                                 br.ReadByte()));
        }

        /// <summary>
        /// Загружает позицию актуальной записи
        /// </summary>
        /// <param name="br"></param>
        protected virtual void LoadLastLogDataIndex(BinaryReader br)
        {
            // Example: 3 triggers and 2 measurements put the index at 32 + 30 + 8 = 70.
            br.BaseStream.Seek(HeaderBufferSize 
                               + Header.TriggerCount * TriggerBufferSize 
                               + Header.MeasurementCount * MeasurementBufferSize, 
                               SeekOrigin.Begin);
            LastLogDataIndex = br.ReadInt16();
        }

        /// <summary>
        /// Загружает записи сжатки
        /// </summary>
        /// <param name="br"></param>
        protected virtual void LoadMeasurementLogData(BinaryReader br)
        {
            // Entries start after the 2-byte last-index field, at 72 in the example above.
            br.BaseStream.Seek(HeaderBufferSize 
                               + Header.TriggerCount * TriggerBufferSize 
                               + Header.MeasurementCount * MeasurementBufferSize + 
                               LastLogIndexBufferSize, 
                               SeekOrigin.Begin);
            // Entries are read until the end of the file; an incomplete last entry makes
            // BinaryReader throw EndOfStreamException.
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                // Each entry is an 8-byte timestamp, an Int16 trigger index, then one Single for
                // each measurement.
                var logEntry = new MeasurementLogFileData(TimeStamp.FromByteArray(br.ReadBytes(8)).ToDateTime(), br.ReadInt16());
                LogEntries.Add(logEntry);

                for (int i = 0; i < Header.MeasurementCount; i++)
                    logEntry.Data.Add(new LogEntryData(i, br.ReadSingle()));
            }
        }
    }
}
