/*
 * Holds the interface and protocol through which a switch control is operated, as two integer CZG
 * parameters stored one-based. Their display texts come from lists captured once in the
 * constructor: interfaces usable for switch control, and protocols that can control switches.
 * Later configuration changes do not reach these lists. Change events on each parameter refresh
 * its ValueString. Setting Protocol raises ProtocolChanged, and the object subscribes to that
 * itself so it can reset its owner's state-signal source.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class Originator : CZGObject<CzgSwitchControl>
    {
        /// <summary>
        /// Pairs of one-based interface number and interface name.
        /// </summary>
        private readonly List<KeyValuePair<Int32, String>> _interfaceList;

        /// <summary>
        /// Only protocols with CanControlSwitch set when the object was built.
        /// </summary>
        private List<LzgProgramProtocol> _protocolList;

        public ICzgParameter<Int32> Interface_Param { get; private set; }
        public Int32 Interface
        {
            get { return GetCzgParameterValue<Int32>(Interface_Param); }
            set { SetCzgParameterValue<Int32>(Interface_Param, value); }
        }

        public ICzgParameter<Int32> Protocol_Param { get; private set; }
        public Int32 Protocol
        {
            get { return GetCzgParameterValue<Int32>(Protocol_Param); }
            set
            {
                // Assigning the current value returns early, so no event fires. The old value is
                // captured before the write so handlers receive both values.
                if (Protocol == value) return;
                var oldProtocol = Protocol;
                SetCzgParameterValue<Int32>(Protocol_Param, value);
                OnProtocolChanged(this, oldProtocol, value);
            }
        }

        /// <summary>
        /// This is a delegate field, not an event, so assigning to it with = drops the
        /// ProtocolChangedHandler the constructor attached.
        /// </summary>
        public EventHandler<CzgSwitchProtocolChangedEventArgs> ProtocolChanged;

        private void OnProtocolChanged(Originator originator, Int32 oldProtocol, Int32 newProtocol)
        {
            // Copying to a local before the null test means the invocation cannot hit a delegate
            // cleared between the test and the call.
            var handler = ProtocolChanged;
            if (handler != null) handler(this, new CzgSwitchProtocolChangedEventArgs(originator, oldProtocol, newProtocol));
        }

        public Originator(CzgConfig2 czgConfig2)
        {
            // An enabled interface is kept only when it has no reservation and some switch-capable
            // protocol lists its one-based number; interface Index 0 is kept if a protocol's
            // Interfaces contains 1.
            _interfaceList = czgConfig2.InterfaceList.EnabledInterfaces
                .Where(i => czgConfig2.LZGConfig.ProgramProtocols
                    .Any(p => !czgConfig2.Network.EnabledReservation(i.Index) && p.CanControlSwitch && p.Interfaces.Contains(i.Index + 1)))
                .Select(item => new KeyValuePair<Int32, String>(item.Index + 1, item.Name)).ToList();

            _protocolList = czgConfig2.LZGConfig.ProgramProtocols.Where(p => p.CanControlSwitch).ToList();

            var intProto = czgConfig2.CzgVersion >= "4.5.0.6" ? 4 : 3;
            Interface_Param = CreateCzgParameter<Int32>(intProto);
            // The initial display text is set directly here; when no interface matches,
            // FirstOrDefault yields a default pair and ValueString becomes null.
            Interface_Param.ChangedCZGParameterEvent += GetInterface;
            ((CZGParameter<Int32>)Interface_Param).ValueString = _interfaceList.FirstOrDefault(a => a.Key == Interface_Param.Value).Value;
            Protocol_Param = CreateCzgParameter<Int32>(5);

            Protocol_Param.ChangedCZGParameterEvent += GetProtocol;
            // The protocol's initial text is set only when the protocol also belongs to the
            // current interface; otherwise ValueString stays as created.
            var lzgProgramProtocol = _protocolList.FirstOrDefault(p => p.Interfaces.Contains(Interface_Param.Value) && p.Index + 1 == Protocol_Param.Value);
            if (lzgProgramProtocol != null) ((CZGParameter<Int32>)Protocol_Param).ValueString = lzgProgramProtocol.Name;

            ProtocolChanged += ProtocolChangedHandler;
        }

        public override string GetPath()
        {
            // The originator has no path of its own and reports its owning switch control's path.
            return Owner.GetPath();
        }

        private void GetProtocol(object sender, EventArgs e)
        {
            var parameter = sender as CZGParameter<Int32>;
            if (parameter == null) return;
            // The match uses the Interface value current at the moment of the change. A protocol
            // not listed for it is shown as its bare number.
            var protocol = _protocolList.FirstOrDefault(p => p.Interfaces.Contains(Interface) && p.Index + 1 == parameter.Value);
            parameter.ValueString = protocol == null ? parameter.Value.ToString() : protocol.Name;
        }

        private void GetInterface(object sender, EventArgs e)
        {
            var parameter = sender as CZGParameter<Int32>;
            if (parameter == null) return;
            // With an empty list the number is shown in invariant culture; with a non-empty list
            // and no match, the default pair makes ValueString null.
            parameter.ValueString = _interfaceList.Any() ? _interfaceList.FirstOrDefault(a => a.Key == parameter.Value).Value : parameter.Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// When the protocol moves away from an IEC 61850 one, a GOOSE double-point state source is
        /// reset to Imos; 0 and unknown old values are skipped.
        /// </summary>
        private void ProtocolChangedHandler(object sender, CzgSwitchProtocolChangedEventArgs e)
        {
            // Protocol numbers are one-based, so an old protocol of 3 is looked up as Index 2.
            if (Owner.StateSignalSourceType == SwitchSignalSourceType.InGoose_Dp && e.OldProtocol > 0 &&
                _protocolList.Any(p => p.Index + 1 == e.OldProtocol && p.IsIec61850))
            {
                Owner.StateSignalSourceType = SwitchSignalSourceType.Imos;
            }
        }                
    }
}
