/*
 * Backs a custom dialog window, letting a caller-supplied input control edit a property of the
 * dialog's model. The constructor keeps the model and owner and wires the button command. If the
 * model carries a content element, that element is bound two-way to the model and added to the
 * given panel. SetContentUiElement picks the binding by the element's exact runtime type name: a
 * TextBox is bound to InputString, a RadNumericUpDown to InputInt, and a ComboBox's items to
 * InputObject. Any other type is left unbound and is not added. The button command only raises the
 * model's ButtonOkEvent, so closing and reading the result are up to the model's subscribers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Arm4.Model;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

#pragma warning disable 1591

namespace Arm4.ViewModel
{
	public class RadWindowsCustomViewModel : ViewModelBase
	{
		public Window Owner;
		public DelegateCommand ButtonClickCommand { get; }
		public RadWindowsCustomModel RadWindows { get;}
		public RadWindowsCustomViewModel(RadWindowsCustomModel model, Window owner, object stackPanel)
		{
			RadWindows = model;
			Owner = owner;
			ButtonClickCommand = new  DelegateCommand(ButtonClick);
			if (RadWindows.ContentUiElement != null)
				SetContentUiElement(RadWindows.ContentUiElement, stackPanel);
		}

		public void SetContentUiElement( object element, object stackPanel)
		{
			// Without a StackPanel nothing is bound or added, so the element never appears in the
			// dialog.
			if( !((stackPanel is StackPanel) )) return;
			// Matching uses GetType().Name, so a subclass of TextBox or ComboBox falls to no case
			// and is silently dropped.
			switch (element.GetType().Name)
			{
				case "TextBox":
					var textBox = element as TextBox;
					if (textBox != null)
					{
						// PropertyChanged as the trigger writes InputString on every keystroke,
						// not only when focus is lost.
						textBox.SetBinding(TextBox.TextProperty,
						new System.Windows.Data.Binding
						{
							Source = RadWindows,
							Path = new PropertyPath("InputString"),
							Mode = BindingMode.TwoWay,
							UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
						});
							(stackPanel as StackPanel)?.Children.Add(textBox);
					}
					break;

				case "RadNumericUpDown":
					var numericUpDown = element as RadNumericUpDown;
					if (numericUpDown != null)
					{
						numericUpDown.SetBinding(RadRangeBase.ValueProperty,
						new System.Windows.Data.Binding
						{
							Source = RadWindows,
							Path = new PropertyPath("InputInt"),
							Mode = BindingMode.TwoWay,
							UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
						});
						(stackPanel as StackPanel)?.Children.Add(numericUpDown);
					}
					break;

				case "ComboBox":
					var comboBox = element as ComboBox;
					if (comboBox != null)
					{
						// Only ItemsSource is bound to InputObject, so the combo box's selection
						// is not written back to the model by this binding.
						comboBox.SetBinding(ItemsControl.ItemsSourceProperty,
						new System.Windows.Data.Binding
						{
							Source = RadWindows,
							Path = new PropertyPath("InputObject"),
							Mode = BindingMode.TwoWay,
							UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
						});
						(stackPanel as StackPanel)?.Children.Add(comboBox);
					}
					break;

			}
		}

		public void ButtonClick(object obj)
		{
			// The command parameter becomes the event sender; with no subscribers the click does
			// nothing.
			RadWindows.ButtonOkEvent?.Invoke(obj, EventArgs.Empty);
		}
	}
}
