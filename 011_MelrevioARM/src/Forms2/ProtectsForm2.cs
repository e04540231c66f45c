/*
 * Hosts a protection measurement view inside a dock panel, with a measures form as the main
 * document and a graph form that can be docked, auto-hidden or hidden. The constructor loads the
 * saved layout before it builds the child forms, because the graph form's dock state and portions
 * come from that file. Once a terminal is assigned, the terminal's memory reader and analogue
 * measures manager push data into this form. The form sends that data on to the child forms, and
 * it joins vector packets into one buffer before it hands them on. On closing it drops its memory
 * reads and saves the layout, then closes both child forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.Classes;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.UUtils;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARM.Forms2
{
    /// <summary>
    /// Форма отображения результатов измерения защиты
    /// </summary>
    public sealed partial class ProtectsForm2 : BaseForm, ISettingsSupport,
        ITerminalSupport, ISubscriber, IFontSupport, IAnMeasuresSubscriber 
    {
        #region Поля
        /// <summary>
        /// Файл с настройками
        /// </summary>
        private const string SettingsFileName = "ProtectsForm.xml";
        /// <summary>
        /// Корневой тег
        /// </summary>
        private const string RootTagName = "ProtectsForm";
        /// <summary>
        /// Атрибут состояния формы графика
        /// </summary>
        private const string GraphFormStateAttributeName = "GraphFormState";
        /// <summary>
        /// Атрибут доли панели
        /// </summary>
        private const string PortionAttributeName = "Portion";
        /// <summary>
        /// Атрибут доли автоскрываемой панели
        /// </summary>
        private const string AHPortionAttributeName = "AHPortion";
        /// <summary>
        /// Buffer that holds the vector packets side by side. Each packet's payload is copied in at
        /// the offset for its packet, so the buffer is complete only after every packet in
        /// m_Adresses has arrived.
        /// </summary>
        private readonly byte[] m_VectorData;
        private ProtectGraphForm2 protectGraphForm;
        private ProtectMeasuresForm2 protectMeasuresForm;
        private Terminal m_Term;
        private Font m_UserFont;
        /// <summary>
        /// m_Adresses, m_GetFlag and m_PacketSizes are parallel lists. For each packet there is its
        /// start address, whether it has arrived in the current round, and its size, which is used
        /// to find its offset in m_VectorData.
        /// </summary>
        private readonly List<int> m_Adresses = new List<int>();
        private readonly List<bool> m_GetFlag = new List<bool>();
        private readonly List<int> m_PacketSizes = new List<int>();
        /// <summary>
        /// Auto-hide portion used for the graph form until LoadSettings replaces it.
        /// </summary>
        private double GraphFormAHPortion = 0.25;
        /// <summary>
        /// The graph form docks at the bottom unless the settings file says otherwise. Hidden keeps
        /// it from being shown at startup.
        /// </summary>
        private DockState GraphFormState = DockState.DockBottom;
        #endregion Поля

        #region Свойства
        /// <summary>
        /// Updated on every protection change from the measures form, and given to the graph form
        /// as well.
        /// </summary>
        public CzgProtect2 CurrentProtect { get; set; }
        /// <summary>
        /// Установить или сменить занятость формы
        /// </summary>
        public override bool IsUpdating
        {
            get
            {
                return base.IsUpdating;
            }
            set
            {
                // The busy state is copied to the measures form, so both forms lock and unlock
                // together.
                base.IsUpdating = value;
                if (protectMeasuresForm != null)
                {
                    protectMeasuresForm.IsUpdating = value;
                }
            }
        }
        /// <summary>
        /// Получить или задать шрифт
        /// </summary>
        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            set
            {
                m_UserFont = value;
                // The font is set on this form and sent to whichever child forms exist, so one
                // assignment changes the font in the whole view.
                Font = value;
                if (protectGraphForm != null)
                {
                    ((IFontSupport)protectGraphForm).UserFont = value;
                }
                if (protectMeasuresForm != null)
                {
                    ((IFontSupport)protectMeasuresForm).UserFont = value;
                }
            }
        }
        /// <summary>
        /// Получить или сменить имя файла с настройками
        /// </summary>
        public string FormSettingsFileName { get; set; }
        /// <summary>
        /// Получить или задать терминал
        /// </summary>
        public Terminal Term
        {
            get
            {
                return m_Term;
            }
            set
            {
                // Setting the same terminal again does nothing, so the child forms are not
                // reconfigured and the measures subscriptions are not added twice.
                if (m_Term != value)
                {
                    m_Term = value;
                    if (m_Term != null)
                    {
                        // The child forms are created in the constructor while Term is still null.
                        // This is where they first receive the real terminal and configuration.
                        InitializeConfig(m_Term, m_Term.Config91);
                    }
                }
            }
        }
        #endregion Свойства

        #region Конструкторы
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ProtectsForm2(string settingsprofile)
        {
            // инициализация формы
            InitializeComponent();
            // The settings path is the profile folder plus the fixed file name. InitializeForm
            // takes its folder back out for the measures form's own settings.
            FormSettingsFileName = settingsprofile + "\\" + SettingsFileName;
            // загрузка настроек формы
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName); 
            // инициализация формы
            InitializeForm();
            // TabText is copied from Text only after the resources have set Text in
            // InitializeComponent.
            TabText = Text;
        }
        #endregion Конструкторы

        #region Методы
        /// <summary>
        /// Инициализация формы
        /// </summary>
        private void InitializeForm()
        {
            // The measures form gets Term, which is still null during construction. The Term
            // setter later supplies the real terminal through InitializeConfig.
            protectMeasuresForm = new ProtectMeasuresForm2
                (System.IO.Path.GetDirectoryName(FormSettingsFileName))
                {
                    Terminal = Term
                };
            protectMeasuresForm.ProtectChangeHandler += protectMeasuresForm_ProtectChangeHandler;
            ((DockContent)protectMeasuresForm).Show(dockPanel, DockState.Document);
            protectGraphForm = new ProtectGraphForm2();
            // Unknown or Hidden from the settings leaves the graph form created but not shown. The
            // context menu can show it later.
            if (GraphFormState != DockState.Unknown &&
                GraphFormState != DockState.Hidden)
            {
                protectGraphForm.Show(dockPanel, GraphFormState);
            }
            // HideOnClose makes the close button hide the graph form instead of disposing it, so
            // the same instance can be shown again from the menu.
            protectGraphForm.AutoHidePortion = GraphFormAHPortion;
            protectGraphForm.HideOnClose = true;
        }
        /// <summary>
        /// Смена защиты
        /// </summary>
        /// <param name="sender">Объект, пославший сообщение</param>
        /// <param name="e">Аргументы события</param>
        private void protectMeasuresForm_ProtectChangeHandler(object sender,
            ProtectMeasuresForm2.ProtectChangeEventArgs e)
        {
            // Memory block 4 holds the protection output bits. Bit numbers are turned into 16-bit
            // word offsets from this block's address.
            var memblock = Term.MemMapManager[4];
            var period = Settings.Default.MeasurePeriod;
            // The memory read is registered again only if the first word or the word count
            // changes. For example, bits 5..40 and bits 10..47 both cover words 0..2 (three
            // words), so nothing is re-registered. Bits 16..47 start at word 1, so the old read is
            // removed and a new one is added at Address+1 with a length of 2.
            if ((e.OldMinBitOut / 16 != e.NewMinBitOut / 16) ||
                (((e.NewMaxBitOut / 16) - (e.NewMinBitOut / 16) + 1) !=
                ((e.OldMaxBitOut / 16) - (e.OldMinBitOut / 16) + 1)))
            {
                if (e.OldExist)
                {
                    // The old read is removed with the same address, length and period it was
                    // added with, under the outputs client id.
                    Term.MemoryReader.Remove(new MemReaderInfo
                        (memblock.Address + e.OldMinBitOut / 16,
                        (e.OldMaxBitOut / 16) - (e.OldMinBitOut / 16) + 1,
                        period),
                        this, e.OutsClientID);
                }
                if (e.NewCZGProtect != null)
                {
                    // A null new protection means nothing is selected, so only the removal
                    // happens.
                    Term.MemoryReader.Add(new MemReaderInfo(
                        memblock.Address + e.NewMinBitOut / 16,
                        (e.NewMaxBitOut / 16) - (e.NewMinBitOut / 16) + 1,
                        period),
                        this, e.OutsClientID);
                }
            }
            // The protection is updated even when the memory read stays the same, so the graph
            // form always follows the selection.
            CurrentProtect = e.NewCZGProtect;
            if (protectGraphForm != null)
            {
                protectGraphForm.CZGProtect = e.NewCZGProtect;
            }
        }
        /// <summary>
        /// Загрузить настройки формы
        /// </summary>
        /// <param name="fileName">Имя файла настроек</param>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            // A missing file keeps the field defaults: bottom dock, 0.25 auto-hide portion, and
            // the designer's dock portions.
            if (!System.IO.File.Exists(fileName))
            {
                return;
            }
            var doc = new System.Xml.XmlDocument();
            try
            {
                doc.Load(fileName);
                var rootNode = doc.DocumentElement;
                if (rootNode != null)
                {
                    if (rootNode.Attributes[GraphFormStateAttributeName] != null)
                    {
                        // Enum.Parse throws on text it does not recognise. The catch below then
                        // shows an error and skips the remaining attributes.
                        GraphFormState = (DockState)Enum.Parse(
                            typeof(DockState),
                            rootNode.Attributes[GraphFormStateAttributeName].Value);
                    }
                    // Unknown is treated as the default bottom dock, so a saved Unknown state
                    // still shows the graph form.
                    if (GraphFormState == DockState.Unknown)
                    {
                        GraphFormState = DockState.DockBottom;
                    }
                    if (rootNode.Attributes[PortionAttributeName] != null)
                    {
                        var dps = Convert.ToDouble(
                            rootNode.Attributes[PortionAttributeName].Value);
                        // Only fractions strictly between 0 and 1 are applied. The value goes to
                        // the side the graph form will dock to. Document or float states ignore
                        // it.
                        if (dps > 0 && dps < 1)
                        {
                            if (GraphFormState == DockState.DockLeft ||
                                GraphFormState == DockState.DockLeftAutoHide)
                            {
                                dockPanel.DockLeftPortion = dps;
                            }
                            else if (GraphFormState == DockState.DockRight ||
                                GraphFormState == DockState.DockRightAutoHide)
                            {
                                dockPanel.DockRightPortion = dps;
                            }
                            else if (GraphFormState == DockState.DockTop ||
                                GraphFormState == DockState.DockTopAutoHide)
                            {
                                dockPanel.DockTopPortion = dps;
                            }
                            else if (GraphFormState == DockState.DockBottom ||
                                GraphFormState == DockState.DockBottomAutoHide)
                            {
                                dockPanel.DockBottomPortion = dps;
                            }
                        }
                    }
                    if (rootNode.Attributes[AHPortionAttributeName] != null)
                    {
                        // The auto-hide portion is only stored here. InitializeForm applies it
                        // after the graph form is created.
                        GraphFormAHPortion = Convert.ToDouble(
                            rootNode.Attributes[AHPortionAttributeName].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }
        /// <summary>
        /// Сохранить настройки формы
        /// </summary>
        /// <param name="fileName">Имя файла настроек</param>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            var doc = new System.Xml.XmlDocument();
            try
            {
                // The layout is built from scratch each time, so whatever was in the file before
                // is overwritten.
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                var rootNode = doc.CreateElement(RootTagName);
                var dsa = doc.CreateAttribute(GraphFormStateAttributeName);
                if (protectGraphForm != null)
                {
                    // The current dock state is saved, including Hidden. A graph form the user hid
                    // stays hidden at the next start.
                    dsa.Value = protectGraphForm.DockState.ToString();
                    rootNode.Attributes.Append(dsa);
                }
                dsa = doc.CreateAttribute(PortionAttributeName);
                if (protectGraphForm != null)
                {
                    // The portion of the side the graph form is docked on is saved. Any other
                    // state leaves the attribute value empty.
                    switch (protectGraphForm.DockState)
                    {
                        case DockState.DockLeft:
                        case DockState.DockLeftAutoHide:
                            dsa.Value = dockPanel.DockLeftPortion.ToString();
                            break;
                        case DockState.DockRight:
                        case DockState.DockRightAutoHide:
                            dsa.Value = dockPanel.DockRightPortion.ToString();
                            break;
                        case DockState.DockTop:
                        case DockState.DockTopAutoHide:
                            dsa.Value = dockPanel.DockTopPortion.ToString();
                            break;
                        case DockState.DockBottom:
                        case DockState.DockBottomAutoHide:
                            dsa.Value = dockPanel.DockBottomPortion.ToString();
                            break;
                    }
                }
                // When the state has no docked side, the fallback is 0.25.
                if (dsa.Value == string.Empty)
                {
                    dsa.Value = 0.25.ToString();
                }
                rootNode.Attributes.Append(dsa);
                dsa = doc.CreateAttribute(AHPortionAttributeName);
                if (protectGraphForm != null)
                {
                    dsa.Value = protectGraphForm.AutoHidePortion.ToString();
                }
                rootNode.Attributes.Append(dsa);
                doc.AppendChild(rootNode);
                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }
        /// <summary>
        /// Получить данные из своей очереди
        /// </summary>
        /// <param name="data">Данные для обработки</param>
        /// <param name="memreaderinfo">Информация для чтения данных</param>
        /// <param name="clientid">Идентификатор подписчика</param>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            var ct = Term.Config91;
            var address = 0;
            var isDataPorionneed = true;
            // Client ids from VectClientID upward carry vector packets. Each packet starts with a
            // 4-byte address, and its payload follows.
            if (clientid >= ProtectMeasuresForm2.VectClientID)
            {
                address = Utils.ByteArrayToInt(data, 0);
                var index = 0;
                // The first packet whose address matches is marked as arrived. If no address
                // matches, index stays 0 and the data is treated as the first packet.
                for (var i = 0; i < m_Adresses.Count; i++)
                {
                    if (m_Adresses[i] == address)
                    {
                        index = i;
                        m_GetFlag[i] = true;
                        break;
                    }
                }
                // The packet index is turned into the starting position in m_VectorData.
                index = CommFunc.GetPacketIndex(m_PacketSizes, index);
                // The payload after the 4-byte address is copied in. For example, 10 payload bytes
                // at offset 20 fill m_VectorData[20..29].
                for (var i = 4; i < data.Count; i++)
                {
                    m_VectorData[index + i - 4] = data[i];
                }
                // This is true only when every packet flag is set. The seed is true, so an empty
                // flag list also counts as complete.
                isDataPorionneed = m_GetFlag.Aggregate(true, (current, t) => current && t);
            }
            if (ct != null)
            {
                // A full round of vector packets is delivered once as a whole, and all flags are
                // cleared so the next round starts fresh.
                if (isDataPorionneed && clientid >= ProtectMeasuresForm2.VectClientID)
                {
                    for (var i = 0; i < m_GetFlag.Count; i++)
                    {
                        m_GetFlag[i] = false;
                    }
                    var resData = new List<byte>();
                    // The combined data begins with the address of the packet that arrived last,
                    // followed by the whole vector buffer.
                    resData.AddRange(Utils.ToByteArray(address));
                    resData.AddRange(m_VectorData);
                    if (protectMeasuresForm != null)
                    {
                        protectMeasuresForm.HandleData(ProtectMeasuresForm2.VectClientID, resData);
                    }
                    if (protectGraphForm != null)
                    {
                        protectGraphForm.Handle(resData);
                    }
                }
                else if (clientid == ProtectMeasuresForm2.OutsClientID && protectMeasuresForm != null)
                {
                    protectMeasuresForm.HandleData(clientid, data);
                }
            }
        }
        /// <summary>
        /// Обработать ошибку при получении своей очереди данных
        /// </summary>
        /// <param name="data">Данные для обработки</param>
        /// <param name="memreaderinfo">Информация для чтения данных</param>
        /// <param name="clientid">Идентификатор подписчика</param>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }
        /// <summary>
        /// Обработчик сообщений при закрытии формы
        /// </summary>
        /// <param name="sender">Объект, пославший сообщение</param>
        /// <param name="e">Аргументы события</param>
        private void ProtectsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // All memory reads of this form are removed first, so no data reaches the child forms
            // while they close.
            Term.MemoryReader.ExplicitRemove(this);
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
            if (protectGraphForm != null)
            {
                // HideOnClose is turned off so Close really closes the graph form instead of
                // hiding it.
                protectGraphForm.HideOnClose = false;
                ((Form)protectGraphForm).Close();
            }
            if (protectMeasuresForm != null)
            {
                ((Form)protectMeasuresForm).Close();
            }
        }
        /// <summary>
        /// Обработать полученные аналоговые измерения и токи нагрузки
        /// </summary>
        /// <param name="analoguedata">Аналоговые измерения</param>
        public void HandleMeasures(List<AnalogueData> analoguedata)
        {
            // The analogue measures are only passed on to the measures form. Nothing is done
            // before the form exists.
            if (protectMeasuresForm != null)
            {
                protectMeasuresForm.HandleAnalogueMeasures(analoguedata);
            }
        }
        /// <summary>
        /// Calculated measures are passed on to the measures form in the same way.
        /// </summary>
        public void HandleCalcMeasures(List<double> calcMeasures)
        {
            if (protectMeasuresForm != null)
            {
                protectMeasuresForm.HandleCalcMeasures(calcMeasures);
            }
        }
        /// <summary>
        /// Обработать полученные аналоговые измерения напряжения смещения
        /// </summary>
        /// <param name="analogueInputs">Аналоговые измерения ДПР</param>
        public void HandleAnalogueInputs(List<AnalogueInputData> analogueInputs)
        {
            // Analogue inputs are passed on to the measures form.
            if (protectMeasuresForm != null)
            {
                protectMeasuresForm.HandleAnalogueInputs(analogueInputs);
            }
        }
        /// <summary>
        /// Обработать полученные аналоговые защитные измерения
        /// </summary>
        /// <param name="protectMeasures">Защитные аналоговые измерения</param>
        public void HandleProtectMeasures(List<AnalogueInputData> protectMeasures)
        {
            // Protection measures are passed on to the measures form.
            if (protectMeasuresForm != null)
            {
                protectMeasuresForm.HandleProtectMeasures(protectMeasures);
            }
        }
        /// <summary>
        /// Redraws the settings view of the protection the measures form currently shows.
        /// </summary>
        public void UpdateSettingsView()
        {
            if (protectMeasuresForm != null)
            {
                protectMeasuresForm.UpdateSettingsView(protectMeasuresForm.CzgProtect);
            }
        }
        /// <summary>
        /// Обновить содержимое формы после изменения конфигурации терминала
        /// </summary>
        /// <param name="terminal">Терминал</param>
        /// <param name="newconfig">Конфигурация терминала</param>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            // This is a struct, so its fields can be set on the default value. It keeps the
            // selected protection index and base number while the configuration is replaced.
            var protectMeasures = default(ProtectMeasures);
            if (protectMeasuresForm != null)
            {
                protectMeasures.IndexProtect = protectMeasuresForm.SelectIndexProtect;
                protectMeasures.BaseNum = protectMeasuresForm.BaseNum;
                // The protection is cleared before the new configuration arrives, so the measures
                // form does not keep showing an object from the old configuration.
                protectMeasuresForm.CzgProtect = null;
            }
            // A configuration of another type becomes null here.
            var ct = newconfig as CzgConfig2;
            InitializeConfig(terminal, ct);
            if (protectMeasuresForm != null)
            {
                // The saved selection is applied again to the measures form under the new
                // configuration.
                UpdateProtect(protectMeasures);
            }
        }
        /// <summary>
        /// Инициализация начальных настроек
        /// </summary>
        /// <param name="terminal">Терминал</param>
        /// <param name="config">Конфигурация</param>
        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            if (protectGraphForm != null)
            {
                protectGraphForm.Terminal = terminal;
            }
            if (protectMeasuresForm != null)
            {
                protectMeasuresForm.Terminal = terminal;
                protectMeasuresForm.CzgConfig = config;

                // The form subscribes itself, with the value 2000, to analogue inputs, power and
                // protection measures. These arrive through the IAnMeasuresSubscriber methods.
                terminal.AnMeasuresManager.AddSubscriber(
                    this, MeasureType.AnalogueInputs, 2000);
                terminal.AnMeasuresManager.AddSubscriber(
                    this, MeasureType.Power, 2000);
                terminal.AnMeasuresManager.AddSubscriber(
                    this, MeasureType.ProtectMeasures, 2000);
            }
        }
        private void UpdateProtect(ProtectMeasures protectMeasures)
        {
            protectMeasuresForm.UpdateProtectMeasuresForm(protectMeasures);
        }
        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The measures form can block the context menu, for example while it is busy.
            if (protectMeasuresForm != null && !protectMeasuresForm.CanOpenContext)
            {
                e.Cancel = true;
            }
            // The check mark is computed again each time the menu opens, so it matches the graph
            // form's real visibility whatever CheckOnClick last set.
            toolStripMenuItemGraphForm.Checked = protectGraphForm != null
                && protectGraphForm.DockState != DockState.Hidden
                && protectGraphForm.DockState != DockState.Unknown;
        }
        private void toolStripMenuItemGraphForm_Click(object sender, EventArgs e)
        {
            if (protectGraphForm == null)
            {
                return;
            }
            // A hidden graph form is shown again at its previous position. One that was never
            // shown (Unknown) is docked at the bottom. A visible one is hidden.
            if (protectGraphForm.DockState == DockState.Hidden)
            {
                protectGraphForm.Show();
            }
            else if (protectGraphForm.DockState == DockState.Unknown)
            {
                protectGraphForm.Show(dockPanel, DockState.DockBottom);
            }
            else
            {
                protectGraphForm.Hide();
            }
        }
        #endregion Методы
    }
}
