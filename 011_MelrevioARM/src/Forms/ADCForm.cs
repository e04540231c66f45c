/*
 * Shows amplitude and angle for up to 96 channels in two 48-row tables, decoded from a memory
 * block that a terminal's memory reader delivers to this form. Assigning Term or calling
 * UpdateConfig runs InitializeConfig, which takes memory map entry 24, subscribes the form to the
 * reader, makes channel 0 the base channel and hides the second table's group when no real chain
 * uses an ADC block above 1. Each delivery goes through ISubscriber.Handle to Handle_4_0_0_0,
 * which writes amplitudes and angles and then rewrites the angles relative to the base channel.
 * m_BaseChannel is shared by the right-click handler, the data handler and the owner-draw
 * handlers. Column and group widths are loaded from XML in the constructor and saved when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using NLog;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.UUtils;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.ARM.Classes;
using Melrevio.ARM.Properties;
using Melrevio.CzgServices;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;

namespace Melrevio.ARM.Forms
{
    /// <summary>
    /// ‘орма дл€ просмотра данных с выборки аналогичных величин
    /// </summary>
    public sealed class ADCForm : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
    {
        /// <summary>
        /// ѕути в файлу, содержащему настройки формы (по умолчанию)
        /// </summary>
        private const string SettingsFileName = "ADCForm.xml";

        /// <summary>
        /// «аголовок XML узла с настройками формы
        /// </summary>
        private const string RootTagName = "ADCForm";

        /// <summary>
        /// ƒалее идут константы, определ€ющие индексы каждой из отображаемых колонок в 
        /// элементах управлени€ ListView
        /// </summary>
        private const int ColumnNoIndex = 0;
        /// <summary>
        /// The order must match the AddRange order in InitializeComponent (number, amplitude,
        /// angle), because Handle_4_0_0_0 writes SubItems by these indexes.
        /// </summary>
        private const int ColumnAbsValueIndex = 1;
        private const int ColumnAngleIndex = 2;

        /// <summary>
        /// “еги, определ€ющие настройки положени€ и ширины граф в элементах ListView
        /// </summary>
        private const string ADCViewTagName = "ADCView";
        /// <summary>
        /// These attributes belong to elements named ADCView1 and ADCView2, built from
        /// ADCViewTagName plus the 1-based table index. LoadSettings reads them and SaveSettings
        /// writes them.
        /// </summary>
        private const string ADCGroupWidthAttributeName = "ADCGroupWidth";
        private const string ColumnNoWidthAttributeName = "ColumnNoWidth";
        private const string ColumnAbsValueWidthAttributeName = "ColumnAbsValueWidth";
        private const string ColumnAngleWidthAttributeName = "ColumnAngleWidth";


        /// <summary>
        /// ћаксимальное количество виртуальных каналов цепей в блоке
        /// </summary>
        private const int MaxADCChanellCoount = 48;

        /// <summary>
        /// ћ“ќ в Ћ«√ с данными о выборке аналогичных величин
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockADC;

        /// <summary>
        /// Designer controls created in InitializeComponent. InitializeForm then adds the two list
        /// views and the two group boxes to m_Grids and m_Groups in the same order, so index 0
        /// always means the first table and its group.
        /// </summary>
        private IContainer components;
        private GroupBox groupBoxADC1;
        private Splitter splitter1;
        private GroupBox groupBoxADC2;
        private ListView listViewADC2;
        private ColumnHeader columnNo2;
        private ColumnHeader columnAbsValue2;
        private ColumnHeader columnAngle2;
        private ListView listViewADC1;
        private ColumnHeader columnNo1;
        private ColumnHeader columnAbsValue1;
        private ColumnHeader columnAngle1;

        #region properties

        /// <summary>
        /// Таблицы значений выборки
        /// </summary>
        private readonly List<ListView> m_Grids = new List<ListView>();
       
        /// <summary>
        /// GroupBox дл€ таблиц значений выборки
        /// </summary>
        private readonly List<GroupBox> m_Groups = new List<GroupBox>();
        
        /// <summary>
        /// Количество знаков после запятой в выводимых значениях
        /// </summary>
        private int Digits = 3;

        /// <summary>
        /// Ѕазовый канал, относительно которого будет идти отсчет углов 
        /// дл€ отображаемых величин
        /// </summary>
        private int m_BaseChannel = -1;

        /// <summary>
        /// Ўрифт самой формы
        /// </summary>
        private Font m_UserFont;

        /// <summary>
        /// Ўрифт элементов формы
        /// </summary>
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                // The value also goes to the form's Font, so child controls that inherit their
                // font from the form change with it.
                m_UserFont = value;
                Font = value;
            }
        }

        /// <summary>
        /// ѕуть к файлу настроек формы
        /// </summary>
        private string m_FormSettingsFileName = String.Empty;

        /// <summary>
        /// ѕуть к файлу настроек формы
        /// </summary>
        public string FormSettingsFileName
        {
            // The constructor sets this to the profile folder plus ADCForm.xml. The same path is
            // used to load settings at construction and to save them on FormClosing.
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        /// <summary>
        /// Terminal that delivers memory data to this form. Handle reads its Config81, and
        /// Handle_4_0_0_0 uses its Config to scale amplitudes.
        /// </summary>
        private Terminal _Term;
        public Terminal Term
        {
            get { return _Term; }
            set
            {
                if (_Term != value)
                {
                    // ExplicitRemove is called on the old terminal's reader with this form before
                    // the new terminal is stored, so the form stays subscribed to at most the
                    // reader set up here.
                    if (_Term != null)
                        _Term.MemoryReader.ExplicitRemove(this);

                    _Term = value;

                    if (_Term != null)
                    {
                        // Reassigning the same terminal does nothing, and setting null drops the
                        // existing memory subscription.
                        InitializeConfig(_Term, _Term.Config81);
                    }
                }
            }
        }

        #endregion 

        #region методы
        /// <summary>
        /// The order matters. InitializeComponent creates the controls, InitializeForm fills
        /// m_Grids, m_Groups and the rows, and LoadSettings loops over m_Grids.Count. If settings
        /// were loaded before InitializeForm, that loop would run zero times and no saved width
        /// would be applied.
        /// </summary>
        public ADCForm(string settingsprofile)
        {
            InitializeComponent();

            // For example, a profile of "cfg" gives "cfg\ADCForm.xml" on Windows.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;

            InitializeForm();

            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

            // The docking tab caption takes the form caption that InitializeComponent applies from
            // resources.
            TabText = Text;
        }

        /// <summary>
        /// ƒополнительна€ ветка конструктора 
        /// </summary>
        private void InitializeForm()
        {
            // Digits is read before the rows are created because the placeholder amplitudes use
            // it. With Digits 3 the format is "{0:F3}" and the cell shows 0.000 in the current
            // culture.
            Digits = Settings.Default.Digits;
            m_Grids.Add(listViewADC1);
            m_Grids.Add(listViewADC2);

            m_Groups.Add(groupBoxADC1);
            m_Groups.Add(groupBoxADC2);

            // Each table gets 48 rows labelled 1 to 48, each with an amplitude and an angle
            // placeholder. Handle_4_0_0_0, the mouse handler and the draw handlers index Items
            // directly, so these rows must exist before any data or click arrives.
            foreach (ListView grid in m_Grids)
            {
                for (int i = 0; i < MaxADCChanellCoount; i++)
                {
                    ListViewItem li = grid.Items.Add((i + 1).ToString());
                    li.SubItems.Add(String.Format("{0:F" + Digits + "}", 0.0));
                    li.SubItems.Add(String.Format("{0:F1}", 0.0));
                }
            }
        }

        /// <summary>
        /// ќбработка 4 блока 0 записи Ћ«√, в котором хран€тс€ данные выборки аналогичных величин
        /// </summary>
        private void Handle_4_0_0_0(CZGConfig czgConfig, List<byte> data)
        {
            // Any exception while parsing or formatting is logged at Error level. Rows already
            // written keep their new text, and the rest keep their previous text.
            try
            {
                int offset = 0;
                // Frame layout: a 4-byte start address, then 4 bytes per channel holding two
                // 16-bit values X and Y.
                uint startAdr = Utils.ByteArrayToUInt(data, offset);
                offset += 4;

                // A frame whose start address differs from the block chosen in InitializeConfig is
                // ignored, and the tables are left unchanged.
                if (startAdr == m_lzgMemoryBlockADC.Address)
                {
                    ADC_XY value = new ADC_XY(0, 0); 
                    // With two tables this reads 96 channel pairs, so 4 + 96 * 4 = 388 bytes.
                    // Channel i goes to table i / 48 and row i % 48. For example, i = 50 lands in
                    // the second table at row index 2, which is labelled 3.
                    for (int i = 0; i < MaxADCChanellCoount*m_Grids.Count; i++)
                    {
                        // Casting to short makes the raw values signed, so a raw 65535 becomes -1.
                        value = new ADC_XY((short)Utils.ByteArrayToUShort(data, offset),
                                           (short)Utils.ByteArrayToUShort(data, offset + 2));
                        offset += 4;
                        // Amplitude and angle are computed from X and Y by the Common.Common
                        // helpers. Only the amplitude is multiplied by CommFunc.Ka(Term.Config);
                        // the angle is shown as is, with one decimal.
                        double absValue = Common.Common.GetAmplitude(value.X, value.Y);
                        double angle = Common.Common.GetAngleAmplitude(value.X, value.Y);

                        m_Grids[i / MaxADCChanellCoount].Items[i % MaxADCChanellCoount].SubItems[ColumnAbsValueIndex].Text 
                            = String.Format("{0:F" + Digits + "}", absValue * CommFunc.Ka(Term.Config));
                        m_Grids[i / MaxADCChanellCoount].Items[i % MaxADCChanellCoount].SubItems[ColumnAngleIndex].Text
                            = String.Format("{0:F1}", angle);

                    }

                    //не надо пересчитывать углы если € не выделил элемент
                    if (m_BaseChannel >= 0)
                    {
                        //вычисление дл€ каждого последующего угла дельты относительно базового угла
                        double baseAngle = Convert.ToDouble(m_Grids[m_BaseChannel / MaxADCChanellCoount]
                            .Items[m_BaseChannel % MaxADCChanellCoount].SubItems[ColumnAngleIndex].Text);

                        for (int i = 0; i < m_Grids.Count*MaxADCChanellCoount; i++)
                        {
                            //не использую готовое поле ok так как оно строчное а мне проще сравнить с нулем амплитуду
                            double absValue = Convert.ToDouble(m_Grids[i / MaxADCChanellCoount]
                                .Items[i%MaxADCChanellCoount].SubItems[ColumnAbsValueIndex].Text);

                            double newAngle = 0.0;
                            // A row whose amplitude text parses to zero gets an angle of 0.0
                            // instead of a relative value.
                            if (absValue != 0)
                            {
                                newAngle = Convert.ToDouble(m_Grids[i / MaxADCChanellCoount]
                                    .Items[i % MaxADCChanellCoount].SubItems[ColumnAngleIndex].Text);
                                newAngle -= baseAngle;

                                // The difference is folded back by one turn. For example, an angle
                                // of 170 with base -30 gives 200, which becomes -160; an angle of
                                // -170 with base 30 gives -200, which becomes 160.
                                if (newAngle > 180)
                                    newAngle -= 360;
                                else if (newAngle < -180)
                                    newAngle += 360;
                            }

                            m_Grids[i / MaxADCChanellCoount].Items[i % MaxADCChanellCoount].SubItems[ColumnAngleIndex].Text
                                = String.Format("{0:F1}", newAngle);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // The message comes from resources and is logged together with the exception.
                DebugManager.AppendDebugMessageWithLevel(Melrevio.ARM.Properties.Resources.ADCForm2_ErrorProcessingADCData, e, DebugLevel.Error);
            }
        }
        #endregion


        #region методы интерфейса ISettingsSupport

        void ISettingsSupport.LoadSettings(string fileName)
        {

            XmlDocument fileXml = new XmlDocument();

            // If the file is missing, the method returns silently and the designer widths stay in
            // place.
            if (!File.Exists(fileName))
            {
                return;
            }
            try
            {
                fileXml.Load(fileName);

                XmlElement root = fileXml.DocumentElement;

                if (root != null)
                {
                    for (int i = 0; i < m_Grids.Count; i++)
                    {
                        // Only the first element named ADCView1 or ADCView2 anywhere under the
                        // root is used. XmlNodeList's indexer returns null when there is no match,
                        // so a missing element leaves that table untouched.
                        XmlNode node = root.GetElementsByTagName(ADCViewTagName + (i + 1))[0];

                        if ((node != null) && node.Attributes != null)
                        {
                            if (node.Attributes.GetNamedItem(ADCGroupWidthAttributeName) != null)
                            {
                                // Each width is applied only if its attribute is present. A
                                // non-numeric value makes Convert.ToInt32 throw, which shows the
                                // error and skips every remaining attribute and table.
                                m_Groups[i].Width =
                                    Convert.ToInt32(node.Attributes.GetNamedItem(ADCGroupWidthAttributeName).Value);
                            }

                            if (node.Attributes.GetNamedItem(ColumnNoWidthAttributeName) != null)
                            {
                                m_Grids[i].Columns[ColumnNoIndex].Width =
                                    Convert.ToInt32(node.Attributes.GetNamedItem(ColumnNoWidthAttributeName).Value);
                            }

                            if (node.Attributes.GetNamedItem(ColumnAbsValueWidthAttributeName) != null)
                            {
                                m_Grids[i].Columns[ColumnAbsValueIndex].Width =
                                    Convert.ToInt32(node.Attributes.GetNamedItem(ColumnAbsValueWidthAttributeName).Value);
                            }

                            if (node.Attributes.GetNamedItem(ColumnAngleWidthAttributeName) != null)
                            {
                                m_Grids[i].Columns[ColumnAngleIndex].Width =
                                    Convert.ToInt32(node.Attributes.GetNamedItem(ColumnAngleWidthAttributeName).Value);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Load failures are shown to the user instead of being rethrown, so construction
                // still completes.
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }

        }

        void ISettingsSupport.SaveSettings(string fileName)
        {
            // A new document is built from scratch and saved over the file, so any other content
            // in that file is lost.
            XmlDocument fileXml = new XmlDocument();

            try
            {
                fileXml.AppendChild(fileXml.CreateXmlDeclaration("1.0", "UTF-8", null));

                XmlElement root = fileXml.CreateElement(RootTagName);

                for (int i = 0; i < m_Grids.Count; i++)
                {
                    // One element per table, ADCView1 and ADCView2, each with the four width
                    // attributes that LoadSettings reads back.
                    XmlNode node = fileXml.CreateElement(ADCViewTagName + (i + 1));

                    XmlAttribute attribute = fileXml.CreateAttribute(ADCGroupWidthAttributeName);
                    attribute.Value = m_Groups[i].Width.ToString();

                    if (node.Attributes != null) node.Attributes.Append(attribute);

                    attribute = fileXml.CreateAttribute(ColumnNoWidthAttributeName);
                    attribute.Value = m_Grids[i].Columns[ColumnNoIndex].Width.ToString();

                    if (node.Attributes != null) node.Attributes.Append(attribute);

                    attribute = fileXml.CreateAttribute(ColumnAbsValueWidthAttributeName);
                    attribute.Value = m_Grids[i].Columns[ColumnAbsValueIndex].Width.ToString();

                    if (node.Attributes != null) node.Attributes.Append(attribute);

                    attribute = fileXml.CreateAttribute(ColumnAngleWidthAttributeName);
                    attribute.Value = m_Grids[i].Columns[ColumnAngleIndex].Width.ToString();

                    if (node.Attributes != null) node.Attributes.Append(attribute);

                    root.AppendChild(node);
                }
                
                // The root is attached only after all table elements are added, and it follows the
                // XML declaration.
                fileXml.AppendChild(root);

                fileXml.Save(fileName);
            }
            catch (Exception ex)
            {
                // Save failures are shown to the user, and the form still closes.
                Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }

        }

        #endregion

        #region методы интерфейса ISubscriber

        /// <summary>
        /// ќбрабатывает данные памяти
        /// </summary>
        /// <param name="data">пам€ть</param>
        /// <param name="memreaderinfo">информаци€ о ридере, которому подписалс€ текущий подписчик</param>
        /// <param name="clientid">клиент</param>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            //данные (блок4), содержащие информацию о выборе аналогичных величин
            CZGConfig czgConfig = _Term.Config81; if( czgConfig != null ) Handle_4_0_0_0( czgConfig, data );
        }

        /// <summary>
        /// ќбработать в случае прихода в подписчк, вместо пам€ти, ошибки
        /// </summary>
        /// <param name="data">им€ ошибки</param>
        /// <param name="memreaderinfo">информаци€ о ридере, которому подписалс€ текущий подписчик</param>
        /// <param name="clientid">подписчик</param>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        #endregion

        #region обработчики событий

        /// <summary>
        /// ѕри закрытии формы
        /// </summary>
        private void ADCForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

        /// <summary>
        /// ѕри клике по ListViewItem
        /// </summary>
        private void listViewADC1_MouseDown(object sender, MouseEventArgs e)
        {
            // Both list views send their MouseDown here. Only a right click that hits a row
            // changes the base channel; other clicks do nothing.
            ListView listView = sender as ListView;

            if ((listView != null) && (e.Button == MouseButtons.Right))
            {
                ListViewItem outputItem = listView.GetItemAt(e.X, e.Y);

                if (outputItem != null)
                {
                    // The previous base row gets the list view's own colours back before a new
                    // base row is chosen.
                    if (m_BaseChannel >= 0)
                    {
                        m_Grids[m_BaseChannel / MaxADCChanellCoount]
                            .Items[m_BaseChannel % MaxADCChanellCoount]
                            .BackColor = listView.BackColor;
                        m_Grids[m_BaseChannel / MaxADCChanellCoount]
                            .Items[m_BaseChannel % MaxADCChanellCoount]
                            .ForeColor = listView.ForeColor;
                    }

                    // Global channel index: row 5 of the second table gives 5 + 1 * 48 = 53, which
                    // is the same index Handle_4_0_0_0 uses.
                    int currIndex = outputItem.Index + 
                        m_Grids.IndexOf(listView) * MaxADCChanellCoount;

                    //если что-то попабно выбрано по второму разу, то выбора нет больше
                    if (currIndex == m_BaseChannel)
                    {
                        // Right-clicking the current base row again clears the base, so later
                        // frames show absolute angles.
                        m_BaseChannel = -1;
                    }
                    else
                    {
                        m_BaseChannel = currIndex;
                        // The base row is marked red with yellow text, matching what the
                        // owner-draw handlers paint.
                        if (m_BaseChannel >= 0)
                        {
                            m_Grids[m_BaseChannel/MaxADCChanellCoount]
                                .Items[m_BaseChannel % MaxADCChanellCoount]
                                .BackColor = Color.Red;
                            m_Grids[m_BaseChannel / MaxADCChanellCoount]
                                .Items[m_BaseChannel % MaxADCChanellCoount]
                                .ForeColor = Color.Yellow;
                        }
                    }

                }
            }
        }

        #endregion

        #region методы интерфейса ITerminalSupport

        /// <summary>
        /// ¬ызывает метод обновлени§ конфигурации у класса
        /// </summary>
        /// <param name="terminal">конфигурируемый терминал</param>
        /// <param name="newconfig">дл€ какой конфигурации нужно обновл€тьс€</param>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            // A null terminal is ignored. Otherwise the subscription is removed from the reader of
            // the stored _Term, and InitializeConfig subscribes on the terminal passed in; _Term
            // itself is not reassigned here. If newconfig is not a CZGConfig, the cast gives null
            // and no new subscription is made.
            if (terminal != null)
            {
                _Term.MemoryReader.ExplicitRemove(this);
                InitializeConfig(terminal, newconfig as CZGConfig);
            }
        }

        /// <summary>
        /// ѕереопределэні инициализации конфигурации
        /// </summary>
        private void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            // With a null config nothing happens: no subscription is made and m_lzgMemoryBlockADC
            // keeps its previous value.
            if (config != null)
            {
                //ћ“ќ в Ћ«√ с данными о выборке аналогичных величин
                m_lzgMemoryBlockADC = terminal.MemMapManager[24];

                // The poll period comes from application settings. The read length is twice the
                // block Size, and the form subscribes with client id 0.
                int measurePeriod = Settings.Default.MeasurePeriod;
                terminal.MemoryReader.Add(new MemReaderInfo(
                    m_lzgMemoryBlockADC.Address, 
                    m_lzgMemoryBlockADC.Size * 2,
                    measurePeriod,
                    null), 
                    this,
                    0);

                //дл€ вышееуказанного блока нужно вручную указать период опроса 

                //сделать первую группбокс выделенным чтобы значени€ не плавали
                if (listViewADC1.Items.Count > 0)
                {
                    // This simulates a right click one pixel inside the first row so that
                    // listViewADC1_MouseDown makes channel 0 the base and paints it. If channel 0
                    // is already the base, for example on a second call, the same click toggles it
                    // off and m_BaseChannel becomes -1.
                    Rectangle rect = listViewADC1.GetItemRect(0);
                    listViewADC1_MouseDown(listViewADC1, 
                        new MouseEventArgs(
                            MouseButtons.Right, 
                            1, 
                            rect.X + 1, 
                            rect.Y + 1, 
                            0));
                }
            
                // The highest ADCBlock among real chains decides whether the second group is
                // shown. Blocks 1 and 2 give 2, so the group is visible; only block 1, or no real
                // chain, gives at most 1 and hides it. Handle_4_0_0_0 still fills both tables
                // either way.
                int moreChaId = 0;
                foreach (CZGChain chain in config.ChainList)
                {
                    if (chain.ChainType == CZGChainType.Real)
                    {
                        CZGRealChain realChain = chain as CZGRealChain;

                        if (realChain.ADCBlock > moreChaId)
                            moreChaId = realChain.ADCBlock;
                    }
                }
                //не отображать дополнительный блок ¬ывода есил его нет ни в конфигурации
                if (moreChaId <= 1)
                    groupBoxADC2.Visible=false;
                else
                    groupBoxADC2.Visible=true;
            }
        }

        #endregion

        //далее идут стандартные обработчики событий дл€ отрисовки 
        //элементов контрола ListView
        private void listViewADC1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Column headers are left to the standard drawing.
            e.DrawDefault = true;
        }

        private void listViewADC1_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Standard drawing is used for every row except the base row while the base is in the
            // first table (index below 48). With no base (-1), every row index differs from -1, so
            // every row uses standard drawing.
            if (  !(m_BaseChannel < MaxADCChanellCoount) || 
                  (e.Item.Index != m_BaseChannel)  )
            {
                  e.DrawDefault = true;
            }
        }

        private void listViewADC1_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // An item index outside this table falls back to standard drawing.
            if ((e.ItemIndex < 0) || (e.ItemIndex >=listViewADC1.Items.Count))
            {
                e.DrawDefault = true;
                return;
            }

            // Selected cells are painted blue with white text. Other cells get only their text,
            // drawn in the subitem's ForeColor; the brush is disposed after each cell.
            if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, Brushes.White, e.Bounds.X, e.Bounds.Y);
            }
            else
            {
                using (Brush brush = new SolidBrush(e.SubItem.ForeColor))
                {
                    e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, brush, e.Bounds.X, e.Bounds.Y);
                }
            }

            // The base row is painted last, so its red background and yellow text cover the blue
            // selection colour.
            if ((m_BaseChannel < MaxADCChanellCoount) && 
                (e.Item.Index == m_BaseChannel))
            {
                e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, Brushes.Yellow, e.Bounds.X, e.Bounds.Y);
            }
        }

        private void listViewADC2_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void listViewADC2_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Base rows in the second table have global indexes from 48 up. For example, base 53
            // maps to row 53 - 48 = 5 here. While the base is below 48, every row in this table
            // uses standard drawing.
            if ((m_BaseChannel < MaxADCChanellCoount) ||
                (e.Item.Index != (m_BaseChannel - MaxADCChanellCoount)))
            {
                e.DrawDefault = true;
            }
        }

        private void listViewADC2_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if ((e.ItemIndex < 0) || (e.ItemIndex >= listViewADC2.Items.Count))
            {
                e.DrawDefault = true;
                return;
            }

            if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, Brushes.White, e.Bounds.X, e.Bounds.Y);
            }
            else
            {
                using (Brush brush = new SolidBrush(e.SubItem.ForeColor))
                {
                    e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, brush, e.Bounds.X, e.Bounds.Y);
                }
            }

            // This paints the base row only when the base lies in the second table, using the same
            // red and yellow as the first table and the mouse handler.
            if ((m_BaseChannel >= MaxADCChanellCoount) && 
                (e.Item.Index == (m_BaseChannel - MaxADCChanellCoount)))
            {
                e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, Brushes.Yellow, e.Bounds.X, e.Bounds.Y);
            }
        }

        /// <summary>
        /// The designer components container is disposed only when disposing is true; the base form
        /// handles the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. Both list views use Details view with owner drawing and full-row
        /// selection, and both send MouseDown to listViewADC1_MouseDown. Sizes and captions come
        /// from the form's resources, and settings loaded later in the constructor can override the
        /// widths.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ADCForm));
            this.groupBoxADC1 = new GroupBox();
            this.listViewADC1 = new ListView();
            this.columnNo1 = new ColumnHeader();
            this.columnAbsValue1 = new ColumnHeader();
            this.columnAngle1 = new ColumnHeader();
            this.splitter1 = new Splitter();
            this.groupBoxADC2 = new GroupBox();
            this.listViewADC2 = new ListView();
            this.columnNo2 = new ColumnHeader();
            this.columnAbsValue2 = new ColumnHeader();
            this.columnAngle2 = new ColumnHeader();
            this.groupBoxADC1.SuspendLayout();
            this.groupBoxADC2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxADC1
            // 
            this.groupBoxADC1.Controls.Add(this.listViewADC1);
            resources.ApplyResources(this.groupBoxADC1, "groupBoxADC1");
            this.groupBoxADC1.Name = "groupBoxADC1";
            this.groupBoxADC1.TabStop = false;
            // 
            // listViewADC1
            // 
            this.listViewADC1.Columns.AddRange(new ColumnHeader[] {
            this.columnNo1,
            this.columnAbsValue1,
            this.columnAngle1});
            resources.ApplyResources(this.listViewADC1, "listViewADC1");
            this.listViewADC1.FullRowSelect = true;
            this.listViewADC1.GridLines = true;
            this.listViewADC1.HideSelection = false;
            this.listViewADC1.Name = "listViewADC1";
            this.listViewADC1.OwnerDraw = true;
            this.listViewADC1.UseCompatibleStateImageBehavior = false;
            this.listViewADC1.View = View.Details;
            this.listViewADC1.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(this.listViewADC1_DrawColumnHeader);
            this.listViewADC1.DrawItem += new DrawListViewItemEventHandler(this.listViewADC1_DrawItem);
            this.listViewADC1.DrawSubItem += new DrawListViewSubItemEventHandler(this.listViewADC1_DrawSubItem);
            this.listViewADC1.MouseDown += new MouseEventHandler(this.listViewADC1_MouseDown);
            // 
            // columnNo1
            // 
            resources.ApplyResources(this.columnNo1, "columnNo1");
            // 
            // columnAbsValue1
            // 
            resources.ApplyResources(this.columnAbsValue1, "columnAbsValue1");
            // 
            // columnAngle1
            // 
            resources.ApplyResources(this.columnAngle1, "columnAngle1");
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // groupBoxADC2
            // 
            this.groupBoxADC2.Controls.Add(this.listViewADC2);
            resources.ApplyResources(this.groupBoxADC2, "groupBoxADC2");
            this.groupBoxADC2.Name = "groupBoxADC2";
            this.groupBoxADC2.TabStop = false;
            // 
            // listViewADC2
            // 
            this.listViewADC2.Columns.AddRange(new ColumnHeader[] {
            this.columnNo2,
            this.columnAbsValue2,
            this.columnAngle2});
            resources.ApplyResources(this.listViewADC2, "listViewADC2");
            this.listViewADC2.FullRowSelect = true;
            this.listViewADC2.GridLines = true;
            this.listViewADC2.HideSelection = false;
            this.listViewADC2.Name = "listViewADC2";
            this.listViewADC2.OwnerDraw = true;
            this.listViewADC2.UseCompatibleStateImageBehavior = false;
            this.listViewADC2.View = View.Details;
            this.listViewADC2.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(this.listViewADC2_DrawColumnHeader);
            this.listViewADC2.DrawItem += new DrawListViewItemEventHandler(this.listViewADC2_DrawItem);
            this.listViewADC2.DrawSubItem += new DrawListViewSubItemEventHandler(this.listViewADC2_DrawSubItem);
            this.listViewADC2.MouseDown += new MouseEventHandler(this.listViewADC1_MouseDown);
            // 
            // columnNo2
            // 
            resources.ApplyResources(this.columnNo2, "columnNo2");
            // 
            // columnAbsValue2
            // 
            resources.ApplyResources(this.columnAbsValue2, "columnAbsValue2");
            // 
            // columnAngle2
            // 
            resources.ApplyResources(this.columnAngle2, "columnAngle2");
            // 
            // ADCForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxADC2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBoxADC1);
            this.DockAreas = DockAreas.Document;
            this.Name = "ADCForm";
            this.FormClosing += new FormClosingEventHandler(this.ADCForm_FormClosing);
            this.groupBoxADC1.ResumeLayout(false);
            this.groupBoxADC2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
