/*
 * Task manager run state: None (zero), Work or Pause; IGateTaskManager exposes it as State.
 */
namespace Melrevio.Gate.TaskManager
{
    enum TaskMngrState
    {
        None = 0,
        Work,
        Pause
    }
}
