/*
 * Holds one APV setting's choice of imos, both as a CzgImos2 object and as index text, and uses
 * IDataErrorInfo to check that the owner equipment does not pick the same imos twice. The
 * SelectedImos setter fills in the text and raises a notification. The SelectedImosIndex setter
 * stores the text as typed and looks up the matching imos without raising a notification.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.Comtrade.ViewModels.Hdr;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.Comtrade.ViewModels.Hdr
{
    public class ImosApvViewModel : ObservableObject, IApvSetting, IDataErrorInfo
    {
        private CzgImos2 _selectedImos;
        private string _selectedImosIndex;

        public string ImosName { get; set; }
        public IEnumerable<CzgImos2> DataSourceImoses { get; set; }

        public CzgImos2 SelectedImos
        {
            get { return _selectedImos; }
            set
            {
                _selectedImos = value;
                _selectedImosIndex = value != null ? value.Index.ToString(CultureInfo.InvariantCulture) : string.Empty;
                RaisePropertyChanged("SelectedImos");
            }
        }

        public string SelectedImosIndex
        {
            get { return _selectedImosIndex; }
            set
            {
                int selectedValue;
                // The raw text is kept even when it does not parse. Such text, or a number with no
                // matching imos, leaves SelectedImos null.
                _selectedImosIndex = value;
                if (int.TryParse(value, out selectedValue))
                    _selectedImos = DataSourceImoses.FirstOrDefault(c => c.Index == selectedValue);
                else
                    _selectedImos = null;
            }
        }
        public ApvSettingType ApvSettingType { get; set; }
        internal HdrElectricalEquipmentViewModel Owner { get; set; }

        /// <summary>
        /// There is no object-wide error; validation runs per property only.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        public string this[string columnName]
        {
            get
            {
                string error = string.Empty;
                if (columnName == "SelectedImos")
                {

                    if (SelectedImos != null && Owner != null && Owner.ImosesApvSettings != null && Owner.ImosesApvSettings.Any())
                    {
                        IEnumerable<CzgImos2> selectedImoses = Owner.ImosesApvSettings.Select(settings => settings.SelectedImos);
                        // The count includes this setting, so the error needs at least one other
                        // setting with the same imos. For example, two settings on the same imos
                        // both report the message.
                        if (selectedImoses.Count(imos => imos == SelectedImos) > 1)
                        {
                            error = Melrevio.Comtrade.Properties.Resources.EquipmentImosAlreadySelected_ValidationErrorMessage;
                        }
                    }
                }
                return error;
            }
        }
    }
}
