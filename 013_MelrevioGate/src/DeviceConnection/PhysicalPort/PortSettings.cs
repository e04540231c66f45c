/*
 * Holds port settings as a map from parameter name to a change-tracked string value, and forwards
 * IsChanged, AcceptChanges and DeclineChanges to every entry. Load reads PortSettingParameter
 * elements with ParamName and ParamValue attributes into that map, then calls InitParameters and
 * accepts the result as the unchanged baseline. Save first calls InternalSave so derived classes
 * can push their state into the map, then writes one element per entry and accepts the changes.
 * Derived classes supply the view, the ID and these three hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;


namespace Melrevio.Gate.DeviceConnection.PhysicalPort
{
    /// <summary>
    /// Настройки порта
    /// </summary>
    public abstract class PortSettings: Melrevio.Gate.BaseParameter, Melrevio.Gate.DeviceConnection.PhysicalPort.IPortSettings
    {
        /// <summary>
        /// Параметры
        /// </summary>
        private Dictionary<string, ChangableParameter<string>> m_Parameters;
        public Dictionary<string, ChangableParameter<string>> Parameters
        {
            get
            {
                return m_Parameters;
            }
            set
            {
                m_Parameters = value;
            }
        }

        public abstract UserControl SettingsView { get; }

        public abstract String ID { get; }

        /// <summary>
        /// Присутствуют ли несохраненные изменения
        /// </summary>
        public override bool IsChanged
        {
            // True when at least one parameter reports a change. An empty dictionary gives false.
            get { return m_Parameters.Keys.Any(key => m_Parameters[key].IsChanged); }
        }

        /// <summary>
        /// Сохранение внесеннных изменений
        /// </summary>
        public override void AcceptChanges()
        {
            foreach (var key in m_Parameters.Keys)
                m_Parameters[key].AcceptChanges();
        }

        /// <summary>
        /// Отмена внесенных изменений
        /// </summary>
        public override void DeclineChanges()
        {
            // InternalCancel runs before the parameters are reverted to their accepted values.
            InternalCancel();
            foreach (var key in m_Parameters.Keys)
                m_Parameters[key].DeclineChanges();
        }

        /// <summary>
        /// Инициализация доступных параметров
        /// </summary>
        public abstract void InitParameters();

        /// <summary>
        /// Сохранение параметров во внутреннем представлении
        /// </summary>
        public abstract void InternalSave();

        public abstract void InternalCancel();

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        protected PortSettings()
        {
            m_Parameters = new Dictionary<string, ChangableParameter<string>>();
        }

        /// <summary>
        /// Индексатор параметров настроек
        /// </summary>
        /// <param name="index">
        /// Индекс параметра
        /// </param>
        /// <returns>
        /// Параметр с указанным индексом
        /// </returns>
        public string this[int index]
        {
            get
            {
                // Position follows the dictionary's enumeration order. An index at or past Count
                // returns an empty string, but a negative index passes the check and ElementAt
                // throws. The setter ignores out-of-range indexes in the same way.
                return index < m_Parameters.Count 
                    ? (string)m_Parameters.ElementAt(index).Value
                    : String.Empty;
            }

            set
            {
                if (index < m_Parameters.Count) 
                    m_Parameters[m_Parameters.ElementAt(index).Key].Value = value;
            }
        }

        /// <summary>
        /// Индексатор параметров настроек по имени параметра
        /// </summary>
        /// <param name="name">
        /// Наименование параметра
        /// </param>
        /// <returns>
        /// Параметр с указанным индексом
        /// </returns>
        public string this[string name]
        {
            get
            {
                // Reading an unknown name creates an entry with an empty value, so that entry will
                // later be written out by Save.
                if (!m_Parameters.ContainsKey(name)) 
                    m_Parameters.Add(name, new ChangableParameter<string>(name, String.Empty));

                return m_Parameters[name].ToString();
            }

            set
            {
                if (!m_Parameters.ContainsKey(name)) 
                    m_Parameters.Add(name, new ChangableParameter<string>(name, String.Empty));
                m_Parameters[name].Value = value;
            }
        }

        public void Clear()
        {
            m_Parameters.Clear();
        }

        /// <summary>
        /// A null element, or one with no PortSettingParameter descendants, leaves the map and its
        /// change state untouched. In that case InitParameters and AcceptChanges are not called.
        /// </summary>
        public void Load(XmlElement element)
        {
            if (element == null)
                return;

            var settings = element.GetElementsByTagName("PortSettingParameter");

            if (!(settings.Count > 0))
                return;

            // These are declared outside the loop, so a node missing an attribute reuses the
            // previous node's value. For example, after a node with ParamName "A" and ParamValue
            // "1", a node with only ParamName "B" also gets "1". Add throws if the name is already
            // in the map, for example when Load runs twice without Clear.
            var paramName = String.Empty;
            var paramValue = String.Empty;
            foreach (XmlNode node in settings)
            {
                if (node.Attributes != null)
                {
                    if (node.Attributes["ParamName"] != null)
                        paramName = node.Attributes["ParamName"].Value;

                    if (node.Attributes["ParamValue"] != null)
                        paramValue = node.Attributes["ParamValue"].Value;
                }

                // Names that are empty or only whitespace are skipped.
                if (!paramName.Trim().Equals(String.Empty))
                    m_Parameters.Add(paramName, new ChangableParameter<string>(paramName, paramValue));
            }
            
            // Accepting after InitParameters makes the loaded values, plus whatever the derived
            // class adds, the baseline that IsChanged compares against.
            InitParameters();
            AcceptChanges();
        }

        public void Save(XmlElement xmlElement)
        {
            // InternalSave and the final AcceptChanges run even when xmlElement is null and
            // nothing gets written.
            InternalSave();
            if (xmlElement != null)
                foreach (var key in m_Parameters.Keys) 
                {
                    // An element with no owner document cannot create children, so each key is
                    // skipped and nothing is appended.
                    if (xmlElement.OwnerDocument == null)
                        continue;
                    var param = xmlElement.OwnerDocument.CreateElement("PortSettingParameter");
                    var paramNameAttr = xmlElement.OwnerDocument.CreateAttribute("ParamName");
                    //установка имени параметра
                    paramNameAttr.Value = key;
                    param.Attributes.Append(paramNameAttr);

                    //установка значения параметра
                    paramNameAttr = xmlElement.OwnerDocument.CreateAttribute("ParamValue");
                    // The raw string value is written under ParamValue, the same attribute name
                    // Load reads back.
                    paramNameAttr.Value = m_Parameters[key].Value;
                    param.Attributes.Append(paramNameAttr);
                    xmlElement.AppendChild(param);
                }
            AcceptChanges();
        }
    }
}
