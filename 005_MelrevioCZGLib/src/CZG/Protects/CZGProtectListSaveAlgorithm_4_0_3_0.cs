using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Protects
{
    internal class CZGProtectListSaveAlgorithm_4_0_3_0 : CZGProtectListSaveAlgorithm_4_0_2_0
    {
        protected override void SaveGeneralParameters(IETALWriter etalSaver, string componentName, string protectKey, CZGProtect protect)
        {
            base.SaveGeneralParameters(etalSaver, componentName, protectKey, protect);
            
            var receptCircuitList = protect.Owner.Owner.GetComponent<CZGBlockList>();
            var receptNumber = protect.OffReceptCircuit != null ? receptCircuitList.IndexOfReceptCircuit(protect.OffReceptCircuit) : -1;
            etalSaver.WriteElementParameter(componentName, protectKey, 1, receptNumber + 1);

            var settings = (int)protect.OffSignalEdge;
            settings = receptNumber != -1 ? settings | 0x02 : settings & ~ 0x02;
            etalSaver.WriteElementParameter(componentName, protectKey, 2, settings);

            var lzgProtect = protect.LibProtect;
            // Parameter 3 is the library protection's Index plus one, or 0 when LibProtect is
            // null.
            var libraryProtectIndex = lzgProtect != null ? lzgProtect.Index : -1; 
            etalSaver.WriteElementParameter(componentName, protectKey, 3, libraryProtectIndex + 1);
        }
    }
}
