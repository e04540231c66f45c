/*
 * Wraps one CzgSwitchControl so the switch control form can bind to it, and passes each edit
 * through the form's ExecuteCommand(...).Action(...) before asking the form to refresh its
 * dependent grids. Some setters trigger others: changing CommunicationInterface may pick a new
 * ProgramProtokol, and that in turn may pick a new CtlModel through SetProtocol. Two flags stop
 * the inner setters from opening a second command while the outer one is still running.
 * KeyValueModel pairs a display key with a CZGObject for the local control combo box. ParamModel
 * holds a signal list and, by reference comparison, reports whether that list is one of the
 * control's start-state lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGForms.Properties;
using System.Collections;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using Syrotec.AltFXtension;
using Melrevio.CZGForms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using Melrevio.CzgServices;
using Melrevio.UUtils;
using System.Windows.Forms;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Форма конфигурирования коммутационных позиций в терминале.
    /// </summary>
    public partial class SwitchControlForm : CzgDocumentView2
    {
        /// <summary>
        /// Добавляет элемент в комбобокс местного управления
        /// </summary>
        private void AddLocalControlItem(SwitchControlForm.KeyValueModel x)
        {
            // The model object itself is stored in the combo box, so a selected item can be read
            // back as a KeyValueModel with its CZGObject.
            tscbLocalControl.ComboBox.Items.Add((object)x);
        }

        /// <summary>
        /// Модель управления ключами
        /// </summary>
        internal class SwitchControlModel
        {
            /// <summary>
            /// Ключ
            /// </summary>
            private readonly CzgSwitchControl _switchControl;
            /// <summary>
            /// Форма управления ключами
            /// </summary>
            private readonly SwitchControlForm _switchControlForm;
            /// <summary>
            /// Переменная сигнализирующая о выбоке протокола CB Логики
            /// </summary>
            private bool _commandCommunicationInterfaceExecuted;
            /// <summary>
            /// Переменная сигнализирующая о выбоке протокола Физического входа
            /// </summary>
            private bool _commandProgramProtokolExecuted;

            /// <summary>
            /// Конструктор
            /// </summary>
            /// <param name="switchControl"></param>
            /// <param name="switchControlForm"></param>
            public SwitchControlModel(CzgSwitchControl switchControl, SwitchControlForm switchControlForm)
            {
                _switchControl = switchControl;
                _switchControlForm = switchControlForm;
                // Both flags are raised only while a cascade runs, so an inner setter can tell
                // that it is already inside a command.
                _commandProgramProtokolExecuted = _commandCommunicationInterfaceExecuted = false;
            }

            /// <summary>
            /// Индекс модели управления ключами
            /// </summary>
            public int Index
            {
                // The index is one-based: a switch control with Index 3 shows as 4. The
                // null-conditional makes the whole sum null when there is no control, and that
                // becomes 0.
                get { return _switchControl?.Index + 1 ?? 0; }
            }

            /// <summary>
            ///  Список протоколов.
            /// </summary>
            public List<KeyValuePair<int, string>> ProgramProtocols
            {
                get
                {
                    // Keeps only protocols that can control switches and list the current
                    // originator interface. Keys are one-based (protocol Index 0 gives key 1), the
                    // same numbering stored in Originator.Protocol and compared by
                    // ProgramProtokol, IsProgramProtocol61850 and ControlModels. The list is
                    // rebuilt on every read, so it follows the interface as soon as it changes.
                    return _switchControl.Owner.Owner.LZGConfig
                        .ProgramProtocols
                        .Where(p => p.CanControlSwitch && p.Interfaces.Contains(_switchControl.Originator.Interface))
                        .Select(x => new KeyValuePair<int, string>(x.Index + 1, x.Name))
                        .ToList();
                }
            }

            /// <summary>
            /// Тип управляющего привода 
            /// </summary>
            public SwitchControlType Type
            {
                get { return _switchControl.Type; }
                set
                {
                    // No equality check here: each assignment opens a command, even when the value
                    // is unchanged.
                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.Type = value);
                }
            }

            /// <summary>
            /// Подтип управляющего привода
            /// </summary>
            public SwitchControlSubType SubType
            {
                get { return _switchControl.SubType; }
                set
                {
                    // The form's grids are refreshed after the command returns, outside the
                    // action.
                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() =>
                    {
                        _switchControl.SubType = value;
                        _switchControl.SynchronizationBindingStartSignalsSwitch();
                        // After the subtype changes, start signal bindings are resynchronized. The
                        // bound switch is cleared if its Index is no longer among the switches the
                        // form offers for this control.
                        if (_switchControl.Switch != null &&
                            _switchControlForm.GetSwitchListInSelectedSw(_switchControl).All(sw => sw.Index != _switchControl.Switch.Index))
                            _switchControl.Switch = null;
                    });
                    _switchControlForm.UpdateSwParametersDS();
                    _switchControlForm.UpdateParametersSwitch();
                }
            }

            /// <summary>
            /// Канал доступа к управлению ключом 
            /// </summary>
            public int Interface
            {
                // Reads and writes the same Originator.Interface as CommunicationInterface, but
                // without that property's equality check or protocol cascade.
                get { return _switchControl.Originator.Interface; }
                set
                {
                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.Originator.Interface = value);
                }
            }

            /// <summary>
            /// Протокол управления выключателями
            /// </summary>
            public int Protocol
            {
                get { return _switchControl.Originator.Protocol; }
                // Writes the same Originator.Protocol as ProgramProtokol, but with no equality
                // check, source reset, control model cascade or grid refresh.
                set { _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.Originator.Protocol = value); }
            }

            /// <summary>
            ///Карта линий связи
            /// </summary>
            public int CommunicationInterface
            {
                get { return _switchControl.Originator.Interface; }
                set
                {
                    if (_switchControl.Originator.Interface == value) return;

                    // One-based key of the form's IEC 61850 protocol, or -1 when the form has
                    // none, so that -1 never matches any protocol key.
                    int iec61850Index = _switchControlForm.iecProtocol61850?.Index + 1 ?? -1;
                    // Raised before the command, so that assigning ProgramProtokol inside the
                    // action calls SetProtocol directly and joins this command.
                    _commandCommunicationInterfaceExecuted = true;

                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() =>
                    {
                        _switchControl.Originator.Interface = value;
                        // Read after the interface is written, so the list reflects the protocols
                        // offered on the new interface.
                        var programProtocols = ProgramProtocols;
                        _switchControlForm.UpdateParametersProgramProtokol(_switchControl.Index);

                        // The protocol is replaced only when the current one is not offered on the
                        // new interface.
                        if (!programProtocols.Any(p => p.Key == ProgramProtokol))
                        {
                            // When hard logic editing is enabled or the current protocol is IEC
                            // 61850, IEC 61850 is preferred if offered, otherwise the first
                            // offered protocol. Otherwise the first protocol that is not IEC 61850
                            // is used. Example: offered keys {2,3}, IEC 61850 key 3, current 1
                            // gives 3 in the first case and 2 in the second. If nothing is
                            // offered, FirstOrDefault yields a default pair with key 0.
                            if (_switchControlForm.EnabledChangeHardLogic || _switchControl.Originator.Protocol == iec61850Index)
                                ProgramProtokol = iec61850Index > 0 && programProtocols.Any(p => p.Key == iec61850Index) ? iec61850Index : programProtocols.FirstOrDefault().Key;
                            else
                                ProgramProtokol = programProtocols.FirstOrDefault(p => p.Key != iec61850Index).Key;
                        }
                    });

                    // Cleared after the command. ProgramProtokol's setter also clears it, so the
                    // flag is down whichever path ran.
                    _commandCommunicationInterfaceExecuted = false;
                }
            }

            /// <summary>
            /// Протокол физической линии связи.
            /// </summary>
            public int ProgramProtokol
            {
                get { return _switchControl.Originator.Protocol; }
                set
                {
                    // An unchanged value returns before any command, source reset or refresh.
                    if (_switchControl.Originator.Protocol == value) return;

                    // Inside a CommunicationInterface cascade, the protocol is set within the
                    // already open command. Otherwise it gets its own command.
                    if (_commandCommunicationInterfaceExecuted)
                        SetProtocol(value);
                    else _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => SetProtocol(value));

                    _commandCommunicationInterfaceExecuted = false;

                    // Signal sources are reset and the grid is refreshed after the protocol is
                    // set, outside the command.
                    _switchControl.ResetSources();
                    _switchControlForm.UpdateSwParametersDS();
                }
            }

            /// <summary>
            /// Протокол IEC 61850
            /// </summary>
            public bool IsProgramProtocol61850
            {
                get
                {
                    var lzgProtocol61850 =
                        _switchControl.Owner.Owner.LZGConfig
                        .ProgramProtocols.FirstOrDefault(p => p.IsIec61850);
                    // True only when the configuration has an IEC 61850 protocol, that protocol is
                    // offered on the current interface, and its one-based key equals the current
                    // protocol.
                    return lzgProtocol61850 != null && ProgramProtocols.Any(p => p.Key == lzgProtocol61850.Index + 1) &&
                    ProgramProtocols.FirstOrDefault(p => p.Key == lzgProtocol61850.Index + 1).Key == ProgramProtokol;
                }
            }

            /// <summary>
            /// Индекс комутационного привода 
            /// </summary>
            public int SwitchIdx
            {
                // One-based like Index, with 0 meaning no switch is bound.
                get { return _switchControl.Switch?.Index + 1 ?? 0; }
                set
                {
                    // 0 maps to no switch; any other value indexes SwitchList at value - 1, so 2
                    // selects SwitchList[1]. Selecting the switch already bound opens no command.
                    var switchVal = value == 0 ? null : _switchControl.Owner.Owner.SwitchList[value - 1];
                    if (switchVal == _switchControl.Switch) return;

                    _switchControlForm.ExecuteCommand(Resources.SwitchControlForm_SCSourceChanging).Action(() => _switchControl.Switch = switchVal);
                }
            }

            /// <summary>
            ///Логическое имя управляющего привода
            /// </summary>
            public string SwitchName
            {
                get { return _switchControl.SwitchName; }
                set
                {
                    var owner = _switchControl.Owner;
                    // The name must be unique among the controls in the same owner. A duplicate
                    // shows an error and leaves the name unchanged.
                    if (owner.Any(x => x.SwitchName == value && x != _switchControl))
                    {
                        Common.Common.ShowError(Resources.SwitchControlModel_SwitchControlName_switchNameExists_);
                    }
                    else
                        _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() =>
                        {
                            _switchControl.SwitchName = value;
                            // When the owner merges switch resources, the bound switch takes the
                            // same name.
                            if (_switchControl.Switch != null && _switchControl.Owner.IsMergeSwitchResource)
                                _switchControl.Switch.Name = value;
                        });
                }
            }

            /// <summary>
            /// Модель управления 
            /// </summary>
            public LzgCtlModelBase CtlModel
            {
                get { return _switchControl.CtlModel; }
                set
                {
                    if (_switchControl.CtlModel == value) return;
                    // Raised by SetProtocol, so the automatically chosen model is written inside
                    // the protocol's command rather than in a new one.
                    if (_commandProgramProtokolExecuted)
                        _switchControl.CtlModel = value;
                    else _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.CtlModel = value);
                }
            }

            /// <summary>
            /// Лист доступных моделей управления
            /// </summary>
            public List<KeyValuePair<LzgCtlModelBase, string>> ControlModels
            {
                get
                {
                    if (_switchControl.Owner.Owner.CzgVersion < (CZGVersion)"4.5.0.6")
                        return
                            _switchControl.Owner.Owner.LZGConfig
                                .CtlModelList
                                .Select(
                                    item => new KeyValuePair<LzgCtlModelBase, string>(item, item.Name))
                                .ToList();

                    var models = new List<KeyValuePair<LzgCtlModelBase, string>>();

                    // Looks up the protocol by its one-based key. If none matches, both sections
                    // are skipped and the list is empty.
                    var protocol = _switchControl.Owner.Owner.LZGConfig
                        .ProgramProtocols.FirstOrDefault(p => p.Index + 1 == ProgramProtokol);

                    if (protocol?.ControlModelSection != null)
                        models.AddRange(
                            protocol.ControlModelSection.Select(x => new KeyValuePair<LzgCtlModelBase, string>(x, x.Name)));

                    // Entries from ControlModelSection come first, then those from
                    // ControlModelMbSection, so the first of the former is what SetProtocol falls
                    // back to.
                    if (protocol?.ControlModelMbSection != null)
                        models.AddRange(
                            protocol.ControlModelMbSection.Select(x => new KeyValuePair<LzgCtlModelBase, string>(x, x.Name)));

                    return models;
                }
            }

            /// <summary>
            /// Тип ресурса управляющего привода
            /// </summary>
            public SwitchResourceType SwitchResourceType
            {
                // None when no switch is bound.
                get { return _switchControl.Switch?.ResourceType ?? SwitchResourceType.None; }
                set
                {
                    _switchControlForm.ExecuteCommand(Resources.SwitchControlForm_ChangeSwitchResourceType)
                        .Action(() =>
                        {
                            // Choosing any type other than None with no bound switch creates a
                            // three-switch in SwitchList and names it after this control.
                            if (value != SwitchResourceType.None && _switchControl.Switch == null)
                            {
                                _switchControl.Switch = _switchControl.Owner.Owner.SwitchList.CreateThreeSwitch();
                                _switchControl.Switch.Name = _switchControl.SwitchName;
                            }
                            if (_switchControl.Switch != null)
                                _switchControl.Switch.ResourceType = value;

                            // None removes the bound switch from SwitchList. Mechanical
                            // resynchronizes start bindings and clears the vectors of every phase
                            // whose OwningSwitch is this switch. Switching rebuilds the vectors
                            // from the switch's Current.
                            switch (value)
                            {
                                case SwitchResourceType.None:
                                    _switchControl.Owner.Owner.SwitchList.Remove(_switchControl.Switch);
                                    break;
                                case SwitchResourceType.Mechanical:
                                    _switchControl.SynchronizationBindingStartSignalsSwitch();
                                    _switchControl.Owner.Owner.SwitchPhaseList
                                        .Where(sw => sw.OwningSwitch == _switchControl.Switch).ToList()
                                        .Each(sw => sw.SwitchVectors.Clear());
                                    break;
                                case SwitchResourceType.Switching:
                                    _switchControl.Switch?.UpdateSwitchVectors(_switchControl.Switch.Current);
                                    break;
                            }

                            // Refreshed inside the action, so the grid shows the new resource type
                            // as part of the same command.
                            _switchControlForm.UpdateSwParametersDS();
                        });
                }
            }

            /// <summary>
            /// Префикс класса ссылки
            /// </summary>
            public string PrefixLN
            {
                get { return _switchControl.PrefixLN; }
                set
                {
                    if (_switchControl.PrefixLN == value) return;

                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.PrefixLN = value);
                }
            }

            public string InstanceLN1
            {
                // With DoubleCoil this reads slot 0, otherwise slot 1. InstanceLN4 uses the
                // opposite slot, so the two swap when the subtype changes.
                get { return _switchControl.SubType == SwitchControlSubType.DoubleCoil ? _switchControl.InstLN[0] : _switchControl.InstLN[1]; }
                set
                {
                    // The slot is chosen the same way as in the getter, so a write goes to the
                    // slot that was read.
                    int index = _switchControl.SubType == SwitchControlSubType.DoubleCoil ? 0 : 1;
                    if (_switchControl.InstLN[index] == value) return;

                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.InstLN[index] = value);
                }
            }

            public string InstanceLN2
            {
                // Slots 2 and 3 are fixed for InstanceLN2 and InstanceLN3, whatever the subtype.
                get { return _switchControl.InstLN[2]; }
                set
                {
                    if (_switchControl.InstLN[2] == value) return;

                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.InstLN[2] = value);
                }
            }

            public string InstanceLN3
            {
                get { return _switchControl.InstLN[3]; }
                set
                {
                    if (_switchControl.InstLN[3] == value) return;

                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.InstLN[3] = value);
                }
            }

            public string InstanceLN4
            {
                // With DoubleCoil, InstanceLN4 addresses slot 1.
                // With any other subtype it addresses slot 0.
                get { return _switchControl.SubType == SwitchControlSubType.DoubleCoil ? _switchControl.InstLN[1] : _switchControl.InstLN[0]; }
                set
                {
                    // Same slot choice as the getter, so reads and writes stay paired.
                    int index = _switchControl.SubType == SwitchControlSubType.DoubleCoil ? 1 : 0;
                    if (_switchControl.InstLN[index] == value) return;

                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.InstLN[index] = value);
                }
            }

            public string ClassLn
            {
                // Read-only; it always follows Type through SwitchControlTypeNames.
                get { return SwitchControlTypeNames.GetClassName(Type); }
            }

            public CzgBay Bay
            {
                get { return _switchControl.CzgBay; }
                set
                {
                    // Reassigning the same bay opens no command.
                    if (_switchControl.CzgBay == value) return;

                    _switchControlForm.ExecuteCommand(Resources.SwitchControlEditing).Action(() => _switchControl.CzgBay = value);
                }
            }

            private void SetProtocol(int value)
            {
                // Raised so that the CtlModel assignment below joins the enclosing command.
                _commandProgramProtokolExecuted = true;

                _switchControl.Originator.Protocol = value;
                // The form updates its control model parameters for this index before
                // ControlModels is read below.
                _switchControlForm.UpdateParametersControlModel(_switchControl.Index);
                // The model is replaced only when the new protocol offers models and the current
                // one is not among them. Example: offered A and B with current C gives A. If none
                // are offered, CtlModel is kept.
                if (ControlModels.Count > 0 && ControlModels.All(c => c.Key != CtlModel))
                    CtlModel = ControlModels.FirstOrDefault().Key;

                // Lowered so that later direct edits of CtlModel open their own command.
                _commandProgramProtokolExecuted = false;
            }
        }

        /// <summary>
        /// Источники сигналов
        /// </summary>
        internal class KeyValueModel
        {
            /// <summary>
            /// Ключ
            /// </summary>
            public string Key { get; set; }
            /// <summary>
            /// Значение
            /// </summary>
            public CZGObject Value { get; set; }

            /// <summary>
            /// Конструктор
            /// </summary>
            /// <param name="key"></param>
            /// <param name="value"></param>
            public KeyValueModel(string key, CZGObject value)
            {
                // Stores the pair as given; neither value is checked.
                Key = key;
                Value = value;
            }
        }

        /// <summary>
        /// Модель параметров привода
        /// </summary>
        internal partial class ParamModel
        {
            /// <summary>
            /// Ключ
            /// </summary>
            private readonly CzgSwitchControl _switchControl;
            /// <summary>
            /// Форма управления ключом
            /// </summary>
            private readonly SwitchControlForm _owner;
            /// <summary>
            /// Индекс
            /// </summary>
            private readonly int _index;

            /// <summary>
            /// Список сигналов привода
            /// </summary>
            public IList<ISwitchControlSignalSource> SignalItems { get; private set; }

            /// <summary>
            /// Имя привода
            /// </summary>
            public string Name { get; private set; }

            /// <summary>
            /// Заголовок
            /// </summary>
            public string Header { get; private set; }

            /// <summary>
            /// Есть ли заглавие
            /// </summary>
            public bool HasHeader { get; private set; }

            /// <summary>
            /// Привязка
            /// </summary>
            public bool IsBindingStartSignalSwitch => _switchControl?.Switch != null &&
                (SignalItems == _switchControl.OffOrDpStateSignals || SignalItems == _switchControl.OnStateSignals);

            /// <summary>
            /// Привязка
            /// </summary>
            public bool IsBindingOf => SignalItems == _switchControl.OffOrDpStateSignals;
        }
    }
}
