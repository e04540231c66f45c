using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Melrevio.Common;
using Melrevio.Common.Properties;

namespace Melrevio.ARMForms.Diagnostic
{
	/// <summary>
	/// Базовый класс переменных и методов формы отладки переменных состояния
	/// </summary>
	public class StatePanelCommonsBase : BaseForm
	{
		#region константы общих элементов (общая часть)

		/// <summary>
		/// Имя файла, для хранения настроек
		/// </summary>
		protected const string SettingsFileName = @"StatePanelCommonsForm.xml";

		/// <summary>
		/// Имя корневого тега файла с настройками
		/// </summary>
		protected const string RootTagName = @"StatePanelCommonsForm";

		/// <summary>
		/// Имя тега для Общих данных
		/// </summary>
		protected const string CommonsTagName = @"Commons";

		/// <summary>
		/// Имя атрибута содержащего размер колонки с именем Общих данных
		/// </summary>
		protected const string CommonsNameColWidthAttributeName = @"CommonsNameColWidth";

		/// <summary>
		/// Имя атрибута содержащего размер колонки состояний Общих данных
		/// </summary>
		protected const string CommonsValueColWidthAttributeName = @"CommonsValueColWidth";

		/// <summary>
		/// Имя тега для Данных по УУ
		/// </summary>
		protected const string UControlTagName = @"UControl";

		/// <summary>
		/// Имя атрибута содержащего размер колонки с именем Данных по УУ
		/// </summary>
		protected const string UControlNameColWidthAttributeName = @"UControlNameColWidth";

		/// <summary>
		/// Имя тега для Данных по контроллерам
		/// </summary>
		protected const string ControllerTagName = @"Controller";

		/// <summary>
		/// Имя атрибута содержащего размер колонки с именем Данных по контроллерам
		/// </summary>
		protected const string ControllerNameColWidthAttributeName = @"ControllerNameColWidth";

		/// <summary>
		/// Имя тега для Коммуникаций
		/// </summary>
		protected const string CommTagName = @"Comm";

		/// <summary>
		/// Имя атрибута содержащего размер колонки с именем Коммуникаций
		/// </summary>
		protected const string CommNameColWidthAttributeName = @"CommNameColWidth";

		/// <summary>
		/// Имя атрибута содержащего размер колонки с состоянием Коммуникаций
		/// </summary>
		protected const string CommStateColWidthAttributeName = @"CommStateColWidth";

		/// <summary>
		/// Имя тега для Данных по АЦП ХС
		/// </summary>
		protected const string ADCTagName = @"ADC";

		/// <summary>
		/// Имя атрибута содержащего размер колонки с именем Данных по АЦП ХС
		/// </summary>
		protected const string ADCNameColWidthAttributeName = @"ADCNameColWidth";

		/// <summary>
		/// Имя атрибута содержащего размер колонки с состоянием Данных по АЦП ХС
		/// </summary>
		protected const string ADCStateColWidthAttributeName = @"ADCStateColWidth";

		#endregion

		/// <summary>
		/// ID данных, используемых для обновления источником диагностических данных
		/// контроллера устройства
		/// </summary>
		protected const int DiagnosticDataID = 1;

		/// <summary>
		/// ID данных, используемых для обновления источником данных, обуславливающих
		/// заключение о качестве канала связи с устройством
		/// </summary>
		protected const int CommCountersDataID = 2;

		/// <summary>
		/// ID данных, используемых для обновления источником диагностических данных,
		/// относящихся ко всему REM'у
		/// </summary>
		protected const int CommonDiagDataID = 3;

		/// <summary>
		/// ID данных, используемых для обновления источником диагностических данных,
		/// эмулируемой подсистемы ПЛК
		/// </summary>
		protected const int EmulLogicDataID = 4;

		/// <summary>
		/// ID данных, используемых для обновления источником диагностических данных,
		/// эмулируемой подсистемы РТСЗ
		/// </summary>
		protected const int EmulIMOSDataID = 5;

