using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections.Generic;

namespace Arm4.View.Controls
{
    /// <summary>
    /// A TextBlock whose content is rebuilt from TextParts. Each pair is a text fragment plus a
    /// flag that marks the fragment as highlighted.
    /// </summary>
    public class FormattedTextBlockForList : TextBlock
    {
        /// <summary>
        /// Получение и установка параметров строки
        /// </summary>
        public List<KeyValuePair<string, bool>> TextParts
        {
            get { return (List<KeyValuePair<string, bool>>)GetValue(TextPartsProperty); }
            set { SetValue(TextPartsProperty, value); }
        }

        /// <summary>
        /// Создание свойства для получения и установки
        /// сформированной строки и её параметров форматирования
        /// </summary>
        public static readonly DependencyProperty TextPartsProperty =
            DependencyProperty.Register("TextParts", typeof(List<KeyValuePair<string, bool>>), typeof(FormattedTextBlockForList),
                                        new PropertyMetadata(null, OnTextPartsChanged));

        /// <summary>
        /// Обработчик события, срабатывающего при изменении свойства
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnTextPartsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The text is rebuilt only when the owner is this control and the new value is a list.
            // Setting TextParts to null keeps the old inlines as they are.
            var fTextBlock = d as FormattedTextBlockForList;

            var parts = e.NewValue as List<KeyValuePair<string, bool>>;
            if (fTextBlock != null && parts != null)
                fTextBlock.UpdateText(parts);
        }

        /// <summary>
        /// Обновляет исходные данные и формирует в них
        /// параметры строки
        /// </summary>
        /// <param name="parts"></param>
        private void UpdateText(List<KeyValuePair<string, bool>> parts)
        {
            // Existing inlines are dropped first so that each new assignment replaces the text
            // instead of appending to it.
            Inlines.Clear();

            if (parts == null)
                return;

            foreach (var part in parts)
            {
                // A space follows each fragment except a line break, so a new line never starts
                // with a space. For example, "A", NewLine, "B" gives "A \nB ".
                var run = new Run(part.Key + (part.Key.Equals(Environment.NewLine) ? string.Empty : " "))
                {
                    // Highlighted parts are semi-bold in opaque red (A=255, R=255, G=B=0). Other
                    // parts keep the control's Foreground.
                    FontWeight = part.Value ? FontWeights.SemiBold : FontWeights.Normal,
                    Foreground = part.Value ? new SolidColorBrush(new Color {A = 255, R = 255}) : Foreground,
                };
                Inlines.Add(run);
            }
        }
    }
}
