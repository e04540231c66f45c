/*
 * Part of the logic elements editor that turns user edits into undoable commands, reorders
 * elements within the current tab, and parses grid cell input. Property changes and moves are
 * wrapped in ExecuteCommand so each one runs as a named command. Moves only count elements that
 * pass LogicElementAllowedForCurrentTab, so neighbours are looked up in the displayed list and not
 * the full collection. Each completed move flags the document's logic scheme as changed, and the
 * batch methods then call UpdateView. Collection events are subscribed in OnWiringCzgEvents and
 * removed in OnUnwiringCzgEvents, and additions or removals request a refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.UUtils;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGForms
{
    public partial class LogicElementsEditor2 : CzgDocumentView2
    {
        #region Methods

        private void ChangeBelonging(CzgLogicElement2 logicElement, Belonging value)
        {
            // Returns early when the value is unchanged, so no command is executed for a no-op
            // edit.
            if (logicElement.Belonging == value)
                return;
            ExecuteCommand(Resources.LogicElementsEditor2_ChangeBelonging_Изменение_принадлежности_элемента).Action(
                () => logicElement.Belonging = value);
        }

        private void ChangeLogicElementMinSettingValue(CzgLogicElement2 logicElement, double newValue)
        {
            // Unlike ChangeBelonging, there is no equality check, so a command runs even when the
            // new value equals the old one. Minimum, maximum and the LAPNU flag all use the same
            // command label.
            ExecuteCommand(Resources.LogicElementsEditor2_ChangeLogicElementSettingValue,
                    () =>
                    {
                        logicElement.MinSettingValue = newValue;
                    });
        }

        private void ChangeLogicElementMaxSettingValue(CzgLogicElement2 logicElement, double newValue)
        {
            ExecuteCommand(Resources.LogicElementsEditor2_ChangeLogicElementSettingValue,
                    () =>
                    {
                        logicElement.MaxSettingValue = newValue;
                    });
        }

        private void ChangeLogicElementEnableInLAPNUValue(CzgLogicElement2 logicElement, bool newValue)
        {
            ExecuteCommand(Resources.LogicElementsEditor2_ChangeLogicElementSettingValue,
                    () =>
                    {
                        logicElement.EnableInLAPNU = newValue;
                    });
        }

        private void MoveLogicElementsUp(IList<CzgLogicElement2> logicElements)
        {
            if (logicElements == null)
                throw new ArgumentNullException("logicElements");
            if (!logicElements.Any())
                return;

            // Ascending Index order handles the top-most selected element first. Only that element
            // is checked against the top of the displayed list below.
            var selectedElems = logicElements
            .OrderBy(item => item.Index)
            .ToList();

            var displayedElems = LogicElements
            .Where(LogicElementAllowedForCurrentTab).ToList();

            // If the top-most selected element is already first on screen, nothing moves, so a
            // selected block keeps its shape instead of being compressed. The Count check keeps
            // displayedElems[0] from failing on an empty tab.
            if (LogicElements.Contains(selectedElems[0])
                && displayedElems.Count != 0
                && selectedElems[0] != displayedElems[0])
            {
                // The sorted list is passed as a command argument, and the action moves each
                // element one displayed position up. Elements that cannot move are skipped inside
                // MoveElementUp.
                ExecuteCommand(Resources.LogicElementsEditor2_MoveLogicElementsUp_Перемещение_логических_элементов_вверх_)
                .WithArguments(new { movingCzgLogicElements = selectedElems })
                .Action(args =>
                        {
                            foreach (var czgDt in args.movingCzgLogicElements)
                            {
                                MoveElementUp(czgDt);
                            }
                        });
                UpdateView();
            }
        }

        private void MoveLogicElementsDown(IEnumerable<CzgLogicElement2> czgLogicElements)
        {
            if (czgLogicElements == null)
                throw new ArgumentNullException("czgLogicElements");
            // Reuses the argument if it is already a list, so the sequence is not enumerated
            // twice.
            var logicElements = czgLogicElements as IList<CzgLogicElement2> ?? czgLogicElements.ToList();
            if (!logicElements.Any())
                return;

            // Descending order handles the bottom-most element first, mirroring
            // MoveLogicElementsUp.
            var selectedElems = logicElements
            .OrderByDescending(item => item.Index)
            .ToList();

            var displayedElems = LogicElements
            .Where(LogicElementAllowedForCurrentTab).ToList();

            if (LogicElements.Contains(selectedElems[0])
                && selectedElems[0] != displayedElems.Last())
            {
                ExecuteCommand(Resources.LogicElementsEditor2_MoveLogicElementsDown_Перемещение_логических_элементов_вниз_)
                 .WithArguments(new { movingCzgLogicElements = selectedElems })
                 .Action(args =>
                         {
                             foreach (var czgDt in args.movingCzgLogicElements)
                             {
                                 MoveElementDown(czgDt);
                             }
                         });
                UpdateView();
            }
        }

        private void MoveDtElementsToProtect(IEnumerable<CzgLogicElement2> dtElements)
        {
            if (dtElements == null)
                throw new ArgumentNullException("dtElements");
            var logicElements = dtElements as IList<CzgLogicElement2> ?? dtElements.ToList();
            if (!logicElements.Any())
                return;

            // Each element is moved independently next to its protect group. Elements without a
            // group, or already inside their group's run, are left in place by MoveDtToProtect.
            ExecuteCommand(Resources.LogicElementsEditor2_MoveDtElementsToProtect_Переместить_к_защите)
            .WithArguments(new { dtElements = logicElements })
            .Action(args =>
                    {
                        foreach (var czgDt in args.dtElements)
                        {
                            MoveDtToProtect(czgDt);
                        }
                    });
            UpdateView();
        }

        #endregion // Methods

        #region Czg Events stuff

        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();
            // Handlers are attached after the base wiring and detached before the base unwiring,
            // in mirror order.
            LogicElements.LogicElementAdded += LogicElements_LogicElementAdded;
            LogicElements.LogicElementRemoved += LogicElements_LogicElementRemoved;
            LogicElements.LogicElementSettingValueChanged += LogicElements_LogicElementSettingValueChanged;
            LogicElements.LogicElementTypeChanged += LogicElements_LogicElementTypeChanged;
        }

        protected override void OnUnwiringCzgEvents()
        {
            LogicElements.LogicElementAdded -= LogicElements_LogicElementAdded;
            LogicElements.LogicElementRemoved -= LogicElements_LogicElementRemoved;
            LogicElements.LogicElementSettingValueChanged -= LogicElements_LogicElementSettingValueChanged;
            LogicElements.LogicElementTypeChanged -= LogicElements_LogicElementTypeChanged;
            base.OnUnwiringCzgEvents();
        }

        void LogicElements_LogicElementAdded(object sender, CzgElementEventArgs<CzgLogicElement2> e)
        {
            // Adding or removing an element changes which rows exist, so the view is asked to
            // refresh.
            RequestUpdateView();
        }

        void LogicElements_LogicElementRemoved(object sender, CzgElementEventArgs<CzgLogicElement2> e)
        {
            RequestUpdateView();
        }

        void LogicElements_LogicElementSettingValueChanged(object sender, CzgElementEventArgs<CzgLogicElement2> e)
        {
        }

        void LogicElements_LogicElementTypeChanged(object sender, CzgElementEventArgs<CzgLogicElement2> e)
        {
        }

        #endregion // Czg Events stuff

        #region Move Element methods
        private void MoveElementUp(CzgLogicElement2 czgDt)
        {
            // The displayed list is rebuilt on every call because earlier moves in the same batch
            // have already changed the order.
            var displayedElems = LogicElements
            .Where(LogicElementAllowedForCurrentTab).ToList();

            var idx = displayedElems.IndexOf(czgDt);

            // An index of 0 means the element is already first. An index of -1 means it is not
            // shown in the current tab, and in both cases nothing moves.
            if (idx <= 0) return;

            // The element is given the Index of its displayed neighbour above, which may not be
            // Index minus one when hidden elements lie between them.
            MoveElement(czgDt, displayedElems[idx - 1].Index);
        }

        private void MoveElementDown(CzgLogicElement2 czgDt)
        {
            var displayedElems = LogicElements
            .Where(LogicElementAllowedForCurrentTab).ToList();

            var idx = displayedElems.IndexOf(czgDt);

            // Stops when the element is last on screen or not displayed at all.
            if (idx >= displayedElems.Count - 1 || idx < 0) return;

            MoveElement(czgDt, displayedElems[idx + 1].Index);
        }

        private void MoveDtToProtect(CzgLogicElement2 czgDt)
        {
            var displayedElems = LogicElements
            .Where(LogicElementAllowedForCurrentTab).ToList();

            // Elements with no linked protect group have nowhere to go.
            if (czgDt.LinkedProtectGroup == null)
                return;

            // If czgDt itself is displayed, this search finds at least czgDt.
            var firstElemWithProtect = displayedElems.First(x => x.LinkedProtectGroup != null && x.LinkedProtectGroup.Equals(czgDt.LinkedProtectGroup));

            // This collects the contiguous run of displayed elements that share czgDt's group,
            // starting at the first one. Other members further down, separated by foreign
            // elements, are not part of the run.
            var displayedElemsWithCurrProtectGroup = displayedElems
            .SkipWhile(x => !x.Equals(firstElemWithProtect))
            .TakeWhile(x => x.LinkedProtectGroup != null && x.LinkedProtectGroup.Equals(czgDt.LinkedProtectGroup))
            .ToList();

            // An element already inside the run is considered in place.
            if (displayedElemsWithCurrProtectGroup.Contains(czgDt)) return;

            // The element goes right after the run. For example, if the run holds Index 3 and 4
            // and czgDt is at 7, the target is 5.
            MoveElement(czgDt, displayedElemsWithCurrProtectGroup.Last().Index + 1);
        }

        private void MoveElement(CzgLogicElement2 czgDt, int newIndex)
        {
            LogicElements.Move(newIndex, czgDt);
            SetLogicSchemeChanged();

        }

        protected virtual void SetLogicSchemeChanged()
        {
            // Virtual so derived views can flag a different scheme. Every MoveElement call goes
            // through here.
            CzgDocument.LogicViewFP.SchemeChanged = true;
        }
        #endregion //Move Element params methods

        #region Event Handling

        private void tabCntrlLogicElementType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tab decides which elements are displayed, so switching tabs rebuilds the view.
            UpdateView();
        }

        private void Action_BeforeExecute(Object sender, CancelEventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            // Refreshes the action's Enabled state first, so the check below reflects the current
            // selection rather than a stale one.
            action.DoUpdate();
            e.Cancel = !action.Enabled;
        }

        #endregion // Event Handling
        
        private List<CzgLogicElement2> GetSelectedElements()
        {
            // Maps each selected grid row, by row index, to its view model in the binding source.
            // The result keeps the order of LogicElements, not the order in which rows were
            // selected.
            return LogicElements.Where(elem => dtGrdVwLogicElements.SelectedRows.Cast<DataGridViewRow>()
            .Select(row => ((LogicElementViewModel)bindingSrcLogicElements[row.Index]).LogicElement).ToList()
            .Contains(elem)).ToList();
        }

        private void dtGrdVwLogicElements_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            var value = e.Value.ToString();
            // When the culture's group separator is a comma, commas are stripped, so "1,234.5"
            // becomes "1234.5" before parsing.
            if (System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator == ",")
                value = value.Replace(",", "");
            if (sender == dtGrdVwLogicElements)
            {
                // In the main grid, the setting, monostable constant, minimum and maximum columns
                // are parsed with ParseDouble and always marked as applied. Other columns fall
                // through to the grid's default parsing.
                if (e.ColumnIndex == clmnDtSettingValue.Index
                    || e.ColumnIndex == clmnMonostableConstantSettingValue.Index
                    || e.ColumnIndex == clmnMinimum.Index
                    || e.ColumnIndex == clmnMaximum.Index)
                {
                    e.Value = DataParser.ParseDouble(value);
                    e.ParsingApplied = true;
                }
            }
            else if (sender == dgViewGroupSettings)
            {
                if (e.ColumnIndex == clmnDtSettingValue_Group.Index
                    || e.ColumnIndex == clmnMonostableConstantSettingValue_Group.Index
                    || e.ColumnIndex == clmnAnalogConst_Group.Index)
                {
                    double setVal;
                    // In the group grid, a failed parse leaves ParsingApplied false, so the grid
                    // falls back to its own conversion of the original value.
                    if (!DataParser.TryParseDouble(value, out setVal))
                        e.ParsingApplied = false;
                    else {
                        e.Value = setVal;
                        e.ParsingApplied = true;
                    }
                }
                else if (e.ColumnIndex == clmnChRomNMax_Group.Index
                         || e.ColumnIndex == clmnChRomNMin_Group.Index)
                {
                    int setVal;
                    // The integer columns parse the raw cell text, not the comma-stripped value
                    // above.
                    if (!int.TryParse(e.Value.ToString(), out setVal))
                        e.ParsingApplied = false;
                    else {
                        e.Value = setVal;
                        e.ParsingApplied = true;
                    }
                }
            }
        }
    }
}
