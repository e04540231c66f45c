/*
 * Element with no extra members, stored in LzgBaseSectionList.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgBaseElement : LzgElement<LzgBaseSectionList>
    {
    }
}
