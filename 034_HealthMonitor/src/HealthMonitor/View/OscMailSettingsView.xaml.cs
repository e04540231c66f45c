/*
 * Shows a dialog for editing a copy of OscMailSettings: the view model clones the settings, and
 * each validated setter updates the clone only when the new value passes. The password lives in a
 * PasswordBox outside the view model, decrypted on open and encrypted back into the clone by
 * GetOscMailSettingsResult. OK runs the full view model validation and then the password rule,
 * while the server check button validates only server, port, login and password before trying an
 * SMTP connection. Disposing the window disposes the view model.
 */
namespace HealthMonitor.View
{
    using Arm4.Model;

    using HealthMonitor.Model;

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Windows;
    using Arm4.View;

    using Telerik.Windows.Controls;

    public partial class OscMailSettingsView : Window, IDisposable
    {
        /// <summary>
        /// Holds the view model created in the constructor; it edits a clone, so the outcome is
        /// read through GetOscMailSettingsResult rather than from the settings object passed in.
        /// </summary>
        public OscMailSettingsViewModel ViewModel;

        public OscMailSettingsView(OscMailSettings oscMailSettings)
        {
            this.InitializeComponent();

            this.ViewModel = new OscMailSettingsViewModel(oscMailSettings);
            this.DataContext = this.ViewModel;

            // The stored password is kept encrypted; it is decrypted only to fill the password
            // box, which is not bound to the view model.
            if (!string.IsNullOrWhiteSpace(oscMailSettings.OscMailPassword))
                this.PasswordBox.Password = AesEncryptor.DecryptData(oscMailSettings.OscMailPassword);
        }

        /// <summary>
        /// Runs the view model checks first and the password check only if they pass, so only the
        /// first error is shown. Setting DialogResult to true closes a window opened with
        /// ShowDialog and reports acceptance.
        /// </summary>
        private void OkClick(object sender, RoutedEventArgs e)
        {
            string errorMsg;
            if (!this.ViewModel.IsValid(out errorMsg))
            {
                Message.Error(errorMsg, this);
            }
            else
            {
                string passError;
                if (!this.ValidatePassword(out passError))
                { 
                    Message.Error(passError, this);
                }
                else this.DialogResult = true;
            }
        }

        /// <summary>
        /// A password is required only when authentication is enabled; otherwise an empty box
        /// passes.
        /// </summary>
        private bool ValidatePassword(out string errorMsg)
        {
            errorMsg = string.Empty;
            if (this.ViewModel.OscMailEnableAuthentication && string.IsNullOrWhiteSpace(this.PasswordBox.Password))
            {
                errorMsg = Cfg.Properties.Resources.InvalidOscPasswordEmpty;
                return false;
            }

            return true;
        }

        /// <summary>
        /// An empty password box keeps the encrypted password already copied into the clone, so
        /// confirming without retyping does not erase it. The returned object is the clone, not the
        /// one passed to the constructor.
        /// </summary>
        public OscMailSettings GetOscMailSettingsResult()
        {
            if (!string.IsNullOrWhiteSpace(this.PasswordBox.Password))
                this.ViewModel.OscMailSettings.OscMailPassword = AesEncryptor.EncryptData(this.PasswordBox.Password);
            return this.ViewModel.OscMailSettings;
        }

        private void CheckMailServerButton_OnClick(object sender, RoutedEventArgs e)
        {
            string errorMsg;
            // Because of the short-circuit, the password is checked only after server, port and
            // login pass, and its message then replaces errorMsg.
            if (!this.ViewModel.IsValidServer(out errorMsg) || !this.ValidatePassword(out errorMsg))
            {
                Message.Error(errorMsg, this);
                return;
            }

            bool res = false;
            // The connection test runs through ProgressView with a wait message; the port comes
            // from the clone, which holds the last value that passed validation, and the password
            // is passed as typed, unencrypted.
            ProgressView.Execute(Cfg.Properties.Resources.Wait, () =>
            {
                res = ResponseSmtpConnector.Check(this.ViewModel.OscMailEnableSsl, this.ViewModel.OscMailServer,
                                                  this.ViewModel.OscMailSettings.OscMailPort, this.ViewModel.OscMailEnableAuthentication,
                                                  this.ViewModel.OscMailLogin, this.PasswordBox.Password, out errorMsg);
            }, false, false, this);
            if (!res)
            {
                Message.Error(errorMsg, this);
                return;
            }

            Message.Info(Cfg.Properties.Resources.ServerAvailable, this);
        }

        public void Dispose()
        {
            this.ViewModel.Dispose();
        }
    }

    /// <summary>
    /// Each validated setter stores the raw text in its backing field first, then validates and
    /// throws ValidationException on failure, copying the value, trimmed or parsed, into the clone
    /// only on success. The getters can therefore return text the clone does not hold, which is why
    /// IsValid re-checks the backing fields.
    /// </summary>
    public class OscMailSettingsViewModel : ViewModelBase
    {
        #region Properties

        public OscMailSettings OscMailSettings { get; }

        private string _oscMailSubject;

        public string OscMailSubject
        {
            get { return this._oscMailSubject; }
            set
            {
                this._oscMailSubject = value;

                string errorMsg;
                if (!OscMailSettings.ValidateMailSubject(value, out errorMsg))
                    throw new ValidationException(errorMsg);

                this.OscMailSettings.OscMailSubject = value;
                this.OnPropertyChanged(nameof(this.OscMailSubject));
            }
        }

