/*
 * Writes protection data in the ETAL layout for 3.x.x.x files by overriding steps of
 * CZGProtectListSaveAlgorithm. SaveProtect adds one IP-only parameter to what the base writes.
 * SaveRO fills fixed parameter slots 12 to 22 from a reacting body, and SaveProtectAdditionalData
 * writes a protection's extra sections in a fixed order, ending with SaveProtectMeasurings. Every
 * value goes through IETALWriter.WriteElementParameter, keyed by component name, element key and
 * parameter number.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG.Protects
{
    internal class CZGProtectListSaveAlgorithm_3_x_x_x : CZGProtectListSaveAlgorithm
    {
        protected override void SaveProtect(IETALWriter etalSaver, string componentName, string elementKey, CZGProtect protect)
        {
            base.SaveProtect(etalSaver, componentName, elementKey, protect);
            // Parameter 13 is written only when the library protection is an IP one; for other
            // protections nothing more is written here.
            if (protect.LZGProtect.IsIp) etalSaver.WriteElementParameter(componentName, elementKey, 13, protect.ForIp);
        }

        protected override void SaveRO(IETALWriter etalSaver, string componentName, string elementKey, CZGReactingBody ro)
        {
            // Slot 12 is always written as 0, whatever the reacting body holds.
            etalSaver.WriteElementParameter(componentName, elementKey, 12, 0);
            etalSaver.WriteElementParameter(componentName, elementKey, 13, (int)ro.ROType);
            etalSaver.WriteElementParameter(componentName, elementKey, 14, (int)ro.ReactingKind);
            etalSaver.WriteElementParameter(componentName, elementKey, 15, ro.KReturnUstavka.Value);
            etalSaver.WriteElementParameter(componentName, elementKey, 16, (int)ro.USrabUstavka.UnitType);
            etalSaver.WriteElementParameter(componentName, elementKey, 17, ro.USrabUstavka.Value);
            etalSaver.WriteElementParameter(componentName, elementKey, 18, ro.USrabUstavka.Min);
            etalSaver.WriteElementParameter(componentName, elementKey, 19, ro.USrabUstavka.Max);
            if (ro.Owner.Owner.Versions[Version.CZGVersionType.CZG] >= (Version.CZGVersion)"3.3.0.3")
                etalSaver.WriteElementParameter(componentName, elementKey, 20, ro.USrabUstavka.CustomRange);
            else
                etalSaver.WriteElementParameter(componentName, elementKey, 20, ro.InputList[0].Binding != null ? (int)ro.InputList[0].Binding.GetSensorType() : 0);
            etalSaver.WriteElementParameter(componentName, elementKey, 21, ro.SRAB_ZA_Bit);
            etalSaver.WriteElementParameter(componentName, elementKey, 22, (int)ro.ShowOutputPhasesInARMLogicEmulation);
        }

        protected override void SaveProtectAdditionalData(IETALWriter saver, CZGProtect protect)
        {
            // This does not call the base method. After setting left key alignment under the
            // library protection's name, it writes outputs, settings and measurings, in that
            // order.
            saver.SetElementKeyAlignment(protect.LZGProtect.Name, ETALParameterAlignment.Left);
            SaveProtectOutputs(saver, protect);
            SaveProtectSettings(saver, protect);
            SaveProtectMeasurings(saver, protect);
        }

        protected override void SaveProtectMeasurings(IETALWriter saver, CZGProtect protect)
        {
            var componentName = GetAdditionalDataSectionName(protect);
            saver.NewComponentPart(componentName);
            
            var vectorList = protect.Owner.Owner.VectorList;
            // Each measuring becomes one element keyed I1, I2, … in list order, with three
            // parameters: the LCD flag, the Monitor flag and the binding number.
            for (var i = 0; i < protect.MeasuringList.Count; i++)
            {
                var elementKey = string.Format(System.Globalization.CultureInfo.InvariantCulture, "I{0}", i + 1);
                var measuring = protect.MeasuringList[i];
                saver.WriteElementParameter(componentName, elementKey, 0, measuring.LCDUsing);
                saver.WriteElementParameter(componentName, elementKey, 1, measuring.MonUsing);
                // 0 means no binding. A vector of any other type is stored as its index plus one,
                // so one at index 5 is written as 6. A Protect-type vector is stored as 65 plus
                // its offset from the first Protect-type vector: with that first one at index 40,
                // a binding at index 42 is written as 67.
                var bindingNumber = 0;
                if (measuring.Binding != null)
                {
                    bindingNumber = measuring.Binding.Index + 1;
                    if (measuring.Binding.VectorType == CZGVectorType.Protect)
                        bindingNumber = 65 + measuring.Binding.Index - vectorList.GetFirstOfType(CZGVectorType.Protect).Index;
                }

                saver.WriteElementParameter(componentName, elementKey, 2, bindingNumber);
            }
        }
    }
}
