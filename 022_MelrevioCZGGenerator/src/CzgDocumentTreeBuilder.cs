/*
 * Builds the WinForms tree of editor views for a loaded configuration document, and keeps that
 * tree in step with later configuration changes. GetDocumentTree creates a root node tagged with
 * the document. It then picks one of two BuildDocumentTree overloads by the document's concrete
 * type. Those overloads add group nodes, which are tagged with a caption string, and view nodes,
 * which are tagged with a ViewType, based on license, configuration version and configuration
 * feature checks. OnConfigChanged works on a tree already built for a CzgDocument2: it finds view
 * nodes by view type through the recursive FindByType and adds or removes a fixed set of them
 * without rebuilding the rest. Every node is created through AddDocumentViewNode or
 * AddMainDocumentViewNode, and siblings keep the order of the calls, so moving a call moves its
 * node in the tree.
 */
using _blocks = Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGGenerator
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Melrevio.CZGForms;
    using Melrevio.CZGForms.Views;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Blocks.SV;
    using Melrevio.CZGLib.CZG2.ElectronicKeys;
    using Syrotec.AltFXtension;
    using Properties;
    using _csServices = Melrevio.CzgServices;
    using Melrevio.Common;
    using Version = Melrevio.CZGLib.CZG.Version;

    /// <summary>
    /// Класс для построения дерева документа-конфигурации.
    /// </summary>
    public static class CzgDocumentTreeBuilder
    {
        /// <summary>
        /// Создать дерево документа.
        /// </summary>
        /// <param name="czgDocument">Документ для создания дерева.</param>
        /// <returns>Дерево документа.</returns>
        public static TreeNode GetDocumentTree(ICzgDocument czgDocument, bool limitedMode = false)
        {
            // A null document is rejected before any node is created, so callers never get a
            // partly built root.
            if (czgDocument == null)
                throw new ArgumentNullException("czgDocument");

            // The root is created before the type switch so both builders append into the same
            // node, and it is returned whatever branch runs.
            var documentNode = CreateDocumentTreeNode(czgDocument);

            // Dispatch is by the runtime type of the document, and the matching overload is chosen
            // by the pattern variable's static type. Any other ICzgDocument implementation reaches
            // the default branch and throws InvalidOperationException.
            switch (czgDocument)
            {
                case CzgDocument czgDoc:
                    BuildDocumentTree(czgDoc, documentNode);
                    break;

                case CzgDocument2 czgDoc:
                    BuildDocumentTree(czgDoc, documentNode);
                    break;

                default:
                    throw new InvalidOperationException();
            }

            return documentNode;
        }

        /// <summary>
        /// Fills the root for the second document format. It adds the hardware branch, then the
        /// logic branch, then the management, protocol and measurement nodes, and finally a few
        /// late additions to the logic branch. Each condition depends on the license, on the
        /// configuration version compared through the explicit string-to-CZGVersion cast, or on a
        /// feature query of CzgConfig. Nodes appear in the order of the calls, so the last few
        /// logic-branch additions sit after the root-level nodes were added but still inside the
        /// logic group.
        /// </summary>
        private static void BuildDocumentTree(CzgDocument2 czgDocument, TreeNode documentNode, bool limitedMode = false)
        {
            // Group nodes are tagged with their caption string rather than a ViewType. FindByType
            // therefore never matches them, and OnConfigChanged reaches groups only through the
            // Parent of a view node.
            var hdBranch = AddMainDocumentViewNode(documentNode, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Апаратная_часть, ImgIndTree.CabinetIndex);
            // The three-argument calls go to the ViewType overload, so the node caption comes from
            // the view type's ViewName rather than from a resource string.
            AddDocumentViewNode(hdBranch, CzgDocumentViewTypes2.BlocksView, ImgIndTree.PanelIndex);

            var version = czgDocument.CzgConfig.CzgVersion;

            // Every license except Kadry2 gets the cabinet digital outputs view here. The
            // first-format builder does the reverse and shows it only for Kadry2.
            if (czgDocument.License != CzgGeneratorLicense.Kadry2)
            {
                AddDocumentViewNode(hdBranch, CzgDocumentViewTypes2.ShkafDigitalOutputsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Цифровые_выходы_шкафа,
                    ImgIndTree.PanelIndex);
            }

            AddDocumentViewNode(hdBranch, CzgDocumentViewTypes2.ChainsView, ImgIndTree.ParamsIndex);

            // The inline array is a membership test. The analog input terminals view is shown only
            // for these four licenses, and Series143 is not in this list.
            if (new[]
            {
                CzgGeneratorLicense.Sybenor, 
                CzgGeneratorLicense.Kadry, 
                CzgGeneratorLicense.Series141, 
                CzgGeneratorLicense.Series141Lite
            }.Contains(czgDocument.License))
            {
                AddDocumentViewNode(hdBranch, CzgDocumentViewTypes2.AnalogInputTerminalsView,
                    Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Клеммник_аналоговых_входов,
                    ImgIndTree.ParamsIndex);
            }

            AddDocumentViewNode(hdBranch, CzgDocumentViewTypes2.ReceptCircuitsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Приёмные_цепи, ImgIndTree.SwitchesIndex);

            if (version >= (Version.CZGVersion)"4.2.0.0" && czgDocument.CzgConfig.SwitchControls.IsMergeSwitchResource == false)
                AddDocumentViewNode(hdBranch, CzgDocumentViewTypes2.SwitchResourceView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Коммутационный_ресурс,
                    ImgIndTree.CloseSwitchPowerIndex);

            AddDocumentViewNode(hdBranch, CzgDocumentViewTypes2.TerminalSettingsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_SystemParameters, ImgIndTree.PropTreeIndex);

            var lgBranch = AddMainDocumentViewNode(documentNode, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Логическая_часть, ImgIndTree.CabinetIndex);
            AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.ProtectsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Защиты, ImgIndTree.ProtectIndex);

            //ЛОГИКА


            if (czgDocument.CzgConfig.Is4511Not5000)
            {
                // When Is4511Not5000 is true, logic is split into two sibling groups, fast and
                // slow. Each group holds its own scheme and element editor views. No LogicViewType
                // node is created in this case, which matters to OnConfigChanged.
                var fpBranch = AddMainDocumentViewNode(lgBranch, Resources.FastLogic, ImgIndTree.ParamsIndex);
                AddDocumentViewNode(fpBranch, CzgDocumentViewTypes2.LogicViewTypeFP, Resources.Sheme, ImgIndTree.ParamsIndex);
                AddDocumentViewNode(fpBranch, CzgDocumentViewTypes2.LogicElementsEditorFP, Resources.Logic_Settings, ImgIndTree.ParamsIndex);
                // The caption is set on the returned node after creation, which overrides the
                // ViewName text that the ViewType overload gave it.
                AddDocumentViewNode(fpBranch, CzgDocumentViewTypes2.SystemEventsView, ImgIndTree.ParamsIndex).Text = Resources.SystemServiceSignals;
                
                var cpBranch = AddMainDocumentViewNode(lgBranch, Resources.SlowLogic, ImgIndTree.ParamsIndex);
                
                // The slow-logic children are added in the order inputs, scheme, element settings,
                // outputs, and that order is how they are listed under the group.
                AddDocumentViewNode(cpBranch, CzgDocumentViewTypes2.LogicInputSignalsType, Resources.SlowLogicInputs, ImgIndTree.ParamsIndex);
                AddDocumentViewNode(cpBranch, CzgDocumentViewTypes2.LogicViewTypeCP, Resources.Sheme, ImgIndTree.ParamsIndex);
                AddDocumentViewNode(cpBranch, CzgDocumentViewTypes2.LogicElementsEditorCP, Resources.Logic_Settings, ImgIndTree.ParamsIndex);
                AddDocumentViewNode(cpBranch, CzgDocumentViewTypes2.LogicOutputSignalsType, Resources.SlowLogicOutputs, ImgIndTree.ParamsIndex);

                // Both the configuration capability check and the Soft setting must be true before
                // the operational control settings view is added.
                if (czgDocument.CzgConfig.OperationalControlSupported() && czgDocument.CzgConfig.Soft.OperationalControlSettingsEnabled)
                {
                    AddDocumentViewNode(cpBranch, CzgDocumentViewTypes2.OperationalControlSettingsFormType, Resources.CzgDocumentTreeBuilderOpertionalControlSettings, ImgIndTree.ParamsIndex);
                }
            }
            else
            {
                // In the single-logic layout the logic view node is itself the parent of its
                // sub-views. Its parent, the logic group, is where OnConfigChanged later attaches
                // WaveFaultLocation.
                var logicBranch = AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.LogicViewType, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Логика, ImgIndTree.ParamsIndex);
                AddDocumentViewNode(logicBranch, CzgDocumentViewTypes2.LogicElementsEditorFP, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Логические_элементы, ImgIndTree.ParamsIndex);
                if (version >= (Version.CZGVersion)"4.5.0.2")
                {
                    AddDocumentViewNode(logicBranch, CzgDocumentViewTypes2.SystemEventsView, ImgIndTree.ParamsIndex);
                }
                if (version >= (Version.CZGVersion)"5.0.0.0")
                {
                    AddDocumentViewNode(logicBranch, CzgDocumentViewTypes2.VirtualInputsMappingForm, Resources.CzgDocumentTreeBuilder_InputsSignalMap, ImgIndTree.VIndIndex);
                }
                
                
            }

            AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.ImosView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Таблица_сигналов_терминала, ImgIndTree.MatrixIndex);

            AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.MatrixView, ImgIndTree.MatrixIndex);

            // The indication matrix, the indication measurings view and the mnemonic scheme are
            // all skipped when IsMelrevio00 returns true.
            if (!czgDocument.CzgConfig.IsMelrevio00())
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.IndicationMatrixView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Матрица_индикации, ImgIndTree.MatrixIndex);

            // This list adds Series143 to the four licenses used for the analog input terminals,
            // so Series143 sees the trip matrix but not that terminals view.
            if (new[] { CzgGeneratorLicense.Sybenor, CzgGeneratorLicense.Kadry, CzgGeneratorLicense.Series143, CzgGeneratorLicense.Series141, CzgGeneratorLicense.Series141Lite }
                .Contains(czgDocument.License))
            {
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.MatrixOffView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Матрица_отключения, ImgIndTree.MatrixIndex);
            }

            // With the event journal enabled the registrator becomes a group with its event list
            // and, for Sybenor and Kadry only, its parameters; otherwise it is a single leaf.
            if (czgDocument.CzgConfig.IsRegJournalEnabled())
            {
                // The group node takes only a caption string, so it cannot be opened as a view
                // itself. In the else branch the same caption is used for an openable
                // RegistratorView leaf.
                var regBranch = AddMainDocumentViewNode(lgBranch, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Регистратор, ImgIndTree.registratorIdx);
                AddDocumentViewNode(regBranch, CzgDocumentViewTypes2.RegistratorView, Resources.RegistratorEventList, ImgIndTree.registratorIdx);
                if (czgDocument.License.In(CzgGeneratorLicense.Sybenor, CzgGeneratorLicense.Kadry))
                    AddDocumentViewNode(regBranch, CzgDocumentViewTypes2.RegistratorParameters, Resources.RegistratorParameters, ImgIndTree.PropTreeIndex);
            }
            else
            {
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.RegistratorView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Регистратор, ImgIndTree.registratorIdx);
            }


            // The oscillography view node doubles as the parent of the HDR and INF settings views
            // added just below it.
            var waveBranch = AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.OscillographyView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Осциллографирование, ImgIndTree.registratorIdx);

            // The HDR/INF children and the separate fault location view have independent feature
            // checks, so either can appear without the other.
            if (czgDocument.CzgConfig.VisibleRASAndOMPSupported())
            {
                AddDocumentViewNode(waveBranch, CzgDocumentViewTypes2.HdrView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_NameHdrSettings, ImgIndTree.registratorIdx);
                AddDocumentViewNode(waveBranch, CzgDocumentViewTypes2.InfView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_NameInfSettings, ImgIndTree.registratorIdx);
            }

            if (czgDocument.CzgConfig.VisibleOMPSupported())
            {
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.WaveFaultLocation, Resources.WaveFaultLocation, ImgIndTree.registratorIdx);
            }

            // The pcap registrator view depends only on version and is appended to the logic group
            // after the oscillography entries.
            if (version >= (Version.CZGVersion)"5.0.0.2")
            {
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.RegistratorPcapView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Registrator_pcap, ImgIndTree.registratorIdx);
            }

            if (version >= (Version.CZGVersion)"4.1.1.0" && !czgDocument.CzgConfig.IsMelrevio00())
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.IndicationMeasuringsView, ImgIndTree.MeasurementsIdx);

            if (!czgDocument.CzgConfig.IsMelrevio00())
            {
                var mnemoBranch = AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.MnemoSchemeView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Мнемосхема, ImgIndTree.MnemonicIndex);
                // The mnemonic dialogs view hangs under the mnemonic scheme node. It needs both
                // the IsMelrevio00 check and MnemoSchemeSupported.
                if (czgDocument.CzgConfig.MnemoSchemeSupported())
                    AddDocumentViewNode(mnemoBranch, CzgDocumentViewTypes2.MnemoDialogsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Диалоги_мнемосхемы, ImgIndTree.MnemonicIndex);
            }

            // The management group exists only from 4.3.0.0. OnConfigChanged finds it through the
            // Parent of SwitchControlsView, so the electronic key nodes can be re-added only when
            // this group was built.
            if (version >= (Version.CZGVersion)"4.3.0.0")
            {
                // The image index comes from a different enum than the other nodes and is cast to
                // int to fit the helper's parameter.
                var management = AddMainDocumentViewNode(documentNode, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Management, (int)ImgInd.ImgIdxESKeyPanel.Node);

                AddDocumentViewNode(management, CzgDocumentViewTypes2.SwitchControlsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Коммутационные_аппараты,
                    ImgIndTree.CloseSwitchPowerIndex);

                // If IndicationBlock or its LzgBlock is null, the null-conditional chain yields
                // null, and the lifted comparison null != 0 is true, so only the version and
                // key-list checks decide. The else-if means at most one ElectronicKeysControlsView
                // node is added even when both conditions hold.
                if (version >= (Version.CZGVersion)"4.5.0.7" && czgDocument.CzgConfig.BlockList.IndicationBlock?.LzgBlock?.OperationalKey != 0 && czgDocument.CzgConfig.ElectronicKeysSettings.ElectronicKeyList.Any())
                {
                    AddDocumentViewNode(management, CzgDocumentViewTypes2.ElectronicKeysControlsView, Resources.CzgDocumentTreeBuilder_EKC, ImgIndTree.ESKPIdx);
                }
                else if (czgDocument.CzgConfig.ECKPasswordSupported() && czgDocument.CzgConfig.BlockList.ESwitchKeysBlocksLcd?.Any() == true)
                {
                    AddDocumentViewNode(management, CzgDocumentViewTypes2.ElectronicKeysControlsView, Resources.CzgDocumentTreeBuilder_EKC, ImgIndTree.ESKPIdx);
                }

                // The console electronic keys view is independent of the
                // ElectronicKeysControlsView choice above. It checks the non-LCD block list, while
                // the else-if above checks the LCD list.
                if (czgDocument.CzgConfig.ECKSupported() && czgDocument.CzgConfig.BlockList.ESwitchKeysBlocksNotLcd?.Any() == true)
                {
                    AddDocumentViewNode(management, CzgDocumentViewTypes2.ESwitchKeys, Resources.CzgDocumentTreeBuilder_ConsoleECK, ImgIndTree.ESKPIdx);
                }

                if (czgDocument.CzgConfig.IsRemoteControlRightSupported())
                    AddDocumentViewNode(management, CzgDocumentViewTypes2.ControlPermissionView, Resources.CzgDocumentTreeBuilder_Administration_of_management,
                        ImgIndTree.PropTreeIndex);
            }

            // The settlement cycle view is a root-level node that also acts as parent of the
            // telesignalling and telemetry views.
            if (czgDocument.CzgConfig.СontainsLapnuSettlementCycle())
            {
                var settlementCycladesForm = AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.SettlementCycleSettingsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Settlement_cycle, ImgIndTree.ProtectIndex);

                AddDocumentViewNode(settlementCycladesForm, CzgDocumentViewTypes2.TelealarmSignalView, Resources.CzgDocumentTreeBuilder_Telesignalization, ImgIndTree.PropTreeIndex);

                AddDocumentViewNode(settlementCycladesForm, CzgDocumentViewTypes2.TelemetrySignalView, Resources.CzgDocumentTreeBuilder_Telemetria, ImgIndTree.PropTreeIndex);
                
            }
            if (czgDocument.CzgConfig.GooseSupported())
            {
                // The user data model flag decides two things below: whether the stored parameter
                // can suppress the outgoing GOOSE view, and whether the dataset and report views
                // are shown.
                bool configSupportUserDataModel = czgDocument.CzgConfig.ConfigSupportUserDataModel();
                bool iec61850ModelUserDataEnabled = false;
                if (configSupportUserDataModel)
                {
                    var additionalParameters = czgDocument.CzgConfig.EthernetProtocols.Iec61850?.AdditionalParameters;
                    // Only the parameter at position 10 is read, and only when the list has more
                    // than 10 entries. bool.TryParse leaves the flag false on null or unparsable
                    // text. For example, a Value that stringifies to "True" sets it, while "1"
                    // does not.
                    if (additionalParameters != null && additionalParameters.Count > 10)
                    {
                        bool.TryParse(additionalParameters[10].Value?.ToString(), out iec61850ModelUserDataEnabled);
                    }
                }

                
                
                var iec61850Form = AddMainDocumentViewNode(documentNode, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_IEC61850, ImgIndTree.IEC61850Idx);
                // The IEC 61850 protocol entry is looked up once for each named parameter. Both
                // lookups yield null when no protocol has IsIec61850 set or the named parameter is
                // absent.
                var tmpEP = czgDocument.CzgConfig.EthernetProtocols.FirstOrDefault(p => p.IsIec61850);
                var const_1_0 = tmpEP?.AdditionalParameters?.FirstOrDefault(p => p.Name.Equals("EthernetProtocols_61850_0"));

                tmpEP = czgDocument.CzgConfig.EthernetProtocols.FirstOrDefault(p => p.IsIec61850);
                var const_1_1 = tmpEP?.AdditionalParameters?.FirstOrDefault(p => p.Name.Equals("EthernetProtocols_61850_1"));
                if (!iec61850ModelUserDataEnabled)
                {
                    if ((const_1_0 != null && (bool)const_1_0.Value) || version < (Version.CZGVersion)"4.5.1.1")
                    {
                        AddDocumentViewNode(iec61850Form, CzgDocumentViewTypes2.Iec61850OutGooseSettingsView,
                            ImgIndTree.iec61850OutGOOSEIdx);
                    }
                    
                }
                
                
                // Incoming GOOSE uses the same version rule with the second parameter, but it does
                // not depend on the user data flag.
                if (version < (Version.CZGVersion)"4.5.1.1" || (const_1_1 != null && (bool)const_1_1.Value))
                {
                    AddDocumentViewNode(iec61850Form, CzgDocumentViewTypes2.Iec61850InGooseSettingsView,
                        ImgIndTree.iec61850InGOOSEIdx);
                }

                // The dataset and report block views appear only for configurations whose model is
                // not user-defined.
                if (!configSupportUserDataModel)
                {
                    AddDocumentViewNode(iec61850Form, CzgDocumentViewTypes2.Iec61850DataSetView, ImgIndTree.iec61850DataSetIdx);

                    //отчёт
                    AddDocumentViewNode(iec61850Form, CzgDocumentViewTypes2.Iec61850ReportBlockView,
                        ImgIndTree.registratorIdx);
                }

                if ((version >= (Version.CZGVersion)"4.5.0.9" && version < (Version.CZGVersion)"5.0.0.0") ||
                    version >= (Version.CZGVersion)"5.0.0.2")
                {
                    // This reads the same position-10 parameter through ElementAtOrDefault, which
                    // yields null instead of throwing when the list is shorter. The CID model
                    // editor appears only when the text parses to true.
                    var overStandardDimension = bool.TryParse(czgDocument.CzgConfig.EthernetProtocols.Iec61850?.AdditionalParameters.ElementAtOrDefault(10)?.Value?.ToString(), out bool standardDimension) && standardDimension;
                    if (overStandardDimension)
                        AddDocumentViewNode(iec61850Form, CzgDocumentViewTypes2.CidModelEditorForm, ImgIndTree.registratorIdx);

                    if (version >= (Version.CZGVersion)"4.5.1.1" ||
                        czgDocument.CzgConfig.EthernetProtocols.Any(p => p.IsIec61850MMS))
                    {
                        AddDocumentViewNode(iec61850Form, CzgDocumentViewTypes2.MMSClientSettingsFormType, ImgIndTree.registratorIdx);
                    }
                }
                else
                {
                    if (version >= (Version.CZGVersion)"4.5.0.7")
                    {
                        AddDocumentViewNode(iec61850Form, CzgDocumentViewTypes2.Iec61850NodesView, ImgIndTree.registratorIdx);
                    }
                }

                if (czgDocument.CzgConfig.IsEnableInputSvUiVersion())
                {
                    // SV inputs need both the UI version check and at least one CzgSvBlock in the
                    // block list.
                    if (czgDocument.CzgConfig.BlockList.Any(x => x is CzgSvBlock))
                    {
                        AddDocumentViewNode(iec61850Form, CzgDocumentViewTypes2.SVInputsView, ImgIndTree.registratorIdx);
                    }
                }
            }

            // The Modbus client, IEC 104 client and IEC 104 server nodes are root-level siblings
            // added in this order. The client also requires a configured client entry, not just
            // support.
            if (czgDocument.CzgConfig.ModbusClientSupported())
            {
                AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.ModbusClientsView, Resources.CzgDocumentTreeBuilder_ModbusClient, ImgIndTree.ModbusClientTreeIndex);
            }

            if (czgDocument.CzgConfig.ClientProtocolIec104Supported() && czgDocument.CzgConfig.EthernetProtocols.Iec104ClientIsPresent)
            {
                AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.ProtocolIec104ClientView, Resources.CzgDocumentTreeBuilder_ProtocolIec104_Client, ImgIndTree.Iec104Idx);
            }

            if (czgDocument.CzgConfig.Iec104ServerSupported())
            {
                AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.Iec60870_5_104Server, Resources.Iec104S_TreeItem, ImgIndTree.Iec104ServerIdx);
            }

            if (version >= (Version.CZGVersion)"4.5.0.3")
            {
                var calcMeasNode = AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.CalculatedMeasuringsView_4_5_0_3, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Вычисляемые_величины, ImgIndTree.MeasurementsIdx);
                // Создаем вкладку
                if (czgDocument.CzgConfig.IsUserDataEnabled())
                {
                    AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.UserDataView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Пользовательские_данные, ImgIndTree.UserDataErrorIndex);
                }

                // The variable table is shown when any serial protocol is an IEC 103 master, and
                // an empty protocol list gives false.
                var varTabList = czgDocument.CzgConfig.SerialProtocols.Any(_ => _.LzgProgramProtocol.IsIec103Master);
                if (varTabList)
                {
                    AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.VariableTableView, ImgIndTree.VariableTableViewIndex);     
                }
                

                if (version >= (Version.CZGVersion)"4.5.0.4")
                {
                    // The calculated measurings settings form is a child of the calculated
                    // measurings node, not a root sibling.
                    AddDocumentViewNode(calcMeasNode, CzgDocumentViewTypes2.CalculatedMeasuringsSettingsForm, Resources.CzgDocumentTreeBuilder_CalcMeasSettings, ImgIndTree.MeasSettingsIndex);
                }
            }
            else
            {
                // Older versions get the earlier calculated measurings view type under the same
                // caption.
                AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.CalculatedMeasuringsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Вычисляемые_величины, ImgIndTree.MeasurementsIdx);
            }

            // Electricity metering needs the feature enabled and also a protect whose base name
            // equals the metering protect name.
            if (czgDocument.CzgConfig.ElectricityMeteringEnabled() && czgDocument.CzgConfig.ProtectList.Any(p => p.LzgProtect.BaseProtectName == CZGLib.Features.ElectricityMeteringProtectName))
            {
                AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.ElectricityMeter, Resources.ElectricityMetering, ImgIndTree.EnergeticIndex);
            }

            if (czgDocument.CzgConfig.MeasurementLoggerEnabled())
            {
                // The measurement logger is appended to the logic group late, so it follows the
                // registrator and oscillography entries added earlier.
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.MeasurementLoggerForm, Resources.RL_RegistrarMeasurements, ImgIndTree.registratorIdx);
            }

            // The UPASK path wins only when the client is UPASK, UPASK is supported and
            // DIUSupported is false. Otherwise the HFPP path below is tried.
            if (czgDocument.CzgConfig.UpaskSupported() && czgDocument.CzgConfig.Client.IsUPASK && !czgDocument.CzgConfig.DIUSupported())
            {
                AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.UpaskSettingsForm, Resources.CzgDocumentTreeBuilder_Tranciever, ImgInd.ImgIdxTXTree.UpaskSettings);
            }
            else
            {
                if (czgDocument.CzgConfig.HFPPSupported())
                {
                    bool hasTransceiver = czgDocument.CzgConfig.BlockList.TransceiverBlock != null;
                    bool hasDigitalProcess = czgDocument.CzgConfig.BlockList.DigitalProcessBlock != null;
                    bool hasLineInterface = czgDocument.CzgConfig.BlockList.LineInterfaceBlock != null;

                    if (hasDigitalProcess || hasTransceiver)
                    {
                        // The form type depends on which blocks exist. A transceiver block selects
                        // UpaskSettingsForm, while a digital process block alone selects
                        // DigitalProcessSettingsForm, and both blocks together still select
                        // UpaskSettingsForm.
                        AddDocumentViewNode(documentNode, !hasTransceiver ? CzgDocumentViewTypes2.DigitalProcessSettingsForm : CzgDocumentViewTypes2.UpaskSettingsForm, Resources.CzgDocumentTreeBuilder_DigitalTranciever,
                            ImgInd.ImgIdxTXTree.DigitalProcessSettings);
                    }

                    //Добавляем отдельно интерфейсное устройство
                    bool hasIU = hasLineInterface && czgDocument.CzgConfig.Client.IsDigitalInterfaceUnit;

                    // The line interface node is added only when a line interface block exists and
                    // the client is a digital interface unit. It is a separate root node next to
                    // the transceiver one.
                    if (hasIU)
                    {
                        
                        AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.LineInterfaceForm, Resources.CzgDocumentTreeBuilder_Tranciever_CS, ImgInd.ImgIdxTXTree.DigitalProcessSettings);
                    }
                }
            }


            // The functions index view is limited to the SBN and SBND licenses.
            if (czgDocument.License == CzgGeneratorLicense.SBN || czgDocument.License == CzgGeneratorLicense.SBND)
                AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.FunctionIndexSettingsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_FunctionsIndex, ImgIndTree.PropTreeIndex);

            // Configuration properties and the project startup view close the root list.
            // OnConfigChanged inserts the UPASK node before the configuration properties node to
            // keep this ordering.
            AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.CZGConfigPropertiesView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Параметры_конфигурации, ImgIndTree.PropTreeIndex);
            AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.CzgStartupView, Resources.About_Project, ImgIndTree.ProgramIndex);

            // Setting-group differences make sense only with more than one group. OnConfigChanged
            // adds or removes this node as SettingsGroupCount crosses 1.
            if (version >= (Version.CZGVersion)"4.5.0.7" && czgDocument.CzgConfig.SettingsGroupCount > 1)
            {
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.DifferenceSettingsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Differences_in_setting_groups, ImgIndTree.MatrixIndex);
            }

            if (version >= (Version.CZGVersion)"4.5.1.1" && czgDocument.CzgConfig.SerialProtocols.Any(p => p.LzgProgramProtocol.IsDDTSensor))
            {
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes2.DDTSensorsView, Resources.CzgDocumentTreeBuilder_Configuring_polling_of_DDT_sensors, ImgIndTree.MatrixIndex);
            }
        }

        /// <summary>
        /// Searches depth-first, checking a node before its children in collection order, and
        /// returns the first node whose tag equals a ViewType built from the given type, or null.
        /// </summary>
        private static TreeNode FindByType(TreeNode node, Type type)
        {
            if (node == null)
                return null;

            // Tags that are not a ViewType, such as the caption strings on groups and the document
            // on the root, are compared as default(ViewType).
            var vt = node.Tag is ViewType ? (ViewType)node.Tag : default(ViewType);
            if (vt == new ViewType(type))
                return node;
            foreach (TreeNode n in node.Nodes)
            {
                var nd = FindByType(n, type);
                if (nd != null)
                    return nd;
            }
            return null;
        }

        public static void OnConfigChanged(CzgDocument2 czgDocument, TreeNode documentNode)
        {
            if (czgDocument.CzgConfig.CzgVersion < (Version.CZGVersion)"4.5.0.6" || documentNode == null)
                return;

            // The same image is reused below for a re-added LineInterfaceForm node.
            const int imgIndex = ImgInd.ImgIdxTXTree.UpaskSettings;

            var usNode = FindByType(documentNode, CzgDocumentViewTypes2.UpaskSettingsForm);
            // This condition is stricter than the one used when building: it also requires the
            // Sybenor license and a transceiver block, so a node shown at build time can be
            // removed here.
            bool hasTransceiver = czgDocument.License == CzgGeneratorLicense.Sybenor && czgDocument.CzgConfig.Client.IsUPASK && czgDocument.CzgConfig.UpaskSupported() && czgDocument.CzgConfig.BlockList.TransceiverBlock != null;
            if (hasTransceiver)
            {
                // The node is inserted at the position of the configuration properties node, or
                // appended when that node is absent. For example, with properties at index 5 the
                // new node takes index 5 and properties move to 6.
                if (usNode == null)
                {
                    var cfgProp = FindByType(documentNode, CzgDocumentViewTypes2.CZGConfigPropertiesView);
                    int propIndex = cfgProp == null ? documentNode.Nodes.Count : cfgProp.Index;
                    // Passing a null parent makes the helper return a detached node, which Insert
                    // then places at the computed position.
                    documentNode.Nodes.Insert(propIndex, AddDocumentViewNode(null, CzgDocumentViewTypes2.UpaskSettingsForm, Resources.CzgDocumentTreeBuilder_Tranciever, imgIndex));
                }
            }
            else if (usNode?.Parent != null)
            {
                // Remove detaches the node from whichever parent it has, which is why the Parent
                // null check guards it.
                usNode.Remove();
            }

            // The usNode variable is reused for each view type in turn, and each block re-runs
            // FindByType, so earlier changes are seen by later lookups.
            usNode = FindByType(documentNode, CzgDocumentViewTypes2.ElectronicKeysControlsView);

            // Unlike the builder, this test checks IndicationBlock for null and then reads
            // LzgBlock directly. The two alternatives match the builder's if and else-if joined by
            // OR.
            if ((czgDocument.CzgConfig.CzgVersion >= (Version.CZGVersion)"4.5.0.7" && czgDocument.CzgConfig.BlockList.IndicationBlock != null && czgDocument.CzgConfig.BlockList.IndicationBlock.LzgBlock.OperationalKey != 0 && czgDocument.CzgConfig.ElectronicKeysSettings.ElectronicKeyList.Any())
                || (czgDocument.CzgConfig.ECKPasswordSupported() && czgDocument.CzgConfig.BlockList.ESwitchKeysBlocksLcd?.Any() == true))
            {
                // The electronic key nodes are re-added under the SwitchControlsView node's
                // parent, the management group. Without a switch controls node, nothing is added.
                var switches = FindByType(documentNode, CzgDocumentViewTypes2.SwitchControlsView);
                if (usNode == null && switches != null)
                    AddDocumentViewNode(switches.Parent, CzgDocumentViewTypes2.ElectronicKeysControlsView, Resources.CzgDocumentTreeBuilder_EKC, ImgIndTree.ESKPIdx);
            }
            else if (usNode != null)
                documentNode.Nodes.Remove(usNode);

            usNode = FindByType(documentNode, CzgDocumentViewTypes2.WaveFaultLocation);
            if (czgDocument.CzgConfig.VisibleOMPSupported())
            {
                // WaveFaultLocation is re-added under the parent of the LogicViewType node. Trees
                // built with the fast/slow logic split have no such node, so nothing is added for
                // them.
                var logic = FindByType(documentNode, CzgDocumentViewTypes2.LogicViewType);
                if (usNode == null && logic != null)
                    AddDocumentViewNode(logic.Parent, CzgDocumentViewTypes2.WaveFaultLocation, Resources.WaveFaultLocation, ImgIndTree.registratorIdx);
            }
            else if (usNode != null)
                documentNode.Nodes.Remove(usNode);

            usNode = FindByType(documentNode, CzgDocumentViewTypes2.ESwitchKeys);
            if (czgDocument.CzgConfig.ECKSupported() && czgDocument.CzgConfig.BlockList.ESwitchKeysBlocksNotLcd?.Any() == true)
            {
                var switches = FindByType(documentNode, CzgDocumentViewTypes2.SwitchControlsView);
                if (usNode == null && switches != null)
                    AddDocumentViewNode(switches.Parent, CzgDocumentViewTypes2.ESwitchKeys, Resources.CzgDocumentTreeBuilder_ConsoleECK, ImgIndTree.ESKPIdx);
            }
            else if (usNode != null)
                documentNode.Nodes.Remove(usNode);

            var ds = FindByType(documentNode, CzgDocumentViewTypes2.DifferenceSettingsView);
            if (czgDocument.CzgConfig.CzgVersion >= (Version.CZGVersion)"4.5.0.7")
            {
                if (ds != null && czgDocument.CzgConfig.SettingsGroupCount <= 1)
                {
                    documentNode.Nodes.Remove(ds);
                    // After the node is removed, any opened view for the same ViewType is looked
                    // up through its tag and closed, so no view stays open without a tree entry.
                    var view = czgDocument.GetOpenedDocumentView((ViewType)ds.Tag);
                    view?.Close();
                }
                if (ds == null && czgDocument.CzgConfig.SettingsGroupCount > 1)
                {
                    // The node is re-added under the logic group, found as the ProtectsView node's
                    // parent. It goes at the end of that group's children, not at its build-time
                    // position.
                    var protects = FindByType(documentNode, CzgDocumentViewTypes2.ProtectsView);
                    if (protects != null)
                        AddDocumentViewNode(protects.Parent, CzgDocumentViewTypes2.DifferenceSettingsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Differences_in_setting_groups, ImgIndTree.MatrixIndex);
                }
            }
            // The digital process form is only removed here when its block disappears. It is never
            // added back by this method.
            usNode = FindByType(documentNode, CzgDocumentViewTypes2.DigitalProcessSettingsForm);
            bool hasDp = czgDocument.CzgConfig.BlockList.DigitalProcessBlock != null;
            if (usNode != null && !hasDp)
                documentNode.Nodes.Remove(usNode);

            usNode = FindByType(documentNode, CzgDocumentViewTypes2.LineInterfaceForm);
            bool hasIU = czgDocument.CzgConfig.BlockList.LineInterfaceBlock != null;
            // A re-added line interface node goes at the end of the root's children, after
            // configuration properties and the startup view.
            if (czgDocument.CzgConfig.Client.IsDigitalInterfaceUnit && hasIU)
            {
                if (usNode == null)
                    AddDocumentViewNode(documentNode, CzgDocumentViewTypes2.LineInterfaceForm, Resources.CzgDocumentTreeBuilder_Tranciever_CS, imgIndex);
            }
            else if (usNode != null)
                documentNode.Nodes.Remove(usNode);

        }

        /// <summary>
        /// Построить дерево документа.
        /// </summary>
        /// <param name="czgDocument">Документ, для которого строится дерево.</param>
        /// <param name="documentNode">В это дерево добавляются элементы.</param>
        private static void BuildDocumentTree(CzgDocument czgDocument, TreeNode documentNode)
        {
            // The CZG entry of the Versions collection gates every optional view of the first
            // format.
            var cfgVersion = czgDocument.CzgConfig.Versions[Version.CZGVersionType.CZG];
            var hdBranch = AddMainDocumentViewNode(documentNode, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Апаратная_часть, ImgIndTree.CabinetIndex);
            AddDocumentViewNode(hdBranch, CzgDocumentViewTypes.BlocksView, ImgIndTree.PanelIndex);
            var lic = czgDocument.License;
            // Kadry2 gets the detailed hardware list, with several views gated by version. Every
            // other license gets only the vectors and ADC channels views.
            if (lic == CzgGeneratorLicense.Kadry2)
            {
                if (cfgVersion >= (Version.CZGVersion)"4.0.5.0")
                    AddDocumentViewNode(hdBranch, CzgDocumentViewTypes.ShkafDigitalOutputsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Цифровые_выходы_шкафа, ImgIndTree.PanelIndex);
                AddDocumentViewNode(hdBranch, CzgDocumentViewTypes.ChainsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Цепи_и_Векторы, ImgIndTree.ParamsIndex);

                if (cfgVersion >= (Version.CZGVersion)"4.0.5.0")
                    AddDocumentViewNode(hdBranch, CzgDocumentViewTypes.AnalogInputTerminalsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Клеммник_аналоговых_входов, ImgIndTree.ParamsIndex);

                AddDocumentViewNode(hdBranch, CzgDocumentViewTypes.ADCChannelsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Каналы_АЦП, ImgIndTree.ParamsIndex);
                if (cfgVersion >= (Version.CZGVersion)"4.0.1.3")
                    AddDocumentViewNode(hdBranch, CzgDocumentViewTypes.ReceptCircuitsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Приёмные_цепи, ImgIndTree.SwitchesIndex);
                if (cfgVersion >= (Version.CZGVersion)"4.0.3.0")
                    AddDocumentViewNode(hdBranch, CzgDocumentViewTypes.SwitchResourceView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Коммутационный_ресурс, ImgIndTree.CloseSwitchPowerIndex);
            }
            else
            {
                AddDocumentViewNode(hdBranch, CzgDocumentViewTypes.ArmVectorsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTreeInLimitedMode_Вектора, ImgIndTree.ParamsIndex);
                AddDocumentViewNode(hdBranch, CzgDocumentViewTypes.ADCChannelsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Каналы_АЦП, ImgIndTree.ParamsIndex);
            }

            var lgBranch = AddMainDocumentViewNode(documentNode, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Логическая_часть, ImgIndTree.CabinetIndex);
            // The protects view type depends on the license: Kadry2 uses ProtectsView, and the
            // rest use ArmProtectsView.
            AddDocumentViewNode(lgBranch, lic != CzgGeneratorLicense.Kadry2 ? CzgDocumentViewTypes.ArmProtectsView : CzgDocumentViewTypes.ProtectsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Защиты, ImgIndTree.ProtectIndex);
            var logic = AddDocumentViewNode(lgBranch, CzgDocumentViewTypes.LogicViewType, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Логика, ImgIndTree.ParamsIndex);
            // The delay times list hangs under the logic view node.
            AddDocumentViewNode(logic, CzgDocumentViewTypes.DTListView, ImgIndTree.DelayTimeIndex);

            if (czgDocument.CzgConfig.Versions[Version.CZGVersionType.CZG] >= (Version.CZGVersion)"4.0.3.0")
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes.ProgramLiningsView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Программные_накладки, ImgIndTree.ImosOverIndex);
            AddDocumentViewNode(lgBranch, CzgDocumentViewTypes.MatrixView, ImgIndTree.MatrixIndex);
            if (cfgVersion >= (Version.CZGVersion)"4.0.2.0")
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes.MatrixOffView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Матрица_отключения, ImgIndTree.MatrixIndex);
            if (cfgVersion >= (Version.CZGVersion)"4.0.1.2")
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes.RegistratorView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Регистратор, ImgIndTree.registratorIdx);
            AddDocumentViewNode(lgBranch, CzgDocumentViewTypes.OscillographyView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Осциллографирование, ImgIndTree.registratorIdx);
            if (cfgVersion >= (Version.CZGVersion)"5.0.0.2")
                AddDocumentViewNode(lgBranch, CzgDocumentViewTypes.OscillographyView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Registrator_pcap, ImgIndTree.registratorIdx);

            // Configuration properties is the last root node in this format too.
            AddDocumentViewNode(documentNode, CzgDocumentViewTypes.CZGConfigPropertiesView, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Параметры_конфигурации, ImgIndTree.PropTreeIndex);
        }

        /// <summary>
        /// Создать узел дерева документа.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <returns>Узел в дереве.</returns>
        private static TreeNode CreateDocumentTreeNode(ICzgDocument document)
        {
            // Path.GetFileName returns null for a null path, and the coalescing operator then
            // gives an empty caption. The document itself is the tag, so FindByType treats the
            // root as non-matching.
            return new TreeNode
            {
                Text = System.IO.Path.GetFileName(document.FileName) ?? string.Empty,
                Tag = document,
                ImageIndex = 19,
                SelectedImageIndex = 19
            };
        }

        /// <summary>
        /// Создать подчиненный элемент дерева документа.
        /// </summary>
        /// <param name="trNParent">Узел родитель</param>
        /// <param name="docViewType">Тип документа</param>
        /// <param name="docViewName">Имя документа</param>
        /// <returns>Подчиненный элемент дерева документа</returns>
        private static TreeNode AddDocumentViewNode(TreeNode trNParent, Type docViewType, string docViewName, int imgIndex)
        {
            // The caption is passed both into the ViewType and to Text. Text is assigned again
            // because a null parent yields a node created without text.
            var node = AddDocumentViewNode(trNParent, new ViewType(docViewType, docViewName), imgIndex);
            node.Text = docViewName;
            return node;
        }

        /// <summary>
        /// Создать подчиненный элемент дерева документа.
        /// </summary>
        /// <param name="trNParent">Узел родитель</param>
        /// <param name="docViewType">Тип документа</param>
        /// <returns>Подчиненный элемент дерева документа</returns>
        private static TreeNode AddDocumentViewNode(TreeNode trNParent, ViewType docViewType, int imgIndex)
        {
            // With a null parent the node is created detached with empty text. Otherwise Nodes.Add
            // attaches it at the end of the parent's children, captioned by ViewName.
            var node = trNParent == null ? new TreeNode() : trNParent.Nodes.Add(docViewType.ViewName);
            node.Tag = docViewType;
            node.ImageIndex = imgIndex;
            node.SelectedImageIndex = imgIndex;
            return node;
        }

        /// <summary>
        /// Создать элемент дерева документа, содержащий подчиненные
        /// </summary>
        /// <param name="trNParent">Узел родитель</param>
        /// <param name="keyAndTextAndTag">Текст, ключ и tag</param>
        /// <returns>Узел, содержащий подчиненные</returns>
        private static TreeNode AddMainDocumentViewNode(TreeNode trNParent, string keyAndTextAndTag, int imgIndex)
        {
            // Nodes.Add with key and text sets the node's Name to the caption, so the group can be
            // found by key in its parent's collection. The tag is the same caption string.
            var node = trNParent == null ? new TreeNode() : trNParent.Nodes.Add(keyAndTextAndTag, keyAndTextAndTag);
            node.Tag = keyAndTextAndTag;
            node.ImageIndex = imgIndex;
            node.SelectedImageIndex = imgIndex;
            return node;
        }

        /// <summary>
        /// Перечисление возможных операция с документом, приводящих к изменению структуры дерева документа.
        /// </summary>
        public enum DocumentInfo
        {
            /// <summary>
            /// Создан новый документ.
            /// </summary>
            NewDocument,

            /// <summary>
            /// Файл открыт.
            /// </summary>
            OpenDocument,

            /// <summary>
            /// Необходимо перестроение дерева(например, используется устаревший документ конфигурации).
            /// </summary>
            RebuildTree,

            /// <summary>
            /// Файл закрыт.
            /// </summary>
            CloseDocument
        }
    }
}
