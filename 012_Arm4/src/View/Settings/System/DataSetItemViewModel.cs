/*
 * Pairs a display name with an SVDataSetType as an item owned by an AsduViewModel. The constructor
 * sets both properties, which stay writable afterwards but raise no change notifications.
 */
using System.Windows.Interactivity;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protocols;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Telerik.Windows.Controls;
using System.ComponentModel;
using Cfg.Properties;

namespace Arm4.View.Settings.System;

class DataSetItemViewModel: ViewModelBase<AsduViewModel>
{
    public string DisplayName { get; set; }

    public SVDataSetType DataSetType { get; set; }

    public DataSetItemViewModel(AsduViewModel owner, string displayName, SVDataSetType dataSetType) : base(owner)
    {
        DisplayName = displayName;
        DataSetType = dataSetType;
    }
}
