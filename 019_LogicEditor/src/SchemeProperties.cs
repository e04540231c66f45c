/*
 * Each member is a single bit, so several settings can be combined in one value.
 */
using System;

namespace LogicEditor
{
    [Flags]
    public enum SchemeProperties
    {
        None = 0,
        BackColor = 0x1,
        ElementColor = 0x2,
        GridColor = 0x4,
        LineColor = 0x8,
        BlockFont = 0x10,
        ConnectorFont = 0x20,
        TextFont = 0x40,
        GridVert = 0x80,
        GridHoriz = 0x100,
        GridUse = 0x200,
        UndoCount = 0x400,
        /// <summary>
        /// All equals the OR of the eleven bits from 0x1 through 0x400.
        /// </summary>
        All = 0x7ff
    }
}
