/*
 * Builds command objects that edit calculated measurings: their single properties, bulk flags
 * chosen by grid column, their unit-dependent limits, and their place in the configuration's
 * CalculatedMeasuringList. Each factory method checks its arguments when called and passes a
 * display name and a lambda to CzgCommandSuiteBase.CreateCommand. The change happens inside that
 * lambda, so nothing is modified when the command is created, only when the command runs the
 * action. Values a lambda reads, such as list contents, Index and the current unit, are read when
 * it runs, not when the command is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CzgServices.Utils;

namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// Command suite for calculated measurings; every public method returns an ICzgCommand and
    /// modifies nothing itself.
    /// </summary>
    public class CalculatedMeasuringsCommands : CzgCommandSuiteBase
    {
        public ICzgCommand ChangeCalculatedMeasuringName_CreateCommand(CalculatedMeasuring calculatedMeasuring, string newName)
        {
            // Null is rejected here, at creation time, rather than later inside the lambda when
            // the command runs.
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            // The name is assigned as given, with no check for empty or duplicate names, so other
            // "CM" numbering done by the insert command is not enforced here.
            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueName,
                                              () => { calculatedMeasuring.Name = newName; });
        }

        /// <summary>
        /// Sets DisplayFormula; the smart-formula variant below sets SmartFormula instead but shows
        /// the same resource text as its display name.
        /// </summary>
        public ICzgCommand ChangeCalculatedMeasuringFormula_CreateCommand(CalculatedMeasuring calculatedMeasuring, string newFormula)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueFormula,
                                              () => { calculatedMeasuring.DisplayFormula = newFormula; });
        }

        public ICzgCommand ChangeCalculatedMeasuringSmartFormula_CreateCommand(CalculatedMeasuring calculatedMeasuring, string newFormula)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueFormula,
                                              () => { calculatedMeasuring.SmartFormula = newFormula; });
        }

        /// <summary>
        /// index 0 (the default) appends to the end of the list; any positive index places the new
        /// block starting at that position. count is how many measurings to add; 0 adds none,
        /// because both loops end at once.
        /// </summary>
        public ICzgCommand InsertCalculatedMeasuring_CreateCommand(int index = 0, int count = 1, bool isConfig4509_5002 = false)
        {
            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_AddCalculatedValue, () =>
                {
                    // A zero index does not mean "insert at position 0": it means no move at all,
                    // so new items stay at the end.
                    var addWithPosition = index > 0;
                    // Uses the first dimensionless unit in the unit list; if there is none, the
                    // new measurings get a null unit.
                    var unit = CzgConfig.LZGConfig.UnitList.FirstOrDefault(x => x.Unit == Unit.DimensionlessQuantity);
                    // Flagged configurations get the wider "5.2" output format, others get "3.2".
                    var measuringFormat = Formatter.OutputFormat(isConfig4509_5002 ? "5.2" : "3.2", true);
                    var positions = new List<int>();
                    var j = 0;
                    // Collects the numbers already used in names containing "CM" by parsing
                    // everything after the first two characters. A name that does not parse yields
                    // 0, and 0 never blocks a number because the search starts at 1. Example:
                    // "CM7" gives 7, "CMx" gives 0.
                    var curCount = CzgConfig.CalculatedMeasuringList.Where(x => x.Name.Contains("CM")).Select(x =>
                        {
                            int pos;
                            int.TryParse(x.Name.Substring(2), out pos);
                            return pos;
                        }).ToArray();

                    // Gathers the lowest unused numbers, starting at 1, until count of them are
                    // found. Example: existing CM1 and CM3 with count 2 give positions [2, 4], so
                    // gaps are filled first.
                    for (var i = 1; !count.Equals(j); i++)
                    {
                        if (curCount.Any(x => x == i)) continue;

                        positions.Add(i);
                        j++;
                    }
					
                    // Each new measuring takes the next free number in ascending order, so the
                    // names follow the order of insertion.
                    for (var i=0; i < count; i++)
                    {
                        var newCalcMeas = new CalculatedMeasuring
                        {
                            MeasuringUnit = unit,
                            Name = "CM" + positions[i],
                            OutputFormat = measuringFormat
                        };
						
						// Always appended first; for a positioned insert it is then moved away
						// from the end.
						CzgConfig.CalculatedMeasuringList.Add(newCalcMeas);

                        if (addWithPosition == false) continue;

                        // index is advanced after each move so the block stays together and in
                        // order. Example: index 3, count 2 puts CM2 at 3 and CM4 at 4.
                        CzgConfig.CalculatedMeasuringList.MoveTo(index++, newCalcMeas);
                    }
                });
        }

        public ICzgCommand RemoveCalculatedMeasurings_CreateCommand(IEnumerable<CalculatedMeasuring> calculatedMeasurings)
        {
            // The selection is copied into a list now, so later changes to the caller's sequence
            // do not alter which items this command removes.
            var removingMeasurings = calculatedMeasurings.ToList();

            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_RemoveCalculatedValues, () =>
            {
                foreach (var calculatedMeasuring in removingMeasurings)
                {
                    // Items are removed one by one by reference; an item that is already gone from
                    // the list is passed to Remove anyway.
                    CzgConfig.CalculatedMeasuringList.Remove(calculatedMeasuring);
                }
            });
        }

	    /// <summary>
	    /// Stores the format string exactly as given, unlike the unit change, which builds formats
	    /// through Formatter.OutputFormat.
	    /// </summary>
	    public ICzgCommand ChangeCalculatedMeasuringOutputFormat_CreateCommand(CalculatedMeasuring calculatedMeasuring, string newOutputFormat)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueOutputFormat,
                                              () => { calculatedMeasuring.OutputFormat = newOutputFormat; });
        }


        public ICzgCommand ChangeCalculatedMeasuringIsVisible_CreateCommand(CalculatedMeasuring calculatedMeasuring, bool newIsVisible)
        {
	        if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");
			
			// Edits the IsVisible flag of one measuring; the bulk method below can set the same
			// flag on many measurings at once.
			return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedMeasuringIsVisible_CreateCommand_ChanngingIsVisible,
			                                  () => { calculatedMeasuring.IsVisible = newIsVisible; });
        }


        /// <summary>
        /// Sets one boolean flag on every measuring in the list, choosing the flag by the grid
        /// column's Name. The list is not copied, so it is enumerated when the command runs.
        /// </summary>
        public ICzgCommand ChangeCalculatedMeasuringParameters_CreateCommand(List<CalculatedMeasuring> calculatedMeasuring, Boolean newValue, String commandName, DataGridViewColumn column)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");
            // The display name is the given name followed by the column header, e.g. "Change:
            // Visible" when commandName is "Change" and the header is "Visible".
            commandName = commandName + ": " + column.HeaderText;
            return CzgCommandSuiteBase.CreateCommand(commandName, ()=> 
            {
                foreach (var item in calculatedMeasuring)
                {
                    // A column whose Name matches none of these cases changes nothing, though the
                    // command is still created and named.
                    switch (column.Name)
                    {
                        case ("clmnIsVisible"):
                            item.IsVisible = newValue;
                            break;
                        case ("clmnFPResult"):
                            item.PushToFP = newValue;
                            break;
                        case ("clmnOscillography"):
                            item.Oscillography = newValue;
                            break;
                        case ("clmnEnableInFree"):
                            item.EnableInFree = newValue;
                            break;
                        case ("clmnRangeLimitsEnable"):
                            item.RangeLimitsEnabled = newValue;
                            break;
                    }
                }
            });

        }


        /// <summary>
        /// Changing the unit also resets limits that depend on it; the isConfig4509_5002 flag only
        /// picks the wider "5.0" format for the multi-bit logic units.
        /// </summary>
        public ICzgCommand ChangeCalculatedMeasuringUnit_CreateCommand(CalculatedMeasuring calculatedMeasuring, LZGUnit newMeasuringUnit, bool isConfig4509_5002 = false)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueUnit,
                                              () =>
                                              {
                                                  // Logic8 caps values at 255, clears the dead band,
                                                  // switches to an integer format ("3.0" or "5.0") and
                                                  // turns oscillography off.
                                                  if (newMeasuringUnit.Unit == Unit.Logic8)
                                                  {
                                                      calculatedMeasuring.MaxValue = 255;
                                                      calculatedMeasuring.DeadBand = 0;
                                                      calculatedMeasuring.OutputFormat = Formatter.OutputFormat(isConfig4509_5002 ? "5.0" : "3.0", true);
                                                      calculatedMeasuring.Oscillography = false;
                                                  }
                                                  else if (newMeasuringUnit.Unit == Unit.Logic4)
                                                  {
                                                      calculatedMeasuring.MaxValue = 15;
                                                      calculatedMeasuring.DeadBand = 0;
                                                      calculatedMeasuring.OutputFormat = Formatter.OutputFormat(isConfig4509_5002 ? "5.0" : "2.0", true);
                                                      calculatedMeasuring.Oscillography = false;
                                                  }
                                                  else if (newMeasuringUnit.Unit == Unit.Logic2)
                                                  {
                                                      calculatedMeasuring.MaxValue = 3;
                                                      calculatedMeasuring.DeadBand = 0;
                                                      calculatedMeasuring.OutputFormat = Formatter.OutputFormat(isConfig4509_5002 ? "5.0" : "2.0", true);
                                                      calculatedMeasuring.Oscillography = false;
                                                  }
                                                  else if (newMeasuringUnit.Unit == Unit.Logic)
                                                  {
                                                      calculatedMeasuring.MaxValue = 1;
                                                      calculatedMeasuring.DeadBand = 0;
                                                  }
                                                  else
                                                  {
                                                      calculatedMeasuring.MaxValue = float.MaxValue;
                                                  }

                                                  // The new unit is stored last, after the dependent
                                                  // fields have been adjusted.
                                                  calculatedMeasuring.MeasuringUnit = newMeasuringUnit;
                                              });
        }

        /// <summary>
        /// Copies all six range limits from newLimits; only newLimits' values are read, and only
        /// when the command runs.
        /// </summary>
        public ICzgCommand ChangeCalculatedMeasuringRangeLimits_CreateCommand(
        CalculatedMeasuring calculatedMeasuring, RangeLimitsItem newLimits)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");
            return CzgCommandSuiteBase.CreateCommand(
            Resources.ChangeRangeLimit_CreateCommand,
            () =>
            {
                // Each limit is rounded to Features.FormatDoubleDigit decimals with Math.Round's
                // default to-even rule on midpoints, e.g. with 2 digits 0.125 becomes 0.12.
                calculatedMeasuring.RangeLimit1 = Math.Round(newLimits.RangeLimit1, Features.FormatDoubleDigit);
                calculatedMeasuring.RangeLimit2 = Math.Round(newLimits.RangeLimit2, Features.FormatDoubleDigit);
                calculatedMeasuring.RangeLimit3 = Math.Round(newLimits.RangeLimit3, Features.FormatDoubleDigit);
                calculatedMeasuring.RangeLimit4 = Math.Round(newLimits.RangeLimit4, Features.FormatDoubleDigit);
                calculatedMeasuring.RangeLimit5 = Math.Round(newLimits.RangeLimit5, Features.FormatDoubleDigit);
                calculatedMeasuring.RangeLimit6 = Math.Round(newLimits.RangeLimit6, Features.FormatDoubleDigit);
            });
        }


        public ICzgCommand ChangeCalculatedMeasuringUnitMode_CreateCommand(CalculatedMeasuring calculatedMeasuring, UnitMode newUnitMode)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueUnitMode,
                                              () => { calculatedMeasuring.MeasuringUnitMode = newUnitMode; });
        }

        public ICzgCommand ChangeCalculatedMeasuringSmoothCoeff_CreateCommand(CalculatedMeasuring calculatedMeasuring, double newSmoothCoeff)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedValueSmoothCoeff,
                                              () => { calculatedMeasuring.SmoothCoeff = newSmoothCoeff; });
        }

        /// <summary>
        /// The requested maximum is clamped to the current unit's range when the command runs, so
        /// the stored value may be lower than the value passed.
        /// </summary>
        public ICzgCommand ChangeCalculatedMeasuringMaxValue_CreateCommand(CalculatedMeasuring calculatedMeasuring, float newMaxValue)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedMeasuringMaxValue_CreateCommand_Изменение_максимального_значения_вычисляемого_измерения,
                                              () =>
                                              {
                                                  // Only the multi-bit logic units are clamped: Logic2
                                                  // to 3, Logic4 to 15, Logic8 to 255. Example: 300 on
                                                  // a Logic8 measuring stores 255. Plain Logic and
                                                  // every other unit take the value as given.
                                                  switch (calculatedMeasuring.MeasuringUnit.Unit)
                                                  {
                                                      case (Unit.Logic2):
                                                          newMaxValue = Math.Min(newMaxValue, 3);
                                                          break;
                                                      case (Unit.Logic4):
                                                          newMaxValue = Math.Min(newMaxValue, 15);
                                                          break;
                                                      case (Unit.Logic8):
                                                          newMaxValue = Math.Min(newMaxValue, 255);
                                                          break;
                                                  }
                                                  calculatedMeasuring.MaxValue = newMaxValue;
                                              });
        }

        /// <summary>
        /// Stores the dead band as given, without the unit-based rules that the unit change
        /// applies.
        /// </summary>
        public ICzgCommand ChangeCalculatedMeasuringDeadBand_CreateCommand(
            CalculatedMeasuring calculatedMeasuring, int newDeadBand)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(
            Resources.CalculatedMeasuringsCommands_ChangeCalculatedMeasuringDeadBand_CreateCommand_Изменение_значения_db_вычисляемого_измерения,
            () => { calculatedMeasuring.DeadBand = newDeadBand; });
        }

        /// <summary>
        /// Despite the method name, this sets PushToFP, the same flag the bulk method sets for the
        /// "clmnFPResult" column.
        /// </summary>
        public ICzgCommand ChangeCalculatedMeasuringPushToFT_CreateCommand(
            CalculatedMeasuring calculatedMeasuring, bool pushToFP)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(
            Resources.CalculatedMeasuringsCommands_ChangePushToFP, () => { calculatedMeasuring.PushToFP = pushToFP; });
        }

        public ICzgCommand ChangeCalculatedMeasuringEnableInProFree_CreateCommand(CalculatedMeasuring calculatedMeasuring, bool enableInProFree)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(Resources.ChangeCalculatedMeasuringEnableInProFree,
                                              () => { calculatedMeasuring.EnableInFree = enableInProFree; });
        }


        public ICzgCommand ChangeCalculatedMeasuringOscillography_CreateCommand(CalculatedMeasuring calculatedMeasuring, bool oscillography)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            // Besides the measuring's own flag, this also updates the matching entry in the owning
            // matrix.
            return CzgCommandSuiteBase.CreateCommand(Resources.CalculatedMeasuringsCommands_ChangeCalculatedMeasuringOscillography_CreateCommand_Изменение_значения_Осциллографирование,
                                              () => {
                                                        calculatedMeasuring.Oscillography = oscillography;
                                                        // Looks for the first Imos entry whose
                                                        // DiscreteSignal is a CzgCalcMeasFloatSignal
                                                        // wrapping this same measuring; if the matrix is
                                                        // null or has no such entry, only the measuring's
                                                        // own flag changes.
                                                        var imos2 = calculatedMeasuring.Owner.Owner.Matrix?.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgCalcMeasFloatSignal cms && cms.Signal == calculatedMeasuring);
                                                        // The matrix entry is updated only when its
                                                        // ChangeOscillographyEnabled is true; otherwise it
                                                        // keeps its own oscillography value.
                                                        if (imos2?.ChangeOscillographyEnabled == true) imos2.Oscillography = oscillography;
                                              });
        }

        public ICzgCommand ChangeCalculatedMeasuringRangeLimitsEnable_CreateCommand(CalculatedMeasuring calculatedMeasuring, bool newValue)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            return CzgCommandSuiteBase.CreateCommand(Resources.ChangeRangeLimitEnabled_CreateCommand,
                                              () => { calculatedMeasuring.RangeLimitsEnabled = newValue; });
        }


        public ICzgCommand ChangeCalculatedMeasuringChannelName_CreateCommand(
            CalculatedMeasuring calculatedMeasuring, string newValue)
        {
            if (calculatedMeasuring == null) throw new ArgumentNullException("calculatedMeasuring");

            // The display name is built now from the current channel name and newValue, so it
            // shows the old name as it was at creation time.
            return CzgCommandSuiteBase.CreateCommand(
            string.Format(Resources.ChanelNameChanging, calculatedMeasuring.OscillChannelName, newValue),
            () => { calculatedMeasuring.OscillChannelName = newValue; });
        }

        /// <summary>
        /// Moves each selected measuring up by one place; if any of them is already at the top,
        /// nothing is moved.
        /// </summary>
        public ICzgCommand MoveCalculatedMeasuringsUp_CreateCommand(IEnumerable<CalculatedMeasuring> calculatedMeasurings)
        {
            if (calculatedMeasurings == null) throw new ArgumentNullException("calculatedMeasurings");
            return CzgCommandSuiteBase.CreateCommand(
                    Resources.CalculatedMeasuringsCommands_MoveCalculatedValuesUp,
                    () =>
                    {
                        // Sorting by ascending Index moves the topmost item first, so each next
                        // item steps into room already made. Example: items at 2 and 3 end up at 1
                        // and 2, and the item that was at 1 ends up at 3.
                        var measurings =
                                calculatedMeasurings.OrderBy(item => item.Index).ToList();
                        if (!measurings.Any()) return;
                        // Checking only the first item is enough after the sort: if the lowest
                        // index is 0, the whole move is cancelled instead of moving just part of
                        // the selection.
                        if (measurings.First().Index == 0) return;
                        foreach (var measuring in measurings)
                        {
                            // Index is read from the item itself at this point, after any earlier
                            // moves in this loop.
                            CzgConfig.CalculatedMeasuringList.MoveTo(measuring.Index - 1, measuring);
                        }
                    });
        }

        /// <summary>
        /// Mirror of the upward move; it shows the same display name resource as the upward move.
        /// </summary>
        public ICzgCommand MoveCalculatedMeasuringsDown_CreateCommand(IEnumerable<CalculatedMeasuring> calculatedMeasurings)
        {
            if (calculatedMeasurings == null) throw new ArgumentNullException("calculatedMeasurings");
            return CzgCommandSuiteBase.CreateCommand(
                Resources.CalculatedMeasuringsCommands_MoveCalculatedValuesUp,
                () =>
                {
                    // Descending order moves the lowest item in the list first so the selected
                    // items do not overtake one another. Example: items at 4 and 5 in a list of 8
                    // end up at 5 and 6.
                    var measurings =
                            calculatedMeasurings.OrderByDescending(item => item.Index).ToList();
                    if (!measurings.Any()) return;
                    // If the lowest selected item is already last in the list, the command does
                    // nothing rather than moving only part of the selection.
                    if (measurings.First().Index == CzgConfig.CalculatedMeasuringList.Count - 1) return;
                    foreach (var measuring in measurings)
                    {
                        CzgConfig.CalculatedMeasuringList.MoveTo(measuring.Index + 1, measuring);
                    }
                });
        }
    }
}
