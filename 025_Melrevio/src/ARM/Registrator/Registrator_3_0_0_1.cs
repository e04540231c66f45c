using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.Registrator.RegParser;
using Melrevio.ARMLib.Terminals;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Registrator.TermainalRegistratorReader;

namespace Melrevio.ARM.Registrator
{
    public class Registrator_3_0_0_1 : Registrator_3_0_0_0, IFileWaitObject
    {
        #region Инициализация

        /// <summary>
        /// Null until Handle processes a received file; while it holds events, they take precedence
        /// over OfflineEventList both in filtering and in the online display.
        /// </summary>
        public RegistratorParser Parser;

        #region Внешние свойства и методы для филтра

        public TerminalRegEvent LastReadedEvent { get; set; }
        /// <summary>
        /// Events rebuilt from a local or mailed registrator file by LoadOfflineEvents; filtering
        /// falls back to them when Parser has no events, and the offline display shows them.
        /// </summary>
        private List<TerminalRegEvent> OfflineEventList = new List<TerminalRegEvent>();
        /// <summary>
        /// Result of the last SetEventsByFilter date and group selection, before the channel
        /// visibility check.
        /// </summary>
        private List<TerminalRegEvent> FilteredEventList = new List<TerminalRegEvent>();
        private List<TerminalRegEvent> FilteredVisibleEvents = new List<TerminalRegEvent>();// Только видимые группы из фильтра

        /// <summary>
        /// Максимальное кол-во событий в фильтре, отображаемых в ГУИ
        /// </summary>
        private int _maxFilterCountEvents = 500;

        /// <summary>
        /// Нужно перезаписывать FilterStartIndex или нет, например при смене фильтра, выборке уже отфильтрованных энных по видимости групп
        /// </summary>
        private bool _resetFilterIndex = true;

        public Registrator_3_0_0_1()
        {
            Version = RegVersion.REG_3_0_0_1;
        }
        #endregion

        #endregion

        #region IFileWaitObject addition
        void IFileWaitObject.HandleError(object filetask_)
        {
        }

        /// <summary>
        /// Only a receive-from-server task that is not in the Error state is processed; any other
        /// task returns without changing anything.
        /// </summary>
        void IFileWaitObject.Handle(object filetask_)
        {
            var filetask = filetask_ as FileTask;
            if (filetask == null)
                return;
            if (filetask.State == FileState.Error)
            {
                return;
            }
            var fileoper = filetask.FileOperation;
            if (fileoper != FileOperationType.RecieveFromServ)
                return;
            // Stays 0 when there is no terminal or config; otherwise it comes from a CzgConfig2,
            // or failing that from a CZGConfig cast, which throws InvalidCastException for any
            // other config type.
            var maxSliceSize = 0;
            if (Terminal != null && Terminal.Config != null)
            {
                var cfg2 = Terminal.Config as CzgConfig2;
                maxSliceSize = cfg2 != null ? cfg2.Registrator.MaxSliceSize : ((Melrevio.CZGLib.CZG.CZGConfig)Terminal.Config).Registrator.MaxSliceSize;
            }
            Parser = new RegistratorParser(filetask.DestFileName, maxSliceSize);
            // Without any slice the method returns before clearing InProcess, so the current slice
            // and position stay as they were.
            if (Parser.getOldestSlice() == null)
                return;
            SetCurrentSlice(Parser.getOldestSlice());
            // Continues from the number of events the parser has read, so the current position
            // matches the loaded file.
            CurrentPos = Parser.Readedevents;
            InProcess = false;
        }

        #endregion

        #region Методы для сохранения Ковил

        /// <summary>
        /// Начиная с какого события выводить в ГУИ
        /// </summary>
        public int FilterStartIndex { get; set; }

