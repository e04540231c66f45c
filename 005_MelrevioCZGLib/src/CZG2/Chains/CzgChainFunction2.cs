/*
 * Represents a chain function as an LZG function descriptor plus the operands it is applied to.
 * The operands are copied from the constructor's sequence and registered as child entities. Two
 * functions are equal when they share the same descriptor instance and their operands match by
 * type: sample and IMOS operands by value, number operands by their parsed double. The == and !=
 * operators delegate to Equals after handling null. SetOperand replaces an operand in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Chains
{
    [Serializable]
    public class CzgChainFunction2 : CZGObject
    {
        /// <summary>
        /// Compared by reference in Equals, so two descriptors with the same index still count as
        /// different functions.
        /// </summary>
        private readonly LzgChainFunction2 _lzgFunction;
        private readonly List<CzgChainFunctionOperand2> _operands;

        public LzgChainFunction2 LzgFunction
        {
            get { return _lzgFunction; }
        }

        public ReadOnlyCollection<CzgChainFunctionOperand2> Operands
        {
            // Each call wraps the current list in a new read-only view, so the view reflects later
            // SetOperand replacements.
            get { return new ReadOnlyCollection<CzgChainFunctionOperand2>(_operands); }
        }

        public bool IsToNominal
        {
            get { return LzgFunction.Index == 2; }
        }

        public bool IsCorrectorVectorGroup
        {
            get { return LzgFunction.Index == 20; }
        }

        public CzgChainFunction2(LzgChainFunction2 lzgFunction, IEnumerable<CzgChainFunctionOperand2> operands)
        {
            _lzgFunction = lzgFunction;
            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // this function.
            _operands = operands.ToList();

            RegisterChildEntitiesCollection(_operands);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CzgChainFunction2)) return false;

            var function = (CzgChainFunction2) obj;

            // The casts to object force reference comparison and bypass any overloaded operator.
            if ((object)function._lzgFunction != (object)_lzgFunction) return false;

            // The loop is bounded by the descriptor's OperandsCount rather than the list length,
            // and the operand type is read from the other function's operand.
            for (var i = 0; i < _lzgFunction.OperandsCount; i++)
            {
                if (function._operands[i].OperandType == ChainFunctionOperandType.Sample || 
                    function._operands[i].OperandType == ChainFunctionOperandType.IMOS)
                {
                    if (function._operands[i].Value != _operands[i].Value)
                        return false;
                }
                else if (function._operands[i].OperandType == ChainFunctionOperandType.Number)
                {
                    // For function index 14, the first number operand decides the whole result: it
                    // compares the other function's old parameter value with this Value, and the
                    // remaining operands are not checked.
                    if (function.LzgFunction.Index == 14)
                        return function._operands[i].Value_Param.OldValue.Equals(_operands[i].Value);
                    double double1, double2;
                    // Number operands are parsed from their ToString text. Text that does not
                    // parse on either side counts as unequal. A difference above double.Epsilon
                    // also counts as unequal, so 1.5 and 1.5 match but 1.5 and 1.5000001 do not.
                    if (!double.TryParse(function._operands[i].Value.ToString(), out double1) ||
                        !double.TryParse(_operands[i].Value.ToString(), out double2) ||
                        Math.Abs(double1 - double2) > double.Epsilon)
                        return false;
                }
                else
                {
                    // Any operand type other than Sample, IMOS or Number throws instead of
                    // returning false.
                    throw new InvalidOperationException("Operand type is unknown.");
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The hash uses only the index and the operand types, never the values. Operand values
            // can differ between equal functions, so leaving them out keeps equal functions
            // hashing alike. Two operands of the same type cancel each other under XOR.
            var hash = _lzgFunction.Index;

            for (var i = 0; i < _operands.Count; i++)
                hash ^= (int)_operands[i].OperandType;

            return hash;
        }

        public static bool operator ==(CzgChainFunction2 f1, CzgChainFunction2 f2)
        {
            // A null left side is equal only to a null right side.
            if ((object)f1 == null) return (object)f2 == null;

            return f1.Equals(f2);
        }

        public static bool operator !=(CzgChainFunction2 f1, CzgChainFunction2 f2)
        {
            // A null left side differs only from a non-null right side.
            if ((object)f1 == null) return (object)f2 != null;

            return !f1.Equals(f2);
        }

        public void SetOperand(int index, CzgChainFunctionOperand2 operand)
        {
            // Replaces the operand at an existing position; an index outside the list throws
            // ArgumentOutOfRangeException.
            _operands[index] = operand;
        }
    }
}
