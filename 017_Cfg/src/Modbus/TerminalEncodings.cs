namespace Cfg.Modbus
{
    /// <summary>
    /// Text encoding of a terminal's strings: firmware before 7.1.0.9 (and 8.0.0.0, 8.0.0.1) uses
    /// Windows-1251, later firmware UTF-8 (see ModbusClient.ParseTermInfo).
    /// </summary>
    public enum TerminalEncodings
    {
        Win1251,
        Utf8
    }
}
