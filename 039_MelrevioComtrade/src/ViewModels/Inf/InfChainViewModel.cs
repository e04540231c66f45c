/*
 * Holds one row of the equipment's analog chain settings: a row number, a dispatch name, a flag
 * for whether that name may be edited, a group label and the row's AnalogType.
 */
using Melrevio.Comtrade.ViewModels.Base;

namespace Melrevio.Comtrade.ViewModels.Inf
{
    public class InfChainViewModel : ChainViewModel, IAnalogSetting
    {
        private string _dispatchName = null;
        public string Number { get; set; }
        public string DispatchName
        {
            get
            {
                return _dispatchName;
            }

            set
            {
                // Raises a change on every assignment, even of an equal value;
                // InfElectricalEquipmentViewModel listens for it to copy the name into its
                // Equipment.
                _dispatchName = value;
                RaisePropertyChanged("DispatchName");
            }
        }

        public bool DispatchNameEnabled { get; set; }
        public string AnalogChainName { get; set; }
        public AnalogType SettingType { get; set; }
    }
}
