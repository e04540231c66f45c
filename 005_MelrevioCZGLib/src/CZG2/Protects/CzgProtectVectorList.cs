/*
 * Builds one CzgProtectVector for each entry of the LZG protect's Vectors, in source order.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectVectorList : CzgProtectChildElementsContainer<CzgProtectVector>
    {
        private CzgProtect2 _czgProtect2;

        public CzgProtectVectorList(CzgProtect2 owner, LzgProtect2 lzgProtect)
            : base(owner)
        {
            _czgProtect2 = owner;
            foreach (LzgProtectVector lzgProtectVector in lzgProtect.Vectors) 
                Add(new CzgProtectVector(lzgProtectVector));
        }

        /// <summary>
        /// The path segment is the protect's name, as in the other protect child lists.
        /// </summary>
        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + _czgProtect2.Name;
        }
    }
}
