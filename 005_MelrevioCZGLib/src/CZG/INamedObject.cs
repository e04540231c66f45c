#region using


#endregion

namespace Melrevio.CZGLib.CZG {
    /// <summary>
    /// Определяет интерфейс для объекта, который имеет значение(обычный параметр) и таблицу сопоставлений
    /// </summary>
    public interface INamedObject {
        /// <summary>
        /// Создатель объекта (зотя обычно это конфиг)
        /// </summary>
        CZGObject Owner {
            // Settable, so the object can be moved to another owner.
            get;
            set;
        }

        /// <summary>
        /// Получить полный путь к объекту
        /// </summary>
        /// <returns></returns>
        string GetPath();

        /// <summary>
        /// Значение в виде строки (если представляет перечислимое, то описательное значение, например для простого типа ON | OFF)
        /// </summary>
        string ValueString {
            // Text form of the value; for enumerations it is the descriptive name.
            get;
            set;
        }

        /// <summary>
        /// Старое значение
        /// </summary>
        string OldValueString {
            get;
            set;
        }

    }
}
