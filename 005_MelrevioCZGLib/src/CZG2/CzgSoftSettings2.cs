using System;
using System.Collections;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using Version = Melrevio.CZGLib.CZG.Version.CZGVersion;

namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Описывает параметры Лог и Сист <see cref="CzgConfig2"/>
	/// </summary>
	[Serializable]
	public class CzgSoftSettings2 : CzgComponent2
	{
	    #region CzgComponent2 Implementation

	    public const string _ComponentName = "Soft";

        /// <summary>
        /// Имя компонента. минимум 2 символа
        /// </summary>
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        #endregion

        #region Подписки

        /// <summary>
        /// Вызывает изменение частоты выборки
        /// </summary>
        [field: NonSerialized]
        public event EventHandler WorkingFrequencyChangedEvent;


		/// <summary>
		/// Вызывается при изменении использования ЦПЛ
		/// </summary>
		[field: NonSerialized]
		public event EventHandler UseCpLogicChangedEvent;

		#endregion

	    public ICzgParameter<bool> CpLogicEnabled_Param { get; private set; }

	    /// <summary>
	    /// В уставках станции можно выключить работу ЦПЛ в регистраторе
	    /// </summary>
	    public bool CPLogicEnabled
	    {
	        get => this.GetCzgParameterValue(CpLogicEnabled_Param);
	        set
	        {
	            // The current value is compared first, so UseCpLogicChangedEvent fires only on an
	            // actual change. The sender passed is Owner, the whole config, not this object.
	            if (CPLogicEnabled != value)
	            {
	                this.SetCzgParameterValue(CpLogicEnabled_Param, value);
	                UseCpLogicChangedEvent?.Invoke(Owner, null);
	            }
	        }
	    }

	    public ICzgParameter<int> CpLogicRecalculationPeriodMs_Param { get; private set; }

	    /// <summary>
	    /// Период обновления состояния ЦПЛ
	    /// </summary>
	    public int CpLogicRecalculationPeriodMs
	    {
	        get => this.GetCzgParameterValue(CpLogicRecalculationPeriodMs_Param);
	        set => this.SetCzgParameterValue(CpLogicRecalculationPeriodMs_Param, value);
	    }

	    public ICzgParameter<bool> OperationalControlSettingsEnabled_Param { get; private set; }

	    /// <summary>
	    /// Включить СО
	    /// </summary>
	    public bool OperationalControlSettingsEnabled
	    {
	        get => this.GetCzgParameterValue(OperationalControlSettingsEnabled_Param);
	        set
	        {
	            // Returns early when the value is unchanged, so
	            // OperationalControlSettingsEnabledHandler runs only on a real change. Unlike the
	            // CP logic setter, it passes this object as sender.
	            if (OperationalControlSettingsEnabled == value) return;
	            this.SetCzgParameterValue(OperationalControlSettingsEnabled_Param, value);
	            // This is a public delegate field rather than an event, invoked here with null
	            // arguments.
	            OperationalControlSettingsEnabledHandler?.Invoke(this, null);
	        }
	    }

	    public ICzgParameter<int> DspAnalogRegSample_Param { get; private set; }

	    /// <summary>
	    /// Период дискретизации аналоговых входов для фиксации записей по превышению уставки
	    /// </summary>
	    public int DspAnalogRegSample
	    {
	        get => this.GetCzgParameterValue(DspAnalogRegSample_Param);
	        set => this.SetCzgParameterValue(DspAnalogRegSample_Param, value);
	    }

	    public ICzgParameter<CzgRelayBlockCircuit> TestRelay_Param { get; private set; }

	    /// <summary>
	    /// Ключ работы регистратора в тестовом режиме
	    /// </summary>
	    public CzgRelayBlockCircuit TestRelay
	    {
	        get => this.GetCzgParameterValue(TestRelay_Param);
	        set => this.SetCzgParameterValue(TestRelay_Param, value);
	    }

	    public ICzgParameter<bool> DisableRecalcOnSave_Param { get; private set; }

	    /// <summary>
	    /// Отменить перерасчеты защит после сохранения
	    /// </summary>
	    public bool DisableRecalcOnSave
	    {
	        get => this.GetCzgParameterValue(DisableRecalcOnSave_Param);
	        set => this.SetCzgParameterValue(DisableRecalcOnSave_Param, value);
	    }

		#region Настройки синхронизации времени и дат

	    public ICzgParameter<bool> TimeCorrectionEnabled_Param { get; private set; }

	    public bool TimeCorrectionEnabled
	    {
	        get => this.GetCzgParameterValue(TimeCorrectionEnabled_Param);
	        set => this.SetCzgParameterValue(TimeCorrectionEnabled_Param, value);
	    }

	    public ICzgParameter<int> TimeOnSwitchTo_0_Param { get; private set; }

	    public int TimeOnSwitchTo_0
	    {
	        get => this.GetCzgParameterValue(TimeOnSwitchTo_0_Param);
	        set => this.SetCzgParameterValue(TimeOnSwitchTo_0_Param, value);
	    }

	    public ICzgParameter<int> TimeOnSwitchTo_1_Param { get; private set; }

	    public int TimeOnSwitchTo_1
	    {
	        get => this.GetCzgParameterValue(TimeOnSwitchTo_1_Param);
	        set => this.SetCzgParameterValue(TimeOnSwitchTo_1_Param, value);
	    }
		#endregion

		/// <summary>
		/// Ключ работы регистратора в тестовом режиме с дискретным элементом на шкафу
		/// </summary>
		public CzgDigitalCabinetOutput TestRelayDigitalCabinetOutput
		{
			get
			{
				// Without a test relay there is nothing to match, so null is returned without
				// scanning the outputs.
				if (TestRelay == null)
					return null;

				// The cast to object makes == a reference comparison, so the output must be bound
				// to the very same relay circuit instance. Its normal connector state must also be
				// Off. When several outputs qualify, the first in list order wins; when none does,
				// the result is null.
				return Owner
					.DigitalCabinetOutputList
					.FirstOrDefault(cabinetOutput => (object)cabinetOutput.BlockCircuit == TestRelay &&
					                                cabinetOutput.NormalConnectorState == CzgCabinetOutputConnectorState.Off);
			}
		}

	    #region ParamsForIecSettingsEditor

	    /// <summary>
	    /// Перерыв подключения (время ожидания в сек)
	    /// </summary>
	    public ICzgParameter<int> SleepModeWaitTimeInSeconds_Param { get; private set; }
	    public int SleepModeWaitTimeInSeconds
	    {
	        get => this.GetCzgParameterValue(SleepModeWaitTimeInSeconds_Param);
	        set => this.SetCzgParameterValue(SleepModeWaitTimeInSeconds_Param, value);
	    }

	    /// <summary>
	    /// Тайм-аут авторизации (таймаут входа)
	    /// </summary>
	    public ICzgParameter<int> LoginTimeoutInSeconds_Param { get; private set; }
	    public int LoginTimeoutInSeconds
	    {
	        get => this.GetCzgParameterValue(LoginTimeoutInSeconds_Param);
	        set => this.SetCzgParameterValue(LoginTimeoutInSeconds_Param, value);
	    }

		/// <summary>
		/// Параметр для расчета измеряемых величин в ЦП.
		/// </summary>
		public ICzgParameter<int> CalcMeasurands_Param { get; private set; }

		/// <summary>
		/// Свойство для расчета измеряемых величин в ЦП.
		/// </summary>
	    public int CalcMeasurands
	    {
	        get => this.GetCzgParameterValue(CalcMeasurands_Param);
	        set => this.SetCzgParameterValue(CalcMeasurands_Param, value);
	    }

	    /// <summary>
	    /// Карта памяти терминала.
	    /// </summary>
	    public ICzgParameter<CompactFlash> Flash_Param { get; private set; }

	    public CompactFlash Flash
	    {
	        get => this.GetCzgParameterValue(Flash_Param);
	        set => this.SetCzgParameterValue(Flash_Param, value);
	    }

	    /// <summary>
	    /// Частота выборок  
	    /// </summary>
	    public ICzgParameter<LzgWorkingFrequency> WorkingFrequency_Param { get; private set; }

	    public LzgWorkingFrequency WorkingFrequency
	    {
	        get => this.GetCzgParameterValue(WorkingFrequency_Param);
	        set => this.SetCzgParameterValue(WorkingFrequency_Param, value);
	    }

	    public ICzgParameter<bool> IsChangeWorkingFrequency_Param { get; private set; }

		/// <summary>
		/// Включено изменение частоты выборок при срабатывании панорамы
		/// </summary>
		public bool IsChangeWorkingFrequency
		{
			get => this.GetCzgParameterValue(IsChangeWorkingFrequency_Param);
			set => this.SetCzgParameterValue(IsChangeWorkingFrequency_Param, value);
		}

		/// <summary>
		/// Частота расчета логики ЦП, Гц
		/// </summary>
		public ICzgParameter<int> LogicFrequency_Param { get; private set; }

	    /// <summary>
	    /// Частота расчета логики ЦП, Гц
	    /// </summary>
	    public int LogicFrequency
	    {
	        get => this.GetCzgParameterValue(LogicFrequency_Param);
	        set => this.SetCzgParameterValue(LogicFrequency_Param, value);
	    }

	    /// <summary>
	    /// Настройки панорамной регистрации
	    /// </summary>
	    public CzgOscillographySettings OscillographySettings { get; set; }

	    /// <summary>
	    /// Предельный возраст пакета SV
	    /// </summary>
	    public ICzgParameter<int> SmvPackageAgeLimit_Param { get; private set; }

	    public int SmvPackageAgeLimit
	    {
	        get => this.GetCzgParameterValue(SmvPackageAgeLimit_Param);
	        set => this.SetCzgParameterValue(SmvPackageAgeLimit_Param, value);
	    }

	    /// <summary>
	    /// Период передачи данных
	    /// </summary>
	    public ICzgParameter<int> UserDataPeriod_Param { get; private set; }

	    public int UserDataPeriod
	    {
	        get => this.GetCzgParameterValue(UserDataPeriod_Param);
	        set => this.SetCzgParameterValue(UserDataPeriod_Param, value);
	    }

	    public ICzgParameter<int> OscillFrequency_Param { get; private set; }

	    /// <summary>
	    /// Частота дискретизации для осциллографирования
	    /// (0 - Одинарная частота,1 - Двойная частота,2 - Учетверенная частота)
	    /// </summary>
	    public int OscillFrequency
	    {
	        get => this.GetCzgParameterValue(OscillFrequency_Param);
	        set => this.SetCzgParameterValue(OscillFrequency_Param, value);
	    }

	    /// <summary>
	    /// Возвращает значение частоты дискретизации осциллографа
	    /// в зависимости от значения Melrevio.CZGLib.CZG2.CzgSoftSettings2.OscillFrequency 
	    /// (0 - Одинарная частота,1 - Двойная частота,2 - Учетверенная частота) 
	    /// </summary>
	    public int GetOscillFrequencyValue
	    {
	        get
	        {
                // OscillFrequency picks a multiplier for the working frequency: 1 doubles it, 2
                // quadruples it, and 0 or any other value leaves it as is. For example, with a
                // working frequency of 1200, a value of 2 gives 4800 and a value of 7 gives 1200.
                switch (OscillFrequency)
                {
                    case 1:
                    {
                        return WorkingFrequency.Frequency * 2;
                    }
                    case 2:
                    {
                        return WorkingFrequency.Frequency * 4;
                    }

                    default:
                    {
                        return WorkingFrequency.Frequency;
                    }
                }
	        }
	    }

	    /// <summary>
	    /// Базисная частота измеряемых параметров по входу V1
	    /// </summary>
	    public ICzgParameter<string> BaseFrequency_Param { get; private set; }
	    public string BaseFrequency
	    {
	        get => this.GetCzgParameterValue(BaseFrequency_Param);
	        set => this.SetCzgParameterValue(BaseFrequency_Param, value);
	    }

	    /// <summary>
	    /// Reports the change flag of the soft time-sync child object, not of any parameter of this
	    /// class.
	    /// </summary>
	    public bool IsTimeCorrectionChanged => SoftTimeSyncSettings.IsChanged;

	    #region ProjectTreeView HiLite State Management Support

	    /// <summary>
	    /// Источник синхронизации по аппаратному каналу синхронизации TSP и TSM.
	    /// </summary>
	    public ICzgParameter<LzgSyncSource> SynchSrcHardware_Param { get; private set; }

	    public LzgSyncSource SynchSrcHardware
	    {
	        get => this.GetCzgParameterValue(SynchSrcHardware_Param);
	        set => this.SetCzgParameterValue(SynchSrcHardware_Param, value);
	    }

	    public CzgProgrammableValue ThresholdTrigger
	    {
	        get => this.GetCzgParameterValue(ThresholdTrigger_Param);
	        set => this.SetCzgParameterValue(ThresholdTrigger_Param, value);
	    }

	    /// <summary>
	    /// Источник синхронизации по общему источнику синхронизации IRIG-B.
	    /// </summary>
	    public ICzgParameter<LzgSyncSource> SynchSrcIRIGB_Param { get; private set; }

	    public LzgSyncSource SynchSrcIRIGB
	    {
	        get => this.GetCzgParameterValue(SynchSrcIRIGB_Param);
	        set => this.SetCzgParameterValue(SynchSrcIRIGB_Param, value);
	    }

	    /// <summary>
	    /// Пункт по умолчанию, отображаемый при выходе из сервиса в схеме меню.
	    /// </summary>
	    public ICzgParameter<int> DefaultMenuItemNum_Param { get; private set; }

	    public int DefaultMenuItemNum
	    {
	        get => this.GetCzgParameterValue(DefaultMenuItemNum_Param);
	        set => this.SetCzgParameterValue(DefaultMenuItemNum_Param, value);
	    }

	    /// <summary>
	    /// Подпункт по умолчанию, отображаемый при выходе из сервиса в схеме меню.
	    /// </summary>
	    public ICzgParameter<int> DefaultMenuItemSubNum_Param { get; private set; }

	    public int DefaultMenuItemSubNum
	    {
	        get => this.GetCzgParameterValue(DefaultMenuItemSubNum_Param);
	        set => this.SetCzgParameterValue(DefaultMenuItemSubNum_Param, value);
	    }

	    /// <summary>
	    /// Режим отображения аналоговых значений
	    /// </summary>
	    public ICzgParameter<int> AnalogValuesShowMode_Param { get; private set; }

	    public int AnalogValuesShowMode
	    {
	        get => this.GetCzgParameterValue(AnalogValuesShowMode_Param);
	        set => this.SetCzgParameterValue(AnalogValuesShowMode_Param, value);
	    }

	    public ICzgParameter<int> ModbusProtectLevel_Param { get; private set; }

	    public int ModbusProtectLevel
	    {
	        get => this.GetCzgParameterValue(ModbusProtectLevel_Param);
	        set => this.SetCzgParameterValue(ModbusProtectLevel_Param, value);
	    }

	    #endregion

	    /// <summary>
		/// Настройки промышленной сети
		/// </summary>
	    public CzgTerminalNetworkSettings TerminalNetworkSettings { get; private set; }

		/// <summary>
		/// Настройки АСУ
		/// </summary>
	    public CzgAsuSettings AsuSettings { get; private set; }

	    public CzgSoftTimeSyncSettings2 SoftTimeSyncSettings { get; set; }

	    public CzgHardTimeSyncSettings2 HardTimeSyncSettings { get; set; }

	    public CzgLangSettings LangSettings { get; set; }

        public CzgRegistratorPcapSettings RegistratorPcapSettings { get; set; }

	    /// <summary>
	    /// Invoked by the OperationalControlSettingsEnabled setter after the new value has been
	    /// stored.
	    /// </summary>
	    public EventHandler OperationalControlSettingsEnabledHandler;
	    /// <summary>
	    /// Backing parameter for ThresholdTrigger, kept as a public field and created in the
	    /// constructor with the other sync-related parameters.
	    /// </summary>
	    public ICzgParameter<CzgProgrammableValue> ThresholdTrigger_Param;

		#endregion

		/// <summary>
		/// Конструктор
		/// </summary>
		public CzgSoftSettings2(CzgConfig2 owner)
			: base(owner)
		{
			DspAnalogRegSample_Param = CreateCzgParameter(0);

			TestRelay_Param = CreateCzgParameter<CzgRelayBlockCircuit>();

			SynchSrcHardware_Param = CreateCzgParameter<LzgSyncSource>();
			ThresholdTrigger_Param = CreateCzgParameter<CzgProgrammableValue>();
			SynchSrcIRIGB_Param = CreateCzgParameter<LzgSyncSource>();

			DisableRecalcOnSave_Param = CreateCzgParameter(false);

			TimeCorrectionEnabled_Param = CreateCzgParameter<bool>();
			TimeOnSwitchTo_0_Param = CreateCzgParameter<int>();
			TimeOnSwitchTo_1_Param = CreateCzgParameter<int>();

		    // The limit entries are looked up by name only when the owner, its LZGConfig and its
		    // limits list all exist. Even then, each lookup result is checked for null below
		    // before use.
		    LzgLimitBase suspendTimeoutLimit = null, loginTimeoutLimit = null, calcMeasurandsLimit = null;
		    var isValidOwner = owner != null && owner.LZGConfig != null;
            if (isValidOwner && owner.LZGConfig.LimitsList != null)
		    {
		        suspendTimeoutLimit = owner.LZGConfig.LimitsList["SuspendTimeout_0"];
		        loginTimeoutLimit = owner.LZGConfig.LimitsList["LoginTimeout"];
		        calcMeasurandsLimit = owner.LZGConfig.LimitsList["Soft_CalcMeasurands_0"];
		    }

			// Falls back to 600 seconds when the limit entry is missing. int.Parse uses the
			// current culture and throws if the entry's DefaultValue is null or not an integer
			// string.
			var defValue = int.Parse(suspendTimeoutLimit != null ? suspendTimeoutLimit.DefaultValue : "600");
			SleepModeWaitTimeInSeconds_Param = CreateCzgParameter(defValue);

		    // The login timeout has the same 600 fallback, and the same parse rules apply.
		    defValue = int.Parse(loginTimeoutLimit != null ? loginTimeoutLimit.DefaultValue : "600");
		    LoginTimeoutInSeconds_Param = CreateCzgParameter(defValue);

		    // Measurand calculation falls back to 500 when the Soft_CalcMeasurands_0 entry is
		    // missing.
		    defValue = int.Parse(calcMeasurandsLimit != null ? calcMeasurandsLimit.DefaultValue : "500");
		    CalcMeasurands_Param = CreateCzgParameter(defValue);

			// The flash default is taken from the LZG config's compact flash list through the
			// Maybe chain, starting from owner.
			Flash_Param = CreateCzgParameter(owner
				.Maybe(x => x.LZGConfig)
			    .Maybe(x => x.CompactFlashList.DefaultCompactFlash));

		    // The ?? fallback applies when the chain yields null, including an empty working
		    // frequency list. The default is then a new LzgWorkingFrequency built from 1200, 24
		    // and false.
		    var defWorkingFrequency = (owner
		        .Maybe(x => x.LZGConfig)
		        .Maybe(x => x.WorkingFrequencyList.FirstOrDefault())
		                               ?? new LzgWorkingFrequency(1200, 24, false));

		    // The callback raises WorkingFrequencyChangedEvent with this object as sender, unless
		    // the owning config is in the Loading state. Values applied while a file is read
		    // therefore do not notify subscribers.
		    WorkingFrequency_Param = CreateCzgParameter(defWorkingFrequency,
				() =>
				{
				    var config = owner;
				    if (config.ConfigState != CzgConfigState.Loading)
				        WorkingFrequencyChangedEvent?.Invoke(this, EventArgs.Empty);
				});

		    // The Soft_LogicFrequency_0 default is used only if the entry exists and its
		    // DefaultValue is non-empty; otherwise "0" is parsed. The entry is looked up by name
		    // up to three times.
		    var defLogicFrequency = int.Parse(isValidOwner && owner.LZGConfig.LimitsList != null &&
                                              owner.LZGConfig.LimitsList["Soft_LogicFrequency_0"] != null &&
                                              !string.IsNullOrEmpty(owner.LZGConfig.LimitsList["Soft_LogicFrequency_0"].DefaultValue) 
                                                        ? owner.LZGConfig.LimitsList["Soft_LogicFrequency_0"].DefaultValue 
                                                        : "0");
		    LogicFrequency_Param = CreateCzgParameter(defLogicFrequency);

			// All six child settings objects are always created. Each is assigned to its property
			// inside the call, so it is registered at the same moment it is stored.
			RegisterChildEntities(
				OscillographySettings = new CzgOscillographySettings(this),
				TerminalNetworkSettings = new CzgTerminalNetworkSettings(this),
				AsuSettings = new CzgAsuSettings(this),
				SoftTimeSyncSettings = new CzgSoftTimeSyncSettings2(this),
				HardTimeSyncSettings = new CzgHardTimeSyncSettings2(this),
				LangSettings = new CzgLangSettings(this));

            if (isValidOwner && owner.LZGConfig.LZGVersion >= (Version)"5.0.0.2")
                RegisterChildEntities(
                    RegistratorPcapSettings = new CzgRegistratorPcapSettings(this));

			// The SV package age limit defaults to 4 and the user data period to 300, regardless
			// of the LZG config.
			SmvPackageAgeLimit_Param = CreateCzgParameter(4);
			UserDataPeriod_Param = CreateCzgParameter(300);

			OscillFrequency_Param = CreateCzgParameter(0);
			// Base frequency starts as "50" and display mode as 0. Both can be replaced from the
			// limits list below when it exists.
			var defBaseFrequency = "50";
		    var defDisplayValuesType = 0;
            if (isValidOwner && owner.LZGConfig.LimitsList != null)
		    {
		        // The Soft_BaseFrequency default is copied as is, without the empty-string check
		        // that the logic frequency uses.
		        if (owner.LZGConfig.LimitsList["Soft_BaseFrequency"] != null)
		            defBaseFrequency = owner.LZGConfig.LimitsList["Soft_BaseFrequency"].DefaultValue;

		        if (owner.LZGConfig.LZGVersion >= (Version)"4.1.0.9" &&
		            owner.LZGConfig.LimitsList["Soft_DisplayValuesType"] != null)
		            defDisplayValuesType = int.Parse(owner.LZGConfig.LimitsList["Soft_DisplayValuesType"].DefaultValue);
		    }

			BaseFrequency_Param = CreateCzgParameter(defBaseFrequency);

			DefaultMenuItemNum_Param = CreateCzgParameter(0);
			DefaultMenuItemSubNum_Param = CreateCzgParameter(0);

		    AnalogValuesShowMode_Param = CreateCzgParameter(defDisplayValuesType);
			// Each change of this parameter runs GetAnalogValuesShowMode, which keeps the
			// parameter's display text in step with its value.
			AnalogValuesShowMode_Param.ChangedCZGParameterEvent += GetAnalogValuesShowMode;

			// These defaults do not depend on the LZG config: Modbus protect level 3, CP logic
			// enabled, a 100 ms recalculation period, and both operational control and working
			// frequency change turned off.
			ModbusProtectLevel_Param = CreateCzgParameter(3);
			CpLogicEnabled_Param = CreateCzgParameter(true);
			CpLogicRecalculationPeriodMs_Param = CreateCzgParameter(100);
			OperationalControlSettingsEnabled_Param = CreateCzgParameter(false);
			IsChangeWorkingFrequency_Param = CreateCzgParameter(false);
		}

		public bool CheckAvailabilitySyncSource(LzgSyncSource syncSource, CzgCpuBlock czgCpuBlock = null, CzgWaveFaultCalcBlock czgWaveBlock = null, CzgSvBlock czgSvBlock = null)
		{
			// Blocks passed in by the caller take precedence; the owner's block list fills in
			// whichever were left null.
			var localCzgCpuBlock = czgCpuBlock ?? Owner.BlockList.CpuBlock;
			var localCzgWaveBlock = czgWaveBlock ?? Owner.BlockList.WaveFaultBlock;
			var localCzgSvBlock = czgSvBlock ?? Owner.BlockList.SvBlock;

			// With no CPU, wave-fault or SV block at all, no source can be available, so the
			// answer is false.
			if (localCzgCpuBlock == null && localCzgWaveBlock == null && localCzgSvBlock == null)
				return false;

			// The SV block contributes a mask only when its LZG block is an LzgSensorSmv2; any
			// other type counts as 0.
			var smvLevelDetectionBlock = localCzgSvBlock?.LzgBlock as LzgSensorSmv2;
			var syncSourceMask = (localCzgCpuBlock?.LzgBlock.SyncSourceMask ?? 0) | (smvLevelDetectionBlock?.SyncSourceMask ?? 0);
			// The CPU mask, the SV mask and the wave block's sync source number are ORed together.
			// A missing wave block or wave LZG block contributes 0x01 instead. For example, a CPU
			// mask of 0x04 with no SV or wave block gives 0x05, which sets bits 0 and 2.
			var mask = syncSourceMask | (localCzgWaveBlock?.LzgBlock?.SyncSourceNumber ?? 0x01);
			var bitArr = new BitArray(new[] { mask });
			// The source's Index selects a bit of the 32-bit mask. With mask 0x05, index 0 and
			// index 2 return true and index 1 returns false. An index of 32 or more throws
			// ArgumentOutOfRangeException from BitArray.
			var ret = bitArr[syncSource.Index];

			return ret;
		}

		private void GetAnalogValuesShowMode(object sender, EventArgs e)
		{
			// Senders other than a CZGParameter<int> are ignored.
			var param = sender as CZGParameter<int>;
			if (param == null) return;
			// A value of 1 selects the primary values text; every other value, including 0,
			// selects the secondary values text.
			param.ValueString = param.Value == 1 ? Resources.CzgSoftSettings_PrimaryValues : Resources.CzgSoftSettings_SecondaryValues;

		}

		#region Implementation CZGObject

		public override string GetPath()
		{
			// This path is the root for the nested settings; CzgTerminalNetworkSettings builds its
			// own path by appending to it.
			return Resources.CzgSoftSettings_SystemParameters;
		}

		#endregion
	}
}
