/*
 * View model that assigns measurings from a device configuration (CzgConfig) to indication
 * sources: a default call button, electronic keys and, on some firmware versions, Imos logic
 * signals. Updating rebuilds, in order, the catalog of available measurings, the list of source
 * buttons, the source tree and the tree of measurings already assigned to the selected button.
 * Each edit runs through ExecuteCommand so it is recorded as a named command, and most edits then
 * rebuild the assigned tree from CzgConfig.IndicationMeasurings. The selected button is kept in
 * CurrentButton and resolved back against AllButtonList by Source. Every list, filter and move
 * depends on that selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.CZGWpfPresentation.Views;
using Point = System.Drawing.Point;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationMeasuringsViewModel : ViewModelBase
    {
        #region scheme button

        public ObservableCollection<ButtonViewModel> AllButtonList { get; set; }
        /// <summary>
        /// Last button chosen through the ButtonSelectedItem setter. It can hold a stale instance
        /// from an earlier list, so ButtonSelectedItem looks it up again by Source instead of
        /// returning it directly.
        /// </summary>
        public ButtonViewModel CurrentButton;    
        /// <summary>
        /// Single instance shared by every list rebuild. IsRemovableButtonSelect and
        /// DeleteButtonEnable compare against this reference, so it must not be replaced.
        /// </summary>
        private ButtonViewModel CallButtonDefault = new ButtonViewModel {Name = Resources.MeasuringTreeNode_Call, Enabled = true};

        #endregion

        IList<MeasuringTreeNode> _measurings;
        /// <summary>
        /// Catalog of measurings that can be assigned, built by UpdateMeasuringTree. A new
        /// collection is assigned on each rebuild.
        /// </summary>
        public IList<MeasuringTreeNode> Measurings
        {
            get { return _measurings; }
            set
            {
                _measurings = value;
                NotifyPropertyChanged(this, e => e.Measurings);
            }
        }

        public bool AllowImosSource
        {
            get
            {
                return CzgConfig != null
                    && CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.9"
                    && CzgConfig.CzgVersion != (CZGVersion)"5.0.0.0"
                    && CzgConfig.CzgVersion != (CZGVersion)"5.0.0.1";
            }
        }
      
        /// <summary>
        /// Keeps the same collection instance for its whole life. UpdateIndicationMeasuringTree
        /// clears and refills it rather than replacing it.
        /// </summary>
        private ObservableCollection<MeasuringTreeNode> _indicationMeasurings = new ObservableCollection<MeasuringTreeNode>();
        public ObservableCollection<MeasuringTreeNode> IndicationMeasurings
        {
            get { return _indicationMeasurings; }
            set
            {
                _indicationMeasurings = value;
                NotifyPropertyChanged(this, e => e.IndicationMeasurings);
            }
        }

        private ObservableCollection<MeasuringTreeNode> _indicationMeasuringsSource = new ObservableCollection<MeasuringTreeNode>();
        public ObservableCollection<MeasuringTreeNode> IndicationMeasuringsSource
        {
            get { return _indicationMeasuringsSource; }
            set
            {
                _indicationMeasuringsSource = value; 
                NotifyPropertyChanged(this, e => e.IndicationMeasuringsSource);
            }
        }

        /// <summary>
        /// Tree node that the move and remove commands act on. While it is null,
        /// SelectedIndicationMeasuringCommandEnabled reports false.
        /// </summary>
        public MeasuringTreeNode SelectedInidcationMeasuring { get; set; }

        private DelegateCommand _addMenuItemCommand;
        /// <summary>
        /// Created once and cached. Before the dialog opens, each button's Enabled flag is copied
        /// into EnabledTemp. After the dialog, the config changes only when it returned true and at
        /// least one EnabledTemp now differs from Enabled.
        /// </summary>
        public ICommand AddMenuItemCommand
        {
            get
            {
                return _addMenuItemCommand ??
                       (_addMenuItemCommand =
                        new DelegateCommand(
                            () =>
                           {
                               // This snapshot is the baseline. The comparison below treats any
                               // button whose EnabledTemp no longer equals Enabled as changed.
                               foreach (var button in AllButtonList)
                                   button.EnabledTemp = button.Enabled;
                          
                               var selectWindow = new SelectIndicationMeasuringsView(this);
                               var selectWindowDialogResult = selectWindow.ShowDialog();

                               if (selectWindowDialogResult.HasValue && selectWindowDialogResult.Value && AllButtonList.Any(x => x.Enabled != x.EnabledTemp))
                               {
                                   ExecuteCommand(Resources.IndicationMeasuringsViewModel_ChangeIndicatedMeasurement)
                                       .WithArguments(CzgConfig)
                                       .Action(
                                       czgConfig =>
                                       {
                                           foreach (var button in AllButtonList)
                                           {
                                               // A button that goes from enabled to disabled loses
                                               // every measuring assigned to it. Newly enabled
                                               // buttons only get their flag copied.
                                               if (button.Enabled && !button.EnabledTemp)
                                               {
                                                   var measurings = CzgConfig.IndicationMeasurings.Where(x => IsIndicationMeasuringOfButton(x, button)).ToList();

                                                   if (measurings.Any())
                                                       CzgConfig.IndicationMeasurings.RemoveRange(measurings);
                                               }

                                               // This has to run after the removal above, because
                                               // the test uses the old Enabled value.
                                               button.Enabled = button.EnabledTemp;
                                           }
                                       });
                                   CzgConfig.BlockList.OnESwitchUpdate();
                               }               

                              // If the current selection was just disabled, the selection falls
                              // back to the call button so the tree never shows a disabled source.
                              if (!ButtonSelectedItem.Enabled)
                                  ButtonSelectedItem = CallButtonDefault;
                           }));
            }
        }

        /// <summary>
        /// The getter resolves CurrentButton to the same-Source entry of AllButtonList, and
        /// otherwise returns CallButtonDefault. The setter ignores null, which leaves CurrentButton
        /// unchanged. A disabled value, or one whose Source is not in the list, selects
        /// CallButtonDefault. Every assignment, including null, rebuilds the assigned tree and
        /// raises the dependent button-state properties.
        /// </summary>
        public ButtonViewModel ButtonSelectedItem
        {
            get
            {
                var activeItem = AllButtonList != null && CurrentButton != null ?
                    AllButtonList.FirstOrDefault(x => x.Source == CurrentButton.Source)
                    : null;
                return activeItem ?? CallButtonDefault;
            }
            set
            {  
                // A null value still reaches the refresh below. UpdateRunButtonList depends on
                // this when the previous selection has no match in the new list.
                if (value != null)
                {
                    var activeItem = AllButtonList!=null && value.Enabled ?
                            AllButtonList.FirstOrDefault(x => x.Source == value.Source)
                        : null;
                    CurrentButton = activeItem ?? CallButtonDefault;
                }            

                UpdateIndicationMeasuringTree();     
                NotifyPropertyChanged(this, e => e.ButtonSelectedItem);
                NotifyPropertyChanged(this, e => e.IsRemovableButtonSelect);
                NotifyPropertyChanged(this, e => e.ReplaceButtonEnable);
                NotifyPropertyChanged(this, e => e.DeleteButtonEnable);
            }
        }

        public List<ButtonViewModel> _selectedItems;
        /// <summary>
        /// Multi-selection of source buttons. The assigned tree and the replace and delete states
        /// depend on how many items it holds.
        /// </summary>
        public List<ButtonViewModel> SelectedItems
        {
            get
            {
                return _selectedItems;
            }
            set
            {
                _selectedItems = value;
                UpdateIndicationMeasuringTree(); 
                NotifyPropertyChanged(this, e => e.SelectedItems);
                NotifyPropertyChanged(this, e => e.ReplaceButtonEnable);
                NotifyPropertyChanged(this, e => e.DeleteButtonEnable);
            }
        }
        /// <summary>
        /// A key is hidden in two cases. The first is when switch groups are sourced from ECK and
        /// some setting uses the key's index as SourceSignalIndex. The second is the key with index
        /// 0 when the control mode is ECK1. Example: in ECK1 mode with no switch-group conflicts,
        /// keys 1, 2 and so on are shown and key 0 is not.
        /// </summary>
        private bool AccessibleECK(ElectronicKey eKey)
        {
            return (CzgConfig.SettingSuiteList.SwitchGroupSource != CzgSwitchGroupSourceMode.ECK 
                                || !CzgConfig.SettingSuiteList.Any(setting => setting.SourceSignalIndex == eKey.Index))
                   && (CzgConfig.ControlModeSource.ControlMode != CzgControlSourceMode.ECK1 || eKey.Index != 0);
        }

        /// <summary>
        /// Passed as a callback to each ECK and Imos button view model. It enables the given button
        /// and makes it the current selection inside a single command.
        /// </summary>
        public void AddButtonToList(ButtonViewModel bvm)
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddingIndicatedMeasurement)
                .Action(
                    () =>
                    {
                        bvm.Enabled = true;
                        NotifyPropertyChanged(this, e => e.AllButtonList);
                        // Assigning through the property resolves the button against AllButtonList
                        // and rebuilds the assigned tree.
                        ButtonSelectedItem = bvm;
                    });
        }

        /// <summary>
        /// Moves every measuring of the current button to bvm by rewriting each one's ButtonIndex
        /// and Imos. The old button is then disabled and bvm enabled and selected.
        /// </summary>
        public void RemapButton(ButtonViewModel bvm)
        {
            if (ButtonSelectedItem == null)
                return;

            ExecuteCommand(Resources.IndicationMeasuringsViewModel_ReassignmentIndicatedMeasurement)
                .Action(
                    () =>
                    {
                        //старые назначения - на новую
                        var ans = CzgConfig.IndicationMeasurings.Where(x => IsIndicationMeasuringOfButton(x, ButtonSelectedItem) ).ToList();
                        // The measurings are collected into a list before any change. After the
                        // selection moves, the filter would match bvm instead of the old button.
                        ans.ForEach(x =>
                                    {
                                        x.ButtonIndex = EckIndexOfButton(bvm); //меняем индекс на новый
                                        x.Imos = bvm.Source as CzgImos2; //меняем источник на новый
                                    });
                        // This must run before the selection moves, because afterwards
                        // ButtonSelectedItem already returns bvm.
                        ButtonSelectedItem.Enabled = false;    
                        bvm.Enabled = true;
                        ButtonSelectedItem = bvm;
                    });
        }

        /// <summary>
        /// An ECK button maps to its key index plus one, and any other button maps to 0. Example:
        /// key index 0 gives 1 and key index 2 gives 3, so 0 never collides with a key. Null throws
        /// ArgumentException.
        /// </summary>
        private int EckIndexOfButton(ButtonViewModel Button)
        {
            if (Button == null)
                throw new ArgumentException();
            var btn = Button as ECKButtonViewModel;
            return btn != null ? btn.ECK.Index + 1 : 0;
        }

        /// <summary>
        /// Both parts must match: the button index from EckIndexOfButton and the Imos, compared
        /// with the button's Source cast to CzgImos2 (null when Source is not a CzgImos2). A null
        /// measuring or button throws ArgumentException.
        /// </summary>
        public bool IsIndicationMeasuringOfButton(IndicationMeasuring measuring, ButtonViewModel button)
        {
            if (measuring == null || button == null)
                throw new ArgumentException();
            return measuring.ButtonIndex == EckIndexOfButton(button) && measuring.Imos == (button.Source as CzgImos2);
        }

        /// <summary>
        /// Compared by reference with the shared default button. Any other selected button can be
        /// removed.
        /// </summary>
        public bool IsRemovableButtonSelect { get { return !ReferenceEquals(ButtonSelectedItem, CallButtonDefault); } }

        /// <summary>
        /// Replacing needs a non-default selection, exactly one selected item, and at least one
        /// disabled button that can receive the measurings.
        /// </summary>
        public bool ReplaceButtonEnable
        {
            get
            {
                return IsRemovableButtonSelect && SelectedItems != null && SelectedItems.Count == 1
                       && AllButtonList.Any(x => !x.Enabled);
            }
        }

        /// <summary>
        /// True for any non-empty selection that does not include the default call button.
        /// </summary>
        public bool DeleteButtonEnable
        {
            get { return SelectedItems != null && SelectedItems.Count > 0 && !SelectedItems.Contains(CallButtonDefault); }
        }

        /// <summary>
        /// Hidden rather than collapsed when the config has no electronic keys and Imos sources are
        /// not allowed. A null config also hides it.
        /// </summary>
        public Visibility ExistAnySource { get { return CzgConfig != null && (CzgConfig.ElectronicKeysSettings.ElectronicKeyList.Any() || AllowImosSource) ? Visibility.Visible : Visibility.Hidden; } }

        /// <summary>
        /// Visible only for version exactly 4.5.0.8. Any other version, or a null config, collapses
        /// it.
        /// </summary>
        public Visibility AddMenuVisibility { get { return CzgConfig != null && CzgConfig.CzgVersion == (CZGVersion)"4.5.0.8" ? Visibility.Visible : Visibility.Collapsed; } }

        /// <summary>
        /// The button list must be rebuilt before the source tree, because UpdateSourceTree reads
        /// AllButtonList. UpdateRunButtonList already refreshes the assigned tree through
        /// ButtonSelectedItem, so the last call refreshes it a second time.
        /// </summary>
        protected override void Updating()
        {
            base.Updating();   
            UpdateMeasuringTree();
            UpdateRunButtonList();
            UpdateSourceTree();
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// If the previous CurrentButton's Source is missing from the new list, FirstOrDefault
        /// yields null. The setter then keeps CurrentButton and only refreshes, and the getter
        /// later falls back to CallButtonDefault.
        /// </summary>
        private void UpdateRunButtonList()
        {
            if (CzgConfig != null && CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.8")
            {
                var b = new List<ButtonViewModel>();
                b.Add(CallButtonDefault);
                // Each ECK and Imos button gets AddButtonToList and RemapButton as callbacks into
                // this view model.
                b.AddRange(CzgConfig.ElectronicKeysSettings.ElectronicKeyList
                    .Where(AccessibleECK)
                    .Select(eck => new ECKButtonViewModel(eck, CzgConfig, AddButtonToList, RemapButton)));
                if(AllowImosSource)
                    b.AddRange(CzgConfig.Matrix.ImosList.Select(imos => new ImosButtonViewModel(imos, CzgConfig, AddButtonToList, RemapButton))); 
                AllButtonList = new ObservableCollection<ButtonViewModel>(b);
                
                ButtonSelectedItem = CurrentButton != null ?
                    b.FirstOrDefault(x => x.Source == CurrentButton.Source)
                        : CallButtonDefault;
                NotifyPropertyChanged(this, e => e.AllButtonList);
                NotifyPropertyChanged(this, e => e.ButtonSelectedItem);
                NotifyPropertyChanged(this, e => e.IsRemovableButtonSelect);
                NotifyPropertyChanged(this, e => e.ReplaceButtonEnable);
            }
        }

        /// <summary>
        /// Builds the catalog from the config. A group node is added only when its source list is
        /// non-empty. Protects get one child per protect, which in turn holds its inputs, outputs,
        /// vectors and calculated measurands. Mnemo scheme and ECK entries depend on the config
        /// version.
        /// </summary>
        private void UpdateMeasuringTree()
        {
            var measurings = new ObservableCollection<MeasuringTreeNode>();
            if (CzgConfig.ChainList.Any())    measurings.Add(new AnalogInputListMeasuringTreeNode { ChildItems = new ObservableCollection<MeasuringTreeNode>(CzgConfig.ChainList.Select(item => new AnalogInputMeasuringTreeNode(item))) });
            if (CzgConfig.ProtectList.Any())  measurings.Add(new ProtectListMeasuringTreeNode    { ChildItems = new ObservableCollection<MeasuringTreeNode>(CzgConfig.ProtectList.Select(protect => new ProtectMeasuringTreeNode(protect){ChildItems = new ObservableCollection<MeasuringTreeNode>(GetProtectMeasuringTreeNodes(protect))}))});
            if (CzgConfig.CalculatedMeasuringList.Any()) measurings.Add(new CalculatedMeasuringListTreeNode {ChildItems = new ObservableCollection<MeasuringTreeNode>(CzgConfig.CalculatedMeasuringList.Select(item => new CalculatedMeasuringTreeNode(item))) });
            if (CzgConfig.MnemoSchemeElements.Pages.Any())
            {
                if (CzgConfig.CzgVersion>=(CZGVersion)"4.5.0.1")
                    measurings.Add(new MnemoschemeMeasuringListTreeNode
                               {
                                   ChildItems = new ObservableCollection<MeasuringTreeNode>(
                                       CzgConfig.MnemoSchemeElements.Pages.Select(
                                           item =>
                                           new MnemoschemeMeasuringTreeNode(
                                               new IndicationMnemoScheme(
                                                   
                                                   CzgConfig.MnemoSchemeElements.Pages.IndexOf(item), 0)))
                                       )
                               });
                else measurings.Add(new MnemoschemeMeasuringTreeNode(new IndicationMnemoScheme(-1 , 0)));
            }
            if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.8" && CzgConfig.CzgVersion < (CZGVersion)"4.5.1.1"
                && CzgConfig.BlockList.IndicationBlock != null && CzgConfig.BlockList.IndicationBlock.LzgBlock.IsHorizontal)
            {
                measurings.Add(new ECKMenuItemsMeasuringListTreeNode
                {

                    ChildItems =
                        new ObservableCollection<MeasuringTreeNode>(CzgConfig.LZGConfig.ECKMenuItems
                            .Where(item => !item.Name_Param.Ru.Contains("Мнемосхема"))
                            .Select(item => new ECKMenuItemMeasuringTreeNode(new IndicationECKMenuItemMeasuring(item, 0)))
                            )
            });
                measurings.Add(new ECKCommandsMeasuringListTreeNode
                {
                    ChildItems =
                        new ObservableCollection<MeasuringTreeNode>(CzgConfig.LZGConfig.ECKCommands
                            .Select(item => new ECKCommandMeasuringTreeNode(new IndicationECKCommandMeasuring(item, 0)))
                            )
            });
            }
            // Under Is4511Not5000, menu items come from CreateEckMenuItemNodes, which also filters
            // by journal and terminal code.
            if (CzgConfig.Is4511Not5000)
            {
                measurings.Add(new ECKMenuItemsMeasuringListTreeNode
                {
                    ChildItems =
                        CreateEckMenuItemNodes()
                });
                measurings.Add(new ECKCommandsMeasuringListTreeNode
                {
                    ChildItems =
                        new ObservableCollection<MeasuringTreeNode>(CzgConfig.LZGConfig.ECKCommands
                                                                        .Select(
                                                                            item =>
                                                                            new ECKCommandMeasuringTreeNode(
                                                                                new IndicationECKCommandMeasuring(
                                                                                    item,0)))
                                                                    )
                });

            }
            Measurings = measurings;
        }

        /// <summary>
        /// Groups the buttons already in AllButtonList under an ECK root and, when allowed, an Imos
        /// root. A root with no children is not added. Each child ButtonTreeNode keeps a reference
        /// to its root.
        /// </summary>
        private void UpdateSourceTree()
        {
            if (CzgConfig != null && CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.9")
            {
                var result = new ObservableCollection<MeasuringTreeNode>();
                var eck = AllButtonList.OfType<ECKButtonViewModel>().ToList();
                if (eck.Any())
                {
                    var eckRoot = new ButtonRootTreeNode {Header = Resources.IndicationMeasuringsViewModel_ECK};
                    eckRoot.ChildItems = new ObservableCollection<MeasuringTreeNode>(eck.Select(item => new ButtonTreeNode(item, eckRoot, CzgConfig)));
                    result.Add(eckRoot);
                }
                var imos = AllButtonList.OfType<ImosButtonViewModel>().ToList();
                if (AllowImosSource && imos.Any())
                {
                    var imosRoot = new ButtonRootTreeNode {Header = Resources.IndicationMeasuringsViewModel_LogicSignals };
                    imosRoot.ChildItems = new ObservableCollection<MeasuringTreeNode>(imos.Select(item => new ButtonTreeNode(item, imosRoot, CzgConfig)));
                    result.Add(imosRoot);
                }
                IndicationMeasuringsSource = result;
            }
            
        }

        /// <summary>
        /// Rebuilds the tree of measurings assigned to the selected button. It makes one group node
        /// per measuring type, in the order each type first appears in the config list. Group nodes
        /// are reused from the cached m_ fields, so the same instances come back on every rebuild
        /// and only their children are replaced.
        /// </summary>
        private void UpdateIndicationMeasuringTree()
        {
            if (CzgConfig?.IndicationMeasurings == null)
                return;

            var treeNodes = IndicationMeasurings;
            // The tree is cleared before the early return below. A multi-selection therefore
            // leaves it empty rather than stale.
            treeNodes.Clear();     
            
            //if there is more than one pressed button, tree should be empty
            if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.8"
                 && (SelectedItems == null || SelectedItems.Count > 1))
                 return;

            // Only measurings whose index and Imos match the current selection take part. Distinct
            // keeps the order of first appearance.
            var indicationMeasurings = CzgConfig.IndicationMeasurings.Where(i => IsIndicationMeasuringOfButton(i, ButtonSelectedItem)).ToList();
            var measuringTypes = indicationMeasurings.Select(x => x.MeasuringType).Distinct().ToList();
            bool haveProtectMeasure = false;
            
            foreach (var measuringType in measuringTypes)
            {
                switch (measuringType)
                {
                    // The four protect types share one protect list node that covers all of them.
                    // The flag makes sure the node is added only on the first protect type met.
                    case MeasuringType.ProtectAnalogInput:
                    case MeasuringType.ProtectOutput:
                    case MeasuringType.ProtectVector:
                    case MeasuringType.ProtectCalculatedMeasurand:
                        if(haveProtectMeasure)
                            continue;
                        var protects = indicationMeasurings.OfType<IndicationProtectMeasuring>().ToList();
                        var protectListItem = GetIndicationProtectListTreeNode();
                        protectListItem.ChildItems = new ObservableCollection<MeasuringTreeNode>(GetProtectIndicationMeasuringTreeNodes(protects));
                        treeNodes.Add(protectListItem);
                        haveProtectMeasure = true;
                        break;
                    case MeasuringType.AnalogInput:
                        var analogInputs = indicationMeasurings.OfType<IndicationAnalogInput>().ToList();
                        var analogInputListItem = GetIndicationAnalogInputListMeasuringTreeNode();
                        analogInputListItem.ChildItems = new ObservableCollection<MeasuringTreeNode>(analogInputs.Select(item => new IndicationAnalogInputTreeNode(item, this)));
                        treeNodes.Add(analogInputListItem);
                        break;
                    case MeasuringType.CalculatedMeasuring:
                        var calculatedMeasuringItems = indicationMeasurings.OfType<IndicationCalculatedMeasuring>().ToList();
                        var calculatedMeasurinItem = m_IndicationCalculatedMeasuringListTreeNode ?? (m_IndicationCalculatedMeasuringListTreeNode = new CalculatedMeasuringListTreeNode());
                        calculatedMeasurinItem.ChildItems = new ObservableCollection<MeasuringTreeNode>(calculatedMeasuringItems.Select(item => new IndicationCalculatedMeasuringTreeNode(item)));
                        treeNodes.Add(calculatedMeasurinItem);
                        break;
                    case MeasuringType.MnemoScheme:
                       var mnemos = indicationMeasurings.OfType<IndicationMnemoScheme>().ToList();
                        if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.1")
                        {
                            var mnenoListItem = m_MnemoschemeMeasuringListTreeNode ?? (m_MnemoschemeMeasuringListTreeNode = new MnemoschemeMeasuringListTreeNode());
                            mnenoListItem.ChildItems = new ObservableCollection<MeasuringTreeNode>(mnemos.Select(item => new IndicationMnemoSchemeMeasuringTreeNode(item)));
                            treeNodes.Add(mnenoListItem);
                        }
                        else treeNodes.Add(new IndicationMnemoSchemeMeasuringTreeNode(mnemos.First()));
                        break;
                    case MeasuringType.ECKMenuItem:
                        var hmis = indicationMeasurings.OfType<IndicationECKMenuItemMeasuring>().ToList();
                        var hmisListItem = m_IndicationECKMenuItemsMeasuringListTreeNode ?? (m_IndicationECKMenuItemsMeasuringListTreeNode = new ECKMenuItemsMeasuringListTreeNode());
                        hmisListItem.ChildItems = new ObservableCollection<MeasuringTreeNode>(hmis.Select(item => new IndicationECKMenuItemsMeasuringTreeNode(item)));
                        treeNodes.Add(hmisListItem);
                        break;
                    case MeasuringType.ECKCommand:
                        var hmals = indicationMeasurings.OfType<IndicationECKCommandMeasuring>().ToList();
                        var hmalsListItem = m_IndicationECKCommandsMeasuringListTreeNode ?? (m_IndicationECKCommandsMeasuringListTreeNode = new ECKCommandsMeasuringListTreeNode());
                        hmalsListItem.ChildItems = new ObservableCollection<MeasuringTreeNode>(hmals.Select(item => new IndicationECKCommandsMeasuringTreeNode(item)));
                        treeNodes.Add(hmalsListItem);
                        break;
                }
            }

            NotifyPropertyChanged(this, e => e.IndicationMeasurings);
        }

        /// <summary>
        /// Concatenates the input, output, vector and calculated-measurand nodes of one protect, in
        /// that order. It is used for the catalog only.
        /// </summary>
        private static IEnumerable<MeasuringTreeNode> GetProtectMeasuringTreeNodes(CzgProtect2 protect)
        {
            
            return Enumerable.Empty<MeasuringTreeNode>()
                .Union(protect.Inputs.Select(protectInput => new ProtectAnalogInputMeasuringTreeNode(protectInput)))
                .Union(protect.Outputs.Select(output => new ProtectOutputMeasuringTreeNode(output)))
                .Union(protect.Vectors.Select(vector => new ProtectVectorMeasuringTreeNode(vector)))
                .Union(protect.CalculatedMeasurands.Select(vector => new ProtectCalculatedMeasureTreeNode(vector)));
        }

        /// <summary>
        /// Groups the assigned protect measurings by their protect and puts each group under a
        /// cached protect node. The sequence is lazy, so the ChildItems of each protect node are
        /// set when the caller enumerates it.
        /// </summary>
        private IEnumerable<MeasuringTreeNode> GetProtectIndicationMeasuringTreeNodes(IEnumerable<IndicationProtectMeasuring> indicationProtectMeasurings)
        {
            return indicationProtectMeasurings.GroupBy(item => item.Protect)
                .Select(item =>
                        {
                            var protectNode = GetInidcationProtectTreeNode(item.Key);
                            protectNode.ChildItems = new ObservableCollection<MeasuringTreeNode>(GetProtectIndicationMeasuringListTreeNodes(item));
                            return protectNode;
                        });
        }

        /// <summary>
        /// Maps each measuring to a tree node by its runtime type: analog input, output, vector,
        /// then calculated measurand. A measuring of any other type adds no node.
        /// </summary>
        private IEnumerable<MeasuringTreeNode> GetProtectIndicationMeasuringListTreeNodes(IEnumerable<IndicationProtectMeasuring> protectMeasurings)
        {
            List<MeasuringTreeNode> res = Enumerable.Empty<MeasuringTreeNode>().ToList();
            List<IndicationProtectMeasuring> measurings = protectMeasurings.ToList();
            measurings
                .ForEach(
                    (im) =>
                        {
                            var treeNributeMeasure = im as IndicationProtectAnalogInput;
                            if (treeNributeMeasure != null)
                            {
                                res.Add(new IndicationProtectAnalogInputTreeNode(treeNributeMeasure, this));
                                return;
                            }
                            var treeOutputMeasure = im as IndicationProtectOutput;
                            if (treeOutputMeasure != null)
                            {
                                res.Add(new IndicationProtectOutputTreeNode(treeOutputMeasure, this));
                                return;
                            }
                            var treeVectorMeasure = im as IndicationProtectVector;
                            if (treeVectorMeasure != null)
                            {
                                res.Add(new IndicationProtectVectorTreeNode(treeVectorMeasure, this));
                                return;
                            }
                            var treeCmMAesure = im as IndicationProtectCalculatedMeasurand;
                            if (treeCmMAesure != null)
                            {
                                res.Add(new IndicationProtectCmTreeNode(treeCmMAesure, this));
                                return;
                            }
                        });
            return res;
        }

        /// <summary>
        /// Lazily creates the analog input group node once and returns the same instance
        /// afterwards.
        /// </summary>
        private AnalogInputListMeasuringTreeNode GetIndicationAnalogInputListMeasuringTreeNode()
        {
            return m_IndicationAnalogInputListMeasuringTreeNode ?? (m_IndicationAnalogInputListMeasuringTreeNode = new AnalogInputListMeasuringTreeNode());
        }

        private ProtectListMeasuringTreeNode GetIndicationProtectListTreeNode()
        {
            return m_IndicationProtectListTreeNode ?? (m_IndicationProtectListTreeNode = new ProtectListMeasuringTreeNode());
        }

        /// <summary>
        /// One protect node per protect, reused on every rebuild. Entries are added here and never
        /// removed.
        /// </summary>
        private readonly Dictionary<CzgProtect2, ProtectMeasuringTreeNode> _protectMeasuringTreeNodeDict = new Dictionary<CzgProtect2, ProtectMeasuringTreeNode>();
        private ProtectMeasuringTreeNode GetInidcationProtectTreeNode(CzgProtect2 protect)
        {
            ProtectMeasuringTreeNode protectMeasuringTreeNode;
            if (!_protectMeasuringTreeNodeDict.TryGetValue(protect, out protectMeasuringTreeNode))
            {
                _protectMeasuringTreeNodeDict[protect] = protectMeasuringTreeNode = new ProtectMeasuringTreeNode(protect);
            }

            return protectMeasuringTreeNode;
        }

        CalculatedMeasuringListTreeNode m_IndicationCalculatedMeasuringListTreeNode;
        AnalogInputListMeasuringTreeNode m_IndicationAnalogInputListMeasuringTreeNode;
        ProtectListMeasuringTreeNode m_IndicationProtectListTreeNode;
        MeasuringTreeNode m_MnemoschemeMeasuringListTreeNode;
        ECKMenuItemsMeasuringListTreeNode m_IndicationECKMenuItemsMeasuringListTreeNode;
        ECKCommandsMeasuringListTreeNode m_IndicationECKCommandsMeasuringListTreeNode;

        /// <summary>
        /// Adds the analog input to the current button's source. It is then moved to just after the
        /// last other measuring of the same runtime type, so that same-type entries stay together.
        /// Example: if that last match has Index 4, the new measuring moves to 5. If there is none,
        /// it stays where AddMeasuring put it.
        /// </summary>
        public void AddAnalogInputToIndication(AnalogInputMeasuringTreeNode analogInput)
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddAnalogInputToIndication_Назначение_аналогового_входв_на_индикацию_)
                .WithArguments(CzgConfig, analogInput)
                .Action(
                    (CzgConfig2 czgConfig, AnalogInputMeasuringTreeNode addingAnalogInput) =>
                        {
                            var meas = czgConfig.IndicationMeasurings.AddMeasuring(addingAnalogInput.AnalogInput, ButtonSelectedItem.Source);
                            var item =
                                czgConfig.IndicationMeasurings.LastOrDefault(
                                    x => x != meas && x.GetType() == meas.GetType());
                            if (item != null)
                                czgConfig.IndicationMeasurings.MoveTo(item.Index + 1, meas);
                        });
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// Places a new protect measuring after the last other one of the same protect. If that
        /// protect has no other, it goes after the last protect measuring of any protect. If no
        /// other protect measuring exists, it stays where it was added.
        /// </summary>
        void MoveIndicationProtectMeasuring(CzgConfig2 czgConfig, IndicationProtectMeasuring meas)
        {
            var allDel = czgConfig.IndicationMeasurings.OfType<IndicationProtectMeasuring>().Where(x => x != meas).ToList();
            if (allDel.Any())
            {
                var item = allDel.LastOrDefault(x => x.Protect == meas.Protect)
                           ?? allDel.LastOrDefault();
                if (item != null)
                {
                    czgConfig.IndicationMeasurings.MoveTo(item.Index + 1, meas);
                }
            }
        }

        /// <summary>
        /// Adds the protect analog input to the current source, groups it with its protect, then
        /// rebuilds the tree once the command has finished.
        /// </summary>
        public void AddProtectAnalogInputToIndication(ProtectAnalogInputMeasuringTreeNode protectAnalogInputMeasuringItem)
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddProtectAnalogInputToIndication_Назначение_аналогового_входа_защиты_на_индикацию)
                .WithArguments(CzgConfig, protectAnalogInputMeasuringItem.ProtectInput)
                .Action(
                    (czgConfig, protectInput) =>
                    {
                        var meas = czgConfig.IndicationMeasurings.AddMeasuring(protectInput, ButtonSelectedItem.Source);
                        MoveIndicationProtectMeasuring(czgConfig, meas);
                    });
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// Same flow as the protect analog input, for a protect output.
        /// </summary>
        public void AddProtectOutputToIndication(ProtectOutputMeasuringTreeNode protectOutputMeasuringItem)
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddProtectOutputToIndication_Назначение_выхода_защиты_на_индикацию_)
                .WithArguments(CzgConfig, protectOutputMeasuringItem.ProtectOutput)
                .Action(
                    (czgConfig, protectOutput) =>
                    {
                        var meas = czgConfig.IndicationMeasurings.AddMeasuring(protectOutput, ButtonSelectedItem.Source);
                        MoveIndicationProtectMeasuring(czgConfig, meas);
                    });
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// Same flow as the protect analog input, for a protect vector.
        /// </summary>
        public void AddProtectVectorToIndication(ProtectVectorMeasuringTreeNode protectVectorMeasuringItem)
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddProtectVectorToIndication_Назначение_вектора_защиты_на_индикацию_)
                .WithArguments(CzgConfig, protectVectorMeasuringItem.ProtectVector)
                .Action(
                    (czgConfig, protectVector) =>
                    {
                        var meas = czgConfig.IndicationMeasurings.AddMeasuring(protectVector, ButtonSelectedItem.Source);
                        MoveIndicationProtectMeasuring(czgConfig, meas);
                    });
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// Same flow as the protect analog input, for a protect calculated measurand.
        /// </summary>
        public void AddProtectCmToIndication(ProtectCalculatedMeasureTreeNode protectCmMeasuringItem)
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddProtectVectorToIndication_Назначение_вектора_защиты_на_индикацию_)
                .WithArguments(CzgConfig, protectCmMeasuringItem.CalculatedMeasurand)
                .Action(
                    (czgConfig, protectCm) =>
                    {
                        var meas = czgConfig.IndicationMeasurings.AddMeasuring(protectCm, ButtonSelectedItem.Source);
                        MoveIndicationProtectMeasuring(czgConfig, meas);
                    });
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// The first LCD key block is read before the command runs. After adding and grouping by
        /// type, the ECK LCD signals are disabled, but only when such a block exists and the
        /// selected button is an ECK button.
        /// </summary>
        public void AddCalculatedMeasuringToIndication(CalculatedMeasuringTreeNode calculatedMeasuringItem)
        {
            var block = CzgConfig.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault();
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddCalculatedMeasuringToIndication_Назначение_вычисляемого_измерения_на_индикацию_)
                .WithArguments(CzgConfig, calculatedMeasuringItem.CalculatedMeasuring)
                .Action(
                    (czgConfig, calculatedMeasuring) =>
                    {
                        var meas = czgConfig.IndicationMeasurings.AddMeasuring(calculatedMeasuring, ButtonSelectedItem.Source);
                        var item =
                                czgConfig.IndicationMeasurings.LastOrDefault(
                                    x => x != meas && x.GetType() == meas.GetType());
                            if (item != null)
                                czgConfig.IndicationMeasurings.MoveTo(item.Index + 1, meas);
                        if (block != null && ButtonSelectedItem is ECKButtonViewModel)
                            DisabledEck(block);
                    });
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// Adds the page of the given mnemo node to the current source, groups it with the other
        /// mnemo entries and applies the same conditional ECK disabling.
        /// </summary>
        public void AddMnenoSchemeToIndication(MnemoschemeMeasuringTreeNode mnemoNode)
        {
            var block = CzgConfig.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault();
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddMnenoSchemeToIndication_Назначение_мнемосхемы_на_индикацию_)
                .WithArguments(CzgConfig)
                .Action(
                    czgConfig =>
                    {
                       var meas = czgConfig.IndicationMeasurings.AddMnemoSchemeMeasuring(mnemoNode.IndicationMnemoScheme.Page, ButtonSelectedItem.Source);
                        var item =
                                czgConfig.IndicationMeasurings.LastOrDefault(
                                    x => x != meas && x.GetType() == meas.GetType());
                            if (item != null)
                                czgConfig.IndicationMeasurings.MoveTo(item.Index + 1, meas);
                        if (block != null && ButtonSelectedItem is ECKButtonViewModel)
                            DisabledEck(block);
                    });
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// Unlike the calculated and mnemo cases, DisabledEck is called here whatever the button
        /// type. It returns at once when no LCD block exists.
        /// </summary>
        public void AddECKMenuItemToIndication(ECKMenuItemMeasuringTreeNode mnemoNode)
        {
            var block = CzgConfig.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault();
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddECKMenuItem)
                .WithArguments(CzgConfig)
                .Action(
                    czgConfig =>
                    {
                        var meas = czgConfig.IndicationMeasurings.AddECKMenuItemMeasuring(mnemoNode.EckMenuItemMeasuring, ButtonSelectedItem.Source);
                         var item =
                                czgConfig.IndicationMeasurings.LastOrDefault(
                                    x => x != meas && x.GetType() == meas.GetType());
                            if (item != null)
                                czgConfig.IndicationMeasurings.MoveTo(item.Index + 1, meas);
                         DisabledEck(block);
                    });
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// Adds the node's command measuring to the current source, groups it with the other
        /// commands and calls DisabledEck without checking the button type.
        /// </summary>
        public void AddECKCommandToIndication(ECKCommandMeasuringTreeNode mnemoNode)
        {
            var block = CzgConfig.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault();
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_AddECKCommand)
                .WithArguments(CzgConfig)
                .Action(
                    czgConfig =>
                    {
                        var meas = czgConfig.IndicationMeasurings.AddECKCommandMeasuring(mnemoNode.EckCommandMeasuring.CommandMeasuring, ButtonSelectedItem.Source);
                        var item =
                                czgConfig.IndicationMeasurings.LastOrDefault(
                                    x => x != meas && x.GetType() == meas.GetType());
                            if (item != null)
                                czgConfig.IndicationMeasurings.MoveTo(item.Index + 1, meas);
                        DisabledEck(block);
                    });
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// Removes every measuring held by the selected tree node. Block, section and first
        /// selected ECK button are captured before the command runs. When that button's EnabledTemp
        /// is false and some of its section buttons are not in InpOutPosition, the LCD signal is
        /// enabled again and all of them are set to InpOutPosition.
        /// </summary>
        public void RemoveSelectedIndicationMeasuring()
        {
            var block = CzgConfig.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault();
            var section = block?.Section.FirstOrDefault();
            var button = SelectedItems?.FirstOrDefault() as ECKButtonViewModel;
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_RemoveSelectedIndicationMeasuring_Выведение_изиерений_из_индикации_)
                .WithArguments(CzgConfig, SelectedInidcationMeasuring.GetIndicationMeasurings())
                .Action(
                    (CzgConfig2 czgConfig, IList<IndicationMeasuring> removingIndicationMeasurings) =>
                    {
                        if (button?.EnabledTemp == false && section != null && section.ESwitchKeysButton[button.ECK.Index].Buttons.Any(x => !x.InpOutPosition))
                        {
                            CzgConfig.ESwitchKeyBlockParameters.EnableSignalEckLcd(button.ECK.Index, section);
                            section.ESwitchKeysButton[button.ECK.Index].Buttons.Each(x => x.InpOutPosition = true);
                        }
                        czgConfig.IndicationMeasurings.RemoveRange(removingIndicationMeasurings);
                    });
            // The block owner is notified and the tree rebuilt after the command, so that both
            // reflect the removal.
            block?.Owner.OnESwitchUpdate();
            UpdateIndicationMeasuringTree();
        }

        /// <summary>
        /// Takes the first selected item, and acts only if it is an enabled ECK button and at least
        /// one of its section buttons is in InpOutPosition. It then disables the LCD signal for
        /// each of those section buttons. The owner is notified whenever both block and section
        /// exist.
        /// </summary>
        public void DisabledEck(CzgESwitchKeysBlock block)
        {
            if (block == null)
                return;
            var section = block?.Section.FirstOrDefault();
            if (section == null)
                return;
            var button = SelectedItems.FirstOrDefault() as ECKButtonViewModel;
            if (button != null && button.Enabled && section.ESwitchKeysButton[button.ECK.Index].Buttons.Any(x => x.InpOutPosition))
            {
                section.ESwitchKeysButton[button.ECK.Index].Buttons.Each(x => CzgConfig.ESwitchKeyBlockParameters.DisableSignalEckLcd(button.ECK.Index, section, x));
            }
            block.Owner.OnESwitchUpdate();
        }

        /// <summary>
        /// Flattens the assigned tree into its measurings in tree order, removes them from the
        /// config and adds them back in that order. This writes any reordering done in the tree
        /// back to the config.
        /// </summary>
        public void TreeToConfig(CzgConfig2 config)
        {
            var measurings = IndicationMeasurings.SelectMany(treeNode => treeNode.GetIndicationMeasurings());
            config.IndicationMeasurings.RemoveRange(measurings);
            foreach (var item in measurings)
                config.IndicationMeasurings.Add(item);
        }

        /// <summary>
        /// Depth-first search for the collection that directly contains treeNode. It returns null
        /// when no level contains it.
        /// </summary>
        private ObservableCollection<MeasuringTreeNode> GetTreeNodeOwner(ObservableCollection<MeasuringTreeNode> collection, MeasuringTreeNode treeNode)
        {
            return collection.Contains(treeNode) ? collection : collection.Where(x => x != null && x.ChildItems != null)
                                                                          .Select(x => GetTreeNodeOwner(x.ChildItems, treeNode))
                                                                          .FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// Example: a node at index 2 of its parent collection moves to 1, and the new order is
        /// then written back through TreeToConfig. A node already first, or one not in the tree, is
        /// left as is.
        /// </summary>
        public void MoveUpSelectedIndicationMeasuring()
        {
            ExecuteCommand(Melrevio.Common.Properties.Resources.MovingSelectedIndicationMeasuring)
                .WithArguments(CzgConfig, SelectedInidcationMeasuring)
                .Action(
                    (czgConfig, movingIndicationMeasuring) =>
                        {
                            var collection = GetTreeNodeOwner(IndicationMeasurings, movingIndicationMeasuring);
                            if (ReferenceEquals(collection, null))
                                return;
                            var index = collection.IndexOf(movingIndicationMeasuring);

                            if (index <= 0)
                                return;

                            collection.Move(index, index - 1);
                            TreeToConfig(czgConfig);
                        });
            NotifyPropertyChanged(this, e => e.IndicationMeasurings);
        }

        /// <summary>
        /// Mirror of the move up: a node at the last index, or one not in the tree, is left as is.
        /// Otherwise it swaps with the next sibling and the order goes back to the config.
        /// </summary>
        public void MoveDownSelectedIndicationMeasuring()
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_RemoveSelectedIndicationMeasuring_Выведение_изиерений_из_индикации_)
                .WithArguments(CzgConfig, SelectedInidcationMeasuring)
                .Action(
                    (czgConfig, movingIndicationMeasuring) =>
                       {
                            var collection = GetTreeNodeOwner(IndicationMeasurings, movingIndicationMeasuring);
                            if (ReferenceEquals(collection, null))
                                return;
                            var index = collection.IndexOf(movingIndicationMeasuring);

                            if (index >= collection.Count - 1)
                                return;

                            collection.Move(index, index + 1);
                            TreeToConfig(czgConfig);
                        });
            NotifyPropertyChanged(this, e => e.IndicationMeasurings);
        }

        private DelegateCommand _removeSelectedIndicationMeasuringCommand;
        public ICommand RemoveSelectedIndicationMeasuringCommand
        {
            // Created once and cached. It can run only while a tree node is selected.
            get { return _removeSelectedIndicationMeasuringCommand ?? (_removeSelectedIndicationMeasuringCommand = new DelegateCommand(RemoveSelectedIndicationMeasuring, SelectedIndicationMeasuringCommandEnabled)); }
        }

        private DelegateCommand _moveUpSelectedIndicationMeasuringCommand;
        public ICommand MoveUpSelectedIndicationMeasuringCommand
        {
            // Created once and cached, with the same selection condition as remove.
            get { return _moveUpSelectedIndicationMeasuringCommand ?? (_moveUpSelectedIndicationMeasuringCommand = new DelegateCommand(MoveUpSelectedIndicationMeasuring, SelectedIndicationMeasuringCommandEnabled)); }
        }

        private DelegateCommand _moveDownSelectedIndicationMeasuringCommand;
        public ICommand MoveDownSelectedIndicationMeasuringCommand
        {
            // Created once and cached, with the same selection condition as remove.
            get { return _moveDownSelectedIndicationMeasuringCommand ?? (_moveDownSelectedIndicationMeasuringCommand = new DelegateCommand(MoveDownSelectedIndicationMeasuring, SelectedIndicationMeasuringCommandEnabled)); }
        }

        public bool SelectedIndicationMeasuringCommandEnabled()
        {
            return SelectedInidcationMeasuring != null;
        }

        /// <summary>
        /// Changes which analog component is shown for an assigned analog input, as a named
        /// command. A null input throws before any command is created.
        /// </summary>
        public void SetIndicationAnalogInputMeasuringComponent(IndicationAnalogInput indicationAnalogInput, AnalogMeasuringComponent measuringComponent)
        {
            if (indicationAnalogInput == null) throw new ArgumentNullException("indicationAnalogInput");
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_SetIndicationAnalogInputMeasuringComponent_Изменение_отображаемого_значения_аналогового_входа_на_индикации_)
                .WithArguments(indicationAnalogInput, measuringComponent)
                .Action(
                    (paramIndicationAnalogInput, paramMeasuringComponent) =>
                    {
                        paramIndicationAnalogInput.AnalogMeasuringComponent = paramMeasuringComponent;
                    });
        }

        /// <summary>
        /// The new Russian name is trimmed before it is stored.
        /// </summary>
        public void SetLangStringParameterRu(LangStringParameter langStringParameter, string param1)
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModelChangingName)
               .Action(() => langStringParameter.Ru = param1.Trim());
        }
        
        /// <summary>
        /// The new English name is trimmed before it is stored.
        /// </summary>
        public void SetLangStringParameterEn(LangStringParameter langStringParameter, string param1)
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModelChangingNameEn)
               .Action(() => langStringParameter.En = param1.Trim());
        }

        /// <summary>
        /// The new Spanish name is trimmed before it is stored.
        /// </summary>
        public void SetLangStringParameterEs(LangStringParameter langStringParameter, string param1)
        {
            ExecuteCommand(Resources.IndicationMeasuringsViewModelChangingNameEn)
               .Action(() => langStringParameter.Es = param1.Trim());
        }

        /// <summary>
        /// Changes the shown component of an assigned protect analog input. A null input throws
        /// ArgumentNullException.
        /// </summary>
        public void SetIndicationProtectAnalogInputMeasuringComponent(IndicationProtectAnalogInput indicationProtectAnalogInput, AnalogMeasuringComponent analogMeasuringComponent)
        {
            if (indicationProtectAnalogInput == null) throw new ArgumentNullException("indicationProtectAnalogInput");
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_SetIndicationProtectAnalogInputMeasuringComponent_Изменение_отображаемого_значения_аналогового_входа_защиты_на_индикации_)
                .WithArguments(indicationProtectAnalogInput, analogMeasuringComponent)
                .Action(
                    (paramIndicationAnalogInput, paramMeasuringComponent) =>
                    {
                        paramIndicationAnalogInput.AnalogMeasuringComponent = paramMeasuringComponent;
                    });
        }

        /// <summary>
        /// Stores the given phase index on the assigned protect analog input as a named command. No
        /// range check is made here.
        /// </summary>
        public void SetIndicationProtectAnalogInputPhase(IndicationProtectAnalogInput indicationProtectAnalogInput, int phase)
        {
            if (indicationProtectAnalogInput == null) throw new ArgumentNullException("indicationProtectAnalogInput");
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_SetIndicationProtectAnalogInputPhase_Изменение_фазы_аналогового_входа_защиты)
                .WithArguments(indicationProtectAnalogInput, phase)
                .Action(
                    (paramIndicationProtectAnalogInput, paramPhase) =>
                    {
                        paramIndicationProtectAnalogInput.PhaseIndex = paramPhase;
                    });
        }

        /// <summary>
        /// Changes the shown component of an assigned protect vector. A null vector throws
        /// ArgumentNullException.
        /// </summary>
        public void SetIndicationProtectVectorMeasuringComponent(IndicationProtectVector indicationProtectVector, AnalogMeasuringComponent analogMeasuringComponent)
        {
            if (indicationProtectVector == null) throw new ArgumentNullException("indicationProtectVector");
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_SetIndicationProtectVectorMeasuringComponent_Изменение_отображаемого_значения_вектора_защиты_на_индикации_)
                .WithArguments(indicationProtectVector, analogMeasuringComponent)
                .Action(
                    (paramIndicationProtectVector, paramMeasuringComponent) => paramIndicationProtectVector.AnalogMeasuringComponent = paramMeasuringComponent);
        }

        /// <summary>
        /// Changes the shown component of an assigned protect calculated measurand. A null argument
        /// throws ArgumentNullException.
        /// </summary>
        public void SetIndicationProtectCmMeasuringComponent(IndicationProtectCalculatedMeasurand indicationProtectCm, AnalogMeasuringComponent analogMeasuringComponent)
        {
            if (indicationProtectCm == null) throw new ArgumentNullException("indicationProtectCm");
            ExecuteCommand(Resources.IndicationMeasuringsViewModel_SetIndicationProtectCmMeasuringComponent_Изменение_отображаемого_значения_вычисляемого_измерения_защиты_на_индикации_)
                .WithArguments(indicationProtectCm, analogMeasuringComponent)
                .Action(
                    (paramIndicationProtectVector, paramMeasuringComponent) =>
                        { paramIndicationProtectVector.AnalogMeasuringComponent = paramMeasuringComponent; });
        }

        /// <summary>
        /// True when the selected button already has a mnemo measuring on the same page as the
        /// node.
        /// </summary>
        public bool HasMnemoIndication(MnemoschemeMeasuringTreeNode node)
        {
            if (CzgConfig == null)
                return false;
            return
                CzgConfig.IndicationMeasurings.OfType<IndicationMnemoScheme>()
                         .Any(
                             item =>
                             item.Page == node.IndicationMnemoScheme.Page
                             && IsIndicationMeasuringOfButton(item, ButtonSelectedItem));
        }

        /// <summary>
        /// True when this calculated measuring is already assigned to the selected button.
        /// </summary>
        public bool HasCalculatedMeasuring(CalculatedMeasuring measuring)
        {
            if (CzgConfig == null)
                return false;
            return
                CzgConfig.IndicationMeasurings.OfType<IndicationCalculatedMeasuring>()
                         .Any(
                             x => x.CalculatedMeasuring == measuring
                             && IsIndicationMeasuringOfButton(x, ButtonSelectedItem));
        }

        /// <summary>
        /// With no argument it checks for any ECK menu item on the selected button. With a node it
        /// checks for that specific menu item measuring.
        /// </summary>
        public bool HasECKMenuItemsMeasuring(ECKMenuItemMeasuringTreeNode eckMenuItemMeasuring = null)
        {
            if (CzgConfig == null)
                return false;
            return eckMenuItemMeasuring == null ? CzgConfig.IndicationMeasurings.OfType<IndicationECKMenuItemMeasuring>().Any(x => IsIndicationMeasuringOfButton(x, ButtonSelectedItem)) : CzgConfig.IndicationMeasurings.OfType<IndicationECKMenuItemMeasuring>().Any(x => x.MenuItemMeasuring == eckMenuItemMeasuring.EckMenuItemMeasuring.MenuItemMeasuring && IsIndicationMeasuringOfButton(x, ButtonSelectedItem));
        }

        public bool HasECKCommandsMeasuring()
        {
            if (CzgConfig == null)
                return false;
            return CzgConfig.IndicationMeasurings.OfType<IndicationECKCommandMeasuring>().Any(x => IsIndicationMeasuringOfButton(x, ButtonSelectedItem));
        }

        /// <summary>
        /// An ECK menu item or command must be the only thing assigned to a button. Example: a
        /// button holding one analog input can still take another analog input, but not a menu
        /// item. A button holding a menu item or command accepts nothing more.
        /// </summary>
        public bool AllowedAddToEckMeasuring(MeasuringTreeNode measuringTreeNode)
        {
            if (CzgConfig == null)
                return false;
            if(HasECKMenuItemsMeasuring())
                return false;
            if(HasECKCommandsMeasuring())
                return false;
            if(CzgConfig.IndicationMeasurings.Any(x=> IsIndicationMeasuringOfButton(x, ButtonSelectedItem)) 
               && (measuringTreeNode is ECKMenuItemMeasuringTreeNode || measuringTreeNode is ECKCommandMeasuringTreeNode))
                return false;
            return true;
        }

        /// <summary>
        /// A new command object is built on every get. It removes the measurings of all selected
        /// buttons and disables them. Under Is4512Or5003, each ECK button also gets its LCD signal
        /// and positions restored, and its key's Selected flag is updated when no IND block exists.
        /// The selection then returns to the default call button.
        /// </summary>
        public ICommand RemoveButtonCommand
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        if (SelectedItems != null && SelectedItems.Count > 0 && DeleteButtonEnable)
                        {
                            ExecuteCommand(Resources.IndicationMeasuringsViewModel_deletingIndicatedMeasurement)
                                .WithArguments(CzgConfig)
                                .Action(
                                czgConfig =>
                                {
                                    // Checked once before the loop. It decides below whether key
                                    // Selected flags are written.
                                    var hasIndBlock = czgConfig.BlockList.Any(x => (x.LzgBlock as LzgESwitchKeyBlock)?.IsINDBlock ?? false);
                                    var removing = CzgConfig.IndicationMeasurings
                                        .Where(x => SelectedItems.Any(but => IsIndicationMeasuringOfButton(x, but)))
                                        .ToList();
                                    if (removing.Any())
                                        CzgConfig.IndicationMeasurings.RemoveRange(removing);

                                    foreach (var button in SelectedItems)
                                    {
                                        button.Enabled = false;
                                        var eckButton = button as ECKButtonViewModel;
                                        if (!CzgConfig.Is4512Or5003 || eckButton == null)
                                            continue;

                                        // The key's Selected flag is set to the inverse of the
                                        // button's EnabledTemp snapshot.
                                        if (!hasIndBlock)
                                            czgConfig.ElectronicKeysSettings.ElectronicKeyList[eckButton.ECK.Index].Selected = !button.EnabledTemp;

                                        var block = CzgConfig.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault();
                                        if (block != null)
                                        {
                                            var section = block.Section.FirstOrDefault();
                                            if (section != null && section.ESwitchKeysButton[eckButton.ECK.Index].Buttons.Any(x => !x.InpOutPosition))
                                                CzgConfig.ESwitchKeyBlockParameters.EnableSignalEckLcd(eckButton.ECK.Index, section);
                                            if (section != null)
                                                section.ESwitchKeysButton[eckButton.ECK.Index].Buttons.Each(x => x.InpOutPosition = true);
                                            // Sorting happens once for each ECK button that has an
                                            // LCD block, after its positions are reset.
                                            czgConfig.ESwitchKeyBlockParameters.SortImosConsoleEck();
                                        }
                                    }
                                });
                            CzgConfig.BlockList.OnESwitchUpdate();
                            ButtonSelectedItem = CallButtonDefault;
                        }
                    });
            }
        }


        #region Буфер для назначения (с ЭКЛ в "5.0.0.5")
        /// <summary>
        /// Builds the ECK menu item catalog under Is4511Not5000. It keeps items whose Ru name lacks
        /// "Мнемосхема" and whose IndexInLzg is not idPht. It also keeps idPht items whose group
        /// index belongs to an enabled journal. Either way, an item's terminal code must be 0 or
        /// the client's FuncCode.
        /// </summary>
        ObservableCollection<MeasuringTreeNode>  CreateEckMenuItemNodes()
        {
            const int idPht = 13;

            var result = new ObservableCollection<MeasuringTreeNode>();

            // Indices of the journals that are switched on. An idPht item passes only if its
            // IndexInECKMenuItemGroup is in this list.
            var enabledJournals =
                CzgConfig.RegistratorParameters.JournalItems.Where(j => j.EnabledJournal).Select(j => j.Index).ToList();

            var lzgItems = CzgConfig.LZGConfig.ECKMenuItems
                .Where(item => ((!item.Name_Param.Ru.Contains("Мнемосхема") && item.IndexInLzg != idPht) ||
                                (item.IndexInLzg == idPht && enabledJournals.Contains(item.IndexInECKMenuItemGroup))) //любой, кроме pht или pht, но с разбитым журналом
                               && item.TerminalFunctionalityCode.In(0,CzgConfig.Client.FuncCode))//и подходящий под тип моей ЭКЛ или 0 (этот ON пригоден любым ЭКЛ)
                .ToList();

            // The index counts kept items only. Example: if three items pass the filter, they get
            // 0, 1 and 2, whatever their positions in the LZG list.
            var newMeasuringTreeNode = lzgItems.Select((item, index) =>
                new ECKMenuItemMeasuringTreeNode(new IndicationECKMenuItemMeasuring(item, 0, index, item.IndexInECKMenuItemGroup))).ToList();

            newMeasuringTreeNode.Each(x => result.Add(x));
            
            return result;
        }
        #endregion
    }
}
