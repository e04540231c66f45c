/*
 * Bit flags for which parts of an SCL file to import; each member is one bit, so All is 0x1F and
 * None (0) selects nothing.
 */
using System;

namespace Melrevio.CZGLib.IEC61850Model
{
    [Flags]
    public enum SclImportFlags : UInt32
    {
        None        = 0,

        DataSets    = 0x01,
        GooseOut    = 0x02,
        ConnectedAP = 0x04,
        GooseIn     = 0x08,
        Reports     = 0x10,

        All         = DataSets | GooseOut | ConnectedAP | GooseIn | Reports
    }
}
