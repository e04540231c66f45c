using Melrevio.ARMLib;
using Melrevio.Common;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG.Chains;
using System;
using System.Windows.Forms;
using System.Xml;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using ColumnHeader = System.Windows.Forms.ColumnHeader;
using Melrevio.CZGLib.CZG2.Chains;
using System.Collections.Generic;


namespace Melrevio.ARM.FormsBaseClasses
{
    /// <summary>
    /// Основной базовый класс формы "Аналоговые измерения"
    /// </summary>
    public class AnalogueMeasuresFormBase : BaseForm
    {
        /// <summary>
        /// Количество колонок в таблице
        /// </summary>
        protected const int ZCalcFunction = 16;

        /// <summary>
        /// Индекс колонки "Имя"
        /// </summary>
        protected const int NameColumnIndex = 0;

        /// <summary>
        /// Индекс колонки "Первичное"
        /// </summary>
        protected const int PrimaryColumnIndex = 1;

        /// <summary>
        /// Индекс колонки "Вторичное"
        /// </summary>
        protected const int SecondaryColumnIndex = 2;

        /// <summary>
        /// Индекс колонки "Соотношение"
        /// </summary>
        protected const int RelatedColumnIndex = 3;

        /// <summary>
        /// Индекс колонки "Угол"
        /// </summary>
        protected const int AngleColumnIndex = 4;

        /// <summary>
        /// Индекс колонки "Частота"
        /// </summary>
        protected const int FreqColumnIndex = 5;

        /// <summary>
        /// Индекс колонки "Среднее"
        /// </summary>
        protected const int AverageColumnIndex = 6;

        /// <summary>
        /// Имя XML-файла с настройками конфигурации формы
        /// </summary>
        protected const string SettingsFileName = "AnalogueMeasuresForm.xml";

        /// <summary>
        /// Имя корневого элемента конфигурационного файла с настройками формы
        /// </summary>
        protected const string RootTagName = "AnalogueMeasuresForm";

        /// <summary>
        /// Имя атрибута, содержащего информацию о ширине колонки "Имя" таблицы
        /// </summary>
        protected const string NameColumnWidthNameAttributeName = "NameColumnWidth";

        /// <summary>
        /// Имя атрибута, содержащего информацию о ширине колонки "Первичное" таблицы
        /// </summary>
        protected const string PrimaryColumnWidthAttributeName = "PrimaryColumnWidth";

        /// <summary>
        /// Имя атрибута, содержащего информацию о ширине колонки "Вторичное" таблицы
        /// </summary>
        protected const string SecondaryColumnWidthAttributeName = "SecondaryColumnWidth";

        /// <summary>
        /// Имя атрибута, содержащего информацию о ширине колонки "Соотношение" таблицы
        /// </summary>
        protected const string RelatedColumnWidthAttributeName = "RelatedColumnWidth";

        /// <summary>
        /// Имя атрибута, содержащего информацию о ширине колонки "Угол" таблицы
        /// </summary>
        protected const string AngleColumnWidthAttributeName = "AngleColumnWidth";

        /// <summary>
        /// Имя атрибута, содержащего информацию о ширине колонки "Частота" таблицы
        /// </summary>
        protected const string FreqColumnWidthAttributeName = "FreqColumnWidth";

        /// <summary>
        /// Имя атрибута, содержащего информацию о ширине колонки "Среднее" таблицы
        /// </summary>
        protected const string AverageColumnWidthAttributeName = "AverageColumnWidth";

        /// <summary>
        /// Имя атрибута, содержащего информацию о выбранности всех измерений
        /// </summary>
        protected const string AllShowAttributeName = "AllShow";

        /// <summary>
        /// Имя атрибута, содержащего информацию о включенности формирования необходимых вычислительных цепочек
        /// </summary>
        protected const string UseRCChainAttributeName = "UseRCChain";

        /// <summary>
        /// Имя атрибута, содержащего информацию о количестве используемых для выввода цифр после десятичной точки
        /// </summary>
        protected const string DigitsAttributeName = "Digits";

        /// <summary>
        /// Имя атрибута, содержащего информацию о индексах показываемых колонок
        /// </summary>
        protected const string SelectedColumnsIndexesAttributeName = "SelectedColumns";

        /// <summary>
        /// Имя атрибута, содержащего информацию о координате x для показа панели инструментов
        /// </summary>
        protected const string ToolStripXAttributeName = "ToolStripX";

