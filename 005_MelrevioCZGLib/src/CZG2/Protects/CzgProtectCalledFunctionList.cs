/*
 * Builds the called function list for one protect by wrapping every called function of the library
 * protect, in library order, and keeps the owning protect so the list's path can end in that
 * protect's name.
 */
using System;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// CZGелемент для перечня функций защиты.
    /// </summary>
    [Serializable]
    public class CzgProtectCalledFunctionList : CzgProtectChildElementsContainer<CzgProtectCalledFunction>
    {
        readonly CzgProtect2 _czgProtect2;

        public CzgProtectCalledFunctionList(CzgProtect2 owner, LzgProtect2 lzgProtect)
            : base(owner)
        {
            this._czgProtect2 = owner;
            foreach (LzgProtectCalledFunction lzgFunctions in lzgProtect.CalledFunctions)
                this.Add(new CzgProtectCalledFunction(lzgFunctions));
        }

        public override string GetPath()
        {
            // The last path segment is the owning protect's name, so renaming the protect changes
            // this path.
            return Owner.GetPath() + Features.PathSeparationSymbol + _czgProtect2.Name;
        }
    }
}
