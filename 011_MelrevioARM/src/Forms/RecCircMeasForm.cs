/*
 * A dockable form with one receiver-block panel for each block in the CZG configuration that has a
 * ReceptBlockNumber above zero; the panels are laid out side by side. Assigning Term, or a later
 * UpdateConfig, rebuilds the panels and subscribes the form to the terminal's memory reader. The
 * subscription covers memory-map entry 22 and is repeated at Settings.Default.MeasurePeriod. Each
 * packet the reader delivers reaches ISubscriber.Handle, which decodes one 4-byte value per panel.
 * Form settings are read from an XML file in the profile directory during construction and written
 * back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.Properties;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.ARMLib.Debug;
using Melrevio.UUtils;
using System.Drawing;

namespace Melrevio.ARM.Forms
{
    ///<summary>
    /// <para xml:lang="ru">
    /// Форма приемо-передающих цепей
    /// </para>
    /// <para xml:lang="en">Transfer receiving circuits form</para>
    ///</summary>
    [ToolboxItem(false)]
    public partial class RecCircMeasForm : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
    {
        // Имя файла для хранения настроек
        private const string SettingsFileName = "RecCircuitsForm.xml";

        // Корневой тег в настройках
        private const string RootTagName = "RecCircuitsForm";

        // Список Блоков
        private readonly List<ReceptBlockPanel> Blocks = new List<ReceptBlockPanel>();

        /// <summary>
        /// Memory block the form subscribes to; its Address is compared with the first word of
        /// every incoming packet.
        /// </summary>
        LZGMemoryBlock m_lzgMemoryBlockInRec = null;

        Terminal _Term;

        Font m_UserFont = null;

        /// <summary>
        /// <para xml:lang="ru">
        /// Шрифт пользователя
        /// </para>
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
                this.Font = value;
            }
        }

        /// <summary>
        /// Built in the constructor from the profile directory and SettingsFileName.
        /// </summary>
        private string m_FormSettingsFileName = string.Empty;

        /// <summary>
        /// <para xml:lang="ru">
        /// Имя файла с параметрами формы
        /// </para>
        /// <para xml:lang="en">Form's parameters file name</para>
        /// </summary>
        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }


        public Terminal Term
        {
            get { return _Term; }
            set
            {
                // Only a different, non-null terminal triggers a rebuild; assigning null keeps the
                // current panels and subscription.
                if (_Term != value)
                {
                    _Term = value;
                    if (_Term != null)
                    {
                        InitializeConfig(_Term, _Term.Config81);
                    }
                 }
            }
        }

        public RecCircMeasForm(string settingsprofile)
        {
            // With profile "prof" on Windows, the settings path becomes prof\RecCircuitsForm.xml.
            InitializeComponent();

            // Подготавливаем имя файла с параметрами приемно-передающих цепей
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;

            // Считываем параметры
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

            InitializeForm();

            // Tab caption taken from the application resources.
            TabText = global::Melrevio.ARM.Properties.Resources.RecCircMeasForm_RecCircMeasForm_Приемные_цепи;
        }

        #region Implementation of ISettingsSupport

        /// <summary>
        /// A missing file is not an error: the form keeps its defaults.
        /// </summary>
        void ISettingsSupport.LoadSettings(string fileName)
        {
            // Проверяем наличие файла с параметрами формы
            if (!File.Exists(fileName)) 
            { 
                return; 
            }

            // Создаем XML-документ
            var doc = new XmlDocument();
            // With no resolver, external entities and DTD references in the file are not fetched.
            doc.XmlResolver = null;

            // Load failures are shown to the user instead of being thrown out of the constructor.
            try
            {
                // Загружаем XML в документ
                doc.Load(fileName);

                // Читаем данные из корневого элемента
                XmlElement root = doc.DocumentElement;
            }
                // Ошибка загрузки XML
            catch (Exception exc)
            {
                // Показываем сообщения об ошибках
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, exc);
            }
        }

        /// <summary>
        /// Writes an XML declaration and an empty root element named RootTagName, overwriting the
        /// file; failures are reported to the user.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName)
        {
            // Создаем XML-документ
            var doc = new XmlDocument();

            try
            {
                // XML Declaration                
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

                // Создаем корневой элемент
                var root = doc.CreateElement(RootTagName);

                doc.AppendChild(root);

                // Save document
                doc.Save(fileName);
            }
                // Ошибка при сохранении параметров
            catch (Exception exc)
            {
                // Показываем ошибку
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, exc);
            }
        }

        #endregion
 
        void InitializeForm()
        {

        }

        /// <summary>
        /// Packet layout: bytes 0–3 hold the block address, followed by one 4-byte value for each
        /// panel in Blocks order. For example, with three panels, the values sit at bytes 4–7, 8–11
        /// and 12–15. A packet whose address differs from m_lzgMemoryBlockInRec is ignored.
        /// </summary>
        void Handle_4_0_0_0(CZGConfig czgConfig, List<Byte> data)
        {
            try
            {
                int index = 0;
                uint rpn = Utils.ByteArrayToUInt(data, index);
                index += 4;
                if (rpn == m_lzgMemoryBlockInRec.Address)
                {
                    foreach (var receptBlockPanel in Blocks)
                    {
                        // Each value goes to the panel at position ReceptBlockNumber − 1, which
                        // need not be the panel being iterated, so panel numbers must match list
                        // positions. A short packet, an out-of-range number or a panel that is not
                        // a SignalsPanel1 ends up in the catch and is logged at Error level.
                        uint value = Utils.ByteArrayToUInt(data, index);
                        index += 4;
                        ((SignalsPanel1)Blocks[receptBlockPanel.CZGBlock.ReceptBlockNumber - 1]).SetValues(value, 0);
                    }
                }
            }
            catch (Exception exc)
            {
                DebugManager.AppendDebugMessageWithLevel(Melrevio.ARM.Properties.Resources.RecCircMeasForm_ErrorProcessingtheReceiverUnitsData, exc, DebugLevel.Error);
            }
        }

        #region ISubscriber Members

        // Обновить данные
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {      
            // Packets are decoded only while the terminal's Config81 is a CZGConfig.
            CZGConfig config = _Term.Config81 as CZGConfig;
            if (config != null)
            { 
                Handle_4_0_0_0(config, data);
            }
        }

        // Получена ошибка
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid) 
        { 
        }

        #endregion

#region Events

        /// <summary>
        /// Closing the form writes the settings file.
        /// </summary>
        private void RecCircMeasForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Сохраняем настройки приемно-передающих цепей
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

#endregion

        #region ITerminalSupport Members

        /// <summary>
        /// Removes the subscription built from the current memory block and measure period, then
        /// InitializeConfig subscribes again for the new configuration.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            // Проверяем, что терминал существует
            if (terminal != null)
            {
                int measureperiod = Settings.Default.MeasurePeriod;

                m_lzgMemoryBlockInRec = _Term.MemMapManager[22];
                
                _Term.MemoryReader.Remove(new MemReaderInfo(m_lzgMemoryBlockInRec.Address, m_lzgMemoryBlockInRec.Size, measureperiod), this);

                InitializeConfig(terminal, newconfig as CZGConfig);
            }
        }

        /// <summary>
        /// Инициализация конфигурации
        /// </summary>
        void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            // A null or non-CZG configuration leaves the panels and subscription unchanged.
            if (config == null) 
                return;

            int measureperiod = Settings.Default.MeasurePeriod;

            // Decrementing i after a removal keeps the next control, which has shifted down one
            // index, from being skipped.
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is ReceptBlockPanel)
                {
                    Controls.Remove(Controls[i]);
                    i--;
                }
            }

            Blocks.Clear();

            // Panels are placed left to right: with widths 100 and 120 they sit at x = 0 and x =
            // 100, and maxWidth ends at 220.
            int maxWidth = 0;
            foreach (ReceptBlockPanel block in from t in config.BlockList
                                               where t.ReceptBlockNumber > 0
                                               select new ReceptBlockPanel(t))
            {
                Controls.Add(block);
                Blocks.Add(block);
                block.Location = new Point(maxWidth, 0);
                maxWidth += block.Width;
            }

            m_lzgMemoryBlockInRec = terminal.MemMapManager[22];
            // Registers this form to receive the block's bytes every measure period through
            // ISubscriber.Handle.
            terminal.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockInRec.Address, m_lzgMemoryBlockInRec.Size, measureperiod), this);

        }
        #endregion
    }
}
