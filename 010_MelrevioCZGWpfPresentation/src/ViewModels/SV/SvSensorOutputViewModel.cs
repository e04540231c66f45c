/*
 * Presents one output channel of a sampled-values ASDU (application service data unit) as a
 * bindable view model: its signal type, filter mode, least-significant-bit scale and constant
 * flag, plus the fields of the external reference it is wired to. Each setter first validates or
 * computes the new value outside the model, then writes it inside a command action named by a
 * resource string. ASDU-level masks and LSB values are copied to the reservation ASDUs
 * (ChildReservationSv and OwnerReservationSv) whenever they exist, so linked copies keep the same
 * bits. Shared reference fields are written to every reference in the list and then reported
 * through the owner-supplied refresh callback, which lets sibling outputs re-read them via
 * UpdateProperties.
 */
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Models.SV;
using static IEC61850.Types.Veryfyers;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.Views;
using CZGProperties = Melrevio.CZGWpfPresentation.Properties.Resources;
using Features = Melrevio.CZGLib.Features;
using SignalTypes = Melrevio.CZGLib.CZG2.Blocks.SV.CzgFeaturesSv.SignalTypes;

namespace Melrevio.CZGWpfPresentation.ViewModels.SV
{
    public class SvSensorOutputViewModel : ViewModelBase
    {
        /// <summary>
        /// Runs the CP-SV limit checks (signal count and block traffic) before an output is enabled
        /// or disabled.
        /// </summary>
        private readonly ICzgSvValidationService _czgSvValidationService;
        /// <summary>
        /// Supplies the mask-editing helpers, the set of current signal types (Amperage) and the
        /// LSB dictionaries for current and voltage.
        /// </summary>
        private readonly ICzgSvService _czgSvService;
        /// <summary>
        /// The output this view model edits; its ASDU is read again on each access, so getters
        /// follow whatever ASDU it currently points to.
        /// </summary>
        private readonly CzgSvSensorOutput _svSensorOutput;
        /// <summary>
        /// Callback from the model, invoked after changes that other outputs must also show: LSB
        /// and the shared reference fields IedName, LdInst, SrcLdInst and SrcCbName.
        /// </summary>
        private readonly System.Action _updateSensorOutput;
        /// <summary>
        /// ASDU read once at construction; writes to type masks, reservation copies and block
        /// updates go through this reference.
        /// </summary>
        private readonly CzgSvBlockASDU _svBlockAsdu;
        private readonly CzgExternalReference _externalReference;
        /// <summary>
        /// Every external reference whose IedName, LdInst, SrcLDInst and SrcCBName are edited
        /// together; the other reference fields change only on _externalReference.
        /// </summary>
        private readonly CzgExternalReferenceList _allExternalReference;
        /// <summary>
        /// Its ASDUList holds the sibling output view models, which the TypeBox setter counts to
        /// find how many channels are enabled.
        /// </summary>
        private readonly SvBlockASDUViewModel _ownerViewModel;
        /// <summary>
        /// Built on first use of EditExtRefCommand and then reused.
        /// </summary>
        private DelegateCommand _editExtRefCommand;

        /// <summary>
        /// Copies every dependency out of the model at once; nothing is validated here, so a null
        /// member fails only when a property later uses it.
        /// </summary>
        public SvSensorOutputViewModel(AsduSensorOutputModel asduSensorOutputModel)
        {
            CzgConfig = asduSensorOutputModel.Config;
            _svSensorOutput = asduSensorOutputModel.SensorOutput;
            _externalReference = asduSensorOutputModel.ExternalReference;
            _updateSensorOutput = asduSensorOutputModel.UpdateSensorOutput;
            _svBlockAsdu = asduSensorOutputModel.SensorOutput.ASDU;
            _allExternalReference = asduSensorOutputModel.ExternalReferenceList;
            _ownerViewModel = asduSensorOutputModel.OwnerViewModel;
            _czgSvValidationService = asduSensorOutputModel.CzgSvValidationService;
            _czgSvService = asduSensorOutputModel.CzgSvService;
        }

