/*
 * Holds the network component of a CZG config and a loader for it. The component keeps two
 * redundancy modes as config parameters: link backup by switch over a primary and a secondary
 * Ethernet interface, and PRP port redundancy over LAN-A and LAN-B. Turning either mode on turns
 * the other off. Choosing interfaces copies the primary's address, mask and gateway onto the
 * secondary, and turning a mode off resets the interfaces that still duplicate the primary's
 * addressing. A separate list holds five PRP settings backed by LZG limits. The loader fills
 * TCP/IP, Ethernet port and interface-switching data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using NLog;

namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// The two redundancy modes are exclusive: each mode's setter clears the other mode before it
	/// does its own setup.
	/// </summary>
	[Serializable]
	public class CzgNetwork : CzgComponent2
	{
		/// <summary>
		/// Имя компонента В КЗГ-файле
		/// </summary>
		public const string _ComponentName = "Network";

		/// <summary>
		/// Имя компонента В КЗГ-файле
		/// </summary>
		public override string ComponentName
		{
			get
			{
				return _ComponentName;
			}
		}

		#region Режим резервирования по коммутатору

		/// <summary>
		///	Параметр "Режим резервирования по коммутатору" 
		/// </summary>
		public ICzgParameter<bool> EnableSwitchMode_Param { get; private set; }

		/// <summary>
		///	Параметр "Основной интерфейс" 
		/// </summary>
		public ICzgParameter<int> PrimaryInterfaceIndex_Param { get; private set; }

		/// <summary>
		///	Параметр "Резервный интерфейс" 
		/// </summary>
		public ICzgParameter<int> SecondaryInterfaceIndex_Param { get; private set; }

		/// <summary>
		///	Параметр "Использовать ping" 
		/// </summary>
		public ICzgParameter<bool> UsePing_Param { get; private set; }

		/// <summary>
		///	Параметр "IP-адрес ping" 
		/// </summary>
		public ICzgParameter<IPAddress> PingIP_Param { get; private set; }

		/// <summary>
		///	Параметр "Taймаут ping" 
		/// </summary>
		public ICzgParameter<int> PingTimeout_Param { get; private set; }

		/// <summary>
		/// Режим резервирования по коммутатору
		/// </summary>
		public bool EnableSwitchMode
		{
			get { return GetCzgParameterValue(EnableSwitchMode_Param); }
			// Turning the mode off clears the flag and resets the duplicated addressing. Turning
			// it on also turns PRP off, then picks interfaces if none are chosen and copies the
			// primary's addressing to the secondary. Assigning false while the mode is already off
			// goes down the enable branch, only stores false and returns early.
			set
			{
				//вырубание режима переключения
				if (EnableSwitchMode && !value)
				{

					this.SetCzgParameterValue(EnableSwitchMode_Param, false);
					DisableRedundancy(RedundancyMode.LinkBackup);

				}
				//включение режима переключения		
				else
				{
					this.SetCzgParameterValue(EnableSwitchMode_Param, value);

					// если включаем резерв. портов, то выключаем резерв. линков
					if (EnablePRP && EnableSwitchMode)
					{
						this.SetCzgParameterValue(EnablePRP_Param, false);
						DisableRedundancy(RedundancyMode.PrpBackup);
					}

					// выход из метода, если не надо включать резервирование
					if (!value) return;

					// обработка случая, когда переключение включено, но для него не заданы параметры
					var etherInterfaces = Owner.InterfaceList.GetEthernetInterfaces();
					// Only non-service interfaces can be picked automatically. The stored indexes
					// still count positions in the full Ethernet list.
					var nonServiceInterfaces = etherInterfaces.Where(i => !i.IsService).ToList();

					// With fewer than two usable interfaces the else branch zeroes both indexes
					// and sets the flag back to false, so enabling has no effect.
					if (nonServiceInterfaces.Count > 1)
					{
						// Equal indexes, such as both at the default 0, mean no pair was chosen.
						// For a list [service, A, B] the first two non-service entries give
						// primary 1 and secondary 2.
						if (PrimaryInterfaceIndex == SecondaryInterfaceIndex)
						{
							this.SetCzgParameterValue(PrimaryInterfaceIndex_Param, etherInterfaces.IndexOf(nonServiceInterfaces[0]));
							this.SetCzgParameterValue(SecondaryInterfaceIndex_Param, etherInterfaces.IndexOf(nonServiceInterfaces[1]));
						}

						// ElementAtOrDefault returns null for an index outside the list, and the
						// as-cast returns null for other setting types. Either case skips the
						// copy.
						var primaryInterface = etherInterfaces.ElementAtOrDefault(PrimaryInterfaceIndex);
						var primarySettings = primaryInterface?.LinkedSetting as CzgTerminalTcpIpSettings;
						if ((primarySettings) != null)
						{
							var secondaryInterface = etherInterfaces.ElementAtOrDefault(SecondaryInterfaceIndex);
							var secondarySettings = secondaryInterface?.LinkedSetting as CzgTerminalTcpIpSettings;
							if ((secondarySettings) != null)
							{
								// The secondary gets the primary's address, mask and gateway
								// through their parameters, so both ports end up with the same
								// addressing.
								this.SetCzgParameterValue(secondarySettings.Address_Param,
									primarySettings.Address);
								this.SetCzgParameterValue(secondarySettings.NetworkMask_Param,
									primarySettings.NetworkMask);
								this.SetCzgParameterValue(secondarySettings.GatewayAddress_Param,
									primarySettings.GatewayAddress);
							}
						}
					}
					else
					{
						this.SetCzgParameterValue(PrimaryInterfaceIndex_Param, 0);
						this.SetCzgParameterValue(SecondaryInterfaceIndex_Param, 0);
						this.SetCzgParameterValue(EnableSwitchMode_Param, false);
					}
				}
			}
		}

		public int PrimaryInterfaceIndex
		{
			get { return GetCzgParameterValue(PrimaryInterfaceIndex_Param); }
			set
			{
				// Outside the Work state the index is only stored, with no swapping and no copying
				// of addresses. The same holds for the other three index setters.
				if ((CzgConfig as CzgConfig2)?.ConfigState != CzgConfigState.Work)
				{
					this.SetCzgParameterValue(PrimaryInterfaceIndex_Param, value);
				}
				else if (value == SecondaryInterfaceIndex)
				{
					// Choosing the index the secondary already holds swaps the two. For example,
					// primary 1 and secondary 2 with a new primary of 2 give secondary 1 and
					// primary 2. This branch copies no addresses.
					this.SetCzgParameterValue(SecondaryInterfaceIndex_Param, PrimaryInterfaceIndex);
					this.SetCzgParameterValue(PrimaryInterfaceIndex_Param, value);
				}
				else
				{
					this.SetCzgParameterValue(PrimaryInterfaceIndex_Param, value);
					// A new primary pushes its addressing onto the current secondary when a
					// redundancy mode is on.
					this.CheckRedundancyParams();
				}
			}
		}

		public int SecondaryInterfaceIndex
		{
			get { return GetCzgParameterValue(SecondaryInterfaceIndex_Param); }
			set
			{
				if ((this.CzgConfig as CzgConfig2)?.ConfigState != CzgConfigState.Work)
				{
					this.SetCzgParameterValue(SecondaryInterfaceIndex_Param, value);
				}
				else if (PrimaryInterfaceIndex == value)
				{
					this.SetCzgParameterValue(PrimaryInterfaceIndex_Param, SecondaryInterfaceIndex);
					this.SetCzgParameterValue(SecondaryInterfaceIndex_Param, value);
				}
				else
				{
					this.SetCzgParameterValue(SecondaryInterfaceIndex_Param, value);
					// This first resets the interfaces, other than the primary, that share the
					// primary's addressing, such as the old secondary. CheckRedundancyParams then
					// copies that addressing onto the new secondary.
					this.DisableRedundancy(RedundancyMode.LinkBackup);
					this.CheckRedundancyParams();
				}
			}
		}

		/// <summary>
		/// Использовать ping
		/// </summary>
		public bool UsePing
		{
			get { return GetCzgParameterValue(UsePing_Param); }
			set { this.SetCzgParameterValue(UsePing_Param, value); }
		}

		/// <summary>
		/// Ip-адрес ping
		/// </summary>
		public IPAddress PingIP
		{
			get { return GetCzgParameterValue(PingIP_Param); }
			set { this.SetCzgParameterValue(PingIP_Param, value); }
		}

		/// <summary>
		/// Таймаут
		/// </summary>
		public int PingTimeout
		{
			get { return GetCzgParameterValue(PingTimeout_Param); }
			set { this.SetCzgParameterValue(PingTimeout_Param, value); }
		}

		#endregion Режим резервирования по коммутатору

		#region Резервирование сетевых портов

		/// <summary>
		///	Параметр "Резервирование сетевых портов" 
		/// </summary>
		public ICzgParameter<bool> EnablePRP_Param { get; private set; }

		/// <summary>
		///	Параметр "Интерфейс LAN-A" 
		/// </summary>
		public ICzgParameter<int> LanAIndex_Param { get; private set; }

		/// <summary>
		///	Параметр "Интерфейс LAN-B" 
		/// </summary>
		public ICzgParameter<int> LanBIndex_Param { get; private set; }

		/// <summary>
		///	Параметр "Нумеровать кадры последовательно" 
		/// </summary>
		public ICzgParameter<bool> EnableSupervision_Param { get; private set; }

		/// <summary>
		///	Параметр "MAC-адрес супервизионных сообщений:" 
		/// </summary>
		public ICzgParameter<string> SupervisionMAC_Param { get; private set; }

		/// <summary>
		/// Резервирование сетевых портов
		/// </summary>
		public bool EnablePRP
		{
			get { return GetCzgParameterValue(EnablePRP_Param); }
			set
			{
				//вырубание режима переключения
				if (EnablePRP && !value)
				{

					this.SetCzgParameterValue(EnablePRP_Param, false);
					this.DisableRedundancy(RedundancyMode.PrpBackup);

				}
				//включение режима переключения		
				else
				{
					this.SetCzgParameterValue(EnablePRP_Param, value);

					// если включаем резерв. портов, то выключаем резерв. линков
					if (EnablePRP && EnableSwitchMode)
					{
						this.SetCzgParameterValue(EnableSwitchMode_Param, false);
						this.DisableRedundancy(RedundancyMode.LinkBackup);
					}
					// выход из метода, если не надо включать резервирование
					if (!value) return;

					// обработка случая, когда переключение включено, но для него не заданы параметры
					var etherInterfaces = Owner.InterfaceList.GetEthernetInterfaces();
					// This branch filters interfaces by name, not by IsService as the switch-mode
					// setter does, so the two modes can accept different interfaces.
					var nonServiceInterfaces = etherInterfaces.Where(i => !i.Name.Contains("Ethernet 0")).ToList();

					if (nonServiceInterfaces.Count > 1)
					{
						if (LanAIndex == LanBIndex)
						{
							this.SetCzgParameterValue(LanAIndex_Param, etherInterfaces.IndexOf(nonServiceInterfaces[0]));
							this.SetCzgParameterValue(LanBIndex_Param, etherInterfaces.IndexOf(nonServiceInterfaces[1]));
						}

						var lan_a_tmp = etherInterfaces.ElementAtOrDefault(LanAIndex);
						var lan_a_tmp_settings = lan_a_tmp?.LinkedSetting as CzgTerminalTcpIpSettings;
						if ((lan_a_tmp_settings) != null)
						{
							var lan_b_tmp = etherInterfaces.ElementAtOrDefault(LanBIndex);
							var lan_b_tmp_settings = lan_b_tmp?.LinkedSetting as CzgTerminalTcpIpSettings;
							if ((lan_b_tmp_settings) != null)
							{
								// The LAN-B addressing is written through the settings' properties
								// here, while the switch-mode branch writes their parameters
								// directly.
								lan_b_tmp_settings.Address = lan_a_tmp_settings.Address;
								lan_b_tmp_settings.NetworkMask = lan_a_tmp_settings.NetworkMask;
								lan_b_tmp_settings.GatewayAddress = lan_a_tmp_settings.GatewayAddress;
							}
						}
					}
					else
					{
						// Fewer than two candidate interfaces zeroes both LAN indexes and sets PRP
						// back to false.
						this.SetCzgParameterValue(LanAIndex_Param, 0);
						this.SetCzgParameterValue(LanBIndex_Param, 0);
						this.SetCzgParameterValue(EnablePRP_Param, false);
					}
				}
			}
		}

		/// <summary>
		/// Интерфейс Лан-А для резервирования
		/// </summary>
		public int LanAIndex
		{
			get { return GetCzgParameterValue(LanAIndex_Param); }
			set
			{
				if ((this.CzgConfig as CzgConfig2)?.ConfigState != CzgConfigState.Work)
				{
					this.SetCzgParameterValue(LanAIndex_Param, value);
				}
				else if (value == LanBIndex)
				{
					// Picking LAN-B's current index for LAN-A swaps the two. For example, A 1 and
					// B 2 with a new A of 2 give B 1 and A 2.
					this.SetCzgParameterValue(LanBIndex_Param, LanAIndex);
					this.SetCzgParameterValue(LanAIndex_Param, value);
				}
				else
				{
					this.SetCzgParameterValue(LanAIndex_Param, value);
					this.CheckRedundancyParams();
				}
			}
		}


		/// <summary>
		/// Интерфейс Лан-В для резервирования
		/// </summary>
		public int LanBIndex
		{
			get { return GetCzgParameterValue(LanBIndex_Param); }
			set
			{
				if ((this.CzgConfig as CzgConfig2)?.ConfigState != CzgConfigState.Work)
				{
					this.SetCzgParameterValue(LanBIndex_Param, value);
				}
				else if (value == LanAIndex)
				{
					this.SetCzgParameterValue(LanAIndex_Param, LanBIndex);
					this.SetCzgParameterValue(LanBIndex_Param, value);
				}
				else
				{
					this.SetCzgParameterValue(LanBIndex_Param, value);
					// As with the secondary interface, duplicates of LAN-A are reset before
					// LAN-A's addressing is copied onto the new LAN-B.
					this.DisableRedundancy(RedundancyMode.PrpBackup);
					this.CheckRedundancyParams();
				}


			}
		}

		/// <summary>
		/// Нумеровать кадры последовательно
		/// </summary>
		public bool EnableSupervision
		{
			get { return GetCzgParameterValue(EnableSupervision_Param); }
			set { this.SetCzgParameterValue(EnableSupervision_Param, value); }
		}

		/// <summary>
		/// MAC-адрес супервизионных сообщений
		/// </summary>
		public string SupervisionMAC
		{
			get { return GetCzgParameterValue(SupervisionMAC_Param); }
			set { this.SetCzgParameterValue(SupervisionMAC_Param, value); }
		}

		#endregion Резервирование сетевых портов

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="owner">Конфиг-файл, которому принадлежит объект, представляющий компонент</param>
		public CzgNetwork(CzgConfig2 owner) : base(owner)
		{
			InitializationData();
		}

		/// <summary>
		/// Инициализация параметров компонента
		/// </summary>
		public void InitializationData()
		{
			// Every parameter is created with its default here. The constructor calls this, and
			// the properties above read and write only through these parameter objects.
			EnableSwitchMode_Param = CreateCzgParameter(false);
			PrimaryInterfaceIndex_Param = CreateCzgParameter(0);
			SecondaryInterfaceIndex_Param = CreateCzgParameter(0);
			UsePing_Param = CreateCzgParameter(false);
			PingIP_Param = CreateCzgParameter(new IPAddress(new byte[4]));
			PingTimeout_Param = CreateCzgParameter(5000);

			EnablePRP_Param = CreateCzgParameter(false);
			LanAIndex_Param = CreateCzgParameter(0);
			LanBIndex_Param = CreateCzgParameter(0);
			EnableSupervision_Param = CreateCzgParameter(false);
			SupervisionMAC_Param = CreateCzgParameter("01-15-4E-00-01-00");
		}

		/// <summary>
		/// Используется ли резервирование по сети на интерфейсе
		/// </summary>
		public bool EnabledReservation(int interfaceIndex)
		{
			// The result is true only when interfaceIndex equals the Index of the redundant
			// interface: the secondary in switch mode, otherwise LAN-B. The state is read through
			// Owner.Network, not through this instance.
			if (!Owner.Network.EnableSwitchMode && !Owner.Network.EnablePRP) return false;
			var ethInterfaces = Owner.InterfaceList.GetEthernetInterfaces();
			// Switch mode takes precedence when both flags are set. The list indexer requires the
			// stored index to be within the Ethernet list.
			if (Owner.Network.EnableSwitchMode)
				return ethInterfaces[Owner.Network.SecondaryInterfaceIndex].Index == interfaceIndex;
			else
				return ethInterfaces[Owner.Network.LanBIndex].Index == interfaceIndex;
		}

		/// <summary>
		/// This clears the link-backup flag and both indexes directly through the parameters. It
		/// skips the setters, so no addresses are copied or reset and PRP is left as it is.
		/// </summary>
		public void ResetLinkBackupParams()
		{
			this.SetCzgParameterValue(EnableSwitchMode_Param, false);
			this.SetCzgParameterValue(PrimaryInterfaceIndex_Param, 0);
			this.SetCzgParameterValue(SecondaryInterfaceIndex_Param, 0);
		}

		/// <summary>
		/// This is the PRP counterpart of ResetLinkBackupParams and likewise bypasses the setters'
		/// side effects.
		/// </summary>
		public void ResetPrpBackupParams()
		{
			this.SetCzgParameterValue(EnablePRP_Param, false);
			this.SetCzgParameterValue(LanAIndex_Param, 0);
			this.SetCzgParameterValue(LanBIndex_Param, 0);
		}

		/// <summary>
		/// Builds groups of interfaces whose TCP/IP settings share the same address, mask and
		/// gateway. The anonymous-type key compares the three values member by member. Only groups
		/// of two or more are returned, and settings without a LinkedInterface are left out of each
		/// array.
		/// </summary>
		private IEnumerable<CZGInterface[]> GetDuplicateSettingsInterfaces()
		{
			return Owner.InterfaceList.GetEthernetInterfaces()
				.Select(x => x.LinkedSetting as CzgTerminalTcpIpSettings)
				.Where(x => x != null)
				.GroupBy(x => new { x.Address, x.NetworkMask, x.GatewayAddress })
				.Where(x => x.Count() > 1)
				.Select(x => x.Select(y => y.LinkedInterface).Where(z => z != null).ToArray());
		}

		/// <summary>
		/// Получить интерфейс сетевого порта (или резервное соединение), которые используются при резервировании (если доступно)
		/// </summary>
		private CZGInterface GetPrimaryBackupInterface(RedundancyMode mode)
		{
			// Returns the interface that keeps its addressing when a mode is disabled: the primary
			// for link backup, LAN-A for PRP. The result is null for None and Hirschman, or when
			// the index is out of range.
			var ethernetInterfaces = Owner.InterfaceList.GetEthernetInterfaces();
			switch (mode)
			{
				case RedundancyMode.LinkBackup:
					return ethernetInterfaces.ElementAtOrDefault(PrimaryInterfaceIndex);

				case RedundancyMode.PrpBackup:
					return ethernetInterfaces.ElementAtOrDefault(LanAIndex);

				case RedundancyMode.None:
				case RedundancyMode.Hirschman:
					return null;

				// Any enum value outside the four listed cases is rejected with an exception.
				default: throw new ArgumentOutOfRangeException("mode", mode, null);
			}
		}

		/// <summary>
		/// Resets addressing on every interface that shares the primary's exact address, mask and
		/// gateway, leaving the primary untouched. If the primary is null, no group can match,
		/// because the groups hold only non-null interfaces, and nothing is reset.
		/// </summary>
		private void DisableRedundancy(RedundancyMode mode)
		{
			var primaryInterface = GetPrimaryBackupInterface(mode);

			// сброс параметров для всех дубликатых интерфейсов, кроме основного по индексам резервирования
			GetDuplicateSettingsInterfaces()
				.Where(i => i.Any(y => y== primaryInterface))
				// все не основные 
				.SelectMany(i => i)
				.Where(i => i != primaryInterface)
				// приводим к CzgTerminalTcpIpSettings
				.Select(i => i.LinkedSetting)
				.OfType<CzgTerminalTcpIpSettings>()
				// сбрасываем параметры по коммуникации
				.Each(x => x.ResetAddressParams());
		}


		/// <summary>
		/// This copies the primary's or LAN-A's addressing onto its partner. It does nothing unless
		/// the config is a CzgConfig2 in the Work state and a mode is on. Switch mode is checked
		/// first, so PRP is handled only when switch mode is off.
		/// </summary>
		private void CheckRedundancyParams()
		{
			// The pattern variable czgConfig is definitely assigned after this line, because the
			// method returns whenever the type test fails.
			if (!(this.CzgConfig is CzgConfig2 czgConfig && czgConfig.ConfigState == CzgConfigState.Work) ||
			    (!EnableSwitchMode && !EnablePRP)) return;
			var etherInterfaces = czgConfig.InterfaceList.GetEthernetInterfaces();
			if (EnableSwitchMode)
			{
				var primaryInterface = etherInterfaces.ElementAtOrDefault(PrimaryInterfaceIndex);
				var primarySettings = primaryInterface?.LinkedSetting as CzgTerminalTcpIpSettings;
				if ((primarySettings) != null)
				{
					var secondaryInterface = etherInterfaces.ElementAtOrDefault(SecondaryInterfaceIndex);
					var secondarySettings = secondaryInterface?.LinkedSetting as CzgTerminalTcpIpSettings;
					if ((secondarySettings) != null)
					{
						this.SetCzgParameterValue(secondarySettings.Address_Param, primarySettings.Address);
						this.SetCzgParameterValue(secondarySettings.NetworkMask_Param, primarySettings.NetworkMask);
						this.SetCzgParameterValue(secondarySettings.GatewayAddress_Param, primarySettings.GatewayAddress);
					}
				}
			}
			else if (EnablePRP)
			{
				var primaryInterface = etherInterfaces.ElementAtOrDefault(LanAIndex);
				var primarySettings = primaryInterface?.LinkedSetting as CzgTerminalTcpIpSettings;
				if ((primarySettings) != null)
				{
					var secondaryInterface = etherInterfaces.ElementAtOrDefault(LanBIndex);
					var secondarySettings = secondaryInterface?.LinkedSetting as CzgTerminalTcpIpSettings;
					if ((secondarySettings) != null)
					{
						this.SetCzgParameterValue(secondarySettings.Address_Param, primarySettings.Address);
						this.SetCzgParameterValue(secondarySettings.NetworkMask_Param, primarySettings.NetworkMask);
						this.SetCzgParameterValue(secondarySettings.GatewayAddress_Param, primarySettings.GatewayAddress);
					}
				}
			}
		}

		/// <summary>
		/// Selects which index pair GetPrimaryBackupInterface uses. Only LinkBackup and PrpBackup
		/// map to interfaces.
		/// </summary>
		private enum RedundancyMode
		{
			None,
			LinkBackup,
			PrpBackup,
			Hirschman
		}
	}


	/// <summary>
	/// Holds a fixed list of five PRP settings built from one LZG limits group. Callers read it
	/// through the read-only view.
	/// </summary>
	[Serializable]
	public class CzgPRPSettings : CZGObject<CzgTerminalNetworkSettings>
	{
		public CzgChildObjectList<CzgPrpSetting> m_PRPSettings;
		public System.Collections.ObjectModel.ReadOnlyCollection<CzgPrpSetting> PRPSettings;

		public CzgPRPSettings(CzgTerminalNetworkSettings owner, string lzgLimitsGroup) : base(owner)
		{
			RegisterChildEntities(m_PRPSettings = new CzgChildObjectList<CzgPrpSetting>(this));

			// Each setting gets its number, which forms its limit key. The numbers are not
			// consecutive, so a setting's number differs from its position in the list.
			m_PRPSettings.Add(new CzgPrpSetting(this, lzgLimitsGroup, 3));
			m_PRPSettings.Add(new CzgPrpSetting(this, lzgLimitsGroup, 5));
			m_PRPSettings.Add(new CzgPrpSetting(this, lzgLimitsGroup, 6));
			m_PRPSettings.Add(new CzgPrpSetting(this, lzgLimitsGroup, 7));
			m_PRPSettings.Add(new CzgPrpSetting(this, lzgLimitsGroup, 8));
			// The read-only view is assigned only after all five settings are added, so it is
			// still null while the constructors above run.
			PRPSettings = m_PRPSettings.AsReadOnly();

			// AcceptChanges is called once the list is complete.
			m_PRPSettings.AcceptChanges();
		}
	}


	/// <summary>
	/// Holds one PRP parameter whose default value and display name come from the LZG limit
	/// matching its group and number.
	/// </summary>
	[Serializable]
	public class CzgPrpSetting : CZGObject<CzgPRPSettings>
	{
		public ICzgParameter<object> Value_Param { get; private set; }

		public object Value
		{
			get { return GetCzgParameterValue(Value_Param); }
			set { this.SetCzgParameterValue(Value_Param, value); }
		}

		/// <summary>
		/// This is the position in the owner's list found by IndexOf, for example 1 for the setting
		/// numbered 5, and -1 if the setting is not in the list. It needs the owner's PRPSettings
		/// to be assigned.
		/// </summary>
		public int Index
		{
			get
			{
				return this.Owner.PRPSettings.IndexOf(this);
			}
		}

        /// <summary>
        /// Индекс CzgPrpSetting-а у его предка (экземпляра CzgPRPSettings)
        /// </summary>
        public int SettingIndex { get; set; }

		public Melrevio.CZGLib.LZG2.LzgLimitBase LzgLimit { get; set; }

		public CzgPrpSetting(CzgPRPSettings owner, string lzgLimitGroup, int settingIndex) : base(owner)
		{
			var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(owner);
			// The key joins the group and the number, so group "G" with number 7 looks up "G_7".
			LzgLimit = czgConfig.LZGConfig.LimitsList[$"{lzgLimitGroup}_{settingIndex}"];
			// When the lookup yields null, the value defaults to an empty string and the name
			// falls back to "Parameter " plus the number.
			Value_Param = CreateCzgParameter(LzgLimit != null ? (object)LzgLimit.DefaultValue : string.Empty);
			SettingIndex = settingIndex;
			Name = LzgLimit != null ? LzgLimit.ParamName : "Parameter " + settingIndex;

			// AcceptChanges is called after the value, number and name are set.
			AcceptChanges();
		}
	}

    /// <summary>
    /// Алгоритм загрузки компонента 4.5.0.2 и выше
    /// </summary>
    class CzgNetworkLoadAlgorithm_4_5_0_2 : CzgComponentLoadAlgorithm2<CzgNetwork>
    {
        /// <summary>
        /// Loads the three parts in a fixed order: TCP/IP timing, then the Ethernet ports, then
        /// interface switching. Switching comes last because its setters work on the port
        /// addressing loaded just before.
        /// </summary>
        protected override void LoadComponentData(Melrevio.CZGLib.ETAL.IETALReader czgLoader, string componentName, CzgNetwork component)
        {
            var ts = component.Owner.Soft.TerminalNetworkSettings.TcpIpSettings;
            LoadTerminalTcpIpSettings(czgLoader, componentName, "TCP_IP", ts);

            var tn = component.Owner.Soft.TerminalNetworkSettings;
            LoadEthernetSettings(czgLoader, componentName, "Eth", tn);

            LoadInterfaceSwitchingSettings(czgLoader, componentName, "IfaceSwitching", component);
        }

        /// <summary>
        /// Reads six integers from positions 0 to 5 of one element. The first three take their
        /// defaults from LZG limit ranges when those exist, otherwise 5, 3 and 5.
        /// </summary>
        protected virtual void LoadTerminalTcpIpSettings(Melrevio.CZGLib.ETAL.IETALReader czgLoader, string sectionName, string elementKey, CzgTerminalTcpIpSettings terminalTcpIpSettings)
        {
            var lzgConfig = terminalTcpIpSettings.Owner.Owner.Owner.LZGConfig;
            Melrevio.CZGLib.LZG2.LzgLimitRange limit3 = null;
            Melrevio.CZGLib.LZG2.LzgLimitRange limit4 = null;
            Melrevio.CZGLib.LZG2.LzgLimitRange limit5 = null;

            // The limits stay null when there is no LZG config or no limits list, or when an entry
            // is not a LzgLimitRange. The fixed fallbacks then apply.
            if (lzgConfig != null && lzgConfig.LimitsList != null)
            {
                limit3 = lzgConfig.LimitsList["EthernetInterface_3"] as Melrevio.CZGLib.LZG2.LzgLimitRange;
                limit4 = lzgConfig.LimitsList["EthernetInterface_4"] as Melrevio.CZGLib.LZG2.LzgLimitRange;
                limit5 = lzgConfig.LimitsList["EthernetInterface_5"] as Melrevio.CZGLib.LZG2.LzgLimitRange;
            }

            // int.Parse requires the limit's DefaultValue to be an integer string.
            terminalTcpIpSettings.ConnectionCheckPeriod = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 0, limit3 == null ? 5 : int.Parse(limit3.DefaultValue));
            terminalTcpIpSettings.BetweenPacketSendTime = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 1, limit4 == null ? 3 : int.Parse(limit4.DefaultValue));
            terminalTcpIpSettings.SendPacketTime = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 2, limit5 == null ? 5 : int.Parse(limit5.DefaultValue));
            terminalTcpIpSettings.MaxTimeFromReqToResp = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 3, 60000);
            terminalTcpIpSettings.MinTimeFromReqToResp = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 4, 6000);
            terminalTcpIpSettings.ReqRetransmissionTime = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 5, 18000);
        }

        /// <summary>
        /// Fills each Ethernet port from the elements Eth1, Eth2 and so on, and links each port to
        /// an interface by position.
        /// </summary>
        protected virtual void LoadEthernetSettings(Melrevio.CZGLib.ETAL.IETALReader czgLoader, string sectionName, string elementKey, CzgTerminalNetworkSettings component)
        {
            var config = Melrevio.CZGLib.OwnerHelper.GetOwner<CzgConfig2>(component);
            // Which interfaces count depends on the LZG version. With no owning config the array
            // is empty, and every port is left unlinked.
            var etherInterfaces = config?.InterfaceList.EthernetInterfaces.Where(i =>
            {
                if (config.LZGConfig.LZGVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.1.1.1")
                    return i.LzgInterface.TypeBlock == 6;
                else
                    return !i.Name.Contains("(BareMetal)");
            }).ToArray() ?? new CZGInterface[] { };

            for (var i = 0; i < component.EthernetPorts.Count; i++)
            {
                var p = component.EthernetPorts[i];
                // Element names are 1-based, so port 0 reads "Eth1".
                var elementName = elementKey + (i + 1);
                p.Name = elementName;
                p.Address = czgLoader.ReadElementParameterAsIpAddress(sectionName, elementName, 0, IPAddress.Parse("127.0.0.1"));
                p.NetworkMask = czgLoader.ReadElementParameterAsIpAddress(sectionName, elementName, 1, IPAddress.Parse("255.255.255.0"));
                p.GatewayAddress = czgLoader.ReadElementParameterAsIpAddress(sectionName, elementName, 2, IPAddress.Parse("255.255.255.0"));
                // Ports beyond the number of matching interfaces get a null link. For example,
                // three ports and two interfaces leave the third port unlinked.
                p.LinkedInterface = i < etherInterfaces.Length ? etherInterfaces[i] : null;
            }
        }

        /// <summary>
        /// Position 0 holds the enable flag and positions 1 and 2 hold the primary and secondary
        /// indexes.
        /// </summary>
        protected virtual void LoadInterfaceSwitchingSettings(Melrevio.CZGLib.ETAL.IETALReader czgLoader, string sectionName, string elementKey, CzgNetwork component)
        {
            component.PrimaryInterfaceIndex = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 1, 0);
            component.SecondaryInterfaceIndex = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 2, 1);
            // The flag is set after both indexes so that its setter checks and copies addressing
            // using the loaded indexes, not the defaults.
            component.EnableSwitchMode = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 0, false);
        }

        /// <summary>
        /// On top of the base requirements, loading waits until the config's BlockList has reached
        /// the Loaded state.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
        }

    }
}
