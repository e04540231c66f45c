/*
 * Presents one output signal of an SV ASDU as bindable properties for a settings grid, and reads
 * and writes that signal's bits in the ASDU masks. Each setter edits a mask through the SV
 * service, writes it to the ASDU, and copies it to the child and owner reservation ASDUs when they
 * exist, so reservation partners keep the same settings. TypeBox checks network traffic and the
 * signal count of the owning block before it changes the enabled-type mask, then asks the owner
 * view model to update. The signal type comes from the sensor index offset by the data set type,
 * and it decides whether LSB settings use the current or the voltage dictionary.
 */
namespace Arm4.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows;

    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks.SV;
    using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
    using Melrevio.CZGLib.LZG2.Blocks.SV;
    using Melrevio.CZGLib.Properties;

    /// <summary>
    /// ViewModel для одного сенсора выходного сигнала SV
    /// </summary>
    internal class SVSensorOutputViewModel : ViewModelBase<SvAsduValuesViewModel>
    {
        #region fields

        /// <summary>
        /// Validation service
        /// </summary>
        private ICzgSvValidationService _czgSvValidationService;

        /// <summary>
        /// Signal service
        /// </summary>
        private ICzgSvService _czgSvService;

        /// <summary>
        /// Точка входа в блок СВ по сигналам
        /// </summary>
        private CzgSvSensorOutput _svSensorOutput;

        /// <summary>
        /// Действие для обновления сенсоров
        /// </summary>
        private Action _updateSensorOutput;

        /// <summary>
        /// Все ASDU в блоке
        /// </summary>
        private CzgSvBlockASDU _svBlockAsdu;

        // Config
        private CzgConfig2 _czgConfig;

        // SvAsduValuesViewModel
        private SvAsduValuesViewModel _ownerSvAsduValuesViewModel;

        /// <summary>
        /// Backing field for whether the signal is wired into an analog output channel; its value
        /// comes from the constructor argument.
        /// </summary>
        private bool _isSignalConnectedInAnalogOutputs;
        public bool IsSignalConnectedInAnalogOutputs
        {
            get => _isSignalConnectedInAnalogOutputs;
        
            set
            {
                // Raises PropertyChanged only on a real change, so passing false to a fresh
                // instance raises nothing.
                if (IsSignalConnectedInAnalogOutputs == value)
                {
                    return;
                }
                _isSignalConnectedInAnalogOutputs = value;
                OnPropertyChanged(nameof(IsSignalConnectedInAnalogOutputs));
            }
        }
        #endregion // fields

        #region ctor

        /// <summary>
        /// Все блоки СВ сенсоров 
        /// </summary>
        public IEnumerable<CzgSvBlock> AllSvBlocks => _czgConfig.BlockList.SVSensorBlocks;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="czgConfig"> Конфигурация УГО </param>
        /// <param name="sensor"> Точка входа в блок СВ по сигналам </param>
        /// <param name="updateSensorOutput"> Действие для обновления сенсоров </param>
        /// <param name="czgSvValidationService"> Сервис валидации </param>
        /// <param name="czgSvService"> Сигнал сервис</param>
        /// <param name="ownerSvAsduValuesViewModel">Родительская вью модель</param>
        /// <param name="isSignalConnectedInAnalogOutputsValue">Флаг заведенности сигнала в канал</param>
        public SVSensorOutputViewModel(
            CzgConfig2 czgConfig, 
            CzgSvSensorOutput sensor, 
            Action updateSensorOutput, 
            ICzgSvValidationService czgSvValidationService, 
            ICzgSvService czgSvService,
            SvAsduValuesViewModel ownerSvAsduValuesViewModel,
            bool isSignalConnectedInAnalogOutputsValue
            )
        {
            _czgConfig = czgConfig;
            _svSensorOutput = sensor;
            _updateSensorOutput = updateSensorOutput;
            _czgSvValidationService = czgSvValidationService;
            _ownerSvAsduValuesViewModel = ownerSvAsduValuesViewModel;
            // Caches the sensor's ASDU at construction; the setters below write masks through this
            // cached reference.
            _svBlockAsdu = sensor.ASDU;
            _czgSvService = czgSvService;

            IsSignalConnectedInAnalogOutputs = isSignalConnectedInAnalogOutputsValue;
        }

        /// <summary>
        /// Raises PropertyChanged for every public property found by reflection, including the item
        /// lists, so all bindings on this row re-read their values.
        /// </summary>
        public void notifyPropertiesChanged()
        {
            var properties = GetType().GetProperties();
            foreach (var prop in properties)
            {
                OnPropertyChanged(prop.Name);
            }
        }

        #endregion // ctor

        #region Public interface

        /// <summary>
        /// Item index property.
        /// </summary>
        public int Index =>
            _svSensorOutput.Index + 1;

        /// <summary>
        /// Type property.
        /// </summary>
        public string Type =>
            TypeOfIndex.ToString();

        /// <summary>
        /// TypeOfIndex property.
        /// </summary>
        public CzgFeaturesSv.SignalTypes TypeOfIndex =>
            (CzgFeaturesSv.SignalTypes)(
            _svSensorOutput.ASDU.DataSetType == SVDataSetType.SFCM ?
                _svSensorOutput.Index + 8 :
                _svSensorOutput.ASDU.DataSetType == SVDataSetType.IMOS ?
                    _svSensorOutput.Index + 9 :
                    _svSensorOutput.ASDU.DataSetType == SVDataSetType.ADSEQ || _svSensorOutput.ASDU.DataSetType == SVDataSetType.ADSEC ?
                        _svSensorOutput.Index + 4 :
                        _svSensorOutput.Index);

        /// <summary>
        /// TypeBoxItems property.
        /// </summary>
        public IEnumerable<ComboboxItemModel<CzgFeaturesSv.SignalTypes>> TypeBoxItems =>
            new List<ComboboxItemModel<CzgFeaturesSv.SignalTypes>>
            {
                new ComboboxItemModel<CzgFeaturesSv.SignalTypes>(Features.None, CzgFeaturesSv.SignalTypes.None),
                new ComboboxItemModel<CzgFeaturesSv.SignalTypes>(Type, TypeOfIndex)
            };

        /// <summary>
        /// TypeBox property.
        /// </summary>
        public CzgFeaturesSv.SignalTypes TypeBox
        {
            // TypeOfIndex offsets the index by data set type: SFCM adds 8, IMOS adds 9, ADSEQ or
            // ADSEC add 4, and others add nothing. For example, index 2 in an IMOS ASDU gives type
            // value 11. The getter shows that type only while the signal is enabled, and None
            // otherwise.
            get => _svSensorOutput.CheckEnableSignal() ? TypeOfIndex : CzgFeaturesSv.SignalTypes.None;

            set
            {
                // Counts the enabled signals across the rows of the selected ASDU before this
                // change; the null-conditional chain counts a null row or sensor as disabled.
                var countOfSignal = _ownerSvAsduValuesViewModel.SelectedItem.ASDUList.Count(s => s?._svSensorOutput?.CheckEnableSignal() == true);

                // The last enabled signal cannot be switched off: when exactly one is enabled,
                // choosing None is ignored.
                if (value == CzgFeaturesSv.SignalTypes.None && countOfSignal == 1)
                {
                    return;
                }

                // Traffic is checked against the count the change would give: one more for any
                // type, one fewer for None. For example, with 3 enabled, choosing None checks 2.
                // On failure an error is shown and the masks stay as they are.
                if (!_czgSvValidationService.ValidationTraffiсInBlockWhenSensorOutputsChanged(_ownerSvAsduValuesViewModel.SelectedItem.SVBlockASDU.OwnerBlock, _ownerSvAsduValuesViewModel.SelectedItem.SVBlockASDU, countOfSignal + (value != CzgFeaturesSv.SignalTypes.None ? 1 : -1)))
                {
                    Message.Error(string.Format(Resources.TheMaximumNetworkTrafficForBlockHasBeenExceeded, _ownerSvAsduValuesViewModel.SelectedItem.SVBlockASDU.OwnerBlock.Name, CzgFeaturesSv.MaxNetworkTrafficInBlock));
                    return;
                }

                // The block's signal-count limit is checked only when enabling, so choosing None
                // skips it.
                if (value != CzgFeaturesSv.SignalTypes.None && !_czgSvValidationService.ValidationChangeSensorOutputType(_ownerSvAsduValuesViewModel.SelectedItem.SVBlockASDU.OwnerBlock))
                {
                    Message.Error(Resources.TheMaximumNumberOfSignalsHasBeenExceeded);
                    return;
                }

                // Both masks are copied to locals; the service edits only the enable mask through
                // ref, and the type mask is written back as read.
                ushort typeChannelMaskEnable = _svSensorOutput.ASDU.TypeChannelMaskEnable;
                ushort typeChannelMask = _svSensorOutput.ASDU.TypeChannelMask;

                _czgSvService.SetTypeChannelEnabledMask(ref typeChannelMaskEnable, _svSensorOutput.Index, value);



                // Writes to the cached ASDU first, then to each reservation partner, so all of
                // them hold the same masks.
                _svBlockAsdu.TypeChannelMaskEnable = typeChannelMaskEnable;
                _svBlockAsdu.TypeChannelMask = typeChannelMask;

                if (_svBlockAsdu.ChildReservationSv != null)
                {
                    _svBlockAsdu.ChildReservationSv.TypeChannelMaskEnable = typeChannelMaskEnable;
                    _svBlockAsdu.ChildReservationSv.TypeChannelMask = typeChannelMask;
                }

                if (_svBlockAsdu.OwnerReservationSv != null)
                {
                    _svBlockAsdu.OwnerReservationSv.TypeChannelMaskEnable = typeChannelMaskEnable;
                    _svBlockAsdu.OwnerReservationSv.TypeChannelMask = typeChannelMask;
                }
                // Asks the owner view model to update after the masks change, then re-announces
                // Type on this row.
                _ownerSvAsduValuesViewModel.ForceUpdate();

                OnPropertyChanged(nameof(Type));
                
            }
        }

        /// <summary>
        /// FilterChannelType property.
        /// </summary>
        public uint FilterChannelType
        {
            get
            {
                var channelMask = _svSensorOutput.ASDU.FilterChannelMask;

                // Two bits per signal: index 3 reads bits 6 and 7, so a mask of 0b1100_0000 gives
                // 3. The result, 0 to 3, matches the four FilterChannelTypeItems values.
                return (channelMask >> (_svSensorOutput.Index * 2)) & 3;
            }

            set
            {
                var channelMask = _svSensorOutput.ASDU.FilterChannelMask;
                // The service places the value at this bit offset in the local copy, which then
                // goes to the cached ASDU and the reservation partners; no PropertyChanged is
                // raised here.
                var offset = _svSensorOutput.Index * 2;

                _czgSvService.SetFilterChannelTypeMask(ref channelMask, offset, value);

                _svBlockAsdu.FilterChannelMask = channelMask;
                if (_svBlockAsdu.ChildReservationSv != null)
                {
                    _svBlockAsdu.ChildReservationSv.FilterChannelMask = channelMask;
                }

                if (_svBlockAsdu.OwnerReservationSv != null)
                {
                    _svBlockAsdu.OwnerReservationSv.FilterChannelMask = channelMask;
                }
            }
        }

        /// <summary>
        /// FilterChannelTypeItems property.
        /// </summary>
        public IEnumerable<ComboboxItemModel<int>> FilterChannelTypeItems =>
            new List<ComboboxItemModel<int>>
            {
                new ComboboxItemModel<int>(Cfg.Properties.Resources.FilterChannelNotUse, 0),
                new ComboboxItemModel<int>(Cfg.Properties.Resources.FilterChannelHighSpeed, 1),
                new ComboboxItemModel<int>(Cfg.Properties.Resources.FilterChannelHigherHarmonic, 2),
                new ComboboxItemModel<int>(Cfg.Properties.Resources.FilterChannelMediumValue, 3)
            };

        /// <summary>
        /// LeastSignificantBitType property.
        /// </summary>
        public string LeastSignificantBitType
        {
            get => _czgSvService.Amperage.Contains(TypeOfIndex) ? _czgSvService.LsbIDictionary[_svSensorOutput.ASDU.LsbI] : _czgSvService.LsbUDictionary[_svSensorOutput.ASDU.LsbU];

            set
            {
                // The value is looked up in the dictionary that matches the signal's type before
                // it is stored.
                var valueByKeyLsbType = _czgSvService.Amperage.Contains(TypeOfIndex)
                    ? _czgSvService.LsbIDictionary[value]
                    : _czgSvService.LsbUDictionary[value];

                // The same Amperage test picks the field, so a current-type signal never changes
                // LsbU and a voltage-type signal never changes LsbI.
                if (_czgSvService.Amperage.Contains(TypeOfIndex))
                {
                    _svSensorOutput.ASDU.LsbI = valueByKeyLsbType;

                    if (_svBlockAsdu.ChildReservationSv != null)
                    {
                        _svBlockAsdu.ChildReservationSv.LsbI = valueByKeyLsbType;
                    }

                    if (_svBlockAsdu.OwnerReservationSv != null)
                    {
                        _svBlockAsdu.OwnerReservationSv.LsbI = valueByKeyLsbType;
                    }
                }
                else
                {
                    _svSensorOutput.ASDU.LsbU = valueByKeyLsbType;

                    if (_svBlockAsdu.ChildReservationSv != null)
                    {
                        _svBlockAsdu.ChildReservationSv.LsbU = valueByKeyLsbType;
                    }

                    if (_svBlockAsdu.OwnerReservationSv != null)
                    {
                        _svBlockAsdu.OwnerReservationSv.LsbU = valueByKeyLsbType;
                    }
                }

                // After storing, the row re-announces the LSB and invokes the update action
                // supplied to the constructor.
                OnPropertyChanged(nameof(LeastSignificantBitType));
                _updateSensorOutput();
            }
        }

        /// <summary>
        /// LeastSignificantBitTypeItems property.
        /// </summary>
        public List<ComboboxItemModel<string>> LeastSignificantBitTypeItems
        {
            get
            {
                List<ComboboxItemModel<string>> valueList;
                if (!_czgSvService.Amperage.Contains(TypeOfIndex))
                {
                    valueList = new List<ComboboxItemModel<string>>();
                    valueList.Add(new ComboboxItemModel<string>(
                        _czgSvService.LsbUDictionary[1], _czgSvService.LsbUDictionary[1]));
                }
                else
                {
                    valueList = new List<ComboboxItemModel<string>>();
                    valueList.Add(new ComboboxItemModel<string>(
                        _czgSvService.LsbIDictionary[1], _czgSvService.LsbIDictionary[1]));
                    valueList.Add(new ComboboxItemModel<string>(
                        _czgSvService.LsbIDictionary[2], _czgSvService.LsbIDictionary[2]));
                }

                return valueList;
            }
        }

        /// <summary>
        /// Вид сигнала - мгновенное или постоянное значение
        /// </summary>
        public bool IsConstant
        {
            get
            {
                // If the LZG configuration has no data set entry for this ASDU's data set type,
                // the signal reads as not constant.
                LzgSVDataSetValue dataSet =
                    _czgConfig.LZGConfig.SVDataSetValueList.FirstOrDefault(
                        ds => ds.DataSetType == _svSensorOutput.ASDU.DataSetType);
                if (dataSet == null)
                {
                    return false;
                }

                ushort fullmask = _svSensorOutput.ASDU.FullMask;
                // One bit per signal in FullMask: index 4 tests 1 << 4 = 16, so a FullMask of
                // 0x0010 reads true.
                return (fullmask & (1 << _svSensorOutput.Index)) > 0;
            }
            set
            {
                // With no ASDU the setter does nothing and raises no notification.
                if (_svSensorOutput.ASDU == null)
                {
                    return;
                }

                ushort current = _svSensorOutput.ASDU.CurrentMask;
                ushort voltage = _svSensorOutput.ASDU.VoltageMask;

                // The service updates the current and voltage masks for this index and data set
                // type.
                _czgSvService.SetCurrenAndVoltageMask(ref current, ref voltage, _svSensorOutput.ASDU.DataSetType, _svSensorOutput.Index, value);

                // The masks are written back to the ASDU and both reservation partners only when
                // either one changed.
                if (_svSensorOutput.ASDU.CurrentMask != current || _svSensorOutput.ASDU.VoltageMask != voltage)
                {
                    _svSensorOutput.ASDU.CurrentMask = current;
                    _svSensorOutput.ASDU.VoltageMask = voltage;

                    if (_svBlockAsdu.ChildReservationSv != null)
                    {
                        _svBlockAsdu.ChildReservationSv.CurrentMask = current;
                        _svBlockAsdu.ChildReservationSv.VoltageMask = voltage;
                    }

                    if (_svBlockAsdu.OwnerReservationSv != null)
                    {
                        _svBlockAsdu.OwnerReservationSv.CurrentMask = current;
                        _svBlockAsdu.OwnerReservationSv.VoltageMask = voltage;
                    }
                }

                // PropertyChanged is raised even when neither mask changed, so the binding
                // re-reads the getter.
                OnPropertyChanged(nameof(IsConstant));
            }
        }
        #endregion
    }
}
