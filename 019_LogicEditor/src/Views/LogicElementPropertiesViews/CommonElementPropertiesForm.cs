/*
 * Edits a logic element's name, nickname, type and its input and output connectors in a dialog.
 * Assigning CommonElement fills the two grids, tagging each row with its connector. The grid
 * handlers number new input rows and collect connectors of deleted rows. On OK, FormClosing checks
 * the name and output labels, then writes outputs and inputs, removes the collected connectors and
 * sets the type last. InitData keeps RowsAdded from touching rows while the setter loads them.
 * Assigning ReadOnly after CommonElement replaces the add and delete settings the setter chose for
 * listed types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
  public partial class CommonElementPropertiesForm : BaseElementLabelsPropertiesForm
  {
    private CommonElement _commonElement;

    const int InputNumberIndex = 0;
    const int InputModeIndex = 1;
    const int InputLabelIndex = 2;

    const int OutputNumberIndex = 0;
    const int OutputModeIndex = 1;
    const int OutputLabelIndex = 2;

    /// <summary>
    /// True only while the CommonElement setter adds rows, so RowsAdded leaves the loaded numbers
    /// and modes as they are.
    /// </summary>
    private bool InitData;


    public CommonElementPropertiesForm()
      : base(2, 1)
    {
      InitializeComponent();

      DataGridViewOutputs = dataGridViewOutputs;
      DataGridViewInputs = dataGridViewInputs;
      // Only these four types are offered at first; the types in slETypes are appended later by
      // the CommonElement setter.
      comboBoxCommonElemTypes.Items.AddRange(new CommonElementType[] { CommonElementType.LatchingSwitch, CommonElementType.AffectingSwitch, CommonElementType.Trigger, CommonElementType.Pulser }.Select(item => item.ToString()).ToArray());
      // m_ReadOnly is still false here, so every editor starts enabled.
      UpdateOperationsEnabled();
    }


    private bool m_ReadOnly;


    public CommonElement CommonElement
    {
      get { return _commonElement; }
      set
      {
        _commonElement = value;
        if (_commonElement != null)
        {
          InitData = true;

          foreach (var item in _commonElement.Inputs)
          {
            // The row's Tag holds its connector so FormClosing can update it in place; rows with
            // no Tag become new connectors.
            int ind = dataGridViewInputs.Rows.Add(item.InOutNumber, item.connectLineMode, item.Label);
            dataGridViewInputs.Rows[ind].Tag = item;
          }
          foreach (var item in _commonElement.Outputs)
          {
            int ind = dataGridViewOutputs.Rows.Add(item.InOutNumber, item.connectLineMode, item.Label);
            dataGridViewOutputs.Rows[ind].Tag = item;
          }

          int inWidth, outWidth;
          using (var g = this.CreateGraphics()) // ширина грида входов/выходов зависит от длин их сигналов
          {
            // The widest input label plus 2 is clamped to 100..400; e.g. a widest label of 250.4
            // gives 252, and no inputs give 0+2, raised to 100.
            inWidth = ColumnOutLabel.Width = (int)Math.Min(Math.Max((_commonElement.Inputs.Any() ? _commonElement.Inputs.Max(item => g.MeasureString(item.Label, dataGridViewInputs.Font).Width) : 0) + 2, 100), 400);
            // Output width is measured and clamped the same way, but never falls below the input
            // width.
            outWidth = Math.Max(inWidth, (int)Math.Min(Math.Max((_commonElement.Outputs.Any() ? _commonElement.Outputs.Max(item => g.MeasureString(item.Label, dataGridViewOutputs.Font).Width) : 0) + 2, 100), 400));
          }
          // The form's width changes by the difference from 177; with outWidth 100 the form
          // narrows by 77.
          this.Width += (outWidth - 177);

          textBoxName.Text = _commonElement.Name;
          textBoxElemName.Text = _commonElement.ElementNick;

          InitData = false;

          logicalElement = value;


          // Rows.Count includes the grid's new row while adding is allowed. E.g. 7 inputs with a
          // 23-pixel header and a 150-pixel grid give dh = 9*23-150 = 57.
          if (dataGridViewInputs.Rows.Count > 5 || dataGridViewOutputs.Rows.Count > 5)
          {
            int dh = (_commonElement.Inputs.Count + 2) * dataGridViewInputs.ColumnHeadersHeight - dataGridViewInputs.Size.Height;
            this.Height = this.Size.Height + dh;
          }
          // For listed types the full type list is appended so the Text assignment below can find
          // the name. The type is then fixed and the mode columns hidden. Inputs stay editable
          // only if the type is absent from roETypes; outputs can never be added or removed.
          if (slETypes.Contains(_commonElement.CommonElementType))
          {
            comboBoxCommonElemTypes.Items.AddRange(slETypes);
            comboBoxCommonElemTypes.Enabled = false;
            dataGridViewInputs.AllowUserToAddRows = dataGridViewInputs.AllowUserToDeleteRows = !roETypes.Contains(_commonElement.CommonElementType);
            dataGridViewOutputs.AllowUserToAddRows = dataGridViewOutputs.AllowUserToDeleteRows = false;
            ColumnOutputMode.Visible = ColumnMode.Visible = false;
            ColumnOutputMode.ReadOnly = ColumnMode.ReadOnly = true;
          }
          // Runs after the items are added; the text names an enum value, which FormClosing parses
          // back.
          comboBoxCommonElemTypes.Text = _commonElement.CommonElementType.ToString();
        }
      }
    }


    private LogicSchemeEditor _logicScheme;


    public LogicSchemeEditor LogicScheme
    {
      get { return _logicScheme; }
      set
      {
        _logicScheme = value;

        Label label = labelName;
        // A null scheme yields null, which differs from Control, so the name box and its label
        // stay visible.
        bool suppressElementLabel = (textBoxName.Visible = LogicScheme?.LogicType != LogicType.Control);
        label.Visible = suppressElementLabel;
      }
    }

    /// <summary>
    /// Held as object[] so the array can go straight to Items.AddRange; Contains compares the boxed
    /// enum values by value.
    /// </summary>
    private static object[] slETypes = new object[] {
CommonElementType.SR                      ,
CommonElementType.JK                      ,
CommonElementType.D                       ,
CommonElementType.DoubleImpulse           ,
CommonElementType.Gen                     ,
CommonElementType.Delayer                 ,
CommonElementType.FastDelayer             ,
CommonElementType.FastDelayerWithRaisingEdgeReset,
CommonElementType.DelayerWithDroppingEdgeReset,
CommonElementType.StretchingTime          ,
CommonElementType.OlInputs                ,
CommonElementType.Address                 ,
CommonElementType.Negation                ,
CommonElementType.Or             ,
CommonElementType.And             ,
CommonElementType.Decoder                 ,
CommonElementType.Edge                    ,
CommonElementType.IntegrationDelay        ,
CommonElementType.MisMatching             ,
CommonElementType.SignalSwitch            ,
CommonElementType.LogicFuncSignalSwitch   ,
CommonElementType.Timer                   ,
CommonElementType.ContactorDroppingDelay  };

    /// <summary>
    /// Subset of slETypes whose input count is fixed: the setter blocks adding and deleting their
    /// input rows.
    /// </summary>
    static object[] roETypes = new object[] {
CommonElementType.SR                      ,
CommonElementType.JK                      ,
CommonElementType.DoubleImpulse           ,
CommonElementType.Delayer                 ,
CommonElementType.FastDelayer             ,
CommonElementType.FastDelayerWithRaisingEdgeReset,
CommonElementType.DelayerWithDroppingEdgeReset,
CommonElementType.StretchingTime          ,
CommonElementType.OlInputs                ,
CommonElementType.Address                 ,
CommonElementType.Decoder                 ,
CommonElementType.Timer                   ,
CommonElementType.ContactorDroppingDelay  };

    #region Events

    /// <summary>
    /// Typing into the new row makes the grid append another, so the edited row is at RowIndex-1.
    /// E.g. rows 0 and 1 exist and the user types in row 2; the new row lands at 3 and row 2 gets
    /// number 2 and Direct mode.
    /// </summary>
    private void dataGridViewInputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
    {
      if (InitData)
        return;

      dataGridViewInputs.Rows[e.RowIndex - 1].Cells[0].Value = e.RowIndex - 1;
      ((DataGridViewComboBoxCell)dataGridViewInputs.Rows[e.RowIndex - 1].Cells[1]).Value = ConnectLineMode.Direct;
    }

    protected override void dataGridViewInputs_KeyDown(object sender, KeyEventArgs e)
    {
      base.dataGridViewInputs_KeyDown(sender, e);
      // The base handling runs first, then the labels are checked against the key pressed.
      CheckDifferenceOfInputAndOutputLabels((DataGridView)sender, e.KeyCode);
    }

    /// <summary>
    /// Connectors are held here until OK, because removing them earlier would change the element
    /// even if the dialog is cancelled.
    /// </summary>
    private readonly List<BlockConnector> _deletedConnectors = new List<BlockConnector>();

    private void dataGridViewInputs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
    {
      DataGridView grid = (DataGridView)sender;
      // Two rows means one real input plus the grid's new row, so the last input cannot be
      // deleted.
      if (grid.RowCount == 2)
      {
        e.Cancel = true; // is not used through keyboard
        return;
      }
      // Rows below the deleted one move up a number; deleting row 1 of 0,1,2 turns 2 into 1.
      for (int i = e.Row.Index + 1; i < grid.Rows.Count; i++)
        if (grid.Rows[i].Cells[0].Value != null)
          grid.Rows[i].Cells[0].Value = Convert.ToInt32(grid.Rows[i].Cells[0].Value) - 1;
      if (e.Row.Tag != null)
        _deletedConnectors.Add((BlockConnector)e.Row.Tag);
    }

    private void CommonElementPropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancel or closing the window skips all checks and leaves the element unchanged.
      if (DialogResult != DialogResult.OK)
        return;

      string errorString = string.Empty;
      if (textBoxName.Text.Trim() == string.Empty)
      {
        errorString = Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Название_элемента_не_может_быть_пустым__Введите_имя_;
      }
      if (!string.IsNullOrEmpty(errorString))
      {
        textBoxName.Select();
        MessageBox.Show(errorString, Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_LogicEditor__Параметры_элемента_, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        e.Cancel = true;
      }
      else
        if (_commonElement != null)
        {
          // All output labels are checked before anything is applied, so a rejected label keeps
          // the dialog open with the element left as it was.
          foreach (DataGridViewRow dgvr in dataGridViewOutputs.Rows)
            if (!dgvr.IsNewRow)
            {
              string inOutLabel = dgvr.Cells[2].Value != null ? dgvr.Cells[2].Value.ToString() : "";
              // A non-empty message means the label was rejected.
              string msg = ValidOutputLabel(inOutLabel, inOutLabel);
              if (!string.IsNullOrEmpty(msg))
              {
                Common.ShowError(msg);
                e.Cancel = true;
                return;
              }
            }
          _commonElement.Name = textBoxName.Text.Trim();
          _commonElement.ElementNick = textBoxElemName.Text;

          // Outputs are applied before inputs. Their labels have passed the check above, so the
          // check in this loop no longer stops it part way.
          foreach (DataGridViewRow dgvr in dataGridViewOutputs.Rows)
            if (!dgvr.IsNewRow)
            {
              // Empty number cells default to 1.
              int inOutNumber = dgvr.Cells[0].Value != null ? Convert.ToInt32(dgvr.Cells[0].Value) : 1;
              string inOutLabel = dgvr.Cells[2].Value != null ? dgvr.Cells[2].Value.ToString() : "";
              string msg = ValidOutputLabel(inOutLabel, inOutLabel);
              if (!string.IsNullOrEmpty(msg))
              {
                Common.ShowError(msg);
                e.Cancel = true;
                break;
              }
              // The cast unboxes the cell value, so a mode cell must hold a ConnectLineMode; empty
              // cells become None.
              ConnectLineMode connectLineMode = dgvr.Cells[1].Value != null ? (ConnectLineMode)dgvr.Cells[1].Value : ConnectLineMode.None;
              var output = (BlockConnector)dgvr.Tag;
              if (output == null)
              {
                _commonElement.AddOutput(inOutLabel, connectLineMode);
              }
              else
              {
                // Keeps the connector's bit number and name and changes only its label and number.
                output.UpdateProperties(inOutLabel, output.BitNumber, output.InOutName, inOutNumber, null, true);
                output.connectLineMode = connectLineMode;
              }
            }
          // Inputs are written only if no output label was rejected.
          if (e.Cancel)
            return;
          foreach (DataGridViewRow dgvr in dataGridViewInputs.Rows)
            if (!dgvr.IsNewRow)
            {
              int inOutNumber = dgvr.Cells[0].Value != null ? Convert.ToInt32(dgvr.Cells[0].Value) : 1;
              // Input labels are trimmed before use; output labels above are not.
              string inOutLabel = (dgvr.Cells[2].Value ?? string.Empty).ToString().Trim();
              ConnectLineMode connectLineMode = dgvr.Cells[1].Value != null ? (ConnectLineMode)dgvr.Cells[1].Value : ConnectLineMode.None;
              var input = (BlockConnector)dgvr.Tag;
              if (input == null)
              {
                var add = _commonElement.AddInput(inOutLabel, connectLineMode);
                // New inputs on elements of the listed types accept any signal type.
                if (slETypes.Contains(_commonElement.CommonElementType))
                  add.SignalType = SchemeSignalType.Any;
              }
              else
              {
                input.UpdateProperties(inOutLabel, input.BitNumber, input.InOutName, inOutNumber, null, true);
                input.connectLineMode = connectLineMode;
              }
            }
          //удаление сигналов в конце, чтобы не произошло пересоздание coil currentContext(#26856)
          foreach (var connector in _deletedConnectors)
            _commonElement.RemoveConnector(connector);

          // Set after the connectors change; the text came from an enum ToString, so Parse maps it
          // back.
          _commonElement.CommonElementType = (CommonElementType)Enum.Parse(typeof(CommonElementType), comboBoxCommonElemTypes.Text);
        }
    }

    #endregion

    public bool ReadOnly
    {
      get
      {
        return m_ReadOnly;
      }
      set
      {
        m_ReadOnly = value;

        UpdateOperationsEnabled();
      }
    }

    /// <summary>
    /// Updates the name, nickname and type editors and both grids; only the input grid's add and
    /// delete settings change.
    /// </summary>
    private void UpdateOperationsEnabled()
    {
      textBoxName.ReadOnly = m_ReadOnly;
      comboBoxCommonElemTypes.Enabled = !m_ReadOnly;
      textBoxElemName.ReadOnly = m_ReadOnly;
      dataGridViewInputs.ReadOnly = m_ReadOnly;
      dataGridViewOutputs.ReadOnly = m_ReadOnly;
      dataGridViewInputs.AllowUserToAddRows = !m_ReadOnly;
      dataGridViewInputs.AllowUserToDeleteRows = !m_ReadOnly;
    }
  }
}
