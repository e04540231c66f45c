using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    /// <summary>
    /// Represents the primary collection of the LZG-configuratin part that contains IEC 60870-5-104 commands.
    /// </summary>
    public class CzgIec104CommandList : CzgElementListComponent2<CzgIec104Command>
    {
        /// <summary>
        /// The IEC 60870-5-104 client index.
        /// </summary>
        private readonly int _iec104LzgIndex;

        /// <summary>
        /// The control models collection.
        /// </summary>
        private readonly LzgCtlModelBase[] _models;

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="owner">The infromation about the main configuration part.</param>
        public CzgIec104CommandList(CzgConfig2 owner)
            : base(owner ?? throw new ArgumentNullException("owner"))
        {
            // FindIndex returns -1 when no program protocol is IEC 60870-5-104, so the stored
            // index is then 0; otherwise it is the one-based position that switch control
            // originators use as their protocol number.
            _iec104LzgIndex = Owner.LZGConfig.ProgramProtocols.ToList().FindIndex(x => x.IsIec104) + 1;
            //Пропустить первый элемент "выключено"
            _models = Owner.LZGConfig.CtlModelMbList.Skip(1).Cast<LzgCtlModelBase>().ToArray();
        }

        /// <summary>
        /// The component name.
        /// </summary>
        public override string ComponentName => "Iec104Commands";

        #region Auxiliry Command Methods

        /// <summary>
        /// The suitable control switches.
        /// </summary>
        private CzgSwitchControl[] SuitableSwitchControls =>
            Owner.SwitchControls.Where(
                    x => x.Originator.Protocol == _iec104LzgIndex && x.CtlModel.In(_models))
                .ToArray();

        /// <summary>
        /// The single group commands.
        /// </summary>
        private CzgIec104Command[] SingleGroupCommands =>
            this.Where(c => c.Group == Iec104CommandGroup.SingleCommand).ToArray();

        /// <summary>
        /// The double group commands.
        /// </summary>
        private CzgIec104Command[] DoubleGroupCommands =>
            this.Where(c => c.Group == Iec104CommandGroup.DoubleCommand).ToArray();

        /// <summary>
        /// The set point group commands.
        /// </summary>
        private CzgIec104Command[] SetPointGroupCommands =>
            this.Where(c => c.Group == Iec104CommandGroup.SetPointCommand).ToArray();

        /// <summary>
        /// The regulating step commands.
        /// </summary>
        private CzgIec104Command[] RegulatingStepGroupCommands =>
            this.Where(c => c.Group == Iec104CommandGroup.RegulatingStepCommand).ToArray();

        /// <summary>
        /// Gets the IEC 60870-5-104 command by the <paramref name="command"/>.
        /// </summary>
        /// <param name="command">The IEC 60870-5-104 command.</param>
        /// <returns>The IEC 60870-5-104 command.</returns>
        public int GetIndexByGroup(CzgIec104Command command)
        {
            switch (command.Group)
            {
                case Iec104CommandGroup.SingleCommand:
                    return Array.IndexOf(SingleGroupCommands, command);
                case Iec104CommandGroup.DoubleCommand:
                    return Array.IndexOf(DoubleGroupCommands, command);
                case Iec104CommandGroup.SetPointCommand:
                    return Array.IndexOf(SetPointGroupCommands, command);
                case Iec104CommandGroup.RegulatingStepCommand:
                    return Array.IndexOf(RegulatingStepGroupCommands, command);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets the command group name by the <paramref name="command"/>.
        /// </summary>
        /// <param name="command">The command index.</param>
        /// <returns>The command group name.</returns>
        public static string GetGroupName(int command)
        {
            switch (command)
            {
                case 0:
                    return Properties.Resources.Iec104S_SingleCommands;
                case 1:
                    return Properties.Resources.Iec104S_DoubleCommands;
                case 2:
                    return Properties.Resources.Iec104S_SetPointCommands;
                case 3:
                    return Properties.Resources.Iec104S_RegulatingCommands;
                // Indexes follow the Iec104CommandGroup order; any other value gives an empty
                // name.
                default:
                    return string.Empty;
            }
        }

        #endregion

        #region Eventhandlers Helpers Methods

        /// <summary>
        /// Subscribes to the Ethernet protocols and switch controls event handlers.
        /// </summary>
        public void SubscribeComponentsHandlers()
        {
            // Each handler is removed before it is added again, so calling this more than once
            // never attaches a handler twice.
            Owner.EthernetProtocols.EthernetProtocolAdded -= EthernetProtocolsOnEthernetProtocolAdded;
            Owner.EthernetProtocols.EthernetProtocolAdded += EthernetProtocolsOnEthernetProtocolAdded;
            Owner.EthernetProtocols.EthernetProtocolRemoved -= EthernetProtocolsOnEthernetProtocolRemoved;
            Owner.EthernetProtocols.EthernetProtocolRemoved += EthernetProtocolsOnEthernetProtocolRemoved;
            if (Owner.EthernetProtocols.Iec104 != null)
            {
                Owner.EthernetProtocols.Iec104.EthernetProtocolParameterChanged -= Iec104OnEthernetProtocolParameterChanged;
                Owner.EthernetProtocols.Iec104.EthernetProtocolParameterChanged += Iec104OnEthernetProtocolParameterChanged;
            }

            SubscribeSwitchControlsHandlers();
            SubscribeSwitchControlsCtlModelChangeHandlers();
        }

        /// <summary>
        /// Unsubscribes from all the event handlers.
        /// </summary>
        public void UnsubscribeAllHandlers()
        {
            Owner.EthernetProtocols.EthernetProtocolAdded -= EthernetProtocolsOnEthernetProtocolAdded;
            Owner.EthernetProtocols.EthernetProtocolRemoved -= EthernetProtocolsOnEthernetProtocolRemoved;
            Owner.SwitchControls.SwitchControlAdded -= SwitchControlsOnSwitchControlAdded;
            Owner.SwitchControls.SwitchControlRemoved -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlProtocolChanged -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlNameChanged -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlMoved -= SyncCommandsFromSwitchControls;
            UnSubscribeSwitchControlsCtlModelChangeHandlers();
        }

        /// <summary>
        /// Subscribes to the switch controls event handlers.
        /// </summary>
        private void SubscribeSwitchControlsHandlers()
        {
            Owner.SwitchControls.SwitchControlAdded -= SwitchControlsOnSwitchControlAdded;
            Owner.SwitchControls.SwitchControlAdded += SwitchControlsOnSwitchControlAdded;
            Owner.SwitchControls.SwitchControlRemoved -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlRemoved += SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlProtocolChanged -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlProtocolChanged += SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlNameChanged -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlNameChanged += SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlMoved -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlMoved += SyncCommandsFromSwitchControls;
        }

        /// <summary>
        /// Unsubscribes from the switch controls event handlers.
        /// </summary>
        private void UnSubscribeSwitchControlsHandlers()
        {
            Owner.SwitchControls.SwitchControlAdded -= SwitchControlsOnSwitchControlAdded;
            Owner.SwitchControls.SwitchControlRemoved -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlProtocolChanged -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlNameChanged -= SyncCommandsFromSwitchControls;
            Owner.SwitchControls.SwitchControlMoved -= SyncCommandsFromSwitchControls;
            UnSubscribeSwitchControlsCtlModelChangeHandlers();
        }

        /// <summary>
        /// Unsubscribes from the switch controls control model change event handlers.
        /// </summary>
        private void UnSubscribeSwitchControlsCtlModelChangeHandlers()
        {
            foreach (var switchControl in Owner.SwitchControls)
                switchControl.CtlModelChanged -= SyncCommandsFromSwitchControls;
        }

        /// <summary>
        /// Subscribes to the switch controls control model change event handlers.
        /// </summary>
        private void SubscribeSwitchControlsCtlModelChangeHandlers()
        {
            foreach (var switchControl in Owner.SwitchControls)
            {
                switchControl.CtlModelChanged -= SyncCommandsFromSwitchControls;
                switchControl.CtlModelChanged += SyncCommandsFromSwitchControls;
            }
        }

        /// <summary>
        /// Updates when the IEC 60870-5-104 parameters are changed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Contains information about certain addition parameters.</param>
        private void Iec104OnEthernetProtocolParameterChanged(
            object sender,
            CustomEventArgs<CzgEthernetProtocolAdditionalParameter> e)
        {
            //Update always in change because created commands too
            var oldParamBase = Owner.GetIec104ServerParamValue(e.Value.Name);

            // All commands in the group are re-based on the new parameter value, keeping their
            // offset within the group, including commands created automatically for switch
            // controls.
            foreach (var command in GetCommandsByParamName(e.Value.Name))
                command.Address = oldParamBase + command.IndexInGroup;
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Updates the element when an Ethernet protocol is added to the configuration.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void EthernetProtocolsOnEthernetProtocolAdded(object sender, EventArgs e)
        {
            // A sender that is not a CzgEthernetProtocol gives null here, so it is handled in the
            // same way as an IEC 60870-5-104 protocol.
            if ((sender as CzgEthernetProtocol)?.IsIec104 == false)
                return;

            // The default reset command is added first so that it is the first command in the
            // list; the loader marks element 1 as default.
            AddDefaultCommand();
            AddSwitchControlsCommands();
            SubscribeSwitchControlsHandlers();
            SubscribeSwitchControlsCtlModelChangeHandlers();
            // The parameter handler is attached only here, after the protocol exists; at startup
            // it is attached only when Iec104 is already present.
            Owner.EthernetProtocols.Iec104.EthernetProtocolParameterChanged -= Iec104OnEthernetProtocolParameterChanged;
            Owner.EthernetProtocols.Iec104.EthernetProtocolParameterChanged += Iec104OnEthernetProtocolParameterChanged;
        }

        /// <summary>
        /// Updates the element when an Ethernet protocol is removed from the configuration.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void EthernetProtocolsOnEthernetProtocolRemoved(object sender, EventArgs e)
        {
            if ((sender as CzgEthernetProtocol)?.IsIec104 == false)
                return;

            // Removal works on a copy of the list, so the collection is not changed while it is
            // being enumerated.
            this.ToList().ForEach(x => Remove(x));
            UnSubscribeSwitchControlsHandlers();
        }

        /// <summary>
        /// Updates the element when a switch control is added to the configuration.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Contains information about the event.</param>
        private void SwitchControlsOnSwitchControlAdded(object sender, CzgElementEventArgs<CzgSwitchControl> e)
        {
            // Controls added later get the same control model subscription that existing controls
            // received when the handlers were set up.
            e.Element.CtlModelChanged -= SyncCommandsFromSwitchControls;
            e.Element.CtlModelChanged += SyncCommandsFromSwitchControls;
        }

        /// <summary>
        /// Updates the elemnt when the switch controls are changed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Contains information about the event.</param>
        private void SyncCommandsFromSwitchControls(object sender, CzgElementEventArgs<CzgSwitchControl> e)
        {
            // Switch control events raised while a file is loading are ignored, so the commands
            // read from the file are neither duplicated nor renamed.
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;

            var existCommand = this.FirstOrDefault(x => x.SwitchControl == e.Element);
            // A switch control keeps exactly one linked command while it uses the IEC 60870-5-104
            // originator and one of the non-off control models; when it stops qualifying, the
            // linked command is removed.
            if (SuitableSwitchControls.Contains(e.Element))
            {
                //Create new command by switch control
                if (existCommand == null)
                {
                    var command = new CzgIec104Command(
                                Owner,
                                Iec104CommandGroup.DoubleCommand,
                                e.Element.CtlModel,
                                true,
                                CreateLangStringParameter(
                                    $"Управление {e.Element.SwitchName}",
                                    $"Control {e.Element.SwitchName}",
                                    $"Control {e.Element.SwitchName}")) { SwitchControl = e.Element };

                    // The command is added before its address is taken, so GetUnusedAddress counts
                    // it in the group; its own address is still the default at that point, which
                    // the search may skip as already used.
                    Add(command);
                    command.Address = GetUnusedAddress(Iec104CommandGroup.DoubleCommand);
                    return;
                }

                // Only the "es" and "en" culture names get the English word; any other culture,
                // including region-specific names such as "en-US", falls back to the Russian text.
                var controlString = System.Threading.Thread.CurrentThread.CurrentCulture.Name.In("es", "en")
                    ? "Control"
                    : "Управление";

                //Update
                existCommand.Name = $"{controlString} {e.Element.SwitchName}";
                existCommand.CtlModel = e.Element.CtlModel;
            }
            else
            {
                //Remove outdate command
                if(existCommand != null)
                    Remove(existCommand);
            }
        }

        #endregion

        #region Addresses Methods

        /// <summary>
        /// Checks the addresses and returns an errors if any.
        /// </summary>
        /// <param name="paramName">The parameter name.</param>
        /// <param name="address">The addresss.</param>
        /// <param name="error">Contains an error messages.</param>
        /// <returns>
        ///     If the <see langword="true" /> then the adress is avaliable, <see langword="false" /> otherwise.
        /// </returns>
        public bool CheсkAddresses(string paramName, int address, out string error)
        {
            var commands = GetCommandsByParamName(paramName);

            error = string.Empty;
            // Only addresses of commands outside the group being moved count as clashes, because
            // every command in that group shifts together with the new base.
            var usedAddressesSet = new HashSet<int>(this.Except(commands).Select(c => c.Address));
            foreach (var command in commands)
            {
                // Each command keeps its offset from the group base, so with base 100 and offsets
                // 0, 1, 2 the new addresses are 100, 101 and 102.
                var newAddress = address + command.IndexInGroup;
                if (usedAddressesSet.Contains(newAddress))
                {
                    error = string.Format(Properties.Resources.Iec104S_AddressIsBusy, address, newAddress);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds a default IEC 60870-5-104 command.
        /// </summary>
        public void AddDefaultCommand()
        {
            Add(new CzgIec104Command(
                    Owner,
                    Iec104CommandGroup.SingleCommand,
                    _models.FirstOrDefault(),
                    true,
                    CreateLangStringParameter(
                        "Удаленный сброс сигнализации",
                        "Remote signaling reset",
                        "Remote signaling reset"))
                { Address = GetBaseAddress(Iec104CommandGroup.SingleCommand) });
        }

        /// <summary>
        /// Adds the suitable switch controls commands.
        /// </summary>
        private void AddSwitchControlsCommands()
        {
            foreach (var switchControl in SuitableSwitchControls)
            {
                var command = new CzgIec104Command(
                        Owner,
                        Iec104CommandGroup.DoubleCommand,
                        switchControl.CtlModel,
                        true,
                        CreateLangStringParameter(
                            $"Управление {switchControl.SwitchName}",
                            $"Control {switchControl.SwitchName}",
                            $"Control {switchControl.SwitchName}"))
                    { SwitchControl = switchControl };

                Add(command);
                command.Address = GetUnusedAddress(command.Group);
            }
        }

        /// <summary>
        /// Gets the commands by the <paramref name="paramName"/> name.
        /// </summary>
        /// <param name="paramName">The parameter name.</param>
        /// <returns>The commands collection.</returns>
        private CzgIec104Command[] GetCommandsByParamName(string paramName)
        {
            switch (paramName)
            {
                // These parameter names link each command group to its base address and must match
                // the names used in GetBaseAddress.
                case "EthernetProtocols_60870-5-104_24":
                    return SingleGroupCommands;
                case "EthernetProtocols_60870-5-104_25":
                    return DoubleGroupCommands;
                case "EthernetProtocols_60870-5-104_26":
                    return SetPointGroupCommands;
                case "EthernetProtocols_60870-5-104_27":
                    return RegulatingStepGroupCommands;
                default:
                    // An unknown parameter name yields no commands, so CheсkAddresses then always
                    // succeeds.
                    return new CzgIec104Command[0];
            }
        }

        /// <summary>
        /// Gets the first unused address by <paramref name="group"/>.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>The address.</returns>
        public int GetUnusedAddress(Iec104CommandGroup group)
        {
            var leftBound = GetBaseAddress(group);

            var commands = GetCommandsByGroupType(group);
            if (commands.IsEmpty())
                return leftBound;

            //Base + Limits are less than the next commands addresses
            var rightBound = (double)(group == Iec104CommandGroup.RegulatingStepCommand
                                          ? ((LzgLimitRange)(object)Owner.EthernetProtocols.Iec104.AdditionalParameters[17].Limit).Max
                                          : GetBaseAddress(group + 1));
            var usedAddressesSet = new HashSet<int>(commands.Select(c => c.Address).ToArray());

            //O(rightBound)
            for (var i = leftBound; i < rightBound; i++)
            {
                if (!usedAddressesSet.Contains(i))
                    return i;
            }

            // -1 means every address in the range is taken, and callers must handle it.
            return -1;
        }

        /// <summary>
        /// Gets the command collection by the <paramref name="group"/>.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>The command collection.</returns>
        private CzgIec104Command[] GetCommandsByGroupType(Iec104CommandGroup group)
        {
            switch (group)
            {
                case Iec104CommandGroup.SingleCommand:
                    return SingleGroupCommands;
                case Iec104CommandGroup.DoubleCommand:
                    return DoubleGroupCommands;
                case Iec104CommandGroup.SetPointCommand:
                    return SetPointGroupCommands;
                case Iec104CommandGroup.RegulatingStepCommand:
                    return RegulatingStepGroupCommands;
                default:
                    throw new ArgumentOutOfRangeException(nameof(group));
            }
        }

        /// <summary>
        /// Gets the default addresses.
        /// </summary>
        /// <param name="group">The command group.</param>
        /// <returns>The default address.</returns>
        private int GetBaseAddress(Iec104CommandGroup group)
        {
            switch (group)
            {
                case Iec104CommandGroup.SingleCommand:
                    return Owner.GetIec104ServerParamValue(
                        "EthernetProtocols_60870-5-104_24");
                case Iec104CommandGroup.DoubleCommand:
                    return Owner.GetIec104ServerParamValue(
                        "EthernetProtocols_60870-5-104_25");
                case Iec104CommandGroup.SetPointCommand:
                    return Owner.GetIec104ServerParamValue(
                        "EthernetProtocols_60870-5-104_26");
                case Iec104CommandGroup.RegulatingStepCommand:
                    return Owner.GetIec104ServerParamValue(
                        "EthernetProtocols_60870-5-104_27");
                default:
                    throw new ArgumentOutOfRangeException(nameof(group));
            }
        }

        #endregion
    }
}
