/*
 * Stores the layout of a docked hodograph-parameters window in an XML file and reads it back.
 * Loading sets the window's own Width from the Form element and returns the two grids' sizes in a
 * HodographSettings object for the caller to apply. Saving takes the current Width from the window
 * and everything else from a HodographSettings object, and writes them under a fixed root with
 * three child elements: Form, UstGrid and ZMeasures. Both methods find each value by the same name
 * constants, so renaming a constant leaves values in files saved earlier unread, and those values
 * stay at zero on load.
 */
using System;
using System.IO;
using System.Xml;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARM.FormsBaseClasses
{
    public class HodographParamsBase : DockContent
    {
        #region Константы

        protected const string SettingsFileName = "HodographParamsForm.xml";                                                  // Имя XML-файла с настройками конфигурации формы
        protected const string RootTagName = "HodographParamsForm";                                                           // Имя корневого элемента конфигурационного файла с настройками формы
        /// <summary>
        /// Form, UstGrid and ZMeasures are the names of the child elements under the root; the
        /// constants that follow each of them name the attributes written on that element.
        /// </summary>
        protected const string FormTagName = "Form";
        protected const string FormWidthAttributeName = "Width";
        protected const string UstGridTagName = "UstGrid";
        protected const string UstGroupHeightAttributeName = "UstGroupHeight";
        protected const string UstNameWidthAttributeName = "UstNameWidth";
        protected const string UstValueAttributeName = "UstValueWidth";

        protected const string ZMeasuresTagName = "ZMeasures";
        protected const string ZMeasuresNameWidthAttributeName = "ZMeasuresNameWidth";
        protected const string ZMeasuresZAttributeName = "ZMeasuresZWidth";
        protected const string ZMeasuresAngleWidthAttributeName = "ZMeasuresAngleWidth";
        protected const string ZMeasuresPAttributeName = "ZMeasuresPWidth";
        protected const string ZMeasuresQWidthAttributeName = "ZMeasuresQWidth";
        protected const string ZMeasuresPanelHeightAttributeName = "ZMeasuresPanelHeight";

        protected const int NameColumnIndex = 0;                                                          // Индекс колонки "МА"
        protected const int ZColumnIndex = 1;                                                             // Индекс колонки "|z|"
        protected const int AngleColumnIndex = 2;                                                         // Индекс колонки "Угол"
        protected const int PColumnIndex = 3;                                                             // Индекс колонки "P"
        protected const int QColumnIndex = 4;                                                             // Индекс колонки "Q"

        #endregion //Константы

        /// <summary>
        /// Throws before any parsing when the path is null or the file does not exist, so on a
        /// first start without a saved file the caller must check for the file or catch
        /// FileNotFoundException.
        /// </summary>
        protected HodographSettings LoadHodographSettings(string fileName)    // Загружает настройки формы из XML-файла
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("fileName");
            }

            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            xmlDocument.XmlResolver = null;
            HodographSettings hodographSettings = new HodographSettings();
            // Malformed XML makes Load throw an XmlException, which is not caught here and reaches
            // the caller.
            xmlDocument.Load( fileName );
            XmlElement xmlRoot = xmlDocument.DocumentElement;

            // The root's tag is not compared with RootTagName: a file with any root is accepted,
            // as long as the expected child elements lie somewhere beneath it.
            if (xmlRoot != null)
            {
                // GetElementsByTagName searches all descendants, not just direct children. Item(0)
                // takes the first match in document order, or null when nothing matches, and then
                // this element is skipped.
                XmlNode elem = xmlRoot.GetElementsByTagName(FormTagName).Item(0);

                if (elem != null && elem.Attributes != null && elem.Attributes[FormWidthAttributeName] != null)
                {
                    // Unlike every other value, Width goes straight onto the form instead of into
                    // the returned object, so loading resizes the window as a side effect.
                    // Convert.ToInt32 throws FormatException on non-numeric text, and any values
                    // not yet read are then lost.
                    Width = Convert.ToInt32(elem.Attributes[FormWidthAttributeName].Value);
                }

                elem = xmlRoot.GetElementsByTagName(UstGridTagName).Item(0);

                // Each attribute is read only if it is present. A missing one leaves its property
                // at the default of 0, so a caller applying the result should treat 0 as "not
                // saved".
                if (elem != null && elem.Attributes != null)
                {
                    if (elem.Attributes[UstGroupHeightAttributeName] != null)
                    {
                        hodographSettings.UstGroupHeight = Convert.ToInt32(elem.Attributes[UstGroupHeightAttributeName].Value);
                    }

                    if (elem.Attributes[UstNameWidthAttributeName] != null)
                    {
                        hodographSettings.UstNameWidth = Convert.ToInt32(elem.Attributes[UstNameWidthAttributeName].Value);
                    }

                    if (elem.Attributes[UstValueAttributeName] != null)
                    {
                        hodographSettings.UstValueWidth = Convert.ToInt32(elem.Attributes[UstValueAttributeName].Value);
                    }
                }

                // The ZMeasures element is handled the same way: up to five column widths plus the
                // panel height, each one optional.
                elem = xmlRoot.GetElementsByTagName(ZMeasuresTagName).Item(0);

                if (elem != null && elem.Attributes != null)
                {
                    if (elem.Attributes[ZMeasuresNameWidthAttributeName] != null)
                    {
                        hodographSettings.ZMeasuresNameWidth = Convert.ToInt32(elem.Attributes[ZMeasuresNameWidthAttributeName].Value);
                    }

                    if (elem.Attributes[ZMeasuresZAttributeName] != null)
                    {
                        hodographSettings.ZMeasuresZWidth = Convert.ToInt32(elem.Attributes[ZMeasuresZAttributeName].Value);
                    }

                    if (elem.Attributes[ZMeasuresAngleWidthAttributeName] != null)
                    {
                        hodographSettings.ZMeasuresAngleWidth = Convert.ToInt32(elem.Attributes[ZMeasuresAngleWidthAttributeName].Value);
                    }

                    if (elem.Attributes[ZMeasuresPAttributeName] != null)
                    {
                        hodographSettings.ZMeasuresPWidth = Convert.ToInt32(elem.Attributes[ZMeasuresPAttributeName].Value);
                    }

                    if (elem.Attributes[ZMeasuresQWidthAttributeName] != null)
                    {
                        hodographSettings.ZMeasuresQWidth = Convert.ToInt32(elem.Attributes[ZMeasuresQWidthAttributeName].Value);
                    }

                    if (elem.Attributes[ZMeasuresPanelHeightAttributeName] != null)
                    {
                        hodographSettings.ZMeasuresPanelHeight = Convert.ToInt32(elem.Attributes[ZMeasuresPanelHeightAttributeName].Value);
                    }
                }
            }
            // When no child elements are found, the object comes back with all properties at 0.
            return hodographSettings;
        }

        /// <summary>
        /// Builds a fresh document on every call and overwrites the whole file. Only the values in
        /// the given settings object and the form's current Width are kept, so a caller must fill
        /// in every property, or a value of 0 is written for it.
        /// </summary>
        protected void SaveHodographSettings(HodographSettings settings, string fileName)    // Сохраняет настройки формы в XML-файле
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            XmlDocument xmlDocument = new XmlDocument();
            // The XML declaration goes first, because a document accepts it only before the root
            // element.
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement xmlRoot = xmlDocument.CreateElement(RootTagName);
            xmlDocument.AppendChild( xmlRoot );
            XmlNode xmlNode = xmlDocument.CreateElement(FormTagName);
            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(FormWidthAttributeName);
            xmlAttribute.Value = Width.ToString();

            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            xmlRoot.AppendChild(xmlNode);
            xmlNode = xmlDocument.CreateElement(UstGridTagName);
            xmlAttribute = xmlDocument.CreateAttribute(UstGroupHeightAttributeName);
            xmlAttribute.Value = settings.UstGroupHeight.ToString();

            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            // The attributes are written in a different order from the one the loader reads them
            // in. This makes no difference, because lookups are by attribute name.
            xmlAttribute = xmlDocument.CreateAttribute(UstValueAttributeName);
            xmlAttribute.Value = settings.UstValueWidth.ToString();

            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            xmlAttribute = xmlDocument.CreateAttribute(UstNameWidthAttributeName);
            xmlAttribute.Value = settings.UstNameWidth.ToString();

            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            xmlRoot.AppendChild(xmlNode);
            // The ZMeasures attributes mirror the loader's set exactly. A new value needs a
            // constant, a write here and a read in LoadHodographSettings, or it will not make the
            // round trip.
            xmlNode = xmlDocument.CreateElement(ZMeasuresTagName);
            xmlAttribute = xmlDocument.CreateAttribute(ZMeasuresNameWidthAttributeName);
            xmlAttribute.Value = settings.ZMeasuresNameWidth.ToString();
            
            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            xmlAttribute = xmlDocument.CreateAttribute(ZMeasuresZAttributeName);
            xmlAttribute.Value = settings.ZMeasuresZWidth.ToString();
            
            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            xmlAttribute = xmlDocument.CreateAttribute(ZMeasuresAngleWidthAttributeName);
            xmlAttribute.Value = settings.ZMeasuresAngleWidth.ToString();
            
            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            xmlAttribute = xmlDocument.CreateAttribute(ZMeasuresPAttributeName);
            xmlAttribute.Value = settings.ZMeasuresPWidth.ToString();
            
            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            xmlAttribute = xmlDocument.CreateAttribute(ZMeasuresQWidthAttributeName);
            xmlAttribute.Value = settings.ZMeasuresQWidth.ToString();
            
            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            xmlAttribute = xmlDocument.CreateAttribute(ZMeasuresPanelHeightAttributeName);
            xmlAttribute.Value = settings.ZMeasuresPanelHeight.ToString();
            
            if (xmlNode.Attributes != null)
            {
                xmlNode.Attributes.Append(xmlAttribute);
            }

            xmlRoot.AppendChild(xmlNode);
            // Save creates the file or replaces an existing one. IO and access errors are not
            // caught here and reach the caller.
            xmlDocument.Save( fileName );
        }
    }

    /// <summary>
    /// A plain container for the sizes moved between the form and the file. Every property defaults
    /// to 0, and values pass through unchanged, with no check on their range.
    /// </summary>
    public class HodographSettings
    {
        public int UstGroupHeight { get; set; }
        public int UstValueWidth { get; set; }
        public int UstNameWidth { get; set; }
        public int ZMeasuresNameWidth { get; set; }
        public int ZMeasuresZWidth { get; set; }
        public int ZMeasuresAngleWidth { get; set; }
        public int ZMeasuresPWidth { get; set; }
        public int ZMeasuresQWidth { get; set; }
        public int ZMeasuresPanelHeight { get; set; }
    }
}
