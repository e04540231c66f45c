using System;
using System.Globalization;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Выходной элемент блока реле
    /// </summary>
    [Serializable]
    public class CzgRelayBlockCircuit : CzgDigitalOutputBlockCircuit
    {
        public override bool OutputEnabled
        {
            // A relay element outputs whenever the Relay flag is set, and the constructor sets
            // that flag.
            get { return Relay; }
        }

        /// <summary>
        /// Задержка отпускания выходного сигнала
        /// </summary>
        public ICzgParameter<TimeSpan> ReturnDt_Param { get; private set; }

        /// <summary>
        /// Задержка отпускания сигнала
        /// </summary>
        public TimeSpan ReturnDt
        {
            get { return this.GetCzgParameterValue(ReturnDt_Param); }
            set { this.SetCzgParameterValue(ReturnDt_Param, value); }
        }

        #region Constructor

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CzgRelayBlockCircuit()
        {
            Relay = true;
            ReturnDt_Param = this.CreateCzgParameter<TimeSpan>(TimeSpan.FromMilliseconds(0d));
            // Keeps the parameter's value strings in milliseconds, in the same way as on input
            // elements.
            ReturnDt_Param.ChangedCZGParameterEvent += GetDt;
        }

        #endregion

        private void GetDt(object sender, EventArgs e)
        {
            var par = sender as CZGParameter<TimeSpan>;
            if (par == null)
                return;

            var oldTime = TimeSpan.Parse(par.OldValue.ToString(), CultureInfo.InvariantCulture);
            par.OldValueString = oldTime.TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
            var newTime = TimeSpan.Parse(par.Value.ToString(), CultureInfo.InvariantCulture);
            par.ValueString = newTime.TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Пересоздать параметр задержки отпускания с заданным значением в миллисекундах
        /// </summary>
        public void CreateReturnDt_Param(double val)
        {
            // The new parameter gets the millisecond-string handler, and the old parameter is
            // replaced rather than updated.
            ReturnDt_Param = this.CreateCzgParameter<TimeSpan>(TimeSpan.FromMilliseconds(val));
            ReturnDt_Param.ChangedCZGParameterEvent += GetDt;
        }
    }
}
