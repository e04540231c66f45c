/*
 * Edits the e-mail notification settings held in a LineSettings object and checks whether the SMTP
 * server can be reached with them. Assigning LineSettings copies the stored values into the
 * controls. On the way in, the tags in the subject and body are turned into their localized form
 * and the stored password is decrypted. When the dialog closes with OK, an ordered chain of
 * validators either keeps the form open with an error message or writes every value back,
 * converting the tags back and encrypting the password. The Test button checks only the server,
 * port and credentials, then runs a short SMTP exchange through an SmtpConnectorBase chosen by the
 * SSL checkbox.
 */
using System;
using System.Windows.Forms;
using Melrevio.Common;
using System.Text.RegularExpressions;
using Melrevio.Gate.Properties;
using System.Net.Sockets;
using System.Text;
using System.Net.Mail;
using NLog;

namespace Melrevio.Gate.Forms
{
    public partial class OscMailSettingsForm : Form
    {
        /// <summary>
        /// Settings object being edited; it is read on load and overwritten in place on a
        /// successful OK close, so the caller sees the changes through its own reference.
        /// </summary>
        private LineSettings _lineSettings;
        
        public LineSettings LineSettings
        {
            get { return _lineSettings; }
            // Assigning null only stores the reference and leaves the controls untouched; any
            // other value immediately reloads every control from the new settings.
            set
            {
                _lineSettings = value;
                if (_lineSettings != null) LoadProperties();
            }
        }

        public OscMailSettingsForm(LineSettings _lineSettings)
        {
            // Must run before LineSettings is assigned, because LoadProperties writes straight
            // into controls that InitializeComponent creates.
            InitializeComponent();
            LineSettings = _lineSettings;
            // Runs after the designer has set a resource tooltip on the subject box, so the tag
            // list built here replaces it.
            InitializeToolTipHelp();
        }

        //Отображаем help по выбранному параметру
        private void InitializeToolTipHelp()
        {
            // The subject and body get the same tag list, because both fields go through the same
            // tag conversion on load and save.
            toolTipHelp.SetToolTip(textBoxMailSubject, TagsTextHelp());
            toolTipHelp.SetToolTip(richTextBoxMailBody, TagsTextHelp());
        }
        
        //Текст подсказки по тегам
        private static string TagsTextHelp()
        {
            // Builds one "tag - description" line per supported tag, six in all, joined with
            // newlines and with no trailing newline; the same text also ends the F1 help messages.
            return string.Format("{0} - {1}", Resources.OscMailGateManager_ReplaceTags_ObjectNameTag, Resources.OscMailSettingsForm_TagsTextHelp_ObjectName) + Environment.NewLine +
                   string.Format("{0} - {1}", Resources.OscMailGateManager_ReplaceTags_SetupLocationTag, Resources.OscMailSettingsForm_TagsTextHelp_SetupLocation) + Environment.NewLine +
                   string.Format("{0} - {1}", Resources.OscMailGateManager_ReplaceTags_DeviceNameTag, Resources.OscMailSettingsForm_TagsTextHelp_DeviceName) + Environment.NewLine +
                   string.Format("{0} - {1}", Resources.OscMailGateManager_ReplaceTags_DateTag, Resources.OscMailSettingsForm_TagsTextHelp_OscRecordDate) + Environment.NewLine +
                   string.Format("{0} - {1}", Resources.OscMailGateManager_ReplaceTags_TimeTag, Resources.OscMailSettingsForm_TagsTextHelp_OscRecordTime) + Environment.NewLine +
                   string.Format("{0} - {1}", Resources.OscMailGateManager_ReplaceTags_OscNameTag, Resources.OscMailSettingsForm_TagsTextHelp_OscFileName);
        }

