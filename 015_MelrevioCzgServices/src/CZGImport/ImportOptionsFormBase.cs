using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CzgServices.CZGImport
{
    /// <summary>
    /// Form criteria for CZG import.
    /// </summary>
    public partial class ImportOptionsFormBase : Form
    {
        /// <summary>
        /// Contains references to checkboxes by group.
        /// </summary>
        protected List<CheckBox> _importObjectCheckBoxes = new List<CheckBox>(); 

        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportOptionsFormBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Determines whether at least one of import objects is selected.
        /// </summary>
        protected bool IsAnyImportObjectSelected()
        {
            // Any on an empty list is false, so this stays false until checkboxes are added to the
            // list.
            return _importObjectCheckBoxes.Any(chkBx => chkBx.Checked);
        }

        /// <summary>
        /// Shows dialog and determines should we proceed or not.
        /// </summary>
        public bool Execute()
        {
            // Any other result, including closing from the title bar, counts as not proceeding.
            return ShowDialog() == DialogResult.OK;
        }
        
        /// <summary>
        /// Validates a control and, is neccessary, highlights it.
        /// </summary>
        /// <typeparam name="TControl">Control type.</typeparam>
        /// <typeparam name="TErrorIndicationControl">Error indication control type.</typeparam>
        /// <param name="control">Control.</param>
        /// <param name="errorIndicationControl">Control being used to give an error indication.</param>
        /// <param name="сancelEventArgs">Arguments associated with a CancelEvent.</param>
        protected void PerformControlValidation<TControl, TErrorIndicationControl>(TControl                                                         control,
                                                                                   TErrorIndicationControl                                         errorIndicationControl, 
                                                                                   CancelEventArgs                                        сancelEventArgs, 
                                                                                   Func<TControl, string> validation)
            where TControl               : Control 
            where TErrorIndicationControl: Control
        {
            // An empty string means valid and any other string is the error text. SetError with an
            // empty string removes the mark.
            var validationError = validation(control);
            
            if (errorIndicationControl != null) {
                errorProvider1.SetError(errorIndicationControl, validationError);
            }

            // Edits and focus changes only update the mark. Cancelling is left to an OK close, so
            // the user can still move between fields.
            if (!String.IsNullOrEmpty(validationError) && DialogResult == DialogResult.OK && сancelEventArgs != null) {
                сancelEventArgs.Cancel = true;
            }
        }

        /// <summary>
        /// Validates data in dialog window.
        /// </summary>
        protected bool ValidateData() 
        {
            // Hidden controls are skipped. The result is false if any Validating handler
            // cancelled.
            return ValidateChildren(ValidationConstraints.Visible);
        }

        protected override void OnFormClosing(FormClosingEventArgs e) 
        {
            base.OnFormClosing(e);

            // Only OK closes are checked, and Cancel closes without validation. DialogResult is
            // already OK here, so failing handlers cancel and keep the dialog open.
            if (DialogResult != DialogResult.OK) return;
            
            if (!ValidateData()) {
                e.Cancel = true;
            }
        }
    }
}
