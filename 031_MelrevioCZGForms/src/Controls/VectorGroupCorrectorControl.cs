/*
 * Edits the vector-group correctors stored in Config.VectorGroupCorrectorList: an unbound grid
 * lists them by name, and the right-hand panels show one side of the selected corrector. Config
 * (and ChainsViewModel, for deletions) must be set before OnInitalizing, which builds the
 * combo-box sources and then calls UpdateView. Selecting a grid row sets SelectedCorrector, which
 * picks its first side and refreshes both panels. Each user edit is passed to ExecuteCommand as a
 * lambda with a description, and the view is then refreshed. Most handlers compare the new value
 * with the model and return early when they match, so programmatic refreshes do not issue
 * commands. Adding or removing correctors and sides also adds or removes each side's calculated
 * output chain group in Config.ChainList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.VectorGroupCorrection;

namespace Melrevio.CZGForms.Controls
{
    public partial class VectorGroupCorrectorControl : ViewPartBase
    {
        /// <summary>
        /// Backing field for SelectedCorrector; null when the grid does not have exactly one
        /// selected cell.
        /// </summary>
        private CzgVectorGroupCorrector _selectedCorrector;
        /// <summary>
        /// Выбранный корректор
        /// </summary>
        protected CzgVectorGroupCorrector SelectedCorrector
        {
            get { return this._selectedCorrector; }
            set
            {
                // The early return keeps re-selecting the same row from resetting the chosen side
                // back to the first one.
                if (this._selectedCorrector == value) return;

                this._selectedCorrector = value;

                // текущая сторона
                this.SelectedSide = value != null ? value.SidesCorrectors.FirstOrDefault() : null;

                // Setting SelectedSide above has already refreshed the side panel; this call also
                // updates the side count, Snom and side list, and toggles the panels' visibility
                // (they are hidden when value is null).
                this.UpdateViewCorrector();
            }
        }

        /// <summary>
        /// Feeds InputCurrentComboBox; UpdateView points it at a new inputsChains list each time.
        /// </summary>
        private BindingSource inputSource;
        /// <summary>
        /// Feeds zeroCurrentComboBox; UpdateView points it at a new zeroChains list each time.
        /// </summary>
        private BindingSource zeroSource;
        /// <summary>
        /// Holds the numbers 1..NumberOfSides shown in selectSideComboBox, so combo index i is side
        /// index i.
        /// </summary>
        private BindingSource sides;

        /// <summary>
        /// Входные цепи
        /// </summary>
        private List<ComboBoxDataItem> inputsChains;

        /// <summary>
        /// Нулевые цепи
        /// </summary>
        private List<ComboBoxDataItem> zeroChains;

        /// <summary>
        /// Конфигурация
        /// </summary>
        public CzgConfig2 Config { get; set; }

        /// <summary>
        /// Выбранная сторона
        /// </summary>
        protected CzgSideOfVectorGroupCorrector SelectedSide
        {
            get { return this._selectedSide; }
            set
            {
                // Same guard as SelectedCorrector: an unchanged side causes no refresh.
                if (this._selectedSide == value) return;

                this._selectedSide = value;

                this.UpdateViewSide();
            }
        }
        private CzgSideOfVectorGroupCorrector _selectedSide;
        /// <summary>
        /// Used only when deleting correctors or sides, to refuse removing output chains that other
        /// chains depend on.
        /// </summary>
        public ChainsViewModel2 ChainsViewModel { get; set; }

        /// <summary>
        /// Only builds the controls; data binding waits for OnInitalizing because it needs Config.
        /// </summary>
        public VectorGroupCorrectorControl()
        {
            this.InitializeComponent();
        }

        #region Инициализация и заполнение
        /// <summary>
        /// Инициализация контрола
        /// </summary>
        public void OnInitalizing()
        {
            //входные цепи
            this.inputSource = new BindingSource();
            // DisplayMember and ValueMember are set before DataSource, so binding picks up the
            // Txt/Val mapping immediately.
            this.InputCurrentComboBox.DisplayMember = "Txt";
            this.InputCurrentComboBox.ValueMember = "Val";

            // Starts empty; UpdateView fills it and inserts the "None" item at index 0.
            this.inputsChains = new List<ComboBoxDataItem>();
            this.inputSource.DataSource = this.inputsChains;
            this.InputCurrentComboBox.DataSource = inputSource;

            //нулевые цепи
            this.zeroSource = new BindingSource();
            this.zeroCurrentComboBox.DisplayMember = "Txt";
            this.zeroCurrentComboBox.ValueMember = "Val";
            this.zeroChains = new List<ComboBoxDataItem>();
            this.zeroSource.DataSource = this.zeroChains;
            this.zeroCurrentComboBox.DataSource = zeroSource;

            // The list of side numbers is supplied later by UpdateViewCorrector, once a corrector
            // is selected.
            this.sides = new BindingSource();
            this.selectSideComboBox.DataSource = this.sides;

            //количество сторон
            this.sidesComboBox.DataSource = Config.LZGConfig.LimitsList.Corrector_Side.Values.Select(x =>
             {
                 // Each limit value is parsed as an integer, and text that fails to parse becomes
                 // 0 instead of throwing; the same applies to the three lists below. These lists
                 // hold plain ints with no ValueMember, so SelectedValue is the int itself, which
                 // the handlers cast directly.
                 int num;
                 return Int32.TryParse(x, out num) ? num : 0;
             }).ToList();

            //схема соединения
            this.groupConnectionComboBox.DataSource = Config.LZGConfig.LimitsList.Corrector_clockW.Values.Select(x =>
            {
                int num;
                return Int32.TryParse(x, out num) ? num : 0;
            }).ToList();

            //полярность входов
            this.PhazTTPolComboBox.DataSource = Config.LZGConfig.LimitsList.Corrector_PhsCTpol.Values.Select(x =>
            {
                int num;
                return Int32.TryParse(x, out num) ? num : 0;
            }).ToList();

            //полярность вХОДОВ КС
            this.groundTTPolComboBox.DataSource = Config.LZGConfig.LimitsList.Corrector_NCTpol.Values.Select(x =>
            {
                int num;
                return Int32.TryParse(x, out num) ? num : 0;
            }).ToList();

            //Выделять заземление
            this.groundComboBox.DisplayMember = "Txt";
            this.groundComboBox.ValueMember = "Val";
            // Each option maps to a bool: true only when its Value is exactly "1", false for any
            // other string. The two lists below use the same mapping.
            this.groundComboBox.DataSource = Config.LZGConfig.LimitsList.Corrector_Gnd.Values.Select(x => new ComboBoxDataItem(x.Name, x.Value == "1")).ToList();

            //Входы КС
            this.groundTTcomboBox.DisplayMember = "Txt";
            this.groundTTcomboBox.ValueMember = "Val";
            this.groundTTcomboBox.DataSource = Config.LZGConfig.LimitsList.Corrector_NCT.Values.Select(x => new ComboBoxDataItem(x.Name, x.Value == "1")).ToList();
                //Подавлять 0последовательности
            this.supressCurrentNPcomboBox.DisplayMember = "Txt";
            this.supressCurrentNPcomboBox.ValueMember = "Val";
            this.supressCurrentNPcomboBox.DataSource = Config.LZGConfig.LimitsList.Corrector_ZSE.Values.Select(x => new ComboBoxDataItem(x.Name, x.Value == "1")).ToList();

            this.UpdateView();
        }

        #endregion

        public override void UpdateView()
        {
            base.UpdateView();

            // The grid is unbound: row i shows VectorGroupCorrectorList[i], which is why every
            // handler looks up correctors by RowIndex.
            this.dataGridView1.RowCount = this.Config.VectorGroupCorrectorList.Count;
            for (var i = 0; i < this.Config.VectorGroupCorrectorList.Count; i++)
                this.dataGridView1[this.correctorsColumn.Index, i].Value = this.Config.VectorGroupCorrectorList[i].Name;

            // Phase-current candidates are real analog or spectral current groups with exactly
            // three chains; any other group is left out of the list.
            this.inputsChains = this.Config.ChainList.ChainGroups
                                    .Where(x => x.ChainType == CzgChainType2.Real && (x.ChainMode == CzgChainMode.Analog || x.ChainMode == CzgChainMode.Spectral) &&
                                        x.SensorInputType == SensorInputType.Current && x.Chains.Count == 3)
                                    .Select(x => new ComboBoxDataItem(x.Name, x)).ToList();

            // Index 0 is always the "None" item with a null Val; UpdateViewSide falls back to it
            // when the side's group is not in the list.
            this.inputsChains.Insert(0, new ComboBoxDataItem(Resources.VectorGroupCorrectorControl_None, null));

            this.inputSource.DataSource = inputsChains;


            // Zero-sequence candidates are real digital current groups with exactly one chain.
            this.zeroChains = this.Config.ChainList.ChainGroups
                                .Where(x => x.ChainType == CzgChainType2.Real && x.ChainMode == CzgChainMode.Digital &&
                                    x.SensorInputType == SensorInputType.Current && x.Chains.Count == 1)
                                .Select(x => new ComboBoxDataItem(x.Name, x)).ToList();
            this.zeroChains.Insert(0, new ComboBoxDataItem(Resources.VectorGroupCorrectorControl_None, null));
            this.zeroSource.DataSource = this.zeroChains;

            // Runs after both chain lists are rebuilt, because UpdateViewSide looks up the side's
            // chains by their index in these lists.
            this.UpdateViewCorrector();
        }

        #region Методы prop-представлений

        /// <summary>
        /// Обновление представления корректоров
        /// </summary>
        public void UpdateViewCorrector()
        {
            // The three panels are shown only while a corrector is selected; the chained
            // assignment gives all three the same bool.
            groupBox2.Visible = this.selectSideGroupBox.Visible = this.panel1.Visible = (this.SelectedCorrector != null); //Если выбран корректор

            if (this.SelectedCorrector != null)
            {
                //Количество сторон
                this.sidesComboBox.SelectedItem = this.SelectedCorrector.NumberOfSides;

                //Sном
                var formatString = string.Concat("F", Config.LZGConfig.LimitsList.Corrector_Srated.GetFractionalDigits);
                // The format string is "F" plus the limit's fractional digit count; with 2 digits,
                // an Snom of 40 is shown as 40.00 in the current culture's notation.
                this.sNomTextBox.Text = this.SelectedCorrector.Snom.ToString(formatString, CultureInfo.CurrentCulture);

                //Выбрана сторона
                this.sides.DataSource = Enumerable.Range(1, this.SelectedCorrector.NumberOfSides).ToList();
                // Side Index is zero-based and matches the combo index; for example, side Index 2
                // selects the item showing 3. Setting it raises comboBox2_SelectedValueChanged,
                // which sets SelectedSide again.
                this.selectSideComboBox.SelectedIndex = this.SelectedSide == null ? 0 : this.SelectedSide.Index;
            }

            this.UpdateViewSide();
        }

        private void UpdateViewSide()
        {
            // Nothing is shown until both a corrector and one of its sides are chosen.
            if (this.SelectedCorrector == null || this.SelectedSide == null) return;

            //выбранная сторона
            this.selectSideGroupBox.Text =
                string.Format(CultureInfo.CurrentCulture, Resources.VectorGroupCorrectorControl_Setting_side__0_, this.SelectedSide.Index + 1);

            //выходной сигнал
            this.outputSignalTextBox.Text = this.SelectedSide.OutputChain != null ?
                                                    this.SelectedSide.OutputChain.ChainGroup.Name :
                                                    string.Empty;

            //входная цепь
            var currentInd = inputsChains.FindIndex(item => item.Val == this.SelectedSide.InputChain?.ChainGroup);
            // Setting SelectedIndex raises InputCurrentComboBox_SelectedIndexChanged; when the
            // chosen chain already matches the side, that handler returns without running a
            // command.
            this.InputCurrentComboBox.SelectedIndex = currentInd >= 0 ? currentInd : 0;

            //входы КС
            this.zeroCurrentLabel.Visible = this.zeroCurrentComboBox.Visible = this.SelectedSide.GroundingTT;

            //выбранная цепь в заземлённых
            var zeroInd = zeroChains.FindIndex(item => item.Val == this.SelectedSide.ZeroSequenceCurrent?.ChainGroup);
            // Same lookup as for the input chain: an unmatched or null zero-sequence chain selects
            // the "None" item at index 0.
            this.zeroCurrentComboBox.SelectedIndex = zeroInd >= 0 ? zeroInd : 0;

            //Uном
            var formatString = string.Concat("F", Config.LZGConfig.LimitsList.Corrector_Urated.GetFractionalDigits);
            // Uses the Urated limit's digit count, so Unom may show a different number of decimals
            // than Snom.
            this.uNomTextBox.Text = this.SelectedSide.Unom.ToString(formatString, CultureInfo.CurrentCulture);

            //Схема соединения
            this.groupConnectionComboBox.SelectedItem = this.SelectedSide.ConnectionGroup;

            //Коэф. Трансф
            this.PhazKTTtextBox.Enabled = this.SelectedSide.InputChain != null;
            // With no input chain the ratio box is disabled and empty; PhazKTTtextBox_Validating
            // also returns early in that case.
            this.PhazKTTtextBox.Text = this.SelectedSide.InputChain?.Transformation.ToString(CultureInfo.CurrentCulture) ?? string.Empty;

            //Полярность вхoдов
            this.PhazTTPolComboBox.SelectedItem = this.SelectedSide.PhasTTPol;

            //Выделять заземление
            this.groundComboBox.SelectedValue = this.SelectedSide.Grounding;

            //Входы КС
            this.groundTTLabel.Visible = this.groundTTcomboBox.Visible = this.SelectedSide.Grounding;
            // The combo is filled with the same bool Val items, so the side's bool selects the
            // matching option by SelectedValue.
            this.groundTTcomboBox.SelectedValue = this.SelectedSide.GroundingTT;

            //Коэф. Трансформации входа КС
            this.groundKTTLabel.Visible = this.groundKTTtextBox.Visible = this.SelectedSide.GroundingTT;
            this.groundKTTtextBox.Enabled = this.SelectedSide.ZeroSequenceCurrent != null;
            // The ratio box is visible whenever GroundingTT is true, but it can be edited only
            // once a zero-sequence chain has been chosen.
            this.groundKTTtextBox.Text = this.SelectedSide.ZeroSequenceCurrent?.Transformation.ToString(CultureInfo.CurrentCulture) ?? string.Empty;

            //Полярность входов КС
            this.groundTTPolLabel.Visible = this.groundTTPolComboBox.Visible = this.SelectedSide.GroundingTT;
            this.groundTTPolComboBox.SelectedItem = this.SelectedSide.GroundingTTPol;

            //Cупресс КС
            this.supressCurrentNPLabel.Visible = this.supressCurrentNPcomboBox.Visible = !this.SelectedSide.GroundingTT;
            // The suppression option is shown only when GroundingTT is false, so it never appears
            // together with the zero-sequence fields above.
            this.supressCurrentNPcomboBox.SelectedValue = this.SelectedSide.SuppressCurrentNP;
        }

        #endregion

        #region Обработчики событий
        /// <summary>
        /// Добавление нового корректора
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            // The new corrector and its output chains are added in one ExecuteCommand call with a
            // single description.
            this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Adding_a_Current_Signal_Corrector, () =>
            {
                var currentCorrector = new CzgVectorGroupCorrector { Name = this.GetFreeCorrectorName() };
                this.Config.VectorGroupCorrectorList.Add(currentCorrector);

                // The new corrector's sides are taken as created by its own constructor; each one
                // without an output chain gets a new three-chain group here.
                this.SyncSidesOutputChains(currentCorrector.SidesCorrectors.ToList());
            });
            
            // Rebuilds the grid so that the new row appears.
            this.UpdateView();
        }

        private static string GetOutputChainName(CzgSideOfVectorGroupCorrector side)
        {
            // Passes the one-based side number, so side Index 0 formats with 1.
            return string.Format(CultureInfo.CurrentCulture, Resources.VectorGroupCorrectorControl_I_0_L_123, side.Index + 1);
        }

        /// <summary>
        /// Поиск свободного имени самого маленького номера корректора для элемента
        /// </summary>
        private string GetFreeCorrectorName()
        {
            // Tries numbers from 1 upward and returns the first formatted name no existing
            // corrector uses; with names for 1 and 3 taken, it returns the name for 2. The start
            // and count keep the range within Int32.MaxValue.
            foreach (var i in Enumerable.Range(1, Int32.MaxValue))
            {
                var name = string.Format(CultureInfo.CurrentCulture, Resources.VectorGroupCorrectorControl_Corrector__0_, i);

                if (this.Config.VectorGroupCorrectorList.All(x => x.Name != name)) return name;
            }

            // Reached only if every number up to Int32.MaxValue is taken; the language also
            // requires this path to return or throw.
            throw new ArgumentOutOfRangeException("name");
        }

        /// <summary>
        /// Удаление корректоров
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            // An empty selection does nothing.
            if (this.dataGridView1.SelectedCells.Count <= 0) return;

            var toDel = new List<CzgVectorGroupCorrector>();
            foreach (DataGridViewCell cell in this.dataGridView1.SelectedCells) toDel.Add(this.Config.VectorGroupCorrectorList[cell.RowIndex]);
            // Distinct keeps a corrector from being handled twice when several selected cells lie
            // in the same row.
            toDel = toDel.Distinct().ToList();

            var chains = toDel.SelectMany(x => x.SidesCorrectors.Select(side => side.OutputChain).Where(s => s != null)).ToList();

            // If any output chain of the chosen correctors still has dependent chain phases, the
            // error is shown and nothing is deleted.
            if (chains.Any(x => ChainsViewModel.GetDependedChainPhases(x).Count > 0))
            {
                Common.Common.ShowError(Resources.VectorGroupCorrectorControl_delete_connector_error);
                return;
            }

            this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Removing_current_signal_correctors, () =>
            {
                // Correctors and their output chain groups are removed in one ExecuteCommand call.
                foreach (var corrector in toDel) this.Config.VectorGroupCorrectorList.Remove(corrector);

                this.RemoveChains(chains);
            });
            
            this.UpdateView();
        }

        /// <summary>
        /// Смена выбранного корректора
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Exactly one selected cell selects the corrector of that row; none or several
            // selected cells clear the selection and hide the side panels.
            this.SelectedCorrector = this.dataGridView1.SelectedCells.Count != 1 ?
                null : this.Config.VectorGroupCorrectorList[this.dataGridView1.SelectedCells[0].RowIndex];
        }

        /// <summary>
        /// Смена выбранной стороны корректора
        /// </summary>
        private void comboBox2_SelectedValueChanged(object sender, EventArgs e)
        {
            // The combo lists 1..NumberOfSides, so the selected index is used directly as a
            // position in SidesCorrectors.
            this.SelectedSide = this.SelectedCorrector.SidesCorrectors[this.selectSideComboBox.SelectedIndex];
        }

        /// <summary>
        /// Количество сторон корректора
        /// </summary>
        private void sidesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SelectedCorrector == null) return;

            // The data source is a List<int> with no ValueMember, so SelectedValue is the boxed
            // int.
            var sidesCount = (int)this.sidesComboBox.SelectedValue;
            // This guard stops re-entry when the combo is set programmatically, both by
            // UpdateViewCorrector and by the revert below.
            if (this.SelectedCorrector.NumberOfSides == sidesCount) return;

            //если уменьшается
            if (this.SelectedCorrector.NumberOfSides > sidesCount)
            {
                // Sides are zero-based, so going from 3 to 2 sides collects the output chain of
                // the side with Index 2.
                var chains = this.SelectedCorrector.SidesCorrectors.Where(x => x.Index >= sidesCount).
                    Select(x => x.OutputChain).Where(s => s != null).ToList();

                if (chains.Any(x => ChainsViewModel.GetDependedChainPhases(x).Count > 0))
                {
                    // Puts the combo back to the current count before showing the error; the
                    // resulting re-entry stops at the equal-count guard.
                    this.sidesComboBox.SelectedItem = this.SelectedCorrector.NumberOfSides;
                    Common.Common.ShowError(Resources.VectorGroupCorrectorControl_delete_side_error);
                    return;
                }

                this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_the_number_of_sides, () =>
                {
                    this.SelectedCorrector.NumberOfSides = sidesCount;
                    this.RemoveChains(chains);
                });
            }
            else //если увеличивается
            {
                this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_the_number_of_sides, () =>
                {
                    // The old count must be read before NumberOfSides changes, because it marks
                    // where the new sides start.
                    var oldCount = this.SelectedCorrector.NumberOfSides;

                    this.SelectedCorrector.NumberOfSides = sidesCount;
                    // Going from 2 to 3 sides selects the side with Index 2, which is the only one
                    // that needs a new output chain.
                    var changedSides = this.SelectedCorrector.SidesCorrectors.Where(x => x.Index >= oldCount).ToList();

                    this.SyncSidesOutputChains(changedSides);
                });
            }

            // Rebuilds the side-number list for the new count.
            this.UpdateViewCorrector();
        }

        private void RemoveChains(List<CzgChain2> chains)
        {
            // Works on groups, because whole chain groups are removed, not single chains.
            var groups = chains.Select(chain => chain.ChainGroup).Distinct().ToList();
            groups.Each(gr =>
            {
                // Only real and telemetry groups are checked for virtual groups derived from them.
                if (gr is CzgRealChainGroup || gr is CzgTelemetryChainGroup)
                {
                    // A virtual group counts as derived if any of its chains has this group's
                    // first listed chain as SourceChain.
                    var derives = this.Config.ChainList.GetChainGroupsOfType(CzgChainType2.Virtual).Where(virt => virt.Chains.Any(
                        chain => ((CzgVirtualChain2)chain).SourceChain == chains.FirstOrDefault(ch => ch.ChainGroup == gr)));
                    // The derived chains are added to the caller's list itself, so the removal
                    // loop below also removes their groups.
                    chains.AddRange(derives.SelectMany(virt => virt.Chains));
                }
            });


            // Removes the owning group of every chain in the list, including the derived virtual
            // ones added above.
            foreach (var chain in chains) this.Config.ChainList.RemoveChainGroup(chain.ChainGroup);
        }

        /// <summary>
        /// Создать выходные цепи для сторон, у которых их нет
        /// </summary>
        /// <param name="sides">Измененные стороны</param>
        private void SyncSidesOutputChains(List<CzgSideOfVectorGroupCorrector> sides)
        {
            foreach (var side in sides)
            {
                // Sides that already have an output chain keep it; only sides without one get a
                // new group.
                if (side.OutputChain != null) continue;

                // The cast relies on AddChainGroup returning a CzgCalculatedChainGroup when asked
                // for the Calculated type.
                var newChainGroup =
                    (CzgCalculatedChainGroup)this.Config.ChainList.AddChainGroup(CzgChainType2.Calculated, CzgChainMode.Analog);
                newChainGroup.Name = GetOutputChainName(side);

                // Each output group gets three chains, named "1", "2" and "3".
                for (var i = 1; i <= 3; i++)
                {
                    var chain = newChainGroup.AddChain();
                    chain.Name = i.ToString(CultureInfo.CurrentCulture);
                }

                // The side points at the first of the three chains; the group itself is reached
                // through its ChainGroup.
                side.OutputChain = newChainGroup.Chains.FirstOrDefault();
            }
        }

        /// <summary>
        /// Изменение Sном
        /// </summary>
        private void sNomTextBox_Validating(object sender, CancelEventArgs e)
        {
            double value;
            var limit = Config.LZGConfig.LimitsList.Corrector_Srated;
            var fractional = limit.GetFractionalDigits;

            // TryParse uses the current culture, and a value outside [Min, Max] is rejected;
            // Cancel keeps the focus in the text box.
            if (!double.TryParse(this.sNomTextBox.Text, out value) || value < limit.Min || value > limit.Max)
            {
                e.Cancel = true;
                Common.Common.ShowError(Resources.ValueMustBeInRange, limit.Min, limit.Max);
            }
            else
            {
                // A change smaller than Step is ignored; with Step 0.1 and Snom 10.0, typing 10.05
                // leaves the model unchanged.
                if (Math.Abs(value - this.SelectedCorrector.Snom) >= limit.Step)
                {
                    this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_Snom, () =>
                    {
                        this.SelectedCorrector.Snom = Math.Round(value, fractional);
                    });
                }
            }

            // The box is always rewritten from the model, both after a rejected entry and after
            // one rounded to the limit's digits.
            this.sNomTextBox.Text = this.SelectedCorrector.Snom.ToString(string.Concat("F", fractional), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Изменение выбранной входной цепи
        /// </summary>
        private void InputCurrentComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = InputCurrentComboBox.SelectedItem as ComboBoxDataItem;
            if(item != null)
            {
                // The "None" item has a null Val, so the conditional access turns it into a null
                // input chain.
                var circuit = (item.Val as CzgChainGroup)?.Chains.FirstOrDefault();

                // Skips the command when no side is selected or the chain is unchanged, as during
                // UpdateViewSide.
                if (this.SelectedSide == null || this.SelectedSide.InputChain == circuit) return;

                this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_input_phase_currents, () => { this.SelectedSide.InputChain = circuit; });
                // Refreshes the side so that the ratio box is enabled and shows the new chain's
                // transformation.
                this.UpdateViewSide();
            }
        }

        /// <summary>
        /// Изменение выбранной нулевой последовательности
        /// </summary>
        private void zeroCurrentComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = zeroCurrentComboBox.SelectedItem as ComboBoxDataItem;
            if(item != null)
            {
                var circuit = (item.Val as CzgChainGroup)?.Chains.FirstOrDefault();

                if (this.SelectedSide == null || this.SelectedSide.ZeroSequenceCurrent == circuit) return;

                this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_the_input_zero_sequence_current, () => { this.SelectedSide.ZeroSequenceCurrent = circuit; });
                // Refreshes the side so that the zero-sequence ratio box is enabled and filled for
                // the new chain.
                this.UpdateViewSide();
            }
        }

        /// <summary>
        /// Изменение Uном
        /// </summary>
        private void uNomTextBox_Validating(object sender, CancelEventArgs e)
        {
            double value;
            var limit = Config.LZGConfig.LimitsList.Corrector_Urated;
            var fractional = limit.GetFractionalDigits;

            if (!double.TryParse(this.uNomTextBox.Text, out value) || value < limit.Min || value > limit.Max)
            {
                e.Cancel = true;
                Common.Common.ShowError(Resources.ValueMustBeInRange, limit.Min, limit.Max);
            }
            else
            {
                // Same rule as Snom: changes smaller than Step are ignored, and accepted values
                // are rounded to the limit's digits.
                if (Math.Abs(value - this.SelectedSide.Unom) >= limit.Step)
                {
                    this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_Unom, () =>
                    {
                        this.SelectedSide.Unom = Math.Round(value, fractional);
                    });
                }
            }

            this.uNomTextBox.Text = this.SelectedSide.Unom.ToString(string.Concat("F", fractional), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Изменение схемы соединения корректора
        /// </summary>
        private void groupConnectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the int directly, because the combo is bound to a plain list of parsed ints.
            var newValue = (int)this.groupConnectionComboBox.SelectedValue;

            if (this.SelectedSide == null || this.SelectedSide.ConnectionGroup == newValue) return;

            this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_a_connection_group, () =>
            {
                this.SelectedSide.ConnectionGroup = newValue;
            });
        }

        /// <summary>
        /// Изменение полярности трансформаторов тока
        /// </summary>
        private void PhazTTPolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var newValue = (int)this.PhazTTPolComboBox.SelectedValue;

            if (this.SelectedSide == null || this.SelectedSide.PhasTTPol == newValue) return;

            this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_PhsCTpol, () => { this.SelectedSide.PhasTTPol = newValue; });
        }

        /// <summary>
        /// Изменение Заземления стороны
        /// </summary>
        private void groundComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var newValue = (bool)this.groundComboBox.SelectedValue;

            if (this.SelectedSide == null || this.SelectedSide.Grounding == newValue) return;

            this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_Gnd, () => { this.SelectedSide.Grounding = newValue; });
            // Grounding controls whether the zero-sequence input fields are visible, so the side
            // panel is redrawn.
            this.UpdateViewSide();
        }

        /// <summary>
        /// Изменение входов КС стороны
        /// </summary>
        private void groundTTcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var newValue = (bool)this.groundTTcomboBox.SelectedValue;

            if (this.SelectedSide == null || this.SelectedSide.GroundingTT == newValue) return;

            this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_NCT, () => { this.SelectedSide.GroundingTT = newValue; });
            // GroundingTT switches between the zero-sequence fields and the suppression option, so
            // the side panel is redrawn.
            this.UpdateViewSide();
        }

        /// <summary>
        /// Изменение полярности трансформаторов тока заземления
        /// </summary>
        private void groundTTPolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var newValue = (int)this.groundTTPolComboBox.SelectedValue;

            if (this.SelectedSide == null || this.SelectedSide.GroundingTTPol == newValue) return;

            this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_NCTpol, () => { this.SelectedSide.GroundingTTPol = newValue; });
        }

        /// <summary>
        /// Изменение значения подавления нулевой составляющей
        /// </summary>
        private void supressCurrentNPcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var newValue = (bool)this.supressCurrentNPcomboBox.SelectedValue;

            if (this.SelectedSide == null || this.SelectedSide.SuppressCurrentNP == newValue) return;

            this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_ZSE, () => { this.SelectedSide.SuppressCurrentNP = newValue; });
        }

        /// <summary>
        /// Ввод выходного сигнала
        /// </summary>
        private void outputSignalTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Leading and trailing spaces are dropped before any comparison or use as a group
            // name.
            var value = outputSignalTextBox?.Text?.Trim() ?? string.Empty;

            if (this.SelectedSide.OutputChain == null)
            {
                // Leaving the box empty creates no output chain for a side that has none.
                if (string.IsNullOrEmpty(value)) return;

                // Builds the same three-chain calculated group as SyncSidesOutputChains, but named
                // with the typed text instead of the default name.
                this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_the_output_signal, () =>
                {
                    var newChainGroup =
                        (CzgCalculatedChainGroup)Config.ChainList.AddChainGroup(CzgChainType2.Calculated, CzgChainMode.Analog);
                    newChainGroup.Name = value;

                    for (var i = 1; i <= 3; i++)
                    {
                        var chain = newChainGroup.AddChain();
                        chain.Name = i.ToString(CultureInfo.CurrentCulture);
                    }

                    this.SelectedSide.OutputChain = newChainGroup.Chains.FirstOrDefault();
                });
            }
            else
            {
                // An unchanged name issues no command.
                if (this.SelectedSide.OutputChain.ChainGroup.Name == value) return;

                // An empty box is not cancelled: the old name is put back and an error is shown.
                if (string.IsNullOrEmpty(outputSignalTextBox.Text))
                {
                    outputSignalTextBox.Text = this.SelectedSide.OutputChain.ChainGroup.Name;
                    Common.Common.ShowError(Resources.ChainsView2_propViewChainGeneralParameters_PropertyValueCellValidating_Имя_цепи_не_может_быть_пустым_);
                }
                else
                {
                    this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_the_output_signal, () => { this.SelectedSide.OutputChain.ChainGroup.Name = value; });
                }
            }
        }

        /// <summary>
        /// Проверка корректности ввода имени корректора
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            //находимся ли мы в редактируемой ячейке?
            if (e.RowIndex >= 0 && e.RowIndex < this.dataGridView1.RowCount && e.ColumnIndex >= 0 && e.ColumnIndex < this.dataGridView1.ColumnCount &&
                    this.dataGridView1.IsCurrentCellInEditMode)
            {
                // The typed text is trimmed before the checks, the same way CellEndEdit trims it
                // before saving.
                var inputValue = ((string)e.FormattedValue).Trim();

                if (String.IsNullOrEmpty(inputValue))
                {
                    e.Cancel = true;
                    this.dataGridView1.CancelEdit();
                    Common.Common.ShowError(Melrevio.CZGLib.Properties.Resources.VectorGroupCorrectorControl_The_name_cannot_be_empty);
                }

                // The duplicate check skips the selected corrector, so keeping its own name is
                // allowed.
                if (this.Config.VectorGroupCorrectorList.Any(x => x != this.SelectedCorrector && x.Name == inputValue))
                {
                    e.Cancel = true;
                    this.dataGridView1.CancelEdit();
                    Common.Common.ShowError(Melrevio.CZGLib.Properties.Resources.VectorGroupCorrectorControl_Name_already_in_use);
                }
            }
        }

        /// <summary>
        /// Завершилось поле редактирования имени корректора
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < this.dataGridView1.RowCount && e.ColumnIndex >= 0 && e.ColumnIndex < this.dataGridView1.ColumnCount)
            {
                // After CancelEdit the cell holds its previous value, so the name check below
                // returns without a command.
                var newValue = ((string)this.dataGridView1[e.ColumnIndex, e.RowIndex].Value).Trim();
                if (SelectedCorrector.Name == newValue) return;

                this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_the_name_of_the_corrector, () => { this.SelectedCorrector.Name = newValue; });
            }
        }

        /// <summary>
        /// Изменение коэффициента трансформации входной цепи
        /// </summary>
        private void PhazKTTtextBox_Validating(object sender, CancelEventArgs e)
        {
            double value;

            // With no input chain there is no ratio to edit, and the box is disabled in that case.
            if (this.SelectedSide.InputChain == null) return;

            var limit = Config.LZGConfig.LimitsList.Corrector_PhsCTrat;
            var fractional = limit.GetFractionalDigits;

            if (!double.TryParse(PhazKTTtextBox.Text, out value) || value < limit.Min || value > limit.Max)
            {
                e.Cancel = true;
                Common.Common.ShowError(Resources.ValueMustBeInRange, limit.Min, limit.Max);
            }
            else
            {
                // Rounds before comparing, so input that rounds to the stored value issues no
                // command.
                value = Math.Round(value, fractional);

                // The change is committed only when it is at least Features.Tolerance, not the
                // limit's Step as used for Snom and Unom.
                if (Math.Abs(this.SelectedSide.InputChain.Transformation - value) >= Features.Tolerance)
                {
                    this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Change_PhaseKTT, () =>
                    {
                            this.SelectedSide.InputChain.Transformation = value;
                    });
                }
            }

            // Uses the default number format rather than a fixed digit count, matching how
            // UpdateViewSide shows the ratio.
            this.PhazKTTtextBox.Text = this.SelectedSide.InputChain.Transformation.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Изменение коэффициента трансформации входной цепи нулевой последовательности
        /// </summary>
        private void groundKTTtextBox_Validating(object sender, CancelEventArgs e)
        {
            double value;

            // Same rules as the phase ratio, but for the zero-sequence chain and its own limit.
            if (this.SelectedSide.ZeroSequenceCurrent == null) return;

            var limit = Config.LZGConfig.LimitsList.Corrector_NCTrat;
            var fractional = limit.GetFractionalDigits;

            if (!double.TryParse(groundKTTtextBox.Text, out value) || value < limit.Min || value > limit.Max)
            {
                e.Cancel = true;
                Common.Common.ShowError(Resources.ValueMustBeInRange, limit.Min, limit.Max);
            }
            else
            {
                value = Math.Round(value, fractional);

                if (Math.Abs(this.SelectedSide.ZeroSequenceCurrent.Transformation - value) >= Features.Tolerance)
                {
                    this.ExecuteCommand(Resources.VectorGroupCorrectorControl_Changing_GroundCCT, () =>
                    {
                            this.SelectedSide.ZeroSequenceCurrent.Transformation = value;                     
                    });
                }
            }

            this.groundKTTtextBox.Text = this.SelectedSide.ZeroSequenceCurrent.Transformation.ToString(CultureInfo.CurrentCulture);
        }
        #endregion

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter is handled; other keys keep their normal behaviour.
            if (e.KeyCode != Keys.Return) return;

            e.Handled = true;
            // Moving focus forward in tab order, wrapping at the end, raises the text box's
            // Validating handler, so Enter commits the value the same way Tab does.
            this.SelectNextControl((Control)sender, true, true, true, true);
        }
    }
}
