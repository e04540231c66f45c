namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Values of CzgSerialPort.Type: 0 is a USART (Com) port, any other a Usb port (see PortTypeLabel).
    /// </summary>
    public enum CzgSerialPortType
    {
        Usart = 0,
        Usb = 1
    }
}
