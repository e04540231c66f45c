/*
 * Hosts a WPF view inside a WinForms document view through an ElementHost that fills the form. The
 * base class's initialize, update and uninitialize hooks are passed straight to the WPF view.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.Views;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Форма документа, в которой показывается WPF-представление. Привязка к конфигурации,
    /// обновление и отвязка передаются самому WPF-представлению.
    /// </summary>
    public class WpfViewHost : CzgDocumentViewBase
    {
        public WpfViewHost(WpfView wpfView)
        {
            WpfView = wpfView;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = wpfView });
        }

        public WpfView WpfView { get; }

        /// <summary>
        /// Built from the hosted view's class and the current title, so it compares equal to the
        /// ViewType that created this host.
        /// </summary>
        public override ViewType ViewType => new ViewType(WpfView.GetType(), Text);

        protected override void OnInitalizing()
        {
            // A CZGConfig that is not a CzgConfig2 reaches Initialize as null.
            WpfView.Initialize(CZGConfig as CzgConfig2, CzgCommandManager);
        }

        protected override void OnUpdatingView()
        {
            WpfView.UpdateView();
        }

        protected override void OnUninitalizing()
        {
            WpfView.Uninitialize();
        }
    }
}
