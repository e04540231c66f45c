/*
 * Edits the properties of a ChRom element in a dialog: its name, the NMin/NMax/NStart values, the
 * comma-separated dead levels, and the labels of its input and output connectors. Setting
 * LogicSchemeElement fills the controls. Any change to one of the three numeric values calls
 * UpdateLimits, which keeps NMin ≤ NStart ≤ NMax by adjusting each control's bounds. The optional
 * LzgLimit* ranges add outer bounds. When the dialog closes with OK, the dead levels are checked
 * first, and only then are the values and labels written back to the element.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG2;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

using Syrotec.AltFXtension;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
  public partial class ChRomPropertiesView : BaseElementLabelsPropertiesForm, ILogicSchemeElementPropertiesView
  {
    private ChRom _chRom;
    private const int ConnectorNumber_ColumnIndex = 0;
    private const int ConnectorLabel_ColumnIndex = 1;

    private LzgLimitRange lzgLimitMin;
    /// <summary>
    /// A null value is ignored and the previous limit stays. A non-null range is cast to int and
    /// copied into the NMin control's Minimum and Maximum.
    /// </summary>
    public LzgLimitRange LzgLimitMin
    {
      get { return lzgLimitMin; }
      set
      {
        if (value == null) return;
        this.numericNMin.Minimum = (int)value.Min;
        this.numericNMin.Maximum = (int)value.Max;
        lzgLimitMin = value;
      }
    }

    private LzgLimitRange lzgLimitMax;
    public LzgLimitRange LzgLimitMax
    {
      get { return lzgLimitMax; }
      set
      {
        if (value == null) return;
        this.numericNMax.Minimum = (int)value.Min;
        this.numericNMax.Maximum = (int)value.Max;
        lzgLimitMax = value;
      }
    }

    private LzgLimitRange lzgLimitStart;
    public LzgLimitRange LzgLimitStart
    {
      get { return lzgLimitStart; }
      set
      {
        if (value == null) return;
        this.numericNStart.Minimum = (int)value.Min;
        this.numericNStart.Maximum = (int)value.Max;
        lzgLimitStart = value;
      }
    }

    /// <summary>
    /// Has no control of its own; FormClosing uses it only to bound how many dead levels may be
    /// listed.
    /// </summary>
    public LzgLimitRange LzgLimitCount { get; set; }

    public ChRomPropertiesView()
    {
      InitializeComponent();
      DataGridViewInputs = dataGridViewInputs;
      DataGridViewOutputs = dataGridViewOutputs;
      // Matches ConnectorLabel_ColumnIndex, the grid column that holds the editable connector
      // label.
      _labelColumnIndex = 1;
    }

    public LogicSchemeObject LogicSchemeElement
    {
      get { return _chRom; }
      set
      {
        // Anything that is not a ChRom becomes null here, and LoadElementProperties then returns
        // without touching the controls.
        _chRom = value as ChRom;
        LoadElementProperties(_chRom);
        logicalElement = _chRom;
      }
    }

    private void LoadElementProperties(ChRom element)
    {
      if (element == null) return;
      textBoxName.Text = element.Name;

      logicElementOwningProtectEditor.SetLogicalElement(element);

      // Raises the ceiling to the element's own NMax when that exceeds the limit, so the next
      // assignment is not outside the range. Example: limit Max 32 and NMax 40 give Maximum 40.
      numericNMax.Maximum = (_chRom.NMax >= (int)LzgLimitMax.Max) ? _chRom.NMax : (int)LzgLimitMax.Max;
      // Each Value assignment fires ValueChanged and so UpdateLimits. Setting NMax first widens
      // the upper bounds that NMin and NStart are set against.
      numericNMax.Value = element.NMax;
      numericNMin.Value = element.NMin;
      numericNStart.Value = element.NStart;
      textBoxDeadLevels.Text = element.DeadLevels;
      
      // Recomputes all bounds once every value is set, including when no assignment actually
      // changed a value.
      UpdateLimits();

      dataGridViewInputs.RowCount = element.Inputs.Count;
      dataGridViewOutputs.RowCount = element.Outputs.Count;

      //  Входные разъемы.
      for (int i = 0; i < element.Inputs.Count; i++)
      {
        BlockConnector connector = element.Inputs[i];
        // Only input rows carry their connector in Tag. Both grids number rows from 1, so row 0
        // shows 1.
        dataGridViewInputs.Rows[i].Tag = connector;
        dataGridViewInputs[ConnectorNumber_ColumnIndex, i].Value = i + 1;
        dataGridViewInputs[ConnectorLabel_ColumnIndex, i].Value = connector.Label;
      }

      //  Выходные разъемы.
      for (int i = 0; i < element.Outputs.Count; i++)
      {
        BlockConnector connector = element.Outputs[i];

        dataGridViewOutputs[ConnectorNumber_ColumnIndex, i].Value = i + 1;
        dataGridViewOutputs[ConnectorLabel_ColumnIndex, i].Value = connector.Label;
      }
    }

    /// <summary>
    /// Example: with NMin 2 and NMax 10, NStart is bounded to [2,10], NMin is capped at 10, and
    /// NMax has a floor of 2.
    /// </summary>
    private void UpdateLimits()
    {
      numericNMax.Maximum = numericNMax.Value >= (int)LzgLimitMax.Max ? numericNMax.Value : (decimal)(int)LzgLimitMax.Max;
      numericNMin.Maximum = numericNMax.Value;
      numericNMax.Minimum = numericNMin.Value;
      numericNStart.Minimum = numericNMin.Value;
      numericNStart.Maximum = numericNMax.Value;
    }

    private void SaveElementProperties(ChRom element)
    {
      //  Наименование.
      element.Name = textBoxName.Text;

      logicElementOwningProtectEditor.Commit();

      element.NMax = (int)numericNMax.Value;
      element.NMin = (int)numericNMin.Value;
      element.NStart = (int)numericNStart.Value;
      element.DeadLevels = textBoxDeadLevels.Text;

      //  Входные разъемы.
      for (int i = 0; i < element.Inputs.Count; i++)
      {
        BlockConnector connector = element.Inputs[i];
        // An empty cell gives an empty label. Every other connector property is passed back
        // unchanged.
        string name = (dataGridViewInputs[ConnectorLabel_ColumnIndex, i].Value ?? string.Empty).ToString();

        connector.UpdateProperties(name, connector.BitNumber, connector.InOutName, connector.InOutNumber, (ICzgImos)null, true);
      }

      //  Выходные разъемы.
      for (int i = 0; i < element.Outputs.Count; i++)
      {
        BlockConnector connector = element.Outputs[i];
        string name = (dataGridViewOutputs[ConnectorLabel_ColumnIndex, i].Value ?? string.Empty).ToString();

        connector.UpdateProperties(name, connector.BitNumber, connector.InOutName, connector.InOutNumber, (ICzgImos)null, true);
      }
    }

    /// <summary>
    /// Runs only when the dialog closes with OK. Closing any other way writes nothing.
    /// </summary>
    private void ChRomPropertiesView_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (this.DialogResult == DialogResult.OK)
      {
        if (!textBoxDeadLevels.Text.Equals(string.Empty))
        {
          int temp;
          // Each comma-separated part must parse as an int within [NMin, NMax]. If LzgLimitCount
          // is set, the number of parts must also fall in its range. Example: "3, 5" passes for
          // 1..8 because TryParse accepts surrounding spaces, but "3,,5" fails on the empty part.
          if (textBoxDeadLevels.Text.Split(',').ToList().Any(x => !int.TryParse(x, out temp) || temp.NotInRange((int)numericNMin.Value, (int)numericNMax.Value))|| (LzgLimitCount != null && ((double)textBoxDeadLevels.Text.Split(',').ToList().Count).NotInRange(new RealRange(LzgLimitCount.Min, LzgLimitCount.Max))))
          {
              MessageBox.Show(string.Format(Resources.ChRomPropertiesView_textBoxDeadLevels_Validating_Неверное_значение_ступеней__Ступени_должны_быть_целочисленными__через_запятую, numericNMin.Value, numericNMax.Value), Resources.ChRomPropertiesView_textBoxDeadLevels_Validating_Ошибка,
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
            // Keeps the dialog open and skips saving, so the user can correct the text.
            e.Cancel = true;
            return;
          }
        }

        SaveElementProperties(_chRom);
      }
    }

    private void numericNMin_ValueChanged(object sender, EventArgs e)
    {
      UpdateLimits();
    }

    private void numericNMax_ValueChanged(object sender, EventArgs e)
    {
      UpdateLimits();
    }

    private void numericNStart_ValueChanged(object sender, EventArgs e)
    {
      UpdateLimits();
    }

    /// <summary>
    /// These three checks run only when all three limits are set. They show an error but leave
    /// e.Cancel unset, so focus can still move on.
    /// </summary>
    private void numericNMin_Validating(object sender, CancelEventArgs e)
    {
      if(LzgLimitMax != null && LzgLimitMin != null && LzgLimitStart != null)
      {
        int min = (int) LzgLimitMin.Min;
        // Example: a limit of 1..16 with NStart 5 allows NMin in [1,5].
        decimal max = Math.Min((int) LzgLimitMin.Max, numericNStart.Value);
        if(numericNMin.Value < min || numericNMin.Value > max)
          Common.ShowError(string.Format(Resources.Validating_ValueIsOutOfRangeOfDiapasoneInteger, min, max));
      }
    }

    private void numericNStart_Validating(object sender, CancelEventArgs e)
    {
      if(LzgLimitMax != null && LzgLimitMin != null && LzgLimitStart != null)
      {
        // The lower bound is NMin, capped by the NMin limit's Max. The upper bound is NMax, capped
        // by the NMax limit's Max.
        decimal min = Math.Min(numericNMin.Value, (int) LzgLimitMin.Max);
        decimal max = Math.Min((int) LzgLimitMax.Max, numericNMax.Value);
        if(numericNStart.Value < min || numericNStart.Value > max)
          Common.ShowError(string.Format(Resources.Validating_ValueIsOutOfRangeOfDiapasoneInteger, min, max));
      }
    }

    private void numericNMax_Validating(object sender, CancelEventArgs e)
    {
      if (LzgLimitMax != null && LzgLimitMin != null && LzgLimitStart != null)
      {
        // The floor is NStart, capped by the NStart limit's Max. The ceiling is the NMax limit's
        // Max.
        decimal min = Math.Min(numericNStart.Value, (int)LzgLimitStart.Max);
        int max = (int) LzgLimitMax.Max;
        if(numericNMax.Value < min || numericNMax.Value > max)
          Common.ShowError(string.Format(Resources.Validating_ValueIsOutOfRangeOfDiapasoneInteger, min, max));
      }
    }
  }
}