		/// <summary>
		/// Индекс ячейки, показывающей НАИМЕНОВАНИЕ
		/// </summary>
		protected const int NameIndex = 0;

		/// <summary>
		/// Индекс ячейки, показывающей СОСТОЯНИЕ
		/// </summary>
		protected const int StateIndex = 1;

		#region методы чтения/записи настроек

		/// <summary>
		/// Сохраняет настройки формы состояния панели
		/// </summary>
		/// <param name="settings">Объект с настройками, сохраняемыми на диск</param>
		/// <param name="fileName">Имя файла, куда сохранять настройки</param>
		protected void SaveStatePanelCommonsSettings(StatePanelCommonsSettings settings,
			string fileName)
		{
			// Both arguments are checked before anything is built, so a bad call never creates or
			// touches the file.
			if (settings == null)
				throw new ArgumentNullException(@"settings");
			if (fileName == null)
				throw new ArgumentNullException(@"fileName");

			XmlDocument doc = new XmlDocument();
			// The declaration names UTF-8, and it is appended before the root element. The root
			// has to come after it, or the declaration would not be the first node of the
			// document.
			doc.AppendChild(doc.CreateXmlDeclaration(@"1.0", @"UTF-8", null));

			XmlElement settingsRoot = doc.CreateElement(RootTagName);

			XmlNode commonsNode = doc.CreateElement(CommonsTagName);

			XmlAttribute commonsNameColWidthAttr = doc.CreateAttribute(CommonsNameColWidthAttributeName);
			// Widths are written with the invariant culture, so the file reads the same on every
			// machine. For example, a width of 150 is written as CommonsNameColWidth="150".
			commonsNameColWidthAttr.Value = settings.CommonsNameColWidthAttributeName.
				ToString(CultureInfo.InvariantCulture);
			// Attributes of an element node are not null, so this check never skips the append.
			if (commonsNode.Attributes != null)
				commonsNode.Attributes.Append(commonsNameColWidthAttr);

			XmlAttribute commonsValueColWidthAttr = doc.CreateAttribute(CommonsValueColWidthAttributeName);
			commonsValueColWidthAttr.Value = settings.CommonsValueColWidthAttributeName.
				ToString(CultureInfo.InvariantCulture);
			if (commonsNode.Attributes != null)
				commonsNode.Attributes.Append(commonsValueColWidthAttr);

			// The child element order here (Commons, UControl, Controller, Comm, ADC) does not
			// affect loading, which looks each element up by its tag name.
			settingsRoot.AppendChild(commonsNode);

			// узел УУ
			XmlNode uControlNode = doc.CreateElement(UControlTagName);

			XmlAttribute uControlNameColWidthAttr = doc.CreateAttribute(UControlNameColWidthAttributeName);
			uControlNameColWidthAttr.Value = settings.UControlNameColWidthAttributeName.
				ToString(CultureInfo.InvariantCulture);
			if (uControlNode.Attributes != null)
				uControlNode.Attributes.Append(uControlNameColWidthAttr);

			settingsRoot.AppendChild(uControlNode);

			// узел контроллеров
			XmlNode controllerNode = doc.CreateElement(ControllerTagName);

			XmlAttribute controllerNameColWidthAttr = doc.CreateAttribute(ControllerNameColWidthAttributeName);
			controllerNameColWidthAttr.Value = settings.ControllerNameColWidthAttributeName.
				ToString(CultureInfo.InvariantCulture);
			if (controllerNode.Attributes != null)
				controllerNode.Attributes.Append(controllerNameColWidthAttr);

			settingsRoot.AppendChild(controllerNode);

			// узел коммуникаций
			XmlNode commNode = doc.CreateElement(CommTagName);

			// Like ADC, the Comm element stores two widths, while UControl and Controller store
			// only a name-column width.
			XmlAttribute commNameColWidthAttr = doc.CreateAttribute(CommNameColWidthAttributeName);
			commNameColWidthAttr.Value = settings.CommNameColWidthAttributeName.
				ToString(CultureInfo.InvariantCulture);
			if (commNode.Attributes != null)
				commNode.Attributes.Append(commNameColWidthAttr);

			XmlAttribute commStateColWidthAttr = doc.CreateAttribute(CommStateColWidthAttributeName);
			commStateColWidthAttr.Value = settings.CommStateColWidthAttributeName.
				ToString(CultureInfo.InvariantCulture);
			if (commNode.Attributes != null)
				commNode.Attributes.Append(commStateColWidthAttr);

			settingsRoot.AppendChild(commNode);

			// узел АЦП ХС
			XmlNode ADCNode = doc.CreateElement(ADCTagName);

			// The ADC element carries two attributes, a name-column width and a state-column
			// width, matching the two ADC properties.
			XmlAttribute ADCNameColWidthAttr = doc.CreateAttribute(ADCNameColWidthAttributeName);
			ADCNameColWidthAttr.Value = settings.ADCNameColWidthAttributeName.
				ToString(CultureInfo.InvariantCulture);
			if (ADCNode.Attributes != null)
				ADCNode.Attributes.Append(ADCNameColWidthAttr);

			XmlAttribute ADCStateColWidthAttr = doc.CreateAttribute(ADCStateColWidthAttributeName);
			ADCStateColWidthAttr.Value = settings.ADCStateColWidthAttributeName.
				ToString(CultureInfo.InvariantCulture);
			if (ADCNode.Attributes != null)
				ADCNode.Attributes.Append(ADCStateColWidthAttr);

			settingsRoot.AppendChild(ADCNode);

			// The root is attached only after all five child elements have been filled, so the
			// document gets a single complete root element.
			doc.AppendChild(settingsRoot);

			// Save overwrites any existing file at this path. Any I/O or access error propagates
			// to the caller, because this method does not catch it.
			doc.Save(fileName);
		}

