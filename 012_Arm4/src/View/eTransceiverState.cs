namespace Arm4.View
{
    /// <summary>
    /// State bytes of the transceiver block that mean a test is running: the receiver's Test flag
    /// (RecieverStates.Test) and the transmitter's (TransmitterStates.Test).
    /// </summary>
    public enum eTransceiverState
    {
        tsTransmitterTest = (int)TransmitterStates.Test,
        tsRecieverTest = (int)RecieverStates.Test
    }
}
