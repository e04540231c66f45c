/*
 * Adds a warning for each changed setting of every electricity metering point in a CzgConfig2:
 * integration time, protection, tariff accounting, the tariff schedule, and protection input
 * bindings. Each check tests an IsChanged flag, so unchanged points add nothing, and other config
 * types are ignored.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CzgVerification;
using System.Linq;
using Properties = Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgElectricityMeteringVerificationRule
        : CzgConfigVerificationRule
    {
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czg = czgConfig as CzgConfig2;
            if (czg == null) return;

            foreach (var empHigh in czg.ElectricityMeteringPointList)
            {
                if (empHigh.IntegrationTime_Param.IsChanged)
                    verificationResult.AddWarningMessage(string.Format(Properties.Resources.EM_IT_ParamChanged, empHigh.Name));
                if (empHigh.Protect_Param.IsChanged)
                    verificationResult.AddWarningMessage(string.Format(Properties.Resources.EM_IO_ParamChanged, empHigh.Protect.Name, empHigh.Name));

                // The message reports the current value, saying "on" when tariff accounting is
                // enabled and "off" when it is disabled.
                if (empHigh.TariffAccounting_Param.IsChanged)
                    verificationResult.AddWarningMessage(empHigh.TariffAccounting ? string.Format(Properties.Resources.EM_TA_On, empHigh.Name) : string.Format(Properties.Resources.EM_TA_Off, empHigh.Name));

                // Schedule changes are reported only while tariff accounting is on. A warning is
                // raised by a change to the category list or any category's tariff zones, the set
                // of used years or their months, or any single day. One warning covers all of
                // these changes.
                if (empHigh.TariffAccounting
                    && (empHigh.CategoryList_Param.IsChanged
                    || empHigh.CategoryList.Any(c => c.TariffZones.IsChanged)
                    || empHigh.EmpCalendar.UsedYears.IsChanged
                    || empHigh.EmpCalendar.UsedYears.Any(y => y.MonthExts.IsChanged
                                                              || y.MonthExts.Any(m => m.DayExts.Any(d => d.IsChanged)))))
                    verificationResult.AddWarningMessage(string.Format(Properties.Resources.EM_TS_Changed, empHigh.Name));

                // A single warning is added per point, however many protection inputs had their
                // binding changed.
                if (empHigh.Protect.Inputs.Any(i=> i.Binding_Param.IsChanged))
                    verificationResult.AddWarningMessage(string.Format(Properties.Resources.EM_Protect_InputsChanged,empHigh.Protect.Name, empHigh.Name));
            }
        }
    }
}
