/*
 * Two list blocks that draw one row per linked output, each row topped by a horizontal line with
 * its name starting at the row top. The height is split evenly among rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;

namespace Arm4.View
{
    class ReceptionChainViewModel : CommonElementViewModel
    {
        private readonly List<string> _outputNames;

        public ReceptionChainViewModel(LogicSchemeElement element, IEnumerable<LogicSchemeElement> outs) : base(element)
        {
            // Empty names are kept, so every linked output gets a row.
            _outputNames = outs.Select(o => o.Attributes["InOutName"]).ToList();
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            double rowHeight = Size.Height / _outputNames.Count;
            for (int i = 0; i < _outputNames.Count; i++)
            {
                var output = FTextSmall(_outputNames[i], tools);
                // Если сделать адаптивные строки, то расчет на 0.5 работать не будет
                var y = 0.5 + Math.Round(i * rowHeight);
                // The lines span the full width.
                dc.DrawLine(tools.Pen, new Point(0, y), new Point(Size.Width, y));
                dc.DrawText(output, new Point(5, y));
            }
        }
    }

    /// <summary>
    /// Identical drawing to the reception chain, but only outputs with a non-empty name get a row.
    /// </summary>
    class DpuRemoteControlViewModel : CommonElementViewModel
    {
        private readonly List<string> _outputNames;

        public DpuRemoteControlViewModel(LogicSchemeElement element, IEnumerable<LogicSchemeElement> outs) : base(element)
        {
            // Filtering happens once, so the row count is fixed for the element's lifetime.
            _outputNames = outs.Select(o => o.Attributes["InOutName"]).Where(x=>!string.IsNullOrEmpty(x)).ToList();
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            double rowHeight = Size.Height / _outputNames.Count;
            for (int i = 0; i < _outputNames.Count; i++)
            {
                var output = FTextSmall(_outputNames[i], tools);
                // Если сделать адаптивные строки, то расчет на 0.5 работать не будет
                var y = 0.5 + Math.Round(i * rowHeight);
                dc.DrawLine(tools.Pen, new Point(0, y), new Point(Size.Width, y));
                dc.DrawText(output, new Point(5, y));
            }
        }
    }
}
