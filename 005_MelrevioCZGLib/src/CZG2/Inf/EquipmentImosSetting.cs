/*
 * Holds the per-Imos settings of one equipment entry: seven purpose flags, a signal type, an Imos
 * number, an equipment number, and links to a CzgImos2 and an Equipment. Every value except Imos
 * sits in an ICzgParameter created in the constructor, and each public property reads and writes
 * through GetCzgParameterValue and SetCzgParameterValue on that parameter. The default checks
 * describe an untouched entry, and the save algorithm in EquipmentImosSettingList writes nothing
 * for an entry when both IsSettingsDefault and IsSettingsToBeCleared are true. On load only one
 * flag is set, from purpose code 1 to 7, and on save the first flag found true in that order is
 * written as the code.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.Inf
{
	/// <summary>
	/// Хранит настройки оборудования для ОИПС.
	/// </summary>
	[Serializable]
	public class EquipmentImosSetting : CZGElement<EquipmentImosSettingList>
	{
		#region Параметры базового класса.

        #region Публичные

        /// <summary>
		/// ICzgParameter'ы хранимые в данном объекте.
		/// </summary>
		public ICzgParameter<bool> IsRelayProtection_Param { get; private set; }

        /// <summary>
        /// Saved as purpose code 1; the save algorithm checks this flag first, so it wins if
        /// several flags are true.
        /// </summary>
        public bool IsRelayProtection
        {
            get { return GetCzgParameterValue<bool>(IsRelayProtection_Param); }
            set { SetCzgParameterValue<bool>(IsRelayProtection_Param, value); }
        }

        /// <summary>
        /// ICzgParameter'ы хранимые в данном объекте.
        /// </summary>
        public ICzgParameter<bool> IsEmergencyAutomation_Param { get; private set; }

        /// <summary>
        /// Saved as purpose code 2.
        /// </summary>
        public bool IsEmergencyAutomation
        {
            get { return GetCzgParameterValue<bool>(IsEmergencyAutomation_Param); }
            set { SetCzgParameterValue<bool>(IsEmergencyAutomation_Param, value); }
        }

        /// <summary>
        /// ICzgParameter'ы хранимые в данном объекте.
        /// </summary>
        public ICzgParameter<bool> IsNetworkAutomation_Param { get; private set; }

        /// <summary>
        /// Saved as purpose code 3.
        /// </summary>
        public bool IsNetworkAutomation
        {
            get { return GetCzgParameterValue<bool>(IsNetworkAutomation_Param); }
            set { SetCzgParameterValue<bool>(IsNetworkAutomation_Param, value); }
        }

        /// <summary>
        /// ICzgParameter'ы хранимые в данном объекте.
        /// </summary>
        public ICzgParameter<bool> IsAutoRas_Param { get; private set; }

        /// <summary>
        /// Saved as purpose code 4.
        /// </summary>
        public bool IsAutoRas
        {
            get { return GetCzgParameterValue<bool>(IsAutoRas_Param); }
            set { SetCzgParameterValue<bool>(IsAutoRas_Param, value); }
        }

        /// <summary>
        /// ICzgParameter'ы хранимые в данном объекте.
        /// </summary>
        public ICzgParameter<bool> IsOmp_Param { get; private set; }

        /// <summary>
        /// Saved as purpose code 5.
        /// </summary>
        public bool IsOmp
        {
            get { return GetCzgParameterValue<bool>(IsOmp_Param); }
            set { SetCzgParameterValue<bool>(IsOmp_Param, value); }
        }

        /// <summary>
        /// ICzgParameter'ы хранимые в данном объекте.
        /// </summary>
        public ICzgParameter<bool> IsTechnicalAutomation_Param { get; private set; }

        /// <summary>
        /// Saved as purpose code 6.
        /// </summary>
        public bool IsTechnicalAutomation
        {
            get { return GetCzgParameterValue<bool>(IsTechnicalAutomation_Param); }
            set { SetCzgParameterValue<bool>(IsTechnicalAutomation_Param, value); }
        }

        /// <summary>
        /// ICzgParameter'ы хранимые в данном объекте.
        /// </summary>
        public ICzgParameter<bool> IsSopt_Param { get; private set; }

        /// <summary>
        /// Saved as purpose code 7, the last one checked before code 0 is written for no purpose.
        /// </summary>
        public bool IsSopt
        {
            get { return GetCzgParameterValue<bool>(IsSopt_Param); }
            set { SetCzgParameterValue<bool>(IsSopt_Param, value); }
        }

        /// <summary>
        /// ICzgParameter'ы хранимые в данном объекте.
        /// </summary>
        public ICzgParameter<SignalType> SignalType_Param { get; private set; }

        /// <summary>
        /// Stored as its int value in file parameter 3; NotSelected is the only value the default
        /// checks accept.
        /// </summary>
        public SignalType SignalType
        {
            get { return GetCzgParameterValue<SignalType>(SignalType_Param); }
            set { SetCzgParameterValue<SignalType>(SignalType_Param, value); }
        }

        /// <summary>
        /// ICzgParameter'ы хранимые в данном объекте.
        /// </summary>
        public ICzgParameter<int> ImosNumber_Param { get; private set; }

        /// <summary>
        /// Read from file parameter 0 and matched against CzgImos2.Index with no offset; on save it
        /// is written only when Imos is null.
        /// </summary>
        public int ImosNumber
        {
            get { return GetCzgParameterValue<int>(ImosNumber_Param); }
            set { SetCzgParameterValue<int>(ImosNumber_Param, value); }
        }

        /// <summary>
        /// ICzgParameter'ы хранимые в данном объекте.
        /// </summary>
        public ICzgParameter<int> EquipmentNumber_Param { get; private set; }

        /// <summary>
        /// One-based: on load the Equipment whose Index + 1 equals this number is linked, so 3
        /// picks Index 2. The value -1 makes IsSettingsToBeCleared true.
        /// </summary>
        public int EquipmentNumber
        {
            get { return GetCzgParameterValue<int>(EquipmentNumber_Param); }
            set { SetCzgParameterValue<int>(EquipmentNumber_Param, value); }
        }

        /// <summary>
        /// Ссылка на Imos.
        /// </summary>
        public CzgImos2 Imos { get; set; }

        /// <summary>
        /// Ссылка на Equipment.
        /// </summary>
        public ICzgParameter<Equipment> Equipment_Param { get; private set; }

		public Equipment Equipment
		{
            get { return GetCzgParameterValue<Equipment>(Equipment_Param); }
            set { SetCzgParameterValue<Equipment>(Equipment_Param, value); }
        }

		#endregion

		#endregion

        #region Конструкторы
        /// <summary>
        /// Every parameter is created here, before any property can read or write it, with the same
        /// defaults that SetDefault and the default checks use.
        /// </summary>
        public EquipmentImosSetting(EquipmentImosSettingList owner)
        {
            ImosNumber_Param = CreateCzgParameter<int>(-1); // Значения по умолчанию.
            EquipmentNumber_Param = CreateCzgParameter<int>(-1);
            IsRelayProtection_Param = CreateCzgParameter<bool>(false);
            IsEmergencyAutomation_Param = CreateCzgParameter<bool>(false);
            IsNetworkAutomation_Param = CreateCzgParameter<bool>(false);
            IsAutoRas_Param = CreateCzgParameter<bool>(false);
            IsOmp_Param = CreateCzgParameter<bool>(false);
            IsTechnicalAutomation_Param = CreateCzgParameter<bool>(false);
            IsSopt_Param = CreateCzgParameter<bool>(false);
            SignalType_Param = CreateCzgParameter<SignalType>(SignalType.NotSelected);
            Equipment_Param = CreateCzgParameter<Equipment>(null);

            Owner = owner;
        }

        /// <summary>
        /// Imos is a plain property, not an ICzgParameter, so it is set directly after the chained
        /// constructor has built the parameters.
        /// </summary>
        public EquipmentImosSetting(EquipmentImosSettingList owner, CzgImos2 imos)
            : this(owner)
        {
            Imos = imos;
        }
        #endregion

        #region Методы
        /// <summary>
        /// Является ли объект дефолтным.
        /// </summary>
        public bool IsSettingsDefault { get { return IsInfSettingsDefault && SignalType == SignalType.NotSelected; } }
        /// <summary>
        /// Являются ли настройки назначения по умолчанию.
        /// </summary>
        public bool IsInfSettingsDefault
        {
            // True only when all seven purpose flags are false; SignalType is checked separately
            // by IsOtherSettingsDefault.
            get { return !IsRelayProtection && !IsEmergencyAutomation && !IsNetworkAutomation && !IsAutoRas && !IsOmp && !IsTechnicalAutomation && !IsSopt; }
        }

        /// <summary>
        /// Являются ли остальные настройки по умолчанию.
        /// </summary>
        public bool IsOtherSettingsDefault { get { return SignalType == SignalType.NotSelected; } }

        /// <summary>
        /// Удалить ли настройки.
        /// </summary>
        public bool IsSettingsToBeCleared { get { return EquipmentNumber == -1; } }

        /// <summary>
        /// Установить все настройки по умолчанию.
        /// </summary>
        public void SetDefault()
        {
            // Returns the flags, SignalType and EquipmentNumber to their constructor defaults,
            // after which the entry is skipped on save. ImosNumber and Imos are not reset, so the
            // entry keeps its Imos.
            IsRelayProtection = false;
            IsEmergencyAutomation = false;
            IsNetworkAutomation = false;
            IsAutoRas = false;
            IsOmp = false;
            IsTechnicalAutomation = false;
            IsSopt = false;
            SignalType = SignalType.NotSelected;
            EquipmentNumber = -1;
            Equipment =null;
        }
        #endregion
    }
}
