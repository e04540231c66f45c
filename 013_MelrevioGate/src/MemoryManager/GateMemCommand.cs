/*
 * Memory commands: None is zero, then plain and Long forms of GetData and SetData.
 */
namespace Melrevio.Gate.MemoryManager
{
    enum GateMemCommand
    {
        None = 0,
        GetData,
        SetData,
        GetDataLong,
        SetDataLong
    }
}
