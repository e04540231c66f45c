/*
 * Base for the HFT pages: it keeps the terminal passed in and turns each OnUpdate into an
 * UpdateEvent for subscribers.
 */
using HFTransceiverClasses;

namespace Arm4.View
{
    abstract class HFTCtrlViewModel : PageViewModelBase
    {
        public bool UpdateStart { get; set; }

        public HFTTerminal Terminal { get; private set; }

        public HFTCtrlViewModel(HFTTerminal terminal)
        {
            Terminal = terminal;
        }

        public event System.Action UpdateEvent;

        protected override void OnUpdate() { UpdateEvent?.Invoke(); }
    }
}
