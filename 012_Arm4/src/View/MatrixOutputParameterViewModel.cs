/*
 * Presents one digital output circuit as a checkbox parameter backed by the block output matrix.
 * GetValue takes the matrix for the circuit's block from Imos.Owner at Imos.Index and returns the
 * cell at row index, column Circuit.OutputIndex.
 */
using System;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Arm4.View
{
    internal class MatrixOutputParameterViewModel : ParameterViewModel, ICheckboxSetting
    {
        private readonly CzgImos2 Imos;
        private readonly CzgDigitalOutputBlockCircuit Circuit;

        public MatrixOutputParameterViewModel(CzgImos2 imos, CzgDigitalOutputBlockCircuit circuit, string name,
            string group, object subGroupObject = null)
            : base(group, name, subGroupObject)
        {
            Imos = imos;
            Circuit = circuit;
            IsDifferent = true;
        }

        public override object GetValue(int index)
        {
            return Imos.Owner[Imos.Index].GetBlockMatrixValues(Circuit.Owner)[index, Circuit.OutputIndex];
        }
    }
}