        /// <summary>
        /// Имя атрибута, содержащего информацию о координате y для показа панели инструментов
        /// </summary>
        protected const string ToolStripYAttributeName = "ToolStripY";

        /// <summary>
        /// Keys are column indexes and values are the last known widths. The setter and
        /// SaveUserSettings test Count rather than the key, so they assume entries for 0..N were
        /// added in order: with three entries, only Name, Primary and Secondary fall back to a
        /// stored width.
        /// </summary>
        protected readonly System.Collections.Generic.Dictionary<int, int> DictColWidths = new System.Collections.Generic.Dictionary<int, int>();    // Ассоциативный массив ширины колонок
        /// <summary>
        /// Выбранные пользователем сигналы
        /// </summary>
        protected readonly System.Collections.Generic.List<CZGVector> SelectedVectors = new System.Collections.Generic.List<CZGVector>();

        /// <summary>
        /// Kept next to SelectedVectors for each chosen signal.
        /// </summary>
        protected readonly System.Collections.Generic.List<CzgChain2> SelectedVectorChains = new System.Collections.Generic.List<CzgChain2>();

        /// <summary>
        /// Адреса запрашиваемых данных
        /// </summary>
        protected readonly System.Collections.Generic.List<int> m_Adresses = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Флаг получения значений с устройства
        /// </summary>
        protected readonly System.Collections.Generic.List<bool> m_GetFlag = new System.Collections.Generic.List<bool>();

        /// <summary>
        /// List items that the user has selected in listViewMeasures.
        /// </summary>
        protected readonly System.Collections.Generic.List<ListViewItem> m_SelectedItems = new System.Collections.Generic.List<ListViewItem>();
        protected System.Drawing.Font m_ExpertFont;
        /// <summary>
        /// Saved under the Digits attribute. For example, 4 shows a value as 12.3457.
        /// </summary>
        protected int Digits = 4;                                                              // Количество знаков после десятичной точки
        protected System.Collections.Generic.List<int> m_PacketSizes = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Backing list for SelectedColumns. The setter replaces the reference, so a caller's list
        /// is used as is and can be changed by it.
        /// </summary>
        protected System.Collections.Generic.List<int> ColumnIndexes = new System.Collections.Generic.List<int>();                              // Индексы сигналов
        /// <summary>
        /// -1 means no index has been assigned yet.
        /// </summary>
        protected int LabelMeasuresAllShowIndex = -1;
        protected string LabelMeasuresAllShowText = string.Empty;
        protected bool m_IsDebugMode;

        protected ListViewItem m_ListViewItemBase;
        protected bool m_JustBaseSelected;

        protected byte[] m_VectorData;
        protected bool m_IsHelpfulZ;
        protected System.Drawing.Font m_RegularFont;
        protected Terminal m_PreviousTerm;
        protected bool m_IsLoaded;
        protected bool m_IsUpdating;
        /// <summary>
        /// Выбранное пользователем устройство
        /// </summary>
        public Terminal Term;

        /// <summary>
        /// Признак "Выбраны все измерения"
        /// </summary>
        public bool AllShow;

