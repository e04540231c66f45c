using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    /// <summary>
    /// Класс для генерации состояния СД
    /// </summary>
    internal class SwitchControlSheetGenerator :
        ExcelReportSheetGenerator<SwitchControlSheetModel>
    {
        #region Overrides of ExcelReportSheetGenerator<SwitchControlSheetModel>

        /// <summary>
        /// Выполнить генерацию листа.
        /// </summary>
        /// <param name="worksheet">Вычислительная книга, с которой предполагается работать.</param>
        /// <param name="sheetModel">Модель генерации листа.</param>
        public override void Perform(Excel.Worksheet worksheet, SwitchControlSheetModel sheetModel)
        {
            // A null list returns here, before any template is applied.
            if (sheetModel.SwitchControls == null)
                return;

            var count = sheetModel.SwitchControls.Count;

            int colIndexName = ExcelHelper.GetCell(worksheet, "SwitchControl_Name").Column;

            var leftTopBodyCell = ExcelHelper.GetCell(worksheet,
                "SwitchControl_TableBodyLeftTop");

            Excel.Range bodyTemplateCell = ExcelHelper.GetCell(worksheet,
                "SwitchControl_TableBodyTemplateNew");

            ApplyTemplateToRegion(worksheet, bodyTemplateCell, leftTopBodyCell, count);
            // Labels are picked by casting SubType to int, so only values 0 to 2 map to a label;
            // any other value throws IndexOutOfRangeException.
            string[] subTypeArray = {
                Resources.SwitchControlForm_SubType0,
                Resources.SwitchControlForm_SubType1,
                Resources.SwitchControlForm_SubType2
            };

            if (sheetModel.CzgConfig.CzgVersion >= "4.5.0.8")
            //Заполнение столбца главного/резервного/по фазам:
            {
                var firstRow = ExcelHelper.GetCell(worksheet, "SwitchControl_Name").Row;
                subTypeArray = new[]
                {
                    Resources.SwitchControlSheetGenerator_Common, 
                    Resources.SwitchControlSheetGenerator_reserve, 
                    Resources.SwitchControlSheetGenerator_Per_phase
                };

                // The caption goes one column right of the name column and two rows above the name
                // header.
                ExcelHelper.GetCell(worksheet, colIndexName + 1, firstRow - 2).Value2 =
                    Resources.SwitchControlSheetGenerator_Position_signaling;
            }

            int baseRow = leftTopBodyCell.Row;
            foreach (var t in Enumerable.Range(0, count))
            {
                CzgSwitchControl control = sheetModel.SwitchControls[t];

                // Every other column is placed relative to the name column: -2 ordinal, +1
                // subtype, +2 control model, +3 to +6 addresses.
                ExcelHelper.GetCell(worksheet, colIndexName - 2, baseRow).Value2 =
                (t + 1).ToString();

                ExcelHelper.GetCell(worksheet, colIndexName, baseRow).Value2 =
                    control.SwitchName;

                ExcelHelper.GetCell(worksheet, colIndexName + 1, baseRow).Value2 =
                    subTypeArray[(Int32)control.SubType];

                // Protocol numbers on the originator are one-based, so Protocol 1 matches the
                // program with Index 0; with no match the control model cell is not written.
                LzgProgramProtocol program = sheetModel.CzgConfig.LZGConfig.ProgramProtocols.FirstOrDefault(p => p.Index + 1 == control.Originator.Protocol);
                if (program != null)
                    ExcelHelper.GetCell(worksheet, colIndexName + 2, baseRow).Value2 =
                    (program.IsModbusRTU || program.IsModbusTcp) ? control.CtlModel.Name : Resources.Disabled;

                // Addresses come only from the row position t, not from the control: t = 0 gives
                // base 140 and displayed 400141, t = 2 gives 142 and 400143.
                ExcelHelper.GetCell(worksheet, colIndexName + 3, baseRow).Value2 =
                    GetModBusAddressWithExactitude(140 + t, 5);

                ExcelHelper.GetCell(worksheet, colIndexName + 4, baseRow).Value2 =
                    400140 + t + 1;

                // The second pair follows the same pattern from base 6522, so t = 2 gives 6524 and
                // 406525.
                ExcelHelper.GetCell(worksheet, colIndexName + 5, baseRow).Value2 =
                    GetModBusAddressWithExactitude(6522 + t, 5);

                ExcelHelper.GetCell(worksheet, colIndexName + 6, baseRow).Value2 =
                    406522 + t + 1;

                baseRow++;
            }
        }
        #endregion
    }
}
