/*
 * Recomputes the Enabled and Visible state of the editor's context menu, main menu and toolbar
 * items from the current element, the selection, emulation mode, scheme mode, host application
 * type, configuration version, license and rights mode. SetGuiEnableds sets most items' Enabled
 * first and then copies it into Visible, so most commands that do not apply are hidden rather than
 * greyed out. CanShowHideLine supplies one of those decisions by checking a selected line's labels
 * against the ports and inputs it feeds. The other helpers delete unconnected lines, attach all
 * elements to a freshly built canvas, and find the protect block that encloses a given element.
 */
using Crad.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using Syrotec.AltFXtension;
using System;
using System.Linq;
using LogicEditor.Graph.LogicElements.SV;
using Melrevio.UUtils;
using System.Windows.Forms;
using DateTime = System.DateTime;
using File = System.IO.File;

namespace LogicEditor
{
    public partial class LogicSchemeEditor
    {        
		/// <summary>
		/// Several items read here, such as copy, cut, paste-from-buffer, delete, emulation and
		/// compile, are not assigned in this method, so their Enabled state must already be set
		/// before it runs. The method also stores IsInArm as a side effect for later use.
		/// </summary>
		protected virtual void SetGuiEnableds()
        {
            // IsInArm is true for the three Arm host types; it later hides the clipboard and
            // emulation toolbar buttons and can hide the whole base context menu.
            IsInArm = HostApplicationType == HostApplicationType.SparkArm || HostApplicationType == HostApplicationType.TemplateArm ||
                HostApplicationType == HostApplicationType.CodesysArm;

			var canElementAddedIntoUserElement = CZGConfig?.CzgVersion >= (CZGVersion)"4.5.1.1" &&
                License == CzgGeneratorLicense.BaseArchiveLicense;
			// Base condition for most element commands: something is current and the scheme is
			// being edited, not emulated.
			var fSelectedElement = CurrentElement != null && !InEmulationMode;

			// Auto-connect applies only when exactly one SV inputs element (SMV or CPU) is
			// selected.
			toolStripMenuItemBlockSVAutoConnnect.Enabled = (CurrentElement is SmvInputsElement || CurrentElement is CpuSvInputsElement) && !InEmulationMode && _selectedElements.Count == 1;
            
			// The font dialog is withheld when the flex container is the current element or is
			// anywhere in the selection.
			toolStripMenuItemFontDialog.Enabled = fSelectedElement && (FlexContainer == null || (CurrentElement != FlexContainer && !_selectedElements.Contains(FlexContainer)));
            
			// The cast is reached only after the is test succeeds, and a multi-selection disables
			// the command.
			toolStripMenuItemProtectProperties.Enabled = CurrentElement is LogicalElement && ((LogicSchemeObject)CurrentElement)?.SettingVisible == true && !InEmulationMode &&
                !(_selectedElements.Count > 1);

			toolStripMenuItemShowHideLine.Enabled = CanShowHideLine();
		    
            // Requires one ProtectElement with no subscheme yet, not a protected user element, and
            // expert rights mode.
            toolStripMenuItemAddSusbsystem.Enabled = fSelectedElement && _selectedElements.Count <= 1 && CurrentElement is ProtectElement && ((LogicalElement)(ProtectElement)CurrentElement).Subscheme == null &&
                (CurrentElement as UserLogicalElement)?.Protected != true && Commons.AppFormMode == FormRightsMode.Expert;
            
			// Pack-to-protect depends on subsystem mode here, but the else branch further down can
			// still force it off when the current element is not a single common element.
			toolStripMenuItemPackToProtect.Enabled = Mode == SchemeMode.SubSystem && !InEmulationMode;
		    
            toolStripMenuItemAddToLibrary.Enabled = fSelectedElement && Commons.AppFormMode == FormRightsMode.Expert;

            toolStripMenuItemReplaceElement.Enabled = fSelectedElement && _selectedElements.Count <= 1 && Commons.AppFormMode == FormRightsMode.Expert;
            
            toolStripMenuItemAlignLeft.Enabled = fSelectedElement;
			toolStripMenuItemAlignRight.Enabled = fSelectedElement;
			toolStripMenuItemAlignTop.Enabled = fSelectedElement;
			toolStripMenuItemAlignBottom.Enabled = fSelectedElement;
			// Centre and middle alignment need at least two selected elements, whereas left,
			// right, top and bottom only need a current element.
			toolStripMenuItemAlignCenter.Enabled = toolStripMenuItemAlignMiddle.Enabled = _selectedElements.Count > 1 && !InEmulationMode;

		    // Shared by the create and add-to-user-element commands; an empty selection yields
		    // true, so the count checks in those commands are what exclude that case.
		    var allElementsToUserCanBeAdded = _selectedElements
                .All(elem => ElementCanBeAddedIntoUserElementSubscheme(elem as LogicSchemeElement, canElementAddedIntoUserElement));

            // True when any selected user element's subscheme contains a ProtectElement; such a
            // selection blocks creating a new user element from it.
            var containsFrontPanelInAnyUserLog = _selectedElements.OfType<UserLogicalElement>().ToList()
                .Exists(elem => ((LogicScheme)elem.Subscheme).Elements.OfType<ProtectElement>().Any());

            // Lines are not counted: two blocks plus a line give a count of 2 and can be packed,
            // one block plus a line gives 1 and cannot.
            toolStripMenuItemCreateUserElement.Enabled = _selectedElements.Count(elem => !(elem is ComplexLine)) > 1 && !InEmulationMode &&
                                                         allElementsToUserCanBeAdded &&
                                                         !containsFrontPanelInAnyUserLog && Mode != SchemeMode.CalculationBlock;

			// Exactly one user element must be selected as the target together with at least one
			// other element to move into it; Enabled and Visible are set by the same expression.
			toolStripMenuAddElementToUserElement.Visible = (toolStripMenuAddElementToUserElement.Enabled = canElementAddedIntoUserElement &&
                _selectedElements.Count(elem => (elem is UserLogicalElement)) == 1 &&
                _selectedElements.Any(elem => !(elem is UserLogicalElement)) &&
                allElementsToUserCanBeAdded && Mode != SchemeMode.CalculationBlock);

			// The comparison with false is false both for non-user elements and for protected
			// ones, so only unprotected user elements can have their settings edited.
			toolStripMenuItemEditSettings.Enabled = fSelectedElement && (CurrentElement as UserLogicalElement)?.Protected == false &&
                Mode != SchemeMode.CalculationBlock;

            var currentCommonElement = CurrentElement as CommonElement;

            // Input editing is offered only for a single common element, not for a group
            // selection.
            bool fEnabledInputs = currentCommonElement != null && !GroupSelected;
            if (fEnabledInputs)
            {
                // Only these block types have a variable number of inputs, so add and delete are
                // enabled together for them.
                bool commonTypeIsVleOrLAblock = currentCommonElement.CommonElementType.In(CommonElementType.UserLogicalFunction,
                                                                                          CommonElementType.VamsetTimeLogicBlock,
                                                                                          CommonElementType.VleLogicBlock,
                                                                                          CommonElementType.VlsLogicBlock);

				toolStripMenuAddLogicElementInput.Enabled = toolStripMenuDeleteLogicElementInput.Enabled =
                    (commonTypeIsVleOrLAblock && !InEmulationMode);

                // The delete submenu is rebuilt on each call; without clearing, entries would
                // accumulate every time the state is refreshed.
                toolStripMenuDeleteLogicElementInput.DropDownItems.Clear();

                foreach (BlockConnector input in currentCommonElement.Inputs)
                {
                    // The text shows the connector's number, while Tag holds its index in Inputs,
                    // which the click handler receives through the item.
                    var menuInputItem = toolStripMenuDeleteLogicElementInput.DropDownItems.Add(input.InOutNumber.ToString());
                    menuInputItem.Tag = currentCommonElement.Inputs.IndexOf(input);
                    menuInputItem.Click += toolStripMenuDeleteLogicElementInput_Click;
                }
            }
			else toolStripMenuAddLogicElementInput.Enabled = toolStripMenuDeleteLogicElementInput.Enabled =
							toolStripMenuItemPackToProtect.Enabled = toolStripMenuItemPackToComplexElem.Enabled = false;
            
			// With no current element the null-coalescing yields true, so only an element whose
			// settings are hidden blocks the context delete.
			toolStripMenuItemDeleteContext.Enabled = toolStripMenuItemDeleteElement.Enabled && (((LogicSchemeObject)CurrentElement)?.SettingVisible ?? true);

            // The "not used" column and the check-all button exist only for the Sl1135 logic type.
            ColumnNotUse.Visible = toolStripButtonCheckAll.Visible = LogicType == LogicType.Sl1135;

			// From here the Enabled values computed above are mirrored into Visible, so an
			// inapplicable item disappears from the menu.
			toolStripMenuItemBlockSVAutoConnnect.Visible = toolStripMenuItemBlockSVAutoConnnect.Enabled;
            toolStripMenuItemFontDialog.Visible = toolStripMenuItemFontDialog.Enabled;
            toolStripMenuItemProtectProperties.Visible = toolStripMenuItemProtectProperties.Enabled;
            toolStripMenuItemCopyElement.Visible = toolStripMenuItemCopyElement.Enabled;
			toolStripMenuItemDeleteContext.Visible = toolStripMenuItemDeleteContext.Enabled;
            // Visibility follows the main cut command, while this item's Enabled gets the
            // additional settings-visible check further down.
            toolStripMenuItemCutToBuffer.Visible = toolStripMenuItemCut.Enabled;
            toolStripMenuItemPasteElement.Visible = toolStripMenuItemPasteElement.Enabled && (((LogicSchemeObject)CurrentElement)?.SettingVisible ?? true);
            toolStripMenuItemPasteSpecialElement.Visible = toolStripMenuItemPasteSpecialElement.Enabled && toolStripMenuItemPasteElement.Enabled;
            toolStripMenuItemPasteFromBuffer.Visible = toolStripMenuItemPasteFromBuffer.Enabled;
            toolStripMenuItemShowHideLine.Visible = toolStripMenuItemShowHideLine.Enabled;
			toolStripMenuItemAddSusbsystem.Visible = toolStripMenuItemAddSusbsystem.Enabled;
			toolStripMenuItemPackToProtect.Visible = toolStripMenuItemPackToProtect.Enabled;
            toolStripMenuItemPackToComplexElem.Visible = toolStripMenuItemPackToComplexElem.Enabled;
            toolStripMenuItemAddToLibrary.Visible = toolStripMenuItemAddToLibrary.Enabled;
            toolStripMenuItemReplaceElement.Visible = toolStripMenuItemReplaceElement.Enabled;
            toolStripMenuItemAlignLeft.Visible = toolStripMenuItemAlignLeft.Enabled;
			toolStripMenuItemAlignCenter.Visible = toolStripMenuItemAlignCenter.Enabled;
			toolStripMenuItemAlignRight.Visible = toolStripMenuItemAlignRight.Enabled;
			toolStripMenuItemAlignTop.Visible = toolStripMenuItemAlignTop.Enabled;
			toolStripMenuItemAlignMiddle.Visible = toolStripMenuItemAlignMiddle.Enabled;
			toolStripMenuItemAlignBottom.Visible = toolStripMenuItemAlignBottom.Enabled;
            toolStripMenuItemEditSettings.Visible = toolStripMenuItemEditSettings.Enabled;
            // Enabled and Visible both take the result of AddToUserLibrararyAllowed.
            toolStripMenuItemAddToUserLibrary.Visible = (toolStripMenuItemAddToUserLibrary.Enabled = AddToUserLibrararyAllowed());
			toolStripMenuItemRenameFrame.Visible = (toolStripMenuItemRenameFrame.Enabled = CurrentElement is Frame);
            toolStripMenuItemEmulationMode.Visible = toolStripMenuItemEmulationMode.Enabled;

            // The separator and both input items appear or disappear together, following the
            // add-input item.
            toolStripSeparator3.Visible = toolStripMenuDeleteLogicElementInput.Visible =
                    toolStripMenuAddLogicElementInput.Visible = toolStripMenuAddLogicElementInput.Enabled;

			// Shown only when there is an enabled item on both sides: one of the library or
			// replace commands above and one of the horizontal alignment commands below.
			toolStripSeparatorBeforeXAlign.Visible = (toolStripMenuItemAddToLibrary.Enabled ||
                                                      toolStripMenuItemReplaceElement.Enabled) &&
                                                     (toolStripMenuItemAlignLeft.Enabled ||
                                                      toolStripMenuItemAlignCenter.Enabled ||
                                                      toolStripMenuItemAlignRight.Enabled);

			// Same rule between the horizontal and vertical alignment groups.
			toolStripSeparatorBeforeYAlign.Visible = (toolStripMenuItemAlignLeft.Enabled ||
                                                      toolStripMenuItemAlignCenter.Enabled ||
                                                      toolStripMenuItemAlignRight.Enabled) &&
                                                     (toolStripMenuItemAlignTop.Enabled ||
                                                      toolStripMenuItemAlignMiddle.Enabled ||
                                                      toolStripMenuItemAlignBottom.Enabled);
            
            // Toolbar and buffer items copy the state of their menu counterparts so both entry
            // points behave alike.
            toolStripMenuItemCopyToBuffer.Enabled = toolStripMenuItemCopyElement.Enabled;
            toolStripMenuItemCutToBuffer.Enabled = toolStripMenuItemCut.Enabled && (((LogicSchemeObject)CurrentElement)?.SettingVisible ?? true);
            toolStripMenuItemPasteElement.Enabled = toolStripMenuItemPasteFromBuffer.Enabled;
            toolStripMenuItemPasteSpecialElement.Enabled = toolStripMenuItemPasteFromBuffer.Enabled;
            toolStripMenuItemClear.Enabled = Elements.Count > 0 && !InEmulationMode;
            toolStripMenuItemSaveSchemeAs.Enabled = (Mode == SchemeMode.Scheme || Mode == SchemeMode.UserElement || Mode == SchemeMode.None);
            // Undo and redo depend on their buffers being non-empty and are blocked in emulation.
            toolStripMenuItemUndo.Enabled = _undoBuffer.Count > 0 && !InEmulationMode;
            toolStripMenuItemRedo.Enabled = _redoBuffer.Count > 0 && !InEmulationMode;

            toolStripButtonCopyElement.Enabled = toolStripMenuItemCopyElement.Enabled;
            toolStripButtonCutElement.Enabled = toolStripMenuItemCut.Enabled && (((LogicSchemeObject)CurrentElement)?.SettingVisible ?? true);
            toolStripButtonPasteElement.Enabled = toolStripMenuItemPasteElement.Enabled;

            toolStripButtonEmulateScheme.Enabled = toolStripMenuItemEmulationMode.Enabled;
            toolStripButtonCompileScheme.Enabled = toolStripMenuItemCompile.Enabled;

            // Arm hosts hide the clipboard, emulation and refresh buttons and their separators.
            toolStripButtonCopyElement.Visible = toolStripButtonCutElement.Visible = toolStripButtonPasteElement.Visible = toolStripButtonEmulateScheme.Visible = toolStripButtonRefreshScheme.Visible =
                          toolStripSeparator5.Visible = toolStripSeparator8.Visible = !IsInArm;

            toolStripButtonCompileScheme.Visible = LogicType == LogicType.Sl1135;

            createUserElementFromSelectionAction.Visible = CZGConfig?.CzgVersion >= (CZGVersion)"4.1.0.0";
            addElementUserElementSelectionAction.Visible = Mode != SchemeMode.CalculationBlock && CZGConfig?.CzgVersion >= (CZGVersion)"4.5.1.1";

			// Uses the last mouse-down position to decide whether the click fell inside the flex
			// container.
			var flexContainerExists = FlexContainer?.ContainerBounds.Contains(_mouseDownX, _mouseDownY) == true;
			// Editing is permitted for flex logic inside the container, for hard logic outside it,
			// or always in subsystem mode.
			var externalLogicMode = (EnabledFlexLogic && flexContainerExists) || (EnabledHardLogic && !flexContainerExists) || Mode == SchemeMode.SubSystem;

	        // When editing is not permitted here, or the host is an Arm host, and the scheme is a
	        // subsystem or has no mode, every menu item is hidden except the two print items;
	        // separators are not touched by this loop.
	        if ((IsInArm || !externalLogicMode) && (Mode == SchemeMode.SubSystem || Mode == SchemeMode.None))
	        {
		        foreach (var item in contextMenuStripBasePrimitive.Items.OfType<ToolStripMenuItem>().ToList())
		        {
			        item.Visible = false;
				}

				toolStripMenuItemPrintSettings.Visible = ToolStripMenuItemPrint.Visible = true;
			}

			// Starts from an unprotected user element other than the flex container, and is then
			// narrowed further.
			toolStripMenuItemOpenSubsystem.Enabled = CurrentElement != null && CurrentElement != FlexContainer && (CurrentElement as UserLogicalElement)?.Protected == false;

			// Blocks without a subscheme, protect logic blocks and frames have nothing to open.
			var blockWithoutSubscheme = ((CurrentElement as LogicalElement) != null && (CurrentElement as LogicalElement).Subscheme == null) ||
                                        (CurrentElement is ProtectElement && (CurrentElement as ProtectElement)?.Subscheme == null) ||
                                        CurrentElement is ProtectLogicBlock || CurrentElement is Frame;

			// Expert rights mode also disables opening a subsystem.
			if ((blockWithoutSubscheme) || Commons.AppFormMode == FormRightsMode.Expert)
				toolStripMenuItemOpenSubsystem.Enabled = false;

			toolStripMenuItemOpenSubsystem.Visible = toolStripMenuItemOpenSubsystem.Enabled;

			// Set protection is offered for an openable, unprotected user element on Spark or
			// Codesys hosts; reset protection is offered for a protected one, which can never be
			// opened here because opening requires Protected to be false.
			toolStripMenuItemSetProtection.Visible = toolStripMenuItemOpenSubsystem.Enabled && CurrentElement is UserLogicalElement && !((UserLogicalElement)(CurrentElement)).Protected &&
                                                     ((HostApplicationType == HostApplicationType.Spark || HostApplicationType == HostApplicationType.Codesys));

			toolStripMenuItemResetProtection.Visible = !toolStripMenuItemOpenSubsystem.Enabled && CurrentElement is UserLogicalElement && ((UserLogicalElement)(CurrentElement)).Protected &&
                                                    ((HostApplicationType == HostApplicationType.Spark || HostApplicationType == HostApplicationType.Codesys));

			// Expert mode hides the create-logic8 command and its separator.
			if (Commons.AppFormMode == FormRightsMode.Expert)
				toolStripMenuItemCreateLogic8.Visible = toolStripSeparator2.Visible = toolStripMenuItemCreateLogic8.Enabled = false;

			toolStripMenuItemOpenSubsystem.Visible = toolStripMenuItemOpenSubsystem.Enabled;

			// Both separators appear only when the edit group and the subsystem group each have an
			// enabled item.
			toolStripSeparatorBeforeSubSystem.Visible = toolStripSeparator4.Visible = (toolStripMenuItemFontDialog.Enabled ||
                                                        toolStripMenuItemProtectProperties.Enabled ||
                                                        toolStripMenuItemCopyElement.Enabled ||
                                                        toolStripMenuItemPasteElement.Enabled ||
                                                        toolStripMenuItemShowHideLine.Enabled ||
                                                        toolStripMenuItemDeleteContext.Enabled) &&
                                                        (toolStripMenuItemAddSusbsystem.Enabled ||
                                                         toolStripMenuItemPackToProtect.Enabled ||
                                                         toolStripMenuItemOpenSubsystem.Enabled ||
                                                         toolStripMenuItemPackToComplexElem.Enabled);

            // Shown between the subsystem group and the library group under the same rule.
            toolStripSeparatorBeforeLibrary.Visible = (toolStripMenuItemAddSusbsystem.Enabled ||
                                                      toolStripMenuItemPackToProtect.Enabled ||
                                                      toolStripMenuItemOpenSubsystem.Enabled ||
                                                      toolStripMenuItemPackToComplexElem.Enabled) &&
                                                      (toolStripMenuItemAddToLibrary.Enabled ||
                                                       toolStripMenuItemReplaceElement.Enabled);
        }
		
