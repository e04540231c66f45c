/*
 * Extends the label visual with a destination page number stored on a LinkElement. Loading runs
 * the label logic first and then reads the page. ApplyChanges repeats the label's rounded font
 * size, width and position command, but leaves IsCorrectWidth unchanged.
 */
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.MnemoArt.Properties;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для LinkVisual.xaml
    /// предназначен для отображения Ссылки для тестирования на обычной мнемосхеме
    /// </summary>
    internal class LinkVisual : LabelVisual
    {
        /// <summary>
        /// The callback mirrors the new page into the element, but WPF fires it only when the value
        /// differs from the current one.
        /// </summary>
        public static readonly DependencyProperty DestinationPageProperty =
           DependencyProperty.Register("DestinationPage", typeof(int), typeof(LinkVisual), new UIPropertyMetadata(0, (d, e) => { LinkVisual su = (LinkVisual)d; LinkElement asa = (LinkElement)su.SchemeElement; asa.DestinationPage = (int)e.NewValue; }));

        public int DestinationPage
        {
            get { return (int)GetValue(DestinationPageProperty); }
            // Writes the element directly before SetValue, because the property callback doesn't
            // run when the same value is set again.
            set
            {
                ((LinkElement)SchemeElement).DestinationPage = value;
                SetValue(DestinationPageProperty, value);
            }
        }

        static LinkVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LinkVisual), new FrameworkPropertyMetadata(typeof(LinkVisual)));
        }

        public override void OnSchemeElementChanged()
        {
            base.OnSchemeElementChanged();

            LinkElement le = SchemeElement as LinkElement;

            if (le == null)
                return;

            DestinationPage = le.DestinationPage;
        }

        /// <summary>
        /// FSize is rounded before the type check, so it changes even when the element isn't a
        /// LinkElement. Font size, width and position are then committed in one command.
        /// </summary>
        public override void ApplyChanges(int newX = 0, int newY = 0, int oldWidth = 0, int oldHeight = 0)
        {
            var link = SchemeElement as LinkElement;

            FSize = (int)System.Math.Round(FSize);

            if (link == null)
                return;

            SchemeElementVisualSelector.ViewModel.ExecuteCommand(Properties.Resources.ChangingSizesOfElement).Action(
                () =>
                {
                    (link as LabelElement).FontSize = FSize;
                    SetWidthByNewElement(Text);
                    SetPosition(newX, newY);
                });
        }

        public override void LoadVisual()
        {
            OnSchemeElementChanged();
        }
    }
}
