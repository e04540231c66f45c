
/*
 * Declares a delegate type whose handlers receive one boolean error flag.
 */
namespace HFTransceiverClasses
{
    public delegate void ConnectionStateChanged(bool error);
}
