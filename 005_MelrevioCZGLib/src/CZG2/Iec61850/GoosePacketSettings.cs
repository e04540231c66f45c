/*
 * Holds the configurable parameters of one GOOSE packet: multicast MAC, application ID, control
 * block, data set and GOOSE ID names, configuration version, VLAN, interface index, encoding and
 * no-data mode. Each value lives in an ICzgParameter that the constructor creates with its
 * default. Every public property then reads and writes through GetCzgParameterValue and
 * SetCzgParameterValue of the base CZGObject rather than through a field of its own.
 * AllowedToEditOrRemove ties the packet to the owning configuration's settlement cycle, and Index
 * and Title are virtual hooks for subclasses.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    [Serializable]
    public class GoosePacketSettings : CZGObject
    {
        /// <summary>
        /// Every parameter must exist before any property is touched, because the accessors only
        /// forward to these parameter objects. The three name strings start empty and the rest take
        /// the Default constants below.
        /// </summary>
        public GoosePacketSettings()
        {
            MulticastMacAddress_Param = CreateCzgParameter(DefaultMulticastMacAddress);
            ApplicationId_Param = CreateCzgParameter(DefaultApplicationId);
            ControlBlockName_Param = CreateCzgParameter(string.Empty);
            DataSetName_Param = CreateCzgParameter(string.Empty);
            GooseId_Param = CreateCzgParameter(string.Empty);
            GooseConfigurationVersion_Param = CreateCzgParameter(DefaultGooseConfigurationVersion);

            VLanEnabled_Param = CreateCzgParameter(DefaultVLanEnabled);
            VLanID_Param = CreateCzgParameter(DefaultVLanID);
            VLanPriority_Param = CreateCzgParameter(DefaultVLanPriority);

            NetworkInterfaceIndex_Param = CreateCzgParameter(DefaultNetworkInterfaceIndex);

            FixedEncoding_Param = CreateCzgParameter(DefaultFixedEncoding);

            NoDataBehaviour_Param = CreateCzgParameter(DefaultNoDataBehaviour);
        }

        /// <summary>
        /// This default passes CheckStartsWithForStandardMacAddress, because "01-0c-cd-01-00-00"
        /// begins with "01-0C-CD-01" once case is ignored.
        /// </summary>
        public const string DefaultMulticastMacAddress = "01-0c-cd-01-00-00";
        public const int DefaultApplicationId = 0x3fff;   //0x3fff - макс.
        public const int DefaultGooseConfigurationVersion = 0;

        public const bool DefaultVLanEnabled = false;
        public const int DefaultVLanID = 0;
        public const int DefaultVLanPriority = 4;

        public const int DefaultNetworkInterfaceIndex = 0;

        public const bool DefaultFixedEncoding = false;

        public const int DefaultNoDataBehaviour = 0;

        /// <summary>
        /// Bounds 0 and 0x3fff for the application ID; DefaultApplicationId equals the upper bound.
        /// </summary>
        public static readonly IntegerRange ApplicationIdRange = new IntegerRange(0, 0x3fff);

        protected CzgConfig2 _config;
        public CzgConfig2 CzgConfig
        {
            get { return _config; }
        }

        /// <summary>
        /// The base class reports 0; it is virtual so a subclass can report another value.
        /// </summary>
        public virtual int Index
        {
            get { return 0; }
        }

        public ICzgParameter<string> MulticastMacAddress_Param { get; protected set; }
        public string MulticastMacAddress
        {
            get { return GetCzgParameterValue(MulticastMacAddress_Param); }
            set { SetCzgParameterValue(MulticastMacAddress_Param, value); }
        }

        public ICzgParameter<int> ApplicationId_Param { get; protected set; }
        public int ApplicationId
        {
            get { return GetCzgParameterValue(ApplicationId_Param); }
            set { SetCzgParameterValue(ApplicationId_Param, value); }
        }

        public ICzgParameter<string> ControlBlockName_Param { get; protected set; }
        public string ControlBlockName
        {
            get { return GetCzgParameterValue(ControlBlockName_Param); }
            set { SetCzgParameterValue(ControlBlockName_Param, value); }
        }

        public ICzgParameter<string> DataSetName_Param { get; protected set; }
        public string DataSetName
        {
            get { return GetCzgParameterValue(DataSetName_Param); }
            set { SetCzgParameterValue(DataSetName_Param, value); }
        }

        public ICzgParameter<string> GooseId_Param { get; protected set; }
        public string GooseId
        {
            get { return GetCzgParameterValue(GooseId_Param); }
            set { SetCzgParameterValue(GooseId_Param, value); }
        }


        /// <summary>
        /// Unlike the protected-set parameters above, the VLAN, interface, encoding and no-data
        /// parameters have private setters, so subclasses cannot replace them, and their backing
        /// fields are marked NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public ICzgParameter<bool> VLanEnabled_Param { get; private set; }

        public bool VLanEnabled
        {
            get
            {
                return GetCzgParameterValue(VLanEnabled_Param);
            }
            // Changing the flag also resets the ID: enabling from false sets VLanID to 2,
            // disabling sets it to 0, and assigning the current value leaves VLanID alone. The
            // comparison reads the old flag, so the ID must be written before the flag is stored.
            set
            {
                if (value != VLanEnabled)
                    VLanID = value ? 2 : 0;

                SetCzgParameterValue(VLanEnabled_Param, value);
            }
        }

        [field: NonSerialized]
        public ICzgParameter<int> VLanID_Param { get; private set; }

        public int VLanID
        {
            get { return GetCzgParameterValue(VLanID_Param); }
            set { SetCzgParameterValue(VLanID_Param, value); }
        }

        [field: NonSerialized]
        public ICzgParameter<int> VLanPriority_Param { get; private set; }

        public int VLanPriority
        {
            get { return GetCzgParameterValue(VLanPriority_Param); }
            set { SetCzgParameterValue(VLanPriority_Param, value); }
        }

        public ICzgParameter<int> GooseConfigurationVersion_Param { get; protected set; }

        public int GooseConfigurationVersion
        {
            get { return GetCzgParameterValue(GooseConfigurationVersion_Param); }
            set { SetCzgParameterValue(GooseConfigurationVersion_Param, value); }
        }

        [field: NonSerialized]
        public ICzgParameter<int> NetworkInterfaceIndex_Param { get; private set; }

        /// <summary>
        /// Индекс интерфейса отправки пакетов
        /// </summary>
        public int NetworkInterfaceIndex
        {
            get { return GetCzgParameterValue(NetworkInterfaceIndex_Param); }
            set { SetCzgParameterValue(NetworkInterfaceIndex_Param, value); }
        }

        [field: NonSerialized]
        public ICzgParameter<bool> FixedEncoding_Param { get; private set; }

        public bool FixedEncoding
        {
            get { return GetCzgParameterValue(FixedEncoding_Param); }
            set { SetCzgParameterValue(FixedEncoding_Param, value); }
        }


        [field: NonSerialized]
        public ICzgParameter<int> NoDataBehaviour_Param { get; private set; }

        /// <summary>
        /// Режим поведения подачи пакетов при отсуствии(невалидности) данных
        /// </summary>
        public int NoDataBehaviour
        {
            get { return GetCzgParameterValue(NoDataBehaviour_Param); }
            set { SetCzgParameterValue(NoDataBehaviour_Param, value); }
        }

        /// <summary>
        /// This is a plain auto-property, not a CZG parameter, so it bypasses the
        /// Get/SetCzgParameterValue path that every other setting here uses.
        /// </summary>
        public int GooseIndexBindingDataModel { get; set; }

        /// <summary>
        /// The result is true when there is no configuration or the configuration does not support
        /// a settlement cycle. Otherwise, because &amp;&amp; binds tighter than ||, the packet must
        /// not be the cycle's Goose. No settlement-cycle signal may point to it as StatusOutGoose
        /// or InauthenticityOutGoose, or as the Owner of either in-GOOSE data entry. An empty
        /// signal list passes All. The == true and != true comparisons turn the nullable results of
        /// ?. into plain booleans.
        /// </summary>
        public bool AllowedToEditOrRemove
        {
            get
            {
                return CzgConfig?.SettlementCycleSupported() != true ||
                       !ReferenceEquals(CzgConfig?.SettlementCycle.Goose, this) &&
                       CzgConfig?.SettlementCycle.SettlementCycleSignals.All(x =>
                           !ReferenceEquals(x.StatusOutGoose, this) && !ReferenceEquals(x.StatusInGooseDataEntry?.Owner, this) &&
                           !ReferenceEquals(x.InauthenticityOutGoose, this) && !ReferenceEquals(x.InauthenticityInGooseDataEntry?.Owner, this)) == true;
            }
        }

        /// <summary>
        /// Empty in the base class; virtual so subclasses can supply a title.
        /// </summary>
        public virtual string Title => string.Empty;

        /// <summary>
        /// This is a case-insensitive prefix test against StartOfStandardMacAddress, so both
        /// "01-0c-cd-01-…" and "01-0C-CD-01-…" pass.
        /// </summary>
        public bool CheckStartsWithForStandardMacAddress() =>
            MulticastMacAddress.StartsWith(StartOfStandardMacAddress, StringComparison.OrdinalIgnoreCase);

        public const string StartOfStandardMacAddress = "01-0C-CD-01";
    }
}
