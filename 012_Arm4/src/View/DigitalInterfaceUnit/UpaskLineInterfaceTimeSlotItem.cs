/*
 * Presents one line-interface time slot as a row of bool cells for a view model, mapping a flat
 * column index onto the slot's command, telemechanic and two reserve command parameter arrays.
 * Writes through the indexer change the slot, then raise change notifications on this row and on
 * sibling rows taken from the owner's TimeSlots or SecondTimeSlots list, so bound cells recompute.
 * The enabled properties decide, per cell, whether it can be toggled. They use the slot's checked
 * rows, how many slots already use each command position and whether the line interface supports
 * time slot update.
 */
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.LineInterface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Arm4.View.DigitalInterfaceUnit
{
    class UpaskLineInterfaceTimeSlotItem : ViewModelBase<UpaskLineInterfaceTimeSlotsViewModel>
    {
        public LineInterfaceTimeSlot TimeSlot { get; private set; }
        public int LineInterfaceIndex { get; set; }
        public string LineInterfaceName { get; set; }
        public List<MatrixCommand> UserCommands { get; set; }

        /// <summary>
        /// Width of each command group, which fixes the flat layout. With 6, indices 0–5 are
        /// commands, 6 is telemechanic, 7–12 are first reserve and 13–18 are second reserve.
        /// </summary>
        public int CommandCount = 6;

        public UpaskLineInterfaceTimeSlotItem(UpaskLineInterfaceTimeSlotsViewModel owner, LineInterfaceTimeSlot timeSlot) : base(owner)
        {
            TimeSlot = timeSlot;
            LineInterfaceIndex = TimeSlot.Owner.LineInterfaceIndex;
            // The resource format gets a 1-based number, so interface 0 is shown as 1.
            LineInterfaceName = String.Format(CultureInfo.CurrentCulture, Resources.LineInterface, TimeSlot.Owner.LineInterfaceIndex + 1);
        }

        /// <summary>
        /// Reads a cell by flat index and returns false once TimeSlot is null. With CommandCount 6,
        /// index 9 reads FirstReservCommands_Param[2]. Any index past the second reserve group
        /// falls through to the telemechanic flag.
        /// </summary>
        public bool GetValue(int index)
        {
            if (TimeSlot == null) return false;
            if (index < CommandCount) return TimeSlot.Commands_Param[index].Value;
            if (index == CommandCount) return TimeSlot.Telemehanic;
            if (index.InRange(CommandCount + 1, 2 * CommandCount))
                return TimeSlot.FirstReservCommands_Param[index - CommandCount - 1].Value;
            if (index.InRange(2 * CommandCount + 1, 3 * CommandCount))
                return TimeSlot.SecondReservCommands_Param[index - 2 * CommandCount - 1].Value;
            return TimeSlot.Telemehanic;
        }

        public bool this[int index]
        {
            get
            {
                return GetValue(index);
            }
            set
            {
                // Returning early on an unchanged value skips the notifications and neighbour
                // refreshes for no-op writes.
                if (value == GetValue(index)) return;
                var isTelemehanic = index == CommandCount;
                var isCommand = index < CommandCount;
                var isFirstReserv = index.InRange(CommandCount + 1, 2 * CommandCount);
                var isSecondReserv = index.InRange(2 * CommandCount + 1, 3 * CommandCount);

                // Telemechanic is assigned directly on the slot, while the three command groups go
                // through SetCzgParameterValue. An index outside all groups writes nothing but
                // still raises the notifications below.
                if (isCommand)
                    TimeSlot?.SetCzgParameterValue(TimeSlot?.Commands_Param[index], value);
                else if (isTelemehanic) TimeSlot.Telemehanic = value;
                else if (isFirstReserv)
                    TimeSlot?.SetCzgParameterValue(
                        TimeSlot?.FirstReservCommands_Param[index - CommandCount - 1],
                        value);
                else if (isSecondReserv)
                    TimeSlot?.SetCzgParameterValue(TimeSlot?.SecondReservCommands_Param[index - 2 * CommandCount - 1],
                                           value);

                OnPropertyChanged("CheckedRows");
                OnPropertyChanged("CheckedRows");
                OnPropertyChanged("MaxCheckedRow");
                UpdateProperty();
                // Interface index 0 uses the owner's TimeSlots list; any higher index uses
                // SecondTimeSlots.
                var items = LineInterfaceIndex < 1 ? Owner.TimeSlots : Owner.SecondTimeSlots;

                // In time slot update mode only the rows directly before and after this one are
                // refreshed. The bounds checks keep the first and last slot from reaching outside
                // the list. Otherwise every row in the list is told to recompute the enabled state
                // of the group that changed.
                if (Owner.Config.UpaskInterfaceSettings.LineInterfaces[LineInterfaceIndex].GeneralParams.IsTimeSlotUpdateSupported)
                {
                    if (TimeSlot.Index > 0) items[TimeSlot.Index - 1]?.UpdateProperty();
                    if (TimeSlot.Index < TimeSlot.Owner.Count - 1) items[TimeSlot.Index + 1]?.UpdateProperty();
                }
                else if (isCommand) items.Each(x => x.OnPropertyChanged("CommandsEnabled"));
                else if (isFirstReserv) items.Each(x => x.OnPropertyChanged("FirstReservsEnabled"));
                else if (isSecondReserv) items.Each(x => x.OnPropertyChanged("SecondReservsEnabled"));
                else if (isTelemehanic) items.Each(x => x.OnPropertyChanged("TelemehanicEnabled"));
            }
        }

        /// <summary>
        /// Raises change for all four enabled properties, so the bound view queries each of them
        /// again.
        /// </summary>
        public void UpdateProperty()
        {
            OnPropertyChanged("CommandsEnabled");
            OnPropertyChanged("FirstReservsEnabled");
            OnPropertyChanged("SecondReservsEnabled");
            OnPropertyChanged("TelemehanicEnabled");
        }

        public int Number
        {
            get
            {
                // Falls back to 1 when TimeSlot is null, so Index is then 0.
                return TimeSlot?.Index + 1 ?? 1;
            }
        }

        /// <summary>
        /// Index is 0-based
        /// </summary>
        public int Index
        {
            get
            {
                return Number - 1;
            }
        }

        public bool IsTimeSlotUpdateSupported
        {
            get
            {
                return Owner.Config.UpaskInterfaceSettings.LineInterfaces[LineInterfaceIndex].GeneralParams.IsTimeSlotUpdateSupported;
            }
        }

        public List<int> CheckedRows { get { return TimeSlot.CheckedRows; } }
        public int MaxCheckedRow
        {
            get
            {
                // One past the highest checked row, or 0 when no row is checked; checked rows {0,
                // 2} give 3.
                return CheckedRows.Any() ? CheckedRows.Max() + 1 : 0;
            }
        }

        /// <summary>
        /// Возвращает массив значений доступности команд
        /// Массив валиден, если он передается в тот же поток, в котором создан
        /// </summary>
        public List<bool> CommandsEnabled
        {
            get
            {
                // In time slot update mode, a cell is enabled on the row right after the last
                // checked one, or on the last checked row when the cell is already set so it can
                // be cleared. Otherwise a cell is enabled on any unchecked row, or when it is
                // already set. In both modes an unset cell also needs fewer than MaxCheckedCommand
                // slots already using that command position.
                var isTimeSlotMode = IsTimeSlotUpdateSupported;
                var isPrevRow = Index == MaxCheckedRow - 1;
                var isNotChecked = !CheckedRows.Contains(Index);
                // Counts, for each command position, how many of the owner's slots have it set;
                // the cap above compares against these counts.
                var maxCountList = TimeSlot.Commands_Param.Select((_, index) => TimeSlot.Owner.Count(x => (x.Commands_Param[index].Value))).ToList();

                return TimeSlot.Commands_Param
                    .Select((cmd, index) => ((isTimeSlotMode
                        ? Index == MaxCheckedRow || isPrevRow && cmd.Value
                        : (isNotChecked || cmd.Value))
                    && (cmd.Value || maxCountList[index] < TimeSlot.Owner.MaxCheckedCommand)))
                    .ToList();
            }
        }

        /// <summary>
        /// Возвращает массив значений доступности резервных команд
        /// Массив валиден, если он передается в тот же поток, в котором создан
        /// </summary>
        public List<bool> FirstReservsEnabled
        {
            get
            {
                var isTimeSlotMode = IsTimeSlotUpdateSupported;
                var isPrevRow = Index == MaxCheckedRow - 1;
                var isNotChecked = !CheckedRows.Contains(Index);
                // Applies the same rule as CommandsEnabled to the first reserve group, with the
                // positions enumerated from Commands_Param.
                var maxCountList = TimeSlot.Commands_Param.Select((_, index) => TimeSlot.Owner.Count(x => (x.FirstReservCommands_Param[index].Value))).ToList();
                return TimeSlot.FirstReservCommands_Param
                    .Select((cmd, index) => ((isTimeSlotMode
                        ? Index == MaxCheckedRow || isPrevRow && cmd.Value
                        : (isNotChecked || cmd.Value))
                    && (cmd.Value || maxCountList[index] < TimeSlot.Owner.MaxCheckedCommand)))
                    .ToList();
            }
        }
        
        /// <summary>
        /// Возвращает доступность телемеханики
        /// Возможно она валидна только если она в том же потоке, в котором создана
        /// </summary>
        public bool TelemehanicEnabled
        {
            get
            {
                // Index of the first slot holding telemechanic, or -1 when none does. Only that
                // slot can enable it, or any slot while none is set.
                var checkedTelemehanic = TimeSlot.Owner.FirstOrDefault(x => x.Telemehanic)?.Index ?? -1;
                var isNotChecked = !CheckedRows.Contains(Index);
                return (Index == checkedTelemehanic || checkedTelemehanic < 0)
                    && (IsTimeSlotUpdateSupported
                    ? Index == MaxCheckedRow || TimeSlot.Telemehanic && Index == MaxCheckedRow - 1
                    : isNotChecked || TimeSlot.Telemehanic);
            }
        }
        
        /// <summary>
        /// Возвращает массив значений доступности резервных команд
        /// Массив валиден, если он передается в тот же поток, в котором создан
        /// </summary>
        public List<bool> SecondReservsEnabled
        {
            get
            {
                var isTimeSlotMode = IsTimeSlotUpdateSupported;
                var isPrevRow = Index == MaxCheckedRow - 1;
                var isNotChecked = !CheckedRows.Contains(Index);
                // Applies the same rule to the second reserve group.
                var maxCountList = TimeSlot.Commands_Param.Select((_, index) => TimeSlot.Owner.Count(x => (x.SecondReservCommands_Param[index].Value))).ToList();

                return TimeSlot.SecondReservCommands_Param
                    .Select((cmd, index) => ((isTimeSlotMode
                        ? Index == MaxCheckedRow || isPrevRow && cmd.Value
                        : (isNotChecked || cmd.Value))
                    && (cmd.Value || maxCountList[index] < TimeSlot.Owner.MaxCheckedCommand)))
                    .ToList();
            }
        }

        /// <summary>
        /// Settings entry for this row's line interface, looked up the same way as in
        /// IsTimeSlotUpdateSupported.
        /// </summary>
        public LineInterfaceSettings lineInterface => Owner.Config.UpaskInterfaceSettings.LineInterfaces[LineInterfaceIndex];
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // After the slot is cleared, GetValue returns false and Number returns 1.
            TimeSlot = null;
        }
    }
}
