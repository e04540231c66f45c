/*
 * MAC address limit that adds nothing beyond LzgLimitBase.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgLimitMacAdress : LzgLimitBase
    {
    }
}
