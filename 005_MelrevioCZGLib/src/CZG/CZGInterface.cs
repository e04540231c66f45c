namespace Melrevio.CZGLib.CZG
{
    #region using

    using System;

    using Syrotec.AltFXtension;

    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZG2;
	using Melrevio.CZGLib.LZG;
	using Melrevio.CZGLib.LZG2;

    #endregion

    /// <summary>
    /// Соответствует элементу &lt;Интерфейс&gt; файла конфигурации.
    /// </summary>
    [Serializable]
    public class CZGInterface : CZGElement<CZGInterfaceList>
    {
        /// <summary>
        /// Type code of the Ethernet interface.
        /// </summary>
        public const int EthernetType = 6;

        /// <summary>
        /// CzgParameter for <see cref="Enable"/>.
        /// </summary>
        public ICzgParameter<bool> Enable_Param { get; private set; }

        /// <summary>
        /// CzgParameter for <see cref="SyncEnable"/>.
        /// </summary>
        public ICzgParameter<bool> SyncEnable_Param { get; private set; }

        /// <summary>
        /// CzgParameter for <see cref="WriteEnable"/>.
        /// </summary>
        public ICzgParameter<bool> WriteEnable_Param { get; private set; }

        /// <summary>
        /// CzgParameter for <see cref="TurnEnable"/>.
        /// </summary>
        public ICzgParameter<bool> TurnEnable_Param { get; private set; }

        /// <summary>
        /// CzgParameter for <see cref="ProgramProtocol"/>.
        /// </summary>
        public ICzgParameter<LzgProgramProtocol> ProgramProtocol_Param { get; private set; }

        /// <summary>
        /// CzgParameter for <see cref="SerialProtocolIndex"/>.
        /// </summary>
        public ICzgParameter<int> ProtocolIndex_Param { get; private set; }

        /// <summary>
        /// CzgParameter for <see cref="EnableDynamic"/>
        /// </summary>
        public ICzgParameter<bool> EnableDynamic_Param { get; private set; }

        public void SetLzgInterface(LZGInterface iface)
        {
            LzgInterface = iface;
        }
        /// <summary>
        /// False when no lzg interface is attached, unlike the Is* properties below, which read
        /// LzgInterface without a null check.
        /// </summary>
        public bool IsService => LzgInterface?.IsService ?? false;

        #region Properties

        public LZGInterface LzgInterface { get; private set; }

        public int SerialProtocolIndex
		{
		    get => this.GetCzgParameterValue(ProtocolIndex_Param);
            set
            {
                this.SetCzgParameterValue(ProtocolIndex_Param, value);
                // After the protocol index changes the sync interface is rechecked, since the new
                // protocol may not be allowed for time sync.
                CheckTimeSyncProtocol();
            }
        }

		/// <summary>
		/// Активно ли текущее соединение.
		/// </summary>
        public bool Enable { get => this.GetCzgParameterValue(Enable_Param);
            set
            {
                // Returning on an unchanged value keeps the owner from being notified when nothing
                // changed.
                if (Enable_Param.Value == value) return;
                this.SetCzgParameterValue(Enable_Param, value);
                Owner?.OnInterfaceEnabledChanged(this);
            }
        }

		/// <summary>
		/// Является ли текущее соединение синхронизирующим.
		/// </summary>
        public bool SyncEnable
        {
            get => this.GetCzgParameterValue(SyncEnable_Param);
            set
            {
                if (SyncEnable_Param.Value == value) return;
                this.SetCzgParameterValue(SyncEnable_Param, value);
                Owner?.OnInterfaceSyncChanged(this);
            }
        }

		/// <summary>
		/// Получить текущее значение разрешения возможности сервисного доступа. 
		/// При том версия конфигурации может полностью запрещать состояние.
		/// </summary>
		/// <returns>true, если разрешена возможность сервисного доступа. Иначе - false.</returns>
		/// <remarks>Версия 2.51.</remarks>
		public bool ServiceEnable
        {
		    get
		    {
                var czgConfig2 = OwnerHelper.GetOwner<CzgConfig2>(Owner);
		        // Configs with the extended service function read the edit-parameters flag; all
		        // others read WriteEnable, so the two flags are separate stores.
		        return this.GetCzgParameterValue(czgConfig2 != null && czgConfig2.ExtendedServiceFunctionSupported()
		                                             ? EditParamsServiceEnabled_Param
		                                             : WriteEnable_Param);
		    }
		    set
            {
                var czgConfig2 = OwnerHelper.GetOwner<CzgConfig2>(Owner);
                this.SetCzgParameterValue(czgConfig2 != null && czgConfig2.ExtendedServiceFunctionSupported()
                                              ? EditParamsServiceEnabled_Param
                                              : WriteEnable_Param, value);
            }
        }

		/// <summary>
		/// Указывает, принадлежит ли текущий интерфейс к коммутируемым (для GSMа , радиомодема и т.п.).
		/// </summary>
        public bool TurnEnable
        { 
            get => this.GetCzgParameterValue(TurnEnable_Param);
            set => this.SetCzgParameterValue(TurnEnable_Param, value);
        }

        public ICzgParameter<bool> SWConfServiceEnabled_Param { get; private set; }

        /// <summary>
        /// Разрешает смену конфигурации.
        /// </summary>
        public bool SWConfServiceEnabled
        {
            get
            {
                return this.GetCzgParameterValue(SWConfServiceEnabled_Param); 
            }
            set
            {
                this.SetCzgParameterValue(SWConfServiceEnabled_Param, value);
            }
        }

        /// <summary>
        /// CzgParameter for <see cref="EditParamsServiceEnabled"/>.
        /// </summary>
        public ICzgParameter<bool> EditParamsServiceEnabled_Param { get; private set; }

        public bool EditParamsServiceEnabled
        {
            get
            {
				return this.GetCzgParameterValue(EditParamsServiceEnabled_Param); 
            }
            set
            {
				this.SetCzgParameterValue(EditParamsServiceEnabled_Param, value);
			}
		}

		/// <summary>
		///CzgParameter for <see cref="ISTestingServiceEnabled"/>.
		/// </summary>
		public ICzgParameter<bool> ISTestingServiceEnabled_Param { get; private set; }

		public bool ISTestingServiceEnabled
        {
            get
            {
				return this.GetCzgParameterValue(ISTestingServiceEnabled_Param); 
            }
            set
            {
				this.SetCzgParameterValue(ISTestingServiceEnabled_Param, value);
			}
		}

        public bool IsDynamicEnabled
        {
            get
            {
                return this.GetCzgParameterValue(EnableDynamic_Param); 
            }
            set
            {
                this.SetCzgParameterValue(EnableDynamic_Param, value);
            }
        }

        public LzgProgramProtocol ProgramProtocol
        {
			get
			{
				if (Owner.Owner.CzgVersion >= (CZGVersion)("4.4.0.0"))
				{
					if (SerialProtocolIndex > 0 && ((CzgConfig2)Owner.Owner).SerialProtocols.Count >= SerialProtocolIndex)
						return ((CzgConfig2)Owner.Owner).SerialProtocols[SerialProtocolIndex - 1].LzgProgramProtocol;
					else
						return null;
				}
				else return this.GetCzgParameterValue(ProgramProtocol_Param);
			}
            // The setter always writes the stored parameter, which the getter ignores from version
            // 4.4.0.0.
            set => this.SetCzgParameterValue(ProgramProtocol_Param, value);
        }

        public void CheckDynamicIp()
        {
            // Dynamic addressing is turned off only when all three services are disabled; it is
            // never turned back on here.
            if (!SWConfServiceEnabled && !EditParamsServiceEnabled && !ISTestingServiceEnabled)
                IsDynamicEnabled = false;
        }

        #region Не являющиеся спецификационными свойства


		/// <summary>
		/// Является ли интерфейс ETHERNET.
		/// </summary>
		public bool IsEthernet => LzgInterface.IsEthernet;


		/// <summary>
		/// Является ли интерфейс COM1.
		/// </summary>
		public bool IsCom1 => LzgInterface.IsCom1;

		/// <summary>
		/// Является ли интерфейс COM2.
		/// </summary>
		public bool IsCom2 => LzgInterface.IsCom2;
				

		/// <summary>
		/// Является ли интерфейс USB.
		/// </summary>
        public bool IsUSB => LzgInterface.IsUsb;


		/// <summary>
		/// Является ли интерфейс любым последовательным.
		/// </summary>
		public bool IsSerial => LzgInterface.IsCom1 || LzgInterface.IsCom2 || LzgInterface.IsUsb || LzgInterface.IsRS;


		/// <summary>
		/// Является ли интерфейс только блоком регистрации аварийных осциллограмм.
		/// </summary>
		public bool IsOnlyWaveFaultBlock => LzgInterface.TypeBlock == 21;

		
		/// <summary>
		/// Есть ли у текущего интерфейса признак сетевого режима работы.
		/// </summary>
        public bool IsNetWorkMode => LzgInterface.IsNetWorkMode;

		
		/// <summary>
		/// Является ли интерфейс блоком регистрации аналоговых величин, в режиме синхронизации по СОЕВ.
		/// </summary>
        public bool IsWaveSyncTimeMode => LzgInterface.SyncTimeMode == 1;


		/// <summary>
		/// Является ли интерфейс блоком регистрации аналоговых величин, в режиме синхронизации от КП cвязи по CP-SV-ПБ.
		/// </summary>
        public bool IsCpSvSyncPB => IsCpSvInputBlock && LzgInterface.SyncTimeMode == 1;


		/// <summary>
		/// Является ли интерфейс входными аналоговыми величинами.
		/// </summary>
		public bool IsSmvInputBlock => LzgInterface.TypeBlock == 12;


		/// <summary>
		/// Является ли интерфейс блоком входных аналоговых величин с поддержкой CP-SV.
		/// </summary>
        public bool IsCpSvInputBlock
        {
            get
            {
                var czgConfig2 = OwnerHelper.GetOwner<CzgConfig2>(Owner);
                return czgConfig2 != null && czgConfig2.IsCpSvVersion() && IsSmvInputBlock;
            }
        }

		/// <summary>
		/// Разрешено ли добавлять интерфейс в список синхронизующих критериев и сетевых параметров АВТО.
		/// Не оговаривается спецификацией на конфигурацию.
		/// </summary>
        public bool IsAllowInSystemNetworkParameters
        {
            get
            {
				if (Owner.Owner.CzgVersion < (CZGVersion)("4.5.1.2") || Owner.Owner.CzgVersion >= (CZGVersion)("5.0.0.0"))
					return true;
				else return !IsOnlyWaveFaultBlock && IsNetWorkMode;
			}
		}

		/// <summary>
		/// Разрешено ли добавлять интерфейс в список синхронизующих критериев и сетевых параметров АВТО.
		/// Не оговаривается спецификацией на конфигурацию.
		/// </summary>
        public bool IsAllowInSystemSyncParameters
        {
            get
            {
				// Inside the same version range, a wave-fault-only block qualifies with sync mode
				// 2; any other interface needs sync mode 1.
				if (Owner.Owner.CzgVersion < (CZGVersion)("4.5.1.2") || Owner.Owner.CzgVersion >= (CZGVersion)("5.0.0.0"))
					return true;
				else return !IsOnlyWaveFaultBlock && IsWaveSyncTimeMode ||
					IsOnlyWaveFaultBlock && LzgInterface.SyncTimeMode == 2;
			}
        }
        #endregion

		/// <summary>
		/// Ссылка на соответствующие настройки интерфейса в AUModbus.
		/// </summary>
        public IInterfaceSettings LinkedSetting { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CZGInterface"/>.
        /// </summary>
        /// <param name="owner">Ссылка на список интерфейсов, к которому будет приписан новый объект.</param>
		/// <param name="lzgInterface">Указатель на интерфейс базового описания.</param>
        public CZGInterface(CZGInterfaceList owner, LZGInterface lzgInterface) : base(owner)
        {
            // Defaults: enabled, not a sync source, writable, switched, protocol index 0, meaning
            // none.
            Enable_Param = this.CreateCzgParameter(true);
            SyncEnable_Param = this.CreateCzgParameter(false);
            WriteEnable_Param = this.CreateCzgParameter(true);
            ProgramProtocol_Param = this.CreateCzgParameter<LzgProgramProtocol>();
            ProtocolIndex_Param = this.CreateCzgParameter(0);
            TurnEnable_Param = this.CreateCzgParameter(true);
            LzgInterface = lzgInterface ?? throw new ArgumentNullException(nameof(lzgInterface));
            Name = lzgInterface.Name;
			var isService = lzgInterface.IsService;
            // Both service flags default to whether the lzg interface is a service one; the
            // testing flag defaults to its network mode.
            SWConfServiceEnabled_Param = this.CreateCzgParameter(isService);
			EditParamsServiceEnabled_Param = this.CreateCzgParameter(isService);
			ISTestingServiceEnabled_Param = this.CreateCzgParameter(lzgInterface.IsNetWorkMode);
            EnableDynamic_Param = this.CreateCzgParameter(false);
            // The defaults are accepted as the unchanged baseline, so only later edits count as
            // changes.
            AcceptChanges();
        }
        #endregion

        private void CheckTimeSyncProtocol()
        {
			var czgConfig2 = OwnerHelper.GetOwner<CzgConfig2>(Owner);
			// Checked only while the config is in the Work state, so loading and setup can set an
			// index without clearing the sync interface.
			if (czgConfig2 == null || czgConfig2.ConfigState != CzgConfigState.Work) return;

			// If this interface is the sync source and its protocol is not allowed for time sync,
			// the sync source is cleared.
			if (czgConfig2.InterfaceList.SyncInterface == this && ProgramProtocol.NotIn(czgConfig2.SerialProtocols.AllowedUseInTimeSync))
                    czgConfig2.InterfaceList.SyncInterface = null;

		}
    }
}
