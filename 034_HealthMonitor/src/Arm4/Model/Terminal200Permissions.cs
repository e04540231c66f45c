namespace Arm4.Model
{
    /// <summary>
    /// Структура битовой маски прав доступа терминалов серии 200 
    /// </summary>
    public enum Terminal200Permissions
    {
        S_AnalogIn = 0,
        S_EnDisInR = 1,
        S_EnDisInA = 2,
        S_ProtR = 3,
        S_ProtA = 4,
        S_MatrixR = 5,
        S_MatrixA = 6,
        S_LogicR = 7,
        S_LogicA = 8,
        S_Osc = 9,
        S_RegR = 10,
        S_RegA = 11,
        S_SwReg = 12,
        S_Save = 13,
        S_Link = 14,
        S_Smooth = 15,

        S_AnalogModParamO = 16,
        S_DInModParamO = 17,
        S_ModParamR = 18,
        S_ModParamA = 19,
        S_ModCheck = 20,
        S_Sync = 21,
        S_Lang = 22,
        S_Time = 23,
        S_Leds = 24,
        S_Lcd = 25,
        T_Led = 26,
        T_Rel = 27,
        T_Auto = 28,
        T_Goose = 29,
        D_Manage = 30,
        FtpWrite = 31,

        /// <summary>
        /// Bits 32..63 hold function keys 1..32, one bit per key.
        /// </summary>
        f_1 = 32, //Функциональная кнопка 1 доступна к использованию
        f_2 = 33,
        f_3 = 34,
        f_4 = 35,
        f_5 = 36,
        f_6 = 37,
        f_7 = 38,
        f_8 = 39,
        f_9 = 40,
        f_10 = 41,
        f_11 = 42,
        f_12 = 43,
        f_13 = 44,
        f_14 = 45,
        f_15 = 46,
        f_16 = 47,

        f_17 = 48, //Функциональная кнопка 17 доступна к использованию
        f_18 = 49,
        f_19 = 50,
        f_20 = 51,
        f_21 = 52,
        f_22 = 53,
        f_23 = 54,
        f_24 = 55,
        f_25 = 56,
        f_26 = 57,
        f_27 = 58,
        f_28 = 59,
        f_29 = 60,
        f_30 = 61,
        f_31 = 62,
        f_32 = 63,

        /// <summary>
        /// Bit indices continue past 63, so the mask needs more than 64 bits.
        /// </summary>
        MmsControl = 64,

        S_Usb = 65,
        S_CalcMea = 66,
        S_Rx = 67,
        S_Tx = 68,
        S_Ctrl = 69,

        E_Read_IS_Log = 70, //Чтение реестра логов журнала ВизНет
        E_User_Admin = 71, //Доступ к работе с учетными записями

        S_IS_Settings = 72, //Доступ к настройкам журнала ВИЗНЕТ
        E_RecoverySW = 73, //Доступ к операциям обновления ПО управляющего контроллера
        E_RecoveryMode = 74, //Доступ к операциям обновления ПО по ЛС
        E_ResetMB = 75, //Доступ к перезагрузкам управляющего и графического контроллеров

        E_ReadOscill = 76, //Чтения осциллограмм по протоколу ftpOMP

        E_TerminalManage = 77, //разрешить выполнять первичные операции управления терминалом(перезагрузка, сброс подтверждения индикации и тд)
        E_DataRelease = 78, //Доступ к операциям восстановления памяти и сброса очереди данных

        S_ControlPort = 79, //доработка для порта интерфейсной платы 
        E_Sci_Manage = 80, //вип на доступ для включения/выключения zero-configuration для FFS-коммутаторов 
        Op_Ctrl = 81,        // Права на доступ к операции управления УВКО
        DPU_Ctrl = 82,       // Права на доступ к операции управления ДПУ
        /// <summary>
        /// The highest bit index is 83, so the mask must cover at least 84 bits.
        /// </summary>
        DIU_Ctrl = 83        // Права на доступ к операции управления DIU
    }
}
