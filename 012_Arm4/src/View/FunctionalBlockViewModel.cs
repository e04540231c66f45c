/*
 * Draws a functional block with its input names on the left and output names on the right, taken
 * from the configured block definition. Each side divides the height evenly among its pins.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Melrevio.CZGLib.LZG2.FuncBlocks;

namespace Arm4.View
{
    class FunctionalBlockViewModel : CommonElementViewModel
    {
        private readonly LzgFunctionalBlock _lzgFb;

        public FunctionalBlockViewModel(LogicSchemeElement element, int index, bool isSlowLogic) : base(element)
        {
            // The index addresses the slow-logic list or the regular list, depending on the flag.
            _lzgFb = isSlowLogic
                ? MainViewModel.T200Static.Config.FunctionalBlocksSL[index].LzgFB
                : MainViewModel.T200Static.Config.FunctionalBlocks[index].LzgFB;
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            // Each name is centred in its row, with the row top rounded to a whole pixel. For
            // example, height 60 with 4 inputs gives rows of 15.
            double h = Size.Height / _lzgFb.Inputs.Count;
            for (int i = 0; i < _lzgFb.Inputs.Count; i++)
            {
                var input = FTextSmall(_lzgFb.Inputs[i].Name, tools);
                dc.DrawText(input, new Point(4, Math.Round(i * h) + (h - input.Height) / 2));
            }

            h = Size.Height / _lzgFb.Outputs.Count;
            for (int i = 0; i < _lzgFb.Outputs.Count; i++)
            {
                var output = FTextSmall(_lzgFb.Outputs[i].Name, tools);
                // Outputs are right-aligned with a 4-pixel margin.
                dc.DrawText(output, new Point(Size.Width - output.Width - 4, Math.Round(i * h) + (h - output.Height) / 2));
            }
        }
    }
}
