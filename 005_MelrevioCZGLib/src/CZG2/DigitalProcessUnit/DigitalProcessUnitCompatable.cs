namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit {
    using System;

    using Melrevio.CZGLib.CZG;

    /// <summary>
    /// Класс для хранения значений для совместимости
    /// </summary>
    /// Дата создания: 09.10.2014<br/>
    [Serializable]
    public class DigitalProcessUnitCompatable : CzgComponent2 {
        public event EventHandler RemoteDeviceChanged;

        #region Constructors and Destructors

        /// <summary>
        /// Конструктор компонента ДБЗШ
        /// </summary>
        /// <param name="owner">владелец компонента</param>
        public DigitalProcessUnitCompatable(CzgConfig2 owner) : base(owner) {
            // The load algorithm's fallback for slot 0 is the integer 0; that gives the same value
            // only when SYBENOR is 0.
            this.RemoteDevice_Param = this.CreateCzgParameter(DigitalProcessingData.RemoteDevice.SYBENOR);
            this.LineAc_Param = this.CreateCzgParameter(1);
            this.ExchangeProtocol_Param = this.CreateCzgParameter(0);
            this.TypeAc_Param = this.CreateCzgParameter(0);
            this.StartDuration_Param = this.CreateCzgParameter(20);
            this.PulseAttenuation_Param = this.CreateCzgParameter(10);
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// компонент Удаленное устройство
        /// </summary>
        public ICzgParameter<DigitalProcessingData.RemoteDevice> RemoteDevice_Param { get; private set; }

        /// <summary>
        /// Удаленное устройство
        /// </summary>
        public DigitalProcessingData.RemoteDevice RemoteDevice {
            get {
                return this.GetCzgParameterValue(this.RemoteDevice_Param);
            }
            set {
                this.SetCzgParameterValue(this.RemoteDevice_Param, value);

                // Every set raises the owner's notification, even when the value is unchanged and
                // during loading. The class's own RemoteDeviceChanged event is not raised here.
                Owner.UpaskDigitalSettings.DigitalProcessParams.OnRemoteDeviceChanged(this, null);
            }
        }

        /// <summary>
        /// компонент Линия АК
        /// </summary>
        public ICzgParameter<int> LineAc_Param { get; private set; }

        /// <summary>
        /// Линия АК
        /// </summary>
        public int LineAc {
            get {
                return this.GetCzgParameterValue(this.LineAc_Param);
            }
            set {
                // A value of 1 is stored on disk as 0, so the property must be at least 1 to avoid
                // a negative stored value.
                this.SetCzgParameterValue(this.LineAc_Param, value);
            }
        }

        /// <summary>
        /// компонент Протокол обмена
        /// </summary>
        public ICzgParameter<int> ExchangeProtocol_Param { get; private set; }

        /// <summary>
        /// Протокол обмена
        /// </summary>
        public int ExchangeProtocol {
            get {
                return this.GetCzgParameterValue(this.ExchangeProtocol_Param);
            }
            set {
                this.SetCzgParameterValue(this.ExchangeProtocol_Param, value);
            }
        }

        /// <summary>
        /// компонент Тип АК
        /// </summary>
        public ICzgParameter<int> TypeAc_Param { get; private set; }

        /// <summary>
        /// Тип АК
        /// </summary>
        public int TypeAc {
            get {
                return this.GetCzgParameterValue(this.TypeAc_Param);
            }
            set {
                this.SetCzgParameterValue(this.TypeAc_Param, value);
            }
        }

        /// <summary>
        /// компонент Длительность строба
        /// </summary>
        public ICzgParameter<int> StartDuration_Param { get; private set; }

        /// <summary>
        /// Длительность строба
        /// </summary>
        public int StartDuration {
            get {
                return this.GetCzgParameterValue(this.StartDuration_Param);
            }
            set {
                this.SetCzgParameterValue(this.StartDuration_Param, value);
            }
        }

        /// <summary>
        /// компонент Числитель затухания тестового импульса
        /// </summary>
        public ICzgParameter<int> PulseAttenuation_Param { get; private set; }

        /// <summary>
        ///Числитель затухания тестового импульса
        /// </summary>
        public int PulseAttenuation {
            get {
                return this.GetCzgParameterValue(this.PulseAttenuation_Param);
            }
            set {
                this.SetCzgParameterValue(this.PulseAttenuation_Param, value);
            }
        }
        #endregion

        /// <summary>
        /// Имя компонента
        /// </summary>
        /// <remarks>
        /// Используется при загрузке из ETAL
        /// </remarks>
        public override string ComponentName {
            get {
                // Section name stored in saved files; it must stay unchanged.
                return "DigitalProcessUnit_CompatableParams";
            }
        }

        #region Constants and Fields

        /// <summary>
        /// количество команд по которым формируется сигнал успешный прием комманд для нормального типа АК
        /// </summary>
        public const int CommandsForANKACount = 14;

        /// <summary>
        /// количество команд по которым формируется сигнал успешный прием комманд для хФТО
        /// </summary>
        public const int CommandsForHFTOCount = 5;

        /// <summary>
        /// количество команд по которым формируется сигнал успешный прием комманд для типа АК СТО
        /// </summary>
        public const int CommandsForSTOCount = 26;

        #endregion
    }
}
