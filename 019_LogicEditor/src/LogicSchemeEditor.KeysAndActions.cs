/*
 * Handles the logic scheme editor's keyboard input and its menu, toolbar and action handlers.
 * These cover replacing library elements, undo/redo, the not-used-connectors grid, arrow-key
 * nudging checked against the flex container, digit-key renumbering of subsystem in/out elements,
 * swapping protect elements, Logic8 file generation, copy/cut/paste/delete, scaling and search.
 * The handlers share the form's _selectedElements, CurrentElement and Elements collections. Edits
 * mark SchemeChanged or go through the *_Execute command helpers and ExecuteCommand, and most
 * finish with UpdateSchemeView to redraw.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2.Logic;
using LogicEditor.Classes;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

#endregion

namespace LogicEditor
{
    /// <summary>
    /// редактор схем
    /// </summary>
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// Overwrites a library element chosen in a dialog with the currently selected scheme
        /// elements; choosing a group only shows a warning.
        /// </summary>
        private void toolStripMenuItemReplaceElement_Click(object sender, EventArgs e)
        {
            using (var frm = new LibrarySelectForm())
            {
                frm.SetLibrary(LibraryTreeView);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // A null node from GetNode ends the handler without any change or message.
                    TreeNode node = GetNode(frm.SelectedNode, null);
                    if (node != null)
                    {
                        // The node's image index is what tells an element from a group here, so
                        // only element nodes reach the cast below.
                        if (node.ImageIndex == MainForm.ImageIndexElement)
                        {
                            // The cast assumes every element node carries a
                            // LogicLibraryElementItem in its Tag.
                            var logicLibraryElementItem = (LogicLibraryElementItem) node.Tag;
                            //Копируем элемент
                            logicLibraryElementItem.SetLogicSchemeElements(_selectedElements.Cast<LogicSchemeElement>());
                            // Добавляем сообщение о том что библиотека изменена
                            if (MdiParent is MainForm)
                            {
                                // The library is marked changed and redrawn only when this editor
                                // is hosted in MainForm; otherwise the element is still
                                // overwritten, but nothing is marked.
                                LogicLibraryControl libControl = ((MainForm) MdiParent).logicLibraryControl;
                                libControl.LogicLibrary.MarkChanged();
                                libControl.RedrawSelectedGroupElements();
                            }
                        }
                        else
                        {
                            MessageBox.Show(Resources.LogicSchemeEditor_Logic_Select_an_Item_and_not_Group, Resources.LogicSchemeEditor_Logic_Attention_The_wrong_choice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        private void toolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void toolStripMenuItemRedo_Click(object sender, EventArgs e)
        {
            Redo();
        }

        /// <summary>
        /// The button's current Checked state picks the direction: a checked button unchecks every
        /// row and swaps to the unchecked image, and an unchecked one does the reverse.
        /// </summary>
        private void toolStripButtonCheckAll_Click(object sender, EventArgs e)
        {
            if (toolStripButtonCheckAll.Checked)
            {
                toolStripButtonCheckAll.Checked = false;
                toolStripButtonCheckAll.Image = Resources.ImgUnCheck;

                foreach (DataGridViewRow row in dataGridViewNotUseConnectors.Rows)
                    row.Cells[NotUseConnectorBoolColumn].Value = false;
            }
            else
            {
                toolStripButtonCheckAll.Checked = true;
                toolStripButtonCheckAll.Image = Resources.ImgCheck;

                foreach (DataGridViewRow row in dataGridViewNotUseConnectors.Rows)
                    row.Cells[NotUseConnectorBoolColumn].Value = true;
            }

            // The scheme is marked changed even when the grid has no rows.
            SchemeChanged = true;
        }

        /// <summary>
        /// Key handling runs in a fixed order: accelerator lookup, then per-key actions outside ARM
        /// mode, then arrow movement, then swallowing Delete, and finally the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only the Find accelerator does anything; it does not return, so the same key still
            // goes through the checks below.
            var key = new AcceleratorKey(keyData);
            if (_accelHash.ContainsKey(key))
            {
                var accelecator = (Accelerators)_accelHash[key];
                switch (accelecator)
                {
                    case Accelerators.Find:
                        ToolStripItemFindElementClick(null, null);
                        break;
                    default:
                        break;
                }
            }
            // moveVector stays (0,0) for non-arrow keys, so the IsEmpty test later skips movement;
            // with a MoveVectorPixel of 5, Left gives (-5,0).
            var moveVector = new Point();
            var moveVectorLength = Features.MoveVectorPixel;
            // In ARM mode none of these cases run, so arrows, Escape, Delete and digits get no
            // editor handling there.
            if (!IsInArm)
            {
                switch (keyData)
                {
                    // Escape cancels a pending connection by clearing the source connector's flag
                    // and both source and destination references.
                    case Keys.Escape:
                        if (_selectedSourceConnector != null)
                        {
                            _selectedSourceConnector.IsSelectToConnect = false;
                            _selectedSourceConnector = null;
                            _selectedDestConnector = null;

                            UpdateSchemeView();
                        }
                        break;

                    case Keys.Left:
                         moveVector = new Point(-moveVectorLength, 0);
                        break;

                    case Keys.Right:
                        moveVector = new Point(moveVectorLength, 0);
                        break;

                    case Keys.Up:
                        moveVector = new Point(0, -moveVectorLength);
                        break;

                    case Keys.Down:
                        moveVector = new Point(0, moveVectorLength);
                        break;

                    // Delete runs the action only when it is enabled; the key is swallowed further
                    // down either way.
                    case Keys.Delete:
                        if (actDeleteSelectedElements.Enabled)
                        {
                            actDeleteSelectedElements.DoExecute();
                        }
                        break;

                    case Keys.D1:
                    case Keys.D2:
                    case Keys.D3:
                    case Keys.D4:
                    case Keys.D5:
                    case Keys.D6:
                    case Keys.D7:
                    case Keys.D8:
                    case Keys.D9:
                        // Outside SubSystem mode the digit keys do nothing.
                        if (Mode == SchemeMode.SubSystem)
                        {
                            var inOutElement = CurrentElement as InOutElement;
                            if (inOutElement == null) break;

                            // Keys.D1 is 49, so D1 gives 0 and D9 gives 8; in/out numbers are
                            // zero-based.
                            var newNumber = (int) keyData - 49;
                            if (inOutElement.CommonElementType == CommonElementType.InConn)
                            {
                                // Numbers past the last input index are ignored; with InCount 3,
                                // only D1 to D3 (0 to 2) apply and D4 is rejected; elements of
                                // other types get no bound check.
                                if(newNumber > (InCount - 1))
                                    break;
                            }
                            else if (inOutElement.CommonElementType == CommonElementType.OutConn)
                            {
                                if (newNumber > (OutCount - 1))
                                    break;
                            }
                            
                            // delta is new minus old, e.g. moving from 1 to 3 gives 2, and it is
                            // passed with the new number to ChangeUpInOutNumbers.
                            var delta = newNumber - inOutElement.Connector.InOutNumber;
                            inOutElement.Connector.InOutNumber = newNumber;
                            ChangeUpInOutNumbers(newNumber, delta);
                            UpdateSchemeView();
                            break;
                        }
                        break;

                    #region другие клавиши

                    // These keys are caught without an action; they still fall through to the
                    // Delete check and the base handler.
                    case Keys.Select:
                        break;

                    case Keys.Print:
                        break;

                    case Keys.Execute:
                        break;

                    case Keys.Snapshot:
                        break;

                    case Keys.Insert:
                        break;

                    case Keys.Help:
                        break;

                    case Keys.D0:
                        break;

                        #endregion
                }
            }

            // Movement needs an arrow key, an unfocused grid and a non-empty selection; the key is
            // consumed (true) even when the move is rejected or throws.
            if (!moveVector.IsEmpty && !dataGridViewNotUseConnectors.Focused && _selectedElements.Any())
            {
                try
                {
                    // The selection is shifted first only so its new bounds can be tested, and
                    // each branch shifts it back, so MoveSelectedElementsCommand_Execute starts
                    // from the original positions and applies the move once.
                    _selectedElements.Translate(moveVector.X, moveVector.Y);

                    // First case: the flex container itself is selected and, after the shift, no
                    // element that is neither a ComplexLine nor flex overlaps its emulated bounds;
                    // then every flex element joins the selection and moves with the container.
                    if (_selectedElements.Any(el => el == FlexContainer)
                        && Elements.Where(x => (!(x is ComplexLine) && !x.IsFlex))
                            .All(x => !x.Bounds.IntersectsWith(FlexContainer.BoundsEmulation)))
                    {
                        _selectedElements.Translate(-moveVector.X, -moveVector.Y);
                        Elements.Where(x => x.IsFlex).Each(el => _selectedElements.Add(el));
                        MoveSelectedElementsCommand_Execute(moveVector.X, moveVector.Y);
                    }
                    else if (FlexContainer == null || _selectedElements.All(x => (!(x is ComplexLine))
                        && (x.IsFlex || FlexContainer.ContainerBounds.IntersectsWith(x.BoundsEmulation)) && (!x.IsFlex || FlexContainer.ContainerBounds.Contains(x.BoundsEmulation))))
                    {
                        _selectedElements.Translate(-moveVector.X, -moveVector.Y);
                        MoveSelectedElementsCommand_Execute(moveVector.X, moveVector.Y);
                    }
                    else _selectedElements.Translate(-moveVector.X, -moveVector.Y);
                }
                catch (Exception ex)
                {
                    // Errors are only logged; part of the shift may then remain in place.
                    Log.Error(ex.Message);
                }
                return true;
            }

            // Delete is swallowed here unless the search box has focus, so the search box keeps
            // normal Delete editing.
            if (keyData == Keys.Delete && !tstTBSearch.Focused)
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        
        /// <summary>
        /// Only data rows (index -1 is the header) and column 0 are handled; each row's Tag holds
        /// the PrimConnector whose NotUsedInCompile mirrors the cell.
        /// </summary>
        private void dataGridViewNotUseConnectors_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex != 0) return;

            var prConn = (PrimConnector)dataGridViewNotUseConnectors.Rows[e.RowIndex].Tag;
            prConn.NotUsedInCompile = Convert.ToBoolean(dataGridViewNotUseConnectors[e.ColumnIndex, e.RowIndex].Value);
            SchemeChanged = true;
        }

        private void contextMenuStripBasePrimitive_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool LogicFlex = false;
            // && binds tighter than ||, so isFlex is true in ARM mode, and outside it only when
            // the mouse-down point lies inside the flex container; with no container it is false.
            var isFlex = !IsInArm && FlexContainer?.ContainerBounds.Contains(_mouseDownX, _mouseDownY) == true || IsInArm;
            // Access is granted when the logic kind under the cursor, flex or hard, has its
            // Enabled flag set.
            var flexHardLogicAccess = (EnabledFlexLogic && isFlex) || (EnabledHardLogic && !isFlex);
            var protectedElement = CurrentElement as UserLogicalElement;
            // Precedence again: a user element counts if it is unprotected or the license is
            // Maximal; otherwise access alone sets LogicFlex.
            if (protectedElement != null && (!protectedElement.Protected || License == CzgGeneratorLicense.Maximal) || flexHardLogicAccess)
                LogicFlex = true;

            // The menu is cancelled only in ReadOnly state with neither condition met; in other
            // states it always opens.
            if (!LogicFlex && SchemeEditorState == LogicSchemeEditorState.ReadOnly && (!flexHardLogicAccess))
            {
                e.Cancel = true;
                return;
            }
            SetGuiEnableds();
            tlSrpMnuItmChangeProtect.Visible = CurrentElement is ProtectElement;
            if (CurrentElement is ProtectElement)
            {
                // The protect submenu is rebuilt on every opening; each item shows "nickname
                // (name)" and keeps the library protect element in its Tag for MnuItmClick.
                tlSrpMnuItmChangeProtect.DropDown.Items.Clear();
                foreach (var el in GetLibraryProtectElements((ProtectElement) CurrentElement))
                {
                    var item =
                        (ToolStripMenuItem)
                            tlSrpMnuItmChangeProtect.DropDown.Items.Add(
                                string.Format("{0} ({1})", el.ProtectNickNameText, el.Name));
                    item.Tag = el;
                    item.Click += MnuItmClick;
                }
                // With no candidates the submenu is hidden instead of being shown empty.
                if (tlSrpMnuItmChangeProtect.DropDown.Items.Count == 0)
                    tlSrpMnuItmChangeProtect.Visible = false;
            }
        }

        #region меню защит

        /// <summary>
        /// Replaces the current protect element with the library protect element chosen in the
        /// context submenu.
        /// </summary>
        private void MnuItmClick(object sender, EventArgs e)
        {
            var mnu = (ToolStripMenuItem) sender;
            // A null result aborts before the scheme changes.
            var pe = Commons.CloneElement<ProtectElement>((ProtectElement) mnu.Tag);

            if (pe == null)
                return;
            var currentProtect = (ProtectElement) CurrentElement;
            // CurrentElement is captured first; deleting the old element, moving the new one to
            // its location and adding it run as one command.
            ExecuteCommand(() =>
            {
                DeleteElement(currentProtect);
                pe.MoveTo(currentProtect.Bounds.Location);
                AddElement(pe, true);
            }, null);
            // The existing CZG protect object is carried over; all of its outputs are cleared and
            // then only those matching the new element's source outputs are re-enabled.
            pe.CzgProtect = currentProtect.CzgProtect;
            if (pe.CzgProtect != null)
            {
                var czgProtect = (CZGProtect) pe.CzgProtect;
                foreach (var czgProtectOutput in czgProtect.OutputList)
                    czgProtectOutput.Explotable = false;
                ProtectElement newProtect = pe.SourceProtectElement;
                foreach (var outputContact in newProtect.Outputs)
                {
                    // The srab bit is Word times 16 plus the bit number, e.g. Word 2 and bit 3
                    // give 35.
                    var srabBits = (newProtect.Word << 4) + outputContact.BitNumber;
                    czgProtect.OutputList.GetOutputBySrabBit(srabBits).Explotable = true;
                }
            }

            // The new element becomes current so later actions and the ProtectLogicElementChanged
            // listeners act on it.
            CurrentElement = pe;
            UpdateSchemeView();

            OnProtectLogicElementChanged(pe);
        }

        #endregion

        #region Logic8

        /// <summary>
        /// Generates a Logic8 ".8" file; each of the three file settings must be set, and the first
        /// missing one stops the handler with a message.
        /// </summary>
        private void toolStripMenuItemCreateLogic8_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(Settings.Default.CZGFileName))
            {
                MessageHelper.ShowInfo(Resources.LogicSchemeEditor_Logic_CZG_File_not_specify + Resources.LogicSchemeEditor_Logic_Set_File_settings);
                return;
            }

            if (String.IsNullOrEmpty(Settings.Default.LZGFileName))
            {
                MessageHelper.ShowInfo(Resources.LogicSchemeEditor_Logic_LZG_File_not_specify + Resources.LogicSchemeEditor_Logic_Set_File_settings);
                return;
            }

            if (String.IsNullOrEmpty(Settings.Default.DATFileName))
            {
                MessageHelper.ShowInfo(Resources.LogicSchemeEditor_Logic_DAT_File_not_specify + Resources.LogicSchemeEditor_Logic_Set_File_settings);
                return;
            }

            try
            {
                var logic8 = new Logic8(Settings.Default.CZGFileName, Settings.Default.LZGFileName, Settings.Default.DATFileName);

                // The default name is the scheme's file name with a ".8" extension, or empty for
                // an unsaved scheme; FilterIndex is 1-based, so 3 picks the third filter.
                string fileName = string.Empty;
                if (!String.IsNullOrEmpty(FileName))
                    fileName = Path.ChangeExtension(FileName, ".8");

                saveFileDialogSaveElement.FilterIndex = 3;
                saveFileDialogSaveElement.FileName = fileName;
                if (saveFileDialogSaveElement.ShowDialog() != DialogResult.OK)
                    return;

                fileName = saveFileDialogSaveElement.FileName;

                // Any exception, including one from the Logic8 constructor, ends in the error
                // message instead of the success one.
                logic8.Generate(fileName);
                logic8.Close();

                MessageHelper.ShowInfo(Resources.LogicSchemeEditor_Logic_File_8 + fileName + Resources.LogicSchemeEditor_Logic_File_successfully_generated);
            }
            catch (Exception ex)
            {
                MessageHelper.ShowError(ex, Resources.LogicSchemeEditor_Logic_File_8_generating_error);
            }
        }

        #endregion

        private void ElementEditor_Deactivate(object sender, EventArgs e)
        {
            // When the editor is deactivated, its toolbar items are unmerged from MainForm's main
            // toolbar.
            var mainForm = MdiParent as MainForm;
            if (mainForm != null)
                ToolStripManager.RevertMerge(mainForm.toolStripMain, toolStripElementEditor);
        }

        private void toolStripButtonRefreshScheme_Click(object sender, EventArgs e)
        {
            UpdateSchemeView();
        }

        private void toolStripMenuItemCompileAs_Click(object sender, EventArgs e)
        {
            // The flag is set before the shared compile handler runs so that the handler sees it.
            _compileToLogFile = true;
            toolStripMenuItemCompile_Click(toolStripMenuItemCompile, EventArgs.Empty);
        }


        private void timerEmulation_Tick(object sender, EventArgs e)
        {
            DoLogicSimulationCycle();
        }

        private void actDeleteSelectedElements_Execute(object sender, EventArgs e) { RemoveSelectedElementsCommand_Execute(); }

        /// <summary>
        /// Delete and cut actions are hidden as well as disabled when unavailable; paste below is
        /// only disabled.
        /// </summary>
        private void actDeleteSelectedElements_Update(object sender, EventArgs e)
        {
            var act = (Crad.Windows.Forms.Actions.Action)sender;
            act.Visible = act.Enabled = RemoveSelectedElementsCommand_Enabled();
        }

        private void actCutSelectedElements_Execute(object sender, EventArgs e) { CutSelectedElementsCommand_Execute(); }

        private void actCutSelectedElements_Update(object sender, EventArgs e)
        {
            var act = (Crad.Windows.Forms.Actions.Action)sender;
            act.Visible = act.Enabled = CutSelectedElementsCommand_Enabled();
        }

        private void actPasteElementsFromBuffer_Execute(object sender, EventArgs e) { PasteElementsFromBufferCommand_Execute(true); }
        private void actPasteElementsFromBuffer_Update(object sender, EventArgs e)
        {
            var act = (Crad.Windows.Forms.Actions.Action)sender;
            act.Enabled = PasteElementsFromBufferCommand_Enabled();
        }

        public void OpenFindElementForm()
        {
            ToolStripItemFindElementClick(null, null);
        }

        private void ToolStripItemFindElementClick(object sender, EventArgs e)
        {
            // Search works only in ARM mode; if the dialog is cancelled, elementName stays empty
            // and is still written to the search box and searched.
            if (IsInArm == false)
                return;
            string elementName = string.Empty;
            using (var form = new FindLogicElementForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                    elementName = form.LogicElementName;
            }

            var textBox = tstTBSearch.TextBox;
            if (textBox != null)
            {
                tstTBSearch.Text = elementName;
                findElements(elementName);
            }
        }

        private void tlStrpCmbBxSchemeScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            var element = sender as ToolStripComboBox;
            // All non-digit text is stripped before dividing by 100, e.g. "150%" gives 1.5; an
            // item with no digits would make Convert.ToInt32 throw.
            var scaleFactor = (Convert.ToInt32(Regex.Replace(element.SelectedItem.ToString(), "[^\\d]+", "")) /
                                 100.0f);

            SchemeScaleFactor = scaleFactor;

            // If the property ends up below the requested value, the combo goes back to the item
            // stored in Tag, when one is set.
            if (scaleFactor > SchemeScaleFactor && element.Tag != null)
            {
                element.SelectedItem = element.Tag;
            }
        }

        /// <summary>
        /// Jumps to a connector picked in the grid; if its element is not on this scheme, the
        /// subschemes of top-level logical elements are searched (one level only) and that
        /// subscheme editor is opened.
        /// </summary>
        private void dataGridViewNotUseConnectors_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            var connector = (PrimConnector)dataGridViewNotUseConnectors.Rows[e.RowIndex].Tag;
            if (connector == null) return;
            
            var logicElement = connector.Parent;
            
            if (!Elements.Contains(logicElement))
            {
                var parentLogicElement = Elements.OfType<LogicalElement>().FirstOrDefault(x => x.Subscheme != null && x.Subscheme.Elements.Contains(logicElement));
                if (parentLogicElement != null)
                {
                    var editor = ShowElementSubschemeEditor(parentLogicElement);
                    editor.SelectElement(logicElement, true, false);
                    editor.ScrollToElement(connector);
                    editor.UpdateSchemeView();
                }
            }
            else
            {
                SelectElement(logicElement, true, false);
                ScrollToElement(connector);
                UpdateSchemeView();
            }

            // SchemeChanged is set on every click on a data row, even when no element is found.
            SchemeChanged = true;
        }

        private void LogicSchemeEditor_Resize(object sender, EventArgs e)
        {
            // Resizing recomputes the canvas size before redrawing, so the view uses the new size.
            UpdateSchemeCanvasSize();
            UpdateSchemeView();
        }

        private void panelCanvas_Move(object sender, EventArgs e)
        {
            // Moving the canvas refreshes only the draw buffer, not the whole scheme view.
            UpdateSchemeCanvasSize();
            UpdateDrawBuffer();
        }

        /// <summary>
        /// Ставит метки на концах соединения внутренних входов выходов,
        /// необходимо для корректной отработки копирования Label
        /// (у PrimConnector-ов у которых есть Label) между соединениями
        /// </summary>
        /// <param name="elements"> Множество выделенных элементов </param>
        private void SetLabelInCopyElementsConnectors(List<LogicSchemeObject> elements)
        {
            // Collects unlabelled connectors of logical elements that have a connected line;
            // labelled ones and free connectors are left alone.
            var connectors = elements.Where(elem => elem is LogicalElement)
                .Select(elem => (LogicalElement) elem)
                .SelectMany(elem => elem.Inputs.Concat(elem.Outputs))
                .Where(conn2 => String.IsNullOrEmpty(conn2.Label) && conn2.ConnectedLine != null)
                .ToList();

            connectors.Each(conn =>
            {
                // An In connector's line starts at an output, so the far end is looked up as an
                // output connector, and otherwise as an input.
                var isFromOutput = conn.ConnectorType == ConnectorType.In;
                var connectedLine = conn.ConnectedLine;
                var startConnector = isFromOutput
                    ? GetOutputConnectorByComplexLine(connectedLine)
                    : GetInputConnectorByComplexLine(connectedLine);

                // Only when the far end has a label is it copied over and the visible line removed
                // and replaced by an invisible connection with a fresh ID, keeping output-to-input
                // direction.
                if (startConnector != null && !String.IsNullOrEmpty(startConnector.Label))
                {
                    conn.Label = startConnector.Label;
                    connectedLine.Cleanup();
                    LogicScheme.RemoveLineFromScheme(connectedLine);

                    Elements.Add(isFromOutput
                        ? startConnector.LinkToInputByInvisibleConnection(conn, LogicScheme.GenerateComplexLineID())
                        : conn.LinkToInputByInvisibleConnection(startConnector, LogicScheme.GenerateComplexLineID()));
                }
            });
        }

        private void actCopySelectedElements_Execute(object sender, EventArgs e)
        {
            // Only elements marked CanBeCopiedByUser are copied; the labelling step below changes
            // the live scheme's lines as well as the copy.
            var selectedElements = _selectedElements
                .Where(elem => elem.CanBeCopiedByUser).ToList();
                
            SetLabelInCopyElementsConnectors(selectedElements);

            // The clipboard receives the scheme's ID generator so that pasted lines can get new
            // IDs.
            logicSchemeClipboard.Copy(
                selectedElements.Cast<LogicSchemeElement>(),
                LogicScheme.GenerateComplexLineID, LogicType);
        }

        private void actCopySelectedElements_Update(object sender, EventArgs e)
        {
            var act = actCopySelectedElements;
            // Copy needs a current or selected element, no emulation, and, if a flex container
            // exists, that it is neither current nor selected.
            act.Enabled = (CurrentElement != null || _selectedElements.Count > 0) && !InEmulationMode &&
                           (FlexContainer == null || (CurrentElement != FlexContainer && !_selectedElements.Contains(FlexContainer)));
        }
    }
}