		/// <summary>
		/// Читает из файла настройки формы состояния панели
		/// </summary>
		/// <param name="fileName">Имя файла, где хранятся настройки</param>
		/// <returns>Объект с прочитанными настройками</returns>
		protected StatePanelCommonsSettings LoadStatePanelCommonsSettings(string fileName)
		{
			// A null name is rejected here, before the try block, so it throws to the caller
			// instead of being reported through the error dialog.
			if (fileName == null)
				throw new ArgumentNullException(@"fileName");

			// A new settings object starts with every width at 0, and that is what callers get for
			// any tag or attribute the file does not contain.
			StatePanelCommonsSettings result = new StatePanelCommonsSettings();
			XmlDocument doc = new XmlDocument();
			try
			{
				// The file is read in full, and any problem opening or parsing it is caught below.
				doc.Load(fileName);

				XmlElement settingsRoot = doc.DocumentElement;
				// If the document has no root element, nothing is read and all widths stay at 0.
				if (settingsRoot != null)
				{
					// Only the first element with this tag is used, and it is found at any depth
					// under the root. A missing element leaves the property at its default of 0.
					XmlNode commonsNode = settingsRoot.GetElementsByTagName(CommonsTagName).Item(0);
					if(commonsNode != null)
					{
						if (commonsNode.Attributes != null)
						{
							// Only Int32 values are accepted. Convert.ToInt32 on a string parses
							// with the current culture, while saving uses the invariant culture,
							// so the two only match for plain digit strings such as "120".
							if (commonsNode.Attributes[CommonsNameColWidthAttributeName] != null)
								result.CommonsNameColWidthAttributeName = Convert.ToInt32(
									commonsNode.Attributes[CommonsNameColWidthAttributeName].Value);
							if (commonsNode.Attributes[CommonsValueColWidthAttributeName] != null)
								result.CommonsValueColWidthAttributeName = Convert.ToInt32(
									commonsNode.Attributes[CommonsValueColWidthAttributeName].Value);
						}
					}

					// узел УУ
					XmlNode uControlNode = settingsRoot.GetElementsByTagName(UControlTagName).Item(0);
					// The UControl, Controller, Comm and ADC sections follow the same pattern.
					// Each attribute is optional, and an absent one keeps its 0.
					if (uControlNode != null)
					{
						if (uControlNode.Attributes != null)
							if (uControlNode.Attributes[UControlNameColWidthAttributeName] != null)
								result.UControlNameColWidthAttributeName = Convert.ToInt32(
									uControlNode.Attributes[UControlNameColWidthAttributeName].Value);
					}

					// узел контроллеров
					XmlNode controllerNode = settingsRoot.GetElementsByTagName(ControllerTagName).Item(0);
					if (controllerNode != null)
					{
						if (controllerNode.Attributes != null)
							if(controllerNode.Attributes[ControllerNameColWidthAttributeName] != null)
								result.ControllerNameColWidthAttributeName = Convert.ToInt32(
									controllerNode.Attributes[ControllerNameColWidthAttributeName].Value);
					}

					// узел коммуникаций
					XmlNode commNode = settingsRoot.GetElementsByTagName(CommTagName).Item(0);
					if (commNode != null)
					{
						if (commNode.Attributes != null)
						{
							if (commNode.Attributes[CommNameColWidthAttributeName] != null)
								result.CommNameColWidthAttributeName = Convert.ToInt32(
									commNode.Attributes[CommNameColWidthAttributeName].Value);
							if (commNode.Attributes[CommStateColWidthAttributeName] != null)
								result.CommStateColWidthAttributeName = Convert.ToInt32(
									commNode.Attributes[CommStateColWidthAttributeName].Value);
						}
					}

					// узел АЦП ХС
					XmlNode ADCNode = settingsRoot.GetElementsByTagName(ADCTagName).Item(0);
					if (ADCNode != null)
					{
						if (ADCNode.Attributes != null)
						{
							if (ADCNode.Attributes[ADCNameColWidthAttributeName] != null)
								result.ADCNameColWidthAttributeName = Convert.ToInt32(
									ADCNode.Attributes[ADCNameColWidthAttributeName].Value);
							if (ADCNode.Attributes[ADCStateColWidthAttributeName] != null)
								result.ADCStateColWidthAttributeName = Convert.ToInt32(
									ADCNode.Attributes[ADCStateColWidthAttributeName].Value);
						}
					}
				}
			}
			catch (Exception e)
			{
				// Every failure in the try block lands here: a missing file, malformed XML, a
				// non-integer or out-of-range attribute value. After the error is shown, whatever
				// was read before the failure is returned, so the settings can be only partly
				// filled.
				Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, e);
			}
			return result;
		}

