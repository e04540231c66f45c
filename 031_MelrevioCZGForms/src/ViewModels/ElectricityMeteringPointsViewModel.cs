using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.ElectricityMetering;
using Melrevio.CZGLib.CZG2.ElectricityMetering.Category;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// Вью модель для работы с точками учета 
    /// </summary>
    public class ElectricityMeteringPointsViewModel
    {
        /// <summary>
        /// ссылка на объект документа
        /// </summary>
        private readonly CzgDocumentView2 _document;

        /// <summary>
        /// Комманды для точек учета
        /// </summary>
        private readonly ElectricityMeteringPointsCommands _commands;

        /// <summary>
        /// Текущая точка учета
        /// </summary>
        private ElectricityMeteringPoint _currentEMP;

        /// <summary>
        /// Текущая выбранная точка учета
        /// </summary>
        public ElectricityMeteringPoint CurrentEMP {
            // Assigning the same point does nothing, so the selected category and zone are kept.
            get { return _currentEMP; }
            set {
                if (_currentEMP == value)
                    return;
                _currentEMP = value;
                if (value == null)
                {
                    CurrentCategory = null;
                    CurrentTariffZone = null;
                }
                else
                {
                    // Selecting a point resets the selection to its first category and that
                    // category's first zone. First() throws if either list is empty, so every
                    // point must have at least one category and each category at least one zone.
                    CurrentCategory = value.CategoryList.First();
                    CurrentTariffZone = CurrentCategory.TariffZones.First();
                }
            }
        }

        /// <summary>
        /// текущая выбранная категория дня
        /// </summary>
        public DayCategory CurrentCategory { get; set; }

        /// <summary>
        /// текущая выбранная тарифная зона
        /// </summary>
        public Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone.TariffZone CurrentTariffZone { get; set; }

        /// <summary>
        /// выполнить нужную операцию в зависимости от состояния документа 
        /// </summary>
        /// <param name="command">команда</param>
        private void ExecuteCommand(ICzgCommand command)
        {
            // Without a command manager the command runs directly and cannot be undone.
            if (_document.CzgCommandManager != null)
                _document.CzgCommandManager.Execute(command);
            else
                command.Execute();
        }

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="documentView2">ссылка на объект документа</param>
        public ElectricityMeteringPointsViewModel(CzgDocumentView2 documentView2)
        {
            _document = documentView2;
            _commands = new ElectricityMeteringPointsCommands(documentView2.CZGConfig);
        }

        /// <summary>
        /// Проверка на одинаковые имена
        /// </summary>
        /// <param name="newName">новое имя</param>
        /// <returns>true если есть повтор, false - если нет</returns>
        public bool CheckNameForDuplicates(string newName)
        {
            // Names are compared ignoring case in the current culture, so "Point1" and "point1"
            // count as duplicates.
            return _document.CZGConfig.ElectricityMeteringPointList.Any(emp => string.Equals(emp.Name, newName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// удалить точку учета
        /// </summary>
        /// <param name="emp">удаляемая точка учета</param>
        public void RemovePoint(ElectricityMeteringPoint emp)
        {
            ExecuteCommand(_commands.Remove_CreateCommand(emp));
        }

        /// <summary>
        /// добавить точку учета
        /// </summary>
        public void AddPoint()
        {
            ExecuteCommand(_commands.AddNewElectricityMeteringPoint_CreateCommand());
        }

        /// <summary>
        /// изменить имя точки учета
        /// </summary>
        /// <param name="electricityMeteringPoint">точка учета</param>
        /// <param name="newName">новое имя</param>
        public void ChangePointName(ElectricityMeteringPoint electricityMeteringPoint, string newName)
        {
            ExecuteCommand(_commands.ChangePointName_CreateCommand(electricityMeteringPoint, newName));
        }

        /// <summary>
        /// измененить параметр "Интервал интегрирования"
        /// </summary>
        /// <param name="newValue">новое значение</param>
        public void ChangeIntegrationTimeParameter(int newValue)
        {
            ExecuteCommand(_commands.ChangeIntergrationTime_CreateCommand(CurrentEMP, newValue));
        }

        /// <summary>
        /// измененить параметр "Основной счетчик"
        /// </summary>
        /// <param name="newValue">новое значение</param>
        public void ChangeCounterParameter(CzgProtect2 newValue)
        {
            ExecuteCommand(_commands.ChangeCounter_CreateCommand(CurrentEMP, newValue));
        }

        /// <summary>
        /// изменить параметр "Многотарифный учет"
        /// </summary>
        /// <param name="newValue">новое значение</param>
        public void ChangeTariffAccountingParameter(bool newValue)
        {
            ExecuteCommand(_commands.ChangeTariffAccounting_CreateCommand(CurrentEMP, newValue));
        }

        /// <summary>
        /// копировать настройки РЗА в выбранные ТУ
        /// </summary>
        public void ElectricityMeteringPointCopySettings(IEnumerable<ElectricityMeteringPoint> toCopy)
        {
            ExecuteCommand(_commands.ElectricityMeteringPointCopySettings_CreateCommand(toCopy, _currentEMP));
        }

        public void ImportSettings(List<ElectricityMeteringPoint> toChangeSettingsEmp, XmlDocument xmlDoc)
        {
            ExecuteCommand(_commands.ElectricityMeteringPointImportSettings_CreateCommand(toChangeSettingsEmp, xmlDoc));
        }

        /// <summary>
        /// добавить новую категорию выбранной точке учета
        /// </summary>
        public void AddNewCategory()
        {
            ExecuteCommand(_commands.AddNewCategory_CreateCommand(CurrentEMP));
        }

        /// <summary>
        /// удалить выбранную категорию
        /// </summary>
        public void RemoveCategory()
        {
            ExecuteCommand(_commands.RemoveCategory_CreateCommand(CurrentEMP, CurrentCategory));
        }

        /// <summary>
        /// изменить имя категории дня
        /// </summary>
        /// <param name="category">категория дня</param>
        /// <param name="newName">новое имя категории дня</param>
        public void CategoryChangeName(DayCategory category, string newName)
        {
            ExecuteCommand(_commands.CategoryChangeName_CreateCommand(category, newName));
        }

        /// <summary>
        /// применить категорию дня к дням
        /// </summary>
        /// <param name="date">дата</param>
        /// <param name="days">выбранные дни недели</param>
        /// <param name="fromMonth">для всего месяца или нет</param>
        public void ApplyCategoryToDays(DateTime date, List<DayOfWeek> days, bool fromMonth)
        {
            ExecuteCommand(_commands.ApplyCategoryToDays_CreateCommand(CurrentEMP, date, days, CurrentCategory, fromMonth));
        }

        /// <summary>
        /// Изменение параметра в выбранной тарифной зоны "Номер тарифа"
        /// </summary>
        /// <param name="newValue">новое значение</param>
        public void ChangeTariffZoneTariffNumber(int newValue)
        {
            // An unchanged number creates no command, which keeps the undo history free of no-op
            // entries.
            if(CurrentTariffZone.TariffNumber == newValue)
                return;
            ExecuteCommand(_commands.ChangeTariffZoneTariffNumber_CreateCommand(CurrentTariffZone, newValue));
        }

        /// <summary>
        /// Изменение параметра тарифной зоны
        /// </summary>
        /// <param name="time">новое значение времени</param>
        /// <param name="isTimeStart">Изменяем старт или конец</param>
        public void ChangeTariffZoneParameter(DateTime time, bool isTimeStart)
        {
            // The new boundary must differ from the old one and keep the zone non-empty. For
            // example, a start must stay strictly before TimeEnd.
            if ((isTimeStart && (CurrentTariffZone.TimeStart == time || time >= CurrentTariffZone.TimeEnd)) ||
                (!isTimeStart && (CurrentTariffZone.TimeEnd == time || time <= CurrentTariffZone.TimeStart)))
                throw new Exception();

            // The neighbouring zone shares the boundary being moved: the left one for a start, the
            // right one for an end. The first zone's start or the last zone's end have no
            // neighbour, and indexing throws.
            var previosTariffZone = isTimeStart ? CurrentCategory.TariffZones[CurrentTariffZone.Index - 1] : CurrentCategory.TariffZones[CurrentTariffZone.Index + 1];

            // The zone containing the new time is searched with a half-open interval [TimeStart,
            // TimeEnd).
            var newTariffZone = CurrentCategory.TariffZones.FirstOrDefault(x => time >= x.TimeStart && time < x.TimeEnd);
            if (newTariffZone == null)
                throw new Exception();
            //Если получившаяся разница во времени больше одного тарифной зоны, то необходимо скорректировать изменяемую тариф зону
            if (Math.Abs(newTariffZone.Index - CurrentTariffZone.Index) > 1)
                time = isTimeStart ? previosTariffZone.TimeStart.AddMinutes(10) : previosTariffZone.TimeEnd.AddMinutes(-10);

            // The result must not collapse or overrun the neighbour. Failures throw a plain
            // Exception, which callers treat as a rejected edit.
            if ((isTimeStart && (time == previosTariffZone.TimeEnd || time <= previosTariffZone.TimeStart)) ||
                (!isTimeStart && time == previosTariffZone.TimeStart))
                throw new Exception();

            ExecuteCommand(_commands.ChangeTariffZoneParameter_CreateCommand(CurrentTariffZone, time,previosTariffZone, isTimeStart));
        }

        /// <summary>
        /// Добавить новую тариф зону слева от выбранной
        /// </summary>
        public void AddNewTariffZone()
        {
            if (CurrentCategory == null || CurrentTariffZone == null)
                return;

            // A zone of 10 or less cannot be split, so the insertion moves to the zone on its left
            // if there is one.
            if (CurrentTariffZone.Period <= 10 && CurrentTariffZone.Index > 0)
                CurrentTariffZone = CurrentCategory.TariffZones[CurrentTariffZone.Index - 1];

            // A zone must be longer than 10 (the minimum step used by the boundary clamp) to make
            // room for the new zone. Otherwise the error resource message is thrown to the caller.
            if (CurrentTariffZone.Period > 10)
                ExecuteCommand(_commands.AddNewTariffZone_CreateCommand(CurrentCategory, CurrentTariffZone));
            else
                throw new Exception(Resources.EM_AddTZInCurrentPositionError);
        }

        /// <summary>
        /// Объединить выбранные тариф зоны
        /// </summary>
        public void MergeTariffZones(List<Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone.TariffZone> toMerge)
        {
            // Merging needs at least two zones. Fewer is ignored without an error.
            if(toMerge == null || toMerge.Count < 2)
                return;

            ExecuteCommand(_commands.CombineTariffZones_CreateCommand(CurrentCategory, toMerge));
        }

        /// <summary>
        /// Разделить выбранный тариф зону
        /// </summary>
        public void SplitTariffZones()
        {
            // Zones of 10 or less are not split, because each half would drop below the minimum
            // step.
            if (CurrentTariffZone == null || CurrentTariffZone.Period <= 10)
                return;

            ExecuteCommand(_commands.SplitTariffZones_CreateCommand(CurrentCategory, CurrentTariffZone));
        }

        public void SetCategoryForSelectedDays(List<DateTime> dates, DayCategory category)
        {
            if(dates == null || dates.IsEmpty())
                return;
            // Null or empty dates do nothing. CurrentEMP must be set, since its calendar resolves
            // the dates to days.
            ExecuteCommand(_commands.ChangeCategoryOfSelectedDays_CreateCommand(CurrentEMP.EmpCalendar.GetSelectedDays(dates, true), category));

        }
    }
}
