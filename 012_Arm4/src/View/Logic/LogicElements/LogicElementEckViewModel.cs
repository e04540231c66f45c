/*
 * Draws a logic-scheme element as numbered rows, one per drawn button. The rows come from the
 * first electronic-key block in the configuration. The height is split into equal rows by the
 * output count. Each enabled button marked InpOutPosition gets a 1-based number and a name.
 */
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Arm4.View.Logic.LogicElements
{
    internal class LogicElementEckViewModel : CommonElementViewModel
    {
        private readonly CzgESwitchKeysBlock _eSwitchKeysBlock;
        private readonly int _outCount;

        public LogicElementEckViewModel(LogicSchemeElement element, System.Collections.Generic.IEnumerable<LogicSchemeElement> outs)
            : base(element)
        {
            // Takes the first block in the list rather than matching by name, so only one such
            // block is shown.
            _eSwitchKeysBlock = MainViewModel.T200Static?.Config.BlockList
                .ESwitchKeysBlocksLcd.FirstOrDefault();
            
            _outCount = outs.Count();
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            // Returns before base.Render, so with no block nothing at all is drawn, not even the
            // base element.
            if (_eSwitchKeysBlock == null) return;
            
            base.Render(dc, tools);
            int albaCount = 0;
            double albaHeight = Size.Height / _outCount;
            double albaPositionY = System.Math.Round(albaCount * albaHeight) + 0.5;

            int pad = 5;
            // The number column is as wide as the text of GetSectionNoTypeButtonCount plus
            // padding; for example, 12 needs room for two digits.
            FormattedText formatted = FText(_eSwitchKeysBlock.GetSectionNoTypeButtonCount.ToString(), tools, false);
            double sectionButtonWith = formatted.Width + pad*2;
            
            var isEck2 = (_eSwitchKeysBlock.LzgBlock as LzgESwitchKeyBlock)?.ID == 99; // id=99 ЭФ + ЭК
            
            foreach (var section in _eSwitchKeysBlock.Section)
            {
                foreach (var buttons in section.ESwitchKeysButton.Where(x => x.IsSectionEnabled).ToList())
                {
                    foreach (var button in buttons.Buttons.Where(b => b.InpOutPosition))
                    {
                        albaPositionY = System.Math.Round(albaCount * albaHeight) + 0.5;
                        // Without ECK support, the name is taken from ElectronicKeyList by the
                        // running row index, so that list must be in row order and at least as
                        // long as the number of drawn rows.
                        string letter = _eSwitchKeysBlock.Config2.ECKSupported() ? buttons.SectionButtonKeyName : _eSwitchKeysBlock.Config2.ElectronicKeysSettings.ElectronicKeyList[albaCount].Name;
                        dc.DrawLine(tools.Pen, new Point(0, albaPositionY), new Point(Size.Width - 1, albaPositionY));
                        // Row numbers are shown 1-based: the first row is "1".
                        dc.DrawText(FTextSmall((albaCount+1).ToString(), tools, false), new Point((sectionButtonWith + pad) / 4.0, albaPositionY));
                        dc.DrawText(FTextSmall(letter, tools, false), new Point(sectionButtonWith + pad, albaPositionY));
                        albaCount++;
                    }
                }
            }
            // The separator stops GetButtonsTypeButtonEnableCount rows above the bottom, leaving
            // those rows without it.
            dc.DrawLine(tools.Pen, new Point(sectionButtonWith, 0), new Point(sectionButtonWith, Size.Height - _eSwitchKeysBlock.GetButtonsTypeButtonEnableCount * albaHeight));
        }
    }
}
