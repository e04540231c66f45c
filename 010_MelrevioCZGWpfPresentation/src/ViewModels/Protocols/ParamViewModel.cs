/*
 * Wraps one entry of a variable's address-type parameter list so a grid can edit it. The
 * constructor finds the limit's position in the owner's parameter list and reads the stored value
 * from the owner's ParamValues slot at that same position. Setting Value writes straight back into
 * that slot and raises change notices for Value and BackColor. Any ParameterChangedHandler event
 * from the owner also re-raises BackColor. Subclasses supply the selectable Values and the
 * validation that IDataErrorInfo reports.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols
{
    public abstract class ParamViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Constructor

        private int _index;

        /// <summary>
        /// Index must be assigned before Value, because the Value setter writes into
        /// ParamValues[Index]; the assignment also writes the value just read back into the same
        /// slot.
        /// </summary>
        protected ParamViewModel(LzgLimitBase limit, CzgVariableTableItemBaseParameters owner)
        {
            Limit = limit;
            _owner = owner;
            Index = _owner.AddressType.Parameters.IndexOf(limit);
            Value = _owner.ParamValues[Index].Value;
            // The handler only re-raises BackColor, so after any parameter change in the owner the
            // view re-reads IsReadOnly.
            _owner.ParameterChangedHandler += OwnerOnParameterChangedHandler; 
        }

        private void OwnerOnParameterChangedHandler(object sender, System.EventArgs eventArgs)
        {
            NotifyPropertyChanged("BackColor");
        }

        #endregion


        #region Auxilliary methods

        /// <summary>
        /// Choices offered for this parameter, as caption and value pairs built by the subclass.
        /// </summary>
        public abstract List<KeyValuePair<string, object>> Values { get; }

        /// <summary>
        /// Returns the error text for the current Value, or null when it is acceptable; it is used
        /// only by the indexer below.
        /// </summary>
        protected abstract string ValidateValue();

        #endregion


        #region Public properties

        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                NotifyPropertyChanged("Index");
            }
        }

        /// <summary>
        /// name is readed from limit
        /// </summary>
        public string Name
        {
            get { return Limit.Maybe(l => l.ParamName); }
        }


        private object _value;

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // The edit is stored in the owner's parameter values, not only in this view model,
                // so the owner holds the result.
                _owner.ParamValues[Index].Value = value;
                NotifyPropertyChanged("Value");
                NotifyPropertyChanged("BackColor");
            }
        }


        /// <summary>
        /// Editability is read from the owner's slot on every call rather than cached, so a change
        /// signalled through ParameterChangedHandler is picked up.
        /// </summary>
        public bool IsReadOnly { get { return !_owner.ParamValues[Index].IsEditable; } }


        public Brush BackColor
        {
            // Read-only parameters are shown on gray, editable ones on white.
            get { return IsReadOnly ? Brushes.Gray : Brushes.White; }
        }


        /// <summary>
        /// As getter returns limit only (name property readed from limit) APU04 #162
        /// </summary>
        public LzgLimitBase Limit { get; set; }

        private readonly CzgVariableTableItemBaseParameters _owner;

        public CzgVariableTableItemBaseParameters Owner
        {
            get { return _owner; }
        }

        #endregion


        #region IDataErrorInfo members

        public string Error
        {
            // No object-level error; validation is reported per column only.
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                string error = null;

                // Only the "Value" column is validated; any other column name yields null, which
                // WPF treats as valid.
                if(columnName == "Value")
                    error = ValidateValue();

                return error;
            }
        }

        #endregion

    }
}
