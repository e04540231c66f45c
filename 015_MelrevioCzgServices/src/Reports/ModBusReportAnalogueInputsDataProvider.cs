/*
 * Describes the analogue inputs for the ModBus report by grouping the configuration's chain list
 * into inputs and phases. Consecutive Real chains whose base names match, once a trailing phase
 * suffix (A, B, C, AB, BC, CA) is removed, form one input. Scanning stops at the first chain that
 * is not Real. GetChainFirstPhase finds the first chain of a group by its ordinal, and the name,
 * phase count, phase name and sensor type accessors all start from that chain. The data type
 * passed to the constructor selects the start address, word size and type name, while per-signal
 * names stay empty.
 */
using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;

namespace Melrevio.CzgServices.Reports
{
    public class ModBusReportAnalogueInputsDataProvider : SignalsReportSheetDataProvider
    {
        #region Properties

        private CZGChainList ChainList
        {
            get { return Config.ChainList; }
        }

        public override string RegistratorGroupName
        {
            get { return RegGrpName; }
        }

        #endregion
        #region Fields
        /// <summary>
        /// Fixed at construction. It decides the values of ModBusStartAddress, DataSizeInWords and
        /// DataTypeName.
        /// </summary>
        private readonly ModBusReportAnalogueInputDataType _analogInputDataType;
        #endregion
        #region Consts
        private const string RegGrpName = "Analogue";
        #endregion 
        #region Constructors

