/*
 * States of the register-reading machine, from REG_IDLE at zero to REG_QUIT at 18. Members are
 * numbered by position, so inserting one shifts every later value, and any stored or compared
 * numbers would then change.
 */
namespace Melrevio.Gate.RegManager
{
    enum GateRegOpState
    {
        REG_IDLE = 0,
        REG_CHECK_READED_COUNT,
        REG_WRITE_READED_COUNT,
        REG_CLEAR_GLOBAL_POINTER,
        REG_CLEAR_NEW,
        REG_READ_NEW,
        REG_READ_NEW_DATA,
        REG_SEND_EVENTS_BEGIN,
        REG_SEND_EVENTS,
        REG_SEND_EVENTS_PROGRESS,
        REG_SEND_MSG_PROGRESS,
        REG_SEND_EVENTS_END,
        REG_INIT_NEXT_POS,
        REG_FIX_READED_COUNT,
        REG_INIT_READED_COUNT,
        REG_CHECK_READ_SLICE,
        REG_READ_OLDEST_SLICE,
        REG_SEND_FILE,
        REG_QUIT
    }

}
