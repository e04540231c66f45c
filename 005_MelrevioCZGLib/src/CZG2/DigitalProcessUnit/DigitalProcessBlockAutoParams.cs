namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit {
    using System;

    using Melrevio.CZGLib.CZG;


    /// <summary>
    /// Класс для хранения значений параметров автоконтроля
    /// </summary>
    [Serializable]
    public class DigitalProcessBlockAutoParams : CzgComponent2 {
        #region Constructors and Destructors

        /// <summary>
        /// Конструктор компонента ДБЗШ
        /// </summary>
        /// <param name="owner">владелец компонента</param>
        public DigitalProcessBlockAutoParams(CzgConfig2 owner) : base(owner) {
            // These defaults must match the fallback values in the load algorithm.
            this.AutoPeriod_Param = this.CreateCzgParameter(1);
            this.AutoMode_Param = this.CreateCzgParameter(0);
            this.AutoThresHold_Param = this.CreateCzgParameter(50);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// параметры автоконтроля - Период
        /// </summary>
        public ICzgParameter<int> AutoPeriod_Param { get; private set; }

        /// <summary>
        /// Имя компонента
        /// </summary>
        /// <remarks>
        /// Используется при загрузке из ETAL
        /// </remarks>
        public override string ComponentName {
            get {
                // This section name is stored in saved files; changing it makes existing files
                // load with default values.
                return "DigitalProcessUnit_AutocontrolParams";
            }
        }

        /// <summary>
        /// Период автоконтроля
        /// </summary>
        public int AutoPeriod {
            get {
                // Reads and writes go through the parameter object, so the stored value is the
                // parameter value.
                return this.GetCzgParameterValue(this.AutoPeriod_Param);
            }
            set {
                this.SetCzgParameterValue(this.AutoPeriod_Param, value);
            }
        }

        /// <summary>
        /// параметры автоконтроля - режим контроля
        /// </summary>
        public ICzgParameter<int> AutoMode_Param { get; private set; }

        /// <summary>
        /// Режим автоконтроля
        /// </summary>
        public int AutoMode {
            get {
                return this.GetCzgParameterValue(this.AutoMode_Param);
            }
            set {
                this.SetCzgParameterValue(this.AutoMode_Param, value);
            }
        }

        /// <summary>
        /// параметры автоконтроля - пороговый уровень АЦП
        /// </summary>
        public ICzgParameter<int> AutoThresHold_Param { get; private set; }

        /// <summary>
        /// Пороговый уровень АЦП
        /// </summary>
        public int AutoThresHold {
            get {
                return this.GetCzgParameterValue(this.AutoThresHold_Param);
            }
            set {
                this.SetCzgParameterValue(this.AutoThresHold_Param, value);
            }
        }

        #endregion
    }
}
