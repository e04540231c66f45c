// Stand-in for the PILOT PLC runtime: the blocks of the PILOT_ELC_LIB library that 004_WAVE7949338
// holds. The code of 004 only creates them and runs their life cycle (__Init, __RInit,
// __Destroy); none of their inputs, outputs or calls is used, so they carry the life cycle only.
using Pilot.Iec61131;

namespace PILOT_ELC_LIB
{
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class EVENT_TASK : PILOT_FL_LIB.LIBRARY_BLOCK { }
}
