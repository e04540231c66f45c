/*
 * Custom-paints the cells of the link matrix grid. It draws separator lines at the boundaries of
 * the signal blocks. It draws a check mark wherever a user command links a transmitter column to a
 * row command. Disposing also releases the designer components.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CzgServices;
// ReSharper disable SpecifyACultureInStringConversionExplicitly

namespace Melrevio.CZGForms
{
    public partial class LineInterfaceSettingsForm : CzgDocumentViewBase
    {
        #region Обработчики событий
        /// <summary>
        /// Обработка отображения чекбоксов в матрице связей
        /// </summary>
        private void dataGridViewMatrix_MatrixCellContentPainting(object sender,
            MatrixCellContentPaintingEventArgs e)
        {
            // Skips header cells, rows past the row command list, and every cell when there are no
            // transmitter commands.
            if (!MatrixCommand.TransmitterCommands.Any() || e.ColumnIndex < 0 || e.RowIndex < 0 ||
                e.RowIndex >= MatrixCommand.ImosCommands.Count) return;
            var gCheck = e.Graphics;
            // This is true when GeneralParams is empty, because All returns true on an empty
            // sequence.
            var enableLineInterface = GeneralParams.All(x => x.EnableLineInterface);  
            var rectangleRect = e.CellBounds;
            var equalCommandsCount = MatrixCommand.ReceiverCommands.Count == MatrixCommand.ImosCommands.Count;
            var countSignals = LineInterfaceBlock.SignalsCount - 1;

            // The && operators bind before ||. A thick bottom line goes under the last signal row
            // only when line interfaces are enabled and the counts are equal. When the counts
            // differ, it goes under that row and under the last receiver row.
            if (equalCommandsCount && enableLineInterface
                && e.RowIndex == countSignals
                || !equalCommandsCount
                && e.RowIndex.In(countSignals,
                    MatrixCommand.ReceiverCommands.Count - 1))
            {
                var pen = new Pen(Color.Black, 3);
                gCheck.DrawLine(pen, rectangleRect.Left, rectangleRect.Bottom - 1, rectangleRect.Right,
                    rectangleRect.Bottom - 1);
            }
            // The vertical line after column countSignals is 3 pixels wide and splits the two
            // interfaces.
            if (enableLineInterface && e.ColumnIndex.In(0, countSignals, 2 * countSignals + 1))
            {
                var pen = new Pen(Color.Black, e.ColumnIndex == countSignals ? 3 : 1);
                gCheck.DrawLine(pen, rectangleRect.Right, rectangleRect.Top - 1, rectangleRect.Right,
                    rectangleRect.Bottom - 1);
            }
            var transmitterIndex = e.ColumnIndex + 1;
            var transmitterImos = MatrixCommand.TransmitterCommands[transmitterIndex - 1].DiscreteSignal as CzgTransmitterLineInterfaceSignal;
            // Second-interface columns are shifted to a local index. With SignalsCount 8, column 9
            // gives 10 − 8 = 2, which is matched as TransmitterCommandIndex 1.
            if (transmitterImos?.LineInterface == 1 && GeneralParams[0].EnableLineInterface) transmitterIndex -= LineInterfaceBlock.SignalsCount;
            // A mark needs the same interface and index, and a command equal to this row's
            // command.
            if (MatrixCommand.UserCommands.Any(x =>
                x.LineInterface == transmitterImos?.LineInterface && x.TransmitterCommandIndex == transmitterIndex - 1 && x.UserCommand.Equals(MatrixCommand.ImosCommands[e.RowIndex])))
            {
                DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
