/*
 * File sub-function codes 0x01 to 0x09, given as bytes. The two _EX members take the highest
 * codes, 0x08 and 0x09.
 */
namespace Melrevio.Gate.FileManager
{
    enum MODBUS_COMMANDS_FILE_FUNC_SUB : byte
    {
        FILE_INFO_FUNC = 0x01,
        GET_DIR_INFO_FUNC = 0x02,
        RENAME_FILE_FUNC = 0x03,
        DELETE_FILE_FUNC = 0x04,
        GET_FROM_FILE = 0x05,
        ADD_TO_FILE = 0x06,
        SET_FILE_INFO = 0x07,
        GET_FROM_FILE_EX = 0x08,
        ADD_TO_FILE_EX = 0x09
    }
}
