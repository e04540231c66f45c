/*
 * Builds an in-memory graph of a logic scheme for slow-logic processing and maps its elements to
 * function codes. LogicObject wraps one LogicalElement and, when constructed, creates InLink and
 * OutLink objects for its connectors, registering itself as their parent. SchemeObject is the list
 * that owns these objects, and link building may insert extra elements into it. InLink.LinkFrom
 * keeps each OutLink.LinksTo list in step, so a connection is visible from both ends. Once objects
 * are wired, SetAddress on a link writes buffer code, sub-buffer and address to its connector and
 * copies them to connected and assigned connectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.SlowLogic
{
    public class LogicFunctions
    {
        /// <summary>
        /// Concrete element classes are matched first, so an XorElement, PulseGenerator or
        /// monostable element gets its own code even if it is also a LogicalFunction. Other
        /// elements are mapped only when they are a LogicalFunction with ElementType Common;
        /// everything else gives None.
        /// </summary>
        public static FunctionTypes GetFuncType(LogicalElement le)
        {
            switch (le)
            {
                case XorElement xor:
                    return FunctionTypes.Xor;
                case PulseGenerator pg:
                    return FunctionTypes.PulseGen;
                case MonostableConstant mc:
                    return FunctionTypes.Impulse;
                case MonostableConstantInterrupted mci:
                    return FunctionTypes.IntImpulse;
                case FunctionalBlockElement fbe:
                    // Any null along the FunctionalBlock, LzgFB, LogicFunc chain makes the switch
                    // input null, which falls to the discard arm and yields None. Only two
                    // LogicFuncType values are recognised.
                    return fbe.FunctionalBlock?.LzgFB?.LogicFunc?.Type switch
                    {
                        Melrevio.CZGLib.LZG2.LogicFuncType.LFT_NXOR2_EXTRA_STATE_SET_AND_RESET => FunctionTypes.FBSwitchState
                        ,
                        Melrevio.CZGLib.LZG2.LogicFuncType.LFT_NXOR2_EXTRA_CONTROL_SET_AND_RESET => FunctionTypes.FBSwitchControl,
                        _ => FunctionTypes.None,
                    };
            }
            if (le is not LogicalFunction lf)
                return FunctionTypes.None;
            if (lf.ElementType == ElementType.Common)
                switch (lf.CommonElementType)
                {
                    case CommonElementType.ProgBlock: return FunctionTypes.ProgrammLining;
                    case CommonElementType.Backfront: return FunctionTypes.RecessionTrig;
                    case CommonElementType.Frontfront: return FunctionTypes.FrontTrig;
                    case CommonElementType.Or: return FunctionTypes.Or;
                    case CommonElementType.OrNot: return FunctionTypes.OrNot;
                    case CommonElementType.And: return FunctionTypes.And;
                    case CommonElementType.AndNot: return FunctionTypes.AndNot;
                    // The cast assumes every element tagged DT is a DTElement; any other class
                    // here throws InvalidCastException. Back maps to DtRet, and every other DTType
                    // maps to DtSr.
                    case CommonElementType.DT:
                        var dt = (DTElement)le;
                        return dt.DTType == DTType.Back ? FunctionTypes.DtRet : FunctionTypes.DtSr;
                    case CommonElementType.Split: return FunctionTypes.Split;
                    case CommonElementType.Union: return FunctionTypes.Unite;

                    case CommonElementType.Add: return FunctionTypes.Add;
                    case CommonElementType.Multiply: return FunctionTypes.Mutiply;
                    case CommonElementType.Sub: return FunctionTypes.Sub;
                    case CommonElementType.Div: return FunctionTypes.Div;
                    case CommonElementType.Abs: return FunctionTypes.Abs;
                    case CommonElementType.Equal: return FunctionTypes.Equal;
                    case CommonElementType.Great: return FunctionTypes.Great;
                    case CommonElementType.Less: return FunctionTypes.Less;
                    case CommonElementType.LoE: return FunctionTypes.LoE;
                    case CommonElementType.Max: return FunctionTypes.Max;
                    case CommonElementType.Min: return FunctionTypes.Min;
                    case CommonElementType.Avr: return FunctionTypes.Avr;
                    case CommonElementType.GoE: return FunctionTypes.GoE;
                    case CommonElementType.ActPower: return FunctionTypes.ActPow;
                    // These three kinds have no function code and are reported as None, the same
                    // as unlisted kinds.
                    case CommonElementType.FDiscr:
                    case CommonElementType.ReactivePower:
                    case CommonElementType.Buzzer:
                        return FunctionTypes.None;
                    case CommonElementType.Encound: return FunctionTypes.Counter;
                    case CommonElementType.STrig: return FunctionTypes.STrig;
                    case CommonElementType.R_Trig: return FunctionTypes.RTrig;
                    case CommonElementType.LogicalConstant:
                        // Same cast assumption as for DT. Logical_0 gives FalseConst, and every
                        // other constant type gives TrueConst.
                        var fconst = (LogicalConstantElement)lf;
                        return fconst.ConstantType == LogicalConstantType.Logical_0 ? FunctionTypes.FalseConst : FunctionTypes.TrueConst;
                    case CommonElementType.InputSwitch: return FunctionTypes.InputSwitch;
                    case CommonElementType.ANFunction: return FunctionTypes.AnalogConverter;
                    case CommonElementType.BoolFunction: return FunctionTypes.BoolConverter;
                    case CommonElementType.Round: return FunctionTypes.Round;
                    case CommonElementType.AConst: return FunctionTypes.AConst;
                    case CommonElementType.InputSwitchAnalog: return FunctionTypes.InputSwitchAnalog;
                    case CommonElementType.NonvolatileRSTriggerByR: return FunctionTypes.NonvolatileRSTriggerByR;
                    default: return FunctionTypes.None;
                }
            return FunctionTypes.None;
        }
    }
    /// <summary>
    /// The constructor flag is fixed for the list's lifetime and is read by
    /// LogicObject.UpdateLinks, which then skips inputs whose ConnectionDisabled is set.
    /// </summary>
    public class SchemeObject(bool ignoreNotConnectedOutputs = false) : List<LogicObject>
    {
        /// <summary>
        /// These hide the List members but keep their behaviour; a call made through a
        /// List&lt;LogicObject&gt; reference reaches the base members directly.
        /// </summary>
        public new void Add(LogicObject lo) => base.Add(lo);
        public new void AddRange(IEnumerable<LogicObject> objects) => base.AddRange(objects);
        public new void Remove(LogicObject lo) => base.Remove(lo);
        public bool IgnoreNotConnectedOutputs { get; } = ignoreNotConnectedOutputs;
    }
    /// <summary>
    /// Common base for scheme connections: wraps an optional BlockConnector and holds the buffer
    /// placement that SetAddress gives it.
    /// </summary>
    public abstract class InOutLink
    {
        public override string ToString() => Parent?.ToString() ?? "None";
        /// <summary>
        /// With a null connector the link defaults to an In, bool link with SubBufferType None;
        /// derived constructors then overwrite LinkType.
        /// </summary>
        protected InOutLink(BlockConnector bc)
        {
            Connector = bc;
            LinkType = Connector?.ConnectorType ?? ConnectorType.In;
            SignalType = Connector?.SignalType ?? SchemeSignalType.@bool;
            SubBufferType = bc == null ? SubBufferType.None : (SubBufferType)bc.SubBufferType;
        }
        public bool FromSubScheme { get; set; } = false;
        public SubBufferType SubBufferType { get; private set; }
        /// <summary>
        /// Stays 0 until SetAddress runs on a link that has a connector.
        /// </summary>
        public int Address { get; private set; }
        public BlockConnector Connector { get; }
        public ConnectorType LinkType { get; set; }
        public SchemeSignalType SignalType { get; set; }
        public LogicObject Parent { get; set; }
        /// <summary>
        /// Extra connectors that mirror this link's placement. Add and remove change the list under
        /// a lock on the list itself.
        /// </summary>
        public readonly List<BlockConnector> AssignedBlockConnectors = [];
        /// <summary>
        /// Does nothing for a connector-less link, so its Address and SubBufferType keep their old
        /// values. Otherwise the buffer code follows the signal type (bool gives DiscreteLine, dp
        /// gives DiscreteDLine, float gives AnalogLine, any other type leaves it unchanged). The
        /// sub-buffer and address are then stored on both the link and its connector.
        /// </summary>
        public void SetAddress(SubBufferType bt, int addr)
        {
            if (Connector == null)
                return;

            switch (SignalType)
            {
                case SchemeSignalType.@bool:
                    Connector.BufferCode = LogicBufferType.DiscreteLine;
                    break;
                case SchemeSignalType.dp:
                    Connector.BufferCode = LogicBufferType.DiscreteDLine;
                    break;
                case SchemeSignalType.@float:
                    Connector.BufferCode = LogicBufferType.AnalogLine;
                    break;
            }

            Connector.SubBufferType = (int)(SubBufferType = bt);
            Connector.Address = Address = addr;

            // For an output, every connected input connector gets the same code, sub-buffer and
            // address, so one SetAddress on the source places the whole net. Inputs without a
            // connector are skipped, and each parallel item writes only its own connector.
            if (this is OutLink ol)
                ol.LinksTo.AsParallel().ForAll(x =>
                {
                    if (x?.Connector == null)
                        return;

                    x.Connector.BufferCode = Connector.BufferCode;
                    x.Connector.SubBufferType = Connector.SubBufferType;
                    x.Connector.Address = Connector.Address;
                });

            // Assigned connectors are updated last, from the values just written to Connector;
            // null entries are skipped.
            AssignedBlockConnectors.AsParallel().ForAll(x =>
            {
                if (x == null)
                    return;

                x.BufferCode = Connector.BufferCode;
                x.SubBufferType = Connector.SubBufferType;
                x.Address = Connector.Address;
            });
        }
        public void AddAssignedConnector(BlockConnector bc)
        {
            lock (AssignedBlockConnectors)
            {
                AssignedBlockConnectors.Add(bc);
            }
        }
        public void RemoveAssignedConnector(BlockConnector bc)
        {
            lock (AssignedBlockConnectors)
            {
                AssignedBlockConnectors.Remove(bc);
            }
        }
        public void RemoveAssignedConnectorAt(int index)
        {
            // Out-of-range indexes are ignored silently instead of throwing.
            if (index < 0 || index >= AssignedBlockConnectors.Count)
                return;

            lock (AssignedBlockConnectors)
            {
                AssignedBlockConnectors.RemoveAt(index);
            }
        }
    }
    public class InLink : InOutLink
    {
        private OutLink linkFrom;
        public bool Connected => linkFrom != null;
        public OutLink LinkFrom
        {
            get => linkFrom;
            // Keeps both ends consistent: the input is removed from the old source's LinksTo and
            // added to the new one's, each under a lock on that list. Setting the same source
            // again returns early, so no duplicate entry is added. Example: moving from output A
            // to B leaves A.LinksTo without this input and B.LinksTo with it; setting null only
            // removes it.
            set
            {
                if (linkFrom == value) return;

                if (linkFrom?.LinksTo != null)
                {
                    lock (linkFrom.LinksTo)
                    {
                        _ = linkFrom.LinksTo.Remove(this);
                    }
                }

                linkFrom = value;

                if (linkFrom?.LinksTo != null)
                {
                    lock (linkFrom.LinksTo)
                    {
                        linkFrom.LinksTo.Add(this);
                    }
                }
            }
        }
        public void Connect(OutLink outLink) => LinkFrom = outLink;
        public void Disconnect() => LinkFrom = null;

        /// <summary>
        /// LinkType is forced to In here, replacing the value the base constructor took from the
        /// connector.
        /// </summary>
        public InLink(BlockConnector bc) : base(bc) => LinkType = ConnectorType.In;
    }
    public class OutLink : InOutLink
    {
        public readonly List<InLink> LinksTo = [];

        /// <summary>
        /// Forces LinkType to Out whatever the connector reports.
        /// </summary>
        public OutLink(BlockConnector bc) : base(bc) => LinkType = ConnectorType.Out;
    }
    public class LogicObject
    {
        public override string ToString() => (LogicalElement as LogicSchemeObject)?.Name ?? Name ?? "None";
        public string Name { get; set; } = null;
        public SchemeObject Parent { get; }
        public LogicalElement LogicalElement { get; }
        public LogicalFunction LogicalFunction => LogicalElement as LogicalFunction;
        /// <summary>
        /// The three slow-logic buffer element classes get their own kinds. Other elements use
        /// their function's ElementType, and non-function or null elements count as Common.
        /// </summary>
        public ElementType ElementType => LogicalElement switch
        {
            SlowLogicInputsElement => ElementType.SlowLogicInputs,
            SlowLogicOutputsElement => ElementType.SlowLogicOutputs,
            SlowLogicSignalsBuffer => ElementType.SlowLogicSignals,
            _ => LogicalFunction?.ElementType ?? ElementType.Common,
        };
        public bool IsFunction { get; }
        public CommonElementType CommonElementType => LogicalFunction?.CommonElementType ?? CommonElementType.None;
        public bool HasSubScheme => LogicalElement?.Subscheme != null;
        public bool IsHandled { get; set; } = false;
        public readonly List<InLink> InLinks = [];
        public readonly List<OutLink> OutLinks = [];

        /// <summary>
        /// Links are built during construction, so so must be non-null whenever le is. UpdateLinks
        /// reads its IgnoreNotConnectedOutputs flag and may add elements to it.
        /// </summary>
        public LogicObject(LogicalElement le, SchemeObject so, bool isFunction = true)
        {
            Parent = so;
            LogicalElement = le;
            IsFunction = isFunction;
            UpdateLinks();
        }
        /// <summary>
        /// Rebuilds the links from the element's connectors. Existing links are first detached from
        /// their peers; LinksTo is copied with ToList because each Disconnect removes the entry
        /// from that same list.
        /// </summary>
        private void UpdateLinks()
        {
            if (LogicalElement == null)
                return;

            InLinks.ForEach(il => il.Disconnect());
            OutLinks.ForEach(ol => ol.LinksTo.ToList().ForEach(lt => lt.Disconnect()));
            InLinks.Clear();
            OutLinks.Clear();
            var inps = Parent.IgnoreNotConnectedOutputs ? LogicalElement.Inputs.Where(static inp => !inp.ConnectionDisabled) : LogicalElement.Inputs;
            foreach (var inp in inps)
            {
                // A bool input in Direct connect-line mode is not linked directly. An extra OrNot
                // element named NotElement takes the original connector as its only input, and
                // this object gets a connector-less input fed from that element's connector-less
                // output. The extra element is appended to the parent scheme.
                if (inp.SignalType == SchemeSignalType.@bool && inp.connectLineMode == ConnectLineMode.Direct)
                {
                    var newEl = new LogicObject(new CommonElement(new System.Drawing.Point(0, 0), new System.Drawing.Size(10, 10)) { CommonElementType = CommonElementType.OrNot, Name = "NotElement" }, Parent);
                    // The constructor has already built links from the new CommonElement's own
                    // connectors; they are dropped so that only the wiring made here remains.
                    newEl.InLinks.Clear();
                    newEl.OutLinks.Clear();
                    newEl.AddIn(new InLink(inp));
                    var newOut = new OutLink(null);
                    newEl.AddOut(newOut);
                    var newIn = new InLink(null);
                    AddIn(newIn);
                    newIn.Connect(newOut);
                    Parent.Add(newEl);
                }
                else
                    AddIn(new InLink(inp));
            }

            // Outputs are not filtered by the parent's flag; every output connector gets an
            // OutLink.
            foreach (var outp in LogicalElement.Outputs)
                AddOut(new OutLink(outp));
        }

        /// <summary>
        /// Leaves Parent and LogicalElement null and both link lists empty; links are then added
        /// through AddIn and AddOut.
        /// </summary>
        public LogicObject()
        {
        }

        /// <summary>
        /// Sets the back-reference used by InOutLink.ToString; duplicates are not checked.
        /// </summary>
        public void AddIn(InLink input)
        {
            InLinks.Add(input);
            input.Parent = this;
        }

        public void AddOut(OutLink output)
        {
            OutLinks.Add(output);
            output.Parent = this;
        }
    }
}
