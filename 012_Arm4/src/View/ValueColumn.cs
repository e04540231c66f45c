/*
 * Telerik grid columns that pick a display or edit control for each row from the interfaces its
 * data item implements. ValueColumn binds every control to Value[_index], so one class can show
 * any one of several indexed values. Its cell style takes the enabled state from one of three
 * paths and recolours changed cells. UnitColumn and NameColumn reuse this machinery and override
 * the binding paths, controls and styles to show a parameter's unit and name. Styles and header
 * are built in OnInitialized, after the constructor has set the index and flags they read.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Cfg.Properties;

namespace Arm4.View
{
    /// <summary>
    /// Колонка Значение
    /// </summary>
    internal class ValueColumn : GridViewBoundColumnBase
    {
        /// <summary>
        /// True only when the two-argument constructor is used; together with _isActive it dims the
        /// header of an inactive group column.
        /// </summary>
        public bool IsGroupSeetingColumn;

        /// <summary>
        /// Position in the item's indexed properties (Value, Enabled, IsChanged); the parameterless
        /// constructor leaves it at 0.
        /// </summary>
        private readonly int _index;
        private readonly bool _isActive;
        private readonly bool _isDPU;
        /// <summary>
        /// Plain column for index 0, always treated as active.
        /// </summary>
        public ValueColumn()
        {
            _isActive = true;
            IsGroupSeetingColumn = false;
        }

        public ValueColumn(int index, bool isActive)
        {
            _index = index;
            _isActive = isActive;
            IsGroupSeetingColumn = true;
        }
        /// <summary>
        /// Column whose enabled state is read from Enabled[index] instead of the shared Enabled or
        /// GroupsEnabled flags.
        /// </summary>
        public ValueColumn(int index, bool isActive, bool isDPUActive)
        {
            _index = index;
            _isActive = isActive;
            _isDPU = isDPUActive;
            IsGroupSeetingColumn = false;
        }

        /// <summary>
        /// The styles depend on _index, _isActive and _isDPU, which are already set by the time of
        /// initialization; a header already set from markup is kept.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Стили
            CellStyle = CreateCellStyle();
            HeaderCellStyle = CreateHeaderCellStyle();
            // Заголовок
            if (Header == null) Header = Cfg.Properties.Resources.Value;
            // Ширина по умолчанию
            MinWidth = 110;
            // Сортировка
            IsSortable = false;
        }

        /// <summary>
        /// A parameter line hidden at this index shows only the combo line's reason text, or
        /// nothing for other line types. The checks run in a fixed order, so the more specific
        /// combo and radio types are tested before the generic text block.
        /// </summary>
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var it = dataItem as DigitalInterfaceUnit.ParameterLineInterfaceViewModel;
            if (it != null && !it.GetVisible(_index))
            {
                cell.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                var comboBoxUnitLine = it as DigitalInterfaceUnit.ParameterLineInterfaceComboBoxViewModel<int>;
                return comboBoxUnitLine != null ? CreateTextBlock(comboBoxUnitLine.GetReasonEnabled(_index)) : null;
            }
            
            if (dataItem is ICheckboxSetting)
            {
                cell.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            
                return CreateCheckBox();
            }
            if (dataItem is IComboboxSetting)
            {
                // Flag-set items get a multi-select combo; other combo settings bind their
                // "Values" list.
                var flagsSetComboItem = dataItem as ParameterFlagsSetComboBoxViewModel;
                if (flagsSetComboItem != null)
                    return CreateFlagSetComboBox(flagsSetComboItem);
                else
                    return CreateComboBox("Values");
            }
            if (dataItem is DigitalInterfaceUnit.IComboboxParameterLineSetting)
                return cell.TabIndex == 1 ? CreateComboBox("Values1") : CreateComboBox("Values2");
            if (dataItem is IRadioButtonSetting)
            {
                // Only the bool radio view model gets a radio button; other radio settings fall
                // through to the text block.
                var item = dataItem as BoolParameterRadioButtonViewModel;
                if (item != null)
                {
                    cell.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;

                    return CreateRadioButton((bool) item.Val);
                }
            }
            cell.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;

            var parameter = dataItem as ParameterViewModelBase;
            return CreateTextBlock(parameter != null ? parameter.StringFormat : null);
        }
        /// <summary>
        /// Mirrors CreateCellElement without the visibility check, and ends with an editable
        /// TextBox instead of a TextBlock.
        /// </summary>
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            if (dataItem is ICheckboxSetting)
            {
                cell.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                return CreateCheckBox();
            }
            if (dataItem is IComboboxSetting)
            {
                var flagsSetComboItem = dataItem as ParameterFlagsSetComboBoxViewModel;
                if (flagsSetComboItem != null)
                    return CreateFlagSetComboBox(flagsSetComboItem);
                else
                    return CreateComboBox("Values");
            }
            if (dataItem is DigitalInterfaceUnit.IComboboxParameterLineSetting)
                return cell.TabIndex == 1 ? CreateComboBox("Values1") : CreateComboBox("Values2");
            if (dataItem is IRadioButtonSetting)
            {
                var item = dataItem as BoolParameterRadioButtonViewModel;
                if (item != null)
                {
                    cell.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;

                    return CreateRadioButton((bool) item.Val);
                }
            }
            cell.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;

            var parameter = dataItem as ParameterViewModelBase;
            return CreateTextBox(parameter != null ? parameter.StringFormat : null);
        }
        /// <summary>
        /// Text editors return their text and combos their selected value; other editors, such as
        /// check boxes, use the base behaviour.
        /// </summary>
        public override object GetNewValueFromEditor(object editor)
        {
            var textBox = editor as TextBox;
            if (textBox != null)
                return textBox.Text;
            if (editor is RadComboBox)
                return (editor as RadComboBox).SelectedValue;
            return base.GetNewValueFromEditor(editor);
        }

        protected FrameworkElement CreateCheckBox(bool isReadonly = false)
        {
            var checkBox = new CheckBox();
            if (isReadonly) checkBox.IsEnabled = false;
            // The border follows the cell's foreground, so the ChangedForeground trigger also
            // colours the check box.
            checkBox.SetBinding(CheckBox.IsCheckedProperty, CreateValueBinding());
            checkBox.SetBinding(System.Windows.Controls.Control.BorderBrushProperty, CreateForegroundBinding());
            return checkBox;
        }
        protected FrameworkElement CreateRadioButton(bool IsChecked = false)
        {
            var radioBtn = new RadioButton {IsChecked = IsChecked};
            radioBtn.SetBinding(RadioButton.IsCheckedProperty, CreateValueBinding());
            radioBtn.SetBinding(System.Windows.Controls.Control.BorderBrushProperty, CreateForegroundBinding());
            return radioBtn;
        }
        /// <summary>
        /// The list items need Name and Value members: Name is shown and Value is written to the
        /// bound value.
        /// </summary>
        protected FrameworkElement CreateComboBox(string itemsSourceText)
        {
            var cb = new RadComboBox();
            cb.SetBinding(RadComboBox.SelectedValueProperty, CreateValueBinding());
            cb.SetBinding(RadComboBox.ItemsSourceProperty, new Binding(itemsSourceText));
            cb.SetBinding(RadComboBox.ForegroundProperty, CreateForegroundBinding());
            cb.OpenDropDownOnFocus = true;
            cb.DisplayMemberPath = "Name";
            cb.SelectedValuePath = "Value";
            cb.Height = cb.MinHeight = 20;
            cb.MaxDropDownHeight = 350;
            // The negative margins let the combo fill the cell padding.
            cb.Margin = new Thickness(-5, 0, -3, 0);
            return cb;
        }

        /// <summary>
        /// The selection is not bound. It is filled once from the current value split at commas, so
        /// "A, B" selects "A" and "B". It is written back when the drop-down closes.
        /// </summary>
        protected FrameworkElement CreateFlagSetComboBox(ParameterFlagsSetComboBoxViewModel flagsSetParam)
        {
            var cb = new RadComboBox();
            cb.SetBinding(RadComboBox.ItemsSourceProperty, new Binding("Values"));
            cb.SetBinding(RadComboBox.ForegroundProperty, CreateForegroundBinding());
            cb.Height = cb.MinHeight = 20;
            cb.MaxDropDownHeight = 350;
            cb.Margin = new Thickness(-5, 0, -3, 0);
            cb.AllowMultipleSelection = true;
            cb.ItemTemplate = (DataTemplate)FindResource("MultiSelectComboTemplate");
            var flags = flagsSetParam.GetValue(_index).ToString().Split(',');
            foreach (var flag in flags)
            {
                cb.SelectedItems.Add(flag.Trim());
            }

            // Uses the DataContext at closing time and writes cb.Text only when it differs from
            // the stored value, which avoids a needless change notification.
            cb.DropDownClosed += (sender, args) =>
            {
                var vm = cb.DataContext as ParameterFlagsSetComboBoxViewModel;
                if ((vm != null) && (cb.Text!=null )&& (vm.GetValue(_index).ToString() != cb.Text))
                    vm.SetValue(_index, cb.Text);
            };
            return cb;
        }
        protected FrameworkElement CreateTextBox(string stringFormat = null)
        {
            var it = new TextBox();
            it.SetBinding(TextBox.TextProperty, CreateValueBinding(stringFormat));
            it.Height = it.MinHeight = 20;
            it.Padding = new Thickness(2,0,0,0);
            it.Margin = new Thickness(-1);
            return it;
        }
        protected FrameworkElement CreateTextBlock(string stringFormat = null)
        {
            var it = new TextBlock();
            it.SetBinding(TextBlock.TextProperty, CreateValueBinding(stringFormat));
            return it;
        }
        /// <summary>
        /// Index 2 gives the path "Value[2]". TwoWay mode lets editors write back, and exceptions
        /// thrown by the setter appear as validation errors on the cell.
        /// </summary>
        protected virtual Binding CreateValueBinding(string stringFormat = null)
        {
            var binding = new Binding($"Value[{_index}]")
            {
                Mode = BindingMode.TwoWay,
                NotifyOnValidationError = true,
                ValidatesOnExceptions = true
            };
            if (stringFormat != null)
                binding.StringFormat = stringFormat;
            return binding;
        }
        /// <summary>
        /// Binds to the Foreground of the nearest enclosing GridViewCell.
        /// </summary>
        private static Binding CreateForegroundBinding()
        {
            return new Binding("Foreground")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(GridViewCell), 1)
            };
        }
        /// <summary>
        /// Extends the application's default GridViewCell style. IsEnabled comes from
        /// Enabled[index] for DPU columns, from Enabled for active columns, and otherwise from
        /// GroupsEnabled. When IsChanged[index] is true the text colour changes, and check-box
        /// settings also get a changed background.
        /// </summary>
        protected virtual Style CreateCellStyle()
        {
            var style = new Style(typeof(GridViewCell), (Style)Application.Current.Resources[typeof(GridViewCell)]);
            style.Setters.Add(new Setter(UIElement.IsEnabledProperty, new Binding(_isDPU? $"Enabled[{_index}]" : _isActive ? "Enabled" : "GroupsEnabled")));
            var trigger = new DataTrigger
            {
                Binding = new Binding($"IsChanged[{_index}]") { Mode = BindingMode.OneWay },
                Value = true
            };
            trigger.Setters.Add(new Setter(System.Windows.Controls.Control.ForegroundProperty, FindResource("ChangedForeground")));
            style.Triggers.Add(trigger);
            var multiTrigger = new MultiDataTrigger();
            multiTrigger.Conditions.Add(new Condition(new Binding($"IsChanged[{_index}]"), true));
            multiTrigger.Conditions.Add(new Condition(new Binding($"IsCheckboxSetting"), true));
            multiTrigger.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, FindResource("ChangedBackground")));
            style.Triggers.Add(multiTrigger);
            return style;
        }
        /// <summary>
        /// Half opacity only for a group-setting column that is inactive.
        /// </summary>
        private Style CreateHeaderCellStyle()
        {
            var style = new Style(typeof(GridViewHeaderCell), (Style)FindResource("GridViewHeaderCellStyle"));
            if (!_isActive && IsGroupSeetingColumn)
                style.Setters.Add(new Setter(UIElement.OpacityProperty, 0.5));
            return style;
        }
    }

    /// <summary>
    /// Колонка Единицы измерения
    /// </summary>
    internal class UnitColumn : ValueColumn
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Заголовок
            Header = Cfg.Properties.Resources.UnitsShort;
            // Ширина по умолчанию
            MinWidth = 60;
        }
        /// <summary>
        /// Units of type ProtectUnitViewModel can be chosen from Unit.Values; other units are shown
        /// read-only.
        /// </summary>
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var parameter = dataItem as ParameterViewModelBase;
            if (parameter != null && parameter.Unit is ProtectUnitViewModel)
                return CreateComboBox("Unit.Values");
            
            return CreateTextBlock(null);
        }
        
        /// <summary>
        /// Uses the same control for display and editing, so a selectable unit is always shown as a
        /// combo.
        /// </summary>
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            return CreateCellElement(cell, dataItem);
        }
        
        /// <summary>
        /// Binds Unit.Value and ignores stringFormat.
        /// </summary>
        protected override Binding CreateValueBinding(string stringFormat = null)
        {
            var binding = new Binding("Unit.Value")
            {
                Mode = BindingMode.TwoWay,
                NotifyOnValidationError = true,
                ValidatesOnExceptions = true
            };
            return binding;
        }
        /// <summary>
        /// Enabled comes only from Enabled, and only Unit.IsChanged recolours the cell.
        /// </summary>
        protected override Style CreateCellStyle()
        {
            var style = new Style(typeof(GridViewCell), (Style)Application.Current.Resources[typeof(GridViewCell)]);
            style.Setters.Add(new Setter(UIElement.IsEnabledProperty, new Binding("Enabled")));
            var trigger = new DataTrigger
            {
                Binding = new Binding("Unit.IsChanged") { Mode = BindingMode.OneWay },
                Value = true
            };
            trigger.Setters.Add(new Setter(System.Windows.Controls.Control.ForegroundProperty, FindResource("ChangedForeground")));
            style.Triggers.Add(trigger);
            return style;
        }
    }

    /// <summary>
    /// Колонка Наименование
    /// </summary>
    internal class NameColumn : ValueColumn
    {
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Заголовок
            Header = Cfg.Properties.Resources.Parameter;
            // Ширина по умолчанию
            MinWidth = 220;
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            return CreateTextBlock();
        }
        /// <summary>
        /// A flex name is edited in a TextBox bound through the overridden CreateValueBinding, so
        /// edits go to Name.Value; other rows stay read-only text.
        /// </summary>
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            var parameter = dataItem as ParameterViewModelBase;
            if (parameter != null)
            {
                var name = parameter.Name as LogicElementNameViewModel;
                // The cast to bool throws if IsFlex holds anything other than a boolean.
                if (name != null && (bool)name.IsFlex)
                    return CreateTextBox();
            }
            return CreateCellElement(cell, dataItem);
        }
        /// <summary>
        /// Hides the base method rather than overriding it, and always shows Name.FullValue,
        /// whatever format is passed.
        /// </summary>
        protected FrameworkElement CreateTextBlock(string stringFormat = null)
        {
            var it = new TextBlock();
            it.SetBinding(TextBlock.TextProperty, new Binding("Name.FullValue"));
            return it;
        }
        protected override Binding CreateValueBinding(string stringFormat = null)
        {
            var binding = new Binding("Name.Value")
            {
                Mode = BindingMode.TwoWay,
                NotifyOnValidationError = true,
                ValidatesOnExceptions = true
            };
            return binding;
        }
        /// <summary>
        /// Enabled state comes from EnabledDescription, and a changed name recolours the text.
        /// </summary>
        protected override Style CreateCellStyle()
        {
            var style = new Style(typeof(GridViewCell), (Style)Application.Current.Resources[typeof(GridViewCell)]);
            style.Setters.Add(new Setter(UIElement.IsEnabledProperty, new Binding("EnabledDescription")));
            var trigger = new DataTrigger
            {
                Binding = new Binding("Name.IsChanged") { Mode = BindingMode.OneWay },
                Value = true
            };
            trigger.Setters.Add(new Setter(System.Windows.Controls.Control.ForegroundProperty, FindResource("ChangedForeground")));
            style.Triggers.Add(trigger);
            return style;
        }
    }
}