        public ModBusReportAnalogueInputsDataProvider(CZGConfig czgConfig, ModBusReportAnalogueInputDataType analogInputDataType) : base(czgConfig)
        {
            SetGroupName("Аналоговые входы:");
            _analogInputDataType = analogInputDataType;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Looks at the last two characters of the trimmed name and trims them. If the result is a
        /// phase code, it returns the trimmed text before it. For example, "U A" gives "U" and "I
        /// AB" gives "I". Otherwise it returns the argument unchanged and untrimmed. The trimmed
        /// name must be at least two characters long, or Substring throws.
        /// </summary>
        private static string ExtractChainName(string fullChainName)
        {
            int len = fullChainName.Trim().Length;
            string ph = fullChainName.Trim().Substring(len - 2, 2).Trim();
            if (ph == "A" || ph == "B" || ph == "C" || ph == "AB" || ph == "BC" || ph == "CA")
            {
                return fullChainName.Trim().Substring(0, len - 2).Trim();
            }
            return fullChainName;
        }

        /// <summary>
        /// Mirrors ExtractChainName with the same two-character test, but returns the phase code,
        /// such as "A" from "U A", or an empty string when there is none.
        /// </summary>
        private static string ExtractChainPhase(string fullChainName)
        {
            int len = fullChainName.Trim().Length;
            string ph = fullChainName.Trim().Substring(len - 2, 2).Trim();
            if (ph == "A" || ph == "B" || ph == "C" || ph == "AB" || ph == "BC" || ph == "CA")
            {
                return ph;
            }
            return string.Empty;
        }

        /// <summary>
        /// Walks the leading Real chains and counts a new group each time the base name differs
        /// from the previous one. It returns the chain that starts group number chainIndex, or null
        /// if there are fewer groups. Because the previous name starts as an empty string, a first
        /// chain whose base name is empty does not open a group.
        /// </summary>
        private CZGChain GetChainFirstPhase(int chainIndex)
        {
            int currentIndex = 0;
            string prevChainName = "";
            for (int i = 0; i < ChainList.Count && ChainList[i].ChainType == CZGChainType.Real; i++)
            {
                CZGChain chain = ChainList[i];
                string cur = ExtractChainName(chain.Name);
                if (cur != prevChainName)
                {
                    if (currentIndex == chainIndex)
                    {
                        return chain;
                    }
                    currentIndex++;
                    prevChainName = ExtractChainName(chain.Name);      
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same consecutive-name grouping as GetChainFirstPhase. For example, "U A", "U
        /// B", "U C", "I A" counts 2. A base name that appears again after a different one is
        /// counted again.
        /// </summary>
        public int AnalogInputsCount
        {
            get
            {
                CZGChainList tmpChainList = Config.ChainList;
                int retVal = 0;
                string prevChainName = "";
                for (int i = 0; i < tmpChainList.Count && tmpChainList[i].ChainType == CZGChainType.Real; i++)
                {
                    CZGChain chain = tmpChainList[i];
                    string cur = ExtractChainName(chain.Name);
                    if (cur != prevChainName)
                    {
                        retVal++;
                        prevChainName = cur;
                    }
                }
                return retVal;
            }
        }

        public string GetChainName(int chainIndex)
        {
            // chainIndex must be below AnalogInputsCount, because a null first chain is
            // dereferenced here.
            return ExtractChainName(GetChainFirstPhase(chainIndex).Name);
        }

        /// <summary>
        /// Starting after the group's first chain, at its Index plus one, this counts the following
        /// Real chains with the same base name. For "U A", "U B", "U C" the result is 3. An unknown
        /// group yields 1.
        /// </summary>
        public int GetChainPhaseCount(int chainIndex)
        {
            var chain = GetChainFirstPhase(chainIndex);
            
            var retVal = 1;
            if (chain == null) return retVal;

            var firstChainName = ExtractChainName(chain.Name);
            for (var i = chain.Index + 1;
                        i < ChainList.Count && ChainList[i].ChainType == CZGChainType.Real;
                        i++)
            {
                // Пока имена совпадают, считаем фазы
                if (ExtractChainName(ChainList[i].Name) != firstChainName)
                {
                    break;
                }

                retVal++;
            }
            return retVal;
        }

        /// <summary>
        /// The total number of phase values over all inputs. Each term rescans the chain list from
        /// the start.
        /// </summary>
        public override int SignalCount
        {
            get
            {
                int retVal = 0;
                for (int i = 0; i < AnalogInputsCount; i++)
                    retVal += GetChainPhaseCount(i);
                return retVal;
            }
        }

        /// <summary>
        /// Assumes the phases of a group sit at consecutive positions after its first chain.
        /// phaseIndex 0 is the first chain itself.
        /// </summary>
        public string GetChainPhaseName(int chainIndex, int phaseIndex)
        {
            var chain = GetChainFirstPhase(chainIndex);
            return null == chain ? string.Empty : ExtractChainPhase(ChainList[chain.Index + phaseIndex].Name);
        }

        /// <summary>
        /// Like GetChainName, this requires a valid group index.
        /// </summary>
        public SensorInputType GetChainSensorType(int chainIndex)
        {
            return GetChainFirstPhase(chainIndex).GetSensorType();
        }

        /// <summary>
        /// Analogue rows are described through the chain accessors, so the per-signal names are
        /// empty.
        /// </summary>
        public override string GetSignalName(int signalIndex)
        {
            return string.Empty;
        }

        public override string GetSignalNameInFS(int signalIndex)
        {
            return string.Empty;
        }

        #endregion
        /// <summary>
        /// Uses the code library map block that matches the data type. Any other data type gives 0.
        /// </summary>
        public override int ModBusStartAddress
        {
            get
            {
                switch (_analogInputDataType)
                {
                    case ModBusReportAnalogueInputDataType.Double:
                        return Config.LZGConfig.CodeLibMap[CodeLibMapBlockIndex.VectorMeasurementInDouble].Maybe(x => x.Address);
                    case ModBusReportAnalogueInputDataType.Float:
                        return Config.LZGConfig.CodeLibMap[CodeLibMapBlockIndex.VectorMeasurementsInFloat].Maybe(x => x.Address);
                    default:
                        return default(int);
                }
            }
        }

        /// <summary>
        /// A double spans 4 ModBus words and a float spans 2, matching the value layouts in the
        /// current-values descriptions.
        /// </summary>
        public int DataSizeInWords
        {
            get
            {
                switch (_analogInputDataType)
                {
                    case ModBusReportAnalogueInputDataType.Double:
                        return 4;
                    case ModBusReportAnalogueInputDataType.Float:
                        return 2;
                    default:
                        return default(int);
                }
            }
        }

        public string DataTypeName
        {
            get
            {
                switch (_analogInputDataType)
                {
                    case ModBusReportAnalogueInputDataType.Double:
                        return "double";
                    case ModBusReportAnalogueInputDataType.Float:
                        return "float";
                    default:
                        return string.Empty;
                }
            }
        }

    }
}
