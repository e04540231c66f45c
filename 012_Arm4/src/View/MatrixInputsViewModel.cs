/*
 * Draws a table of matrix inputs that are not CP signals, have IsVisibleOutput set and match this
 * element's flex setting. Each row shows a running label "I1", "I2" and so on, then the input
 * name. The config is read once in the constructor, and rows split the height evenly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Arm4.View
{
    class MatrixInputsViewModel : CommonElementViewModel
    {
        private readonly List<CzgImos2> _imosList;

        public MatrixInputsViewModel(LogicSchemeElement element) : base(element)
        {
            // The list position gives the label number, so filtering changes the numbering.
            _imosList = MainViewModel.T200Static.Config.Matrix.ImosList
                .Where(i => !i.IsCPSignal && i.IsVisibleOutput && i.IsFlex == element.IsFlex).ToList();
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            double rowHeight = Size.Height / _imosList.Count;
            for (int i = 0; i < _imosList.Count; i++)
            {
                // Если сделать адаптивные строки, то расчет на 0.5 работать не будет
                double y = 0.5 + Math.Round(i * rowHeight);
                // The separator is drawn at the top of each row, and the text starts on it.
                dc.DrawLine(tools.Pen, new Point(0, y), new Point(Size.Width - 1, y));
                dc.DrawText(FTextSmall("I" + (i + 1), tools), new Point(5, y));
                // The name's IsChanged flag is passed through to the text formatter.
                dc.DrawText(FTextSmall(_imosList[i].Name, tools, _imosList[i].Name_Param.IsChanged), new Point(55, y));
            }

            // Column divider between the label column and the names, which start at x=55.
            dc.DrawLine(tools.Pen, new Point(50, 0), new Point(50, Size.Height));
            dc.DrawLine(tools.Pen, new Point(Size.Width - 1, 0), new Point(Size.Width - 1, Size.Height));
        }
    }
}
