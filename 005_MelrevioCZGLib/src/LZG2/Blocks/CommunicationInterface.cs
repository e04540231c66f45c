/*
 * Link codes for a block: 0 virtual block, 1 USB, 2 RS-485.
 */
namespace Melrevio.CZGLib.LZG2.Blocks
{
    public enum CommunicationInterface
    {
        VirtualBlock = 0x00,
        USB = 0x01,
        RS485 = 0x02
    }
}
