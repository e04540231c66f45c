/*
 * Handles the scheme canvas's mouse-up, paint, resize and drag-and-drop events. On mouse-up it
 * finishes a rubber-band selection, changes signals in the emulation modes, or completes a link
 * drag. A link drag copies the source connector's label onto the target's connector and restores
 * the old label if the link rules reject it. Painting renders the scheme into an off-screen
 * bitmap, which UpdateDrawBuffer keeps sized to the parent, then copies it to the panel. Dropping
 * a library item clones it, rebinds protects or functional blocks, renames clashing output labels,
 * snaps it to the grid and adds it through the add command.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using Melrevio.CZGLib.LZG2.Protects;
using LogicEditor.Classes;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using LogicEditor.Views.LogicElementPropertiesViews;

namespace LogicEditor
{
  ///<summary>
  ///  Визуальный редактор схем простых логик (ТКЗ). Этот UserControl позволяет создавать, редактировать,
  ///  симулировать (эмулировать) простые логики, то есть схемы, содержащие логические элементы,
  ///  составные элементы (кроме входов и выходов) и соединяющие их цепи.
  ///</summary>
  public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
  {
    /// <summary>
    /// Selection is finalized before the Ctrl+Shift early exit, so an open rubber band is always
    /// closed. The left-button branch then splits on emulation versus editing. In emulation a left
    /// click returns early, so AfterCanvasMouseUp is reached only on the editing path or for other
    /// buttons.
    /// </summary>
    private void panelCanvas_MouseUp(object sender, MouseEventArgs e)
    {
      // Keeps the target connector's previous label so it can be restored if the new link is
      // rejected.
      string label = string.Empty;

      // Вычисляем координаты мыши из оконных в экранные - с учетом масштаба
      int mouseX;
      int mouseY;

      // Converts window pixels to scheme units by dividing by the scale, e.g. e.X = 300 at scale 2
      // gives 150.
      if (SchemeScaleFactor == 1)
      {
        mouseX = e.X;
        mouseY = e.Y;
      }
      else
      {
        mouseX = (int) (e.X/SchemeScaleFactor);
        mouseY = (int) (e.Y/SchemeScaleFactor);
      }

      // Only the horizontal drag distance is tested: down at 100 and previous at 103 zeroes the
      // print points even after a long vertical drag. A right-button drag beyond 5 px leaves the
      // previous print points unchanged.
      if ((_mouseDownX - _prevMouseX > 5) || (_prevMouseX - _mouseDownX > 5))
      {
        if (e.Button == MouseButtons.Left)
        {
          _pointPrint1.X = _mouseDownX;
          _pointPrint1.Y = _mouseDownY;
          _pointPrint2.X = _prevMouseX;
          _pointPrint2.Y = _prevMouseY;
        }
      }
      else
      {
        _pointPrint1.X = 0;
        _pointPrint1.Y = 0;
        _pointPrint2.X = 0;
        _pointPrint2.Y = 0;
      }

      // Если было выделение элементов, то надо создать список выделяемых элементов настоящих элементов
      // и выделить их на схеме
      if (_elementsSelecting)
      {
        Rectangle selectBounds =
          GetRectangleOnTwoPoints(_mouseDownX, _mouseDownY, mouseX, mouseY);

        // Drawing the same dashed XOR rectangle a second time erases the one left on the canvas
        // during the drag.
        GDIMethods.DrawXORRectangle(_canvas, 1, _selectRegionColor, selectBounds, PenStyles.PS_DASH,
                                    SchemeScaleFactor);

        // An element is taken only when both its top-left and bottom-right corners lie inside the
        // band, so partly covered elements are not selected. Non-selectable elements are also
        // dropped.
        List<LogicEditor.Graph.LogicElements.LogicSchemeElement> laid =
          Elements.Where(
            le =>
            selectBounds.Contains(new Point(le.Left, le.Top)) &&
            selectBounds.Contains(new Point(le.Left + le.Width, le.Top + le.Height))).Where(
              le => le.IsSelectable).ToList();

        if (laid.Count > 0)
        {
          //Удаляем элементы, входящие во frame
          laid.RemoveAll(item => Elements.OfType<RealLogicSchemeElement>().Any(frame => ElementInFrame(frame, item)));
          laid.RemoveAll(item => IsLogicElementInvisible(item));

          // The flex container stays selected only when it is the sole element in the band.
          if (FlexContainer != null && laid.Count > 1 && laid.Contains(FlexContainer))
            laid.Remove(FlexContainer);
        }
        SelectElementRange(laid, false);

        _selectedElements.AppendLines();
        SetGuiEnableds();

        // Clearing the flag stops panelCanvas_Paint from redrawing the band.
        _elementsSelecting = false;
      }

      // With Ctrl+Shift held, only the selection step runs; link editing, emulation clicks and
      // AfterCanvasMouseUp are skipped.
      if (_isCtrlShiftPressed)
        return;

      // Если курсор нажат был на позиции элемента
      if (e.Button == MouseButtons.Left)
      {
        // Если отображается отладочная схема, то выполнить эмуляцию
        if (InEmulationMode)
        {
          // Follows the clicked connector to the output that drives it. If that output belongs to
          // an InOutElement, it steps through the twin connector to the real source. Any missing
          // link in this chain, or a signal that cannot be changed, ends the click silently.
          if (Cursor == Cursors.Hand && SchemeEditorState == LogicSchemeEditorState.Simulation)
          {
            var le = CurrentElement as LogicalElement;
            if (le == null)
              return;
            var currBuf = le.ActivePrimitive as PrimConnector;
            if (currBuf == null)
              return;
            var conn = currBuf.ConnectedOutputConnector() as BlockConnector;
            if (conn == null)
              return;
            if (conn.Parent is InOutElement)
              conn = conn.ParentTwinConnector.ConnectedOutputConnector() as BlockConnector;
            if (conn == null)
              return;
            if (!conn.SignalChangable())
              return;

            float signal = conn.Signal;

            // A bool toggles between 0 and 1, and any nonzero value (e.g. 0.5) becomes 0. The dp
            // and float cases ask the user. On cancel the old value is kept, but it is still
            // propagated and a cycle still runs.
            switch (conn.SignalType)
            {
              case SchemeSignalType.@bool:
                signal = signal == 0 ? 1 : 0;
                break;
              case SchemeSignalType.dp:
                // The dp dialog is seeded with the signal truncated to an integer.
                using (var signalForm = new DPSignalValueDialog((int) conn.Signal))
                  if (signalForm.ShowDialog() == DialogResult.OK)
                    signal = (float) signalForm.Value;

                break;

              case SchemeSignalType.@float:
                using (var signalForm = new AnalogSignalValueDialog(conn.Signal))
                  if (signalForm.ShowDialog() == DialogResult.OK)
                    signal = (float) signalForm.Value;
                break;
            }

            // Sets the new value and propagates it, then runs one simulation cycle. A nested
            // editor then refreshes its parent's view; a top-level editor refreshes its
            // subschemes.
            conn.SetSignalAndPropagate(signal);
            DoLogicSimulationCycle();

            if (ParentSchemeEditor != null)
            {
              ParentSchemeEditor.UpdateSchemeView();
            }
            else
            {
              UpdateSubschemesView();
            }
          }

          // Если схема эмуляции отображается в DebugMode, то можно только изменять значения сигналов
          else if (DebugMode)
          {

            // In debug mode only a hand-cursor click in EmulationReadOnly state acts. The clicked
            // connector's buffer code, address and mask then select the bits to flip in the logic
            // data.
            if (Cursor != Cursors.Hand || SchemeEditorState != LogicSchemeEditorState.EmulationReadOnly ) // not EMU read only
              return;
            if (!(CurrentElement is LogicEditor.Graph.LogicElements.LogicalElement))
              return;
            var conn = ((LogicEditor.Graph.LogicElements.LogicalElement) CurrentElement).ActivePrimitive as BlockConnector;
            if (conn == null)
              return;

            int address = conn.GetAddress(0);
            long mask = conn.GetMask();

                        var bufferType = conn.BufferCode;

                        var u = GetLogicData(bufferType, address);

            // XOR flips exactly the mask bits, with the mask cut to 16 bits, e.g. u = 0x0005 and
            // mask 0x0004 give 0x0001.
            u = (ushort) ((ushort) u ^ (ushort) mask);
            
            SetLogicData(bufferType, address, u);

          }
          // Every left click in emulation mode ends here.
          return;
        }

        //Иначе - производится установка/редактирование связей между элементами схемы
        else
        { //		!InEmulationMode

          // Если рисовалась линия связи, то стираем её с холста
          if (_primitiveToDraw == PrimitiveType.ComplexLine)
          {
                            // Redrawing the preview line with the same endpoints and direction in
                            // XOR mode erases it from the canvas.
                            _primitiveToDraw = PrimitiveType.None;
                            ComplexLine.DrawXorComplexLine(_canvas, new Point(_mouseDownX, _mouseDownY),
                                                         new Point(_prevMouseX, _prevMouseY),
                                                         LineDirectionType.Vertical, SchemeScaleFactor);

          }



          // определяем элемент, расположенный в координатах мыши при отпускании
          var prevMouseDownElement = LogicScheme.GetElementAt(_prevMouseX, _prevMouseY) as LogicalElement;
          // определяем первый вход или выход
          var inConnector =
            prevMouseDownElement == null
              ? null
              : prevMouseDownElement.Primitives.OfType<PrimConnector>().FirstOrDefault(
                conn => conn.ConnectorType == ConnectorType.In || conn.ConnectorType == ConnectorType.Out);

          #region Устанавливаем связи объекта в соответствии к прописанным в действии связям элементов

          // Records that this mouse-up overwrote the target's label, so a rejected link can
          // restore it.
          bool defaultLabelForDataTransmitter = false;
          bool canLink = false;
          LogicalElement mouseDownElement;
          PrimConnector outConn = null;

          // A link candidate needs all of the following. The button went down on a logical element
          // whose active primitive is a connector with a non-empty label. The release lands on a
          // logical element that is not a CommonElement and has an In or Out connector. No
          // connector with the same address but another type is already linked. The target
          // connector is the first In/Out connector of the released element, not necessarily the
          // one under the cursor.
          if ((mouseDownElement = LogicScheme.GetElementAt(_mouseDownX, _mouseDownY) as LogicalElement) != null
              && (outConn = mouseDownElement.ActivePrimitive as PrimConnector) != null
              && prevMouseDownElement != null // нельзя ставить связь на неподключённые и иные исключения
              && !(prevMouseDownElement is CommonElement)
              && !string.IsNullOrEmpty(outConn.Label) && inConnector != null
              && !HasConnectedWithSameAdressAndOtherType(inConnector, outConn.Label))
          {
            var matrixSrc = (prevMouseDownElement as MatrixInputs);
            // For a MatrixInputs target that has a matrix, linking is allowed only when no
            // CzgImos2 in it reports that it can be connected to the source connector. Any other
            // target is allowed.
            canLink = (matrixSrc == null) || (matrixSrc.CzgMatrix == null)
                    || !matrixSrc.CzgMatrix.Imoses.OfType<CzgImos2>().Any(m => m.CanBeConnected(outConn));
          }

          if (canLink)
          {
            label = inConnector.Label;

            // Linking works by label: the target takes the source label, then the scheme links
            // connectors that share that label. The cast yields null when the target is not a
            // BlockConnector.
            inConnector.Label = outConn.Label;

            LogicScheme.LinkElementConnectorByLabel(inConnector as BlockConnector);
            defaultLabelForDataTransmitter = true;
          }

          #endregion

          if (_mouseDowned)
          {
            LogicalElement mouseUpElement = LogicScheme.GetElementAt(_prevMouseX, _prevMouseY) as LogicalElement;
            // Rejection is checked only when both elements exist. In Normal state three extra
            // rules apply; three further rules apply in every state. A single failing rule rejects
            // the link. Each check gets a fresh list holding false.
            bool linkRejected = mouseDownElement != null && mouseUpElement != null && (
              // проверяем связь только для неуправляемого режима
              (SchemeEditorState == LogicSchemeEditorState.Normal &&
               (!CheckPossibilityLinkOnlySourceNotManageableElements(
                 mouseDownElement.ActivePrimitive as PrimConnector, mouseUpElement.ActivePrimitive, new List<bool> { false }, true) ||
               !CheckPossibilityLinkOnlyOneLinkToDestinationManageableElements(mouseDownElement.ActivePrimitive as PrimConnector,
                 mouseUpElement.ActivePrimitive, new List<bool> { false }, false) ||
               !CheckPossibilityLinkOnlyGroupingSourcesOnlyDestination(mouseDownElement.ActivePrimitive as PrimConnector,
                 mouseUpElement.ActivePrimitive, new List<bool> { false }, false)))
              ||
              (!CheckPossibilityLinkOnlySourceManageableElements(mouseDownElement.ActivePrimitive as PrimConnector,
                                                                 mouseUpElement.ActivePrimitive, new List<bool> { false }, true)
              || !CheckPossibilityLinkOnlyIfElementSourcesOnly(mouseDownElement.ActivePrimitive as PrimConnector,
                                                              mouseUpElement.ActivePrimitive, new List<bool> { false }, false)

              || !CheckPossibilityLinkOnlySourceNotManageableElements(
                mouseDownElement.ActivePrimitive as PrimConnector, mouseUpElement.ActivePrimitive, new List<bool> { false }, false)));

            _mouseDowned = false;

            // The old label is restored only if this mouse-up overwrote it and the label actually
            // changed.
            if (linkRejected && defaultLabelForDataTransmitter && inConnector != null && inConnector.Label != label)
              inConnector.Label = label;

            UpdateSchemeView();
          }
          // запоминаем элемент, на котором была отпущена кнопка мыши
          var targetObject = LogicScheme.GetElementAt(mouseX, mouseY);
          // Uses scaled release coordinates; the result may be null when nothing lies there.
          currentClickElement = targetObject;
        }
      }

      // Hook that lets derived editors react after normal mouse-up handling.
      AfterCanvasMouseUp();
    }
    protected virtual void AfterCanvasMouseUp()
    {
    }

    /// <summary>
    /// The clip rectangle is turned into scheme units with floor and ceiling, so partly covered
    /// units are included, then widened by the margin. For example, clip X 101 at scale 2 gives
    /// floor(50.5) = 50 before the margin is subtracted.
    /// </summary>
    private void panelCanvas_Paint(object sender, PaintEventArgs e)
    {
            // Выводим элементы из буфера в окно компонента
      int cleft = (int) Math.Floor(e.ClipRectangle.X/SchemeScaleFactor) - BoundsUsedByLogicSchemeElementsMargin;
      int ctop = (int) Math.Floor(e.ClipRectangle.Y/SchemeScaleFactor) - BoundsUsedByLogicSchemeElementsMargin;
      int cright = (int) Math.Ceiling(e.ClipRectangle.Right/SchemeScaleFactor) + BoundsUsedByLogicSchemeElementsMargin;
      int cbottom = (int) Math.Ceiling(e.ClipRectangle.Bottom/SchemeScaleFactor) + BoundsUsedByLogicSchemeElementsMargin;

      var clip = new Rectangle(new Point(cleft, ctop), new Size(cright - cleft, cbottom - ctop));

      // Подготавливаем контекст для вывода простых логик с учетом масштаба рабочей области
      using (Graphics g = Graphics.FromImage(_drawBuffer))
      {
        // When the panel is scrolled to a negative offset, drawing is shifted so the visible part
        // lands at the buffer origin. The buffer is then drawn back at (-dx, -dy): with Left =
        // -200 it is copied at x = 200 on the panel.
        int dx = panelCanvas.Left > 0 ? 0 : panelCanvas.Left;
        int dy = panelCanvas.Top > 0 ? 0 : panelCanvas.Top;
        g.TranslateTransform(dx, dy);

        // Scaling is applied after translation, so dx and dy stay in pixels and are not scaled.
        g.ScaleTransform(_schemeScaleFactor, _schemeScaleFactor);
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        PaintScheme(g, clip);

        e.Graphics.DrawImage(_drawBuffer, -dx, -dy);
      }

      // The band is drawn after the bitmap copy so it sits above the scheme, using the last
      // mouse-move point.
      if (_elementsSelecting)
      {
        Rectangle selectBounds = GetRectangleOnTwoPoints(_mouseDownX, _mouseDownY, _prevMouseX, _prevMouseY);

        GDIMethods.DrawXORRectangle(e.Graphics, 1, _selectRegionColor, selectBounds, PenStyles.PS_DASH,
                                    SchemeScaleFactor);
      }
    }

    private void panelCanvas_Resize(object sender, EventArgs e)
    {
      // Without a scheme there is nothing to lay out or buffer.
      if (LogicScheme == null)
        return;

      // Если используется схема-элемент, то изменяем размер эдитора схемы
      SetCurrentElementEditorCanvas();
      UpdateDrawBuffer();
    }

    /// <summary>
    /// The buffer covers the parent's client area minus any positive panel offset, e.g. a parent
    /// 800x600 with the panel at Left 20 gives 780x600. The bitmap is recreated only when its size
    /// changes and both parent dimensions are positive.
    /// </summary>
    private void UpdateDrawBuffer()
    {
      if (panelCanvas == null)
        return;

      int width = panelCanvas.Parent.ClientSize.Width;
      int height = panelCanvas.Parent.ClientSize.Height;

      int left = panelCanvas.Left > 0 ? panelCanvas.Left : 0;
      int top = panelCanvas.Top > 0 ? panelCanvas.Top : 0;

      int bufferWidth = width - left;
      int bufferHeight = height - top;

      // While no buffer exists, the null-conditional comparisons are true, so the first call
      // creates one.
      if (!(width > 0 && height > 0 && (_drawBuffer?.Height != bufferHeight || _drawBuffer?.Width != bufferWidth)))
        return;

      // The new bitmap is assigned before the old one is disposed.
      var oldBuf = _drawBuffer;
      _drawBuffer = new Bitmap(bufferWidth, bufferHeight);
      if (oldBuf != null)
        oldBuf.Dispose();
    }

    private void panelCanvas_DragEnter(object sender, DragEventArgs e)
    {
      // Copy is offered only outside emulation; panelCanvas_DragDrop ignores any other effect.
      e.Effect = InEmulationMode ? DragDropEffects.None : DragDropEffects.Copy;
    }

    ///<summary>
    /// Проверяет содержит ли указанный элемент внутри элементы защит. 
    /// В этом случае на их основе создаются новые защиты. И проводится их линковка с элементом защиты в схеме
    ///</summary>
    private void CheckProtectsUserLogicalElement(UserLogicalElement userElement)
    {
      // Only CzgConfig2 configurations carry the protect list used here.
      var lConfig = CZGConfig as CzgConfig2;
      if (lConfig == null)
        return;

      // Each ProtectElement in the subscheme is rebound to a new CzgProtect2. It is built from the
      // LZG protect with the same client name; elements without a match are skipped. Begin and end
      // batch calls wrap all additions.
      IEnumerable<ProtectElement> iEnumerable = userElement.Subscheme.Elements.OfType<ProtectElement>();
      if (iEnumerable.Any())
      { 
        lConfig.ProtectList.BeginBatchChanging();
        foreach (ProtectElement protElement in iEnumerable)
        {
          CzgProtect2 protect = protElement.CzgProtect as CzgProtect2;
          // When the element has no CzgProtect2, the match is looked up with a null client name.
          LzgProtect2 lzgProtect = lConfig.LZGConfig.ProtectList.FirstOrDefault(x => x.ClientName == protect?.LzgProtect.ClientName);

          if (lzgProtect == null)
            continue;
          
          CzgProtect2 czgProtect = new CzgProtect2(lzgProtect);

          string name = lzgProtect.ClientName;
          var counter = 0;
          // Makes the name unique by appending a counter: if "X" and "X1" exist, the name becomes
          // "X2".
          while (lConfig.ProtectList.Any(x => x.Name.Equals(name)))
          {
            counter++;
            name = lzgProtect.ClientName + counter;
          }
          czgProtect.Name = name;
          protElement.CzgProtect = czgProtect;

            lConfig.ProtectList.Add(czgProtect);

          // Retargets the scheme's protect output tags from the old protect object to the new one.
          LogicScheme.ChangeProtectOutputCzgTag(protElement, protect, czgProtect);
        }
        lConfig.ProtectList.EndBatchChanging();
      }
    }

    private void panelCanvas_DragDrop(object sender, DragEventArgs e)
    {
      // Only a drop carrying the Copy effect set in DragEnter is handled.
      if (e.Effect != DragDropEffects.Copy)
        return;

      // Получаем данные, которые перетаскиваем на схему
      var data = e.Data.GetData(e.Data.GetFormats()[0]) as LogicLibraryElementItem;
      if (data == null)
        return;

      // The drop proceeds only while cancel stays true after the adding event, so a handler stops
      // it by setting cancel to false.
      bool cancel = true;
      OnLogicSchemeElementAdding(data.GetLogicSchemeElements().First(), ref cancel);

      if (!cancel)
        return;
      switch (data.ElementType)
      {
        case LogicLibraryElementType.SingleElement:
          {
            //Клонируем объект, т.к. иначе будет одна коллекция Links у всех объектов на схеме
            LogicEditor.Graph.LogicElements.LogicSchemeElement logicElement = data.GetLogicSchemeElements().First();
            DropLibraryLogicElementOntoScheme(logicElement);
          }
          break;
        case LogicLibraryElementType.ElementsBlock:
          DropLibraryLogicElementsBlockOntoScheme(data.GetLogicSchemeElements());
          break;
      }
    }

    /// <summary>
    /// Validates the element, clones it and copies user-element links. It then rebinds protect or
    /// functional-block data, renames clashing output labels, places the element at the cursor and
    /// assigns names. Finally it adds the element through the command and registers the protects of
    /// a user element.
    /// </summary>
    protected virtual void DropLibraryLogicElementOntoScheme(
      LogicEditor.Graph.LogicElements.LogicSchemeElement libElement)
    {
      string errorMesage;
      List<LogicEditor.Graph.LogicElements.LogicSchemeElement> affectedElements;

      // On failure the returned error message is shown and nothing is added.
      if (!ElementsCanBeAddedIntoLogic(new[] { libElement }, out errorMesage, out affectedElements))
      {
        Common.ShowError(errorMesage, LogicEditor.Properties.Resources.LogicSchemeEditor_Logic_Add_Item_to_Logic);
        return;
      }

      LogicEditor.Graph.LogicElements.LogicSchemeElement addingElement = LogicEditor.Graph.Commons.CloneElement(libElement);

      UserLogicalElement addingUserElement = addingElement as LogicEditor.Graph.LogicElements.UserLogicalElement;
      // Passed by reference, so the call may replace the cloned user element.
      LogicScheme.CopyLinksUserElement(libElement as LogicEditor.Graph.LogicElements.UserLogicalElement, ref addingUserElement);

      if (addingElement == null)
        return;

      #region Обработка при добавлении ProtectElement

      // A cloned protect element gets a new protect object with a null first argument. A Protect
      // is rebuilt from its LZG protect and name; a ReactingBody is rebuilt from its name, RO type
      // and bit. Any other protect type throws InvalidOperationException.
      ProtectElement protectElement = addingElement as ProtectElement;
      CzgConfig2 config = CZGConfig as CzgConfig2;

      if (protectElement != null)
      {
        var czgProtectElement = libElement as LogicEditor.Graph.LogicElements.ProtectElement;
        if (czgProtectElement != null)
        {
          ICzgProtect czgProtectClon;
          var protect = (CZGProtect)czgProtectElement.CzgProtect;
          if (protect != null)
          {
            if (protect.ProtectType == CZGProtectType.Protect)
            {
              czgProtectClon = new CZGProtect(null, protect.LZGProtect, protect.Name); 
            }
            else if (protect.ProtectType == CZGProtectType.ReactingBody)
            {
              var reactionBody = (CZGReactingBody)protect;
              czgProtectClon = new CZGReactingBody(null, protect.Name, reactionBody.ROType, reactionBody.SRAB_ZA_Bit);
            }
            else
              throw new InvalidOperationException();

            protectElement.CzgProtect = czgProtectClon;
          }
        }
      }

      #endregion

      #region Обработка при добавлении FunctionalBlock

      else
      {  
        var functionalBlockElement = addingElement as FunctionalBlockElement;
        if (functionalBlockElement != null)
        {
          if (config != null)
          {
            // Binds a new functional block to the LZG block whose English name equals the
            // element's FB type. When no block matches, null is passed to the constructor.
            functionalBlockElement.FunctionalBlock = new CzgFunctionalBlock(
              config.LZGConfig.FunctionalBlocksList.FirstOrDefault(
                (lzgBlock) => lzgBlock.Name_Param.En.Equals(functionalBlockElement.FBType)));
          }
        }
      }

      #endregion

      var logicalElement = addingElement as LogicEditor.Graph.LogicElements.LogicalElement;
      if (logicalElement != null)
      {
        // Outputs whose label already exists elsewhere in the scheme get a new prefix. Bit number,
        // in/out name and in/out number are kept.
        logicalElement.Outputs.Where(
          conn => !string.IsNullOrEmpty(conn.Label) && LabelAlreadyExistInScheme(conn.Label, conn.Parent)).Each(
            conn =>
            {
              string prefix =
                GetPrefixLabelByLabel(conn.Label,
                                      new List<LogicEditor.Graph.LogicElements.LogicSchemeElement>
                                        {
                                          addingElement
                                        });
              conn.UpdateProperties(prefix, conn.BitNumber, conn.InOutName, conn.InOutNumber, null, true);
            });
      }

      // Uses the current cursor position rather than the drop event's point.
      Point pnt = panelCanvas.PointToClient(new Point(MousePosition.X, MousePosition.Y));

      // Учитываем масштабирование и выравнивание по сетке
      pnt.X = (int) (Math.Round(pnt.X / SchemeScaleFactor / GridSizeHoriz) * GridSizeHoriz);
      pnt.Y = (int) (Math.Round(pnt.Y / SchemeScaleFactor / GridSizeVert) * GridSizeVert);

      // Устанавливаем расположение библиотечного элемента в независимости от его положения на схеме лог. элементов
      addingElement.MoveTo(pnt);
      // Marked as simulation-created only when the application runs in User rights mode.
      addingElement.IsLogicSimCreated = (LogicEditor.Graph.Commons.AppFormMode == FormRightsMode.User);

      AssignLogicalElementsNames(
                new[] { addingElement }.OfType<LogicEditor.Graph.LogicElements.LogicalElement>(), false);
      AddElementsIntoLogicSchemeCommand_Execute(new[] { addingElement });

       // User-element protects are registered only after the element has been added to the scheme.
       if (addingUserElement != null)
        CheckProtectsUserLogicalElement(addingUserElement);
    }

    /// <summary>
    /// True only when the container is a Frame or ProtectLogicBlock, the element is neither, and
    /// the element lies fully inside with edges inclusive. For a 100x100 frame at (0,0), a 10x10
    /// element at (90,90) is inside; an 11x10 element there is not.
    /// </summary>
    private static bool ElementInFrame(RealLogicSchemeElement frame, LogicEditor.Graph.LogicElements.LogicSchemeElement element)
    {
      return ((frame is LogicEditor.Graph.LogicElements.Frame || frame is ProtectLogicBlock)
        && !(element is LogicEditor.Graph.LogicElements.Frame || element is ProtectLogicBlock)
        && element.Left >= frame.Left && element.Top >= frame.Top
        && (element.Left + element.Width <= frame.Left + frame.Width)
        && (element.Top + element.Height <= frame.Top + frame.Height));
    }
  }
}
