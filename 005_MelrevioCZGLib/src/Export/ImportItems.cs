/*
 * Flags enum, so GooseIn | DataSet (value 3) selects both items.
 */
using System;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.Export
{
    [Flags]
    public enum ImportItems
    {
        GooseIn = 1,
        DataSet = 2
    }
}
