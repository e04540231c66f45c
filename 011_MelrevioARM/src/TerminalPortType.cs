namespace Melrevio.ARM
{
    /// <summary>
    /// Port a terminal is reached through, as TermInfo.PORT_TYPE holds it (BaseTerminal's
    /// PortTypeSuffix: 0 COM1, 1 COM2, 2 USB, 3 Ethernet). The main form compares PORT_TYPE with these.
    /// </summary>
    public static class TerminalPortType
    {
        /// <summary>The first (default) port, COM1.</summary>
        public const ushort ptNone = 0;
        /// <summary>Ethernet.</summary>
        public const ushort ptNetwork = 3;
    }
}
