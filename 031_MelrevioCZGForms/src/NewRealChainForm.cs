/*
 * Modal dialog that adds real chains to a CZGConfig. The user picks a name, one or three phases, a
 * sensor, an ADC block and an optional rough channel, and each add creates one or three chains
 * plus one real vector per chain. Execute stores the configuration, clears the result lists and
 * shows the form. The Shown handler fills the sensor and ADC block lists, and the block list is
 * refiltered whenever the needed channel count changes. Both combo boxes keep a List in Tag whose
 * positions match Items, so a selected index maps back to a sensor or block number.
 */
#region Using

using Melrevio.CzgServices.TransactionService;

#endregion

namespace Melrevio.CZGForms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;

    using NLog;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Chains;
    using Melrevio.CZGLib.LZG;

    using Melrevio.Common;

    /// <summary>
    /// Callers set Logger and, optionally, CommandManager before Execute. m_CZGConfig is set only
    /// by Execute, so the handlers that read it rely on the form being shown through Execute.
    /// </summary>
    public class NewRealChainForm : Form
    {
        /// <summary>
        /// Конфигурация
        /// </summary>
        private CZGConfig m_CZGConfig;

        /// <summary>
        /// Добавленные в конфигурацию реальные цепи
        /// </summary>
        private readonly List<CZGRealChain> m_AddedRealChains;

        /// <summary>
        /// Добавленные в конфигурацию реальные векторы
        /// </summary>
        private readonly List<CZGRealVector> m_AddedRealVectors;
        
        /// <summary>
        /// Optional; when it is null, LogInfo and all LogError overloads do nothing.
        /// </summary>
        private Logger m_Logger;

        private IContainer components = null;
        private TextBox txtBxChainName;
        private Label label1;
        private GroupBox groupBox1;
        private RadioButton rdBtnThreePhaseChain;
        private RadioButton rdBtnOnePhaseChain;
        private GroupBox grpBxThreePhaseChainType;
        private Button btnCancel;
        private Button btnRealAddChain;
        private RadioButton rdBtnLinearChain;
        private RadioButton rdBtnPhaseChain;
        private CheckBox chkBxRoughChannelUsing;
        /// <summary>
        /// Its Tag holds the sorted List&lt;LZGSensor&gt;, filled in the same order as Items.
        /// </summary>
        private ComboBox cmbBxSensor;
        private Label label2;
        /// <summary>
        /// Its Tag holds the List&lt;int&gt; of block numbers, filled in the same order as Items.
        /// </summary>
        private ComboBox cmbBxADCBlock;
        private Label label3;
        /// <summary>
        /// Shows a hint next to a control; setting an empty string clears that control's hint.
        /// </summary>
        private ErrorProvider errorProvider1;

        /* Имя добавляемой цепи */
        private string ChainName
        {
            get { return txtBxChainName.Text; }
        }

        /* Признак добавления трехфазной цепи */
        private bool IsThreePhase
        {
            get { return rdBtnThreePhaseChain.Checked; }
        }

        /* Признак добавления фазной схемы включения ТТ/ТН (при добавлении трехфазной цепи) */
        private bool IsPhaseChain
        {
            get { return rdBtnPhaseChain.Checked; }
        }

        /* Выбранный в cmbBxSensor датчик или null, если в сombobox не выбран датчик */
        private LZGSensor SelectedSensor
        {
            get 
            {
                // Items and the Tag list are filled together in UpdateSensorList, so combo box
                // index i is sensor i in the list.
                if (cmbBxSensor.SelectedIndex == -1)
                    return null;

                var sensorList = cmbBxSensor.Tag as List<LZGSensor>;
                return sensorList == null ? null : sensorList[cmbBxSensor.SelectedIndex];
            }
        }

        /* Признак использования грубого канала АЦП */
        private bool RougChannelUsing
        {
            get { return chkBxRoughChannelUsing.Checked; }
            set { chkBxRoughChannelUsing.Checked = value; }
        }

        /// <summary>
        /// Получает или задает выбранный блок АЦП 
        /// </summary>
        private int SelectedADCBlock
        {
            get
            {
                // Returns the block number, not the combo box index; -1 means nothing is selected
                // or there is no list.
                if (cmbBxADCBlock.SelectedIndex == -1)
                {
                    return -1;
                }

                var blockIdList = cmbBxADCBlock.Tag as List<int>;
                if (blockIdList == null)
                {
                    return -1;
                }

                return blockIdList[cmbBxADCBlock.SelectedIndex];
            }
            set
            {
                // A block that is no longer offered gives IndexOf -1, which clears the selection.
                // UpdateAdcBlockList relies on this to drop a stale choice.
                var blockIdList = cmbBxADCBlock.Tag as List<int>;                
                cmbBxADCBlock.SelectedIndex = blockIdList == null ? 
                    -1: blockIdList.IndexOf(value);
            }
        }

        // признак включения подробного логгирования
        private static bool IsLogging
        {
          get
          {
            bool isLogging;
            // Any parameter text other than a Boolean literal, such as "yes" or "1", leaves
            // detailed logging off.
            if (!Boolean.TryParse(ResourceHelper.GetParameter(CommonParamType.IsLogging).ToString(), out isLogging))
              isLogging = false;
            return isLogging;
          }
        }

        /// <summary>
        /// Получает список добавленных цепей
        /// </summary>
        public IList<CZGRealChain> AddedRealChains
        {
            // Read-only wrapper over the internal list, so callers see later additions but cannot
            // modify it. The contents cover only the most recent Execute call.
            get { return m_AddedRealChains.AsReadOnly(); }
        }

        /// <summary>
        /// Получает список добавленных векторов
        /// </summary>
        public IList<CZGRealVector> AddedRealVectors
        {
            get { return m_AddedRealVectors.AsReadOnly(); }
        }

        /// <summary>
        /// Получает или задает менеджер комманд
        /// </summary>
        public CzgCommandManager CommandManager { get; set; }

        /// <summary>
        /// Конструктор класса NewRealChainForm
        /// </summary>
        public NewRealChainForm()
        {
            InitializeComponent();
            cmbBxADCBlock.Tag = new List<int>();
            cmbBxSensor.Tag   = new List<LZGSensor>();
            m_AddedRealChains = new List<CZGRealChain>();
            m_AddedRealVectors = new List<CZGRealVector>();
        }

        /// <summary>
        /// Выводит диалоговое окно на экран
        /// </summary>
        /// <param name="czgConfig">Конфигурация где нужно создать цепь</param>
        /// <returns>Всегда true</returns>
        public bool Execute(CZGConfig czgConfig)
        {
            // Clearing the lists makes the Added* properties report only what this showing added.
            // ShowDialog blocks until the form closes, and the result is true whether or not
            // anything was added.
            if (czgConfig == null)
                throw new ArgumentNullException("czgConfig");

            m_CZGConfig = czgConfig;
            m_AddedRealChains.Clear();
            m_AddedRealVectors.Clear();
            this.ShowDialog();
            return true;
        }

        public Logger Logger
        {
            get { return m_Logger; }
            set { m_Logger = value; }
        }

        private void LogInfo(string msg)
        {
            // Informational messages need both a logger and the IsLogging parameter; errors need
            // only a logger.
            if ((m_Logger != null) && IsLogging)
                m_Logger.Info(msg);
        }

        private void LogError(string msg, Exception exc)
        {
            if (m_Logger != null)
                m_Logger.Error(msg, exc);
        }

        private void LogError(string msg)
        {
            if (m_Logger != null)
                m_Logger.Error(msg);
        }

        private void LogErrorAndNotifyUser(string msg)
        {
            LogError(msg);
            // The user sees the same text that is written to the log.
            MessageBox.Show(msg, Properties.Resources.NewRealChainForm_LogErrorAndNotifyUser_Ошибка_Добавление_реальных_цепей_, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Возвращает строку, которую нужно отображать в элементе управления выбора АЦП
        /// </summary>
        /// <param name="adcBlock">Номер блока АЦП</param>
        /// <returns>Строка для отображения</returns>
        private static string GetADCBlockTitle(int adcBlock)
        {
            return String.Format(CultureInfo.CurrentCulture, Properties.Resources.NewRealChainForm_GetADCBlockTitle_АЦП__0_, adcBlock);
        }

        /// <summary>
        /// Обновлеяет cmbBxADCBlock - все )
        /// </summary>
        private void UpdateAdcBlockList()
        {
            // Channels needed per add: one per chain, two if a rough channel is used, times three
            // for three-phase. For example, three-phase with rough gives 2*3=6, so only blocks
            // with at least six free channels are listed.
            int channelsCount = 1;
            if (RougChannelUsing) ++channelsCount;
            if (IsThreePhase) channelsCount *= 3;


            int[] adcBlockWithFreeChannels = m_CZGConfig.ADCBlockChannelList.GetADCBlocksWithFreeChannels(channelsCount);

            // Read before Items is cleared, since clearing resets the selection; the block is
            // restored below if it is still offered.
            int previousADCBlockSelected = SelectedADCBlock;
            cmbBxADCBlock.Items.Clear();
            List<int> adcBlockList = cmbBxADCBlock.Tag as List<int>;
            if (adcBlockList != null) adcBlockList.Clear();
            foreach (int adcBlock in adcBlockWithFreeChannels)
            {
                cmbBxADCBlock.Items.Add(GetADCBlockTitle(adcBlock));
                if (adcBlockList != null) adcBlockList.Add(adcBlock);
            }
            SelectedADCBlock = previousADCBlockSelected;

            // If the previous block is no longer offered, fall back to the first listed block.
            if ((SelectedADCBlock == -1) && (cmbBxADCBlock.Items.Count > 0)) 
                cmbBxADCBlock.SelectedIndex = 0;

            // With no block listed, the combo box is disabled and flagged, which also keeps the
            // add button disabled.
            if (cmbBxADCBlock.Items.Count > 0)
            {
                errorProvider1.SetError(cmbBxADCBlock, string.Empty);
                cmbBxADCBlock.Enabled = true;
            }
            else
            {
                errorProvider1.SetError(cmbBxADCBlock, Properties.Resources.NewRealChainForm_UpdateAdcBlockList_Отсутствуют_блоки_АЦП_с_необходимым_количеством_свободных_каналов_);
                cmbBxADCBlock.Enabled = false;
            }

            UpdateCreateChannelButtonEnable();
        }

        /// <summary>
        /// Обновляет cmbBxSensor - заполняет его список датчиков
        /// </summary>
        private void UpdateSensorList()
        {
            List<LZGSensor> sensorList = cmbBxSensor.Tag as List<LZGSensor>;
            if (sensorList == null) return; // все равно никуда не попадем)

            // заполняем выпадающий список
            sensorList.Clear();
            // Copy the configuration's sensors so they can be sorted by name without touching
            // SensorList. Items is then built in the same order so the indices line up.
            foreach (LZGSensor sensor in m_CZGConfig.LZGConfig.SensorList)
                sensorList.Add(sensor);
            
            // сортируем по имени
            sensorList.Sort(
                (sensorA, sensorB) => String.Compare(sensorA.Name, sensorB.Name, StringComparison.CurrentCulture));

            cmbBxSensor.Items.Clear();
            foreach (LZGSensor sensor in sensorList)
                cmbBxSensor.Items.Add(GetSensorTitle(sensor));
                                
            // Selecting index 0 raises SelectedIndexChanged, which already updates the rough
            // checkbox. The explicit call at the end also covers an empty list.
            if (cmbBxSensor.Items.Count > 0)
            {
                cmbBxSensor.SelectedIndex = 0;
                cmbBxSensor.Enabled = true;
                errorProvider1.SetError(cmbBxSensor, string.Empty);
            }
            else
            {
                cmbBxSensor.Enabled = false;
                errorProvider1.SetError(cmbBxSensor, Properties.Resources.NewRealChainForm_UpdateSensorList_Отсутствуют_датчики);
            }
            
            UpdateRoughChannelSelectEnable();
        }

        /// <summary>
        /// Обновляет доступность checkBoxUseRougADC - данный checkBox недотупен,
        /// если выбранный в cmbBxSensor датчик не содержит входов АЦП
        /// </summary>
        private void UpdateRoughChannelSelectEnable()
        {
            // A rough channel needs a sensor with ADC inputs. Unchecking the box raises
            // CheckedChanged, which refilters ADC blocks for the smaller channel count.
            if ((SelectedSensor != null) && SelectedSensor.ContainsInputsOfType(SensorInputType.ADC))
            {
                chkBxRoughChannelUsing.Enabled = true;
            }
            else
            {
                RougChannelUsing = false;
                chkBxRoughChannelUsing.Enabled = false;
            }
        }

        /// <summary>
        /// Обновляет доступность кнопки btnRealAddChain - она союбодна только при наличии
        /// как минимум одного АЦП с достаточным количеством свободных каналов
        /// </summary>
        private void UpdateCreateChannelButtonEnable()
        {
            // Enabled only when at least one ADC block is listed and the name text is non-empty.
            // The name is trimmed later, on validation.
            btnRealAddChain.Enabled = ((cmbBxADCBlock.Items.Count > 0) && !String.IsNullOrEmpty(txtBxChainName.Text));
        }

        /// <summary>
        /// Выполняет переданную команду через менеджер команд, в случае если он не задан, выполняет действие команды
        /// </summary>
        /// <param name="commandName">Наименование комманды</param>
        /// <param name="doAction">Действие, выполняемое командой</param>
        private void ExecuteCommand(string commandName, Action doAction)
        {
            // With a CommandManager set, the manager runs the command; otherwise the command runs
            // at once. Either way the action carries all changes to the configuration.
            var command = new CzgCommand(commandName, doAction);
            if (CommandManager != null)
                CommandManager.Execute(command);
            else command.Execute();
        }


        private void AddRealChain (CZGRealChain realChain)
        {
          // Called only from the command action, so chains enter ChainList when the command runs,
          // not when they are created.
          var chains = m_CZGConfig.ChainList;
          chains.AddChain(realChain);
        }

        private void AddRealVector(CZGRealVector realVector)
        {
          m_CZGConfig.VectorList.Add(realVector);
        }
        
        /// <summary>
        /// Вызывается, когда радио-кнопка "Трех фазная цепь" меняет состояние
        /// </summary>
        private void rdBtnThreePhaseChain_CheckedChanged(object sender, EventArgs e)
        {
            // The phase-versus-line choice only matters for three-phase chains.
            grpBxThreePhaseChainType.Enabled = rdBtnThreePhaseChain.Checked;
        }

        /* Действия, связанные с событиями элементов управления формы */

        #region Форма

        private void txtBxChainName_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit, including the reset after an add, which disables the button
            // again.
            UpdateCreateChannelButtonEnable();
        }

        private void NewRealChainForm_Shown(object sender, EventArgs e)
        {
            // Runs on every showing and resets the name and its hint. Sensors are filled before
            // ADC blocks because filling sensors can uncheck the rough box and change the channel
            // count.
            grpBxThreePhaseChainType.Enabled = rdBtnThreePhaseChain.Checked;
            txtBxChainName.Text = string.Empty;
            txtBxChainName.Select();
            errorProvider1.SetError(txtBxChainName, string.Empty);
            UpdateSensorList();
            UpdateAdcBlockList();
            UpdateCreateChannelButtonEnable();
        }

        /// <summary>
        /// Возвращает строку, которую нужно отображать в элементе управления выбора датчика
        /// </summary>
        /// <param name="sensor">Сенсор</param>
        /// <returns>Строка для отображения</returns>
        public static string GetSensorTitle(LZGSensor sensor)
        {
            // The title is the sensor name, which is also the sort key in UpdateSensorList.
            return sensor.Name;
        }

        private void btnRealAddChain_Click(object sender, EventArgs e)
        {
            // A missing sensor only flags the combo box; nothing is created.
            if (SelectedSensor == null)
            {
                errorProvider1.SetError(cmbBxSensor, Properties.Resources.NewRealChainForm_cmbBxSensor_Validated_Выберите_датчик_);
                return;
            }

            int selectedAdcBlock = SelectedADCBlock;
            // -1 means no block had enough free channels; the user is notified through a message
            // box and the log.
            if (selectedAdcBlock == -1)
                LogErrorAndNotifyUser(Properties.Resources.NewRealChainForm_btnRealAddChain_Click_Ошибка_добавления_реальных_цепей__нет_свободных_каналов_АЦП_);

            // Copy the free channels so they can be consumed in order below.
            var adcBlockFreeChannels = new List<int>(m_CZGConfig.ADCBlockChannelList.GetFreeChannelsInADCBlock(selectedAdcBlock));

            var addingChains = new List<CZGRealChain>();
            if (IsThreePhase)
            {
                string[] chainPhaseName;
                // A phase connection names chains A, B, C; otherwise they are named AB, BC, CA.
                // For example, the name U gives "U A", "U B", "U C".
                if (IsPhaseChain)
                    chainPhaseName = new[] { "A", "B", "C" };
                else chainPhaseName = new[] { "AB", "BC", "CA" };
                
                for (int i = 0; i < 3; ++i)
                {
                    CZGRealChain chain = m_CZGConfig.ChainList.CreateRealChain( ChainName + " " + chainPhaseName[i]);
                    LogInfo(String.Format(CultureInfo.CurrentCulture, Properties.Resources.NewRealChainForm_btnRealAddChain_Click_Добавлена_реальная_цепь__0___1_ , (chain.Index + 1), chain.Name));

                    // Phase i uses sensor input i. If the sensor has fewer inputs, the last one is
                    // reused; for example, a one-input sensor feeds input 0 to all three chains.
                    chain.SensorInput = i < SelectedSensor.InputsCount ? 
                        SelectedSensor.GetInput(i) : SelectedSensor.GetInput(SelectedSensor.InputsCount - 1);

                    chain.ADCBlock = selectedAdcBlock;
                    addingChains.Add(chain);
                }
            }
            else
            {
                CZGRealChain chain = m_CZGConfig.ChainList.CreateRealChain(ChainName);
                // A single-phase chain always takes the sensor's first input.
                chain.SensorInput = SelectedSensor.GetInput(0);
                chain.ADCBlock = selectedAdcBlock;
                addingChains.Add(chain);
            }

            // Precise channels go to all chains first, then rough channels from what is left. For
            // example, with free channels 4 to 9, three-phase with rough gives precise 4,5,6 and
            // rough 7,8,9. Once the list runs out, a chain gets no channel of that kind.
            foreach (CZGRealChain chain in addingChains)
            {
                if (adcBlockFreeChannels.Count > 0)
                {
                    chain.PreciseADCChannel = adcBlockFreeChannels[0];
                    adcBlockFreeChannels.RemoveAt(0);
                }
            }
            if (chkBxRoughChannelUsing.Checked)
            {
                foreach (CZGRealChain chain in addingChains)
                {
                    if (adcBlockFreeChannels.Count > 0)
                    {
                        chain.RoughADCChannel = adcBlockFreeChannels[0];
                        adcBlockFreeChannels.RemoveAt(0);
                    }
                }
            }

            string commandName = Properties.Resources.NewRealChainForm_btnRealAddChain_Click_Добавление_реальных_цепей;
            // Every change to the configuration and to the result lists happens inside this
            // action, so it follows the command's execution.
            Action action = delegate ()
                {
                    foreach (CZGRealChain chain in addingChains)
                    {                        
                        // Every added chain has oscillography switched on.
                        chain.Oscillography = true;
                        AddRealChain(chain);
                        m_AddedRealChains.Add(chain);

                        // создаем векторы
                        CZGRealVector realVector = m_CZGConfig.VectorList.CreateRealVector(chain.Name);
                        // Each chain gets one real vector with the chain's name, linked back
                        // through SourceChain.
                        realVector.SourceChain = chain;
                        AddRealVector(realVector);
                        m_AddedRealVectors.Add(realVector);
                        // The index is shown 1-based.
                        LogInfo(String.Format(CultureInfo.CurrentCulture, Properties.Resources.NewRealChainForm_btnRealAddChain_Click_Добавлен_реальный_вектор__0___1_, realVector.Index + 1, realVector.Name));

                    }
                };

            ExecuteCommand(commandName, action);

            // Refilter the blocks because the new chains took channels. Clearing the name disables
            // the button until a new name is typed.
            UpdateAdcBlockList();
            txtBxChainName.Text = String.Empty;
            txtBxChainName.Select();
        }

        private void chkBxRoughChannelUsing_CheckedChanged(object sender, EventArgs e)
        {
            // A rough channel doubles the channels per chain, so the block list must be
            // refiltered.
            UpdateAdcBlockList();
        }

        private void rdBtnOnePhaseChain_Click(object sender, EventArgs e)
        {
            // Wired to the Click of both phase radio buttons. Switching between one and three
            // phases changes the needed channel count threefold.
            UpdateAdcBlockList();
        }

        private void cmbBxSensor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Whether a rough channel is allowed depends on the selected sensor's inputs.
            UpdateRoughChannelSelectEnable();
        }

        private void cmbBxSensor_TextChanged(object sender, EventArgs e)
        {
            // The sensor combo box accepts typed text, so the button state is refreshed as that
            // text changes.
            UpdateCreateChannelButtonEnable();
        }

        private void txtBxChainName_Enter(object sender, EventArgs e)
        {
            // Hide the name hint while editing; Validated sets it again if the name is still
            // empty.
            errorProvider1.SetError(txtBxChainName, string.Empty);
        }

        private void txtBxChainName_Validated(object sender, EventArgs e)
        {
            // Trimming changes Text and so raises TextChanged, which updates the button. A
            // whitespace-only name becomes empty and is flagged.
            txtBxChainName.Text = txtBxChainName.Text.Trim();
            if(String.IsNullOrEmpty(txtBxChainName.Text))
                errorProvider1.SetError(txtBxChainName, Properties.Resources.NewRealChainForm_txtBxChainName_Validated_Введите_наименование_цепи_);
            else errorProvider1.SetError(txtBxChainName, String.Empty);
        }

        private void cmbBxSensor_Enter(object sender, EventArgs e)
        {
            errorProvider1.SetError(cmbBxSensor, string.Empty); 
        }

        private void cmbBxSensor_Validated(object sender, EventArgs e)
        {
            // Flag the sensor combo box when its typed text leaves no item selected.
            if(cmbBxSensor.SelectedIndex != -1)
            {
                errorProvider1.SetError(cmbBxSensor, string.Empty); 
            }
            else
            {
              errorProvider1.SetError(cmbBxSensor, Properties.Resources.NewRealChainForm_cmbBxSensor_Validated_Выберите_датчик_);
            }
        }


        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // components owns the error provider, so disposing it releases that as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized layout and text from the form's resources, and
        /// wires the event handlers. Both phase radio buttons share rdBtnOnePhaseChain_Click,
        /// btnCancel closes the dialog through its DialogResult, and the ADC items loaded here are
        /// replaced when the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewRealChainForm));
            this.txtBxChainName = new TextBox();
            this.label1 = new Label();
            this.groupBox1 = new GroupBox();
            this.rdBtnThreePhaseChain = new RadioButton();
            this.rdBtnOnePhaseChain = new RadioButton();
            this.grpBxThreePhaseChainType = new GroupBox();
            this.rdBtnLinearChain = new RadioButton();
            this.rdBtnPhaseChain = new RadioButton();
            this.btnCancel = new Button();
            this.btnRealAddChain = new Button();
            this.chkBxRoughChannelUsing = new CheckBox();
            this.cmbBxSensor = new ComboBox();
            this.label2 = new Label();
            this.cmbBxADCBlock = new ComboBox();
            this.label3 = new Label();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.grpBxThreePhaseChainType.SuspendLayout();
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtBxChainName
            // 
            resources.ApplyResources(this.txtBxChainName, "txtBxChainName");
            this.txtBxChainName.Name = "txtBxChainName";
            this.txtBxChainName.TextChanged += new EventHandler(this.txtBxChainName_TextChanged);
            this.txtBxChainName.Enter += new EventHandler(this.txtBxChainName_Enter);
            this.txtBxChainName.Validated += new EventHandler(this.txtBxChainName_Validated);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdBtnThreePhaseChain);
            this.groupBox1.Controls.Add(this.rdBtnOnePhaseChain);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rdBtnThreePhaseChain
            // 
            resources.ApplyResources(this.rdBtnThreePhaseChain, "rdBtnThreePhaseChain");
            this.rdBtnThreePhaseChain.Name = "rdBtnThreePhaseChain";
            this.rdBtnThreePhaseChain.UseVisualStyleBackColor = true;
            this.rdBtnThreePhaseChain.CheckedChanged += new EventHandler(this.rdBtnThreePhaseChain_CheckedChanged);
            this.rdBtnThreePhaseChain.Click += new EventHandler(this.rdBtnOnePhaseChain_Click);
            // 
            // rdBtnOnePhaseChain
            // 
            resources.ApplyResources(this.rdBtnOnePhaseChain, "rdBtnOnePhaseChain");
            this.rdBtnOnePhaseChain.Checked = true;
            this.rdBtnOnePhaseChain.Name = "rdBtnOnePhaseChain";
            this.rdBtnOnePhaseChain.TabStop = true;
            this.rdBtnOnePhaseChain.UseVisualStyleBackColor = true;
            this.rdBtnOnePhaseChain.Click += new EventHandler(this.rdBtnOnePhaseChain_Click);
            // 
            // grpBxThreePhaseChainType
            // 
            this.grpBxThreePhaseChainType.Controls.Add(this.rdBtnLinearChain);
            this.grpBxThreePhaseChainType.Controls.Add(this.rdBtnPhaseChain);
            resources.ApplyResources(this.grpBxThreePhaseChainType, "grpBxThreePhaseChainType");
            this.grpBxThreePhaseChainType.Name = "grpBxThreePhaseChainType";
            this.grpBxThreePhaseChainType.TabStop = false;
            // 
            // rdBtnLinearChain
            // 
            resources.ApplyResources(this.rdBtnLinearChain, "rdBtnLinearChain");
            this.rdBtnLinearChain.Name = "rdBtnLinearChain";
            this.rdBtnLinearChain.UseVisualStyleBackColor = true;
            // 
            // rdBtnPhaseChain
            // 
            resources.ApplyResources(this.rdBtnPhaseChain, "rdBtnPhaseChain");
            this.rdBtnPhaseChain.Checked = true;
            this.rdBtnPhaseChain.Name = "rdBtnPhaseChain";
            this.rdBtnPhaseChain.TabStop = true;
            this.rdBtnPhaseChain.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnRealAddChain
            // 
            resources.ApplyResources(this.btnRealAddChain, "btnRealAddChain");
            this.btnRealAddChain.Name = "btnRealAddChain";
            this.btnRealAddChain.UseVisualStyleBackColor = true;
            this.btnRealAddChain.Click += new EventHandler(this.btnRealAddChain_Click);
            // 
            // chkBxRoughChannelUsing
            // 
            resources.ApplyResources(this.chkBxRoughChannelUsing, "chkBxRoughChannelUsing");
            this.chkBxRoughChannelUsing.Name = "chkBxRoughChannelUsing";
            this.chkBxRoughChannelUsing.UseVisualStyleBackColor = true;
            this.chkBxRoughChannelUsing.CheckedChanged += new EventHandler(this.chkBxRoughChannelUsing_CheckedChanged);
            // 
            // cmbBxSensor
            // 
            this.cmbBxSensor.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbBxSensor.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbBxSensor.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxSensor, "cmbBxSensor");
            this.cmbBxSensor.Name = "cmbBxSensor";
            this.cmbBxSensor.SelectedIndexChanged += new EventHandler(this.cmbBxSensor_SelectedIndexChanged);
            this.cmbBxSensor.TextChanged += new EventHandler(this.cmbBxSensor_TextChanged);
            this.cmbBxSensor.Enter += new EventHandler(this.cmbBxSensor_Enter);
            this.cmbBxSensor.Validated += new EventHandler(this.cmbBxSensor_Validated);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbBxADCBlock
            // 
            this.cmbBxADCBlock.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBxADCBlock.FormattingEnabled = true;
            this.cmbBxADCBlock.Items.AddRange(new object[] {
                resources.GetString("cmbBxADCBlock.Items"),
                resources.GetString("cmbBxADCBlock.Items1")});
            resources.ApplyResources(this.cmbBxADCBlock, "cmbBxADCBlock");
            this.cmbBxADCBlock.Name = "cmbBxADCBlock";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // NewRealChainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbBxADCBlock);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbBxSensor);
            this.Controls.Add(this.chkBxRoughChannelUsing);
            this.Controls.Add(this.btnRealAddChain);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpBxThreePhaseChainType);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBxChainName);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "NewRealChainForm";
            this.Shown += new EventHandler(this.NewRealChainForm_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpBxThreePhaseChainType.ResumeLayout(false);
            this.grpBxThreePhaseChainType.PerformLayout();
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

}
