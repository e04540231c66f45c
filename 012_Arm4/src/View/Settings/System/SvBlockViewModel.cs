/*
 * Presents a CzgSvBlock inside an AsduViewModel. DisplayName joins the block's Name and LzgName
 * with a space, and a null SignalDescription shows as an empty string.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;

namespace Arm4.View.Settings.System;

class SvBlockViewModel : ViewModelBase<AsduViewModel>
{
    public readonly CzgSvBlock _svBlock;

    public string Name => _svBlock.Name;

    public string DisplayName => _svBlock.Name + " " + _svBlock.LzgName;

    public string SignalDescription => _svBlock.SignalDescription ?? string.Empty;

    public SvBlockViewModel(AsduViewModel owner, CzgSvBlock svBlock)
        : base(owner)
    {
        _svBlock = svBlock;
    }
}
