/*
 * Lists 84 permissions with implicit values 0 to 83, so each member's value is its position in
 * declaration order.
 */
namespace Arm4.Model
{
    public enum Terminal200Permissions 
    {
        /// <summary>
        /// S_AnalogIn is 0; inserting, removing or reordering any member shifts the value of every
        /// member after it.
        /// </summary>
        S_AnalogIn,
        S_EnDisInR,
        S_EnDisInA,
        S_ProtR,
        S_ProtA,
        S_MatrixR,
        S_MatrixA,
        S_LogicR,
        S_LogicA,
        S_Osc,
        S_RegR,
        S_RegA,
        S_SwReg,
        S_Save,
        S_Link,
        S_Smooth,
        S_AnalogModParamO,
        S_DInModParamO,
        S_ModParamR,
        S_ModParamA,
        S_ModCheck,
        S_Sync,
        S_Lang,
        S_Time,
        S_Leds,
        S_Lcd,
        T_Led,
        T_Rel,
        T_Auto,
        T_Goose,
        D_Manage,
        /// <summary>
        /// FtpWrite is 31, the last value before the numbered block.
        /// </summary>
        FtpWrite,
        /// <summary>
        /// The numbered members f_1 to f_32 take the values 32 to 63.
        /// </summary>
        f_1,
        f_2,
        f_3,
        f_4,
        f_5,
        f_6,
        f_7,
        f_8,
        f_9,
        f_10,
        f_11,
        f_12,
        f_13,
        f_14,
        f_15,
        f_16,
        f_17,
        f_18,
        f_19,
        f_20,
        f_21,
        f_22,
        f_23,
        f_24,
        f_25,
        f_26,
        f_27,
        f_28,
        f_29,
        f_30,
        f_31,
        f_32,
        /// <summary>
        /// MmsControl follows at 64, and DIU_Ctrl closes the list at 83.
        /// </summary>
        MmsControl,
        S_Usb,
        S_CalcMea,
        S_Rx,
        S_Tx,
        S_Ctrl,
        E_Read_IS_Log,
        E_User_Admin, 
        S_IS_Settings,
        E_RecoverySW, 
        E_RecoveryMode, 
        E_ResetMB, 
        E_ReadOscill, 
        E_TerminalManage, 
        E_DataRelease,
        S_ControlPort,
        E_Sci_Manage,
        Op_Ctrl,
        DPU_Ctrl,
        DIU_Ctrl
    }
}