        /// <summary>
        /// Выбранные пользователем сигналы
        /// </summary>
        public System.Collections.Generic.List<int> SelectedColumns
        {
            // Returns the live list and not a copy, so callers can change the column set without
            // the widths being updated.
            get
            {
                return ColumnIndexes;
            }
            // A column is hidden by setting its width to 0, never by removing it, so the column
            // indexes stay fixed. A column that is shown keeps its current width if it is not 0.
            // Otherwise it gets its stored width, or 10 pixels if that width was never recorded.
            set
            {
                // A narrow fallback width, just enough for the column to appear so the user can
                // widen it.
                const int cI_DEFAULT_WIDTH = 10;
                // The value must not be null, because Contains is called on it straight away.
                ColumnIndexes = value;

                #region Область кода для отображения столбцов в соответтсвии  с выбранными настройками

                // Name has index 0, so any stored width at all (Count > 0) means its key is
                // present.
                if (ColumnIndexes.Contains(NameColumnIndex))
                {
                    if (this.listViewMeasures.Columns[NameColumnIndex].Width == 0)
                    {
                        this.listViewMeasures.Columns[NameColumnIndex].Width = (DictColWidths.Count > 0) ? DictColWidths[NameColumnIndex] : cI_DEFAULT_WIDTH;
                    }
                }
                else
                {
                    this.listViewMeasures.Columns[NameColumnIndex].Width = 0;
                }

                if (ColumnIndexes.Contains(PrimaryColumnIndex))
                {
                    if (this.listViewMeasures.Columns[PrimaryColumnIndex].Width == 0)
                    {
                        this.listViewMeasures.Columns[PrimaryColumnIndex].Width = (DictColWidths.Count > 1) ? DictColWidths[PrimaryColumnIndex] : cI_DEFAULT_WIDTH;
                    }
                }
                else
                {
                    this.listViewMeasures.Columns[PrimaryColumnIndex].Width = 0;
                }

                if (ColumnIndexes.Contains(SecondaryColumnIndex))
                {
                    if (this.listViewMeasures.Columns[SecondaryColumnIndex].Width == 0)
                    {
                        this.listViewMeasures.Columns[SecondaryColumnIndex].Width = (DictColWidths.Count > 2) ? DictColWidths[SecondaryColumnIndex] : cI_DEFAULT_WIDTH;
                    }
                }
                else
                {
                    this.listViewMeasures.Columns[SecondaryColumnIndex].Width = 0;
                }

                if (ColumnIndexes.Contains(RelatedColumnIndex))
                {
                    if (this.listViewMeasures.Columns[RelatedColumnIndex].Width == 0)
                    {
                        this.listViewMeasures.Columns[RelatedColumnIndex].Width = (DictColWidths.Count > 3) ? DictColWidths[RelatedColumnIndex] : cI_DEFAULT_WIDTH;
                    }
                }
                else
                {
                    this.listViewMeasures.Columns[RelatedColumnIndex].Width = 0;
                }

                if (ColumnIndexes.Contains(AngleColumnIndex))
                {
                    if (this.listViewMeasures.Columns[AngleColumnIndex].Width == 0)
                    {
                        this.listViewMeasures.Columns[AngleColumnIndex].Width = (DictColWidths.Count > 4) ? DictColWidths[AngleColumnIndex] : cI_DEFAULT_WIDTH;
                    }
                }
                else
                {
                    this.listViewMeasures.Columns[AngleColumnIndex].Width = 0;
                }

                if (ColumnIndexes.Contains(FreqColumnIndex))
                {
                    if (this.listViewMeasures.Columns[FreqColumnIndex].Width == 0)
                    {
                        this.listViewMeasures.Columns[FreqColumnIndex].Width = (DictColWidths.Count > 5) ? DictColWidths[FreqColumnIndex] : cI_DEFAULT_WIDTH;
                    }
                }
                else
                {
                    this.listViewMeasures.Columns[FreqColumnIndex].Width = 0;
                }

                if (Term != null && Term.Config.Versions[CZGVersionType.CZG] >= "4.0.2.0")
                {
                    // Remove does nothing if the index is not in the list.
                    ColumnIndexes.Remove(AverageColumnIndex);
                }
                if (ColumnIndexes.Contains(AverageColumnIndex))
                {
                    if (this.listViewMeasures.Columns[AverageColumnIndex].Width == 0)
                    {
                        this.listViewMeasures.Columns[AverageColumnIndex].Width = (DictColWidths.Count > 6) ? DictColWidths[AverageColumnIndex] : cI_DEFAULT_WIDTH;
                    }
                }
                else
                {
                    this.listViewMeasures.Columns[AverageColumnIndex].Width = 0;
                }

                #endregion
            }
        }

        /// <summary>
        /// Устанавливает значения внутренних переменных
        /// </summary>
        /// <param name="term">Выбранное пользователем устройство</param>
        /// <param name="allShow">Признак "Выбраны все измерения"</param>
        public void setValues(Terminal term, bool allShow)
        {
            // Only stores the references. No columns or widths are recalculated here.
            Term = term;
            AllShow = allShow;
        }