        /// <summary>
        /// Применить фильтр
        /// </summary>
        /// <param name="fromDT"></param>
        /// <param name="toDT"></param>
        /// <param name="eventGroups"></param>
        public void SetEventsByFilter(DateTime fromDT, DateTime toDT, List<int> eventGroups)
        {
            // eventGroups holds zero-based group numbers while events carry one-based ones
            // (offline events are built as GroupType + 1), hence GroupNo - 1; both date bounds are
            // inclusive and events with an unset date are dropped.
            if (Parser != null && Parser.EventList.Any())
                FilteredEventList =
                    Parser.EventList.Where(
                        regEvent =>
                        eventGroups.Contains(regEvent.GroupNo - 1) && regEvent.Date <= toDT && regEvent.Date >= fromDT &&
                        regEvent.Date != default(DateTime)).ToList();
            else
                // Если файла регистратора нет, то diapazon событий фильтруется из списка загруженных из ковил событий
                FilteredEventList =
                    OfflineEventList.Where(
                        regEvent =>
                        eventGroups.Contains(regEvent.GroupNo - 1) && regEvent.Date <= toDT && regEvent.Date >= fromDT &&
                        regEvent.Date != default(DateTime)).ToList();
            FilteredVisibleEvents = GetFilteredVisibleEvents();
            // Jumps to the last page: with 1200 visible events and a page of 500 the start is 700,
            // and with 300 events it clamps to 0; after paging, the flag is false and the chosen
            // start is kept once.
            if (_resetFilterIndex)
                FilterStartIndex = Math.Max(0, FilteredVisibleEvents.Count - MaxFilterCountEvents);
            UpdateFilterEvents();
            // Restores the default, so only the call right after SetNextEvents or SetPrevEvents
            // keeps the paged start.
            _resetFilterIndex = true;
        }
        /// <summary>
        /// Получаем только видимые в столбце События
        /// </summary>
        /// <returns></returns>
        private List<TerminalRegEvent> GetFilteredVisibleEvents()
        {
            // Только видимые регистраторе в ГУИ события по фильтру
            var visibleEvents = new List<TerminalRegEvent>();
            // Each event is reparsed as RegEvent_3 to find its channel, whose Visible setting
            // decides whether it is kept; events that fail to parse are skipped.
            foreach (var regEvent in FilteredEventList)
            {
                RegEvent_3 regEvent3;
                try
                {
                    regEvent3 = new RegEvent_3(regEvent.getEventVctor().ToArray());
                }
                catch (ARMException)
                {
                    continue;
                }
                // The channel's position in RegDatas is the group's base index plus the event's
                // offset within that group.
                var index = GroupBaseIndex(regEvent3.GroupNo) + regEvent3.Offset;
                if (RegDatas[index].Visible)
                {
                    visibleEvents.Add(regEvent);
                }
            }
            return visibleEvents;
        }

        /// <summary>
        /// Максимальное кол-во событий в фильтре, отображаемых в ГУИ
        /// </summary>
        public int MaxFilterCountEvents
        {
            get { return _maxFilterCountEvents; }
            set
            {
                // Setting the same value skips the recomputation, so the current page is not moved
                // back to the end.
                if (_maxFilterCountEvents == value)
                    return;
                _maxFilterCountEvents = value;
                // A new page size jumps back to the last page and rebuilds the shown events right
                // away.
                FilterStartIndex = Math.Max(FilteredVisibleEvents.Count - _maxFilterCountEvents, 0);
                UpdateFilterEvents();
            }
        }

        public void SetNextEvents()
        {
            _resetFilterIndex = false;
            // Advances one page but never past the last full page: with 1200 events and a page of
            // 500, 0 goes to 500 and 500 goes to 700; with fewer events than a page the start
            // stays 0. Only the index changes; the next SetEventsByFilter call applies it.
            FilterStartIndex = Math.Max(Math.Min(FilteredVisibleEvents.Count - MaxFilterCountEvents, FilterStartIndex + MaxFilterCountEvents), 0);
        }

        public void SetPrevEvents()
        {
            _resetFilterIndex = false;
            // Moves back one page, clamped at 0; for example 700 goes to 200 and 200 goes to 0.
            FilterStartIndex = Math.Max(FilterStartIndex - MaxFilterCountEvents, 0);
        }

