/*
 * Part of the line interface settings form that controls which cells of its settings grid can be
 * edited and how they are coloured. TuneSettingsGridView locks cells based on boolean flags read
 * from the grid itself and on the selected time slot type. The cell formatting handler colours
 * cells by whether any time slot in sett_timeslots has the matching command flag set.
 */
using System;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.ARMLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using System.Linq;
using Melrevio.CZGLib;

namespace Melrevio.CZGForms
{
    public delegate bool TimeSlotIndexUp(LineInterfaceTimeSlot timeslot, LineInterfaceTimeSlotList timeSlotList);

    public partial class LineInterfaceSettingsForm : CzgDocumentViewBase
    {
  
        private void TuneSettingsGridView(DataGridView dt)
        {
            // Part columns are numbered from 1, and column 0 is locked separately below.
            var parts = Enumerable.Range(1, CzgConfig.UpaskInterfaceSettings.MaxPartCount).ToList();
            // Row startIndex - 1 holds each part's enable flag, and the six rows after it form the
            // block locked for disabled parts. With MaxPartCount 4, the flags sit in row 6 and the
            // block is rows 7 to 12.
            var startIndex = 3 + CzgConfig.UpaskInterfaceSettings.MaxPartCount;

            // Each flag cell must hold a bool, or the cast throws.
            var enabledParts = parts.Where(x => (bool)dt[x, startIndex - 1].Value).ToList();
            foreach (var x in parts.Except(enabledParts))
            {
                foreach (var y in Enumerable.Range(startIndex, 6))
                {
                    dt.Rows[y].Cells[x].ReadOnly = true;
                }
            }
            // Rows below 3 are left untouched; cells that the disabled-part pass just locked stay
            // locked.
            foreach (var x in Enumerable.Range(3, dt.Rows.Count - 3))
            {
                var ind = x;
                // A row stays editable only when every part column in it holds true, so a single
                // false locks all of its part cells.
                var isRowReadOnly = !parts.All(y => (bool)dt[y, ind].Value);
                dt.Rows[ind].Cells[0].ReadOnly = true;                
                parts.ForEach(y => dt.Rows[ind].Cells[y].ReadOnly = isRowReadOnly ||
                    (!enabledParts.Contains(y) && ind >= startIndex && ind < startIndex + 6));
            }
            int rowTelemehanic = -1;
            if (sett_parameter.SelectedSlotType == LineInterfaceTimeSlotType.TU || sett_parameter.SelectedSlotType == LineInterfaceTimeSlotType.TC)
                rowTelemehanic = clmnTypeTsSrc.Index;
            else if (sett_parameter.SelectedSlotType == LineInterfaceTimeSlotType.TUTC)
                rowTelemehanic = clmnTypeTsMatrix.Index;
            // Each CommandMatrixType integer value is used as a row index in the
            // clmnFirstTelemehanic column. TU or TC leaves only the clmnTypeTsSrc row editable,
            // TUTC leaves only the clmnTypeTsMatrix row, and any other type changes nothing. The
            // final OR keeps cells that are already locked locked.
            Enum.GetValues(typeof(CommandMatrixType)).Cast<int>().ToList().ForEach(r=>dt[clmnFirstTelemehanic.Index, r].ReadOnly = !(rowTelemehanic < 0 || r == rowTelemehanic) || dt[clmnFirstTelemehanic.Index, r].ReadOnly);
        }
        
        private void dtUserControl_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The branches are checked in order, so the first match wins. With MaxPartCount 4,
            // column 6 checks Commands_Param[5], then FirstReservCommands_Param[0], and skips the
            // second reserve because its index would be -4.
            if (e.ColumnIndex > 0)
            {
                if (e.ColumnIndex == 1)
                    e.CellStyle.BackColor = System.Drawing.Color.LightGray;

                else if (sett_timeslots.Any(x => x.Commands_Param[e.ColumnIndex - 1].Value))
                    e.CellStyle.BackColor = System.Drawing.Color.LightGreen;

                else if (e.ColumnIndex - 2 - CzgConfig.UpaskInterfaceSettings.MaxPartCount >= 0 &&
                         sett_timeslots.Any(x => x.FirstReservCommands_Param[e.ColumnIndex - 2 - CzgConfig.UpaskInterfaceSettings.MaxPartCount].Value))
                    e.CellStyle.BackColor = System.Drawing.Color.GreenYellow;

                else if (e.ColumnIndex - 2 - 2 * CzgConfig.UpaskInterfaceSettings.MaxPartCount >= 0 &&
                         sett_timeslots.Any(x => x.SecondReservCommands_Param[e.ColumnIndex - 2 - 2 * CzgConfig.UpaskInterfaceSettings.MaxPartCount].Value))
                    e.CellStyle.BackColor = System.Drawing.Color.YellowGreen;
            }
            else
            {
                // In column 0, the rows whose indices equal these column indices are shaded gray.
                if (e.RowIndex == clmnTypeTsSrc.Index || e.RowIndex == clmnTypeTsMatrix.Index ||
                    e.RowIndex == clmnFirstTelemehanic.Index || e.RowIndex == clmnIndexOfModule.Index ||
                    e.RowIndex == clmnIndexOfPart.Index)
                    e.CellStyle.BackColor = System.Drawing.Color.LightGray;
            }
        }
    }
}
