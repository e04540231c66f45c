/*
 * Holds the settings for one incoming GOOSE packet. It stores the data entries, a validity signal
 * and the packet parameters, and it sizes and validates them against limits taken from the owning
 * configuration. The constructor reads the device version to choose the data-entry list type and
 * to seed parameter defaults. The size methods add a header size, the lengths of the name strings
 * and a per-type byte cost for each entry. They then compare the total with the maximum APDU size,
 * which decides whether entries can be added or swapped. The validators check a value against the
 * configured ranges and name rules, and check that the pairing of MAC address and application id
 * is unique among the owner's incoming packets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;
using static IEC61850.CidEnums;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;


namespace Melrevio.CZGLib.CZG2.Iec61850
{
    [Serializable]
public class InGoosePacketSettings : GoosePacketSettings, ICzgElement, IDataSetViewModel
    {
        /// <summary>
        /// Extra boolean entry, kept outside DataEntries. The constructor creates it and registers
        /// it as a child entity. ClearBindingsDataEntries unbinds it together with the entries.
        /// </summary>
        public InGoosePacketDataEntry ValiditySignal;

        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        /// <summary>
        /// Narrows the base Owner to InGooseSettings. The cast in the getter fails if the base
        /// owner was set to another type.
        /// </summary>
        public new InGooseSettings Owner
        {
            get { return (InGooseSettings)base.Owner; }
            set { base.Owner = value; }
        }

        /// <summary>
        /// Owner component name joined with the 1-based position, e.g. component "X" at Index 0
        /// gives "X_1".
        /// </summary>
        public string Name
        {
            get
            {
                return Owner.ComponentName + "_" + (Index + 1);
            }
        }

        public override string Title
        {
            get { return "GOOSE_IN_" + (this.Index + 1); }
        }

        public ICzgComponent CzgComponent
        {
            get { return Owner; }
        }

        /// <summary>
        /// Computed each time from the position in the owner's PacketSettings, so it changes when
        /// packets are reordered or removed. Title, Name and GroupIndex all derive from it.
        /// </summary>
        public override int Index
        {
            get { return Owner.PacketSettings.IndexOf(this); }
        }

        /// <summary>
        /// One float entry makes every signal take 4 units of buffer; otherwise each takes 1.
        /// </summary>
        public int SizeSignalInBuffer
        {
            get
            {
                return DataEntries.Any(x => x.DataType == InGoosePacketDataEntryType.@float) ? 4 : 1;
            }
        }

        public InGoosePacketDataEntryList DataEntries { get; private set; }
        /// <summary>
        /// Default cap used when no configuration is passed. The constructor replaces it with the
        /// configuration's limit when one is found.
        /// </summary>
        public int MaxDataEntryCount = 64;

        /// <summary>
        /// Order matters: Owner must be set before GetOwner can walk up to the configuration.
        /// </summary>
        public InGoosePacketSettings(InGooseSettings owner, CzgConfig2 config = null)
        {
            _config = config;
            Owner = owner;
            CzgConfig2 czgConfig2 = owner.GetOwner<CzgConfig2>();
            InGoosePacketDataEntryList dataEntriesList;
            if (czgConfig2?.LZGConfig.LZGVersion >= (CZGVersion)"5.0.0.0")
                dataEntriesList = new InGoosePacketDataEntryList_5000(this);
            else
            if (czgConfig2?.LZGConfig.LZGVersion >= (CZGVersion)"4.1.1.1")
                dataEntriesList = new InGoosePacketDataEntryList_4511(this);
            else
                dataEntriesList = new InGoosePacketDataEntryList(this);
            
            DataEntries = dataEntriesList;
            RegisterChildEntities(
                dataEntriesList,
                ValiditySignal = new InGoosePacketDataEntry(this) { PacketName = Resources.InGoosePacketSettings_Validity, DataType = InGoosePacketDataEntryType.@bool }
                );

            // Without a configuration, the parameters and NoDataBehaviour keep their base defaults
            // and MaxDataEntryCount stays 64.
            if (czgConfig2!=null)
            {
                MulticastMacAddress_Param = this.CreateCzgParameter(czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams0.DefaultValue);
                ApplicationId_Param = this.CreateCzgParameter(Convert.ToInt32(czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams1.DefaultValue));
                ControlBlockName_Param = this.CreateCzgParameter(czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams2.DefaultValue);
                DataSetName_Param = this.CreateCzgParameter(czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams3.DefaultValue);
                GooseId_Param = this.CreateCzgParameter(czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams4.DefaultValue);
                // Configurations for 4508 or higher start the configuration version and
                // NoDataBehaviour at 1; older ones start at 0.
                GooseConfigurationVersion_Param = this.CreateCzgParameter(czgConfig2.Is4508OrHigher() ? 1 : 0);
                MaxDataEntryCount = czgConfig2.MaxInGooseDataEntryCount();
                NoDataBehaviour = czgConfig2.Is4508OrHigher() ? 1 : 0;
            }
            
            Allowed = true;
        }

        /// <summary>
        /// Очищает привязку блоков в дата сет
        /// </summary>
        /// <param name="block"></param>
        public void ClearBindingsDataEntries(CzgDigitalBlock block)
        {
            // A block bound on either side clears both sides and resets both bit indexes to 0. The
            // entries themselves stay in the list.
            if (((CzgBlock2)block).In(this.ValiditySignal.Block1, this.ValiditySignal.Block2))
            {
                this.ValiditySignal.Block1 = null;
                this.ValiditySignal.Block2 = null;
                this.ValiditySignal.BitIndex1 = this.ValiditySignal.BitIndex2 = 0;
            }
            foreach (InGoosePacketDataEntry inGoosePacketDataEntry in DataEntries.Where<InGoosePacketDataEntry>((Func<InGoosePacketDataEntry, bool>)(de =>((CzgBlock2)block).In(de.Block1, de.Block2))))
            {
                inGoosePacketDataEntry.Block1 = null;
                inGoosePacketDataEntry.Block2 = null;
                inGoosePacketDataEntry.BitIndex1 = inGoosePacketDataEntry.BitIndex2 = 0;
            }
        }

        /// <summary>
        /// Удаление Dataentry по блоку
        /// </summary>
        /// <param name="block"></param>
        public void RemoveEntriesByRemovingBlock(CzgBlock2 block)
        {
            // ToList takes a snapshot so that entries can be removed from DataEntries while
            // iterating the matches.
            foreach (InGoosePacketDataEntry item in DataEntries.Where(de => block.In(de.Block1, de.Block2)).ToList())
                DataEntries.Remove(item);
        }

        #region Проверка и вычисление размера входящего GOOOSE
        /// <summary>
        /// Tests whether the entries in the list can change to the given type without going over
        /// the maximum APDU size. With no list, every current entry is tested. The check is the
        /// full size, minus the listed entries' current cost, plus the new type's cost times the
        /// list count. Example: full size 200, two entries costing 3 each, new cost 7: 200 - 6 + 14
        /// = 208, compared with the maximum. A type missing from the table costs 0.
        /// </summary>
        public bool CheckReplaceGooseSize(InGoosePacketDataEntryType type,
            List<InGoosePacketDataEntry> dataEntry = null)
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(Owner);

            // Configurations without a size section put no size limit on replacements.
            if (!config.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection)
                return true;

            var list = dataEntry ?? DataEntries.ToList();
            var gooseInOutMsg = config.LZGConfig.SizeGooseInOutMsg;
            // FixedEncoding picks which per-type byte-cost table and header size apply. This
            // choice is repeated in each size method.
            var typeSizeByte = FixedEncoding ? gooseInOutMsg.TypeSizeByteFix : gooseInOutMsg.TypeSizeByteBix;
            var maxGooseApduSizeOutMsg = gooseInOutMsg.MaxGooseApduSizeOutMsg;
            var currentGooseSize = GetSizeInGoose(null);
            var mustReplaceActualEntrySize = typeSizeByte.ContainsKey(type) ? typeSizeByte[type] * list.Count : 0;
            return (currentGooseSize - GetSizeInGoose(list)) + mustReplaceActualEntrySize <= maxGooseApduSizeOutMsg;
        }

        /// <summary>
        /// Считает размер исходящей телеграммы по сепцификации 7.2 Размер телеграммы Goose
        /// </summary>
        /// <returns></returns>
        public int GetSizeInGoose(List<InGoosePacketDataEntry> dataEntry = null)
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(Owner);

            if (!config.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection)
                return 0;

            var dataEntries = dataEntry ?? DataEntries.OfType<InGoosePacketDataEntry>().ToList();

            var gooseInOutMsg = config.LZGConfig.SizeGooseInOutMsg;
            var typeSizeByte = FixedEncoding ? gooseInOutMsg.TypeSizeByteFix : gooseInOutMsg.TypeSizeByteBix;

            // The header is added only for a full-packet count (dataEntry null). A partial list
            // contributes only its entry costs.
            int size = dataEntry == null ? (FixedEncoding ? gooseInOutMsg.HeaderGooseSizeOutMsgFix : gooseInOutMsg.HeaderGooseSizeOutMsgBix)
                + GetHeaderInGooseSize() : 0;

            foreach (var outGoosePacketDataEntry in dataEntries.OfType<InGoosePacketDataEntry>().ToList())
            {
                InGoosePacketDataEntryType type = outGoosePacketDataEntry.DataType;
                // Types absent from the table add nothing.
                size += typeSizeByte.ContainsKey(type) ? typeSizeByte[type] : 0;
            }
            return size;
        }

        /// <summary>
        /// Считает размер с параметрами
        /// </summary>
        /// <param name="newFixedEncoding"></param>
        /// <param name="newControlBlockNameLen"></param>
        /// <param name="newDataSetNameLen"></param>
        /// <param name="newGooseIdLen"></param>
        /// <returns></returns>
        public int GetSizeInGooseWithParams(bool? newFixedEncoding = null, int? newControlBlockNameLen = null, int? newDataSetNameLen = null, int? newGooseIdLen = null)
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(Owner);
            var gooseInOutMsg = config.LZGConfig.SizeGooseInOutMsg;
            var newEncoding = newFixedEncoding ?? FixedEncoding;

            var size = newEncoding ? gooseInOutMsg.HeaderGooseSizeOutMsgFix : gooseInOutMsg.HeaderGooseSizeOutMsgBix;
            size += newControlBlockNameLen ?? ControlBlockName.Length;
            size += newDataSetNameLen ?? DataSetName.Length;
            size += newGooseIdLen ?? GooseId.Length;

            size += gooseInOutMsg.CalcSumSize(DataEntries.Select(d => d.DataType), newEncoding);

            return size;
        }

        /// <summary>
        /// Проверка - можно ли добавить новую телеграму такого типа
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool CheckAddDataEntriesType(InGoosePacketDataEntryType dataType, int count)
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(Owner);
            var gooseInOutMsg = config.LZGConfig.SizeGooseInOutMsg;
            var typeSizeByte = FixedEncoding ? gooseInOutMsg.TypeSizeByteFix : gooseInOutMsg.TypeSizeByteBix;
            return count * typeSizeByte[dataType] + GetSizeInGooseWithParams() <=
                   gooseInOutMsg.MaxGooseApduSizeOutMsg;
        }

        /// <summary>
        ///  Вычислениев максимального количества DataEntries по типу,
        ///  которое можно добавить
        /// </summary>
        public int CalcDataEntriesMaxCountByType(InGoosePacketDataEntryType dataType)
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(Owner);
            var gooseInOutMsg = config.LZGConfig.SizeGooseInOutMsg;
            var typeSizeByte = FixedEncoding ? gooseInOutMsg.TypeSizeByteFix : gooseInOutMsg.TypeSizeByteBix;
            var maxGooseApduSizeOutMsg = gooseInOutMsg.MaxGooseApduSizeOutMsg;
            var currentGooseSize = GetSizeInGooseWithParams();
            return (maxGooseApduSizeOutMsg - currentGooseSize) / typeSizeByte[dataType];
        }

        // Узнаем размер заголовка
        public int GetHeaderInGooseSize()
        {
            // Sum of the three string lengths, e.g. "CB1", "DS1" and "ID1" give 9. The strings
            // must not be null.
            return ControlBlockName.Length + DataSetName.Length + GooseId.Length;
        }

        // Можно ли ещё добавить DataEntries, не превышая максимальное кол-во и размер
        public bool CanAddDataEntries()
        {
            // Without a size section, only the entry-count cap applies.
            var config = OwnerHelper.GetOwner<CzgConfig2>(Owner);

            if (!config.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection)
                return DataEntries.Count < MaxDataEntryCount;
            
            var typeSizeByte = FixedEncoding ? config.LZGConfig.SizeGooseInOutMsg.TypeSizeByteFix : config.LZGConfig.SizeGooseInOutMsg.TypeSizeByteBix;

            // Uses the cheapest type in the table: if even one entry of that type does not fit, no
            // entry fits. First throws if the table is empty.
            var minType = typeSizeByte.OrderBy(t => t.Value).First().Key;
            return DataEntries.Count < MaxDataEntryCount && CheckAddDataEntriesType(minType, count: 1);
        }

        #endregion

        /// <summary>
        /// Same format as Title, but for an arbitrary index; GetPath uses it for the position in
        /// the old list.
        /// </summary>
        public string GetTitle(int index)
        {
            return "GOOSE_IN_" + (index + 1);
        }

        public virtual bool IsGooseSignalIncomingSignalMap
        {
            get
            {
                CzgConfig2 config2 = this.GetOwner<CzgConfig2>();
                var viBlock = config2.BlockList.VInputBlock;
                // True when the configuration has a virtual input block and that block takes a
                // circuit from this packet itself or from any of its data entries.
                return (viBlock != null) && (viBlock.AnyCircuitSource((ISignalSource) this) ||
                                             DataEntries.Any((d => viBlock.AnyCircuitSource((ISignalSource) d))));
            }
        }
        
        public override string ToString()
        {
            return Title;
        }

        public override string GetPath()
        {
            // Prefers the position in OldList so that paths stay tied to the earlier ordering; a
            // packet absent from it falls back to its current Title.
            var index = Owner.PacketSettings.OldList.IndexOf(this);
            return index < 0 ? Title : GetTitle(index);
        }

        #region IDataSetSignal

        public bool Selected { get; set; }
        
        /// <summary>
        /// Для списка д/подписки, по умолчанию true
        /// </summary>
        public bool Allowed { get; set; }

        #region IDataSetViewModel

        public object Signal => this;

        public int DataSetSignalsIndex { get; set; }

        /// <summary>
        /// Индекс.
        /// </summary>
        public int DisplayIndex => DataSetSignalsIndex + 1;

        public int GroupIndex => Index + 1;

        /// <summary>
        /// Титл группы сигналов.
        /// </summary>
        public string GroupName => Resources.DataSetSettingsViewModel_UpdateProperties_Cостояния_подписки_на_входящие_Goose_сообщения;

        public LZGUnit MeasuringUnit { get; set; }

        public Originator Originator { get; set; }

        public IecDataSetType DataSetType => IecDataSetType.Discrete;

        public string SourceSignal { get; set; }

        public ObjectTypesEnum TypeSourceSignal { get; set; }

        /// <summary>
        /// E.g. Index 1 gives "2: GOOSE_IN_2".
        /// </summary>
        public string TitleWithNumber => GroupIndex + ": " + Title;

        #endregion

        public string ValidatingRangeApplicationId(int id, bool isHex)
        {
            var czgConfig2 = CzgConfig ?? Owner.GetOwner<CzgConfig2>();

            if ((czgConfig2.CzgVersion < (CZGVersion)"4.5.0.9" || 
                czgConfig2.CzgVersion == (CZGVersion)"5.0.0.0") || 
                czgConfig2.CzgVersion == (CZGVersion)"5.0.0.1")
            {
                var appIdMin = Convert.ToInt32(czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams1.Min);
                var appIdMax = Convert.ToInt32(czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams1.Max);
                if (id > appIdMax || id < appIdMin)
                {
                    return string.Format(CultureInfo.CurrentCulture, "[{0}..{1}]", appIdMin.ToString(isHex ? "X" : "D"),
                        appIdMax.ToString(isHex ? "X" : "D"));
                }
            }
            else
            {
                var appIdMin = Convert.ToInt32(czgConfig2.LZGConfig.LimitsList.Iec61850GooseOutParams1.Min);
                var appIdMax = Convert.ToInt32(czgConfig2.LZGConfig.LimitsList.Iec61850GooseOutParams1.Max);
                var appIdIMin = Convert.ToInt32(czgConfig2.LZGConfig.LimitsList.Iec61850GooseOutParams1I.Min);
                var appIdIMax = Convert.ToInt32(czgConfig2.LZGConfig.LimitsList.Iec61850GooseOutParams1I.Max);
                // The id is rejected only when it lies outside both ranges at once.
                if ((id < appIdMin || id > appIdMax) && (id < appIdIMin || id > appIdIMax))
                {
                    return isHex
                        ? string.Format(CultureInfo.CurrentCulture, Resources.RangeDoubleOr, appIdMin.ToString("X"), appIdMax.ToString("X"), appIdIMin.ToString("X"), appIdIMax.ToString("X"))
                        : string.Format(CultureInfo.CurrentCulture, Resources.RangeDoubleOr, appIdMin.ToString("D"), appIdMax.ToString("D"), appIdIMin.ToString("D"), appIdIMax.ToString("D"));
                }
            }
            return null;
        }

        public bool ValidatingMulticastMacAddress(string value, out string errorText, bool isCheckCurrentGoose = true)
        {
            var czgConfig2 = CzgConfig ?? Owner.GetOwner<CzgConfig2>();

            errorText = string.Empty;
            // Normalises before matching: trims, drops hyphens and lowercases, so
            // "01-0C-CD-01-00-01" becomes "010ccd010001", which must be exactly 12 hex digits.
            string newMac = (value ?? "").Trim().Replace("-", "").ToLower(CultureInfo.CurrentCulture);
            if (!Regex.Match(newMac, "^[0-9a-f]{12}$").Success)
                errorText = Resources.MulticastMacAddress_Validating;
            else if (!string.IsNullOrEmpty(newMac) &&
                ApplicationId.In(czgConfig2.Iec61850Settings.InGooseSettings.PacketSettings
                    .Where(x => (!isCheckCurrentGoose || x != this) && x.MulticastMacAddress.Replace("-", "").ToLower(CultureInfo.CurrentCulture).Equals(newMac))
                    .Select(x => x.ApplicationId)))
                errorText = Resources.Iec61850InGooseSettingsViewModel_ApplicationId_Notunique;
            return string.IsNullOrEmpty(errorText);
        }

        /// <summary>
        /// Checks three things in order: parsing (hex or decimal), range, then uniqueness. Each
        /// failure sets msg and returns false. val keeps the parsed number.
        /// </summary>
        public bool ValidatingApplicationId(string value, bool isHex, out string msg, out int val, bool isCheckCurrentGoose = true)
        {
            var czgConfig2 = CzgConfig ?? Owner.GetOwner<CzgConfig2>();
            msg = string.Empty;
            val = 0;
            if (isHex && !int.TryParse(value, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out val))
                msg = Resources.OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_hex;
            else if (!isHex && !int.TryParse(value, out val))
                msg = Resources.OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_dec;
            if (!string.IsNullOrEmpty(msg))
                return false;

            var range = ValidatingRangeApplicationId(val, isHex);
            if (range != null)
            {
                msg = string.Format(CultureInfo.CurrentCulture, Resources.TheValidRange, range);
                return false;
            }

            // Uniqueness here uses this packet's current MulticastMacAddress compared without
            // regard to case but with hyphens kept. It fails when the new id is already used by a
            // packet on that address.
            if (val.In(czgConfig2.Iec61850Settings.InGooseSettings.PacketSettings
                    .Where(x => (!isCheckCurrentGoose || x != this) && x.MulticastMacAddress.Equals(MulticastMacAddress, StringComparison.OrdinalIgnoreCase))
                    .Select(x => x.ApplicationId)))
            {
                msg = Resources.Iec61850InGooseSettingsViewModel_ApplicationId_Notunique;
                return false;
            }
            return true;
        }

        public bool ValidatingControlBlockName(string value, out string msg)
        {
            var czgConfig2 = CzgConfig ?? Owner.GetOwner<CzgConfig2>();

            // The name rules come first; IsValidName fills msg when it fails. An empty value that
            // passes those rules is then rejected separately.
            if (!Iec61850Helper.IsValidName(value, czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams2.AllowUseRusChars, czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams2.AllowUseDigits,
                Resources.GoosePacketSettingsViewModel_Контрольный_блок, out msg))
                return false;
            if (string.IsNullOrEmpty(value))
            {
                msg = Resources.Iec61850OutGooseSettingsViewModel_ControlBlock_NotUnique;
                return false;
            }
            return true;
        }

        public bool ValidatingGooseId(string value, out string msg)
        {
            var czgConfig2 = CzgConfig ?? Owner.GetOwner<CzgConfig2>();

            if (!Iec61850Helper.IsValidName(value, czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams4.AllowUseRusChars, czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams4.AllowUseDigits,
                Resources.GoosePacketSettingsViewModel_Идентификатор_GOOSE, out msg))
                return false;
            // A second check, specific to the configuration, runs only after the general name
            // rules pass.
            if (!Iec61850Helper.GooseIdIsValid(value, czgConfig2))
            {
                msg = Resources.DataSetSettingsViewModel_Name_Недопустимые_символы_в_строке;
                return false;
            }
            return true;
        }

        public bool ValidatingGooseConfigurationVersion(string value, out string msg, out int tempValue)
        {
            var czgConfig2 = CzgConfig ?? Owner.GetOwner<CzgConfig2>();
            
            msg = string.Empty;
            // Accepts integers from 0 up to the configured maximum, inclusive. If parsing fails,
            // tempValue is 0 and the message shows the range.
            if (!int.TryParse(value, out tempValue) || tempValue < 0 ||
                tempValue > czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams5.Max)
            {
                msg = string.Format(Resources.OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid, 0,
                    czgConfig2.LZGConfig.LimitsList.Iec61850GooseInParams5.Max);
                return false;
            }
            return true;
        }

        #endregion
    }
    
    /// <summary>
    /// Pairs a signal source with a parameter that starts at 1.
    /// </summary>
    public class TVItemTag
    {
        public TVItemTag(ISignalSource source)
        {
            Source = source;
            SourceParam = 1;
        }

        public ISignalSource Source { get; private set; }

        public SignalSourceType SourceType
        {
            // A null source gives the enum value 0.
            get { return Source != null ? Source.SourceType : 0; }
        }

        public int SourceParam { get; set; }
    }
}
