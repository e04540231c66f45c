/*
 * Builds the view models for the columns of a GOOSE input matrix. Each column stands for one
 * digital block circuit or one virtual analog input, and each group gathers the columns of one
 * block. A column finds the incoming GOOSE packet entries that point at it by scanning the owner's
 * IEC 61850 input settings in UpdateToolTip. That fills the AssignedInGooses text, which the
 * tooltip, the dot flag and the assigned test all read. An active group shows only its assigned
 * columns, so its tooltips must be refreshed before its display list is recomputed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose
{
    /// <summary>
    /// Holds the columns of one block and decides which of them are shown and how wide the group is
    /// drawn.
    /// </summary>
    public class MatrixColumnGroupViewModel : ViewModelBase
    {
        public CzgBlock2 Block { get; private set; }

        /// <summary>
        /// Ширина группы.
        /// </summary>
        public double Width
        {
            // Each displayed column is one font height wide, so three shown columns at height 16
            // give a width of 48.
            get { return DisplayColumns.Count * UserFont.Instance.Height; }
        }

        /// <summary>
        /// Список колонок в группе.
        /// </summary>
        public List<MatrixColumnViewModel> Columns { get; set; }

        public bool IsAnalog { get; private set; }

        /// <summary>
        /// Список отображаемых колонок.
        /// </summary>
        public List<MatrixColumnViewModel> DisplayColumns
        {
            get
            {
                // When active, only columns whose assignment text is non-empty are kept; that text
                // comes from UpdateToolTip, so a column never refreshed counts as unassigned.
                return _isActive ? Columns.Where(c => c.IsAssignedInGoose).ToList() : Columns;
            }
        }

        public string Name
        {
            get
            {
                return Block.Name;
            }
        }

        private bool _isActive = false;

        public MatrixColumnGroupViewModel(CzgBlock2 block, List<MatrixColumnViewModel> columns)
        {
            Block = block;
            Columns = columns;
            // Analog groups are recognised only by the block being a virtual analog input block.
            IsAnalog = block is CzgVirtualAnalogInputBlock;
        }

        public void SetColumns(List<MatrixColumnViewModel> newColumns)
        {
            // No change notification is raised here, so bound views keep the old list until
            // UpdateParameters or UpdateGroup is called.
            Columns = newColumns;
        }

        public void UpdateColumn(MatrixColumnViewModel column)
        {
            var col = Columns.FirstOrDefault(c => c.Equals(column));
            // The refresh is skipped when the column is not in this list or its group label
            // differs from the block name.
            if (col == null || !col.Group.Equals(Name)) return;
            col.UpdateToolTip();
        }

        public void UpdateGroup(bool isActive)
        {
            // Tooltips are rebuilt first because DisplayColumns filters on the assignment text
            // they produce.
            Columns.Each(c => c.UpdateToolTip());
            UpdateParameters(isActive);
        }

        public void UpdateParameters(bool isActive)
        {
            _isActive = isActive;
            // DisplayColumns and Width are computed on read, so raising these two notifications
            // makes the view re-query them with the new filter.
            NotifyPropertyChanged("DisplayColumns");
            NotifyPropertyChanged("Width");
        }

        public void UpdateName()
        {
            NotifyPropertyChanged("Name");
        }
    }

    /// <summary>
    /// One matrix column bound to either a digital circuit or a virtual analog input; the
    /// constructor used decides which field is set and whether IsAnalog is true.
    /// </summary>
    public class MatrixColumnViewModel : ViewModelBase<MatrixInGooseViewModel>
    {
        /// <summary>
        /// Дискретная цепь.
        /// </summary>
        public CzgDigitalBlockCircuit Circuit;

        /// <summary>
        /// Аналоговый вход.
        /// </summary>
        public CzgVirtualAnalogInput AnalogInput;

        public bool IsAnalog;

        public string Group { get; set; }

        /// <summary>
        /// Имя колонки.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Имя изменилось?
        /// Признак того, что имя колонки изменилось.
        /// </summary>
        public bool IsChange
        {
            get
            {
                // True while the editable Name differs from the model's current name.
                return IsAnalog ? AnalogInput.Name != Name : Circuit.Name != Name;
            }
        }

        /// <summary>
        /// Индекс с 1.
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// Высота строки.
        /// </summary>
        public double IndexRowHeight
        {
            get
            {
                return Owner.IndexRowHeight;
            }
        }

        /// <summary>
        /// Всплывающая подсказка.
        /// </summary>
        public string Tooltip
        {
            get
            {
                return Name + AssignedInGooses;                
            }
        }

        /// <summary>
        /// Смещение.
        /// </summary>
        public double X
        {
            get
            {
                // Index starts at 1, so Index 3 at font height 16 gives an offset of 32.
                return (Index - 1) * UserFont.Instance.Height;
            }
        }

        public MatrixColumnViewModel(
            MatrixInGooseViewModel owner, 
            CzgDigitalBlockCircuit circuit,
            string group,
            int index)
            : base(owner)
        {
            Circuit = circuit;
            Index = index;
            Group = group;
        }



        /// <summary>
        /// Sets IsAnalog, so every later read goes through AnalogInput and leaves Circuit null.
        /// </summary>
        public MatrixColumnViewModel(MatrixInGooseViewModel owner, CzgVirtualAnalogInput analogInput, string group, int index) : base(owner)
        {
            IsAnalog = true;
            AnalogInput = analogInput;
            Index = index;
            Group = group;
        }

        /// <summary>
        /// Смещение заголовка задается margin.
        /// </summary>
        public Thickness AssignedInGoosesColumnMargin
        {
            get
            {
                // The offset comes from the column's position in the owner's Columns list, not
                // from Index, so it follows any reordering of that list.
                return new Thickness(Owner.Columns.IndexOf(this) * UserFont.Instance.Height, 0, 0, 0);
            }
        }

        /// <summary>
        /// Смещение группы GOOSE-сигналов.
        /// </summary>
        public Thickness GroupInGoosesColumnMargin
        {
            get
            {
                // Only the bottom margin grows with the font scale: a scale of 2 gives 6.
                return new Thickness(1, 0, 0, 3 * ScaleFromSizeFont.Instance.Scale);
            }
        }

        /// <summary>
        /// Любая цепь назначена в GOOSE.
        /// </summary>
        public bool IsAssignedInGoose
        {
            get
            {
                return GetIsAssignedInGoose();
            }
        }

        /// <summary>
        /// Флаг GOOSE.
        /// </summary>
        public string AssignedInGooseFlag
        {
            get
            {
                return IsAssignedInGoose ? "●" : string.Empty;
            }
        }

        public virtual bool GetIsAssignedInGoose()
        {
            // The base rule treats a column as assigned when UpdateToolTip found at least one
            // matching packet entry.
            return AssignedInGooses.Length > 0;
        }

        /// <summary>
        /// Устройство поддерживает валидность сигналов.
        /// </summary>
        public bool InGooseValiditySupported
        {
            get
            {
                return Owner.Config.InGooseValiditySupported();
            }
        }

        /// <summary>
        /// Rebuilds the assignment text from scratch and reloads Name from the model, which drops
        /// any unsaved name held only in this column.
        /// </summary>
        public virtual void UpdateToolTip(bool notify = true)
        {
            AssignedInGooses = string.Empty;
            PacketSettingsList settings = Owner.Config.Iec61850Settings.InGooseSettings.PacketSettings;
            List<InGoosePacketDataEntry> entries =
                settings.SelectMany(a => a.DataEntries).Where(a => GetBitValue(a) != null).ToList();
            if (InGooseValiditySupported)
                entries.AddRange(
                    settings.Select(x => x.ValiditySignal).Where(x => GetBitValue(x) != null));
            foreach (InGoosePacketDataEntry e in entries)
            {
                string str = string.Empty;
                // Adds one to the entry's index, then the trailing comma and space are cut off
                // below. An entry at index 4 in the packet at index 0 adds a new line reading
                // GOOSE_IN_1: 5.
                str = str + (e.Index + 1) + ", ";
                AssignedInGooses = AssignedInGooses 
                    + Environment.NewLine 
                    + string.Format("GOOSE_IN_{0}: ", e.Owner.Index + 1) 
                    + str.Substring(0, str.Length - 2);
            }
            Name = IsAnalog ? AnalogInput.Name : Circuit.Name;
            // Passing false lets a caller refresh several columns and raise the notifications
            // itself later.
            if (!notify) return;
            UpdateParameters();
        }

        /// <summary>
        /// Returns "1" or "2" for the slot of the entry that refers to this column, or null when
        /// the entry does not refer to it.
        /// </summary>
        public string GetBitValue(InGoosePacketDataEntry entry)
        {
            if (IsAnalog)
            {
                if (AnalogInput != null && entry.Block1 == AnalogInput.Owner
                    && entry.VirtualAnalogInput != null
                    && entry.VirtualAnalogInput.Index + 1 == Index)
                {
                    return "1";
                }
            }
            else if (Circuit != null)
            {
                // Digital bit indexes are compared with Index directly, and slot 1 is tested
                // before slot 2, so an entry matching both reports "1".
                if (entry.Block1 == Circuit.Owner && entry.BitIndex1 == Index)
                    return "1";
                if (entry.Block2 == Circuit.Owner && entry.BitIndex2 == Index)
                    return "2";
            }
            return null;
        }

        public void SetName(string name)
        {
            // Writes the new name to the model only. The column's Name changes when UpdateToolTip
            // reloads it, and until then IsChange reports a difference.
            if (IsAnalog) AnalogInput.Name = name; else Circuit.Name = name;
            NotifyPropertyChanged("Name");
        }

        #region Implementation

        /// <summary>
        /// Empty until the first UpdateToolTip call; each found entry adds a new line to it.
        /// </summary>
        protected string AssignedInGooses = string.Empty;

        protected void UpdateParameters()
        {
            NotifyPropertyChanged("Name");
            NotifyPropertyChanged("AssignedInGooseFlag");
            NotifyPropertyChanged("Tooltip");
            NotifyPropertyChanged("AssignedInGoosesColumnMargin");
            NotifyPropertyChanged("IndexRowHeight");
        }

        #endregion

        #region FirstAssignedInGooseUserCommand

        private DelegateCommand _firstAssignedInGooseUserCommand;
        public DelegateCommand FirstAssignedInGooseUserCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                return _firstAssignedInGooseUserCommand
                    ?? (_firstAssignedInGooseUserCommand = new DelegateCommand(
                        () =>
                        {
                            // Passes this column's circuit to the owner; for an analog column this
                            // passes null.
                            Owner.FirstAssignedDigitalBlockCircuitUser = Circuit; 
                        }));
            }
        }

        public bool FirstAssignedInGooseUserCommandEnabled
        {
            get
            {
                // Offered only for unassigned digital columns and only for the two host
                // application types named here.
                return !IsAssignedInGoose && Circuit != null
                    && (HostApplicationType == HostApplicationType.CzgServ || HostApplicationType == HostApplicationType.Distribution);
            }
        }

        #endregion
    }

    /// <summary>
    /// Column variant that takes its assignment from the circuit's own signal source instead of
    /// scanning the packet settings.
    /// </summary>
    public class MatrixColumnViewModel_5000 : MatrixColumnViewModel
    {
        /// <summary>
        /// Пакет, в котором назначен сигнал.
        /// </summary>
        public InGoosePacketSettings InGoosePacketSettings
        {
            get
            {
                ISignalSource source = Circuit5000.Source;
                // The source is treated as a packet data entry, and the packet that owns it is
                // returned; null when no source is set.
                return source == null ? null : source.As<InGoosePacketDataEntry>().Owner;
            }
        }

        public MatrixColumnViewModel_5000(
            MatrixInGooseViewModel owner,
            CzgDigitalBlockCircuit circuit,
            string group, 
            int index)
            : base(owner, circuit, group, index)
        {

        }

        public MatrixColumnViewModel_5000(
            MatrixInGooseViewModel owner,
            CzgVirtualAnalogInput analogInput, 
            string group, 
            int index)
            : base(owner, analogInput, group, index)
        {

        }

        public CzgReceptBlockCircuit2 Circuit5000
        {
            get
            {
                // Direct cast, so a circuit of another type throws; the analog constructor leaves
                // Circuit null, and the cast then yields null.
                return (CzgReceptBlockCircuit2)Circuit;
            }
        }

        public override bool GetIsAssignedInGoose()
        {
            // Any set source counts as assigned, whatever the packet contents.
            return Circuit5000.Source != null;
        }

        public override void UpdateToolTip(bool notify = true)
        {
            // No text when the source is missing or its second number is negative. Otherwise both
            // numbers are shown as stored, without adding one: 2 and 7 give GOOSE_IN_2: 7.
            AssignedInGooses = Circuit5000.Source == null || Circuit5000.Source.NumberIndex2 < 0
                ? string.Empty
                : Environment.NewLine + string.Format("GOOSE_IN_{0}: {1}", Circuit5000.Source.NumberIndex, Circuit5000.Source.NumberIndex2);
            Name = IsAnalog ? AnalogInput.Name : Circuit.Name;
            if (!notify) return;
            UpdateParameters();
        }
    }
}