        private string _oscMailBody;
        public string OscMailBody
        {
            get { return this._oscMailBody; }
            set
            {
                this._oscMailBody = value;

                string errorMsg;
                if (!OscMailSettings.ValidateMailBody(value, out errorMsg))
                    throw new ValidationException(errorMsg);

                this.OscMailSettings.OscMailBody = value;
                this.OnPropertyChanged(nameof(this.OscMailBody));
            }
        }

        private string _oscMailServer;
        public string OscMailServer
        {
            get { return this._oscMailServer; }
            set
            {
                this._oscMailServer = value;

                string errorMsg;
                if (!OscMailSettings.ValidateServerAddress(value, out errorMsg))
                    throw new ValidationException(errorMsg);

                this.OscMailSettings.OscMailServer = value.Trim();
                this.OnPropertyChanged(nameof(this.OscMailServer));
            }
        }

        private string _oscMailPort;
        public string OscMailPort
        {
            get { return this._oscMailPort; }
            set
            {
                this._oscMailPort = value;

                string errorMsg;
                if (!OscMailSettings.ValidatePort(value, out errorMsg))
                    throw new ValidationException(errorMsg);


                // The field keeps the text as typed while the clone gets the trimmed, parsed
                // number.
                this.OscMailSettings.OscMailPort = int.Parse(value.Trim());
                this.OnPropertyChanged(nameof(this.OscMailPort));
            }
        }

        /// <summary>
        /// The authentication and SSL flags have no backing field or validation; they read and
        /// write the clone directly.
        /// </summary>
        public bool OscMailEnableAuthentication
        {
            get { return this.OscMailSettings.OscMailEnableAuthentication; }
            set
            {
                this.OscMailSettings.OscMailEnableAuthentication = value;
                this.OnPropertyChanged(nameof(this.OscMailEnableAuthentication));
            }
        }

        private string _oscMailLogin;
        public string OscMailLogin
        {
            get { return this._oscMailLogin; }
            set
            {
                this._oscMailLogin = value;

                string errorMsg;
                if (!OscMailSettings.ValidateLogin(value, out errorMsg))
                    throw new ValidationException(errorMsg);


                this.OscMailSettings.OscMailLogin = value.Trim();
                this.OnPropertyChanged(nameof(this.OscMailLogin));
            }
        }

        private string _oscEmailFrom;
        public string OscEmailFrom
        {
            get { return this._oscEmailFrom; }
            set
            {
                this._oscEmailFrom = value;

                string errorMsg;
                if (!OscMailSettings.ValidateEmailFrom(value, out errorMsg))
                    throw new ValidationException(errorMsg);


                this.OscMailSettings.OscEmailFrom = value.Trim();
                this.OnPropertyChanged(nameof(this.OscEmailFrom));
            }
        }

        private string _oscEmailTo;
        public string OscEmailTo
        {
            get { return this._oscEmailTo; }
            set
            {
                this._oscEmailTo = value;

                string errorMsg;
                if (!OscMailSettings.ValidateEmailTo(value, out errorMsg))
                    throw new ValidationException(errorMsg);

                this.OscMailSettings.OscEmailTo = value.Trim();
                this.OnPropertyChanged(nameof(this.OscEmailTo));
            }
        }

        public bool OscMailEnableSsl
        {
            get { return this.OscMailSettings.OscMailEnableSsl; }
            set
            {
                this.OscMailSettings.OscMailEnableSsl = value;
                this.OnPropertyChanged(nameof(this.OscMailEnableSsl));
            }
        }


        #endregion

        /// <summary>
        /// Clones the input so edits never touch the caller's object, then seeds the backing fields
        /// directly so no setter validation runs on load; the port is turned into text for editing.
        /// </summary>
        public OscMailSettingsViewModel(OscMailSettings oscMailSettings)
        {
            this.OscMailSettings = (OscMailSettings)oscMailSettings.Clone();

            this._oscMailSubject = this.OscMailSettings.OscMailSubject;
            this._oscMailBody = this.OscMailSettings.OscMailBody;
            this._oscMailServer = this.OscMailSettings.OscMailServer;
            this._oscMailPort = this.OscMailSettings.OscMailPort.ToString();
            this._oscMailLogin = this.OscMailSettings.OscMailLogin;
            this._oscEmailFrom = this.OscMailSettings.OscEmailFrom;
            this._oscEmailTo = this.OscMailSettings.OscEmailTo;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, leaving its message in
        /// errorMsg; the password is not part of this check.
        /// </summary>
        public bool IsValid(out string errorMsg)
        {
            if (!OscMailSettings.ValidateMailSubject(this.OscMailSubject, out errorMsg))
                return false;

            if (!OscMailSettings.ValidateMailBody(this.OscMailBody, out errorMsg))
                return false;

            if (!this.IsValidServer(out errorMsg))
                return false;

            if (!OscMailSettings.ValidateEmailFrom(this.OscEmailFrom, out errorMsg))
                return false;

            if (!OscMailSettings.ValidateEmailTo(this.OscEmailTo, out errorMsg))
                return false;

            return true;
        }

        /// <summary>
        /// The login is checked only when authentication is enabled, so an invalid login is ignored
        /// while it is off.
        /// </summary>
        public bool IsValidServer(out string errorMsg)
        {
            if (!OscMailSettings.ValidateServerAddress(this.OscMailServer, out errorMsg))
                return false;

            if (!OscMailSettings.ValidatePort(this.OscMailPort, out errorMsg))
                return false;

            if (this.OscMailEnableAuthentication && !OscMailSettings.ValidateLogin(this.OscMailLogin, out errorMsg))
                return false;

            return true;
        }
    }
}
