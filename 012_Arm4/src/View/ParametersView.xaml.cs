/*
 * Code-behind for the parameters grid (SettingsList), which starts hidden and is shown only after
 * a deferred setup pass. When the static device config uses setting groups, the constructor
 * inserts one ValueColumn per group after the first column and marks the active group in the
 * column Tag. The deferred Loaded pass then keeps either the group columns or the single value
 * column and adds clipboard support. The clipboard handlers map a value column to an index of the
 * row's Value array by its display position. Editing an IP or mask row wires text filters that
 * keep the text in dotted-quad form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Syrotec.AltFXtension;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using TextBox = System.Windows.Controls.TextBox;

namespace Arm4.View
{
    /// <summary>
    /// Page for setting of ArrayT200
    /// </summary>
    public partial class ParametersView : UserControl
    {
        /// <summary> ViewModel for this form </summary>
        private ParametersViewModelBase ViewModel => DataContext as ParametersViewModelBase;

        /// <summary>
        /// Write-only: binds the grid's ItemsSource two-way to the given path, which resolves
        /// against the DataContext.
        /// </summary>
        public string ListSettingsName
        {
            set => SettingsList.SetBinding(DataControl.ItemsSourceProperty, new Binding(value) { Mode = BindingMode.TwoWay });
        }

        private bool _isLogicElements;

        public bool IsLogicElements
        {
            get { return _isLogicElements; }
            set
            {
                // The constructor removes both columns while the flag is still false, so they are
                // added back, in markup order, before their visibility can take effect.
                if (!SettingsList.Columns.Contains(LogicElBelongingColumn))
                    SettingsList.Columns.Add(LogicElBelongingColumn);
                if (!SettingsList.Columns.Contains(LogicElDescColumn))
                    SettingsList.Columns.Add(LogicElDescColumn);
                _isLogicElements = value;
                LogicElDescColumn.IsVisible = value;
                LogicElBelongingColumn.IsVisible = value;
                // The description header becomes the range caption on every set, whether the value
                // is true or false.
                DescriptionColumn.Header = Cfg.Properties.Resources.Diapason;
            }
        }

        /// <summary>
        /// Set at the end of the deferred load pass so that later Loaded events do not rebuild the
        /// columns again.
        /// </summary>
        private bool _isLoaded = false;

        /// <summary>
        /// Constructor for ParametersView
        /// </summary>
        public ParametersView()
        {
            InitializeComponent();
            CollapseMenu.Attach(SettingsList);
            ParseDoubleRadGridViewEdit.Attach(SettingsList);
            // Kept hidden until the deferred load has removed the unused columns, so the
            // intermediate layout is not shown.
            SettingsList.Visibility = Visibility.Hidden;
            var t200 = MainViewModel.T200Static;
            if (!IsLogicElements)
            {
                SettingsList.Columns.Remove(LogicElBelongingColumn);
                SettingsList.Columns.Remove(LogicElDescColumn);
            }

            if (t200.UseSettingGroups && t200.SettingGroups?.Any() == true)
            {
                for (int i = 0; i < t200.SettingGroups.Count; i++)
                {
                    var column = new ValueColumn(i, i == t200.ActiveGroup);
                    // Inserting at i + 1 keeps the group columns in group order right after the
                    // first column; three groups land at positions 1, 2 and 3.
                    SettingsList.Columns.Insert(i + 1, column);

                    string str = t200.SettingGroups[i].Name;

                    // Names of five characters or fewer get the "Value" caption as a prefix, so
                    // "G1" becomes "Value G1". Longer names get an empty prefix and a leading
                    // space.
                    column.Header = $"{(str.Length <= 5 ? Cfg.Properties.Resources.Value : "")} {str}";
                    // The paste handler reads this bool to decide whether a cell follows Enabled
                    // (active group) or GroupsEnabled (inactive groups).
                    column.Tag = i == t200.ActiveGroup;

                }
            }
        }

        /// <summary>
        /// Loaded event handler for form load completed events
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Deferred to ContextIdle so that it runs after bindings and layout settle and the
            // DataContext is available.
            this.Dispatcher.BeginInvoke((Action) (() =>
            {
                if (MainViewModel.InDesignMode() || _isLoaded)
                    return;

                var t200 = MainViewModel.T200Static;
               if (t200 != null)
               {
                  // Group columns are kept only when the device uses groups and the view model
                  // also enables them; otherwise the else branch removes them.
                  if (t200.UseSettingGroups && ViewModel?.SettingGroupsEnabled == true)
                  {
                     // The group columns take over from the single value column.
                     SettingsList.Columns.Remove(ValueColumnName);
                     // With Cfg07 off, an item for editing inactive groups is appended to the
                     // grid's existing context menu.
                     if (!t200.Cfg07)
                     {
                        var menu = RadContextMenu.GetContextMenu(SettingsList);
                        var item = new RadMenuItem
                        {
                          Header = Cfg.Properties.Resources.EditInactiveGroups
                        };
                        item.Click += EditInactiveGroups;
                        menu.Items.Add(item);
                     }
                  }
                  else
                  {
                     // Group columns are recognised by their IsGroupSeetingColumn flag, not by
                     // their position.
                     var groupSettingsColumns = ((IEnumerable)SettingsList.Columns).OfType<ValueColumn>().Where(x => x.IsGroupSeetingColumn);
                     SettingsList.Columns.Remove(x => groupSettingsColumns.Contains(x));
                  }
               }

               if((DataContext as PageViewModelBase)?.HasClipboard == true)
                  ClipboardRadGridViewSettings.Attach(SettingsList);

               SettingsList.Visibility = Visibility.Visible;
               _isLoaded = true;
            }), DispatcherPriority.ContextIdle);
        }

        private void SettingsList_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            
        }

        /// <summary>
        /// Enables editing only on the currently selected parameter row.
        /// </summary>
        private void EditInactiveGroups(object sender, RadRoutedEventArgs e)
        {
            if (SettingsList.SelectedItem is ParameterViewModel p)
                p.EnableEdit();
        }

        /// <summary>
        /// Copies the named fixed columns from their properties. Every other column is treated as a
        /// value column, read as Value[DisplayIndex - 1], so the column at display position 1
        /// copies Value[0].
        /// </summary>
        private void SettingsList_OnCopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            if (e.Cell.Item is ParameterViewModel paramV)
            {
                switch (e.Cell.Column.UniqueName)
                {
                    case "Name": e.Value = paramV.Name; break;
                    case "Unit": e.Value = paramV.Unit; break;
                    case "Description": e.Value = paramV.Description; break;
                    default: e.Value = paramV.Value[e.Cell.Column.DisplayIndex - 1]; break;
                }      
            }
        }

        private void SettingsList_OnPastingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            // Pastes only into columns whose Tag is a bool and which are not fixed columns, and
            // only when the row allows it. The active group checks Enabled and the other group
            // columns check GroupsEnabled.
            if (e.Cell.Item is ParameterViewModel paramV && e.Cell.Column.Tag is bool use && 
                e.Cell.Column.UniqueName.NotIn("Name", "Unit", "Description") && (use ? paramV.Enabled : paramV.GroupsEnabled))
            {
                try
                {
                    // Checkbox parameters store booleans, so the pasted value is converted first.
                    if(paramV is DoubleParameterCheckBoxViewModel)
                        e.Value = Convert.ToBoolean(e.Value);
                    // Uses the same DisplayIndex - 1 mapping as copying, so a value pasted at
                    // position 2 goes to Value[1].
                    paramV.Value[e.Cell.Column.DisplayIndex - 1] = e.Value;
                }
                catch { }
            }
        }

        private void SettingsList_OnBeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            // The Unit cell is editable only when the unit is a ProtectUnitViewModel, and the Name
            // cell only when its IsReadonly flag is not true. Other columns are not restricted
            // here.
            bool isReadOnly = e.Cell.DataContext is ParameterViewModelBase p && 
                ((e.Cell.Column.UniqueName == "Unit" && !(p.Unit is ProtectUnitViewModel)) || 
              (e.Cell.Column.UniqueName == "Name" && p.Name?.IsReadonly == true));
               

            if(isReadOnly)
                e.Cancel = true;
        }

        private void ParametersView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel is null)
                return;

            // Slow-logic pages get two-level grouping, first by Group1 and then by Group
            // ascending, and any previous descriptors are replaced.
            if(ViewModel.IsSlowLogic)
            {
                SettingsList.GroupDescriptors.Clear();
                SettingsList.GroupDescriptors.Add(new GroupDescriptor()
                {
                   Member = "Group1"
                });
                SettingsList.GroupDescriptors.Add(new GroupDescriptor()
                {
                   Member = "Group",
                   SortDirection = System.ComponentModel.ListSortDirection.Ascending
                });
            }
            else if(SettingsList.GroupDescriptors.Any() == false)
            {
               SettingsList.GroupDescriptors.Add(new GroupDescriptor()
               {
                  Member = "Group",
                  SortDirection = System.ComponentModel.ListSortDirection.Ascending
               });
            }
        }

        /// <summary>
        /// Starts true because groups are expanded at first, so the first click collapses them.
        /// </summary>
        private bool _isExpand = true;
        private void ExpandCollapseButton_Click(object sender, RoutedEventArgs e)
        {
           if (_isExpand)
               SettingsList.CollapseAllGroups();
           else
               SettingsList.ExpandAllGroups();
           _isExpand = !_isExpand;

           // The caption names the action the next click will perform.
           ExpandCollapseButton.Content = _isExpand ? Cfg.Properties.Resources.CollapseAll : Cfg.Properties.Resources.ExpandAll;

        }

        /// <summary>
        /// Set only when a digit or dot passes the text-input filter. TextChanged reformats only
        /// after such typing; deletions and other text changes clear the flag without reformatting.
        /// </summary>
        private bool _isTextInputPending = false;

        private void SettingsList_OnPreparingCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
           if (e.EditingElement is TextBox textBox)
           {
              // Editors are reused across rows, so handlers are removed before adding to avoid
              // doubling, and removed for non-IP rows so they stop filtering.
              if (e.Row.DataContext?.GetType().IsGenericType == true && 
                 (e.Row.DataContext.GetType().GetGenericTypeDefinition() == typeof(IpAddrParameterViewModel<>) ||
                  e.Row.DataContext.GetType().GetGenericTypeDefinition() == typeof(MaskIpAddrParameterViewModel<>)))
              {
                 textBox.TextChanged -= TextBoxIpMaskGatewey_TextChanged;
                 textBox.PreviewTextInput -= TextBoxIpMaskGatewey_PreviewTextInput;

                 textBox.TextChanged += TextBoxIpMaskGatewey_TextChanged;
                 textBox.PreviewTextInput += TextBoxIpMaskGatewey_PreviewTextInput;
              }
              else
              {
                 textBox.PreviewTextInput -= TextBoxIpMaskGatewey_PreviewTextInput;
                 textBox.TextChanged -= TextBoxIpMaskGatewey_TextChanged;
              }
           }
        }
        /// <summary>
        /// Only the first character of the input is checked. Anything but a digit or '.' is marked
        /// handled, so it is never inserted.
        /// </summary>
        private void TextBoxIpMaskGatewey_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
           if (sender is not TextBox txtBox)
              return;

           var charVar = e.Text[0];
           if (!char.IsDigit(charVar) && charVar != '.')
           {
              e.Handled = true;
           }
           else
              _isTextInputPending = true;
        }

        /// <summary>
        /// Reshapes typed text towards a dotted quad, in order. It trims a trailing character when
        /// the text matches the shared pattern or when there are too many dots. It then splits or
        /// ends an over-long last segment, cuts segments to three characters and clamps values
        /// above 255. Finally it writes the text back once.
        /// </summary>
        private void TextBoxIpMaskGatewey_TextChanged(object sender, TextChangedEventArgs e)
        {
           if (sender is not TextBox txtBox || !_isTextInputPending)
           {
              _isTextInputPending = false;
              return;
           }

           var text = txtBox.Text;

           bool changeFlag = false;

           if (Regex.IsMatch(text, Melrevio.CZGLib.Features.PatternIpMaskGatewey))
           {
              text = text.Remove(text.Length - 1);
              changeFlag = true;
           }

           // The bracket is a character class matching '.' or '*'. Since only digits and dots get
           // through, this counts the dots.
           Regex regex = new Regex(@"([.*])");
           MatchCollection matches = regex.Matches(text);

           if (matches.Count > 3)
           {
              text = text.Remove(text.Length - 1);
              changeFlag = true;
           }

           if (matches.Count == 3 && text.Length > text.LastIndexOf('.') + 4)
           {
              text = text.Remove(text.Length - 1);
              changeFlag = true;
           }
           else if (text.Length > text.LastIndexOf('.') + 4)
           {
              var lastChar = text[text.Length - 1];
              text = text.Remove(text.Length - 1) + "." + lastChar;
              changeFlag = true;
           }
           else if(matches.Count < 3 && text.Length > text.LastIndexOf('.') + 3)
           {
              text += ".";
              changeFlag = true;
           }

           var parts = text.Split('.');

           var isChanged = false;

           // Each segment is cut to three characters and clamped to 255, so "300.1" becomes
           // "255.1".
           for (int i = 0; i < parts.Length; i++)
           {
              var part = parts[i];
              if (part.Length > 3)
              {
                 part = part.Substring(0, 3);
                 isChanged = true;
              }

              if (int.TryParse(part, out var value))
              {
                 if (value > 255)
                 {
                    part = "255";
                    isChanged = true;
                 }
              }

              parts[i] = part;
           }

           if (isChanged)
           {
              text = string.Join(".", parts);
              changeFlag = true;
           }


           // The handler is detached while the text is written back so the write does not re-enter
           // it. The caret then moves to the end.
           if (changeFlag)
           {
              txtBox.TextChanged -= TextBoxIpMaskGatewey_TextChanged;
              txtBox.Text = text;
              txtBox.SelectionStart = text.Length;
              txtBox.TextChanged += TextBoxIpMaskGatewey_TextChanged;
           }

           _isTextInputPending = false;
        }

   }
}
