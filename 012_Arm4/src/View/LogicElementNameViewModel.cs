/*
 * Presents a logic element's name to a name-parameter view. Reads and writes go straight to the
 * wrapped element. Each edit raises change notifications and then an optional callback. The
 * displayed full value adds an optional suffix to the name.
 */
using Telerik.Windows.Controls;
using System;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.Common;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Blocks;
using Cfg.Modbus;
using Arm4.Model;

namespace Arm4.View
{
    internal class LogicElementNameViewModel : NameParamViewModel
    {
        private readonly CzgLogicElement2 _logicElement;
        private readonly string _suffix;

        public Action ChangedAction;

        public override string FullValue
        {
            // With suffix "A" and name "Out1" this gives "Out1_A"; a null or empty suffix gives
            // the bare name.
            get { return !string.IsNullOrEmpty(_suffix) ? $"{_logicElement.Name}_{_suffix}" : _logicElement.Name; }
        }

        public override bool IsReadonly
        {
            // Only flex elements are editable.
            get { return !IsFlex; }
        }

        public override string Value
        {
            get { return _logicElement.Name; }
            set 
            { 
                _logicElement.Name = value; 
                OnPropertyChanged("Value");
                OnPropertyChanged("IsChanged");
                // Runs after the name is stored and both notifications are raised; nothing happens
                // when no callback is assigned.
                ChangedAction?.Invoke();
            }
        }

        public bool IsChanged
        {
            get { return _logicElement.Name_Param.IsChanged; }
        }

        public bool IsFlex
        {
            get { return _logicElement.IsFlex; }
        }

        public LogicElementNameViewModel(CzgLogicElement2 logicElement, string suffix = null)
        {
            _logicElement = logicElement;
            if (suffix != null) _suffix = suffix;
        }
    }
}
