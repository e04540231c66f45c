using Melrevio.Common;
using MementoMaster;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.CZG2.Hdr;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Тип коммутационного аппарата. В зависимости от типа КА в выпадающых списках будут доступны кнопки управления, которые нам нужны.
    /// </summary>
    public enum SwitchControlType
    {
        /// <summary>
        /// Values are implicit from zero, so inserting or reordering members changes the numbers of
        /// every member after the insertion point.
        /// </summary>
        CurrentBreaker,  //Выключатель с односторонним приводом
        Switch,          //Выключатель с двухторонним приводом
        Other, 
        GroundingKnife,       //Заземляющие ножи
        // Named by the configurator's views (031).
        LoadBreak     
    }
    /// <summary>
    /// Тип выражения
    /// </summary>
    public enum SwitchControlSubType
    {
        SinglePhase,        //Однофазный            
        ThreePhaseCommonDrive,       //Трёхфазный с общим приводом
        ThreePhaseSplitDrive,      //Трёхфазный с независимым приводом
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Control = 3,
        DP = 4,
        InvertedSignal = 5,
        Phase = 6,
        PhaseControl = 7,
        Standart = 8,
        // Named by the configurator's views (031).
        Other = 9,
        SwitchScanning = 10,
        Manual = 11,
        PolePerPhase = 12,
        Armature = 13,
        ДС = 14,
        DoubleCoil = 15
    }

    /// <summary>
    /// Members are numbered implicitly from zero and the warning below applies. New kinds go only
    /// at the end, because the old .arh format stores these numbers.
    /// </summary>
    public enum SwitchSignalSourceType: int
    {
        //ВНИМАНИЕ! нельзя добавлять в этот список элементы с более низкими порядковыми номерами, 
        //т.к. это нарушит сохранение .arh в старом формате
        Imos,       //внешний
        InGoose_Dp, //внутренний
        Sl_Bool,     //внутренний
        Sl_Dp,      //внутренний
        InGoose_Bool,//внутренний
        VirtualInput, //внутренний
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        BoLogic = 6,
        GooseLogic = 7,
        IecGoosePacket = 8,
        Imos2 = 9,
        ImosDp = 10,
        InGooseBool = 11,
        InGooseDp = 12,
        MmsPaketBo = 13,
        SlBool = 14,
        SlDp = 15,
        SlLogic = 16,
        SlLogicDp = 17,
        SuwaveRecBlock = 18,
        VirtualImos = 19,
        // Named by the configurator's views (031).
        GooseDp = 20,
        OffOrDp = 21,
        FreeLogic = 22,
        FreeIndex = 23,
        DoubleState = 24,
        FreeLogicNegative = 25,
        HardwareInputs = 26,
        SourceFromDataPointInvert = 27,
        SourceFromDataPointWithSubstitution = 28,
        SourceFromDataPoint = 29,
        SourceFromGMMSWithSubstitution = 30,
        SourceFromGMMS = 31,
        None = 32,
        MmsRead = 33,
        VirtualInputs = 34,
        FastLogicOutputs = 35,
        SlowLogicOutputsBool = 36,
        SlowLogicOutputsDp = 37
    }

    /// <summary>
    /// None is zero, so a default-initialized field means no control signal is selected.
    /// </summary>
    public enum SwitchControlSignalTypes
    {
        None,
        OffSignal,   
        OnSignal,
    }
}
