/*
 * Element exposing a float state, its MemoryBlock and a state-updated notification hook.
 */
using Arm4.Model;

namespace Arm4.View
{
    interface IActiveElement
    {
        float State { get; }
        MemoryBlock MemoryBlock { get; }
        void NotifyStateUpdated();
    }
}
