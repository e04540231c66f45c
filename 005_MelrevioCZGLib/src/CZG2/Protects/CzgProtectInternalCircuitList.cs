/*
 * Builds one CzgProtectInternalCircuit for each entry of the LZG protect's InternalCircuits, in
 * source order.
 */
using System;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectInternalCircuitList : CzgProtectChildElementsContainer<CzgProtectInternalCircuit>
    {
        private CzgProtect2 _czgProtect2;


        public CzgProtectInternalCircuitList(CzgProtect2 owner, LzgProtect2 lzgProtect)
            : base(owner)
        {
            _czgProtect2 = owner;
            foreach (LzgProtectInternalCircuit lzgProtectInternalCircuit in lzgProtect.InternalCircuits)
                Add(new CzgProtectInternalCircuit(lzgProtectInternalCircuit));
        }

        /// <summary>
        /// Uses the owning protect's name as this container's path segment.
        /// </summary>
        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + _czgProtect2.Name;
        }
    }
}
