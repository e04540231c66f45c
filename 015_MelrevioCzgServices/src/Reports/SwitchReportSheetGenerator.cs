namespace Melrevio.CzgServices.Reports
{
    #region Using directives.

    using System.Collections.Generic;

    using Microsoft.Office.Interop.Excel;
    using Microsoft.Office.Interop.Word;
    #endregion

    /// <summary>
    /// Класс данных для заполнения блоков таблицы сигналов на плоскости.
    /// Одна строка - одна, обычно прямоугольная, вложеная таблица.
    /// </summary>
    public class PhaseView
    {
        #region Public fields.

        /// <summary>
        /// Имя фазы.
        /// </summary>
        public string Name;

        /// <summary>
        /// Имена одного или нескольких параметров, соответствующих фазе.
        /// Как правило, это было бы амплитуда и угол. Но могут быть
        /// и другие варианты.
        /// </summary>
        public IList<string> VectorNames;


        #endregion

    }

    /// <summary>
    /// Данные для построения таблицы условий срабатывания
    /// и признаков фаз. Одна строка - один XML элемент TableBlock.
    /// </summary>
    public class SwitchConditionBlock
    {
        #region Public fields.

        /// <summary>
        /// Таблица.
        /// </summary>
        public IEnumerable<IEnumerable<string>> Table { get; set; }

        #endregion

    }

    /// <summary>
    /// Данные для построения таблицы уставок по ступеням.
    /// Одна строка - один XML элемент TableBlock.
    /// </summary>
    public class SwitchDegreeBlock
    {
        #region Public fields.

        /// <summary>
        /// Таблица.
        /// </summary>
        public IEnumerable<IEnumerable<string>> Table { get; set; }

        #endregion

    }

    /// <summary>
    /// Описание указанного для включения таблицы плоскости параметра.
    /// </summary>
    public class SwitchPhaseView
    {
        #region Public fields

        /// <summary>
        /// Имя назначения. Тот кусок пути в пределах xml таблицы, который 
        /// указывает на Switch Def.
        /// </summary>
        public string SwitchName;

        /// <summary>
        /// Используется ли эта параметр таблицы в этом назначении.
        /// </summary>
        public bool IsOn;

        /// <summary>
        /// Данные для построения таблицы условий срабатывания и признаков фаз.
        /// </summary>
        public SwitchConditionBlock SwitchConditionsTable;

        /// <summary>
        /// Данные для построения таблицы уставок по ступеням.
        /// </summary>
        public SwitchDegreeBlock OperationDegrees;

        /// <summary>
        /// Данные для построения блока таблицы времен срабатывания.
        /// </summary>
        public SwitchSignalTimeBlock SignalTimes;

        /// <summary>
        /// Описания, вложенных друг в друга таблиц.
        /// </summary>
        public readonly IList<PhaseView> Phases = new List<PhaseView>();

        /// <summary>
        /// Горизонтальные, независимые друг от друга, блоки плоскости.
        /// </summary>
        public readonly IList<TableBlock> Tables = new List<TableBlock>();

        #endregion

    }

    /// <summary>
    /// Данные для построения блока таблицы времен срабатывания.
    /// Одна строка - одна линия.
    /// </summary>
    public class SwitchSignalTimeBlock
    {
        #region Public fields.

        /// <summary>
        /// Контент, исходные данные.
        /// </summary>
        public IEnumerable<string> Lines { get; set; }

        #endregion

    }

    /// <summary>
    /// Данные для построения независимой таблицы
    /// обощенных данных программной карты.
    /// </summary>
    public class TableBlock
    {
        #region Public fields.

        /// <summary>
        /// Заголовок таблицы.
        /// </summary>
        public string Title;

        /// <summary>
        /// Исходные данные таблицы.
        /// </summary>
        public IEnumerable<IEnumerable<string>> Table;

        #endregion

        #region ctor.

        /// <summary>
        /// Конструктор типа <see cref="TableBlock"/>.
        /// </summary>
        /// <param name="title">
        /// Заголовок таблицы.
        /// </param>
        /// <param name="table">
        /// Исходные данные.
        /// </param>
        public TableBlock(string title, IEnumerable<IEnumerable<string>> table)
        {
            // Both values are stored as given, with no null check and no copy of the sequence.
            this.Title = title;
            this.Table = table;
        }

        /// <summary>
        /// Пустой блок; заголовок и данные задаются инициализатором.
        /// </summary>
        public TableBlock()
        {
        }

        #endregion
    }
}
