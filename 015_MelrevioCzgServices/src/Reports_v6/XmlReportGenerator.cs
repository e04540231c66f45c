using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace Melrevio.CzgServices.Reports_v6
{

    /// <summary>
    /// Класс генератора отчетов в XML
    /// </summary>
    public class XmlReportGenerator : ReportGenerator
    {
        #region Перечисления

        /// <summary>
        /// Список атрибутов для документа Excel
        /// </summary>
        protected enum AttributeExcel
        {
            /// <summary>
            /// Every member except None must have an entry in both AttributeDictionary and
            /// PrefixAttributeDictionary. None means "no attribute" and has neither entry, so
            /// passing it where a lookup happens throws KeyNotFoundException.
            /// </summary>
            Index,
            StyleID,
            Span,
            Name,
            MergeDown,
            MergeAcross,
            Height,
            Width,
            Hidden,
            None
        }

        /// <summary>
        /// Список префиксов пространств имен
        /// </summary>
        protected enum PrefixNamespace
        {
            /// <summary>
            /// The default (xmlns) and ss prefixes map to the same spreadsheet URI, so unprefixed
            /// elements and ss: attributes share one namespace. The none entry maps to empty
            /// strings in both dictionaries.
            /// </summary>
            xmlns,
            o,
            x,
            ss,
            html,
            none
        }
        #endregion.

        #region Словари

        /// <summary>
        /// Словарь атрибутов.
        /// </summary>
        protected static Dictionary<AttributeExcel, string> 
            AttributeDictionary = new Dictionary<AttributeExcel, string>
        {
            {AttributeExcel.Index,      "Index"        },
            {AttributeExcel.StyleID,    "StyleID"      },
            {AttributeExcel.Span,       "Span"         },
            {AttributeExcel.Name,       "Name"         },
            {AttributeExcel.MergeDown,  "MergeDown"    },
            {AttributeExcel.MergeAcross, "MergeAcross"  },
            {AttributeExcel.Height,     "Height"       },
            {AttributeExcel.Width,      "Width"        },
            {AttributeExcel.Hidden,     "Hidden"       }
        };

        /// <summary>
        /// Словарь соответствий префиксов атрибутов.
        /// </summary>
        protected static Dictionary<AttributeExcel, PrefixNamespace> 
            PrefixAttributeDictionary = new Dictionary<AttributeExcel, PrefixNamespace>
        {
            {AttributeExcel.Index,      PrefixNamespace.ss   },
            {AttributeExcel.StyleID,    PrefixNamespace.ss   },
            {AttributeExcel.Span,       PrefixNamespace.ss   },
            {AttributeExcel.Name,       PrefixNamespace.ss   },
            {AttributeExcel.MergeDown,  PrefixNamespace.ss   },
            {AttributeExcel.MergeAcross, PrefixNamespace.ss  },
            {AttributeExcel.Height,     PrefixNamespace.ss   },
            {AttributeExcel.Width,      PrefixNamespace.ss   },  
            {AttributeExcel.Hidden,     PrefixNamespace.ss   }
        };

        /// <summary>
        /// Словарь соответствий префиксов и ссылок на пространства имен.
        /// </summary>
        protected static Dictionary<PrefixNamespace, string> 
            NamespaceXmlnsDictionary = new Dictionary<PrefixNamespace, string>
        {
            {PrefixNamespace.xmlns,   "urn:schemas-microsoft-com:office:spreadsheet"    },
            {PrefixNamespace.o,       "urn:schemas-microsoft-com:office:office"         },
            {PrefixNamespace.x,       "urn:schemas-microsoft-com:office:excel"          },
            {PrefixNamespace.ss,      "urn:schemas-microsoft-com:office:spreadsheet"    },
            {PrefixNamespace.html,    "http://www.w3.org/TR/REC-html40"                 },
            {PrefixNamespace.none,    ""                                                }
        };

        /// <summary>
        /// Словарь соответствий префиксов атрибутов и ссылок на сборки.
        /// </summary>
        protected static Dictionary<PrefixNamespace, string> 
            AttributesDllDictionary = new Dictionary<PrefixNamespace, string>
        {
            {PrefixNamespace.xmlns,     "xmlns"                     },
            {PrefixNamespace.o,         "xmlns:o"                   },
            {PrefixNamespace.x,         "xmlns:x"                   },
            {PrefixNamespace.ss,        "xmlns:ss"                  },
            {PrefixNamespace.html,      "xmlns:html"                },          
            {PrefixNamespace.none,      ""                          }
        };
        #endregion

        #region Статические методы

        /// <summary>
        /// Добавление в созданный xmlDocument, 
        /// необходимых пространств имен для работы с Excel
        /// </summary>
        /// <param name="xmlNameTable">Менеджер имен с необходимыми свойствами</param>
        protected static void SetXmlNamespace(XmlNameTable xmlNameTable)
        {
            var namespaces = new XmlNamespaceManager(xmlNameTable);
            namespaces.AddNamespace("", NamespaceXmlnsDictionary[PrefixNamespace.xmlns]);
            namespaces.AddNamespace(AttributesDllDictionary[PrefixNamespace.o],
                NamespaceXmlnsDictionary[PrefixNamespace.o]);

            namespaces.AddNamespace(AttributesDllDictionary[PrefixNamespace.x],
                NamespaceXmlnsDictionary[PrefixNamespace.x]);

            namespaces.AddNamespace(AttributesDllDictionary[PrefixNamespace.ss],
                NamespaceXmlnsDictionary[PrefixNamespace.ss]);

            namespaces.AddNamespace(AttributesDllDictionary[PrefixNamespace.html],
                NamespaceXmlnsDictionary[PrefixNamespace.html]);
        }

        /// <summary>
        /// Создание корневого элемента Excel документа
        /// </summary>
        /// <param name="xmlDocument">Документ, в котором будет создан корневой элемент</param>
        protected static XmlElement CreateWorkbook(XmlDocument xmlDocument)
        {
            // The element is created without a namespace URI. The five namespace declarations are
            // added as plain attributes, so the root carries xmlns, o, x, ss and html.
            var workbook = xmlDocument.CreateElement("Workbook");
            workbook.SetAttribute(AttributesDllDictionary[PrefixNamespace.xmlns],
                NamespaceXmlnsDictionary[PrefixNamespace.xmlns]);

            workbook.SetAttribute(AttributesDllDictionary[PrefixNamespace.o],
                NamespaceXmlnsDictionary[PrefixNamespace.o]);

            workbook.SetAttribute(AttributesDllDictionary[PrefixNamespace.x],
                NamespaceXmlnsDictionary[PrefixNamespace.x]);

            workbook.SetAttribute(AttributesDllDictionary[PrefixNamespace.ss],
                NamespaceXmlnsDictionary[PrefixNamespace.ss]);

            workbook.SetAttribute(AttributesDllDictionary[PrefixNamespace.html],
                NamespaceXmlnsDictionary[PrefixNamespace.html]);

            return workbook;
        }

        /// <summary>
        /// Создание нового листа в Excel
        /// </summary>
        /// <param name="xmlDocument">Документ, в котором будет создан элемент
        /// Worksheet</param>
        /// <param name="nameSheet">Имя листа</param>
        /// <exception cref="NullReferenceException">Ссылка на null</exception>
        protected static XmlElement CreateWorksheet(XmlDocument xmlDocument, string nameSheet)
        {
            // Null, empty and whitespace-only names are rejected before any element is created.
            if (string.IsNullOrEmpty(nameSheet) || string.IsNullOrWhiteSpace(nameSheet))
                throw new NullReferenceException(nameSheet);

            var worksheet = xmlDocument.CreateElement("Worksheet");
            // The sheet name is stored as an attribute in the ss namespace.
            worksheet.SetAttribute("Name", NamespaceXmlnsDictionary[PrefixNamespace.ss], nameSheet);

            return worksheet;
        }

        /// <summary>
        /// Создание таблицы
        /// </summary>
        /// <param name="xmlDocument">Документ, в котором будет находится таблица</param>
        /// <param name="columnCount">Ожидаемое количество столбцов в таблице</param>
        /// <param name="rowCount">Ожидаемое количество строк в таблице</param>
        /// <param name="fullColumns"><para>Полные столбцы</para>
        /// 0 – неполное значение добавлено в EX*Count атрибут. Этот атрибут 
        /// часто не задают, потому что является значением по умолчанию.
        /// 1 – значение в EX*Count соответствует фактической таблице.
        /// </param>
        /// <param name="fullRows"><para>Полные строки.</para> 
        /// 0 – неполное значение добавлено в EX*Count атрибут. Этот атрибут 
        /// часто не задают, потому что является значением по умолчанию
        /// 1 – значение в EX*Count соответствует фактической таблице.
        /// </param> 
        /// <param name="rowHeight">Высота строки</param>
        protected static XmlElement CreateTable(XmlDocument xmlDocument, int columnCount,
            int rowCount, int fullColumns = 1, int fullRows = 1, int rowHeight = 15)
        {
            // The counts are written once here and never updated when rows or columns are
            // appended. Callers must pass the final numbers.
            var table = xmlDocument.CreateElement("Table");
            table.SetAttribute("ExpandedColumnCount", 
                NamespaceXmlnsDictionary[PrefixNamespace.ss], columnCount.ToString());

            table.SetAttribute("ExpandedRowCount",
                NamespaceXmlnsDictionary[PrefixNamespace.ss], rowCount.ToString());

            table.SetAttribute("ExpandedRowCount", 
                NamespaceXmlnsDictionary[PrefixNamespace.ss], rowCount.ToString());

            // FullColumns, FullRows and DefaultRowHeight go into the x namespace, unlike the ss
            // Expanded counts above. Their defaults are 1, 1 and 15.
            table.SetAttribute("FullColumns", 
                NamespaceXmlnsDictionary[PrefixNamespace.x], fullColumns.ToString());

            table.SetAttribute("FullRows", 
                NamespaceXmlnsDictionary[PrefixNamespace.x], fullRows.ToString());

            table.SetAttribute("DefaultRowHeight", 
                NamespaceXmlnsDictionary[PrefixNamespace.x], rowHeight.ToString());

            return table;
        }

        /// <summary>
        /// Создание набора дополнительных столбцов
        /// </summary>
        /// <param name="xmlDocument">Документ, в котором будет находится столбец</param>
        /// <param name="table">Родительский узел для строки Row</param>
        /// <param name="sizeColumns">Ширина добавляемых столбцов</param>
        /// <exception cref="ArgumentException">Неверный аргумент </exception>
        protected void CreateMoreColumns(XmlDocument xmlDocument,
            XmlElement table, params int[] sizeColumns)
        {
            // An empty sequence throws. The sequence is enumerated twice (Any, then foreach), so
            // pass a materialized collection.
            if (!sizeColumns.Any())
                throw new ArgumentException("sizeColumns");

            foreach (var t in sizeColumns)
            {
                // One Column is created per width, in sequence order, and appended after any
                // existing children of table.
                var column = xmlDocument.CreateElement("Column");
                column.SetAttribute("Width", NamespaceXmlnsDictionary[PrefixNamespace.ss],
                    t.ToString());
                table.AppendChild(column);
            }
        }

        /// <summary>
        /// Создание столбцов, с дополнительными атрибутами
        /// </summary>
        /// <param name="xmlDocument">Документ, в котором будет находится 
        /// столбец</param>
        /// <param name="table">Родительский элемент для строки Row</param>
        /// <param name="valueAttribute">Значения для добавляемых атрибутов</param>
        /// <param name="attribute">Добавляемый аттрибут со всеми всеми вместе</param>
        /// <exception cref="NullReferenceException">Ссылка на null</exception>
        /// <exception cref="Exception">Несоответствие количества значений и атрибутов</exception>
        protected void CreateColumnMoreAttribute(XmlDocument xmlDocument,
            XmlElement table, IList<AttributeExcel> attribute, IList<string> valueAttribute)
        {
            // Attributes and values are paired by index, so both lists must be non-null and of
            // equal length.
            if (attribute == null) throw new NullReferenceException(@"attribute");
            if (valueAttribute == null) throw new NullReferenceException(@"valueAttribute");
            if (attribute.Count != valueAttribute.Count)
                throw new Exception(Resources.IncorrectCountAttributesAndValues);

            var column = xmlDocument.CreateElement("Column");
            if (!attribute.Any())
                table.AppendChild(column);

            for (var i = 0; i < attribute.Count; i++)
            {
                // Each attribute must be present in both dictionaries; AttributeExcel.None throws
                // KeyNotFoundException here.
                column.SetAttribute(AttributeDictionary[attribute[i]],
                    NamespaceXmlnsDictionary[PrefixAttributeDictionary[attribute[i]]],
                    valueAttribute[i]);

            }
            table.AppendChild(column);
        }


        /// <summary>
        /// Создание строки (Tag: Row).
        /// </summary>
        /// <param name="xmlDocument">Документ, в котором будет 
        /// создана строка</param>
        /// <param name="attribute">Добавляемый атрибут со всеми всеми вместе</param>
        /// <param name="valueAttribute">Значения для добавляемых атрибутов</param>
        /// <exception cref="Exception">Несоответствие количества значений и атрибутов</exception>
        protected static XmlElement CreateRowMoreAttribute(XmlDocument xmlDocument,
            IList<AttributeExcel> attribute = null, IList<string> valueAttribute = null)
        {
            var row = xmlDocument.CreateElement("Row");
            // If either list is null, the row is returned bare without checking the other list.
            if ((attribute == null) || (valueAttribute == null))
                return row;

            // Mismatched lengths throw before any attribute is written.
            if (attribute.Count != valueAttribute.Count)
                throw new Exception(Resources.IncorrectCountAttributesAndValues);

            for (var i = 0; i < attribute.Count; i++)
            {
                row.SetAttribute(AttributeDictionary[attribute[i]],
                    NamespaceXmlnsDictionary[PrefixAttributeDictionary[attribute[i]]],
                    valueAttribute[i]);
            }

            return row;
        }

        /// <summary>
        /// создание строки с одним атрибутом
        /// </summary>
        /// <param name="xmlDocument">В документе, где будет создан элемент
        /// Row</param>
        /// <param name="attribute">Атрибут элемента</param>
        /// <param name="valueAttribute">Значение для индекса</param>
        protected static XmlElement CreateRow(XmlDocument xmlDocument,
            AttributeExcel attribute = AttributeExcel.None, string valueAttribute = null)
        {
            var row = xmlDocument.CreateElement("Row");
            // An attribute of None, or a null, empty or whitespace value, yields a row with no
            // attribute.
            if ((attribute == AttributeExcel.None)
                || (string.IsNullOrEmpty(valueAttribute)) ||
                    (string.IsNullOrWhiteSpace(valueAttribute)))
                return row;

            row.SetAttribute(AttributeDictionary[attribute],
                    NamespaceXmlnsDictionary[PrefixAttributeDictionary[attribute]],
                    valueAttribute);

            return row;
        }

        /// <summary>
        /// Создание строк без текста
        /// </summary>
        /// <param name="xmlDocument">В документе, где будет создан элемент
        /// Row</param>
        /// <param name="table">"Родительский узел для строки Row</param>
        /// <param name="count"> Количество ячеек, которые необходимо создать</param>
        /// <exception cref="ArgumentException"></exception>
        protected void CreateRowEmpty(XmlDocument xmlDocument,
            XmlElement table, int count = 1)
        {
            // count must be at least 1. Each added row is a bare Row with no attributes or cells.
            if (count <= 0)
                throw new ArgumentException("count");

            for (var i = 0; i < count; i++)
            {
                table.AppendChild(CreateRow(xmlDocument));
            }
        }

        /// <summary>
        /// Создание ячейки (Tag: Cell) с несколькими атрибутами
        /// </summary>
        /// <param name="xmlDocument">Документ, в котором будет 
        /// создана ячейка</param>
        /// <param name="text">Значение ячейки</param>
        /// <param name="attribute">Добавляемый атрибут со всеми всеми вместе</param>
        /// <param name="valueAttribute">Значения для добавляемых атрибутов</param>
        /// <exception cref="Exception">Несоответствие количества значений и атрибутов</exception>
        protected static XmlElement CreateCellMoreAttribute(XmlDocument xmlDocument,
            string text = null, IList<AttributeExcel> attribute = null,
            IList<string> valueAttribute = null)
        {
            XmlElement data = null;
            var cell = xmlDocument.CreateElement("Cell");
            // Without attribute lists, blank text yields an empty Cell, and any other text yields
            // a single Data child.
            if ((attribute == null) || (valueAttribute == null))
            {
                if (string.IsNullOrEmpty(text) || string.IsNullOrWhiteSpace(text))
                    return cell;
                
                data = CreateData(xmlDocument, text);
                cell.AppendChild(data);

                return cell;
            }
            if (attribute.Count != valueAttribute.Count)
                throw new Exception(Resources.IncorrectCountAttributesAndValues);

            for (var i = 0; i < attribute.Count; i++)
            {
                cell.SetAttribute(AttributeDictionary[attribute[i]],
                    NamespaceXmlnsDictionary[PrefixAttributeDictionary[attribute[i]]],
                    valueAttribute[i]);
            }

            // With attributes set, Data is appended only for text that is not blank, so a styled
            // blank cell has no Data child.
            if (!string.IsNullOrEmpty(text) && !string.IsNullOrWhiteSpace(text))
                data = CreateData(xmlDocument, text);

            if (data != null)
                cell.AppendChild(data);

            return cell;
        }

        /// <summary>
        /// Создание ячейки
        /// </summary>
        /// <param name="xmlDocument">Документ, в котором будет создана ячейка</param>
        /// <param name="text">Значение ячейки</param>
        /// <param name="attribute">Атрибут вида стиля (xml:Style:ID="s16")</param>
        /// <param name="valueAttribute">Значение атрибута</param>
        protected static XmlElement CreateCell(XmlDocument xmlDocument, string text = null,
            AttributeExcel attribute = AttributeExcel.None, string valueAttribute = null)
        {
            XmlElement data;
            var cell = xmlDocument.CreateElement("Cell");

            // The style is skipped when attribute is None or valueAttribute is null or empty. A
            // whitespace-only value is still written.
            if ((attribute == AttributeExcel.None) || (string.IsNullOrEmpty(valueAttribute)))
            {
                if (string.IsNullOrEmpty(text) || string.IsNullOrWhiteSpace(text))
                    return cell;
                data = CreateData(xmlDocument, text);
                cell.AppendChild(data);

                return cell;
            }

            cell.SetAttribute(AttributeDictionary[attribute],
                    NamespaceXmlnsDictionary[PrefixAttributeDictionary[attribute]],
                    valueAttribute);

            // Once the attribute is set, a Data child is always added, even for null or blank
            // text. CreateData stores null as an empty string.
            data = CreateData(xmlDocument, text);
            cell.AppendChild(data);
            return cell;
        }

        /// <summary>
        /// Создание пустых ячеек.
        /// </summary>
        /// <param name="xmlDocument">В документе, где будет создан элемент
        /// Row</param>
        /// <param name="table">Родительский узел для строки Row</param>
        /// <param name="count">Необходимое количество создаваемых ячеек</param>
        /// <exception cref="ArgumentException">Неверный аргумент</exception>
        protected void CreateCellEmpty(XmlDocument xmlDocument,
            XmlElement table, int count)
        {
            // count must be at least 1. Cells are appended directly to the given element.
            if (count <= 0)
                throw new ArgumentException("count");

            for (var i = 0; i < count; i++)
            {
                table.AppendChild(CreateCell(xmlDocument));
            }
        }

        /// <summary>
        /// Создание строкового значения ячейки (Tag: Data)
        /// </summary>
        /// <param name="xmlDocument">Документ, в котором будет создан подэлемент 
        /// Data</param>
        /// <param name="value">Значение ячейки</param>
        private static XmlElement CreateData(XmlDocument xmlDocument, string value = null)
        {
            var data = xmlDocument.CreateElement("Data");
            // Every value is typed String, so numbers end up stored as text in the sheet.
            data.SetAttribute("Type", NamespaceXmlnsDictionary[PrefixNamespace.ss], "String");
            data.InnerText = value ?? string.Empty;

            return data;
        }
        #endregion

        /// <summary>
        /// Выполнить генерацию отчета асинхронно.
        /// </summary>
        /// <param name="czgConfig">Конфигурация.</param>
        /// <param name="asyncOperation">Контекст выполнения для 
        /// генерации в фоновом режиме.</param>
        protected override void GenerateReportCore(CzgConfig2 czgConfig, AsyncOperation asyncOperation)
        {
            // Progress goes from 40 to 100 around the actual generation. If GenerateXmlReport
            // throws, 100 is never reported.
            NotifyProgress(40, Resources.ExcelReportGenerator_GenerateReportCore_Generating_Report___,
                asyncOperation);

            GenerateXmlReport(czgConfig);

            NotifyProgress(100, Resources.ExcelReportGenerator_GenerateReportCore_Generating_Report_completed,
                asyncOperation);
        }

        /// <summary>
        /// Выполнить генерацию отчета в XML.
        /// </summary>
        /// <param name="czgConfig">Конфигурация.</param>
        protected virtual void GenerateXmlReport(CzgConfig2 czgConfig)
        {

        }

        
    }
}
