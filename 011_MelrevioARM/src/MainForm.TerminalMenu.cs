/*
 * Builds the navigation tree for each terminal once its configuration has loaded, and hands the
 * resulting form list back to the terminal. For an E3 terminal, the chosen XML menu is first
 * filtered by the user's rights in FormAllowsModes, by the ASU whitelist and by the oscillogram
 * folder. Empty groups are then dropped, and the XML is exported to a TreeNode that goes into
 * treeViewTerminalMenu. A second pass on the tree removes forms by work mode, configuration format
 * and version, licence, host type and offline state. The forms left become actTerm.TermForms, and
 * the active terminal's form modes are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Resources;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Common.AntiFlickerControls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGForms;
using Melrevio.ARMForms;
using Melrevio.Archiver;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Terminals;
using Melrevio.UUtils;
using Melrevio.Licensing;
using WeifenLuo.WinFormsUI.Docking;
using Crad.Windows.Forms.Actions;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib.Debug;
using System.Security.Cryptography;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;
using CommonResources = Melrevio.Common.Properties.Resources;

namespace Melrevio.ARM
{
    /// <summary>
    /// Главная форма ARM'а
    /// </summary>
    public sealed partial class MainForm : Form, ISettingsSupport, ICommandSubscriber
    {
        /// <summary>
        /// Builds the navigation menu for a terminal whose configuration has just loaded. E3
        /// terminals get a tree filtered from the XML menu; E1 terminals get a fixed three-node
        /// tree. The terminal count label is refreshed in every case, including terminals of
        /// neither kind.
        /// </summary>
        private void ApplicationCore_ConfigLoadedHandler(object sender, BaseTerminal term)
        {
            // Everything in this branch applies to E3 terminals only, including the TermStateNode,
            // demo status and write-enable steps that follow the menu block.
            if (term is TerminalE3.Terminal actTerm)
            {
                DebugManager.AppendDebugMessageWithLevel(CommonResources.Melrevio_ARM_Debug_MenuLoading, DebugLevel.Info);

                if (actTerm.TerminalState != null)
                {
                    // Both handlers are attached only when TerminalState exists, although
                    // DayDspTimeChangeHandler belongs to the terminal itself.
                    actTerm.DayDspTimeChangeHandler += DayDspTime_ChangeHandler;
                    actTerm.TerminalState.OscStateChangeHandler += TerminalState_OscStateChangeHandler;
                }

                XmlGroup xmlMenuGroup = new XmlGroup(string.Empty, -1);

                // The menu whose ID equals the saved Settings.Default.Menu is preferred, and
                // otherwise the first menu of the user's list is used. An empty list yields null,
                // and then nothing is loaded. FormAllowsModes must already be set, which
                // HandleResponse does on AuthorizationAllowed.
                var menu = FormAllowsModes.MenuList.FirstOrDefault(x => x.ID == Settings.Default.Menu)
                           ?? FormAllowsModes.MenuList.FirstOrDefault();

                if (menu != null)
                {
                    XmlDocument docMenu = new XmlDocument();
                    // CurrentLanguageMenu must hold well-formed XML. Otherwise XmlDocument.LoadXml
                    // throws XmlException, which leaves this handler before any node is added.
                    docMenu.LoadXml(menu.CurrentLanguageMenu);
                    xmlMenuGroup.LoadFromDocument(docMenu);
                }

                // All of the filtering, tree building, TermForms and m_UsualUser work runs only
                // when the loaded group has a non-empty Name. Otherwise this terminal gets no menu
                // node.
                if (!string.IsNullOrEmpty(xmlMenuGroup.Name))
                {
                    //создаём дерево
                    List<XmlForm> xmlMenuForms = new List<XmlForm>();
                    // Each entry GetXmlForms puts in the list is also a node inside xmlMenuGroup,
                    // which is why the removals below act on both.
                    GetXmlForms(ref xmlMenuForms, xmlMenuGroup);

                    Dictionary<XmlCommon, FormMode> xmlMenuFormModes = new Dictionary<XmlCommon, FormMode>();

                    int i = 0;
                    // someFormMode starts from m_UsualUser, so a user already marked restricted
                    // stays restricted for this terminal even if no form is hidden.
                    bool someFormMode = m_UsualUser;

                    // Index-driven loop because entries are removed while walking the list. After
                    // a removal, i is stepped back so that the following i++ lands on the element
                    // that slid into the freed slot.
                    while (i < xmlMenuForms.Count)
                    {
                        TerminalForm menuFormType;
                        FormMode formMode;

                        // Enum.TryParse is case-sensitive and also accepts numeric text. A
                        // ClassName such as "7" therefore parses to the value 7, even when no
                        // named member has that value.
                        if (Enum.TryParse(xmlMenuForms[i].ClassName, out menuFormType))
                        {
                            // A form type missing from FormModes is treated as not permitted, not
                            // as fully allowed.
                            formMode = FormAllowsModes.FormModes.TryGetValue(menuFormType, out formMode) ? formMode : FormMode.None;

                            //скрытие меню осциллограммы, если нет осциллограмм
                            var oscillationFolder = new DirectoryInfo(actTerm.FullTerminalOscillDir);
                            // Demo terminals always keep the oscillogram entry. Other modes drop
                            // it when the folder is missing or has no files matching "*.a*" or
                            // "*.o*".
                            if (actTerm.WorkMode != TerminalE3.TerminalWorkMode.eDemo && menuFormType == TerminalForm.eOsc)
                            {
                                if (!oscillationFolder.Exists || !(oscillationFolder.GetFiles("*.a*").Any() || oscillationFolder.GetFiles("*.o*").Any()))
                                {
                                    // The folder is checked only while this menu is being built.
                                    // Oscillograms that appear later do not bring the entry back
                                    // until this handler runs again.
                                    formMode = FormMode.None;
                                }
                            }
                        }
                        else
                        {
                            // Menu entries whose ClassName does not parse to a TerminalForm are
                            // always dropped, whatever the host mode.
                            menuFormType = TerminalForm.None;
                            formMode = FormMode.None;
                        }

                        //в режиме АСУ оставляем только разрешённые формы
                        if (HostApplicationType == HostApplicationType.eAsu)
                        {
                            // In ASU host mode this whitelist overrides rights. Even a permitted
                            // form is hidden unless it is one of these four types.
                            TerminalForm[] enabledForms = new[] { TerminalForm.eOsc, TerminalForm.eExplorerTree, TerminalForm.eSoe, TerminalForm.eIndexDat };
                            if (!enabledForms.Contains(menuFormType))
                            {
                                formMode = FormMode.None;
                            }
                        }

                        if (formMode == FormMode.None)
                        {
                            // The node is detached from the XML tree first and then from the local
                            // list. Both must happen, or the form would stay in the exported menu.
                            xmlMenuForms[i].Remove();
                            xmlMenuForms.Remove(xmlMenuForms[i]);
                            i--;
                            // Any hidden form marks the user as restricted. This feeds m_UsualUser
                            // after the tree is built, and once m_UsualUser is true it is never
                            // reset here.
                            someFormMode = true;
                        }
                        else
                        {
                            // Only surviving XML forms get a mode. SetMenuFormProps later reads
                            // this map to decorate the exported tree nodes.
                            xmlMenuFormModes.Add(xmlMenuForms[i], formMode);
                        }

                        i++;
                    }

                    // Write access can only be narrowed here, never granted. It becomes false if
                    // either the terminal or the user's rights forbid it.
                    actTerm.WriteEnabled = actTerm.WriteEnabled && FormAllowsModes.WriteEnabled;

                    //убираем пустые группы
                    List<XmlGroup> emptyXmlMenuGroups = new List<XmlGroup>();
                    // Empty groups are collected only after the form filter, so groups emptied by
                    // rights or the ASU whitelist are caught as well.
                    GetEmptyXmlGroups(ref emptyXmlMenuGroups, xmlMenuGroup);

                    i = 0;
                    // i stays 0 and each pass removes element 0, so the loop ends only when the
                    // list is empty. Adding any `continue` without a removal would make it spin
                    // forever.
                    while (i < emptyXmlMenuGroups.Count)
                    {
                        emptyXmlMenuGroups[i].Remove();
                        emptyXmlMenuGroups.Remove(emptyXmlMenuGroups[i]);
                        // Dropping a group counts as a restriction for m_UsualUser, just as hiding
                        // a form does, even if the group was empty in the XML itself.
                        someFormMode = true;
                    }

                    // Export turns the filtered XML group into a WinForms TreeNode. A null result
                    // means no root node is added below.
                    TreeNode treeNode = xmlMenuGroup.Export();

                    if (treeNode != null)
                    {
                        // The exported root is shown under the terminal caption, not under the XML
                        // group name.
                        treeNode.Text = actTerm.GetCaption();
                        // Nodes are added through InvokeControlAction because this handler may run
                        // off the UI thread. Later RemoveFormFromTreeNode calls then edit a node
                        // that is already in the tree.
                        SetMenuFormProps(ref xmlMenuFormModes, treeNode);

                        // The root's Tag is replaced after SetMenuFormProps, so the root itself
                        // carries FormMode.None and a reference to the terminal.
                        treeNode.Tag = new ARMMenuInfo(treeNode.Tag as XmlCommon, FormMode.None, actTerm);

                        // This is the only place the E3 root is added. The pruning delegate that
                        // follows edits this node while it is already in treeViewTerminalMenu.
                        ControlUtils.InvokeControlAction(treeViewTerminalMenu, tree =>
                        {
                            tree.BeginUpdate();
                            tree.Nodes.Add(treeNode);
                            tree.EndUpdate();
                        });
                    }

                    ControlUtils.InvokeControlAction(treeViewTerminalMenu, tree =>
                    {
                    // Mini-logic work mode uses its own pruning, and none of the format-based
                    // rules below apply to it.
                    if (actTerm.WorkMode == TerminalE3.TerminalWorkMode.eMiniLogic)
                    {
                        DeleteNodesForIncorrectConfiguration(actTerm);
                    }
                    else if ( actTerm.Config != null && actTerm.Config.Versions[CZGVersionType.CZG] < (CZGVersion)@"4.1.0.0")
                    {
                        //для версий 4.* и 3.* вырезать вкладки! (в i_82.htm из настроек, информация в файле ekraasu.czg, минилокики onLogic.czg)

                        RemoveFormFromTreeNode(treeNode, TerminalForm.eMtz3);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eMtz4);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eTz);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eZdz);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePo);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eMirror);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOutput);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eMirror);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eErrorLog);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eSdtu);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eFaultInfo);
                        // In this path, a mini-logic configuration type also loses both automation
                        // logic forms, whatever its chains.
                        if (actTerm.Config.ConfigType == CzgConfigType.eMiniLogic)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationLogic);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationLogicList);
                        }

                        if (actTerm.Config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)@"4.0.3.0"
                            || actTerm.Config81.SwitchList == null || actTerm.Config81.SwitchList.Count <= 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eSwitchLogicList);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.ePhases);
                        }

                        if (actTerm.Config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)@"4.0.3.0" ||
                            actTerm.Config81.ProgramLinings == null || actTerm.Config81.ProgramLinings.Count <= 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eProgramLinings);
                        }

                        // External passive signals need an eExtInput range in the terminal's
                        // memory map.
                        if (actTerm.MemMapManager[MemMapRange.eExtInput] == null)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eExtPassiveSignals);
                        }

                        // Without automation chains, every chain-driven form is hidden together,
                        // including the oscillogram browser and tuning oscillograms.
                        if (actTerm.Config81.ChainList == null || actTerm.Config81.ChainList.Count == 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationGroups);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscForTuning);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationLogic);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationLogicList);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscBrowser);
                        }

                        // The protection forms and the mirror form need at least one entry in
                        // ProtectList.
                        if (actTerm.Config81.ProtectList == null || actTerm.Config81.ProtectList.Count == 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eProtect1);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eProtect2);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eMirror);
                        }

                        // eDT needs a non-empty DTList.
                        if (actTerm.Config81.DTList == null || actTerm.Config81.DTList.Count == 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eDT);
                        }

                        // Outside dynamic work mode these configuration forms are always removed.
                        if (actTerm.WorkMode != TerminalE3.TerminalWorkMode.eDyn) //из-за библиотеки dll
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eEndToEndSettings);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eConfigE3);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eConfigArchive);
                        }

                        // The licence's AllowExplorer flag gates the explorer tree here and again
                        // in the CzgConfig2 path.
                        if (!_licenseInfo.AllowExplorer)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eExplorerTree);
                        }

                        // These forms are removed unconditionally for pre-4.1 formats. The flag
                        // checks above for eExtPassiveSignals therefore have no visible effect
                        // here.
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eEventPassive); //вывод пассивных событий
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eScoperIRIG); //эмулятор IRIG-B
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOscilloscopeBSI); //осциллограф для БЭИ
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eExtPassiveSignals); //пассивные сигналы внешних контактов
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eErrorPrintCancelled); //запретить печать ошибок
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eDigDiscrets); //дискреты MA10
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOutputLogic); //логика выходных функций
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eCongigurableModule); //конфигурируемые модули
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eSetVFunction); //функция задания напряжения
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eCalcProcStatistics); //статистика нагрузки процессора
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOscGBeKStatistic); //статистика ГБЭК осциллограмм
                        if (actTerm.Config.ConfigType == CzgConfigType.eMiniLogic && actTerm.Config.Versions[CZGVersionType.CZG] < (CZGVersion)@"4.0.8.0")
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscSettings);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscAnalogsSettings); //настройки осциллограмм миниЛогики
                        }

                        // CheckCZGVersion gets the terminal's licence entry from TermInLicense and
                        // the cabinet measurands. Both calls use the same arguments, so the
                        // measurement and oscillogram class forms are kept or hidden together.
                        if (!CZGHelper.CheckCZGVersion(ApplicationCore.TermInLicense(actTerm), actTerm.Config81.CabinetMeasurands))
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eMeasTransClass); //класс точности измерений
                        }

                        if (!CZGHelper.CheckCZGVersion(ApplicationCore.TermInLicense(actTerm), actTerm.Config81.CabinetMeasurands))
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscClc); //класс точности осциллограмм
                        }

                        // The forms from here to the end of this path are hidden for every pre-4.1
                        // configuration, whatever its content.
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eSetpointRegsError); //вывод ошибок конфигурации уставок
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eIndexAddressesASDU); //индексы и адреса ASDU
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eDelPrepare); //настройки подготовки к удалению
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eHMI); //интерфейс оператора
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eHMIEditor); //интерфейс оператора
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePhasorDiagram); //векторная диаграмма
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eTransferFunctions); //функции передачи
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eAlarmsFunctions); //функции искры
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eAlarmsGroups); //группы вывода предупредительных сигналов

                        // Groups left empty by the removals above are pruned so no childless menu
                        // buttons remain.
                        RemoveEmptyGroupsFromTreeNode(treeNode);//удаление пустых кнопок
                    }
                    else if (actTerm.Config is CzgConfig2 config2)
                    {
                        // The CzgConfig2 path reads its lists straight from config2 without null
                        // checks. The switch forms need both switch phases and switches; for
                        // example, two switches with no switch phases still hides both.
                        if (config2.SwitchPhaseList.Count == 0 || config2.SwitchList.Count == 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eSwitchLogicList);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.ePhases);
                        }

                        // With merged switch resources, the phases form is hidden even when switch
                        // phases exist.
                        if (config2.SwitchControls.IsMergeSwitchResource)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.ePhases);
                        }

                        // Program linings and output logic are hidden for every CzgConfig2
                        // terminal.
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eProgramLinings);

                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOutputLogic);

                        if (actTerm.MemMapManager[MemMapRange.eExtInput] == null)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eExtPassiveSignals);
                        }

                        // The chain-driven forms follow the same rule as in the pre-4.1 path, but
                        // ChainList is read here without a null check.
                        if (config2.ChainList.Count == 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationGroups);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscForTuning);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationLogic);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationLogicList);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscBrowser);
                        }

                        if (config2.ProtectList.Count == 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eProtect1);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eProtect2);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eMirror);
                        }

                        // The IRIG-B emulator needs at least one block and code-library block
                        // index 52.
                        if (config2.BlockList.Count == 0 || !config2.LZGConfig.CodeLibMap.ContainsBlockWithIndex(52))
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eScoperIRIG);//эмулятор IRIG-B
                        }

                        // Without calculated measurings, error-print cancelling and the GBEK
                        // oscillogram statistics are hidden.
                        if (config2.CalculatedMeasuringList.Count == 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eErrorPrintCancelled);//запретить печать ошибок
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscGBeKStatistic); //статистика ГБЭК осциллограмм
                        }

                        if (config2.CzgVersion < (CZGVersion)@"4.3.0.0"
                            || config2.SwitchControls.Count == 0)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eDigDiscrets);//дискреты MA10
                        }

                        if (config2.CzgVersion < (CZGVersion)@"4.4.0.0")
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscGBeKStatistic); //статистика ГБЭК осциллограмм
                        }

                        if (config2.CzgVersion < (CZGVersion)@"4.5.0.7"
                            || (config2.CzgVersion >= (CZGVersion)@"4.5.0.9" && config2.CzgVersion != (CZGVersion)@"5.0.0.0")
                            && config2.CzgVersion != (CZGVersion)@"5.0.0.1")
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eCalcProcStatistics); //статистика нагрузки процессора
                        }

                        // Without IEC 61850, the 61850-dependent forms are hidden, and so are the
                        // statistics forms that rely on it.
                        if (!config2.EthernetProtocols.Iec61850IsPresent)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eConnectionVersion);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eEndToEndSettings);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eExplorerTree);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscGBeKStatistic);    //статистика ГБЭК 
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eCalcProcStatistics);  //статистика нагрузки процессора 
                        }

                        // All() is true for an empty protocol list, so a configuration without
                        // program protocols also loses the counters form.
                        if (config2.LZGConfig.ProgramProtocols.All(p => p.Counters1 == null))
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eCounters1);
                        }

                        if (actTerm.Config91 == null 
                            || actTerm.Config91.CzgVersion < (CZGVersion)@"4.5.0.5"
                            || actTerm.Config91.BlockList == null
                            || actTerm.Config91.BlockList.SVSensorBlocks.Any() == false)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eSvSensors);
                        }

                        // These forms are hidden for every CzgConfig2 terminal, regardless of
                        // version or content.
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eDlgSettings); // вкладка перенесена в "Интерфейс оператора"
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eProtPar);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eDT);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePhases);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eProgramLinings);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePhasorDiagram);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePassOsc);

                        // Offline, the forms that need a live terminal are removed here, and the
                        // common offline block below removes most of them again for every E3
                        // terminal.
                        if (IsOffline)
                        {
                            //отключено для обработки в офлайн
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eASUSetup);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eRecordsControl);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eCommandsControl);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eASU);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eErrors);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOsc);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eGroups);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscForTuning);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationGroups);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscBrowser);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eSetpointSource);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eLampDescattor);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eCountersc);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eReserveCountersc);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eIncoherenceCounter);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eCounters1);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eExtPassiveSignals);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eErrorPrintCancelled);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eDigDiscrets);
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eDlgSettings);
                        }
                        // Empty groups are pruned twice, before and after the licence-dependent
                        // removals, so groups emptied by either step disappear.
                        RemoveEmptyGroupsFromTreeNode(treeNode);//удаление пустых кнопок

                        // Both accuracy-class checks pass the licence entry and the calculated
                        // measurings with identical arguments, so the two forms always go or stay
                        // together.
                        if (!CZGHelper.CheckCZGVersion(ApplicationCore.TermInLicense(actTerm), config2.CalculatedMeasuringList))
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOscClc); //класс точности осциллограмм
                        }

                        if (!CZGHelper.CheckCZGVersion(ApplicationCore.TermInLicense(actTerm), config2.CalculatedMeasuringList))
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eMeasTransClass); //класс точности измерений
                        }

                        RemoveEmptyGroupsFromTreeNode(treeNode);//удаление пустых кнопок

                        if (!_licenseInfo.AllowExplorer)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eExplorerTree);
                        }

                        if (actTerm.Config.CzgVersion < (CZGVersion)@"4.5.0.3")
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eHMI); //конструктор мнемосхемы
                        }

                        //Не показываем вкладку Характрестики отключен. или Рабочие линии для этих версий
                        if (actTerm.Config.CzgVersion < (CZGVersion)@"4.5.0.7" || config2.BlockList.IndicationBlock == null || config2.BlockList.IndicationBlock.LzgBlock == null || config2.BlockList.IndicationBlock.LzgBlock.OperationalKey == 0 || config2.ControlModeSource.ControlMode == CzgControlSourceMode.LocalExternal)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOutOfCommisionCharachteristics);
                        }

                        if (actTerm.Config.CzgVersion < (CZGVersion)@"4.5.0.9") // конфигурация для устройства ИЭ-6005
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eOutputSignals); // вкладка реле отключена
                        }

                        if (actTerm.Config.CzgVersion < (CZGVersion)@"4.5.0.0"
                           && !FormAllowsModes.UserGroup.Name.ToUpper().Trim().Equals(Resources.MainForm_Nalad4iki))
                        { //при отсутствии измерительного ПО УРБ2014 (номер защиты = 46)
                            if (config2.ProtectList.FirstOrDefault(p => p.LzgProtect.Index == 46) == null)
                            {
                                RemoveFormFromTreeNode(treeNode, TerminalForm.eDiscrets);
                            }
                        }
                    }
                    // This runs for every E3 terminal with a menu. A null Config counts as too old
                    // for the Favourites form.
                    if (actTerm.Config == null || actTerm.Config.CzgVersion < (CZGVersion)@"4.5.0.4")
                    {
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eFavoriteForms); //вкладка Избранное
                    }
                    //Synchronisator
                    if ((actTerm.Config91 == null)
                        || ((actTerm.Config != null
                          && actTerm.Config.CzgVersion < (CZGVersion)@"4.5.0.9")
                          || (actTerm.Config91.BlockList == null
                          || actTerm.Config91.BlockList.TransceiverBlock == null)
                          || !actTerm.Config91.Client.IsUPASK
                          ))
                    {
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePhasorSynchronizer);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePhasorSynchronizerTransduser);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePhasorSynchronizerTuning);
                        RemoveEmptyGroupsFromTreeNode(treeNode);//удаление пустых кнопок
                    }
                    // ГБЭК
                    else if (HostApplicationType == HostApplicationType.eGbek)
                    {
                        // In GBEK host mode, the configuration, diagnostics, operator interface
                        // and firmware forms are hidden, and groups emptied by this are pruned.
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eSystemParameters);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eMainConfigOptions);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eAccessItems);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eDiscrets);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eErrorPrintCancelled);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eErrorLog);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOscGBeKStatistic);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eExplorerTree);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eHMIEditor);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eEndToEndSettings);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eCalcProcStatistics);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eDlgSettings);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eHMI);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eFirsmwareUpdate);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eConnectionVersion);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eIndexAddressesASDU);
                        RemoveEmptyGroupsFromTreeNode(treeNode);//удаление пустых кнопок
                    }

                    // This offline block runs for every E3 terminal with a menu, whichever branch
                    // ran above. It removes the synchronizer and live-data forms and may also drop
                    // event records.
                    if (IsOffline)
                    {
                        // && binds tighter than ||. The explorer is dropped offline for old
                        // configurations, or for CzgConfig2 without IEC 61850.
                        if (actTerm.Config != null && actTerm.Config.CzgVersion < (CZGVersion)@"4.5.0.7" ||
                            actTerm.Config is CzgConfig2 && !(actTerm.Config as CzgConfig2).EthernetProtocols.Iec61850IsPresent)
                        {
                            RemoveFormFromTreeNode(treeNode, TerminalForm.eExplorerTree);
                        }
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePhasorSynchronizer);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePhasorSynchronizerTransduser);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.ePhasorSynchronizerTuning);

                        RemoveFormFromTreeNode(treeNode, TerminalForm.eASUSetup);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eRecordsControl);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eCommandsControl);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eASU);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eErrors);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOsc);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eGroups);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOscForTuning);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eAutomationGroups);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOscBrowser);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eSetpointSource);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eLampDescattor);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eCountersc);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eReserveCountersc);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eCounters1);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOscGBeKStatistic);                        
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eOscSettings);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eDigDiscrets);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eHMIEditor);
                        RemoveFormFromTreeNode(treeNode, TerminalForm.eFavoriteForms);

                        if (actTerm.Config != null)
                        {
                            if ((actTerm.Config.Versions[CZGVersionType.CZG] < (CZGVersion)@"3.1.0.0"
                                 && !File.Exists(Path.ChangeExtension(actTerm.FullLocalCzgName, "reg"))) ||
                                (actTerm.Config.Versions[CZGVersionType.CZG] >= (CZGVersion)@"3.1.0.0"
                                 && !File.Exists(Path.ChangeExtension(actTerm.FullLocalCzgName, "reg3"))
                                 && !File.Exists(Path.ChangeExtension(actTerm.FullLocalCzgName, "reg"))
                                 && !File.Exists(actTerm.FullTerminalTempMailDir +
                                                 Path.GetFileName(actTerm.FullLocalRegName))))
                            {
                                //для всех форматов проверяем наличие журнала регистраций
                                RemoveFormFromTreeNode(treeNode, TerminalForm.eEventRecords);
                            }
                        }

                        RemoveEmptyGroupsFromTreeNode(treeNode);//удаление пустых кнопок
                    }
                    });

                    //передача списка форм терминалу!
                    actTerm.TermForms.Clear();
                    // TermForms is rebuilt from the pruned tree, so it lists only the forms left
                    // after every rule above. The ref passes the TermForms field itself to be
                    // filled.
                    GetTerminalFormsFromTree(ref actTerm.TermForms, treeNode);

                    if (!m_UsualUser && someFormMode)
                    {
                        m_UsualUser = true;
                    }

                    // Debug mode prunes after TermForms is filled, so the removed forms stay in
                    // the terminal's list.
                    if (actTerm.WorkMode == TerminalE3.TerminalWorkMode.DebugSh)
                    {
                        ControlUtils.InvokeControlAction(treeViewTerminalMenu, tree => DeleteNodesForDebugSh(actTerm));
                    }

                    bool currentTerminalNeedUpdate = false;
                    ControlUtils.InvokeControlAction(treeViewTerminalMenu, tree =>
                    {
                        // currentTerminalNeedUpdate is written inside the invoked delegate. It is
                        // read next, which relies on InvokeControlAction finishing the delegate
                        // before returning.
                        currentTerminalNeedUpdate = ActiveTerminalUpdateFormMode(tree, treeNode);
                    });

                    //для 1-го терминала
                    if (currentTerminalNeedUpdate)
                    {
                        // When ActiveTerminalUpdateFormMode returned true,
                        // ActiveTerminalFormChange is run on the main form.
                        ControlUtils.InvokeControlAction(this, new System.Action(ActiveTerminalFormChange));
                    }
                }

                // The state node is added once per caption, and never while offline.
                if (actTerm.TermStateNode != null && !ExistRootTreeNodeByText(treeViewTermStates, actTerm.TermStateNode.Text) && !IsOffline)
                {
                    ControlUtils.InvokeControlAction(treeViewTermStates, tree => tree.Nodes.Add(actTerm.TermStateNode));
                }

                // In demo mode, and only while the status form exists, that form is updated for
                // this terminal.
                if (m_TerminalsStatusForm != null && actTerm.WorkMode == TerminalE3.TerminalWorkMode.eDemo)
                {
                    ControlUtils.InvokeControlAction(this, new System.Action(() => UpdateTerminalsStatusForm(actTerm)));
                }

                if (actTerm.Config != null && actTerm.Config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)@"4.0.2.0")
                {
                    SetTerminalWriteEnabled(actTerm);
                }

                DebugManager.AppendDebugMessageWithLevel(CommonResources.Melrevio_ARM_Debug_MenuLoaded, DebugLevel.Info);
                // The caption logged here is the same text used for the E3 root node.
                Log.Info(CommonResources.Melrevio_ARM_StrMenuLoaded, actTerm.GetCaption());
            }
            else if (term is Melrevio.ARMLib.TerminalE1)
            {
                // E1 terminals get no rights filtering: all three nodes carry FormMode.All, and
                // neither TermForms nor m_UsualUser is touched.
                TerminalE1 termE1 = term as TerminalE1;

                // Quotes and surrounding spaces are stripped from the device name before it
                // becomes the root text.
                string modelName = termE1.E1Dev.Properties["Название"].Trim().Replace("\"", "");
                TreeNode treeNod = new TreeNode(modelName);
                // The root node shows the model name, but its XmlForm carries the terminal caption
                // and opens eE1Measurand.
                treeNod.Tag = new ARMMenuInfo(new XmlForm(termE1.GetCaption(), "E1_Measurands",
                                           (int)TerminalForm.eE1Measurand, -1), FormMode.All, termE1);

                // The first child opens eAccess61850, and the second, below, opens eEventRecords.
                TreeNode treeNodCh1 = new TreeNode(Resources.MainForm_ApplicationCore_ConfigLoadedHandler_61850, 4, 4);
                treeNodCh1.Tag = new ARMMenuInfo(new XmlForm(Resources.MainForm_ApplicationCore_ConfigLoadedHandler_61850,
                                        "Access61850", (int)TerminalForm.eAccess61850, -1), FormMode.All, termE1);
                treeNod.Nodes.Add(treeNodCh1);

                TreeNode treeNodCh2 = new TreeNode(Resources.RegistratorForm2_RegistratorForm2_Регистратор_событий, 13, 13);
                treeNodCh2.Tag = new ARMMenuInfo(new XmlForm(Resources.RegistratorForm2_RegistratorForm2_Регистратор_событий,
                                          "Registrator", (int)TerminalForm.eEventRecords, -1), FormMode.All, termE1);
                treeNod.Nodes.Add(treeNodCh2);

                // The E1 root is added inside the same BeginUpdate/EndUpdate pair as the E3 root,
                // which suspends repainting while it is added.
                ControlUtils.InvokeControlAction(treeViewTerminalMenu, tree =>
                {
                    tree.BeginUpdate();
                    tree.Nodes.Add(treeNod);
                    tree.EndUpdate();
                });
            }

            ControlUtils.InvokeControlAction(toolStripCountTerm, ts =>
            {
                UpdateTerminalsCountLabel();
            });
        }
    }
}
