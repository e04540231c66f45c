/*
 * Wraps many kinds of logic-signal sources as CzgDiscreteSignal subclasses: incoming GOOSE
 * entries, calculated measurings, DSP and SSF system states, MMS switch controls and variables,
 * mnemonic elements, keyboard events, wave fault lines, switch key buttons, block diagnostic and
 * extended states, settlement cycle signals, IEC 104 and IEC 103 items, and an HFPP analog. Each
 * class passes a fixed or checked CzgDiscreteSignalType to the base constructor. It then overrides
 * the caption, the scheme signal type, the group label, and the switches for oscillography,
 * oscillography start, registration or emulation. Many group labels are a prefix plus the wrapped
 * object's 1-based position in its owner's collection, often after filtering. When the object is
 * absent, IndexOf returns -1 and the +1 turns it into 0. These labels are computed on every read,
 * so they shift when the owner's collection changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Measurings;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

#pragma warning disable 0414

namespace Melrevio.CZGLib.CZG2.Matrix
{
   
    /// <summary>
    /// Входной сигнал GOOSE
    /// </summary>
    public class CzgInGooseSignal : CzgDiscreteSignal
    {
        /// <summary>
        /// Конвертация типа сигнала из библиотеки IEC61850 в новый тип
        /// </summary>
        public static Dictionary<InGoosePacketDataEntryType, CzgDiscreteSignalType> deTypes = new Dictionary<InGoosePacketDataEntryType, CzgDiscreteSignalType>()
        {
            {InGoosePacketDataEntryType.none, CzgDiscreteSignalType.None},
            {InGoosePacketDataEntryType.@bool, CzgDiscreteSignalType.InGOOSE_Bool},
            {InGoosePacketDataEntryType.bitstring2, CzgDiscreteSignalType.InGOOSE_DP},
            {InGoosePacketDataEntryType.sps, CzgDiscreteSignalType.InGOOSE_Bool},
            {InGoosePacketDataEntryType.dps, CzgDiscreteSignalType.InGOOSE_DP},
            {InGoosePacketDataEntryType.@float, CzgDiscreteSignalType.InGOOSE_Float},
            {InGoosePacketDataEntryType.@int, CzgDiscreteSignalType.InGOOSE_NotReg},
            {InGoosePacketDataEntryType.quality, CzgDiscreteSignalType.InGOOSE_NotReg},
            {InGoosePacketDataEntryType.timestamp, CzgDiscreteSignalType.InGOOSE_NotReg},
        };
        
        /// <summary>
        /// Looks the GOOSE entry type up in deTypes: bool and sps both become InGOOSE_Bool,
        /// bitstring2 and dps become InGOOSE_DP, and int, quality and timestamp all become
        /// InGOOSE_NotReg. A value absent from the dictionary makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public static CzgDiscreteSignalType ConvertTypes(InGoosePacketDataEntryType deType)
        {
            return deTypes[deType];
        }
        
        /// <summary>
        /// Сигнал GOOSE
        /// </summary>
        public InGoosePacketDataEntry Signal { get; private set; }

        /// <summary>
        /// Only boolean and double-point GOOSE entries can be registered; float, NotReg and None
        /// types return false.
        /// </summary>
        public override bool RegistrationEnabled()
        {
            return SignalType.In(CzgDiscreteSignalType.InGOOSE_Bool, CzgDiscreteSignalType.InGOOSE_DP);
        }

        public override string SourceCaption
        {
            get { return Properties.Resources.SignalSourceGoose; }
        }

        public override string SignalTypeCaption
        {
            get { return Signal.DataType.ToString(); }
        }

        /// <summary>
        /// Chosen from the raw entry type rather than from SignalType: bitstring2 and dps map to
        /// dp, float maps to float, and every other entry type, including int, quality and
        /// timestamp, falls to bool.
        /// </summary>
        public override LogicSignalType SchemeSignalType 
        {
            get
            {
                switch (Signal.DataType)
                {
                    case InGoosePacketDataEntryType.bitstring2:
                    case InGoosePacketDataEntryType.dps:
                        return LogicSignalType.dp;
                    case InGoosePacketDataEntryType.@float:
                        return LogicSignalType.@float;
                    default:
                        return LogicSignalType.@bool;
                }
            }
        }

        public override string GroupNumber => Signal.ImosGroupName;

        /// <summary>
        /// The signal type is computed from signal.DataType before Signal is assigned, so a null
        /// entry throws during base construction.
        /// </summary>
        public CzgInGooseSignal(InGoosePacketDataEntry signal) : base(ConvertTypes(signal.DataType))
        {
            Signal = signal;
        }
    }

    public class CzgCalcMeasFloatSignal : CzgDiscreteSignal
    {
        public CalculatedMeasuring Signal { get; private set; }
        
        /// <summary>
        /// With no measuring, or a measuring without a group number, the label is an empty string.
        /// </summary>
        public override string GroupNumber => Signal?.ImosGroupNumber ?? string.Empty;

        public override string SourceCaption
        {
            get { return Properties.Resources.SignalSourceCalculatedMeasurings; }
        }

        public override LogicSignalType SchemeSignalType
        {
            get { return LogicSignalType.@float; }
        }

        public CzgCalcMeasFloatSignal(CalculatedMeasuring measure) : base(CzgDiscreteSignalType.CalcMeas_Float)
        {
            this.Signal = measure;
        }
    }

    public class CzgDSPDiscreteSignal : CzgDiscreteSignal
    {
        public CzgDspStateSignal Signal { get; private set; }

        public override bool OscillographyEnabled()
        {
            return false;
        }

        public override bool RegistrationEnabled()
        {
            return false;
        }

        public override string SourceCaption
        {
            get { return Properties.Resources.SignalSourceSystemEvent; }
        }

        public override string GroupNumber 
        {
            get
            {
                // Numbers the signal, from 1, among the owner's DSP states whose LzgStateDspSignal
                // allows display in the ARM, so the third displayed state gives SYS_3. If Signal
                // or either Owner is null, the index defaults to 0 and the label is SYS_1; a state
                // that is filtered out gets IndexOf -1 and yields SYS_0.
                var dspSignals = Signal?.Owner?.Owner?.DspStates.Where(x => x.LzgStateDspSignal.AllowDisplayInARM).ToList();
                return $"SYS_{(dspSignals?.IndexOf(Signal) ?? 0)+1}";
            }
        }

        public CzgDSPDiscreteSignal(CzgDspStateSignal signal) : base(CzgDiscreteSignalType.DSPSignal)
        {
            Signal = signal;
        }
    }

    public class CzgSSFDiscreteSignal : CzgDiscreteSignal
    {
        public CzgSSFStateSignal Signal { get; private set; }

        public override bool OscillographyEnabled()
        {
            return false;
        }

        public override bool RegistrationEnabled()
        {
            return false;
        }

        public override string SourceCaption
        {
            get { return Properties.Resources.SignalSourceSystemEvent; }
        }

        public override string GroupNumber
        {
            get
            {
                // SSF labels continue after the DSP ones: the count of displayed DSP states (a
                // null LzgStateDspSignal counts as displayed here) is added to the SSF signal's
                // position among the owner's displayed SSF signals. With 4 displayed DSP states,
                // the second displayed SSF signal gives 4 + 1 + 1, which is SYS_6.
                var dspSignals = Signal?.Owner?.Owner?.DspStates.Where(x => x.LzgStateDspSignal?.AllowDisplayInARM ?? true).ToList();
                var ssfSignals = Signal?.Owner?.Where(x => x.LzgStateSSFSignal.AllowDisplayInARM).ToList();
                return $"SYS_{(dspSignals?.Count ?? 0)+(ssfSignals?.IndexOf(Signal) ?? 0)+1}";
            }
        }
        
        public CzgSSFDiscreteSignal(CzgSSFStateSignal signal) : base(CzgDiscreteSignalType.SSFSignal)
        {
            Signal = signal;
        }
    }

    public class CzgMMSSignal : CzgDiscreteSignal
    {
        /// <summary>
        /// Either switchControl is given directly, or swList and swControlIndex are kept so the
        /// control can be picked out of the list later.
        /// </summary>
        private CzgSwitchControls swList;
        private int swControlIndex;
        private CzgSwitchControl switchControl;

        /// <summary>
        /// ММС (MMS)
        /// </summary>
        public CzgSwitchControl SwitchControl
        {
            get
            {
                // Resolves the indexed control on the first read where the list holds more than
                // swControlIndex items, then caches it. While the list is too short the getter
                // returns null and tries again on the next read; once cached, later changes to the
                // list are not seen.
                if (switchControl == null && swList != null && swList.Count > swControlIndex)
                    switchControl = swList[swControlIndex];
                return switchControl;
            }
        }

        public override string SourceCaption
        {
            get { return Properties.Resources.SignalSourceCaptionMMS; }
        }

        /// <summary>
        /// GroupNumber depends on this entry: while it is unset, the label is MMS_0.
        /// </summary>
        public CzgImos2 Imos { get; set; }
        
        public SwitchControlSignalTypes SwitchSignalType { get; set; }

        public override string GroupNumber
        {
            get
            {
                var numb = 0;
                var imosList = Imos?.Owner?.ImosList;
                if (imosList != null)
                {
                    // Counts only IMOS entries whose discrete signal is of type MMS, so the first
                    // such entry is MMS_1; with Imos or its owner list unset, numb stays 0.
                    var mms = imosList.Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.MMS).ToList();
                    numb = mms.IndexOf(Imos) + 1;
                }

                return $"MMS_{numb}";
            }
        }

        /// <summary>
        /// Binds a known control at once; swList stays null, so the getter never looks anything up
        /// for signals built this way.
        /// </summary>
        public CzgMMSSignal(CzgSwitchControl _switchControl, SwitchControlSignalTypes type) : base(CzgDiscreteSignalType.MMS)
        {
            switchControl = _switchControl;
            SwitchSignalType = type;
        }

        /// <summary>
        /// Defers the lookup: the control is taken from swControls at _switchControlIndex when
        /// SwitchControl is first read.
        /// </summary>
        public CzgMMSSignal(CzgSwitchControls swControls, int _switchControlIndex, SwitchControlSignalTypes type) :
            base(CzgDiscreteSignalType.MMS)
        {
            swList = swControls;
            swControlIndex = _switchControlIndex;
            SwitchSignalType = type;
        }

        public override bool OscillographyEnabled()
        {
            return false;
        }

        public override bool RegistrationEnabled()
        {
            return false;
        }

        public override bool OscillographyStartEnabled()
        {
            return false;
        }
    }

    public class CzgMmsFcdaSignal : CzgDiscreteSignal
    {
        /// <summary>
        /// The caller chooses the signal type, and the FCDA element supplies the path, description,
        /// calculation flag and scheme type.
        /// </summary>
        public CzgMmsFcdaSignal(MMS_Fcda mmsFcda, MmsClientVariableTableModal mmsFcdaModal, CzgDiscreteSignalType signalType) : base(signalType)
        {
            MmsFcdaElement = mmsFcda;
            MmsClientOfVariableTable = mmsFcdaModal;
        }
        
        public MMS_Fcda MmsFcdaElement { get; set; }
        /// <summary>
        /// Path, InCalc and Desc read straight through MmsFcdaElement and throw if it is null.
        /// </summary>
        public string Path => MmsFcdaElement.Path;
        
        public bool InCalc => MmsFcdaElement.UseInCalcMeas;
        
        public string Desc => MmsFcdaElement.Desc;
        
        public override LogicSignalType SchemeSignalType
        {
            // Float FCDA entries map to float; every other TypeSignal value is treated as bool.
            get { return MmsFcdaElement.TypeSignal == IEC61850.CidEnums.TypeSignal.Float ? LogicSignalType.@float : LogicSignalType.@bool; }
        }

        public MmsClientVariableTableModal MmsClientOfVariableTable { get; set; }
        
        public override string SourceCaption
        {
            get { return Properties.Resources.MMSClientSignalName; }
        }

        /// <summary>
        /// Every MMS client variable shares one group label, the same resource text as the source
        /// caption, instead of a per-signal number.
        /// </summary>
        public override string GroupNumber => Properties.Resources.MMSClientSignalName;

        public override bool OscillographyEnabled()
        {
            return false;
        }

        public override bool RegistrationEnabled()
        {
            return false;
        }

        public override bool OscillographyStartEnabled()
        {
            return false;
        }

        /// <summary>
        /// The only class in this file that also turns off emulation, alongside oscillography, its
        /// start and registration.
        /// </summary>
        public override bool EmulationEnabled()
        {
            return false;
        }
    }

    /// <summary>
    /// сигнал-мнемосхема
    /// </summary>
    public class CzgMnemonicSignal : CzgDiscreteSignal
    {
        /// <summary>
        /// Задействованный в мнемосхеме элемент
        /// </summary>
        public UserDynamicElement Element { get; private set; }

        public override bool OscillographyEnabled()
        {
            return false;
        }

        public override bool RegistrationEnabled()
        {
            return false;
        }

        public override bool OscillographyStartEnabled()
        {
            return false;
        }
        
        /// <summary>
        /// Adds one to Number, which is already 1-based, so the first editable element gets Number
        /// 1 and the label MNEMO_2, while an element without an owner gets MNEMO_1.
        /// </summary>
        public override string GroupNumber => $"MNEMO_{Number + 1}";

        public override string SourceCaption
        {
            get { return Properties.Resources.SignalSourceCaptionMnemo; }
        }
        
        /// <summary>
        /// Gives the element's position, counting from 1, among the owner's UserDynamicElement
        /// items that have IsEditEnabled. It is 0 when the element or its owner is missing or the
        /// element is not editable.
        /// </summary>
        public int Number  
        {
            get 
            {
                var numb = 0;
                var mnemoSchemeMapList = Element?.Owner;
                if (mnemoSchemeMapList != null)
                {
                    var mnemo = mnemoSchemeMapList.OfType<UserDynamicElement>().Where(x=>x.IsEditEnabled).ToList();
                    numb = mnemo.IndexOf(Element) + 1;
                }
                return numb;
            }
        }

        public CzgMnemonicSignal(UserDynamicElement element) : base(CzgDiscreteSignalType.Mnemonic)
        {
            Element = element;
        }


    }

    /// <summary>
    /// сигнал-кнопка клавиатуры
    /// </summary>
    public class CzgKeyboardSignal : CzgDiscreteSignal
    {
        /// <summary>
        /// Событие клавиатуры
        /// </summary>
        public LzgKeyboardEvent Signal { get; private set; }

        public override bool OscillographyEnabled()
        {
            return false;
        }

        public override bool RegistrationEnabled()
        {
            return false;
        }

        public override bool OscillographyStartEnabled()
        {
            return false;
        }

        public override string SourceCaption
        {
            get { return Properties.Resources.SignalSourceKeyboard; }
        }

        /// <summary>
        /// Always empty, whatever the keyboard event holds.
        /// </summary>
        public string Adress
        {
            get { return string.Empty; }
        }

        public string Description
        {
            get { return Signal.Name; }
        }
        
        /// <summary>
        /// Built from the event's own Index, so Index 0 gives KB_1.
        /// </summary>
        public override string GroupNumber => $"KB_{Signal.Index + 1}";

        public CzgKeyboardSignal(LzgKeyboardEvent keyboardEvent) : base(CzgDiscreteSignalType.Keyboard)
        {
            Signal = keyboardEvent;
        }
    }

    //линия в блоке ВЗЛ
    public class CzgWaveFaultLinesSignal : CzgDiscreteSignal
    {
        public int LineIndex;

        public ParametersLinesModel Signal { get; private set; }

        /// <summary>
        /// Wave fault lines allow oscillography, its start and registration unconditionally.
        /// </summary>
        public override bool OscillographyEnabled()
        {
            return true;
        }

        public override bool RegistrationEnabled()
        {
            return true;
        }

        public override bool OscillographyStartEnabled()
        {
            return true;
        }

        public override string GroupNumber => string.Format(Common.Properties.Resources.WaveFaultLocationBlock_ReceptCircuit_WorkLine, LineIndex + 1);

        public CzgWaveFaultLinesSignal(int line) : base(CzgDiscreteSignalType.ParametersLineSignal)
        {
            LineIndex = line;
        }
    }
    
    /// <summary>
    /// Digital signal from SwitchKeyButton
    /// </summary>
    public class CzgEckDigitalSignal : CzgDiscreteSignal
    {
        /// <summary>
        /// Block ID checked in the constructor: a button whose block is an LzgESwitchKeyBlock with
        /// this ID gets ButtonLcdEckKeySignal.
        /// </summary>
        const byte lcdId = 99;
        
        /// <summary>
        /// Base signal of a digital signal
        /// </summary>
        public ESwitchKeyButtonName Signal
        {
            private set;
            get;
        }
        
        public CzgEckDigitalSignal() : this(CzgDiscreteSignalType.ButtonEckKeySignal)
        {
        }

        /// <summary>
        /// Accepts only ButtonLcdEckKeySignal or ButtonEckKeySignal and throws ARMException for any
        /// other type, after the base constructor has already run.
        /// </summary>
        public CzgEckDigitalSignal(CzgDiscreteSignalType signalType) : base(signalType)
        {
            if (!new[] { CzgDiscreteSignalType.ButtonLcdEckKeySignal, CzgDiscreteSignalType.ButtonEckKeySignal }
                .Contains(signalType)) throw new Common.ARMException("Wrong CzgEckDigitalSignal signal type");
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the base starts as ButtonEckKeySignal. It
        /// then walks three Owner levels up to the block and switches SignalType to
        /// ButtonLcdEckKeySignal when that block is an LzgESwitchKeyBlock with ID lcdId; a null
        /// owner on the way throws.
        /// </summary>
        public CzgEckDigitalSignal(ESwitchKeyButtonName signal) : this()
        {
            Signal = signal;
            SignalType = signal.Owner.Owner.Owner.LzgBlock is LzgESwitchKeyBlock id && id.ID == lcdId ? CzgDiscreteSignalType.ButtonLcdEckKeySignal : CzgDiscreteSignalType.ButtonEckKeySignal;
        }

        /// <summary>
        /// Takes the type from the caller instead of deriving it from the block, and applies the
        /// same two-type check.
        /// </summary>
        public CzgEckDigitalSignal(ESwitchKeyButtonName signal, CzgDiscreteSignalType signalType) : base(signalType)
        {
            Signal = signal;
            if (!new[] { CzgDiscreteSignalType.ButtonLcdEckKeySignal, CzgDiscreteSignalType.ButtonEckKeySignal }
                .Contains(signalType)) throw new Common.ARMException("Wrong CzgEckDigitalSignal signal type");
        }
    }
    
    /// <summary>
    /// Базовый дискретный сигнал под блоком
    /// </summary>
    public class CzgBlockStatusSignal : CzgDiscreteSignal
    {
        /// <summary>
        /// Set by the block-state subclasses from their signal's BlockType.
        /// </summary>
        public CzgBlock2 Block;

        public CzgBlockStatusSignal(CzgDiscreteSignalType signalType) : base(signalType)
        {

        }
    }
    
    /// <summary>
    /// сигнал-расширенное состояние блока
    /// </summary>
    public class CzgBlockStateDiagDiscreteSignal : CzgBlockStatusSignal
    {
        public CzgBlockStateDiagSignal Signal { get; private set; }
        
        public override bool OscillographyEnabled() => false;
        
        public override bool RegistrationEnabled() => false;
        
        public override bool OscillographyStartEnabled() => false;
        
        /// <summary>
        /// Static and writable, so changing it changes the prefix of every diagnostic signal's
        /// label.
        /// </summary>
        public static string Label = "Er";

        public override string SourceCaption
        {
            get { return Properties.Resources.SignalSourceSystemEvent; }
        }

        public override string GroupNumber
        {
            get
            {
                // Uses the position of Signal in its owner list plus one, so index 2 gives Er_3,
                // and a missing Signal or owner gives Er_1.
                return $"{Label}_{(Signal?.Owner?.IndexOf(Signal) ?? 0)+1}";
            }
        }

        public CzgBlockStateDiagDiscreteSignal(CzgBlockStateDiagSignal signal) : base(CzgDiscreteSignalType.BlockStateDiagSignal)
        {
            // Block is copied from the signal's BlockType, so a null signal throws here.
            Block = signal.BlockType;
            Signal = signal;
            Signal.Label = signal.Label;
        }
    }
    
    /// <summary>
    /// сигнал-расширенный сигнал
    /// </summary>
    public class CzgBlockExtStateDiscreteSignal : CzgBlockStatusSignal
    {
        public CzgBlockExtStateSignal Signal { get; private set; }

        public override bool OscillographyEnabled() => false;
        
        public override bool RegistrationEnabled() => false;
        
        public override bool OscillographyStartEnabled() => false;

        /// <summary>
        /// Static and writable prefix for extended-state labels, shared by all instances.
        /// </summary>
        public static string Label = "Ext";

        public override string SourceCaption
        {
            get { return Properties.Resources.SignalSourceSystemEvent; }
        }

        public override string GroupNumber
        {
            get
            {
                // Same scheme as the diagnostic signals with the Ext prefix: the first signal in
                // the owner list is Ext_1.
                return $"{Label}_{(Signal?.Owner?.IndexOf(Signal) ?? 0)+1}";
            }
        }

        public CzgBlockExtStateDiscreteSignal(CzgBlockExtStateSignal signal) : base(CzgDiscreteSignalType.BlockStatExtSignal)
        {
            Block = signal.BlockType;
            Signal = signal;
            Signal.Label = signal.Label;
        }
    }
    
    /// <summary>
    /// Дискретный сигнал цикла опроса
    /// </summary>
    public class CzgSettlementDiscreteSignal : CzgDiscreteSignal
    {
        public AutoSettlementSignal Signal { get; private set; }

        public string Name => Signal.Name;

        public override string SourceCaption => Properties.Resources.SettlementCycleSignals;

        public override LogicSignalType SchemeSignalType => Signal.SchemeSignalType;

        /// <summary>
        /// Numbering restarts per data set type: discrete (bool) signals are SCb_n and the rest SCf_n, both
        /// 1-based among signals of the same data set type.
        /// </summary>
        public override string GroupNumber
        {
            get
            {
                var signals = Signal.Owner.Where(x => x.DataSetType == Signal.DataSetType).ToList();
                string format = Signal.DataSetType == IecDataSetType.Discrete ? "SCb_{0}" : "SCf_{0}";
                // The invariant culture keeps the number independent of the current culture. For
                // example, the third Discrete signal in the owner list gives SCb_3, and a signal
                // not found there gives SCb_0 or SCf_0.
                return string.Format(CultureInfo.InvariantCulture, format, signals.IndexOf(Signal) + 1);
            }
        }

        public bool CanBeRemovedByUser => Signal.CanBeRemovedByUser;

        /// <summary>
        /// Private, so instances come only from CreateDiscreteSignal, which picks the type.
        /// </summary>
        private CzgSettlementDiscreteSignal(AutoSettlementSignal signal, CzgDiscreteSignalType type) : base(type)
        {
            Signal = signal;
        }

        public static CzgSettlementDiscreteSignal CreateDiscreteSignal(AutoSettlementSignal signal)
        {
            // SpecificAutoSettlementSignal instances become SettlementCycleSignal; any other
            // AutoSettlementSignal becomes ServiceSettlementCycleSignal.
            return signal is SpecificAutoSettlementSignal ?
                new CzgSettlementDiscreteSignal(signal, CzgDiscreteSignalType.SettlementCycleSignal) :
                new CzgSettlementDiscreteSignal(signal, CzgDiscreteSignalType.ServiceSettlementCycleSignal);
        }
    }
    
    /// <summary>
    /// Shared base for IEC 104 client signals. All carry the Iec104ClientSignal type, oscillography
    /// and its start are off with defaults of false, and registration is on unless a subclass
    /// narrows it.
    /// </summary>
    public abstract class CzgIec104DiscreteSignal : CzgDiscreteSignal
    {
        public IIec104ClientSignal Signal { get; }

        public override string SourceCaption => Properties.Resources.SourceCaption_Iec104Client;

        protected CzgIec104DiscreteSignal(IIec104ClientSignal signal)
            : base(CzgDiscreteSignalType.Iec104ClientSignal)
        {
            Signal = signal;
        }

        public override bool? DefaultOscillography() => false;

        public override bool OscillographyEnabled() => false;

        public override bool OscillographyStartEnabled() => false;

        public override bool? DefaultOscillographyStart() => false;

        public override bool RegistrationEnabled() => true;
    }

    public sealed class CzgIec104ServerDiscreteSignal : CzgIec104DiscreteSignal
    {
        /// <summary>
        /// Casts Signal to the server it was built from. The first number is the server Index plus
        /// one and the second is IndexInDiscreteSignal used as is, so server 0 with
        /// IndexInDiscreteSignal 5 gives IEC104_1.5.
        /// </summary>
        public override string GroupNumber =>
            Signal != null ? $"IEC104_{((CzgIec104ClientServer) Signal).Index + 1}.{Signal.IndexInDiscreteSignal}" : string.Empty;

        public override LogicSignalType SchemeSignalType => LogicSignalType.@bool;

        public CzgIec104ServerDiscreteSignal(CzgIec104ClientServer server) : base(server)
        {
        }
    }

    public sealed class CzgIec104ServerSignalDiscreteSignal : CzgIec104DiscreteSignal
    {
        /// <summary>
        /// Numbered under the owning client server, in the same form as the server's own signal.
        /// </summary>
        public override string GroupNumber =>
            Signal != null ? $"IEC104_{((ProtocolIec104SignalServer) Signal).ClientServer.Index + 1}.{Signal.IndexInDiscreteSignal}" : string.Empty;

        /// <summary>
        /// Only bool protocol signals map to bool; any other TypeSignal becomes float.
        /// </summary>
        public override LogicSignalType SchemeSignalType =>
            ((ProtocolIec104SignalServer) Signal).TypeSignal == Protocols.Iec104Client.SignalType.@bool ? LogicSignalType.@bool : LogicSignalType.@float;

        /// <summary>
        /// Limits registration to bool signals, narrowing the base class's unconditional true.
        /// </summary>
        public override bool RegistrationEnabled() => ((ProtocolIec104SignalServer) Signal).TypeSignal == Protocols.Iec104Client.SignalType.@bool;

        public CzgIec104ServerSignalDiscreteSignal(ProtocolIec104SignalServer signal) : base(signal)
        {
        }
    }

    public sealed class CzgIec104ServerSignalFlagDiscreteSignal : CzgIec104DiscreteSignal
    {
        /// <summary>
        /// Flags are numbered under the server referenced by FlagBoolSignal.Server.
        /// </summary>
        public override string GroupNumber =>
            Signal != null ? $"IEC104_{((FlagBoolSignal) Signal).Server.Index + 1}.{Signal.IndexInDiscreteSignal}" : string.Empty;

        public override LogicSignalType SchemeSignalType => LogicSignalType.@bool;

        public CzgIec104ServerSignalFlagDiscreteSignal(FlagBoolSignal flag) : base(flag)
        {
        }
    }

	/// <summary>
	/// Shared base for IEC 103 primary items; oscillography and oscillography start are disabled.
	/// </summary>
	public abstract class CzgIec103PrimaryDiscreteSignal : CzgDiscreteSignal
    {
        public CzgVariableTableItem Signal { get; }

        /// <summary>
        /// Both parts are shifted to count from 1, so owner Index 0 and item Index 3 give
        /// IEC103_1.4.
        /// </summary>
        public override string GroupNumber =>
            Signal != null ? $"IEC103_{Signal.Owner.Index + 1}.{Signal.Index + 1}" : string.Empty;

        public override string SourceCaption => Properties.Resources.IEC103;

        protected CzgIec103PrimaryDiscreteSignal(CzgVariableTableItem item, CzgDiscreteSignalType signalType)
            : base(signalType)
        {
            Signal = item;
        }

        public override bool? DefaultOscillography() => true;
        public override bool OscillographyStartEnabled() => false;

        public override bool? DefaultOscillographyStart() => false;
        public override bool OscillographyEnabled() => false;
    }

    public class CzgIec103PrimaryBoolDiscreteSignal : CzgIec103PrimaryDiscreteSignal
    {
        public override LogicSignalType SchemeSignalType => LogicSignalType.@bool;

        public CzgIec103PrimaryBoolDiscreteSignal(CzgVariableTableItem item) : base(item, CzgDiscreteSignalType.Iec103Primary_Bool)
        {
        }
    }

    public class CzgIec103PrimaryFloatDiscreteSignal : CzgIec103PrimaryDiscreteSignal
    {
        public override LogicSignalType SchemeSignalType => LogicSignalType.@float;

        public CzgIec103PrimaryFloatDiscreteSignal(CzgVariableTableItem item) : base(item, CzgDiscreteSignalType.Iec103Primary_Float)
        {
        }

        /// <summary>
        /// Float IEC 103 items cannot be registered; the bool variant keeps the base class setting.
        /// </summary>
        public override bool RegistrationEnabled() => false;
    }

    /// <summary>
    /// Аналоговый сигнал ВЧИВ
    /// </summary>
    public class CzgHFPPAnalogSignal : CzgTranceiverDiscreteSignal
    {
        public static string Label => Properties.Resources.ReservRZ;

        public int Index { get; private set; }
        
        public override string SourceCaption => Properties.Resources.HFPP_Name;

        public override LogicSignalType SchemeSignalType => LogicSignalType.@float;

        public override bool? DefaultOscillography() => true;
        
        public override bool OscillographyEnabled() => true;

        /// <summary>
        /// Index defaults to 0 when no item number is given; the signal type is always HFPP_Float.
        /// </summary>
        public CzgHFPPAnalogSignal(int item = 0) : base(CzgDiscreteSignalType.HFPP_Float)
        {
            Index = item;
        }
    }
}
