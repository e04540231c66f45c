/*
 * Tracks the state of setting write operations and parses a client's setting write request into
 * generic data units. GateSettingWriteTask pairs a BaseTask with its write-operation state.
 * WriteSettingOpParams holds the index of the setting being written, the operation state and the
 * last AsduOfWriteGenericData. WriteSettingCommandInfo.Parse turns the request bytes into a
 * password, a setting count and one GenericDataUnit per setting, each carrying raw bytes, a GIN
 * and decoded typed values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using NLog;

namespace Melrevio.Gate.SettingManager
{
    class GateSettingWriteTask
    {
        public BaseTask Task;
        public GateSettingWriteOpState State = GateSettingWriteOpState.Idle;
        
        public GateSettingWriteTask(BaseTask task)
        {
            Task = task;
        }
    }

    class WriteSettingOpParams
    {
        public AsduOfWriteGenericData LastAsdu
        {
            get; set;
        }
        //Текущий индекс изменяемой уставки
        public int CurrentSettingIndex;
        //Сосотояние работы операции
        public GateSettingWriteOpState ExecutingState = GateSettingWriteOpState.Idle;
    }

    class WriteSettingCommandInfo
    {
        List<GenericDataUnit> _dataUnits = new List<GenericDataUnit>();

        public ushort Password { get; set; }
        public int CountSettings { get; set; }
        public List<GenericDataUnit> DataUnits
        {
            get
            {
                return _dataUnits;
            }
            set
            {
                _dataUnits = value;
            }
        }
        /// <summary>
        /// Layout, read in BitConverter's platform byte order: 2-byte password, 4-byte setting
        /// count, then per setting a 7-byte header (2-byte data type, 1-byte size, 4-byte element
        /// count), the data bytes and 2 GIN bytes. A short or inconsistent request throws
        /// ArgumentException instead of reading past the array.
        /// </summary>
        public static WriteSettingCommandInfo Parse(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            if (data.Length < 6)
                throw new ArgumentException("Setting write request is too short.", "data");

            var info = new WriteSettingCommandInfo();
            info.Password = BitConverter.ToUInt16(data, 0);
            info.CountSettings = BitConverter.ToInt32(data, 2);
            int indexLast = 6;
            
            // A zero or negative count yields no data units.
            for (int i = 0; i < info.CountSettings; i++)
            {
                if (data.Length - indexLast < 7)
                    throw new ArgumentException("Setting write request is truncated.", "data");

                var dataUnit = new GenericDataUnit();

                dataUnit.DataType = (GenericDataType)BitConverter.ToUInt16(data, indexLast);
                dataUnit.DataSize = data[indexLast + 2]; 
                dataUnit.Number = BitConverter.ToInt32(data, indexLast + 3); 
                indexLast += 7;

                int remaining = data.Length - indexLast;
                // Bounding Number by the bytes left rejects impossible counts early and keeps the
                // length product well inside long.
                if (dataUnit.Number < 0 || dataUnit.Number > remaining)
                    throw new ArgumentException("Setting write request has an invalid element count.", "data");

                // For BinaryTime, DataSize counts bits and is rounded up to bytes; for other types
                // it counts bytes. Example: UnsignedInteger with DataSize 2 and Number 3 needs 6
                // data bytes plus 2 GIN bytes, 8 in all. BinaryTime with DataSize 56 needs 7 bytes
                // per element.
                long requiredLength = (dataUnit.DataType == GenericDataType.BinaryTime ? (long)Math.Ceiling(((double)dataUnit.DataSize / 8)) : dataUnit.DataSize) * (long)dataUnit.Number;
                if (requiredLength + 2 > remaining)
                    throw new ArgumentException("Setting write request is truncated.", "data");

                // Fits in int because the check above bounds it by remaining.
                int dataLength = (int)requiredLength;

                dataUnit.Data = new ReadOnlyCollection<byte>(
                                    data.Skip(indexLast).Take(dataLength).ToList()
                                    );

                // The two bytes right after the data form the GIN.
                dataUnit.Gin = new GIN(data[indexLast + dataLength], data[indexLast + 1 + dataLength]);
                dataUnit.Kind = KindOfDescription.ActualValue;

                var tData = new List<object>();

                for (int j = 0; j < dataUnit.Number;j++ )
                    switch (dataUnit.DataType)
                    {
                        case GenericDataType.UnsignedInteger:
                        case GenericDataType.SignedInteger:
                        case GenericDataType.BinaryTime:
                            // Each element gets an equal slice of dataLength / Number bytes; in
                            // the example above, slices of 2 bytes at offsets 0, 2 and 4.
                            tData.AddRange(IEC103BitConverter.ToGenericDataType(new ReadOnlyCollection<byte>(dataUnit.Data.Skip(j * (dataLength / dataUnit.Number)).Take(dataLength / dataUnit.Number).ToList()), 1, dataUnit.DataType, (int)dataUnit.DataSize)
                                .Cast<object>()
                                .ToArray());
                            break;
                        case GenericDataType.Single:
                            // Reads a 4-byte float at j * DataSize within Data; data types not
                            // listed in this switch get no typed values.
                            tData.Add(BitConverter.ToSingle(dataUnit.Data.ToArray(), j * dataUnit.DataSize));
                            break;
                    }

                dataUnit.TypedData = new ReadOnlyCollection<object>(tData);

                info.DataUnits.Add(dataUnit);
                // Skips the data and the two GIN bytes to reach the next setting's header.
                indexLast += dataLength + 2;
            }

            return info;
        }
    }
}
