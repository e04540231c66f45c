/*
 * Builds ICzgCommand objects that either change one property of a calculated measuring setting or
 * add, remove or reorder entries in CzgConfig.CalculatedMeasuringSettingList. Each factory method
 * checks its arguments right away. It then hands CreateCommand a resource caption and a lambda,
 * and nothing changes until the returned command runs that lambda. The property commands capture
 * the target setting and the new value. The list commands capture either the new settings, a
 * snapshot of the settings to remove, or a live selection that is reordered with MoveTo.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CzgServices.TransactionService;
using System.Linq;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Commands
{
    public class CalculatedMeasuringSettingsCommands : CzgCommandSuiteBase
    {
        #region Изменения расчетных уставок

        public ICzgCommand ChangeCalculatedMeasuringSettingName_CreateCommand(CalculatedMeasuringSetting CMS, string value)
        {
            // The null check runs when the command is built, not when it executes, so a bad call
            // fails at once. The exception reports the parameter as calculatedMeasuringSetting
            // rather than CMS.
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_Name,
                                 () =>
                                 {
                                     CMS.Name = value;
                                 });
        }

        public ICzgCommand ChangeCalculatedMeasuringSettingValue_CreateCommand(CalculatedMeasuringSetting CMS, double value, int valueIndex=-1)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_Value,
                                 () =>
                                 {
                                     // A negative valueIndex (the default -1) or a parameter
                                     // holding a single value replaces the whole Value, and any
                                     // index is ignored. Otherwise only that element is written
                                     // through SetValue. Example: with ValuesCount 3 and
                                     // valueIndex 1, the call is SetValue(1, value, true). With
                                     // ValuesCount 1 and valueIndex 2, Value is set directly.
                                     if (valueIndex < 0 || (CMS.Value_Param.ValuesCount==1))
                                         CMS.Value = value;
                                     else
                                         CMS.Value_Param.SetValue(valueIndex, value, true);
                                 });
        }

        public ICzgCommand ChangeCalculatedMeasuringSettingMinValue_CreateCommand(CalculatedMeasuringSetting CMS, double value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_Minimum_value,
                                 () =>
                                 {
                                     CMS.MinValue = value;
                                 });
        }

        public ICzgCommand ChangeCalculatedMeasuringSettingMaxValue_CreateCommand(CalculatedMeasuringSetting CMS, double value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_Maximum_value,
                                 () =>
                                 {
                                     CMS.MaxValue = value;
                                 });
        }

        public ICzgCommand ChangeCalculatedMeasuringSettingUnit_CreateCommand(CalculatedMeasuringSetting CMS, LZGUnit value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_Unit_Of_Measurement,
                                 () =>
                                 {
                                     CMS.MeasuringUnit = value;
                                 });
        }

        public ICzgCommand ChangeCalculatedMeasuringSettingDescriptionRu_CreateCommand(CalculatedMeasuringSetting CMS, string value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_Description,
                                 () =>
                                 {
                                     // The Russian and English description commands share one
                                     // caption resource and differ only in which language field of
                                     // Description they write.
                                     CMS.Description.Ru = value;
                                 });
        }

        public ICzgCommand ChangeCalculatedMeasuringSettingDescriptionEn_CreateCommand(CalculatedMeasuringSetting CMS, string value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_Description,
                                 () =>
                                 {
                                     CMS.Description.En = value;
                                 });
        }

        public ICzgCommand ChangeCalculatedMeasuringSettingEditInLapnu_CreateCommand(CalculatedMeasuringSetting CMS, bool value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_EditInLAPNU,
                                 () =>
                                 {
                                     CMS.EditableInLapnu = value;
                                 });
        }

        #endregion

        #region Добавление/Удаление/Перемещение расчетных уставок

        public ICzgCommand CalculatedMeasuringSettingAdd_CreateCommand(int index, int count)
        {
            // The new settings are created once, when the command is built. The lambda adds these
            // same instances each time it runs.
            var calculatedMeasuringSettings = new List<CalculatedMeasuringSetting>();

            for (int i = 0; i < count; i++)
            {
                // Each new setting gets the first unit in the LZG unit list whose Unit is
                // DimensionlessQuantity, or null if the list has no such unit.
                calculatedMeasuringSettings.Add(
                    new CalculatedMeasuringSetting()
                    {
                        MeasuringUnit = CzgConfig.LZGConfig.UnitList.FirstOrDefault(x => x.Unit == Unit.DimensionlessQuantity)
                    });
            }

            return CreateCommand(Resources.CalculatedMeasuringsCommands_AddSettingCalculatedValue,
                                 () =>
                                 {
                                     foreach (var calculatedMeasuringSetting in calculatedMeasuringSettings)
                                     {
                                         CzgConfig.CalculatedMeasuringSettingList.Add(calculatedMeasuringSetting);

                                         // A negative index leaves the new items at the end of the
                                         // list. Otherwise each item is moved to index + 1 right
                                         // after it is appended. For index 2, every new item is
                                         // sent to position 3, one after another.
                                         if (index > -1)
                                             CzgConfig.CalculatedMeasuringSettingList.MoveTo(index + 1, calculatedMeasuringSetting);
                                     }
                                 });
        }

        public ICzgCommand RemoveCalculatedMeasuringSetting_CreateCommand(IEnumerable<CalculatedMeasuringSetting> calculatedMeasuringSettings)
        {
            // ToList copies the sequence when the command is built, so later changes to the
            // caller's collection do not change what gets removed. This method has no null check,
            // so a null argument fails inside ToList.
            var removingMeasurings = calculatedMeasuringSettings.ToList();

            return CreateCommand(Resources.CalculatedMeasuringsCommands_RemoveSettingCalculatedValue,
                                 () =>
                                 {
                                     foreach (var item in removingMeasurings)
                                     {
                                         CzgConfig.CalculatedMeasuringSettingList.Remove(item);
                                     }
                                 });
        }

        public ICzgCommand MoveCalculatedMeasuringSettingsUp_CreateCommand(IEnumerable<CalculatedMeasuringSetting> calculatedMeasuringSettings)
        {
            if (calculatedMeasuringSettings == null) throw new ArgumentNullException("calculatedMeasuringSettings");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_Up,
                                 () =>
                                     {
                                         // The selection is read and sorted only when the command
                                         // executes, because the lambda captures the enumerable
                                         // rather than a copy. Sorting by ascending Index moves
                                         // the topmost item first, so each following item moves
                                         // into the slot just above it. Example: with items at 3
                                         // and 4, 3 moves to 2, then 4 moves to 3.
                                         var selected = calculatedMeasuringSettings.OrderBy(item => item.Index).ToList();

                                         if (!selected.Any()) return;
                                         // If the topmost selected item is already at position 0,
                                         // the whole move is cancelled. The block is never
                                         // compressed against the top of the list.
                                         if (selected.First().Index == 0) return;

                                         foreach (var measuring in selected)
                                         {
                                             // Index is read at the moment of each move, after the
                                             // earlier moves in this loop have run.
                                             CzgConfig.CalculatedMeasuringSettingList.MoveTo(measuring.Index - 1,
                                                                                             measuring); ;
                                         }
                                     });
        }

        public ICzgCommand MoveCalculatedMeasuringSettingsDown_CreateCommand(IEnumerable<CalculatedMeasuringSetting> calculatedMeasuringSettings)
        {
            if (calculatedMeasuringSettings == null) throw new ArgumentNullException("calculatedMeasuringSettings");

            return CreateCommand(Resources.CalculatedMeasuringsCommands_Down,
                                 () =>
                                     {
                                         // Sorting by descending Index moves the bottom item
                                         // first, which frees the slot below for the next item.
                                         // Example: in a list of 8, items at 5 and 6 become 6 and
                                         // 7.
                                         var selected = calculatedMeasuringSettings.OrderByDescending(item => item.Index).ToList();

                                         if (!selected.Any()) return;
                                         // If the bottom selected item already sits at Count - 1
                                         // (index 7 in a list of 8), nothing moves. This keeps the
                                         // selection together instead of shifting only part of it.
                                         if (selected.First().Index == (CzgConfig.CalculatedMeasuringSettingList.Count - 1)) return;

                                         foreach (var measuring in selected)
                                         {
                                             CzgConfig.CalculatedMeasuringSettingList.MoveTo(measuring.Index + 1
                                                                                             , measuring);
                                         }
                                     });
        }

        #endregion

    }
}
