/*
 * Exposes one slot, chosen by _index, of one of a switch control's signal lists as an editable
 * parameter row. The Value setter stores the chosen signal object inside a command run through
 * _owner.ExecuteCommand, picking the expected type from SwitchSource, then turns on registration
 * for that signal's registrator event. SwitchSource works out which source-type property of the
 * switch control governs this row by comparing the held list reference with the control's lists.
 * Its setter writes that property back and refreshes the owner's parameter data.
 */
using System;
using Melrevio.CZGLib.CZG.Switch;
using System.Windows.Forms;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.ViewModels;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    public partial class SwitchControlForm : CzgDocumentView2
    {
        #region -- Parameters model --
        internal partial class ParamModel
        {
            public CZGObject Value
            {
                get
                {
                    // Casts the stored item; an entry of another type throws InvalidCastException.
                    return (CZGObject)SignalItems[_index];
                }
                set
                {
                    // While the owner reports IsUpdating, assignments are dropped and no command
                    // is issued.
                    if (_owner.IsUpdating) return;
                    _owner.ExecuteCommand(Resources.Parameter_Value_Changing + Name, () =>
                    {
                        ICZGRegistratorEvent registratorEvent = null;
                        // If SignalItems is null, no branch runs, registratorEvent stays null and
                        // the command ends at the final check.
                        if (SignalItems != null && SwitchSource.In(SwitchSignalSourceType.SourceFromDataPoint, SwitchSignalSourceType.SourceFromDataPointInvert, SwitchSignalSourceType.SourceFromDataPointWithSubstitution))
                        {
                            // The as cast stores null in the slot when the value is not a
                            // CzgImos2, which clears the slot.
                            var dp = value as CzgImos2;
                            SignalItems[_index] = dp;
                            // Without a switch control the slot is still written, but binding and
                            // registration are skipped.
                            if (_switchControl == null) return;
                            // The second argument is 0 when IsBindingOf is true and 1 otherwise.
                            if (IsBindingStartSignalSwitch) _switchControl.BindingStartSignalSwitch(_index, IsBindingOf ? 0 : 1, dp);
                            if (dp == null) return;
                            registratorEvent = dp.RegistratorEvent;
                        }
                        else if (SignalItems != null && SwitchSource.In(SwitchSignalSourceType.SourceFromGMMS, SwitchSignalSourceType.SourceFromGMMSWithSubstitution))
                        {
                            var gmms = value as InGoosePacketDataEntry;
                            SignalItems[_index] = gmms;
                            if (gmms == null) return;
                            registratorEvent = gmms.RegistratratorEvent;
                        }
                        else if (SignalItems != null)
                        {
                            // Every other source type treats the value as a block circuit.
                            var blockCircuit2 = value as CzgReceptBlockCircuit2;
                            SignalItems[_index] = blockCircuit2;
                            if (blockCircuit2 == null) return;
                            registratorEvent = blockCircuit2.RegistratratorEvent;
                        }
                        // Registration is enabled only after a non-null signal was stored and a
                        // switch control exists.
                        if (registratorEvent == null || _switchControl == null) return;
                        // The interface list comes from two levels up the switch control's owner
                        // chain.
                        var interfaces = _switchControl.Owner.Owner.InterfaceList;
                        registratorEvent.RegistrationState.SetRegistrationEnableForInterfaces(interfaces, true);
                        // With the journal enabled, registration is switched on for the whole
                        // journal; otherwise only for the interfaces.
                        if (_owner.CZGConfig.IsRegJournalEnabled())
                            registratorEvent.RegistrationState.SetRegistrationAllJournal(true);
                        else
                            registratorEvent.RegistrationState.SetRegistrationForInterfaces(interfaces, true);
                    });
                }
            }

            public SwitchSignalSourceType SwitchSource
            {
                get
                {
                    // With no switch control, the enum's default value is returned.
                    if (_switchControl == null) return default(SwitchSignalSourceType);
                    // Lists are matched by reference, so the row must hold the same list instance
                    // the switch control exposes, not a copy.
                    if (SignalItems == _switchControl.OffOrDpStateSignals ||
                        SignalItems == _switchControl.OnStateSignals ||
                        SignalItems == _switchControl.SubstitutionStateSignals)
                        return _index == 0 ? _switchControl.StateSignalSourceType : _switchControl.PhaseStateSignalSourceType;
                    if (SignalItems == _switchControl.EnableOpenIndexes || SignalItems == _switchControl.EnableCloseIndexes)
                        return _switchControl.OnOffEnableSourceType;
                    if (SignalItems == _switchControl.SubstitutionSignIndexes)
                        return _switchControl.SubstitutionSignSourceType;
                    if (SignalItems == _switchControl.LocalControlIndexes)
                        return _index == 0 ? _switchControl.LocalControlSourceType : _switchControl.PhaseLocalControlSourceType;
                    if (SignalItems == _switchControl.OffSignalIndexes || SignalItems == _switchControl.OnSignalIndexes)
                        return _switchControl.OnOffSignalSourceType;
                    // A list that matches none of the control's lists is rejected.
                    throw new ArgumentException("SwitchSource");
                }
                set
                {
                    // Assigning the current value returns early, so no command is issued.
                    if (_switchControl == null || SwitchSource == value) return;
                    _owner.ExecuteCommand(Resources.Parameter_Value_Changing + Name, () =>
                    {
                        if (SignalItems == _switchControl.OffOrDpStateSignals ||
                            SignalItems == _switchControl.OnStateSignals)
                        {
                            if (_index == 0) _switchControl.StateSignalSourceType = value;
                            else _switchControl.PhaseStateSignalSourceType = value;
                        }
                        if (SignalItems == _switchControl.EnableOpenIndexes || SignalItems == _switchControl.EnableCloseIndexes)
                            _switchControl.OnOffEnableSourceType = value;
                        if (SignalItems == _switchControl.SubstitutionSignIndexes)
                            _switchControl.SubstitutionSignSourceType = value;
                        if (SignalItems == _switchControl.LocalControlIndexes)
                        {
                            if (_index == 0) _switchControl.LocalControlSourceType = value;
                            else _switchControl.PhaseLocalControlSourceType = value;
                        }
                        if (SignalItems == _switchControl.OffSignalIndexes || SignalItems == _switchControl.OnSignalIndexes)
                            _switchControl.OnOffSignalSourceType = value;
                        // Runs after the property write so the parameter view reflects the new
                        // source type.
                        _owner.UpdateSwParametersDS();
                    });
                }
            }

            public int Index { get { return _index; } }

            /// <summary>
            /// Sets the defaults that the public constructor overrides after chaining here.
            /// </summary>
            ParamModel()
            {
                HasHeader = false;
                Header = string.Empty;
            }

            public ParamModel(CzgSwitchControl switchControl, SwitchControlForm owner, string name, IList<ISwitchControlSignalSource> list, int index, string rowHeader = "") : this()
            {
                _switchControl = switchControl;
                _owner = owner;
                Name = name;
                Header = rowHeader;
                // An empty rowHeader falls back to Name and leaves HasHeader false; for example
                // name "A" with no header gives Header "A".
                if (string.IsNullOrEmpty(Header))
                    Header = Name;
                else
                    HasHeader = true;
                SignalItems = list;
                _index = index;
            }
        }
        #endregion

    }
}