        /// <summary>
        /// Проверяет, можно ли показывать или скрывать метку для линии.
        /// </summary>
        private bool CanShowHideLine()
        {
            // The pattern variable line is used below only after this test, which guarantees a
            // single selected line outside emulation.
            if (!(CurrentElement is ComplexLine line && _selectedElements.Count <= 1) || InEmulationMode)
            {
                return false;
            };

            // A line with no labelled connector has no label to show or hide.
            if (!line.ImmediatelyLinkedConnectors.Any(conn => !string.IsNullOrEmpty(conn.Label)))
            {
                return false;
            }

            var outputConnector = line.LinkedOutputConnector;
            // A missing connector or label becomes an empty string so it can be compared safely.
            var inputLabel = line.InConnector?.Label ?? string.Empty;

            // Empty output labels are filtered out, so an empty input label never matches a port
            // here.
            if (outputConnector?.Parent?.Outputs.Where(o => o.Label.IsNotEmpty()).Any(o => o.Label == inputLabel) == true)
            {
                //если справа от метки линии есть слот линии с такой же меткой (ПОРТ), то
                //скрытие/показ метки возможно только через вкладку параметров ПОРТА
                return false;
            }

            // Checks every input fed by the base line: the label counts as in use when a slow
            // logic outputs element has an input with the same label as the output connector, or a
            // matrix inputs element has another input with that label.
            var useLine = line.GetBaseComplexLine().LinkedInputConnectors.Any(inp =>
            {
                string outLabel = outputConnector?.Label;
                if (inp.Parent is SlowLogicOutputsElement slow)
                {
                    return slow.Inputs.Where(i => i.Label.IsNotEmpty()).Any(i => i.Label == outLabel);
                }
                else if (inp.Parent is MatrixInputs mInp)
                {
                    // An empty output label makes any matrix input match, so a matrix with at
                    // least one input always marks the line as used.
                    return mInp.Inputs.Any(i => (i != outputConnector && i.Label == outLabel) || outLabel.IsEmpty());
                }
                return false;
            });

            // The label can be toggled only when no connected target uses it.
            return !useLine;
        }

        /// <summary>
        /// Процедура удаления линий, не подключённых к элементам
        /// </summary>
        protected void DeleteUnusedLines()
        {
            // Delegates to the scheme, which owns the element collection.
            LogicScheme.DeleteUnusedLines();
        }

		protected void SetCurrentElementEditorCanvas()
		{
			// A new canvas is created first so that every element can be attached to it in the
			// loop.
			CreateElementEditorCanvas();

			foreach (var elem in Elements)
			{
				elem.SetCanvas(_canvas);

				// Bounds are recomputed only for elements flagged as changed, and only after each
				// one has been attached to the new canvas.
				if (elem.BoundsChanged)
					elem.UpdateBounds();
			}
		}

        public ProtectLogicBlock GetProtectByElement(LogicalElement element)
        {
            // Returns the first protect block, in Elements order, whose bounds contain the
            // element's bounds, or null when none does; with nested blocks the one listed earlier
            // wins.
            var protectBlock = Elements.OfType<ProtectLogicBlock>().Where(protect => protect.Bounds.Contains(element.Bounds));
            return protectBlock.FirstOrDefault();
        }
    }
}
