/*
 * Memory-operation states, from Idle (zero) through GetData and SetData to Quit.
 */
namespace Melrevio.Gate.MemoryManager
{
    enum GateMemOpState
    {
        Idle = 0, // ожидание
        GetData,
        SetData,
        Quit
    }
}
