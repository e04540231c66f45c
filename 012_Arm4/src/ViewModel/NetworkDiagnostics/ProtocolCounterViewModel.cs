/*
 * Wraps one protocol counter with its word offset, memory block and client number, slices the
 * counter's bytes from a block's data and formats them as text by counter type. UpdateValue
 * extracts the bytes and ConvertValue turns them into Value, after which a change notification is
 * raised. IsVisible notifies only on a real change.
 */
using static Melrevio.Common.Types;
using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.LZG2;
using Telerik.Windows.Controls;
using Cfg.ArmSybenor;
using Arm4.View;
using Cfg.Modbus;

namespace Arm4.ViewModel.NetworkDiagnostics
{
    /// <summary>
    /// Счетчик протокола
    /// </summary>
    internal class ProtocolCounterViewModel : ViewModelBase
    {
        /// <summary>
        /// Счетчик протокола
        /// </summary>
        public readonly LzgProgramProtocolCounter Counter;

        /// <summary>
        /// Смещение
        /// </summary>
        private readonly int _offset;

        /// <summary>
        /// Регион памяти
        /// </summary>
        public readonly MemBlockNumber Region;

        /// <summary>
        /// Номер клиента
        /// </summary>
        public readonly int ClientNum;

        /// <summary>
        /// Имя
        /// </summary>
        public string Name => Counter.Name;

        /// <summary>
        /// Группа
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Видимый счетчик
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // Equal values return early, so setting visibility repeatedly raises no
                // notification.
                if (_isVisible == value)
                    return;
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Конструктор - Счетчик протокола
        /// </summary>
        /// <param name="counter">Счетчик протокола</param>
        /// <param name="group">Имя группы</param>
        /// <param name="offset">Смещение</param>
        /// <param name="region">Регион памяти</param>
        /// <param name="clientNum">Номер клиента</param>
        public ProtocolCounterViewModel(LzgProgramProtocolCounter counter, string group, int offset,
            MemBlockNumber region, int clientNum = 0)
        {
            // offset is in 16-bit words from the start of the block data; region tags the counter
            // as block 1 or block 2.
            Counter = counter;
            Group = group;
            _offset = offset;
            Region = region;
            ClientNum = clientNum;
        }

        /// <summary>
        /// Обновить
        /// </summary>
        public void UpdateValue(byte[] bytes)
        {
            // Offsets and sizes are in 16-bit words, so both are doubled to bytes: offset 5 and
            // Type.Size 2 skip 10 bytes and take 4. Data shorter than that yields fewer bytes, and
            // the conversion then mostly falls back to an empty string.
            var valueBytes = bytes.Skip(_offset << 1).Take(Counter.Type.Size << 1).ToArray();
            Value = ConvertValue(valueBytes);
            // Value is a plain auto-property, so the notification is raised here by hand.
            OnPropertyChanged("Value");
        }

        /// <summary>
        /// Перевод значения
        /// </summary>
        protected virtual string ConvertValue(byte[] valueBytes)
        {
            // The empty string is the result for unlisted types and for any conversion that
            // throws.
            var outValue = string.Empty;
            try
            {
                switch (Counter.Type.Key)
                {
                    // BitConverter reads in machine byte order. UInt and Int use 2 bytes, ULong
                    // and Long 4, Time and DateTime 8, and Boolean 1, where any nonzero byte means
                    // True.
                    case LzgNetCounterType.UInt:
                        outValue = BitConverter.ToUInt16(valueBytes, 0).ToString();
                        break;
                    case LzgNetCounterType.Int:
                        outValue = BitConverter.ToInt16(valueBytes, 0).ToString();
                        break;
                    case LzgNetCounterType.ULong:
                        outValue = BitConverter.ToUInt32(valueBytes, 0).ToString();
                        break;
                    case LzgNetCounterType.Long:
                        outValue = BitConverter.ToInt32(valueBytes, 0).ToString();
                        break;
                    case LzgNetCounterType.Float:
                        outValue = BitConverter.ToSingle(valueBytes, 0).ToString(CultureInfo.CurrentCulture);
                        break;
                    // Date bytes are BCD; a failure here is caught locally and gives an empty
                    // string.
                    case LzgNetCounterType.Date:
                        try
                        {
                            outValue = Melrevio.UUtils.Utils.BCDByteArrayToDateTime(valueBytes).ToString("G", CultureInfo.CurrentCulture);
                        }
                        catch (Exception)
                        {
                            outValue = string.Empty;
                        }
                        break;
                    case LzgNetCounterType.Time:
                        // The 64-bit value is a sample count, turned into time by the configured
                        // working frequency read through a static reference to the main view
                        // model.
                        outValue = Melrevio.UUtils.DspHelper.SamplesDsp2Time(BitConverter.ToInt64(valueBytes, 0), 0.0f,
                            MainViewModel.T200Static.Config.WorkingFrequency.Frequency)
                            .ToString("G", CultureInfo.CurrentCulture);
                        break;
                    case LzgNetCounterType.IpAddress:
                        // IPAddress accepts only 4 or 16 bytes; other lengths throw and leave the
                        // value empty.
                        outValue = new System.Net.IPAddress(valueBytes).ToString();
                        break;
                    case LzgNetCounterType.Boolean:
                        outValue = BitConverter.ToBoolean(valueBytes, 0).ToString();
                        break;
                    case LzgNetCounterType.DateTime:
                        outValue = DateTime.FromBinary(BitConverter.ToInt64(valueBytes, 0)).ToString("G", CultureInfo.CurrentCulture);
                        break;
                    case LzgNetCounterType.Hex:
                        // Bytes are shown as dash-separated hex pairs, e.g. "0A-FF".
                        outValue = BitConverter.ToString(valueBytes);
                        break;
                    case LzgNetCounterType.String:
                        {
                            // Decoded with Encoding.Default; zero bytes become '\0' characters in
                            // the text.
                            outValue = System.Text.Encoding.Default.GetString(valueBytes);
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
            return outValue;
        }

        /// <summary>
        /// Counters start visible until set otherwise.
        /// </summary>
        private bool _isVisible = true;
    }
}
