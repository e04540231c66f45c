/*
 * Keeps a library of IEC 61850 IED descriptions in one SCL container and shows it as a tree in a
 * dockable WinForms panel. The user can import, merge, remove, undo and redo, export and save. The
 * constructor reads the library file on a background thread and hands the result to the
 * SclContainer setter on the UI thread. Later imports go through the same setter, which merges
 * into the existing container and takes an undo snapshot. Changes refresh tvSCL through
 * UpdateView, and the action list's Update handlers enable undo, redo, save and export from the
 * container's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;

namespace Melrevio.CZGForms
{

  public class SCLFileForm : WeifenLuo.WinFormsUI.Docking.DockContent
  {
    private ICzgDocumentView m_DocumentView;
    /// <summary>
    /// Writing this public field directly skips both the merge and the tree refresh that the
    /// SclContainer setter performs.
    /// </summary>
    public CZGLib.IEC61850Model.SCLContainer _sclContainer;
    private System.Windows.Forms.ToolStrip ts;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TreeView tvSCL;
    private System.Windows.Forms.ContextMenuStrip cm;
    private System.Windows.Forms.ToolStripButton tsbImport;
    private System.Windows.Forms.ImageList imageList1;
    private Crad.Windows.Forms.Actions.ActionList actList;
    private Crad.Windows.Forms.Actions.Action actImport;
    private Crad.Windows.Forms.Actions.Action actUndo;
    private Crad.Windows.Forms.Actions.Action actRedo;
    private Crad.Windows.Forms.Actions.Action actRemoveIED;
    private System.Windows.Forms.ToolStripMenuItem miRemove;
    private System.Windows.Forms.ToolStripButton toolStripButton1;
    private System.Windows.Forms.ToolStripButton toolStripButton2;
    private System.Windows.Forms.ToolStripButton tsbExport;
    private Crad.Windows.Forms.Actions.Action actExport;
    private Crad.Windows.Forms.Actions.Action actSave;
    private System.Windows.Forms.ToolStripButton toolStripButton3;
    private Crad.Windows.Forms.Actions.Action actClearAll;
    private System.Windows.Forms.ToolStripButton toolStripButton4;
    private System.ComponentModel.IContainer components = null;

    public ICzgDocumentView DocumentView
    {
      get { return m_DocumentView; }
      set
      {
        m_DocumentView = value;
        OnDocumentChanged();
      }
    }

    /// <summary>
    /// The first assignment, made while the field is null, adopts the value as it is. Later
    /// assignments move the value's IEDs into the existing container, so a library of 2 IEDs plus a
    /// file of 3 ends with 5. Only a merge takes a snapshot, so the initial load is never an undo
    /// step.
    /// </summary>
    public CZGLib.IEC61850Model.SCLContainer SclContainer
    {
      get { return _sclContainer; }
      set
      {
        if (_sclContainer == null)
          _sclContainer = value;
        else
        {
          // Each IED is detached from the incoming tree before it is attached to the library's
          // DevContainer.
          value.DevContainer.IEDs.ForEach(x =>
          {
            x.Remove();
            _sclContainer.DevContainer.AddElement(x);
          });

          // With no Communication in the library, the incoming Communication element is added
          // whole. Otherwise only its SubNetworks are moved across.
          if (_sclContainer.DevContainer.Communication == null)
            _sclContainer.DevContainer.AddElement(value.DevContainer.Communication);
          else if (value.DevContainer.Communication != null)
          {
            // ToList copies the SubNetworks first, so calling Remove inside the loop does not
            // change the sequence being walked.
            value.DevContainer.Communication.SubElements.OfType<SubNetwork>().ToList().ForEach(x =>
            {
              x.Remove();
              _sclContainer.DevContainer.Communication.AddElement(x);
            });
          }

          Snapshot();
        }

        UpdateView();
      }
    }

    private string SCLFileName { get; set; }

    private void OnDocumentChanged()
    {
      UpdateView();
    }

    /// <summary>
    /// A null container empties the tree. Otherwise SyncTree brings tvSCL in line with the
    /// DevContainer.
    /// </summary>
    private void UpdateView()
    {
      if (SclContainer == null)
      {
        tvSCL.Nodes.Clear();
        return;
      }

      IEDContainerTreeBuilder.SyncTree(tvSCL, SclContainer.DevContainer);
    }

    public SCLFileForm()
    {
      InitializeComponent();

      // The library file lives under the common complex path, and SaveSclContainer writes it back
      // to the same place.
      SCLFileName = System.IO.Path.Combine(Common.Common.GetCommonComplexPath(), "SclContainer.scd");
      // The library file is loaded on a background thread. The SclContainer setter is then posted
      // back to the UI thread, because it ends in UpdateView, which touches tvSCL.
      var uiContext = SynchronizationContext.Current;
      new Thread(() =>
      {
        CZGLib.IEC61850Model.SCLContainer loaded;
        try
        {
          loaded = new CZGLib.IEC61850Model.SCLContainer(SCLFileName);
        }
        catch
        {
          // If reading the library fails for any reason, a container built from an empty path is
          // used instead, so the setter still receives an object.
          loaded = new CZGLib.IEC61850Model.SCLContainer("");
        }
        // Without a UI synchronization context, the setter runs on the worker thread itself.
        if (uiContext != null)
          uiContext.Post(_ => SclContainer = loaded, null);
        else
          SclContainer = loaded;
      })
      { Priority = ThreadPriority.Normal }.Start();
    }

    #region Отмена-повтор
    private void actUndo_Update(object sender, EventArgs e)
    {
      // The action list calls these Update handlers to enable undo and redo only when the
      // container has history in that direction.
      actUndo.Enabled = SclContainer != null && SclContainer.CanUndo();
    }

    private void actRedo_Update(object sender, EventArgs e)
    {
      actRedo.Enabled = SclContainer != null && SclContainer.CanRedo();
    }
    /// <summary>
    /// Records the current state with an empty label and then redraws the tree. Merges and removals
    /// call it so that they become undoable.
    /// </summary>
    private void Snapshot()
    {
      if (SclContainer == null) return;
      SclContainer.Snapshot("");
      UpdateView();
    }
    #endregion

    private void actUndo_Execute(object sender, EventArgs e)
    {
      if (SclContainer == null) return;
      SclContainer.UnDo();
      UpdateView();
    }

    private void actRedo_Execute(object sender, EventArgs e)
    {
      if (SclContainer == null) return;
      SclContainer.ReDo();
      UpdateView();
    }

    private void actImport_Execute(object sender, EventArgs e)
    {
      using (var ofd = new System.Windows.Forms.OpenFileDialog
      {
        Filter = Properties.Resources.MMSClientSettingsForm_actImport_Execute_Файлы_SCL__ICD_IID_SSD_SCD_CID_SED____cid____icd___iid___ssd___scd___sed,
        Multiselect = true
      })
      {
        // Nothing is imported when the dialog is cancelled or no file is chosen.
        if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK || !ofd.FileNames.Any())
          return;

        Common.Dialogs.LongTimeProgressDialog.ShowDialog(Properties.Resources.SCLFileFormImport, Properties.Resources.SCLFileFormImportSCL,
          () =>
          {
            try
            {

              // Each selected file goes through the SclContainer setter, so files are merged into
              // the library one after another. The file is parsed on the worker thread, and the
              // setter, which ends in UpdateView, runs on the UI thread. If one file throws, the
              // ForEach stops, and files later in the list are not merged.
              ofd.FileNames.ToList().ForEach(fn =>
              {
                // The path is stored before parsing, so both the error message and the progress
                // text from DialogMessageGetter name the file being handled, including one that
                // throws.
                fName = fn;         
                var loaded = new CZGLib.IEC61850Model.SCLContainer(fn);
                // Invoke blocks the worker until the merge on the UI thread has finished, so files
                // are merged in the order they were chosen.
                Invoke(new Action(() => SclContainer = loaded));
              });
            }
            catch
            {
              Common.Common.ShowError(string.Format(Properties.Resources.SCLFileFormImportSCLError, fName));
            }
          }, DialogMessageGetter);
      }
    }

    private string fName = "";

    private string DialogMessageGetter()
    {
      return Properties.Resources.SCLFileFormImportSCL + Environment.NewLine + fName;
    }

    /// <summary>
    /// Only IED and Communication nodes may be removed from the tree.
    /// </summary>
    private readonly List<Node61850Type> types = new List<Node61850Type> { Node61850Type.IED, Node61850Type.Communication };

    private BaseElement61850 SelectedNode
    {
      get { return tvSCL.SelectedNode != null ? tvSCL.SelectedNode.Tag as BaseElement61850 : null; }
    }

    private void cm_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Suppresses the context menu unless the selection is of a removable type and
      // IEC61850StructureBuilder allows its removal.
      if (SelectedNode == null || !types.Contains(SelectedNode.Node61850Type) || !IEC61850StructureBuilder.CanBeRemoved(SelectedNode))
        e.Cancel = true;
    }

    private void actRemoveIED_Execute(object sender, EventArgs e)
    {
      // CanBeRemoved is not checked again here, because cm_Opening keeps the menu closed in that
      // case.
      if (SelectedNode == null || !types.Contains(SelectedNode.Node61850Type))
        return;

      SelectedNode.Remove();

      Snapshot();
    }

    private void tvSCL_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Selecting the node under the cursor on mouse down means SelectedNode already points at the
      // clicked element by the time cm_Opening runs after a right click.
      System.Windows.Forms.TreeNode nap = tvSCL.GetNodeAt(e.X, e.Y);
      if (nap == null) return;
      // A double click returns before any drag starts.
      if (e.Clicks == 2)
        return;
      tvSCL.SelectedNode = nap;

      // A left press starts a drag carrying the selected element in a DragDropObject, which allows
      // either copy or move.
      if (SelectedNode != null && e.Button == System.Windows.Forms.MouseButtons.Left)
        tvSCL.DoDragDrop(new DragDropObject(SelectedNode),
                         System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Move);
    }

    private void toolStripButton1_Click(object sender, EventArgs e)
    {
      var selectedNode = tvSCL.SelectedNode;
      if (selectedNode == null) return;

      selectedNode.ExpandAll();
    }

    private void toolStripButton2_Click(object sender, EventArgs e)
    {
      var selectedNode = tvSCL.SelectedNode;
      if (selectedNode == null) return;

      selectedNode.Collapse();
    }

    /// <summary>
    /// Writes the whole container to the chosen file. If writing fails, the partial file is
    /// deleted. Its Update handler is actSave_Update, so export is available only when at least one
    /// IED exists.
    /// </summary>
    private void actExport_Execute(object sender, EventArgs e)
    {
      using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog { Filter = Properties.Resources.SdcExtensionFilter })
      {
        if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK ||
            string.IsNullOrEmpty(saveFileDialog.FileName))
          return;

        var fileName = saveFileDialog.FileName;
        Common.Dialogs.LongTimeProgressDialog.ShowDialog(Properties.Resources.SCLExport, Properties.Resources.SCLExportingFile + Environment.NewLine + fileName,
          () =>
          {
            if (SclContainer != null)
            {
              try
              {
                using (var fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                  SclContainer.Save(fs);
                }
              }
              catch (Exception)
              {
                Common.Common.ShowError(Properties.Resources.CID_Export_Error, fileName);
                //удаляем файл, если остался
                if (System.IO.File.Exists(fileName))
                  System.IO.File.Delete(fileName);
              }
            }
          });
      }
    }

    /// <summary>
    /// Saves to the library path only when at least one IED is present. An empty or missing
    /// container instead deletes the library file. Before saving, the DevContainer name is passed
    /// through ProjectSetField.
    /// </summary>
    public void SaveSclContainer()
    {
      if (SclContainer != null && SclContainer.DevContainer.IEDs.Any())
      {
        try
        {
          SclContainer.DevContainer.Name = AlterFXtension.FXManager.Settings.Setting.ProjectSetField(SclContainer.DevContainer, SclContainer.DevContainer.Name);
          using (var fs = new System.IO.FileStream(SCLFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
          {
            SclContainer.Save(fs);
          }
        }
        catch (Exception ex)
        {
          Common.Common.ShowError(Properties.Resources.SCL_Saving_Error, ex.Message);
        }
      }
      else
        System.IO.File.Delete(SCLFileName);
    }

    private void actSave_Execute(object sender, EventArgs e)
    {
      Common.Dialogs.LongTimeProgressDialog.ShowDialog(Properties.Resources.SCLSaving, Properties.Resources.SCL_File_Saving, () =>
      {
        SaveSclContainer();
      });
    }

    private void actSave_Update(object sender, EventArgs e)
    {
      // The sender is cast because this handler serves both actSave and actExport.
      Crad.Windows.Forms.Actions.Action action = (Crad.Windows.Forms.Actions.Action)sender;
      action.Enabled = SclContainer != null && SclContainer.DevContainer.IEDs.Any();
    }
    #region Очистка библиотеки IED
    private void actClearAll_Execute(object sender, EventArgs e)
    {
      System.Windows.Forms.DialogResult result = Common.Common.ShowInfoYesNo(Properties.Resources.SCLFileForm_ClearLibrary);
      if (result != System.Windows.Forms.DialogResult.Yes)
        return;

      // Every sub-element is removed, Communication included, and the list is copied first so
      // removal does not disturb the loop. No snapshot is taken, so clearing is not recorded in
      // the undo history.
      SclContainer.DevContainer.SubElements.ToList().ForEach(x => x.Remove());
      UpdateView();
    }
    #endregion

    /// <summary>
    /// Disposes the designer's component container, which owns the context menu, image list and
    /// action list.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the toolbar, tree and context menu. It binds the buttons and menu item to actions,
    /// and wires each action's Execute and Update handlers to the methods above.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(SCLFileForm));
      ts = new System.Windows.Forms.ToolStrip();
      tsbImport = new System.Windows.Forms.ToolStripButton();
      toolStripButton1 = new System.Windows.Forms.ToolStripButton();
      toolStripButton2 = new System.Windows.Forms.ToolStripButton();
      tsbExport = new System.Windows.Forms.ToolStripButton();
      toolStripButton3 = new System.Windows.Forms.ToolStripButton();
      toolStripButton4 = new System.Windows.Forms.ToolStripButton();
      panel1 = new System.Windows.Forms.Panel();
      tvSCL = new System.Windows.Forms.TreeView();
      cm = new System.Windows.Forms.ContextMenuStrip(components);
      miRemove = new System.Windows.Forms.ToolStripMenuItem();
      imageList1 = new System.Windows.Forms.ImageList(components);
      actList = new Crad.Windows.Forms.Actions.ActionList(components);
      actImport = new Crad.Windows.Forms.Actions.Action();
      actExport = new Crad.Windows.Forms.Actions.Action();
      actSave = new Crad.Windows.Forms.Actions.Action();
      actClearAll = new Crad.Windows.Forms.Actions.Action();
      actRemoveIED = new Crad.Windows.Forms.Actions.Action();
      actUndo = new Crad.Windows.Forms.Actions.Action();
      actRedo = new Crad.Windows.Forms.Actions.Action();
      ts.SuspendLayout();
      panel1.SuspendLayout();
      cm.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)actList).BeginInit();
      SuspendLayout();

      // ts
      ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsbImport, toolStripButton1, toolStripButton2, tsbExport, toolStripButton3, toolStripButton4 });
      resources.ApplyResources(ts, "ts");
      ts.Name = "ts";

      // tsbImport
      actList.SetAction(tsbImport, actImport);
      tsbImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      tsbImport.Image = Properties.Resources.import;
      resources.ApplyResources(tsbImport, "tsbImport");
      tsbImport.Name = "tsbImport";

      // toolStripButton1
      toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(toolStripButton1, "toolStripButton1");
      toolStripButton1.Image = Properties.Resources.Down_Strelka;
      toolStripButton1.Name = "toolStripButton1";
      toolStripButton1.Click += toolStripButton1_Click;

      // toolStripButton2
      toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(toolStripButton2, "toolStripButton2");
      toolStripButton2.Image = Properties.Resources.Up_Strelka;
      toolStripButton2.Name = "toolStripButton2";
      toolStripButton2.Click += toolStripButton2_Click;

      // tsbExport
      actList.SetAction(tsbExport, actExport);
      tsbExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(tsbExport, "tsbExport");
      tsbExport.Name = "tsbExport";

      // toolStripButton3
      actList.SetAction(toolStripButton3, actSave);
      toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      toolStripButton3.Image = Properties.Resources.Save;
      resources.ApplyResources(toolStripButton3, "toolStripButton3");
      toolStripButton3.Name = "toolStripButton3";

      // toolStripButton4
      actList.SetAction(toolStripButton4, actClearAll);
      toolStripButton4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      toolStripButton4.Image = Properties.Resources.clear_512;
      resources.ApplyResources(toolStripButton4, "toolStripButton4");
      toolStripButton4.Name = "toolStripButton4";

      // panel1
      panel1.Controls.Add(tvSCL);
      resources.ApplyResources(panel1, "panel1");
      panel1.Name = "panel1";

      // tvSCL
      tvSCL.ContextMenuStrip = cm;
      resources.ApplyResources(tvSCL, "tvSCL");
      tvSCL.ImageList = imageList1;
      tvSCL.Name = "tvSCL";
      tvSCL.MouseDown += tvSCL_MouseDown;

      // cm
      cm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { miRemove });
      cm.Name = "cm";
      resources.ApplyResources(cm, "cm");
      cm.Opening += cm_Opening;

      // miRemove
      actList.SetAction(miRemove, actRemoveIED);
      miRemove.Image = Properties.Resources.Delete1;
      miRemove.Name = "miRemove";
      resources.ApplyResources(miRemove, "miRemove");

      // imageList1
      imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
      imageList1.TransparentColor = System.Drawing.Color.Transparent;
      imageList1.Images.SetKeyName(0, "router.png");
      imageList1.Images.SetKeyName(1, "LD2.png");
      imageList1.Images.SetKeyName(2, "DS.png");

      // actList
      actList.Actions.Add(actImport);
      actList.Actions.Add(actUndo);
      actList.Actions.Add(actRedo);
      actList.Actions.Add(actRemoveIED);
      actList.Actions.Add(actExport);
      actList.Actions.Add(actSave);
      actList.Actions.Add(actClearAll);
      actList.ContainerControl = this;

      // actImport
      actImport.Image = Properties.Resources.import;
      actImport.Execute += actImport_Execute;

      // actExport
      actExport.Image = (System.Drawing.Image)resources.GetObject("actExport.Image");
      actExport.Execute += actExport_Execute;
      actExport.Update += actSave_Update;

      // actSave
      actSave.Image = Properties.Resources.Save;
      actSave.Execute += actSave_Execute;

      // actClearAll
      actClearAll.Image = Properties.Resources.clear_512;
      actClearAll.Execute += actClearAll_Execute;

      // actRemoveIED
      actRemoveIED.Image = Properties.Resources.Delete1;
      resources.ApplyResources(actRemoveIED, "actRemoveIED");
      actRemoveIED.Execute += actRemoveIED_Execute;

      // actUndo
      actUndo.Image = Properties.Resources.Undo;
      actUndo.Execute += actUndo_Execute;
      actUndo.Update += actUndo_Update;

      // actRedo
      actRedo.Image = Properties.Resources.Redo;
      actRedo.Execute += actRedo_Execute;
      actRedo.Update += actRedo_Update;

      // SCLFileForm
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      resources.ApplyResources(this, "$this");
      Controls.Add(panel1);
      Controls.Add(ts);
      DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float
                  | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
                  | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
                  | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop
                  | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
      HideOnClose = true;
      Name = "SCLFileForm";
      ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeftAutoHide;
      ts.ResumeLayout(false);
      ts.PerformLayout();
      panel1.ResumeLayout(false);
      cm.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)actList).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
