namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Перечисление типов логических функций
    /// </summary>
    public enum LogicFuncType
    {
        /// <summary>
        /// The function codes start at 33; 1 to 32 are not members.
        /// </summary>
        None = 0,
        Switch_state = 33,
        Earth_State = 34,
        Switch_Control = 35,
        BFP = 36,
        BLOCK_ALAR = 37,
        ALARr = 38,
        ALARo = 39,
        OAPV = 40,
        TAPV = 41,
        Switch_state_CP = 42,
        Switch_Control_CP = 43,
        // named by 019 LogicEditor; only a name is known
        LFT_NXOR2_EXTRA_STATE_SET_AND_RESET = 44,
        LFT_NXOR2_EXTRA_CONTROL_SET_AND_RESET = 45,
    }
}
