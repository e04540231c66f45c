/*
 * A focusable content control that shows a bool Value as text and toggles it on left click or
 * Space. The toggle is skipped when Value is bound OneWay. Holding only Ctrl while toggling inside
 * a RadGridView passes the new value to MultipleEdit.HandleMultiEdit so that other rows are edited
 * too. Subclasses override Update to change how each state is drawn.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class CircleCheckBox : ContentControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(bool), typeof(CircleCheckBox), new UIPropertyMetadata(OnValueChanged));

        public bool Value
        {
            get { return (bool)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Has binding to Value property and it is ReadOnly?
        /// </summary>
        public bool IsReadonlyBinding
        {
            get
            {
                var expression = GetBindingExpression(ValueProperty);
                // With no binding, the expression is null, the comparison gives false, and the
                // control stays editable; only an explicit OneWay binding locks it.
                return expression?.ParentBinding.Mode == BindingMode.OneWay;
            }
        }

        public CircleCheckBox()
        {
            Focusable = true;
            KeyDown += OnKeyDown;
            MouseLeftButtonDown += OnMouseDown;
            // The value-changed callback fires only on a change, so a control that keeps the
            // default false would show no content without this first Update on load.
            Loaded += OnLoaded;
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CircleCheckBox)d).Update((bool)e.NewValue);
            
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Update(Value);
        }

        public virtual void OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (IsReadonlyBinding)
                return; // cannot change always ReadOnly value
            
            ChangeValue();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (IsReadonlyBinding)
                return; // cannot change always ReadOnly value
            if (e.Key == Key.Space)
                ChangeValue();
        }

        public void ChangeValue()
        {
            var newValue = !Value;
            Value = newValue;

            // The check requires exactly Ctrl, so Ctrl+Shift or no modifier ends after the single
            // toggle.
            if (System.Windows.Forms.Control.ModifierKeys != System.Windows.Forms.Keys.Control)
                return;

            // The multi-edit needs both a grid ancestor and a binding on Value, because the
            // binding tells HandleMultiEdit which property to set on the other rows.
            var gridView = this.FindVisualParent<RadGridView>();
            if (gridView != null && GetBindingExpression(ValueProperty)?.ParentBinding != null)
                MultipleEdit.HandleMultiEdit(newValue, GetBindingExpression(ValueProperty).ParentBinding, DataContext, gridView);
        }

        protected virtual void Update(bool value)
        {
            Content = value ? " + " : "\u3164\u3164";
        }
    }
}
