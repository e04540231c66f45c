namespace Cfg.Modbus
{
    /// <summary>
    /// The terminal's reply inside the session (tag 0xA3): the payload is the function code and the
    /// reply data, the MAC covers it (checked at High level), and a new nonce may follow. Its layout
    /// is not given in the tree; fields as in ClientMsg: 0x81 Payload, 0x82 Mac, 0x83 NextNonce.
    /// </summary>
    public class ServerMsg : BaseServerMsg
    {
        public byte[] Payload;
        public byte[] Mac;
        public byte[] NextNonce;

        public static ServerMsg FromBytes(byte[] bytes, int length, int offset)
        {
            var fields = ServerHello.ReadFields(bytes, length, offset);
            if (fields == null) return null;
            var msg = new ServerMsg();
            fields.TryGetValue(0x81, out msg.Payload);
            fields.TryGetValue(0x82, out msg.Mac);
            fields.TryGetValue(0x83, out msg.NextNonce);
            return msg;
        }
    }
}
