/*
 * A checkbox parameter whose value at an index comes from the block matrix of the IMOS entry, read
 * in the column of the circuit's output index.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class MatrixOutputParameterViewModel : ParameterViewModelBase
    {
        readonly CzgImos2 Imos;
        readonly CzgDigitalOutputBlockCircuit Circuit;

        public MatrixOutputParameterViewModel(CzgImos2 imos, CzgDigitalOutputBlockCircuit circuit, string name,  string group, object subGroupObject = null) : base(name, group, subGroupObject)
        {
            Imos = imos;
            Circuit = circuit;
            IsCheckBox = true;
        }

        public override object GetValue(int index)
        {
            // The index selects the matrix row, and the circuit's OutputIndex selects the column.
            return Imos.Owner[Imos.Index].GetBlockMatrixValues(Circuit.Owner)[index, Circuit.OutputIndex];
        }
    }
}
