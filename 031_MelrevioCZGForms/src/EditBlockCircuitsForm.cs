/*
 * Lets the user rename a list of digital block circuits in a grid. Each circuit is wrapped in a
 * CircuitItemModel that holds a one-based row number and a pending name, and the grid binds to
 * these wrappers, so edits change only the pending names until OK is pressed. When OK is pressed
 * with changes, repeated names can be flagged and the close blocked; otherwise the pending names
 * are written back as one command, between batch calls on the block list. A close that is not
 * blocked clears both lists and drops the config reference.
 */
using System;

namespace Melrevio.CZGForms
{
  using Syrotec.AltFXtension;
  using System.Collections.Generic;

  using Melrevio.Common;
  using Melrevio.Common.Dialogs;
  using Melrevio.CZGLib.CZG;
  using Melrevio.CZGLib.CZG2;
  using Melrevio.CZGLib.CZG2.Blocks;
  using Melrevio.CzgServices.TransactionService;
  using System.Linq;
  using System.Windows.Forms;
  using System.Text;
  using System.Globalization;
  using System.Drawing;

  /// <summary>
  /// Форма редактирования списка блоков
  /// </summary>
  public partial class EditBlockCircuitsForm : Form
  {
    /// <summary>
    /// When true, OK looks for repeated names before applying anything.
    /// </summary>
    readonly bool _checkRepeatName;
    private readonly List<CzgDigitalBlockCircuit> circuits = new List<CzgDigitalBlockCircuit>();

    /// <summary>
    /// This is the grid's data source, with one wrapper per circuit in the same order, so a grid
    /// row index also indexes circuits.
    /// </summary>
    private readonly List<CircuitItemModel> circuitItemModel = new List<CircuitItemModel>();

    private CzgConfig2 CzgConfig;

    /// <summary>
    /// Set when duplicates are found, because buttonOK's DialogResult still closes the form;
    /// FormClosing cancels that close and resets the flag.
    /// </summary>
    private bool _undoClose;

    public CzgCommandManager CommandManager { get; set; }

