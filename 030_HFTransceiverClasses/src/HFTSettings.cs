/*
 * Holds the transceiver configuration as a root object with two registered units, device info and
 * equipment parameters, and persists it to a file. SaveToFile builds an XML document with an
 * HFTSettings root and lets every HFTSettingsUnit sub-particle append its own element. It then
 * writes four random seed bytes, followed by the UTF-16 XML text passed through StreamGammaCrypter
 * with that seed. LoadFromFile splits off the seed, runs the same transform over the rest, parses
 * the XML, and hands each unit the first element named after its class. HFTInfoSettings is one
 * such unit: it keeps each value in a Parameter and writes it as a child element with a single
 * attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using MementoMaster.Classes;
using ToolsAndServices;
namespace HFTransceiverClasses
{
    /// <summary>
    /// Настройки ВЧПП
    /// </summary>
    public class HFTSettings:Root,ICopying
    {
        /// <summary>
        /// оборудованные параметры
        /// </summary>
        public HFTParamtersSettings HftParameters { get; private set; }
        /// <summary>
        /// Детальная инфо об устройстве
        /// </summary>
        public HFTInfoSettings HftInfo { get; private set; }

        public HFTSettings()
            : base("")
        {
            // Each unit is created, assigned to its property and registered in one expression.
            // This keeps the private-set properties non-null after construction, and lets
            // SaveToFile and LoadFromFile find both units among m_SubParticles.
            RegisterSubParticle(HftInfo = new HFTInfoSettings());
            RegisterSubParticle(HftParameters = new HFTParamtersSettings());
        }
        /// <summary>
        /// Копируем пароли
        /// </summary>
        /// <param name="settings"></param>
        public void CopyPasswd(HFTSettings settings)
        {
            // Only the three passwords are copied, leaving info and every other parameter as they
            // were; a null settings argument throws NullReferenceException here.
            HftParameters.AdminPassword = settings.HftParameters.AdminPassword;
            HftParameters.ServicePassword = settings.HftParameters.ServicePassword;
            HftParameters.UserPassword = settings.HftParameters.UserPassword;
        }

        public void Copy(ICopying obj)
        {
            // Anything that is not an HFTSettings, including null, makes the as-cast yield null
            // and is ignored; otherwise each unit copies from its counterpart, so HftInfo receives
            // only the values its own Copy handles.
            var settings = obj as HFTSettings;
            if (settings == null) return;

            HftInfo.Copy(settings.HftInfo);
            HftParameters.Copy(settings.HftParameters);
        }

        /// <summary>
        ///  Сохраняет настройки в XML файл
        /// </summary>
        /// <param name="filePath"></param>
        public void SaveToFile(string filePath)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");

            var xmlDocument = new XmlDocument();
            // указываем корневой элемент
            XmlDeclaration xmldecl;
            xmldecl = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDocument.AppendChild(xmldecl);

            // The root element name is fixed; LoadFromFile never checks it and only searches
            // beneath DocumentElement.
            XmlElement rootNode = xmlDocument.CreateElement("HFTSettings");
            xmlDocument.AppendChild(rootNode);
            // Each settings unit appends its own element under the root, and sub-particles that
            // are not HFTSettingsUnit are skipped. LoadFromFile later finds these elements by the
            // unit's class name, so a unit's Save must name its element after GetType().Name, as
            // HFTInfoSettings does.
            m_SubParticles.OfType<HFTSettingsUnit>().ToList().ForEach(s => s.Save(xmlDocument, rootNode));


            //если не существует каталога сохранения - создаем его
            var directory = Path.GetDirectoryName(filePath);
            // GetDirectoryName returns an empty string for a bare file name and null for a root
            // path; in both cases nothing is created and the file is written relative to the
            // current directory.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            string xml = xmlDocument.InnerXml;

            // A fresh random int supplies the 4-byte seed through BitConverter.GetBytes, so saving
            // the same settings twice produces different file bytes.
            byte[] seed = BitConverter.GetBytes(new Random().Next());

            List<byte> buffer = new List<byte>();

            buffer.AddRange(seed);
            // The seed is written untransformed at the start of the buffer so LoadFromFile can
            // rebuild the same StreamGammaCrypter; the XML is encoded with Encoding.Unicode, two
            // bytes per character, before the transform.
            buffer.AddRange(new StreamGammaCrypter(seed).Transform(Encoding.Unicode.GetBytes(xml)));

            File.WriteAllBytes(filePath, buffer.ToArray());
        }


        /// <summary>
        /// Загружает настроки из XML авйла
        /// </summary>
        /// <param name="filePath"></param>
        public void LoadFromFile(string filePath)
        {
            // Both checks run before any reading, so a null path gives ArgumentNullException and a
            // missing file gives FileNotFoundException rather than an error from ReadAllBytes.
            if (filePath == null) throw new ArgumentNullException("filePath");
            if (!File.Exists(filePath)) throw new FileNotFoundException(filePath);

            List<byte> buffer = File.ReadAllBytes(filePath).ToList();

            // The first four bytes are the seed written by SaveToFile; a file shorter than four
            // bytes makes GetRange throw ArgumentException.
            byte[] seed = buffer.GetRange(0, 4).ToArray();
            byte[] crypterBuffer = buffer.GetRange(4, buffer.Count - 4).ToArray();

            // A StreamGammaCrypter with the same seed is applied to the remainder, so reading back
            // relies on Transform undoing what it did on save.
            crypterBuffer = new StreamGammaCrypter(seed).Transform(crypterBuffer);

            var doc = new XmlDocument();
            // The bytes are decoded as UTF-16 to match the save side; setting InnerXml parses the
            // text and throws XmlException if the result is not well-formed, for example for a
            // file not written by SaveToFile.
            doc.InnerXml = Encoding.Unicode.GetString(crypterBuffer);

            var modelNode = doc.DocumentElement;

            if (modelNode != null)
            {
                foreach (var setting in m_SubParticles.OfType<HFTSettingsUnit>())
                {
                    // GetElementsByTagName searches all descendants of the root and takes the
                    // first match. When no element carries the unit's class name, Item(0) returns
                    // null and HFTInfoSettings.Load throws ArgumentNullException. A missing
                    // section therefore aborts the load with the earlier units already updated.
                    var node = modelNode.GetElementsByTagName(setting.GetType().Name).Item(0);
                    setting.Load(node);
                }
            }
        }
    }
    /// <summary>
    /// Подробное описание терминала ВЧПП
    /// </summary>
    public class HFTInfoSettings : HFTSettingsUnit, ICopying
    {
        /// <summary>
        /// Every value lives in a Parameter made by CreateParameter, some with a Verifyers check
        /// attached, so each property setter goes through its Parameter rather than a plain field.
        /// </summary>
        private Parameter<string> ObjectNameParam;
        private Parameter<string> LineNameParam;
        private Parameter<string> FactoryNumberParam;
        private Parameter<string> SwVersionParam;
        private Parameter<DateTime> ManufactureDateParam;
        private Parameter<DateTime> WorkDateParam;
        private Parameter<string> ComplectnessParam;
        private Parameter<string> FuncPurposeParam;
        private Parameter<string> InterefaceParam;
        private Parameter<DateTime> LastUpdateDateParam;
        private Parameter<DateTime> LastChangeParamDateParam;
        private Parameter<string> ManufacturerParam;

        /// <summary>
        /// объект
        /// </summary>
        public string ObjectName
        {
            get { return ObjectNameParam.Value; }
            set { ObjectNameParam.Value = value; }
        }
        /// <summary>
        /// ВЧ Канал
        /// </summary>
        public string LineName
        {
            get { return LineNameParam.Value; }
            set { LineNameParam.Value = value; }
        }
        /// <summary>
        /// Заводской номер
        /// </summary>
        public string FactoryNumber
        {
            get { return FactoryNumberParam.Value; }
            set { FactoryNumberParam.Value = value; }
        }
        /// <summary>
        /// Версия ПО Модуля
        /// </summary>
        public string SwVersion
        {
            get { return SwVersionParam.Value; }
            set { SwVersionParam.Value = value; }
        }
        /// <summary>
        /// Дата изготовления
        /// </summary>
        public DateTime ManufactureDate
        {
            get { return ManufactureDateParam.Value; }
            set { ManufactureDateParam.Value = value; }
        }
        /// <summary>
        /// Соответствует ТУ
        /// </summary>
        public DateTime WorkDate
        {
            get { return WorkDateParam.Value; }
            set { WorkDateParam.Value = value; }
        }
        /// <summary>
        /// Комплектность
        /// </summary>
        public String Complectness
        {
            get { return ComplectnessParam.Value; }
            set { ComplectnessParam.Value = value; }
        }
        /// <summary>
        /// Функциональное назначение прибора
        /// </summary>
        public String FuncPurpose
        {
            get { return FuncPurposeParam.Value; }
            set { FuncPurposeParam.Value = value; }
        }
        /// <summary>
        /// Тип интерфейса
        /// </summary>
        public String Intereface
        {
            get { return InterefaceParam.Value; }
            set { InterefaceParam.Value = value; }
        }
        /// <summary>
        /// Дата последнего обновления системного ПО
        /// </summary>
        public DateTime LastUpdateDate
        {
            get { return LastUpdateDateParam.Value; }
            set { LastUpdateDateParam.Value = value; }
        }
        /// <summary>
        /// Дата последнего изменения системных параметров
        /// </summary>
        public DateTime LastChangeParamDate
        {
            get { return LastChangeParamDateParam.Value; }
            set { LastChangeParamDateParam.Value = value; }
        }
        /// <summary>
        /// Производитель
        /// </summary>
        public String Manufacturer
        {
            get { return ManufacturerParam.Value; }
            set { ManufacturerParam.Value = value; }
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        public HFTInfoSettings()
        {
            // String parameters start empty and carry the named Verifyers checks; date parameters
            // start at new DateTime(), which is DateTime.MinValue, and keep that until a valid
            // date is loaded or set.
            ObjectNameParam = CreateParameter("", Verifyers.NameLenght30);
            LineNameParam = CreateParameter("", Verifyers.NameLenght30);
            FactoryNumberParam = CreateParameter("", Verifyers.NameLenght6);
            SwVersionParam = CreateParameter("", Verifyers.NameLenght5);
            ManufactureDateParam = CreateParameter(new DateTime());
            WorkDateParam = CreateParameter(new DateTime());
            // These four start from resource strings; Save, Load and Copy never touch them, so a
            // loaded or copied object keeps whatever the constructor or a caller's setter gave
            // them.
            ComplectnessParam = CreateParameter(Properties.Resources.HFTTerminal_Complectness);
            FuncPurposeParam = CreateParameter(Properties.Resources.HFTTerminal_FuncPurpose);
            InterefaceParam = CreateParameter(Properties.Resources.HFTTerminal_Interface);
            LastUpdateDateParam = CreateParameter(new DateTime());
            LastChangeParamDateParam = CreateParameter(new DateTime());
            ManufacturerParam = CreateParameter(Properties.Resources.NameOfManufacturer);
        }
        /// <summary>
        /// Сохраняем данные в Xml файл
        /// </summary>
        /// <param name="doc">Документ для создания нового ноуда элемента</param>
        /// <param name="xmlElement">ХмлЭлемент, как родитель вновь созданного элемента</param>
        /// <returns>Новый ХмлЭлемент-ресурс</returns>
        public override XmlElement Save(XmlDocument doc, XmlElement xmlElement)
        {
            // The unit's element is named after its runtime class, which is the key
            // HFTSettings.LoadFromFile uses to find it again; a subclass would be saved and looked
            // up under its own name.
            var resultNode = AddXmlNode(doc, xmlElement, GetType().Name);

            XmlElement node;

            // Each value becomes a child element named after its property, with the value in the
            // NameOfAttribute attribute. Load matches these element names literally, so renaming
            // one here without changing the matching case in Load drops that value on reload.
            node = AddXmlNode(doc, resultNode, "ObjectName");
            AddXmlAttr(doc, node, NameOfAttribute, ObjectName);

            node = AddXmlNode(doc, resultNode, "LineName");
            AddXmlAttr(doc, node, NameOfAttribute, LineName);

            node = AddXmlNode(doc, resultNode, "FactoryNumber");
            AddXmlAttr(doc, node, NameOfAttribute, FactoryNumber);

            node = AddXmlNode(doc, resultNode, "SwVersion");
            AddXmlAttr(doc, node, NameOfAttribute, SwVersion);

            node = AddXmlNode(doc, resultNode, "ManufactureDate");
            // Dates are passed to AddXmlAttr as DateTime; Load reads them back with
            // DateTime.TryParse, so the stored text must be a form that TryParse accepts under the
            // current culture.
            AddXmlAttr(doc, node, NameOfAttribute, ManufactureDate);

            node = AddXmlNode(doc, resultNode, "WorkDate");
            AddXmlAttr(doc, node, NameOfAttribute, WorkDate);

            node = AddXmlNode(doc, resultNode, "LastUpdateDate");
            AddXmlAttr(doc, node, NameOfAttribute, LastUpdateDate);

            node = AddXmlNode(doc, resultNode, "LastChangeParamDate");
            AddXmlAttr(doc, node, NameOfAttribute, LastChangeParamDate);

            return resultNode;
        }
        /// <summary>
        /// Загружаем параметры из xml-ноуда.
        /// Если ноуд пустой - выдался исключение.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public override void Load(XmlNode xmlNode)
        {
            if (xmlNode == null) throw new ArgumentNullException("xmlNode");
            // Child elements are matched by name: unknown names are ignored and absent ones leave
            // their property unchanged, so a partial section updates only what it contains.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "ObjectName":
                        // A missing attribute yields null for ObjectName and LineName, while
                        // FactoryNumber and SwVersion fall back to an empty string;
                        // ToString(InvariantCulture) on a string returns that same string.
                        ObjectName = node.Attributes?[NameOfAttribute]?.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case "LineName":
                        LineName = node.Attributes?[NameOfAttribute]?.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case "FactoryNumber":
                        FactoryNumber = node.Attributes?[NameOfAttribute]?.Value ?? string.Empty;
                        break;

                    case "SwVersion":
                        SwVersion = node.Attributes?[NameOfAttribute]?.Value ?? string.Empty;
                        break;

                    case "ManufactureDate":
                        DateTime date;
                        // TryParse uses the current culture and assigns only on success, so a
                        // missing or unparsable date keeps the previous value instead of throwing.
                        if (DateTime.TryParse(node.Attributes?[NameOfAttribute]?.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty, out date)) ManufactureDate = date;
                        break;

                    case "WorkDate":
                        DateTime workDate;
                        if (DateTime.TryParse(node.Attributes?[NameOfAttribute]?.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty, out workDate)) WorkDate = workDate;
                        break;

                    case "LastUpdateDate":
                        {
                            DateTime lastUpdateDate;
                            if (DateTime.TryParse(node.Attributes?[NameOfAttribute]?.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty, out lastUpdateDate)) LastUpdateDate = lastUpdateDate;
                            break;
                        }
                    case "LastChangeParamDate":
                        {
                            DateTime lastChangeParamDate;
                            if (DateTime.TryParse(node.Attributes?[NameOfAttribute]?.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty, out lastChangeParamDate)) LastChangeParamDate = lastChangeParamDate;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Copies exactly the eight values that Save writes; an argument that is not an
        /// HFTInfoSettings, including null, is ignored.
        /// </summary>
        public void Copy(ICopying obj)
        {
            var info = obj as HFTInfoSettings;
            if (info == null) return;

            ObjectName = info.ObjectName;
            LineName = info.LineName;
            FactoryNumber = info.FactoryNumber;
            SwVersion = info.SwVersion;
            ManufactureDate = info.ManufactureDate;
            WorkDate = info.WorkDate;
            LastUpdateDate = info.LastUpdateDate;
            LastChangeParamDate = info.LastChangeParamDate;
        }
    }
}
