/*
 * Enumerates four communication bit kinds: received and sent symbols, selected and sent packets.
 */
namespace Melrevio.ARM.Diagnostic {
    public enum CommBitType{
         ReciveSymbols
        ,SendSymbols
        ,SelectedPackets
        ,SendedPackets
    }
}
