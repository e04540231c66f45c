/*
 * Report parameter that shows one digital output circuit's column of the block matrix for the
 * matrix row owning this IMOS, displayed as checkboxes.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Matrix;

namespace Melrevio.CzgServices.Reports
{
    public class MatrixOutputParameterViewModel : ParameterViewModelBase
    {
		private readonly CzgImos2 Imos;
        private readonly CzgDigitalOutputBlockCircuit Circuit;


        public MatrixOutputParameterViewModel(CzgImos2 imos, CzgDigitalOutputBlockCircuit circuit, string name, string group, object subGroupObject = null)
			: base(name, group, subGroupObject, "", "", false)
		{
			Imos = imos;
            Circuit = circuit;
			IsCheckBox = true;
		}

		public override object GetValue(int index)
		{
		    // Takes the matrix row at the IMOS index in its owner and gets that row's value grid
		    // for the circuit's block. It then reads the cell at the requested index and the
		    // circuit's output column.
		    return ((CzgMatrixRow2)Imos.Owner[Imos.Index]).GetBlockMatrixValues(Circuit.Owner)[index, Circuit.OutputIndex];
		}
    }
}
