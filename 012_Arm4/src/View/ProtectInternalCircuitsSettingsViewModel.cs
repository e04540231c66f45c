/*
 * Lists the internal circuits of a set of protects for editing their oscillography flag. OnUpdate
 * rebuilds the whole list, numbering circuits consecutively from 1 across all protects and
 * grouping them by protect name. It also derives a tooltip from the first digit in each circuit's
 * name formula. Each circuit's view model writes the oscillography flag back to the circuit only
 * when the user holds the oscillography permission.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2;
using Arm4.Model;
using System.Windows.Interactivity;
using Melrevio.CZGLib.CZG;
using System.Collections;
using System;
using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.LZG2.Protects;

namespace Arm4.View
{
    internal class ProtectInternalCircuitsSettingsViewModel : PageViewModel
    {
        private readonly IList<CzgProtect2> _protectList;

        public List<ProtectInternalFunctionSettingsViewModel> InternalCicuits { get; protected set; }

        public ProtectInternalCircuitsSettingsViewModel(CzgProtectGroup protectGroup)
        {
            _protectList = protectGroup.Protects;
        }

        public ProtectInternalCircuitsSettingsViewModel(IList<CzgProtect2> protectList)
        {
            _protectList = protectList;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {

            int index = 1;
            InternalCicuits = new List<ProtectInternalFunctionSettingsViewModel>();
            foreach (var protect in _protectList)
            {
                foreach (var intCircuit in protect.InternalCircuits)
                {
                    // Попробуем извлечь из функции первый вход, если он задействован, и его имя дадим как подсказку
                    string toolTip = string.Empty;
                    // Цифры в формуле соответствуют индексу входа
                    var input = intCircuit.LzgProtectInternalCircuit?.NameExpression.Formula?.FirstOrDefault(c => Char.IsDigit(c));
                    // A formula "(2 & 3)" gives '2', so input index 1 and that input's name. A
                    // formula with no digit yields '\0', whose numeric value -1 gives index -2 and
                    // fails the bounds check. A null circuit or formula gives no value. Only a
                    // single digit is read.
                    if (input.HasValue)
                    {
                        int inputIndex = Convert.ToInt32(Char.GetNumericValue(input.Value)) - 1;
                        if (inputIndex >= 0 && inputIndex < protect.Inputs.Count)
                        {
                            toolTip = protect.Inputs[inputIndex].Name;
                        }
                    }
                    // Numbering continues across protects, so the second protect's first circuit
                    // follows on from the last number of the first protect.
                    InternalCicuits.Add(new ProtectInternalFunctionSettingsViewModel(intCircuit, index++, protect.Name, toolTip));
                }
            }
            // The list is replaced rather than modified, so this notification is what makes bound
            // views show the new list.
            OnPropertyChanged("InternalCicuits");
        }
    }

    class ProtectInternalFunctionSettingsViewModel : ViewModelBase
    {
        private readonly CzgProtectInternalCircuit _circuit;

        public string Group { get; }
        public int Index { get; }
        public string Name
        {
            get { return _circuit.Name; }
        }

        public string ToolTip { get; }

        #region OSC

        public bool OscEnabled
        {
            get { return MainViewModel.AllowUserPermission(Terminal200Permissions.S_Osc); }
        }

        public bool OscChanged
        {
            get { return _circuit.Oscillography_Param.IsChanged; }
        }
        public bool Osc
        {
            get { return _circuit.Oscillography; }
            set
            {
                // Without the oscillography permission, writes are silently dropped and no
                // notification is raised.
                if (!OscEnabled)
                    return;
                _circuit.Oscillography = value;
                OnPropertyChanged(() => Osc);
                // OscChanged is raised as well because the write can change the parameter's
                // changed state.
                OnPropertyChanged(() => OscChanged);
            }
        }
        #endregion OSC
        public ProtectInternalFunctionSettingsViewModel(CzgProtectInternalCircuit circuit, int index, string group, string toolTip)
        {
            _circuit = circuit;
            Index = index;
            Group = group;
            ToolTip = toolTip;
        }
    }
}
