/*
 * Displays a measurement as one title line built from a MeasureElement. The precision, calculated
 * measuring and caption dependency properties each have a change callback that writes the new
 * value into the element and rebuilds Title through GetTitle. Only the precision callback and
 * OnSchemeElementChanged also resize the width to fit the title. The font size is fixed at 14.
 */
using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Units;
using LZGUnit = Melrevio.CZGLib.LZG.Units.LZGUnit;
using UserControl = System.Windows.Controls.UserControl;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для MeasureVisual.xaml
    /// предназначен для отображения Измерения, которые также используется на обычной мнемосхеме
    /// </summary>
    public class MeasureVisual : SchemeElementVisual
    {
        public static readonly DependencyProperty TitleProperty =
           DependencyProperty.Register("Title", typeof(string), typeof(MeasureVisual), new UIPropertyMetadata(""));

        private const int MaxValuePrecisionValue = 16;

        private const int MeasureTitleSize = 14;

        /// <summary>
        /// Negative precision throws ArgumentOutOfRangeException. Values above 16 are clamped: 20
        /// sets the property to 16, which re-enters this callback once, and the outer call then
        /// also stores 16. After that the title is rebuilt and the width is fitted to it.
        /// </summary>
        public static readonly DependencyProperty ValuePrecisionProperty =
           DependencyProperty.Register("ValuePrecision", typeof(int), typeof(MeasureVisual), new UIPropertyMetadata(0, (d, e) =>
           {
               MeasureVisual su = (MeasureVisual)d;
               MeasureElement asa = (MeasureElement)su.SchemeElement;
               int newValue = (int)e.NewValue;
               if (newValue < 0)
                   throw new System.ArgumentOutOfRangeException();
               if (newValue > MaxValuePrecisionValue)
               {
                   newValue = MaxValuePrecisionValue;
                   su.ValuePrecision = MaxValuePrecisionValue;
               }
               asa.ValuePrecision = newValue;
               string title = GetTitle(su);
               su.SetWidthByNewElement(title);
               d.SetValue(TitleProperty, title);
           }));

        /// <summary>
        /// Stores the new measuring in the element and rebuilds Title; the width is not refitted
        /// here.
        /// </summary>
        public static readonly DependencyProperty CalculatedMeasuringProperty =
           DependencyProperty.Register("CalculatedMeasuring", typeof(CalculatedMeasuring), typeof(MeasureVisual), new UIPropertyMetadata(null, (d, e) =>
           {
               MeasureVisual su = (MeasureVisual)d;
               MeasureElement asa = (MeasureElement)su.SchemeElement;
               asa.CalculatedMeasuring = (CalculatedMeasuring)e.NewValue;
               d.SetValue(TitleProperty, GetTitle(su));
           }));

        public static readonly DependencyProperty UseUserCaptionProperty =
           DependencyProperty.Register("UseUserCaption", typeof(bool), typeof(MeasureVisual), new UIPropertyMetadata(false, (d, e) =>
           {
               MeasureVisual su = (MeasureVisual)d;
               MeasureElement asa = (MeasureElement)su.SchemeElement;
               asa.UseCaption = (bool)e.NewValue;
               d.SetValue(TitleProperty, GetTitle(su));
           }));

        public static readonly DependencyProperty UserCaptionProperty =
           DependencyProperty.Register("UserCaption", typeof(string), typeof(MeasureVisual), new UIPropertyMetadata(string.Empty, (d, e) =>
           {
               MeasureVisual su = (MeasureVisual)d;
               MeasureElement asa = (MeasureElement)su.SchemeElement;
               asa.Caption = (string)e.NewValue;
               d.SetValue(TitleProperty, GetTitle(su));
           }));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public int ValuePrecision
        {
            get { return (int)GetValue(ValuePrecisionProperty); }
            set
            { SetValue(ValuePrecisionProperty, value); }
        }

        public CalculatedMeasuring CalculatedMeasuring
        {
            get { return (CalculatedMeasuring)GetValue(CalculatedMeasuringProperty); }
            set
            { SetValue(CalculatedMeasuringProperty, value); }
        }

        /// <summary>
        /// A fixed 14; assignments are ignored, so nothing done through FSize changes this visual's
        /// font size.
        /// </summary>
        public override double FSize
        {
            get { return 14; }
            set { }
        }

        public override float ElementWidth { get; set; }
        public override float ElementHeight { get; set; }

        public bool UseUserCaption
        {
            get { return (bool)GetValue(UseUserCaptionProperty); }

            set { SetValue(UseUserCaptionProperty, value); }
        }

        public string UserCaption
        {
            get { return (string)GetValue(UserCaptionProperty); }

            set { SetValue(UserCaptionProperty, value); }
        }

        static MeasureVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MeasureVisual), new FrameworkPropertyMetadata(typeof(MeasureVisual)));
        }

        /// <summary>
        /// Casts without a check, so any element other than a MeasureElement throws. Each
        /// assignment fires its callback only if the value differs from the current property value.
        /// GetTitle reads the element rather than these properties, so the order of the assignments
        /// doesn't change the text.
        /// </summary>
        public override void OnSchemeElementChanged()
        {
            base.OnSchemeElementChanged();
            MeasureElement me = (MeasureElement)SchemeElement;

            ValuePrecision = me.ValuePrecision;

            CalculatedMeasuring = me.CalculatedMeasuring;

            UseUserCaption = me.UseCaption;
            UserCaption = me.Caption;
            SetWidthByNewElement(Title);
        }

        /// <summary>
        /// Rebuilds Title from the element's current state without touching the width.
        /// </summary>
        internal void UpdateTitle()
        {
            Title = GetTitle(this);
        }

        /// <summary>
        /// Builds the format in two passes. The first produces, for precision 2 and no caption,
        /// "{0} = 0.00 {1}", or "{0} 0.00 {1}" with a caption; precision 0 gives "0.". The second
        /// fills in the caption or measuring name and the unit, giving for example "Ua = 0.00 kV".
        /// A null unit leaves a trailing space, and without a measuring both slots become "%s".
        /// </summary>
        private static string GetTitle(MeasureVisual measureVisual)
        {
            MeasureElement me = (MeasureElement)measureVisual.SchemeElement;
            string format = string.Format(me.UseCaption ? "{0} {1} {2}" : "{0} = {1} {2}", "{0}", ("0." + "".PadRight(me.ValuePrecision, '0')), "{1}");
            string result;
            if (me.CalculatedMeasuring != null)
            {
                string measuringUnit = string.Empty;

                LZGUnit unit = me.CalculatedMeasuring.MeasuringUnit;
                if (unit != null)
                {
                    // Absolute mode shows the unit's Name; any other mode shows NominalName.
                    measuringUnit = me.CalculatedMeasuring.MeasuringUnitMode == UnitMode.Absolute ? unit.Name : unit.NominalName;
                }
                result = string.Format(format, me.UseCaption ? me.Caption : me.CalculatedMeasuring.Name, measuringUnit);
            }
            else
            {
                result = string.Format(format, "%s", "%s");
            }
            return result;
        }
    }
}
