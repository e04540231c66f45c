using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace LogicEditor.Classes
{
    /// <summary>
    /// Класс для работы с ini-файлом.
    /// XmlINIReader - Это класс предназначенный для 
    /// чтения и записи в ini-файл конфигурации. 
    /// </summary>
    class XmlINIReader
    {
        private XmlDocument xmlDocument = null;
        private XmlNode xmlNodeRoot = null;
        private string XmlTagNameRoot = "ini";
        private string XmlTagNameSection = "section";
        private string XmlTagNameKey = "key";
        private string XmlAttributeNameSectionName = "name";
        private string XmlAttributeNameKeyName = "name";
        private string XmlAttributeNameKeyValue = "value";

        /// <summary>
        /// Конструктор по умолчанию класса XmlINIReader
        /// </summary>
        public XmlINIReader()
        {
            // The tree always starts as a UTF-8 declaration plus an empty "ini" root, so lookups
            // work even before any file is loaded.
            xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
            xmlNodeRoot = xmlDocument.CreateElement(XmlTagNameRoot);
            xmlDocument.AppendChild(xmlNodeRoot);
        }

        // Загрузка ini-файла во внутренние структуры данных
        /// <summary>
        /// Открытие INI-файла
        /// </summary>
        /// <param name="fileName">Полное имя файла</param>
        public void LoadINIFile(string fileName)
        {
            // Открываем файл
            StreamReader sr = new StreamReader(fileName, Encoding.Default);

            try
            {
                //Считываем построчно данные
                string str = sr.ReadLine();
                while (str != null)
                {
                    // Lines before the first "[" line are skipped, so keys outside a section are
                    // dropped.
                    while (str != null && (str == string.Empty || (str[0] != '[')))
                    {
                        str = sr.ReadLine();
                    }
                    if (str == null)
                    {
                        // Reaching end of file here ends the outer loop, because the loop
                        // condition sees the null.
                        continue;
                    }
                    XmlNode nodeSection = xmlDocument.CreateElement(XmlTagNameSection);
                    XmlAttribute attribute = xmlDocument.CreateAttribute(XmlAttributeNameSectionName);
                    // Takes the text between the leading "[" and the first "]", e.g. "[Main] x"
                    // gives "Main"; a line with no "]" keeps the whole rest of the line.
                    attribute.Value = str.Substring(1).Split(']')[0];
                    nodeSection.Attributes.Append(attribute);

                    str = sr.ReadLine();
                    if (str != null) 
                    {
                        while (true)
                        {
                            // Blank lines, ";" and "#" comments and lines without "=" are skipped
                            // until the next key or section header.
                            while (str != null && ((str == "") || (str[0] == ';') || (str[0] == '#') || ((str[0] != '[' && str.IndexOf('=') < 0))))
                            {
                                str = sr.ReadLine();
                            }

                            // A "[" line ends this section and is kept in str, so the outer loop
                            // starts the next section from it without reading again.
                            if (str != null && str[0] != '[')
                            {
                                // Splitting on the first "=" only, so "a=b=c" stores the
                                // value "b=c".
                                string[] values = str.Split(new char[] { '=' }, 2);
                                XmlNode nodeKey = xmlDocument.CreateElement(XmlTagNameKey);
                                attribute = xmlDocument.CreateAttribute(XmlAttributeNameKeyName);
                                attribute.Value = values[0];
                                nodeKey.Attributes.Append(attribute);
                                attribute = xmlDocument.CreateAttribute(XmlAttributeNameKeyValue);
                                attribute.Value = values[1];
                                nodeKey.Attributes.Append(attribute);
                                nodeSection.AppendChild(nodeKey);
                                str = sr.ReadLine();
                            }
                            else
                            {
                                break;
                            }

                            continue;
                        }
                    }
                    // A section is appended even when it has no keys; duplicate section names are
                    // all kept, and lookups find the first.
                    xmlNodeRoot.AppendChild(nodeSection);
                }
            }
            finally
            {
                // Runs even if parsing throws, so the file handle is always released.
                sr.Close();
                sr.Dispose();
            }
        }

        /// <summary>
        /// Получить строковое значение из INI-файла по секции и ключу
        /// </summary>
        /// <param name="section">Имя секции</param>
        /// <param name="key">Имя ключа</param>
        /// <returns>Значение указанного ключа и заданной секции</returns>
        public string GetString(string section, string key)
        {
            foreach (XmlNode sectionNode in xmlNodeRoot.ChildNodes)
            {
                // Names are compared after trimming on both sides, but case matters.
                if (sectionNode.Attributes[XmlAttributeNameSectionName].Value.Trim().Equals(section.Trim()))
                {
                    return GetValue(sectionNode, key);
                }
            }
            // A missing section gives an empty string, the same result as a missing key.
            return "";
        }

        /// <summary>
        /// Получить целочисленное значение 
        /// из INI-файла по секции и ключу
        /// Если секция не найдена, то возвращается -1.
        /// </summary>
        /// <param name="section">Имя секции</param>
        /// <param name="key">Имя ключа</param>
        /// <returns>Значение указанного ключа и заданной секции</returns>
        public int GetInteger(string section, string key)
        {
            foreach (XmlNode sectionNode in xmlNodeRoot.ChildNodes)
            {
                if (sectionNode.Attributes[XmlAttributeNameSectionName].Value.Trim().Equals(section.Trim()))
                {
                    // A missing key yields "", which makes Convert.ToInt32 throw a
                    // FormatException; only a missing section returns -1.
                    return (Convert.ToInt32(GetValue(sectionNode, key).Trim()));
                }
            }
            return -1;
        }

        private string GetValue(XmlNode sectionNode, string key)
        {
            // Returns the first key whose trimmed name matches; the stored value is returned
            // untrimmed.
            foreach (XmlNode keyNode in sectionNode.ChildNodes)
            {
                if (keyNode.Attributes[XmlAttributeNameKeyName].Value.Trim().Equals(key.Trim()))
                {
                    return keyNode.Attributes[XmlAttributeNameKeyValue].Value;
                }
            }
            return "";
        }

        
        /// <summary>
        /// Writes the whole tree as XML, not in the key=value form that LoadINIFile reads.
        /// </summary>
        public void Save(string fileName)
        {
            xmlDocument.Save(fileName);
        }

        /// <summary>
        /// Returns null when no section has this name.
        /// </summary>
        public XmlNode GetSectionNode(string section)
        {
            foreach (XmlNode sectionNode in xmlNodeRoot.ChildNodes)
            {
                if (sectionNode.Attributes[XmlAttributeNameSectionName].Value.Trim().Equals(section.Trim()))
                {
                    return sectionNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Получить несколько следующих подряд нод
        /// после первой ноды, имя секции которой задано.
        /// </summary>
        /// <param name="name">Имя секции, относительно которой производится поиск</param>
        /// <param name="count">Количество необходимых нод, не включая заданную</param>
        /// <returns>Список секций</returns>
        public List<XmlNode> GetNodesAfterNamedNode(string name, int count)
        {
            // Returns the sections that follow the first one named name, in file order, up to
            // count of them.
            List<XmlNode> lst = new List<XmlNode>();
            bool bFind = false;
            int tempint = 0;
            foreach (XmlNode sectionNode in xmlNodeRoot.ChildNodes)
            {
                // Если нашли нужную нам ноду или мы начали добавлять ноды
                if (bFind)
                {
                    lst.Add(sectionNode);
                    tempint++;
                }
                else if(sectionNode.Attributes[XmlAttributeNameSectionName].Value.Trim().Equals(name.Trim()))
                    bFind = true;
                // Если список стал нужного размера, то завершаем
                if(tempint == count)
                    break;
            }
            return lst;
        }
    }
}
