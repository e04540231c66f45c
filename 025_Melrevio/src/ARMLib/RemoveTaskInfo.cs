/*
 * Pairs an ARMTask with a time; the constructor always overwrites both field initializers with its
 * arguments.
 */
using System;
using System.Threading.Tasks;

namespace Melrevio.ARMLib
{
    public class RemoveTaskInfo
    {
        public DateTime Time = DateTime.Now;
        public ARMTask Task = null;

        public RemoveTaskInfo(DateTime time, ARMTask task)
        {
            Time = time;
            Task = task;
        }
    }
}
