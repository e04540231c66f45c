/*
 * IP address limit that adds only the AllowUseZeroIP switch.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgLimitIPAdress : LzgLimitBase
    {
        public bool AllowUseZeroIP { get; set; }
    }
}
