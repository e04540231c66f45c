/*
 * Event data carrying a BaseTask, set once in the constructor and read-only to handlers.
 */
using System;

namespace Melrevio.Gate
{
    class GateTaskCompleteEventArgs : EventArgs
    {
        public BaseTask Task
        {
            get; private set;
        }

        public GateTaskCompleteEventArgs(BaseTask task)
        {
            Task = task;
        }
    }
}
