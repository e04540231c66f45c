/*
 * Carries the task, system task and form ids plus the E3 terminal that
 * Connection.invokeBeforeSendHandler passes to BeforeSendHandler subscribers.
 */
namespace Melrevio.ARMLib
{
    public class BeforeSendEventArgs
    {
        public int FormID;
        public int SysTaskID;
        public int TaskID;
        public Terminals.TerminalE3.Terminal Term;

        public BeforeSendEventArgs(int taskid, int systaskid, int formid, Terminals.TerminalE3.Terminal terminal)
        {
            TaskID = taskid;
            SysTaskID = systaskid;
            FormID = formid;
            Term = terminal;
        }
    }
}