    public EditBlockCircuitsForm(List<CzgDigitalBlockCircuit> Circuits, CzgConfig2 czgConfig, bool checkRepeatName = false)
    {
      CzgConfig = czgConfig;
      this.InitializeComponent();
      this.Text = Properties.Resources.EditBlockSignals;
      {
        int index = 1;
        // The field refers to the caller's list itself, so clearing it on close empties the
        // caller's list too.
        this.circuits = Circuits;
        // index is captured and incremented per element, so three circuits get Index 1, 2 and 3.
        this.circuitItemModel = this.circuits.Select(x => new CircuitItemModel(index ++, x)).ToList();
      }
      dtGrdVwBlockCircuits.AutoGenerateColumns = false;
      dtGrdVwBlockCircuits.DataSource = this.circuitItemModel;
      clmnIndex.DataPropertyName = "Index";
      clmnName.DataPropertyName = "Name";
      _checkRepeatName = checkRepeatName;
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Comparison is ordinal and case-sensitive; if no name changed, the dialog closes with OK
      // and no command runs.
      if(circuitItemModel.All(x => string.Equals(x.Name, x.circuit.Name))) return;

      if(_checkRepeatName)
      {
        var circuits = (dtGrdVwBlockCircuits?.DataSource as List<CircuitItemModel>);

        // Blank names are ignored, and names are grouped after trimming, so "K1" and " K1" count
        // as the same name.
        var conflictSignals = circuits?.Where(x => !string.IsNullOrWhiteSpace(x.Name) && !string.IsNullOrEmpty(x.Name)).
          GroupBy(x => x.Name.Trim()).
          Where(g => g.Count() > 1).
          ToArray();
        
        if(conflictSignals != null && conflictSignals.Any())
        {
          _undoClose = true;
          // Cells of every column are checked against the trimmed keys. For example, "K1" in rows
          // 2 and 5 turns both red and builds "2: K1, 5: K1, ".
          var cells = dtGrdVwBlockCircuits.Rows.Cast<DataGridViewRow>().
            SelectMany(row => row.Cells.Cast<DataGridViewCell>());
          var nameBuilder = new StringBuilder();
          foreach (var cell in cells)
          {
            foreach (var name in conflictSignals)
              if (cell.Value.ToString().Trim() == name.Key.Trim())
              {
                cell.Style.ForeColor = Color.Red;
                nameBuilder.Append((cell.RowIndex + 1).ToString(CultureInfo.InvariantCulture) + ": " + cell.Value.ToString() + ", ");
              }  
          }
          // Remove drops the trailing ", " before the list is put into the message.
          ArmMessageBox.Show(string.Format(Properties.Resources.SameNames, nameBuilder.Remove(nameBuilder.Length - 2, 2), CultureInfo.InvariantCulture), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      }
      CzgConfig.BlockList.BeginBatchChanging();
      this.ExecuteCommand(Properties.Resources.EditBlockSignals, () => this.ApplyChanges());
      CzgConfig.BlockList.EndNameChanging();
    }

        /// <summary>
        /// The action goes through CommandManager when one is set; otherwise it runs directly.
        /// </summary>
        private void ExecuteCommand(string commandName, Action doAction)
        {
            var command = new CzgCommand(commandName, doAction);
            
            if (this.CommandManager != null)
                this.CommandManager.Execute(command);
            else
                command.Execute();
        }

        private void ApplyChanges()
    {
      // Each wrapper writes its pending name back only if it differs.
      this.circuitItemModel.Each(x => x.ApplyName());
    }

    private void dtGrdVwBlockCircuits_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      DataGridView dataGridView = (DataGridView)sender;
      // The range check skips the header row, which has index -1.
      if(e.RowIndex >= 0 && e.RowIndex < circuits.Count)
      {
        var receptBlockCircuit = circuits[e.RowIndex] as CzgIndicationBlockCircuit;
        
        // The formatted cell becomes read-only and grey if its circuit disallows name edits, or if
        // its recept circuit has an electronic key with a reserved name.
        if(!circuits[e.RowIndex].AllowUserEditName || (receptBlockCircuit != null &&
          receptBlockCircuit.GetReceptBlockCircuit != null && receptBlockCircuit.GetReceptBlockCircuit.GetElectronicKey != null && receptBlockCircuit.GetReceptBlockCircuit.GetElectronicKey.IsReservedName))
        {
          dataGridView[e.ColumnIndex, e.RowIndex].ReadOnly = true;
          e.CellStyle.BackColor = SystemColors.Control;
        }
      }
    }

    private void EditBlockCircuitsForm_FontChanged(object sender, EventArgs e)
    {
      Melrevio.Common.Common.FixFormSize(this);
    }

    private void EditBlockCircuitsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if(_undoClose)
      {
        // Only this close is cancelled; the flag is reset, so the next close goes ahead.
        e.Cancel = true;
        _undoClose = !_undoClose;
      }
      else
      {
        this.CzgConfig = null;
        this.circuits.Clear();
        this.circuitItemModel.Clear();
      }
    }
  }

  #region class CircuitItemModel

  public class CircuitItemModel
  {
    private string newName;

    public readonly CzgDigitalBlockCircuit circuit;

    public CircuitItemModel(int index, CzgDigitalBlockCircuit Circuit)
    {
      this.circuit = Circuit;
      this.newName = this.circuit.Name;
      Index = index;
    }

    public string Name
    {
      get { return this.newName; }
      // Null becomes an empty string, so Name is never null.
      set { this.newName = value ?? string.Empty; }
    }

    public int Index { get; private set; }

    public void ApplyName()
    {
      if(circuit.Name.Equals(Name)) return;
      circuit.Name = Name;
    }
  }

  #endregion
}
