/*
 * Builds and refreshes the signal list for one protection group tab and drives its logic scheme
 * and graph panel. The constructors keep the protections accepted by
 * ProtectGraphFactory2.HasProtectGraph. OnUpdate rebuilds Signals protection by protection,
 * creates the logic view when a group name is known, and attaches a ProtectGraphViewModel to the
 * first graphed protection. On each timer tick OnUpdateTimer reads the device memory blocks, then
 * calls the base update before refreshing the logic scheme and the graph. Dispose releases the
 * logic view and the graph.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Arm4.Model;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;

namespace Arm4.View
{
    /// <summary>
    /// Содержимое вкладки с группой защит
    /// </summary>
    internal class ProtectGroupPage : AnalogInputsPageViewModel
    {
        /// <summary>
        /// Список защит группы
        /// </summary>
        private IList<CzgProtect2> _protectList;

        /// <summary>
        /// Имя группы
        /// </summary>
        private readonly string _protectGroupName;

        public LogicViewModel Logic { get; private set; }

        /// <summary>
        /// Список защит группы
        /// </summary>
        public IList<CzgProtect2> ProtectList => _protectList;

        /// <summary>
        /// Защиты с графиками
        /// </summary>
        public ObservableCollection<CzgProtect2> GraphProtects { get; private set; }

        /// <summary>
        /// Выбранная защита
        /// </summary>
        private CzgProtect2 _selectedGraphProtect;

        /// <summary>
        /// Assigning the selection also hands it to the graph, whose Protect setter ignores an
        /// unchanged value and otherwise rebuilds the plot.
        /// </summary>
        public CzgProtect2 SelectedGraphProtect
        {
            get { return _selectedGraphProtect; }
            set
            {
                _selectedGraphProtect = value;
                OnPropertyChanged(nameof(SelectedGraphProtect));
                if (ProtectGraph != null)
                    ProtectGraph.Protect = value;
            }
        }

        /// <summary>
        /// Есть ли защиты с графиками
        /// </summary>
        public bool HasGraphProtectPanel => GraphProtects.Any();

        /// <summary>
        /// Защита с графиком
        /// </summary>
        public ProtectGraphViewModel ProtectGraph { get; set; }

        /// <summary>
        /// Когда головной тип будет деактивирован
        /// </summary>
        public Action WinFormsHostDisposeAction { get; set; }

        public ProtectGroupPage(CzgProtectGroup protectGroup)
        {
            // Защиты группы
            _protectList = protectGroup.Protects;
            // Имя группы
            _protectGroupName = protectGroup.Name;

            CreateGraphProtects();
        }

        /// <summary>
        /// Pages built from a bare list have no group name, so OnUpdate creates no logic scheme for
        /// them and adds no group fallback signals.
        /// </summary>
        public ProtectGroupPage(IList<CzgProtect2> protectList)
        {
            _protectList = protectList;
            CreateGraphProtects();
        }

        private void CreateGraphProtects()
        {
            GraphProtects = new ObservableCollection<CzgProtect2>(_protectList.Where(ProtectGraphFactory2.HasProtectGraph));
        }

        /// <summary>
        /// Обновить создать сигналы для защит
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            // Новый список сигналов
            Signals = new List<SignalViewModel>();

            OnPropertyChanged(nameof(HasGraphProtectPanel));

            // Добавляем входы для каждой защиты
            var addedChainGroups = new HashSet<object>();
            // Distinct keeps one signal per bound chain even when several inputs share it. A chain
            // in a group of more than one chain is replaced by its whole group, added once through
            // the HashSet. Example: if chains X and Y of group G are both bound, reaching X adds X
            // and Y, and reaching Y adds nothing.
            foreach (var chain in _protectList.SelectMany(p => p.Inputs).Select(i => i.Binding).Where(c => c != null).Distinct())
            {
                if (chain.ChainGroup != null && chain.ChainGroup.Chains.Count > 1)
                {
                    if (addedChainGroups.Add(chain.ChainGroup))
                        Signals.AddRange(chain.ChainGroup.Chains.Select(chain1 => new ProtectInputViewModel(chain1)));
                }
                else
                    Signals.Add(new ProtectInputViewModel(chain));

            }

            foreach (var protect in _protectList)
            {
                // Приставка для названий, чтобы потом фильтровать сигналы по названиям протектов
                string prefix = $"[{protect.Name}] ";

                // Добавляем векторы защиты
                var c = MainViewModel.T200Static.ConfigDescription;
                // The description list is indexed by protect.Index, so protections beyond its
                // length get no vector signals.
                if (c.Protects.Count > protect.Index)
                {
                    var protectDescrs = MainViewModel.T200Static.ConfigDescription.Protects[protect.Index].ProtectVectors;
                    Signals.AddRange(protectDescrs.Where(v => v.Visibility > 0)
                        .Select(v => new ProtectVectorViewModel(v, prefix)));
                }


                // Добавляем вычисляемые значения
                Signals.AddRange(protect.CalculatedMeasurands
                    .Where(cm => cm.Visible)
                    .Select(cm => new ProtectCalculatedValueViewModel(protect, cm, prefix)));

                // Добавляем входную логическую мощность/запрет
                Signals.Add(new ProtectLogicInputViewModel(protect, prefix));
                // These items follow the protection-level item added just above.
                Signals.AddRange(protect.LogicalInputs.Select(input => new ProtectLogicInputViewModel(input, prefix)));

                // Добавляем выходные логические сигналы
                Signals.AddRange(protect.Outputs.Select(output => new ProtectOutputViewModel(protect, output, prefix)));

                // Добавляем выходные дискретные сигналы (не бит выходного слова)
                var imosList = protect.Owner.Owner.Matrix.ImosList.Where(imos => imos.DiscreteSignal is CzgProtectDiscreteSignal && ((CzgProtectDiscreteSignal)imos.DiscreteSignal).Protect == protect);
                // Only matrix entries whose discrete signal is a protection signal pointing at
                // this very protection are shown.
                Signals.AddRange(imosList.Select(imos => new ProtectImosMeasuringViewModel(imos)));


                // Добавляем уставки
                Signals.Add(new ProtectSettingValueViewModel(protect, prefix));
                // Only settings visible to the client are listed, in DisplayIndex order, after the
                // protection-level settings item.
                Signals.AddRange(protect.Settings.Where(ps => ps.VisibleForClient).OrderBy(s => s.DisplayIndex)
                    .Select(ps => new ProtectSettingValueViewModel(ps, prefix)));
            }

            // Если групповая вкладка без защит, но с определенным именем группы, то добавляем выходные дискретные сигналы (не бит выходного слова)
            if (!_protectList.Any() && !string.IsNullOrEmpty(_protectGroupName))
            {
                foreach (var imos in MatrixPageViewModel.GetLogicProtectImoses(config, _protectGroupName, null))
                    Signals.Add(new ProtectImosMeasuringViewModel(imos));
            }

            // Метка, что списки обновлены
            OnPropertyChanged(() => Signals);
            OnPropertyChanged(() => Vectors);

            // Ищем базовый вектор (или в лог. схеме или на панели графиков)
            BaseVector = Signals.OfType<AnalogInputViewModel>().FirstOrDefault();

            // Logic is rebuilt only when a group name exists; otherwise it keeps its previous
            // value, which stays null for list-built pages, and the ?. call in OnUpdateTimer then
            // skips it.
            if (!string.IsNullOrEmpty(_protectGroupName))
                Logic = new LogicViewModel(MainViewModel.T200Static.HardLogicScheme, _protectGroupName);
            OnPropertyChanged(() => Logic); // Обновить лог схему

            // Установка защит для графиков
            SelectedGraphProtect = GraphProtects.FirstOrDefault();

            // ProtectGraphViewModel's Protect setter indexes the description list by Index, so the
            // graph is created only when that index exists. On the first update ProtectGraph is
            // still null when SelectedGraphProtect is assigned, so the protection is passed here
            // instead.
            if (SelectedGraphProtect != null && MainViewModel.T200Static.ConfigDescription.Protects.Count > SelectedGraphProtect.Index)
                ProtectGraph = new ProtectGraphViewModel(this) { Protect = SelectedGraphProtect };

            // When DeactivateAction is invoked, the graph's resources are freed before
            // WinFormsHostDisposeAction runs; the ProtectGraph object itself stays.
            DeactivateAction = () =>
            {
                ProtectGraph?.DisposeGraph();
                WinFormsHostDisposeAction?.Invoke();
            };
        }

        /// <summary>
        /// Blocks are read in a fixed order. The first failed read logs an error and returns, so
        /// the base update, the logic scheme and the graph are skipped for that tick.
        /// </summary>
        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // Чтение блоков памяти
            if (!connection.ReadMemoryIntoBlock(memoryMap.ProtectsOut))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.ProtectsOut);
                return;
            }

            if (!connection.ReadMemoryIntoBlock(memoryMap.ProtectVectors))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.ProtectVectors);
                return;
            }

            if (!connection.ReadMemoryIntoBlock(memoryMap.Imos))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.Imos);
                return;
            }

            // The calculated-measures block is read only when this page shows calculated values.
            if (Signals.OfType<ProtectCalculatedValueViewModel>().ToList().Any() && !connection.ReadMemoryIntoBlock(memoryMap.CalcMeasures))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.CalcMeasures);
                return;
            }

            if (!connection.ReadMemoryIntoBlock(memoryMap.ProtectsAlarms))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.ProtectsAlarms);
                return;
            }

            base.OnUpdateTimer(connection, memoryMap);

            // Обновление логической схемы
            Logic?.UpdateState(connection);

            // Обновление графика
            ProtectGraph?.Update();
        }

        protected override void Dispose(bool disposing)
        {
            // Base cleanup runs first; ProtectGraph.Dispose then drops its panel and protection
            // and frees the graph.
            base.Dispose(disposing);

            _protectList = null;
            _selectedGraphProtect = null;

            Logic?.Dispose();
            Logic = null;

            ProtectGraph?.Dispose();

            GraphProtects.Clear();
            GraphProtects = null;
        }
    }
}
