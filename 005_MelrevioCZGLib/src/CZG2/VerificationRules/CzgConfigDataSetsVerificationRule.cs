/*
 * Warns, with no resolver offered, when the IEC 61850 data sets of a CzgConfig2 contain a repeated
 * name or a name that fails the GOOSE name check.
 */
using System.Linq;

using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgConfigDataSetsVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // The cast expects a CzgConfig2; any other ICzgConfig makes this explicit cast throw
            // InvalidCastException.
            var collectionToVerification = ((CzgConfig2)czgConfig).Iec61850Settings.DataSets;

            // наборы имен DataSets не имеют дубликатов
            if (collectionToVerification.Any(iecDataSet => collectionToVerification.Count(item => item.Name == iecDataSet.Name) > 1))
                verificationResult.AddWarningMessage(Resources.WarningThereIsNameDuplicatesInDataSets, null);

            // Each data set's name is checked, passing 32, but only one warning is added however
            // many names fail.
            if (collectionToVerification.Any(iecDataSet => !Iec61850Helper.GooseNameIsValid(iecDataSet.Name, czgConfig, 32)))
            {
                verificationResult.AddWarningMessage(Resources.DataSetSettingsViewModel_Name_Incorrect_Symbols, null);
            }
        }
    }
}
