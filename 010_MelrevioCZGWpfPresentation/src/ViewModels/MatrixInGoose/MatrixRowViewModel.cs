/*
 * Models one row of the incoming-GOOSE matrix. It wraps an InGoosePacketDataEntry and exposes its
 * data type, packet name, default value and external-reference fields for binding. Setters check
 * input with IEC 61850 verifiers, write accepted values through ExecuteCommand, and then raise
 * property-change notifications. The owning MatrixInGooseViewModel supplies the config, the column
 * count and the packet settings, and it is called back on type, name and selection changes.
 * UpdateRow swaps in another entry and re-raises every bound property, so a row object can be
 * reused for different entries.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.Common;
using Melrevio.CZGLib;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose
{
    public class MatrixRowViewModel : ViewModelBase<MatrixInGooseViewModel>
    {
        /// <summary>
        /// Can be null after construction or after UpdateRow; of the members below, only the
        /// DefaultValue getter checks for that.
        /// </summary>
        public InGoosePacketDataEntry DataEntry;
        /// <summary>
        /// Holds one flag per owner column. It is sized from Owner.Columns.Count and is replaced
        /// with an all-false array by ResetArrayChanged.
        /// </summary>
        public bool[] IsChanged;
        /// <summary>
        /// Only the outer array, one slot per column, is created here; each inner array starts as
        /// null.
        /// </summary>
        public bool[][] Values;

        /// <summary>
        /// Captured once in the constructor and used to filter AvailableDataTypes. ToolTip reads
        /// the owner's config version live instead.
        /// </summary>
        private CZGVersion _czgVersion;
        private bool _isSelected;
        private InGoosePacketDataEntryType _dataType;
        private string _packetName;

        private DelegateCommand _editExtRefCommand;
        public int Index { get; set; }
        /// <summary>
        /// The cast applies to the font height before multiplying: index 3 with height 16.5 gives 3
        /// * 16 = 48.
        /// </summary>
        public int Y => Index * (int)UserFont.Instance.Height;
        /// <summary>
        /// Unlike Y, the height is not truncated here: index 3 with height 16.5 gives a top margin
        /// of 50.5.
        /// </summary>
        public Thickness NotAllowedBindingRowMargin => new Thickness(0, Index * UserFont.Instance.Height + 1, 0, 0);

        /// <summary>
        /// Shows the 1-based position and the packet name; for example, Index 0 and name "Trip"
        /// give "1. Trip ". The default-value line is appended only when the entry may link to a
        /// block and the config version is at least 4.5.0.7. For bitstring2 and dps, that line
        /// shows the state label of the stored integer instead of the number.
        /// </summary>
        public string ToolTip => $"{Index + 1}. {PacketName} " + 
            (DataEntry.AllowedLinkToBlock && (Owner.Config.CzgVersion >= "4.5.0.7")
                    ? Environment.NewLine + Properties.Resources.MatrixInGooseViewModel_DefaultValue +
                      (TypeIsBitstring2OrDps ? NameBitString2Default(Convert.ToInt32(DefaultValue)) : DefaultValue)
                    : string.Empty);

        public bool TypeIsBoolOrSps =>
            _dataType == InGoosePacketDataEntryType.@bool || _dataType == InGoosePacketDataEntryType.sps;

        public bool TypeIsFloat => _dataType == InGoosePacketDataEntryType.@float;

        public bool TypeIsBitstring2OrDps => _dataType == InGoosePacketDataEntryType.bitstring2 || _dataType == InGoosePacketDataEntryType.dps;
        public bool TypeIsDps => _dataType == InGoosePacketDataEntryType.dps;

        /// <summary>
        /// True for bool, sps, float, bitstring2 and dps, and false for any other type, such as
        /// none.
        /// </summary>
        public bool IsAllowedBinding => (TypeIsBoolOrSps || TypeIsFloat) || TypeIsBitstring2OrDps;

        /// <summary>
        /// False only for the row whose entry is the packet's validity signal, which is also drawn
        /// on a light-gray background.
        /// </summary>
        public bool IsEnabled => DataEntry != Owner.InGoosePacketSettings.ValiditySignal;

        public bool IsValidity => DataEntry?.IsValidity ?? false;

        public Brush BgBrush => IsEnabled ? Brushes.White : Brushes.LightGray;

        /// <summary>
        /// Shows the path of the first external reference, or empty when the row is the validity
        /// signal or has no references.
        /// </summary>
        public string ExtRef => IsValidity ? string.Empty : DataEntry.ExternalReference.FirstOrDefault()?.Path ?? string.Empty;

        public string PServT => DataEntry.ExternalReference.PServT;

        public Visibility VisibilityByValidity => IsValidity ? Visibility.Hidden : Visibility.Visible;

        public bool IsSelected
        {
            get { return _isSelected; }
            // There is no equality check, so every assignment refreshes the owner's header and
            // sets the grand-owner's buttons from IsEnabled before IsEnabled is re-raised.
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
                Owner.UpdateHeaderName();
                Owner.Owner.SetButtonsEnabled(IsEnabled);
                NotifyPropertyChanged("IsEnabled");
            }
        }

        public string IndName
        {
            get
            {
                // When the config supports in-GOOSE validity, Index is used as is; otherwise
                // numbering is 1-based. For example, Index 2 shows "2" or "3".
                if (DataEntry == DataEntry.Owner.ValiditySignal) return string.Empty;
                return DataEntry.GetOwner<CzgConfig2>()?.InGooseValiditySupported() == true ? Index.ToString() : (Index + 1).ToString();
            }
        }

        public InGoosePacketDataEntryType DataType
        {
            get { return _dataType; }
            set
            {
                // Because of this check, the constructor's first assignment skips the owner call
                // whenever the entry's type equals the field's default (the enum's zero value).
                if (_dataType == value) return;

                // Switching to none is refused while the packet's encoding is fixed and the
                // entry's stored type differs; the error is shown and the row keeps its current
                // type.
                if (DataEntry.DataType != value && Owner.InGoosePacketSettings.FixedEncoding &&
                    value == InGoosePacketDataEntryType.none)
                {
                    Common.Common.ShowError(Properties.Resources.MatrixInGooseViewModel_NotNoteType);
                }
                else
                {
                    _dataType = value;
                    // Passed by ref, so the owner can overwrite _dataType; the notifications below
                    // then report whatever value it left.
                    Owner.СhangeDataType(DataEntry, ref _dataType);

                    NotifyPropertyChanged("DataType");
                    NotifyPropertyChanged("ToolTip");
                    NotifyPropertyChanged("TypeIsBoolOrSps");
                    NotifyPropertyChanged("TypeIsFloat");
                    NotifyPropertyChanged("TypeIsBitstring2OrDps");
                    NotifyPropertyChanged("DefaultValue");
                }

            }
        }

        public string PacketName
        {
            get { return _packetName; }
            set
            {
                // Only a real change reaches the owner. The owner renames the entry first, and
                // then the tooltip and the header are refreshed in that order.
                if (_packetName == value) return;
                _packetName = value;
                NotifyPropertyChanged("PacketName");
                Owner.СhangePacketName(DataEntry, _packetName);
                NotifyPropertyChanged("ToolTip");
                Owner.UpdateHeaderName();
            }
        }


        public IList<InGoosePacketDataEntryType> AvailableDataTypes
        {
            get
            {
                var available = ((InGoosePacketDataEntryType[]) Enum.GetValues(typeof (InGoosePacketDataEntryType)))
                    .Where(a => (a != InGoosePacketDataEntryType.@int) &&
                        !(a == InGoosePacketDataEntryType.bitstring)).ToList();
                if (_czgVersion < "4.5.0.2") available.Remove(InGoosePacketDataEntryType.sps);
                if (_czgVersion < "4.5.0.9") available.Remove(InGoosePacketDataEntryType.dps);
                return available;
            }
        }


        public Object DefaultValue
        {
            get
            {
                // bool and sps yield the stored bool or false, and float yields the stored value
                // or 0d. bitstring2 and dps yield the stored Int32, or 0 when the stored value is
                // not one. Any other type yields null.
                if (DataEntry == null) return null;

                if (TypeIsBoolOrSps)
                    return (DataEntry.DefaultValue as bool?) ?? false;
                if (DataType == InGoosePacketDataEntryType.@float)
                    return DataEntry.DefaultValue ?? 0d;

                return TypeIsBitstring2OrDps ? (DataEntry.DefaultValue is  Int32 ? Convert.ToInt32(DataEntry.DefaultValue.ToString()) : 0) : null;
            }

            set
            {
                // Clearing takes this branch and raises no notification; the notifications below
                // run only on the non-null path.
                if (value == null)
                {
                    DataEntry.DefaultValue = null;
                }
                else
                {
                    if (DataType == InGoosePacketDataEntryType.@float)
                    {
                        float res;
                        // Commas are turned into dots before parsing with the invariant culture,
                        // so either separator is accepted. On failure the stored value
                        // is kept and the allowed range is shown.
                        if (!float.TryParse(value.ToString().Replace(",", "."), NumberStyles.Float,
                                CultureInfo.InvariantCulture, out res))
                        {
                            Common.Common.ShowError(string.Format(Properties.Resources.ValueMustBeInRange, float.MinValue,
                                float.MaxValue));
                            return;
                        }
                        // The parsed float replaces the stored value only after a successful
                        // parse.
                        DataEntry.DefaultValue = res;
                    }
                    else if (TypeIsBitstring2OrDps)
                        DataEntry.DefaultValue = Convert.ToInt32(value);
                    else
                        DataEntry.DefaultValue = value;
                    NotifyPropertyChanged("DefaultValue");
                    NotifyPropertyChanged("ToolTip");
                }
            }
        }
        #region ExtRef

        /// <summary>
        /// Each setter in this region follows the same order. An unchanged value returns at once. A
        /// null or empty value skips verification. Otherwise the matching verifier must accept the
        /// value, or its message is shown and nothing is written. Accepted values go through
        /// ExecuteCommand with a named action. The property is re-raised in every case, so a
        /// rejected entry makes the view re-read the stored value. The IedName getter returns empty
        /// for the validity row.
        /// </summary>
        public string IedName
        {
            get { return IsValidity ? string.Empty : DataEntry.ExternalReference.IedName; }
            set
            {
                if (DataEntry.ExternalReference.IedName == value) return;
                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tIEDName.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_СhangeIedName)
                        .Action(() => { DataEntry.ExternalReference.IedName = value; });
                NotifyPropertyChanged("IedName");
            }
        }

        /// <summary>
        /// The validity row shows an empty LdInst; a value entered here must pass the tLDInst
        /// check.
        /// </summary>
        public string LdInst
        {
            get { return IsValidity ? string.Empty : DataEntry.ExternalReference.LdInst; }
            set
            {
                if (DataEntry.ExternalReference.LdInst == value) return;
                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tLDInst.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeLdinst)
                        .Action(() => { DataEntry.ExternalReference.LdInst = value; });
                NotifyPropertyChanged("LdInst");
            }
        }

        /// <summary>
        /// The validity row shows an empty prefix; a value entered here is checked with tPrefix.
        /// </summary>
        public string Prefix
        {
            get { return IsValidity ? string.Empty : DataEntry.ExternalReference.Prefix; }
            set
            {
                if (DataEntry.ExternalReference.Prefix == value) return;
                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tPrefix.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangePrefix)
                        .Action(() => { DataEntry.ExternalReference.Prefix = value; });
                NotifyPropertyChanged("Prefix");
            }
        }

        /// <summary>
        /// Checked against tLNClassEnum, the same verifier used for SrcLnClass and PLn.
        /// </summary>
        public string LnClass
        {
            get { return IsValidity ? string.Empty : DataEntry.ExternalReference.LnClass; }
            set
            {
                if (DataEntry.ExternalReference.LnClass == value) return;
                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tLNClassEnum.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangelnClass)
                        .Action(() => { DataEntry.ExternalReference.LnClass = value; });
                NotifyPropertyChanged("LnClass");
            }
        }

        /// <summary>
        /// The validity row shows an empty LnInst; a value entered here is checked with tLNInst.
        /// </summary>
        public string LnInst
        {
            get { return IsValidity ? string.Empty : DataEntry.ExternalReference.LnInst; }
            set
            {
                if (DataEntry.ExternalReference.LnInst == value) return;

                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tLNInst.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeLnInst)
                        .Action(() => { DataEntry.ExternalReference.LnInst = value; });
                NotifyPropertyChanged("LnInst");
            }
        }

        /// <summary>
        /// Unlike the fields above, DoName is shown even for the validity row.
        /// </summary>
        public string DoName
        {
            get { return DataEntry.ExternalReference.DoName; }
            set
            {
                if (DataEntry.ExternalReference.DoName == value) return;

                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tFullDOName.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeDoName)
                        .Action(() => { DataEntry.ExternalReference.DoName = value; });
                NotifyPropertyChanged("DoName");
            }
        }

        public string DaName
        {
            get { return DataEntry.ExternalReference.DaName; }
            set
            {
                if (DataEntry.ExternalReference.DaName == value) return;

                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tFullAttributeName.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeDaName)
                        .Action(() => { DataEntry.ExternalReference.DaName = value; });
                NotifyPropertyChanged("DaName");
            }
        }


        /// <summary>
        /// IntAddr and Desc are only required to pass the normalizedString check.
        /// </summary>
        public string IntAddr
        {
            get { return DataEntry.ExternalReference.IntAddr; }
            set
            {
                if (DataEntry.ExternalReference.IntAddr == value) return;
                string text;
                if (!string.IsNullOrEmpty(value
                         ) && !IEC61850.Types.Veryfyers.normalizedString.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeIntAddr)
                        .Action(() => { DataEntry.ExternalReference.IntAddr = value; });
                NotifyPropertyChanged("IntAddr");
            }
        }

        public string Desc
        {
            get { return DataEntry.ExternalReference.Desc; }
            set
            {
                if (DataEntry.ExternalReference.Desc == value) return;

                string text;

                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.normalizedString.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeDesc)
                        .Action(() => { DataEntry.ExternalReference.Desc = value; });
                NotifyPropertyChanged("Desc");
            }
        }

        /// <summary>
        /// This setter has no verification step: any changed value, including null, is written
        /// through the command.
        /// </summary>
        public string ServiceType
        {
            get { return IsValidity ? string.Empty : DataEntry.ExternalReference.ServiceType; }
            set
            {
                if (DataEntry.ExternalReference.ServiceType == value) return;
                ExecuteCommand(Resources.Сommand_ChangeServiceType)
                    .Action(() => { DataEntry.ExternalReference.ServiceType = value; });
                NotifyPropertyChanged("ServiceType");
            }
        }


        /// <summary>
        /// The source fields below are always shown, and each reuses the verifier of its non-source
        /// counterpart.
        /// </summary>
        public string SrcLdInst
        {
            get { return DataEntry.ExternalReference.SrcLDInst; }
            set
            {
                if (DataEntry.ExternalReference.SrcLDInst == value) return;

                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tLDInst.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeSrcLdInst)
                        .Action(() => { DataEntry.ExternalReference.SrcLDInst = value; });
                NotifyPropertyChanged("SrcLdInst");
            }
        }

        public string SrcPrefix
        {
            get { return DataEntry.ExternalReference.SrcPrefix; }
            set
            {
                if (DataEntry.ExternalReference.SrcPrefix == value) return;
                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tPrefix.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeSrcPrefix)
                        .Action(() => { DataEntry.ExternalReference.SrcPrefix = value; });
                NotifyPropertyChanged("SrcPrefix");
            }
        }

        public string SrcLnClass
        {
            get { return DataEntry.ExternalReference.SrcLNClass; }
            set
            {
                if (DataEntry.ExternalReference.SrcLNClass == value) return;
                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tLNClassEnum.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeSrcLnClass)
                        .Action(() => { DataEntry.ExternalReference.SrcLNClass = value; });
                NotifyPropertyChanged("SrcLnClass");
            }
        }

        public string SrcLnInst
        {
            get { return DataEntry.ExternalReference.SrcLNInst; }
            set
            {
                if (DataEntry.ExternalReference.SrcLNInst == value) return;

                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tLNInst.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeSrcLnInst)
                        .Action(() => { DataEntry.ExternalReference.SrcLNInst = value; });
                NotifyPropertyChanged("SrcLnInst");
            }
        }

        /// <summary>
        /// Checked with tCBName before it is written.
        /// </summary>
        public string SrcCbName
        {
            get { return DataEntry.ExternalReference.SrcCBName; }
            set
            {
                if (DataEntry.ExternalReference.SrcCBName == value) return;

                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tCBName.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                    ExecuteCommand(Resources.Сommand_ChangeSrcCbName)
                        .Action(() => { DataEntry.ExternalReference.SrcCBName = value; });
                NotifyPropertyChanged("SrcCbName");
            }
        }

        public string PLn
        {
            get { return DataEntry.ExternalReference.PLn; }
            set
            {
                if (DataEntry.ExternalReference.PLn == value) return;

                string text;
                if (!string.IsNullOrEmpty(value) 
                    && !IEC61850.Types.Veryfyers.tLNClassEnum.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                ExecuteCommand(Resources.Сommand_CahngePLn).Action(() => { DataEntry.ExternalReference.PLn = value; });
                // PServT is re-raised along with PLn, PDo and PDa, so the view refreshes it after
                // any of these edits.
                NotifyPropertyChanged("PLn");
                NotifyPropertyChanged("PServT");
            }
        }

        public string PDo
        {
            get { return DataEntry.ExternalReference.PDo; }
            set
            {
                if (DataEntry.ExternalReference.PDo == value) return;

                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tFullDOName.Verify(value, out text))
                    Common.Common.ShowError(text);
                else
                ExecuteCommand(Resources.Сommand_CahngePDo).Action(() => { DataEntry.ExternalReference.PDo = value; });
                NotifyPropertyChanged("PDo");
                NotifyPropertyChanged("PServT");
            }
        }

        public string PDa
        {
            get { return DataEntry.ExternalReference.PDa; }
            set
            {
                if (DataEntry.ExternalReference.PDa == value) return;

                string text;
                if (!string.IsNullOrEmpty(value)
                    && !IEC61850.Types.Veryfyers.tFullAttributeName.Verify(value, out text))
                    Common.Common.ShowError(text);
                else 
                    ExecuteCommand(Resources.Сommand_ChangePDa).Action(() => { DataEntry.ExternalReference.PDa = value; });
                NotifyPropertyChanged("PDa");
                NotifyPropertyChanged("PServT");
            }
        }

        /// <summary>
        /// The command is created on first use and then reused. The dialog starts from the current
        /// reference paths. A confirmed result that differs in content or order, such as [A,B]
        /// becoming [B,A], replaces all references through one command. A cancelled dialog or an
        /// identical list only asks the owner to refresh.
        /// </summary>
        public ICommand EditExtRef =>
            _editExtRefCommand ?? (_editExtRefCommand =
                new DelegateCommand(() =>
                {
                    var dialog =
                        new ReceiverSelectionWindow(Owner.Config, DataEntry.ExternalReference.Select(x => x.Path).ToList());
                    var resultDialog = dialog.ShowDialog();
                    if (resultDialog == true &&
                        !dialog.Result.SequenceEqual(DataEntry.ExternalReference.Select(x => x.Path).ToList()))
                    {
                        ExecuteCommand(Resources.Command_EditExtRef).Action(() =>
                        {
                            DataEntry.ExternalReference.SetExtRefs(dialog.Result.ToList());
                        });
                        NotifyPropertyChanged("ExtRef");
                    }
                    else
                    {
                        Owner.OnUpdate();
                    }

                }));
        #endregion


        /// <summary>
        /// IsChanged and Values are sized from Owner.Columns.Count, which depends on the base
        /// constructor setting Owner first. CommandManager is taken from the owner. With a null
        /// entry, construction stops before DataType and PacketName run their setters, so the owner
        /// is not called.
        /// </summary>
        public MatrixRowViewModel(MatrixInGooseViewModel owner, InGoosePacketDataEntry dataEntry, int index) : base(owner)
        {
            CommandManager = owner.CommandManager;
            IsChanged = new bool[Owner.Columns.Count];
            Values = new bool[IsChanged.Length][];
            Index = index;
            DataEntry = dataEntry;
            _czgVersion = owner.Config.CzgVersion;
            if (dataEntry == null) return;
            DataType = dataEntry.DataType;
            PacketName = dataEntry.PacketName;
        }

        /// <summary>
        /// Values is left as it is; only the flags are reallocated, to the current column count.
        /// </summary>
        public void ResetArrayChanged()
        {
            IsChanged = new bool[Owner.Columns.Count];
        }

        /// <summary>
        /// Maps states 0 to 3 to their resource labels; any other number gives an empty string.
        /// </summary>
        private string NameBitString2Default(int index)
        {
            switch (index)
            {
                case 0:
                    return Properties.Resources.Bitstring2State0;
                case 1:
                    return Properties.Resources.Bitstring2State1;
                case 2:
                    return Properties.Resources.Bitstring2State2;
                case 3:
                    return Properties.Resources.Bitstring2State3;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A null entry clears the selection through the IsSelected setter, which also calls the
        /// owner. Otherwise DataType and PacketName go through their setters, which only notify on
        /// a change. Every other bound property is then re-raised by name, because they all read
        /// from the replaced entry.
        /// </summary>
        public void UpdateRow(InGoosePacketDataEntry dataEntry)
        {
            DataEntry = dataEntry;
            NotifyPropertyChanged("DataEntry");
            if (dataEntry == null)
            {
                IsSelected = false;
            }
            else
            {
                DataType = dataEntry.DataType;
                PacketName = dataEntry.PacketName;
                foreach (var name in new[]
                         {
                             "ToolTip", "DefaultValue", "IsEnabled", "IsValidity", "BgBrush", "ExtRef", "PServT",
                             "VisibilityByValidity", "IndName", "IedName", "LdInst", "Prefix", "LnClass", "LnInst",
                             "DoName", "DaName", "IntAddr", "Desc", "ServiceType", "SrcLdInst", "SrcPrefix",
                             "SrcLnClass", "SrcLnInst", "SrcCbName", "PLn", "PDo", "PDa"
                         })
                    NotifyPropertyChanged(name);
            }
        }
    }
}
