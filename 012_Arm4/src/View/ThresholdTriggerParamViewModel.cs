/*
 * Exposes the threshold-trigger setting of the static configuration as a combobox parameter.
 * Values offers a "not set" entry with a null value, followed by every programmable value in that
 * configuration. GetValue and SetValue read and write Soft.ThresholdTrigger, and GetChanged
 * reports the change flag of its parameter.
 */
using System.Collections;
using System.Linq;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{
    /// <summary>
    /// Класс отображения пользовательских параметров - 
    /// настройка порогового запуска записи
    /// </summary>
    internal class ThresholdTriggerParamViewModel : ParameterViewModel, IComboboxSetting
    {
        public IEnumerable Values
        {
            get
            {
                var values = new[]
                {
                    new { Name = Cfg.Properties.Resources.NoSet, Value = (CzgProgrammableValue)null }
                };
                var progParams = MainViewModel.T200Static.Config.ProgrammableValues
                    .Select(x => new { Name = ((CZGObject)x).Name, Value = x });
                // Both sequences share one anonymous type, so Union compiles; it keeps the null
                // entry first and drops pairs equal by Name and Value.
                return values.Union(progParams).ToList();
            }
        }
        public ThresholdTriggerParamViewModel(string group, string name, object value = null, string unit = "", string descr = "")
            : base(group, name, value, unit, descr)
        {
        }

        public override object GetValue(int index)
        {
            return MainViewModel.T200Static.Config.Soft.ThresholdTrigger;
        }

        public override void SetValue(int index, object value)
        {
            MainViewModel.T200Static.Config.Soft.ThresholdTrigger = ((CzgProgrammableValue)value);
            // Refreshes the whole selected page instead of raising property changes for this row
            // alone.
            MainViewModel.Instance.SelectedPage.ForceUpdate();
        }

        public override bool GetChanged(int index)
        {
            return MainViewModel.T200Static.Config.Soft.ThresholdTrigger_Param.IsChanged;
        }
    }
}
