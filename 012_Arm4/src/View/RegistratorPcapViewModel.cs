/*
 * Builds the editable parameter list for the pcap registrator on every config update, taking each
 * parameter's bounds and caption from the config's LimitsList entries Pcap_Recorder_0 to
 * Pcap_Recorder_5. Pcap_Recorder_6 gives no editor of its own. Its maximum is the ceiling on the
 * file count multiplied by the file size, in megabytes. The count and size editors both carry a
 * BeforeChange callback that checks the proposed value against the current value of the other
 * setting. The callback throws a ValidationException if the product would exceed the ceiling.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Arm4.Model;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    internal class RegistratorPcapViewModel : ParametersViewModelBase
    {
        /// <summary>
        /// Holds the settings object from the latest OnUpdate, so the validators read the current
        /// MaxFileSize and MaxFilesCount, not values captured when the editors were built.
        /// </summary>
        private CzgRegistratorPcapSettings _registratorPcapSettings;
       
        /// <summary>
        /// The (int) conversion on assignment drops any fractional part of the limit.
        /// </summary>
        private int _totalFilesSizeMb;

        protected override void OnUpdate(CzgConfig2 config)
        {
            // A new list is built on each update and announced by the "Settings" notification at
            // the end, not by changes inside the list.
            Settings = new List<ParameterViewModelBase>();
            _registratorPcapSettings = config.Soft.RegistratorPcapSettings;
            LzgLimitsList limitsList = config.LZGConfig.LimitsList;
            _totalFilesSizeMb = (int)limitsList.Pcap_Recorder_6.Max; 
            
            // The enable flag takes its caption from the Pcap_Recorder_0 limit's ParamName.
            Settings.Add(new BoolParameterCheckBoxViewModel(_registratorPcapSettings.EnabledRegPcap_Param,
                Cfg.Properties.Resources.RegistratorPcap_Form_Title, limitsList.Pcap_Recorder_0.ParamName, ""));
            // The network interface is offered as a combo box whose choices come from the
            // Pcap_Recorder_1 limit.
            Settings.Add(new ParameterComboBoxViewModel<int>(config.Soft.RegistratorPcapSettings.NetworkInterface_Param,
                config.LZGConfig.LimitsList.Pcap_Recorder_1, Cfg.Properties.Resources.RegistratorPcap_Form_Title));
            // Range bounds are converted to double for the range editor; the time ranges are shown
            // in seconds.
            Settings.Add(new ParameterRangeViewModel<int>(_registratorPcapSettings.MaxTimeBeforeCrash_Param, (double)limitsList.Pcap_Recorder_2.Min,
                (double)limitsList.Pcap_Recorder_2.Max, Cfg.Properties.Resources.RegistratorPcap_Form_Title, limitsList.Pcap_Recorder_2.ParamName, Cfg.Properties.Resources.UnitSec, ""));
            Settings.Add(new ParameterRangeViewModel<int>(_registratorPcapSettings.MaxTimeAfterCrash_Param, (double)limitsList.Pcap_Recorder_3.Min,
                (double)limitsList.Pcap_Recorder_3.Max, Cfg.Properties.Resources.RegistratorPcap_Form_Title, limitsList.Pcap_Recorder_3.ParamName, Cfg.Properties.Resources.UnitSec, ""));
            // File count has no unit, so null is passed for it.
            Settings.Add(new ParameterRangeViewModel<int>(_registratorPcapSettings.MaxFilesCount_Param, (double)limitsList.Pcap_Recorder_4.Min, 
                (double)limitsList.Pcap_Recorder_4.Max, Cfg.Properties.Resources.RegistratorPcap_Form_Title, limitsList.Pcap_Recorder_4.ParamName, 
                 null, "") { BeforeChange = BeforeChangeMaxFilesCount });
            Settings.Add(new ParameterRangeViewModel<int>(_registratorPcapSettings.MaxFileSize_Param, (double)limitsList.Pcap_Recorder_5.Min, 
                (double)limitsList.Pcap_Recorder_5.Max, Cfg.Properties.Resources.RegistratorPcap_Form_Title, limitsList.Pcap_Recorder_5.ParamName, Cfg.Properties.Resources.UnitMb,
                 "") { BeforeChange = BeforeChangeMaxFileSize });
            OnPropertyChanged("Settings");
        }

        /// <summary>
        /// For example, with MaxFileSize 50 and a ceiling of 400, a proposed count of 10 gives 500,
        /// which is over 400 and throws; a count of 8 gives 400 and passes.
        /// </summary>
        private void BeforeChangeMaxFilesCount(int newValue)
        {
            if (newValue * _registratorPcapSettings.MaxFileSize > _totalFilesSizeMb)
                throw new ValidationException(Cfg.Properties.Resources.RegistratorPcap_dtGrdVwRegistratorPcap_CellValidating_);
        }
        
        private void BeforeChangeMaxFileSize(int newValue)
        {
            // This is the same check as for the count, with the roles swapped: the proposed size
            // is multiplied by the current file count.
            if (newValue * _registratorPcapSettings.MaxFilesCount > _totalFilesSizeMb)
                throw new ValidationException(Cfg.Properties.Resources.RegistratorPcap_dtGrdVwRegistratorPcap_CellValidating_);
        }

        /// <summary>
        /// Nothing is built here; Settings is filled only when OnUpdate first runs.
        /// </summary>
        public RegistratorPcapViewModel()
        { }
    }
}
