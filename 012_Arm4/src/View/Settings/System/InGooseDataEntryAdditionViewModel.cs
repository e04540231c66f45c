/*
 * Backs a form that chooses a data entry type and a count to add to an InGoosePacketSettings, and
 * validates the count through IDataErrorInfo. The constructor narrows the selectable types by
 * CzgVersion and by configuration flags. When the configuration has a GOOSE size section, it also
 * precomputes a per-type maximum from the packet and drops types that would allow none. MaxCount
 * combines that per-type limit with the caller's cap, and changing DataType re-announces both
 * limits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Interactivity;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Telerik.Windows.Controls;
using Cfg.Properties;

namespace Arm4.View.Settings.System;

public class InGooseDataEntryAdditionViewModel : ViewModelBase, IDataErrorInfo
{
    private readonly bool _calcMode;
    private readonly Dictionary<InGoosePacketDataEntryType, int> _maxSizeDictionary;
    private InGoosePacketDataEntryType _dataType;

    public InGooseDataEntryAdditionViewModel(InGoosePacketSettings inGoosePacket, int maxCount, bool allowNoneType)
    {
        _maxCount = maxCount;

        // BCD and Dint are never offered; the checks below narrow the remaining enum values
        // further.
        List<InGoosePacketDataEntryType> availableTypes = Enum.GetValues(typeof(InGoosePacketDataEntryType))
            .Cast<InGoosePacketDataEntryType>()
            .Where(t => t != InGoosePacketDataEntryType.BCD && t != InGoosePacketDataEntryType.Dint)
            .ToList();
        if (MainViewModel.T200Static.Config.CzgVersion < "4.5.0.2") availableTypes.RemoveAll(x => x == InGoosePacketDataEntryType.Gs32);
        if (!MainViewModel.T200Static.Cfg7109And8002) availableTypes.RemoveAll(x => x == InGoosePacketDataEntryType.Dummy);
        if (!allowNoneType) availableTypes.RemoveAll(x => x == InGoosePacketDataEntryType.none);
        // AvailableDataTypes is the same list instance, so the RemoveAll calls in calc mode also
        // shrink what the view sees.
        AvailableDataTypes = availableTypes;
        InGoosePacketDataEntryType defaultType = MainViewModel.T200Static.Config.CzgVersion < "4.5.0.2" ? InGoosePacketDataEntryType.Integer : InGoosePacketDataEntryType.Gs32;

        _calcMode = MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection;
        if (_calcMode)
        {
            _maxSizeDictionary = new Dictionary<InGoosePacketDataEntryType, int>();
            foreach (InGoosePacketDataEntryType type in AvailableDataTypes)
            {
                // The dictionary gets a key for every type still selectable at this point, and
                // MaxCount reads it later.
                _maxSizeDictionary.Add(type, inGoosePacket.CalcDataEntriesMaxCountByType(type));
            }
            // The loop walks a copy because its body removes items from the list itself;
            // enumerating the list directly would throw.
            foreach (InGoosePacketDataEntryType type in AvailableDataTypes.ToList())
            {
                if (_maxSizeDictionary[type] == 0)
                    availableTypes.RemoveAll(x => x == type);
            }
            // If the preferred default was dropped, the first remaining type is used; First()
            // throws when every type had a zero limit.
            if (!availableTypes.Contains(defaultType))
                defaultType = availableTypes.First();
        }

        // The default is set through the property so that MaxCount and its text are announced for
        // the chosen type.
        DataType = defaultType;
        UpdateMaxCount();
    }

    public IList<InGoosePacketDataEntryType> AvailableDataTypes { get; }

    public InGoosePacketDataEntryType DataType
    {
        get => _dataType;
        set
        {
            _dataType = value;
            UpdateMaxCount();
            OnPropertyChanged(() => DataEntryCount);
        }
    }

    private int _dataEntryCount = 1;

    public int DataEntryCount
    {
        get => _dataEntryCount;
        set
        {
            _dataEntryCount = value;
        }
    }

    private readonly int _maxCount;

    public int MaxCount
    {
        get
        {
            if (!_calcMode)
                return _maxCount;
            // Example: a cap of 10 and a type limit of 4 give 4.
            return Math.Min(_maxSizeDictionary[DataType], _maxCount);
        }
    }

    public string MaxCountText => string.Format(Resources.QuantityUpTo, MaxCount);


    /// <summary>
    /// Error always carries the range text; the indexer decides whether DataEntryCount is actually
    /// out of range.
    /// </summary>
    public string Error => string.Format(Resources.NumberOfElementsAddedOutOfRange, 1, MaxCount);

    public string this[string columnName]
    {
        get
        {
            var result = string.Empty;

            if (columnName == nameof(DataEntryCount))
            {
                // Valid counts run from 1 to MaxCount inclusive. With MaxCount 4, the values 0 and
                // 5 produce the message, while 1 through 4 give an empty string.
                if (DataEntryCount < 1 || DataEntryCount > MaxCount)
                    result = string.Format(Resources.NumberOfElementsAddedOutOfRange, 1, MaxCount);
            }

            return result;
        }
    }

    void UpdateMaxCount()
    {
        OnPropertyChanged(nameof(MaxCount));
        OnPropertyChanged(nameof(MaxCountText));
    }
}
