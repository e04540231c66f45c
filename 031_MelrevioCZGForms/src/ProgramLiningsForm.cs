/*
 * Shows the list in CZGConfig.ProgramLinings in a three-column grid (name, full name, boolean
 * value) together with a spinner for the number of linings. OnUpdatingView refills the grid and
 * spinner from the config with their change handlers detached, so the refill is not taken for a
 * user edit. User edits reach the grid and spinner handlers, which call the Change methods. Each
 * Change method wraps its mutation in a CzgCommand, hands it to ExecuteCommand, and calls
 * UpdateView after execute and after undo. The three public properties switch the spinner and the
 * two editable columns on or off.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using System.Linq;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG.Logic;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;
using System.Globalization;


namespace Melrevio.CZGForms
{
	// Форма взаимодействия с пользователем для
	// программных накладок
    public partial class ProgramLiningsForm : CZGDocumentView
    {
        /// <summary>
        /// ApplyLicensePermissions writes the same Enabled flag, so whichever of the two runs later
        /// decides the spinner state.
        /// </summary>
        public bool AllowUserToChangeProgramLiningsCount
        {
            get
            {
                return numUpDwnProgramLiningsCount.Enabled;
            }
            set
            {
                numUpDwnProgramLiningsCount.Enabled = value;
            }
        }
        
        /// <summary>
        /// Works through the column's ReadOnly flag only; when ApplyLicensePermissions sets the
        /// whole grid ReadOnly, the grid stays locked even if this returns true.
        /// </summary>
        public bool AllowUserToChangeProgramLiningsNames
        {
            get
            {
                return !dtGrdProgramLinings.Columns[ProgramLiningFullName_ColIndex].ReadOnly;
            }
            set
            {
                dtGrdProgramLinings.Columns[ProgramLiningFullName_ColIndex].ReadOnly = !value;
            }
        }

        public bool AllowUserToChangeProgramLiningsValues
        {
            get
            {
                return !dtGrdProgramLinings.Columns[ProgramLiningValue_ColIndex].ReadOnly;
            }
            set
            {
                dtGrdProgramLinings.Columns[ProgramLiningValue_ColIndex].ReadOnly = !value;
            }
        }

        /// <summary>
        /// These must match the order of Columns.AddRange in InitializeComponent. OnUpdatingView
        /// writes cells with the literal indexes 0, 1 and 2, so a change here must be made there
        /// too.
        /// </summary>
        const int ProgramLiningName_ColIndex = 0;
        const int ProgramLiningFullName_ColIndex = 1;
        const int ProgramLiningValue_ColIndex = 2;

        public ProgramLiningsForm()
        {
            InitializeComponent();
            ViewName = Resources.ProgramLiningsForm_ProgramLiningsForm_Программные_накладки;
			// Enables double buffering on the grid through a helper, so row repaints are drawn
			// off-screen first.
			SetControlDoubleBuffered.SetDoubleBufferedValue(this.dtGrdProgramLinings, true);
        }

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            var programLinings = CZGConfig.ProgramLinings;

            // Makes row i show ProgramLinings[i]. Both cell handlers rely on this when they use
            // the row index directly as the list index.
            dtGrdProgramLinings.RowCount = programLinings.Count;

            // Without detaching, each value written to the grid would raise CellValueChanged and
            // reach ChangeProgramLiningValue as though the user had edited it. The finally block
            // reattaches the handler even if filling throws.
            dtGrdProgramLinings.CellValueChanged -= dtGrdProgramLinings_CellValueChanged;
            try
            {
                for (int i = 0; i < programLinings.Count; i++)
                {
                    CzgProgramLining lining = programLinings[i];
                    dtGrdProgramLinings[0, i].Value = lining.Name;
                    dtGrdProgramLinings[1, i].Value = lining.FullName;
                    dtGrdProgramLinings[2, i].Value = lining.Value;
                }
            }
            finally
            {
                dtGrdProgramLinings.CellValueChanged += dtGrdProgramLinings_CellValueChanged;
            }

            // Setting Value would otherwise raise ValueChanged and call ChangeProgramLiningsCount
            // from inside a refresh.
            numUpDwnProgramLiningsCount.ValueChanged -= numUpDwnProgramLiningsCount_ValueChanged;
            try
            {
                numUpDwnProgramLiningsCount.Value = programLinings.Count;
            }
            finally
            {
                numUpDwnProgramLiningsCount.ValueChanged += numUpDwnProgramLiningsCount_ValueChanged;
            }
        }

        protected override void ApplyLicensePermissions()
        {
            base.ApplyLicensePermissions();

            // Read-only access locks every cell of the grid, whatever the per-column ReadOnly
            // flags say.
            dtGrdProgramLinings.ReadOnly = (UserAccessMode == CzgViewUserAccessMode.ReadOnly) ;
            // The version test reduces to All or Full or Pro. For example, with only
            // IsProGeneratorVersion true the spinner is enabled, and with all three false it is
            // disabled.
            numUpDwnProgramLiningsCount.Enabled = (UserAccessMode != CzgViewUserAccessMode.ReadOnly) && 
                (!(!IsAllGeneratorVersion && !IsFullGeneratorVersion) || IsProGeneratorVersion);
        }

        public override bool IsCzgCommandsTemplateRealized
        {
            get
            {
                return true;
            }
        }

        // Изменение количества программных накладок
        void ChangeProgramLiningsCount(int newCount)
        {
            // An unchanged count returns here, so no command is created and nothing is executed.
            if (newCount == CZGConfig.ProgramLinings.Count)
                return;

            string title = string.Format(CultureInfo.CurrentCulture, Resources.ProgramLiningsForm_ChangeProgramLiningsCount_Изменение_количества_программных_накладок, "");
            CzgCommand cmd = new CzgCommand(title);

            CzgProgramLining[] newProgramLinings = null;
            CzgProgramLining[] removeProgramLinings = null;

            // The added or removed objects are fixed here, before the command exists, so the
            // Action always works on the same instances. Example: going from 3 to 5 creates two
            // new linings; going from 5 to 3 captures the items at indexes 3 and 4.
            if (newCount > CZGConfig.ProgramLinings.Count)
            {
                newProgramLinings = Enumerable.Range(0, newCount - CZGConfig.ProgramLinings.Count)
                    .Select(i => new CzgProgramLining()).ToArray();
            }
            else if (newCount < CZGConfig.ProgramLinings.Count)
            {
                removeProgramLinings = Enumerable.Range(newCount, CZGConfig.ProgramLinings.Count - newCount)
                    .Select(i => CZGConfig.ProgramLinings[i]).ToArray();
            }

            // New linings are appended at the end of the list. Removal goes by object through List
            // Remove, not by position.
            cmd.Action = () =>
            {
                if (newProgramLinings != null)
                {
                    foreach (var lining in newProgramLinings)
                    {
                        CZGConfig.ProgramLinings.Add(lining);
                    }
                }
                else if (removeProgramLinings != null)
                {
                    foreach (var lining in removeProgramLinings)
                    {
                        CZGConfig.ProgramLinings.Remove(lining);
                    }
                }
            };

            // Both AfterExecute and AfterUndo refresh the view, as in the name and value commands.
            cmd.AfterExecute += (sender, e) =>
            {
                UpdateView();
            };

            cmd.AfterUndo += (sender, e) =>
            {
                UpdateView();
            };
            ExecuteCommand(cmd);
        }

        // Изменение полного имени программной накладки
        void ChangeProgramLiningFullName(CzgProgramLining lining, string newName)
        {
            // The comparison is ordinal, so a change in letter case alone still produces a
            // command.
            if (string.CompareOrdinal(newName, lining.FullName) == 0)
                return;

            string title = string.Format(CultureInfo.CurrentCulture, Resources.ProgramLiningsForm_ChangeProgramLiningFullName_Изменение_полного_имени_программной_накладки__0_, lining.Name);
            CzgCommand cmd = new CzgCommand(title);
            cmd.Action = () =>
            {
                lining.FullName = newName;
            };
            cmd.AfterExecute += (sender, e) =>
            {
                UpdateView();
            };

            cmd.AfterUndo += (sender, e) =>
            {
				UpdateView();
            };
            ExecuteCommand(cmd);
        }

        // Изменение значения программной накладки
        void ChangeProgramLiningValue(CzgProgramLining lining, bool newValue)
        {
            if (newValue == lining.Value)
                return;

            // The title is built from the short Name, not the full name being edited.
            string title = string.Format(CultureInfo.CurrentCulture, Resources.ProgramLiningsForm_ChangeProgramLiningValue_Изменение_значения_программной_накладки__0_, lining.Name);
            CzgCommand cmd = new CzgCommand(title);
            cmd.Action = () =>
            {
                lining.Value = newValue;
            };
            cmd.AfterExecute += (sender, e) =>
            {
                UpdateView();
            };

            cmd.AfterUndo += (sender, e) =>
            {
                UpdateView();
            };
            ExecuteCommand(cmd);
        }

        private void numUpDwnProgramLiningsCount_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown upDwn = (NumericUpDown)sender;
            // The cast to int drops any fraction of the decimal Value.
            ChangeProgramLiningsCount((int)upDwn.Value);
        }

        private void dtGrdProgramLinings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the header row, which has no lining.
            if (0 <= e.RowIndex)
            {
                DataGridView grd = (DataGridView)sender;

                int index = e.RowIndex;

                CzgProgramLining lining = CZGConfig.ProgramLinings[index];

                // Only the value column is handled here; full-name edits are committed in
                // CellEndEdit instead.
                if (e.ColumnIndex == ProgramLiningValue_ColIndex)
                {
                    ChangeProgramLiningValue(lining, (bool)grd[e.ColumnIndex, e.RowIndex].Value);
                }
            }
        }

        /// <summary>
        /// Full-name changes are committed once, when the edit ends, instead of on every value
        /// change.
        /// </summary>
        private void dtGrdProgramLinings_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (0 <= e.RowIndex)
            {
                DataGridView grd = (DataGridView)sender;

                int index = e.RowIndex;

                CzgProgramLining lining = CZGConfig.ProgramLinings[index];
                
                if (e.ColumnIndex == ProgramLiningFullName_ColIndex)
                {
                    // The value reaching this cast has already been trimmed by CellParsing.
                    ChangeProgramLiningFullName(lining, (string)grd[e.ColumnIndex, e.RowIndex].Value);
                }
            }
        }

        private void dtGrdProgramLinings_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (0 <= e.RowIndex)
            {
				// Делаем Trim для имени программной накладки
                if (e.ColumnIndex == ProgramLiningFullName_ColIndex)
                {
                    // A null entry becomes an empty string; "  A1 " becomes "A1". Setting
                    // ParsingApplied tells the grid to take e.Value as is, without its own
                    // parsing.
                    e.Value = (e.Value ?? string.Empty).ToString().Trim();
                    e.ParsingApplied = true;
                }
            }
        }
    }
}
