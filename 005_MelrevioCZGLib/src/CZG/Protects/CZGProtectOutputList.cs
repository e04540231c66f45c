/*
 * Holds a protection's outputs, built in order from the library protection's OutputList, and
 * offers lookups by SRAB bit and by FS label. Clear and an Add overload taking CZGROOutput are
 * internal, so only this assembly can refill the list with RO outputs.
 */
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>Список выходных уставок защиты.</summary>
    [System.Serializable]
    public class CZGProtectOutputList : CzgChildElementsContainerBase<CZGProtect, CZGProtectOutput>
    {
        public CZGProtectOutputList(CZGProtect owner, LZGProtect lzgProtect)
            : base(owner)
        {
            // With a null library protection the list starts empty, and AcceptChanges is not
            // called here.
            if (lzgProtect != null)
            {
                foreach (var lzgOutput in lzgProtect.OutputList)
                    Add(new CZGProtectOutput(this, lzgOutput));

                AcceptChanges();
            }
        }

        internal new void  Clear()
        {
            base.Clear();
        }

        internal new void Add(CZGROOutput output)
        {
            base.Add(output);
        }

        public CZGProtectOutput GetOutputBySrabBit(int srabBit)
        {
            // Returns the first output with the given bit, or null when none has it.
            foreach (var output in this)
                if (output.SRAB_ZA_Bit == srabBit) return output;
            return null;
        }

        public CZGProtectOutput GetOutputByLabel(string label)
        {
            // Null or empty labels never match. Other labels are compared ordinally, so case must
            // agree, and the first match wins.
            if (string.IsNullOrEmpty(label)) return null;
            foreach (var output in this)
                if (string.CompareOrdinal(output.FSLabel, label) == 0) return output;
            return null;
        }
    }
}
