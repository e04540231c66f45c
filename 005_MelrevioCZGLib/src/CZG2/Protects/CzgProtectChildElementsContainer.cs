/*
 * Fixes the container base's owner type to CzgProtect2, so each protect child list only has to
 * pass its owning protect.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectChildElementsContainer<TItem> : CzgChildElementsContainerBase<CzgProtect2, TItem>
        where TItem : CZGObject, ICzgChildElement<CzgProtect2>
    {
        public CzgProtectChildElementsContainer(CzgProtect2 owner) : base(owner)
        {
        }
    }
}
