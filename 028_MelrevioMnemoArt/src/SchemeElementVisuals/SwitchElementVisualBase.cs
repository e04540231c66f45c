/*
 * Exposes a switch element's CalculatedMeasuring and SignalInfluence as dependency properties, so
 * bindings can edit them. Their change callbacks write each new value into the element.
 * OnSchemeElementChanged goes the other way: after base processing it loads both values from the
 * element, which keeps the visual and the element in step.
 */
using System.Windows;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.MnemoArt.SchemeElementVisuals;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public abstract class SwitchElementVisualBase : SchemeElementWithAssignedImageVisual<SwitchElementBase>
    {
        /// <summary>
        /// The callback runs only when the value actually changes, and it writes the new value into
        /// the typed element.
        /// </summary>
        public static readonly DependencyProperty CalculatedMeasuringProperty
            = DependencyProperty.Register("CalculatedMeasuring", typeof(CalculatedMeasuring), typeof(SwitchElementVisualBase),
                new UIPropertyMetadata(null, (d, e) =>
                {
                    var vm = (SwitchElementVisualBase)d;
                    var m = vm.SchemeElement;

                    m.CalculatedMeasuring = (CalculatedMeasuring)e.NewValue;
                }));

        public CalculatedMeasuring CalculatedMeasuring
        {
            get { return (CalculatedMeasuring)this.GetValue(CalculatedMeasuringProperty); }
            set { this.SetValue(CalculatedMeasuringProperty, value); }
        }

        /// <summary>
        /// The default value is default(SwitchSignalInfluence), so loading an element with that
        /// value raises no callback.
        /// </summary>
        public static readonly DependencyProperty SignalInfluenceProperty
            = DependencyProperty.Register("SignalInfluence", typeof(SwitchSignalInfluence), typeof(SwitchElementVisualBase),
                new UIPropertyMetadata(default(SwitchSignalInfluence), (d, e) =>
                {
                    var m = ((SwitchElementVisualBase)d).SchemeElement;
                    m.SignalInfluence = (SwitchSignalInfluence)e.NewValue;
                }));

        public SwitchSignalInfluence SignalInfluence
        {
            get { return (SwitchSignalInfluence)this.GetValue(SignalInfluenceProperty); }
            set { this.SetValue(SignalInfluenceProperty, value); }
        }

        public override void OnSchemeElementChanged()
        {
            base.OnSchemeElementChanged();

            // If the loaded values differ from the current ones, the callbacks fire and write the
            // same values back to the element, which leaves it unchanged.
            CalculatedMeasuring = SchemeElement.CalculatedMeasuring;
            SignalInfluence = SchemeElement.SignalInfluence;
        }

    }
}
