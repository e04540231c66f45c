/*
 * Report parameter for one output of an off matrix. It asks the output's owner for the value at an
 * index for this IMOS and maps the three-state result to a report value.
 */
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Содержит способ доступа к значениям выключений матрицы срабатывания, необходимый для подготовки отчета.
    /// </summary>
    public class OffMatrixParameterViewModel : ParameterViewModelBase
    {
        private readonly CzgImos2 Imos;
        private CZGOffMatrixOutput OffMatrixOutput;

        public OffMatrixParameterViewModel(CzgImos2 imos, CZGOffMatrixOutput output, string name, string group, object subGroupObject = null)
            : base(name, group, subGroupObject, "", "", false)
        {
            Imos = imos;
            OffMatrixOutput = output;
            // Shown as a bit, though GetValue can also return ThirdState or null.
            IsCheckBox = true;
        }

        public override object GetValue(int index)
        {
            // False and True become booleans, so the report can treat them as checkbox bits.
            // ThirdState is passed through as the enum value itself, and any other value gives
            // null.
            switch (OffMatrixOutput.Owner.GetValue(Imos, OffMatrixOutput, index))
            {
                case CZGOffMatrixValue.False:
                    return false;
                case CZGOffMatrixValue.True:
                    return true;
                case CZGOffMatrixValue.ThirdState:
                    return CZGOffMatrixValue.ThirdState;
                default:
                    return null;
            }
        }
    }
}
