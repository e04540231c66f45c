/*
 * Edits the virtual analog inputs of one CzgVirtualAnalogInputBlock in a grid with a toolbar.
 * Assigning VirtualAnalogBlock calls UpdateView, which binds the columns to input properties and
 * gives the grid a fresh list of the block's inputs. The Add and Remove buttons change the block's
 * Inputs collection and then call UpdateView again. Removal is refused while any selected input is
 * used by a telemetry chain or an incoming GOOSE data entry of the block's owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;

namespace Melrevio.CZGForms.Controls
{
  using NLog;

  public class VirtualAnalogBlockView : ViewPartBase
  {
    private CzgVirtualAnalogInputBlock _virtualAnalogBlock;
    private DataGridView dataGridViewInputs;
    private ToolStrip toolStrip1;
    private ToolStripButton toolStripButtonAdd;
    private ToolStripButton toolStripButtonRemove;
    private DataGridViewTextBoxColumn ColumnIndex;
    private DataGridViewTextBoxColumn ColumnName;
    private DataGridViewComboBoxColumn ColumnInputType;
    private DataGridViewTextBoxColumn ColumnMax;
    private DataGridViewTextBoxColumn ColumnCoeffsSi;
    
    private readonly NLog.Logger Log = LogManager.GetLogger("Melrevio.CZGGenerator");

    private IContainer components = null;

    public CzgVirtualAnalogInputBlock VirtualAnalogBlock
    {
        get { return _virtualAnalogBlock; }
        set { _virtualAnalogBlock = value; UpdateView(); }
    }

    public VirtualAnalogBlockView()
    {
      InitializeComponent();
    }

    public override void UpdateView()
    {
      if (_virtualAnalogBlock == null) return;

      try
      {
        // The combo column shows a localized title for each ChainInputType, while the bound value
        // stays the enum member itself.
        var inputTypes = new Dictionary<ChainInputType, string>();
        inputTypes.Add(ChainInputType.Voltage, Resources.VirtualAnalogBlockView_UpdateView_Напряжение);
        inputTypes.Add(ChainInputType.Current, Resources.VirtualAnalogBlockView_UpdateView_Ток);

        dataGridViewInputs.AutoGenerateColumns = false;

        ColumnName.DataPropertyName = "Name";
        ColumnInputType.DataSource = inputTypes
          .Select(name => new { Value = name.Key, Title = name.Value})
          .ToList();
        ColumnInputType.DisplayMember = "Title";
        ColumnInputType.ValueMember = "Value";
        ColumnInputType.DataPropertyName = "InputType";
        ColumnMax.DataPropertyName = "Max";
        ColumnCoeffsSi.DataPropertyName = "CoeffSi";
        ColumnIndex.DataPropertyName = "Number";

        // The grid is bound to a copy made by ToList, so added or removed inputs appear only after
        // UpdateView runs again.
        dataGridViewInputs.DataSource = _virtualAnalogBlock.Inputs.ToList();
      }
      catch (Exception ex)
      {
        // A failure while binding is logged with its message at Info level and not rethrown.
        Log.Info(ex.Message);
      }
    }

    private void toolStripButtonAdd_Click(object sender, EventArgs e)
    {
      if (_virtualAnalogBlock == null) return;

      // New inputs get default values and a name numbered from the count before adding, so with
      // two inputs the new one is VAI3.
      _virtualAnalogBlock.Inputs.Add(
        new CzgVirtualAnalogInput(_virtualAnalogBlock)
          {
            Name = string.Format("VAI{0}", _virtualAnalogBlock.Inputs.Count + 1),
            InputType = ChainInputType.Voltage,
            Max = 100,
            CoeffSi = 1
          }
        );
      UpdateView();
    }

    private void toolStripButtonRemove_Click(object sender, EventArgs e)
    {
      if (_virtualAnalogBlock == null) return;

      // Grid row indexes serve as positions in Inputs; they match because the grid is bound to a
      // list built from Inputs in the same order.
      var indices = dataGridViewInputs.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index).ToList();
      var _toRemove = new List<CzgVirtualAnalogInput>();
      foreach (var i in indices)
      {
        _toRemove.Add(_virtualAnalogBlock.Inputs[i]);
      }

      // ищем хоть одну цепь телеуправления, связанную с выбранным элементом
      CzgTelemetryChain linkedChain = _virtualAnalogBlock.Owner.Owner.ChainList
        .Where((chain) => chain.ChainGroup.ChainType == CzgChainType2.Telemetry)
        .Cast<CzgTelemetryChain>()
        .FirstOrDefault((telemetry) => _toRemove.Contains(telemetry.VAnalogInput));

      // показываем сообщение об ошибке, если выбранный элемент уже привязан к какой-либо цепи телеуправления
      if (linkedChain != null)
      {
        Common.Common.ShowError(Resources.VirtualAnalogBlockView_toolStripButtonRemove_Click_Нельзя_удалить_аналоговый_вход__нарушается_целостность_конфигурации__Аналоговый_вход_уже_используется_в_цепях__его_надо_отвязать_);
      }
      else if (
        _virtualAnalogBlock.Owner.Owner.Iec61850Settings.InGooseSettings.PacketSettings.Any(
          p => p.DataEntries.Any(d => _toRemove.Any(input => ReferenceEquals(input.Block, d.Block1) && ReferenceEquals(input, d.VirtualAnalogInput)))))
      {
        // This second check looks in every incoming GOOSE packet for a data entry whose block and
        // virtual analog input are the very objects being removed.
        Common.Common.ShowError(Resources.VirtualAnalogBlockViewNotDeleteAnalogInput);
      }
      else
      {
        // Removal runs from the highest index down so earlier removals don't shift pending ones;
        // with rows 1 and 3 selected, 3 goes before 1.
        indices.Sort();
        indices.Reverse();
        foreach (var i in indices)
        {
          // The count check skips any index that no longer fits the collection.
          if (_virtualAnalogBlock.Inputs.Count > i)
            _virtualAnalogBlock.Inputs.RemoveAt(i);
        }
        UpdateView();
      }
    }

    private void dataGridViewInputs_SelectionChanged(object sender, EventArgs e)
    {
      // Remove is enabled only while at least one row is selected.
      toolStripButtonRemove.Enabled = dataGridViewInputs.SelectedRows.Count > 0;
    }

    private void dataGridViewInputs_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
      // Only number-format errors in the Max and CoeffSi columns are handled here: the user is
      // asked to enter a number and the event is cancelled.
      if (e.Exception is FormatException && (e.ColumnIndex == ColumnMax.Index || e.ColumnIndex == ColumnCoeffsSi.Index))
      {
        Common.Common.ShowError(Resources.VirtualAnalogBlockView_dataGridViewInputs_DataError_Введите_число_);
        e.Cancel = true;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualAnalogBlockView));
      this.dataGridViewInputs = new System.Windows.Forms.DataGridView();
      this.ColumnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnInputType = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.ColumnMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnCoeffsSi = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).BeginInit();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // dataGridViewInputs
      // 
      this.dataGridViewInputs.AllowUserToAddRows = false;
      this.dataGridViewInputs.AllowUserToDeleteRows = false;
      this.dataGridViewInputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.ColumnIndex,
        this.ColumnName,
        this.ColumnInputType,
        this.ColumnMax,
        this.ColumnCoeffsSi});
      resources.ApplyResources(this.dataGridViewInputs, "dataGridViewInputs");
      this.dataGridViewInputs.Name = "dataGridViewInputs";
      this.dataGridViewInputs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewInputs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewInputs_DataError);
      this.dataGridViewInputs.SelectionChanged += new System.EventHandler(this.dataGridViewInputs_SelectionChanged);
      // 
      // ColumnIndex
      // 
      resources.ApplyResources(this.ColumnIndex, "ColumnIndex");
      this.ColumnIndex.Name = "ColumnIndex";
      this.ColumnIndex.ReadOnly = true;
      this.ColumnIndex.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
      // 
      // ColumnName
      // 
      resources.ApplyResources(this.ColumnName, "ColumnName");
      this.ColumnName.Name = "ColumnName";
      // 
      // ColumnInputType
      // 
      resources.ApplyResources(this.ColumnInputType, "ColumnInputType");
      this.ColumnInputType.Name = "ColumnInputType";
      // 
      // ColumnMax
      // 
      resources.ApplyResources(this.ColumnMax, "ColumnMax");
      this.ColumnMax.Name = "ColumnMax";
      // 
      // ColumnCoeffsSi
      // 
      resources.ApplyResources(this.ColumnCoeffsSi, "ColumnCoeffsSi");
      this.ColumnCoeffsSi.Name = "ColumnCoeffsSi";
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripButtonAdd,
        this.toolStripButtonRemove});
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.Name = "toolStrip1";
      // 
      // toolStripButtonAdd
      // 
      this.toolStripButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonAdd.Image = Resources.AddPlus;
      resources.ApplyResources(this.toolStripButtonAdd, "toolStripButtonAdd");
      this.toolStripButtonAdd.Name = "toolStripButtonAdd";
      this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
      // 
      // toolStripButtonRemove
      // 
      this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.toolStripButtonRemove, "toolStripButtonRemove");
      this.toolStripButtonRemove.Image = Resources.Delete;
      this.toolStripButtonRemove.Name = "toolStripButtonRemove";
      this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
      // 
      // VirtualAnalogBlockView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.dataGridViewInputs);
      this.Controls.Add(this.toolStrip1);
      this.Name = "VirtualAnalogBlockView";
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).EndInit();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
