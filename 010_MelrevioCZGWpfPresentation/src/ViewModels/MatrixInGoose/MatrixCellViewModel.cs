using System;
using System.Windows;
using System.Windows.Controls;

namespace Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose
{
    /// <summary>
    /// Class contains parameters of single matrix cell.
    /// </summary>
    public class MatrixCellViewModel : ViewModelBase
    {
        /// <summary>
        /// Matrix cell column number.
        /// </summary>
        public readonly int Column;

        /// <summary>
        /// Matrix cell row number.
        /// </summary>
        public readonly int Row;

        /// <summary>
        /// Matrix element with X coordinate.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Matrix element with Y coordinate.
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// Cells are square and one font height wide: row 2, column 3 with height 12 sits at X 36,
        /// Y 24.
        /// </summary>
        public MatrixCellViewModel(int r, int c, string ch = "+")
        {
            Row = r;
            Column = c;
            X = c * UserFont.Instance.Height;
            Y = r * UserFont.Instance.Height;
            Char = ch;
        }

        /// <summary>
        /// Set only in the constructor and "+" by default; changing it means building a new cell.
        /// </summary>
        public string Char { get; }
    }
}
