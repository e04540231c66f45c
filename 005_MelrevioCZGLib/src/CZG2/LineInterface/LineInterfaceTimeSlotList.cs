/*
 * Models the time-slot table of one line interface. Each LineInterfaceTimeSlot holds per-part
 * flags for commands and for first and second reserve commands, plus a telemechanics flag, and
 * LineInterfaceTimeSlotList holds the slots of one line interface. Slots read the part count and
 * the other line interfaces through their owning list's config, so a slot must be in a list before
 * those members are used. CheckedRows and MaxCheckedRow report which slots carry anything, and the
 * indexer flattens a slot into grid columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    public class LineInterfaceTimeSlot : CZGElement<LineInterfaceTimeSlotList>
    {
        public LineInterfaceTimeSlot() 
        {
            Commands_Param = new ObservableCollection<ICzgParameter<bool>>();
            FirstReservCommands_Param = new ObservableCollection<ICzgParameter<bool>>();
            SecondReservCommands_Param = new ObservableCollection<ICzgParameter<bool>>();
            Telemehanic_Param = this.CreateCzgParameter<bool>(false);

            // Each collection gets six flag parameters, all starting as false.
            const int slotCount = 6;
            for (var i = 0; i < slotCount; i++)
            {
                Commands_Param.Add(this.CreateCzgParameter<bool>(false));
                FirstReservCommands_Param.Add(this.CreateCzgParameter<bool>(false));
                SecondReservCommands_Param.Add(this.CreateCzgParameter<bool>(false));
            }
        }

        /// <summary>
        /// Looks the flag up on the general parameters of the configuration's line interface at
        /// this list's index.
        /// </summary>
        public bool IsTimeSlotUpdateSupported { get { return Owner.config.UpaskInterfaceSettings.LineInterfaces[Owner.LineInterfaceIndex].GeneralParams.IsTimeSlotUpdateSupported; } }

        public List<int> CheckedRows 
        { 
            get
            {
                return Owner.CheckedRows;
            }
        }

        public int MaxCheckedRow
        {
            get
            {
                // This is one past the highest slot index that carries anything, or 0 when none
                // does; checked slots 0 and 3 give 4.
                return CheckedRows.Any() ? CheckedRows.Max() + 1 : 0;
            }
        }

        public void SetDefaultSettingsLineInterface()
        {
            // Only the first MaxPartCount entries of each collection are cleared here;
            // telemechanics is reset afterwards.
            var numberOfParts = Owner.config.UpaskInterfaceSettings.MaxPartCount;
            for (var i = 0; i < numberOfParts; i++)
            {
                this.SetCzgParameterValue(Commands_Param[i], false);
                this.SetCzgParameterValue(FirstReservCommands_Param[i], false);
                this.SetCzgParameterValue(SecondReservCommands_Param[i], false);
            }

            Telemehanic = false;
        }
       
        public ICzgParameter<bool> Telemehanic_Param { get; private set; }

        public bool Telemehanic
        {
            get { return this.GetCzgParameterValue(Telemehanic_Param); }
            set { this.SetCzgParameterValue(Telemehanic_Param, value); }
        }

        public ObservableCollection<ICzgParameter<bool>> Commands_Param { get; set; }

        public ObservableCollection<ICzgParameter<bool>> FirstReservCommands_Param { get; set; }

        public ObservableCollection<ICzgParameter<bool>> SecondReservCommands_Param { get; set; }

       
        /// <summary>
        /// The slot carries something: a command of any set or telemechanics (the rows CheckedRows counts).
        /// </summary>
        public bool EnableTransferBslkAuto =>
            Commands_Param.Any(x => x.Value) || FirstReservCommands_Param.Any(x => x.Value) ||
            SecondReservCommands_Param.Any(x => x.Value) || Telemehanic;

        /// <summary>
        /// What the slot is linked to: telemechanics when its telemechanics flag is set, else commands.
        /// </summary>
        public TimeSlotCommandLinkType CommandLinkType => Telemehanic ? TimeSlotCommandLinkType.Telemechanic : TimeSlotCommandLinkType.Commands;

        /// <summary>
        /// Value of the time-slot grid column: 0 the slot number (1-based), 1..MaxPartCount the
        /// commands, MaxPartCount + 1 telemechanics, then the first and the second reserve commands;
        /// null past them.
        /// </summary>
        public object this[int column]
        {
            get
            {
                // With MaxPartCount 6, column 0 is the slot number and columns 1 to 6 are commands
                // 0 to 5. Column 7 is telemechanics, 8 to 13 are first reserve 0 to 5, 14 to 19
                // are second reserve 0 to 5, and 20 or more gives null.
                var parts = Owner.config.UpaskInterfaceSettings.MaxPartCount;
                if (column == 0) return Index + 1;
                if (column <= parts) return Commands_Param[column - 1].Value;
                if (column == parts + 1) return Telemehanic;
                if (column <= 2 * parts + 1) return FirstReservCommands_Param[column - parts - 2].Value;
                if (column <= 3 * parts + 1) return SecondReservCommands_Param[column - 2 * parts - 2].Value;
                return null;
            }
        }
    }

    [Serializable]
    public class LineInterfaceTimeSlotList : CzgElementListComponent2<LineInterfaceTimeSlot>
    {
        public CzgConfig2 config;

        public int LineInterfaceIndex;

        public string ComponentNameLine1 { get { return "DigitalInterfaceUnit_TimeSlotSettingsLineIface1"; } }
        public string ComponentNameLine2 { get { return "DigitalInterfaceUnit_TimeSlotSettingsLineIface2"; } }

        public List<int> CheckedRows { get
        {
            // Builds the list of flagged slot indexes for every line interface in the
            // configuration, then picks this list's entry by LineInterfaceIndex, so that index
            // must be in range.
            return Owner.UpaskInterfaceSettings.LineInterfaces.Select(x => x.TimeSlotParams.Where(slot =>
                                slot.FirstReservCommands_Param.Any(y => y.Value) ||
                                slot.Commands_Param.Any(y => y.Value) ||
                                slot.SecondReservCommands_Param.Any(y => y.Value) ||
                                slot.Telemehanic).Select(y => y.Index).ToList()).ToList()[LineInterfaceIndex];
        }}

        public override string ComponentName
        {
            get { return _ComponentName; }
        }
        public string _ComponentName = string.Empty;


        public int MaxCheckedCommand = 10;

        public LineInterfaceTimeSlotList(CzgConfig2 owner, int lineInterfaceIndex)
            : base(owner)
        {
            // The owner configuration is kept in config so that slots can read the part count and
            // line-interface settings through their list.
            config = owner;
            // Index 0 gets the first line's section name, and any other index gets the second
            // line's.
            _ComponentName = lineInterfaceIndex == 0 ? ComponentNameLine1 : ComponentNameLine2;
            LineInterfaceIndex = lineInterfaceIndex;
        }

        public void SetDefaultSettings()
        {
            foreach (var element in this)
                element.SetDefaultSettingsLineInterface();
        }

        public void Add(LineInterfaceTimeSlot signal)
        {
            base.Add(signal);
        }

        public void AddRange(IList<LineInterfaceTimeSlot> signals)
        {
            // The input is copied to a new list first, then each slot is added in order.
            signals.ToList().ForEach(s => Add(s));
        }

        public void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        public void RemoveAll()
        {
            Clear();
        }
        public void RemoveLast()
        {
            // An empty list is left unchanged.
            if (!this.Any())
                return;
            RemoveAt(Count - 1);
        }
    }
}
