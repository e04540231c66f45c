using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Protects
{
    internal class CZGProtectListSaveAlgorithm_4_0_2_0 : CZGProtectListSaveAlgorithm
    {
        protected override void SaveGeneralParameters(IETALWriter etalSaver, string componentName, string protectKey, CZGProtect protect)
        {
            base.SaveGeneralParameters(etalSaver, componentName, protectKey, protect);
            
            var receptCircuitList = protect.Owner.Owner.GetComponent<CZGBlockList>();
            // Parameter 1 is the recept circuit position plus one, so 0 stands for no
            // OffReceptCircuit.
            var receptNumber = protect.OffReceptCircuit != null ? receptCircuitList.IndexOfReceptCircuit(protect.OffReceptCircuit) : -1;
            etalSaver.WriteElementParameter(componentName, protectKey, 1, receptNumber + 1);
            // Bit 0 is set for a rising off-signal edge and bit 1 when disabling from the recept
            // circuit is allowed. Because << binds tighter than |, both true gives 1 | (1 << 1) =
            // 3, while a falling edge with the permission allowed gives 2.
            etalSaver.WriteElementParameter(componentName, protectKey, 2,
                (protect.OffSignalEdge == CZGProtectOffSignalEdge.Rising ? 1 : 0) | (protect.DisableFromReceptCircuitAllowed  ? 1 : 0) << 1);
        }

        protected override void SaveProtect(IETALWriter etalSaver, string componentName, string protectKey, CZGProtect protect)
        {
            base.SaveProtect(etalSaver, componentName, protectKey, protect);
            // Slots 8, 9 and 10 receive the literal "r" after whatever the base method writes.
            etalSaver.WriteElementParameter(componentName, protectKey, 8, "r"); 
            etalSaver.WriteElementParameter(componentName, protectKey, 9, "r"); 
            etalSaver.WriteElementParameter(componentName, protectKey, 10, "r"); 
        }

        protected override void SaveProtectAdditionalData(IETALWriter saver, CZGProtect protect)
        {
            // Samples are written last, after every section the base method produces.
            base.SaveProtectAdditionalData(saver, protect);
            SaveProtectSamples(saver, protect);
        }

        protected override void SaveProtectInputs(IETALWriter saver, CZGProtect protect)
        {
            var componentName = GetAdditionalDataSectionName(protect);
            saver.NewComponentPart(componentName, "ProtectInputs");
            // Each input becomes an element C1, C2, … in list order, holding its phase usage and
            // its binding's index plus one, or 0 when unbound. Unlike measurings, Protect-type
            // vectors get no special numbering here.
            for (var i = 0; i < protect.InputList.Count; i++)
            {
                var elementKey = string.Format(System.Globalization.CultureInfo.InvariantCulture, "C{0}", i + 1);
                var input = protect.InputList[i];
                saver.WriteElementParameter(componentName, elementKey, 0, (int)input.PhaseUsing);
                var bindingNumber = input.Binding != null ? input.Binding.Index + 1 : 0;
                saver.WriteElementParameter(componentName, elementKey, 1, bindingNumber);
            }
        }

        protected virtual void SaveProtectSamples(IETALWriter saver, CZGProtect protect)
        {
            var compopentName = GetAdditionalDataSectionName(protect);
            saver.NewComponentPart(compopentName, "ProtectSamples");
            // Each sample becomes an element V1, V2, … holding its current Value, not the library
            // default.
            for (var i = 0; i < protect.SampleList.Count; i++)
            {
                var elementKey = string.Format(System.Globalization.CultureInfo.InvariantCulture, "V{0}", i + 1);
                var sample = protect.SampleList[i];
                saver.WriteElementParameter(compopentName, elementKey, 0, sample.Value);
            }
        }
    }
}
