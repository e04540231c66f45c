/*
 * These view models draw the bodies of logic-scheme elements onto a WPF DrawingContext, reading
 * their data from the shared static configuration in MainViewModel.T200Static.Config. The render
 * overrides first call the base render and then add grid lines and text on top. One element shows
 * a virtual key and its outputs, another a table of slow logic outputs, and another the digital
 * input blocks split into a hardware section and a digital section. The in/out element only pads
 * its name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Arm4.View
{
    internal class OpCtrlVkeyViewModel : CommonElementViewModel
    {
        /// <summary>
        /// Stays null when the "VKey" attribute is absent or its index is not below the count of
        /// configured virtual keys; Render then draws only the base element.
        /// </summary>
        private readonly VirtualKeyOcsItem vkey;

        public OpCtrlVkeyViewModel(LogicSchemeElement element) : base(element)
        {
            if (element.Attributes.ContainsKey("VKey"))
            {
                var n = int.Parse(element.Attributes["VKey"]);
                if (n < MainViewModel.T200Static.Config.OperationalControlSettings.VirtualKeys.Count)
                    vkey = MainViewModel.T200Static.Config.OperationalControlSettings.VirtualKeys[n];
            }
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);
            if (vkey == null) return;
            // There is one row for the key name plus one per output, for example a height of 90
            // with 2 outputs gives rows 30 high with lines at y 0.5, 30.5 and 60.5.
            var height = Size.Height / (vkey.OutputsCnt + 1);
            for (var i = 0; i < vkey.OutputsCnt + 1; ++i)
            {
                // The half-pixel offset puts a one-pixel line on a pixel centre so it renders
                // sharp.
                var y = System.Math.Round(i * height) + .5;
                dc.DrawLine(tools.Pen, new Point(0, y), new Point(Size.Width, y));
                switch (i)
                {
                    case 0:
                        dc.DrawText(FTextSmall(vkey.Name, tools), new Point(5, y));
                        break;
                    default:
                        // Row 0 holds the key name, so row i shows output i-1.
                        dc.DrawText(FTextSmall(vkey.Outputs[i - 1].Name, tools), new Point(5, y));
                        break;
                }
            }
        }
    }

    internal class SlowLogicOutputsViewModel : CommonElementViewModel
    {
        private readonly List<CzgSlowLogicOutputItem> outputs;
        public SlowLogicOutputsViewModel(LogicSchemeElement element) : base(element)
        {
            // ToList takes a copy at construction, so later changes to the configured collection
            // are not shown.
            outputs = MainViewModel.T200Static.Config.SlowLogicOutputs.ToList();
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);
            var height = Size.Height/outputs.Count;
            for (var i = 0; i < outputs.Count; ++i)
            {
                var y = System.Math.Round(i * height) + .5;
                dc.DrawLine(tools.Pen, new Point(0, y), new Point(Size.Width - 1, y));
                // The three text columns start at 55 and 85, just right of the separators drawn at
                // x 50 and 80 below.
                dc.DrawText(FTextSmall($"M{i + 1}", tools), new Point(5, y));
                dc.DrawText(FTextSmall($"{outputs[i].SignalType}", tools), new Point(55, y));
                dc.DrawText(FTextSmall(outputs[i].Description, tools), new Point(85, y));
            }
            dc.DrawLine(tools.Pen, new Point(50, 0), new Point(50, Size.Height));
            dc.DrawLine(tools.Pen, new Point(80, 0), new Point(80, Size.Height));
            dc.DrawLine(tools.Pen, new Point(Size.Width-1, 0), new Point(Size.Width-1, Size.Height));
        }
    }

    internal class InOutElementViewModel : CommonElementViewModel
    {
        public InOutElementViewModel(LogicSchemeElement element) : base(element)
        {
            // "In" gets four non-breaking spaces (char 160) appended, while every other name gets
            // four ordinary spaces in front.
            if (Name == "In") Name += "    ".Replace(' ', System.Convert.ToChar(160));
            else Name = "    " + Name;
        }
    }

    internal class ReceptionViewModel : CommonElementViewModel
    {
        private readonly List<string> _outputNames;

        public ReceptionViewModel(LogicSchemeElement element, System.Collections.Generic.IEnumerable<LogicSchemeElement> outs) : base(element)
        {
            _outputNames = outs.Select(o => o.Attributes["InOutName"]).ToList();
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);
            // The row height dO below divides by this count, so nothing beyond the base is drawn
            // when there are no outputs.
            if (!_outputNames.Any()) return;
            var vline1X = System.Math.Floor(Size.Width * 0.15) + .5;
            var vline2X = System.Math.Floor(Size.Width * 0.3) + .5;
            // Columns from left are the rotated section title (first 15% of the width), the
            // rotated block name (up to 30%), the circuit number (wide enough for "000" plus 6),
            // and then the circuit name.
            var vline3X = vline2X + System.Math.Floor(FText("000", tools).Width) + 6;
            dc.DrawLine(tools.Pen, new Point(vline1X, 0), new Point(vline1X, Size.Height));
            dc.DrawLine(tools.Pen, new Point(vline2X, 0), new Point(vline2X, Size.Height));
            dc.DrawLine(tools.Pen, new Point(vline3X, 0), new Point(vline3X, Size.Height));

            var allBlocks = MainViewModel.T200Static.Config.BlockList.GetDigitalInputsBlocksWithControlBlock.ToList();
            var hardBlocks = allBlocks.Where(block => block.BlockType == LzgBlockType2.StdHardOut || block.BlockType == LzgBlockType2.PWMControllerBlock
                    || block.BlockType == LzgBlockType2.ODin || block.BlockType == LzgBlockType2.TransmittPWM).ToList();
            var digBlocks = allBlocks.Where(block => block.BlockType == LzgBlockType2.StdDigitalOut).ToList();
            // Every output name gets one row, for example a height of 200 with 20 names gives rows
            // 10 high.
            var dO = Size.Height / _outputNames.Count;
            // The hardware section height counts the input circuits of each block plus the
            // CircuitCount of its extended blocks, times the row height.
            var y1 = hardBlocks.Sum(b => b.Circuits.Count(c => c is Melrevio.CZGLib.CZG2.Blocks.CzgDigitalInputBlockCircuit)
                + b.ExtendedBlocks.Sum(x => x.CircuitCount)) * dO;
            var y2 = digBlocks.Sum(b => b.Circuits.Count) * dO;
            System.Action<string, 
                List<Melrevio.CZGLib.CZG2.Blocks.CzgDigitalBlock>, 
                double, double> drawBlocks = (title, blocks, y0, height) =>
                {
                    var text = FText(title, tools);
                    var x = (vline1X - text.Height) * .5;
                    var y = (height + text.Width)*.5 + y0;
                    var iY = y0;
                    // Rotating by -90 about the anchor turns the text to run upward, so the anchor
                    // y is moved down by half the text width and the label is centred in its
                    // column and section.
                    dc.PushTransform(new RotateTransform(-90, x, y));
                    dc.DrawText(text, new Point(x, y));
                    dc.Pop();
                    foreach (var block in blocks)
                    {
                        // Numbering restarts at 1 for each block and runs on through its extended
                        // blocks.
                        var n = 1;
                        var addedBlocks = new List<Melrevio.CZGLib.CZG2.Blocks.CzgDigitalBlock> {block};
                        // Extended blocks are drawn under this block only when AddedBlockCount is
                        // above 1.
                        if (block.LzgBlock.AddedBlockCount > 1)
                            block.ExtendedBlocks.Each(e => addedBlocks.Add(e));
                        var str = block.Cassette != null
                            ? $"{block.Cassette.Name} - {block.Name} ({block.LzgName})"
                            : $"{block.Name} ({block.LzgName})";
                        text = FText(str, tools);
                        x = (vline2X - vline1X - text.Height) * .5 + vline1X;
                        y = (addedBlocks.Sum(s=>s.CircuitCount)*dO + text.Width) * .5 + y0;
                        // iY keeps the section start, so the first block of a section gets no
                        // separator above it.
                        if (y0 > iY)
                            dc.DrawLine(tools.Pen, new Point(vline1X, y0), new Point(Size.Width, y0));
                        dc.PushTransform(new RotateTransform(-90, x, y));
                        dc.DrawText(text, new Point(x, y));
                        dc.Pop();
                        foreach (var addedBlock in addedBlocks)
                        {
                            var circuits = addedBlock.Circuits.Where(c => c is Melrevio.CZGLib.CZG2.Blocks.CzgDigitalInputBlockCircuit).ToList();
                            for (var i = 0; i <circuits.Count; ++i)
                            {
                                var circuit = circuits[i];
                                var text1 = FTextSmall($"{n++}", tools);
                                dc.DrawText(text1, new Point(vline2X+3, y0));
                                var text2 = FTextSmall(circuit.Name, tools, circuit.Name_Param.IsChanged);
                                dc.DrawText(text2, new Point(vline3X+3, y0));
                                // The first row of each added block gets no line here, because the
                                // line after the previous added block, or the block separator,
                                // already marks it.
                                if (i > 0) dc.DrawLine(tools.Pen, new Point(vline2X, y0), new Point(Size.Width, y0));
                                y0 += dO;
                            }
                            dc.DrawLine(tools.Pen, new Point(vline2X, y0), new Point(Size.Width, y0));
                        }
                    }
                };
            // The divider between the sections is drawn only when it falls strictly inside the
            // element.
            if (y1 > 0 && y1 < Size.Height)
                dc.DrawLine(tools.Pen, new Point(0, y1), new Point(Size.Width, y1));
            if (y1 > 0)
                drawBlocks(Cfg.Properties.Resources.HardwareDiscreteInputs, hardBlocks, 0, y1);
            // The digital section starts where the hardware section ends, at y1.
            if (y2 > 0)
                drawBlocks(Cfg.Properties.Resources.DigitalDiscreteInputs, digBlocks, y1, y2);
        }

    }
}
