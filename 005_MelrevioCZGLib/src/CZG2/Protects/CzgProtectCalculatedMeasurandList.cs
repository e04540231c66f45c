/*
 * Builds the calculated measurand list for one protect: the constructor wraps every calculated
 * measurand of the library protect, in library order, and adds it to the container owned by the
 * given protect.
 */
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// CZG элемент для перечня расчетных измерений защиты.
    /// </summary>
    [System.Serializable]
    public class CzgProtectCalculatedMeasurandList : CzgProtectChildElementsContainer<CzgProtectCalculatedMeasurand>
    {
        public CzgProtectCalculatedMeasurandList(CzgProtect2 owner, LzgProtect2 lzgProtect)
            : base(owner)
        {
            foreach (LzgProtectCalculatedMeasurand measurand in lzgProtect.CalculatedMeasurands)
            {
                Add(new CzgProtectCalculatedMeasurand(measurand));
            }
        }
    }
}
