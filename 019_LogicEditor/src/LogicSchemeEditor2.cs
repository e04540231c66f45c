/*
 * Opens the properties dialog that matches the type of the editor's currently selected scheme
 * element and, if the user accepts it, applies the edit to the rest of the scheme. Labels and
 * names of the element, of the matrix inputs and of slow-logic inputs are saved before any dialog
 * runs, so they can be compared with the values after the edit. Each branch sets up one dialog
 * with the same shared flags: read-only from the scheme mode, the application rights mode and the
 * free-version flag, plus value limits taken from the LZG configuration where it exists. After an
 * accepted edit, unused lines are deleted, connectors are relinked by label, the scheme is marked
 * changed and refreshed, and change events fire only for the parts whose saved labels or names
 * differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph.LogicElements.OperationalControl;
using LogicEditor.Views;
using LogicEditor.Views.LogicElementPropertiesViews;
using OperationalControl = Melrevio.CZGLib.CZG2.OperationalControlSettings.OperationalControl;

namespace LogicEditor
{
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        private sealed partial class ElementPropertiesEditing
        {
            /// <summary>
            /// Picks exactly one branch by the runtime type of editor.CurrentElement; the order of
            /// the type tests matters wherever one element type derives from another, because the
            /// first matching branch wins. Every exit before the post-processing block leaves the
            /// scheme untouched.
            /// </summary>
            internal void EditCurrentElementProperties()
            {
                // Collects the distinct child connectors reached through the element's outputs
                // before any dialog opens. After an accepted edit each of them is relinked by
                // label, so connections that were attached when editing began are rebuilt.
                List<PrimConnector> pirmConnectorList = new List<PrimConnector>();
                // Null for elements that are not LogicalElement; in that case no connector
                // snapshot is taken and no relinking happens after the edit.
                LogicalElement logicalElement = editor.CurrentElement as LogicalElement;
                if (logicalElement != null)
                    pirmConnectorList = logicalElement.Outputs.
                                                       SelectMany(x => ((PrimConnector)x).GetChildConnectors()).Distinct()
                                                      .ToList();
                // Set only by an OK result or a true Execute result; it decides whether any of the
                // post-edit work runs.
                bool accepted = false;
                // The matrix-input elements are fetched from the editor, not from the current
                // element, so their labels can be checked for changes whatever element is being
                // edited.
                MatrixInputs matrixInputs = editor.GetMatrixInputs();
                FlexMatrixInputs flexMatrixInputs = editor.GetFlexMatrixInputs();
                // These three snapshots stay null unless a branch fills them; the later
                // comparisons depend on that.
                IList<string> oldLabels = null;
                IList<string> oldNames = null;
                IList<string> oldSlowLogicLabels = null;
                if (matrixInputs != null)
                {
                    // ToArray fixes the labels at their current values, so the comparison after
                    // the dialog sees the state from before the edit.
                    oldLabels = ((LogicalElement)matrixInputs).Inputs.Select(item => ((PrimConnector)item).Label).ToArray();
                    oldNames = ((LogicalElement)matrixInputs).Inputs.Select(item => item.InOutName).ToArray();
                }

                // Links the element back to this editor before its dialog opens.
                editor.CurrentElement.LgcSchemeEditor = editor;
                // Null when the configuration is missing or is not LzgConfig2; the limit lookups
                // below are then skipped and the dialogs receive a null limit.
                LzgConfig2 lzgConfig = editor.CZGConfig?.LZGConfig as LzgConfig2;
                LzgLimitBase lzgLimitBase = null;
                // Input and output labels from before the edit. For non-logical elements and
                // FlexMatrixInputs the list is empty, so the index check in the relink filter
                // fails and every connector of the element is relinked.
                List<string> oldInputLabels =
                    logicalElement == null || logicalElement is FlexMatrixInputs
                        ? new List<string>()
                        : logicalElement.Inputs.Union(logicalElement.Outputs)
                                        .Select(x => ((PrimConnector)x).Label).ToList();
                // Unlike most later branches, the RO dialog is read-only in LogicSim subsystem
                // mode even inside a user logical element, because it has no UserLogicalElement
                // exception.
                if (editor.CurrentElement is ROElement)
                {
                    using (ROPropertiesForm roPropertiesForm = new ROPropertiesForm())
                    {
                        roPropertiesForm.ReadOnly = (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim) | isFreeVersion;
                        LogicLibrary logicLibrary = null;
                        // Library elements come from the MainForm MDI parent's library control
                        // when there is one, otherwise from the editor's own library; with
                        // neither, LibraryElements is not set.
                        if (((Form)editor).MdiParent is MainForm mdiParent)
                            logicLibrary = mdiParent.logicLibraryControl.LogicLibrary;
                        else if (editor.LogicLibrary != null)
                            logicLibrary = editor.LogicLibrary;
                        if (logicLibrary != null)
                            roPropertiesForm.LibraryElements = logicLibrary.AllLibraryElements;
                        roPropertiesForm.RO = (ROElement)editor.CurrentElement;
                        if (roPropertiesForm.ShowDialog() == DialogResult.OK)
                            accepted = true;
                    }
                }
                else if (editor.CurrentElement is ProtectElement)
                {
                    // Output labels can be edited outside LogicSim mode, or in LogicSim when the
                    // scheme version is below 4. For example, LogicSim with version 3 allows it
                    // and LogicSim with version 4 does not.
                    using (ProtectPropertiesForm protectPropertiesForm =
                        new ProtectPropertiesForm()
                        {
                            ReadOnly =
                                (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim) |
                                 isFreeVersion,
                            AllowUserToChangeOutputLabels = Commons.AppFormMode != FormRightsMode.LogicSim ||
                                                            (int) editor.LogicSchemeVersion < 4,
                            Protect = editor.CurrentElement as ProtectElement
                        })
                        accepted = protectPropertiesForm.ShowDialog() == DialogResult.OK;
                }
                else if (editor.CurrentElement is OcsLogicalElement ocsLogicalElement)
                {
                    // The OCS dialog needs the operational-control settings of a CzgConfig2.
                    // Without them no dialog is shown and accepted stays false.
                    OperationalControl operationalControl = (editor.CZGConfig as CzgConfig2)?.OperationalControlSettings;
                    if (operationalControl != null)
                    {
                        // The form gets the whole element list of the scheme as well as the
                        // element. In the free version it is read-only.
                        OcsElementPropertiesForm ocsElementPropertiesForm = new OcsElementPropertiesForm(ocsLogicalElement, operationalControl, (List<LogicSchemeElement>)editor.Elements)
                        {
                            ReadOnly = isFreeVersion
                        };
                        using (ocsElementPropertiesForm)
                            accepted = ocsElementPropertiesForm.ShowDialog() == DialogResult.OK;
                    }
                }
                else if (editor.CurrentElement is ReceptionChain receptionChain && !isFreeVersion)
                {
                    // In LogicSim mode, a reception chain that already has a structure with at
                    // least one group gets the LogicSim form. Otherwise the chain goes on to the
                    // slow-logic test or to the general reception-chain form.
                    if (Commons.AppFormMode == FormRightsMode.LogicSim && receptionChain.RecChainStruct != null &&
                        receptionChain.RecChainStruct.Groups.Count > 0)
                    {
                        using (LogicSimReceptionChainsPropertiesForm propertiesForm = new LogicSimReceptionChainsPropertiesForm())
                        {
                            propertiesForm.ReceptionChain = receptionChain;
                            if (propertiesForm.ShowDialog() == DialogResult.OK)
                                accepted = true;
                        }
                    }
                    else if (editor.CurrentElement is SlowLogicInputsElement slowLogicInputsElement)
                    {
                        // Reached only for an element that matches both ReceptionChain and
                        // SlowLogicInputsElement. The dialog gets the slow-logic input list of a
                        // CzgConfig2, or null when the configuration is of another type.
                        using (SlowLogicInputsPropertiesForm inputsPropertiesForm = new SlowLogicInputsPropertiesForm())
                        {
                            inputsPropertiesForm.Element = slowLogicInputsElement;
                            inputsPropertiesForm.Inputs = (editor.czgConfig as CzgConfig2)?.SlowLogicInputs;
                            // Slow-logic input labels are snapshotted here. oldSlowLogicLabels stays null for
                            // every other branch, so the slow-logic labels event is raised only
                            // after this dialog.
                            oldSlowLogicLabels = ((LogicalElement)receptionChain).Outputs.Select(c => ((PrimConnector)c).Label).ToList();
                            if (inputsPropertiesForm.ShowDialog() == DialogResult.OK)
                                accepted = true;
                        }
                    }
                    else
                    {
                        // The general reception-chain dialog, used for every reception chain that
                        // matches neither branch above.
                        using (ReceptionChainsPropertiesForm receptionChainsPropertiesForm =
                        new ReceptionChainsPropertiesForm())
                        {
                            receptionChainsPropertiesForm.ReceptionChain = receptionChain;
                            // Labels are locked for UpaskPureFrequency chains and for Upask buffer
                            // chains. DiscDataDistribution chains are locked only in LogicSim mode
                            // with scheme version 4 or above; every other chain type stays
                            // editable.
                            receptionChainsPropertiesForm.AllowUserToChangeOutputLabels =
                                (receptionChain.ReceptionChainElement != ReceptionChainElementType.DiscDataDistribution
                                 || Commons.AppFormMode != FormRightsMode.LogicSim || (int) editor.LogicSchemeVersion < 4)
                                && receptionChain.ReceptionChainElement != ReceptionChainElementType.UpaskPureFrequency
                                && !receptionChain.IsReceptionChainUpaskBuffer;
                            // Output labels are saved before the dialog opens.
                            oldLabels = ((LogicalElement)receptionChain).Outputs.Select(c => ((PrimConnector)c).Label).ToList();
                            if (receptionChainsPropertiesForm.ShowDialog() == DialogResult.OK)
                            {
                                accepted = true;
                                CzgConfig2 czgConfig2;
                                if ((czgConfig2 = editor.CZGConfig as CzgConfig2) != null)
                                {
                                    // For a digital sensor, accepting the dialog copies output
                                    // names into the configuration's user functions. This happens
                                    // only when the configuration is CzgConfig2.
                                    if (receptionChain.ReceptionChainElement == ReceptionChainElementType.DigitalSensor)
                                    {
                                        int num = 0;
                                        // Outputs whose names are blank after trimming are
                                        // skipped, and num counts only the outputs that are kept.
                                        // For example, with output names "X", " ", "Y" and one
                                        // existing user function, function 0 is renamed "X" and a
                                        // new function named "Y" is added. Functions past the last
                                        // kept output keep their names.
                                        foreach (BlockConnector output in ((LogicalElement)receptionChain).Outputs.Where(connector => !string.IsNullOrEmpty(connector.InOutName.Trim())))
                                        {
                                            if (czgConfig2.UserFunctions.Count <= num)
                                            {
                                                czgConfig2.UserFunctions.Add(new CzgUserFunction()
                                                {
                                                    FunctionName = output.InOutName
                                                });
                                            }
                                            else
                                                czgConfig2.UserFunctions[num].FunctionName = output.InOutName;
                                            ++num;
                                        }
                                    }
                                    else if (receptionChain.ReceptionChainElement == ReceptionChainElementType.PureData)
                                    {
                                        accepted = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (editor.CurrentElement is SlowLogicOutputsElement outputsElement && !isFreeVersion)
                {
                    // The slow-logic outputs dialog is opened with the editor as its owner and
                    // gets the SlowLogicOutputs of a CzgConfig2, or null.
                    using (SlowLogicOutputsPropertiesForm propertiesForm = new SlowLogicOutputsPropertiesForm())
                    {
                        propertiesForm.Element = outputsElement;
                        propertiesForm.Outputs = (editor.CZGConfig as CzgConfig2)?.SlowLogicOutputs;
                        // The input labels and names of the slow-logic outputs element are saved
                        // in oldLabels and oldNames before the dialog runs.
                        oldLabels = ((LogicalElement)outputsElement).Inputs.Select(c => ((PrimConnector)c).Label).ToList();
                        oldNames = ((LogicalElement)outputsElement).Inputs.Select(c => ((LogicSchemeObject)c).Name).ToList();
                        if (propertiesForm.ShowDialog(editor) == DialogResult.OK)
                            accepted = true;
                    }
                }
                else if (editor.CurrentElement is MatrixInputs && !isFreeVersion)
                {
                    // The dialog receives both the element and the configuration, cast to
                    // CzgConfig2 (null for any other type).
                    using (MatrixInputsPropertiesForm inputsPropertiesForm = new MatrixInputsPropertiesForm())
                    {
                        inputsPropertiesForm.MatrixInputs = editor.CurrentElement as MatrixInputs;
                        inputsPropertiesForm.CZGConfig = editor.CZGConfig as CzgConfig2;
                        if (inputsPropertiesForm.ShowDialog() == DialogResult.OK)
                            accepted = true;
                    }
                }
                else if (editor.CurrentElement is RSTriggerElement)
                {
                    using (RSTElementPropertiesForm propertiesForm = new RSTElementPropertiesForm())
                    {
                        // This read-only rule, also used by most branches below, exempts schemes
                        // whose parent element is a UserLogicalElement: the dialog locks only in
                        // LogicSim subsystem mode outside a user element, or in the free version.
                        propertiesForm.ReadOnly =
                                (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim &&
                                 !(editor.SchemeParentElement is UserLogicalElement)) | isFreeVersion;
                        // Execute receives the editor and the element, and its bool result stands
                        // in for an OK dialog result.
                        if (propertiesForm.Execute(editor, editor.CurrentElement as RSTriggerElement))
                            accepted = true;
                    }
                }
                else if (editor.CurrentElement is CounterElement)
                {
                    // The counter limit is looked up under the key "LE_CH". With no LzgConfig2 the
                    // limit stays null, and casting null to LzgLimitRange gives null.
                    if (lzgConfig != null)
                        lzgLimitBase = lzgConfig.LimitsList["LE_CH"];
                    using (CounterElementPropertiesForm propertiesForm =
                        new CounterElementPropertiesForm()
                        {
                            LzgLimit = (LzgLimitRange)lzgLimitBase,
                            ReadOnly =
                                (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim &&
                                 !(editor.SchemeParentElement is UserLogicalElement)) | isFreeVersion,
                            CounterElement = editor.CurrentElement as CounterElement
                        })
                        accepted = propertiesForm.ShowDialog() == DialogResult.OK;
                }
                else if (editor.CurrentElement is OneVibrElement)
                {
                    using (OneVibrElementPropertiesForm propertiesForm =
                        new OneVibrElementPropertiesForm()
                        {
                            ReadOnly =
                                (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim &&
                                 !(editor.SchemeParentElement is UserLogicalElement)) | isFreeVersion,
                            OneVibrElement = editor.CurrentElement as OneVibrElement
                        })
                        accepted = propertiesForm.ShowDialog() == DialogResult.OK;
                }
                else if (editor.CurrentElement is InputSwitchElement)
                {
                    // Input switches use the generic ElementPropertiesForm through Execute, with
                    // the element passed as a CommonElement.
                    using (ElementPropertiesForm propertiesForm = new ElementPropertiesForm())
                    {
                        propertiesForm.ReadOnly =
                                (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim &&
                                 !(editor.SchemeParentElement is UserLogicalElement)) | isFreeVersion;
                        if (propertiesForm.Execute(editor, (CommonElement)editor.CurrentElement))
                            accepted = true;
                    }
                }
                else if (editor.CurrentElement is LogicalConstantElement)
                {
                    using (ConstantElementPropertiesForm propertiesForm =
                        new ConstantElementPropertiesForm()
                        {
                            ReadOnly =
                                (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim &&
                                 !(editor.SchemeParentElement is UserLogicalElement)) | isFreeVersion
                        })
                        accepted = propertiesForm.Execute(editor, editor.CurrentElement as LogicalConstantElement);
                }
                else if (editor.CurrentElement is ProgramLining)
                    using (ProgramLiningPropertiesForm liningPropertiesForm = new ProgramLiningPropertiesForm()
                    {
                        ReadOnly =
                                 (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim &&
                                  !(editor.SchemeParentElement is UserLogicalElement)) | isFreeVersion
                    })
                    {
                        // The form works on the ProgramLining instance itself, and Execute reports
                        // whether the edit was accepted.
                        ProgramLining currentElement = (ProgramLining)editor.CurrentElement;
                        if (liningPropertiesForm.Execute(editor, currentElement))
                            accepted = true;
                    }
                else if (editor.CurrentElement is BaseOutImpulseTrigger)
                {
                    using (OutImpulseTriggerElementPropertiesForm propertiesForm = new OutImpulseTriggerElementPropertiesForm()
                    {
                        ReadOnly =
                                 (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim &&
                                  !(editor.SchemeParentElement is UserLogicalElement)) | isFreeVersion,
                        OutImpulseTrigger = editor.CurrentElement as BaseOutImpulseTrigger
                    })
                        accepted = propertiesForm.ShowDialog() == DialogResult.OK;
                }
                else if (editor.CurrentElement is CommonElement commonElement)
                {
                    // Reached for CommonElement types that no earlier branch matched. The form
                    // also gets the editor as its LogicScheme.
                    using (CommonElementPropertiesForm propertiesForm =
                        new CommonElementPropertiesForm()
                        {
                            ReadOnly =
                                (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim &&
                                 !(editor.SchemeParentElement is UserLogicalElement)) | isFreeVersion,
                            CommonElement = commonElement,
                            LogicScheme = editor,
                        })
                        accepted = propertiesForm.ShowDialog() == DialogResult.OK;
                }
                else if (editor.CurrentElement is AConvElement && !isFreeVersion)
                {
                    using (AConvPropertiesForm propertiesForm = new AConvPropertiesForm()
                    {
                        AConvElement = editor.CurrentElement as AConvElement
                    })
                        accepted = propertiesForm.ShowDialog() == DialogResult.OK;
                }
                else if (editor.CurrentElement is AnalogConstElement && !isFreeVersion)
                {
                    using (AnalogConstantPropertiesForm propertiesForm = new AnalogConstantPropertiesForm()
                    {
                        Element = editor.CurrentElement as AnalogConstElement
                    })
                        accepted = propertiesForm.ShowDialog() == DialogResult.OK;
                }
                else if (editor.CurrentElement is SignalElement && !isFreeVersion)
                {
                    using (SignalPropertiesForm signalPropertiesForm =
                        new SignalPropertiesForm()
                        {
                            Imoses = (editor.czgConfig as CzgConfig2)?.Matrix.ImosList.Where(x => !x.IsSlowLogicOutput).ToList(),
                            Element = editor.CurrentElement as SignalElement
                        })
                    {
                        if (signalPropertiesForm.ShowDialog(editor) == DialogResult.OK)
                        {
                            accepted = true;
                            // The signal dialog hands back its results through properties. The
                            // name and signal are copied onto the element here, and the element is
                            // then resized to fit the new signal name.
                            editor.CurrentElement.Name = signalPropertiesForm.ElementName;
                            (editor.CurrentElement as SignalElement).Signal = signalPropertiesForm.Signal;
                            (editor.CurrentElement as SignalElement).ResizeBySignalName();
                        }
                    }
                }
                else if (editor.CurrentElement is DTElement)
                {
                    // The DT limit is looked up under the key "LE_DT", under the same null rules
                    // as the counter limit.
                    if (lzgConfig != null)
                        lzgLimitBase = lzgConfig.LimitsList["LE_DT"];
                    using (DTElementPropertiesForm propertiesForm =
                        new DTElementPropertiesForm()
                        {
                            LzgLimit = (LzgLimitRange)lzgLimitBase,
                            ReadOnly =
                                (editor.Mode == SchemeMode.SubSystem && Commons.AppFormMode == FormRightsMode.LogicSim &&
                                 !(editor.SchemeParentElement is UserLogicalElement)) | isFreeVersion
                        })
                    {
                        // The version is the default value when the scheme is not a
                        // MainLogicScheme, so the protect lists are given only to version 5 or
                        // later main schemes.
                        LogicSchemeVersion schemeVersion = !(editor.LogicScheme is MainLogicScheme logicScheme)
                                                               ? default(LogicSchemeVersion)
                                                               : logicScheme.LogicSchemeVersion;
                        if ((int)schemeVersion >= 5)
                        {
                            IList<ProtectElement> list = editor.GetProtects();
                            if (list.Count > 0
                                && list[0].CzgProtect is CzgProtect2 czgProtect2)
                                if (czgProtect2.Owner.Owner.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.3.0.0")
                                    propertiesForm.ProtectGroups = czgProtect2.Owner.Owner
                                                                          .ProtectGroupList;
                                else
                                    propertiesForm.Protects = czgProtect2.Owner.Owner.ProtectList;
                        }
                        propertiesForm.DTElement = (DTElement)editor.CurrentElement;
                        accepted = propertiesForm.ShowDialog() == DialogResult.OK;
                    }
                }
                else if (editor.CurrentElement is InOutElement && !isFreeVersion)
                {
                    // In/out elements are editable only with full rights or inside a user logical
                    // element. Otherwise no dialog opens and accepted stays false.
                    if (Commons.AppFormMode == FormRightsMode.Expert || editor.SchemeParentElement is UserLogicalElement)
                    {
                        InOutElement currentElement = (InOutElement)editor.CurrentElement;
                        using (LogicEditor.Forms.InOutElementPropertiesForm propertiesForm =
                            new LogicEditor.Forms.InOutElementPropertiesForm(currentElement, editor.LogicType != LogicType.HIMONOBRAIN))
                        {
                            // Offers the numbers already used by input or output elements of the
                            // same signal type, the current one included, so the dialog can see
                            // which numbers are taken.
                            if (currentElement.CommonElementType == CommonElementType.Input)
                                propertiesForm.InOutNumberValues = editor.InElements
                                    .Where(x => x.Connector.SignalType == currentElement.Connector.SignalType)
                                    .Select(x => x.Connector.InOutNumber).ToList();
                            else if (currentElement.CommonElementType == CommonElementType.Output)
                                propertiesForm.InOutNumberValues = editor.OutElements
                                    .Where(x => x.Connector.SignalType == currentElement.Connector.SignalType)
                                    .Select(x => x.Connector.InOutNumber).ToList();
                            if (propertiesForm.ShowDialog() == DialogResult.OK)
                            {
                                accepted = true;
                                // A nonzero dx from the dialog makes the editor shift in/out
                                // numbers starting from the element's new number.
                                if (propertiesForm.dx != 0)
                                    editor.ChangeUpInOutNumbers(propertiesForm.InOutElement.Connector.InOutNumber,
                                        propertiesForm.dx);
                            }
                        }
                    }
                }
                else if (editor.CurrentElement is ProtectLogicSim && !isFreeVersion)
                {
                    using (ProtectLogicSimPropertiesForm propertiesForm = new ProtectLogicSimPropertiesForm())
                    {
                        propertiesForm.Element = editor.CurrentElement as ProtectLogicSim;
                        if (propertiesForm.ShowDialog() == DialogResult.OK)
                            accepted = true;
                    }
                }
                else if (editor.CurrentElement is FunctionalBlockElement && !isFreeVersion)
                {
                    using (FunctionalBlockPropertiesForm propertiesForm =
                        new FunctionalBlockPropertiesForm(editor.CurrentElement as FunctionalBlockElement))
                    {
                        // The handler runs before the dialog opens, so subscribers can dock their
                        // windows into the form's dockPanel while it is shown.
                        editor.OpenFuncBlockPropsWindowsHandler?.Invoke(editor,
                            new OpenFuncBlockPropsWindowsEventArgs(editor.CurrentElement as FunctionalBlockElement,
                                propertiesForm.dockPanel));
                        if (propertiesForm.ShowDialog() == DialogResult.OK)
                            accepted = true;
                    }
                }
                else if (editor.CurrentElement is Frame frame && !isFreeVersion)
                {
                    using (FramePropertiesView framePropertiesView = new FramePropertiesView())
                    {
                        framePropertiesView.LogicSchemeElement = frame;
                        if (framePropertiesView.ShowDialog() == DialogResult.OK)
                            accepted = true;
                    }
                }
                else
                {
                    // An element that no branch matched gets no dialog in the free version, and
                    // the method returns without any post-processing.
                    if (isFreeVersion)
                        return;
                    using (ILogicSchemeElementPropertiesView propertiesView =
                        LogicSchemeElementPropertiesViewFactory.GetLogicElementPropertiesView(editor.CurrentElement))
                    {
                        // Each view type reads its limits under its own keys. With no LzgConfig2
                        // the views get no limits.
                        if (lzgConfig != null)
                        {
                            if (propertiesView is MonostableConstantPropertiesView monostableView)
                            {
                                lzgLimitBase = lzgConfig.LimitsList["LE_TMO"];
                                monostableView.LzgLimit = (LzgLimitRange)lzgLimitBase;
                            }
                            else if (propertiesView is PulseGeneratorPropertiesView generatorView)
                            {
                                lzgLimitBase = lzgConfig.LimitsList["LE_GEN_period"];
                                generatorView.LzgLimitPeriod = (LzgLimitRange)lzgLimitBase;
                                lzgLimitBase = lzgConfig.LimitsList["LE_GEN_length"];
                                generatorView.LzgLimitLength = (LzgLimitRange)lzgLimitBase;
                            }
                            else if (propertiesView is ChRomPropertiesView chRomView)
                            {
                                lzgLimitBase = lzgConfig.LimitsList["LE_CHrom_Nmin"];
                                chRomView.LzgLimitMin = (LzgLimitRange)lzgLimitBase;
                                lzgLimitBase = lzgConfig.LimitsList["LE_CHrom_Nmax"];
                                chRomView.LzgLimitMax = (LzgLimitRange)lzgLimitBase;
                                lzgLimitBase = lzgConfig.LimitsList["LE_CHrom_Ninit"];
                                chRomView.LzgLimitStart = (LzgLimitRange)lzgLimitBase;
                                lzgLimitBase = lzgConfig.LimitsList["LE_CHrom_Ndead"];
                                chRomView.LzgLimitCount = (LzgLimitRange)lzgLimitBase;
                            }
                        }

                        // The factory may return no view for an element. In that case nothing is
                        // shown and accepted stays false.
                        if (propertiesView != null)
                        {
                            // The user-logical-element view receives the element through its
                            // logicSchemeElement field instead of the interface property.
                            if (propertiesView is UserLogicalElementPropertiesView userLogicalElementView)
                                userLogicalElementView.logicSchemeElement = editor.CurrentElement;
                            else
                                propertiesView.LogicSchemeElement = editor.CurrentElement;
                            accepted = propertiesView.ShowDialog() == DialogResult.OK;
                        }
                    }
                }

                // A cancelled or read-only dialog leaves accepted false. Nothing is relinked, marked
                // changed or reported.
                if (!accepted)
                    return;

                // Unused lines are deleted before relinking, so relinking starts from the scheme
                // with those lines removed.
                editor.LogicScheme.DeleteUnusedLines();

                LogicalElement currentElement1 = editor.CurrentElement as LogicalElement;
                if (currentElement1 != null)
                {
                    // A connector is kept for relinking unless all of these hold: its mask is not
                    // -1, it is connected, its InOutNumber indexes oldInputLabels, and its label
                    // equals the saved label at that index. For example, with saved labels
                    // ["A","B"], a connected connector number 1 that still reads "B" is skipped,
                    // while one that now reads "C" is relinked.
                    List<BlockConnector> list = currentElement1.Inputs.Union(currentElement1.Outputs).Where(conn =>
                    {
                        if (!(((PrimConnector)conn).GetMask() != -1L
                              && ((PrimConnector)conn).Connected
                              && conn.InOutNumber < oldInputLabels.Count))
                            return true;
                        return !object.Equals(oldInputLabels[conn.InOutNumber], ((PrimConnector)conn).Label);
                    }).ToList();
                    editor.LogicScheme.LinkConnectorsOfElementByLabels(currentElement1, list);

                    // Each downstream child connector collected at the start is relinked by its
                    // label. The element list is passed as null.
                    pirmConnectorList.Each<PrimConnector>(x =>
                        editor.LogicScheme.LinkElementConnectorByLabel((BlockConnector)x,
                            (List<LogicSchemeElement>) null));
                }

                // After an accepted edit the scheme is always marked changed, even when no value
                // was altered.
                editor.SchemeChanged = true;

                // Control states are refreshed first, then the view is redrawn, and then the
                // element-properties event is raised for the edited element.
                editor.SetGuiEnableds();

                editor.UpdateSchemeView();

                editor.OnElementPropertiesChanged(editor.CurrentElement);

                // Raises the matrix-inputs event when the input labels or names differ from the
                // saved snapshot. SequenceEqual compares element by element, in order.
                if (matrixInputs != null)
                {
                    IEnumerable<string> strings1 =
                        ((LogicalElement)matrixInputs).Inputs.Select(item => ((PrimConnector)item).Label);
                    IEnumerable<string> strings2 =
                        ((LogicalElement)matrixInputs).Inputs.Select(item => item.InOutName);
                    if (!strings1.SequenceEqual(oldLabels) ||
                        !strings2.SequenceEqual(oldNames))
                        editor.OnMatrixInputsPropertiesChanged();

                    // FlexMatrixInputs is checked only when matrix inputs exist, and against the
                    // same saved snapshot, so the event can be raised twice.
                    if (flexMatrixInputs != null)
                    {
                        IEnumerable<string> strings3 = ((LogicalElement)flexMatrixInputs).Inputs.Select(item => ((PrimConnector)item).Label);
                        IEnumerable<string> strings4 = ((LogicalElement)flexMatrixInputs).Inputs.Select(item => item.InOutName);
                        if (!strings3.SequenceEqual(oldLabels) || !strings4.SequenceEqual(oldNames))
                            editor.OnMatrixInputsPropertiesChanged();
                    }
                }

                // The slow-logic labels check below applies only to a SlowLogicInputsElement.
                if (!(currentElement1 is SlowLogicInputsElement))
                    return;
                
                IEnumerable<string> strings5 = currentElement1.Outputs.Select(item => ((PrimConnector)item).Label);
                // No event fires when no snapshot was taken or the output labels are unchanged in
                // both content and order.
                if (oldSlowLogicLabels == null || strings5.SequenceEqual(oldSlowLogicLabels))
                    return;
                editor.OnSlowLogicInputsLabelsChanged();
            }
        }
    }
}
