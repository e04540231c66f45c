/*
 * TextBlock that works as a clickable toggle for an ImosSignalSeriousness value. A left click or
 * Space moves Value to Value.Next(), unless Value is bound OneWay. The text shows the resource
 * name for Warning or Abnormal and is empty for any other value. When Ctrl alone is held, the new
 * value is also passed to MultipleEdit along with the binding and the enclosing RadGridView.
 */
using System.Windows;
using System.Windows.Input;
using Melrevio.CZGLib.CZG2.Matrix;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Data;
using Arm4.Model;

namespace Arm4.View
{
    /// <summary>
    /// Кастомная кнопка - настройка фиксации в АСУ.
    /// </summary>
    class FixingInAsuCheckBox : TextBlock
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(ImosSignalSeriousness), typeof(FixingInAsuCheckBox), new UIPropertyMetadata(OnValueChanged));
        public ImosSignalSeriousness Value
        {
            get { return (ImosSignalSeriousness)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public bool IsReadonlyBinding
        {
            get
            {
                var be = GetBindingExpression(ValueProperty);
                // True only for an explicit OneWay binding; without a binding the expression is
                // null, so the control stays editable.
                return be?.ParentBinding.Mode == BindingMode.OneWay;
            }
        }

        public FixingInAsuCheckBox()
        {
            // Without focus a TextBlock receives no KeyDown, and Space could not change the value.
            Focusable = true;
            KeyDown += OnKeyDown;
            MouseLeftButtonDown += OnMouseDown;

            Loaded += OnLoaded;

            TextAlignment = TextAlignment.Center;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var l = (FixingInAsuCheckBox)d;
            l.Update((ImosSignalSeriousness)e.NewValue);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The value-changed callback does not run while Value is at its default, so the text
            // is set here on load.
            Update(Value);
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsReadonlyBinding) return;
            ChangeValue();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (IsReadonlyBinding) return;
            if (e.Key == Key.Space)
                ChangeValue();
        }

        public void ChangeValue()
        {
            var newValue = Value.Next();
            Value = newValue;

            // The value above has already changed; the remaining rows are updated only when Ctrl
            // is the only modifier held.
            if (System.Windows.Forms.Control.ModifierKeys != System.Windows.Forms.Keys.Control) return;
            if (GetBindingExpression(ValueProperty)?.ParentBinding != null)
                MultipleEdit.HandleMultiEdit(newValue, GetBindingExpression(ValueProperty).ParentBinding, DataContext, this.FindVisualParent<Telerik.Windows.Controls.RadGridView>());
        }

        protected virtual void Update(ImosSignalSeriousness value)
        {
            // Any value other than Warning or Abnormal shows an empty cell.
            Text = value switch
            {
                ImosSignalSeriousness.Warning => Cfg.Properties.Resources.ImosSignalSeriousnessWarning,
                ImosSignalSeriousness.Abnormal => Cfg.Properties.Resources.ImosSignalSeriousnessAbnormal,
                _ => string.Empty
            };
        }
    }
}
