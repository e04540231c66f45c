using Melrevio.Common;

namespace Melrevio.Gate
{
    enum TaskType
    {
        System,
        User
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
