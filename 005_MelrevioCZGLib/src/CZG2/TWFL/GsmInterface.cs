/*
 * Holds the GSM link settings (access point name, login, password and SSH port) as CZG parameters
 * behind typed properties that read and write their values. The constructor seeds them with the
 * built-in access point name, an empty login and password, and DefaultPort.
 */
namespace Melrevio.CZGLib.CZG2.TWFL
{
    using Melrevio.CZGLib.CZG;

    public sealed class GsmInterface : CZGObject<CzgWaveFaultLocationParameters>
    {
        #region fields
        /// <summary>
        /// Initial APN value only; the APN setter can replace it with any text.
        /// </summary>
        private const string DefaultArnName = "internet.tele2.ru";
        private ICzgParameter<string> _apn;
        private ICzgParameter<string> _user;
        private ICzgParameter<string> _password;
        private ICzgParameter<int> _port;
        #endregion fields
        #region properties
        public string Name { get; set; }

        public string APN
        {
            get => this.GetCzgParameterValue(this._apn);
            set => this.SetCzgParameterValue(this._apn, value);
        }
        /// <summary>
        /// Логин
        /// </summary>
        public string User
        {
            get => this.GetCzgParameterValue(this._user);
            set => this.SetCzgParameterValue(this._user, value);
        }
        /// <summary>
        /// Пароль
        /// </summary>
        public string Password
        {
            get => this.GetCzgParameterValue(this._password);
            set => this.SetCzgParameterValue(this._password, value);
        }
        /// <summary>
        /// SSH порт
        /// </summary>
        public int Port
        {
            get => this.GetCzgParameterValue(this._port);
            set => this.SetCzgParameterValue(this._port, value);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so Port starts at 22; changing this
        /// field later does not touch the stored port.
        /// </summary>
        public int DefaultPort = 22;
        #endregion properties

        #region constructor
        public GsmInterface()
        {
            this._apn = this.CreateCzgParameter(DefaultArnName);
            this._user = this.CreateCzgParameter(string.Empty);
            this._password = this.CreateCzgParameter(string.Empty);
            this._port = this.CreateCzgParameter(DefaultPort);
        }
        #endregion constructor
    }
}