        /// <summary>
        /// Raises change events for the properties that edits made elsewhere can alter: the LSB
        /// text and the four reference fields shared across all references.
        /// </summary>
        public void UpdateProperties()
        {
            NotifyPropertyChanged("LeastSignificantBitType");
            NotifyPropertyChanged("IedName");
            NotifyPropertyChanged("LdInst");
            NotifyPropertyChanged("SrcLdInst");
            NotifyPropertyChanged("SrcCbName");
        }

        /// <summary>
        /// Собственное имя сигнала
        /// </summary>
        public string Name
        {
            get { return _svSensorOutput.Name; }
        }

        /// <summary>
        /// Индекс типа сигнала
        /// </summary>
        public SignalTypes TypeOfIndex
        {
            // Derives the signal type from the output's position and the ASDU's data set type, not
            // from any stored type value.
            get 
            {
                // Offsets per data set type: One_I adds 8, One_U adds 9, Four_U and Three_U add 4,
                // any other adds nothing. For example, a Three_U ASDU with Index 1 gives enum
                // value 5, and One_I with Index 0 gives 8.
                return (SignalTypes)
                    (_svSensorOutput.ASDU.DataSetType == SVDataSetType.One_I ? _svSensorOutput.Index + 8 :
                     _svSensorOutput.ASDU.DataSetType == SVDataSetType.One_U ? _svSensorOutput.Index + 9 :
                     (_svSensorOutput.ASDU.DataSetType == SVDataSetType.Four_U || _svSensorOutput.ASDU.DataSetType == SVDataSetType.Three_U) ? _svSensorOutput.Index + 4 :
                     _svSensorOutput.Index); 
            }
        }

        /// <summary>
        /// Значение типа сигнала
        /// </summary>
        public string Type
        {
            // Enum name of the derived type, used as the display text both here and in
            // TypeBoxItems.
            get { return TypeOfIndex.ToString(); }
        }

        /// <summary>
        /// Свойство для биндинга к комбобоксу
        /// </summary>
        public SignalTypes TypeBox
        {
            get 
            {
                // A disabled output shows None even though its derived type stays fixed, so this
                // combobox in effect toggles the channel on and off.
                return _svSensorOutput.CheckEnableSignal() ? TypeOfIndex : SignalTypes.None;
            }
            set 
            {
                //На случае выбора в комбобоксе значения Нет
                var count = _ownerViewModel.ASDUList.Count(s => s?._svSensorOutput?.CheckEnableSignal() == true);
                // The count covers every sibling with an enabled signal, including this one if it
                // is enabled. Under the CP-SV configuration the last enabled channel cannot be
                // switched to None: with count 1, choosing None shows an error and leaves the
                // masks unchanged.
                if (CzgConfig.IsCpSvVersion() && value == SignalTypes.None && count == 1)
                {
                    Common.Common.ShowError(Resources.OneCountSignalChannel);
                    return;
                }

                // Enabling a channel under CP-SV first asks the validation service whether the
                // owner block can accept another signal; if not, the change is dropped after the
                // error.
                if (CzgConfig.IsCpSvVersion() && value != SignalTypes.None && !_czgSvValidationService.ValidationChangeSensorOutputType(_svBlockAsdu.OwnerBlock))
                {
                    Common.Common.ShowError(Resources.TheMaximumNumberOfSignalsHasBeenExceeded);

                    return;
                }
                // ReSharper disable once PossibleNullReferenceException
                if (CzgConfig.IsCpSvVersion() && !_czgSvValidationService.ValidationTraffiсInBlockWhenSensorOutputsChanged(_svBlockAsdu.OwnerBlock, _svBlockAsdu, count + (value != SignalTypes.None ? 1 : -1)))
                {
                    // Reached when the traffic check fails for the block; that check was given the
                    // channel count after the change, count plus 1 when enabling and minus 1 for
                    // None (count 3 becomes 4 or 2).
                    Common.Common.ShowError(string.Format(Resources.TheMaximumNetworkTrafficForBlockHasBeenExceeded, _svBlockAsdu.OwnerBlock.Name, CzgFeaturesSv.MaxNetworkTrafficInBlock));

                    return;
                }

                // Local copies are taken so the new enable mask can be computed before the command
                // runs; the type mask is read here and written back as it was.
                var typeMaskEnable = _svSensorOutput.ASDU.TypeChannelMaskEnable;
                var typeMask = _svSensorOutput.ASDU.TypeChannelMask;
                // The service sets or clears this output's bit in the enable mask according to the
                // chosen value, working only on the local copy.
                _czgSvService.SetTypeChannelEnabledMask(ref typeMaskEnable, _svSensorOutput.Index, value);
                // Everything below changes the model, so it runs inside the named command; the
                // ASDU and both reservation copies receive the same two masks.
                ExecuteCommand(CZGProperties.ChangingTypeBox).Action(() =>
                {
                    _svBlockAsdu.TypeChannelMaskEnable = typeMaskEnable;
                    _svBlockAsdu.TypeChannelMask = typeMask;
                    // Reservation ASDUs are optional; each one that exists gets identical masks so
                    // they stay consistent with the edited ASDU.
                    if (_svBlockAsdu.ChildReservationSv != null)
                    {
                        _svBlockAsdu.ChildReservationSv.TypeChannelMaskEnable = typeMaskEnable;
                        _svBlockAsdu.ChildReservationSv.TypeChannelMask = typeMask;
                    }
                    if (_svBlockAsdu.OwnerReservationSv != null)
                    {
                        _svBlockAsdu.OwnerReservationSv.TypeChannelMaskEnable = typeMaskEnable;
                        _svBlockAsdu.OwnerReservationSv.TypeChannelMask = typeMask;
                    }

                    //Если мы устанавливаем отрицательное значение выходу и при этом у рассматриваемого выхода не все поля были заданы
                    //то производим удаление этого значения
                    //(Если мы выбрали не все поля то при выборе положительного значения в комбобоксе нам предложат выбрать значение для оставшихся полей что предотвратит рассинхронизацию,
                    // но в случае выставления отрицательного результата не станет выдавать вообще никакого сообщения поэтому проверим заполненны ли все поля самостоятельно)
                    if (!_svSensorOutput.CheckEnableSignal())
                        _svBlockAsdu.OutputDelete(_svSensorOutput);

                    // Notifies the owner block that its ASDU contents changed, after the masks are
                    // in place and any incomplete output has been deleted.
                    _svBlockAsdu.OwnerBlock.AsduUpdate(null, System.EventArgs.Empty);
                });

                // Type is raised rather than TypeBox; the derived type text can change after the
                // masks are updated.
                NotifyPropertyChanged("Type");
            }
        }
         
