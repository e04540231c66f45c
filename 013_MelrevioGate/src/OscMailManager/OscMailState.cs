/*
 * OscMailManager states: Idle is zero, followed by Work, SendError and Quit.
 */
namespace Melrevio.Gate.OscMailManager
{
    enum OscMailState
    {
        Idle = 0,
        Work,
        SendError,
        Quit
    }
}
