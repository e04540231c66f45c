/*
 * A Telerik page-view page that passes UpdateView, Activate, Deactivate and Dispose on to the
 * child controls that implement the matching interfaces. AddControl places children on the page.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HFTUIClasses.Classes;
using Telerik.WinControls.UI;

namespace HFTUIClasses.Controls
{
    public class UpdatablePageView: RadPageViewPage, IUpdatable, IActivatable
    {
        public UpdatablePageView(string text): base(text)
        {
            AutoScroll = true;
        }

        public new void Dispose()
        {
            // The ToList snapshot is needed because disposing a child removes it from Controls
            // during the loop.
            Controls.OfType<IDisposable>().ToList().ForEach(x=>x.Dispose());
            base.Dispose();
        }

        public void UpdateView()
        {
            Controls.OfType<IUpdatable>().ToList().ForEach(x => x.UpdateView());
        }

        public void Activate()
        {
            // Children are refreshed before activation, so a child such as TermWorkModeCtrl
            // decides whether to start its timer from up-to-date visibility.
            UpdateView();
            Controls.OfType<IActivatable>().ToList().ForEach(x => x.Activate());
        }

        public void Deactivate()
        {
            Controls.OfType<IActivatable>()
                .ToList()
                .ForEach(x=>x.Deactivate());
        }

        public void AddControl(Control ctrl)
        {
            Controls.Add(ctrl);
        }
    }
}
