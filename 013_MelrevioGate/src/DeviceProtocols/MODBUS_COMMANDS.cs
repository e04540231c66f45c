/*
 * Modbus function codes typed as byte, so a member can go straight into the function byte of a
 * frame.
 */
namespace Melrevio.Gate.DeviceProtocols
{
    enum MODBUS_COMMANDS : byte
    {
        /// <summary>
        /// 0x01 to 0x08 come by auto-increment: 0x03 reads holding registers and 0x06 writes a
        /// single register.
        /// </summary>
        GET_MODBUS_READ_COIL_STATUS = 0x01,
        GET_MODBUS_READ_INPUT_STATUS,
        GET_MODBUS_READ_REGISTERS,
        GET_MODBUS_READ_INPUT_REGISTERS,
        GET_MODBUS_WRITE_COIL_STATUS,
        GET_MODBUS_WRITE_REGISTERS,
        GET_MODBUS_READ_EXCEPTION_STATUS,
        GET_MODBUS_LOOP_DIAGNOSTIC_TEST,
        /// <summary>
        /// Numbering restarts at 0x0B, which gives 0x0F force multiple coils, 0x10 force multiple
        /// registers and 0x11 report slave ID.
        /// </summary>
        GET_MODBUS_FETCH_EVENT_CNT_COMM = 0x0B,
        GET_MODBUS_FETCH_COMM_EVENT_LOG,
        GET_MODBUS_PROGRAMM,
        GET_MODBUS_POLL_PROGRAMM_COMPLETE,
        GET_MODBUS_FORCE_MULTIPLE_COILS,
        GET_MODBUS_FORCE_MULTIPLE_REGISTERS,
        GET_MODBUS_REPORT_SLAVE_ID,

        /// <summary>
        /// 0x41 to 0x45 lie in the Modbus user-defined function code range.
        /// </summary>
        GET_MODBUS_WRITE_REGISTERS_MY = 0x41,
        GET_MODBUS_FORCE_MULTIPLE_REGISTERS_MY = 0x42,
        GET_MODBUS_FILE_FUNC = 0x43,
        GET_MODBUS_READ_REGISTERS_LADDR = 0x44,
        GET_MODBUS_FORCE_MULTIPLE_REGISTERS_LADDR = 0x45,

    }
}
