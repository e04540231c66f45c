/*
 * A matrix row stores one bit per column, packed into 64-bit words in Bits, and the constructor
 * sizes it for one bit, which is one word. SetBitCount resizes the word list, SetBit and GetBit
 * address single bits, and SetBits copies raw words. The extension methods compare whole matrices
 * and single rows by structure rather than by identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class OcsMatrixRowItem : CZGElement<OcsMatrixRowList>
    {
        private const int bitsInWord = sizeof(UInt64) * 8;
        public CzgList<ulong> Bits { get; }
        public OcsMatrixRowItem() : base()
        {
            Bits = CreateCZGSimpleList<ulong>();
            SetBitCount(1);
        }
        public void SetBitCount(int bits)
        {
            // The word count is the bit count rounded up to multiples of 64, so 65 bits give 2
            // words and 64 give 1. Zero bits leave the list as it is rather than empty. New words
            // start at zero, and shrinking drops the highest words.
            var newWordCount = (int)Math.Ceiling(bits / (double)bitsInWord);
            if (bits == 0 || newWordCount == Bits.Count)
                return;
            while (Bits.Count < newWordCount)
                Bits.Add(0);
            while (Bits.Count > newWordCount)
                Bits.RemoveAt(Bits.Count - 1);
        }
        public void SetBit(int bitNum, bool value)
        {
            // Bit 70 lives in word 1 at position 6. Negative bit numbers and bit numbers past the
            // last word are ignored.
            var bitsWordPosition = bitNum / bitsInWord;
            if (bitNum < 0 || bitsWordPosition >= Bits.Count)
                return;
            var newBits = Bits[bitsWordPosition];
            if (value)
                newBits |= 1ul << (bitNum % bitsInWord);
            else
                newBits &= ~(1ul << (bitNum % bitsInWord));
            Bits[bitsWordPosition] = newBits;
        }
        public bool GetBit(int bitNum)
        {
            var bitsWordPosition = bitNum / bitsInWord;
            if (bitNum < 0 || bitsWordPosition >= Bits.Count)
                return false;
            var bits = Bits[bitsWordPosition];
            return (bits & (1ul << (bitNum % bitsInWord))) != 0;
        }
        /// <summary>
        /// Copies only as many words as Bits already holds, so the source list needs at least that
        /// many.
        /// </summary>
        public void SetBits(IList<ulong> bits)
        {
            for (int i = 0; i < Bits.Count; i++)
                Bits[i] = bits[i];
        }
    }

    public static class OpMatrixExtentions
    {
        /// <summary>
        /// Two matrices match when their row and column counts match, every row name and column
        /// name matches in order, and finally their base name and group match.
        /// </summary>
        public static bool StructEquals(this MatrixOcsItem m1, MatrixOcsItem m2)
        {
            if (m1 == null || m2 == null)
                return false;

            if (m1.RowCnt != m2.RowCnt || m1.ColumnCnt != m2.ColumnCnt)
                return false;

            for (int i = 0; i < m1.RowCnt; i++)
                if (!m1.Rows[i].StructEquals(m2.Rows[i]))
                    return false;
            for (int i = 0; i < m1.ColumnCnt; i++)
                if (!m1.ColumnNames[i].StructEquals(m2.ColumnNames[i]))
                    return false;

            return m1.StructBaseEquals(m2);
        }


        public static bool StructEquals(this OcsMatrixRowItem row1, OcsMatrixRowItem row2)
        {
            if (row1 == null || row2 == null)
                return false;
            
            return row1.Name == row2.Name;
        }
    }
}
