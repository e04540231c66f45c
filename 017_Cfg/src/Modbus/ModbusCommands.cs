namespace Cfg.Modbus
{
    /// <summary>
    /// Function codes the terminal link sends. The standard codes and the device codes 0x41-0x45 are
    /// the ones the Gate sends to the same terminals (Melrevio.Gate.DeviceProtocols.MODBUS_COMMANDS).
    /// </summary>
    public enum ModbusCommands : byte
    {
        GET_MODBUS_READ_COIL_STATUS = 0x01,
        GET_MODBUS_READ_INPUT_STATUS = 0x02,
        GET_MODBUS_READ_REGISTERS = 0x03,
        GET_MODBUS_READ_INPUT_REGISTERS = 0x04,
        GET_MODBUS_FORCE_MULTIPLE_REGISTERS = 0x10,
        GET_MODBUS_REPORT_SLAVE_ID = 0x11,

        /// <summary>
        /// The address scan sends this with no data and parses the answer as a terminal
        /// identification (ParseTermInfo), so it is the report-slave-ID request.
        /// </summary>
        MODBUS_INPUT_IDS = GET_MODBUS_REPORT_SLAVE_ID,

        GET_MODBUS_WRITE_REGISTERS_MY = 0x41,
        GET_MODBUS_FORCE_MULTIPLE_REGISTERS_MY = 0x42,
        /// <summary>File operations; the first data byte is the operation (1 info ... 9 extended write).</summary>
        GET_MODBUS_FILE_FUNC = 0x43,
        GET_MODBUS_READ_REGISTERS_LADDR = 0x44,
        GET_MODBUS_FORCE_MULTIPLE_REGISTERS_LADDR = 0x45,

        /// <summary>
        /// Writes the operational-control buffer (op 1) and confirms it (op 2). Its code is given
        /// nowhere in the tree: the next device code after 0x45 is used.
        /// </summary>
        GET_MODBUS_WRITE_OPERATION_CONTROL_VAL = 0x46,

        /// <summary>Protected-session packet (function 100), see Pdu100.</summary>
        MODBUS_PDU100 = 100,
    }
}
