/*
 * Builds the navigation tree of terminal pages from a list of menu items, keeping only the entries
 * that the terminal's configuration and firmware support. CreateMenuNode maps each item type to a
 * node that carries a title, a category, a page factory, an optional visibility check and an
 * optional child builder, and GetMenuNodeFromCache keeps one such node per type on the owning
 * ManagerMenu. DefaultMenu and OfflineMenu return freshly built item lists, and both end with the
 * same settings subtree. The constructor and SetItemXmlData reset the page list, put the terminal
 * information page first and then walk the items depth-first. For each item the node's check runs
 * before its factory, and nested items are placed under the page just made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Arm4.Model;
using Arm4.View.DigitalInterfaceUnit;
using Arm4.View.TerminalSignals;
using Arm4.ViewModel;
using Arm4.View.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2.Blocks;
using Arm4.View.Measurings;
using Arm4.View.TWFL;
using Melrevio.CZGLib.CZG;
using Cfg;
using CZGVersion = Melrevio.CZGLib.CZG.Version.CZGVersion;

namespace Arm4.View
{
    /// <summary>
    /// The root of the navigation tree. It turns a menu item list into pages, keeping only those
    /// that the connected terminal's configuration and firmware support.
    /// </summary>
    class MenuViewModel: PageViewModelBase
    {
        /// <summary>
        /// Assigned in the constructor even when no terminal is given. Its MenuNodeViewModelCache
        /// holds the shared nodes, and its own Owner supplies the terminal that every check and
        /// factory receives while the tree is generated.
        /// </summary>
        public ManagerMenu Owner { get; }

        /// <summary>
        /// Builds the node for a menu item type, with its title, category, page factory and
        /// optional visibility check and child builder. Types without a case give null.
        /// </summary>
        public static MenuNodeViewModel CreateMenuNode(MenuItemType type)
        {
            // Every call builds a new node with new lambdas, and nothing is shared between calls,
            // so reuse across menus comes only from GetMenuNodeFromCache. The lambdas read the
            // terminal passed to them when they run, not when the node is created, so one cached
            // node can serve later builds.
            switch (type)
            {
                case MenuItemType.CategoryPageKey:
                    // Category nodes have no title or category of their own and produce an empty
                    // page that only holds children.
                    return new MenuNodeViewModel(string.Empty, string.Empty,
                        t200 => new PageViewModelBase());

                #region CurrentValues

                // Entries built without a CheckAddedFunc, like this one, are listed for every
                // terminal. Factories here ignore their argument unless a constructor needs the
                // terminal, and each call produces a new page instance.
                case MenuItemType.AnalogInputsPageViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.AnalogInputs, Cfg.Properties.Resources.CurrentValues, t200 => new AnalogInputsPageViewModel());

                case MenuItemType.DataSetMeasuringsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DataSets, Cfg.Properties.Resources.CurrentValues, t200 => new Measurings.DataSetMeasuringsViewModel());

                // In the live values group, the logic signal page and the SSF and DSP state pages
                // are the only ones whose constructors take the terminal itself.
                case MenuItemType.LogicSignalsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.LogicSignals, Cfg.Properties.Resources.CurrentValues, t200 => new LogicSignalsViewModel(t200));

                // Discrete inputs and outputs have no check, so every terminal lists them among
                // the discrete signals.
                case MenuItemType.DiscreteInputsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DiscreteInputs, Cfg.Properties.Resources.CurrentValues, t200 => new DiscreteInputsViewModel());

                case MenuItemType.DiscreteOutputsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DiscreteOutputs, Cfg.Properties.Resources.CurrentValues, t200 => new DiscreteOutputsViewModel());

                case MenuItemType.SsfSignalsViewModelKey:
                    // The page is offered only when the memory map defines PSW.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SsfSignals, Cfg.Properties.Resources.CurrentValues, t200 => new SsfSignalsViewModel(t200)) { CheckAddedFunc = t200 => t200.MemoryMap.PSW != null };

                // Like the SSF entry above, the check reads MemoryMap directly and tests one of
                // its entries, here DspStates. A terminal whose map lacks that entry gets no DSP
                // state page.
                case MenuItemType.DspSignalsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.StateDsp, Cfg.Properties.Resources.CurrentValues, t200 => new DspStatesViewModel(t200)) { CheckAddedFunc = t200 => t200.MemoryMap.DspStates != null };

                // Live LED states need an indication block. The same test gates the LED settings
                // entry, the LED diagnostics test and the LED matrix pages under protection
                // settings, so all LED pages appear or vanish together.
                case MenuItemType.LedsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.Leds, Cfg.Properties.Resources.CurrentValues, new Func<T200, PageViewModelBase>(t200 => new LedsViewModel())) { CheckAddedFunc = t200 => t200.Config.BlockList.IndicationBlock != null };

                case MenuItemType.SmvBlockStatesViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SmvBlockStates, Cfg.Properties.Resources.CurrentValues, t200 => new SmvBlockStatesViewModel()) { CheckAddedFunc = t200 => t200.Config.CzgVersion >= (CZGVersion)"4.5.0.5" && SmvBlockStatesViewModel.HasBlock(t200.Config) };

                // The live calculated values page is always listed. Its parameter and registration
                // counterparts appear under the settings category instead.
                case MenuItemType.CalculatedValuesViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.CalculatedValues, Cfg.Properties.Resources.CurrentValues, t200 => new CalculatedValuesViewModel());

                case MenuItemType.ProtectGroupStateKey:
                    // The status node is an empty page that only holds per-group children. Its
                    // check passes when either list is non-empty, so a configuration with groups
                    // but no ungrouped protections still shows the node, holding group pages only.
                    // With neither list filled the node is dropped.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.ProtectionStatus, Cfg.Properties.Resources.CurrentValues, t200 => new PageViewModelBase())
                    {
                        AddChildAction = (t200, page) =>
                        {
                            // Protections without a group are collected under a "no group" page,
                            // which is added only when at least one exists. Each protection group
                            // always gets its own page.
                            var protects = t200.Config.ProtectList.Where(p => p.ProtectGroup == null).ToList();
                            if (protects.Any())
                                page.Add(new ProtectGroupPage(protects) { Title = Cfg.Properties.Resources.NoGroup, HasSelectDisplayMode = true });
                            // Group pages follow the order of ProtectGroupList and come after the
                            // optional no-group page.
                            foreach (var protectGroup in t200.Config.ProtectGroupList)
                            {
                                // A group page is added even when the group holds no protections,
                                // and it takes the group's name as its title.
                                page.Add(new ProtectGroupPage(protectGroup) { Title = protectGroup.Name, HasSelectDisplayMode = true });
                            }
                        }, CheckAddedFunc = (t200) => t200.Config.ProtectList.Any() || t200.Config.ProtectGroupList.Any()
                    };

                case MenuItemType.HardLogicPageViewModelKey:
                    // The null-conditional lets the factory run without a terminal, in which case
                    // the logic page gets a null scheme.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.Logic, Cfg.Properties.Resources.Scheme, t200 => new LogicPageViewModel(t200?.HardLogicScheme) { IsLogic = true })
                    {
                        AddChildAction = (t200, page) =>
                        {
                            // Per-block child pages are built only when the user setting asks to
                            // expand logic. They are taken from elements of type
                            // "ProtectLogicBlock", and each page is titled with the block name.
                            if (Arm4UserSettings.Inst.ExpandLogic)
                                foreach (var b in t200.HardLogicScheme.Elements.Where(e => e.Type == "ProtectLogicBlock"))
                                    page.Add(new LogicPageViewModel(t200.HardLogicScheme, b.Name) { Title = b.Name });
                        }
                    };

                // One LogicPageViewModel class serves the hard, flex and slow logic entries. The
                // scheme passed in and the flag set in the initializer (IsLogic, IsLogicFlex or
                // IsSlowLogic) are what tell the three apart. Flex logic is offered only when the
                // configuration sets UseFlexLogic.
                case MenuItemType.FlexLogicPageViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.FlexLogic, Cfg.Properties.Resources.Scheme, t200 => new LogicPageViewModel(t200?.FlexLogicScheme) { IsLogicFlex = true }) { CheckAddedFunc = t200 => t200.Config.UseFlexLogic };

                // Slow logic uses SlowLogicSupported, the same test that gates the slow logic
                // settings entry, so the scheme page and its settings page are shown together.
                case MenuItemType.SlowLogicPageViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SlowLogic, Cfg.Properties.Resources.Scheme, t200 => new LogicPageViewModel(t200?.SlowLogicScheme) { IsSlowLogic = true }) { CheckAddedFunc = t200 => t200.Config.SlowLogicSupported() };

                case MenuItemType.EckPageViewModelKey:
                    // The && chain is evaluated left to right: Cfg07 first, then the ?. test on
                    // IndicationBlock. That test yields null when there is no indication block,
                    // which ends the chain before the unguarded IndicationBlock.LzgBlock read on
                    // the next line. The operational key must then differ from None and the
                    // control mode from NotUsed, and all four parts must hold.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.EckManagement, Cfg.Properties.Resources.CurrentValues, t200 => new EckPageViewModel())
                    {
                        CheckAddedFunc = t200 => t200.Cfg07 && t200.Config.BlockList.IndicationBlock?.LzgBlock != null &&
                                            t200.Config.BlockList.IndicationBlock.LzgBlock.OperationalKey
                        != LzgIndicationBlockOperationalKey.None && t200.Config.ControlModeSource.ControlMode
                        != CzgControlSourceMode.NotUsed
                    };

                case MenuItemType.RemoteControlEck:
                    // The node is a plain page holding one console page per
                    // ESwitchKeysBlocksNotLcd entry. Its check requires Cfg12And8003 and at least
                    // one such block, so whenever the node appears there is at least one console
                    // to list.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.RemoteControlEck, Cfg.Properties.Resources.CurrentValues, t200 => new PageViewModelBase())
                    {
                        CheckAddedFunc = t200 => t200.Cfg12And8003 &&
                                            t200.Config.BlockList.ESwitchKeysBlocksNotLcd.Any(),
                        AddChildAction = (t200, page) =>
                        {
                            // Consoles are listed by ascending console address. For example,
                            // addresses 3 and 1 become pages for 1 then 3.
                            var kbl = t200.Config.BlockList.ESwitchKeysBlocksNotLcd.OrderBy(x => x.ConsoleAddress)
                                .ToList();
                            foreach (var kb in kbl)
                            {
                                // A single console gets an unnumbered title. With two or more,
                                // each title carries its console address.
                                page.Add(new ViewModel.ESwitchKeyViewModel(kb)
                                {
                                    Title = kbl.Count == 1
                                        ? Cfg.Properties.Resources.ConsoleEck
                                        : string.Format(Cfg.Properties.Resources.ConsoleEckNumber, kb.ConsoleAddress),
                                    IsForceUpdateAllowed = true
                                });
                            }
                        }
                    };

                #endregion

                #region Tools

                case MenuItemType.RegistratorPageViewModelKey:
                    // The live registrator page is created with IsForceUpdateAllowed set. The
                    // offline registrator entry below builds the same page type without that flag.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.EventRegistrator, Cfg.Properties.Resources.Tools, t200 => new RegistratorPageViewModel { IsForceUpdateAllowed = true });

                case MenuItemType.RegistratorOfflinePageViewModelKey:
                    // Offline entries appear only when their file exists on disk at the moment the
                    // menu is generated. A file created later needs a rebuild of the menu.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.EventRegistrator, "Offline", t200 => new RegistratorPageViewModel()) { CheckAddedFunc = t200 => File.Exists(t200.RegOfflineFileName) };

                case MenuItemType.OscListViewModelKey:
                    // Oscillograms and switch units have no check here. Their offline counterparts
                    // depend on files on disk instead.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.Oscillograms, Cfg.Properties.Resources.Tools, t200 => new OscListViewModel { IsForceUpdateAllowed = true });

                case MenuItemType.SwitchUnitsViewModelKey:
                    // The live switch unit page passes only the flag true. The offline entry below
                    // passes the same flag plus the offline file name.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SwitchUnits, Cfg.Properties.Resources.Tools, t200 => new SwitchUnitsViewModel(true) { IsForceUpdateAllowed = true });

                case MenuItemType.SwitchUnitsOfflineViewModelKey:
                    // The page is given the same file name that the check tested for existence.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SwitchUnits, "Offline", t200 => new SwitchUnitsViewModel(true, t200.RswOfflineFileName)) { CheckAddedFunc = t200 => File.Exists(t200.RswOfflineFileName) };

                case MenuItemType.FileManagerViewModelKey:
                    // Service functions are gated by the service function manager, independent of
                    // the terminal.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.FileManager, Cfg.Properties.Resources.Tools, t200 => new FileManagerViewModel()) { CheckAddedFunc = t200 => ServiceFuncManager.FuncAllowed(FuncExtentions.FileManager) };

                case MenuItemType.TerminalDocumentsViewModelKey:
                    // Terminal documents carry no service function check, unlike the file manager
                    // and the log pages around it. The page is created with IsAutorization and
                    // IsForceUpdateAllowed set.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.TerminalDocuments, Cfg.Properties.Resources.Tools, t200 => new TerminalDocumentsViewModel { IsForceUpdateAllowed = true, IsAutorization = true });

                case MenuItemType.TerminalLogsViewModelKey:
                    // Terminal logs depend only on the service function manager and not on the
                    // configuration or firmware.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.TerminalLogs, Cfg.Properties.Resources.Tools, t200 => new TerminalLogsViewModel { IsForceUpdateAllowed = true }) { CheckAddedFunc = t200 => ServiceFuncManager.FuncAllowed(FuncExtentions.TerminalLogs) };

                case MenuItemType.DiagnosticSvLogsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DiagnosticSvLogs, Cfg.Properties.Resources.Tools, t200 => new DiagnosticSvLogsViewModel { IsForceUpdateAllowed = true }) { CheckAddedFunc = t200 => ServiceFuncManager.FuncAllowed(FuncExtentions.DiagnosticSvLogs) && t200.Config.CzgVersion >= (CZGVersion)"5.0.0.2" };

                case MenuItemType.DiagnosticGooseLogsViewModelKey:
                    // Goose diagnostic logs use the same pair of tests as the SV logs above, each
                    // with its own service function.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DiagnosticGooseLogs, Cfg.Properties.Resources.Tools, t200 => new DiagnosticGooseLogsViewModel { IsForceUpdateAllowed = true }) { CheckAddedFunc = t200 => ServiceFuncManager.FuncAllowed(FuncExtentions.DiagnosticGooseLogs) && t200.Config.CzgVersion >= (CZGVersion)"5.0.0.2" };

                case MenuItemType.ReportsWaveFaultLocationModelKey:
                    // VisibleOMPSupported also gates the wave fault location settings folder, so
                    // the report page and its settings appear together.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.ReportWaveFaultLocation, Cfg.Properties.Resources.Tools, t200 => new ReportsWaveFaultLocationModel { IsForceUpdateAllowed = true, IsAutorization = true }) { CheckAddedFunc = t200 => t200.Config.VisibleOMPSupported() };

                case MenuItemType.FilesWaveFaultLocationModelKey:
                    // This entry needs both RAS/OMP support and a client of the wave fault or RAS
                    // type.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.FilesWaveFault, Cfg.Properties.Resources.Tools, t200 => new FilesWaveFaultLocationModel { IsForceUpdateAllowed = true, IsAutorization = true }) { CheckAddedFunc = t200 => t200.Config.RAS_OMPSupported() && t200.Config.Client.IsWaveFaultOrRAS };
                #endregion

                #region ServiceMenu

                case MenuItemType.ADCServiceKey:
                    // Cfg300 hides the calibration folder even when Cfg05 is set. The folder
                    // itself is an empty page, and the calibration pages are its children.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.AdcCalibration, Cfg.Properties.Resources.ServiceMenu, t200 => new PageViewModelBase())
                    {
                        CheckAddedFunc = t200 => t200.Cfg05 && !t200.Cfg300,
                        AddChildAction = (t200, page) =>
                        {
                            // Cfg07 takes precedence and gives separate coefficient and zero
                            // offset pages. Otherwise, the combined calibration page is used.
                            if (t200.Cfg07)
                            {
                                // Coefficients are listed before zero offsets. Both are built with
                                // the argument false and, like the combined calibration page, are
                                // marked IsAutorization.
                                page.Add(new CoeffsViewModel(false) { Title = Cfg.Properties.Resources.Coeffs, IsAutorization = true });
                                page.Add(new ZeroOffsetsViewModel(false) { Title = Cfg.Properties.Resources.ZeroOffsets, IsAutorization = true });
                            }
                            else if (t200.Cfg05)
                                page.Add(new ADCServiceViewModel { Title = Cfg.Properties.Resources.Calibration, IsAutorization = true });
                        }
                    };

                case MenuItemType.MemoryMapViewModelKey:
                    // The memory map viewer is gated only by the service function manager and is
                    // independent of the configuration.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.MemoryMap, Cfg.Properties.Resources.ServiceMenu, t200 => new MemoryMapViewModel()) { CheckAddedFunc = t200 => ServiceFuncManager.FuncAllowed(FuncExtentions.MemMap) };

                case MenuItemType.NetworkDiagnosticsViewModelKey:
                    // Network diagnostics have no check. The class is named through its
                    // ViewModel.NetworkDiagnostics namespace.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.NetworkDiagnostics, Cfg.Properties.Resources.ServiceMenu, t200 => new ViewModel.NetworkDiagnostics.NetworkDiagnosticsViewModel());

                case MenuItemType.DspDiagnosticsViewModelKey:
                    // DSP diagnostics appear only when DspDiagnosticsSupported holds for the
                    // configuration. The hardware configuration and block diagnostics entries
                    // below have no check at all.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DspDiagnostics, Cfg.Properties.Resources.ServiceMenu, new Func<T200, PageViewModelBase>(t200 => new DspDiagnosticsViewModel())) { CheckAddedFunc = t200 => t200.Config.DspDiagnosticsSupported() };

                case MenuItemType.HardwareConfigViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.HardwareConfig, Cfg.Properties.Resources.ServiceMenu, t200 => new HardwareConfigViewModel());

                case MenuItemType.BlockDiagnosticsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.BlockDiagnostics, Cfg.Properties.Resources.ServiceMenu, t200 => new BlockDiagnosticsViewModel());

                case MenuItemType.UpaskControlDigitalkey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.Control, Cfg.Properties.Resources.ServiceMenu,
                        t200 =>
                        {
                            // Both flags are read once, so the branches below see a consistent
                            // pair.
                            var lipuBlock = t200.Config.BlockList.LineInterfaceBlock != null;
                            var dpuBlock = t200.Config.BlockList.DigitalProcessBlock != null;

                            // When DIU is supported and both the line interface and digital
                            // process blocks exist, the node is a plain folder and the two control
                            // pages are added as children below. With only one block present, that
                            // block's control page is the node itself.
                            if (t200.Config.DIUSupported() && lipuBlock && dpuBlock)
                                return new PageViewModelBase();
                            else if (lipuBlock)
                                return new DigitalInterfaceUnitControlModel(t200)
                                {
                                    Title = Cfg.Properties.Resources.DigitalInterfaceControl,
                                    IsAlwaysUpdate = true,
                                    IsAutorization = true
                                };
                            else if (dpuBlock)
                                return new DigitalProcessUnitControlModel(t200)
                                {
                                    Title = Cfg.Properties.Resources.DigitalProcessControl,
                                    IsAlwaysUpdate = true,
                                    IsAutorization = true
                                };
                            else
                                return new PageViewModelBase();
                        })
                    {
                        // The whole control entry is hidden unless the configuration supports DIU,
                        // so the factory's else branches run only under that condition.
                        CheckAddedFunc = t200 => t200.Config.DIUSupported(),
                        AddChildAction = (t200, page) =>
                        {
                            // Children are added only when both blocks exist, matching the folder
                            // case in the factory. With one block, the factory page already covers
                            // it.
                            if (t200.Config.BlockList.LineInterfaceBlock != null && t200.Config.BlockList.DigitalProcessBlock != null)
                            {
                                if (t200.Config.BlockList.LineInterfaceBlock != null)
                                    page.Add(new DigitalInterfaceUnitControlModel(t200)
                                    {
                                        Title = Cfg.Properties.Resources.DigitalInterfaceControl,
                                        IsAlwaysUpdate = true,
                                        IsAutorization = true
                                    });

                                if (t200.Config.BlockList.DigitalProcessBlock != null)
                                    page.Add(new DigitalProcessUnitControlModel(t200)
                                    {
                                        Title = Cfg.Properties.Resources.DigitalProcessControl,
                                        IsAlwaysUpdate = true,
                                        IsAutorization = true
                                    });
                            }
                        }
                    };
                #endregion

                #region Tests

                case MenuItemType.TestLogicViewModelKey:
                    // Test pages are marked IsAutorization and IsTestPage. The logic test has no
                    // check and is listed for every terminal.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.TestLogic, Cfg.Properties.Resources.Tests, t200 => new TestLogicViewModel { IsAutorization = true, IsTestPage = true });

                case MenuItemType.ImosEmulationViewModelKey:
                    // This emulation page and those below also set IsAlwaysUpdate, which the logic
                    // test page does not.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.ImosEmulation, Cfg.Properties.Resources.Tests, t200 => new ImosEmulationViewModel { IsAutorization = true, IsAlwaysUpdate = true, IsTestPage = true });

                case MenuItemType.LogicEmulationViewModelKey:
                    // Logic and data set emulation have no check and appear for every terminal.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.LogicEmulationInputs, Cfg.Properties.Resources.Tests, t200 => new LogicEmulationViewModel { IsAutorization = true, IsAlwaysUpdate = true, IsTestPage = true });

                case MenuItemType.DataSetEmulationViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DataSetEmulation, Cfg.Properties.Resources.Tests, t200 => new DataSetEmulationViewModel { IsAutorization = true, IsAlwaysUpdate = true, IsTestPage = true });

                case MenuItemType.LedDiagnosticsViewModelKey:
                    // LED diagnostics follow the same indication block test as the live and
                    // settings LED pages.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.LedDiagnostics, Cfg.Properties.Resources.Tests, t200 => new LedDiagnosticsViewModel { IsAutorization = true, IsAlwaysUpdate = true, IsTestPage = true }) { CheckAddedFunc = t200 => t200.Config.BlockList.IndicationBlock != null };

                case MenuItemType.TestRelayViewModelKey:
                    // The relay test page has no check.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.TestingRelay, Cfg.Properties.Resources.Tests, t200 => new TestRelayViewModel { IsAutorization = true, IsAlwaysUpdate = true, IsTestPage = true });

                case MenuItemType.TestSvViewModelKey:
                    // The SV test needs a memory map entry with a positive address and a
                    // Melrevio00 configuration. The null-conditional covers a missing memory map.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.TestingSv, Cfg.Properties.Resources.Tests, t200 => new TestSvViewModel { IsAutorization = true, IsAlwaysUpdate = true, IsTestPage = true }) { CheckAddedFunc = t200 => t200.MemoryMap?.SvTest != null && t200.MemoryMap.SvTest.Address > 0 && t200.Config.IsMelrevio00() };

                #endregion

                #region PSP
                case MenuItemType.AnalogInputsSettingsKey:
                    // The factory and the child builder test the same firmware window, so one of
                    // two shapes results: a titled folder holding the settings and vector group
                    // pages, or the analog input settings page itself with no children.
                    return new MenuNodeViewModel(
                        Cfg.Properties.Resources.AnalogInputs,
                        Cfg.Properties.Resources.TerminalSettingsValues,
                        t200 =>
                        {
                            if (t200.Config.CzgVersion >= (CZGVersion)"4.5.0.8" && t200.Config.CzgVersion < (CZGVersion)"5.0.0.0")
                                return new PageViewModelBase() { Title = Cfg.Properties.Resources.AnalogInputs };
                            // Outside the window the settings page keeps its default property
                            // values and gets none of the flags that the folder's child page sets.
                            return new AnalogInputsSettings();
                        }
                    )
                    {
                        AddChildAction = (t200, page) =>
                        {
                            // This must use the same window as the factory above. Otherwise
                            // children would be added to the full settings page, or the folder
                            // would stay empty.
                            if (t200.Config.CzgVersion >= (CZGVersion)"4.5.0.8" && t200.Config.CzgVersion < (CZGVersion)"5.0.0.0")
                            {
                                // In the folder variant, the oscillography columns are hidden
                                // here. The oscillography settings node further down shows analog
                                // inputs with those columns instead.
                                page.Add(new AnalogInputsSettings
                                {
                                    OscColumnsVisible = false,
                                    Title = Cfg.Properties.Resources.AnalogInputs,
                                    IsAlwaysUpdate = true,
                                    BaseValShrt_TransfCoeff_HarmonicClmnsVis = true
                                });
                                // The vector group corrector is built from the configuration and
                                // is the only child here with IsAlwaysUpdate explicitly false.
                                page.Add(new VectorGroupCorrectorViewModel(t200.Config)
                                {
                                    Title = Cfg.Properties.Resources.MenuViewModel_Vector_group_corrector,
                                    IsAlwaysUpdate = false
                                });
                            }
                            
                        }

                    };

                case MenuItemType.DiscreteInputsViewModelBaseKey:
                    // Discrete input and output settings pages enable the clipboard. The
                    // registration variant of the discrete input page, further down, passes true
                    // to the same constructor.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DiscreteInputs, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new DiscreteInputsViewModelBase { HasClipboard = true });

                case MenuItemType.DiscreteOutputsViewModelBaseKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DiscreteOutputs, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new DiscreteOutputsViewModelBase { HasClipboard = true });

                case MenuItemType.LedsViewModelBaseKey:
                    // LED settings use the indication block test shared by all LED pages.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.Leds, Cfg.Properties.Resources.TerminalSettingsValues, new Func<T200, PageViewModelBase>(t200 => new LedsViewModelBase { HasClipboard = true })) { CheckAddedFunc = t200 => t200.Config.BlockList.IndicationBlock != null };

                case MenuItemType.SlowLogicSettingsKey:
                    // Each page build takes the configuration's LogicElementsCP, keeps only the
                    // entries with SettingChangeable set and passes them as a new list, with null
                    // as the first argument and true as the third. An element whose
                    // SettingChangeable changes later is picked up only when the page is built
                    // again.
                    return new MenuNodeViewModel(
                        Cfg.Properties.Resources.SlowLogicSettings,
                        Cfg.Properties.Resources.TerminalSettingsValues,
                        t200 => new ProtectParametersViewModel(null, t200.Config.LogicElementsCP.Where(e => e.SettingChangeable).ToList(), true) { Title = Cfg.Properties.Resources.SlowLogicSettings, HasClipboard = true, HasSelectDisplayMode = true }
                        )
                    {
                        CheckAddedFunc = t200 => t200.Config.SlowLogicSupported()
                    };

                case MenuItemType.CalculatedValuesParamsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.CalculatedValues, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new CalculatedValuesParamsViewModel { HasClipboard = true });

                case MenuItemType.SwitchUnitsSettingsViewModelKey:
                    // Switch unit settings have no check and set IsAlwaysUpdate rather than the
                    // clipboard.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SwitchUnits, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new SwitchUnitsSettingsViewModel
                    {
                        IsAlwaysUpdate = true
                    });

                case MenuItemType.CalcValuesSettingsKey:
                    // Calculated value settings and the protection on/off page below have no check
                    // and enable the clipboard.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.CalcValues, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new CalcValuesSettings() { HasClipboard = true });

                case MenuItemType.ProtectsOnOffViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.ProtectsOnOff, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new ProtectsOnOffViewModel { HasClipboard = true });

                case MenuItemType.ProtectsSettingsKey:
                    // The protection settings folder has no check. Its children are one folder for
                    // protections without a group, followed by one folder per protection group,
                    // each filled with its parameter, registration, matrix and optional pages.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SettingsProtects, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new PageViewModelBase())
                    {
                        AddChildAction = (t200, page) =>
                        {
                            // This is the same filter as the protection status node. Here,
                            // however, the no-group folder is built even when the result is empty,
                            // whereas the status node skips it.
                            var protects = t200.Config.ProtectList.Where(p => p.ProtectGroup == null).ToList();
                            // Logic elements without a linked protection group are kept when they
                            // are either not flexible or flexible but used in flex logic.
                            var logicElements = t200.Config.LogicElements.Where(le => (le.LinkedProtectGroup == null
                                && (!le.IsFlex || le.IsUseInFlexLogic))).ToList();
                            // SelectMany is lazy. The sequence is read once, by AddRange on the
                            // next statement, which takes each functional block's entries in block
                            // order.
                            var fbLogicElements = t200.Config.FunctionalBlocks.SelectMany(fb => fb.LogicElements.Select(le => le.LogicElement));
                            // Logic elements of functional blocks are appended without the group
                            // or flex filter applied above.
                            logicElements.AddRange(fbLogicElements);
                            // The folder is filled completely before it is added to the page
                            // further down, so its children keep the order in which they are added
                            // here.
                            var noGroup = new PageViewModelBase() { Title = Cfg.Properties.Resources.NoGroup };
                            // Only the no-group parameters page receives logic elements in
                            // addition to the protections. Each group page receives just its
                            // protection group.
                            noGroup.Add(new ProtectParametersViewModel(protects, logicElements) { Title = Cfg.Properties.Resources.Parameters, HasClipboard = true, HasSelectDisplayMode = true });
                            // Registration and oscillography settings are always present in the
                            // no-group folder, as in each group folder.
                            noGroup.Add(new ProtectImosesPageViewModel(protects) { Title = Cfg.Properties.Resources.RegistrationAndOscillography, HasClipboard = true });
                            // Optional pages are added only when some unassigned protection has
                            // physical outputs, oscillographed called functions or internal
                            // circuits respectively. The group loop below applies the same tests
                            // per group.
                            if (protects.SelectMany(x => x.PhysOutputs).Any())
                                noGroup.Add(new PhysicalValuesPageViewModel(protects) { Title = Cfg.Properties.Resources.PhysValueSignalsOscillography, HasClipboard = true });
                            if (protects.Any(p => p.CalledFunctions.Any(f => f.OscillographyEnabled)))
                                noGroup.Add(new ProtectCalcFnsSettingsViewModel(protects) { Title = Cfg.Properties.Resources.ProtectCalcFnsSettings });
                            if (protects.Any(p => p.InternalCircuits.Any()))
                                noGroup.Add(new ProtectInternalCircuitsSettingsViewModel(protects) { Title = Cfg.Properties.Resources.ProtectInternalCircuitsSettings });
                            // The outputs matrix is always added, between the conditional pages
                            // above and the LED matrix below.
                            noGroup.Add(new MatrixPageViewModel(protects) { Title = Cfg.Properties.Resources.OutputsMatrix, ActiveSignalsButtonEnable = true, IsAlwaysUpdate = true });
                            // The LED matrix is offered only when an indication block exists, both
                            // here and for each group.
                            if (t200.Config.BlockList.IndicationBlock != null)
                                noGroup.Add(new MatrixIndicationPageVm(protects) { Title = Cfg.Properties.Resources.LedsMatrix, ActiveSignalsButtonEnable = true, IsAlwaysUpdate = true });
                            // The off matrix is always the last page of the no-group folder.
                            noGroup.Add(new OffMatrixPageViewModel(protects) { Title = Cfg.Properties.Resources.OffMatrix, ActiveSignalsButtonEnable = true, IsAlwaysUpdate = true });
                            page.Add(noGroup);
                            // Group folders follow ProtectGroupList order and come after the
                            // no-group folder. A group with an empty protection list still gets
                            // parameters, registration, matrix, logic view and off matrix pages.
                            foreach (var protectGroup in t200.Config.ProtectGroupList)
                            {
                                // The folder for the current group is titled with the group name.
                                var noGroupVm = new PageViewModelBase() { Title = protectGroup.Name };
                                // Group parameter pages set IsAlwaysUpdate, which the no-group
                                // parameters page does not.
                                noGroupVm.Add(new ProtectParametersViewModel(protectGroup) { Title = Cfg.Properties.Resources.Parameters, HasClipboard = true, HasSelectDisplayMode = true, IsAlwaysUpdate = true });
                                noGroupVm.Add(new ProtectImosesPageViewModel(protectGroup) { Title = Cfg.Properties.Resources.RegistrationAndOscillography, HasClipboard = true });
                                if (protectGroup.Protects.SelectMany(x => x.PhysOutputs).Any())
                                    noGroupVm.Add(new PhysicalValuesPageViewModel(protectGroup) { Title = Cfg.Properties.Resources.PhysValueSignalsOscillography, HasClipboard = true });
                                if (protectGroup.Protects.Any(p => p.CalledFunctions.Any(f => f.OscillographyEnabled)))
                                    noGroupVm.Add(new ProtectCalcFnsSettingsViewModel(protectGroup) { Title = Cfg.Properties.Resources.ProtectCalcFnsSettings, HasClipboard = true });
                                if (protectGroup.Protects.Any(p => p.InternalCircuits.Any()))
                                    noGroupVm.Add(new ProtectInternalCircuitsSettingsViewModel(protectGroup) { Title = Cfg.Properties.Resources.ProtectInternalCircuitsSettings, HasClipboard = true });
                                noGroupVm.Add(new MatrixPageViewModel(protectGroup) { Title = Cfg.Properties.Resources.OutputsMatrix, ActiveSignalsButtonEnable = true, IsAlwaysUpdate = true });
                                if (t200.Config.BlockList.IndicationBlock != null)
                                    noGroupVm.Add(new MatrixIndicationPageVm(protectGroup) { Title = Cfg.Properties.Resources.LedsMatrix, ActiveSignalsButtonEnable = true, IsAlwaysUpdate = true });
                                // The logic view page exists only for protection groups and is
                                // filtered by the group name. The no-group folder has none.
                                noGroupVm.Add(new LogicViewPageViewModel(t200.HardLogicScheme, protectGroup.Name) { Title = Cfg.Properties.Resources.Logic });
                                // The off matrix closes each group folder and comes after the
                                // logic view page.
                                noGroupVm.Add(new OffMatrixPageViewModel(protectGroup) { Title = Cfg.Properties.Resources.OffMatrix, ActiveSignalsButtonEnable = true, IsAlwaysUpdate = true });
                                page.Add(noGroupVm);
                            }
                        }
                    };

                case MenuItemType.SettingsGroupsDiffKey:
                    // The difference page needs setting groups in use and Cfg07.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SettingsGroupsDiff, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new SettingsGroupsDiff()) { CheckAddedFunc = t200 => t200.UseSettingGroups && t200.Cfg07 };

                case MenuItemType.WaveFaultLocation:
                    // The folder is an empty page whose one to four children depend on whether the
                    // client is a wave fault client.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.WaveFaultLocation, Cfg.Properties.Resources.TerminalSettingsValues, t200 =>
                        new PageViewModelBase())
                    {
                        CheckAddedFunc = t200 => t200.Config.VisibleOMPSupported(),
                        AddChildAction = (t200, page) =>
                        {
                            // HF oscillography, network and time sync pages need a wave fault
                            // client. Line parameters are always present.
                            if (t200.Config.Client.IsWaveFault)
                                page.Add(new HfOsillographyViewModel
                                {
                                    Title = Cfg.Properties.Resources.HF_Oscillography,
                                    IsAlwaysUpdate = true
                                });
                            
                            // The resulting order, for example: with a wave fault client the
                            // folder reads HF oscillography, line parameters, network, time sync.
                            // Without one it holds line parameters only.
                            page.Add(new WaveFaultLocationParamLineViewModel
                            {
                                Title = Cfg.Properties.Resources.WFL_ParametersLines,
                                IsAlwaysUpdate = true
                            });

                            if (t200.Config.Client.IsWaveFault)
                            {
                                page.Add(new WaveFaultLocationNetWorkViewModel()
                                {
                                    Title = Cfg.Properties.Resources.PageNameNetWork,
                                    IsAlwaysUpdate = true
                                });
                                page.Add(new WaveFaultLocationSyncTimeViewModel()
                                {
                                    Title = Cfg.Properties.Resources.PageNameSyncTime,
                                    IsAlwaysUpdate = true
                                });
                            }
                        }
                    };

                #region Osc, Registrator GROUP

                case MenuItemType.OscSettingsViewModelKey:
                    // Oscillograph settings have no check and head the registration and
                    // oscillography group.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.OscillographSettings, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new OscSettingsViewModel());

                case MenuItemType.RegistratorPcapViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.RegistratorPcap, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new RegistratorPcapViewModel())
                    {
                        CheckAddedFunc = t200 => t200.Config.CzgVersion >= (CZGVersion)"5.0.0.2"
                    };

                case MenuItemType.OscAnalogInputsSettingsKey:
                    // This variant sets OscColumnsVisible and HasClipboard and clears
                    // BaseValShrt_TransfCoeff_HarmonicClmnsVis, the opposite of the analog input
                    // child page in the settings folder.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.AnalogInputs, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new AnalogInputsSettings { OscColumnsVisible = true, HasClipboard = true, BaseValShrt_TransfCoeff_HarmonicClmnsVis = false });

                case MenuItemType.ImosesPageViewModelKey:
                    // The logic signal registration page sets IsOnlyOscillAndReg and enables the
                    // clipboard.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.LogicSignals, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new ImosesPageViewModel { HasClipboard = true, IsOnlyOscillAndReg = true });

                case MenuItemType.DiscreteInputsRegistratorViewModelKey:
                    // This variant passes true to the same constructor that the main discrete
                    // input settings entry calls without arguments.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DiscreteInputs, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new DiscreteInputsViewModelBase(true) { HasClipboard = true });

                case MenuItemType.HdrConfigurationViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.PageNameHdrSettings, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new HdrConfigurationViewModel())
                    {
                        CheckAddedFunc = t200 => t200.Connection == null && t200.Config.CzgVersion >= (CZGVersion)"4.5.0.8"
                    };

                case MenuItemType.InfConfigurationViewModelKey:
                    // INF configuration uses exactly the same two conditions as HDR, so both
                    // appear or are hidden together.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.PageNameInfSettings, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new InfConfigurationViewModel())
                    {
                        CheckAddedFunc = t200 => t200.Connection == null && t200.Config.CzgVersion >= (CZGVersion)"4.5.0.8"
                    };

                case MenuItemType.CalculatedValuesViewModelBaseKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.CalculatedValues, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new CalculatedValuesViewModelBase())
                    {
                        CheckAddedFunc = t200 => t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.Any(r => r.LzgRegistratorGroup.Name == "CalcMeas") || t200.Config.CzgVersion >= (CZGVersion)"4.5.0.2"
                    };

                case MenuItemType.MatrixOutRegistratorKey:
                    // First would throw without an enabled "MatrixOut" group. The check below uses
                    // the same name and runs before the page is created, so the two names must
                    // stay identical. The same pairing holds for the other registrator group
                    // entries.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.MatrixOutputs, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new RegistratorValuesViewModelBase(t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.First(r => r.LzgRegistratorGroup.Name == "MatrixOut")))
                    {
                        // Besides the title given to the constructor, this node also sets Title in
                        // its initializer, as the RegistratorLogKey, TerminalSignals and
                        // OperationalControl nodes do.
                        CheckAddedFunc = t200 => t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.Any(r => r.LzgRegistratorGroup.Name == "MatrixOut"),
                        Title = Cfg.Properties.Resources.regGroupDiscreteOutputs
                    };

                case MenuItemType.StateDspRegistratorKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.StateDsp, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new RegistratorValuesViewModelBase(t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.First(r => r.LzgRegistratorGroup.Name == "StateDSP")))
                    {
                        CheckAddedFunc = t200 => t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.Any(r => r.LzgRegistratorGroup.Name == "StateDSP")
                    };

                case MenuItemType.SSFRegistratorKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.StateSsf, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new RegistratorValuesViewModelBase(t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.First(r => r.LzgRegistratorGroup.Name == "SSF")))
                    {
                        CheckAddedFunc = t200 => t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.Any(r => r.LzgRegistratorGroup.Name == "SSF")
                    };

                case MenuItemType.IncomingGoosePageViewModelKey:
                    // The incoming goose registration page is the only registrator group page here
                    // built with IsAlwaysUpdate.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.MenuViewModel_IncomingGoose, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new RegistratorValuesViewModelBase(t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.First(r => r.LzgRegistratorGroup.Name == "GooseIn")) { IsAlwaysUpdate = true })
                    {
                        CheckAddedFunc = t200 => t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.Any(r => r.LzgRegistratorGroup.Name == "GooseIn")
                    };

                case MenuItemType.RegistratorSlowLogicKey:
                    // The page gets every enabled group named "CpLogicBinaryOut" or
                    // "CpLogicDbitOut", so the list holds one or two groups. The check requires at
                    // least one.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SlowLogic, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new SlowLogicViewModelBase(t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.Where(r => r.LzgRegistratorGroup.Name == "CpLogicBinaryOut" || r.LzgRegistratorGroup.Name == "CpLogicDbitOut").ToList()))
                    {
                        CheckAddedFunc = t200 => t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.Any(r => r.LzgRegistratorGroup.Name == "CpLogicBinaryOut" || r.LzgRegistratorGroup.Name == "CpLogicDbitOut")
                    };

                case MenuItemType.RegistratorBlocksDiagKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.RegGroup_Block_diagnostics, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new RegistratorValuesViewModelBase(t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.First(r => r.LzgRegistratorGroup.Name == "BlocksDiag")))
                    {
                        CheckAddedFunc = t200 => t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.Any(r => r.LzgRegistratorGroup.Name == "BlocksDiag")
                    };

                case MenuItemType.RegistratorBlocksErrorsKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.RegGroup_Block_errors, Cfg.Properties.Resources.SettingsRegistrationAndOscillography, t200 => new RegistratorValuesViewModelBase(t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.First(r => r.LzgRegistratorGroup.Name == "BlocksErrors")))
                    {
                        CheckAddedFunc = t200 => t200.Config.GetComponent<CZGRegistrator>().EnabledRegistratorGroups.Any(r => r.LzgRegistratorGroup.Name == "BlocksErrors")
                    };
                #endregion Osc, Registrator GROUP
                #region System GROUP
                case MenuItemType.TerminalParamsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.TerminalParameters, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new TerminalParamsViewModel());

                case MenuItemType.SettingsGroupsParamsKey:
                    // Setting group parameters need only Cfg07, while the difference page also
                    // needs UseSettingGroups. A Cfg07 terminal without setting groups therefore
                    // shows the parameters but not the difference.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.SettingsGroups, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new SettingsGroupsParams()) { CheckAddedFunc = t200 => t200.Cfg07 };
                #endregion System GROUP
                #region PortsServices GROUP
                case MenuItemType.PortsSettingsViewModelKey:
                    // Port settings set IsAlwaysUpdate, while reserving settings below are built
                    // without flags.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.PortsSettings, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new PortsSettingsViewModel() { IsAlwaysUpdate = true });

                case MenuItemType.ReservingSettingsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.ReservingSettings, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new ReservingSettingsViewModel());

                case MenuItemType.NetworkAnalogInputsSettingsKey:
                    // Network analog input settings set HasClipboard and HasSelectDisplayMode.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.AnalogInputsSettings, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new AnalogInputsAsuSettings { HasClipboard = true, HasSelectDisplayMode = true });

                case MenuItemType.CalcValuesProtocolParamsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.CalcValues, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new CalcValuesProtocolParamsViewModel() { HasClipboard = true });

                case MenuItemType.TimeSyncFolderKey:
                    // The time synchronisation folder has no check, and its child builder always
                    // adds the parameters page, so it is never listed without children.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.TimeSynchronization, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new PageViewModelBase())
                    {
                        AddChildAction = (t200, page) =>
                        {
                            // The protocol control page is offered only when the configuration
                            // allows removing Ethernet protocols.
                            if(t200.Config.AllowRemoveEthProtocolsInSM())
                                page.Add(new SyncProtocolsViewModel { Title = Cfg.Properties.Resources.Control });
                            page.Add(new TimeSyncSettingsViewModel { Title = Cfg.Properties.Resources.Parameters, IsAlwaysUpdate = true });
                            // Only PTP and SNTP protocols appear here. The communication protocols
                            // folder excludes the same two.
                            foreach (var ethProtocol in t200.Config.EthernetProtocols.Where(p => p.IsPTP || p.IsSntp))
                            {
                                // Pages here are titled with the protocol's Name, whereas the
                                // communication protocols folder titles its Ethernet pages with
                                // ToString.
                                page.Add(new EthernetProtocolParamsViewModel(ethProtocol) { Title = ethProtocol.Name });
                            }
                        }
                    };

                case MenuItemType.CommunicationProtocolsFolderKey:
                    // This folder also has no check. Its children come in a fixed order:
                    // non-client serial protocols, Modbus RTU clients, other Ethernet protocols,
                    // Modbus TCP clients, then one subfolder per IEC 61850 protocol.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.CommunicationProtocols, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new PageViewModelBase())
                    {
                        AddChildAction = (t200, page) =>
                        {
                            // Serial protocols are split into non-client and Modbus RTU client
                            // pages by the same flag, so each appears exactly once. Clients come
                            // after the others.
                            foreach (var serProtocol in t200.Config.SerialProtocols.Where(p => !p.LzgProgramProtocol.IsModbusRTUClient))
                            {
                                // Serial pages keep the configuration's order within each of the
                                // two passes.
                                page.Add(new SerialProtocolParamsViewModel(serProtocol) { Title = serProtocol.Name });
                            }

                            foreach (var serClientProtocol in t200.Config.SerialProtocols.Where(p => p.LzgProgramProtocol.IsModbusRTUClient))
                            {
                                // Client pages set IsAlwaysUpdate, unlike the plain serial
                                // protocol pages.
                                page.Add(new ModbusRTUClientParamsViewModel(serClientProtocol) { Title = serClientProtocol.Name, IsAlwaysUpdate = true });
                            }

                            // Ethernet protocols are split between folders. PTP and SNTP go to
                            // time synchronisation, while IEC 61850, Modbus TCP clients and wave
                            // fault blocks have their own pages below or elsewhere, so this filter
                            // keeps each protocol in a single place.
                            foreach (var ethProtocol in t200.Config.EthernetProtocols.Where(p => !p.IsPTP && !p.IsSntp && !p.IsIec61850 && !p.IsModbusTCPClient && !p.IsWaveFultBlock))
                            {
                                page.Add(new EthernetProtocolParamsViewModel(ethProtocol) { Title = ethProtocol.ToString() });
                            }

                            // Modbus TCP clients are listed in Index order, independent of their
                            // order in the configuration.
                            foreach (var ethClientProtocol in t200.Config.EthernetProtocols.Where(p => p.IsModbusTCPClient).OrderBy(p=>p.Index))
                            {
                                page.Add(new ModbusTCPClientParamsViewModel(ethClientProtocol) { Title = ethClientProtocol.ToString(), IsAlwaysUpdate = true });
                            }
                            // The data-set view is considered only when the configuration supports
                            // the user data model. Otherwise the flag stays false and the classic
                            // goose pages are shown.
                            bool showGooseAsDs = t200.Config.ConfigSupportUserDataModel();
                            if (showGooseAsDs)
                            {
                                // When there is no IEC 61850 protocol, add is null and add?.Count
                                // is null. The lifted comparison null > 10 is false, so the flag
                                // keeps the value from ConfigSupportUserDataModel.
                                var add = t200.Config.EthernetProtocols.Iec61850?.AdditionalParameters;
                                // Additional parameter index 10 can switch the goose-as-data-set
                                // view off. This needs at least 11 entries, for example Count 11.
                                // bool.TryParse sets the flag to false when the value is null or
                                // not "True"/"False", so any value other than a parsable true
                                // hides it.
                                if (add?.Count > 10)
                                    bool.TryParse(add[10].Value?.ToString(), out showGooseAsDs);
                            }
                            // Each IEC 61850 protocol gets its own subfolder, so two such
                            // protocols give two subfolders with the same set of pages, differing
                            // only in title and in the protocol given to the parameters page.
                            foreach (var iec61850 in t200.Config.EthernetProtocols.Where(p => p.IsIec61850))
                            {
                                // The subfolder is titled with the protocol name and is attached
                                // to the parent before its own pages are added.
                                var outGooseGroup = new PageViewModelBase { Title = iec61850.Name };
                                page.Add(outGooseGroup);
                                // The parameters page is the only page in the subfolder that
                                // receives the protocol. The goose, SV, data set, report block and
                                // node pages are built without it.
                                outGooseGroup.Add(new EthernetProtocolParamsViewModel(iec61850) { Title = Cfg.Properties.Resources.Parameters });
                                // In goose-as-data-set mode, the outgoing goose page is left out.
                                // Incoming goose and parameters are always present.
                                if (!showGooseAsDs)
                                    outGooseGroup.Add(new Iec61850OutGooseViewModel { Title = Cfg.Properties.Resources.OutGoose });
                                outGooseGroup.Add(new Iec61850InGooseViewModel { Title = Cfg.Properties.Resources.InGoose });
                                // The incoming SV page is added to every IEC 61850 group, but only
                                // when the block list holds at least one SV block.
                                if (t200.Config.BlockList.OfType<CzgSvBlock>().Any())
                                    outGooseGroup.Add(new SvAsduValuesViewModel(t200.Config) { Title = Cfg.Properties.Resources.InSv });
                                // The data set and report block pages follow the same flag as the
                                // outgoing goose page, so all three appear or vanish together.
                                if (!showGooseAsDs)
                                {
                                    
                                    outGooseGroup.Add(new Iec61850DataSetsViewModel { Title = Cfg.Properties.Resources.DataSets, IsAlwaysUpdate = true });
                                    outGooseGroup.Add(new Iec61850ReportBlocksViewModel { Title = Cfg.Properties.Resources.ReportBlocks, IsAlwaysUpdate = true });
                                }
                                // The additional nodes page needs both a loaded 61850 library and
                                // additional nodes reported by the terminal.
                                if (t200.Lib61850 != null && t200.HasAddNodes61850)
                                    outGooseGroup.Add(new Iec61850NodesViewModel { Title = Cfg.Properties.Resources.AdditionalNodes });
                            }
                        }
                    };

                case MenuItemType.UserDataViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.UserData, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new UserDataViewModel { HasClipboard = true }) { CheckAddedFunc = t200 => t200.Config.CzgVersion >= (CZGVersion)"4.5.0.3" && t200.Config.CzgVersion < (CZGVersion)"4.5.1.3" };
                #endregion PortsServices GROUP
                #endregion

                #region Measurings
                case MenuItemType.AdcMeasuringsViewModelKey:
                    // ADC measurings have no check and sit under current values.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.AdcMeasurings, Cfg.Properties.Resources.CurrentValues, t200 => new AdcMeasuringsViewModel());

                case MenuItemType.IndicationMeasuringsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.IndicationMeasurings, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new IndicationMeasuringsViewModel()) { CheckAddedFunc = t200 => t200.Config.CzgVersion >= (CZGVersion)"4.1.1.0" };

                case MenuItemType.ControlPermissionViewModelKey:
                    // Remote control rights follow IsRemoteControlRightSupported and set
                    // IsAlwaysUpdate.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.RemoteControlRights, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new ControlPermissionViewModel { IsAlwaysUpdate = true }) { CheckAddedFunc = t200 => t200.Config.IsRemoteControlRightSupported() };

                case MenuItemType.UpaskSettingsViewModelKey:
                    // The same three-part check gates the HF channel measuring entry and the
                    // transceiver command test, so all three appear together. The folder itself is
                    // an empty page that only holds the settings pages.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.Transceiver, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new PageViewModelBase())
                    {
                        CheckAddedFunc = t200 => t200.Cfg7109And8002 && t200.Config.Client.IsUPASK && t200.Config.BlockList.TransceiverBlock != null,
                        AddChildAction = (t200, page) =>
                        {
                            // Common parameters come first and alarm parameters last, with the
                            // receiver and transmitter pages between them when present.
                            page.Add(new UpaskCommonSettingsViewModel { Title = Cfg.Properties.Resources.CommonParameters });
                            // Receiver and transmitter pages follow the configured hardware.
                            // Common and alarm pages are always added.
                            if (t200.Config.UpaskSettings.HasReceiver)
                                page.Add(new UpaskReceiverSettingsViewModel { Title = Cfg.Properties.Resources.Receiver, IsAlwaysUpdate = true });
                            if (t200.Config.UpaskSettings.HasTransmitter)
                                page.Add(new UpaskTransmitterSettingsViewModel { Title = Cfg.Properties.Resources.Transmitter, IsAlwaysUpdate = true });
                            page.Add(new UpaskAlarmSettingsViewModel { Title = Cfg.Properties.Resources.SignalizationParameters, IsAlwaysUpdate = true });
                        }
                    };

                case MenuItemType.UpaskDigitalSettingsViewModelKey:
                    // HFPPSupported together with a digital process block also gates the digital
                    // HF measuring and test entries. The children appear in this order: common,
                    // receiver, transmitter, protect, alarm, settings, compatibility. With every
                    // flag set and a function other than RPUS, all seven are present.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.TransceiverHF, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new PageViewModelBase())
                    {
                        CheckAddedFunc = t200 => t200.Config.HFPPSupported() && t200.Config.BlockList.DigitalProcessBlock != null,
                        AddChildAction = (t200, page) =>
                        {
                            page.Add(new UpaskDigitalCommonSettingsViewModel { Title = Cfg.Properties.Resources.CommonParameters, IsAlwaysUpdate = true });
                            // Each optional digital page depends on its own flag in
                            // UpaskDigitalSettings, read when the children are built. Clearing
                            // HasReceiver, for example, leaves out only the receiver command page.
                            if (t200.Config.UpaskDigitalSettings.HasReceiver)
                                page.Add(new UpaskDigitalReceiverSettingsViewModel { Title = Cfg.Properties.Resources.ReceiverCommand, IsAlwaysUpdate = true });
                            if (t200.Config.UpaskDigitalSettings.HasTransmitter)
                                page.Add(new UpaskDigitalTransmitterSettingsViewModel { Title = Cfg.Properties.Resources.TransmitterCommand, IsAlwaysUpdate = true });
                            if (t200.Config.UpaskDigitalSettings.HasProtect)
                                page.Add(new UpaskDigitalProtectSettingsModel { Title = Cfg.Properties.Resources.HFProtectSettings, IsAlwaysUpdate = true });
                            page.Add(new UpaskDigitalAlarmSettingsViewModel { Title = Cfg.Properties.Resources.SignalizationParameters, IsAlwaysUpdate = true });
                            // The settings page is always added, right after the alarm page.
                            page.Add(new UpaskDigitalSettingsModel { Title = Cfg.Properties.Resources.Settings, IsAlwaysUpdate = true });
                            // The compatibility page is left out only for the RPUS function.
                            if (t200.Config.UpaskDigitalSettings.Function != UPASKFunction.RPUS)
                                page.Add(new UpaskDigitalCompatableViewModel { Title = Cfg.Properties.Resources.Compatable, IsAlwaysUpdate = true });
                        }
                    };

                case MenuItemType.LineInterfaceUnitKey:
                    // This folder needs both a line interface block and a digital interface unit
                    // client, while the line interface state and test entries test DIUSupported
                    // with the block instead. Its six child pages are fixed and are always added
                    // in this order.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.DigitalInterface_FO_CS, Cfg.Properties.Resources.TerminalSettingsValues, t200 => new PageViewModelBase())
                    {
                        CheckAddedFunc = t200 => t200.Config.BlockList.LineInterfaceBlock != null && t200.Config.Client.IsDigitalInterfaceUnit,
                        AddChildAction = (t200, page) =>
                        {
                            page.Add(new UpaskLineInterfaceCommonSettingsViewModel { Title = Cfg.Properties.Resources.CommonParameters, IsAlwaysUpdate = true });
                            // The command set title format gets an empty string, so its
                            // placeholder shows nothing.
                            page.Add(new UpaskLineInterfaceCommandSetViewModel() { Title = string.Format(Cfg.Properties.Resources.CommandSetsParameters, string.Empty), IsAlwaysUpdate = true });
                            // The command table, command matrix, time slot and SFP module pages
                            // follow the command set page, all with IsAlwaysUpdate.
                            page.Add(new UpaskLineInterfaceCommandsViewModel { Title = Cfg.Properties.Resources.CommandTable, IsAlwaysUpdate = true });
                            page.Add(new MatrixLineInterfaceViewModel { Title = Cfg.Properties.Resources.MatrixFormationCommand, ActiveSignalsButtonEnable = true, IsAlwaysUpdate = true });
                            page.Add(new UpaskLineInterfaceTimeSlotsViewModel { Title = Cfg.Properties.Resources.TimeSlotSetting, IsAlwaysUpdate = true });
                            page.Add(new UpaskLineInterfaceSfpModuleViewModel { Title = Cfg.Properties.Resources.SFPModuleParams, IsAlwaysUpdate = true });
                        }
                    };

                case MenuItemType.UpaskMeasuringsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.HfChannelMeasuring, Cfg.Properties.Resources.CurrentValues, t200 => new UpaskMeasuringsViewModel()) { CheckAddedFunc = t200 => t200.Cfg7109And8002 && t200.Config.Client.IsUPASK && t200.Config.BlockList.TransceiverBlock != null };

                case MenuItemType.UpaskDigitalMeasuringsViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.HfChannelMeasuring, Cfg.Properties.Resources.CurrentValues, t200 => new UpaskDigitalMeasuringsViewModel { IsAlwaysUpdate = true }) { CheckAddedFunc = t200 => t200.Config.HFPPSupported() && t200.Config.BlockList.DigitalProcessBlock != null };

                case MenuItemType.LineInterfaceStateKey:
                    // The line interface state and SFP module state pages share the
                    // DIUSupported-and-block check with the line interface test page.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.LineInterfaceState, Cfg.Properties.Resources.CurrentValues, t200 => new LineInterfaceStateViewModel { IsAlwaysUpdate = true }) { CheckAddedFunc = t200 => t200.Config.DIUSupported() && t200.Config.BlockList.LineInterfaceBlock != null };

                case MenuItemType.LineInterfaceSfpModuleStateKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.LineInterfaceSFPModuleState, Cfg.Properties.Resources.CurrentValues, t200 => new LineInterfaceSfpModuleStateViewModel { IsAlwaysUpdate = true }) { CheckAddedFunc = t200 => t200.Config.DIUSupported() && t200.Config.BlockList.LineInterfaceBlock != null };

                #endregion Measurings

                #region Tests

                case MenuItemType.TestUpaskTranceiverViewModelKey:
                    // Two HF command test entries share one title. This one follows the
                    // transceiver check and the next one the digital process check, so a terminal
                    // meeting both would list two entries with the same title.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.HighFrequencyCommandTesting, Cfg.Properties.Resources.Tests, t200 => new TestUpaskTranceiverViewModel { IsAutorization = true, IsAlwaysUpdate = true }) { CheckAddedFunc = t200 => t200.Cfg7109And8002 && t200.Config.Client.IsUPASK && t200.Config.BlockList.TransceiverBlock != null };

                case MenuItemType.TestUpaskDigitalTranceiverViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.HighFrequencyCommandTesting, Cfg.Properties.Resources.Tests, t200 => new TestUpaskDigitalTranceiverViewModel { IsAutorization = true, IsAlwaysUpdate = true, IsTestPage = true }) { CheckAddedFunc = t200 => t200.Config.HFPPSupported() && t200.Config.BlockList.DigitalProcessBlock != null };

                case MenuItemType.TestLineInterfaceTranceiverViewModelKey:
                    return new MenuNodeViewModel(Cfg.Properties.Resources.HighLineInterfaceCommandTesting, Cfg.Properties.Resources.Tests, t200 => new TestLineInterfaceTranceiverViewModel { IsAutorization = true, IsAlwaysUpdate = true, IsTestPage = true }) { CheckAddedFunc = t200 => t200.Config.DIUSupported() && t200.Config.BlockList.LineInterfaceBlock != null };

                case MenuItemType.PcapFilesViewModelKey:
                    // A missing pcap settings object counts as disabled.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.PcapFiles, Cfg.Properties.Resources.Tools, t200 => new PcapFilesViewModel() { IsForceUpdateAllowed = true }) { CheckAddedFunc = t200 => t200.Config.Soft.RegistratorPcapSettings?.EnabledRegPcap ?? false };
                #endregion Tests

                case MenuItemType.RegistratorLogKey:
                    // The measurement logger uses the same resource as title and category and sets
                    // Title again in the initializer. It is shown only when
                    // MeasurementLoggerEnabled holds.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.MeasLogName, Cfg.Properties.Resources.MeasLogName, t200 => new MeasurementLoggerPageViewModel()
                    {
                        IsForceUpdateAllowed = true
                    })
                    {
                        CheckAddedFunc = t200 => t200.Config.MeasurementLoggerEnabled(),
                        Title = Cfg.Properties.Resources.MeasLogName
                    };
                case MenuItemType.TerminalSignals:
                    // Terminal signals form a folder of exactly two pages, shown when
                    // Iec103SlaveAnd104ClientRegGroupsSupported holds.
                    return new MenuNodeViewModel(Cfg.Properties.Resources.TerminalSignals, Cfg.Properties.Resources.TerminalSignals, t200 => new PageViewModelBase())
                    {
                        CheckAddedFunc = t200 => t200.Config.Iec103SlaveAnd104ClientRegGroupsSupported(),
                        Title = Cfg.Properties.Resources.TerminalSignals,
                        AddChildAction = (t200, page) =>
                        {
                            // The IEC 60870-5-103 page is added before the 104 page, and both set
                            // IsForceUpdateAllowed.
                            page.Add(new Iec103ViewModel() { Title = Cfg.Properties.Resources.IEC60870_5_103, IsForceUpdateAllowed = true });
                            page.Add(new Iec104ViewModel
                            {
                                Title = Cfg.Properties.Resources.IEC60870_5_104,
                                IsForceUpdateAllowed = true
                            });
                        }

                    };
                case MenuItemType.OperationalControl:
                    // The title and category here are literal strings rather than resources, so
                    // they stay the same whatever the interface language.
                    return new MenuNodeViewModel("Оперативное управление", "Оперативное управление", t200 => new OpControlPageViewModel()
                    {
                        IsForceUpdateAllowed = true
                    })
                    {
                        // Operational control is always shown. It is listed only in the offline
                        // menu.
                        CheckAddedFunc = t200 => true,
                        Title = "Оперативное управление"
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Nodes are found by a linear scan of the owner's list of pairs, so each lookup takes time
        /// in proportion to the number of cached types.
        /// </summary>
        public MenuNodeViewModel GetMenuNodeFromCache(MenuItemType type)
        {
            // Category entries appear many times in one menu, and each gets its own title on its
            // page, so they bypass the shared cache and always get a fresh node.
            if (type == MenuItemType.CategoryPageKey)
                return CreateMenuNode(type);

            // FirstOrDefault on a list of key/value pairs returns a default pair with a null Value
            // when nothing matches, so a null Value here is treated as a cache miss. A type whose
            // node came back null from CreateMenuNode is never returned from the cache.
            var k = Owner.MenuNodeViewModelCache.FirstOrDefault(m => m.Key == type);

            if (k.Value != null)
                return (MenuNodeViewModel)k.Value;

            var newViewModel = CreateMenuNode(type);
            // A node is stored per menu item type on the owning ManagerMenu, so every later menu
            // built through the same owner reuses this node and its CheckAddedFunc and
            // AddChildAction.
            Owner.MenuNodeViewModelCache.Add(new KeyValuePair<MenuItemType, MenuNodeViewModel>(type, newViewModel));
            // The returned node is the one just stored, so the next lookup for the same type gets
            // this same object.
            return newViewModel;
        }

        /// <summary>
        /// A new list is built on every access, so callers may change it without affecting later
        /// reads.
        /// </summary>
        public static List<MenuXmlItem> DefaultMenu
        {
            get
            {
                // The order of this list is the order of the finished tree, because
                // GenerateTreeMenu adds pages in list order, depth-first.
                var list = new List<MenuXmlItem>
                {
                    new MenuXmlItem(Cfg.Properties.Resources.CurrentValues)
                    {
                        // Entries whose checks fail drop out one by one, so a terminal may show
                        // this category with only some of these pages.
                        Items = new List<MenuXmlItem>
                        {
                            new MenuXmlItem(MenuItemType.AnalogInputsPageViewModelKey),
                            new MenuXmlItem(MenuItemType.DataSetMeasuringsViewModelKey),
                            new MenuXmlItem(Cfg.Properties.Resources.DiscreteSignals)
                            {
                                Items = new List<MenuXmlItem>
                                {
                                    new MenuXmlItem(MenuItemType.LogicSignalsViewModelKey),
                                    new MenuXmlItem(MenuItemType.DiscreteInputsViewModelKey),
                                    new MenuXmlItem(MenuItemType.DiscreteOutputsViewModelKey),
                                    new MenuXmlItem(MenuItemType.SsfSignalsViewModelKey),
                                    new MenuXmlItem(MenuItemType.DspSignalsViewModelKey),
                                    new MenuXmlItem(MenuItemType.LedsViewModelKey),
                                    new MenuXmlItem(MenuItemType.SmvBlockStatesViewModelKey)
                                },
                            },
                            new MenuXmlItem(MenuItemType.CalculatedValuesViewModelKey),
                            new MenuXmlItem(MenuItemType.AdcMeasuringsViewModelKey),
                            new MenuXmlItem(MenuItemType.RegistratorLogKey),
                            new MenuXmlItem(MenuItemType.UpaskMeasuringsViewModelKey),
                            new MenuXmlItem(MenuItemType.UpaskDigitalMeasuringsViewModelKey),
                            new MenuXmlItem(MenuItemType.ProtectGroupStateKey),
                            new MenuXmlItem(MenuItemType.HardLogicPageViewModelKey),
                            new MenuXmlItem(MenuItemType.FlexLogicPageViewModelKey),
                            new MenuXmlItem(MenuItemType.SlowLogicPageViewModelKey),
                            new MenuXmlItem(MenuItemType.EckPageViewModelKey),
                            new MenuXmlItem(MenuItemType.RemoteControlEck),
                            new MenuXmlItem(MenuItemType.LineInterfaceStateKey),
                            new MenuXmlItem(MenuItemType.LineInterfaceSfpModuleStateKey),
                            new MenuXmlItem(MenuItemType.TerminalSignals)
                        }
                    },

                    new MenuXmlItem(Cfg.Properties.Resources.Tools)
                    {
                        Items = new List<MenuXmlItem>
                        {
                            new MenuXmlItem(MenuItemType.RegistratorPageViewModelKey),
                            new MenuXmlItem(MenuItemType.OscListViewModelKey),
                            new MenuXmlItem(MenuItemType.SwitchUnitsViewModelKey),
                            new MenuXmlItem(MenuItemType.FileManagerViewModelKey),
                            new MenuXmlItem(MenuItemType.TerminalDocumentsViewModelKey),
                            new MenuXmlItem(MenuItemType.ReportsWaveFaultLocationModelKey),
                            new MenuXmlItem(MenuItemType.FilesWaveFaultLocationModelKey),
                            new MenuXmlItem(MenuItemType.PcapFilesViewModelKey),
                            new MenuXmlItem(MenuItemType.TerminalLogsViewModelKey),
                            new MenuXmlItem(MenuItemType.DiagnosticSvLogsViewModelKey),
                            new MenuXmlItem(MenuItemType.DiagnosticGooseLogsViewModelKey)
                        }
                    },

                    new MenuXmlItem(Cfg.Properties.Resources.ServiceMenu)
                    {
                        Items = new List<MenuXmlItem>
                        {
                            new MenuXmlItem(MenuItemType.ADCServiceKey),
                            new MenuXmlItem(MenuItemType.MemoryMapViewModelKey),
                            new MenuXmlItem(MenuItemType.NetworkDiagnosticsViewModelKey),
                            new MenuXmlItem(MenuItemType.DspDiagnosticsViewModelKey),
                            new MenuXmlItem(MenuItemType.HardwareConfigViewModelKey),
                            new MenuXmlItem(MenuItemType.BlockDiagnosticsViewModelKey),
                            new MenuXmlItem(MenuItemType.UpaskControlDigitalkey)
                        }
                    },

                    new MenuXmlItem(Cfg.Properties.Resources.Tests)
                    {
                        Items = new List<MenuXmlItem>
                        {
                            new MenuXmlItem(MenuItemType.TestLogicViewModelKey),
                            new MenuXmlItem(MenuItemType.ImosEmulationViewModelKey),
                            new MenuXmlItem(MenuItemType.LogicEmulationViewModelKey),
                            new MenuXmlItem(MenuItemType.DataSetEmulationViewModelKey),
                            new MenuXmlItem(MenuItemType.LedDiagnosticsViewModelKey),
                            new MenuXmlItem(MenuItemType.TestRelayViewModelKey),
                            new MenuXmlItem(MenuItemType.TestSvViewModelKey),
                            new MenuXmlItem(MenuItemType.TestUpaskTranceiverViewModelKey),
                            new MenuXmlItem(MenuItemType.TestUpaskDigitalTranceiverViewModelKey),
                            new MenuXmlItem(MenuItemType.TestLineInterfaceTranceiverViewModelKey)
                        }
                    }
                };
                // The settings subtree is appended last, after the live value, tool, service and
                // test categories.
                list.Add(SettingsMenuPatch);
                return list;
            }
        }

        /// <summary>
        /// An expression-bodied property, so every access builds new item objects. The default and
        /// offline menus never share instances.
        /// </summary>
        private static  MenuXmlItem SettingsMenuPatch => new MenuXmlItem(Cfg.Properties.Resources.TerminalSettingsValues)
        {
            Items = new List<MenuXmlItem>
            {
                new MenuXmlItem(MenuItemType.AnalogInputsSettingsKey),
                new MenuXmlItem(MenuItemType.DiscreteInputsViewModelBaseKey),
                new MenuXmlItem(MenuItemType.DiscreteOutputsViewModelBaseKey),
                new MenuXmlItem(MenuItemType.LedsViewModelBaseKey),
                new MenuXmlItem(MenuItemType.SlowLogicSettingsKey),
                new MenuXmlItem(MenuItemType.CalculatedValuesParamsViewModelKey),
                new MenuXmlItem(MenuItemType.IndicationMeasuringsViewModelKey),
                new MenuXmlItem(MenuItemType.SwitchUnitsSettingsViewModelKey),
                new MenuXmlItem(MenuItemType.CalcValuesSettingsKey),
                new MenuXmlItem(MenuItemType.ProtectsOnOffViewModelKey),
                new MenuXmlItem(MenuItemType.ProtectsSettingsKey),
                new MenuXmlItem(MenuItemType.SettingsGroupsDiffKey),
                new MenuXmlItem(Cfg.Properties.Resources.RegistrationAndOscillography)
                {
                    Items = new List<MenuXmlItem>
                    {
                        new MenuXmlItem(MenuItemType.OscSettingsViewModelKey),
                        new MenuXmlItem(MenuItemType.OscAnalogInputsSettingsKey),
                        new MenuXmlItem(MenuItemType.ImosesPageViewModelKey),
                        new MenuXmlItem(MenuItemType.DiscreteInputsRegistratorViewModelKey),
                        new MenuXmlItem(MenuItemType.CalculatedValuesViewModelBaseKey),
                        new MenuXmlItem(MenuItemType.MatrixOutRegistratorKey),
                        new MenuXmlItem(MenuItemType.StateDspRegistratorKey),
                        new MenuXmlItem(MenuItemType.SSFRegistratorKey),
                        new MenuXmlItem(MenuItemType.IncomingGoosePageViewModelKey),
                        new MenuXmlItem(MenuItemType.RegistratorPcapViewModelKey),
                        new MenuXmlItem(MenuItemType.RegistratorSlowLogicKey),
                        new MenuXmlItem(MenuItemType.HdrConfigurationViewModelKey),
                        new MenuXmlItem(MenuItemType.InfConfigurationViewModelKey),
                        new MenuXmlItem(MenuItemType.RegistratorBlocksDiagKey),
                        new MenuXmlItem(MenuItemType.RegistratorBlocksErrorsKey)
                    }
                },
                new MenuXmlItem(Cfg.Properties.Resources.SystemParameters)
                {
                    Items = new List<MenuXmlItem>
                    {
                        new MenuXmlItem(MenuItemType.TerminalParamsViewModelKey),
                        new MenuXmlItem(MenuItemType.SettingsGroupsParamsKey)
                    }
                },
                new MenuXmlItem(Cfg.Properties.Resources.DigitalCommunicationChannels)
                {
                    Items = new List<MenuXmlItem>
                    {
                        new MenuXmlItem(MenuItemType.PortsSettingsViewModelKey),
                        new MenuXmlItem(MenuItemType.ReservingSettingsViewModelKey),
                        new MenuXmlItem(MenuItemType.NetworkAnalogInputsSettingsKey),
                        new MenuXmlItem(MenuItemType.CalcValuesProtocolParamsViewModelKey),
                        new MenuXmlItem(MenuItemType.TimeSyncFolderKey),
                        new MenuXmlItem(MenuItemType.CommunicationProtocolsFolderKey),
                        new MenuXmlItem(MenuItemType.UserDataViewModelKey),
                        new MenuXmlItem(MenuItemType.ControlPermissionViewModelKey)
                    }
                },
                new MenuXmlItem(MenuItemType.UpaskSettingsViewModelKey),
                new MenuXmlItem(MenuItemType.UpaskDigitalSettingsViewModelKey),
                new MenuXmlItem(MenuItemType.LineInterfaceUnitKey),
                new MenuXmlItem(MenuItemType.WaveFaultLocation)
            }
        };

        /// <summary>
        /// The offline menu has only logic schemes, offline registrator and switch unit files,
        /// operational control and the settings subtree. Entries whose checks fail are dropped as
        /// usual.
        /// </summary>
        public static List<MenuXmlItem> OfflineMenu
        {
            get
            {
                // Offline entries sit at the top level rather than inside categories, so they
                // become direct children of the root after the terminal information page.
                var list = new List<MenuXmlItem>();


                list.Add(new MenuXmlItem(MenuItemType.HardLogicPageViewModelKey));
                list.Add(new MenuXmlItem(MenuItemType.FlexLogicPageViewModelKey));
                list.Add(new MenuXmlItem(MenuItemType.SlowLogicPageViewModelKey));
                // These two entries pass their checks only when the registrator and switch unit
                // offline files exist at generation time.
                list.Add(new MenuXmlItem(MenuItemType.RegistratorOfflinePageViewModelKey));
                list.Add(new MenuXmlItem(MenuItemType.SwitchUnitsOfflineViewModelKey));
                list.Add(new MenuXmlItem(MenuItemType.OperationalControl));


                list.Add(SettingsMenuPatch);
                return list;
            }
        }

        /// <summary>
        /// The menu tree is built immediately from the given item list, using nodes cached on
        /// managerMenu.
        /// </summary>
        public MenuViewModel(ManagerMenu managerMenu, T200 term, List<MenuXmlItem> menuItemXmlList)
        {
            Owner = managerMenu;
            // With no terminal, Pages is never initialised and no tree is built. Only Owner is
            // set.
            if (term == null)
                return;

            // A new collection is created before the first Add, so the terminal information page
            // and the generated nodes go into an empty list.
            Pages = new System.Collections.ObjectModel.ObservableCollection<PageViewModelBase>();
            // The terminal information page is always the first entry, before any generated node.
            Add(MainViewModel.Instance.TerminalInfo);

            // Generation uses the terminal from Owner.Owner.ITerminal, not the term argument. That
            // argument only decides whether a tree is built at all.
            GenerateTreeMenu(menuItemXmlList, this);
        }

        /// <summary>
        /// Adds the pages of menuItems under parent depth-first, in list order. A null list adds
        /// nothing.
        /// </summary>
        public void GenerateTreeMenu(List<MenuXmlItem> menuItems, PageViewModelBase parent)
        {
            if (menuItems == null)
                return;

            foreach (MenuXmlItem item in menuItems)
            {
                // The terminal is cast with as, so a terminal that is not a T200 reaches checks
                // and factories as null.
                var node = GetMenuNodeFromCache(item.MenuItemType);
                
                // A node with no CheckAddedFunc is always shown. When the check fails, the whole
                // entry is skipped, including its nested Items, because the recursion below runs
                // only for added pages.
                if (node.CheckAddedFunc != null && !node.CheckAddedFunc(Owner.Owner.ITerminal as T200))
                    continue;

                // The page is created only after the check has passed. Factories that call First
                // on registrator groups depend on this order, because their checks call Any with
                // the same group name.
                var pageVm = node.CreatePage(Owner.Owner.ITerminal as T200);

                // Category nodes are built with an empty title, so the visible folder name comes
                // from the menu item itself.
                if (item.MenuItemType == MenuItemType.CategoryPageKey)
                    pageVm.Title = item.Title;
                // After creation, any page that already holds child pages gets the folder icon,
                // like the category pages. A leaf page keeps its own icon.
                if (item.MenuItemType == MenuItemType.CategoryPageKey || pageVm.Pages.Any())
                    pageVm.ImageFile = "folder16.png";
                // The page is attached before its nested items are generated. Those items are
                // added to pageVm itself, so the parent holds the complete subtree by the time the
                // loop moves on.
                parent.Add(pageVm);

                // Nested items are added under the page just created. A null Items list ends the
                // recursion through the null check at the top.
                GenerateTreeMenu(item.Items, pageVm);
            }
        }

        /// <summary>
        /// Unlike the constructor, this method has no null-terminal check, so a rebuild always
        /// runs, and its checks and factories receive whatever Owner.Owner.ITerminal holds.
        /// </summary>
        public void SetItemXmlData(List<MenuXmlItem> menuItemXmlList)
        {
            // The page collection is replaced rather than cleared, so the old tree is simply
            // dropped. Nodes still come from the owner's cache, so the same node objects are
            // reused across rebuilds.
            Pages = new System.Collections.ObjectModel.ObservableCollection<PageViewModelBase>();
            // The terminal information page is added again first, matching the order the
            // constructor uses.
            Add(MainViewModel.Instance.TerminalInfo);

            GenerateTreeMenu(menuItemXmlList, this);
        }
    }
}
