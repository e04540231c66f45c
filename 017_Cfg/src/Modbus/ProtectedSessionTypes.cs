namespace Cfg.Modbus
{
    /// <summary>
    /// Results of the protected session. The numbers of the codes a terminal sends in its
    /// ServerHello are not given in the tree; they are numbered in the order named here, Ok = 0.
    /// </summary>
    public enum ClientMsgResultCodes
    {
        Ok,
        /// <summary>The terminal refuses a session; the feedback object is the blocking delay.</summary>
        CantOpenSession,
        UserNameIncorrect,
        ReachedLimitConnections,
        ReachedLimitNumberUsers,
        /// <summary>The MAC of a High-level reply does not match its payload.</summary>
        MacError
    }

    /// <summary>Hash of the MAC: CRC32 for the Low level, MD5 above it.</summary>
    public enum HashAlg
    {
        CRC32,
        MD5
    }

    /// <summary>Told of each session error with its code and the blocking delay.</summary>
    public delegate void ProtectedSessionDelegate(ClientMsgResultCodes code, object obj);

    /// <summary>A message the client sends in a PDU100 packet (Pdu100.GetPdu100Bytes).</summary>
    public interface IClientMsg
    {
        byte[] ToBytes();
    }
}
