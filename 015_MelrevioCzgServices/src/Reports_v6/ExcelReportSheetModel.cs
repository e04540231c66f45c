/*
 * An abstract sheet model names its target worksheet and loads its data from the configuration
 * before a generator uses it. ExcelConfigSheetModel is a concrete model with a public
 * configuration field.
 */
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CzgServices.Reports_v6
{
    public abstract class ExcelReportSheetModel
    {
        public abstract string SheetName { get; }
        public abstract void Initialize(CzgConfig2 czgConfig);
    }

    public class ExcelConfigSheetModel : ExcelReportSheetModel
    {
        public CzgConfig2 CzgConfig;

        public override string SheetName
        {
            get { return string.Empty; }
        }

        public override void Initialize(CzgConfig2 czgConfig)
        {
        }
    }
}