        /// <summary>
        /// Элементы выпадающего списка типа сигнала
        /// </summary>
        public IEnumerable<ComboboxItemModel<SignalTypes>> TypeBoxItems
        {
           get
           {
                // Only two choices are ever offered: None, or the single type this position
                // derives to. The list is rebuilt on each read.
                return new List<ComboboxItemModel<SignalTypes>>
                           {
                               new ComboboxItemModel<SignalTypes>(Features.None, SignalTypes.None),
                               new ComboboxItemModel<SignalTypes>(Type, TypeOfIndex),
                           };
            }
        }

        /// <summary>
        /// Each output owns two bits of FilterChannelMask, so values run from 0 to 3 and match the
        /// four entries of FilterChannelTypeItems.
        /// </summary>
        public uint FilterChannelType
        {
            get
            {
                var filterChannelMask = _svSensorOutput.ASDU.FilterChannelMask;
                // Index 3 reads bits 6 and 7: a mask of 0b11000000 shifted right by 6 and masked
                // with 3 gives 3.
                return (filterChannelMask >> _svSensorOutput.Index * 2) & 3u;
            }
            set
            {
                var filterMask = _svSensorOutput.ASDU.FilterChannelMask;
                var bitIndex = _svSensorOutput.Index * 2;
                // The service writes value into the two bits starting at bitIndex on the local
                // copy; the model is not touched until the command runs.
                _czgSvService.SetFilterChannelTypeMask(ref filterMask, bitIndex, value);

                // The same filter mask is copied to every reservation ASDU that exists, as with
                // the type masks.
                ExecuteCommand(CZGProperties.ChangingFilterType).Action(() =>
                {
                    _svBlockAsdu.FilterChannelMask = filterMask;
                    if (_svBlockAsdu.ChildReservationSv != null)
                        _svBlockAsdu.ChildReservationSv.FilterChannelMask = filterMask;
                    if (_svBlockAsdu.OwnerReservationSv != null)
                        _svBlockAsdu.OwnerReservationSv.FilterChannelMask = filterMask;
                });
            }
        }

