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
    public sealed class RESOURCEAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HIDDENAttribute : Attribute { }

    /// <summary>A function, with the IEC type of its result.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class FUNCTIONAttribute : Attribute
    {
        public FUNCTIONAttribute(string type) { }
    }

    /// <summary>An input variable, with its IEC type name (BOOL, INT, REAL, ...).</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class VAR_INPUTAttribute : Attribute
    {
        public VAR_INPUTAttribute(string type) { }
    }

    /// <summary>An output variable, with its IEC type name.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class VAR_OUTPUTAttribute : Attribute
    {
        public VAR_OUTPUTAttribute(string type) { }
    }

    /// <summary>A located variable: %I, %Q or %M area, its IEC type and byte offset.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ATAttribute : Attribute
    {
        public ATAttribute(string area, string type, string offset) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DESCAttribute : Attribute
    {
        public DESCAttribute(string text) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class NAMEAttribute : Attribute
    {
        public NAMEAttribute(string name) { }
    }
}