		#endregion
	}

	/// <summary>
	/// Класс настроек формы состояния устройства
	/// </summary>
	public class StatePanelCommonsSettings
	{
		#region свойства

		/// <summary>
		/// Размер колонки с именем Общих данных
		/// </summary>
		public int CommonsNameColWidthAttributeName { get; set; }

		/// <summary>
		/// Размер колонки с состоянием Общих данных
		/// </summary>
		public int CommonsValueColWidthAttributeName { get; set; }

		/// <summary>
		/// Размер колонки с именем Данных по УУ
		/// </summary>
		public int UControlNameColWidthAttributeName { get; set; }

		/// <summary>
		/// Размер колонки с именем Данных по контроллерам
		/// </summary>
		public int ControllerNameColWidthAttributeName { get; set; }

		/// <summary>
		/// Размер колонки с именем Коммуникаций
		/// </summary>
		public int CommNameColWidthAttributeName { get; set; }

		/// <summary>
		/// Размер колонки с состоянием Коммуникаций
		/// </summary>
		public int CommStateColWidthAttributeName { get; set; }

		/// <summary>
		/// Размер колонки с именем Данных по АЦП ХС
		/// </summary>
		public int ADCNameColWidthAttributeName { get; set; }

		/// <summary>
		/// Размер колонки с состоянием Данных по АЦП ХС
		/// </summary>
		public int ADCStateColWidthAttributeName { get; set; }

		#endregion
	}
}
