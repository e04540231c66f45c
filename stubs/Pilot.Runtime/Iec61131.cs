// Stand-in for the PILOT PLC runtime: the attributes the IEC 61131 code generator puts on
// programs, function blocks and their variables. The runtime reads them to map the variables.
using System;

namespace Pilot.Iec61131
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class FUNCTION_BLOCKAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PROGRAMAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TASKAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class RESOURCEAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HIDDENAttribute : Attribute { }

    /// <summary>A function; Type is the IEC type of its result.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class FUNCTIONAttribute : Attribute
    {
        public FUNCTIONAttribute(string type) { Type = type; }
        public string Type { get; }
    }

    /// <summary>An input variable; Type is its IEC type name (BOOL, INT, REAL, ...).</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class VAR_INPUTAttribute : Attribute
    {
        public VAR_INPUTAttribute(string type) { Type = type; }
        public string Type { get; }
    }

    /// <summary>An output variable; Type is its IEC type name.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class VAR_OUTPUTAttribute : Attribute
    {
        public VAR_OUTPUTAttribute(string type) { Type = type; }
        public string Type { get; }
    }

    /// <summary>A located variable: %I, %Q or %M area, its IEC type and byte offset.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ATAttribute : Attribute
    {
        public ATAttribute(string area, string type, string offset) { Area = area; Type = type; Offset = offset; }
        public string Area { get; }
        public string Type { get; }
        public string Offset { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DESCAttribute : Attribute
    {
        public DESCAttribute(string text) { Text = text; }
        public string Text { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class NAMEAttribute : Attribute
    {
        public NAMEAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}
