/*
 * Describes the registrator groups for a report sheet. It gives the count from the configuration's
 * registrator list, a size derived from each group's 32-bit mask count, and fixed name, category
 * and description texts chosen by group position. Each accessor first checks that the index is
 * below RegistratorGroupCount.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CzgServices.Reports
{
    public class DataForRegistratorReportSheetDataProvider : ReportSheetDataProvider
    {
        #region Consts

        /// <summary>
        /// The three static text arrays are parallel and have six entries. Index 0 is a reserve
        /// slot with empty category and description.
        /// </summary>
        private static readonly string[] RegGroupNames =
            {
                "Резерв",
                "Входы шкафа",
                "Состояние терминала",
                "Приемные цепи",
                "Ввод/вывод защит",
                "Выходные цепи"
            };

        private static readonly string[] RegGroupDataCatagories =
            {
                "",
                "Дискретные входы + дискретные величины.",
                "Дискретные величины.   ",
                "Дискретные входы.",
                "Дискретные величины.",
                "Дискретные выходы."
            };

        private static readonly string[] RegGroupDescriptions =
            {
                "",
                "Битовые данные упакованы в слова. Порядок входов матрицы по функциональной схеме",
                "Битовые данные упакованы в слова. Доступны следующие данные:\n" +
                    "0-й бит    - Шкаф в работе\n" +
                    "30-й бит  - Неисправность\n" +
                    "31-й бит  - Срабатывание",
                "Битовые данные упакованы в слова. Порядок приемных цепей по функциональной схеме",
                "Битовые данные упакованы в слова. Порядок защит по функциональной схеме",
                "Битовые данные упакованы в слова. Порядок выходов матрицы по функциональной схеме"
            };

        #endregion

        #region Properties

        /// <summary>
        /// Read live from the configuration on every call, so it tracks later changes to the
        /// registrator list.
        /// </summary>
        public int RegistratorGroupCount
        {
            get { return Config.LZGConfig.Registrator.Count; }
        }

        #endregion

        #region Constructors

        public DataForRegistratorReportSheetDataProvider(CZGConfig czgConfig) : base(czgConfig)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Doubles Mask32Count, giving two units per 32-bit mask. For example, 3 masks give 6.
        /// </summary>
        public int GetRegistratorGroupSize(int index)
        {
            if (index < 0 || !(index < RegistratorGroupCount))
                throw new ArgumentOutOfRangeException("index");

            return Config.LZGConfig.Registrator[index].Mask32Count << 1;
        }

        /// <summary>
        /// The index is checked against the configuration's group count, and the name is then taken
        /// from the static array at the same position.
        /// </summary>
        public string GetRegistratorGroupName(int index)
        {
            if (index < 0 || !(index < RegistratorGroupCount))
                throw new ArgumentOutOfRangeException("index");

            return RegGroupNames[index];
        }

        public string GetRegistratorGroupDataCategory(int index)
        {
            if (index < 0 || !(index < RegistratorGroupCount))
                throw new ArgumentOutOfRangeException("index");

            return RegGroupDataCatagories[index];
        }

        public string GetRegistratorGroupDescription(int index)
        {
            if (index < 0 || !(index < RegistratorGroupCount))
                throw new ArgumentOutOfRangeException("index");

            return RegGroupDescriptions[index];
        }

        #endregion
    }
}
