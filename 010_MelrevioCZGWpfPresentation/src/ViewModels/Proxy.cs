/*
 * A hidden element that relays a value from its In property to its Out property, so that a binding
 * on In can feed a two-way binding on Out. In's change callback pushes the new value into Out.
 * Out's callback queues a reset of Out to In when Out receives a value from a non-local source.
 */
using System.Windows;
using System.Windows.Data;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class Proxy : FrameworkElement
    {
        public Proxy()
        {
            // Collapsed so that the element takes no layout space while its bindings still
            // operate.
            this.Visibility = Visibility.Collapsed;
        }

        public static readonly DependencyProperty InProperty = DependencyProperty.Register("In", 
            typeof(object),
            typeof(Proxy),
            new FrameworkPropertyMetadata((d, args) =>
            {
                var p = d as Proxy;
                // In is copied only when Out has a binding; without one there is no target to push
                // the value to.
                if (BindingOperations.GetBinding(d, OutProperty) != null && p != null)
                {
                    p.Out = args.NewValue;
                }
            })
            {
                BindsTwoWayByDefault = false,
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            }
        );

        public static readonly DependencyProperty OutProperty = DependencyProperty.Register("Out",
            typeof(object),
            typeof(Proxy),
            new FrameworkPropertyMetadata((d, args) =>
            {
                var valueSource = DependencyPropertyHelper.GetValueSource(d, args.Property);
                var p = d as Proxy;
                if (p != null)
                {
                    // A locally set value is left alone. A value from any other source is
                    // overwritten with In on a later dispatcher pass at DataBind priority.
                    if (valueSource.BaseValueSource != BaseValueSource.Local)
                    {
                        var inValue = p.In;
                        // On object, != is a reference comparison, so two equal boxed values still
                        // count as different.
                        if (args.NewValue != inValue)
                        {
                            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                                System.Windows.Threading.DispatcherPriority.DataBind,
                                new System.Action(() => { p.Out = p.In; }));

                        }

                    }
                }
            })
            {
                BindsTwoWayByDefault = true,
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            }
        );

        public object In
        {
            get { return GetValue(InProperty); }
            set { SetValue(InProperty, value); }
        }
        public object Out
        {
            get { return GetValue(OutProperty); }
            set { SetValue(OutProperty, value); }
        }
    }
}
