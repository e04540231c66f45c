/*
 * Abstract view model for the settings of one outgoing GOOSE packet, where each setting is an
 * editable parameter wrapper shown as a bindable string or bool property with a matching "Changed"
 * flag. Every property reads and writes slot 0 of its wrapper and reads the flag from
 * IsChanged[0]. The constructor builds the wrappers from the matching *_Param members of the
 * GoosePacketSettings it is given. It attaches validators to the MAC address, control block name
 * and GoID, and creates the fixed-encoding wrapper only when a configuration flag is set. Setters
 * raise PropertyChanged for the value, its flag and any property that shares the same underlying
 * parameter.
 */
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using System;
using System.ComponentModel.DataAnnotations;

namespace Arm4.View
{
    /// <summary>
    /// Класс ViewModel, представляющий настройки пакетов goose
    /// </summary>
    abstract class Iec61850GoosePacketViewModel : ItemViewModel
    {
        #region Parameters

        /// <summary>
        /// Доступность меню управления уставками
        /// </summary>
        public bool IsMenuEnabled => MainViewModel.AllowUserPermission(Terminal200Permissions.MmsControl);
        /// <summary>
        /// Мак-адрес супервизора
        /// </summary>
        protected StringParameterViewModel _macAddress;
        /// <summary>
        /// macAddress изменен?
        /// </summary>
        public bool MacAddressChanged => _macAddress.IsChanged[0];

        /// <summary>
        /// Текущее значение Мак-адрес супервизора
        /// </summary>
        public string MacAddress
        {
            // The stored value is turned into text with ToString, so the view always gets a string
            // whatever type slot 0 holds.
            get { return _macAddress.GetValue(0).ToString(); }
            set
            {
                // The wrapper was given PageViewModelBase.ValidateMacAddress as its BeforeChange
                // hook in the constructor, so the MAC check belongs to the wrapper and not to this
                // setter.
                _macAddress.SetValue(0, value);
                OnPropertyChanged("MacAddress");
                OnPropertyChanged("MacAddressChanged");
            }
        }
        /// <summary>
        /// Идентификатор приложения
        /// </summary>
        protected RangeParamHexViewModel _applicationId;
        /// <summary>
        /// applicationId изменен?
        /// </summary>
        public bool ApplicationIdChanged => _applicationId.IsChanged[0];

        /// <summary>
        /// Текущее значение Идентификатор приложения
        /// </summary>
        public virtual string ApplicationId
        {
            get { return _applicationId.GetValue(0).ToString(); }
            set
            {
                // _applicationId and _applicationIdDec wrap the same ApplicationId_Param, so a
                // write through the hex view also raises ApplicationIdDec and keeps both bound
                // fields in step.
                _applicationId.SetValue(0, value);
                OnPropertyChanged("ApplicationId");
                OnPropertyChanged("ApplicationIdDec");
                OnPropertyChanged("ApplicationIdChanged");
            }
        }

        /// <summary>
        /// Идентификатор приложения
        /// </summary>
        protected ParameterRangeViewModel<int> _applicationIdDec;

        /// <summary>
        /// Текущее значение Идентификатор приложения в десятичной системе
        /// </summary>
        public virtual string ApplicationIdDec
        {
            // Decimal view of the same application identifier, with the same range of 0 to 0xBFFF,
            // which is 0 to 49151.
            get { return _applicationIdDec.GetValue(0).ToString(); }
            set
            {
                // Slot 0 is written here, but the Changed flag that follows is read from the hex
                // wrapper _applicationId, since this wrapper has no flag property of its own.
                _applicationIdDec.SetValue(0, value);
                OnPropertyChanged("ApplicationIdDec");
                OnPropertyChanged("ApplicationId");
                OnPropertyChanged("ApplicationIdChanged");
            }
        }

        /// <summary>
        /// Имя блока управления
        /// </summary>
        protected StringParameterViewModel _controlBlockName;
        /// <summary>
        /// controlBlockName изменен?
        /// </summary>
        public bool ControlBlockNameChanged => _controlBlockName.IsChanged[0];

        /// <summary>
        /// Текущее значение Имя блока управления
        /// </summary>
        public virtual string ControlBlockName
        {
            get { return _controlBlockName.GetValue(0).ToString(); }
            set
            {
                _controlBlockName.SetValue(0, value);
                OnPropertyChanged("ControlBlockName");
                OnPropertyChanged("ControlBlockNameChanged");
            }
        }

        /// <summary>
        /// Имя набора данных
        /// </summary>
        protected StringParameterViewModel _dataSetName;
        /// <summary>
        /// dataSetName изменен?
        /// </summary>
        public bool DataSetNameChanged => _dataSetName.IsChanged[0];