        /// <summary>
        /// Сохраняет настройки формы в XML-файле
        /// </summary>
        /// <param name="xmlDocument">XML-документ с настройками формы</param>
        /// <param name="xmlRoot">Корневой тэг XML-документа</param>
        /// <param name="xmlAttribute">Атрибут для добавления к корневому тэгу</param>
        /// <returns>Атрибут для индексов показываемых колонок</returns>
        public XmlAttribute SaveUserSettings(XmlDocument xmlDocument, XmlElement xmlRoot,
                                                       XmlAttribute xmlAttribute)
        {
            // The caller must already have created xmlAttribute for the Name width. The Name
            // column is always saved at its current width, even if that is 0, because no stored
            // width is used as a fallback here.
            xmlAttribute.Value = this.listViewMeasures.Columns[NameColumnIndex].Width.ToString();
            xmlRoot.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(PrimaryColumnWidthAttributeName);

            // A hidden column (width 0) is saved with its stored width, so it comes back at its
            // old size when it is shown again. With no stored width, 0 is written.
            if (this.listViewMeasures.Columns[PrimaryColumnIndex].Width > 0 || DictColWidths.Count <= 1)
            {
                xmlAttribute.Value = this.listViewMeasures.Columns[PrimaryColumnIndex].Width.ToString();
            }
            else
            {
                xmlAttribute.Value = DictColWidths[PrimaryColumnIndex].ToString();
            }
            xmlRoot.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(SecondaryColumnWidthAttributeName);

            if (this.listViewMeasures.Columns[SecondaryColumnIndex].Width > 0 || DictColWidths.Count <= 2)
            {
                xmlAttribute.Value = this.listViewMeasures.Columns[SecondaryColumnIndex].Width.ToString();
            }
            else
            {
                xmlAttribute.Value = DictColWidths[SecondaryColumnIndex].ToString();
            }

            xmlRoot.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(RelatedColumnWidthAttributeName);

            if (this.listViewMeasures.Columns[RelatedColumnIndex].Width > 0 || DictColWidths.Count <= 3)
            {
                xmlAttribute.Value = this.listViewMeasures.Columns[RelatedColumnIndex].Width.ToString();
            }
            else
            {
                xmlAttribute.Value = DictColWidths[RelatedColumnIndex].ToString();
            }

            xmlRoot.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(AngleColumnWidthAttributeName);

            if (this.listViewMeasures.Columns[AngleColumnIndex].Width > 0 || DictColWidths.Count <= 4)
            {
                xmlAttribute.Value = this.listViewMeasures.Columns[AngleColumnIndex].Width.ToString();
            }
            else
            {
                xmlAttribute.Value = DictColWidths[AngleColumnIndex].ToString();
            }

            xmlRoot.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(FreqColumnWidthAttributeName);

            if (this.listViewMeasures.Columns[FreqColumnIndex].Width > 0 || DictColWidths.Count <= 5)
            {
                xmlAttribute.Value = this.listViewMeasures.Columns[FreqColumnIndex].Width.ToString();
            }
            else
            {
                xmlAttribute.Value = DictColWidths[FreqColumnIndex].ToString();
            }

            xmlRoot.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(AverageColumnWidthAttributeName);

            if (this.listViewMeasures.Columns[AverageColumnIndex].Width > 0 || Term != null && Term.Config.Versions[CZGVersionType.CZG] >= "4.0.2.0" || DictColWidths.Count <= 6)
            {
                xmlAttribute.Value = this.listViewMeasures.Columns[AverageColumnIndex].Width.ToString();
            }
            else
            {
                xmlAttribute.Value = DictColWidths[AverageColumnIndex].ToString();
            }

            xmlRoot.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(AllShowAttributeName);
            // Written with bool.ToString, so the value is "True" or "False".
            xmlAttribute.Value = this.AllShow.ToString();
            xmlRoot.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(UseRCChainAttributeName);
            xmlAttribute.Value = this.toolStripButtonUseRC.Checked.ToString();
            xmlRoot.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(DigitsAttributeName);
            xmlAttribute.Value = this.Digits.ToString();
            xmlRoot.Attributes.Append(xmlAttribute);
            // This attribute is created but not filled or appended. The caller writes the column
            // indexes into it and adds it to the root.
            xmlAttribute = xmlDocument.CreateAttribute(SelectedColumnsIndexesAttributeName);
            // The attributes were appended to xmlRoot but the document was not saved, so the
            // caller must save it.
            return xmlAttribute;
        }

        #region Подключенные контролы

        /// <summary>
        /// Set by the derived form. All of the column code assumes it has at least 7 columns, at
        /// indexes 0 to 6.
        /// </summary>
        protected ListView listViewMeasures;
        protected ToolStripButton toolStripButtonUseRC;

        #endregion
    }
}
