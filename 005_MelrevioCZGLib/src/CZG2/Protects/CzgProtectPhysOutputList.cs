/*
 * Builds one CzgProtectPhysOutput for each entry of the LZG protect's PhysOutputs, in order, each
 * linked to the owning protect for its names and its Index1 and Index2.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectPhysOutputList : CzgProtectChildElementsContainer<CzgProtectPhysOutput>
    {
        private CzgProtect2 czgProtect2;

        public CzgProtectPhysOutputList(CzgProtect2 owner, LzgProtect2 lzgProtect)
            : base(owner)
        {
            czgProtect2 = owner;
            foreach (var lzgProtectPhysOutput in lzgProtect.PhysOutputs)
                Add(new CzgProtectPhysOutput(owner, lzgProtectPhysOutput));
        }

        /// <summary>
        /// As in the input and vector lists, the path segment is the protect's name.
        /// </summary>
        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + czgProtect2.Name;
        }
    }
}
