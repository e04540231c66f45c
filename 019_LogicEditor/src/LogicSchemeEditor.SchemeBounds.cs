/*
 * Keeps a status-bar progress marquee repainting, opens one subscheme editor window per logical
 * element, and sizes the scheme canvas to fit the elements.
 * RecomputeBoundsUsedByLogicSchemeElements fills the shared _boundsUsedByLogicSchemeElements
 * field, first adjusting the flex container and its flex elements when a container exists. It then
 * calls UpdateSchemeCanvasSize, which reads that field. Any caller of UpdateSchemeCanvasSize
 * therefore gets a size based on whatever bounds were last stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Xml.Linq;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib.CZG2.Logic;
using LogicEditor.Classes;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph.LogicElements.OperationalControl;
using LogicEditor.Properties;


namespace LogicEditor
{
  /// <summary>
  /// Представляет логическую схему
  /// </summary>
  public partial class LogicSchemeEditor : Melrevio.Common.BaseForm, ILogicSchemeEditor
  {
    #region LogicScheme progress bar
    /// <summary>
    /// Starts a new thread that loops while the bar is visible, so only EndMainProgressBar, by
    /// hiding the bar, ends that loop.
    /// </summary>
    protected void InitMainProgressBar()
    {
      toolStripProgressBarScheme.Visible = true;
      toolStripProgressBarScheme.Value = 50;
      toolStripProgressBarScheme.Style = ProgressBarStyle.Marquee;
      Thread t = new Thread(StatusUpdateThread);
      t.Start();
    }
    protected void EndMainProgressBar()
    {
      toolStripProgressBarScheme.Visible = false;
      toolStripProgressBarScheme.Value = 0;
      toolStripProgressBarScheme.Style = ProgressBarStyle.Blocks;
    }

    private void StatusUpdateThread()
    {
      while (toolStripProgressBarScheme.Visible)
      {
        // The strip is invalidated on its own (UI) thread, and this thread pumps no messages:
        // Mono's X11 driver is not thread-safe, and Invalidate and DoEvents from here corrupted
        // its native heap (SIGSEGV during a compile or an emulation start).
        statusStripScheme.BeginInvoke(new MethodInvoker(statusStripScheme.Invalidate));
        // The pause between repaint requests is BoundsUsedByLogicSchemeElementsMargin
        // milliseconds.
        Thread.Sleep(BoundsUsedByLogicSchemeElementsMargin);
      }
    }
    #endregion LogicScheme progress bar
    /// <summary>
    /// Признак того, что элемент может быть добавлен только из CZG.
    /// </summary>
    private static bool ElementCanBeAddedFromCzgOnly(LogicSchemeObject element, bool canProtectAdded = true)
    {
      // This test runs first, so such an element returns false whatever the checks below would
      // say.
      if (element is OcsLogicalElement)
        return false;

      // With canProtectAdded false a ProtectElement counts as addable here; the other three types
      // are always CZG-only.
      return (element is ProtectElement && canProtectAdded) ||
             element is ReceptionChain || element is MatrixInputs || element is ProtectLogicBlock;
    }

    /// <summary>
    /// Only LogicSim and Expert enable the primitive context menu; other modes leave its Enabled
    /// state untouched.
    /// </summary>
    private void UpdateOperationsEnabled()
    {
      var max = Commons.AppFormMode;
      switch (max)
      {
        case FormRightsMode.LogicSim:
        case FormRightsMode.Expert:
          contextMenuStripBasePrimitive.Enabled = true;
          break;
      }
    }
    
    /// <summary>
    /// Virtual so a derived editor can return its own type; the base returns a plain
    /// LogicSchemeEditor, as the complex-element factory below does.
    /// </summary>
    protected virtual LogicSchemeEditor CreateElementSubschemeEditor()
    {
      return new LogicSchemeEditor();
    }

    protected virtual LogicSchemeEditor CreateComplexElementSubschemeEditor()
    {
      return new LogicSchemeEditor();
    }

    /// <summary>
    /// Minimized windows are restored after activation so the subscheme becomes visible.
    /// </summary>
    protected virtual void ShowElementSubschemeEditor(LogicSchemeEditor elementSubschemeEditor)
    {
      elementSubschemeEditor.MdiParent = this.MdiParent;
      elementSubschemeEditor.Show();
      elementSubschemeEditor.Activate();
      if (elementSubschemeEditor.WindowState == FormWindowState.Minimized)
        elementSubschemeEditor.WindowState = FormWindowState.Normal;
    }
    

    
    /// <summary>
    /// Keeps one editor per element in _elementSubschemeEditors. Only the first call creates and
    /// wires it, including the subscheme's SchemeEditor back-reference and copies of state and
    /// debug mode. Every call recomputes bounds, refreshes the view and recopies IsInArm before
    /// showing it.
    /// </summary>
    private LogicSchemeEditor ShowElementSubschemeEditor(LogicalElement logicalElement)
    {
      LogicSchemeEditor schemeEditor;
      if (_elementSubschemeEditors.ContainsKey(logicalElement))
      {
        schemeEditor = _elementSubschemeEditors[logicalElement];
      }
      else
      {
        schemeEditor = CreateElementSubschemeEditor();
        schemeEditor.TabText = string.Format(Resources.LogicSchemeEditor_Схема, logicalElement.Name);
        schemeEditor.SchemeParentElement = logicalElement;
        schemeEditor.Text = logicalElement.Name;
        schemeEditor.ParentSchemeEditor = this;
        _elementSubschemeEditors[logicalElement] = schemeEditor;
        schemeEditor.LibraryTreeView = LibraryTreeView;
        schemeEditor.Mode = SchemeMode.SubSystem;
        schemeEditor.SchemeEditorState = SchemeEditorState;
        schemeEditor.DebugMode = DebugMode;
        logicalElement.Subscheme.SchemeEditor = schemeEditor;
      }

      schemeEditor.RecomputeBoundsUsedByLogicSchemeElements();
      schemeEditor.UpdateSchemeView();
      schemeEditor.IsInArm = this.IsInArm;
      schemeEditor.TopMost = false;
      ShowElementSubschemeEditor(schemeEditor);
      return schemeEditor;            
    }

    #region Создание схемы

    public static LogicSchemeEditor CreateSchemeEditor(LogicScheme scheme)
    {
      var editor = new LogicSchemeEditor() { LogicScheme = scheme };
      return editor;
    }

    #endregion Создание схемы
    /// <summary>
    /// Normalizes the corner order, e.g. (10,40) and (30,5) give X 10, Y 5, width 20, height 35.
    /// </summary>
    private static Rectangle GetRectangleOnTwoPoints(int x1, int y1, int x2, int y2)
    {
      return new Rectangle(Math.Min(x1, x2), Math.Min(y1, y2),
                           Math.Abs(x1 - x2), Math.Abs(y1 - y2));
    }

    #region Рассчет границ схемы
    protected void RecomputeBoundsUsedByLogicSchemeElements()
    {
      _boundsUsedByLogicSchemeElements = LogicScheme.GetBoundsUsedByElements();
      // When the bounds touch zero on either axis, the canvas is resized with them and the bounds
      // are then read again.
      if (_boundsUsedByLogicSchemeElements.X == 0 ||
          _boundsUsedByLogicSchemeElements.Y == 0)
      {
        UpdateSchemeCanvasSize();
        _boundsUsedByLogicSchemeElements = LogicScheme.GetBoundsUsedByElements();
      }
      if (FlexContainer != null && FlexContainer.Canvas != null)
      {
        var declaredElementsBounds = LogicScheme.GetBoundsUsedByElementsWithFlexElements();
        // Flex bounds get a 30-pixel allowance and the container grows by the overshoot plus 20,
        // e.g. Bottom 500 gives needBottom 470; with container Bottom 400 it grows by 90.
        var needBottom = declaredElementsBounds.Bottom - 30;
        var needRight = declaredElementsBounds.Right - 30;                
        if (needBottom > FlexContainer.Bottom)
          FlexContainer.Resize(0, needBottom - FlexContainer.Bottom + 20);
        if (needRight > FlexContainer.Right)
          FlexContainer.Resize(needRight - FlexContainer.Right + 20, 0);

        if (declaredElementsBounds.Left < FlexContainer.Left ||
          declaredElementsBounds.Top < FlexContainer.Top) // Контейнер выше и/или левее
        {
          // Positive offsets move elements right or down by the gap between the container edge and
          // the outermost element.
          var offsetX = FlexContainer.Left - declaredElementsBounds.Left;
          var offsetY = FlexContainer.Top - declaredElementsBounds.Top;
          var selPrims = new SelectedPrimitiveCollection();
          
          var flexes = Elements.Where(elem => elem.IsFlex);
          
          var linesAtLeft = new List<ComplexLine>();
          foreach (var elem in flexes) // Ищем flex элементы, которые вылезли за левый край контейнера
          {
            var logElem = elem as LogicalElement;
            if ((logElem == null) || (logElem.Bounds.Left >= FlexContainer.Left))
              continue;
            // Lines attached to the element's inputs and outputs move with it; the Contains check
            // keeps a line shared by two elements from being translated twice.
            linesAtLeft =
              logElem.Inputs.Union(logElem.Outputs)
                .Where(
                conn => conn.ConnectedLine != null).Select(conn => conn.ConnectedLine).ToList();
            linesAtLeft.ForEach(line =>
                                  { 
                                    
                                    if(!selPrims.Contains(line))
                                      selPrims.Add(line); 
                                  });
            selPrims.Add(elem);
          }
          // EndTranslate commits the shift; the collection is cleared so the top pass starts
          // empty.
          selPrims.Translate(offsetX, 0);
          selPrims.EndTranslate();
          selPrims.Clear();
          var linesAtTop = new List<ComplexLine>();
          
          foreach (var elem in flexes) // Ищем flex элементы, которые вылезли за верхний край контейнера
          {
            var logElem = elem as LogicalElement;
            if ((logElem == null) || (logElem.Bounds.Top >= FlexContainer.Top))
              continue;
            linesAtTop =
              logElem.Inputs.Union(logElem.Outputs)
                .Where(
                conn => conn.ConnectedLine != null).Select(conn => conn.ConnectedLine).ToList();
            linesAtTop.ForEach(line =>
                                 {
                                   if (!selPrims.Contains(line))
                                     selPrims.Add(line);
                                 });
            selPrims.Add(elem);
          }
          // The vertical pass tests positions after the horizontal shift has been applied.
          selPrims.Translate(0, offsetY);
          selPrims.EndTranslate();          
        }

        var flag = true;
        // Blocks are the fixed elements: neither flex nor lines.
        var blocks = LogicScheme.Elements.Where(x => !x.IsFlex && !(x is ComplexLine)).ToList();
        var selPrimitives = new SelectedPrimitiveCollection();
        foreach (var elem in Elements.Where(elem => elem.IsFlex))
          selPrimitives.Add(elem);

        // All flex elements move down together below any block overlapping the container area,
        // with a 20-pixel gap, e.g. block Bottom 300 and container Top 280 give an offset of 40.
        // The loop repeats until a full pass finds no overlap, and it is skipped when there are no
        // flex elements.
        while (flag && selPrimitives.Any())
        {
          flag = false;
          foreach (var block in blocks)
          {
            if (block.Bounds.IntersectsWith(FlexContainer.ContainerBounds))
            {
              var toBottomOffset = block.Bounds.Bottom - FlexContainer.ContainerBounds.Top + 20;
              selPrimitives.Translate(0, toBottomOffset); 
              selPrimitives.EndTranslate();
              flag = true;
            }
          }
        }
      }
      // The margin is added only after the flex adjustments, just before sizing the canvas.
      _boundsUsedByLogicSchemeElements.Inflate(BoundsUsedByLogicSchemeElementsMargin,
                                               BoundsUsedByLogicSchemeElementsMargin);
      UpdateSchemeCanvasSize();
    }

    /// <summary>
    /// The canvas spans from the origin to the elements' right and bottom edges, scaled, but never
    /// smaller than the visible client area minus the panel offset and margins, and never above
    /// intRefMax. E.g. Right 800 at scale 1.5 gives 1200, which beats a visible width of 1000.
    /// </summary>
    protected void UpdateSchemeCanvasSize()
    {
      if (panelCanvas == null)
        return;
      Rectangle visibleRectangle = ClientRectangle;
      visibleRectangle.Offset(panelCanvas.Location);
      visibleRectangle.Width += -panelCanvas.Location.X - _logicSchemeCanvasMarginX;
      visibleRectangle.Height += -panelCanvas.Location.Y - _logicSchemeCanvasMarginY;
      var width = _boundsUsedByLogicSchemeElements.Right;
      var height = _boundsUsedByLogicSchemeElements.Bottom;
      if (SchemeScaleFactor != 1)
      {
        width = (int)(width*SchemeScaleFactor);
        height = (int)(height*SchemeScaleFactor);
      }
      panelCanvas.Size = new Size(
        Math.Min(intRefMax, Math.Max(width, visibleRectangle.Width)),
        Math.Min(intRefMax, Math.Max(height, visibleRectangle.Height)));
    }
    #endregion Рассчет границ схемы

    /// <summary>
    /// Localized message text from the resources.
    /// </summary>
    protected string ElementsNotSupportedStr
    {
      get
      {
        return Resources.LogicSchemeEditor_ElementsNotSupportedByScheme;
      }
    }
  }
}
