/*
 * Models the discrete signals of a CZG configuration as a class hierarchy. Each subclass wraps one
 * source object and passes a fixed CzgDiscreteSignalType to the base constructor. The abstract
 * base supplies defaults: a fast-logic source caption, a bool scheme type, an empty group number,
 * every enabled-check returning true and every default setting returning null. Subclasses override
 * these to produce numbered group labels or to restrict registration and oscillography. Two static
 * type lists, read in a fixed order, drive the filtering done by GetListStartedByType and the
 * IsCPSignal and IsSlowLogicOutput checks, while IsUpask and IsLineInterface test the runtime
 * class instead.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    /// <summary>
    /// Дискретный сигнал цзг
    /// </summary>
    public abstract class CzgDiscreteSignal
    {
        #region Fields

        /// <summary>
        /// Position in this array matters: GetListStartedByType drops every type before the
        /// requested one, so moving or inserting an entry changes which items are selected for
        /// every type placed after it. The numbered markers give each entry's position.
        /// </summary>
        private static readonly CzgDiscreteSignalType[] signalsOrder =
            new[]
                {
                    /*1*/  CzgDiscreteSignalType.ServiceSignal,
                    /*2*/  CzgDiscreteSignalType.ButtonLcdEckKeySignal,
                    /*3*/  CzgDiscreteSignalType.ButtonEckKeySignal,
                    /*4*/  CzgDiscreteSignalType.InstrumentMovementOutput,
                    /*5*/  CzgDiscreteSignalType.ProtectOnOff,
                    /*6*/  CzgDiscreteSignalType.ProtectOutput,
                    /*7*/  CzgDiscreteSignalType.ProtectCalculatedSignal,
                    /*8*/  CzgDiscreteSignalType.ReceptCircuit,
                    /*9*/  CzgDiscreteSignalType.ReceptCircuitCalculatedSignal,
                    /*10*/ CzgDiscreteSignalType.ServiceReceiverUpaskSignal,
                    /*11*/ CzgDiscreteSignalType.ServiceTransmitterUpaskSignal,
                    /*12*/ CzgDiscreteSignalType.DigitalProtectServiceSignal,
                    /*13*/ CzgDiscreteSignalType.ReceiverUpaskSignal,
                    /*14*/ CzgDiscreteSignalType.TransmitterUpaskSignal,
                    /*15*/ CzgDiscreteSignalType.TransDigitalUpaskSignal,
                    /*16*/ CzgDiscreteSignalType.RecDigitalUpaskSignal,
                    /*17*/ CzgDiscreteSignalType.LineIface1UpaskSignal,
                    /*18*/ CzgDiscreteSignalType.ReceiverLineIface1UpaskSignal,
                    /*19*/ CzgDiscreteSignalType.TransmitterLineIface1UpaskSignal,
                    /*20*/ CzgDiscreteSignalType.LineIface2UpaskSignal,
                    /*21*/ CzgDiscreteSignalType.ReceiverLineIface2UpaskSignal,
                    /*22*/ CzgDiscreteSignalType.TransmitterLineIface2UpaskSignal,
                    /*23*/ CzgDiscreteSignalType.BlockStateDiagSignal,
                    /*24*/ CzgDiscreteSignalType.BlockStatExtSignal,
                    /*25*/ CzgDiscreteSignalType.LogicalSignal,
                    /*26*/ CzgDiscreteSignalType.LogicalCalcMeasSignal,
                    /*27*/ CzgDiscreteSignalType.ParametersLineSignal
                };

        /// <summary>
        /// GetListStartedByType appends this list after signalsOrder, so every type here counts as
        /// later than all of signalsOrder. Membership here is also what IsCPSignal reports, and it
        /// decides whether IsFlex items are added. None sits in this list, so items whose
        /// DiscreteSignal is null are selected only when the requested type is at or before None in
        /// the combined order.
        /// </summary>
        private static CzgDiscreteSignalType[] cpSignalsTypes = new[]
                                                                    {
                                                                        CzgDiscreteSignalType.Keyboard,
                                                                        CzgDiscreteSignalType.SL_Out_Bool,
                                                                        CzgDiscreteSignalType.SL_Out_DP,
                                                                        CzgDiscreteSignalType.SL_Out_Float,
                                                                        CzgDiscreteSignalType.InGooseValiditySignal,
                                                                        CzgDiscreteSignalType.InGOOSE_Bool,
                                                                        CzgDiscreteSignalType.InGOOSE_DP,
                                                                        CzgDiscreteSignalType.InGOOSE_Float,
                                                                        CzgDiscreteSignalType.CalcMeas_Float,
                                                                        CzgDiscreteSignalType.DSPSignal,
                                                                        CzgDiscreteSignalType.SSFSignal,
                                                                        CzgDiscreteSignalType.MMS,
                                                                        CzgDiscreteSignalType.MMS_Fcda_Bool,
                                                                        CzgDiscreteSignalType.MMS_Fcda_Float,
                                                                        CzgDiscreteSignalType.Mnemonic,
                                                                        CzgDiscreteSignalType.AnalogInputSignal,
                                                                        CzgDiscreteSignalType.AngAnalogInputSignal,
                                                                        CzgDiscreteSignalType.ModbusClientDataBool,
                                                                        CzgDiscreteSignalType.ModbusClientDataFloat,
                                                                        CzgDiscreteSignalType.None,
                                                                        CzgDiscreteSignalType.SettlementCycleSignal,
                                                                        CzgDiscreteSignalType.ServiceSettlementCycleSignal,
                                                                        CzgDiscreteSignalType.Iec104ClientSignal,
                                                                        CzgDiscreteSignalType.Iec103Primary_Bool,
                                                                        CzgDiscreteSignalType.Iec103Primary_Float,
                                                                        CzgDiscreteSignalType.HFPP_Float,
                                                                        CzgDiscreteSignalType.InGOOSE_NotReg,
                                                                    };

        /// <summary>
        /// Holds the three slow-logic output types, which are also in cpSignalsTypes;
        /// IsSlowLogicOutput checks against it. These are the same three values the
        /// CzgSlowLogicOutputSignal constructor maps to.
        /// </summary>
        private static CzgDiscreteSignalType[] outputTypes = new[]
                                                                 {
                                                                     CzgDiscreteSignalType.SL_Out_Bool,
                                                                     CzgDiscreteSignalType.SL_Out_DP,
                                                                     CzgDiscreteSignalType.SL_Out_Float,
                                                                 };

        #endregion Fields

        #region methods

        /// <summary>
        /// Returns the items whose signal type appears at or after the given type in the combined
        /// order: signalsOrder first, then cpSignalsTypes. When the given type is not a cp type,
        /// IsFlex items are added whatever their signal type. The input order of the items is kept.
        /// </summary>
        public static List<CzgImos2> GetListStartedByType(IEnumerable<CzgImos2> imoses, CzgDiscreteSignalType type)
        {
            // A fresh list is built on every call, so the RemoveAt calls below never change the
            // static arrays.
            var order = signalsOrder.Concat(cpSignalsTypes).ToList();

            // Trims leading entries until the requested type is first. For ProtectOutput, at
            // position 6, the first five types are dropped and positions 6 to 27 remain, plus
            // every cp type. A type found in neither list empties the order entirely, and then
            // only IsFlex items can pass.
            while (order.Any() && order[0] != type)
                order.RemoveAt(0);

            // A null DiscreteSignal is treated as None. For example, asking for
            // SettlementCycleSignal removes None from the order and, being a cp type, also turns
            // off the IsFlex branch, so items with no signal are left out.
            return imoses.Where(x =>
                    order.Contains(x.DiscreteSignal?.SignalType ?? CzgDiscreteSignalType.None) ||
                    !cpSignalsTypes.Contains(type) && x.IsFlex
                )
                .ToList();
        }

        #endregion methods

        #region Properties

        /// <summary>
        /// Set once by the base constructor from the value each subclass passes. The protected
        /// setter leaves subclasses able to change it.
        /// </summary>
        public CzgDiscreteSignalType SignalType { get; protected set; }

        /// <summary>
        /// Default caption for signals from the fast logic. Slow-logic outputs, analog inputs,
        /// Modbus and GOOSE validity signals override it.
        /// </summary>
        public virtual string SourceCaption { get { return Resources.SignalSourceFastLogic; } }

        /// <summary>
        /// Built from SchemeSignalType, so a subclass that overrides only the scheme type also
        /// changes this caption.
        /// </summary>
        public virtual string SignalTypeCaption { get { return SchemeSignalType.ToString(); } }

        /// <summary>
        /// Every signal is bool unless a subclass overrides this; analog inputs and float Modbus
        /// signals report float.
        /// </summary>
        public virtual LogicSignalType SchemeSignalType { get { return LogicSignalType.@bool; } }

        /// <summary>
        /// Empty unless a subclass builds a numbered label, such as "SS1" or "AI_2".
        /// </summary>
        public virtual string GroupNumber { get { return string.Empty; } }

        #endregion Properties

        #region ExtendedProperties

        /// <summary>
        /// Protected, so only subclasses construct signals, and each of them fixes its type here.
        /// </summary>
        protected CzgDiscreteSignal(CzgDiscreteSignalType signalType)
        {
            SignalType = signalType;
        }

        #endregion ExtendedProperties

        #region ReadOnlyProperties

        /// <summary>
        /// True when the signal's type is in cpSignalsTypes; the class of the object plays no part.
        /// </summary>
        public bool IsCPSignal
        {
            get { return cpSignalsTypes.Contains(SignalType); }
        }

        /// <summary>
        /// True only for the three SL_Out types, which CzgSlowLogicOutputSignal produces from its
        /// item's type.
        /// </summary>
        public bool IsSlowLogicOutput
        {
            get { return outputTypes.Contains(SignalType); }
        }

        /// <summary>
        /// Decided by the runtime class: every CzgTranceiverDiscreteSignal subclass counts,
        /// including the service and digital ones.
        /// </summary>
        public bool IsUpask
        {
            get { return this is CzgTranceiverDiscreteSignal; }
        }

        /// <summary>
        /// Decided by the runtime class: every subclass of CzgLineInterfaceDiscreteSignal counts,
        /// for both interfaces.
        /// </summary>
        public bool IsLineInterface
        {
            get { return this is CzgLineInterfaceDiscreteSignal; }
        }

        #endregion ReadOnlyProperties

        #region virtualnnMethods

        /// <summary>
        /// Base default allows the setting. Service signals, protect outputs, analog inputs and
        /// float Modbus signals narrow it.
        /// </summary>
        public virtual bool RegistrationEnabled()
        {
            return true;
        }

        public virtual bool OscillographyEnabled()
        {
            return true;
        }

        public virtual bool OscillographyStartEnabled()
        {
            return true;
        }

        public virtual bool EmulationEnabled()
        {
            return true;
        }

        /// <summary>
        /// Null means the signal brings no preset value of its own. Service signals and protect
        /// outputs return one.
        /// </summary>
        public virtual bool? DefaultRegistration()
        {
            return null;
        }

        public virtual bool? DefaultOscillography()
        {
            return null;
        }

        public virtual bool? DefaultOscillographyStart()
        {
            return null;
        }

        #endregion virtualnnMethods
    }

    /// <summary>
    /// Wraps an LZG service signal. Each enabled-check and each default depends on whether the
    /// owner has LZG flags.
    /// </summary>
    public class CzgServiceSignalDiscreteSignal : CzgDiscreteSignal
    {
        public LzgServiceSignal ServiceSignal { get; private set; }

        public override string GroupNumber
        {
            // One-based label taken from the service signal's zero-based Index: Index 0 gives
            // "SS1". ServiceSignal must not be null here.
            get { return string.Format(System.Globalization.CultureInfo.CurrentUICulture, "SS{0}", ServiceSignal.Index + 1); }
        }

        public CzgServiceSignalDiscreteSignal(LzgServiceSignal serviceSignal)
            : base(CzgDiscreteSignalType.ServiceSignal)
        {
            ServiceSignal = serviceSignal;
        }

        #region virtualns

        /// <summary>
        /// When the owner has no LZG flags every setting may be changed. When it has them, the
        /// matching per-signal permission decides. The next three overrides follow the same
        /// pattern, each with its own flag.
        /// </summary>
        public override bool RegistrationEnabled()
        {
            return !ServiceSignal.Owner.IsLZGFlagsExist
                   ||
                   ServiceSignal.AllowChangeRegister;
        }

        public override bool OscillographyEnabled()
        {
            return !ServiceSignal.Owner.IsLZGFlagsExist
                   ||
                   ServiceSignal.AllowChangeOscill;
        }

        public override bool OscillographyStartEnabled()
        {
            return !ServiceSignal.Owner.IsLZGFlagsExist
                   ||
                   ServiceSignal.AllowChangeStartOscill;
        }

        public override bool EmulationEnabled()
        {
            return !ServiceSignal.Owner.IsLZGFlagsExist
                   ||
                   ServiceSignal.AllowEmulation;
        }

        /// <summary>
        /// Returns the signal's own default only when the owner has LZG flags. Otherwise it returns
        /// null, the same as the base.
        /// </summary>
        public override bool? DefaultRegistration()
        {
            return ServiceSignal.Owner.IsLZGFlagsExist
                       ? (bool?)ServiceSignal.RegisterDefault
                       : null;
        }

        public override bool? DefaultOscillography()
        {
            return ServiceSignal.Owner.IsLZGFlagsExist
                       ? (bool?)ServiceSignal.OscillDefault
                       : null;
        }

        public override bool? DefaultOscillographyStart()
        {
            return ServiceSignal.Owner.IsLZGFlagsExist
                       ? (bool?)ServiceSignal.StartOscillDefault
                       : null;
        }
        #endregion
    }

    /// <summary>
    /// Holds only an output index and keeps every base default.
    /// </summary>
    public class CzgInstrumentMovementOutputDiscreteSignal : CzgDiscreteSignal
    {
        public int InstrumentMovementOutputIndex { get; private set; }

        public CzgInstrumentMovementOutputDiscreteSignal(int instrumentMovementOutputIndex)
            : base(CzgDiscreteSignalType.InstrumentMovementOutput)
        {
            InstrumentMovementOutputIndex = instrumentMovementOutputIndex;
        }
    }

    /// <summary>
    /// Base for signals that belong to a protect. The constructor reads Protect.Name, so the
    /// protect passed in must not be null.
    /// </summary>
    public abstract class CzgProtectDiscreteSignal : CzgDiscreteSignal
    {
        public CzgProtect2 Protect { get; private set; }

        internal string ProtectName { get; set; }

        protected CzgProtectDiscreteSignal(CzgDiscreteSignalType signalType, CzgProtect2 protect)
            : base(signalType)
        {
            Protect = protect;
            // Stores the name as it is at construction time. Code in the same assembly can
            // reassign it afterwards, separately from Protect.
            ProtectName = Protect.Name;
        }
    }

    public class CzgProtectOnOffDiscreteSignal : CzgProtectDiscreteSignal
    {
        public CzgProtectOnOffDiscreteSignal(CzgProtect2 protect)
            : base(CzgDiscreteSignalType.ProtectOnOff, protect)
        {
        }
    }

    public class CzgProtectOutputDiscreteSignal : CzgProtectDiscreteSignal
    {
        public CzgProtectOutput2 ProtectOutput { get; private set; }

        /// <summary>
        /// The owning protect is taken from the output itself, so protectOutput must not be null.
        /// </summary>
        public CzgProtectOutputDiscreteSignal(CzgProtectOutput2 protectOutput)
            : base(CzgDiscreteSignalType.ProtectOutput, protectOutput.Protect)
        {
            ProtectOutput = protectOutput;
        }

        #region virtualns

        /// <summary>
        /// A single output flag controls both registration and oscillography start.
        /// OscillographyStartEnabled calls this method, so a subclass override here changes both.
        /// </summary>
        public override bool RegistrationEnabled()
        {
            return ProtectOutput.RegistrationAndStartOscillographyEnabled;
        }

        public override bool OscillographyStartEnabled()
        {
            return RegistrationEnabled();
        }

        /// <summary>
        /// The defaults are false rather than null, so registration and oscillography start begin
        /// switched off.
        /// </summary>
        public override bool? DefaultRegistration()
        {
            return false;
        }

        public override bool? DefaultOscillographyStart()
        {
            return false;
        }

        #endregion
    }

    public class CzgProtectCalculatedDiscreteSignal : CzgProtectDiscreteSignal
    {
        public CzgProtectCalculatedDiscreteSignal(CzgProtect2 protect)
            : base(CzgDiscreteSignalType.ProtectCalculatedSignal, protect)
        {
        }
    }

    /// <summary>
    /// Base for the direct and calculated signals of a recept block circuit; it only stores the
    /// circuit.
    /// </summary>
    public abstract class CzgReceptCircuitDiscreteSignal : CzgDiscreteSignal
    {
        public CzgReceptBlockCircuit2 ReceptCircuit { get; private set; }

        protected CzgReceptCircuitDiscreteSignal(CzgDiscreteSignalType signalType, CzgReceptBlockCircuit2 receptCircuit)
            : base(signalType)
        {
            ReceptCircuit = receptCircuit;
        }
    }

    public class CzgReceptCircuitDirectDiscreteSignal : CzgReceptCircuitDiscreteSignal
    {
        public CzgReceptCircuitDirectDiscreteSignal(CzgReceptBlockCircuit2 receptCircuit)
            : base(CzgDiscreteSignalType.ReceptCircuit, receptCircuit)
        {
        }
    }

    public class CzgReceptCircuitCalculatedDiscreteSignal : CzgReceptCircuitDiscreteSignal
    {
        public CzgReceptCircuitCalculatedDiscreteSignal(CzgReceptBlockCircuit2 receptCircuit)
            : base(CzgDiscreteSignalType.ReceptCircuitCalculatedSignal, receptCircuit)
        {
        }
    }

    /// <summary>
    /// Carries no source object, only the LogicalSignal type.
    /// </summary>
    public class CzgLogicalDiscreteSignal : CzgDiscreteSignal
    {
        public CzgLogicalDiscreteSignal()
            : base(CzgDiscreteSignalType.LogicalSignal)
        {
        }
    }

    public class CzgLogicalCalcMeasDiscreteSignal : CzgDiscreteSignal
    {
        public CzgLogicalCalcMeasDiscreteSignal()
            : base(CzgDiscreteSignalType.LogicalCalcMeasSignal)
        {
        }
    }

    /// <summary>
    /// Base of every UPASK signal; a subclass of it makes IsUpask return true.
    /// </summary>
    public abstract class CzgTranceiverDiscreteSignal : CzgDiscreteSignal
    {
        public CzgTranceiverDiscreteSignal(CzgDiscreteSignalType signalType)
            : base(signalType)
        {
        }
    }

    public class CzgReceiverServiceDiscreteSignal : CzgTranceiverDiscreteSignal
    {
        public ServiceTranceiverSignal ServiceSignal { get; private set; }

        public CzgReceiverServiceDiscreteSignal(ServiceTranceiverSignal signal)
            : base(CzgDiscreteSignalType.ServiceReceiverUpaskSignal)
        {
            ServiceSignal = signal;
        }
    }

    public class CzgReceiverDiscreteSignal : CzgTranceiverDiscreteSignal
    {
        public UpaskReceiverSignal Signal { get; private set; }

        public CzgReceiverDiscreteSignal(UpaskReceiverSignal signal)
            : base(CzgDiscreteSignalType.ReceiverUpaskSignal)
        {
            Signal = signal;
        }
    }

    public class CzgTransmitterServiceDiscreteSignal : CzgTranceiverDiscreteSignal
    {
        public ServiceTranceiverSignal ServiceSignal { get; private set; }

        public CzgTransmitterServiceDiscreteSignal(ServiceTranceiverSignal signal)
            : base(CzgDiscreteSignalType.ServiceTransmitterUpaskSignal)
        {
            ServiceSignal = signal;
        }
    }

    public class CzgTransmitterDiscreteSignal : CzgTranceiverDiscreteSignal
    {
        public UpaskTransmitterSignal Signal { get; private set; }

        public CzgTransmitterDiscreteSignal(UpaskTransmitterSignal signal)
            : base(CzgDiscreteSignalType.TransmitterUpaskSignal)
        {
            Signal = signal;
        }
    }

    /// <summary>
    /// Wraps an UpaskReceiverSignal and labels it "TRD" followed by the one-based index, so Index 0
    /// gives "TRD1".
    /// </summary>
    public class CzgTransDigitalSignal : CzgTranceiverDiscreteSignal
    {
        public UpaskReceiverSignal Signal { get; private set; }

        public override string GroupNumber
        {
            get { return string.Format(System.Globalization.CultureInfo.CurrentUICulture, "TRD{0}", Signal.Index + 1); }
        }

        public CzgTransDigitalSignal(UpaskReceiverSignal signal)
            : base(CzgDiscreteSignalType.TransDigitalUpaskSignal)
        {
            Signal = signal;
        }
    }

    /// <summary>
    /// Wraps an UpaskTransmitterSignal and labels it "RD" followed by the one-based index.
    /// </summary>
    public class CzgRecDigitalSignal : CzgTranceiverDiscreteSignal
    {
        public UpaskTransmitterSignal Signal { get; private set; }

        public override string GroupNumber
        {
            get { return string.Format(System.Globalization.CultureInfo.CurrentUICulture, "RD{0}", Signal.Index + 1); }
        }

        public CzgRecDigitalSignal(UpaskTransmitterSignal signal)
            : base(CzgDiscreteSignalType.RecDigitalUpaskSignal)
        {
            Signal = signal;
        }
    }

    public class CzgDigitalProtectServiceDiscreteSignal : CzgTranceiverDiscreteSignal
    {
        public ServiceTranceiverSignal ServiceSignal { get; private set; }

        public CzgDigitalProtectServiceDiscreteSignal(ServiceTranceiverSignal signal)
            : base(CzgDiscreteSignalType.DigitalProtectServiceSignal)
        {
            ServiceSignal = signal;
        }
    }

    /// <summary>
    /// Base of every line-interface signal; a subclass of it makes IsLineInterface return true.
    /// </summary>
    public abstract class CzgLineInterfaceDiscreteSignal : CzgDiscreteSignal
    {
        public CzgLineInterfaceDiscreteSignal(CzgDiscreteSignalType signalType)
            : base(signalType)
        {
        }
    }

    /// <summary>
    /// LineInterface is a zero-based number. The interface 1 subclasses set it to 0 and the
    /// interface 2 subclasses set it to 1.
    /// </summary>
    public class CzgLineInterfaceSignal : CzgLineInterfaceDiscreteSignal
    {
        public int LineInterface;

        public CzgLineInterfaceSignal(CzgDiscreteSignalType signalType)
            : base(signalType)
        {
        }
    }

    public class CzgReceiverLineInterfaceSignal : CzgLineInterfaceDiscreteSignal
    {
        public int LineInterface;

        public LineInterfaceSignal Signal { get; private set; }

        public CzgReceiverLineInterfaceSignal(LineInterfaceSignal signal, CzgDiscreteSignalType signalType)
            : base(signalType)
        {
            Signal = signal;
        }
    }

    public class CzgTransmitterLineInterfaceSignal : CzgLineInterfaceDiscreteSignal
    {
        public int LineInterface;

        public LineInterfaceSignal Signal { get; private set; }

        public CzgTransmitterLineInterfaceSignal(LineInterfaceSignal signal, CzgDiscreteSignalType signalType)
            : base(signalType)
        {
            Signal = signal;
        }
    }

    public class CzgLineInterface1DiscreteSignal : CzgLineInterfaceSignal
    {
        public ServiceTranceiverSignal ServiceSignal { get; private set; }

        public CzgLineInterface1DiscreteSignal(ServiceTranceiverSignal signal)
            : base(CzgDiscreteSignalType.LineIface1UpaskSignal)
        {
            ServiceSignal = signal;
            LineInterface = 0;
        }
    }

    /// <summary>
    /// Declares its own Signal, which hides the base Signal. The constructor sets both to the same
    /// object, so either reference returns it.
    /// </summary>
    public class CzgReceiverLineIface1DiscreteSignal : CzgReceiverLineInterfaceSignal
    {
        public LineInterfaceSignal Signal { get; private set; }

        public CzgReceiverLineIface1DiscreteSignal(LineInterfaceSignal signal)
            : base(signal, CzgDiscreteSignalType.ReceiverLineIface1UpaskSignal)
        {
            Signal = signal;
            LineInterface = 0;
        }
    }

    public class CzgTransmitterLineIface1DiscreteSignal : CzgTransmitterLineInterfaceSignal
    {
        public LineInterfaceSignal Signal { get; private set; }

        public CzgTransmitterLineIface1DiscreteSignal(LineInterfaceSignal signal)
            : base(signal, CzgDiscreteSignalType.TransmitterLineIface1UpaskSignal)
        {
            Signal = signal;
            LineInterface = 0;
        }
    }

    public class CzgLineInterface2DiscreteSignal : CzgLineInterfaceSignal
    {
        public ServiceTranceiverSignal ServiceSignal { get; private set; }

        public CzgLineInterface2DiscreteSignal(ServiceTranceiverSignal signal)
            : base(CzgDiscreteSignalType.LineIface2UpaskSignal)
        {
            ServiceSignal = signal;
            LineInterface = 1;
        }
    }

    public class CzgReceiverLineIface2DiscreteSignal : CzgReceiverLineInterfaceSignal
    {
        public LineInterfaceSignal Signal { get; private set; }

        public CzgReceiverLineIface2DiscreteSignal(LineInterfaceSignal signal)
            : base(signal, CzgDiscreteSignalType.ReceiverLineIface2UpaskSignal)
        {
            Signal = signal;
            LineInterface = 1;
        }
    }

    public class CzgTransmitterLineIface2DiscreteSignal : CzgTransmitterLineInterfaceSignal
    {
        public LineInterfaceSignal Signal { get; private set; }

        public CzgTransmitterLineIface2DiscreteSignal(LineInterfaceSignal signal)
            : base(signal, CzgDiscreteSignalType.TransmitterLineIface2UpaskSignal)
        {
            Signal = signal;
            LineInterface = 1;
        }
    }

    /// <summary>
    /// Wraps an item of the slow logic. Its discrete type, scheme type and "SL_" label all come
    /// from that item.
    /// </summary>
    public class CzgSlowLogicOutputSignal : CzgDiscreteSignal
    {
        #region Properties

        public CzgSlowLogicOutputItem Signal { get; private set; }

        /// <summary>
        /// Passes through the item's type, so this signal can be bool, dp or float.
        /// </summary>
        public override LogicSignalType SchemeSignalType { get { return Signal.SignalType; } }

        public override string SourceCaption { get { return Resources.SignalSourceSlowLogicOutputs; } }

        public override string GroupNumber
        {
            get { return string.Format(System.Globalization.CultureInfo.CurrentUICulture, "SL_{0}", Signal.Index + 1); }
        }

        #endregion Properties

        /// <summary>
        /// Maps the item's type to one of the three SL_Out types before the base constructor runs.
        /// A type outside bool, dp and float throws KeyNotFoundException.
        /// </summary>
        public CzgSlowLogicOutputSignal(CzgSlowLogicOutputItem signal)
            : base(
                new Dictionary<LogicSignalType, CzgDiscreteSignalType>
                    {
                        { LogicSignalType.@bool, CzgDiscreteSignalType.SL_Out_Bool },
                        { LogicSignalType.dp, CzgDiscreteSignalType.SL_Out_DP },
                        { LogicSignalType.@float, CzgDiscreteSignalType.SL_Out_Float },
                    }[signal.SignalType]
            )
        {
            Signal = signal;
        }
    }

    /// <summary>
    /// Base for signals built on a real chain. It reports the float scheme type and the
    /// analog-inputs caption.
    /// </summary>
    public abstract class CzgBaseAnalogInputSignal : CzgDiscreteSignal
    {
        #region override

        public override string SourceCaption { get { return Resources.SourceCaption_AnalogInputs; } }

        public override LogicSignalType SchemeSignalType { get { return LogicSignalType.@float; } }

        #endregion override

        #region Properties

        public CzgRealChain2 Chain { get; private set; }

        #endregion Properties

        public CzgBaseAnalogInputSignal(CzgRealChain2 chain, CzgDiscreteSignalType sType)
            : base(sType)
        {
            Chain = chain;
        }
    }

    public class CzgAnalogInputSignal : CzgBaseAnalogInputSignal
    {
        public override string SourceCaption { get { return Resources.SourceCaption_AnalogInputs; } }

        /// <summary>
        /// Analog inputs cannot be registered and cannot start oscillography. Oscillography itself
        /// stays enabled, as in the base.
        /// </summary>
        public override bool RegistrationEnabled() => false;

        public override bool OscillographyStartEnabled() => false;

        public override string GroupNumber
        {
            get
            {
                // The number is the one-based position of this chain among the CzgRealChain2
                // entries of its owner. If the owner holds real, other, real, the second real
                // chain is "AI_2". A chain not found there gives IndexOf -1, so "AI_0".
                return string.Format(
                    System.Globalization.CultureInfo.CurrentUICulture,
                    "AI_{0}",
                    Chain.Owner.Where(x => x is CzgRealChain2).ToList().IndexOf(Chain) + 1);
            }
        }

        public CzgAnalogInputSignal(CzgRealChain2 chain)
            : base(chain, CzgDiscreteSignalType.AnalogInputSignal)
        {
        }
    }

    /// <summary>
    /// Numbered the same way as CzgAnalogInputSignal but with "Ang_". It keeps the base
    /// registration and oscillography-start checks, which return true.
    /// </summary>
    public class CzgAngAnalogInputSignal : CzgBaseAnalogInputSignal
    {
        public override string GroupNumber
        {
            get
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentUICulture,
                    "Ang_{0}",
                    Chain.Owner.Where(x => x is CzgRealChain2).ToList().IndexOf(Chain) + 1);
            }
        }

        public CzgAngAnalogInputSignal(CzgRealChain2 chain)
            : base(chain, CzgDiscreteSignalType.AngAnalogInputSignal)
        {
        }
    }

    /// <summary>
    /// Base for Modbus client data signals. The label comes from the four indexes that
    /// CzgModbusClient reports for the data.
    /// </summary>
    public abstract class CzgBaseModbusSignal : CzgDiscreteSignal
    {
        public override string SourceCaption { get { return "Modbus"; } }

        public ModbusClientData Data { get; private set; }

        public override string GroupNumber
        {
            get
            {
                // A null result gives an empty label. Otherwise each of the four indexes is shown
                // one-based, so {0, 2, 1, 4} becomes "MB1_3_2_5".
                var v = CzgModbusClient.GetIndexesForData(Data);

                return v == null
                    ? string.Empty
                    : string.Format(
                        System.Globalization.CultureInfo.CurrentUICulture,
                        "MB{0}_{1}_{2}_{3}",
                        v[0] + 1, v[1] + 1, v[2] + 1, v[3] + 1);
            }
        }

        public CzgBaseModbusSignal(ModbusClientData mcData, CzgDiscreteSignalType sType)
            : base(sType)
        {
            Data = mcData;
        }
    }

    public class CzgBoolModbusSignal : CzgBaseModbusSignal
    {
        public CzgBoolModbusSignal(ModbusClientData mcData)
            : base(mcData, CzgDiscreteSignalType.ModbusClientDataBool)
        {
        }
    }

    /// <summary>
    /// Float variant: it reports the float scheme type and turns off registration and oscillography
    /// start, like analog inputs.
    /// </summary>
    public class CzgFloatModbusSignal : CzgBaseModbusSignal
    {
        public override LogicSignalType SchemeSignalType { get { return LogicSignalType.@float; } }

        public override bool RegistrationEnabled() => false;

        public override bool OscillographyStartEnabled() => false;

        public CzgFloatModbusSignal(ModbusClientData mcData)
            : base(mcData, CzgDiscreteSignalType.ModbusClientDataFloat)
        {
        }
    }

    /// <summary>
    /// Validity signal of an incoming GOOSE packet; it reports bool with the GOOSE source caption.
    /// </summary>
    public class CzgInGooseValiditySignal : CzgDiscreteSignal
    {
        public override LogicSignalType SchemeSignalType { get { return LogicSignalType.@bool; } }

        public override string SourceCaption { get { return Resources.SignalSourceGoose; } }

        public InGoosePacketSettings Signal { get; private set; }

        /// <summary>
        /// The null-conditional makes the number null when Signal is null, and string.Format shows
        /// null as empty, so the label is just "GI_". Index 0 gives "GI_1".
        /// </summary>
        public override string GroupNumber =>
            string.Format(
                System.Globalization.CultureInfo.CurrentUICulture,
                "GI_{0}",
                Signal?.Index + 1);

        public override string SignalTypeCaption { get { return SchemeSignalType.ToString(); } }

        public CzgInGooseValiditySignal(InGoosePacketSettings inGoose)
            : base(CzgDiscreteSignalType.InGooseValiditySignal)
        {
            Signal = inGoose;
        }
    }
}
