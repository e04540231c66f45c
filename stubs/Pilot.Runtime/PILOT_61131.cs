// Stand-in for the PILOT PLC runtime: the IEC 61131-3 standard function blocks of the
// PILOT_61131 library that 004_WAVE7949338 holds. The code of 004 only creates them and runs their
// life cycle (__Init, __RInit, __Destroy); none of their inputs, outputs or calls is used, so they
// carry the life cycle only.
using Pilot.Iec61131;

namespace PILOT_61131
{
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class R_TRIG : PILOT_FL_LIB.LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class F_TRIG : PILOT_FL_LIB.LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class SR : PILOT_FL_LIB.LIBRARY_BLOCK { }

    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class TON : PILOT_FL_LIB.LIBRARY_BLOCK { }
}
