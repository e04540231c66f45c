/*
 * Fixes the generic child-element base to a CzgProtect2 parent and exposes that parent under the
 * name Protect.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectChildElement<TContainer> : CzgChildElementBase<CzgProtect2, TContainer>
        where TContainer : CZGObject, ICzgChildElementsContainer<CzgProtect2>
    {
        public CzgProtect2 Protect { get { return Parent; } }

        public CzgProtectChildElement() { }
    }
}