        /// <summary>
        /// Copies each stored setting into its control, converting the subject and body tags
        /// through SetCurrentCultureTags so the user edits the localized spelling.
        /// </summary>
        private void LoadProperties()
        {
            textBoxMailSubject.Text = SetCurrentCultureTags(_lineSettings.OscMailSettings.OscMailSubject.Value);
            richTextBoxMailBody.Text = SetCurrentCultureTags(_lineSettings.OscMailSettings.OscMailBody.Value);
            textBoxSmtpAddress.Text = _lineSettings.OscMailSettings.OscMailServer.Value;
            textBoxSmtpPort.Text = _lineSettings.OscMailSettings.OscMailPort.Value.ToString();
            checkBoxSmtpAuthentication.Checked = _lineSettings.OscMailSettings.OscMailEnableAuthentication.Value;
            // Called by hand because setting Checked raises CheckedChanged only when the value
            // actually changes, so the login and password boxes would otherwise keep a stale
            // Enabled state.
            checkBoxAnonimSmtp_CheckedChanged(null, null);
            textBoxSmtpLogin.Text = _lineSettings.OscMailSettings.OscMailLogin.Value;
            // An empty stored password stays empty instead of being passed to Decrypt; this
            // mirrors the empty check in SaveProperties.
            textBoxSmtpPassword.Text = string.IsNullOrEmpty(_lineSettings.OscMailSettings.OscMailPassword.Value) ? string.Empty : Common.Cryptography.Decrypt(_lineSettings.OscMailSettings.OscMailPassword.Value, "");
            textBoxEmailFrom.Text = _lineSettings.OscMailSettings.OscMailSender.Value;
            textBoxEmailsTo.Text = _lineSettings.OscMailSettings.OscMailTo.Value;
            checkBoxRequiresSSL.Checked = _lineSettings.OscMailSettings.OscMailEnableSsl.Value;
        }

        /// <summary>
        /// Validation and saving happen here rather than in the OK click, so that an invalid form
        /// can cancel its own closing and stay open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancel, the close box and any other non-OK result close the form without validating
            // or saving anything.
            if (DialogResult != DialogResult.OK) return;
            string errorMsg;
            if (_lineSettings == null) return;
            // Validators run in a fixed order and only the first failure is reported.
            if (!ValidateProperties(out errorMsg))
            {
                if (string.IsNullOrEmpty(errorMsg))
                {
                    // Fallback text for a failed validation that left no message of its own.
                    errorMsg = Resources.PortProperties_OnFormClosing;    
                }
                Common.Common.ShowError(errorMsg);
                e.Cancel = true;
            }
            else
            {
                SaveProperties();
            }
        }

        /// <summary>
        /// Runs only after ValidateProperties succeeded, which is why the unchecked Convert.ToInt32
        /// on the port cannot meet a non-numeric value here.
        /// </summary>
        private void SaveProperties()
        {
            // Localized tags are stored in their culture-independent form, so settings saved under
            // one UI language still load correctly under another.
            _lineSettings.OscMailSettings.OscMailSubject.Value = SetUniversalTags(textBoxMailSubject.Text);
            _lineSettings.OscMailSettings.OscMailBody.Value = SetUniversalTags(richTextBoxMailBody.Text);
            _lineSettings.OscMailSettings.OscMailServer.Value = textBoxSmtpAddress.Text;
            _lineSettings.OscMailSettings.OscMailPort.Value = Convert.ToInt32(textBoxSmtpPort.Text);
            _lineSettings.OscMailSettings.OscMailEnableAuthentication.Value = checkBoxSmtpAuthentication.Checked;
            _lineSettings.OscMailSettings.OscMailLogin.Value = textBoxSmtpLogin.Text;
            // An empty password is stored as an empty string, not encrypted, so LoadProperties can
            // recognise "no password" without decrypting.
            _lineSettings.OscMailSettings.OscMailPassword.Value = string.IsNullOrEmpty(textBoxSmtpPassword.Text) ? string.Empty : Common.Cryptography.Encrypt(textBoxSmtpPassword.Text, "");
            _lineSettings.OscMailSettings.OscMailSender.Value = textBoxEmailFrom.Text;
            _lineSettings.OscMailSettings.OscMailTo.Value = textBoxEmailsTo.Text;
            _lineSettings.OscMailSettings.OscMailEnableSsl.Value = checkBoxRequiresSSL.Checked;
        }

