/*
 * Shows a terminal's discrete signals as columns of LEDs and keeps them updated from periodic
 * memory reads. When a terminal is assigned or its configuration changes, InitializeConfig
 * rebuilds one scrolling panel per DVInfos entry. It names each bit through GetLEDNames, using the
 * terminal's memory map and its protection, block, timer and matrix lists. It then subscribes nine
 * memory blocks to the terminal's MemoryReader under client ids 1 to 9. Each finished read reaches
 * Handle, which unpacks the block into 32-bit words and pushes them into the panel and LED column
 * chosen by the client id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMForms.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.UUtils;

namespace Melrevio.ARM
{
    /// <summary>
    /// Форма для настроек графического режима порта и списка отображаемых сигналов
    /// </summary>
    public partial class GraphDiscreteSignalsForm : BaseForm, ITerminalSupport, ISettingsSupport, ISubscriber, IFontSupport
    {
        /// <summary>
        /// Имя Файла хранения настроек формы
        /// </summary>
        private const string SettingsFileName = "GraphDiscreteValuesForm.xml";

        /// <summary>
        /// Корневой тэг XML файла
        /// </summary>
        private const string RootTagName = "GraphDiscreteValuesForm";

        /// <summary>
        /// Client ids 1 to 9 under which InitializeConfig registers the nine memory blocks with
        /// MemoryReader.Add; Handle switches on the same numbers written as literals.
        /// </summary>
        private const int IzmOrganID = 1;
        private const int InOutMaskID = 2;
        private const int InLogicID = 3;
        private const int InDTID = 4;
        private const int OutDTID = 5;
        private const int PrcID = 6;
        private const int TmpLogicID = 7;
        private const int InOutProtectID = 8;
        private const int OutLogicID = 9;

        #region Fields (8)

        /// <summary>
        /// Memory blocks taken from the terminal's MemMapManager. GetLEDNames and InitializeConfig
        /// both assign them, and Handle uses their Size to know how many 32-bit words to unpack
        /// from each read.
        /// </summary>
        private LZGMemoryBlock lzgMemoryBlockDC;
        private LZGMemoryBlock lzgMemoryBlockInDT;
        private LZGMemoryBlock lzgMemoryBlockInLogic;
        private LZGMemoryBlock lzgMemoryBlockInOutProtect;
        private LZGMemoryBlock lzgMemoryBlockInPrc;
        private LZGMemoryBlock lzgMemoryBlockMaskInOut;
        private LZGMemoryBlock lzgMemoryBlockOutDT;
        private LZGMemoryBlock lzgMemoryBlockOutLogic;
        private LZGMemoryBlock lzgMemoryBlockTmpLogic;

        /// <summary>
        /// Current terminal; GetLEDNames reads its Config, Config81 and MemMapManager when naming
        /// bits.
        /// </summary>
        private Terminal _Term;

        /// <summary>
        /// Panel descriptions in display order, filled once by InitializeForm; their index is also
        /// the panel index used in Handle.
        /// </summary>
        private readonly List<DVInfo> DVInfos = new List<DVInfo>();

        /// <summary>
        /// Built panels, kept in the same index order as DVInfos so Handle can address them by
        /// fixed index (0 is the measuring-organ panel, 4 is the logic-outputs panel).
        /// </summary>
        private readonly List<DigValuePanel> DigValuePanels = new List<DigValuePanel>();

        private string m_FormSettingsFileName = string.Empty;
        private Font m_UserFont;

        #endregion Fields

        #region Properties (3)

        /// <summary>
        /// Setting a font applies it to the form and to each direct child control; nested controls
        /// inside the wrapper panels are reached only through normal font inheritance.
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
                Font = value;
                foreach (Control control in Controls)
                {
                    control.Font = Font;
                }
            }
        }

        public string FormSettingsFileName
        {
            get
            {
                return m_FormSettingsFileName;
            }
            set
            {
                m_FormSettingsFileName = value;
            }
        }

        /// <summary>
        /// Терминал, ссылка на контекст работы формы с ARM3.
        /// </summary>
        public Terminal Term
        {
            get
            {
                return _Term;
            }
            set
            {
                // Only a change of terminal triggers work, so assigning the same terminal again
                // neither resubscribes nor rebuilds the panels.
                if (_Term != value)
                {
                    // Drops this form's read subscriptions on the old terminal before switching,
                    // so its reads no longer reach Handle; this happens only when both the old and
                    // new terminals are non-null.
                    if (_Term != null && value != null)
                        _Term.MemoryReader.ExplicitRemove(this);
                    _Term = value;
                    if (_Term != null)
                    {
                        // Rebuilds the panels and subscriptions for the new terminal from its
                        // Config81; _Term is already set, which GetLEDNames relies on.
                        InitializeConfig(_Term, _Term.Config81);
                    }
                }
            }
        }

        #endregion Properties

        #region Constructors (3)

        /// <summary>
        /// Конструктор формы для настроек графического режима панели и 
        /// списка сигналов.
        /// </summary>
        public GraphDiscreteSignalsForm(string settingsprofile)
        {
            // Order matters: the designer setup runs first, then the settings path is built, then
            // DVInfos is filled, and finally settings are loaded. The panels themselves appear
            // only when Term is assigned.
            this.InitializeComponent();
            // For example, profile "p" gives "p" + separator + "GraphDiscreteValuesForm.xml".
            this.FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            this.InitializeForm();
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
        }

        #endregion Constructors

        #region Methods (11)

        void ISettingsSupport.LoadSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // With the resolver cleared, the XML loader does not fetch external entities or DTDs
            // referenced by the file.
            doc.XmlResolver = null;
            // A missing settings file is not an error; the form keeps its defaults.
            if (!File.Exists(fileName)) return;
            try
            {
                doc.Load(fileName);
                XmlElement root = doc.DocumentElement;
            }
            catch (Exception e)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, e);
            }
        }

        void ISettingsSupport.SaveSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            try
            {

                // The saved file holds only the UTF-8 declaration and an empty root element named
                // RootTagName.
                XmlNode node = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                doc.AppendChild(node);
                XmlElement root = doc.CreateElement(RootTagName);
                doc.AppendChild(root);

                doc.Save(fileName);
            }
            catch (Exception e)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, e);
            }
        }

        /// <summary>
        /// Called by MemoryReader with the raw bytes of one block read. The clientid selects which
        /// cached block's Size applies and which panel and LED column get the values. Client ids
        /// without a case, such as 7, update nothing.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case 1:
                    // ДС ИО
                    if (lzgMemoryBlockDC.Size % 2 > 0) data.AddRange(new byte[2]);
                    // Size counts 16-bit words (GetLEDNames turns it into Size << 4 bits), and two
                    // words fill one uint, so the word count is rounded up. For Size 5 that gives
                    // 3 values read at byte offsets 4, 8 and 12. The two zero bytes added for an
                    // odd Size give the last 32-bit read the bytes it needs.
                    uint[] valuesDC = new uint[(lzgMemoryBlockDC.Size / 2) + lzgMemoryBlockDC.Size % 2];
                    for (int i = 0; i < (lzgMemoryBlockDC.Size / 2) + lzgMemoryBlockDC.Size % 2; i++)
                        valuesDC[i] = Utils.ByteArrayToUInt(data, 4 + (i << 2));
                    ((SignalsPanel1)DigValuePanels[0]).SetValues(
                        valuesDC, 0);
                    break;
                // Mask and logic-input reads fill columns 1 and 2 of the same measuring-organ
                // panel whose column 0 is filled by client 1.
                case 2:
                    // ДС МСО
                    if (lzgMemoryBlockMaskInOut.Size % 2 > 0) data.AddRange(new byte[2]);
                    uint[] valuesMaskInOut = new uint[(lzgMemoryBlockMaskInOut.Size / 2) + lzgMemoryBlockMaskInOut.Size % 2];
                    for (int i = 0; i < (lzgMemoryBlockMaskInOut.Size / 2) + lzgMemoryBlockMaskInOut.Size % 2; i++)
                        valuesMaskInOut[i] = Utils.ByteArrayToUInt(data, 4 + (i << 2));
                    ((SignalsPanel1)DigValuePanels[0]).SetValues(
                        valuesMaskInOut, 1);
                    break;
                case 3:
                    // ДС ВЛС
                    if (lzgMemoryBlockInLogic.Size % 2 > 0) data.AddRange(new byte[2]);
                    uint[] valuesInLogic = new uint[(lzgMemoryBlockInLogic.Size / 2) + lzgMemoryBlockInLogic.Size % 2];
                    for (int i = 0; i < (lzgMemoryBlockInLogic.Size / 2) + lzgMemoryBlockInLogic.Size % 2; i++)
                        valuesInLogic[i] = Utils.ByteArrayToUInt(data, 4 + (i << 2));
                    ((SignalsPanel1)DigValuePanels[0]).SetValues(
                        valuesInLogic, 2);
                    break;
                // Timer status and timer output go to the two columns of panel 3, matching the two
                // captions given for LogicDTs in InitializeForm.
                case 4:
                    // Ступени ДТ ОМП
                    if (lzgMemoryBlockInDT.Size % 2 > 0) data.AddRange(new byte[2]);
                    uint[] valuesInDT = new uint[(lzgMemoryBlockInDT.Size / 2) + lzgMemoryBlockInDT.Size % 2];
                    for (int i = 0; i < (lzgMemoryBlockInDT.Size / 2) + lzgMemoryBlockInDT.Size % 2; i++)
                        valuesInDT[i] = Utils.ByteArrayToUInt(data, 4 + (i << 2));
                    ((SignalsPanel1)DigValuePanels[3]).SetValues(
                        valuesInDT, 0);
                    break;
                case 5:
                    // Задержки
                    if (lzgMemoryBlockOutDT.Size % 2 > 0) data.AddRange(new byte[2]);
                    uint[] valuesOutDT = new uint[(lzgMemoryBlockOutDT.Size / 2) + lzgMemoryBlockOutDT.Size % 2];
                    for (int i = 0; i < (lzgMemoryBlockOutDT.Size / 2) + lzgMemoryBlockOutDT.Size % 2; i++)
                        valuesOutDT[i] = Utils.ByteArrayToUInt(data, 4 + (i << 2));
                    ((SignalsPanel1)DigValuePanels[3]).SetValues(
                        valuesOutDT, 1);
                    break;
                // Receiving-circuit words go to panel 1, whose bit names come from the RecCircuit
                // case of GetLEDNames.
                case 6:
                    // ДС ОТ ПРК
                    if (lzgMemoryBlockInPrc.Size % 2 > 0) data.AddRange(new byte[2]);
                    uint[] valuesInPrc = new uint[(lzgMemoryBlockInPrc.Size / 2) + lzgMemoryBlockInPrc.Size % 2];
                    for (int i = 0; i < (lzgMemoryBlockInPrc.Size / 2) + lzgMemoryBlockInPrc.Size % 2; i++)
                        valuesInPrc[i] = Utils.ByteArrayToUInt(data, 4 + (i << 2));
                    ((SignalsPanel1)DigValuePanels[1]).SetValues(
                        valuesInPrc, 0);
                    break;
                // Protection-state words go to panel 2, the InOutProtect panel.
                case 8:
                    // Состояние ОТ ПРЗА
                    if (lzgMemoryBlockInOutProtect.Size % 2 > 0) data.AddRange(new byte[2]);
                    uint[] valuesInOutProtect = new uint[(lzgMemoryBlockInOutProtect.Size / 2) + lzgMemoryBlockInOutProtect.Size % 2];
                    for (int i = 0; i < (lzgMemoryBlockInOutProtect.Size / 2) + lzgMemoryBlockInOutProtect.Size % 2; i++)
                        valuesInOutProtect[i] = Utils.ByteArrayToUInt(data, 4 + (i << 2));
                    ((SignalsPanel1)DigValuePanels[2]).SetValues(
                        valuesInOutProtect, 0);
                    break;
                // Logic-output words go to panel 4, the last entry of DVInfos.
                case 9:
                    // ИО ВЛС
                    if (lzgMemoryBlockOutLogic.Size % 2 > 0) data.AddRange(new byte[2]);
                    uint[] valuesOutLogic = new uint[(lzgMemoryBlockOutLogic.Size / 2) + lzgMemoryBlockOutLogic.Size % 2];
                    for (int i = 0; i < (lzgMemoryBlockOutLogic.Size / 2) + lzgMemoryBlockOutLogic.Size % 2; i++)
                        valuesOutLogic[i] = Utils.ByteArrayToUInt(data, 4 + (i << 2));
                    ((SignalsPanel1)DigValuePanels[4]).SetValues(
                        valuesOutLogic, 0);
                    break;
            }
        }

        /// <summary>
        /// Read errors are received but change no panel, so the LEDs are not cleared by a failed
        /// read.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        /// <summary>
        /// Applies the saved user font and lists the five panels. The position of each Add sets the
        /// panel's index in DigValuePanels, which Handle depends on.
        /// </summary>
        private void InitializeForm()
        {
            Font = Melrevio.ARM.Properties.Settings.Default.UserFont;
            // The second argument is the number of LED columns and matches the number of captions
            // given, three here for operation, mask and logic input.
            DVInfos.Add(
                new DVInfo(
                    GraphDiscreteValues.IzmOrgan, 3, Resources.Melrevio_ARM_DV_StrMeasBody,
                    new[] { Resources.Melrevio_ARM_DV_StrOperZA, Resources.Melrevio_ARM_DV_StrMask, Resources.Melrevio_ARM_DV_StrInLogic }));
            DVInfos.Add(
                new DVInfo(
                    GraphDiscreteValues.RecCircuit, 1, Resources.Melrevio_ARM_DV_StrRecCircuit,
                    new[] { Resources.Melrevio_ARM_DV_StrStatus }));
            DVInfos.Add(
                new DVInfo(
                    GraphDiscreteValues.InOutProtect, 1, Resources.Melrevio_ARM_DV_StrInOutProt,
                    new[] { Resources.Melrevio_ARM_DV_StrStatus }));
            DVInfos.Add(
                new DVInfo(
                    GraphDiscreteValues.LogicDTs, 2, Resources.Melrevio_ARM_DV_StrLogic,
                    new[] { Resources.Melrevio_ARM_DV_StrDTIn, Resources.Melrevio_ARM_DV_StrDTOut }));
            DVInfos.Add(
                new DVInfo(
                    GraphDiscreteValues.LogicOuts, 1, Resources.Melrevio_ARM_DV_StrLogicOuts,
                    new[] { Resources.Melrevio_ARM_DV_StrLogicOut }));
        }

        /// <summary>
        /// Fills result with one name per bit of the block behind the given panel type, and
        /// visibils with which bits are marked shown. Both arrays are replaced by new ones of
        /// length Size * 16. The names come from _Term, so it must already hold the terminal being
        /// configured.
        /// </summary>
        private void GetLEDNames(GraphDiscreteValues graphDiscreteValue, ref string[] result, ref bool[] visibils)
        {
            LZGConfig lzgConfig = _Term.Config.LZGConfig;
            // Re-reads every memory block on each call, so the sizes used below match the current
            // memory map even before InitializeConfig reassigns them.
            lzgMemoryBlockDC = Term.MemMapManager[MemType.DC];
            lzgMemoryBlockMaskInOut = Term.MemMapManager[MemType.MCO];
            lzgMemoryBlockInLogic = Term.MemMapManager[MemType.LOGIC_INPUT_SIGNAL];
            lzgMemoryBlockInDT = Term.MemMapManager[MemType.DT_STATUS];
            lzgMemoryBlockOutDT = Term.MemMapManager[MemType.DT_OUT];
            lzgMemoryBlockInPrc = Term.MemMapManager[MemType.SDWR];
            lzgMemoryBlockTmpLogic = Term.MemMapManager[MemType.LOGIC_TMP];
            lzgMemoryBlockInOutProtect = Term.MemMapManager[MemType.INOUT_PROTECT_SIGNAL];
            lzgMemoryBlockOutLogic = Term.MemMapManager[MemType.OUT_LOG_SIGNAL];
            
            switch (graphDiscreteValue)
            {
                case GraphDiscreteValues.IzmOrgan:
                    {
                        // For example, a 6-word DC block gives 96 bits, exactly enough for the six
                        // fixed groups of 16 names written below.
                        int count = lzgMemoryBlockDC.Size << 4;
                        result = new string[count];
                        visibils = new bool[count];
                        for (int i = 0; i < count; i++)
                        {
                            result[i] = Resources.Melrevio_ARM_DV_StrReserve;
                            visibils[i] = false;
                        }
                        // The first 96 bits get fixed names in six groups of 16, so bit 17 becomes
                        // "FRO2" and bit 80 becomes "TROC1".
                        for (int i = 0; i < 16; i++)
                        {
                            result[i] = "RO" + (i + 1);
                            result[i + 16] = "FRO" + (i + 1);
                            result[i + 16 + 16] = "TRO" + (i + 1);
                            result[i + 16 + 16 + 16] = "TROA" + (i + 1);
                            result[i + 16 + 16 + 16 + 16] = "TROB" + (i + 1);
                            result[i + 16 + 16 + 16 + 16 + 16] = "TROC" + (i + 1);
                        }
                        // Low-level protection outputs rename their SRAB_ZA_Bit but leave it
                        // hidden. The Config81 protections processed next can overwrite the same
                        // bit and are the only ones marked visible.
                        foreach (LZGProtect lzgProtect in lzgConfig.ProtectList)
                        {
                            int count2 = lzgProtect.OutputList.Count;
                            string str = lzgProtect.Name + "_";
                            for (int i = 0; i < count2; i++)
                            {
                                result[lzgProtect.OutputList[i].SRAB_ZA_Bit] = str + lzgProtect.OutputList[i].Name;
                            }
                        }
                        foreach (CZGProtect czgProtect in _Term.Config81.ProtectList)
                        {
                            int count2 = czgProtect.OutputList.Count;
                            string str = czgProtect.Name + "_";
                            for (int i = 0; i < count2; i++)
                            {
                                result[czgProtect.OutputList[i].SRAB_ZA_Bit] = str + czgProtect.OutputList[i].Name;
                                visibils[czgProtect.OutputList[i].SRAB_ZA_Bit] = true;
                            }
                        }
                    } break;
                case GraphDiscreteValues.RecCircuit:
                    {
                        // Bits are grouped in 32s, one group per receiving block. In each group,
                        // positions 0 to 4 are reserve, positions 8, 16 and 24 are "---", and the
                        // remaining 24 positions are numbered block.1 to block.24.
                        int count = lzgMemoryBlockInPrc.Size << 4;
                        result = new string[count];
                        visibils = new bool[count];
                        int countBlock = 0;
                        int countNumberAi = 0;
                        // countBlock starts at 1 for the first group, so labels read "1.1" and
                        // onward, while the real-name pass below uses offset 0 for the first
                        // block.
                        for (int i = 0; i < count; i++)
                        {
                            if (i % 32 == 0)
                            {
                                countBlock++;
                                countNumberAi = 1;
                            }
                            if (i % 32 < 5)
                                result[i] = Resources.Melrevio_ARM_DV_StrReserve;
                            else
                                if (i % 8 == 0)
                                    result[i] = "---";
                                else
                                {
                                    // Example: in the first group, bit 5 becomes "<short>1.1", bit
                                    // 9 becomes "<short>1.4" after the "---" at bit 8, and bit 31
                                    // becomes "<short>1.24".
                                    result[i] = Resources.Melrevio_ARM_DV_StrPrcShort + countBlock + "." + countNumberAi;
                                    countNumberAi++;
                                }
                            visibils[i] = false;
                        }
                        // Reset so that receiving block i maps to bits i * 32 onward.
                        countBlock = 0;
                        for (int i = 0; i < _Term.Config81.BlockList.ReceptBlocksCount; i++)
                        {
                            // Circuit j of the block sits at bit x + j. For the third block, x is
                            // 64, so circuit 3 is bit 67.
                            int x = countBlock << 5;
                            CZGBlock czgBlock = _Term.Config81.BlockList.GetReceptBlock(i);
                            for (int j = 0; j < czgBlock.Circuits.Count; j++)
                            {
                                // A circuit is named and shown only if it has a name and its group
                                // of eight circuits (j / 8) is typed Recept in the low-level
                                // block.
                                if (czgBlock.Circuits[j].Name != string.Empty
                                    && czgBlock.LZGBlock.GetBlock8Type(j / 8) == Block8Type.Recept)
                                {
                                    result[x + j] = czgBlock.Circuits[j].Name;
                                    visibils[x + j] = true;
                                }
                            }
                            countBlock++;
                        }
                    }
                    break;
                case GraphDiscreteValues.InOutProtect:
                    {
                        // Every bit defaults to a hidden "ZaN" label. The first ProtectList.Count
                        // bits then take the protection names in list order and become visible.
                        int count = lzgMemoryBlockInOutProtect.Size << 4;
                        result = new string[count];
                        visibils = new bool[count];
                        for (int i = 0; i < count; i++)
                        {
                            result[i] = "Za" + (i + 1);
                            visibils[i] = false;
                        }
                        for (int i = 0; i < _Term.Config81.ProtectList.Count; i++)
                        {
                            result[i] = _Term.Config81.ProtectList[i].Name;
                            visibils[i] = true;
                        }
                    }
                    break;
                case GraphDiscreteValues.LogicDTs:
                    {
                        // Bits before ddtOffset are reserve, and timer numbering starts right
                        // after them.
                        int count = lzgMemoryBlockInDT.Size << 4;
                        result = new string[count];
                        visibils = new bool[count];
                        int ddtCount = _Term.Config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"3.8.0.0" ? 1 : 2;
                        // For example, with two reserved words the offset is 32, so bit 32 is
                        // "DT1" and bit 40 is "DT9".
                        int ddtOffset = ddtCount << 4;

                        for (int i = 0; i < count; i++)
                        {
                            if (i < ddtOffset)
                                result[i] = Resources.Melrevio_ARM_DV_StrReserve;
                            else
                                result[i] = "DT" + (i + 1 - ddtOffset);
                            visibils[i] = false;
                        }
                        // Only the first DTList.Count timers after the offset are marked visible;
                        // their names match the defaults written above.
                        for (int i = ddtOffset; i < ddtOffset + _Term.Config81.DTList.Count; i++)
                        {
                            result[i] = "DT" + (i + 1 - ddtOffset);
                            visibils[i] = true;
                        }
                    }
                    break;
                case GraphDiscreteValues.LogicOuts:
                    {
                        // Each output defaults to a hidden "OutN". The first ImosCount bits are
                        // then relabelled with the matrix element name, e.g. "(I1) " plus the name
                        // of element 0, and shown.
                        int count = lzgMemoryBlockOutLogic.Size << 4;
                        result = new string[count];
                        visibils = new bool[count];
                        for (int i = 0; i < count; i++)
                        {
                            result[i] = "Out" + (i + 1);
                            visibils[i] = false;
                        }
                        for (int i = 0; i < _Term.Config81.Matrix.ImosCount; i++)
                        {
                            result[i] = "(I" + (i + 1) + ") " + _Term.Config81.Matrix.GetElement(i).Name;
                            visibils[i] = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes this form's current subscriptions and rebuilds from the new configuration. If
        /// newconfig is not a CZGConfig, InitializeConfig returns at once and no subscriptions are
        /// added again.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            if (terminal != null && _Term.Config != null)
            {
                _Term.MemoryReader.ExplicitRemove(this);
                InitializeConfig(terminal, newconfig as CZGConfig);
            }
        }

        /// <summary>
        /// config is used only as a null guard; the bit names come from _Term through GetLEDNames,
        /// and the subscriptions go to terminal.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            if (config == null)
                return;
            int width = 0;
            string[] result = null;
            bool[] visible = null;
            // Removing every control and forgetting the old panels lets the rebuild start from an
            // empty form each time.
            Controls.Clear();
            DigValuePanels.Clear();
            // Walking DVInfos backwards while inserting each panel at index 0 leaves
            // DigValuePanels in the same order as DVInfos.
            for (int i = DVInfos.Count - 1; i >= 0; i--)
            {
                // result and visible are replaced with new arrays on each pass, so one pair of
                // locals serves every panel.
                GetLEDNames(DVInfos[i].GraphDiscreteValue, ref result, ref visible);
                // One row per bit (result.Length) and DVInfos' Countled columns, all three on/off
                // colour pairs green, with the bit names, title, column captions and visibility
                // flags.
                var digValuePanel =
                    new DigValuePanel(
                        result.Length,
                        DVInfos[i].Countled,
                        new[] { Color.LimeGreen, Color.LimeGreen, Color.LimeGreen },
                        new[] { Color.Green, Color.Green, Color.Green },
                        result,
                        DVInfos[i].Title, DVInfos[i].LEDCaptions,
                        visible)
                        {
                            // The LED panel sits at the top-left of its own auto-scrolling wrapper
                            // Panel, which the form docks to the left.
                            AutoScroll = true,                          
                            Location = new Point(0, 0)
                        };
                var dvItem = digValuePanel;
                // Keeps the wrapper's width in step whenever the LED panel resizes.
                dvItem.Resize += digValuePanel_Resize;
                var panel = new Panel();
                panel.Controls.Add(digValuePanel);
                panel.AutoScroll = true;
                Controls.Add(panel);
                panel.Location = new Point(width + 1, 0);
                panel.Dock = DockStyle.Left;
                // Leaves room for a vertical scroll bar and the wrapper's margin beside the LED
                // panel, the same formula used in digValuePanel_Resize.
                panel.Width = digValuePanel.Width + SystemInformation.VerticalScrollBarWidth + panel.Margin.All;
                width += panel.Width;
                // Panels are added to DigValuePanels only after all are laid out in this loop, and
                // subscriptions start afterwards, so Handle finds every index filled.
                DigValuePanels.Insert(0, dvItem);
            }
            // Every block is polled at the same user-set measurement period.
            int period = Melrevio.ARM.Properties.Settings.Default.MeasurePeriod;
            // Each block is subscribed by address and size with this form as subscriber. The last
            // argument is the client id that Handle switches on.
            lzgMemoryBlockDC = terminal.MemMapManager[MemType.DC];
            terminal.MemoryReader.Add(
                new MemReaderInfo(lzgMemoryBlockDC.Address, lzgMemoryBlockDC.Size, period, null),
                this, 1);
            lzgMemoryBlockMaskInOut = terminal.MemMapManager[MemType.MCO];
            terminal.MemoryReader.Add(
                new MemReaderInfo(lzgMemoryBlockMaskInOut.Address, lzgMemoryBlockMaskInOut.Size, period, null),
                this, 2);
            lzgMemoryBlockInLogic = terminal.MemMapManager[MemType.LOGIC_INPUT_SIGNAL];
            terminal.MemoryReader.Add(
                new MemReaderInfo(lzgMemoryBlockInLogic.Address, lzgMemoryBlockInLogic.Size, period, null),
                this, 3);
            lzgMemoryBlockInDT = terminal.MemMapManager[MemType.DT_STATUS];
            terminal.MemoryReader.Add(
                new MemReaderInfo(lzgMemoryBlockInDT.Address, lzgMemoryBlockInDT.Size, period, null),
                this, 4);
            lzgMemoryBlockOutDT = terminal.MemMapManager[MemType.DT_OUT];
            terminal.MemoryReader.Add(
                new MemReaderInfo(lzgMemoryBlockOutDT.Address, lzgMemoryBlockOutDT.Size, period, null),
                this, 5);
            lzgMemoryBlockInPrc = terminal.MemMapManager[MemType.SDWR];
            terminal.MemoryReader.Add(
                new MemReaderInfo(lzgMemoryBlockInPrc.Address, lzgMemoryBlockInPrc.Size, period, null),
                this, 6);
            // Client 7 is read on the same schedule as the others.
            lzgMemoryBlockTmpLogic = terminal.MemMapManager[MemType.LOGIC_TMP];
            terminal.MemoryReader.Add(
                new MemReaderInfo(lzgMemoryBlockTmpLogic.Address, lzgMemoryBlockTmpLogic.Size, period, null),
                this, 7);
            lzgMemoryBlockInOutProtect = terminal.MemMapManager[MemType.INOUT_PROTECT_SIGNAL];
            terminal.MemoryReader.Add(
                new MemReaderInfo(lzgMemoryBlockInOutProtect.Address, lzgMemoryBlockInOutProtect.Size, period, null),
                this, 8);
            lzgMemoryBlockOutLogic = terminal.MemMapManager[MemType.OUT_LOG_SIGNAL];
            terminal.MemoryReader.Add(
                new MemReaderInfo(lzgMemoryBlockOutLogic.Address, lzgMemoryBlockOutLogic.Size, period, null),
                this, 9);
        }

        /// <summary>
        /// Resizes the wrapper Panel around an LED panel, keeping the scroll bar and margin
        /// allowance used at creation.
        /// </summary>
        private void digValuePanel_Resize(object sender, EventArgs e)
        {
            var control = sender as Control;
            if (sender == null || control == null) 
                return;
            // Assumes the sender has already been placed in its wrapper panel, as InitializeConfig
            // does before any resize can matter.
            control.Parent.Width = control.Width + SystemInformation.VerticalScrollBarWidth + control.Parent.Margin.All;
        }

        #endregion Methods

        /// <summary>
        /// Fixed description of one LED panel: which bit-naming rule to use, how many LED columns
        /// it shows, its title and the caption of each column.
        /// </summary>
        private struct DVInfo
        {
            /// <summary>
            /// Количество светодиодов
            /// </summary>
            public readonly int Countled;

            /// <summary>
            /// Тип отображаемого параметра
            /// </summary>
            public readonly GraphDiscreteValues GraphDiscreteValue;

            /// <summary>
            /// Подписи колонок
            /// </summary>
            public readonly string[] LEDCaptions;

            /// <summary>
            /// Заголовок
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// Countled is expected to equal ledcaptions.Length, as every entry in InitializeForm
            /// passes it.
            /// </summary>
            public DVInfo(
                GraphDiscreteValues graphdiscretevalues,
                int countled,
                string title,
                string[] ledcaptions)
            {
                GraphDiscreteValue = graphdiscretevalues;
                Countled = countled;
                Title = title;
                LEDCaptions = ledcaptions;
            }
        }

        /// <summary>
        /// Selects the naming rule in GetLEDNames. The display order comes from the order of
        /// DVInfos, not from these values.
        /// </summary>
        private enum GraphDiscreteValues
        {
            /// <summary>
            /// Измерительный орган
            /// </summary>
            IzmOrgan,
            /// <summary>
            /// Реле реружения цепи
            /// </summary>
            RecCircuit,
            /// <summary>
            /// Ступени ОТ ПРЗА
            /// </summary>
            InOutProtect,
            /// <summary>
            /// Логика
            /// </summary>
            LogicDTs,
            /// <summary>
            /// Выходные реле
            /// </summary>
            LogicOuts
        }
    }
}
