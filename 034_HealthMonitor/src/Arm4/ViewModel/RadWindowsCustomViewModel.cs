/*
 * Connects a RadWindowsCustomModel to a dialog. The constructor stores the model and owner,
 * creates the button command and hands any ContentUiElement to SetContentUiElement. That method
 * binds the control two-way to one of the model's input properties and adds it to the given
 * StackPanel. A button click only forwards to the model's ButtonOkEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Arm4.Model;
using Telerik.Windows.Controls;

namespace Arm4.ViewModel
{
    public class RadWindowsCustomViewModel : ViewModelBase
    {
        public Window Owner;

		public RadWindowsCustomViewModel(RadWindowsCustomModel model, Window owner, object stackPanel)
        {
            RadWindows = model;
            Owner = owner;
            ButtonClickCommand = new DelegateCommand(ButtonClick);
            if (RadWindows.ContentUiElement != null)
                SetContentUiElement(RadWindows.ContentUiElement, stackPanel);

        }

        public RadWindowsCustomModel RadWindows { get; }

        /// <summary>
        /// Does nothing if stackPanel is not a StackPanel. A null element would throw on GetType,
        /// which the constructor avoids by checking first.
        /// </summary>
        public void SetContentUiElement(object element, object stackPanel)
        {
            var panel = stackPanel as StackPanel;
            if (panel != null)
                switch (element.GetType().Name)
				{
					// The PropertyChanged trigger pushes each keystroke into InputString at once
					// rather than waiting for focus loss.
					case "TextBox":
						var tb = element as TextBox;
						if (tb != null)
						{
							TextBox textBox = tb;
							var textProperty = TextBox.TextProperty;
							var binding = new Binding();
							{
								binding.Source = RadWindows;
								binding.Path = new PropertyPath("InputString");
								binding.Mode = BindingMode.TwoWay;
								binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
							}
							textBox.SetBinding(textProperty, binding);
                            panel.Children.Add(tb);
						}

						break;
					// Value is bound to InputInt.
					case "RadNumericUpDown":
						var nu = element as RadNumericUpDown;
						if (nu != null)
						{
							RadNumericUpDown radNumericUpDown = nu;
							var run = RadNumericUpDown.ValueProperty;
							var binding = new Binding();
							{
								binding.Source = RadWindows;
								binding.Path = new PropertyPath("InputInt");
								binding.Mode = BindingMode.TwoWay;
								binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
							}
							radNumericUpDown.SetBinding(run, binding);
                            panel.Children.Add(nu);
						}

						break;

					// This binds the list of items (ItemsSource) to InputObject, not the selected
					// item.
					case "ComboBox":
						var cb = element as ComboBox;
						if (cb != null)
						{
							ComboBox comboBox = cb;
							var itemsSource = ItemsControl.ItemsSourceProperty;
							var binding = new Binding();
							{
								binding.Source = RadWindows;
								binding.Path = new PropertyPath("InputObject");
								binding.Mode = BindingMode.TwoWay;
								binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
							}
							comboBox.SetBinding(itemsSource, binding);

                            panel.Children.Add(cb);
						}

						break;
				}
	 
        }

        public DelegateCommand ButtonClickCommand { get; }

        /// <summary>
        /// The command parameter becomes the event's sender; nothing happens when no handler is
        /// attached.
        /// </summary>
        public void ButtonClick(object obj)
        {
            RadWindows.ButtonOkEvent?.Invoke(obj, EventArgs.Empty);
        }
    }
}
