/*
 * Describes where oscillogram files go under a base folder and turns that description into three
 * kinds of paths: a concrete folder for one device and date, a display template built from
 * resource node names, and a search template with no base path. Four ChangableParameter values
 * hold the state, and the wrapper properties read and write their Value. The constructor hooks
 * change handlers that fill each parameter's old and new display strings. Save and Load persist
 * the same four values as attributes of one XML element, with enums written by name.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Melrevio.Common;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.OscManager
{
    /// <summary>
    /// Описывает настройки записи файлов в определенную папку.
    /// </summary>
    public class OscillFolderSettings
    {
        /// <summary>
        /// Получает или задает базовый путь.
        /// </summary>
        public ChangableParameter<string> BasePath_Param { get; private set; }
        /// <summary>
        /// Получает или задает базовый путь.
        /// </summary>
        public string BasePath { get { return BasePath_Param.Value; } set { BasePath_Param.Value = value; } }

        /// <summary>
        /// Получает или задает иерархию дерева поиска осциллограмм.
        /// </summary>
        public ChangableParameter<TreeIerarchy> Ierarchy_Param { get; private set; }
        /// <summary>
        /// Получает или задает иерархию дерева поиска осциллограмм.
        /// </summary>
        public TreeIerarchy Ierarchy { get { return Ierarchy_Param.Value; } set { Ierarchy_Param.Value = value; } }

        /// <summary>
        /// Получает или задает тип узла указывающий на последовательность объект-присоединение-устройство в каждом узле.
        /// </summary>
        public ChangableParameter<NodePlaceType> PlaceType_Param { get; private set; }
        /// <summary>
        /// Получает или задает тип узла указывающий на последовательность объект-присоединение-устройство в каждом узле.
        /// </summary>
        public NodePlaceType PlaceType { get { return PlaceType_Param.Value; } set { PlaceType_Param.Value = value; } }

        /// <summary>
        /// Получает или задает тип структуры подузлов для дат запуска.
        /// </summary>
        public ChangableParameter<NodeStartDateType> StartDateType_Param { get; private set; }
        /// <summary>
        /// Получает или задает тип структуры подузлов для дат запуска.
        /// </summary>
        public NodeStartDateType StartDateType { get { return StartDateType_Param.Value; } set { StartDateType_Param.Value = value; } }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="OscillFolderSettings"/>.
        /// </summary>
        public OscillFolderSettings()
        {
            // Each label is the shared folder-settings resource format filled with a per-setting
            // caption. The second argument is the starting value: an empty base path here, so
            // until one is set, GetPath yields a relative path that begins with its first
            // subfolder.
            BasePath_Param = new ChangableParameter<string>(string.Format(CultureInfo.CurrentCulture, Resources.CommonSettings_OscillogrammFolderSettings, Resources.OscillFolderSettings_BasePath), string.Empty);
            Ierarchy_Param = new ChangableParameter<TreeIerarchy>(string.Format(CultureInfo.CurrentCulture, Resources.CommonSettings_OscillogrammFolderSettings, Resources.OscillFolderSettings_TreeIerarchy), TreeIerarchy.PlaceStartDate);
            // The hierarchy's display strings depend on the place and date settings as well, since
            // the handler builds them with GetPathTemplate, which reads PlaceType and
            // StartDateType.
            Ierarchy_Param.ChangedCZGParameterEvent += GetIerarchy;
            // NodePlaceType is combined as flags; the default selects the station and device
            // levels but not the protected-object level.
            PlaceType_Param = new ChangableParameter<NodePlaceType>(string.Format(CultureInfo.CurrentCulture, Resources.CommonSettings_OscillogrammFolderSettings, Resources.OscillFolderSettings_NodePlaceType), NodePlaceType.Station | NodePlaceType.Device);
            PlaceType_Param.ChangedCZGParameterEvent += GetPlaceType;
            StartDateType_Param = new ChangableParameter<NodeStartDateType>(string.Format(CultureInfo.CurrentCulture, Resources.CommonSettings_OscillogrammFolderSettings, Resources.OscillFolderSettings_NodeStartDateType), NodeStartDateType.SubNodeYMpD);
            StartDateType_Param.ChangedCZGParameterEvent += GetNodeStartDateType;
        }

        /// <summary>
        /// Проверяет идентичность значений.
        /// </summary>
        /// <param name="obj">Объект для сравнения.</param>
        /// <returns>true идентичные значения.</returns>
        public override bool Equals(Object obj)
        {
            // This class has no == overload, so this is a reference comparison; the same instance
            // is equal without reading any value.
            if (this == obj) return true;

            OscillFolderSettings settings = obj as OscillFolderSettings;

            if (settings == null) return false;

            // All four values take part; string == is ordinal and case-sensitive, so base paths
            // that differ only in letter case make the settings unequal.
            return settings.BasePath == BasePath && settings.Ierarchy == Ierarchy && settings.PlaceType == PlaceType && settings.StartDateType == StartDateType;
        }

        /// <summary>
        /// Получает хеш.
        /// </summary>
        /// <returns>Хеш.</returns>
        public override int GetHashCode()
        {
            // The hash mixes only the three enum values with a 17/23 multiply-add. Leaving out the
            // base path still gives equal objects equal hashes, but settings that differ only in
            // base path hash the same.
            int hash = 17;
            hash = hash * 23 + Ierarchy.GetHashCode();
            hash = hash * 23 + PlaceType.GetHashCode();
            hash = hash * 23 + StartDateType.GetHashCode();

            return hash;
        }

        /// <summary>
        /// Сохраняет в xml.
        /// </summary>
        /// <param name="document">Xml-документ.</param>
        /// <returns>Xml-элемент.</returns>
        public XmlElement Save(XmlDocument document)
        {
            // Load searches for this tag name among the descendants of the element it is given.
            XmlElement element = document.CreateElement("OscillFolderSettings");

            XmlAttribute attr = document.CreateAttribute("BasePath");
            attr.Value = BasePath;
            element.Attributes.Append(attr);

            attr = document.CreateAttribute("Ierarchy");
            attr.Value = Ierarchy.ToString();
            element.Attributes.Append(attr);

            attr = document.CreateAttribute("PlaceType");
            // PlaceType is a flag combination, so ToString writes a comma-separated list such as
            // "Station, Device", which Enum.Parse in Load reads back.
            attr.Value = PlaceType.ToString();
            element.Attributes.Append(attr);

            attr = document.CreateAttribute("StartDateType");
            attr.Value = StartDateType.ToString();
            element.Attributes.Append(attr);

            return element;
        }

        /// <summary>
        /// Загружает из xml.
        /// </summary>
        /// <param name="element">Xml-элемент.</param>
        public void Load(XmlElement element)
        {
            if (element != null)
            {
                // GetElementsByTagName looks only at descendants, so Load expects a parent that
                // holds an OscillFolderSettings child, not the element Save returns. With a null
                // element or no match, all four values stay as they were.
                XmlNodeList nodes = element.GetElementsByTagName("OscillFolderSettings");
                if (nodes.Count > 0)
                {
                    XmlElement node = (XmlElement)nodes[0];

                    // Values are assigned one at a time in this order. If a later Enum.Parse
                    // throws, the earlier values have already been replaced; an absent attribute
                    // reads as an empty string, which Enum.Parse rejects.
                    BasePath = node.GetAttribute("BasePath");
                    Ierarchy = (TreeIerarchy)Enum.Parse(typeof(TreeIerarchy), node.GetAttribute("Ierarchy"));
                    PlaceType = (NodePlaceType)Enum.Parse(typeof(NodePlaceType), node.GetAttribute("PlaceType"));
                    StartDateType = (NodeStartDateType)Enum.Parse(typeof(NodeStartDateType), node.GetAttribute("StartDateType"));
                }
            }
        }

        /// <summary>
        /// Получает путь по шаблону.
        /// </summary>
        /// <param name="ierarchy">Иерархия.</param>
        /// <returns>Путь по шаблону.</returns>
        public string GetPathTemplate(TreeIerarchy ierarchy)
        {
            // The template starts with the base path itself. Place segments from GetPlaceType each
            // bring their own leading separator, while the date segment gets its separator here.
            string path = BasePath;

            switch (ierarchy)
            {
                case TreeIerarchy.PlaceStartDate:
                    // Passing false keeps GetPlaceType from adding the base path a second time.
                    path += GetPlaceType(PlaceType, false);
                    path = path + Path.DirectorySeparatorChar + GetStartDateTypeTreeNodeName(StartDateType);
                    break;
                case TreeIerarchy.StartDatePlace:
                    path = path + Path.DirectorySeparatorChar + GetStartDateTypeTreeNodeName(StartDateType);
                    path += GetPlaceType(PlaceType, false);
                    break;
                case TreeIerarchy.Place:
                    path += GetPlaceType(PlaceType, false);
                    break;
            }
            // A hierarchy value not listed in the switch leaves just the base path.
            return path;
        }

        private string GetPlaceType(NodePlaceType placeType, bool isFullPath = true)
        {
            // With the default true, the result starts from the base path; GetPathTemplate and the
            // change handler pass false to get only the place segments.
            string path = isFullPath ? BasePath : string.Empty;

            // Segments always come in the order station, protected object, device, whatever order
            // the flags were combined in, and each test is a bitwise AND with one flag. Example:
            // Station | Device gives a separator plus the object-name node, then a separator plus
            // the device-name node.
            if ((placeType & NodePlaceType.Station) > 0) path = path + Path.DirectorySeparatorChar + GetPlaceNodeName(NodePlaceType.Station);
            if ((placeType & NodePlaceType.ProtectObject) > 0) path = path + Path.DirectorySeparatorChar + GetPlaceNodeName(NodePlaceType.ProtectObject);
            if ((placeType & NodePlaceType.Device) > 0) path = path + Path.DirectorySeparatorChar + GetPlaceNodeName(NodePlaceType.Device);
            // This runs only when no flag is set and no base path was added. The none caption is
            // then appended with no separator before it, so the display text is not empty.
            if (placeType == NodePlaceType.None && !isFullPath) path += Resources.OscillFolderSettings_GetPlaceNodeName__None;

            return path;
        }

        private static string GetStartDateTypeTreeNodeName(NodeStartDateType nodeStartDateType)
        {
            switch (nodeStartDateType)
            {
                case NodeStartDateType.SubNodeYMpD:
                    return Resources.OscillFolderSettings_GetStartDateTypeTreeNodeName__1;
                case NodeStartDateType.SubNodeYpMpD:
                    return Resources.OscillFolderSettings_GetStartDateTypeTreeNodeName__2;
                case NodeStartDateType.SubNodeYMD:
                    return Resources.OscillFolderSettings_GetStartDateTypeTreeNodeName__3;
            }
            // Any other value yields null. String concatenation in GetPathTemplate treats it as
            // empty, and the handler stores it as the display string.
            return null;
        }
        /// <summary>
        /// The results are custom DateTime format strings in which a backslash marks a folder
        /// level. .NET treats a backslash in a format string as an escape for the next character,
        /// so GetPath swaps it for '!' before formatting and back afterwards. Unknown values return
        /// null, and GetPath's Replace call throws on that.
        /// </summary>
        public string GetStartDateTypeFolderNameFormat(NodeStartDateType nodeStartDateType)
        {
            switch (nodeStartDateType)
            {
                case NodeStartDateType.SubNodeYMpD:
                    return @"yyyy_MM\dd";
                case NodeStartDateType.SubNodeYpMpD:
                    return @"yyyy\MM\dd";
                case NodeStartDateType.SubNodeYMD:
                    return "yyyy_MM_dd";
            }
            return null;
        }

        /// <summary>
        /// Unmatched values, including combined flags, return an empty string; GetPlaceType passes
        /// only single flags.
        /// </summary>
        private static string GetPlaceNodeName(NodePlaceType nodePlaceType)
        {
            switch (nodePlaceType)
            {
                case NodePlaceType.Station:
                    return Resources.OscillFolderSettings_GetPlaceNodeName__ObjectName;
                case NodePlaceType.ProtectObject:
                    return Resources.OscillFolderSettings_GetPlaceNodeName__SetupPlace;
                case NodePlaceType.Device:
                    return Resources.OscillFolderSettings_GetPlaceNodeName__DeviceName;
            }
            return string.Empty;
        }


        /// <summary>
        /// Characters from Path.GetInvalidPathChars and Path.GetInvalidFileNameChars are replaced
        /// with an underscore, so separators such as a backslash or a colon are replaced too.
        /// </summary>
        public static string ReplaceInvalidChars(string path)
        {
            // Union drops duplicates between the two sets. The invalid file-name characters
            // include the directory separators and the colon, so a caption that contains a slash
            // stays one folder level instead of splitting into several.
            char[] invalidChars = Path.GetInvalidPathChars().Union(Path.GetInvalidFileNameChars()).ToArray();
            // Each invalid character is replaced with '_' in turn, so "A:B" becomes "A_B".
            invalidChars.ToList().ForEach(ch => { path = path.Replace(ch, '_'); });
            return path;
        }
        /// <summary>
        /// Получает полный путь для заданного устройства и даты.
        /// </summary>
        /// <param name="dateTime">Дата.</param>
        /// <param name="terminalInfo">Информация о устройстве.</param>
        /// <returns>Полный путь.</returns>
        public string GetPath(DateTime dateTime, TermInfo terminalInfo)
        {
            // Without terminal info there is nothing to name the folders after, so an empty string
            // is returned rather than the base path.
            if (terminalInfo == null) return string.Empty;

            string path = BasePath;

            switch (Ierarchy)
            {
                case TreeIerarchy.PlaceStartDate:
                    // ReplaceInvalidChars removes separators and colons, so no segment can be
                    // rooted, and Path.Combine always nests it under the path built so far.
                    if ((PlaceType & NodePlaceType.Station) > 0)
                        path = Path.Combine(path, ReplaceInvalidChars(terminalInfo.CAPTION_));
                    if ((PlaceType & NodePlaceType.ProtectObject) > 0)
                        path = Path.Combine(path, ReplaceInvalidChars(terminalInfo.PROTECT_OBJ_));
                    // The device folder is NAME_, an underscore, then HALF_ if it is non-zero,
                    // else NUM_. For NAME_ "R1" with HALF_ 0 and NUM_ 4 this gives "R1_4"; with
                    // HALF_ 2 it gives "R1_2". The joined string is cleaned as a whole.
                    if ((PlaceType & NodePlaceType.Device) > 0)
                        path = Path.Combine(path, ReplaceInvalidChars(terminalInfo.NAME_ + "_" + (terminalInfo.HALF_ == 0 ? terminalInfo.NUM_.ToString() : terminalInfo.HALF_.ToString())));
                    // "yyyy_MM\dd" becomes "yyyy_MM!dd". Formatting then gives the year, '_', the
                    // two-digit month, '!', the two-digit day, and the '!' turns back into a
                    // backslash, which yields two folder levels. The date part skips
                    // ReplaceInvalidChars because its backslashes are meant as separators.
                    path = Path.Combine(path, dateTime.ToString(GetStartDateTypeFolderNameFormat(StartDateType).Replace(@"\", "!")).Replace("!", @"\"));
                    break;
                case TreeIerarchy.StartDatePlace:
                    // Same date folders as above, but placed before the place segments.
                    path = Path.Combine(path, dateTime.ToString(GetStartDateTypeFolderNameFormat(StartDateType).Replace(@"\", "!")).Replace("!", @"\"));
                    if ((PlaceType & NodePlaceType.Station) > 0)
                        path = Path.Combine(path, ReplaceInvalidChars(terminalInfo.CAPTION_));
                    if ((PlaceType & NodePlaceType.ProtectObject) > 0)
                        path = Path.Combine(path, ReplaceInvalidChars(terminalInfo.PROTECT_OBJ_));
                    if ((PlaceType & NodePlaceType.Device) > 0)
                        path = Path.Combine(path, ReplaceInvalidChars(terminalInfo.NAME_ + "_" + (terminalInfo.HALF_ == 0 ? terminalInfo.NUM_.ToString() : terminalInfo.HALF_.ToString())));
                    break;
                case TreeIerarchy.Place:
                    if ((PlaceType & NodePlaceType.Station) > 0)
                        path = Path.Combine(path, ReplaceInvalidChars(terminalInfo.CAPTION_));
                    if ((PlaceType & NodePlaceType.ProtectObject) > 0)
                        path = Path.Combine(path, ReplaceInvalidChars(terminalInfo.PROTECT_OBJ_));
                    if ((PlaceType & NodePlaceType.Device) > 0)
                        path = Path.Combine(path, ReplaceInvalidChars(terminalInfo.NAME_ + "_" + (terminalInfo.HALF_ == 0 ? terminalInfo.NUM_.ToString() : terminalInfo.HALF_.ToString())));
                    break;
            }
            // The trailing separator marks the result as a folder, so a file name can be appended
            // to it directly.
            path = path + Path.DirectorySeparatorChar;
            return path;
        }

        public string GetPathTemplateForSearch(TermInfo terminalInfo)
        {
            // A null terminal yields an empty template, the same as GetPath.
            if (terminalInfo == null) return string.Empty;

            // The search template has no base path, and each segment starts with a separator, so
            // it is relative to whatever root it is joined to. The device segment is NAME_ alone,
            // without the HALF_/NUM_ suffix that GetPath adds.
            string path = string.Empty;

            switch (Ierarchy)
            {
                case TreeIerarchy.PlaceStartDate:
                    if ((PlaceType & NodePlaceType.Station) > 0) path = path + Path.DirectorySeparatorChar + ReplaceInvalidChars(terminalInfo.CAPTION_);
                    if ((PlaceType & NodePlaceType.ProtectObject) > 0) path = path + Path.DirectorySeparatorChar + ReplaceInvalidChars(terminalInfo.PROTECT_OBJ_);
                    if ((PlaceType & NodePlaceType.Device) > 0) path = path + Path.DirectorySeparatorChar + ReplaceInvalidChars(terminalInfo.NAME_);
                    // The date part is the raw format string, such as "yyyy_MM\dd", not a
                    // formatted date, so the date levels stay as pattern text.
                    path = path + Path.DirectorySeparatorChar + GetStartDateTypeFolderNameFormat(StartDateType);
                    break;
                case TreeIerarchy.StartDatePlace:
                    path = path + Path.DirectorySeparatorChar + GetStartDateTypeFolderNameFormat(StartDateType);
                    if ((PlaceType & NodePlaceType.Station) > 0) path = path + Path.DirectorySeparatorChar + ReplaceInvalidChars(terminalInfo.CAPTION_);
                    if ((PlaceType & NodePlaceType.ProtectObject) > 0) path = path + Path.DirectorySeparatorChar + ReplaceInvalidChars(terminalInfo.PROTECT_OBJ_);
                    if ((PlaceType & NodePlaceType.Device) > 0) path = path + Path.DirectorySeparatorChar + ReplaceInvalidChars(terminalInfo.NAME_);
                    break;
                case TreeIerarchy.Place:
                    if ((PlaceType & NodePlaceType.Station) > 0) path = path + Path.DirectorySeparatorChar + ReplaceInvalidChars(terminalInfo.CAPTION_);
                    if ((PlaceType & NodePlaceType.ProtectObject) > 0) path = path + Path.DirectorySeparatorChar + ReplaceInvalidChars(terminalInfo.PROTECT_OBJ_);
                    if ((PlaceType & NodePlaceType.Device) > 0) path = path + Path.DirectorySeparatorChar + ReplaceInvalidChars(terminalInfo.NAME_);
                    break;
            }
            return path;
        }


        private void GetNodeStartDateType(object sender, EventArgs e)
        {
            // A sender of another type is ignored. Otherwise the parameter's old and new display
            // strings are replaced with readable node names for the enum values.
            var param = sender as ChangableParameter<NodeStartDateType>;
            if (param == null) return;
            param.OldValueString = GetStartDateTypeTreeNodeName(param.OldValue);
            param.ValueString = GetStartDateTypeTreeNodeName(param.Value);
        }

        private void GetIerarchy(object sender, EventArgs e)
        {
            var param = sender as ChangableParameter<TreeIerarchy>;
            if (param == null) return;
            // The hierarchy's display strings are whole path templates, built from the current
            // base path, place type and date layout.
            param.OldValueString = GetPathTemplate(param.OldValue);
            param.ValueString = GetPathTemplate(param.Value);
        }

        private void GetPlaceType(object sender, EventArgs e)
        {
            var param = sender as ChangableParameter<NodePlaceType>;
            if (param == null) return;
            // Passing false yields only the place segments, or the none caption when no flag is
            // set.
            param.OldValueString = GetPlaceType(param.OldValue, false);
            param.ValueString = GetPlaceType(param.Value, false);
        }
    }
}