        public IEnumerable<ComboboxItemModel<uint>> FilterChannelTypeItems
        {
            get
            {
                // Values 0 to 3 are the two-bit codes stored per output in FilterChannelMask, in
                // the same order as the labels.
                return new List<ComboboxItemModel<uint>>
                           {
                               new ComboboxItemModel<uint>(Melrevio.CZGWpfPresentation.Properties.Resources.FilterChannelNotUse, 0u),
                               new ComboboxItemModel<uint>(Melrevio.CZGWpfPresentation.Properties.Resources.FilterChannelHighSpeed, 1u),
                               new ComboboxItemModel<uint>(Melrevio.CZGWpfPresentation.Properties.Resources.FilterChannelHigherHarmonic, 2u),
                               new ComboboxItemModel<uint>(Melrevio.CZGWpfPresentation.Properties.Resources.FilterChannelMediumValue, 3u),
                           };
            }
        }

        /// <summary>
        /// Свойство для биндинга к комбобоксу
        /// </summary>
        public string LeastSignificantBitType
        {
            get
            {
                // Whether the derived type is in the service's Amperage set decides which field is
                // shown: LsbI with the current dictionary, otherwise LsbU with the voltage
                // dictionary.
                return _czgSvService.Amperage.Contains(TypeOfIndex)
                    ? _czgSvService.LsbIDictionary[_svSensorOutput.ASDU.LsbI]
                    : _czgSvService.LsbUDictionary[_svSensorOutput.ASDU.LsbU]; 
            }
            set
            {
                // The chosen value is looked up in the same dictionary the getter uses, picked by
                // the same Amperage test, before the command runs.
                var val = _czgSvService.Amperage.Contains(TypeOfIndex)
                    ? _czgSvService.LsbIDictionary[value]
                    : _czgSvService.LsbUDictionary[value];
                // The Amperage test is repeated inside the action, and the value goes to LsbI or
                // LsbU on this ASDU and on each reservation copy that exists.
                ExecuteCommand(CZGProperties.ChangingValueDataSetType).Action(() =>
                                                                              {
                                                                                  if (_czgSvService.Amperage.Contains(TypeOfIndex))
                                                                                  {
                                                                                      _svSensorOutput.ASDU.LsbI = val;
                                                                                      if (_svBlockAsdu.ChildReservationSv != null)
                                                                                          _svBlockAsdu.ChildReservationSv.LsbI = val;
                                                                                      if (_svBlockAsdu.OwnerReservationSv != null)
                                                                                          _svBlockAsdu.OwnerReservationSv.LsbI = val;
                                                                                  }
                                                                                  else
                                                                                  {
                                                                                      _svSensorOutput.ASDU.LsbU = val;
                                                                                      if (_svBlockAsdu.ChildReservationSv != null)
                                                                                          _svBlockAsdu.ChildReservationSv.LsbU = val;
                                                                                      if (_svBlockAsdu.OwnerReservationSv != null)
                                                                                          _svBlockAsdu.OwnerReservationSv.LsbU = val;
                                                                                  }
                                                                              });

                // Runs after the command so other outputs sharing this ASDU can re-read the new
                // LSB through UpdateProperties.
                _updateSensorOutput();
            }
        }

        public List<ComboboxItemModel<string>> LeastSignificantBitTypeItems
        {
            get
            {
                // Outputs outside the Amperage set get one option, taken from key 1 of the voltage
                // dictionary; current outputs get two, keys 1 and 2 of the current dictionary.
                // Each item's text and value are the same string.
                if (!_czgSvService.Amperage.Contains(TypeOfIndex))
                    return new List<ComboboxItemModel<string>>
                               {
                                   new ComboboxItemModel<string>(_czgSvService.LsbUDictionary[1], _czgSvService.LsbUDictionary[1]),
                               };

                return new List<ComboboxItemModel<string>>
                           {
                               new ComboboxItemModel<string>(_czgSvService.LsbIDictionary[1], _czgSvService.LsbIDictionary[1]),
                               new ComboboxItemModel<string>(_czgSvService.LsbIDictionary[2], _czgSvService.LsbIDictionary[2])
                           };
            }
        }

