/*
 * Holds a coefficient set for a calculated chain: gain G, A0, a list of numerator (n, b) pairs and
 * a list of denominator (m, a) pairs. Coefficients carry a 1-based No. The count setters clamp
 * list lengths to 0–20 by padding or trimming at the end. Equality and hashing cover G, A0 and the
 * coefficient values in list order, but not No. Copy makes an independent deep copy, and
 * SetFunctionOperand2 stores a given set as a chain-function operand's value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Chains
{
    [Serializable]
    public class NomCoeff
    {
        /// <summary>
        /// The 1-based position assigned by SetNomCount. It is not compared in Equals.
        /// </summary>
        public int No { get; set; }
        public double n { get; set; }
        public double b { get; set; }

        public NomCoeff Copy()
        {
            return new NomCoeff { No = No, n = n, b = b };
        }
    }

    [Serializable]
    public class DenomCoeff
    {
        public int No { get; set; }
        public double m { get; set; }
        public double a { get; set; }


        public DenomCoeff Copy()
        {
            return new DenomCoeff { No = No, m = m, a = a };
        }
    }

    [Serializable]
    public class UCFData : CZGObject
    {
        public double G { get; set; }

        public double A0 { get; set; }

        public List<NomCoeff> CoeffNoms { get; private set; }
        public List<DenomCoeff> CoeffsDenoms { get; private set; }

        public UCFData()
        {
            // A new set starts with G 0.8, A0 0.7 and no coefficients.
            G = 0.800;
            A0 = 0.7;

            CoeffNoms = new List<NomCoeff>();
            CoeffsDenoms = new List<DenomCoeff>();
        }

        public void SetNomCount(int count)
        {
            // Counts are clamped to 0–20, so 25 becomes 20 and -3 becomes 0. Growing from 2 to 4
            // appends entries numbered 3 and 4. Trimming removes from the end, so the surviving
            // entries keep their numbers.
            if (count < 0) count = 0;
            else if (count > 20) count = 20;
            while (CoeffNoms.Count < count)
            {
                CoeffNoms.Add(new NomCoeff { No = CoeffNoms.Count + 1 });
            }
            while (CoeffNoms.Count > count)
            {
                CoeffNoms.RemoveAt(CoeffNoms.Count - 1);
            }
        }
        /// <summary>
        /// Follows the same clamping, numbering and trimming rules as SetNomCount, applied to the
        /// denominator list.
        /// </summary>
        public void SetDenomCount(int count)
        {
            if (count < 0) count = 0;
            else if (count > 20) count = 20;
            while (CoeffsDenoms.Count < count)
            {
                CoeffsDenoms.Add(new DenomCoeff { No = CoeffsDenoms.Count + 1 });
            }
            while (CoeffsDenoms.Count > count)
            {
                CoeffsDenoms.RemoveAt(CoeffsDenoms.Count - 1);
            }
        }


        public override string ToString()
        {
            return string.Format("G={0}, A0={1}, N={2}, M={3}...", G, A0, CoeffNoms.Count, CoeffsDenoms.Count);
        }
        public override bool Equals(object obj)
        {
            if (!(obj is UCFData))
                return false;
            var ucf = (UCFData)obj;
            // G and A0 must match exactly.
            if (ucf.A0 != A0 || ucf.G != G)
                return false;
            // Differing list lengths make the sets unequal before any coefficient is looked at.
            if (ucf.CoeffNoms.Count != CoeffNoms.Count || ucf.CoeffsDenoms.Count != CoeffsDenoms.Count)
                return false;
            for (var i = 0; i < CoeffNoms.Count; i++)
            {
                // Numerator values are compared exactly and by position.
                if (CoeffNoms[i].b != ucf.CoeffNoms[i].b || CoeffNoms[i].n != ucf.CoeffNoms[i].n)
                    return false;
            }
            for (var i = 0; i < CoeffsDenoms.Count; i++)
            {
                // A difference above double.Epsilon counts as different, so only essentially
                // identical denominator values match.
                if (Math.Abs(CoeffsDenoms[i].a - ucf.CoeffsDenoms[i].a) > double.Epsilon ||
                    Math.Abs(CoeffsDenoms[i].m - ucf.CoeffsDenoms[i].m) > double.Epsilon)
                    return false;
            }
            return true;
        }
        public override int GetHashCode()
        {
            // The values are mixed in list order, so the same coefficients in a different order
            // hash differently, just as Equals treats them as different.
            var hash = 17;
            hash = hash * 23 + G.GetHashCode();
            hash = hash * 23 + A0.GetHashCode();
            // Uses the coefficient values compared by Equals, so equal instances hash alike.
            foreach (var c in CoeffNoms)
            {
                hash = hash * 23 + c.n.GetHashCode();
                hash = hash * 23 + c.b.GetHashCode();
            }
            foreach (var c in CoeffsDenoms)
            {
                hash = hash * 23 + c.m.GetHashCode();
                hash = hash * 23 + c.a.GetHashCode();
            }

            return hash;
        }

        public UCFData Copy()
        {
            // New lists are filled with copied coefficients, so editing the copy leaves this set
            // unchanged.
            UCFData _copy = new UCFData
            {
                G = G,
                A0 = A0
            };
            CoeffNoms.ForEach(coef => _copy.CoeffNoms.Add(coef.Copy()));
            CoeffsDenoms.ForEach(coef => _copy.CoeffsDenoms.Add(coef.Copy()));
            return _copy;
        }
        public void SetFunctionOperand2(UCFData data, CzgChainFunctionOperand2 oper)
        {
            // Stores the given data, not this instance, as the operand's value, through the
            // parameter setter inherited from CZGObject.
            this.SetCzgParameterValue<object>(oper.Value_Param, data);
        }
    }
}
