/*
 * IEC103 register states, from Idle through signal requests, listening and GI to Quit.
 */
namespace Melrevio.Gate.RegManager
{
    enum GateIEC103RegOpState
    {
        Idle = 0,
        RequestDigitalSignals,
        RequestLedSignals,
        ListenSpontaneusEvents,
        RequestGI,
        Quit
    }
}
