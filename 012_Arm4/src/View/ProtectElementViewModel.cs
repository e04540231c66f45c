/*
 * Draws a protection block with input names on the left, output names on the right and the
 * protection nickname centred between them. Each column's width follows its widest label, and a
 * vertical divider is drawn beside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;

namespace Arm4.View
{
    class ProtectElementViewModel : CommonElementViewModel
    {
        private readonly string _protName;
        private readonly List<string> _inputNames;
        private readonly List<string> _outputNames;

        public ProtectElementViewModel(LogicSchemeElement element, IEnumerable<LogicSchemeElement> outs) : base(element)
        {
            _protName = element.Attributes["ProtectNickName"];
            // Name is cleared; the nickname is drawn by Render instead.
            Name = null;
            // Input names are stored semicolon-separated. An empty attribute yields one empty
            // name.
            _inputNames = element.Attributes["InputParamNames"].Split(';').ToList();
            // Outputs come from the linked output elements in the given order.
            _outputNames = outs.Select(o => o.Attributes["InOutName"]).ToList();
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            double rowHeight = Size.Height / _inputNames.Count;
            double x = 0;
            for (int i = 0; i < _inputNames.Count; i++)
            {
                var input = FTextSmall(_inputNames[i], tools);
                dc.DrawText(input, new Point(4, Math.Round(i * rowHeight) + (rowHeight - input.Height) / 2));
                // Tracks the widest input label, rounded, for the divider position.
                x = input.Width > x ? Math.Round(input.Width) : x;
            }

            // The divider sits 8.5 past the widest label: the 4-pixel text margin plus a gap.
            dc.DrawLine(tools.Pen, new Point(x + 8.5, 0), new Point(x + 8.5, Size.Height));

            rowHeight = Size.Height / _outputNames.Count;
            double x2 = 0;
            for (int i = 0; i < _outputNames.Count; i++)
            {
                var output = FTextSmall(_outputNames[i], tools);
                dc.DrawText(output, new Point(Size.Width - output.Width - 4, Math.Round(i * rowHeight) + (rowHeight - output.Height) / 2));
                x2 = output.Width > x2 ? Math.Round(output.Width) : x2;
            }

            dc.DrawLine(tools.Pen, new Point(Size.Width - x2 - 8.5, 0), new Point(Size.Width - x2 - 8.5, Size.Height));

            var prot = FText(_protName, tools);
            // Centres the nickname between the dividers. For example, width 200, x 40, x2 30 and
            // text width 50 give 40 + (200 − 40 − 30 − 50) / 2 = 80.
            dc.DrawText(prot, new Point(x + (Size.Width - x - x2 - prot.Width) / 2, (Size.Height - prot.Height) / 2));
        }
    }
}
