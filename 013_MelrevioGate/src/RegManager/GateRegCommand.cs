/*
 * Register request kinds; None is zero and the three commands take 1 to 3.
 */
namespace Melrevio.Gate.RegManager
{
    enum GateRegCommand
    {
        None = 0,

        CmdGetReg,
        CmdGetReg3001,
        CmdGetReg3001File
    }
}
