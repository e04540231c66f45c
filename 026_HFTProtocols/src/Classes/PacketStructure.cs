/*
 * Answer layout: Param is the fixed body size or per-record size, CountParamSize the width of the
 * field after the header, AdditionalBytes bytes before the records.
 */
namespace HFTProtocols.Classes
{
    public struct PacketStructure
    {
        public byte CountParamSize { get; private set; }
        public bool IsDynamic { get; private set; }
        public byte Param { get; private set; }
        public int AdditionalBytes { get; set; }
        public PacketStructure(byte param, byte size, bool isDynamic = false)
        {
            IsDynamic = isDynamic;
            Param = param;
            CountParamSize = size;
            AdditionalBytes = 0;
        }
    }
}
