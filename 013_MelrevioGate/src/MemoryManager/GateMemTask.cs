using System.Collections.Generic;

namespace Melrevio.Gate.MemoryManager
{
    /// <summary>
    /// Pairs a task with its memory command and state, as GateRegTask does for the registrator.
    /// </summary>
    class GateMemTask
    {
        public BaseTask Task;
        public GateMemCommand Command = GateMemCommand.None;
        public GateMemOpState State = GateMemOpState.Idle;

        public GateMemTask(BaseTask task, GateMemCommand command)
        {
            Task = task;
            Command = command;
        }
    }

    /// <summary>
    /// Progress of one memory transfer: registers done so far and the bytes read.
    /// </summary>
    class MemOpParams
    {
        public ushort CurLen;
        public List<byte> Output = new List<byte>();
    }
}
