using System.Collections.Generic;
using Melrevio.ARMLib;
using Melrevio.Common;
using Xunit;
using static Melrevio.Common.Types;

namespace Melrevio.Tests
{
    public class ArmLibTests
    {
        [Fact]
        public void CommandPacketRoundTrips()
        {
            var bytes = PutModBusPacket.ToArray(17, Commands.GET_TERM_LIST, 2000, 5, new List<byte> {1, 2, 3});

            var packet = PutModBusPacket.FromByteArray(bytes);

            Assert.Equal(bytes.Length - 4, packet.Size);
            Assert.Equal(17, packet.TaskId);
            Assert.Equal(Commands.GET_TERM_LIST, packet.Command);
            Assert.Equal(2000, packet.Period);
            Assert.Equal(5, packet.TerminalId);
            Assert.Equal(new byte[] {1, 2, 3}, packet.Data);
            Assert.Equal(bytes, packet.ToArray());
        }

        [Fact]
        public void CommandPacketOfWrongLengthKeepsOnlyItsHead()
        {
            var bytes = PutModBusPacket.ToArray(17, Commands.GET_TERM_LIST, 2000, 5, new List<byte> {1, 2, 3});
            var cut = new byte[bytes.Length - 1];
            System.Array.Copy(bytes, cut, cut.Length);

            var packet = PutModBusPacket.FromByteArray(cut);

            Assert.Equal(17, packet.TaskId);
            Assert.Empty(packet.Data);
            Assert.Throws<ARMException>(() => PutModBusPacket.FromByteArray(new byte[4]));
        }
    }
}
