// Stand-in for the PILOT PLC runtime: the blocks of the PILOT_FL_LIB library that 004_WAVE7949338
// holds. The code of 004 only creates them and runs their life cycle (__Init, __RInit,
// __Destroy); none of their inputs, outputs or calls is used, so they carry the life cycle only.
using Pilot.Iec61131;

namespace PILOT_FL_LIB
{
    /// <summary>Life cycle the runtime drives on every library block.</summary>
    [System.Serializable]
    public abstract class LIBRARY_BLOCK
    {
        public void __Init() { }
        public void __RInit() { }
        public void __Destroy() { }
    }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class ARRAY_JOINER : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class COLLECT_FILE_NAME : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class COMPARE_CREATION_TIMES : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class COMTRADE_READ : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class CSV_READ : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class CSV_READ_BIN : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class CSV_READ_REAL : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class CSV_WRITE : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class CSV_WRITE_BOOL : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class DETWFL : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class FILE_FIND : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class FILE_SEND2 : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class FIND_START_LINE : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class FIND_START_LINE_BIN : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class FLC_READ : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class FLM_READ : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class FLR_READ : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class FLR_READ2 : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class FLR_WRITE : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class LOCATOR2 : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class READ_LINE : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class SETWFL : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class STRING_TO_TIME : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class STR_CONCAT : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class TIME_TO_STRING : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class TWFLXML_READ : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class TWTE : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class VELWAVE_READ : LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class WRITE_LINE : LIBRARY_BLOCK { }
}
