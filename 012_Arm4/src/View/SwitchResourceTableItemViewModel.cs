/*
 * Binds one row of a switch resource table, chosen by _index, to editable cells. SwitchValue and
 * SwitchesCount live in the owner's SwitchTable entry, which is replaced whole on each edit. ValA,
 * ValB and ValC are stored per phase in the start switch tables reached through Owner.Owner.Switch
 * for the owner's table type. Setters reject bad input with ValidationException and report each
 * accepted change through NotifyConfigChanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Melrevio.CZGLib.CZG.Switch;

namespace Arm4.View
{
    internal class SwitchResourceTableItemViewModel : ViewModelBase<SwitchResourceTableViewModel>
    {
        private int _index;

        public SwitchTableInfo TableInfo
        {
            get { return Owner.SwitchTable[_index]; }
            // Writes a whole new entry into the owner's table at this row.
            set { Owner.SwitchTable[_index] = value; }
        }

        public double SwitchValue
        {
            get { return TableInfo.SwitchValue; }

            set
            {
                if (value < 0)
                    throw new ValidationException(Cfg.Properties.Resources.ValueNonNegativeNumber);

                TableInfo = new SwitchTableInfo(value, TableInfo.SwitchesCount);
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        public int SwitchesCount
        {
            get { return TableInfo.SwitchesCount; }

            set
            {
                if (value < 0)
                    throw new ValidationException(Cfg.Properties.Resources.ValueNonNegativeNumber);

                // The new count is stored first because the Val setters below check against
                // SwitchesCount; clamping then lowers any phase value above it, e.g. shrinking the
                // count from 5 to 3 turns a ValA of 4 into 3.
                TableInfo = new SwitchTableInfo(TableInfo.SwitchValue, value);
                ValA = Math.Min(value, ValA);
                // Phases B and C are clamped only for three-phase tables; otherwise their getters
                // report 0.
                if (Owner.ThreePhase)
                {
                    ValB = Math.Min(value, ValB);
                    ValC = Math.Min(value, ValC);
                }
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        public int ValA
        {
            get { return Owner.Owner.Switch.GetPhase(0).GetStartSwitchTable(Owner.SwitchTableType)[_index]; }

            set
            {
                // Allowed range is 0 to SwitchesCount inclusive, so a count of 0 allows only 0.
                if (value < 0 || value > SwitchesCount)
                    throw new ValidationException(string.Format(Cfg.Properties.Resources.TheValueMustBeInTheRange, 0, SwitchesCount));

                Owner.Owner.Switch.GetPhase(0).GetStartSwitchTable(Owner.SwitchTableType)[_index] = value;
                OnPropertyChanged("ValA");
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        public int ValB
        {
            // Single-phase tables show 0 here without reading phase 1.
            get { return Owner.ThreePhase ? Owner.Owner.Switch.GetPhase(1).GetStartSwitchTable(Owner.SwitchTableType)[_index] : 0; }

            set
            {
                if (value < 0 || value > SwitchesCount)
                    throw new ValidationException(string.Format(Cfg.Properties.Resources.TheValueMustBeInTheRange, 0, SwitchesCount));

                Owner.Owner.Switch.GetPhase(1).GetStartSwitchTable(Owner.SwitchTableType)[_index] = value;
                OnPropertyChanged("ValB");
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        public int ValC
        {
            get { return Owner.ThreePhase ? Owner.Owner.Switch.GetPhase(2).GetStartSwitchTable(Owner.SwitchTableType)[_index] : 0; }

            set
            {
                if (value < 0 || value > SwitchesCount)
                    throw new ValidationException(string.Format(Cfg.Properties.Resources.TheValueMustBeInTheRange, 0, SwitchesCount));

                Owner.Owner.Switch.GetPhase(2).GetStartSwitchTable(Owner.SwitchTableType)[_index] = value;
                OnPropertyChanged("ValC");
                MainViewModel.Instance.NotifyConfigChanged();
            }
        }

        public SwitchResourceTableItemViewModel(SwitchResourceTableViewModel owner, int pointIndex)
            : base(owner)
        {
            _index = pointIndex;
        }
    }
}
