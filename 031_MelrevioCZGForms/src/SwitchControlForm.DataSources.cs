/*
 * Builds the combo-box lists and the grid binding for the switch-control form from the current
 * CZGConfig. OnUpdatingView refreshes the IMOS, circuit and incoming GOOSE lists, then the
 * local-control selector, then the grid rows and the IEC 61850 columns. The lists are kept in
 * fields (_imosDs, _regEnabledImosDs, _circuitsDs, _inDpsGooseDs), and each one starts with a
 * shared "none" item. Most refresh methods set IsUpdating while they run and clear it at the end.
 * Which interfaces, switch types and switches are offered depends on the firmware version string,
 * the reservation settings and the protocols able to control switches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGForms
{
    public partial class SwitchControlForm : CzgDocumentView2
    {
        #region Работа с доступным интерфейсом

        /// <summary>
        /// With the default index of -1 the whole column gets the new list. With a row index, only
        /// that row's combo cell gets it. In both cases interfaceDictionary is rebuilt so that each
        /// 1-based interface number maps to the switch-capable protocols on it.
        /// </summary>
        private void UpdateClmnCommunicationInterface(int index = -1)
        {
            if (CZGConfig.CzgVersion < "4.5.0.6") return;
            IsUpdating = true;
            // An enabled interface is kept only if it is not the reservation interface and some
            // switch-capable protocol lists it by 1-based number. For example, the interface with
            // Index 0 must appear as 1 in p.Interfaces.
            var ethernetInterfaces = CZGConfig
                .InterfaceList
                .EnabledInterfaces
                .Where(i => CZGConfig.LZGConfig.ProgramProtocols.Any(p =>
                    // исключается интерфейс резервирования
                    !EnabledReservation(i.Index) &&
                    p.CanControlSwitch &&
                    p.Interfaces.Any(pi => pi == i.Index + 1)))
                .ToList();

            // Для МЭК 61850 отображать интерфейсы в соответствии с добавлением 
            if (!EnabledChangeHardLogic && iecProtocol61850 != null && index >= 0)
            {
                // The originator is read from the switch at _selectSwitchIndex, not from the row
                // passed in as index. This narrowing only happens for a row update when the hard
                // logic is not editable.
                var sw = CZGConfig.SwitchControls[_selectSwitchIndex];
                if (sw.Originator.Protocol == iecProtocol61850.Index + 1)
                    ethernetInterfaces = ethernetInterfaces
                        .Where(x => iec61850ProtocolInterfaces.Contains(x.Index + 1))
                        .ToList();
            }

            // When no interface qualifies, the column is made read-only so the user cannot pick
            // from an empty list.
            clmnCommunicationInterface.ReadOnly = !ethernetInterfaces.Any();
            var ds = ethernetInterfaces
                .Select(x => new ComboBoxDataItem
                {
                    Txt = x.Name,
                    Val = x.Index + 1,
                })
                .ToList();
            if (index >= 0)
            {
                // The cast uses "as", so a cell that is not a combo cell is left without a new
                // source.
                var cell = dtGrdVwSwitchControl.Rows[index].Cells[clmnCommunicationInterface.Index] as DataGridViewComboBoxCell;
                if (cell != null)
                    cell.DataSource = ds;
            }
            else
                clmnCommunicationInterface.DataSource = ds;

            // The dictionary is cleared first so that interfaces dropped by the filter above lose
            // their entries. Add would throw if two kept interfaces had the same Index.
            interfaceDictionary.Clear();
            foreach (var _interface in ethernetInterfaces)
            {
                interfaceDictionary.Add(_interface.Index + 1,
                    CZGConfig.LZGConfig.ProgramProtocols
                        .Where(p => p.CanControlSwitch &&
                                    p.Interfaces.Contains(_interface.Index + 1))
                        .Select(x => new ComboBoxDataItem
                        {
                            Txt = x.Name,
                            Val = x.Index + 1,
                        }).ToList());
            }
            IsUpdating = false;
        }

        /// <summary>
        /// Returns true when interfaceIndex is the backup Ethernet port. In switch mode that is the
        /// interface at SecondaryInterfaceIndex; with PRP only, it is the one at LanBIndex. Both
        /// positions index the Ethernet list and are compared by Index. Switch mode wins when both
        /// settings are on.
        /// </summary>
        private bool EnabledReservation(int interfaceIndex)
        {
            if (!CZGConfig.Network.EnableSwitchMode && !CZGConfig.Network.EnablePRP) return false;
            var ifaces = CZGConfig.InterfaceList.GetEthernetInterfaces();
            return CZGConfig.Network.EnableSwitchMode ?
                ifaces[CZGConfig.Network.SecondaryInterfaceIndex].Index == interfaceIndex :
                ifaces[CZGConfig.Network.LanBIndex].Index == interfaceIndex;
        }

        #endregion

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            // The lookup lists are rebuilt before UpdateGridDataSource rebinds the rows.
            UpdateImosColumnDs();
            UpdateCircuitColumnsDs();
            UpdateInGooseColumnsDs();
            UpdateLocalControlImos();
            UpdateGridDataSource();
            UpdateIec61850Automatization();
            
            // The parameter tabs are hidden when the grid has no rows.
            tabControlParams.Visible = dtGrdVwSwitchControl.Rows.Count > 0;
        }

        private void UpdateIec61850Automatization()
        {
            // Automatic mode needs both the automatic 61850 data model and the Automatic control
            // source. It drives the LN column visibility, the extra switch type and the bay list
            // below.
            var isAutomatic = CZGConfig.IsAuto61850DataModelEnabled() && CZGConfig.ControlModeSource.ControlMode == CzgControlSourceMode.Automatic;

            // Управление выключателем и разъединителем доступно только в 5.000 и 7/8 ПО
            columnPrefixLN.Visible =
                columnClassLN.Visible =
                columnInstanceLN4.Visible =
                columnInstanceLN3.Visible =
                columnInstanceLN2.Visible =
                columnInstanceLN1.Visible =
                columnLN.Visible = isAutomatic;

            // The names are indexed by the integer value of SwitchControlType further down, so
            // their order must follow the enum's numeric values.
            var switchTypeNames = new[] { Resources.SwitchControlForm_InitializeView_LoadBreak, Resources.SwitchControlForm_InitializeView_Switch, Resources.SwitchControlForm_InitializeView_Other, Resources.SwitchControlForm_Earthing_switch_ };

            // Разрешенные типы
            var supportedTypes = new List<SwitchControlType>
                                {
                                    SwitchControlType.LoadBreak,
                                    SwitchControlType.Switch,
                                    SwitchControlType.Other
                                };

            // Только в версии прошивки 5.000 и 7/8 доступен отдельный тип для управления разъединителями
            if (isAutomatic)
                supportedTypes.Add(SwitchControlType.GroundingKnife);

            // Типы коммутационных аппаратов
            clmnType.DataSource = supportedTypes.Select(x => new { Key = switchTypeNames[(int)x], Val = x }).ToList();
            // Список присоединений
            if (isAutomatic)
                columnLN.DataSource = CZGConfig.ControlModeSource.CzgBays.Select(x => new { Key = x.LdName, Val = x }).ToList();
        }

        private void UpdateLocalControlImos()
        {
            IsUpdating = true;
            tsLabelLocalControl.Visible = tscbLocalControl.Visible =
                CZGConfig.CzgVersion >= "4.5.0.3" && CZGConfig.CzgVersion < "4.5.0.7" ||
                (CZGConfig.CzgVersion >= "4.5.0.7" && CZGConfig.ControlModeSource.ControlMode == CzgControlSourceMode.Terminal && CZGConfig.IsTerminalModeSupported() &&
                 (CZGConfig.BlockList.IndicationBlock == null || !CZGConfig.BlockList.IndicationBlock.LzgBlock.IsServiceFlagExists));
            if (tscbLocalControl.Visible)
            {
                var keyValueModels = CZGConfig.Matrix.ImosList.Select(x => new KeyValueModel(x.Name, x)).ToList();
                // "none" takes position 0, so each IMOS ends up one position later than its Index.
                // An IMOS with Index 2 becomes item 3.
                keyValueModels.Insert(0, new KeyValueModel("none", null));
                // The handler is detached while items are replaced and the saved value is
                // selected, so that filling the list does not count as a user change. It is
                // reattached after the selection is made.
                tscbLocalControl.SelectedIndexChanged -= tscbLocalControl_SelectedIndexChanged;
                tscbLocalControl.ComboBox.Items.Clear();
                keyValueModels.ForEach(x => tscbLocalControl.ComboBox.Items.Add(x));
                tscbLocalControl.ComboBox.DisplayMember = "Key";
                tscbLocalControl.ComboBox.ValueMember = "Value";
                var imos = CZGConfig.CzgVersion >= "4.5.0.7" ? CZGConfig.ControlModeSource.LocalControlImos : CZGConfig.SwitchControls.LocalControlImos;
                tscbLocalControl.ComboBox.SelectedIndex = imos == null ? 0 : imos.Index + 1;
                tscbLocalControl.SelectedIndexChanged += tscbLocalControl_SelectedIndexChanged;
            }
            IsUpdating = false;
        }

        private void UpdateImosColumnDs()
        {
            IsUpdating = true;
            // Each IMOS is shown as "group: name" and keeps the IMOS object itself as its value.
            _imosDs = CZGConfig.Matrix.ImosList.Select(x => new ComboBoxDataItem
            {
                Txt = string.Format("{0}: {1}", x.GroupNumber, x.Name),
                Val = x
            }).ToList();
            var noneItem = new ComboBoxDataItem { Txt = "none", Val = null };

            // Составляем отдельный источник для регистрации.
            // Если регистрация запрещена и привязанный к КС вход запрещен для регистрации, то он должен быть удален.
            _regEnabledImosDs = new List<ComboBoxDataItem>();
            _regEnabledImosDs.AddRange(_imosDs);
            // The registration list is only filtered when the registrator has IMOS groups;
            // otherwise it is the same as the full list.
            if (CZGConfig.Registrator != null &&
                CZGConfig.Registrator.ImosRegistratorGroup != null &&
                CZGConfig.Registrator.ImosRegistratorGroup.Any())
            {
                _imosDs
                    .Select(imos => (CzgImos2)imos.Val)
                    .Where(sw => sw.DiscreteSignal != null)
                    // Отдельная коллекция для регистрации должна содержать только сигналы доступные для регистрации
                    .Each(signal =>
                    {
                        var sigBase = signal.DiscreteSignal;
                        if (!sigBase.RegistrationEnabled())
                        {
                            var defaultRegArch = sigBase.DefaultRegistration();

                            //если вход отключен либо по умолчанию, либо по КС
                            var regSwitchSignalEnabled = defaultRegArch.HasValue &&
                                signal.RegistratorEvent is CzgImosRegistratorEvent2 &&
                                !(((CzgImosRegistratorEvent2)signal.RegistratorEvent).Imos.DiscreteSignal?.RegistrationEnabled() ?? true);

                            if (regSwitchSignalEnabled)
                                _regEnabledImosDs.RemoveAll(reg => reg.Val == signal);
                        }
                    });
            }

            // The same noneItem instance goes at index 0 of both lists, after filtering, so it is
            // never removed.
            _imosDs.Insert(0, noneItem);
            _regEnabledImosDs.Insert(0, noneItem);
            IsUpdating = false;
        }

        /// <summary>
        /// Values are 1-based switch numbers, with 0 standing for "none".
        /// </summary>
        private object GetSwitchDataSource(CzgSwitchControl selectedSw)
        {
            var switches = GetSwitchListInSelectedSw(selectedSw);

            var dS = switches.Select(x => new ComboBoxDataItem
            {
                Txt = x.Name,
                Val = x.Index + 1,
            }).ToList();
            dS.Insert(0, new ComboBoxDataItem { Txt = "none", Val = 0 });
            return dS;
        }

        private List<Melrevio.CZGLib.CZG.Switch.CZGSwitch> GetSwitchListInSelectedSw(CzgSwitchControl selectedSw)
        {
            // Дефолтная логика показа коммутационных аппаратов до 5 версии
            if (CZGConfig.SwitchControls.IsMergeSwitchResource || selectedSw == null || CZGConfig.CzgVersion < "4.5.0.3")
                return CZGConfig.SwitchList.ToList();
            else
                //В логике 5.000 видимыми делаются трехфазные и выключатели одной фазки
                return CZGConfig.SwitchList.Where(sw =>
                        (selectedSw.SubType == SwitchControlSubType.Other &&
                         (sw.Phases.Count() == 1 || CZGConfig.CzgVersion >= "4.5.0.8")) ||
                        //В качестве выключателя управлением только трехфазные коммутационные аппараты
                        (selectedSw.SubType != SwitchControlSubType.Other &&
                         sw.Phases.Count() == 3))
                    .ToList();
        }

        private void UpdateCircuitColumnsDs()
        {
            IsUpdating = true;
            // Only circuits of virtual-input blocks in impulse mode can be chosen. Each is shown
            // as "1-based index: owner:name".
            var circuitsWithImpulseMode =
                CZGConfig.BlockList.OfType<CzgVirtualInputsBlock>()
                    .Where(x => x.IsImpulseMode)
                    .ToList();
            var circuits =
                circuitsWithImpulseMode.SelectMany(
                    x => x.Circuits).ToList();
            _circuitsDs =
              circuits.Select(x =>
                  new ComboBoxDataItem
                  {
                      Txt = string.Format("{0}: {1}:{2}", x.Index + 1, x.Owner.Name, x.Name),
                      Val = x
                  }).ToList();
            var noneItem = new ComboBoxDataItem { Txt = "none", Val = null };
            _circuitsDs.Insert(0, noneItem);
            IsUpdating = false;
        }

        private void UpdateInGooseColumnsDs()
        {
            IsUpdating = true;
            // Without an IEC 61850 protocol the list holds only "none". Otherwise it takes the
            // BOOLEAN entries of every incoming GOOSE packet, shown as "packet.1-based
            // index:title".
            _inDpsGooseDs = CZGConfig.EthernetProtocols.Iec61850 != null
                ? CZGConfig.Iec61850Settings.InGooseSettings.PacketSettings.
                    SelectMany(a => a.DataEntries.Where(e => e.DataType == Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryType.BOOLEAN)).
                    Select(x =>
                        new ComboBoxDataItem
                        {
                            Txt = string.Format("{0}.{1}:{2}", x.Owner.Title, x.Index + 1, x.Title),
                            Val = x,
                        }).ToList()
                : new List<ComboBoxDataItem>();
            var noneItem = new ComboBoxDataItem { Txt = "none", Val = null };
            _inDpsGooseDs.Insert(0, noneItem);
            IsUpdating = false;
        }

        private void UpdateGridDataSource()
        {
            IsUpdating = true;
            // Any cell edit in progress is cancelled before the source is replaced, so it is not
            // applied to the old rows.
            dtGrdVwSwitchControl.CancelEdit();
            // Each switch control is wrapped in a SwitchControlModel that holds a reference to
            // this form.
            dtGrdVwSwitchControl.DataSource =
                ((IEnumerable<CzgSwitchControl>)CZGConfig.SwitchControls)
                    .Select(x => new SwitchControlModel(x, this)).ToList();
            // The earlier selection is restored in column 0 only when that row still exists;
            // otherwise the grid keeps its default current cell.
            if (dtGrdVwSwitchControl.Rows.Count > _selectSwitchIndex)
                dtGrdVwSwitchControl.CurrentCell = dtGrdVwSwitchControl[0, _selectSwitchIndex];
            IsUpdating = false;
        }

        public void UpdateSwParametersDS()
        {
            // The Is4511Not5000 flag chooses between the two routines that build the parameter
            // data sources.
            if (!CZGConfig.Is4511Not5000)
                UpdateParametersDS();
            else
                UpdateParametersDS_4511();
        }
    }
}
