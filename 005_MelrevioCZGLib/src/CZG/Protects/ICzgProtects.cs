using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG.Protects {

    /// <summary>
    /// Интерфейс для работы со списком защит
    /// </summary>
    public interface ICzgProtectList {

        /// <summary>
        /// Количество защит в списке
        /// </summary>
        int Count {
            // Valid indices for GetProtect are expected to run from 0 to Count - 1.
            get;
        }

        /// <summary>
        /// Получение защиты по индексу
        /// </summary>
        /// <param name="index"> Индекс запрашиваемой защиты </param>
        /// <returns> Защита, имеющая требуемый индекс </returns>
        ICzgProtect GetProtect(int index);

        /// <summary>
        /// Перечислитель защит
        /// </summary>
        IEnumerable<ICzgProtect> ProtectEnumeration {
            // Enumerates the same protections that GetProtect returns by index.
            get;
        }

        /// <summary>
        /// Проверяет наличие  такого эл-та у себя
        /// </summary>
        /// <param name="protect"></param>
        /// <returns></returns>
        bool Contains(ICzgProtect protect);
    }

    /// <summary>
    /// Интерфейс для работы с защитой
    /// </summary>
    public interface ICzgProtect {

        /// <summary>
        /// Отображаемое имя защиты
        /// </summary>
        string Name {
            get;
            set;
        }

        /// <summary>
        /// Индекс защиты
        /// </summary>
        int Index {
            // Read-only; assigned by the owner list.
            get;
        }

        /// <summary>
        /// Метка защиты для отображения в Адв
        /// </summary>
        string FSLabel {
            get;
        }

        /// <summary>
        /// Количество выходов защиты
        /// </summary>
        int OutputCount {
            // Upper bound for indices passed to GetOutput.
            get;
        }

        /// <summary>
        /// Получение информации о выходе защиты
        /// </summary>
        /// <param name="index"> Индекс выхода </param>
        /// <returns> Информация о выходе </returns>
        ICzgProtectOutput GetOutput(int index);

        /// <summary>
        /// Перечислитель выходов
        /// </summary>
        IEnumerable<ICzgProtectOutput> OutputEnumeration {
            get;
        }

        /// <summary>
        /// Количество входов защиты
        /// </summary>
        int InputCount {
            // Upper bound for indices passed to GetInput.
            get;
        }

        /// <summary>
        /// Получение информации о входе защиты
        /// </summary>
        /// <param name="index"> Индекс входа </param>
        /// <returns> Информация о входе </returns>
        ICzgProtectInput GetInput(int index);

        /// <summary>
        /// Перечислитель входов
        /// </summary>
        IEnumerable<ICzgProtectInput> InputEnumeration {
            get;
        }
    }

    /// <summary>
    /// Интерфейс для получения информации о выходе защиты
    /// </summary>
    public interface ICzgProtectOutput {

        /// <summary>
        /// Имя выхода защиты
        /// </summary>
        string Name {
            get;
        }

        /// <summary>
        /// Индекс выхода защиты
        /// </summary>
        int Index {
            get;
        }
    }

    /// <summary>
    /// Интерфейс для получения информации о входе защиты
    /// </summary>
    public interface ICzgProtectInput {

        /// <summary>
        /// Имя входа защиты
        /// </summary>
        string Name {
            get;
        }

        /// <summary>
        /// Индекс входа защиты
        /// </summary>
        int Index {
            get;
        }

        /// <summary>
        /// Привязка входа защиты
        /// </summary>
        ICzgProtectInputBinding Binding {
            // Settable, so an input can be rebound to another binding.
            get;
            set;
        }
    }

    /// <summary>
    /// Интерфейс для работы с привязкой входа защиты
    /// </summary>
    public interface ICzgProtectInputBinding {

        /// <summary>
        /// Имя привязки входа
        /// </summary>
        string Name {
            get;
        }

        /// <summary>
        /// Коэффициент трансформации привязки входа
        /// </summary>
        double Transformation {
            // Transformation ratio of the bound input.
            get;
        }

        /// <summary>
        /// Индекс привязки входа
        /// </summary>
        int Index {
            get;
        }

        /// <summary>
        /// Возвращает текущее значение датчика, связанное с входом
        /// </summary>
        double SensorInputValue { get; }
    }
}
