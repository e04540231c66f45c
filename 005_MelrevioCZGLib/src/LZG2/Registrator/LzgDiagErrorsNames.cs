/*
 * Loads the diagnostic error names from the DiagErrorsNames section, one name item per element, in
 * element order.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Registrator
{
    [Serializable]
    public class LzgDiagErrorsNamesParameters : LZG.LzgElement
    {

    }

    [Serializable]
    public class LzgDiagErrorsNames : LzgElementListComponent2<LzgDiagErrorsNamesParameters>
    {
        public override string ComponentName
        {
            get { return "DiagErrorsNames"; }
        }

        public LzgDiagErrorsNames(LzgConfig2 owner)
            : base(owner)
        {
        }

        public void Load(IETALReader lzgLoader)
        {
            // Element numbers are 1-based, hence i + 1; the element count is fetched again on
            // every pass.
            for (int i = 0; i < lzgLoader.GetElementsCount(ComponentName); i++)
            {
                LzgDiagErrorsNamesParameters item = new LzgDiagErrorsNamesParameters();
                item.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(ComponentName, i + 1, 0,string.Empty);
                // English and Spanish share parameter 1, while the Ru name comes from parameter 0.
                item.Name_Param.En = item.Name_Param.Es = lzgLoader.ReadElementParameterAsString(ComponentName, i + 1, 1,string.Empty);
                // When the Owner reports localization resources, the names are also read from
                // them, keyed by element number and parameter 0.
                if (Owner.LocalizationResourcesAvailable())
                    lzgLoader.ReadElementNamedParameterFromResource(ComponentName, i + 1, 0,string.Empty, item.Name_Param);
                Add(item);
            }
        }
    }
}