        public void UpdateFilterEvents()
        {
            // Если стан онлайн, то из файла выводятся события, а если нет - тогда пробовать выводить сохраненные события из c-файла
            if (Terminal != null && Terminal.WorkMode == ARMLib.Terminals.TerminalE3.TerminalWorkMode.Offline)
            {
                // After each AddEvent, the event at the same position in Events is given the
                // registrator that loaded it and a running index in list order.
                _events.Clear();
                var index = 0;
                foreach (var regEvent in OfflineEventList)
                {
                    AddEvent(regEvent.getEventVctor().ToArray());
                    Events[index].Reg = regEvent.Owner;
                    Events[index].Index = index++;
                }
            }
            else
            {
                // Online, the shown list is rebuilt from all parsed events only when the parser
                // holds some; otherwise the previous events stay.
                if (Parser != null && Parser.EventList.Any())
                {
                    _events.Clear();
                    foreach (var evt in Parser.EventList)
                        AddEvent(evt.getEventVctor().ToArray());
                }
            }
        }

        /// <summary>
        /// Needs Terminal to be set. A copy in the terminal's temp mail directory is preferred over
        /// the local registrator file; the mailed copy is loaded with the last flag true, the local
        /// one with IsPreLoadCalcMeasuring.
        /// </summary>
        public void LoadOfflineEvents()
        {
            if (File.Exists(Terminal.FullLocalRegName) ||
                File.Exists(Path.Combine(Terminal.FullTerminalTempMailDir, Path.GetFileName(Terminal.FullRegName))))
            {
                var termRegistratorIn = new Registrator_3_0_x_x();
                try
                {
                    // конвертируем terminalReg в ком трейд и получаем terminalRegistrator, который будет записан в dat файл
                    if (File.Exists(Path.Combine(Terminal.FullTerminalTempMailDir, Path.GetFileName(Terminal.FullRegName))))
                        termRegistratorIn
                            .Load(Path.Combine(Terminal.FullTerminalTempMailDir, Path.GetFileName(Terminal.FullRegName)),
                                  Path.Combine(Terminal.FullTerminalDir, Features.LzgFileName),
                                  Path.Combine(Terminal.FullTerminalDir, Terminal.ConfigFileName),
                                  (StringBuilder)null, true);
                    else if (File.Exists(Terminal.FullLocalRegName))
                        termRegistratorIn
                            .Load(Terminal.FullLocalRegName,
                                  Path.Combine(Terminal.FullTerminalDir, Features.LzgFileName),
                                  Path.Combine(Terminal.FullTerminalDir, Terminal.ConfigFileName),
                                  (StringBuilder)null, Terminal.IsPreLoadCalcMeasuring);

                    // Cleared only after Load returns, so a failed load logs the message and
                    // leaves the previous offline events in place.
                    OfflineEventList.Clear();
                    if (termRegistratorIn.Slices != null && termRegistratorIn.Slices.Any())
                    {
                        foreach (var evt in termRegistratorIn.Slices)
                        {
                            var dt = evt.DspDateTime;
                            // Each slice becomes one event: the year is stored in one byte as an
                            // offset from 2000, milliseconds as a ushort, and the group type is
                            // shifted to one-based numbering.
                            var termevt = new TerminalRegEvent((byte) dt.Second,
                                                               (byte) dt.Minute,
                                                               (byte) dt.Hour,
                                                               (byte) dt.Day,
                                                               (byte) dt.Month,
                                                               (byte) (dt.Year - 2000),
                                                               (ushort) (dt.Millisecond),
                                                               (ushort) ((int) evt.GroupType + 1),
                                                               evt.BitIndex,
                                                               (ushort) evt.Value,
                                                               termRegistratorIn);
                            OfflineEventList.Add(termevt);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Registratorr.Log.Info(exception.Message);
                }
            }
        }
        #endregion
    }
}
