/*
 * Presents numeric or boolean line-interface parameters as checkboxes; both classes implement
 * ICheckboxSetting, which the base class reports through IsCheckboxSetting.
 */
using Arm4.Model;
using Melrevio.CZGLib.CZG;
using System;
using System.Collections.Generic;

namespace Arm4.View.DigitalInterfaceUnit
{
    class DoubleParameterLineInterfaceCheckBoxViewModel : ParameterLineInterfaceViewModel<double>, ICheckboxSetting
    {
        public DoubleParameterLineInterfaceCheckBoxViewModel(List<ICzgParameter<double>> fnParam, string group, string name = "", string descr = "")
            : base(fnParam, group, name, string.Empty, descr) { }

        /// <summary>
        /// Any nonzero magnitude reads as checked, so -0.5 and 2.0 both give true and only 0.0
        /// gives false.
        /// </summary>
        public override object GetValue(int index) => Math.Abs((double)base.GetValue(index)) > 0;

        /// <summary>
        /// Checked writes 1.0 and unchecked writes 0.0; a value that is not a bool makes the cast
        /// throw.
        /// </summary>
        public override void SetValue(int index, object value) => base.SetValue(index, (bool)value == true ? 1.0 : 0.0);
    }
    class BoolParameterLineInterfaceCheckBoxViewModel : ParameterLineInterfaceViewModel<bool>, ICheckboxSetting
    {
        public BoolParameterLineInterfaceCheckBoxViewModel (List<ICzgParameter<bool>> fnParam, string group, string name = "", string descr = "",
            string group2 = "", List<string> reasList = null) : base(fnParam, group, name, string.Empty, descr, group2, reasList) { }
    }
}
