namespace Melrevio.CZGLib.CZG.Registrator {
    /// <summary>
    /// Event as the registrator sees it: registration state, bit position in the oscillogram
    /// header, and what may be edited.
    /// </summary>
    public interface ICZGRegistratorEvent {
        /// <summary>
        /// Название элемента регистратора
        /// </summary>
        string Name {
            get;
        }

        /// <summary>
        /// Состояние фиксации данного собтия в Регистраторе
        /// </summary>
        CZGRegistratorEventRegistrationState RegistrationState {
            get;
        }

        /// <summary>
        /// Индекс разряда события в заголовке осциллографограммы
        /// </summary>
        int BitIndex {
            // Bit position of the event in the oscillogram header, so two events are not meant to
            // share one bit.
            get;
        }

        /// <summary>
        /// Список всех интерфейсов элемента
        /// Может быть Null
        /// </summary>
        CZGInterfaceList InterfacesList {
            // May be null, so callers must check it before use.
            get;
        }

        /// <summary>
        /// Включено ли данное событие в Регистраторе
        /// </summary>
        bool Enabled {
            get;
        }

        /// <summary>
        /// Можно ли менять поле Регистрации события
        /// </summary>
        bool RegistrationAllowed {
            get;
        }

        /// <summary>
        /// Можно ли менять поле Отображения события на лицевой панели АРМ и конфигураторе
        /// </summary>
        bool ShowInARM {
            get;
        }

        /// <summary>
        /// Могут ли Регистрироваться данное событие
        /// </summary>
        bool Registerable {
            get;
        }

        /// <summary>
        /// Может ли автоматизация менять Комментарий
        /// </summary>
        bool EditingAllowed {
            get;
        }

        /// <summary>
        /// Получить полный путь к объекту
        /// </summary>
        /// <returns></returns>
        string GetPath();
    }

    /// <summary>
    /// Group keys are compared as strings, so changing a value renames the group for all code that
    /// uses it.
    /// </summary>
    public static class RegistratorGroupsNames {
        public const string StateDsp = "StateDSP";
        public const string Ssf = "SSF";
        public const string Imos = "IMOS";
        public const string Prc = "Prc";
        public const string InOutProt = "InOutProt";
        public const string MatrixOut = "MatrixOut";
        public const string CalcMeas = "CalcMeas";
        public const string GooseIn = "GooseIn";
        public const string CpLogicBinaryOut = "CpLogicBinaryOut";
        public const string CpLogicDbitOut = "CpLogicDbitOut";
        public const string GooseInDiag = "GooseInDiag";
        public const string ModbusBool = "ModbusBool";
        public const string SCycle = "SettlementCycle";
        public const string Iec103Primary = "Iec103Primary";
        public const string Iec104Client = "Iec104Client";
        public const string Ddt1 = "Ddt1";
        public const string Ddt2 = "Ddt2";
        public const string BlocksDiag = "BlocksDiag";
        public const string BlocksErrors = "BlocksErrors";
        public const string GooseInRaw = "GooseInRaw";
    }
}
