/*
 * Counter element drawn as an RS trigger relabelled C/R/CT, showing its preset "CounterValue" and
 * the live count. The memory block is chosen the same way as for other logic elements: a
 * slow-logic state buffer indexed by summed settings, or the flex or hard counter block.
 * NotifyStateUpdated reads a float for CP elements, otherwise a 16-bit count cached as text for
 * Render.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Logic;

namespace Arm4.View
{
    class CounterViewModel : RsTriggerViewModel, IActiveElement
    {
        private readonly int _index;
        private string _value;

        public MemoryBlock MemoryBlock { get; }
        public float State { get; private set; }

        public CounterViewModel(LogicSchemeElement element, int index, bool isSlowLogic) : base(element)
        {
            // These are set after the base constructor has run. Base Render reads them at draw
            // time, so the new labels are the ones shown.
            LabelS = "C";
            LabelOut = "CT";

            _index = index;
            // This throws if the attribute is missing.
            Ust = element.Attributes["CounterValue"];

            if (MainViewModel.Instance.IsOffline) return;

            if (isSlowLogic)
            {
                MemoryBlock = MainViewModel.T200Static.MemoryMap.AnalogSlowLogicSubBuffers[SignalType.State]; // Вообще-то не факт что здесь State
                int ind = MainViewModel.T200Static.Config.LogicElementsCP.IndexOf(element.CzgElement);
                _index = MainViewModel.T200Static.Config.LogicElementsCP.Where(x => x.Index < ind).Sum(x => x.SettingCount);
            }
            else MemoryBlock = element.Attributes.ContainsKey("IsFlex") && element.Attributes["IsFlex"].Equals("True")
                ? MainViewModel.T200Static.MemoryMap.LogicCountersFlex
                : MainViewModel.T200Static.MemoryMap.LogicCountersHard;
        }

        public override void Render(DrawingContext dc, DrawTools tools)
        {
            base.Render(dc, tools);

            // The live count is drawn in red near the top-right corner.
            if (_value != null) dc.DrawText(FTextSmall(_value, tools.RedPen, tools.Typeface), new Point(Size.Width - 15, 0));
        }

        public void NotifyStateUpdated()
        {
            if (SchemeElement.IsCP)
            {
                State = BitConverter.ToSingle(MemoryBlock.Data, _index * 4);
                OnPropertyChanged(() => State);
            }
            else
            {
                // Each counter occupies 4 bytes, of which only the first two are read. For
                // example, index 3 gives start 12 and needs 16 bytes.
                int start = _index << 2; // CounterValue is short
                if (MemoryBlock.Data.Length < start + 4) return;

                _value = BitConverter.ToInt16(MemoryBlock.Data, start).ToString("D");
                // This flip guarantees a changed State on every update.
                State = (int)State != 0 ? 0 : 1;
                OnPropertyChanged(() => State);
            }
        }
    }
}
