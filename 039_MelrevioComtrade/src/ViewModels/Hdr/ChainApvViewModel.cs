/*
 * Declares a chain view model that also carries an APV setting type.
 */
namespace Melrevio.Comtrade.ViewModels.Hdr
{
    using Base;

    public class ChainApvViewModel : ChainViewModel, IApvSetting
    {
        public ApvSettingType ApvSettingType { get; set; }
    }
}