        /// <summary>
        /// Reverse of SetCurrentCultureTags: each localized tag is replaced by its universal form.
        /// The localized tag strings are used as regex patterns and matched case-insensitively, so
        /// a tag typed in different letter case is still converted.
        /// </summary>
        private static string SetUniversalTags(string str)
        {
            str = Regex.Replace(str, Resources.OscMailGateManager_ReplaceTags_ObjectNameTag, Resources.OscMailTags_ObjectNameTag__ObjectName_, RegexOptions.IgnoreCase);
            str = Regex.Replace(str, Resources.OscMailGateManager_ReplaceTags_SetupLocationTag, Resources.OscMailTags_SetupLocation__SetupLocation_, RegexOptions.IgnoreCase);
            str = Regex.Replace(str, Resources.OscMailGateManager_ReplaceTags_DeviceNameTag, Resources.OscMailTags_DeviceName__DeviceName_, RegexOptions.IgnoreCase);
            str = Regex.Replace(str, Resources.OscMailGateManager_ReplaceTags_DateTag, Resources.OscMailTags_Date__Date_, RegexOptions.IgnoreCase);
            str = Regex.Replace(str, Resources.OscMailGateManager_ReplaceTags_TimeTag, Resources.OscMailTags_Time__Time_, RegexOptions.IgnoreCase);
            str = Regex.Replace(str, Resources.OscMailGateManager_ReplaceTags_OscNameTag, Resources.OscMailTags_OscName__OscName_, RegexOptions.IgnoreCase);
            return str;
        }

        /// <summary>
        /// Turns universal tags into localized ones with plain, case-sensitive string replacement,
        /// the opposite direction of SetUniversalTags.
        /// </summary>
        private static string SetCurrentCultureTags(string str)
        {
            str = str.Replace(Resources.OscMailTags_ObjectNameTag__ObjectName_, Resources.OscMailGateManager_ReplaceTags_ObjectNameTag);
            str = str.Replace(Resources.OscMailTags_SetupLocation__SetupLocation_, Resources.OscMailGateManager_ReplaceTags_SetupLocationTag);
            str = str.Replace(Resources.OscMailTags_DeviceName__DeviceName_, Resources.OscMailGateManager_ReplaceTags_DeviceNameTag);
            str = str.Replace(Resources.OscMailTags_Date__Date_, Resources.OscMailGateManager_ReplaceTags_DateTag);
            str = str.Replace(Resources.OscMailTags_Time__Time_, Resources.OscMailGateManager_ReplaceTags_TimeTag);
            str = str.Replace(Resources.OscMailTags_OscName__OscName_, Resources.OscMailGateManager_ReplaceTags_OscNameTag);
            return str;
        }

        /// <summary>
        /// Order: subject, body, server, port, credentials, sender, recipients. For example, with
        /// an empty subject and a bad port, only the subject message comes back.
        /// </summary>
        private bool ValidateProperties(out string errorMsg)
        {
            if (!ValidateSubject(out errorMsg)) return false;
            if (!ValifateBody(out errorMsg)) return false;
            if (!ValidateServerAddress(out errorMsg)) return false;
            if (!ValidatePort(out errorMsg)) return false;
            if (!ValidateLoginPass(out errorMsg)) return false;
            if (!ValidateMailFrom(out errorMsg)) return false;
            if (!ValidateMailsTo(out errorMsg)) return false;
            return true;
        }

