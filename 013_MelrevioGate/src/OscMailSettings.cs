/*
 * Holds a group of mail settings as change-tracked parameters and persists them to and from XML.
 * The group covers the enable flag, server, port, SSL, authentication, login, password, sender,
 * recipient, subject and body. The constructor registers every parameter in a dictionary keyed by
 * the name written to XML. AcceptChanges, DeclineChanges, IsChanged, Load and Save all walk that
 * dictionary, so a parameter left out of it is neither saved, loaded nor tracked. Load overwrites
 * values from ParamName/ParamValue elements and then accepts them. Save appends one such element
 * per entry, and Validate separately checks the required fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate
{
    public class OscMailSettings : BaseParameter
    {
        private const string OscMailEnableXmlAttributeName = "Enable";
        private const string OscMailServerXmlAttributeName = "Server";
        private const string OscMailSenderXmlAttributeName = "Sender";
        private const string OscMailToXmlAttributeName = "MailTo";
        private const string OscMailSubjectXmlAttributeName = "MailSubject";
        private const string OscMailBodyXmlAttributeName = "MailBody";
        private const string OscMailPasswordXmlAttributeName = "Password";
        private const string OscMailPortXmlAttributeName = "Port";

        /// <summary>
        /// Element name used for each stored parameter; Load finds it among all descendants of the
        /// given element, not only direct children.
        /// </summary>
        private const string OscMailParameterNodeName = "OscMailSettingParameter";
        private const string OscMailEnableAuthenticationXmlAttributeName = "EnableAuthentication";
        private const string OscMailLoginXmlAttributeName = "Login";
        /// <summary>
        /// Each element stores the dictionary key in ParamName and the value as text in ParamValue.
        /// </summary>
        private const string AttributeParameterName = "ParamName";
        private const string AttributeValueName = "ParamValue";
        private const string OscMailEnableSslAttributeName = "EnableSsl";
        private Dictionary<string, BaseParameter> OscMailParameters;

        public OscMailSettings()
        {
            // Field initializers run before this constructor body, so every parameter below
            // already exists when its reference is put in the dictionary; the keys are the XML
            // attribute constants, not resource names.
            OscMailParameters = new Dictionary<string, BaseParameter>
                             {
                                 {OscMailEnableXmlAttributeName, OscMailEnable},
                                 {OscMailSubjectXmlAttributeName, OscMailSubject},
                                 {OscMailBodyXmlAttributeName, OscMailBody},
                                 {OscMailServerXmlAttributeName, OscMailServer},
                                 {OscMailPortXmlAttributeName, OscMailPort},
                                 {OscMailEnableAuthenticationXmlAttributeName, OscMailEnableAuthentication},
                                 {OscMailLoginXmlAttributeName, OscMailLogin},
                                 {OscMailPasswordXmlAttributeName, OscMailPassword},
                                 {OscMailSenderXmlAttributeName, OscMailSender},
                                 {OscMailToXmlAttributeName, OscMailTo},
                                 {OscMailEnableSslAttributeName, OscMailEnableSsl},
                             };
        }

        /// <summary>
        /// Parameters start from these defaults (port 25, flags false, strings empty or resource
        /// text) until Load replaces them.
        /// </summary>
        public ChangableParameter<bool> OscMailEnable = new ChangableParameter<bool>(Resources.LineSettings_OscMailEnable, false);

        public ChangableParameter<string> OscMailServer = new ChangableParameter<string>(Resources.OscMailSettings_OscMailServer, string.Empty);
        public ChangableParameter<string> OscMailSender = new ChangableParameter<string>(Resources.OscMailSettings_OscMailSender, string.Empty);
        public ChangableParameter<string> OscMailTo = new ChangableParameter<string>(Resources.OscMailSettings_OscMailTo, string.Empty);
        public ChangableParameter<string> OscMailSubject = new ChangableParameter<string>(Resources.OscMailSettings_OscMailSubject, Resources.OscMailSettings_OscMailSubject_DefaultSubject);
        public ChangableParameter<string> OscMailBody = new ChangableParameter<string>(Resources.OscMailSettings_OscMailBody, Resources.OscMailSettings_OscMailBody_DefaultMailBody);
        public ChangableParameter<int> OscMailPort = new ChangableParameter<int>(Resources.OscMailSettings_OscMailPort, 25);
        public ChangableParameter<bool> OscMailEnableAuthentication = new ChangableParameter<bool>(Resources.OscMailSettings_OscMailEnableAuthentication, false);
        public ChangableParameter<string> OscMailLogin = new ChangableParameter<string>(Resources.OscMailSettings_OscMailLogin, string.Empty);
        public ChangableParameter<string> OscMailPassword = new ChangableParameter<string>(Resources.OscMailSettings_OscMailPassword, string.Empty);
        public ChangableParameter<bool> OscMailEnableSsl = new ChangableParameter<bool>(Resources.OscMailSettings_OscMailEnableSsl, false);

        public override void AcceptChanges()
        {
            // Delegates to every registered parameter, so the whole group is accepted or declined
            // in one call.
            foreach (var parameter in OscMailParameters)
                parameter.Value.AcceptChanges();
        }

        public override void DeclineChanges()
        {
            foreach (var parameter in OscMailParameters)
                parameter.Value.DeclineChanges();
        }

        public override bool IsChanged
        {
            // True when at least one registered parameter reports a change.
            get { return OscMailParameters.Any(x => x.Value.IsChanged); }
        }

        public void Load(System.Xml.XmlElement element)
        {
            // A null element leaves all values as they are and skips AcceptChanges, so any pending
            // changes stay pending.
            if (element == null)
                return;

            var xmlNodeList = element.GetElementsByTagName(OscMailParameterNodeName);

            if (xmlNodeList.Count > 0)
            {
                var paramName = string.Empty;
                var paramValue = string.Empty;
                foreach (System.Xml.XmlNode node in xmlNodeList)
                {
                    if (node.Attributes != null)
                    {
                        // The name is reset for each element, so one without ParamName yields an
                        // empty key and is skipped by the ContainsKey check.
                        paramName = string.Empty;
                        if (node.Attributes[AttributeParameterName] != null)
                            paramName = node.Attributes[AttributeParameterName].Value;

                        if (node.Attributes[AttributeValueName] != null)
                            paramValue = node.Attributes[AttributeValueName].Value;

                        // Unknown names are ignored rather than rejected.
                        if (!OscMailParameters.ContainsKey(paramName))
                            continue;

                        // String parameters take the text as is, including an empty string.
                        if (OscMailParameters[paramName] is ChangableParameter<string>)
                            (OscMailParameters[paramName] as ChangableParameter<string>).Value = paramValue;

                        if (OscMailParameters[paramName] is ChangableParameter<bool>)
                        {
                            // Empty text falls back to the parameter's DefaultValue; other text
                            // goes through Convert.ToBoolean, which accepts True or False in any
                            // letter case and throws FormatException on anything else.
                            if (String.IsNullOrEmpty(paramValue))
                                (OscMailParameters[paramName] as ChangableParameter<bool>).Value = (OscMailParameters[paramName] as ChangableParameter<bool>).DefaultValue;
                            else
                                (OscMailParameters[paramName] as ChangableParameter<bool>).Value = (Convert.ToBoolean(paramValue));
                        }

                        if (OscMailParameters[paramName] is ChangableParameter<int>)
                        {
                            // Same fallback for int: empty text gives DefaultValue, and
                            // Convert.ToInt32 throws FormatException on non-numeric text.
                            if (String.IsNullOrEmpty(paramValue))
                                (OscMailParameters[paramName] as ChangableParameter<int>).Value = (OscMailParameters[paramName] as ChangableParameter<int>).DefaultValue;
                            else
                                (OscMailParameters[paramName] as ChangableParameter<int>).Value = (Convert.ToInt32(paramValue));
                        }
                    }
                }
            }
            // Accepts the current values on every parameter, also when no matching elements were
            // found.
            AcceptChanges();
        }

        public void Save(System.Xml.XmlElement xmlElem)
        {
            // Writes one element per dictionary entry in enumeration order; xmlElem must belong to
            // a document, since elements and attributes are created from its OwnerDocument.
            foreach (var parameter in OscMailParameters)
            {
                var node = xmlElem.OwnerDocument.CreateElement(OscMailParameterNodeName);
                var attr = xmlElem.OwnerDocument.CreateAttribute(AttributeParameterName);
                attr.Value = parameter.Key;
                node.Attributes.Append(attr);

                attr = xmlElem.OwnerDocument.CreateAttribute(AttributeValueName);

                if (parameter.Value is ChangableParameter<string>)
                    attr.Value = (parameter.Value as ChangableParameter<string>).Value;
                if (parameter.Value is ChangableParameter<bool>)
                    attr.Value = (parameter.Value as ChangableParameter<bool>).Value.ToString();
                if (parameter.Value is ChangableParameter<int>)
                    attr.Value = (parameter.Value as ChangableParameter<int>).Value.ToString();

                node.Attributes.Append(attr);
                xmlElem.AppendChild(node);
            }
        }

        public bool Validate()
        {
            // Subject, body, server, sender and recipient must all be non-empty; port, SSL and the
            // enable flag are not checked.
            foreach (var param in new[] { OscMailSubject, OscMailBody, OscMailServer, OscMailSender, OscMailTo })
                if (string.IsNullOrEmpty(param.Value))
                    return false;

            // Login and password are required only when authentication is enabled.
            if (OscMailEnableAuthentication.Value && (string.IsNullOrEmpty(OscMailLogin.Value) || string.IsNullOrEmpty(OscMailPassword.Value)))
                return false;

            return true;
        }
    }
}
