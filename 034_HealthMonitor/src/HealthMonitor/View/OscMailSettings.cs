/*
 * Mail settings for sending oscillogram notices, with a static validator for each field a user
 * enters and a helper that fills placeholder tags. Subject and body are templates, and the
 * constructor builds them from resource formats using the tag strings. Both are XmlIgnore, so XML
 * serialization does not store them and a deserialized object keeps the constructor defaults.
 * Every validator returns success as a bool and gives an error message through an out parameter;
 * the message is an empty string on success.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Cfg.Properties;

namespace HealthMonitor.View
{
    public class OscMailSettings : ICloneable
    {
        /// <summary>
        /// These literal tags appear in the subject and body templates, and ReplaceTag substitutes
        /// them.
        /// </summary>
        public const string ObjectTag = "<Object>";
        public const string LocationTag = "<Location>";
        public const string DeviceTag = "<Device>";
        public const string DateTag = "<Date>";
        public const string TimeTag = "<Time>";
        public const string OscTag = "<Osc>";
        public bool OscMailEnable { get; set; }
        public string OscMailServer { get; set; }
        public string OscEmailFrom { get; set; }
        public string OscEmailTo { get; set; }
        [XmlIgnore]
        public string OscMailSubject { get; set; }
        [XmlIgnore]
        public string OscMailBody { get; set; }
        public int OscMailPort { get; set; }
        public bool OscMailEnableAuthentication { get; set; }
        public string OscMailLogin { get; set; }
        public string OscMailPassword { get; set; }
        public bool OscMailEnableSsl { get; set; }

        public OscMailSettings()
        {
            // 25 is the standard SMTP port.
            OscMailPort = 25;
            OscMailSubject = string.Format(Resources.OscMailSubjectDefault, ObjectTag, DeviceTag, TimeTag, DateTag);
            OscMailBody = string.Format(Resources.OscMailBodyDefault, DeviceTag, OscTag);
        }

        public object Clone()
        {
            // A shallow copy is enough here because every member is a value type or an immutable
            // string.
            return MemberwiseClone();
        }

        public string GetCompressedOscEmailTo()
        {
            var compressedOscEmailTos = OscEmailTo.Trim()
                .Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim());
            return string.Join(",", compressedOscEmailTos);
        }

        public void Update(OscMailSettings oscMailSettings)
        {
            OscMailEnable = oscMailSettings.OscMailEnable;
            OscMailServer = oscMailSettings.OscMailServer;
            OscEmailFrom = oscMailSettings.OscEmailFrom;
            OscEmailTo = oscMailSettings.OscEmailTo;
            OscMailSubject = oscMailSettings.OscMailSubject;
            OscMailBody = oscMailSettings.OscMailBody;
            OscMailPort = oscMailSettings.OscMailPort;
            OscMailEnableAuthentication = oscMailSettings.OscMailEnableAuthentication;
            OscMailLogin = oscMailSettings.OscMailLogin;
            OscMailPassword = oscMailSettings.OscMailPassword;
            OscMailEnableSsl = oscMailSettings.OscMailEnableSsl;
        }

        public static bool ValidateMailSubject(string value, out string errorMsg)
        {
            if (value == null || string.IsNullOrWhiteSpace(value.Trim()))
            {
                errorMsg = Resources.InvalidOscMailSubjectEmpty;
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        public static bool ValidateMailBody(string value, out string errorMsg)
        {
            if (value == null || string.IsNullOrWhiteSpace(value.Trim()))
            {
                errorMsg = Resources.InvalidOscMailBodyEmpty;
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        public static bool ValidateServerAddress(string address, out string errorMsg)
        {
            var rxDomainName = new Regex(@"^([\w-]+\.)+[\w-]+$");
            // Both patterns are tried on the trimmed address, and a match on either one passes.
            // For example, "smtp.example.com" fits the domain pattern, while a single label such
            // as "mailhost" fits neither.
            var rxIpAddress = new Regex(@"^((25[0-5])|(2[0-4][0-9])|([01]?[0-9]?[0-9]\.)){3}((25[0-5])|(2[0-4][0-9])|([0-1]?[0-9]?[0-9])){1}$");

            if (string.IsNullOrEmpty(address) || (!rxIpAddress.IsMatch(address.Trim()) && !rxDomainName.IsMatch(address.Trim())))
            {
                errorMsg = Resources.InvalidMailServerAddressFormat;
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        public static bool ValidatePort(string value, out string errorMsg)
        {
            int port;
            // Accepts trimmed integers from 0 to 65535; for example, "587" passes, while "70000"
            // and "abc" fail.
            if (value == null || string.IsNullOrWhiteSpace(value.Trim()) || !int.TryParse(value.Trim(), out port) || port > 65535 || port < 0)
            {
                errorMsg = string.Format(Resources.ThePortMustBeAnIntegerNumberInTheRange, 0, 65535);
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        public static bool ValidateLogin(string value, out string errorMsg)
        {
            if (value == null || (string.IsNullOrWhiteSpace(value.Trim())))
            {
                errorMsg = Resources.InvalidOscLoginEmpty;
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        public static bool ValidateEmailFrom(string value, out string errorMsg)
        {
            if (value == null || string.IsNullOrWhiteSpace(value.Trim()) || !IsValidEmail(value.Trim()))
            {
                errorMsg = Resources.InvalidOscEmailFrom;
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        public static bool ValidateEmailTo(string value, out string errorMsg)
        {
            if (value == null || string.IsNullOrWhiteSpace(value.Trim()))
            {
                errorMsg = Resources.InvalidOscEmailToEmpty;
                return false;
            }
            // Splitting on commas drops empty entries, so a value such as ",," leaves nothing and
            // is rejected just below.
            var emailsTo = value.Trim().Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).Select(s=>s.Trim()).ToList();
            if (emailsTo.Count == 0)
            {
                errorMsg = string.Format(Resources.InvalidOscEmailTo0, string.Empty);
                return false;
            }
            // Stops at the first invalid address and names it in the message.
            foreach (var emailTo in emailsTo)
            {
                if (!IsValidEmail(emailTo))
                {
                    errorMsg = string.Format(Resources.InvalidOscEmailTo0, emailTo);
                    return false;
                }
            }
            errorMsg = string.Empty;
            return true;
        }

        public static bool IsValidEmail(string email)
        {
            try
            {
                var address = new MailAddress(email);
                return address.Address == email;
            }
            catch
            {
                return false;
            }
        }

        public static string ReplaceTag(string str, string objectName, string location, string device, string date, string time,
            string osc)
        {
            // Replacements run in a fixed order, so a value that itself contains a later tag is
            // replaced again; for example, an object name containing "<Date>" gets the date.
            var newStr = str.Replace(ObjectTag, objectName).Replace(LocationTag, location).Replace(DeviceTag, device)
                .Replace(DateTag, date).Replace(TimeTag, time).Replace(OscTag, osc);
            return newStr;
        }

        /// <summary>
        /// Login and password are required only when authentication is on. IsNullOrEmpty treats
        /// whitespace-only text as filled.
        /// </summary>
        public bool CheckNotEmptyProperties()
        {
            var props = new[] {OscMailSubject, OscMailBody, OscMailServer, OscEmailFrom, OscEmailTo};
            if (OscMailEnableAuthentication)
            {
                props = props.Concat(new[] {OscMailLogin, OscMailPassword}).ToArray();
            }
            return props.All(s => !string.IsNullOrEmpty(s));
        }
    }
}
