/*
 * Extends the base control-mode loader by reading bay entries stored as "Ctrl1", "Ctrl2", and so
 * on. Each entry becomes a new bay carrying names, a description, a lock object type and three
 * indices. The indices are stored 1-based and converted to 0-based here.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using static IEC61850.CidEnums;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgControlModeSourceLoadAlgorithm_4_5_1_1 : CzgControlModeSourceLoadAlgorithm
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, ControlModeSource czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);

            int ctrlCount = czgLoader.GetElementsCount(sectionName, "Ctrl");
            for (int ctrlIndex = 0; ctrlIndex < ctrlCount; ctrlIndex++)
            {
                // Key names are 1-based, so loop index 0 reads "Ctrl1".
                string ctrlName = String.Concat("Ctrl", (ctrlIndex + 1));

                CzgBay czgBay = czgComponent.AddBay();
                czgBay.LdName = czgLoader.ReadElementParameterAsString(sectionName, ctrlName, 0, String.Empty);
                czgBay.LdInst = czgLoader.ReadElementParameterAsString(sectionName, ctrlName, 1, String.Empty);
                czgBay.Description = czgLoader.ReadElementParameterAsString(sectionName, ctrlName, 2, String.Empty);

                // The stored integer is cast directly to the enum, with 0 as the default when the
                // value is missing.
                czgBay.LockeyType = (ObjectTypesEnum)czgLoader.ReadElementParameterAsInt(sectionName, ctrlName, 3, 0);
                // The file stores 0 for "none" and position + 1 otherwise, so subtracting 1 gives
                // -1 for none, e.g. a stored 3 becomes index 2.
                czgBay.LockeyIndex = czgLoader.ReadElementParameterAsInt(sectionName, ctrlName, 4, 0) - 1;
                czgBay.ApIndex = czgLoader.ReadElementParameterAsInt(sectionName, ctrlName, 5, 0) - 1;
                czgBay.LogicalDeviceIndex = czgLoader.ReadElementParameterAsInt(sectionName, ctrlName, 6, 0) - 1;
            }
        }
    }
}
