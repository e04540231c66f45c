/*
 * A logic-scheme element labelled "CH rom" that draws its frame and pin labels and shows a live
 * value read from controller memory. The constructor picks the memory block and the slot index.
 * After a memory refresh, NotifyStateUpdated reads that slot and updates State and the cached
 * text. Render draws that text in red. In offline mode MemoryBlock stays null, and _index keeps
 * the index passed in.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Logic;

namespace Arm4.View
{
    class ChRomViewModel : CommonElementViewModel, IActiveElement
    {
        private readonly int _index;
        private string _value;

        /// <summary>
        /// The first two moves mark the corners of a 69 by 79 box without drawing. The rest draws
        /// dividers at x=23 and x=46, with short ticks at y=26 and y=52 in the outer columns.
        /// </summary>
        private static readonly Geometry G = Geometry.Parse("M0,0 M69,79 M23,0 V79 M46,0 V79 M0,26 H23 M46,26 H69 M0,52 H23 M46,52 H69");

        public MemoryBlock MemoryBlock { get; }
        public float State { get; private set; }

        public ChRomViewModel(LogicSchemeElement element, int chInd, bool isSlowLogic) : base(element)
        {
            Nick = "CH\nrom";

            _index = chInd;

            // Offline there is no controller memory map, so no block is chosen.
            if (MainViewModel.Instance.IsOffline) return;

            if (isSlowLogic)
            {
                MemoryBlock = MainViewModel.T200Static.MemoryMap.AnalogSlowLogicSubBuffers[SignalType.State]; // Вообще-то не факт что здесь State
                int ind = MainViewModel.T200Static.Config.LogicElementsCP.IndexOf(element.CzgElement);
                // The slow-logic slot is the sum of SettingCount over elements whose Index is
                // below this element's list position. For example, counts of 2 and 3 give slot 5,
                // which is read as a float at byte 20.
                _index = MainViewModel.T200Static.Config.LogicElementsCP.Where(x => x.Index < ind).Sum(x => x.SettingCount);
            }
            else MemoryBlock = element.Attributes.ContainsKey("IsFlex") && element.Attributes["IsFlex"].Equals("True")
                ? MainViewModel.T200Static.MemoryMap.LogicRamFlex
                : MainViewModel.T200Static.MemoryMap.LogicRam;
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);
            // Scale factors from the 70 by 80 design box to the current size.
            double wMul = Size.Width / 70d;
            double hMul = Size.Height / 80d;

            FormattedText r = FTextSmall("R", tools);
            // Centres a label in a scaled 5-unit band. With hMul = 1, 5 / 2 = 2.5 rounds away to
            // 3, and half the text height is then subtracted.
            double rOfsY = Math.Round(Math.Round(5 * hMul) / 2, MidpointRounding.AwayFromZero) - r.Height / 2;

            dc.DrawText(FTextSmall("C+", tools), new Point(2, 12 * hMul + rOfsY));
            dc.DrawText(FTextSmall("C-", tools), new Point(2, 37 * hMul + rOfsY));
            dc.DrawText(r, new Point(2, 63 * hMul + rOfsY));

            FormattedText maxText = FTextSmall("max", tools);
            dc.DrawText(maxText, new Point(Size.Width - maxText.Width - 2, 12 * hMul + rOfsY));
            dc.DrawText(FTextSmall("min", tools), new Point(Size.Width - maxText.Width - 2, 37 * hMul + rOfsY));
            dc.DrawText(FTextSmall("D", tools), new Point(Size.Width - r.Width - 2, 63 * hMul + rOfsY));

            dc.DrawGeometry(null, tools.Pen, TransformGeometry(G, 0));

            // The value sits just right of the first divider, scaled from x=25.
            if (_value != null) dc.DrawText(FTextSmall(_value, tools.RedPen, tools.Typeface), new Point(25 * wMul, 0));
        }

        public void NotifyStateUpdated()
        {
            if (SchemeElement.IsCP)
            {
                // CP elements hold one float per slot, so the byte offset is _index * 4.
                State = BitConverter.ToSingle(MemoryBlock.Data, _index * 4);
                OnPropertyChanged(() => State);
            }
            else
            {
                // Int16 slots are 2 bytes wide. Slot 10 needs at least 22 bytes, otherwise the
                // update is skipped.
                if (MemoryBlock.Data.Length < (_index + 1) * 2) return;
                _value = BitConverter.ToInt16(MemoryBlock.Data, _index << 1).ToString("D");
                // State alternates between 0 and 1, so every successful update reports a changed
                // value.
                State = (int)State != 0 ? 0 : 1;
                OnPropertyChanged(() => State);
            }
        }
    }
}
