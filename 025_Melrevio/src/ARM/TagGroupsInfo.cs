using System;
using Melrevio.CZGLib.CZG;
using Melrevio.ARMLib.Terminals.TerminalE3;

// ReSharper disable once CheckNamespace
namespace Melrevio.ARM
{
    /// <summary>
    /// These are bit flags. BothError (0x1E) combines the discrete, analogue, protect-output and
    /// oscilloscope errors.
    /// </summary>
    [Flags]
    public enum UpdateStatusCode
    {
        Ok = 0x1
          , DiscreteError = 0x2
        , AnalogueError = 0x04
        , ProtectOutputError = 0x08
        , OscillReadingError = 0x10
        , EmulationReadingError = 0x20
        , AdcBufferReadingError = 0x40
        , BothError = 0x1E
    }

    public enum LedState
    {
        Off = 0,
        Red = 1,
        Green = 2
    }

    /// <summary>
    /// Each wait group is one bit. Value 0x0002 is unused, and All is the sum of every single bit.
    /// </summary>
    [Flags]
    enum TagWaitGroups
    {
        None = 0
        , Analogue = 0x0001
        , ProtectOutput = 0x0004
        , ProtectVectors = 0x0008
        , CalcMeasure = 0x0010
        , TestBlockState = 0x0020
        , EmulLogicParamsState = 0x0040
        , OscillBuffersState = 0x0100
        , HardwareModulesState = 0x0200
        , EmulationLogicFlagState = 0x0400
        , CalibrationState = 0x0800
        , Imos = 0x1000
        , InOutProtect = 0x2000
        , Prc = 0x4000
        , MatrixOut = 0x8000
        , SSF = 0x10000
        , All = Analogue + ProtectOutput + ProtectVectors + CalcMeasure + TestBlockState + EmulLogicParamsState + OscillBuffersState + HardwareModulesState + EmulationLogicFlagState + CalibrationState + Imos + InOutProtect + Prc + MatrixOut + SSF
        , All100 = Analogue + ProtectOutput + Imos + InOutProtect + Prc + MatrixOut + SSF
    }

    public enum TagCategory
    {
        SYS_TC_Undefined = 0x0
        , SYS_TC_CurrentValue_Analog = 0x50
        , SYS_TC_CurrentValue_Discr = 0x60  //состояния входов и схем цен	
        , SYS_TC_Setting_Other = 0x80       // параметры, не вошедшие в другие категории (частота дискретизации АЦП, перенос времени при коммутации ТТ и пр.)
        , SYS_TC_Setting_BasicVector= 0x81  // параметры базовых векторов
        , SYS_TC_Setting_CheckPoint= 0x82   // параметры контрольных точек
        , SYS_TC_Setting_TestingMode =0x83  // параметры эмуляции
        , SYS_TC_Setting_TestingRelay = 0x84//параметры тестирования выходных реле
        , SYS_TC_Setting_ActiveGroup = 0x85 // применяемая группа уставок
        , SYS_TC_Setting_CurrentGroup = 0x86//группа уставок на редактирование
        , SYS_TC_Setting_TestingLED = 0x88  //параметры тестирования лампочек
        , SYS_TC_Setting_Osc = 0x90	        // уставки параметрирования осциллографа   
        , SYS_TC_Setting_StartOsc = 0x91	// параметрирование запуска осциллографа
        , SYS_TC_Setting_Osc_DS = 0x92      // параметрирование дискретных сигналов осциллографа
        , SYS_TC_Setting_Osc_AC = 0x93      // параметрирование аналоговых сигналов осциллографа
        , SYS_TC_Setting_Reg_TTL1 = 0x94	// регистратор ТТЛ1
        , SYS_TC_Setting_Reg_TTL2 = 0x95	// регистратора ТТЛ2
        , SYS_TC_Setting_Reg_LCD = 0x96		// регистратор LCD
        , SYS_TC_Setting_GI =0x97	        // параметрирование генератора импульсов
        , SYS_TC_Setting_Pr = 0xA0	        // параметры ПРС
        , SYS_TC_Setting_KT = 0xA1          // параметры КТ
        , SYS_TC_Setting_AssignmentRelay = 0xA2	// назначение выходных реле
        , SYS_TC_Setting_AssignmentAlarm =0xA3	// назначение аварийных сигналов
        , SYS_TC_Setting_Adj = 0xB0         // настройки характеристик аналоговых входов	    
        , SYS_TC_Setting_NominalCurrent =0xB1// настройки характеристик токовых входов

        , SYS_TC_Alarm = 0xC0
        , tcConfig = 0xC1   // configuration tags of TermTagManager (sync, emulation masks)
        , tcLogic = 0xC2    // logic emulation flags of TermTagManager

    };

    public enum TagTypeEnum
    {
          SYS_TT_Boolean=1
        , SYS_TT_Integer=2
        , SYS_TT_Map=3
        , SYS_TT_DateTime=4
        , SYS_TT_Real=5
        , SYS_TT_Real2=6
        , SYS_TT_Complex=7
        , SYS_TT_Complex2=8
        , SYS_TT_AnsiString=9
        , SYS_TT_UnicodeString=10
        , SYS_TT_Set=11
    } 
    


    /// <summary>
    /// Код результата записи уставок в микропроцессор
    /// </summary>
    public enum WriteSettingsStatus
    {
        ECSR_UNKNOWN_ERROR = 0x0
        , ECSR_PROCESS_OF_CHANGE = 0x1
        , ECSR_SETTINGS_CHANGED = 0x2
        , ECSR_ERROR_STATE = -2
        , ECSR_ERROR_WRITE_TO_DSP = -3
        , ECSR_CFG_CREATED_FROM_OLD_CFG = -4
        , ECSR_NOT_SAVE_SETTINGS = -10
        , ECSR_WAITING_TIMEOUT = -20
        , ECSR_EXEPTION = -99
    }

    public enum SettingsWriterOperation
    {
        Success = 0
        , Error = 1
        , SettingFilesNotEqualError = 2
        
    }

    /// <summary>
    /// Код результата записи конфигурации в АЦП
    /// </summary>
    [Flags]
    public enum SettingsWriteStatusCode
    {
        Ok = 0x1
        , Error = 0x2
        , AdcServiceBusy = 0x4
    }

    #region Descriptions, delegates & events

    public struct NIntStruct
    {
        public ushort CpuFreq;
        public ushort InterruptsTime;
        public ushort PerFreq;
        public ushort CNTx_Scale;
    }

    public enum SWFLAG
    {
        WriteConfig = 1
        , ResetIntegralMemoryCard = 2
        , ModeReadingReceivingCircuits = 3
        , MatrixSettings = 4
        , BlockTestingBuffer = 5
        , LogicTestingBuffer = 6
        , OscilloscopeData = 7
        , EmulationLogic = 8
        , AdcMode = 9
    }


    public enum OpcSettingGroups
    {
        ProgramLinings=0
    }

    public delegate void UpdateTagsEventHandler(Object sender, UpdateTagsEventArgs e);

    public delegate void WriteTagsEventHandler(Object sender, WriteTagsEventArgs e);

    public delegate void OscillFileOpCompleteEventHandler(Object sender, OscillFileOpEventArgs e);

    public delegate void OscStartCompleteEventHandler(Object sender, OscStartCompleteEventArgs e);

    public delegate void SettingsWriteCompleteEventHandler(Object sender, SettingsWriterOperationEventArgs e);

    public delegate void SettingsWriterEventHandler(Object sender, SettingsWriterEventArgs e);
    #endregion
}
