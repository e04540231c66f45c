using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;

namespace Melrevio.CzgServices.Reports {
    /// <summary>
    /// Содержит способ доступа к значениям свойства объекта, необходимый для подготовки отчета.
    /// </summary>
    public abstract class ParameterViewModelBase {

        #region Indexers

        /// <summary>
        /// Получает значение свойства по указанному индексу.
        /// </summary>
        /// <param name="index">Индекс свойства, который необходимо получить.</param>
        public abstract object GetValue(int index);

        /// <summary>
        /// Возвращает значение свойства по указанному индексу.
        /// </summary>
        public object this[int index] {
            // The indexer and GetValue always give the same result, so derived classes override
            // only GetValue.
            get { return this.GetValue(index); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Получает или задает группу свойств.
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Получает или задает название свойства.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Получает или задает единицу измерения свойства.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Получает или задает описание свойства.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Получает или задает признак того является ли значение свойства битом.
        /// </summary>
        public bool IsCheckBox { get; set; }

        /// <summary>
        /// Получает или задает объект, определяющий подгруппу свойств.
        /// </summary>
        public object SubGroupObject { get; set; }

        #endregion

        /// <summary>
        /// Конструктор класса <see cref="ParameterViewModelBase"/>.
        /// </summary>
        /// <param name="name">Название свойства.</param>
        /// <param name="group">Группа свойств.</param>
        /// <param name="subGroupObject">Объект, определяющий подгруппу свойств. По умолчанию - null.</param>
        /// <param name="unit">Единица измерения свойства. По умолчанию - пустая строка.</param>
        /// <param name="description">Описание свойства. По умолчанию - пустая строка.</param>
        /// <param name="isCheckBox">Признак того, что значения является битом.</param>
        public ParameterViewModelBase(string name, string group, object subGroupObject = null, string unit = "", string description = "", bool isCheckBox = false) {
            // Unit and description default to empty strings. Derived classes may still change
            // IsCheckBox after this runs.
            Group = group;
            Name = name;
            Unit = unit;
            Description = description;
            IsCheckBox = isCheckBox;
            SubGroupObject = subGroupObject;
        }

        /// <summary>
        /// Возвращает имя подгруппы.
        /// </summary>
        public string GetSubGroupName() {
            // An empty string is returned when there is no subgroup object or it has no Name
            // property.
            string result = string.Empty;
            if (SubGroupObject != null) {
                // Any subgroup object with a public property spelled exactly "Name" works,
                // whatever its type. The lookup is by reflection and case-sensitive.
                var prop = SubGroupObject.GetType().GetProperties().FirstOrDefault(p => p.Name == "Name");
                if (prop != null) {
                    // Throws InvalidCastException if that Name property is not a string. A null
                    // Name is returned as null, not as an empty string.
                    return (string)prop.GetValue(SubGroupObject, null);
                }
            }
            return result;
        }
    }
}
