/*
 * A named connection slot that adds nothing to the base element.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
   public class LzgConnectionBlockSlot : LzgElement<LzgConnectionBlockSlotList>
    {
    }
}