        /// <summary>
        /// Номер выхода
        /// </summary>
        public int Index
        {
            // Index is zero-based in the model; the display adds 1, so output 0 is shown as 1.
            get { return _svSensorOutput.Index + 1; }
        }

        public bool IsConstant
        {
            get 
            {
                // Returns false when the configuration has no data set entry for this ASDU's data
                // set type, whatever the masks hold.
                var dataSetValue = CzgConfig.LZGConfig.SVDataSetValueList.FirstOrDefault(ds => ds.DataSetType == _svSensorOutput.ASDU.DataSetType);
                if (dataSetValue != null)
                {
                    var fullMask = _svSensorOutput.ASDU.FullMask;
                    // Tests this output's bit in FullMask: with Index 2 and FullMask 0b0100 the
                    // result is true, with FullMask 0b0011 it is false.
                    return (fullMask & (1 << _svSensorOutput.Index)) > 0;
                }
                return false;                    
            }
            set
            {                
                // The getter reads FullMask while this setter edits CurrentMask and VoltageMask; a
                // null ASDU makes the setter do nothing.
                if (_svSensorOutput.ASDU == null) return;
                ushort currenMask = _svSensorOutput.ASDU.CurrentMask;
                ushort voltageMask = _svSensorOutput.ASDU.VoltageMask;

                // The service updates both local masks for this output and data set type in a
                // single call, from the requested flag.
                _czgSvService.SetCurrenAndVoltageMask(ref currenMask, ref voltageMask, _svSensorOutput.ASDU.DataSetType, _svSensorOutput.Index, value);

                                // A command is issued only when at least one mask actually
                                // changed, so re-selecting the same value creates no command.
                                if (_svSensorOutput.ASDU.CurrentMask != currenMask ||
                                    _svSensorOutput.ASDU.VoltageMask != voltageMask)
                                {
                                    ExecuteCommand(CZGProperties.SVSensorOutputViewModel_Changing_the_type_of_current_voltage).Action(() =>
                                                                                                                                      {
                                                                                                                                          _svSensorOutput.ASDU.CurrentMask = currenMask;
                                                                                                                                          _svSensorOutput.ASDU.VoltageMask = voltageMask;
                                                                                                                                          if (_svBlockAsdu.ChildReservationSv != null)
                                                                                                                                          {
                                                                                                                                              _svBlockAsdu.ChildReservationSv.CurrentMask = currenMask;
                                                                                                                                              _svBlockAsdu.ChildReservationSv.VoltageMask = voltageMask;
                                                                                                                                          }
                                                                                                                                          if (_svBlockAsdu.OwnerReservationSv != null)
                                                                                                                                          {
                                                                                                                                              _svBlockAsdu.OwnerReservationSv.CurrentMask = currenMask;
                                                                                                                                              _svBlockAsdu.OwnerReservationSv.VoltageMask = voltageMask;
                                                                                                                                          }
                                                                                                                                      });
                                }

                // Raised in every case that passes the null check, even when nothing changed, so
                // the bound control re-reads the getter's value.
                NotifyPropertyChanged("IsConstant");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string ExtRef
        {
            get
            {
                // Shows the path of the first reference only, or an empty string when there are
                // none.
                var extRef = _externalReference.FirstOrDefault();
                return extRef != null ? extRef.Path : string.Empty;
            }
        }

        public ICommand EditExtRefCommand
        {
            get
            {
                // The command opens a selection window seeded with the current reference paths and
                // writes back what the user picked.
                return _editExtRefCommand ??
                       (_editExtRefCommand = new DelegateCommand(() =>
                                                                     {
                                                                         var references = _externalReference.Select(x => x.Path).ToList();
                                                                         var dialog = new ReceiverSelectionWindow(CzgConfig, references);

                                                                         var dr = dialog.ShowDialog();
                                                                         // ShowDialog returns a nullable bool, so both cancel
                                                                         // and a null result leave early; an unchanged
                                                                         // selection, compared in order, is also ignored.
                                                                         if (dr != true || dialog.Result.SequenceEqual(references)) return;

                                                                         // The whole chosen list replaces the references
                                                                         // inside one command, and the summary path is then
                                                                         // refreshed.
                                                                         ExecuteCommand(Resources.Command_EditExtRef).Action(() => _externalReference.SetExtRefs(dialog.Result.ToList()));
                                                                         NotifyPropertyChanged("ExtRef");
                                                                     }));
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string IedName
        {
            // Edits reach every reference in the shared list, not just this output's; after the
            // change the callback is run so the other outputs can refresh.
            get { return _externalReference.IedName; }
            set
            {
                // Equal values return early, so no command is created for a no-op edit.
                if (_externalReference.IedName == value) 
                    return;

                string msg;
                // A null or empty value skips validation and is accepted, which lets the field be
                // cleared; any other value must pass the name check, whose message is shown on
                // failure.
                if (!string.IsNullOrEmpty(value) && !tIEDName.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                // Every reference in the shared list receives the same name inside one command.
                ExecuteCommand(Resources.Сommand_СhangeIedName).Action(() =>
                                                                           {
                                                                               foreach (var externalReference in _allExternalReference)
                                                                               {
                                                                                   externalReference.IedName = value;
                                                                               }
                                                                           });

                // Lets other outputs re-read the new name via UpdateProperties.
                _updateSensorOutput();
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string LdInst
        {
            // Shared like IedName: a valid value is written to every reference, then the callback
            // refreshes the other outputs.
            get { return _externalReference.LdInst; }
            set
            {
                if (_externalReference.LdInst == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tLDInst.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeLdinst).Action(() =>
                                                                          {
                                                                              foreach (var externalReference in _allExternalReference)
                                                                              {
                                                                                  externalReference.LdInst = value;
                                                                              }
                                                                          });

                NotifyPropertyChanged("LdInst");
                _updateSensorOutput();
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string Prefix
        {
            // Unlike the shared fields, this and the following logical-node fields change only
            // this output's reference; empty input is accepted without validation.
            get { return _externalReference.Prefix; }
            set
            {
                if (_externalReference.Prefix == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tPrefix.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangePrefix).Action(() => _externalReference.Prefix = value);
                NotifyPropertyChanged("Prefix");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string LnClass
        {
            // Checked against the logical-node class rule; applies to this output's reference
            // only.
            get { return _externalReference.LnClass; }
            set
            {
                if (_externalReference.LnClass == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tLNClassEnum.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangelnClass).Action(() => _externalReference.LnClass = value);
                NotifyPropertyChanged("LnClass");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string LnInst
        {
            // Checked against the logical-node instance rule; empty or null clears it without
            // validation.
            get { return _externalReference.LnInst; }
            set
            {
                if (_externalReference.LnInst == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tLNInst.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeLnInst).Action(() => _externalReference.LnInst = value);
                NotifyPropertyChanged("LnInst");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string DoName
        {
            // Checked against the full data-object name rule; applies to this output's reference
            // only.
            get { return _externalReference.DoName; }
            set
            {
                if (_externalReference.DoName == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tFullDOName.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeDoName).Action(() => _externalReference.DoName = value);
                NotifyPropertyChanged("DoName");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string DaName
        {
            // Checked against the full attribute name rule; applies to this output's reference
            // only.
            get { return _externalReference.DaName; }
            set
            {
                if (_externalReference.DaName == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tFullAttributeName.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeDaName).Action(() => _externalReference.DaName = value);
                NotifyPropertyChanged("DaName");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string IntAddr
        {
            // Any non-empty text must pass the normalized-string check.
            get { return _externalReference.IntAddr; }
            set
            {
                if (_externalReference.IntAddr == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !normalizedString.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeIntAddr).Action(() => _externalReference.IntAddr = value);
                NotifyPropertyChanged("IntAddr");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string Desc
        {
            // Same normalized-string check as IntAddr; empty input is accepted.
            get { return _externalReference.Desc; }
            set
            {
                if (_externalReference.Desc == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !normalizedString.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeDesc).Action(() => _externalReference.Desc = value);
                NotifyPropertyChanged("Desc");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string ServiceType
        {
            // The only reference field written with no format check; any differing value,
            // including null, goes straight into the command.
            get { return _externalReference.ServiceType; }
            set
            {
                if (_externalReference.ServiceType == value) 
                    return;

                ExecuteCommand(Resources.Сommand_ChangeServiceType).Action(() => _externalReference.ServiceType = value);
                NotifyPropertyChanged("ServiceType");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string SrcLdInst
        {
            // Shared across the whole list like LdInst and checked by the same rule; the callback
            // then refreshes the other outputs.
            get { return _externalReference.SrcLDInst; }
            set
            {
                if (_externalReference.SrcLDInst == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tLDInst.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeSrcLdInst).Action(() =>
                                                                             {
                                                                                 foreach (var externalReference in _allExternalReference)
                                                                                 {
                                                                                     externalReference.SrcLDInst = value;
                                                                                 }
                                                                             });

                NotifyPropertyChanged("SrcLdInst");
                _updateSensorOutput();
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string SrcPrefix
        {
            // Checked by the same prefix rule as Prefix; changes only this output's reference.
            get { return _externalReference.SrcPrefix; }
            set
            {
                if (_externalReference.SrcPrefix == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tPrefix.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeSrcPrefix).Action(() => _externalReference.SrcPrefix = value);
                NotifyPropertyChanged("SrcPrefix");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string SrcLnClass
        {
            // Checked by the logical-node class rule; changes only this output's reference.
            get { return _externalReference.SrcLNClass; }
            set
            {
                if (_externalReference.SrcLNClass == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tLNClassEnum.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeSrcLnClass).Action(() => _externalReference.SrcLNClass = value);
                NotifyPropertyChanged("SrcLnClass");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string SrcLnInst
        {
            // Checked by the logical-node instance rule; changes only this output's reference.
            get { return _externalReference.SrcLNInst; }
            set
            {
                if (_externalReference.SrcLNInst == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tLNInst.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeSrcLnInst).Action(() => _externalReference.SrcLNInst = value);
                NotifyPropertyChanged("SrcLnInst");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string SrcCbName
        {
            // Shared across every reference in the list; a non-empty value must pass the
            // control-block name check, then the callback refreshes the other outputs.
            get { return _externalReference.SrcCBName; }
            set
            {
                if (_externalReference.SrcCBName == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tCBName.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangeSrcCbName).Action(() =>
                                                                             {
                                                                                 foreach (var externalReference in _allExternalReference)
                                                                                 {
                                                                                     externalReference.SrcCBName = value;
                                                                                 }
                                                                             });

                NotifyPropertyChanged("SrcCbName");
                _updateSensorOutput();
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string PLn
        {
            // Checked by the logical-node class rule; after the change both PLn and PServT are
            // raised.
            get { return _externalReference.PLn; }
            set
            {
                if (_externalReference.PLn == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tLNClassEnum.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_CahngePLn).Action(() => _externalReference.PLn = value);
                NotifyPropertyChanged("PLn");
                // PServT is raised together with PLn, PDo and PDa, so its bound field is re-read
                // after each of them changes.
                NotifyPropertyChanged("PServT");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string PDo
        {
            // Checked by the full data-object name rule; raises PServT as well.
            get { return _externalReference.PDo; }
            set
            {
                if (_externalReference.PDo == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tFullDOName.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_CahngePDo).Action(() => _externalReference.PDo = value);
                NotifyPropertyChanged("PDo");
                NotifyPropertyChanged("PServT");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string PDa
        {
            // Checked by the full attribute name rule; raises PServT as well.
            get { return _externalReference.PDa; }
            set
            {
                if (_externalReference.PDa == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tFullAttributeName.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangePDa).Action(() => _externalReference.PDa = value);
                NotifyPropertyChanged("PDa");
                NotifyPropertyChanged("PServT");
            }
        }

        /// <summary>
        /// Свойство для биндинга к формуляру
        /// </summary>
        public string PServT
        {
            // Checked by the full attribute name rule; raises both PDa and PServT after the write.
            get { return _externalReference.PServT; }
            set
            {
                if (_externalReference.PServT == value) 
                    return;

                string msg;
                if (!string.IsNullOrEmpty(value) && !tFullAttributeName.Verify(value, out msg))
                {
                    Common.Common.ShowError(msg);

                    return;
                }

                ExecuteCommand(Resources.Сommand_ChangePDa).Action(() => _externalReference.PServT = value);
                NotifyPropertyChanged("PDa");
                NotifyPropertyChanged("PServT");
            }
        }
    }
}
