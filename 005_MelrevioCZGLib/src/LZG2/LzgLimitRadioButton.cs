/*
 * Radio-button limit holding a nested, initially empty LzgLimitBase as its Value.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgLimitRadioButton : LzgLimitBase
    {
        public LzgLimitBase Value = new LzgLimitBase();
    }
}
