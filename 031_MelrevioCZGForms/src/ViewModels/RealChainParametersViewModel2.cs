/*
 * Backs the editor for a real chain phase: which sensor block, sensor output, ASDU, output range
 * (diapason) index and reverse-current flag it uses, and which analog inputs it holds. Every list
 * getter builds a fresh list of choice items from CzgConfig or the current phase on each read.
 * Setters do nothing without a phase or when the value is unchanged; otherwise they ask
 * CzgChainsCommands2 for a command and run it with ExecuteCommand instead of writing to the model.
 * Sampled-value (SV) blocks are handled apart: their outputs belong to ASDUs, so the output list
 * is filtered by the ASDU of the current output. ChainPhaseAnalogInputListItem is the exception to
 * the command path and writes into the phase directly.
 */
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melrevio.CZGForms.ViewModels
{
    public class RealChainParametersViewModel2 : ViewModelBase
    {
        /// <summary>
        /// Created and registered as a command suite in the constructor; every setter that changes
        /// the model gets its command from here.
        /// </summary>
        private readonly CzgChainsCommands2 _chainCommands;

        /// <summary>
        /// Текущая фаза реальной цепи
        /// </summary>
        private CzgRealChain2 m_CurrentChainPhase;
        public CzgRealChain2 CurrentChainPhase
        {
            get { return m_CurrentChainPhase; }
            set
            {
                // The field is stored before notifying so that handlers of the notification read
                // the new phase.
                m_CurrentChainPhase = value;
                NotifyPropertiesChanged();
            }
        }

        /// <summary>
        /// Список датчиков
        /// </summary>
        public List<SensorChoiceListItem> SensorList
        {
            get
            {
                // The Twfl analog-input blocks from WaveFaultIzmerBlocks are appended after the
                // sensor blocks, so they come last in the list.
                return CzgConfig.BlockList                                                  // Все блоки
                    .OfType<CzgSensorBlock2>()                                              // Извлечь тех, у кого тип - датчик
                    .Concat(CzgConfig.BlockList.WaveFaultIzmerBlocks.Where(b => b.BlockType == LzgBlockType2.Module_AnalogInput_Twfl)) // + все блоки ММВ ФИ
                    .Where(sensor => ((sensor as CzgSvBlock)?.Outputs.Count ?? sensor.Outputs.Count) > 0)   // Оставить только блоки, имеющие выходы
                    .Select(sensor => new SensorChoiceListItem(sensor))                     // Создать элемент списка из каждого датчика
                    .ToList();                                                              // Возвращать список элементов
            }
        }

        /// <summary>
        /// Список выходов датчика
        /// </summary>
        public List<SensorOutputChoiceListItem> SensorOutputList
        {
            get
            {
                // An empty list is returned while no phase or no sensor output is selected.
                if (m_CurrentChainPhase == null || m_CurrentChainPhase.SensorOutput == null) return new List<SensorOutputChoiceListItem>();
                // Null unless the current output is an SV output, because SensorASDU only reads
                // the ASDU of a CzgSvSensorOutput.
                var asdu = SensorASDU;
                if (m_CurrentChainPhase.SensorOutput.Sensor is CzgSvBlock)
                {
                    var block = m_CurrentChainPhase.SensorOutput.Sensor as CzgSvBlock;
                    // Only outputs of the ASDU equal to the current output's ASDU are listed; in
                    // the CP SV version, outputs whose CheckEnableSignal is false are left out as
                    // well.
                    return block
                        .ASDUs.Where(asd => asd == asdu)//фильтруем, берем только выбранный из комбо-бокса ASDU
                        .SelectMany(a => CzgConfig.IsCpSvVersion() ? a.SensorOutputs.Where(x => x.CheckEnableSignal()) : a.SensorOutputs)
                        .Select(sensorOutput => new SensorOutputChoiceListItem(sensorOutput))
                        .ToList();
                }
                else
                    return m_CurrentChainPhase.SensorOutput.Sensor.Outputs
                        .Select(sensorOutput => new SensorOutputChoiceListItem(sensorOutput))
                        .ToList();
            }
        }

        public CzgSensorBlock2 Sensor
        {
            get
            {
                // The sensor is derived from the selected output, so it is null until an output is
                // chosen.
                return SensorOutput?.Sensor;
            }

            set
            {
                if (m_CurrentChainPhase == null) return;
                var sensor = m_CurrentChainPhase.SensorOutput?.Sensor;
                if (sensor == value) return;
                // The sensor is changed through a command rather than by setting it on the phase.
                ExecuteCommand(_chainCommands.ChangeRealChainSensor_CreateCommand(m_CurrentChainPhase, value));
            }
        }

        public ICzgSensorOutput2 SensorOutput
        {
            get => m_CurrentChainPhase?.SensorOutput;
            set
            {
                // The new output is compared by reference with the current one; an equal value
                // creates no command.
                if (m_CurrentChainPhase == null || m_CurrentChainPhase.SensorOutput == value) return;
                ExecuteCommand(_chainCommands.ChangeRealChainPhaseSensorOutput_CreateCommand(m_CurrentChainPhase, value));
            }
        }

        public int SensorOutputDiapasonIndex
        {
            get
            {
                // A missing phase reads as range index 0.
                return m_CurrentChainPhase?.SensorOutputDiapasonIndex ?? 0;
            }
            set
            {
                if (m_CurrentChainPhase == null) return;
                if (m_CurrentChainPhase.SensorOutputDiapasonIndex == value) return;
                ExecuteCommand(_chainCommands.ChangeRealChainSensorDiapasonIndex_CreateCommand(m_CurrentChainPhase, value));
            }
        }

        public IList<SensorOutputDiapasonChoiseListItem> AvailableSensorOutputDiapasons
        {
            get
            {
                // With no phase or output a single default range at index 0, built for the
                // configured LZG version, is returned so the choice list is never empty.
                if (m_CurrentChainPhase == null || SensorOutput == null)
                    return new List<SensorOutputDiapasonChoiseListItem>()
                    {                                                       
                        new SensorOutputDiapasonChoiseListItem(new LzgSensorOutputDiapason()                                
                            { LzgVersion = CzgConfig.LzgVersion }, 0)       
                    };

                // SV outputs take their ranges from LzgSensorOutput.Parameters, other outputs from
                // their own Diapasons; in both cases the item index is the range's position in
                // that list.
                if (SensorOutput is CzgSvSensorOutput)
                {
                    var svSensorOutput = SensorOutput as CzgSvSensorOutput;
                    var diapasons = svSensorOutput.LzgSensorOutput.Parameters.Diapasons;
                    return Enumerable.Range(0, diapasons.Count)
                            .Select(diapasonIndex => new SensorOutputDiapasonChoiseListItem(diapasons[diapasonIndex], diapasonIndex))
                            .ToList();
                }
                else
                {
                    return Enumerable.Range(0, m_CurrentChainPhase.SensorOutput.Diapasons.Count)
                            .Select(diapasonIndex =>
                                new SensorOutputDiapasonChoiseListItem(m_CurrentChainPhase.SensorOutput.Diapasons[diapasonIndex], diapasonIndex))
                            .ToList();
                }
            }
        }

        public List<AnalogInputChoiceListItem> AnalogInputList
        {
            get
            {
                return
                    CzgConfig.AnalogInputs
                        .Select(item => new AnalogInputChoiceListItem() { AnalogInput = item })
                        .ToList();
            }
        }

        public List<ChainPhaseAnalogInputListItem> ChainPhaseAnalogInputs
        {
            get
            {
                if (CurrentChainPhase == null)
                    return new List<ChainPhaseAnalogInputListItem>();

                // Items refer to the phase and a slot index, so choosing an input in an item
                // writes back into that slot of the phase.
                return
                    Enumerable.Range(0, CurrentChainPhase.AnalogInputs.Count)
                        .Select(index => new ChainPhaseAnalogInputListItem() { ChainPhase = CurrentChainPhase, AnalogInputIndex = index })
                        .ToList();
            }
        }

        public List<ASDUChoiceListItem> ASDUList
        {
            get
            {
                // ASDUs are only listed for SV sensors; each item gets its position, which is used
                // for the default name of an unnamed ASDU.
                if (Sensor is CzgSvBlock)
                {
                    IList<CzgSvBlockASDU> asdus = (Sensor as CzgSvBlock).GetOwnersASDUs();
                    return
                        Enumerable.Range(0, asdus.Count)
                            .Select(index => new ASDUChoiceListItem(asdus[index], index))
                            .ToList();
                }
                else
                    return new List<ASDUChoiceListItem>(); //empty
            }
        }

        public CzgSvBlockASDU SensorASDU
        {
            get { return (m_CurrentChainPhase?.SensorOutput as CzgSvSensorOutput)?.ASDU; }
            set
            {
                if (m_CurrentChainPhase == null || m_CurrentChainPhase.SensorOutput == value) return;
                ExecuteCommand(_chainCommands.ChangeRealChainsOfGroupPhaseSensorOutputs_CreateCommand(m_CurrentChainPhase, value));
                // Raised after the command so that lists that depend on the ASDU, such as
                // SensorOutputList, are read again.
                NotifyPropertiesChanged();
            }
        }

        public bool ReverseCurrent
        {
            get { return (m_CurrentChainPhase?.SensorOutput as CzgSensorOutput2)?.ReverseCurrent ?? false; }
            set
            {
                // Only outputs of type CzgSensorOutput2 carry the flag; for other outputs the
                // setter does nothing and the getter reads false.
                if (m_CurrentChainPhase == null) return;
                var sensorOutput = m_CurrentChainPhase.SensorOutput as CzgSensorOutput2;
                if (sensorOutput == null || sensorOutput.ReverseCurrent == value) return;
                ExecuteCommand(_chainCommands.ChangeReverseCurrentOutput_CreateCommand(sensorOutput, value));
                NotifyPropertiesChanged();
            }
        }

        public bool ReverseCurrentVisible
        {
            get
            {
                if (m_CurrentChainPhase == null || CzgConfig.CzgVersion < (CZGLib.CZG.Version.CZGVersion)"4.5.0.9" || CzgConfig.CzgVersion == (CZGLib.CZG.Version.CZGVersion)"5.0.0.0" || CzgConfig.CzgVersion == (CZGLib.CZG.Version.CZGVersion)"5.0.0.1")
                    return false;

                var realChain = m_CurrentChainPhase.SensorOutput as CzgSensorOutput2;
                return realChain?.LzgSensorOutput.Parameters.InputType == SensorInputType.Current;
            }
        }

        public RealChainParametersViewModel2()
        {
            // The suite is assigned to the field and registered in one step, so setters always
            // find it.
            RegisterCommandSuite(_chainCommands = new CzgChainsCommands2());
        }

        #region (public) class ASDUChoiceListItem
        public class ASDUChoiceListItem
        {
            public CzgSvBlockASDU ASDU { get; private set; }
            public string Title => GetTitle();

            /// <summary>
            /// Only used to build a default name when the ASDU has none.
            /// </summary>
            private int Index = 0; //for empty name
            public ASDUChoiceListItem(CzgSvBlockASDU asdu, int index)
            {
                ASDU = asdu;
                Index = index;
            }

            private string GetTitle()
            {
                // An unnamed ASDU gets the SV prefix plus its 1-based position, e.g. Index 0 gives
                // prefix + "1"; a reservation ASDU shows "name (own SMV_ID/child SMV_ID)" and any
                // other ASDU "name (SMV_ID)", and a null SVID leaves that part empty.
                var name = (string.IsNullOrEmpty(ASDU.NameOfAsdu) ? CzgFeaturesSv.PrefixThreadSvName + (Index + 1) : ASDU.NameOfAsdu);
                if (ASDU.IsReservationSV)
                    return string.Format(CultureInfo.CurrentCulture, "{0} ({1}/{2})", name, ASDU.SVID?.SMV_ID, ASDU.ChildReservationSv?.SVID?.SMV_ID);
                return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", name, ASDU.SVID?.SMV_ID);
            }
        }
        #endregion

        #region (public) class SensorChoiceListItem
        public class SensorChoiceListItem
        {
            public CzgSensorBlock2 SensorBlock { get; private set; }
            /// <summary>
            /// Shows the block name followed by the name of its LZG block type in parentheses.
            /// </summary>
            public string Title => string.Format("{0}  ({1})",
                SensorBlock.Name,
                SensorBlock.LzgBlock.Name);

            public SensorChoiceListItem(CzgSensorBlock2 sensorBlock)
            {
                SensorBlock = sensorBlock;
            }
        }
        #endregion

        #region (public) class SensorOutputChoiceListItem
        /// <summary>
        /// Элемент с выходом датчика
        /// </summary>
        public class SensorOutputChoiceListItem
        {
            /// <summary>
            /// Выход датчика
            /// </summary>
            public ICzgSensorOutput2 SensorOutput { get; private set; }

            /// <summary>
            /// Отображаемое название выхода датчика
            /// </summary>
            public string Title => string.Format(CultureInfo.CurrentCulture, "{0}: {1}", SensorOutput.Index + 1, SensorOutput.Name);

            /// <summary>
            /// Конструктор
            /// </summary>
            /// <param name="sensorOutput">Выход датчика</param>
            public SensorOutputChoiceListItem(ICzgSensorOutput2 sensorOutput)
            {
                SensorOutput = sensorOutput;
            }
        }
        #endregion

        #region (public) class AnalogInputChoiceListItem
        /// <summary>
        /// Элемент для отображения выбора аналогового входа
        /// </summary>
        public class AnalogInputChoiceListItem
        {
            /// <summary>
            /// Отображаемое название
            /// </summary>
            public string Title => GetAnalogInputTitle(AnalogInput);

            /// <summary>
            /// Аналоговый вход
            /// </summary>
            public CzgAnalogInput AnalogInput { get; set; }

            /// <summary>
            /// Возвращает отображаемое название аналогового входа по умолчанию
            /// </summary>
            /// <param name="analogInput">Аналоговый вход</param>
            /// <returns>Отображаемое название</returns>
            private static string GetAnalogInputTitle(CzgAnalogInput analogInput)
            {
                // Shows the 1-based index, name and phase, e.g. index 0 named "U" on phase "A"
                // gives "1: U A".
                return string.Format(CultureInfo.CurrentCulture, "{0}: {1} {2}",
                    analogInput.Index + 1, analogInput.Name, analogInput.PhaseName);
            }
        }
        #endregion

        #region (public) class ChainPhaseAnalogInputListItem
        public class ChainPhaseAnalogInputListItem
        {
            public CzgRealChain2 ChainPhase { get; set; }
            public int AnalogInputIndex { get; set; }

            public string TemplateName
            {
                get
                {
                    // When the phase has no template name for this slot, the generic analog input
                    // label from resources is shown.
                    string tName = ChainPhase.AnalogInputs.GetAnalogInputTemplateName(AnalogInputIndex);
                    if (string.IsNullOrEmpty(tName))
                        tName = Properties.Resources.ChainPhaseAnalogInputListItem_TemplateName_Аналоговый_вход;
                    return tName;
                }
            }

            public CzgAnalogInput AnalogInput
            {
                get
                {
                    return ChainPhase.AnalogInputs[AnalogInputIndex];
                }
                set
                {
                    // Writes straight into the phase, without going through a command.
                    ChainPhase.AnalogInputs[AnalogInputIndex] = value;
                }
            }
        }
        #endregion
    }
}
