/*
 * Builds the logical inputs of a protect from the LZG protect's LogicInputs, skipping the first
 * three entries.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectLogicalInputList : CzgProtectChildElementsContainer<CzgProtectLogicalInput>
    {
        private CzgProtect2 _czgProtect2;

        public CzgProtectLogicalInputList(CzgProtect2 owner, LzgProtect2 lzgProtect)
            : base(owner)
        {
            _czgProtect2 = owner;
            // Element i here therefore corresponds to LogicInputs[i + 3]; a source with three or
            // fewer entries yields an empty list.
            lzgProtect.LogicInputs.Skip(3)
                .Each(lzgLogicalInput => Add(new CzgProtectLogicalInput(lzgLogicalInput)));
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + _czgProtect2.Name;
        }
    }
}
