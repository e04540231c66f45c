// Stand-in for the PILOT PLC runtime: the platform resource block that a resource
// (004's __RES_1) holds; the code of 004 only creates it.
using Pilot.Iec61131;

namespace Generic_NET_Platform
{
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class Generic_Resource { }
}
