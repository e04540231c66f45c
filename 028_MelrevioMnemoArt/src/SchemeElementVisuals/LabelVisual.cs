/*
 * Shows a text label bound to a LabelElement. The Text, FSize and TextColor setters write to the
 * element first and then to the dependency properties. OnSchemeElementChanged reloads those values
 * from the element. ApplyChanges rounds the font size and commits size and position inside a
 * view-model command. Resizing scales the font by the vertical factor and leaves ElementWidth and
 * ElementHeight unchanged.
 */
using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.MnemoArt.Properties;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Media;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для LabelVisual.xaml
    /// предназначен для отображения Метки, которые используется на обычной мнемосхеме
    /// </summary>
    public class LabelVisual : SchemeElementVisual
    {
        public static readonly DependencyProperty TextProperty =
           DependencyProperty.Register("Text", typeof(string), typeof(LabelVisual), new UIPropertyMetadata("Label"));

        /// <summary>
        /// Registered under the name FSize. WPF calls the callback only when the value actually
        /// changes; it copies the size into the element and recomputes the width from the text only
        /// once IsCorrectWidth is true.
        /// </summary>
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("FSize", typeof(double), typeof(LabelVisual), new UIPropertyMetadata(14.0, (d, e) => { LabelVisual su = (LabelVisual)d; LabelElement asa = (LabelElement)su.SchemeElement; asa.FSize = (double)e.NewValue; if (su.IsCorrectWidth) su.SetWidthByNewElement(asa.Text); }));

        public static readonly DependencyProperty TextColorProperty =
            DependencyProperty.Register("TextColor", typeof(Brush), typeof(LabelVisual), new UIPropertyMetadata(Brushes.Black));


        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                ((LabelElement)SchemeElement).Text = value;
                SetValue(TextProperty, value);
            }
        }
        public override double FSize
        {
            get { return ((LabelElement)SchemeElement).FSize; }
            set
            {
                ((LabelElement)SchemeElement).FSize = value;
                SetValue(SizeProperty, value);
                this.InvalidateVisual();
            }
        }
        public Brush TextColor
        {
            get { return (Brush)GetValue(TextColorProperty); }
            // Stores the brush as its ToString text, for a solid color a #AARRGGBB string, which
            // OnSchemeElementChanged parses back with BrushConverter; the value must not be null.
            set
            {
                ((LabelElement)SchemeElement).TextColorString = value.ToString();
                SetValue(TextColorProperty, value); ;
            }
        }

        public override float ElementWidth { get; set; }
        public override float ElementHeight { get; set; }

        static LabelVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LabelVisual), new FrameworkPropertyMetadata(typeof(LabelVisual)));
        }

        /// <summary>
        /// Calls the base first and returns if the element isn't a LabelElement. It reads
        /// le.FontSize here while the FSize getter reads le.FSize, so this step copies FontSize
        /// into FSize.
        /// </summary>
        public override void OnSchemeElementChanged()
        {
            base.OnSchemeElementChanged();
            LabelElement le = SchemeElement as LabelElement;
            if (le == null)
                return;

            FSize = le.FontSize;
            SetValue(SizeProperty, FSize);
            Text = le.Text;
            BrushConverter bc = new BrushConverter();
            Brush brush = (Brush)bc.ConvertFromString(le.TextColorString);
            TextColor = brush;

            PosX = le.PreciseX;
            PosY = le.PreciseY;
        }

        /// <summary>
        /// Only the font size follows the resize, by factorY: FSize 14 with factorY 2 becomes 28.
        /// The position is recomputed around the scaled center using the unchanged ElementWidth and
        /// ElementHeight.
        /// </summary>
        public override void ScaleChildrenOnResize(float oldWidth, float oldHeight, float newWidth, float newHeight, bool saveAspectY = false)
        {
            float factorX = newWidth / oldWidth;
            float factorY = newHeight / oldHeight;

            float centerX = (PosX + ElementWidth / 2) * factorX;
            float centerY = (PosY + ElementHeight / 2) * factorY;

            FSize = FSize * factorY;

            PosX = centerX - ElementWidth / 2;
            PosY = centerY - ElementHeight / 2;
        }

        /// <summary>
        /// Rounds FSize with Math.Round, so 13.6 becomes 14 and 12.5 becomes 12 by banker's
        /// rounding. It then sets IsCorrectWidth so later size changes resize the width. Font size,
        /// width and position are applied in one command. oldWidth and oldHeight are not read.
        /// </summary>
        public override void ApplyChanges(int newX = 0, int newY = 0, int oldWidth = 0, int oldHeight = 0)
        {
            var label = SchemeElement as LabelElement;

            if (label == null)
                return;

            FSize = (int)System.Math.Round(FSize);

            IsCorrectWidth = true;

            SchemeElementVisualSelector.ViewModel.ExecuteCommand(Properties.Resources.ChangingSizesOfElement).Action(
                () =>
                {
                    label.FontSize = FSize;
                    SetWidthByNewElement(Text);
                    SetPosition(newX, newY);
                });
        }

        public override void LoadVisual()
        {
            OnSchemeElementChanged();
        }

        /// <summary>
        /// Starts false and is set to true by ApplyChanges; until then, font size changes through
        /// SizeProperty leave the width alone.
        /// </summary>
        public bool IsCorrectWidth = false;
    }
}
