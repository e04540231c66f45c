/*
 * Holds the settings of one electricity metering point and moves its day categories and calendar
 * to and from XML. Each setting is stored in a parameter object and read or written through
 * GetCzgParameterValue and SetCzgParameterValue. ExportCalendarFromEMP writes an "EMP" root with a
 * "Categories" section (names plus tariff zones) followed by a "Calendar" section (years, months,
 * and day numbers grouped by category). ImportSettings reads the root's sections in document
 * order. "Categories" rebuilds CategoryList, and "Calendar" assigns days to categories by their
 * position in CategoryList, so categories should come first, as the export writes them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectricityMetering.Calendar;
using Melrevio.CZGLib.CZG2.ElectricityMetering.Category;
using Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering
{
  /// <summary>
  /// Точка учёта.
  /// </summary>
  public sealed class ElectricityMeteringPoint : CZGElement<ElectricityMeteringPointList>
  {
    /// <summary>
    /// Creates every parameter with its default: a numbered localized name, a default protection, a
    /// 30-minute integration time, tariff accounting off, a category list bound to the config, and
    /// a calendar built around the current date.
    /// </summary>
    public ElectricityMeteringPoint(CzgConfig2 conf)
    {
      // Must be set before CreateNames, which searches this config's point list for a free number.
      // With a null config or list, the search finds nothing and the number stays 1.
      _config = conf;
      Name_Param = CreateNames("Точка учёта №", "Electricity Point №", "Electricity Point №");
      Protect_Param = CreateCzgParameter<CzgProtect2>();
      IntegrationTime_Param = CreateCzgParameter(30);
      TariffAccounting_Param = CreateCzgParameter(false);
      CategoryList_Param = CreateCzgParameter(new DayCategoryList(_config));
      RegisterChildEntity(CategoryList);
      EmpCalendar_Param = CreateCzgParameter(new CalendarExt(DateTime.Now, this));
      RegisterChildEntity(EmpCalendar);
    }

    #region Поля Для Экспорта/Импорта ЭМТ

    private CzgConfig2 _config;
    public const int MaxNameLength = 18;

    #endregion

    #region Имя

    public LangStringParameter Name_Param { get; set; }

    public string Name
    {
      get { return GetCzgParameterValue(Name_Param); }
      set { SetCzgParameterValue(Name_Param, value); }
    }

    #endregion

    public ICzgParameter<CzgProtect2> Protect_Param { get; set; }

    public CzgProtect2 Protect
    {
      get { return GetCzgParameterValue(Protect_Param); }
      set { SetCzgParameterValue(Protect_Param, value); }
    }

    public ICzgParameter<bool> TariffAccounting_Param { get; set; }

    public bool TariffAccounting
    {
      get { return GetCzgParameterValue(TariffAccounting_Param); }
      set { SetCzgParameterValue(TariffAccounting_Param, value); }
    }

    public ICzgParameter<int> IntegrationTime_Param { get; set; }

    /// <summary>
    /// Время интегрирования.
    /// <para>Значение в минутах.</para>
    /// </summary>
    public int IntegrationTime
    {
      get { return GetCzgParameterValue(IntegrationTime_Param); }
      set { SetCzgParameterValue(IntegrationTime_Param, value); }
    }

    /// <summary>
    /// An ordinary auto-property set to the creation time; it is not stored through a parameter
    /// like the other values.
    /// </summary>
    public DateTime LastSelectedDate { get; set; } = DateTime.Now;

    public ICzgParameter<DayCategoryList> CategoryList_Param { get; set; }

    public DayCategoryList CategoryList
    {
      get { return GetCzgParameterValue(CategoryList_Param); }
      set { SetCzgParameterValue(CategoryList_Param, value); }
    }

    public ICzgParameter<CalendarExt> EmpCalendar_Param { get; set; }

    public CalendarExt EmpCalendar
    {
      get { return GetCzgParameterValue(EmpCalendar_Param); }
      set { SetCzgParameterValue(EmpCalendar_Param, value); }
    }

    /// <summary>
    /// Копирует настройки
    /// </summary>
    public void CopySettings(ElectricityMeteringPoint fromCopy)
    {
      // Copies only tariff accounting, the categories and the calendar; Name, Protect and
      // IntegrationTime keep this point's values. The category list and calendar are rebuilt from
      // the source, and the calendar is given this point as its owner.
      TariffAccounting = fromCopy.TariffAccounting;
      CategoryList = new DayCategoryList(fromCopy.CategoryList);
      RegisterChildEntity(CategoryList);
      EmpCalendar = new CalendarExt(fromCopy.EmpCalendar, this);
      RegisterChildEntity(EmpCalendar);
    }
    /// <summary>
    /// Picks the prefix for the UI culture and raises the number until no existing point has that
    /// name. For example, under a culture other than "en" or "es", with "Точка учёта №1" and "№2"
    /// already present, the loop stops at 3. All three language strings then get that same number.
    /// </summary>
    private LangStringParameter CreateNames(string ru = "", string en = "", string es = "")
    {
      var index = 1;
      string curLangSearch;
      // The match is on the exact culture name, so "en-US" or "es-ES" falls through to the Russian
      // prefix.
      switch (Thread.CurrentThread.CurrentUICulture.Name)
      {
        case "en":
          //Современный английский язык
          curLangSearch = en;
          break;
        case "es":
          //Испанский язык
          curLangSearch = es;
          break;
        default:
          curLangSearch = ru;
          break;
      }
      var newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", curLangSearch, index);
      // Uniqueness is checked only against the name in the current language.
      while (_config?.ElectricityMeteringPointList?.FirstOrDefault(x => x.Name == newName) != null)
      {
        newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", curLangSearch, ++index);
      }

      var lsp = new LangStringParameter($"{ru}{index}", $"{en}{index}", $"{es}{index}")
      {
        Owner = this
      };
      RegisterChildEntity(lsp);
      return lsp;
    }

    #region Expot\Import

    /// <summary>
    /// Exports the calendar from EMP.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    public void ExportCalendarFromEMP(string fileName)
    {
      // With no used years, the method returns before any file is created.
      if (EmpCalendar.UsedYears.IsEmpty())return;
      #region Создаем XML шаблон
      var doc = new XmlDocument();
      doc.InsertBefore(doc.CreateXmlDeclaration("1.0", "UTF-8", null), doc.DocumentElement);
      var rootNode = doc.CreateElement(string.Empty, "EMP", string.Empty);
      doc.AppendChild(rootNode);
      #endregion
      SaveCategoriesInfo(doc, rootNode);
      ExportCalendar(doc, rootNode);
      // FileMode.Create overwrites an existing file with the same name.
      using (var fs = new FileStream(fileName, FileMode.Create))
        doc.Save(fs);
    }

    /// <summary>
    /// Writes one element per category, in list order, with its three names, and one child per
    /// tariff zone. Import reads these elements by position and attributes, not by element name.
    /// </summary>
    public void SaveCategoriesInfo(XmlDocument doc, XmlElement rootNode)
    {
      var categoryNode = doc.CreateElement(string.Empty, "Categories", string.Empty);
      rootNode.AppendChild(categoryNode);
      foreach (var category in CategoryList)
      {
        var categoryElemNode = doc.CreateElement($"{"Caterogy"}_{category.Index + 1}");
        categoryNode.AppendChild(categoryElemNode);
        AddAttr(doc, categoryElemNode, "nameRu", category.Name_Param.Ru);
        AddAttr(doc, categoryElemNode, "nameEn", category.Name_Param.En);
        AddAttr(doc, categoryElemNode, "nameEs", category.Name_Param.Es);

        foreach (var tariffZone in category.TariffZones)
        {
          var tariffZoneNode = doc.CreateElement($"{"Tariff_zone"}_{tariffZone.Index + 1}");
          categoryElemNode.AppendChild(tariffZoneNode);
          // ToShortTimeString depends on the current culture; import tries the invariant culture
          // first, then the culture that imports it.
          AddAttr(doc, tariffZoneNode, "start", tariffZone.TimeStart.ToShortTimeString());
          AddAttr(doc, tariffZoneNode, "end", tariffZone.TimeEnd.ToShortTimeString());
          // The tariff is written with the invariant culture, so int.TryParse on import reads it
          // back as plain digits.
          AddAttr(doc, tariffZoneNode, "tariff", tariffZone.TariffNumber.ToString(CultureInfo.InvariantCulture));
        }
      }
    }

    /// <summary>
    /// Writes one "Year_N" element per used year. Import reads the year only from the "Date"
    /// attribute.
    /// </summary>
    public void ExportCalendar(XmlDocument doc, XmlElement rootNode)
    {
      var makeYearNode = doc.CreateElement(string.Empty, "Calendar", string.Empty);
      rootNode.AppendChild(makeYearNode);
      foreach (var yearExt in EmpCalendar.UsedYears)
      {
        var selectedYearNode = doc.CreateElement(string.Empty, string.Format("Year_{0}", yearExt.YearNumber), string.Empty);
        makeYearNode.AppendChild(selectedYearNode);
        AddAttr(doc, selectedYearNode, "Date", yearExt.YearNumber.ToString(CultureInfo.InvariantCulture));
        SaveYearSettings(doc, selectedYearNode, yearExt);
      }
    }
    /// <summary>
    /// For each month, groups day numbers by the category's position in CategoryList. For example,
    /// if days 1–5 use the category at position 0 and days 6–7 use position 1, the month gets
    /// Category_1 with text "1, 2, 3, 4, 5" and Num="0", and Category_2 with "6, 7" and Num="1".
    /// The element name is 1-based, while Num is the 0-based position that import uses.
    /// </summary>
    private void SaveYearSettings(XmlDocument doc, XmlElement yearNode, YearExt yearSettings)
    {
      foreach (var monthExt in yearSettings.MonthExts)
      {
        var monthNum = monthExt.MonthNumber.ToString(CultureInfo.InvariantCulture);
        var makeMonthNode = doc.CreateElement(string.Empty, "Month", string.Empty);
        yearNode.AppendChild(makeMonthNode);
        AddAttr(doc, makeMonthNode, "Num", monthNum);
        try
        { //Собираем категории в месяце
          var currentMonthCategories = monthExt.DayExts
            .Select(d => d.Category)
            .Distinct()
            .OrderBy(d => d.Index)
            .ToList();
          //Собираем словарь у которого ключ это индекс категории, значение ключа это номера дней
          var daysInCategory = new Dictionary<int, List<int>>();
          //Проходим по категориям которые встретили в данном месяце, записываем в дата тек список одинаковых категорий
          foreach (var category in currentMonthCategories)
          {
            var indexInEmpCategories = CategoryList.IndexOf(category);
            var differentDaysInCategory = monthExt.DayExts.Where(d => d.Category == category).Select(d => d.Date.Day).ToList();
            // A day whose category is not in CategoryList, or two categories that resolve to the
            // same position, aborts the export with an exception.
            if ((indexInEmpCategories == -1) || (daysInCategory.ContainsKey(indexInEmpCategories)))
              throw new Exception(string.Format(" {0}", "categoryIndex"));
            daysInCategory.Add(indexInEmpCategories, differentDaysInCategory);
          }
          //Записываем в тэг имя и список дат которые отвечают за категорию
          foreach (var category in daysInCategory)
          {
            var catNode = doc.CreateElement(string.Empty, $"Category_{category.Key + 1}", string.Empty);
            catNode.InnerText = string.Join(", ", category.Value);
            makeMonthNode.AppendChild(catNode);
            AddAttr(doc, catNode, "Num", category.Key.ToString(CultureInfo.InvariantCulture));
          }
        }
        catch
        {
          throw;
        }
      }
    }
    /// <summary>
    /// Writes one year's months under a new "Calendar" element, without a year element or "Date"
    /// attribute around them.
    /// </summary>
    public void SaveSelectedYear(XmlDocument doc, XmlElement node, YearExt yearSettings)
    {
      var makeYearNode = doc.CreateElement(string.Empty, "Calendar", string.Empty);
      node.AppendChild(makeYearNode);
      SaveYearSettings(doc, makeYearNode, yearSettings);
    }
    /// <summary>
    /// Creates an empty attribute, then sets its value by looking it up by name.
    /// </summary>
    private static void AddAttr(XmlDocument doc, XmlElement element, string name, string value)
    {
      element.Attributes.Append(doc.CreateAttribute(name));
      element.Attributes[name].Value = value;
    }

    /// <summary>
    /// A document without a root element is ignored. Unknown section names are skipped, and a
    /// section that appears twice is processed twice.
    /// </summary>
    public void ImportSettings(XmlDocument xmlDoc)
    {
      var docElement = xmlDoc.DocumentElement;
      if (docElement == null) return;
      // Cast<XmlElement> throws InvalidCastException if the root or a section contains a
      // non-element child node, such as a comment or text.
      var childList = docElement.ChildNodes.Cast<XmlElement>().ToList();
      foreach (var groupOfItems in childList)
      {
        var elementChilds = groupOfItems.ChildNodes.Cast<XmlElement>().ToList();
        switch (groupOfItems.Name)
        {
          case "Categories":
            LoadCategoriesFromXml(elementChilds);
            break;
          case "Calendar":
            LoadCalendarFromXml(elementChilds);
            break;
        }
      }
    }

    /// <summary>
    /// Replaces all existing categories: one new category per element, in document order. Its
    /// tariff zones are cleared and then rebuilt from the child elements, also in order.
    /// </summary>
    public void LoadCategoriesFromXml(IEnumerable<XmlElement> elementChilds)
    {
      CategoryList.ClearAll();
      foreach (var child in elementChilds)
      {
        var newCategory = CategoryList.AddCategory();
        if (newCategory == null) throw new ArgumentNullException(nameof(newCategory));
        foreach (var param in child.Attributes.Cast<XmlAttribute>())
          switch (param.Name)
          {
            case "nameRu":
              newCategory.Name_Param.Ru = param.Value;
              break;
            case "nameEn":
              newCategory.Name_Param.En = param.Value;
              break;
            case "nameEs":
              newCategory.Name_Param.Es = param.Value;
              break;
          }

        newCategory.TariffZones.ClearAll();
        var tariffCounter = 0;

        foreach (var elem in child.ChildNodes.Cast<XmlElement>())
        {
          // Start, end and tariff keep these defaults (DateTime.MinValue, DateTime.MinValue, 0)
          // when their attribute is missing or cannot be parsed.
          var loadTimeStart = new DateTime();
          var loadTimeEnd = new DateTime();
          var loadCategoryNumber = 0;
          foreach (var param in elem.Attributes.Cast<XmlAttribute>())
          {
            switch (param.Name)
            {
              case "start":
                DateTime timeStart;
                // Start, end and tariff each default to DateTime.MinValue or 0 when missing or
                // unparsable, so a bad attribute gives a default zone instead of an error. Parsing
                // tries the invariant culture first, then the current culture.
                if (DateTime.TryParse(param.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out timeStart) || DateTime.TryParse(param.Value, out timeStart)) loadTimeStart = timeStart;
                break;
              case "end":
                DateTime timeEnd;
                // An end time of exactly 00:00 is replaced by TariffZoneList.GetDate() instead of
                // being kept as parsed.
                if (DateTime.TryParse(param.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out timeEnd) || DateTime.TryParse(param.Value, out timeEnd)) loadTimeEnd = (timeEnd.Hour == 0) && (timeEnd.Minute == 0) ? TariffZoneList.GetDate() : timeEnd;
                break;
              case "tariff":
                int tier;
                if (int.TryParse(param.Value, out tier)) loadCategoryNumber = tier;
                break;
            }
          }
          // Inserting at a running counter keeps the zones in document order.
          newCategory.TariffZones.Insert(tariffCounter++, new TariffZone.TariffZone(loadTimeStart, loadTimeEnd, loadCategoryNumber));
        }
      }
    }

    /// <summary>
    /// Each year element needs an integer "Date" attribute, or an XmlException is thrown. A year
    /// the calendar lacks is added first with AddFullYearDayExts, so the First lookup that follows
    /// can find it.
    /// </summary>
    private void LoadCalendarFromXml(List<XmlElement> yearsParams)
    {
      foreach (var yearParam in yearsParams)
      {
        int yearNumber;
        if (!int.TryParse(yearParam.Attributes.GetNamedItem("Date")?.Value, out yearNumber))
          throw new XmlException(string.Format(Resources.EM_AttributeReadError, nameof(yearNumber)));
        //Если такого года нет не в календаре, добавляем его по умолчанию
        var importedYear = EmpCalendar.UsedYears.FirstOrDefault(y => y.YearNumber == yearNumber);
        if (importedYear == null)
          EmpCalendar.AddFullYearDayExts(yearNumber, false);
        //Получаем год для этих параметров.
        var changedYear = EmpCalendar.UsedYears.First(y => y.YearNumber == yearNumber);
        LoadMonthsData(yearParam, changedYear);
      }
    }

    /// <summary>
    /// Each month element needs a "Num" attribute matching a month already in the year. Each
    /// category element's "Num" is the 0-based index into CategoryList, and its text is a
    /// comma-separated list of day numbers.
    /// </summary>
    public void LoadMonthsData(XmlElement yearParam, YearExt changedYear)
    {
      foreach (var monthParam in yearParam.ChildNodes.Cast<XmlElement>()) //ищем месяц
      {
        int monthNumber;
        if (!int.TryParse(monthParam.Attributes.GetNamedItem("Num")?.Value, out monthNumber))
          throw new XmlException(string.Format(Resources.EM_AttributeReadError, nameof(monthNumber)));
        var changedMonth = changedYear.MonthExts.FirstOrDefault(m => m.MonthNumber == monthNumber); //нашли месяц
        if (changedMonth == null)
          throw new Exception(Resources.EM_NotFoundInfo);
        foreach (var item in monthParam.ChildNodes.Cast<XmlElement>()) //проходим все индексы
        {
          int categoryIndex;
          if (!int.TryParse(item.Attributes.GetNamedItem("Num")?.Value, out categoryIndex))
            throw new XmlException(string.Format(Resources.EM_AttributeReadError, nameof(categoryIndex)));
          // Convert.ToInt32 accepts the spaces left by the ", " separator, but empty text throws
          // FormatException. Day d maps to DayExts[d - 1]; for example, text "3, 4" with Num="1"
          // sets DayExts[2] and DayExts[3] to CategoryList[1].
          item.InnerText.Split(',')
            .Select(s => Convert.ToInt32(s))
            .ToList()
            .Each(day => changedMonth.DayExts[day - 1].Category = CategoryList[categoryIndex]);
        }
      }
    }
    #endregion
  }
}
