/*
 * Hosts a dockable memory map window that pairs a parameters pane, which loads the map and reports
 * changes, with an area pane that shows one control per memory entry. Events from the parameters
 * pane add or remove those controls, and each change is passed on through ActionMemMapHandler as
 * an Add or Del action tagged with the terminal and form ID. Data packets arriving through
 * ISubscriber.Handle are matched by client task ID to an entry of the current division. Each
 * packet's address is checked in a layout chosen by the CZG version, and the remaining bytes go to
 * that entry's control to parse. Window settings are read from XML in the constructor before the
 * panes are built, and written back with the map when the form closes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;
using System.Xml;
using System.Drawing;

using Melrevio.ARMLib;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using ISettingsSupport = Melrevio.Common.Types.ISettingsSupport;
using Melrevio.UUtils;
using Melrevio.Common.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARM.Forms
{
    /// <summary>
    /// Форма для карты памяти
    /// </summary>
    public class MemMapForm : BaseForm, ISettingsSupport, ITerminalSupport, ISubscriber, IFontSupport
    {
        /// <summary>
        /// Тип действия с MemMapInfo
        /// </summary>
        public enum ActionMemInfo
        {
            None,
            /// <summary>
            /// Добавить
            /// </summary>
            Add,
            /// <summary>
            /// Изменить
            /// </summary>
            Mod,
            /// <summary>
            /// Удалить
            /// </summary>
            Del
        }

        /// <summary>
        /// Carries one memory map change to ActionMemMapHandler subscribers: the entry, the
        /// terminal it belongs to, this form's FormID and the kind of action.
        /// </summary>
        public class ActionMemInfoEventArgs
        {
            public MemMapInfo MemInfo;
            public Terminal Terminal;
            public int FormID;
            public ActionMemInfo ActionMemInfo;

            public ActionMemInfoEventArgs(MemMapInfo meminfo, Terminal terminal, int formid, ActionMemInfo actionmeminfo)
            {
                MemInfo = meminfo;
                Terminal = terminal;
                FormID = formid;
                this.ActionMemInfo = actionmeminfo;
            }
        }
        
        public delegate void ActionMemMapEventHandler(object sender, ActionMemInfoEventArgs e);

        /// <summary>
        /// Raised when an entry gains a control in the area pane, when the division is swapped, or
        /// when an entry is deleted, activated or deactivated; this class raises only Add and Del.
        /// </summary>
        public event ActionMemMapEventHandler ActionMemMapHandler;

        /// <summary>
        /// Форма карты памяти, способная изменить память в терминале
        /// </summary>
        private MemMapAreaForm m_MemMapAreaForm;
        /// <summary>
        /// Форма карты памяти, отображающая карту памяти и управляющая чтением
        /// </summary>
        private MemMapParamsForm m_MemMapParamsForm;

        #region ITerminalSupport Members

        /// <summary>
        /// Устанавливает или возвращает используемый терминал
        /// </summary>
        public Terminal Term
        {
            get
            {
                return _Term;
            }
            set
            {
                // Work is done only on a real change, so assigning the same terminal again leaves
                // the parameters pane untouched.
                if (_Term != value)
                {
                    _Term = value;
                    if (m_MemMapParamsForm != null)
                    {
                        //внутренние формы, используют этот же терминал
                        m_MemMapParamsForm.Term = _Term;
                    }

                    if (_Term != null)
                    {
                        CzgConfigBase conf = _Term.Config;
                    }
                }
            }
        }

        #endregion

        #region IFontSupport Members

        /// <summary>
        /// Applies the font to this form and to both panes; controls added later by a division
        /// change take it in memMapParamsForm_ChangeMemDivHandler.
        /// </summary>
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
                if (m_MemMapAreaForm != null)
                {
                    ((IFontSupport)m_MemMapAreaForm).UserFont = value;
                }

                if (m_MemMapParamsForm != null)
                {
                    ((IFontSupport) m_MemMapParamsForm).UserFont = value;
                }
            }
        }

        #endregion

        #region ISettingsSupport Members


        /// <summary>
        /// Full path of the settings XML, built in the constructor from the profile folder and
        /// MemMapForm.xml; the parameters pane is given the same folder.
        /// </summary>
        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }


        #endregion
        
        #region Private members

        
        /// <summary>
        /// Nothing to refresh here, because ISubscriber.Handle reads the terminal config anew for
        /// every packet.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
        }

        /// <summary>
        /// Order matters: InitializeComponent creates dockPanel, which LoadSettings needs for the
        /// portion values. LoadSettings then fills m_CurrentMapFile and ParamFormState before
        /// InitializeForm builds and docks the panes. For example, profile folder Profile gives
        /// Profile\MemMapForm.xml on Windows.
        /// </summary>
        public MemMapForm(String settingsprofile)
        {
            InitializeComponent();

            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;

            ((ISettingsSupport) this).LoadSettings(FormSettingsFileName);

            InitializeForm();
        }

        /// <summary>
        /// The parameters pane is shown only when the saved dock state is a visible one; Hidden or
        /// Unknown leave it unshown until the context menu opens it. HideOnClose makes its close
        /// button hide it so it can be opened again.
        /// </summary>
        private void InitializeForm()
        {
            m_MemMapParamsForm = new MemMapParamsForm(Path.GetDirectoryName(FormSettingsFileName));
            m_MemMapParamsForm.AddMemMapHandler += memMapParamsForm_AddMemMapHandler;
            m_MemMapParamsForm.ChangeMemDivHandler += memMapParamsForm_ChangeMemDivHandler;
            m_MemMapParamsForm.DelMemMapHandler += MemMapParamsForm_DelMemMapHandler;
            m_MemMapParamsForm.ChangeMemStateHandler += MemMapParamsForm_ChangeMemStateHandler;

            if ((ParamFormState != DockState.Hidden) && (ParamFormState != DockState.Unknown))
            {
                m_MemMapParamsForm.Show(dockPanel, ParamFormState);
            }
            m_MemMapParamsForm.HideOnClose = true;

            // The map named in the settings is loaded here, once the parameters pane exists.
            if (m_CurrentMapFile != String.Empty)
            {
                m_MemMapParamsForm.LoadMemoryMap(m_CurrentMapFile);
            }
            // The area pane fills the document area of dockPanel.
            m_MemMapAreaForm = new MemMapAreaForm();
            m_MemMapAreaForm.Show(dockPanel, DockState.Document);
        }

        /// <summary>
        /// Activation is reported as Add and deactivation as Del; any other state is ignored.
        /// </summary>
        private void MemMapParamsForm_ChangeMemStateHandler(object sender, MemMapParamsForm.ChangeMemStateEventArgs e)
        {
            switch (e.NewState)
            {
                case MemState.Active:
                    {
                        OnActionMemMap(new ActionMemInfoEventArgs(e.MemInfo, _Term, FormID, ActionMemInfo.Add));
                        break;
                    }
                case MemState.Disactive:
                    {
                        OnActionMemMap(new ActionMemInfoEventArgs(e.MemInfo, _Term, FormID, ActionMemInfo.Del));
                        break;
                    }
            }

        }

        /// <summary>
        /// Only notifies subscribers; the area pane and m_MemMapUCList are left as they are.
        /// </summary>
        private void MemMapParamsForm_DelMemMapHandler(object sender, MemMapParamsForm.DelMemInfoEventArgs e)
        {
            OnActionMemMap(new ActionMemInfoEventArgs(e.MemInfo, _Term, FormID, ActionMemInfo.Del));
        }

        /// <summary>
        /// Raises ActionMemMapHandler with this form as sender; with no subscribers nothing
        /// happens.
        /// </summary>
        private void OnActionMemMap(ActionMemInfoEventArgs e)
        {
            if (ActionMemMapHandler != null) ActionMemMapHandler(this, e);
        }

        /// <summary>
        /// Replaces every control in the area pane with those of the new division. Each old control
        /// is reported as Del and removed, and the list is cleared. Then each entry of the new
        /// division is added, tracked and reported as Add, in index order. With no division or no
        /// area pane nothing changes, not even the list.
        /// </summary>
        private void memMapParamsForm_ChangeMemDivHandler(object sender, MemMapParamsForm.MemDivEventArgs e)
        {
            if (e.MemDiv == null || m_MemMapAreaForm == null)
                return;

            foreach (MemMapUC uc in m_MemMapUCList)
            {
                OnActionMemMap(new ActionMemInfoEventArgs(uc.MemInfo, _Term, FormID, ActionMemInfo.Del));
                m_MemMapAreaForm.RemoveControl(uc);
            }
            m_MemMapUCList.Clear();

            for (int i = 0; i < e.MemDiv.Count; i++)
            {
                m_MemMapAreaForm.AddControl(e.MemDiv[i].Control);
                m_MemMapUCList.Add(e.MemDiv[i].Control);
                OnActionMemMap(new ActionMemInfoEventArgs(e.MemDiv[i], _Term, FormID, ActionMemInfo.Add));
                // Set after the Add notification so the control follows the current user font,
                // which stays null until UserFont is assigned.
                e.MemDiv[i].Control.Font = UserFont;
            }
        }

        /// <summary>
        /// Entries without a control are ignored. The control is tracked in m_MemMapUCList even
        /// when the area pane does not exist yet, so a later division change can still remove it.
        /// </summary>
        private void memMapParamsForm_AddMemMapHandler(object sender, MemMapParamsForm.MemMapEventArgs e)
        {
            if (e.MemInfo == null)
                return;

            if(e.MemInfo.Control == null)
                return;

            if (m_MemMapAreaForm != null)
            {
                m_MemMapAreaForm.AddControl(e.MemInfo.Control);
            }
            m_MemMapUCList.Add(e.MemInfo.Control);
            OnActionMemMap(new ActionMemInfoEventArgs(e.MemInfo, _Term, FormID, ActionMemInfo.Add));
        }

        /// <summary>
        /// Выполняет обработку результата выполнения команды
        /// </summary>
        /// <param name="czgConfig">Текущий объект конфигурации</param>
        /// <param name="data">Интерпретируемый результат</param>
        /// <param name="client_task_id">Идентификатор клиентской задачи</param>
        private void HandleData(CzgConfigBase czgConfig, List<byte> data, int client_task_id, MemReaderInfo memreaderinfo)
        {
            if (m_MemMapParamsForm == null)
                return;

            if (m_MemMapParamsForm.CurrentDivision == null)
                return;
            
            // The client task ID is the entry's index in the current division. Only 1 to
            // MaxMemInfoCount - 1 are accepted, so 0, negatives and anything from the maximum up
            // are dropped without notice.
            int num = client_task_id;
            //check interval of clieent_id
            if ((num <=0)  ||
                (num >= MemMapConst.MaxMemInfoCount))
            {
                return;
            }
            MemMapInfo memMapInfo = m_MemMapParamsForm.CurrentDivision.GetMemMapInfo(num);
            // An index with no entry is logged as an error and the packet is dropped.
            if(memMapInfo == null)
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ParmaIsNull + String.Format(Resources.Core_ModuleMethod, "MemMapForm.cs", "HandleData()"), DebugLevel.Error);
                return;
            }
            if ((czgConfig.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.0.2.0") || 
                (memMapInfo.Adress < MemMapConst.ADCAdress))
            {
                uint adress = Utils.ByteArrayToUInt(data, 0);
                if (adress != memMapInfo.Adress)
                {
                    // A mismatch throws ARMException to the caller of ISubscriber.Handle instead
                    // of parsing another entry's data.
                    throw new ARMException(Resources.Melrevio_ARM_WrongParamAtPacket + " adress at Handle");
                }
                //удалить address уже не нужен
                data.RemoveRange(0, 4);
                if (memMapInfo.Control != null)
                {
                    memMapInfo.Control.ParseData(data);
                    return;
                }
            }
            else if (czgConfig.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.1.0.0")
            {
                // memreaderinfo is used only in this layout.
                if (memreaderinfo.Adress != memMapInfo.Adress)
                {
                    throw new ARMException(Resources.Melrevio_ARM_WrongParamAtPacket + " adress at Handle");
                }
                data.RemoveRange(0, 4);
                if (memMapInfo.Control != null)
                {
                    memMapInfo.Control.ParseData(data);
                    return;
                }
            }
            else
            {
                uint block = Utils.ByteArrayToUInt(data, 0);
                uint adress = Utils.ByteArrayToUInt(data, 4);
                uint size = Utils.ByteArrayToUInt(data, 8);

                // The address is rebuilt from the block number plus one: block 0 with address 0x10
                // gives ADCAdress + 0x10, and block 2 with address 5 gives 3 * ADCAdress + 5.
                uint SourceAdress = (uint)(((block + 1) * MemMapConst.ADCAdress) + adress);
                if (SourceAdress != memMapInfo.Adress)
                {
                    throw new ARMException(Resources.Melrevio_ARM_WrongParamAtPacket + " adress at Handle");
                }
                // After the 12-byte header the payload needs at least 2 bytes per size unit; for
                // size 3 the packet must hold at least 18 bytes. Longer packets are accepted.
                if (data.Count - 12 < 2 * size)
                {
                    throw new ARMException(Resources.Melrevio_ARM_WrongParamAtPacket + " data size at get packet");
                }
                //удалить block, adress, size уже не нужны
                data.RemoveRange(0, 12); 
                if (memMapInfo.Control != null)
                {
                    memMapInfo.Control.ParseData(data);
                }
            
            }
            
            


        }

        /// <summary>
        /// m_CurrentMapFile gets its default before settings are saved, so LastFile names the file
        /// the map is then written to. HideOnClose is cleared so Close really closes the parameters
        /// pane instead of hiding it.
        /// </summary>
        private void MemMapForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_CurrentMapFile == String.Empty)
            {
                m_CurrentMapFile = Path.Combine(Common.Common.GetCommonPath(), "Map.xml");
            }
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);


            if (m_MemMapParamsForm != null)
            {
                m_MemMapParamsForm.HideOnClose = false;
                m_MemMapParamsForm.SaveMemoryMap(m_CurrentMapFile);
                m_MemMapParamsForm.DisposeResources();
                m_MemMapParamsForm.Close();
            }
            if (m_MemMapAreaForm != null)
            {
                m_MemMapAreaForm.Close();
            }
        }

        /// <summary>
        /// Empty names are skipped silently and a missing file is reported to the user. The load
        /// happens only when the parameters pane exists, which is not yet the case while the
        /// constructor runs LoadSettings.
        /// </summary>
        private void LoadMap(String fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            if (!File.Exists(fileName))
            {
                Common.Common.ShowInfo(Resources.Melrevio_ARM_MemMapPathNo + fileName);
                return;
            }

            if (m_MemMapParamsForm != null)
                m_MemMapParamsForm.LoadMemoryMap(fileName);
        }

        /// <summary>
        /// A hidden pane reopens with Show(), keeping its last dock place. A pane never shown
        /// (Unknown) goes to the right edge, and a visible pane is hidden.
        /// </summary>
        private void toolStripMenuItemMemMapParamsForm_Click(object sender, EventArgs e)
        {
            if (m_MemMapParamsForm.DockState == DockState.Hidden)
            {
                m_MemMapParamsForm.Show();
            }
            else if (m_MemMapParamsForm.DockState == DockState.Unknown)
            {
                m_MemMapParamsForm.Show(dockPanel, DockState.DockRight);
            }
            else
            {
                m_MemMapParamsForm.Hide();
            }

        }

        /// <summary>
        /// Keeps the check mark in step with the pane, which can also be hidden from its own close
        /// button.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            toolStripMenuItemMemMapParamsForm.Checked = (m_MemMapParamsForm.DockState != DockState.Hidden) &&
                                               (m_MemMapParamsForm.DockState != DockState.Unknown);
        }


        /// <summary>
        /// With no settings file the defaults stay: no map file, DockRight and the designer's
        /// dockPanel portions. Any parse error, such as an unknown dock state name, is shown to the
        /// user, and values read before it stay set.
        /// </summary>
        void ISettingsSupport.LoadSettings(String fileName)
        {
            XmlDocument doc = new XmlDocument();

            if (!File.Exists(fileName))
            {
                return;
            }

            try
            {
                doc.Load(fileName);
                XmlElement root = doc.DocumentElement;
                if (root != null)
                {
                    if (root.Attributes.GetNamedItem(LastFileAttributeName) != null)
                    {
                        // A stored map file that no longer exists is forgotten, so InitializeForm
                        // does not try to load it.
                        m_CurrentMapFile = root.Attributes.GetNamedItem(LastFileAttributeName).Value;
                        if (File.Exists(m_CurrentMapFile))
                        {
                            LoadMap(m_CurrentMapFile);
                        }
                        else
                        {
                            m_CurrentMapFile = String.Empty;
                        }
                    }

                    if (root.Attributes.GetNamedItem(ParamFormStateAttributeName) != null)
                    {
                        ParamFormState =
                            (DockState) Enum.Parse(typeof (DockState), root.Attributes.GetNamedItem(ParamFormStateAttributeName).Value);
                    }

                    if (root.Attributes[PortionAttributeName] != null)
                    {
                        double portion = Convert.ToDouble(root.Attributes[PortionAttributeName].Value);
                        if ((portion > 0) && (portion < 1))
                        {

                            if (ParamFormState == DockState.DockLeft || ParamFormState == DockState.DockLeftAutoHide)
                            {
                                dockPanel.DockLeftPortion = portion;
                            }
                            else if (ParamFormState == DockState.DockRight || ParamFormState == DockState.DockRightAutoHide)
                            {
                                dockPanel.DockRightPortion = portion;
                            }
                            else if (ParamFormState == DockState.DockTop || ParamFormState == DockState.DockTopAutoHide)
                            {
                                dockPanel.DockTopPortion = portion;
                            }
                            else if (ParamFormState == DockState.DockBottom || ParamFormState == DockState.DockBottomAutoHide)
                            {
                                dockPanel.DockBottomPortion = portion;
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }


        /// <summary>
        /// Writes one root element holding the LastFile, ParamFormState and Portion attributes;
        /// ParamFormState only when the pane exists. Errors are shown to the user, not thrown.
        /// </summary>
        void ISettingsSupport.SaveSettings(String fileName)
        {
            XmlDocument doc = new XmlDocument();

            try
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement root = doc.CreateElement(RootTagName);

                XmlAttribute att = doc.CreateAttribute(LastFileAttributeName);
                att.Value = m_CurrentMapFile;
                root.Attributes.Append(att);

                
                if (m_MemMapParamsForm != null)
                {
                    att = doc.CreateAttribute(ParamFormStateAttributeName);
                    att.Value = m_MemMapParamsForm.DockState.ToString();
                    root.Attributes.Append(att);
                }

                // A new attribute starts with an empty value; only the four docking sides fill it.
                att = doc.CreateAttribute(PortionAttributeName);
                if (m_MemMapParamsForm != null)
                {
                    switch (m_MemMapParamsForm.DockState)
                    {
                        case DockState.DockLeft:
                        case DockState.DockLeftAutoHide:
                            {
                                att.Value = dockPanel.DockLeftPortion.ToString();
                                break;
                            }
                        case DockState.DockRight:
                        case DockState.DockRightAutoHide:
                            {
                                att.Value = dockPanel.DockRightPortion.ToString();
                                break;
                            }
                        case DockState.DockTop:
                        case DockState.DockTopAutoHide:
                            {
                                att.Value = dockPanel.DockTopPortion.ToString();
                                break;
                            }
                        case DockState.DockBottom:
                        case DockState.DockBottomAutoHide:
                            {
                                att.Value = dockPanel.DockBottomPortion.ToString();
                                break;
                            }
                    }
                }

                // States without a docking side, such as Float, Hidden or Document, or a missing
                // pane, store the default 0.25.
                if (att.Value == String.Empty)
                {
                    att.Value = 0.25.ToString();
                }
                root.Attributes.Append(att);

                doc.AppendChild(root);
                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        /// <summary>
        /// Entry point for data packets; a terminal without a config drops the packet.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            CzgConfigBase conf = _Term.Config;
            if (conf != null)
            {
                HandleData(conf, data, clientid, memreaderinfo);
            }
        }

        /// <summary>
        /// Error packets get no handling in this form.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }
        #endregion

        /// <summary>
        /// Controls placed in the area pane, kept so a division change can remove each one and
        /// report it as Del.
        /// </summary>
        private readonly List<MemMapUC> m_MemMapUCList = new List<MemMapUC>();
        /// <summary>
        /// Dock state of the parameters pane, DockRight unless the settings file holds another.
        /// LoadSettings also uses it to choose which portion to apply.
        /// </summary>
        private DockState ParamFormState = DockState.DockRight;

        /// <summary>
        /// File name joined to the profile folder in the constructor.
        /// </summary>
        private const string SettingsFileName = "MemMapForm.xml";
        private const string RootTagName = "MemMapForm";

        private const string LastFileAttributeName = "LastFile";
        private const string ParamFormStateAttributeName = "ParamFormState";

        private const string PortionAttributeName = "Portion";

        /// <summary>
        /// Path of the current map; empty means none, and on close it becomes Map.xml in the common
        /// path.
        /// </summary>
        private string m_CurrentMapFile = String.Empty;
        private string m_FormSettingsFileName = String.Empty;
        /// <summary>
        /// Используемый терминал
        /// </summary>
        private Terminal _Term;


        private Font m_UserFont = null;

        /// <summary>
        /// Disposes the designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MemMapForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemMemMapParamsForm = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel.Name = "dockPanel";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMemMapParamsForm});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // toolStripMenuItemMemMapParamsForm
            // 
            this.toolStripMenuItemMemMapParamsForm.Checked = true;
            this.toolStripMenuItemMemMapParamsForm.CheckOnClick = true;
            this.toolStripMenuItemMemMapParamsForm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemMemMapParamsForm.Name = "toolStripMenuItemMemMapParamsForm";
            resources.ApplyResources(this.toolStripMenuItemMemMapParamsForm, "toolStripMenuItemMemMapParamsForm");
            this.toolStripMenuItemMemMapParamsForm.Click += new System.EventHandler(this.toolStripMenuItemMemMapParamsForm_Click);
            // 
            // MemMapForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.dockPanel);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Name = "MemMapForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MemMapForm_FormClosing);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Hosts both panes: the area pane as the document and the parameters pane as a docked tool
        /// window, whose size portion is saved in the settings.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem toolStripMenuItemMemMapParamsForm;




        #endregion
    }
}
