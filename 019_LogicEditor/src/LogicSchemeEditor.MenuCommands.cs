/*
 * Handles the logic scheme editor's menu commands and mouse actions. These cover dropping library
 * blocks onto the canvas at a grid-snapped cursor position, wheel zoom and scroll, and
 * double-click opening of subschemes or property forms. They also cover saving, loading,
 * compiling, emulation toggling, fonts, adding to the library, hiding a return line and appending
 * matrix input rows. Several handlers reuse each other: frame renaming and double-click both call
 * the properties handler, which reads CurrentElement, so callers set that field first. Editing
 * actions run inside ExecuteCommand with a resource caption. Compile and emulation forward to
 * ParentSchemeEditor when one exists, so the call climbs to the editor that has no parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.Common;
using static Melrevio.Common.Common;

namespace LogicEditor
{
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// Добавление в логику объектов библиотеки (блоков).
        /// </summary>
        /// <param name="libElemets"></param>
        private void DropLibraryLogicElementsBlockOntoScheme(IList<LogicSchemeElement> libElemets)
        {
            string errMsg;
            List<LogicSchemeElement> chameleonElements;
            // If the blocks are rejected, the returned reason is shown and nothing is added to the
            // scheme.
            if (!ElementsCanBeAddedIntoLogic(libElemets, out errMsg, out chameleonElements, false, false))
            {
                MessageBox.Show(errMsg, Resources.LogicSchemeEditor_Logic_Add_Item_to_Logic,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The scheme receives elements built by GetLinkedElementsCopy, with line IDs from
            // GenerateComplexLineID, rather than the library elements passed in.
            var lelements = LogicScheme
                .GetLinkedElementsCopy(libElemets,
                LogicScheme.GenerateComplexLineID);

            // The block's top-left corner is the smallest Left and Top among its non-line
            // elements. Lines are left out here and shifted through their first point below. Min
            // throws if the block holds only lines.
            var minLeft = lelements.Where(item => !(item is ComplexLine)).Min(item => item.Left);
            var minTop = lelements.Where(item => !(item is ComplexLine)).Min(item => item.Top);
            // The cursor is turned into canvas client pixels, divided by the zoom factor to get
            // scheme units, and rounded to the nearest grid node. For example, X 250 at scale 2
            // with grid 10 gives 12.5 cells, which Math.Round takes to 12 (half to even), so X
            // becomes 120.
            var offset = panelCanvas.PointToClient(new Point(MousePosition.X, MousePosition.Y));
            offset.X = (int)(Math.Round(offset.X / SchemeScaleFactor / GridSizeHoriz) * GridSizeHoriz);
            offset.Y = (int)(Math.Round(offset.Y / SchemeScaleFactor / GridSizeVert) * GridSizeVert);
            // This offset moves the block's top-left corner onto the snapped point; minLeft 40 and
            // snapped X 120 give xOffset 80.
            var xOffset = offset.X - minLeft;
            var yOffset = offset.Y - minTop;

            foreach (var line in lelements.OfType<ComplexLine>())
            {
                // Only Points[0] of each line is shifted by this loop.
                line.Points[0] = Point.Add(line.FirstPoint, new Size(xOffset, yOffset));
            }


            // All non-line elements move by the same offset, keeping their layout relative to each
            // other.
            foreach (
                var element in lelements.Where(item => !(item is ComplexLine)))
            {
                ((LogicSchemeObject)element).Move(xOffset, yOffset);
            }

            // Logical elements get fresh names only when the block contains no ProtectLogicBlock;
            // otherwise they keep the names they were copied with.
            if (!lelements.OfType<ProtectLogicBlock>().Any())
            {
                AssignLogicalElementsNames(lelements.OfType<LogicalElement>(), false);
            }

            // Each element records whether it was created while the application runs in LogicSim
            // mode.
            lelements.ForEach(elem =>
                elem.IsLogicSimCreated = LogicEditor.Graph.Commons.AppFormMode == FormRightsMode.LogicSim);

            AddElementsIntoLogicSchemeCommand_Execute(lelements);
        }

        private void panel1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Ctrl+wheel zooms. Without Ctrl the wheel scrolls vertically, or horizontally with
            // Shift, by a third of Delta, so one 120-unit notch moves 40 pixels. Zooming in steps
            // by 0.1 up to 1, then by 0.5 up to 2. Zooming out steps by 0.5 down to 0.5 while
            // above 1, and by 0.1 down to 0.1 at or below 1. For example: 0.9 → 1.0 → 1.5 → 2.0,
            // and 1.5 → 1.0 → 0.9.
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (e.Delta > 0)
                    SchemeScaleFactor = SchemeScaleFactor < 1 ? (float)(Math.Min(1, SchemeScaleFactor + 0.1)) : (float)(Math.Min(2, SchemeScaleFactor + 0.5));
                else
                    SchemeScaleFactor = SchemeScaleFactor <= 1 ? (float)(Math.Max(0.1, SchemeScaleFactor - 0.1)) : (float)(Math.Max(0.5, SchemeScaleFactor - 0.5));

                // The scroll position puts the point _prevMouseX, scaled by the new factor and
                // offset by the canvas margin, under the cursor. For example, _prevMouseX 100,
                // scale 2, e.X 150 and margin 10 give x = -60, so the panel scrolls to 60.
                var x = (int)Math.Round(-_prevMouseX * SchemeScaleFactor + e.X - _logicSchemeCanvasMarginX);
                var y = (int)Math.Round(-_prevMouseY * SchemeScaleFactor + e.Y - _logicSchemeCanvasMarginY);
                pnScheme.AutoScrollPosition = new Point(-x, -y);
            }
            else if ((ModifierKeys & Keys.Shift) != Keys.Shift)
                pnScheme.AutoScrollPosition = new Point(pnScheme.HorizontalScroll.Value,
                                                        pnScheme.VerticalScroll.Value - e.Delta / 3);
            else
                pnScheme.AutoScrollPosition = new Point(pnScheme.HorizontalScroll.Value - e.Delta / 3,
                                                        pnScheme.VerticalScroll.Value);
            if ((ModifierKeys & Keys.Control) != 0)
            {
                // The handler is detached while the combo box is synced, so setting SelectedIndex
                // does not feed back into the zoom.
                tlStrpCmbBxSchemeScale.SelectedIndexChanged -= tlStrpCmbBxSchemeScale_SelectedIndexChanged;
                // The factor is rounded to one decimal and matched as percent text, e.g. 1.5
                // becomes "150 %". If no item matches, IndexOf gives -1 and the selection is
                // cleared.
                int shemeScaleFactor = (int)((Math.Round(SchemeScaleFactor, 1)) * 100);
                var index = tlStrpCmbBxSchemeScale.Items.IndexOf(shemeScaleFactor + " %");
                if (!tlStrpCmbBxSchemeScale.SelectedIndex.Equals(index))
                    tlStrpCmbBxSchemeScale.SelectedIndex = index;
                tlStrpCmbBxSchemeScale.SelectedIndexChanged += tlStrpCmbBxSchemeScale_SelectedIndexChanged;
            }
        }

        private void panelCanvas_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SetGuiEnableds();

            // The element acted on is CurrentElement, or currentClickElement when nothing is
            // current.
            var el = CurrentElement ?? currentClickElement;
            var currentClickElement1 = el as LogicalElement;
            var isSubscheme = currentClickElement1?.Subscheme != null;
            // Elements that are not LogicalElement give null here and count as not flexible.
            bool flex = ((LogicSchemeObject)currentClickElement1)?.IsFlex ?? false;

            // In LUA compiler mode outside ARM, an element with visible settings opens its
            // properties at once. CurrentElement is set temporarily because the properties handler
            // reads it. Execution then continues with the checks below.
            if (object.Equals(ConfiguratorMode.LUACompilerMode, _configuratorMode) && !IsInArm && (((LogicSchemeObject)el)?.SettingVisible ?? false))
            {
                CurrentElement = currentClickElement;
                toolStripMenuItemLogicSchemeElementProperties_Click(toolStripMenuItemProtectProperties, EventArgs.Empty);
                CurrentElement = null;
            }

            // Processing continues only for a flexible element with flex logic enabled, a fixed
            // element with hard logic enabled, a Frame, or a subscheme.
            if (!(((flex && EnabledFlexLogic) || (!flex && EnabledHardLogic) || el is Frame) || isSubscheme))
                return;

            // Only the left button acts, and during emulation only subschemes can be opened.
            if (e.Button == MouseButtons.Left && (!InEmulationMode || isSubscheme))
            {
                // может так случиться, что при двойном клике в схеме был выбран проект, 
                // который заменяется подсхемой - в этом случае нужно синтетически отпустить кнопку мыши
                if (_mouseDowned)
                {
                    panelCanvas_MouseUp(panelCanvas, e);
                    _mouseDowned = false;
                }

                // A subscheme is opened; otherwise properties are shown when not in ARM and the
                // element's settings are visible.
                if (isSubscheme)
                {
                    toolStripMenuItemOpenSubsystem_Click(toolStripMenuItemOpenSubsystem, EventArgs.Empty);
                }
                else if (!IsInArm && (CurrentElement?.SettingVisible ?? false))
                {
                    toolStripMenuItemLogicSchemeElementProperties_Click(toolStripMenuItemProtectProperties, EventArgs.Empty);
                }
            }
        }

        private void toolStripMenuItemSaveElement_Click(object sender, EventArgs e)
        {
            // Compilation with saving runs only when SaveSchemeAs reports success.
            if (SaveSchemeAs()) SaveAndCompileLogic(true);
        }

        private void toolStripMenuItemLoad_Click(object sender, EventArgs e)
        {
            var mainLogicScheme = LogicScheme as MainLogicScheme;
            // Loading requires the editor's scheme to be a MainLogicScheme; any other scheme
            // throws.
            if (mainLogicScheme == null) throw new InvalidOperationException();
            // FilterIndex is 1-based, so this preselects the dialog's first filter.
            openFileDialogOpenElement.FilterIndex = 1;
            if (openFileDialogOpenElement.ShowDialog() == DialogResult.OK)
            {
                if (!File.Exists(openFileDialogOpenElement.FileName))
                {
                    MessageBox.Show(Resources.LogicSchemeEditor_Logic_Failed_to_open_circuit_logic,
                        Resources.LogicSchemeEditor_Logic_Logic_Editor, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    LoadSchemeFromFile(openFileDialogOpenElement.FileName, null);
                    // The version is read from the scheme object captured before loading. For any
                    // version other than V18_4_0_0, the user is asked to choose one.
                    if (mainLogicScheme.LogicSchemeVersion != LogicSchemeVersion.V18_4_0_0)
                    {
                        SelectSchemeVersionByAskingUser();
                    }
                }
            }
        }

        private void toolStripMenuItemBlockSVAutoConnnect_Click(object sender, EventArgs e)
        {
            ExecuteCommand(() => AddSignalsToMatrixInputsFromSvBufer(), Resources.CommandSvBlockBindingSignals);
        }

        private void toolStripMenuItemFontDialog_Click(object sender, EventArgs e)
        {
            if (CurrentElement != null)
            {
                // The dialog starts from the current element's font. The chosen font goes to the
                // whole selection when a group is selected, otherwise to the current element only.
                fontDialog.Font = CurrentElement.Font;
                if (fontDialog.ShowDialog() == DialogResult.OK)
                {
                    if (GroupSelected)
                        _selectedElements.SetFont(fontDialog.Font, FontTarget.Element);
                    else
                        CurrentElement.SetFont(fontDialog.Font, FontTarget.Element);
                }
            }
        }

        private void toolStripMenuItemClear_Click(object sender, EventArgs e)
        {
            // Clearing is allowed only in User and LogicSim modes. It empties the element list,
            // drops the current element and repaints the canvas in the panel's background colour.
            if (LogicEditor.Graph.Commons.AppFormMode == FormRightsMode.User || LogicEditor.Graph.Commons.AppFormMode == FormRightsMode.LogicSim)
            {
                Elements.Clear();
                CurrentElement = null;
                _canvas.Clear(panelCanvas.BackColor);
            }
        }

        private void toolStripMenuItemLogicSchemeElementProperties_Click(object sender, EventArgs e)
        {
            if (CurrentElement == null) return;
            // The free-version flag is true only for the Free licence in LUA compiler mode; it is
            // passed on to the properties form.
            var isFreeVersion = object.Equals(ConfiguratorMode.LUACompilerMode, _configuratorMode) && this.License == CzgGeneratorLicense.Free;
            ExecuteCommand(() => {
                // The thread culture is saved so it can be restored after the dialog. Control
                // texts are relocalized with it, skipping the editor itself, the find form and
                // captions equal to either logic title resource.
                var culture = Thread.CurrentThread.CurrentCulture;
                ControlsHelper.ApplyToControlAndNested(this, ctrl =>
                {
                    if (ctrl is LogicSchemeEditor) return;
                    if (ctrl is FindLogicElementForm) return;
                    if (ctrl.Text == Resources.LogicSchemeEditor_Логика ||
                        ctrl.Text == Resources.LogicSchemeEditor_Logic)
                        return;
                    ctrl.Text = Localize.LogicSchemeEditor_String(ctrl.Text, culture);
                });

                var row = GetMatrixOutputParameters();
                // The decision is made before the dialog. It holds for an element named "Matrix"
                // whose outputs are all named SV4, which includes having no outputs at all.
                var needAdd = row != null && object.Equals("Matrix", CurrentElement.Name) && 0 == row.Outputs.Count(p => p.Name != "SV4");

                if (CurrentElement.ShowPropertiesForm(
                    LogicElements, InitializeLogicEditor,
                    ((LogicEditor.Graph.Commons.AppFormMode == FormRightsMode.LogicSim || LogicEditor.Graph.Commons.AppFormMode == FormRightsMode.SETML)),
                    isFreeVersion) == DialogResult.OK)
                {
                    // The scheme is marked changed only when the properties form returns OK.
                    SchemeChanged = true;
                }

                if (needAdd)
                {
                    var rows = GetMatrixInputParameters();
                    // Output parameters are read again after the dialog, so the jumper outputs
                    // reflect any edits.
                    CreateMatrixOutputsInJumpers(GetMatrixOutputParameters(), rows);
                }
                Thread.CurrentThread.CurrentCulture = culture;
            }, null);
        }

        private void toolStripMenuItemAddToLibrary_Click(object sender, EventArgs e)
        {
            // The command does nothing unless the MDI parent is MainForm and its library control
            // has a library loaded.
            var mainForm = MdiParent as MainForm;
            if (mainForm == null) return;

            var libraryControl = mainForm.logicLibraryControl;
            var logicLibrary = libraryControl.LogicLibrary;
            if (logicLibrary == null)
                return;

            using (LibrarySelectForm form = new LibrarySelectForm())
            {
                form.SetLibrary(LibraryTreeView);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    TreeNode parent = GetNode(form.SelectedNode);
                    if (parent != null && parent.Tag is LogicLibraryItem)
                    {
                        // When the chosen node is a plain item rather than a group, its parent
                        // group receives the new elements.
                        if (!(parent.Tag is LogicLibraryGroupItem)) parent = parent.Parent;
                        if (_selectedElements.Count == 1)
                        {
                            // A single selected element is cloned on its own. Several are copied
                            // together through GetLinkedElementsCopy with new line IDs.
                            var newValue = (LogicSchemeElement)LogicEditor.Graph.Commons.CloneElement(_selectedElements[0]);
                            libraryControl.AddElement(parent, newValue);
                        }
                        else
                        {
                            libraryControl.AddElementsPack(parent, LogicScheme.GetLinkedElementsCopy(_selectedElements.Cast<LogicSchemeElement>(), LogicScheme.GenerateComplexLineID));
                        }
                    }
                }
            }
        }

        private void toolStripMenuItemRenameFrame_Click(object sender, EventArgs e)
        {
            // Renaming a frame is done through the general properties form.
            toolStripMenuItemLogicSchemeElementProperties_Click(toolStripMenuItemProtectProperties, EventArgs.Empty);
        }

        /// <summary>
        /// Измененяет видимость обратной линии
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemShowHideLine_Click(object sender, EventArgs e)
        {
            ExecuteCommand(() =>
            {
                // CurrentElement is expected to be a ComplexLine; the action applies to its root
                // line.
                ComplexLine line = CurrentElement as ComplexLine;
                var root = line.RootLine;
                var conn = root.OutConnector;

                root.Visible = false;
                // при создании линии высчитывается максимальный ID в массиве и присваивается новой линии
                // следующее значение ID массива ( т.е. массив.Max +1). Поэтому после удаления крайних линий
                // нужно следить, чтобы ID высчитывались уже исходя из свежего массива.
                LogicScheme.DeleteElement(root);
                if (conn != null)
                {
                    // Invisible lines of the root's output connector that are not already in
                    // Elements are added, so none is listed twice.
                    foreach (var newline in conn.InvisibleLines.Where(invisibleLine => !Elements.Contains(invisibleLine)))
                    {
                        Elements.Add(newline);
                    }
                }

                SchemeChanged = true;
                // The selection is cleared and the view redrawn, because the selected line has
                // just been removed.
                ClearElementsSelection(false);
                UpdateSchemeView();
            }, Resources.LogicSchemeEditor_toolStripMenuItemShowHideLine_Click_Скрытие_линии_в_логике);
        }

        private void toolStripMenuItemEmulationMode_Click(object sender, EventArgs e)
        {
            // A nested editor passes the toggle to its parent editor and does nothing itself.
            if (ParentSchemeEditor != null)
            {
                ParentSchemeEditor.toolStripMenuItemEmulationMode_Click(ParentSchemeEditor, EventArgs.Empty);
                return;
            }

            try
            {
                // Emulation is toggled, and any exception from starting or stopping is shown in a
                // message box instead of propagating.
                if (!InEmulationMode)
                    StartLogicSimulation();
                else
                    StopLogicSimulation();
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.LogicSchemeEditor_Logic_Emulation_Logic_Error + Environment.NewLine + exc.Message, Resources.LogicSchemeEditor_Logic_Emulation_Logic, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void toolStripMenuItemCompile_Click(object sender, EventArgs e)
        {
            // The menu command compiles without requesting a save, passing isSave as false.
            Compile(false);
        }
        /// <summary>
        ///     Компилирует логику
        /// </summary>
        protected virtual void Compile(bool isSave = true)
        {
            if (ParentSchemeEditor != null)
            {
                ParentSchemeEditor.Compile(isSave);
                return;
            }

            // A scheme without a file name must first be saved under a name; if the user cancels,
            // a message explains this and nothing is compiled.
            if (string.IsNullOrEmpty(FileName))
            {
                var saveAs = SaveSchemeAs();
                if (!saveAs)
                {
                    MessageHelper.ShowInfo(Resources.LogicSchemeEditor_File_not_Compile + Environment.NewLine +
                                           Resources.LogicSchemeEditor_File_not_Save + Environment.NewLine +
                                           Resources.LogicSchemeEditor_File_Save_Attempt);
                    return;
                }
            }
            try
            {
                SaveAndCompileLogic(isSave);
            }
            catch (Exception exc)
            {
                MessageBox.Show(Resources.LogicSchemeEditor_Logic_Compilation_Logic_Error + Environment.NewLine + exc.Message, Resources.LogicSchemeEditor_Logic_Compiling_Logic, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void AddMatrixInputs(BlockConnector block)
        {
            // The configuration must be a CzgConfig2, or the cast throws. The new row is inserted
            // at the current number of matrix inputs, which places it after the existing inputs.
            var czg = (CzgConfig2)CZGConfig;
            CzgImos2 newImos = czg.Matrix.InsertRow(GetMatrixInputs().Inputs.Count(), false).Imos;

            if (CZGConfig.CzgVersion >= (CZGVersion)"4.5.0.0") newImos.TransferingToAsu = true;
            newImos.DiscreteSignal = new CzgLogicalDiscreteSignal();
            // The block label becomes the FS address, and with underscores turned into spaces, the
            // display name: "IN_1" gives "IN 1".
            newImos.FSAddress = block.Label;
            newImos.Name = block.Label.Replace("_", " ");
            var regEvent = newImos.RegistratorEvent;
            // Registration is switched on only when the event allows it. Journal registration is
            // used if the configuration has the journal enabled, otherwise plain registration.
            if (regEvent.RegistrationAllowed)
            {
                regEvent.RegistrationState.SetRegistrationEnable(true);
                if (czg.IsRegJournalEnabled())
                    regEvent.RegistrationState.SetJournalRegistration(true, 0);
                else
                    regEvent.RegistrationState.SetRegistration(true);
            }
        }
    }
}