        /// <summary>
        /// Requires at least one recipient and accepts a comma-separated list. Empty items between
        /// commas are dropped, and each remaining item, trimmed, must parse as a MailAddress.
        /// </summary>
        private bool ValidateMailsTo(out string errorMsg)
        {
            MailAddress mailAddress;
            string badmail = string.Empty;
            if (string.IsNullOrEmpty(textBoxEmailsTo.Text.Trim()))
            {
                errorMsg = Resources.OscMailSettingsForm_ValidateProperties_MailboxesOfTheRecipientAreNotSet;
                return false;
            }
            try
            {
                //разбиваем строку по запятым
                string[] mailsTo = textBoxEmailsTo.Text.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string mail in mailsTo)
                {
                    badmail = mail;
                    mailAddress = new MailAddress(mail.Trim());
                }
            }
            catch
            {
                errorMsg = string.Format(Resources.OscMailSettingsForm_ValidateProperties_InvalidRecipientsMaailboxFormat, badmail);
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// The sender is required and must parse as a single MailAddress after trimming.
        /// </summary>
        private bool ValidateMailFrom(out string errorMsg)
        {
            if (string.IsNullOrEmpty(textBoxEmailFrom.Text.Trim()))
            {
                errorMsg = Resources.OscMailSettingsForm_ValidateProperties_TheMailboxOfTheSenderIsNotSet;
                return false;
            }
            try
            {
                MailAddress address = new MailAddress(textBoxEmailFrom.Text.Trim());
            }
            catch
            {
                errorMsg = Resources.OscMailSettingsForm_ValidateProperties_InvalidMaiboxFormatOfTheSender;
                return false;    
            }
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// Login and password are required only when authentication is checked; otherwise both
        /// boxes are ignored.
        /// </summary>
        private bool ValidateLoginPass(out string errorMsg)
        {
            if (checkBoxSmtpAuthentication.Checked)
            {
                // The login is trimmed before the empty check but the password is not, so a
                // password made only of spaces counts as set.
                if (string.IsNullOrEmpty(textBoxSmtpLogin.Text.Trim()) || string.IsNullOrEmpty(textBoxSmtpPassword.Text))
                {
                    errorMsg = Resources.OscMailSettingsForm_ValidateProperties_LoginOrPasswordNotSet;
                    return false;
                }
            }
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// The error text gets the bounds 0 and 65535 passed in, so the message and the accepted
        /// range come from the same two numbers.
        /// </summary>
        private bool ValidatePort(out string errorMsg)
        {
            int port = 0;
            // Rejects blank text, non-integers and values outside 0 to 65535. For example, "25"
            // passes, while "70000" and "abc" both fail with the same message.
            if (string.IsNullOrEmpty(textBoxSmtpPort.Text.Trim()) ||
                !int.TryParse(textBoxSmtpPort.Text.Trim(), out port) || 
                port > 65535 || 
                port < 0)
            {
                errorMsg = string.Format(Resources.OscMailSettingsForm_ValidateProperties_ThePortMustBeAnIntegerNumberInTheRange, 0, 65535);   
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// Accepts the trimmed address if it matches either the IPv4 pattern or the dotted
        /// host-name pattern; a blank address always fails.
        /// </summary>
        private bool ValidateServerAddress(out string errorMsg)
        {
            // Needs at least one dot-separated label before the last one, so a single-label name
            // such as "mailhost" matches neither pattern and is rejected.
            var domainOrHostName = new Regex("^([\\w-]+\\.)+[\\w-]+$");
            var ipAdr = new Regex("^((25[0-5])|(2[0-4][0-9])|([01]?[0-9]?[0-9]\\.)){3}((25[0-5])|(2[0-4][0-9])|([0-1]?[0-9]?[0-9])){1}$");
            if (string.IsNullOrEmpty(textBoxSmtpAddress.Text.Trim()) ||
                (!ipAdr.IsMatch(textBoxSmtpAddress.Text.Trim()) &&
                !domainOrHostName.IsMatch(textBoxSmtpAddress.Text.Trim())))
            {
                errorMsg = Resources.OscMailSettingsForm_ValidateProperties_InvalidMailServerAddressFormat;
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// Unlike the subject, the body is not trimmed, so a body made only of whitespace passes.
        /// </summary>
        private bool ValifateBody(out string errorMsg)
        {
            if (string.IsNullOrEmpty(richTextBoxMailBody.Text))
            {
                errorMsg = Resources.OscMailSettingsForm_ValidateProperties_TheTextOfTheMessageIsNotSet;
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        private bool ValidateSubject(out string errorMsg)
        {
            if (string.IsNullOrEmpty(textBoxMailSubject.Text.Trim()))
            {
                errorMsg = Resources.OscMailSettingsForm_ValidateProperties_TheSubjectOfTheMailIsNotSet;
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// Only sets the result. The actual check-and-save happens in OnFormClosing, which the
        /// DialogResult assignment triggers.
        /// </summary>
        private void buttonOKOscMail_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The login and password boxes are usable only while authentication is checked.
        /// </summary>
        private void checkBoxAnonimSmtp_CheckedChanged(object sender, EventArgs e)
        {
            textBoxSmtpLogin.Enabled = textBoxSmtpPassword.Enabled = checkBoxSmtpAuthentication.Checked;
        }

        /// <summary>
        /// F1 on the subject box shows the full tag list, built by the same helper as the tooltip.
        /// </summary>
        private void textBoxMailSubject_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Common.Common.ShowInfo(Resources.OscMailSettingsForm_textBoxMailSubject_HelpRequested_TagsAreAllowedInTheSubjectText + Environment.NewLine + TagsTextHelp());
        }

        private void richTextBoxMailBody_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Common.Common.ShowInfo(Resources.OscMailSettingsForm_richTextBoxMailBody_HelpRequested_TagsAreAllowedInTheMessageText + Environment.NewLine + TagsTextHelp());
        }

        /// <summary>
        /// Runs the live SMTP check only after the server, port and credentials pass their field
        /// validators. Subject, body and addresses are not checked here.
        /// </summary>
        private void buttonTestSmtp_Click(object sender, EventArgs e)
        {
            string errorMessage = string.Empty;
            // The port is validated before ValidateSmtp runs, which keeps the int.Parse calls
            // there from seeing invalid text.
            if (!ValidateServerAddress(out errorMessage) || !ValidatePort(out errorMessage) || !ValidateLoginPass(out errorMessage))
            {
                Common.Common.ShowError(errorMessage);
                return;
            }
            if (!ValidateSmtp(out errorMessage))
            {
                Common.Common.ShowError(string.Format(Resources.OscMailSettingsForm_buttonTestSmtp_Click_Error, errorMessage));
                return;
            }
            Common.Common.ShowInfo(Resources.OscMailSettingsForm_buttonTestSmtp_Click_ServerAvailable);
        }

        /// <summary>
        /// Talks SMTP directly instead of sending mail. It expects greeting 220, EHLO reply 250
        /// and, with authentication, AUTH LOGIN reply 334, login reply 334 and password reply 235.
        /// Login and password go as base64 of their UTF-8 bytes.
        /// </summary>
        public bool ValidateSmtp(out string errorMessage)
        {
            // Declared outside the try so the finally block can dispose whatever connector got
            // created, on every return path and on exceptions.
            SmtpConnectorBase connector = null;
            try
            {
                //открыли сокет
                if (checkBoxRequiresSSL.Checked)
                    connector = new SmtpConnectorWithSsl(textBoxSmtpAddress.Text, int.Parse(textBoxSmtpPort.Text));
                else
                    connector = new SmtpConnectorWithoutSsl(textBoxSmtpAddress.Text, int.Parse(textBoxSmtpPort.Text));
                //подсоединились к серверу
                connector.Connect();
                //Встретил нас почтовый сервер
                if (!connector.CheckResponse(220))
                {
                    // A missing or different greeting code ends the check before anything is sent.
                    errorMessage = Resources.OscMailSettingsForm_ValidateSmtp_ServerNotAvailable;
                    return false;
                }
                //представились серверу, находимся в процессе идентификации...
                //--начато взаимодействие с сервером-- 
                connector.SendData(string.Format("EHLO {0}{1}", Environment.MachineName, SmtpConnectorBase.EOF));
                //получили ответ ОК
                if (!connector.CheckResponse(250))
                {
                    errorMessage = Resources.OscMailSettingsForm_ValidateSmtp_ServerNotAvailable;
                    return false;
                }
                //если включена аутентификация то 
                if (checkBoxSmtpAuthentication.Checked)
                {
                    //aутентификация
                    connector.SendData(string.Format("AUTH LOGIN{0}", SmtpConnectorBase.EOF));
                    //ожидаем ответ ОК на запрос аутентификации
                    if (!connector.CheckResponse(334))
                    {
                        // The server refused AUTH LOGIN itself, which is told apart from a
                        // rejected login or password below.
                        errorMessage = Resources.OscMailSettingsForm_ValidateSmtp_AuthenticationError;
                        return false;
                    }
                    //шлём логин
                    connector.SendData(Convert.ToBase64String(Encoding.UTF8.GetBytes(textBoxSmtpLogin.Text)) + SmtpConnectorBase.EOF);
                    //ожидаем ответ ОК
                    if (!connector.CheckResponse(334))
                    {
                        // The login and password replies share one message, since either reply
                        // means the credentials did not work.
                        errorMessage = Resources.OscMailSettingsForm_ValidateSmtp_AuthenticationErrorWrongUsernameOrPassword;
                        return false;
                    }
                    //шлём пароль
                    connector.SendData(Convert.ToBase64String(Encoding.UTF8.GetBytes(textBoxSmtpPassword.Text)) + SmtpConnectorBase.EOF);
                    //ожидаем ответ ОК
                    if (!connector.CheckResponse(235))
                    {
                        errorMessage = Resources.OscMailSettingsForm_ValidateSmtp_AuthenticationErrorWrongUsernameOrPassword;
                        return false;
                    }
                }
            }
            catch (Exception exc)
            {
                // Socket, DNS, TLS and parsing failures all end up here; the message shows the
                // exception text plus the inner exception's text when there is one.
                errorMessage = exc.Message;
                if(exc.InnerException != null)
                    errorMessage = errorMessage + " " + exc.InnerException.Message;
                return false;
            }
            finally
            {
                // Disposal covers success, every early false return and the exception path alike.
                if (connector != null) connector.Dispose();
            }
            errorMessage = string.Empty;
            return true;
        }
    }

}
