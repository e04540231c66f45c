/*
 * Holds one 32-bit word of a row's bitmask for an output block as an int parameter. GetPath
 * compares the current value with the old one through ComparisonBitMask and maps each changed bit
 * to an output buffer circuit of the owning block. It returns one path line per changed circuit
 * and rewrites the parameter's old-value and value strings with the changed bits as "True"/"False"
 * lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    [Serializable]
    public class CzgMatrixValue : CZG.CZGObject
    {
        public CZGParameter<int> Value_Param;

        private CzgOutputBlockMatrixRowValues CZGOutputBlockMatrixRowValues { get; set; }

        public int Value
        {
            get { return GetCzgParameterValue(Value_Param); }
            set { SetCzgParameterValue(Value_Param, value); }
        }

        public CzgMatrixValue(CZG.CZGObject owner) : base(owner)
        {
            Value_Param = CreateCzgParameter<int>();
            // This is null when the owner is not a row-values object, and GetPath then returns an
            // empty string.
            CZGOutputBlockMatrixRowValues = owner as CzgOutputBlockMatrixRowValues;
        }

        public override string GetPath()
        {
            if (CZGOutputBlockMatrixRowValues == null)
                return string.Empty;

            var block = CZGOutputBlockMatrixRowValues.Block;
            var in32Index = CZGOutputBlockMatrixRowValues.MatrixValues.IndexOf(this);
            // Gives the first circuit index covered by this word; the third word (position 2)
            // starts at bit 64.
            var index = in32Index*CzgOutputBlockMatrixRowValues.WordLengthInBits;

            var comparison = new ComparisonBitMask(Value_Param.Value, Value_Param.OldValue);
            var pathParameterResult = new List<string>();
            foreach (var item in comparison.ComparisonResultList)
            {
                var i = item.Key + index;
                // Result keys ascend, so the first bit past the block's circuit count ends the
                // loop; padding bits above the last circuit are not reported.
                if(i >= block.OutputBufferCircuits.Count)
                    break;

                var path = block.OutputBufferCircuits[i].GetPath();
                // Removes the block's own path from the circuit path, so that it appears only once
                // in the combined line.
                path = path.Replace(block.GetPath(), "");

                var curentPath = block.GetPath() +
                                 Features.PathSeparationSymbol + "[" + Owner.GetPath() + " : " + path +
                                 "]";

                pathParameterResult.Add(curentPath);
            }
            // Overwrites the display strings with one line per differing bit, including any bits
            // skipped by the break above.
            Value_Param.OldValueString = string.Join("\n", comparison.ComparisonResultList.Select(a => a.Value.OldValue));
            Value_Param.ValueString = string.Join("\n", comparison.ComparisonResultList.Select(a => a.Value.Value));
            return string.Join("\n", pathParameterResult);
        }
    }
}
