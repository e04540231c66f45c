/*
 * OscilInfo carries one found cfg file with its trigger time, time offset and owning device, and
 * is built by the producer from the parsed cfg. Pattern is the serializable, observable settings
 * of one union job: device list, trigger-time window, waiting period, output folder, encoding,
 * format and ordering. Only the properties with backing fields raise PropertyChanged; the
 * auto-properties change silently.
 */
using Comtrade;
using System;
using System.IO;
using AutoUnionOscilCore.ViewModel;

namespace AutoUnionOscilCore.Model
{
    /// <summary>
    /// Key is TriggerTime when grouping; FileInfo.CreationTime is what the staleness and waiting
    /// checks measure.
    /// </summary>
    public class OscilInfo
    {
        public FileInfo FileInfo { set; get; }
        public Timestamp TriggerTime { set; get; }
        public TimeOffset TimeOffset { set; get; }
        public DeviceInfo DeviceInfo { set; get; }
    }

    [Serializable]
    public class Pattern : ObservableObject
    {
        /// <summary>
        /// Inclusive bounds enforced by the DeviceInfoCountToAdd setter.
        /// </summary>
        private const int DevicesToAddMinCount = 1;
        private const int DevicesToAddMaxCount = 999;
        private int _deviceInfoCountToAdd;
        private string _name;
        private int _signalDifferenceTime;
        private int _waitingPeriod;
        private string _resultOscillogramFolder;

        /// <summary>
        /// Assigning through the setter runs the range check and notification; the defaults are an
        /// empty device list, UTF8 output and the CfgDat format.
        /// </summary>
        public Pattern()
        {
            DeviceInfoCountToAdd = DevicesToAddMinCount;
            Devices = new System.Collections.ObjectModel.ObservableCollection<DeviceInfo>();
            OutputEncoding = SupportedEncodings.UTF8;
            SaveFormatUnionOscill = ComtradeFile.CfgDat;
        }

        public System.Collections.ObjectModel.ObservableCollection<DeviceInfo> Devices { set; get; }
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                NotifyPropertyChanged(nameof(Name));
            }
        }

        public int DeviceInfoCountToAdd
        {
            get
            {
                return _deviceInfoCountToAdd;
            }
            set
            {
                // For example 0 or 1000 throws ArgumentOutOfRangeException and leaves the stored
                // value unchanged.
                if (value < DevicesToAddMinCount)
                    throw new ArgumentOutOfRangeException(nameof(value), $"Количество добавляемых устройств не может быть меньше {DevicesToAddMinCount}.");
                if (value > DevicesToAddMaxCount)
                    throw new ArgumentOutOfRangeException(nameof(value), $"Количество добавляемых устройств не может быть больше {DevicesToAddMaxCount}.");

                _deviceInfoCountToAdd = value;
                NotifyPropertyChanged(nameof(DeviceInfoCountToAdd));
            }
        }

        /// <summary>
        /// Время в миллисекундах, в пределах которого ищутся триггерные осциллограммы из разных устройств.
        /// </summary>
        public int SignalDifferenceTime
        {
            // The producer uses this as a plus-or-minus window in milliseconds around a group's
            // first trigger time; the setter does not validate it.
            get => _signalDifferenceTime;
            set
            {
                _signalDifferenceTime = value;
                NotifyPropertyChanged(nameof(SignalDifferenceTime));
            }
        }

        public int WaitingPeriod
        {
            // The producer reads this as seconds, both for expiring old files and for releasing
            // incomplete groups.
            get => _waitingPeriod;
            set
            {
                _waitingPeriod = value;
                NotifyPropertyChanged(nameof(WaitingPeriod));
            }
        }

        public string ResultOscillogramFolder
        {
            // The producer's log file is created in this folder, named after the pattern.
            get => _resultOscillogramFolder;
            set
            {
                _resultOscillogramFolder = value;
                NotifyPropertyChanged(nameof(ResultOscillogramFolder));
            }
        }

        /// <summary>
        /// Auto-properties, so changing them does not raise PropertyChanged.
        /// </summary>
        public SupportedEncodings OutputEncoding { set; get; }

        public ComtradeFile SaveFormatUnionOscill { set; get; }

        public bool UseMinFrequency { set; get; }


        /// <summary>
        /// Если true, то осциллограммы упорядочиваются по времени срабатывания (TriggerTime)
        /// Иначе по порядку устройств в шаблоне
        /// </summary>
        public bool SortingWaveTriggering { get; set; }
    }
}
