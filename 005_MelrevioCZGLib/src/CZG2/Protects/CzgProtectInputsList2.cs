/*
 * Builds a protect's input collection by wrapping each LZG input of the given LzgProtect2 in a
 * CzgProtectInput2, in source order. The collection's path is built from its owner's path and the
 * owning protect's Name.
 */
using System;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// Входы защиты
    /// </summary>
    [Serializable]
    public class CzgProtectInputsList2: CzgProtectChildElementsContainer<CzgProtectInput2>
    {
        private CzgProtect2 czgProtect2;

        public CzgProtectInputsList2(CzgProtect2 owner, LzgProtect2 lzgProtect):base(owner)
        {
            czgProtect2 = owner;
            foreach (LzgProtectInput2 lzgInput in lzgProtect.Inputs)
                Add(new CzgProtectInput2(lzgInput));
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + czgProtect2.Name;
        }
    }
}
