/*
 * Edits one operational-control element of a logic scheme: which matrix, virtual key or variable
 * from the operational control settings it reads, the matrix row where one applies, and a label
 * for each output. The full constructor stores the element, the settings and an optional list of
 * scheme elements, then UpdateView fills both combo boxes and the output grid from the element's
 * current state. Choosing another item rebuilds the grid through the Update* helpers. The OK
 * handler checks that the name is unique, writes the choices and labels back into the element,
 * then relays out its connectors; Escape or the cancel button close the form with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.Common;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph.LogicElements.OperationalControl;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
  public partial class OcsElementPropertiesForm : Form
  {
    /// <summary>
    /// Edited in place, but only by the OK handler; cancelling leaves it untouched.
    /// </summary>
    private OcsLogicalElement _element;

    /// <summary>
    /// Supplies the lists of matrices, virtual keys and variables offered in cbOcsItem.
    /// </summary>
    private OperationalControl _ocsSettings;

    /// <summary>
    /// Other scheme elements, used only for the duplicate-name check; when this is null the check
    /// is skipped.
    /// </summary>
    private List<LogicSchemeElement> _elements;

    public OcsElementPropertiesForm(OcsLogicalElement element, OperationalControl ocsSettigns, List<LogicSchemeElement> elements=null)
      : this()
    {
      this._element = element;
      this._ocsSettings = ocsSettigns;
      this._elements = elements;
      // Detached so that assigning DataSource inside UpdateView cannot rebuild the grid before the
      // element's own selection is restored; UpdateView reattaches the handler at its end.
      this.cbOcsItem.SelectedValueChanged -= new EventHandler(this.cbOcsItem_SelectedValueChanged);
      this.cbOcsItem.ValueMember = "Value1";
      this.cbOcsItem.DisplayMember = "Value2";
      this.cbRow.ValueMember = "Value1";
      this.cbRow.DisplayMember = "Value2";
      this.UpdateView();
    }

    /// <summary>
    /// Builds the designer controls only; the element constructor chains here first.
    /// </summary>
    public OcsElementPropertiesForm()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Setting this to true locks the name, both combo boxes, OK and the grid; setting false does
    /// nothing, so a locked form cannot be unlocked. Cancel stays enabled.
    /// </summary>
    public bool ReadOnly
    {
      set
      {
        if (!value)
          return;

        this.tbName.Enabled = this.cbOcsItem.Enabled = this.cbRow.Enabled = this.btnOk.Enabled = false;
        this.clmnName.ReadOnly = this.clmnAddress.ReadOnly = true;
      }
    }

    private void UpdateView()
    {
      this.cbOcsItem.SelectedValueChanged -= new EventHandler(this.cbOcsItem_SelectedValueChanged);
      this.tbName.Text = this._element?.Name ?? string.Empty;
      BindingSource bindingSource = new BindingSource();

      if (this._element != null)
      {
        // Each element type stores its grid rows at a different offset in Outputs: matrix rows
        // start at output 2, virtual-key rows at output 1, and a variable uses output 0.
        switch (this._element.ReceptionChainElement)
        {
          case ReceptionChainElementType.OpCtrlMatrix:
            this.lblRow.Visible = this.cbRow.Visible = true;
            this.lblParamName.Text = Properties.Resources.OcsMatrix;
            var atr = new
            {
              elem = (OpMatrixElement)this._element
            } ;
            
            var enumerable1 = this._ocsSettings.MatrixList.ToArray().Select(x => new Pair<MatrixOcsItem, string>(x, x.Name)).ToArray();
            bindingSource.DataSource = enumerable1;
            this.cbOcsItem.DataSource = bindingSource;
            // Matches by reference against the element's current matrix; if nothing matches,
            // SelectedItem is null and UpdateMatrixRows empties the grid.
            this.cbOcsItem.SelectedItem = enumerable1.FirstOrDefault(x => (object)x.Value1 == (object)atr.elem.Matrix);
            this.UpdateMatrixRows(atr.elem);
            // Example: with 5 outputs and 3 grid rows, Outputs[2..4] fill rows 0..2. Both bounds
            // are checked so that a count mismatch cannot index past either collection.
            for (int index = 2; index < this._element.Outputs.Count && index - 2 < this.dgvOutputs.RowCount; ++index)
              this.dgvOutputs[this.clmnAddress.Index, index - 2].Value = (object)((PrimConnector)this._element.Outputs[index]).Label;
            break;
          case ReceptionChainElementType.OpCtrlVirtualKey:
            this.lblRow.Visible = this.cbRow.Visible = false;
            this.lblParamName.Text = Properties.Resources.OcsKey;
            var btr = new
            {
              elem = (OpVKeyElement)this._element
            };
           
            var enumerable2 = this._ocsSettings.VirtualKeys.Select(x => new Pair<VirtualKeyOcsItem, string>(x, x.Name)).ToArray();
            bindingSource.DataSource = enumerable2;
            this.cbOcsItem.DataSource = bindingSource;
            this.cbOcsItem.SelectedItem = enumerable2.FirstOrDefault(x => (object)x.Value1 == (object)btr.elem.VKey);
            this.UpdateVKeyOutputs();
            for (int index = 1; index < this._element.Outputs.Count && index - 1 < this.dgvOutputs.RowCount; ++index)
              this.dgvOutputs[this.clmnAddress.Index, index - 1].Value = (object)((PrimConnector)this._element.Outputs[index]).Label;
            break;
          case ReceptionChainElementType.OpCtrlVariable:
            this.lblRow.Visible = this.cbRow.Visible = false;
            this.lblParamName.Text = Properties.Resources.OcsVariable;
            var ctr = new
            {
              elem = (OpVariableElement)this._element
            };
                 
            var enumerable3 = this._ocsSettings.Variables.Select(x => new Pair<VariableOcsItem, string>(x, x.Name)).ToArray();
            bindingSource.DataSource = enumerable3;
            this.cbOcsItem.DataSource = bindingSource;
            this.cbOcsItem.SelectedItem = enumerable3.FirstOrDefault(x => (object)x.Value1 == (object)ctr.elem.Variable);
            // A variable gets a single grid row only once one is assigned; otherwise the grid is
            // empty.
            if (ctr.elem.Variable != null)
            {
              this.dgvOutputs.RowCount = 1;
              this.dgvOutputs[this.clmnAddress.Index, 0].Value = (object)((PrimConnector)this._element.Outputs[0]).Label;
              break;
            }
            this.dgvOutputs.RowCount = 0;
            break;
        }
      }
      this.cbOcsItem.SelectedValueChanged += new EventHandler(this.cbOcsItem_SelectedValueChanged);
    }

    private void button1_Click(object sender, EventArgs e)
    {
      this.CancelFunc();
    }

    /// <summary>
    /// CancelEdit discards the cell being typed in before the dialog closes, and setting
    /// DialogResult closes the modal form.
    /// </summary>
    private void CancelFunc()
    {
      this.dgvOutputs.CancelEdit();
      this.DialogResult = DialogResult.Cancel;
    }

    private void OcsElementProperties_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode != Keys.Escape)
        return;

      this.CancelFunc();
    }

    /// <summary>
    /// Rebinds cbRow to the selected matrix's rows, preferring the element's stored row and
    /// otherwise the matrix's first row, then shows one grid row per matrix column, named from
    /// ColumnNames.
    /// </summary>
    private void UpdateMatrixRows(OpMatrixElement element)
    {
      if (this.cbOcsItem.SelectedItem == null)
      {
        this.dgvOutputs.RowCount = 0;
      }
      else
      {
        MatrixOcsItem matrixOcsItem = ((Pair<MatrixOcsItem, string>) this.cbOcsItem.SelectedItem).Value1;
        BindingSource bindingSource = new BindingSource()
        {
          DataSource = (object) matrixOcsItem.Rows.Select<OcsMatrixRowItem, Pair<OcsMatrixRowItem, string>>((Func<OcsMatrixRowItem, Pair<OcsMatrixRowItem, string>>) (x => new Pair<OcsMatrixRowItem, string>(x, x.Name))).ToArray()
        };
        this.cbRow.DataSource = (object) bindingSource;
        this.cbRow.SelectedValue = (object) (element.Row ?? matrixOcsItem.Rows.First());
        // Only the name column is refilled here; address cells keep whatever values they already
        // hold.
        this.dgvOutputs.RowCount = matrixOcsItem.ColumnCnt;
        for (int index = 0; index < matrixOcsItem.ColumnCnt; ++index)
          this.dgvOutputs.Rows[index].Cells[this.clmnName.Index].Value = (object) matrixOcsItem.ColumnNames[index].Name;
      }
    }

    /// <summary>
    /// Sizes the grid to the selected key's output count and fills the name column from its
    /// outputs.
    /// </summary>
    private void UpdateVKeyOutputs()
    {
      if (this.cbOcsItem.SelectedItem == null)
      {
        this.dgvOutputs.RowCount = 0;
      }
      else
      {
        VirtualKeyOcsItem virtualKeyOcsItem = ((Pair<VirtualKeyOcsItem, string>) this.cbOcsItem.SelectedItem).Value1;
        this.dgvOutputs.RowCount = virtualKeyOcsItem.OutputsCnt;
        for (int index = 0; index < virtualKeyOcsItem.OutputsCnt; ++index)
          this.dgvOutputs.Rows[index].Cells[this.clmnName.Index].Value = (object) virtualKeyOcsItem.Outputs[index].Name;
      }
    }

    /// <summary>
    /// A variable always has exactly one output row; its name cell is not filled.
    /// </summary>
    private void UpdateVariableOutputs()
    {
      if (this.cbOcsItem.SelectedItem == null)
        this.dgvOutputs.RowCount = 0;
      else
        this.dgvOutputs.RowCount = 1;
    }

    /// <summary>
    /// Runs only after UpdateView has reattached it, so each rebuild here reflects a change the
    /// user made.
    /// </summary>
    private void cbOcsItem_SelectedValueChanged(object sender, EventArgs e)
    {
      switch (this._element.ReceptionChainElement)
      {
        case ReceptionChainElementType.OpCtrlMatrix:
          this.UpdateMatrixRows((OpMatrixElement)this._element);
          break;
        case ReceptionChainElementType.OpCtrlVirtualKey:
          this.UpdateVKeyOutputs();
          break;
        case ReceptionChainElementType.OpCtrlVariable:
          this.UpdateVariableOutputs();
          break;
      }
    }

    /// <summary>
    /// Returns without closing when no item is selected, when another element already has the same
    /// name (exact, case-sensitive match), or when a matrix has no row chosen.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
    {
      if(cbOcsItem.SelectedItem == null)
      {
        return;
      }
      if(_elements != null)
      {
        foreach(var lse in _elements.Except(new[] { _element }))
        {
          if(lse.Name == tbName.Text)
          {
            Common.ShowError(Properties.Resources.ElementWithSameName);
            return;
          }
        }
      }
      switch (this._element.ReceptionChainElement)
      {
        case ReceptionChainElementType.OpCtrlMatrix:
          if (this.cbRow.SelectedItem == null)
            return;
          OpMatrixElement element1 = (OpMatrixElement) this._element;
          element1.Matrix = ((Pair<MatrixOcsItem, string>) this.cbOcsItem.SelectedItem).Value1;
          element1.Row = ((Pair<OcsMatrixRowItem, string>) this.cbRow.SelectedItem).Value1;
          // UpdateElement runs before the labels are copied, so the labels land on the outputs as
          // they stand after the update. Row i of the grid goes to output i + 2, and an empty cell
          // yields a null label.
          element1.UpdateElement();
          for (int index = 0; index < element1.Matrix.ColumnCnt; ++index)
            ((PrimConnector) element1.Outputs[index + 2]).Label = this.dgvOutputs[this.clmnAddress.Index, index].Value as string;
          break;
        case ReceptionChainElementType.OpCtrlVirtualKey:
          OpVKeyElement element2 = (OpVKeyElement) this._element;
          element2.VKey = ((Pair<VirtualKeyOcsItem, string>) this.cbOcsItem.SelectedItem).Value1;
          element2.UpdateElement();
          // Same copy as for a matrix, with an offset of 1.
          for (int index = 0; index < element2.VKey.OutputsCnt; ++index)
            ((PrimConnector) element2.Outputs[index + 1]).Label = this.dgvOutputs[this.clmnAddress.Index, index].Value as string;
          break;
        case ReceptionChainElementType.OpCtrlVariable:
          OpVariableElement element3 = (OpVariableElement) this._element;
          element3.Variable = ((Pair<VariableOcsItem, string>) this.cbOcsItem.SelectedItem).Value1;
          element3.UpdateElement();
          if (element3.Variable != null)
          {
            ((PrimConnector) element3.Outputs[0]).Label = this.dgvOutputs[this.clmnAddress.Index, 0].Value as string;
            break;
          }
          break;
      }
      // The name is set after the type-specific changes; RelocateConnectors and AutoResizeHeight
      // then fit the element's layout to its new output count.
      this._element.Name = this.tbName.Text;
      this._element.RelocateConnectors();
      this._element.AutoResizeHeight();
      this.DialogResult = DialogResult.OK;
    }

    private void cbRow_SelectedValueChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Only the address column is checked, and an empty value always passes. An unchanged value
    /// also passes. A new value fails if any row's trimmed address equals it, or if the scheme
    /// editor reports the label in use on another element.
    /// </summary>
    private void dgvOutputs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      if (e.ColumnIndex != this.clmnAddress.Index)
        return;

      string newValue = e.FormattedValue.ToString();
      if (string.IsNullOrEmpty(newValue))
        return;

      string str = this.dgvOutputs[e.ColumnIndex, e.RowIndex].Value as string;
      // Example: with addresses "A1" and "B2", typing "B2" into row 0 matches row 1. The error is
      // shown and e.Cancel keeps the cell in edit mode.
      if (!(str != newValue && (this.dgvOutputs.Rows.Cast<DataGridViewRow>().Select<DataGridViewRow, string>(row => row.Cells[this.clmnAddress.Index].Value == null ? string.Empty : row.Cells[this.clmnAddress.Index].Value.ToString().Trim()).Any<string>(val => val.Trim() == newValue) || this._element != null && this._element.LgcSchemeEditor != null && this._element.LgcSchemeEditor.LabelAlreadyExistInScheme(newValue, (LogicalElement) this._element))))
        return;

      Common.ShowError(string.Format(Properties.Resources.LabelAlreadyExistInScheme, (object) newValue));
      e.Cancel = true;
    }
  }
}
