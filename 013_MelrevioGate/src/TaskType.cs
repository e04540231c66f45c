/*
 * Enumerates task kinds (system, user, single terminal) and the lifecycle states a task passes
 * through.
 */
using Melrevio.Common;

namespace Melrevio.Gate
{
    enum TaskType
    {
        System,
        User,
        SingleTerminal
    }

    enum TaskState
    {
        Idle,
        Work,
        Stopped,
        ErrorStop,
        Timeouted,
        WaitAsdu
    }
}
