/*
 * Keeps the event log of one switching device and derives from it per-phase operation counts and
 * remaining resource in percent. Assigning the configuration picks the calculation Version.
 * Assigning the device object then collects its phases from the configuration and seeds each
 * phase's counters and resource from stored start values, which is why the constructor sets Config
 * before CZGSwitch. AddEvent appends an event, times it against earlier command and opposite-state
 * events, and for vector 0 updates the phase counters and subtracts a wear share read from the
 * device's On or Off switch table. The Total* properties either sum the phase counters
 * (Sw_1_1_0_0) or replay the vector-0 log grouped by timestamp and state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Switch.Properties;

namespace Melrevio.Switch
{
    /// <summary>
    /// Коммутационный аппарат
    /// </summary>
    public class DeviceSwitch
    {
        /// <summary>
        /// Every event passed to AddEvent, test and non-test alike, in arrival order; the
        /// FindPrevCmd look-backs and the replays in the Total* properties read it.
        /// </summary>
        protected List<SwitchEvent> SwitchEvents = new List<SwitchEvent>();

        /// <summary>
        /// Список фаз КА
        /// </summary>
        private readonly List<SwitchPhaseInfo> _czgSwitchPhases = new List<SwitchPhaseInfo>();

        /// <summary>
        /// Backing field of CZGSwitch; its SwitchTableOff and SwitchTableOn supply the per-point
        /// allowed operation counts used for wear, and its DT1 to DT4 values are applied as
        /// millisecond delays in event timing.
        /// </summary>
        private CZGSwitch _czgSwitch;

        /// <summary>
        /// True while the latest event added was a test event; a non-test event clears it, so the
        /// next test event opens a new test run that empties _testSwitchEvents and zeroes the test
        /// counters.
        /// </summary>
        private bool _testEventGet;

        /// <summary>
        /// Группа событий для тестирования
        /// </summary>
        private readonly List<SwitchEvent> _testSwitchEvents = new List<SwitchEvent>();

        /// <summary>
        /// Конфигурация
        /// </summary>
        private CzgConfigBase _config;
        /// <summary>
        /// Конфигурация
        /// </summary>
        public CzgConfigBase Config
        {
            get { return _config; }
            set
            {
                // Reassigning the same object does nothing, and null clears the configuration but
                // leaves Version as it was.
                if (_config == value) return;
                _config = value;
                if (_config == null) return;
                if (_config.Versions[CZGVersionType.SwReg] < "1.0.0.2")
                    Version = SwitchVersion.Sw_1_0_0_0;
                else if (_config.Versions[CZGVersionType.SwReg] < "1.1.0.0")
                    Version = SwitchVersion.Sw_1_0_0_2;
                else
                    Version = SwitchVersion.Sw_1_1_0_0;

                if (_config.Versions[CZGVersionType.CZG] >= "4.1.0.0")
                    Version = SwitchVersion.Sw_1_1_0_0;
            }
        }

        /// <summary>
        /// Версия библиотеки КА
        /// </summary>
        public SwitchVersion Version = SwitchVersion.Sw_1_0_0_0;

        /// <summary>
        /// Существует ли группа тестовых событий
        /// </summary>
        public bool ExistTestEvents
        {
            // Reflects only the current test run, since AddEvent empties this list when a new run
            // begins.
            get { return _testSwitchEvents.Count > 0; }
        }

        /// <summary>
        /// Событие
        /// </summary>
        public SwitchEvent this[int index]
        {
            get
            {
                // Only the upper bound is checked here; a negative index is rejected by List<T>
                // itself with its own ArgumentOutOfRangeException.
                if (index >= SwitchEvents.Count) throw new ArgumentOutOfRangeException(Resources.DSEventIndexOutOfRange);
                return SwitchEvents[index];
            }
        }

        /// <summary>
        /// Количество событий
        /// </summary>
        public int Count
        {
            get { return SwitchEvents.Count; }
        }

        /// <summary>
        /// Количество срабатываний КА
        /// </summary>
        public int SwitchCount
        {
            get
            {
                // Sums the live counters of all phases, so an operation logged on three phases
                // adds three here, whereas the grouped replay in TotalSwitchCountOff counts
                // simultaneous same-state events once.
                return _czgSwitchPhases.Sum<SwitchPhaseInfo>(switchPhaseInfo => switchPhaseInfo.SwitchOnCount + switchPhaseInfo.SwitchOffCount);
            }
        }

        /// <summary>
        /// Суммарное количество срабатываний на отключение
        /// </summary>
        public int TotalSwitchCountOff
        {
            get
            {
                var switchCountOff = 0;

                // In Sw_1_1_0_0 the per-phase counters kept by AddEvent are the answer; they
                // already start from each phase's stored start count.
                if (Version == SwitchVersion.Sw_1_1_0_0)
                {
                    switchCountOff = _czgSwitchPhases.Count > 0 ? _czgSwitchPhases.Sum<SwitchPhaseInfo>(switchInfo => switchInfo.SwitchOffCount) : 0;
                }
                else
                {
                    // Older versions replay the log instead, taking only non-test events of vector
                    // 0, so events from other vectors are never counted.
                    var uniqueEvents = GetUniqueEvents(false);

                    // Grouping by timestamp and state merges simultaneous same-state events of
                    // different phases: Off on phases 0, 1 and 2 at one instant forms one group
                    // and adds one, not three.
                    var timeEvents = GetSwitchEventsPerUniqueTime(uniqueEvents);

                    // The replay starts from phase 0's start Off count only, not from a sum over
                    // phases.
                    switchCountOff = _czgSwitchPhases.Count > 0 ? _czgSwitchPhases[0].StartSwitchOffCount : 0;

                    for (var i = 0; i < timeEvents.Count; i++)
                    {
                        if (timeEvents[i][0].IsTestEvent)
                            continue;

                        if (timeEvents[i].Count <= 0) continue;
                        // Each group holds events of one state, so its first event decides; Off
                        // adds one and ResetPhase restarts from zero, so a start count of 12
                        // followed by Off, Off, ResetPhase, Off yields 1.
                        switch (timeEvents[i][0].State)
                        {
                            case SwitchState.Off:
                                switchCountOff++;
                                break;
                            case SwitchState.ResetPhase:
                                switchCountOff = 0;
                                break;
                        }
                    }
                }

                return switchCountOff;
            }
        }

        
        /// <summary>
        /// Суммарное количество срабатываний на отключение при тестировании
        /// </summary>
        public int TotalTestSwitchCountOff
        {
            get
            {
                var testSwitchOffCount = 0;

                // Sums every phase's non-test start Off count, then adds each TestOff event found
                // anywhere in the log, across all phases, vectors and test runs, not only the
                // current run.
                if (Version == SwitchVersion.Sw_1_1_0_0)
                {
                    testSwitchOffCount = _czgSwitchPhases.Count > 0 ? _czgSwitchPhases.Sum<SwitchPhaseInfo>(switchInfo => switchInfo.StartSwitchOffCount) : 0;
                    testSwitchOffCount += SwitchEvents.Where<SwitchEvent>(ev => ev.IsTestEvent).Count<SwitchEvent>(e => e.State == SwitchState.TestOff);
                }
                else
                {
                    // Otherwise replays only the current test run held in _testSwitchEvents,
                    // restricted to vector 0 and grouped by time as in the non-test total.
                    var uniqueEvents = GetUniqueEvents(true);

                    var timeEvents = GetSwitchEventsPerUniqueTime(uniqueEvents);

                    // The replay is seeded with phase 0's non-test start Off count.
                    testSwitchOffCount = _czgSwitchPhases.Count > 0 ? _czgSwitchPhases[0].StartSwitchOffCount : 0;

                    for (var i = 0; i < timeEvents.Count; i++)
                    {
                        if (timeEvents[i].Count <= 0) continue;
                        // Only TestOff groups increment and ResetPhase groups zero the tally; any
                        // other state in the run leaves it unchanged.
                        switch (timeEvents[i][0].State)
                        {
                            case SwitchState.TestOff:
                                testSwitchOffCount++;
                                break;
                            case SwitchState.ResetPhase:
                                testSwitchOffCount = 0;
                                break;
                        }
                    }
                }

                return testSwitchOffCount;
            }
        }

        /// <summary>
        /// Суммарное количество срабатываний на включение
        /// </summary>
        public int TotalSwitchCountOn
        {
            get
            {
                var switchCountOn = 0;

                // Same scheme as TotalSwitchCountOff with On in place of Off: summed phase
                // counters in Sw_1_1_0_0, otherwise a grouped replay of non-test vector-0 events
                // seeded with phase 0's start On count.
                if (Version == SwitchVersion.Sw_1_1_0_0)
                {
                    switchCountOn = _czgSwitchPhases.Count > 0 ? _czgSwitchPhases.Sum<SwitchPhaseInfo>(switchInfo => switchInfo.SwitchOnCount) : 0;
                }
                else
                {
                    var uniqueEvents = GetUniqueEvents(false);

                    var timeEvents = GetSwitchEventsPerUniqueTime(uniqueEvents);

                    switchCountOn = _czgSwitchPhases.Count > 0 ? _czgSwitchPhases[0].StartSwitchOnCount : 0;

                    for (var i = 0; i < timeEvents.Count; i++)
                    {
                        if (timeEvents[i][0].IsTestEvent)
                            continue;

                        if (timeEvents[i].Count <= 0) continue;
                        switch (timeEvents[i][0].State)
                        {
                            // An On group adds one and a ResetPhase group restarts from zero, so
                            // On, On, ResetPhase, On yields 1 whatever the start count was.
                            case SwitchState.On:
                                switchCountOn++;
                                break;
                            case SwitchState.ResetPhase:
                                switchCountOn = 0;
                                break;
                        }
                    }
                }

                return switchCountOn;
            }
        }

        /// <summary>
        /// Суммарное количество срабатываний на включении при тестировании
        /// </summary>
        public int TotalTestSwitchCountOn
        {
            get
            {
                var testSwitchCountOn = 0;

                // Mirrors TotalTestSwitchCountOff for TestOn: start On counts of all phases plus
                // every TestOn event anywhere in the log.
                if (Version == SwitchVersion.Sw_1_1_0_0)
                {
                    testSwitchCountOn = _czgSwitchPhases.Count > 0 ? _czgSwitchPhases.Sum<SwitchPhaseInfo>(switchInfo => switchInfo.StartSwitchOnCount) : 0;
                    testSwitchCountOn += SwitchEvents.Where<SwitchEvent>(ev => ev.IsTestEvent).Count<SwitchEvent>(e => e.State == SwitchState.TestOn);
                }
                else
                {
                    var uniqueEvents = GetUniqueEvents(true);

                    var timeEvents = GetSwitchEventsPerUniqueTime(uniqueEvents);

                    // The replay seeds from phase 0's start On count and walks only the current
                    // test run.
                    testSwitchCountOn = _czgSwitchPhases.Count > 0 ? _czgSwitchPhases[0].StartSwitchOnCount : 0;

                    for (var i = 0; i < timeEvents.Count; i++)
                    {
                        if (timeEvents[i].Count <= 0) continue;
                        switch (timeEvents[i][0].State)
                        {
                            case SwitchState.TestOn:
                                testSwitchCountOn++;
                                break;
                            case SwitchState.ResetPhase:
                                testSwitchCountOn = 0;
                                break;
                        }
                    }
                }

                return testSwitchCountOn;
            }
        }

        /// <summary>
        /// Количество срабатываний на отключение
        /// </summary>
        public int SwitchCountOff
        {
            get
            {
                var count = 0;
                // Gives the same figure as the Sw_1_1_0_0 branch of TotalSwitchCountOff, but
                // regardless of Version.
                for (var i = 0; i < _czgSwitchPhases.Count; i++)
                    count += _czgSwitchPhases[i].SwitchOffCount;

                return count;
            }
        }

        /// <summary>
        /// Количество срабатываний на отключение при тестировании
        /// </summary>
        public int TestSwitchCountOff
        {
            get
            {
                var count = 0;
                // Test counters restart at zero with each new test run, on TestResetPhase and in
                // ClearEvents, so this covers only the current run.
                for (var i = 0; i < _czgSwitchPhases.Count; i++)
                    count += _czgSwitchPhases[i].TestSwitchOffCount;

                return count;
            }
        }

        /// <summary>
        /// Количество срабатываний на включение
        /// </summary>
        public int SwitchCountOn
        {
            get
            {
                var count = 0;
                for (var i = 0; i < _czgSwitchPhases.Count; i++)
                    count += _czgSwitchPhases[i].SwitchOnCount;
                return count;
            }
        }

        /// <summary>
        /// Количество срабатываний на включение при тестировании
        /// </summary>
        public int TestSwitchCountOn
        {
            get
            {
                var count = 0;
                for (var i = 0; i < _czgSwitchPhases.Count; i++)
                    count += _czgSwitchPhases[i].TestSwitchOnCount;
                return count;
            }
        }

        /// <summary>
        /// Количество вхолостую отработанных сигналов на отключение
        /// </summary>
        public int IdleSwitchCountOff
        {
            get
            {
                var count = 0;
                // Idle operations are Off events booked outside the per-point lists: outside
                // Sw_1_1_0_0, a value below the lowest table threshold, a negative value or an
                // empty table makes AddEvent count them here; ResetPhase and ClearEvents zero
                // them.
                for (var i = 0; i < _czgSwitchPhases.Count; i++)
                    count += _czgSwitchPhases[i].IdleSwitchOffCount;
                return count;
            }
        }

        /// <summary>
        /// Количество вхолостую отработанных сигналов на отключение при тестировании
        /// </summary>
        public int TestIdleSwitchCountOff
        {
            get
            {
                var count = 0;
                // Test counterpart of the idle count, zeroed by TestResetPhase and ClearEvents but
                // not by the start of a new test run.
                for (var i = 0; i < _czgSwitchPhases.Count; i++)
                    count += _czgSwitchPhases[i].TestIdleSwitchOffCount;
                return count;
            }
        }

        /// <summary>
        /// Количество вхолостую отработанных сигналов на включение
        /// </summary>
        public int IdleSwitchCountOn
        {
            get
            {
                var count = 0;
                for (var i = 0; i < _czgSwitchPhases.Count; i++)
                    count += _czgSwitchPhases[i].IdleSwitchOnCount;
                return count;
            }
        }

        /// <summary>
        /// Количество вхолостую отработанных сигналов на включение при тестировании
        /// </summary>
        public int TestIdleSwitchCountOn
        {
            get
            {
                var count = 0;
                for (var i = 0; i < _czgSwitchPhases.Count; i++)
                    count += _czgSwitchPhases[i].TestIdleSwitchOnCount;
                return count;
            }
        }

        /// <summary>
        /// Список фаз КА
        /// </summary>
        public List<SwitchPhaseInfo> CZGSwitchPhases
        {
            // Returns the live list, so callers see the same phase objects AddEvent updates; the
            // list is rebuilt whenever CZGSwitch changes.
            get { return _czgSwitchPhases; }
        }

        private bool _isPrimary;

        /// <summary>
        /// Признак первичного выключателя/разъединителя
        /// </summary>
        public bool IsPrimary
        {
            get { return _isPrimary; }
            set { _isPrimary = value; }
        }

        /// <summary>
        /// Кз-объект КА
        /// </summary>
        public CZGSwitch CZGSwitch
        {
            get { return _czgSwitch; }
            set
            {
                // Assigning the same object keeps all phase state; any other value, null included,
                // empties the phase list before rebuilding it.
                if (_czgSwitch == value) return;
                _czgSwitch = value;
                _czgSwitchPhases.Clear();
                if (_czgSwitch == null) return;
                // пробегаемся по всем фазам КА и кладем их в список фаз
                if (Config != null)
                    for (var i = 0; i < Config.SwitchPhaseList.Count; i++)
                        if (Config.SwitchPhaseList[i].OwningSwitch == _czgSwitch)
                            _czgSwitchPhases.Add(new SwitchPhaseInfo(Config.SwitchPhaseList[i], 100.0, 100.0, 0, 0, 0, 0));

                // Wear is accumulated per phase as a fraction of one full life: each stored start
                // count at a table point is divided by the number of operations that point allows.
                var wearout = 0.0;
                var offCount = 0;
                var onCount = 0;
                for (var j = 0; j < _czgSwitchPhases.Count; j++)
                {
                    // Reset inside the loop so one phase's totals never carry into the next.
                    wearout = 0.0;
                    offCount = 0;
                    onCount = 0;
                    // Per-point lists are rebuilt so that index k always refers to point k of the
                    // matching table; the test lists get one zero per point.
                    _czgSwitchPhases[j].SwitchOffCounts.Clear();
                    _czgSwitchPhases[j].SwitchOnCounts.Clear();
                    _czgSwitchPhases[j].TestSwitchOffCounts.Clear();
                    _czgSwitchPhases[j].TestSwitchOnCounts.Clear();
                    // SwitchTableOff[index] is read for each stored start value, so the table
                    // needs at least as many points as the phase has stored values.
                    for (int index = 0; index < _czgSwitchPhases[j].SwitchPhase.SwitchStartSwitchesOff.Count; index++)
                    {
                        // 1.0 forces floating division: 500 stored Off operations at a point
                        // allowing 10000 add 0.05 of a life.
                        wearout += 1.0 *
                               _czgSwitchPhases[j].SwitchPhase.SwitchStartSwitchesOff.OldValue(index) /
                               _czgSwitch.SwitchTableOff[index].SwitchesCount;

                        _czgSwitchPhases[j].SwitchOffCounts.Add(
                        _czgSwitchPhases[j].SwitchPhase.SwitchStartSwitchesOff.OldValue(index));
                        offCount += _czgSwitchPhases[j].SwitchPhase.SwitchStartSwitchesOff.OldValue(index);
                        _czgSwitchPhases[j].TestSwitchOffCounts.Add(0);
                    }

                    // Same accumulation for the On side, read against SwitchTableOn.
                    for (var index = 0; index < _czgSwitchPhases[j].SwitchPhase.SwitchStartSwitchesOn.Count; index++)
                    {
                        wearout += 1.0 *
                               _czgSwitchPhases[j].SwitchPhase.SwitchStartSwitchesOn.OldValue(index) /
                               _czgSwitch.SwitchTableOn[index].SwitchesCount;

                        _czgSwitchPhases[j].SwitchOnCounts.Add(
                        _czgSwitchPhases[j].SwitchPhase.SwitchStartSwitchesOn.OldValue(index));
                        onCount += _czgSwitchPhases[j].SwitchPhase.SwitchStartSwitchesOn.OldValue(index);
                        _czgSwitchPhases[j].TestSwitchOnCounts.Add(0);
                    }

                    // With 0.05 from Off and 0.05 from On, StartResource is 100 - 0.1 * 100 = 90
                    // percent and Resource starts equal to it; a wear sum above 1 makes it
                    // negative.
                    _czgSwitchPhases[j].StartResource = 100.0 - wearout * 100.0;
                    _czgSwitchPhases[j].Resource = _czgSwitchPhases[j].StartResource;
                    _czgSwitchPhases[j].StartSwitchOffCount = offCount;
                    _czgSwitchPhases[j].StartSwitchOnCount = onCount;
                    // Test resource does not depend on the stored counts; it comes from the
                    // overridable TestStartResource, 100 by default.
                    _czgSwitchPhases[j].TestStartResource = TestStartResource(j);
                    _czgSwitchPhases[j].TestResource = _czgSwitchPhases[j].TestStartResource;
                    // Live counters start from the stored totals, so SwitchCountOff and the
                    // Sw_1_1_0_0 totals include the stored start values.
                    _czgSwitchPhases[j].SwitchOffCount = offCount;
                    _czgSwitchPhases[j].SwitchOnCount = onCount;
                }
            }
        }

        /// <summary>
        /// Tестовый остаточный ресурс фазы КА
        /// </summary>
        /// <param name="index">Индекс фазы</param>
        protected virtual double TestStartResource(int index)
        {
            // Subclasses may return a per-phase value by index; it is read when the device object
            // is assigned and again by CalcStartTestData at the start of each test run or
            // TestResetPhase.
            return 100.0;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="config">Конфигурация</param>
        /// <param name="czgswitch">Кз-объект КА</param>
        public DeviceSwitch(CzgConfigBase config, CZGSwitch czgswitch)
        {
            // Config must be assigned first: the CZGSwitch setter reads Config.SwitchPhaseList,
            // and with no configuration the device gets no phases.
            Config = config;
            CZGSwitch = czgswitch;
        }

        /// <summary>
        /// Fills timing for On, Off, TestOn and TestOff events after they are appended: Duration is
        /// measured from the matching command, and StateChangeTime is written onto the previous
        /// opposite-state event. Other states are left untouched.
        /// </summary>
        private void OnAddedEvent(SwitchEvent e)
        {
            switch (e.State)
            {
                case SwitchState.On:
                case SwitchState.Off:
                case SwitchState.TestOn:
                case SwitchState.TestOff:
                    {
                        // The command is found by adding the CmdOn bit to this event's state and
                        // matching switch, phase and vector; with no such command Duration keeps
                        // whatever value the event arrived with.
                        var selEvent = FindPrevCmd(e);
                        if (selEvent != null)
                        {
                            int dt1 = 0;
                            if (e.State == SwitchState.Off || e.State == SwitchState.TestOff)
                                dt1 = CZGSwitch.DT1;
                            if (e.State == SwitchState.On || e.State == SwitchState.TestOn)
                                dt1 = CZGSwitch.DT2;
                            // This DateTime has zero ticks, so dt.Ticks is just the delay in
                            // ticks: DT1 for off-type events, DT2 for on-type, taken as
                            // milliseconds.
                            DateTime dt = new DateTime(1, 1, 1, 0, 0, 0, 0);
                            dt = dt.AddMilliseconds(dt1);
                            // Duration is event time minus command time minus the delay, floored
                            // at zero: a command at 0 ms, an Off at 80 ms and DT1 = 50 give 30 ms,
                            // stored as a DateTime of that many ticks.
                            long length = e.Date.Ticks - selEvent.Date.Ticks - dt.Ticks;
                            if (length > 0)
                                e.Duration = new DateTime(length);
                            else
                                e.Duration = new DateTime(0);
                        }
                    }
                    break;
            }
            // Must run after the first switch, because the Duration computed there is part of the
            // span subtracted below.
            switch (e.State)
            {
                case SwitchState.On:
                case SwitchState.Off:
                case SwitchState.TestOn:
                case SwitchState.TestOff:
                    {
                        SwitchEvent lastEvent = null;
                        // The partner is the last event of the opposite state for the same switch,
                        // phase and vector: an Off looks back to the last On, a TestOn to the last
                        // TestOff, and so on.
                        switch (e.State)
                        {
                            case SwitchState.Off:
                                lastEvent = FindPrevCmd(e, SwitchState.On);
                                break;
                            case SwitchState.TestOff:
                                lastEvent = FindPrevCmd(e, SwitchState.TestOn);
                                break;
                            case SwitchState.On:
                                lastEvent = FindPrevCmd(e, SwitchState.Off);
                                break;
                            case SwitchState.TestOn:
                                lastEvent = FindPrevCmd(e, SwitchState.TestOff);
                                break;
                        }
                        if (lastEvent != null)
                        {
                            // Off-type events subtract DT1 + DT3 and on-type ones DT2 + DT4, on
                            // top of the event's own Duration.
                            int dt = 0;
                            if (e.State == SwitchState.Off || e.State == SwitchState.TestOff)
                                dt = CZGSwitch.DT1 + CZGSwitch.DT3;
                            if (e.State == SwitchState.On || e.State == SwitchState.TestOn)
                                dt = CZGSwitch.DT2 + CZGSwitch.DT4;
                            DateTime dt1 = e.Duration;
                            dt1 = dt1.AddMilliseconds(dt);
                            // Example: On at 0 ms, then Off at 1000 ms with Duration 30 ms, DT1 =
                            // 50 and DT3 = 20, gives the On event a StateChangeTime of 1000 - 30 -
                            // 70 = 900 ms; a negative span is stored as zero.
                            long length = e.Date.Ticks - lastEvent.Date.Ticks - dt1.Ticks;
                            if (length > 0)
                                lastEvent.StateChangeTime = new DateTime(length);
                            else
                                lastEvent.StateChangeTime = new DateTime(0);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the latest logged event, or null, whose state equals this event's state combined
        /// with the CmdOn bit and which shares switch number, phase and vector index.
        /// </summary>
        private SwitchEvent FindPrevCmd(SwitchEvent e)
        {
            SwitchEvent result = SwitchEvents.FindLast(ev => (ev.State == (e.State | SwitchState.CmdOn)) && (ev.SwitchNo == e.SwitchNo) && (ev.SwitchPhaseNo == e.SwitchPhaseNo) && (ev.VectorIndex == e.VectorIndex));
            return result;
        }

        /// <summary>
        /// Same backward search with an explicit state, used to find the opposite-state partner.
        /// </summary>
        private SwitchEvent FindPrevCmd(SwitchEvent e, SwitchState state)
        {
            SwitchEvent result = SwitchEvents.FindLast(ev => (ev.State == state) && (ev.SwitchNo == e.SwitchNo) && (ev.SwitchPhaseNo == e.SwitchPhaseNo) && (ev.VectorIndex == e.VectorIndex));
            return result;
        }

        /// <summary>
        /// Добавление события КА в список событий
        /// </summary>
        /// <param name="switchEvent">Событие КА</param>
        public void AddEvent(SwitchEvent switchEvent)
        {
            // A test event arriving when the previous event was not a test event opens a new test
            // run: the run list is emptied, test counters and TestResource are reset, and
            // CalcStartTestData zeroes the per-point test lists.
            if (switchEvent.IsTestEvent)
            {
                if (!_testEventGet)
                {
                    _testSwitchEvents.Clear();
                    for (var i = 0; i < CZGSwitchPhases.Count; i++)
                    {
                        CZGSwitchPhases[i].TestSwitchOffCount = 0;
                        CZGSwitchPhases[i].TestSwitchOnCount = 0;
                        // TestResource takes the current TestStartResource here, before
                        // CalcStartTestData re-reads TestStartResource from the virtual method.
                        CZGSwitchPhases[i].TestResource = CZGSwitchPhases[i].TestStartResource;
                    }
                    CalcStartTestData();
                }

                _testSwitchEvents.Add(switchEvent);
                _testEventGet = true;
            }
            else
                _testEventGet = false;

            // The event is logged before OnAddedEvent, whose look-back searches run over
            // SwitchEvents.
            SwitchEvents.Add(switchEvent);
            OnAddedEvent(switchEvent);

            CZGSwitchTable switchtable;
            // Off-type states, including ResetPhase and TestResetPhase, use the Off table and
            // on-type states the On table; any other state is logged and timed but changes no
            // counter or resource.
            switch (switchEvent.State)
            {
                case SwitchState.Off:
                case SwitchState.CmdOff:
                case SwitchState.ResetPhase:
                case SwitchState.TestOff:
                case SwitchState.TestCmdOff:
                case SwitchState.TestResetPhase:
                    switchtable = _czgSwitch.SwitchTableOff;
                    break;
                case SwitchState.On:
                case SwitchState.CmdOn:
                case SwitchState.TestOn:
                case SwitchState.TestCmdOn:
                    switchtable = _czgSwitch.SwitchTableOn;
                    break;
                default:
                    return;
            }

            // Later steps treat indexes[0] as the point with the lowest threshold and the last
            // index as the highest.
            var indexes = switchtable.GetPointIndexesSortedByCurrentValue();

            // Only vector 0 updates counters and resource; events from other vectors are stored
            // and timed only.
            if (switchEvent.VectorIndex == 0)
            {
                // Ktr is taken from the vector's Transformation, or 1.0 when the phase has no
                // vectors; SwitchPhaseNo is used directly as an index into this device's phase
                // list. Thresholds below are 1000 * SwitchValue / Ktr, so SwitchValue 2 with Ktr
                // 100 gives 20.
                switchEvent.Ktr = CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchPhase.SwitchVectors.Count > 0 ? CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchPhase.SwitchVectors[switchEvent.VectorIndex].Transformation : 1.0;
                // Counters move only when the value reaches the lowest threshold, or always in
                // Sw_1_1_0_0, but in both cases only if the table has points.
                if (switchtable.Count > 0 && (switchEvent.Value >= 1000.0 * switchtable[indexes[0]].SwitchValue / switchEvent.Ktr || Version == SwitchVersion.Sw_1_1_0_0))
                {
                    switch (switchEvent.State)
                    {
                        case SwitchState.Off:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOffCount++;
                            break;
                        case SwitchState.On:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOnCount++;
                            break;
                        // ResetPhase restores this phase's per-point lists to the stored start
                        // values, Resource to StartResource and idle counts to zero; CalcStartData
                        // then rebuilds counts and start resource for every phase from their
                        // per-point lists, so the counters just zeroed end up as the sums of the
                        // start values.
                        case SwitchState.ResetPhase:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOffCount = 0;
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOnCount = 0;
                            for (int index = 0; index < CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchPhase.SwitchStartSwitchesOff.Count; index++)
                                CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOffCounts[index] = CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchPhase.SwitchStartSwitchesOff.OldValue(index);
                            for (int index = 0; index < CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchPhase.SwitchStartSwitchesOn.Count; index++)
                                CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOnCounts[index] = CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchPhase.SwitchStartSwitchesOn.OldValue(index);
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].Resource = CZGSwitchPhases[switchEvent.SwitchPhaseNo].StartResource;
                            switchEvent.RestResource = CZGSwitchPhases[switchEvent.SwitchPhaseNo].StartResource;
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].IdleSwitchOffCount = 0;
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].IdleSwitchOnCount = 0;
                            CalcStartData();
                            break;
                        case SwitchState.TestOff:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestSwitchOffCount++;
                            break;
                        case SwitchState.TestOn:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestSwitchOnCount++;
                            break;
                        // TestResetPhase restores this phase's test counters, TestResource and
                        // test idle counts; CalcStartTestData then zeroes the test counts and
                        // per-point test lists of all phases.
                        case SwitchState.TestResetPhase:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestSwitchOffCount = 0;
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestSwitchOnCount = 0;
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestResource = CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestStartResource;
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestIdleSwitchOffCount = 0;
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestIdleSwitchOnCount = 0;
                            CalcStartTestData();
                            break;
                    }
                }

                // isnointersectiondata collects the share of one full life this event uses and
                // switchpos the table point it is booked to; both stay 0 unless a branch below
                // assigns them.
                var isnointersectiondata = 0.0;
                var ratedvalue = switchEvent.Value;
                // The noise floor is 5 percent of the vector's SensorInputValue, so 200 gives 10.
                // It drops to zero when the lowest threshold already lies at or below it, and
                // always in Sw_1_1_0_0.
                var noise = CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchPhase.SwitchVectors.Count > 0 ? 5.0 * CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchPhase.SwitchVectors[switchEvent.VectorIndex].SensorInputValue / 100.0 : 0.0;
                if (switchtable.Count > 0 && (1000.0 * switchtable[indexes[0]].SwitchValue / switchEvent.Ktr <= noise) || Version == SwitchVersion.Sw_1_1_0_0)
                    noise = 0.0;

                var switchpos = 0;
                // A share is computed only for On, Off, TestOn and TestOff; every other state
                // keeps 0 and point 0.
                if (switchtable.Count > 0 && (switchEvent.State == SwitchState.Off || switchEvent.State == SwitchState.On || switchEvent.State == SwitchState.TestOff || switchEvent.State == SwitchState.TestOn))
                {
                    //сизу только одна точка в таблице
                    if ((switchtable.Count == 1 || switchEvent.State == SwitchState.On && 1000.0 * switchtable[indexes[0]].SwitchValue / switchEvent.Ktr >= ratedvalue) && ratedvalue >= noise)
                    {
                        // A single-point table, or an On event at or below the lowest threshold,
                        // takes the lowest point's share, provided the value is not under the
                        // noise floor.
                        isnointersectiondata = 1.0 / switchtable[indexes[0]].SwitchesCount; // доля износа
                        switchpos = indexes[0];
                    }
                    else
                    {
                        // Any event at or below the lowest threshold and not under the noise floor
                        // also takes the lowest point's share. A value under the floor fails every
                        // branch here, because the floor survives only below the lowest threshold,
                        // and costs nothing.
                        if (1000.0 * switchtable[indexes[0]].SwitchValue / switchEvent.Ktr >= ratedvalue && ratedvalue >= noise)
                        {
                            isnointersectiondata = 1.0 / switchtable[indexes[0]].SwitchesCount; // доля износа
                            switchpos = indexes[0];
                        }
                        else
                        {
                        // At or above the highest threshold the highest point's share is used.
                        if (1000.0 * switchtable[indexes[indexes.Length - 1]].SwitchValue / switchEvent.Ktr <= ratedvalue)
                        {
                            isnointersectiondata = 1.0 / switchtable[indexes[switchtable.Count - 1]].SwitchesCount;
                            switchpos = indexes[switchtable.Count - 1];
                        }
                        else
                        {
                            // Between two points the allowed count is interpolated linearly and
                            // the event is booked to the lower point: thresholds 1000 and 2000
                            // with counts 10000 and 2000 and a value of 1500 give 10000 + 500 *
                            // (2000 - 10000) / 1000 = 6000, a share of 1/6000.
                            for (int i = 0; i < switchtable.Count - 1; i++)
                            {
                                if (1000.0 * switchtable[indexes[i]].SwitchValue / switchEvent.Ktr < ratedvalue &&
                                    1000.0 * switchtable[indexes[i + 1]].SwitchValue / switchEvent.Ktr > ratedvalue)
                                {
                                    var switchesCount = ((ratedvalue - 1000.0 * switchtable[indexes[i]].SwitchValue / switchEvent.Ktr) *
                                        (switchtable[indexes[i + 1]].SwitchesCount -
                                         switchtable[indexes[i]].SwitchesCount) /
                                        (1000.0 * switchtable[indexes[i + 1]].SwitchValue / switchEvent.Ktr -
                                         1000.0 * switchtable[indexes[i]].SwitchValue / switchEvent.Ktr) +
                                        switchtable[indexes[i]].SwitchesCount);
                                    isnointersectiondata = 1.0 / switchesCount;
                                    switchpos = indexes[i];
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Booking to the per-point list needs a non-empty table and a non-negative value
                // at or above the lowest threshold, or Sw_1_1_0_0 alone; otherwise the event
                // counts as idle for its kind. These lists are what CalcStartData and
                // GetSwitchCount later sum.
                if (switchtable.Count > 0 && (switchEvent.Value >= 1000.0 * switchtable[indexes[0]].SwitchValue / switchEvent.Ktr && switchEvent.Value >= 0) || Version == SwitchVersion.Sw_1_1_0_0)
                {
                    switch (switchEvent.State)
                    {
                        case SwitchState.Off:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOffCounts[switchpos] += 1;
                            break;
                        case SwitchState.On:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOnCounts[switchpos] += 1;
                            break;
                        case SwitchState.ResetPhase:
                            break;
                        case SwitchState.TestOff:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestSwitchOffCounts[switchpos] += 1;
                            break;
                        case SwitchState.TestOn:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestSwitchOnCounts[switchpos] += 1;
                            break;
                    }
                }
                else
                {
                    switch (switchEvent.State)
                    {
                        case SwitchState.Off:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].IdleSwitchOffCount += 1;
                            break;
                        case SwitchState.On:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].IdleSwitchOnCount += 1;
                            break;
                        case SwitchState.TestOff:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestIdleSwitchOffCount += 1;
                            break;
                        case SwitchState.TestOn:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestIdleSwitchOnCount += 1;
                            break;
                        case SwitchState.ResetPhase:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].IdleSwitchOffCount = 0;
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].IdleSwitchOnCount = 0;
                            break;
                        case SwitchState.TestResetPhase:
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestIdleSwitchOffCount = 0;
                            CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestIdleSwitchOnCount = 0;
                            break;
                    }
                }


                // A share outside 0 to 1, such as the infinity from a point allowing zero
                // operations or the negative result of a negative interpolated count, is charged
                // as a full 100 percent.
                if (isnointersectiondata < 0 || isnointersectiondata > 1)
                    isnointersectiondata = 1;

                // Any state whose enum value is at least TestOff is handled as a test state: its
                // loss comes off TestResource only and the event gets no snapshot of counters.
                if (switchEvent.State >= SwitchState.TestOff)
                {
                    switchEvent.LostResource = isnointersectiondata * 100;
                    CZGSwitchPhases[switchEvent.SwitchPhaseNo].TestResource -= isnointersectiondata * 100;
                }
                else
                {
                    // Non-test events keep a snapshot of the phase's remaining resource and its
                    // counters as they stand after this operation.
                    switchEvent.LostResource = isnointersectiondata * 100;
                    CZGSwitchPhases[switchEvent.SwitchPhaseNo].Resource -= isnointersectiondata * 100;
                    switchEvent.RestResource = CZGSwitchPhases[switchEvent.SwitchPhaseNo].Resource;
                    switchEvent.SwitchOffCount = CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOffCount;
                    switchEvent.SwitchOnCount = CZGSwitchPhases[switchEvent.SwitchPhaseNo].SwitchOnCount;
                }
            }
        }

        /// <summary>
        /// Очистка списка событий КА
        /// </summary>
        public virtual void ClearEvents()
        {
            // Drops the whole log and the current test run, then returns every phase to its stored
            // start state: counters from the start counts, per-point lists from the stored start
            // values, test and idle counts to zero.
            _testSwitchEvents.Clear();
            SwitchEvents.Clear();
            for (int i = 0; i < _czgSwitchPhases.Count; i++)
            {
                _czgSwitchPhases[i].TestSwitchOffCount = 0;
                _czgSwitchPhases[i].TestSwitchOnCount = 0;
                _czgSwitchPhases[i].TestIdleSwitchOffCount = 0;
                _czgSwitchPhases[i].TestIdleSwitchOnCount = 0;
                _czgSwitchPhases[i].Resource = _czgSwitchPhases[i].StartResource;
                _czgSwitchPhases[i].SwitchOffCount = _czgSwitchPhases[i].StartSwitchOffCount;
                _czgSwitchPhases[i].SwitchOnCount = _czgSwitchPhases[i].StartSwitchOnCount;
                _czgSwitchPhases[i].IdleSwitchOffCount = 0;
                _czgSwitchPhases[i].IdleSwitchOnCount = 0;
                _czgSwitchPhases[i].SwitchOffCounts.Clear();
                _czgSwitchPhases[i].TestSwitchOffCounts.Clear();
                for (int index = 0; index < _czgSwitchPhases[i].SwitchPhase.SwitchStartSwitchesOff.Count; index++)
                {
                    _czgSwitchPhases[i].SwitchOffCounts.Add(_czgSwitchPhases[i].SwitchPhase.SwitchStartSwitchesOff.OldValue(index));
                    _czgSwitchPhases[i].TestSwitchOffCounts.Add(0);
                }
                _czgSwitchPhases[i].SwitchOnCounts.Clear();
                _czgSwitchPhases[i].TestSwitchOnCounts.Clear();
                for (int index = 0; index < _czgSwitchPhases[i].SwitchPhase.SwitchStartSwitchesOn.Count; index++)
                {
                    _czgSwitchPhases[i].SwitchOnCounts.Add(_czgSwitchPhases[i].SwitchPhase.SwitchStartSwitchesOn.OldValue(index));
                    _czgSwitchPhases[i].TestSwitchOnCounts.Add(0);
                }
            }
            // Overwrites the counters, StartResource and Resource of every phase with values
            // derived from the per-point lists just restored.
            CalcStartData();
        }

        private void CalcStartData()
        {
            // For each phase the counters become the sums of its per-point lists, and
            // StartResource becomes 100 minus the wear they represent, with Resource reset to it:
            // Off [500] against 10000 and On [1000] against 20000 give 100 - 5 - 5 = 90.
            for (var i = 0; i < _czgSwitchPhases.Count; i++)
            {
                var val = 0;
                for (var j = 0; j < _czgSwitchPhases[i].SwitchOffCounts.Count; j++)
                    val += _czgSwitchPhases[i].SwitchOffCounts[j];
                _czgSwitchPhases[i].SwitchOffCount = val;
                val = 0;
                for (var j = 0; j < _czgSwitchPhases[i].SwitchOnCounts.Count; j++)
                    val += _czgSwitchPhases[i].SwitchOnCounts[j];
                _czgSwitchPhases[i].SwitchOnCount = val;

                _czgSwitchPhases[i].StartResource = 100.0;
                var totalwearout = 0.0;
                // Entry j of each list is divided by point j of the matching table, so the lists
                // must not be longer than the tables.
                for (var j = 0; j < _czgSwitchPhases[i].SwitchOffCounts.Count; j++)
                    totalwearout += 100.0 * _czgSwitchPhases[i].SwitchOffCounts[j] /
                                    _czgSwitch.SwitchTableOff[j].SwitchesCount;
                for (var j = 0; j < _czgSwitchPhases[i].SwitchOnCounts.Count; j++)
                    totalwearout += 100.0 * _czgSwitchPhases[i].SwitchOnCounts[j] /
                                    _czgSwitch.SwitchTableOn[j].SwitchesCount;
                _czgSwitchPhases[i].StartResource -= totalwearout;

                _czgSwitchPhases[i].Resource = _czgSwitchPhases[i].StartResource;
            }
        }

        private void CalcStartTestData()
        {
            // Zeroes test counts and per-point test lists for every phase, keeping the lists'
            // lengths, and re-reads TestStartResource; TestResource itself is left unchanged here.
            for (var i = 0; i < _czgSwitchPhases.Count; i++)
            {
                _czgSwitchPhases[i].TestSwitchOffCount = 0;
                _czgSwitchPhases[i].TestSwitchOnCount = 0;
                _czgSwitchPhases[i].TestStartResource = TestStartResource(i);

                for (var j = 0; j < _czgSwitchPhases[i].TestSwitchOffCounts.Count; j++)
                    _czgSwitchPhases[i].TestSwitchOffCounts[j] = 0;
                for (var j = 0; j < _czgSwitchPhases[i].TestSwitchOnCounts.Count; j++)
                    _czgSwitchPhases[i].TestSwitchOnCounts[j] = 0;
            }
        }

        /// <summary>
        /// Получить события КА (если передан true получаем события тестирования)
        /// </summary>
        public List<SwitchEvent> GetUniqueEvents(bool istest)
        {
            // Returns a new list each call: for true, the vector-0 events of the current test run;
            // for false, the non-test vector-0 events of the whole log.
            return istest
                       ? _testSwitchEvents.Where(switchEvent => switchEvent.VectorIndex == 0).ToList()
                       : SwitchEvents.Where(
                           switchEvent => switchEvent.VectorIndex == 0 && !switchEvent.IsTestEvent).ToList();
        }

        /// <summary>
        /// Группировка уникальных событий по времени
        /// </summary>
        public List<List<SwitchEvent>> GetSwitchEventsPerUniqueTime(List<SwitchEvent> events)
        {
            // Splits the events into groups that share both timestamp and state, in order of first
            // appearance; command events are left out, each group holds at least one event, and an
            // empty input gives an empty result.
            var timeEvents = new List<List<SwitchEvent>>();
            // criaveEvents remembers events already placed in a group so the rescans below skip
            // them.
            var criaveEvents = new List<SwitchEvent>();
            if (events.Count > 0)
            {
                var time = events[0].Date;
                for (int i = 0; i < events.Count; i++)
                {
                    // Events whose state has the CmdOn bit set are skipped, as are events already
                    // grouped.
                    if ((((ushort)events[i].State & (ushort)SwitchState.CmdOn) > 0) || criaveEvents.Contains(events[i]))
                        continue;

                    time = events[i].Date;
                    var state = events[i].State;
                    // задача взять события для определенного времени 

                    // выберать все события в зависимости о времени
                    var selEvents = new List<SwitchEvent>();
                    // beginidx marks the first event at this timestamp with a different state,
                    // where the scan resumes once this group is closed.
                    var beginidx = -1;
                    // Only consecutive events with exactly the same Date join; equal timestamps
                    // separated by another time form separate groups.
                    while (i < events.Count && events[i].Date == time)
                    {
                        if (events[i].State == state)
                        {
                            selEvents.Add(events[i]);
                            criaveEvents.Add(events[i]);
                        }
                        else if (beginidx == -1)
                            beginidx = i;

                        i++;
                    }
                    timeEvents.Add(selEvents);
                    // The scan resumes at beginidx, or else at the first later timestamp, minus
                    // one to offset the loop's increment; at the end of the list i stays at Count
                    // and the loop ends. Example: Off ph0, On ph1, Off ph2 at t1 then On ph0 at t2
                    // give [Off ph0, Off ph2], [On ph1], [On ph0].
                    if (beginidx >= 0)
                        i = beginidx;

                    if (i < events.Count)
                        i--;
                }
            }

            return timeEvents;
        }

        /// <summary>
        /// Список срабатываний отработанных через контакт/контакты отключения/включения 
        /// </summary>
        /// <param name="pointIndex">Номер точки</param>
        /// <param name="type">Информация о типе таблицы</param>
        public int GetSwitchCount(int pointIndex, SwitchTableInfoType type)
        {
            // Adds the per-point counter at pointIndex across all phases for the chosen table; a
            // negative index, a phase whose list is shorter, or any other table type contributes
            // 0. The lists include the stored start values plus the events AddEvent booked there.
            int result = 0;
            switch (type)
            {
                case SwitchTableInfoType.Off:
                    for (int i = 0; i < _czgSwitchPhases.Count; i++)
                    {
                        if (pointIndex >= 0 && pointIndex < _czgSwitchPhases[i].SwitchOffCounts.Count)
                            result += _czgSwitchPhases[i].SwitchOffCounts[pointIndex];
                    }
                    break;
                case SwitchTableInfoType.On:
                    for (int i = 0; i < _czgSwitchPhases.Count; i++)
                    {
                        if (pointIndex >= 0 && pointIndex < _czgSwitchPhases[i].SwitchOnCounts.Count)
                            result += _czgSwitchPhases[i].SwitchOnCounts[pointIndex];
                    }
                    break;
            }
            return result;
        }
    }
}
