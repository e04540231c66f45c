/*
 * Backs a chain-editing view by keeping the list of selected chain phases from the loaded
 * configuration's chain list, and by deriving from it which parameter panels are visible and which
 * edit commands are enabled. Changes to the selection go through SelectedChainPhases, which hands
 * the first selected chain to five child parameter view models and raises property notifications.
 * Edit and create actions build commands through the chains command suite and run them with
 * ExecuteCommand; an AfterExecute handler then resets the selection, usually to the newest
 * calculated group. Model events on the configuration and chain list adjust the selection and ask
 * the view to redraw.
 */
using Crad.Windows.Forms.Actions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGForms.Properties;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG2;
using Melrevio.Common;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.ViewModels
{
  /// <summary>
  /// Keeps the selection as a list where the first entry is the current chain; GroupMode and all
  /// visibility properties are derived from that list and its count.
  /// </summary>
  public class ChainsViewModel2 : ViewModelBase
  {
    #region Fields

    /// <summary>
    /// The view that receives redraw requests; the constructor rejects null, so event handlers can
    /// call it without a check.
    /// </summary>
    private readonly IChainsView2 _view;
    private readonly CzgChainsCommands2 _chainsCommands;
    /// <summary>
    /// Ordered selection; element 0 acts as the current chain phase and is what CurrentChainIndex
    /// and CurrentChainPhase return.
    /// </summary>
    private readonly List<CzgChain2> m_SelectedChainPhases = new List<CzgChain2>();
    /// <summary>
    /// Backing value for VectorGroupVisible, which also hides the chain parameter panels while it
    /// is true.
    /// </summary>
    private bool _vectorGroupVisible;

    #endregion

    #region Ctor

    public ChainsViewModel2(IChainsView2 view)
    {
      // Fails immediately on a null view, because every model event handler later forwards its
      // update request to it.
      this._view = view ?? throw new ArgumentNullException("view");
      // Each child view model is stored in its property and registered as a child in one call; the
      // SelectedChainPhases setter later pushes the current chain into these five instances.
      AddChildren(this.CurrentChainGeneralParametersViewModel = new ChainGeneralParametersViewModel2(),
                  this.CurrentRealChainParametersViewModel = new RealChainParametersViewModel2(),
                  this.CurrentCalculatedChainParametersViewModel = new CalculatedChainParametersViewModel2(),
                  this.CurrentVirtualChainParametersViewModel = new VirtualChainParametersViewModel2(),
                  this.CurrentTelemetryChainParametersViewModel = new TelemetryChainParametersViewModel());
      // The command suite is kept in a field so that the edit and create methods can build
      // commands from it.
      this.RegisterCommandSuite(this._chainsCommands = new CzgChainsCommands2());
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Counts individual chain phases in the flat chain list, not chain groups, so a three-phase
    /// group contributes three.
    /// </summary>
    public int ChainPhaseCount
    {
      get { return CzgConfig.ChainList.Count; }
    }

    /// <summary>
    /// Returns -1 when nothing is selected; setting a negative value clears the selection, and any
    /// other value selects that single index through SelectedChainPhaseIndices.
    /// </summary>
    public int CurrentChainIndex
    {
      get { return m_SelectedChainPhases.Any() ? m_SelectedChainPhases[0].Index : -1; }
      set
      {
        SelectedChainPhaseIndices = value >= 0 ? new[] { value } : new int[0];
      }
    }

    /// <summary>
    /// Setting this raises ChainParametersVisible as well, because that property is computed from
    /// VectorGroupVisible and bindings would otherwise show a stale value.
    /// </summary>
    public bool VectorGroupVisible
    {
      get { return _vectorGroupVisible; }
      set
      {
        _vectorGroupVisible = value;
        NotifyPropertyChanged("ChainParametersVisible");
        NotifyPropertyChanged("VectorGroupVisible");
      }
    }

    /// <summary>
    /// The setter is the one path that also updates the child view models; other code that edits
    /// the list directly does not refresh them.
    /// </summary>
    public IEnumerable<CzgChain2> SelectedChainPhases
    {
      get { return m_SelectedChainPhases; }
      set
      {
        // The new sequence is enumerated only after Clear, so it must not be built from this same
        // list, or the selection ends up empty.
        m_SelectedChainPhases.Clear();
        if (value != null)
          m_SelectedChainPhases.AddRange(value);
        // The general parameters model receives both the current chain and the whole selection
        // list, so it can edit several chains at once in group mode.
        CurrentChainGeneralParametersViewModel.CurrentChain = this.CurrentChainPhase;
        CurrentChainGeneralParametersViewModel.SelectedChains = this.m_SelectedChainPhases;
        CurrentChainGeneralParametersViewModel.PropertiesChanged();
        // Each type-specific model receives the current chain cast with as, so a model whose type
        // does not match gets null.
        CurrentRealChainParametersViewModel.CurrentChainPhase = this.CurrentChainPhase as CzgRealChain2;
        CurrentCalculatedChainParametersViewModel.CurrentChain = this.CurrentChainPhase as CzgCalculatedChain2;
        CurrentVirtualChainParametersViewModel.CurrentChain = this.CurrentChainPhase as CzgVirtualChain2;
        CurrentTelemetryChainParametersViewModel.CurrentChain = this.CurrentChainPhase as CzgTelemetryChain;
        // Raises change notifications for the derived properties such as the visibility flags and
        // GroupMode.
        NotifyPropertiesChanged();
      }
    }

    /// <summary>
    /// Maps selected chains to their positions in the chain list; the getter is lazy and reflects
    /// the list at the time it is enumerated.
    /// </summary>
    public IEnumerable<int> SelectedChainPhaseIndices
    {
      get { return m_SelectedChainPhases.Select(item => item.Index); }
      set
      {
        // Null clears the selection. Indices at or beyond the chain count are dropped; for a list
        // of 4 chains, {1, 7} selects only chain 1.
        if (value == null)
          SelectedChainPhases = null;
        else
          SelectedChainPhases = value
            .Where(item => CzgConfig.ChainList.Count > item)
            .Select(item => CzgConfig.ChainList[item]);
      }
    }

    /// <summary>
    /// The common parameter area is shown only when there is a current chain and the vector group
    /// view is not active.
    /// </summary>
    public bool ChainParametersVisible
    {
      get { return this.CurrentChainPhase != null && !VectorGroupVisible; }
    }

    /// <summary>
    /// In the full-version mode the real-chain panel is shown whatever is selected; otherwise only
    /// for a single selected chain of a Real group.
    /// </summary>
    public bool RealChainParametersVisible
    {
      get
      {
        return (this.CurrentChainPhase?.ChainGroup.ChainType == CzgChainType2.Real && !this.GroupMode) || this.IsAllOrFullVersion;
      }
    }

    /// <summary>
    /// Hidden in group mode, so selecting two calculated chains shows no calculated panel.
    /// </summary>
    public bool CalculatedChainParametersVisible
    {
      get
      {
        return this.CurrentChainPhase?.ChainGroup.ChainType == CzgChainType2.Calculated && !this.GroupMode;
      }
    }

    /// <summary>
    /// Same rule as the calculated panel, applied to Virtual groups.
    /// </summary>
    public bool VirtualChainParametersVisible
    {
      get
      {
        return this.CurrentChainPhase?.ChainGroup.ChainType == CzgChainType2.Virtual && !this.GroupMode;
      }
    }

    /// <summary>
    /// Same rule as the calculated panel, applied to Telemetry groups.
    /// </summary>
    public bool TelemetryChainParametersVisible
    {
      get
      {
        return this.CurrentChainPhase?.ChainGroup.ChainType == CzgChainType2.Telemetry && !this.GroupMode;
      }
    }

    /// <summary>
    /// Plain flag set from outside; it only affects RealChainParametersVisible.
    /// </summary>
    public bool IsAllOrFullVersion
    {
      get; set;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Indexes straight into the chain list, so the index must be in range; the text comes from the
    /// static title formatter.
    /// </summary>
    public string GetChainPhaseTitle(int chainPhaseIndex)
    {
      return GetChainPhaseTitle(CzgConfig.ChainList[chainPhaseIndex]);
    }

    /// <summary>
    /// The type belongs to the chain's group, so every phase in a group reports the same type.
    /// </summary>
    public CzgChainType2 GetChainPhaseType(int chainPhaseIndex)
    {
      return CzgConfig.ChainList[chainPhaseIndex].ChainGroup.ChainType;
    }

    /// <summary>
    /// Returns the index of the owning group, which differs from the phase index once a group holds
    /// more than one chain.
    /// </summary>
    public int GetChainPhaseChainIndex(int chainPhaseIndex)
    {
      return CzgConfig.ChainList[chainPhaseIndex].ChainGroup.Index;
    }

    /// <summary>
    /// Scans the lazy index projection on each call, so the cost grows with the selection size.
    /// </summary>
    public bool GetChainPhaseSelected(int chainPhaseIndex)
    {
      return SelectedChainPhaseIndices.Contains(chainPhaseIndex);
    }

    #endregion

    #region Commands

    #region Edit

    /// <summary>
    ///   Удаляет выбранные цепи
    /// </summary>
    public IViewModelCommand RemoveSelectedChainPhasesCommand
    {
      // The command is created on first access and cached, so its delegates are attached only
      // once.
      get
      {
        if (m_RemoveSelectedChainPhasesCommand == null)
        {
          m_RemoveSelectedChainPhasesCommand = new ViewModelDelegateCommand
                                                 {
                                                   EnabledDelegate = () => SelectedChainPhaseIndices.Any(),
                                                   ExecuteDelegate = this.RemoveSelectedChainPhases
                                                 };
        }
        return m_RemoveSelectedChainPhasesCommand;
      }
    }

    private IViewModelCommand m_RemoveSelectedChainPhasesCommand;

    /// <summary>
    /// Логика удаления выделенной цепи 
    /// </summary>
    private void RemoveSelectedChainPhases()
    {
      // "списочек" на удаление
      List<CzgChain2> removingChainPhases = new List<CzgChain2>();
      // Selecting any phase removes its whole group: selecting one phase of a three-phase group
      // puts all three chains on the removal list.
      foreach (CzgChain2 selectedChain in this.m_SelectedChainPhases)
      {
        removingChainPhases.AddRange(selectedChain.ChainGroup.Chains);
      }
      // ищем зависимые цепи
      IEnumerable<CzgChain2> referencedFromChainPhases =
        removingChainPhases
          .SelectMany(chainPhase => this.GetDependedChainPhases(chainPhase))
          .Where(chainPhase => !removingChainPhases.Contains(chainPhase));
      
      // Нельзя удалять если есть ссылка
      if (referencedFromChainPhases.Count() > 0)
      {
            // The removal stops and nothing changes when any chain outside the removal list is a
            // calculated chain that uses a removed chain as a Sample operand.
            MessageBox.Show(Melrevio.CZGForms.Properties.Resources.ChainsViewModel2_RemoveSelectedChainPhasesCommand_Цепи_не_могут_быть_удалены__так_как_имеются_зависимые_цепи_,
                            Melrevio.CZGForms.Properties.Resources.ChainsViewModel2_RemoveSelectedChainPhasesCommand_Удаление_цепей_, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      else
      {
            // Distinct groups are taken as a list first, so adding chains to the removal list
            // inside the loop does not change what the loop visits.
            var commandRemove_C = removingChainPhases.Select(chain => chain.ChainGroup).Distinct().ToList();
            commandRemove_C.Each(gr => {
                // For Real and Telemetry groups, virtual groups with a chain whose SourceChain is
                // the first removed chain of that group are added to the removal list as well,
                // along with all their chains.
                if (gr is CzgRealChainGroup || gr is CzgTelemetryChainGroup)
                {
                    var virtualChainGroups = CzgConfig.ChainList.GetChainGroupsOfType(CzgChainType2.Virtual).Where(virt => virt.Chains.Any(chain => ((CzgVirtualChain2)chain).SourceChain == removingChainPhases.FirstOrDefault(ch => ch.ChainGroup == gr)));
                    removingChainPhases.AddRange(virtualChainGroups.SelectMany(virt => virt.Chains)); 
                }
              });

            // The command is built from the expanded list, which can now include virtual chains
            // added in the step above.
            var command = _chainsCommands.RemoveChainPhases_CreateCommand(removingChainPhases);
            // After removal the first remaining chain is selected; Take(1) gives an empty
            // selection when the list is empty.
            command.AfterExecute += (sender, e) => { SelectedChainPhases = CzgConfig.ChainList.Take(1); };
            ExecuteCommand(command);
      }
    }
        /// <summary>
        ///   Переместить цепь по массиву вверх
        /// </summary>
        public IViewModelCommand MoveUpSelectedChainsCommand
    {
      // The command is cached on first access like the other edit commands.
      get
      {
        if (m_MoveUpSelectedChainsCommand == null)
        {
          m_MoveUpSelectedChainsCommand = new ViewModelDelegateCommand
                                            {
                                              EnabledDelegate = () =>
                                                                        {
                                                                          // Ordered by group index, so the first entry is the
                                                                          // topmost selected group.
                                                                          var movingChainGroups = this.m_SelectedChainPhases
                                                                            .Select(item => item.ChainGroup)
                                                                            .Distinct()
                                                                            .OrderBy(chain => chain.Index);
                                                                          CzgChainGroup hightestChainGroup = movingChainGroups.FirstOrDefault();
                                                                          // Moving up needs a top group below index 0, a
                                                                          // single chain type across all selected groups, and
                                                                          // a group directly above of that same type. Example:
                                                                          // selected groups 3 and 5, both Real, with group 2
                                                                          // Real, is enabled; with group 2 Calculated, or when
                                                                          // group 0 is selected, it is disabled.
                                                                          return hightestChainGroup != null
                                                                                   && hightestChainGroup.Index > 0 &&
                                                                                   movingChainGroups.Select(
                                                                                     chain => chain.ChainType).
                                                                                     Distinct().Count() == 1 &&
                                                                                   CzgConfig.ChainList.ChainGroups[
                                                                                     hightestChainGroup.Index -
                                                                                     1].ChainType ==
                                                                                   hightestChainGroup.ChainType;
                                                                        },
                                              ExecuteDelegate = () =>
                                                                        {
                                                                          // The groups are copied to an array, so the
                                                                          // AfterExecute handler can reselect the same group
                                                                          // objects after they have moved.
                                                                          var movingChains =
                                                                            this.SelectedChainPhases.Select(
                                                                              item => item.ChainGroup).Distinct().
                                                                              ToArray();
                                                                          var command =
                                                                            this._chainsCommands.MoveUpChains_CreateCommand(
                                                                              movingChains);
                                                                          command.AfterExecute += (sender, e) =>
                                                                                                  {
                                                                                                    // Reselects every phase of the moved groups, not
                                                                                                    // only the phases that were selected before.
                                                                                                    SelectedChainPhases
                                                                                                      = movingChains.
                                                                                                          SelectMany(
                                                                                                            item =>
                                                                                                            item.Chains);
                                                                                                  };
                                                                          ExecuteCommand(command);
                                                                        }
                                            };
        }
        return m_MoveUpSelectedChainsCommand;
      }
    }

        private IViewModelCommand m_MoveUpSelectedChainsCommand;

        /// <summary>
        ///   Переместить цепь по массиву вниз
        /// </summary>
        public IViewModelCommand MoveDownSelectedChainsCommand
    {
      // Mirrors the move-up command, checking the bottom of the group list instead of the top.
      get
      {
        if (m_MoveDownSelectedChainsCommand == null)
        {
          m_MoveDownSelectedChainsCommand = new ViewModelDelegateCommand
                                              {
                                                EnabledDelegate = () =>
                                                                          {
                                                                            var movingChainGroups = this.
                                                                              SelectedChainPhases.
                                                                              Select(item => item.ChainGroup).
                                                                              Distinct().
                                                                              OrderBy(chain => chain.Index);

                                                                            // Last entry of the index-ordered groups, so this is
                                                                            // the bottom-most selected group.
                                                                            CzgChainGroup lowerstChainGroup =
                                                                              movingChainGroups.LastOrDefault();
                                                                            // Needs a free slot below (index under Count - 1), a
                                                                            // single type across the selection, and a next group
                                                                            // of that same type. Example: with 6 groups,
                                                                            // selecting group 5 disables the command.
                                                                            return lowerstChainGroup != null
                                                                                     && lowerstChainGroup.Index <
                                                                                     CzgConfig.ChainList.ChainGroups.
                                                                                       Count - 1
                                                                                     && movingChainGroups.Select(
                                                                                          chain => chain.ChainType).
                                                                                          Distinct().Count() == 1 &&
                                                                                     CzgConfig.ChainList.ChainGroups[
                                                                                       lowerstChainGroup.Index +
                                                                                       1].ChainType ==
                                                                                     lowerstChainGroup.ChainType;
                                                                          },
                                                ExecuteDelegate = () =>
                                                                          {
                                                                            // Copied to an array so the same group objects can
                                                                            // be reselected after the move.
                                                                            var movingChains = this.SelectedChainPhases.
                                                                              Select(item => item.ChainGroup).Distinct()
                                                                                                   .ToArray();
                                                                            var command =
                                                                              this._chainsCommands.MoveDownChains_CreateCommand(
                                                                                movingChains);
                                                                            command.AfterExecute += (sender, e) =>
                                                                                                    {
                                                                                                      // Like move up, selects all phases of the moved
                                                                                                      // groups.
                                                                                                      this.
                                                                                                        SelectedChainPhases
                                                                                                        = movingChains.
                                                                                                            SelectMany(
                                                                                                              item =>
                                                                                                              item.
                                                                                                                Chains);
                                                                                                    };
                                                                            this.ExecuteCommand(command);
                                                                          }
                                              };
        }
        return m_MoveDownSelectedChainsCommand;
      }
    }

        private IViewModelCommand m_MoveDownSelectedChainsCommand;

        #endregion

        #region Create

        /// <summary>
        /// Можно ли создать комплексную цепь
        /// </summary>
        public bool CreateLinearChainFromCurrentChainEnabled
    {
      // Enabled only for a Linear-mode group that holds exactly 3 chains; a two-chain linear group
      // does not qualify.
      get
      {
        CzgChainGroup chainGroup = this.CurrentChainPhase?.ChainGroup;
        return chainGroup != null && chainGroup.ChainMode == CzgChainMode.Linear && chainGroup.Chains.Count == 3;
      }
    }

    public bool CreateUCFFromCurrentChainEnabled
      {
      get => CurrentChainPhase != null && CzgConfig != null && CzgConfig.CzgVersion >= "4.5.0.1" && CzgConfig.LZGConfig.ChainFunctionList.Count > 14;
      }

      /// <summary>
      /// Requires a current chain, since its group is read without a null check. Only 1 and 11
      /// build a command; any other value returns without doing anything.
      /// </summary>
      public void CreateLinearChainFromCurrentChain(int group)
    {
      var chainGroup = CurrentChainPhase.ChainGroup;
      ICzgCommand command = null;
      switch (group)
      {
        case 1:
          command = this._chainsCommands.CreateLinearChainGroup1_CreateCommand(chainGroup);
          break;
        case 11:
          command = this._chainsCommands.CreateLinearChainGroup11_CreateCommand(chainGroup);
          break;
        default: return;
      }
      // The new chains are selected only after the command has run.
      command.AfterExecute += (sender, e) => SelectLastChains();
      ExecuteCommand(command);
    }

        #region Sum and Sub Two Chains

        /// <summary>
        /// Создать комплексную цепь суммы двух цепей
        /// </summary>
        public void SumTwoChainGroups(CzgChainGroup chainGroup1, CzgChainGroup chainGroup2)
    {
      // Like the other creators, it selects the last calculated group after running the command.
      var command = _chainsCommands.SumTwoChainGroups_CreateCommand(chainGroup1, chainGroup2);
      command.AfterExecute += (sender, e) => SelectLastChains();
      ExecuteCommand(command);
    }

        /// <summary>
        /// Works on single chains rather than whole groups; the selection is handled the same way.
        /// </summary>
        public void SumTwoChains(CzgChain2 chain1, CzgChain2 chain2)
        {
            var command = _chainsCommands.SumTwoChains_CreateCommand(chain1, chain2);
            command.AfterExecute += (sender, e) => SelectLastChains();
            ExecuteCommand(command);
        }
        /// <summary>
        /// Создать комплексную цепь разности двух цепей
        /// </summary>
        public void SubTwoChainGroups(CzgChainGroup chain1, CzgChainGroup chainGroup)
    {
      // Works on groups; after running, the last calculated group is selected.
      var command = _chainsCommands.SubTwoChainGroups_CreateCommand(chain1, chainGroup);
      command.AfterExecute += (sender, e) => SelectLastChains();
      ExecuteCommand(command);
    }

    /// <summary>
    /// Works on single chains; after running, the last calculated group is selected.
    /// </summary>
    public void SubTwoChains(CzgChain2 chainPhase1, CzgChain2 chain2)
    {
      var command = _chainsCommands.SubTwoChains_CreateCommand(chainPhase1, chain2);
      command.AfterExecute += (sender, e) => SelectLastChains();
      ExecuteCommand(command);
    }

    /// <summary>
    /// Выбранные цепи разрешаются из Импульсного входа ТЦ
    /// </summary>
    public void AddEnabledChainsFromImos()
    {
      // Distinct groups keep the selection order, so the first selected group becomes chainGroup1.
      var chainGroups = this.SelectedChainPhases.
                        Select(item => item.ChainGroup).
                        Distinct().ToList();
      var chainGroup1 = chainGroups.FirstOrDefault();
      // With one selected group both arguments are that group; with none both are null, and the
      // form gets null defaults.
      var chainGroup2 = chainGroups.Count >= 2 ? chainGroups[1] : chainGroups.FirstOrDefault();
      // The chain function list must hold more than 21 entries; otherwise an error is shown,
      // formatted with 22 and the function name, and no form opens.
      if (21 >= CzgConfig.LZGConfig.ChainFunctionList.Count)
      {
        Common.Common.ShowError(String.Format(
                Melrevio.CZGForms.Properties.Resources.ChainFunctionAbsentLzg,
                22,
                Melrevio.CZGForms.Properties.Resources.AddSubChainsForm_ChainFunction_AddEnableMatrixInputs));

        return;
      }
      // The form is disposed when the block ends. The command uses the groups chosen in the form,
      // which can differ from the preset ones, and is built only on OK.
      using (var form = new AddSubChainsForm(this.CzgConfig, chainGroup1, chainGroup2, false))
      {
        form.ChainFunction = AddSubChainsForm.ChainFunctionType.AddEnableMatrixInputs;
        if (form.ShowDialog() == DialogResult.OK)
        {
          var command = _chainsCommands.CreateAddChainsEnabledByIMOS_CreateCommand(form.ChainGroup1, form.ChainGroup2);
          command.AfterExecute += (_, __) => SelectLastChains();
          ExecuteCommand(command);
        }
      }
    }

    #endregion

    #region CreateVirtual

    /// <summary>
    /// Создать виртуальный аналог из текущей цепи
    /// </summary>
    public IViewModelCommand CreateVirtualChainFromCurrentCommand
    {
      // Has no enabled delegate, so the command can always run; the execute path itself does
      // nothing without a current chain.
      get
      {
        if (m_CreateVirtualChainFromCurrentCommand == null)
        {
          m_CreateVirtualChainFromCurrentCommand = new ViewModelDelegateCommand
          {
            ExecuteDelegate = () =>
            {
              CzgChainGroup chainGroup = CurrentChainPhase?.ChainGroup;
              if (chainGroup == null) return;

              var command = this._chainsCommands.CreateVirtualChain_CreateCommand(chainGroup);
              command.AfterExecute += (sender, e) =>
              {
                // Selects the chains of the last Virtual group in the list after the command has
                // run.
                var virtualChainGroup = CzgConfig.ChainList.GetChainGroupsOfType(CzgChainType2.Virtual).Last();
                SelectedChainPhases = virtualChainGroup.Chains;
              };
              this.ExecuteCommand(command);
            }
          };
        }
        return m_CreateVirtualChainFromCurrentCommand;
      }
    }

    private IViewModelCommand m_CreateVirtualChainFromCurrentCommand;

    #endregion

    #region Multiply

    /// <summary>
    ///   Умножить выбранную цепь на число
    /// </summary>
    public IViewModelCommand MultiplySelectedChainByNumberCommand
    {
      // The enabled check and the action are private methods, so the same version rule is also
      // used by the matrix-input command below.
      get
      {
        if (m_MultiplySelectedChainByNumberCommand == null)
        {
          m_MultiplySelectedChainByNumberCommand = new ViewModelDelegateCommand
                                                     {
                                                       EnabledDelegate = () =>
                                                        MultiplySelectedChainByNumberEnabled(),
                                                       ExecuteDelegate =
                                                         () =>
                                                        MultiplySelectedChainByNumber()
                                                     };
        }
        return m_MultiplySelectedChainByNumberCommand;
      }
    }

    private void MultiplySelectedChainByNumber()
    {
      // Acts on the group of the current chain and does nothing when nothing is selected.
      var cheinGroup = CurrentChainPhase?.ChainGroup;
      if (cheinGroup == null)
        return;
      var command = this._chainsCommands.MultiplyChainByNumber_CreateCommand(cheinGroup);
      command.AfterExecute += (_, __) => SelectLastChains();
      ExecuteCommand(command);
    }

    private IViewModelCommand m_MultiplySelectedChainByNumberCommand;

    /// <summary>
    /// Requires a current chain and a configuration version of at least 4.1.1.0.
    /// </summary>
    private bool MultiplySelectedChainByNumberEnabled()
    {
      return CurrentChainPhase != null && CzgConfig.CzgVersion >= "4.1.1.0";
    }

    #endregion

    #region CreateUCF

        /// <summary>
        /// Создать UCF цепь
        /// </summary>
        public IViewModelCommand CreateUCFCommand
        {
            // Created on first access and cached, like the other commands.
            get
            {
                if (_createUCFCommand == null)
                {
                    _createUCFCommand = new ViewModelDelegateCommand
                    {
                        EnabledDelegate = () =>
                        CreateUCFEnabled(),
                        ExecuteDelegate = () =>
                        CreateUCF()
                    };
                }
                return _createUCFCommand;
            }
        }

        /// <summary>
        /// Passes the current chain itself, not its group, to the command factory.
        /// </summary>
        void CreateUCF()
        {
            if (CurrentChainPhase == null)
                return;
            var command = _chainsCommands.CreateUCF_CreateCommand(CurrentChainPhase);
            command.AfterExecute += (_, __) => SelectLastChains();
            ExecuteCommand(command);
        }

        IViewModelCommand _createUCFCommand;

        bool CreateUCFEnabled()
        {
            return CurrentChainPhase != null && CzgConfig.CzgVersion >= "4.5.0.0";
        }

        #endregion

        #region CreateVirtualCalc
        public IViewModelCommand CreateVirtualCalcCommand
        {
            get
            {
                if (_createVirtualCalcCommand == null)
                {
                    _createVirtualCalcCommand = new ViewModelDelegateCommand
                    {
                        EnabledDelegate = () =>
                        CreateVirtualCalcEnabled(),
                        ExecuteDelegate = () =>
                        CreateVirtualCalc()
                    };
                }
                return _createVirtualCalcCommand;
            }
        }

        /// <summary>
        /// Acts on the current chain's group; returns without a command when nothing is selected.
        /// </summary>
        void CreateVirtualCalc()
        {
            if (CurrentChainPhase == null)
                return;
            var chainGroup = CurrentChainPhase.ChainGroup;
            var command = _chainsCommands.CreateVirtualCalc_CreateCommand(chainGroup);
            command.AfterExecute += (_, __) => SelectLastChains();
            ExecuteCommand(command);
        }

        IViewModelCommand _createVirtualCalcCommand;

        /// <summary>
        /// Needs a current chain and a configuration version of at least 5.0.0.0.
        /// </summary>
        bool CreateVirtualCalcEnabled() =>
            CurrentChainPhase != null && CzgConfig.CzgVersion >= "5.0.0.0";
        #endregion

        #region CreateChainEnabledByIMOS

        /// <summary>
        /// Создать цепь, разрешённую из Имп. входа матрицы
        /// </summary>
        public IViewModelCommand CreateChainEnabledByIMOSFromCurrentCommand
    {
      get
      {
        if (m_CreateChainEnabledByIMOSFromCurrentCommand == null)
        {
          m_CreateChainEnabledByIMOSFromCurrentCommand = new ViewModelDelegateCommand
                                                           {
                                                             ExecuteDelegate =
                                                               this.CreateChainEnabledByIMOSFromCurrent,
                                                             EnabledDelegate =
                                                               this.MultiplySelectedChainByNumberEnabled
                                                           };
        }
        return m_CreateChainEnabledByIMOSFromCurrentCommand;
      }
    }

    private void CreateChainEnabledByIMOSFromCurrent()
    {
      // Works on the group of the current chain and returns early when there is none.
      var chainGroup = this.CurrentChainPhase?.ChainGroup;
      if (chainGroup == null)
        return;
      var command = this._chainsCommands.CreateChainEnabledByIMOS_CreateCommand(chainGroup);
      command.AfterExecute += (_, __) => SelectLastChains();
      ExecuteCommand(command);
    }
    private IViewModelCommand m_CreateChainEnabledByIMOSFromCurrentCommand;

    #endregion
    
    #endregion

    #endregion

    #region Private Properties

    /// <summary>
    /// Reads and writes element 0 of the selection. The setter replaces the whole selection with
    /// one chain, or none, without updating the child view models or raising notifications.
    /// </summary>
    private CzgChain2 CurrentChainPhase
    {
      get { return m_SelectedChainPhases.FirstOrDefault(); }
      set
      {
        m_SelectedChainPhases.Clear();
        if (value != null)
          m_SelectedChainPhases.Add(value);
      }
    }

    public bool GroupMode
    {
      // True once two or more phases are selected, including two phases of the same group; the
      // type-specific panels are hidden in this state.
      get { return m_SelectedChainPhases.Count > 1; }
    }

    public ChainGeneralParametersViewModel2 CurrentChainGeneralParametersViewModel { get; private set; }

    public RealChainParametersViewModel2 CurrentRealChainParametersViewModel { get; private set; }

    public CalculatedChainParametersViewModel2 CurrentCalculatedChainParametersViewModel { get; private set; }

    public VirtualChainParametersViewModel2 CurrentVirtualChainParametersViewModel { get; private set; }

    public TelemetryChainParametersViewModel CurrentTelemetryChainParametersViewModel { get; private set; }

    #endregion

    #region Private Methods

    #region Подписка на события модели

    /// <summary>
    /// Attaches handlers to the configuration and its chain list; UnwireCzgEvents detaches the same
    /// set, so both lists must stay in step when a handler is added.
    /// </summary>
    protected override void WireCzgEvents(CzgConfig2 czgConfig)
    {
      czgConfig.RestoredFromMemento += this.czgConfig_RestoredFromMemento;
      var chainList = czgConfig.ChainList;
      chainList.ChainRemoved += this.ChainListChainRemoved;
      chainList.ChainAdded += this.ChainListChainAdded;
      chainList.ElementCzgParamenterChanged += this.ChainList_ElementCzgParamenterChanged;
      chainList.ChainGroupCzgParameterChanged += this.ChainGroupListChainGroupCzgParameterChanged;
      chainList.ChainGroupNameChanged += this.ChainGroupListChainGroupNameChanged;
      chainList.ChainNameChanged += this.ChainListChainNameChanged;
      chainList.ChainGroupMoved += this.ChainGroupListChainGroupMoved;
      chainList.ChainGroupAdded += this.ChainGroupListChainGroupAdded;
    }

    /// <summary>
    /// Detaches every handler attached in WireCzgEvents, so a replaced configuration no longer
    /// calls into this view model.
    /// </summary>
    protected override void UnwireCzgEvents(CzgConfig2 czgConfig)
    {
      czgConfig.RestoredFromMemento -= this.czgConfig_RestoredFromMemento;

      var chainList = czgConfig.ChainList;
      chainList.ChainRemoved -= this.ChainListChainRemoved;
      chainList.ChainAdded -= this.ChainListChainAdded;
      chainList.ElementCzgParamenterChanged -= this.ChainList_ElementCzgParamenterChanged;
      chainList.ChainGroupCzgParameterChanged -= this.ChainGroupListChainGroupCzgParameterChanged;
      chainList.ChainGroupNameChanged -= this.ChainGroupListChainGroupNameChanged;
      chainList.ChainNameChanged -= this.ChainListChainNameChanged;
      chainList.ChainGroupMoved -= this.ChainGroupListChainGroupMoved;
      chainList.ChainGroupAdded -= this.ChainGroupListChainGroupAdded;
    }

    /// <summary>
    /// Keeps only selected chains that are still in the restored chain list, in their selection
    /// order. Falls back to the first chain when none survive and the list is not empty.
    /// </summary>
    private void czgConfig_RestoredFromMemento(object sender, CzgEventArgs e)
    {
      var ss = m_SelectedChainPhases.Intersect(this.CzgConfig.ChainList).ToArray();
      m_SelectedChainPhases.Clear();
      m_SelectedChainPhases.AddRange(ss);

      if (!m_SelectedChainPhases.Any() && CzgConfig.ChainList.Any())
          m_SelectedChainPhases.Add(this.CzgConfig.ChainList.First());
      _view.RequestUpdateView();
    }

    /// <summary>
    /// Drops the removed chain from the selection, and falls back to the first chain in the list
    /// when that leaves no current chain.
    /// </summary>
    private void ChainListChainRemoved(object sender, CzgElementEventArgs<CzgChain2> e)
    {
      m_SelectedChainPhases.Remove(e.Element);

      if (CurrentChainPhase == null)
        CurrentChainPhase = CzgConfig.ChainList.FirstOrDefault();

      _view.RequestUpdateView();
    }

    /// <summary>
    /// Only when the merge-switch-resource flag is set, each switch's validation vectors are
    /// brought to the current state; the switches are copied to a list first.
    /// </summary>
    private void ChainListChainAdded(object sender, CzgElementEventArgs<CzgChain2> e)
    {
      if(CzgConfig.SwitchControls.IsMergeSwitchResource)
          CzgConfig.SwitchList.ToList().ForEach(sw => sw.ValidationVectorsToCurrent());
    }

    /// <summary>
    /// Refreshes the parameter view only when the changed element is the current chain; changes to
    /// other selected chains do not trigger it.
    /// </summary>
    private void ChainList_ElementCzgParamenterChanged(object sender, CzgElementEventArgs<ICzgElement> e)
    {
      if (e.Element == CurrentChainPhase)
        _view.RequestUpdateCurrentChainPhaseParametersView();
    }

    /// <summary>
    /// A change on a group matters when it is the current chain's group, since the panels show
    /// group-level values too.
    /// </summary>
    private void ChainGroupListChainGroupCzgParameterChanged(object sender, CzgObjectEventArgs<CzgChainGroup> e)
    {
      if (CurrentChainPhase != null && CurrentChainPhase.ChainGroup == e.Element)
        _view.RequestUpdateCurrentChainPhaseParametersView();
    }

    /// <summary>
    /// Name changes update item titles only, not the whole view.
    /// </summary>
    private void ChainGroupListChainGroupNameChanged(object sender, CzgObjectEventArgs<CzgChainGroup> e)
    {
      _view.RequestUpdateChainPhaseItemsTitles();
    }

    /// <summary>
    /// Like the group-name handler, this only updates item titles.
    /// </summary>
    private void ChainListChainNameChanged(object sender, CzgElementEventArgs<CzgChain2> e)
    {
      _view.RequestUpdateChainPhaseItemsTitles();
    }

    /// <summary>
    /// A moved group changes list positions and indices, so the whole view is redrawn.
    /// </summary>
    private void ChainGroupListChainGroupMoved(object sender, CzgObjectEventArgs<CzgChainGroup> e)
    {
      _view.RequestUpdateView();
    }

    /// <summary>
    /// Redraws the whole view so the new group's items appear.
    /// </summary>
    private void ChainGroupListChainGroupAdded(object sender, CzgObjectEventArgs<CzgChainGroup> e)
    {
      _view.RequestUpdateView();
    }

    #endregion

    #region Title Helpers

    /// <summary>
    /// The one-based index with a colon is left-aligned in five characters. Example: index 4, group
    /// "A", chain "B" gives "5:    A B".
    /// </summary>
    internal static string GetChainPhaseTitle(CzgChain2 chainPhase)
    {
      return string.Format(CultureInfo.CurrentCulture, "{0,-5} {1} {2}", chainPhase.Index + 1 + ":", chainPhase.ChainGroup.Name,
                           chainPhase.Name);
    }

    /// <summary>
    /// Same numbering and padding as chain titles, without a group name.
    /// </summary>
    internal static string GetIMOSTitle(CzgImos2 imos)
    {
      return string.Format(CultureInfo.CurrentCulture, "{0,-5} {1}", imos.Index + 1 + ":", imos.Name);
    }

    #endregion

    /// <summary>
    /// Runs after the base handling, then resets the selection to the first chain of the new
    /// configuration, or empty when there is none. The list is changed directly, so the child
    /// models are not updated here.
    /// </summary>
    protected override void OnCzgConfigChanged()
    {
      base.OnCzgConfigChanged();

      m_SelectedChainPhases.Clear();
      var chain = CzgConfig != null ? CzgConfig.ChainList.FirstOrDefault() : null;
      if (chain != null)
        m_SelectedChainPhases.Add(chain);
    }



    /// <summary>
    /// Список цепей которые зависят от данной цепи
    /// </summary>
    /// <param name="chainPhase"></param>
    /// <returns></returns>
    public IList<CzgChain2> GetDependedChainPhases(CzgChain2 chainPhase)
    {
      // Each calculated chain is added at most once, because the operand loop stops at the first
      // Sample operand that refers to the given chain.
      var dependedChainPhases = new List<CzgChain2>();
      // The whole list is scanned, because a calculated chain can be moved above the chains it
      // references.
      for (int i = 0; i < CzgConfig.ChainList.Count; i++)
      {
        CzgChain2 nextChain = CzgConfig.ChainList[i];
        // Only calculated groups can refer to other chains here; every other chain type is
        // skipped.
        if (nextChain.ChainGroup.ChainType != CzgChainType2.Calculated)
          continue;
        var calcChain = (CzgCalculatedChain2)nextChain;

        foreach (var operand in calcChain.Function.Operands)
          if (operand.OperandType == ChainFunctionOperandType.Sample && operand.Value == chainPhase)
          {
            dependedChainPhases.Add(nextChain);
            break;
          }
      }
      return dependedChainPhases;
    }

    /// <summary>
    /// Выделение последних расчётных цепей
    /// </summary>
    public void SelectLastChains()
    {
      // Takes the last calculated group in list order and needs at least one to exist; the create
      // commands above rely on the new group being that last one.
      CzgChainGroup insertedCalculatedGroup = CzgConfig.ChainList.GetChainGroupsOfType(CzgChainType2.Calculated).Last();

      // Goes through the public setter, so the child view models and notifications are refreshed
      // along with the selection.
      SelectedChainPhases = insertedCalculatedGroup.Chains;
    }

    #endregion

  }
}