        /// <summary>
        /// Текущее значение Имя набора данных
        /// </summary>
        public virtual string DataSetName
        {
            get { return _dataSetName.GetValue(0).ToString(); }
            set
            {
                // A null value is dropped without any write or notification, whereas the other
                // string setters pass null to their wrappers.
                if(value != null)
                {
                    _dataSetName.SetValue(0, value);
                    OnPropertyChanged("DataSetName");
                    OnPropertyChanged("DataSetNameChanged");
                }
            }
        }
        /// <summary>
        /// Идентификатор GOOSE-сообщения
        /// </summary>
        protected StringParameterViewModel _gooseId;
        /// <summary>
        /// gooseId изменен?
        /// </summary>
        public bool GooseIdChanged => _gooseId.IsChanged[0];

        /// <summary>
        /// Текущее значение Идентификатор GOOSE-сообщения
        /// </summary>
        public virtual string GooseId
        {
            get { return _gooseId.GetValue(0).ToString(); }
            set
            {
                _gooseId.SetValue(0, value);
                OnPropertyChanged("GooseId");
                OnPropertyChanged("GooseIdChanged");
            }
        }

        /// <summary>
        /// Номер версии конфигурации GOOSE
        /// </summary>
        protected ParameterRangeViewModel<int> _gooseConfigurationVersion;
        /// <summary>
        /// gooseConfigurationVersion изменен?
        /// </summary>
        public bool GooseConfigurationVersionChanged => _gooseConfigurationVersion.IsChanged[0];

        /// <summary>
        /// Текущее значение Номер версии конфигурации GOOSE
        /// </summary>
        public string GooseConfigurationVersion
        {
            get { return _gooseConfigurationVersion.GetValue(0).ToString(); }
            set
            {
                _gooseConfigurationVersion.SetValue(0, value);
                OnPropertyChanged("GooseConfigurationVersion");
                OnPropertyChanged("GooseConfigurationVersionChanged");
            }
        }

        /// <summary>
        /// Включение виртуальной локальной сети (VLAN)
        /// </summary>
        private BoolParameterCheckBoxViewModel _vlanEnabled;

        /// <summary>
        /// vlanEnabled изменен?
        /// </summary>
        public bool VLanEnabledChanged => _vlanEnabled.IsChanged[0];
        /// <summary>
        /// Текущее значение Включение виртуальной локальной сети (VLAN)
        /// </summary>
        public bool VLanEnabled
        {
            get { return (bool)_vlanEnabled.GetValue(0); }
            set
            {
                // The new state is stored first; then the VLAN ID wrapper is rebuilt to match it.
                _vlanEnabled.SetValue(0, value);
                // Enabling gives a default and lower bound of 2, and disabling gives 0, so when
                // disabled the ID range becomes 0 to 4094.
                int defaultVal = value ? 2 : 0;
                // A fresh wrapper replaces the old one over packetSetting.VLanID_Param, which
                // discards any ID the user entered. packetSetting is only assigned at the end of
                // the constructor, so this setter depends on construction having finished.
                _vlanID = new ParameterRangeViewModel<int>(packetSetting.VLanID_Param, defaultVal, 4094, null, string.Format(Resources.VLanIDName0,"VlanID"));
                // Writing the default into slot 0 sets the ID to 2 when VLAN is switched on and to
                // 0 when it is switched off.
                _vlanID.SetValue(0, defaultVal);
                OnPropertyChanged("VLanEnabled");
                OnPropertyChanged("VLanEnabledChanged");
                // VlanID and VlanIDChanged are raised because the object behind them has been
                // replaced, not just edited.
                OnPropertyChanged("VlanID");
                OnPropertyChanged("VlanIDChanged");
            }
        }

        /// <summary>
        /// Идентификатор VLAN
        /// </summary>
        protected ParameterRangeViewModel<int> _vlanID;
        /// <summary>
        /// vlanID изменен?
        /// </summary>
        public bool VlanIDChanged => _vlanID.IsChanged[0];

        /// <summary>
        /// Текущее значение Идентификатор VLAN
        /// </summary>
        public string VlanID
        {
            get { return _vlanID.GetValue(0).ToString(); }
            set
            {
                _vlanID.SetValue(0, value);
                OnPropertyChanged("VlanID");
                OnPropertyChanged("VlanIDChanged");
            }
        }

        /// <summary>
        /// Фиксированное кодрование
        /// </summary>
        protected BoolParameterCheckBoxViewModel _fixedEncoding;
        /// <summary>
        /// fixedEncoding изменен?
        /// </summary>
        public bool FixedEncodingChanged => _fixedEncoding?.IsChanged[0] ?? false;

        /// <summary>
        /// Текущее значение Фиксированное кодрование
        /// </summary>
        public virtual bool FixedEncoding
        {
            // _fixedEncoding exists only when Cfg07 was set at construction; without it this
            // getter returns false, and so does FixedEncodingChanged.
            get { return (bool?)_fixedEncoding?.GetValue(0) ?? false; }
            set
            {
                _fixedEncoding.SetValue(0, value);
                OnPropertyChanged("FixedEncoding");
                OnPropertyChanged("FixedEncodingChanged");
            }
        }
        #endregion Parameters

