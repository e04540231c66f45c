/*
 * Wraps a slice count as an item owned by an AsduViewModel and exposes it both as a number and as
 * text. SliceCountString is recomputed on every read, so it follows later SliceCount assignments.
 */
using System.Windows.Interactivity;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protocols;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Telerik.Windows.Controls;

namespace Arm4.View.Settings.System;

class SliceFrequencyViewModel : ViewModelBase<AsduViewModel>
{
    public int SliceCount { get; set; }

    public string SliceCountString => SliceCount.ToString();

    public SliceFrequencyViewModel(AsduViewModel owner, int sliceCount) : base(owner)
    {
        SliceCount = sliceCount;
    }
}
