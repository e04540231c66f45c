/*
 * Wraps formula text in an immutable value and, once at construction, classifies it as an integer
 * or decimal constant. Strings convert to it implicitly, so loaders can assign parameter text
 * directly. The explicit int and double conversions parse the text with the invariant culture and
 * throw InvalidOperationException when it is not that kind of constant.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Melrevio.CZGLib.LZG2.Protects
{
    [Serializable]
    [ImmutableObject(true)]
    public struct ProtectParameterExpression
    {
        private readonly string _formula;
        public string Formula
        {
            get { return _formula; }
        }

        public bool IsIntConstant { get; }

        public int AsIntConstant
        {
            get
            {
                if (!IsIntConstant) throw new InvalidOperationException();
                // Digit strings beyond the int range still match the pattern, so int.Parse throws
                // OverflowException for them.
                return int.Parse(_formula, CultureInfo.InvariantCulture);
            }
        }

        private readonly bool _isDoubleConstant;

        public bool IsDoubleConstant
        {
            get { return _isDoubleConstant; }
        }

        public double AsDoubleConstant
        {
            get
            {
                if (!_isDoubleConstant) throw new InvalidOperationException();
                return double.Parse(_formula, CultureInfo.InvariantCulture);
            }
        }


        public ProtectParameterExpression(string strFormula)
        {
            this._formula = strFormula;
            // An optional sign followed only by digits: "-12" matches, but "1.0" and "1e3" do not,
            // and a null string makes Regex.IsMatch throw.
            IsIntConstant = Regex.IsMatch(strFormula, @"^[-+]?\d+$");
            // Every int constant also counts as a double. A fraction needs digits after the point,
            // so "2.5" matches but "2." and ".5" do not.
            _isDoubleConstant = IsIntConstant || Regex.IsMatch(strFormula, @"^[-+]?\d+([.]\d+)?$");
        }

        public static implicit operator ProtectParameterExpression(string strFormula)
        {
            return FromString(strFormula);
        }

        public static ProtectParameterExpression FromString(string strFormula)
        {
            return new ProtectParameterExpression(strFormula);
        }

        public static explicit operator int(ProtectParameterExpression formula)
        {
            return formula.AsIntConstant;
        }

        public static explicit operator double(ProtectParameterExpression formula)
        {
            return formula.AsDoubleConstant;
        }
    }
}