        /// <summary>
        /// Настройка пакетов GOOSE излучения
        /// </summary>
        public GoosePacketSettings packetSetting;
        /// <summary>
        /// Конструктор класса. Устанавливает начальные значения
        /// </summary>
        /// <param name="packet">Параметры пакетов GOOSE выходных сигналов</param>
        internal Iec61850GoosePacketViewModel(GoosePacketSettings packet)
            : base()
        {
            // Each wrapper is bound to the field of packet with the same name, and the resource
            // strings give the captions, several of them formatted with a short protocol tag such
            // as "AppID" or "GoID".
            _macAddress = new StringParameterViewModel(packet.MulticastMacAddress_Param, null, Resources.SupervisionMAC) { BeforeChange = PageViewModelBase.ValidateMacAddress };
            // The hex and decimal wrappers share ApplicationId_Param and the limits 0 to 0xBFFF;
            // only the "hex" format argument differs.
            _applicationId = new RangeParamHexViewModel(packet.ApplicationId_Param, 0, 0xBFFF, null, string.Format(Resources.HeaderApplicationIdName0, "AppID"), "hex");
            _applicationIdDec = new ParameterRangeViewModel<int>(packet.ApplicationId_Param, 0, 0xBFFF, null, string.Format(Resources.HeaderApplicationIdName0, "AppID"));
            _controlBlockName = new StringParameterViewModel(packet.ControlBlockName_Param, null, string.Format(Resources.ControlBlockName0, "GocbRef")) { BeforeChange = ValidationControlBlockName };
            _dataSetName = new StringParameterViewModel(packet.DataSetName_Param, null, string.Format(Resources.DataSet0, "DataSet"));
            _gooseId = new StringParameterViewModel(packet.GooseId_Param, null, string.Format(Resources.GooseIdName0, "GoID")) { BeforeChange = ValidationGooseId };
            _vlanEnabled = new BoolParameterCheckBoxViewModel(packet.VLanEnabled_Param, null, Resources.VLanEnabledName);
            // At construction the VLAN ID range starts at 2 whatever the VLAN enabled state is;
            // the lower bound changes only when VLanEnabled is set.
            _vlanID = new ParameterRangeViewModel<int>(packet.VLanID_Param, 2, 4094, null, string.Format(Resources.VLanIDName0, "VlanID"));
            // The T200Static.Cfg07 flag decides whether the fixed-encoding setting exists for this
            // packet at all.
            if (MainViewModel.T200Static.Cfg07)
            {
                _fixedEncoding = new BoolParameterCheckBoxViewModel(packet.FixedEncoding_Param, null, Resources.FixedEncodingName);
            }
            // The settings object is kept so that the VLanEnabled setter can later rebuild the
            // VLAN ID wrapper over the same parameter.
            this.packetSetting = packet;
        }

        /// <summary>
        /// Валидация имени контрольного блока
        /// </summary>
        /// <param name="val">имя контрольного блока</param>
        protected virtual void ValidationControlBlockName(string val)
        {
            // The naming rules come from the device configuration limits for GOOSE output
            // parameters, which decide whether Russian letters and digits are allowed.
            CzgConfig2 config = MainViewModel.T200Static.Config;
            string description;
            // The helper fills description with its reason on failure, and that text becomes the
            // ValidationException message.
            if (!Iec61850Helper.IsValidName(val, config.LZGConfig.LimitsList.Iec61850GooseOutParams2.AllowUseRusChars, config.LZGConfig.LimitsList.Iec61850GooseOutParams2.AllowUseDigits, null, out description))
                throw new ValidationException(description);
            // The empty check runs after the helper, so an empty name that the helper accepts is
            // still rejected with ValueCannotBeEmpty.
            if (String.IsNullOrEmpty(val)) throw new ValidationException(Resources.ValueCannotBeEmpty);
        }

        /// <summary>
        /// Валидадция идентификатора GOOSE-сообщения
        /// </summary>
        /// <param name="val">идентификатор GOOSE-сообщения</param>
        protected virtual void ValidationGooseId(string val)
        {
            // The whole configuration is passed to the helper, and a failure always reports the
            // same fixed resource message rather than a specific reason.
            if (!Iec61850Helper.GooseIdIsValid(val, MainViewModel.T200Static.Config))
                throw new ValidationException(Resources.GooseIdIsValidStringError);
        }

        /// <summary>
        /// The base class is disposed first, and then the references to every parameter wrapper are
        /// dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // After this, the getters that use these fields without a null check cannot be read;
            // FixedEncoding and FixedEncodingChanged still return false because they go through
            // null-conditional access.
            _macAddress = null;
            _applicationId = null;
            _applicationIdDec = null;
            _controlBlockName = null;
            _dataSetName = null;
            _gooseId = null;
            _vlanEnabled = null;
            _vlanID = null;
            _fixedEncoding = null; 
            _gooseConfigurationVersion = null;
        }
    }
}
