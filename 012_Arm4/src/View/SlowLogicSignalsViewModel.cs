/*
 * Read-only list blocks for slow logic and operational control, each built from the configuration
 * in its constructor. Four draw full-width rows that split the height evenly, with a line and text
 * at each row top. Two draw one operational-control variable, or one matrix row with its columns.
 * The last two skip drawing beyond the base when their attribute index does not resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.LogicOutputs;

namespace Arm4.View
{
    class SlowLogicSignalsViewModel : CommonElementViewModel
    {
        private readonly List<string> _outputNames;

        public SlowLogicSignalsViewModel(LogicSchemeElement element) : base(element)
        {
            // Only outputs flagged SendToFP are listed, labelled by their descriptions.
            _outputNames = MainViewModel.T200Static.Config.SlowLogicOutputs
                .Where(x => x.SendToFP)
                .Select(x => x.Description)
                .ToList();
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            // Rows split the height evenly, and each row top is rounded.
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

    /// <summary>
    /// Lists two rows per discrete block, a "_rare" and a "_freq" name, ordered by cassette bus
    /// address and then block address.
    /// </summary>
    class InputDetectorState:CommonElementViewModel
    {
        private readonly List<string> _outputNames=new List<string>();

        public InputDetectorState(LogicSchemeElement element) : base(element)
        {
            MainViewModel.T200Static.Config.BlockList
            .Where(x => x.BlockType == Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Discrete)
            .OrderBy(b => b.Cassette.BusAddress).ThenBy(b => b.BlockAddress)
            .ToList()
            .ForEach(b =>
            {
                // The two names per block stay adjacent because they are added together.
                _outputNames.Add(b.Name + "_rare");
                _outputNames.Add(b.Name + "_freq");
            });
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

    class SlowLogicInputsViewModel : CommonElementViewModel
    {
        private readonly List<CzgSlowLogicInputItem> inputs;

        public SlowLogicInputsViewModel(LogicSchemeElement element) : base(element)
        {
            // A snapshot of the configured inputs taken at construction.
            inputs = MainViewModel.T200Static.Config.SlowLogicInputs.ToList();
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            // Each row has three columns: group number from x=35, name from x=105, and signal type
            // in the last 30 pixels.
            double rowHeight = Size.Height / inputs.Count;
            for (int i = 0; i < inputs.Count; i++)
            {
                double y = 0.5 + Math.Round(i * rowHeight);
                dc.DrawLine(tools.Pen, new Point(0, y), new Point(Size.Width, y));
                // Inputs without an Imos show an empty group cell.
                dc.DrawText(FTextSmall(inputs[i].Imos?.GroupNumber ?? string.Empty, tools), new Point(35, y));
                dc.DrawText(FTextSmall(inputs[i].Name, tools), new Point(105, y));
                dc.DrawText(FTextSmall(inputs[i].SignalType.ToString(), tools), new Point(Size.Width - 26, y));
            }

            // Column dividers are drawn after the rows, so they lie over the row lines.
            dc.DrawLine(tools.Pen, new Point(30, 0), new Point(30, Size.Height));
            dc.DrawLine(tools.Pen, new Point(100, 0), new Point(100, Size.Height));
            dc.DrawLine(tools.Pen, new Point(Size.Width - 30, 0), new Point(Size.Width - 30, Size.Height));
        }
    }

    class OpCtrlVariableViewModel : CommonElementViewModel
    {
        private readonly Melrevio.CZGLib.CZG2.OperationalControlSettings.VariableOcsItem variable;

        public OpCtrlVariableViewModel(LogicSchemeElement element) : base(element)
        {
            // An attribute that is missing or out of range leaves variable null, and Render then
            // draws only the base.
            if (element.Attributes.ContainsKey("Variable"))
            {
                // int.Parse throws on non-numeric text.
                var i = int.Parse(element.Attributes["Variable"]);
                if (i < MainViewModel.T200Static.Config.OperationalControlSettings.Variables.Count)
                    variable = MainViewModel.T200Static.Config.OperationalControlSettings.Variables[i];
            }
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);
            if (variable is null) return;
            dc.DrawText(FTextSmall(variable.Name, tools), new Point(7, 5));
            // The line splits the element in half, with the variable name in the upper half.
            var y = 0.5 + Size.Height / 2;
            dc.DrawLine(tools.Pen, new Point(0, y), new Point(Size.Width, y));
        }
    }

    class OpCtrlMatrixViewModel : CommonElementViewModel
    {
        private readonly Melrevio.CZGLib.CZG2.OperationalControlSettings.MatrixOcsItem matrix;
        private readonly Melrevio.CZGLib.CZG2.OperationalControlSettings.OcsMatrixRowItem row;

        public OpCtrlMatrixViewModel(LogicSchemeElement element) : base(element)
        {
            // A Matrix index must resolve before Row is read; otherwise both fields stay null.
            if (element.Attributes.ContainsKey("Matrix"))
            {
                var i = int.Parse(element.Attributes["Matrix"]);
                if (i < MainViewModel.T200Static.Config.OperationalControlSettings.MatrixList.Count)
                    matrix = MainViewModel.T200Static.Config.OperationalControlSettings.MatrixList[i];
                else return;
                i = int.Parse(element.Attributes["Row"]);
                // A row index at or beyond RowCnt leaves row null, which also suppresses drawing.
                if (i < matrix.RowCnt) row = matrix.Rows[i];
            }
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);
            if (matrix is null || row is null) return;

            // Two header rows come before the columns. For example, ColumnCnt 3 gives 5 rows, and
            // row 4 shows ColumnNames[2].
            double rowHeight = Size.Height / (matrix.ColumnCnt + 2);
            for (int i = 0; i < matrix.ColumnCnt + 2; i++)
            {
                double y = 0.5 + Math.Round(i * rowHeight);
                dc.DrawLine(tools.Pen, new Point(0, y), new Point(Size.Width, y));
                switch (i)
                {
                    case 0: dc.DrawText(FTextSmall(matrix.Name, tools), new Point(5, y)); break;
                    case 1: dc.DrawText(FTextSmall(row.Name, tools), new Point(5, y)); break;
                    default: dc.DrawText(FTextSmall(matrix.ColumnNames[i - 2].Name, tools), new Point(5, y)); break;
                }
            }
        }
    }
}
