/*
 * Draws a logic-scheme element as a table of key rows built from the block whose name matches the
 * scheme element. The height is split into equal rows, one per output. Render fills them with one
 * running row index: first the section groups, then the section-button groups. Each row shows a
 * button ID and a label built by EckName. Column widths come from measured text, including the
 * longest section name from GetStringMaxLenthSection.
 */
using Arm4.Model;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Arm4.View.Logic.LogicElements
{
    internal class LogicElementESwitckKeySignalsViewModel : CommonElementViewModel
    {
        public readonly CzgESwitchKeysBlock ESwitchKeysBlock;
        private readonly int _outCount;

        public LogicElementESwitckKeySignalsViewModel(LogicSchemeElement element, System.Collections.Generic.IEnumerable<LogicSchemeElement> outs)
            : base(element)
        {
            // The block is matched by name to the scheme element; if none matches the field stays
            // null and Render draws only the base element.
            ESwitchKeysBlock = (CzgESwitchKeysBlock)MainViewModel.T200Static?.Config
                .BlockList.GetBlocksOfType(Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.ESwitchKeysLcd).FirstOrDefault(x => x.Name.Equals(element.LogicSchemeName));
            
            _outCount = outs.Count();
            // Uses the block's console address in the caption, or 1 when no block matched.
            Name = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.SignalConsoleEck, ESwitchKeysBlock?.ConsoleAddress ?? 1);
        }
        
        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);
            if (ESwitchKeysBlock == null)
                return;
            // Each drawn button takes one of _outCount equal rows; for example, a height of 120
            // with 6 outputs gives 20 per row.
            double albaHeight = Size.Height / _outCount;
            // Running row index shared by both loops below, so section-button rows continue under
            // the section rows instead of restarting at the top.
            int albaCount = 0;
            double albaPositionY = System.Math.Round(albaCount * albaHeight) + 0.5; // откуда отрисовываем линию у буквы
            double buttonPositionY = System.Math.Round(albaCount * albaHeight) + 0.5; // где заканчивается линия у буквы

            int pad = 5;
            FormattedText formatted = FText(GetStringMaxLenthSection(), tools, false);
            // The name column fits the longest section name plus 5 on each side; for example, a
            // name 40 wide gives 50, and the group name is then drawn at 12.5.
            double sectionNamePos = formatted.Width + pad *2;
            double nameSectionPos = sectionNamePos / 4; // сдвиг по X для имени сегмента
            // Adds a column one "A" wide plus padding for the button ID; with "A" 8 wide this ends
            // at 68, and the ID sits 4.5 into it.
            double sectionButtonWith = sectionNamePos + FText(@"A", tools, false).Width + pad*2; // место для номера и названия кнопок
            double nameBtnPos = (sectionButtonWith - sectionNamePos) / 4; // сдвиг по Х для номера кнопки

            foreach (var section in ESwitchKeysBlock.Section)
            {
                // Only groups with at least one button marked InpOutPosition get rows, matching
                // the filter on the inner loop.
                foreach (var keysButton in section.ESwitchKeysButton.Where(x => x.Buttons.Any(b => b.InpOutPosition)))
                {
                    // Remembers where this group starts so its name can be placed within the
                    // group's own span.
                    double sectionStartY = buttonPositionY;
                    foreach (var button in keysButton.Buttons.Where(b => b.InpOutPosition))
                    {
                        string letter = EckName(keysButton.SectionButtonKeyName, button.NamePositionKey);
                        albaPositionY = System.Math.Round(albaCount * albaHeight) + 0.5;
                        // Row lines start after the name column, so the group name cell on the
                        // left stays unbroken.
                        dc.DrawLine(tools.Pen, new Point(sectionNamePos, albaPositionY), new Point(Size.Width - 1, albaPositionY));
                        dc.DrawText(FTextSmall(button.ID.ToString(), tools, false), new Point(sectionNamePos + nameBtnPos, albaPositionY));
                        dc.DrawText(FTextSmall(letter, tools, false), new Point(sectionButtonWith + pad, albaPositionY));
                        albaCount++;
                    }
                    // отрисовка сегмента
                    buttonPositionY = System.Math.Round(albaCount * albaHeight) + 0.5;
                    // The group name goes a quarter of the way down the group's span; the
                    // full-width line below closes the group.
                    dc.DrawText(FTextSmall(keysButton.KeyName, tools, false), new Point(nameSectionPos, sectionStartY + (buttonPositionY - sectionStartY) / 4));
                    dc.DrawLine(tools.Pen, new Point(0, buttonPositionY), new Point(Size.Width - 1, buttonPositionY));
                }
                
            }
            // линии по X
            foreach (var sectionList in ESwitchKeysBlock.SectionButton)
            {
                foreach (var keysButton in sectionList.ESwitchKeysButton.Where(x => x.Buttons.Any(b => b.InpOutPosition)))
                {
                    foreach (var button in keysButton.Buttons.Where(b => b.InpOutPosition))
                    {
                        string letter = EckName(keysButton.SectionButtonKeyName, button.NamePositionKey);
                        // Rows here take their Y from the shared index, and the line runs the full
                        // width because these groups have no name cell.
                        buttonPositionY = System.Math.Round(albaCount * albaHeight) + 0.5;
                        dc.DrawLine(tools.Pen, new Point(0, buttonPositionY), new Point(Size.Width - 1, buttonPositionY));
                        dc.DrawText(FTextSmall(letter, tools, false), new Point(sectionButtonWith + pad, buttonPositionY));
                        albaCount++;
                    }
                    // Drawn at the Y of this group's last row.
                    dc.DrawText(FTextSmall(keysButton.KeyName, tools, false), new Point(sectionButtonWith / 4 + pad, buttonPositionY));
                }
            }
            dc.DrawLine(tools.Pen, new Point(sectionButtonWith, 0), new Point(sectionButtonWith, Size.Height));
            // линии по Y
            dc.DrawLine(tools.Pen, new Point(sectionNamePos, 0), new Point(sectionNamePos, Size.Height - ESwitchKeysBlock.GetButtonsTypeButtonEnableCount * albaHeight));
        }

        private string EckName(string SectionButtonKeyName, string NamePositionKey)
        {
            // Adds ": " only when both parts are non-blank; for example, "K" and "2" give "K: 2",
            // while "K" and "" give "K".
            return !string.IsNullOrWhiteSpace(SectionButtonKeyName) && !string.IsNullOrWhiteSpace(NamePositionKey)
                ? $"{SectionButtonKeyName}: {NamePositionKey}"
                : $"{SectionButtonKeyName}{NamePositionKey}";
        }
        
        private string GetStringMaxLenthSection()
        {
            // Gives the longest KeyName among the sections, or an empty string when there are
            // none; it is only used to measure the name column.
            return ESwitchKeysBlock.GetSections(false).OrderByDescending(s => s.KeyName.Length).FirstOrDefault()?.KeyName ?? string.Empty;
        }
    }
}
